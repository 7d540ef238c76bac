/*
 * Declares two boolean checks about a fourteen-day rule.
 */
namespace Stoercode.API
{
  public interface IMainTemplateViewModel
  {
    bool GetFailedFourteenDaysInARow();

    bool IsFourteenDaysRule();
  }
}

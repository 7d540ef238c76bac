/*
 * Exposes one boolean flag through a getter and setter pair, so implementations hold state.
 */
namespace Stoercode.API
{
    /// <summary>
    /// IDataInfo
    /// </summary>
    public interface IDataInfo
    {
        bool GetKomprimierungsStatus();

        void SetKomprimierungsStatus(bool value);
    }
}

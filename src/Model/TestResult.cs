/*
 * Mutable state for one task's result: two button-status flags, the ids, and control, check and
 * report integers. It also holds the task title and description, the target and actual values with
 * a separate return string for each, an option and a unit.
 */
namespace Stoercode.Model;

public class TestResult
{
    public bool btnOptionalStatus = false;
    public bool btnWeiterStatus = false;
    public int wpID = 0;
    public int taskID = 0;
    public int sortID = 0;
    public int control = 0;
    public int checkWert = 0;
    public int report = 0;
    public string taskTitle;
    public string taskDesc;
    public string sollWert;
    public string sollWertReturn;
    public string istWert;
    public string istWertReturn;
    public string option;
    public string einheit;
}

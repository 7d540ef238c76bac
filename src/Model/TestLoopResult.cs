/*
 * Pairs an integer element with a boolean result, each wrapping a private field that starts at 0
 * or false.
 */
namespace Stoercode.Model;

class TestLoopResult
{
    private int element;
    public int Element
    {
        get { return this.element; }
        set { this.element = value; }
    }

    private bool result;
    public bool Result
    {
        get { return this.result; }
        set { this.result = value; }
    }
}

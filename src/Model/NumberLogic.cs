/*
 * Describes one numeric rule: a comparison operator string, a comparison value, and a Nexus string
 * that links it to the next rule.
 */
namespace Stoercode.Model;

class NumberLogic
{
    private string op;
    public string Operator //Vergleich
    {
        get { return this.op; }
        set { this.op = value; }
    }
    private double val;
    public double Value //Vergleichswert
    {
        get { return this.val; }
        set { this.val = value; }
    }

    private string nexus;
    public string Nexus   //Verknüpfung zu nächster Regel
    {
        get { return this.nexus; }
        set { this.nexus = value; }
    }
}

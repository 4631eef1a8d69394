namespace Melteria.Ris;

/// <summary>
/// Default is the same currency as Egp, so amounts built either way add up and compare equal.
/// </summary>
public enum Currency
{
    Egp,
    Default = Egp
}

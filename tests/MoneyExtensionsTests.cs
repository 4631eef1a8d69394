/*
 * Checks that Money sums add amounts directly or through a selector, and that an empty sequence
 * gives Money.Zero.
 */
namespace Melteria.Ris.Tests;

public class MoneyExtensionsTests
{
    [Fact]
    public void Sum_AddsAmountsAndSelectedAmounts()
    {
        Assert.Equal(Egp(35), new[] { Egp(10), Egp(25) }.Sum());
        Assert.Equal(Egp(12), new[] { 2m, 10m }.Sum(Egp));
        Assert.Equal(Money.Zero, Array.Empty<Money>().Sum());
    }
}

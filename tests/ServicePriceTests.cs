/*
 * Checks the discount bounds on a price, its scaling by a quantity factor, and its conversion to
 * Money as the discounted total.
 */
namespace Melteria.Ris.Tests;

public class ServicePriceTests
{
    private static readonly ServicePrice Price = ServicePrice.Create(Egp(100), Egp(50));

    [Fact]
    public void Discounts_ScaleWithFactorAndConvertToDiscountedTotal()
    {
        var valued = Price.AddValueDiscount(Egp(10), "");
        var percent = Price.AddPercentageDiscount(20m, "");

        // Converting gives total minus discount: 150 − 10 = 140, and 150 − 20% of 100 = 130.
        Assert.Equal(Egp(140), (Money)valued);
        Assert.Equal(Egp(130), (Money)percent);

        // Multiplying by 3 scales the amounts and a value discount alike, giving 420 net, and 3 ×
        // 130 = 390 works from either side; the valued price itself keeps 100.
        var scaled = valued * 3;
        Assert.Equal(Egp(300), scaled.PatientAmount);
        Assert.Equal(Egp(450), scaled.TotalAmount);
        Assert.Equal(Egp(30), scaled.Discount.Value);
        Assert.Equal(Egp(420), (Money)scaled);
        Assert.Equal(Egp(390), (Money)(3 * percent));
        Assert.Equal(Egp(100), valued.PatientAmount);
    }

    [Fact]
    public void Discounts_RejectSecondOverPatientAmountOver100PercentAndNegativeFactor()
    {
        // Once a price has a discount, a second one of either kind throws. So does a value above
        // the patient amount, a percentage above 100, or a negative factor.
        var discounted = Price.AddPercentageDiscount(10m, "");

        Assert.Throws<InvalidOperationException>(() => discounted.AddValueDiscount(Egp(5), ""));
        Assert.Throws<InvalidOperationException>(() => discounted.AddPercentageDiscount(5m, ""));
        var error = Assert.Throws<InvalidOperationException>(() => Price.AddValueDiscount(Egp(101), ""));
        Assert.Equal("Discount cannot exceed patient amount.", error.Message);
        Assert.Throws<InvalidOperationException>(() => Price.AddPercentageDiscount(150m, ""));
        Assert.Throws<InvalidOperationException>(() => Price * -1);
    }

    [Fact]
    public void ZeroPatientAmount_StaysZeroAfterDiscount()
    {
        // Any discount within the bounds is worth zero on a zero amount; only a negative one shows the rule.
        var price = ServicePrice.Create(Money.Zero, Egp(50)).AddValueDiscount(Egp(-5), "");

        // The expected value is zero, not 0 − (−5) = 5.
        Assert.Equal(Money.Zero, price.DiscountedPatientAmount);
    }
}

/*
 * Checks how a three-unit line applies a value or a percentage discount. Each call returns a new
 * item and leaves the shared Item undiscounted.
 */
namespace Melteria.Ris.Tests;

public class OrderServiceLineItemTests
{
    private static readonly OrderServiceLineItem Item =
        new(Guid.NewGuid(), Guid.NewGuid(), 3, ServicePrice.Create(Egp(100), Egp(50)));

    [Fact]
    public void ApplyDiscount_SplitsValuePerUnitAndRebasesPercentageOnTheLine()
    {
        var valued = Item.ApplyDiscount(ValueDiscount.Create(30m, "promo"));
        var percent = Item.ApplyDiscount(PercentageDiscount.Create(20m, Egp(100), ""));

        // The value discount of 30 is spread as 10 per unit, while the line keeps the whole 30;
        // 300 − 30 = 270 patient and 450 − 30 = 420 net.
        Assert.Equal(Egp(10), valued.UnitServicePrice.Discount.Value);
        Assert.Equal(ValueDiscount.Create(30m, "promo"), valued.Discount);
        Assert.Equal(Egp(300), valued.PatientAmount);
        Assert.Equal(Egp(150), valued.InsuranceAmount);
        Assert.Equal(Egp(270), valued.DiscountedPatientAmount);
        Assert.Equal(Egp(450), valued.TotalSalesAmount);
        Assert.Equal(Egp(420), valued.NetTotal);

        // 20% is recomputed on the line's patient amount of 300 rather than the given 100, giving
        // 60 off, 240 patient and 390 net.
        Assert.Equal(Egp(60), percent.Discount.Value);
        Assert.Equal(Egp(240), percent.DiscountedPatientAmount);
        Assert.Equal(Egp(390), percent.NetTotal);

        Assert.Equal(EmptyDiscount.Zero, Item.Discount);
        Assert.Equal(Egp(450), Item.NetTotal);
    }

    [Fact]
    public void ApplyDiscount_RejectsOtherDiscounts()
    {
        // Only value and percentage discounts are accepted.
        var error = Assert.Throws<InvalidOperationException>(() => Item.ApplyDiscount(EmptyDiscount.Zero));
        Assert.Equal("Invalid discount", error.Message);
    }
}

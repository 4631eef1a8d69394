/*
 * Drives an order through adding and removing lines, an extra discount and payments. It checks the
 * totals after each change, the inputs it rejects, and the clamping of what is still owed.
 */
namespace Melteria.Ris.Tests;

public class OrderMoneyObjectTests
{
    private static readonly Guid OrderId = Guid.NewGuid();

    /// <summary>
    /// Every line shares OrderId but gets a fresh service id, so GetServiceLineItem can find it by
    /// ServiceId.
    /// </summary>
    private static OrderServiceLineItem Line(int quantity, ServicePrice price) =>
        new(OrderId, Guid.NewGuid(), quantity, price);

    [Fact]
    public void Order_KeepsLinesExtraDiscountAndPayments()
    {
        var discounted = Line(2, ServicePrice.Create(Egp(100), Egp(50)).AddValueDiscount(Egp(10), ""));
        var plain = Line(1, ServicePrice.Create(Egp(40), Egp(0)));
        var order = OrderMoneyObject.Create(OrderId)
            .AddServiceLineItem(discounted).AddServiceLineItem(plain)
            .AddExtraDiscount(ValueDiscount.Create(30m))
            .IncreasePaidAmount(Egp(100)).DecreasePaidAmount(Egp(20));

        Assert.Same(discounted, order.GetServiceLineItem(discounted.ServiceId));
        // Worked totals: sales 2 × 150 + 40 = 340, patient 240, patient net 240 − 2 × 10 = 220,
        // net 340 − 20 − 30 = 290, discount 20 + 30 = 50, paid 100 − 20 = 80.
        Assert.Equal(Egp(340), order.OrderTotalSales);
        Assert.Equal(Egp(240), order.OrderPatientTotalAmount);
        Assert.Equal(Egp(220), order.OrderPatientNetTotalAmount);
        Assert.Equal(Egp(100), order.OrderInsuranceTotalAmount);
        Assert.Equal(Egp(290), order.OrderNetTotal);
        Assert.Equal(Egp(50), order.TotalDiscount);
        Assert.Equal(Egp(80), order.PaidAmount);
        Assert.Equal(Egp(140), order.RemainingAmount);

        // The remove calls return the order, so they chain; afterwards only the discounted line
        // and its 20 discount remain.
        order.RemoveExtraDiscount().RemoveServiceLineItem(plain);

        Assert.Equal([discounted], order.OrderServiceLineItems);
        Assert.Equal(Egp(280), order.OrderNetTotal);
        Assert.Equal(Egp(20), order.TotalDiscount);
        Assert.Equal(Egp(100), order.RemainingAmount);
    }

    [Fact]
    public void Order_RejectsEmptyExtraDiscountAndUnknownService()
    {
        var order = OrderMoneyObject.Create(OrderId);

        // An EmptyDiscount is refused as an extra discount, and an unknown service id throws
        // instead of returning null.
        Assert.Throws<ArgumentException>(() => order.AddExtraDiscount(EmptyDiscount.Zero));
        Assert.Throws<InvalidOperationException>(() => order.GetServiceLineItem(Guid.NewGuid()));
    }

    [Fact]
    public void RemainingAmount_IsClampedAtZeroWhenOverpaid()
    {
        var order = OrderMoneyObject.Create(OrderId)
            .AddServiceLineItem(Line(1, ServicePrice.Create(Egp(40), Egp(0))))
            .IncreasePaidAmount(Egp(50));

        // Paying 50 on a 40 order gives zero owed, not −10.
        Assert.Equal(Money.Zero, order.RemainingAmount);
    }

    [Fact]
    public void EmptyOrder_IgnoresExtraDiscount()
    {
        // With no lines, the extra 30 has nothing to reduce, so both the discount and the net
        // total stay zero.
        var order = OrderMoneyObject.Create(OrderId).AddExtraDiscount(ValueDiscount.Create(30m));

        Assert.Equal(Money.Zero, order.TotalDiscount);
        Assert.Equal(Money.Zero, order.OrderNetTotal);
    }
}

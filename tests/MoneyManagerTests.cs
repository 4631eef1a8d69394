/*
 * Checks the per-line and whole-order arithmetic against hand-worked figures for one line with a
 * value discount and one with a percentage discount.
 */
using Melteria.Ris.Args.Order;

namespace Melteria.Ris.Tests;

public class MoneyManagerTests
{
    private static readonly LineItemCalculationRequest ValueLine = new(100m, 50m, 3, 30m);
    private static readonly LineItemCalculationRequest PercentageLine = new(200m, 0m, 1, 10m, IsPercentageDiscount: true);

    [Fact]
    public void CalculateOrderServicePrice_SpreadsValueDiscountOverQuantityAndAppliesPercentagePerUnit()
    {
        // Here 100 − 30/3 = 90 per unit, 3 × (100 + 50) = 450 in total, and 450 − 30 = 420 net.
        Assert.Equal(new LineItemCalculationResult(90m, 50m, 30m, 450m, 420m),
            MoneyManager.CalculateOrderServicePrice(ValueLine));
        // Here 20% comes off each unit: 100 → 80, 2 × 20 = 40 off, 300 in total, 260 net.
        Assert.Equal(new LineItemCalculationResult(80m, 50m, 40m, 300m, 260m),
            MoneyManager.CalculateOrderServicePrice(new(100m, 50m, 2, 20m, IsPercentageDiscount: true)));
    }

    [Fact]
    public void CalculateOrder_TotalsLinesExtraDiscountAndUnclampedBalance()
    {
        LineItemCalculationRequest[] lines = [ValueLine, PercentageLine];

        // Line discounts 30 + 20 = 50 and the extra 20 make 70, and 600 − 20 = 580 net.
        Assert.Equal(new OrderCalculationResult(650m, 580m, 150m, 500m, 350m, 50m, 20m, 70m, 100m),
            MoneyManager.CalculateOrder(lines, 20m, paid: 100m));
        // 10% of the discounted patient total 450 is 45; paying 500 leaves -50.
        Assert.Equal(new OrderCalculationResult(650m, 555m, 150m, 500m, -50m, 50m, 45m, 95m, 500m),
            MoneyManager.CalculateOrder(lines, 10m, IsPercentageDiscount: true, paid: 500m));
    }

    [Fact]
    public void CalculateOrder_SkipsNullExtraDiscount()
    {
        // With a null extra discount, that discount counts as 0, so the total discount stays at 50
        // and the net at 600.
        Assert.Equal(new OrderCalculationResult(650m, 600m, 150m, 500m, 450m, 50m, 0m, 50m, 0m),
            MoneyManager.CalculateOrder([ValueLine, PercentageLine], null));
    }
}

/*
 * Prices order lines and whole orders without stored data by building throwaway line items and an
 * in-memory OrderMoneyObject, then reading their computed totals. Each request becomes an Egp
 * ServicePrice with its line discount applied, then a line item. For a whole order, all lines are
 * added before the extra discount, so a percentage extra discount is based on the patient net
 * total of every line.
 */
using System.Collections.Immutable;
using System.Linq;
using Melteria.Ris.Args.Order;

namespace Melteria.Ris;

public static class MoneyManager
{
    public static LineItemCalculationResult CalculateOrderServicePrice(LineItemCalculationRequest request)
    {
        var dummyLineItem = CreateDummyLineItemForCalculation(request);

        return new LineItemCalculationResult(
            dummyLineItem.UnitServicePrice.DiscountedPatientAmount.Amount,
            dummyLineItem.UnitServicePrice.InsuranceAmount.Amount,
            dummyLineItem.Discount.Value.Amount,
            dummyLineItem.TotalSalesAmount.Amount,
            dummyLineItem.NetTotal.Amount);
    }

    public static OrderCalculationResult CalculateOrder(LineItemCalculationRequest[] services, decimal? extraDiscount,
        bool IsPercentageDiscount = false, decimal paid = 0)
    {
        // A fresh random id is used because the order is dropped once its totals are read.
        var order = OrderMoneyObject.Create(System.Guid.NewGuid());

        var calculatedDummyServiceLines =
            services.Select(CreateDummyLineItemForCalculation).ToImmutableList();
        calculatedDummyServiceLines.ForEach(lineItem => order.AddServiceLineItem(lineItem));
        // This runs after all lines are added because a percentage extra discount takes the
        // order's current patient net total as its base. Zero and null both mean no extra
        // discount.
        order = extraDiscount is 0 or null
            ? order
            : AddExtraDiscountToCalculatedOrder(extraDiscount.Value, IsPercentageDiscount, order);

        // Remaining is patient net total minus paid and is not clamped here: a net of 200 with 250
        // paid gives -50.
        return new OrderCalculationResult(order.OrderTotalSales.Amount, order.OrderNetTotal.Amount,
            order.OrderInsuranceTotalAmount.Amount, order.OrderPatientTotalAmount.Amount,
            order.OrderPatientNetTotalAmount.Amount - paid,
            order.OrderServiceLineItems.Sum(x => x.Discount.Value).Amount, order.ExtraDiscount.Value.Amount,
            order.TotalDiscount.Amount, paid);
    }

    private static OrderServiceLineItem CreateDummyLineItemForCalculation(LineItemCalculationRequest request)
    {
        var dummyServicePrice = ServicePrice.Create(new Money(request.PatientPrice, Currency.Egp),
            new Money(request.InsurancePrice, Currency.Egp));

        // A value discount arrives for the whole line and is split per unit before it reaches the
        // unit price, so 30 over quantity 3 gives 10. A percentage passes through unchanged. A
        // value discount with quantity 0 throws DivideByZeroException.
        dummyServicePrice = request.ServiceLineDiscount is null
            ? dummyServicePrice
            : AddDiscountToCalculatedServiceLine(
                request.IsPercentageDiscount
                    ? request.ServiceLineDiscount!.Value
                    : request.ServiceLineDiscount!.Value /
                      request.Quantity,
                request.IsPercentageDiscount, dummyServicePrice);
        // Empty ids are used since the item only serves calculation.
        return new(System.Guid.Empty, System.Guid.Empty, request.Quantity, dummyServicePrice);
    }

    private static OrderMoneyObject AddExtraDiscountToCalculatedOrder(decimal extraDiscount, bool IsPercentageDiscount,
        OrderMoneyObject order)
    {
        // The percentage form receives the current patient net total as its base, while the value
        // form is a fixed Egp amount.
        return IsPercentageDiscount
            ? order.AddExtraDiscount(PercentageDiscount.Create(extraDiscount, order.OrderPatientNetTotalAmount, ""))
            : order.AddExtraDiscount(ValueDiscount.Create(extraDiscount, Currency.Egp, ""));
    }

    private static ServicePrice AddDiscountToCalculatedServiceLine(decimal discount, bool isPercentageDiscount,
        ServicePrice dummyServicePrice)
    {
        return isPercentageDiscount
            ? dummyServicePrice.AddPercentageDiscount(discount, "")
            : dummyServicePrice.AddValueDiscount(new Money(discount, Currency.Egp), "");
    }
}

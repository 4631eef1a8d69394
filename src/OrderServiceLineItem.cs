/*
 * An order line stores one unit's ServicePrice and a quantity, and derives the line amounts by
 * multiplying unit figures by Quantity. ApplyDiscount takes a line-level discount, turns it into a
 * per-unit discount on the price and returns a new item, leaving the current one unchanged. The
 * Discount getter reverses that step, scaling the unit discount back up to line level.
 */
using System;

namespace Melteria.Ris;
public record OrderServiceLineItem
{
    //Should be unedited
    private readonly Guid _orderId;
    private readonly Guid _serviceId;
    private readonly int _quantity;
    private readonly ServicePrice _unitServicePrice;

    public Guid OrderId { get => _orderId; internal init => _orderId = value; }
    public Guid ServiceId { get => _serviceId; internal init => _serviceId = value; }
    public int Quantity { get => _quantity; internal init => _quantity = value; }
    public ServicePrice UnitServicePrice { get => _unitServicePrice; internal init => _unitServicePrice = value; }

    public OrderServiceLineItem ApplyDiscount(Discount discount)
    {
        // Spreads a flat discount over the units, so 30 over quantity 3 gives 10 per unit; the
        // percentage branch does not use this and applies the same percentage to each unit.
        var unitDiscount = discount.Value / this.Quantity;
        var discountedPrice = discount switch {
            ValueDiscount v => this.UnitServicePrice.AddValueDiscount(unitDiscount, v.DiscountComment), 
            PercentageDiscount p => this.UnitServicePrice.AddPercentageDiscount(p.Percentage, p.DiscountComment),
            _ => throw new InvalidOperationException("Invalid discount")}; // We now distribute the discount!!!!


        return new OrderServiceLineItem(OrderId, ServiceId, Quantity, discountedPrice);
    }

    /// <summary>
    /// Always derived, because init discards any assigned value. A flat 10 per unit at quantity 3
    /// reads as 30; a percentage keeps its rate while its reference amount is multiplied by
    /// Quantity; any other discount is returned as stored.
    /// </summary>
    public Discount Discount
    {
        internal init {}
        get
        {
            return UnitServicePrice.Discount switch {
                ValueDiscount => ValueDiscount.Create((UnitServicePrice.Discount.Value * Quantity).Amount, UnitServicePrice.Discount.DiscountComment),
                PercentageDiscount p => PercentageDiscount.Create(p.Percentage, p.ReferenceAmount * Quantity, p.DiscountComment),
                _ => UnitServicePrice.Discount
                };
        }
    }
    public Money TotalSalesAmount { internal init { } get { return (UnitServicePrice * Quantity).TotalAmount; } } //Calculated value; Sum of PatientAmount and InsuranceAmount
    public Money NetTotal { get { return UnitServicePrice * Quantity; } internal init { } }// TotalSalesAmount - Discount
    public Money PatientAmount { get { return UnitServicePrice.PatientAmount * Quantity; } private set { } }//Unit PatientAmount * Quantity
    public Money InsuranceAmount { get { return UnitServicePrice.InsuranceAmount * Quantity; } private set { } }//Same
    public Money DiscountedPatientAmount { get { return UnitServicePrice.DiscountedPatientAmount * Quantity; } private set { } }//PatientAmount - Discount

    public OrderServiceLineItem(Guid orderId, Guid serviceId, int quantity, ServicePrice servicePrice) 
    {
        OrderId = orderId; ServiceId = serviceId; Quantity = quantity; UnitServicePrice = servicePrice;
    }

    /// <summary>
    /// Leaves all fields at their default values.
    /// </summary>
    protected OrderServiceLineItem() { }
}

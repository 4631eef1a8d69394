/*
 * Models a service price as an immutable patient share and insurance share, plus one discount that
 * reduces only the patient share. The discount methods and Scale never change an instance; they
 * return a new one built through the Dapper constructor. Both add methods reject an already
 * discounted price, so Scale first builds an undiscounted copy and then re-applies the discount
 * through AddDiscount. Private properties split the discount into kind, value, reference amount
 * and comment for EF Core, and the EF constructor rebuilds it from those values.
 */
namespace Melteria.Ris;

public class ServicePrice
{
    // For EF Core
    private Type DiscountKind => Discount.GetType();
    /// <summary>
    /// Holds the percentage for a percentage discount and the money amount otherwise, so the EF
    /// constructor must read it according to the kind.
    /// </summary>
    private decimal DiscountValue => Discount is PercentageDiscount pd ? pd.Percentage : Discount.Value.Amount;
    private Money? DiscountReferenceAmount => (Discount as PercentageDiscount)?.ReferenceAmount;
    private string? DiscountComment => Discount.DiscountComment;

    public Discount Discount { get; private init; }
    public Money PatientAmount { get; private init; }
    public Money InsuranceAmount { get; private init; }

    // The total amount of the service including the patient and insurance amounts.
    public Money TotalAmount
    {
        get => PatientAmount + InsuranceAmount;
        private set { } // For Dapper
    }

    // The patient amount of the service after the discount, excluding insurance amounts.
    public Money DiscountedPatientAmount
    {
        // Skips the subtraction when there is no patient amount or no discount.
        get => PatientAmount == Money.Zero || Discount == EmptyDiscount.Zero
            ? PatientAmount
            : PatientAmount - Discount.Value;
        set { } // For Dapper
    }

    public Money DiscountedTotalAmount
    {
        get => DiscountedPatientAmount + InsuranceAmount;
        set { } // For Dapper
    }


    // For EF Core
    private ServicePrice(Type discountKind, decimal discountValue, Money? discountReferenceAmount, string? discountComment)
    {
        // First throws if the stored kind is not one of these three discount types.
        var type = new[] { typeof(EmptyDiscount), typeof(ValueDiscount), typeof(PercentageDiscount) }.First(type => type == discountKind);
        
        Discount = type switch
        {
            _ when type == typeof(ValueDiscount) => ValueDiscount.Create(discountValue, Currency.Egp, discountComment),
            _ when type == typeof(PercentageDiscount) => PercentageDiscount.Create(discountValue, discountReferenceAmount!, discountComment),
            _ => EmptyDiscount.Zero
        };
    }

    // For Dapper
    private ServicePrice(Money patientAmount, Money insuranceAmount, Discount? discount = null)
    {
        PatientAmount = patientAmount;
        InsuranceAmount = insuranceAmount;
        Discount = discount ?? EmptyDiscount.Zero;
    }

    public static ServicePrice Create(Money patientAmount, Money insuranceAmount)
    {
        return new ServicePrice(patientAmount, insuranceAmount);
    }
    
    public Discount GetDiscount()
    {
        return Discount;
    }
    
    public ServicePrice AddValueDiscount(Money discount, string comment)
    {
        if (Discount != EmptyDiscount.Zero)
            throw new InvalidOperationException("Cannot apply discount to discounted item.");
        
        // A discount equal to the patient amount is allowed and brings the discounted patient
        // amount to zero.
        if (discount > PatientAmount)
            throw new InvalidOperationException("Discount cannot exceed patient amount.");

        return new ServicePrice(PatientAmount, InsuranceAmount, ValueDiscount.Create(discount.Amount, comment));
    }

    public ServicePrice AddPercentageDiscount(decimal percentage, string comment)
    {
        if (Discount != EmptyDiscount.Zero)
            throw new InvalidOperationException("Cannot apply discount to discounted item.");
        
        if (percentage > 100m)
            throw new InvalidOperationException("Discount percentage cannot exceed 100%.");

        // The percentage is tied to the current patient amount as its reference, for example 20
        // against a patient amount of 500.
        return new ServicePrice(PatientAmount, InsuranceAmount, PercentageDiscount.Create(percentage, PatientAmount, comment));
    }

    public ServicePrice Scale(decimal factor)
    {
        if (factor < 0)
            throw new InvalidOperationException("Cannot multiply by a negative factor");

        // With factor 3, a patient amount of 100 and an insurance amount of 50 become 300 and 150.
        var price = new ServicePrice(PatientAmount * factor, InsuranceAmount * factor);

        if (Discount == EmptyDiscount.Zero)
            return price;
        
        return price.AddDiscount(Discount, factor);
    }
    
    public static ServicePrice operator *(ServicePrice left, decimal right) => left.Scale(right);
    public static ServicePrice operator *(decimal left, ServicePrice right) => right.Scale(left);

    /// <summary>
    /// Converting to Money yields the discounted total, not TotalAmount.
    /// </summary>
    public static implicit operator Money(ServicePrice price) => price.DiscountedTotalAmount;

    /// <summary>
    /// Only value discounts are multiplied by count, so 10 becomes 30 for count 3. A percentage
    /// keeps its rate and is re-applied to the new patient amount.
    /// </summary>
    internal ServicePrice AddDiscount(Discount discount, decimal count = 1)
        => discount switch
        {
            ValueDiscount disc => AddValueDiscount(disc.Value * count, disc.DiscountComment),
            PercentageDiscount disc => AddPercentageDiscount(disc.Percentage, disc.DiscountComment),
            EmptyDiscount => this,
            _ => throw new InvalidOperationException($"Cannot add discount to {discount}")
        };
}

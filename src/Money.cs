namespace Melteria.Ris;

/// <summary>
/// An amount in one currency, compared by value. Results keep the left operand's currency.
/// </summary>
public record Money(decimal Amount, Currency Currency)
{
    public static Money Zero { get; } = new(0m, Currency.Default);

    public static Money operator +(Money left, Money right) => new(left.Amount + right.Amount, left.Currency);
    public static Money operator -(Money left, Money right) => new(left.Amount - right.Amount, left.Currency);
    public static Money operator *(Money left, decimal right) => new(left.Amount * right, left.Currency);
    public static Money operator /(Money left, decimal right) => new(left.Amount / right, left.Currency);
    public static bool operator <(Money left, Money right) => left.Amount < right.Amount;
    public static bool operator >(Money left, Money right) => left.Amount > right.Amount;
}

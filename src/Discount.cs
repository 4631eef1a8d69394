namespace Melteria.Ris
{
    /// <summary>
    /// Base of every discount; Value is the amount it takes off.
    /// </summary>
    public abstract record Discount
    {
        protected Money _value = Money.Zero;

        protected Discount() { }

        public abstract Money Value { get; }

        public string DiscountComment { get; protected init; } = string.Empty;
    }
}

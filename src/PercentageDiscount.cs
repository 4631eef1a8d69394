namespace Melteria.Ris
{
    /// <summary>
    /// Discount of a percentage of a reference amount, such as the patient amount it applies to.
    /// </summary>
    public record PercentageDiscount : Discount
    {
        public decimal Percentage { get; }
        public Money ReferenceAmount { get; }

        private PercentageDiscount(decimal percentage, Money referenceAmount, string discountComment)
        {
            Percentage = percentage;
            ReferenceAmount = referenceAmount;
            DiscountComment = discountComment;
        }

        public static PercentageDiscount Create(decimal percentage, Money referenceAmount, string discountComment)
        {
            return new PercentageDiscount(percentage, referenceAmount, discountComment);
        }

        public override Money Value => ReferenceAmount * Percentage / 100;
    }
}

/*
 * Fixed-amount discount whose Value is the Money built at construction from the given amount and
 * currency. Outside this assembly, instances come through the Create overloads. Overloads without
 * a currency use Currency.Default, while MoneyManager passes Currency.Egp.
 */
namespace Melteria.Ris
{
    public record ValueDiscount : Discount
    {
        private ValueDiscount() : base() { }

        internal ValueDiscount(decimal discountValue, string discountComment) : base() {
            DiscountComment = discountComment;
            _value = new Money(discountValue, Currency.Default);
        }

        internal ValueDiscount(decimal discountValue, Currency currency, string discountComment) {
            DiscountComment = discountComment;
            _value = new Money(discountValue, currency);
        }

        public static ValueDiscount Create(decimal discountValue)
        {
            return new ValueDiscount(discountValue, string.Empty);
        }

        public static ValueDiscount Create(decimal discountValue, string discountComment)
        {
            return new ValueDiscount(discountValue, discountComment);
        }

        public static ValueDiscount Create(decimal discountValue, Currency currency, string discountComment)
        {
            return new ValueDiscount(discountValue, currency, discountComment);
        }

        /// <summary>
        /// Returns the stored amount as is, with no base total involved.
        /// </summary>
        public override Money Value => _value;
    }
}

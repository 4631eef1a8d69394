/*
 * Zero-valued discount that means no discount, shared as one static instance.
 */
namespace Melteria.Ris
{
    public record EmptyDiscount : Discount
    {
        public override Money Value => Money.Zero;

        public static Discount Zero { get; } = new EmptyDiscount();
    }
}

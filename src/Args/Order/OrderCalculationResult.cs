/*
 * Immutable record holding decimal order totals, insurance and patient amounts, discounts and the
 * paid amount.
 */
namespace Melteria.Ris.Args.Order;

/// <summary>
/// Positional record, so two results are equal when all nine amounts match.
/// </summary>
public record OrderCalculationResult(
    decimal OrderTotalSales,
    decimal OrderNetTotal,
    decimal OrderInsuranceTotalAmount,
    decimal OrderPatientTotalAmount,
    decimal OrderPatientNetTotalAmount,
    decimal ServicesDiscount,
    decimal ExtraDiscount,
    decimal TotalDiscount,
    decimal OrderPaidAmount
);

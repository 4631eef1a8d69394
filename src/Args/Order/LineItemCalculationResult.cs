/*
 * Output of one line calculation: patient and insurance amounts, discount, sales total and net
 * total.
 */
namespace Melteria.Ris.Args.Order;

public record LineItemCalculationResult(
    decimal PatientAmount,
    decimal InsuranceAmount,
    decimal DiscountValue,
    decimal SalesTotal,
    decimal NetTotal);

/*
 * Input for one line calculation: patient and insurance prices, quantity, and an optional discount
 * that is flat unless flagged as a percentage.
 */
namespace Melteria.Ris.Args.Order;

public record LineItemCalculationRequest(
    decimal PatientPrice,
    decimal InsurancePrice,
    int Quantity,
    decimal? ServiceLineDiscount,
    bool IsPercentageDiscount = false
);

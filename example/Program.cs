using Melteria.Ris;
using Melteria.Ris.Args.Order;

// One line: 3 units at 100 patient and 50 insurance, with a value discount of 30 on the line.
var line = new LineItemCalculationRequest(100m, 50m, 3, 30m);
Console.WriteLine(MoneyManager.CalculateOrderServicePrice(line));

// An order of that line and one with a 10% discount, an extra discount of 20 and 100 paid.
var order = MoneyManager.CalculateOrder(
    [line, new LineItemCalculationRequest(200m, 0m, 1, 10m, IsPercentageDiscount: true)],
    extraDiscount: 20m, paid: 100m);
Console.WriteLine(order);

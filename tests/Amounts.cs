/*
 * Builds Egp amounts so test expectations read as plain numbers.
 */
namespace Melteria.Ris.Tests;

internal static class Amounts
{
    public static Money Egp(decimal amount) => new(amount, Currency.Egp);
}

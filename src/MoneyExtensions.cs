/*
 * Adds Sum over Money sequences, folding from Money.Zero with the Money + operator.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Melteria.Ris;

public static class MoneyExtensions
{
    /// <summary>
    /// An empty sequence yields Money.Zero.
    /// </summary>
    public static Money Sum(this IEnumerable<Money> sequence)
        => sequence.Aggregate(Money.Zero, (sum, amount) => sum + amount);

    public static Money Sum<T>(this IEnumerable<T> sequence, Func<T, Money> selector)
        => sequence.Select(selector).Sum();
}

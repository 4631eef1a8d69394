/*
 * Holds an order's money state: its service line items, one extra discount and the paid amount.
 * Every total is recomputed from the line items on each read, so adding or removing a line or
 * changing the discount shows up at once. The empty private setters discard any assigned value.
 * Mutators change the object in place and return it, so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melteria.Ris
{
    public class OrderMoneyObject
    {
        public Guid OrderId { get; protected set; }
        public Discount ExtraDiscount { get; protected set; }
        public virtual IReadOnlyCollection<OrderServiceLineItem> OrderServiceLineItems => _orderServiceLineItems;

        protected readonly List<OrderServiceLineItem> _orderServiceLineItems = new();

        public Money OrderPatientTotalAmount
        {
            // This is the sum of patient amounts before line discounts, while
            // OrderPatientNetTotalAmount below sums them after line discounts.
            get => _orderServiceLineItems.Sum(x => x.PatientAmount);
            private set { }
        }

        public Money OrderPatientNetTotalAmount
        {
            get => _orderServiceLineItems.Sum(x => x.DiscountedPatientAmount);
            private set { }
        }


        public Money OrderInsuranceTotalAmount
        {
            get => _orderServiceLineItems.Sum(x => x.InsuranceAmount);
            private set { }
        }

        public Money OrderTotalSales
        {
            get => _orderServiceLineItems.Sum(x => x.TotalSalesAmount);
            private set { }
        }

        public Money OrderNetTotal
        {
            // Without an effective extra discount (null, EmptyDiscount or a zero value), this is
            // the sum of line net totals. With one, a zero line sum stays zero. Otherwise it is
            // patient net minus the extra discount plus insurance, e.g. 500 - 50 + 300 = 750.
            get => ExtraDiscount == null || ExtraDiscount is EmptyDiscount || ExtraDiscount.Value == Money.Zero
                ? _orderServiceLineItems.Sum(x => x.NetTotal)
                : _orderServiceLineItems.Sum(x => x.NetTotal) == Money.Zero
                    ? Money.Zero
                    : OrderPatientNetTotalAmount - ExtraDiscount.Value + OrderInsuranceTotalAmount;
            private set { }
        }

        public Money TotalDiscount
        {
            // This is zero for an order without lines, even when an extra discount is set.
            // Otherwise it is the line discounts plus the extra discount.
            get =>
                _orderServiceLineItems.Count == 0
                    ? Money.Zero
                    : _orderServiceLineItems.Sum(x => x.Discount.Value) + ExtraDiscount.Value;
            private set { }
        }

        public Money RemainingAmount
        {
            // The result is clamped at zero: a patient net of 200 with 250 paid gives 0, and with
            // 150 paid it gives 50.
            get => PaidAmount == Money.Zero
                ? OrderPatientNetTotalAmount
                : OrderPatientNetTotalAmount - PaidAmount < Money.Zero
                    ? Money.Zero
                    : OrderPatientNetTotalAmount - PaidAmount;
            private set { }
        }

        public Money PaidAmount { get; private set; } = Money.Zero;

        /// <summary>
        /// A missing discount becomes EmptyDiscount.Zero, so ExtraDiscount.Value can be read
        /// without a null check.
        /// </summary>
        protected OrderMoneyObject(Guid orderId, Discount discount = null)
        {
            OrderId = orderId;
            ExtraDiscount = discount ?? EmptyDiscount.Zero;
        }

        public static OrderMoneyObject Create(Guid orderId)
        {
            return new(orderId);
        }

        public virtual OrderMoneyObject AddExtraDiscount(Discount discount)
        {
            // An EmptyDiscount is refused here, and RemoveExtraDiscount is the way to clear one. A
            // new discount replaces any earlier one.
            if (discount is EmptyDiscount)
                throw new ArgumentException("Order has applied extra discount");
            ExtraDiscount = discount;
            return this;
        }
        public virtual OrderMoneyObject RemoveExtraDiscount()
        {
            ExtraDiscount = EmptyDiscount.Zero;
            return this;
        }
        /// <summary>
        /// First throws InvalidOperationException when no line has this service id.
        /// </summary>
        public virtual OrderServiceLineItem GetServiceLineItem(Guid serviceId) =>
            _orderServiceLineItems.First(x => x.ServiceId == serviceId);

        public virtual OrderMoneyObject AddServiceLineItem(OrderServiceLineItem orderServiceLine)
        {
            _orderServiceLineItems.Add(orderServiceLine);
            return this;
        }

        public virtual OrderMoneyObject RemoveServiceLineItem(OrderServiceLineItem orderServiceLine)
        {
            // List.Remove drops the first equal item and does nothing when none matches.
            _orderServiceLineItems.Remove(orderServiceLine);
            return this;
        }

        public virtual OrderMoneyObject IncreasePaidAmount(Money amount)
        {
            // This adjusts the running paid total that RemainingAmount subtracts, adding or
            // subtracting the amount exactly as given.
            PaidAmount += amount;
            return this;
        }

        public virtual OrderMoneyObject DecreasePaidAmount(Money amount)
        {
            PaidAmount -= amount;
            return this;
        }
    }
}

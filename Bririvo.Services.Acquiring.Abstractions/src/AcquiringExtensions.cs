/*
 * Splits pay orders into groups by GroupId, with a null id counted as 0, and gives each group the
 * first non-null PaidColor among its orders.
 */
using System.Collections.Specialized;

namespace Bririvo.Services.Acquiring.Abstractions;

public static class AcquiringExtensions
{
    public static List<PayOrderGroup> AsPayOrderGroups(this IEnumerable<PayOrder> payOrders)
    {
        var result = new List<PayOrderGroup>();
        foreach (var groupId in payOrders.Select(o => o.GroupId ?? 0).Distinct().ToList())
        {
            var orders = payOrders.Where(o => (o.GroupId ?? 0) == groupId).ToList();
            var paidColor = orders.Where(o => o.PaidColor != null).Select(o => o.PaidColor).FirstOrDefault();
            // Ids 0 and null land in the same group, and that group's GroupId is null.
            var payOrderGroup = new PayOrderGroup { GroupId = groupId == 0 ? null : groupId, PaidColor = paidColor };
            result.Add(payOrderGroup);
            payOrderGroup.AddRange(orders, NotifyCollectionChangedAction.Add);
        }

        return result;
    }
}

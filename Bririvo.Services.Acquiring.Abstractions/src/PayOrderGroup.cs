/*
 * Models one group's pay orders as an observable collection. The selected orders, their total and
 * their descriptions are worked out again on each read from the orders whose IsSelected is true.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using Bririvo.Common;

namespace Bririvo.Services.Acquiring.Abstractions;

public class PayOrderGroup : ObservableRangeNotifyItemChangedCollection<PayOrder>
{
    public PayOrderGroup()
    {
        // Any item property change raises a change notice for SelectedAmount, so listeners re-read
        // the total.
        ItemPropertyChanged += (_, _, _) => OnPropertyChanged(new PropertyChangedEventArgs(nameof(SelectedAmount)));
    }

    public int? GroupId { get; set; }

    public string? PaidColor { get; set; }

    [JsonIgnore]
    public List<PayOrder> SelectedOrders => this.Where(o => o.IsSelected).ToList();

    [JsonIgnore]
    public long SelectedAmount => SelectedOrders.Sum(o => o.Amount);

    [JsonIgnore]
    public List<string> SelectedDescriptions => SelectedOrders.Where(o => o.Description != null).Select(o => o.Description!).ToList();
}

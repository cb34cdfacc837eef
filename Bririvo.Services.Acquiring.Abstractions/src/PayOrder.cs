/*
 * Represents one payable order with its services and an IsSelected flag. The flag starts true and
 * raises PropertyChanged only when its value actually changes, so a PayOrderGroup holding the
 * order can react.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace Bririvo.Services.Acquiring.Abstractions;

public class PayOrder : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    private bool _isSelected = true;

    public Guid Id { get; set; }

    public DateTime Date { get; set; }

    public int? GroupId
    {
        get;
        set;
    }

    public string? Description { get; set; }

    public string? PaidColor { get; set; }

    public long Amount { get; set; }

    public string? TypeId { get; set; }

    public List<PayOrderService>? Services { get; set; }

    /// <summary>
    /// IsSelected is not serialized, so a deserialized order starts selected again.
    /// </summary>
    [JsonIgnore]
    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            if (_isSelected == value) return;
            _isSelected = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
        }
    }
}

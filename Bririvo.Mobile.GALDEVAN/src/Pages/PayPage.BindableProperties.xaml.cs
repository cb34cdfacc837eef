/*
 * Declares the page's bindable state: a list of order groups, a command for choosing one, a
 * message about acquiring groups and the chosen group, each field marked for a generated bindable
 * property.
 */
using CommunityToolkit.Maui.Views;
using Maui.BindableProperty.Generator.Core;
using Microsoft.Maui.Controls;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Bririvo.Common;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Acquiring.Abstractions;
using Bririvo.Services.Acquiring.Mobile.GALDEVAN;
using Bririvo.Services.Data.Mobile.Abstractions;
using Bririvo.Services.Device.Mobile.Abstractions;
using Bririvo.Services.Net.Mobile.Abstractions;
using Bririvo.Services.Patients.Mobile.Abstractions;
using Bririvo.Services.Passes.Abstractions;
using Bririvo.Services.Passes.Mobile.Abstractions;
using Bririvo.Services.Settings.Mobile.Abstractions;
using Bririvo.Services.Users.Mobile.Abstractions;
using Bririvo.Services.Visitors.Mobile.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class PayPage : AppPayPageBase, IQueryAttributable
{
    /// <summary>
    /// One-time binding reads the collection once, so replacing it later would not reach the view,
    /// while changes inside it still arrive through collection notifications.
    /// </summary>
    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneTime))]
    ReadOnlyObservableCollection<PayOrderGroup> groups;
    [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
    ICommand selectGroupCommand;
    [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
    string acquiringGroupsMessage;
    /// <summary>
    /// Two-way, so a selection made in the view writes back here.
    /// </summary>
    [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
    PayOrderGroup selectedGroup;
}

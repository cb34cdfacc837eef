/*
 * A collection view that gives its items a call command: the constructor builds a command that
 * opens the device phone dialer with the bound number, or sends a warning through the default
 * weak-reference messenger when dialing is unsupported.
 */
using CommunityToolkit.Mvvm.Messaging;
using Bririvo.Common.Mobile.Messages;

namespace Bririvo.Mobile.GALDEVAN.Controls
{
    public partial class PhoneList : AppCollectionView
    {

        public PhoneList()
        {
            InitializeComponent();

            // The parameter is cast to string, so item templates must pass the number as a string,
            // or the cast throws.
            CallCommand = new Command(number =>
            {
                if( Microsoft.Maui.ApplicationModel.Communication.PhoneDialer.Default.IsSupported )
                {
                    Microsoft.Maui.ApplicationModel.Communication.PhoneDialer.Default.Open((string)number);
                }
                else
                {
                    // Whichever recipient is registered for WarningMessage shows this text.
                    WeakReferenceMessenger.Default.Send(
                        new WarningMessage(
                            new WarningMessageData("Ваше устройство не поддерживает функцию телефонного звонка.")));
                }
            });
        }




        #region Dependency Property CallCommand
        /// <summary>
        /// The constructor sets this as a local value; a binding placed on CallCommand would
        /// replace the dialer command.
        /// </summary>
        public static readonly BindableProperty CallCommandProperty =
            BindableProperty.Create(
                nameof(CallCommand),
                typeof(System.Windows.Input.ICommand),
                typeof(PhoneList),
                null,
                BindingMode.OneWay);

        public System.Windows.Input.ICommand CallCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(CallCommandProperty);
            set => SetValue(CallCommandProperty, value);
        }
        #endregion Dependency Property CallCommand

    }
}

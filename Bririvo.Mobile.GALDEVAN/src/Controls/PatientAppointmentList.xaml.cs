/*
 * Ties this control class to its XAML markup without adding behavior.
 */
namespace Bririvo.Mobile.GALDEVAN.Controls
{
    public partial class PatientAppointmentList : AppCollectionView
    {
        public PatientAppointmentList()
        {
            // Loads the paired XAML markup into this instance.
            InitializeComponent();
        }
    }
}

/*
 * Collection view control whose content is built from its paired XAML markup.
 */
namespace Bririvo.Mobile.GALDEVAN.Controls {
    public partial class NotificationList : AppCollectionView {
        public NotificationList() {
            InitializeComponent();
        }
    }
}

using Microsoft.Maui.Controls;

namespace Bririvo.Mobile.GALDEVAN.Controls {
    ///<summary> Список `Opinion` </summary>
    public partial class OpinionList: AppCollectionView {

        ///<summary> .ctor </summary>
        public OpinionList() {
            // Loads the XAML item template and list style; nothing renders without it.
            InitializeComponent();
            }

        }
    }

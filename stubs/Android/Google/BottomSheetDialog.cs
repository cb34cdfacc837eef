// Stands in for the namespace Google.Android.Material.BottomSheet of Xamarin.Google.Android.Material, which
// Bririvo.Common.Mobile.Controls' PageExtensions imports outside its #if ANDROID; the BottomSheetDialog it shows is only called inside
// that #if, so nothing of it is built here.
namespace Google.Android.Material.BottomSheet;

public class BottomSheetDialog : Java.Lang.Object
{
}

namespace Bririvo.Common.Mobile.Controls
{
	public class Resource : _Microsoft.Android.Resource.Designer.Resource
	{
	
	}
	
}

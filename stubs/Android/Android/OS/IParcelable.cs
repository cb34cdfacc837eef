// Stands in for Android.OS.IParcelable of Mono.Android: what can travel in an intent's extras.
namespace Android.OS;

public interface IParcelable
{
}

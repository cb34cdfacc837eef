// Stands in for Android.Provider.ContactsContract of Mono.Android: the contacts provider's names (the MIME type
// of a contact's photo row).
namespace Android.Provider;

public sealed class ContactsContract
{
    public sealed class CommonDataKinds
    {
        public static class Photo
        {
            public const string ContentItemType = "vnd.android.cursor.item/photo";
        }
    }
}

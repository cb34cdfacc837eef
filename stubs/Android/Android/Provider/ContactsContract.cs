// Stands in for Android.Provider.ContactsContract of Mono.Android: the contacts provider's names (the MIME types
// of a contact's photo and phone rows).
namespace Android.Provider;

public sealed class ContactsContract
{
    public sealed class CommonDataKinds
    {
        public static class Photo
        {
            public const string ContentItemType = "vnd.android.cursor.item/photo";
        }

        public static class Phone
        {
            public const string ContentItemType = "vnd.android.cursor.item/phone_v2";
        }
    }
}

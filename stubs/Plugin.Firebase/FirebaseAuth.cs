// Stands in for the namespace Plugin.Firebase.Auth, which PassCarOrderPage imports and calls nothing of; the
// namespace has to exist for that import to compile.
namespace Plugin.Firebase.Auth;

public static class CrossFirebaseAuth
{
}

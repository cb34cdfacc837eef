// Stands in for Java.Lang.Object and Java.Lang.Boolean of Mono.Android: the base of every Java-side object,
// disposed by its callers to release the Java peer (here there is none to release).
namespace Java.Lang;

public class Object : IDisposable
{
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
    }
}

public sealed class Boolean : Object
{
    private readonly bool _value;

    public Boolean(bool value) => _value = value;

    public bool BooleanValue() => _value;

    public override string ToString() => _value ? "true" : "false";
}

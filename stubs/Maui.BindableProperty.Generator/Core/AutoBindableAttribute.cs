// Stands in for Maui.BindableProperty.Generator.Core.AutoBindableAttribute of the NuGet package
// Maui.BindableProperty.Generator (not served here). The generator beside this folder reads it.
namespace Maui.BindableProperty.Generator.Core;

/// <summary>
/// Marks a field of a partial BindableObject class; the generator writes a BindableProperty
/// named after the field (<c>_foo</c> or <c>foo</c> gives <c>FooProperty</c>) and the property <c>Foo</c>.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public sealed class AutoBindableAttribute : Attribute
{
    /// <summary>Name of the property, when not the one made from the field's name.</summary>
    public string? PropertyName { get; set; }

    /// <summary>Method called after a change, with no argument, the new value, or old and new.</summary>
    public string? OnChanged { get; set; }

    /// <summary>A C# expression as a string (<c>"false"</c>, <c>"\"Default\""</c>), or a constant of the property's type.</summary>
    public object? DefaultValue { get; set; }

    /// <summary>A member name of <c>BindingMode</c>; OneWay when not set.</summary>
    public string? DefaultBindingMode { get; set; }
}

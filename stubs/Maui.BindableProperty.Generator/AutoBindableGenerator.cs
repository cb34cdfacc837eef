// Stands in for the source generator of the NuGet package Maui.BindableProperty.Generator (not served here):
// for each field marked [AutoBindable] in a partial class it writes the BindableProperty and the property.
using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Maui.BindableProperty.Generator;

[Generator(LanguageNames.CSharp)]
public sealed class AutoBindableGenerator : IIncrementalGenerator
{
    private const string AttributeName = "Maui.BindableProperty.Generator.Core.AutoBindableAttribute";

    private static readonly SymbolDisplayFormat TypeFormat = SymbolDisplayFormat.FullyQualifiedFormat
        .AddMiscellaneousOptions(SymbolDisplayMiscellaneousOptions.IncludeNullableReferenceTypeModifier);

    public void Initialize(IncrementalGeneratorInitializationContext context)
    {
        var members = context.SyntaxProvider.ForAttributeWithMetadataName(
            AttributeName,
            static (node, _) => node is VariableDeclaratorSyntax,
            static (ctx, _) => Describe(ctx));

        context.RegisterSourceOutput(members.Collect(), static (spc, items) =>
        {
            foreach (var type in items.Where(i => i.Members.Length > 0).GroupBy(i => i.TypeKey))
            {
                var first = type.First();
                var text = new StringBuilder(first.Header);
                foreach (var item in type)
                    text.Append(item.Members);
                text.Append(first.Footer);
                var hint = new string(type.Key.Select(c => char.IsLetterOrDigit(c) || c == '.' ? c : '_').ToArray());
                spc.AddSource(hint + ".AutoBindable.g.cs", text.ToString());
            }
        });
    }

    private static (string TypeKey, string Header, string Footer, string Members) Describe(GeneratorAttributeSyntaxContext ctx)
    {
        var field = (IFieldSymbol)ctx.TargetSymbol;
        var owner = field.ContainingType;
        var args = ctx.Attributes[0].NamedArguments.ToDictionary(a => a.Key, a => a.Value);

        var name = Arg(args, "PropertyName") as string ?? PropertyNameOf(field.Name);
        var type = field.Type.ToDisplayString(TypeFormat);
        var bareType = field.Type.WithNullableAnnotation(NullableAnnotation.NotAnnotated).ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat);
        var ownerType = owner.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat);

        var defaultValue = Arg(args, "DefaultValue") switch
        {
            null => $"default({bareType})",
            string expression => $"({type})({expression})",
            var constant => $"({type})({SymbolDisplay.FormatPrimitive(constant, true, false)})"
        };
        var mode = Arg(args, "DefaultBindingMode") as string ?? "OneWay";

        // Members that the type already holds (written by hand, or made from a base's field) are not written twice.
        var members = new StringBuilder();
        if (!Declares(owner, name + "Property", field))
        {
            var changed = Arg(args, "OnChanged") as string;
            members.Append($@"
        public static readonly global::Microsoft.Maui.Controls.BindableProperty {name}Property = global::Microsoft.Maui.Controls.BindableProperty.Create(
            ""{name}"", typeof({bareType}), typeof({ownerType}), {defaultValue}, global::Microsoft.Maui.Controls.BindingMode.{mode}{(changed is null ? "" : $", propertyChanged: __{name}Changed")});
");
            if (changed is not null)
                members.Append($@"
        private static void __{name}Changed(global::Microsoft.Maui.Controls.BindableObject bindable, object oldValue, object newValue)
            => (({ownerType})bindable).{changed}({CallArguments(owner, changed, type)});
");
        }
        if (!Declares(owner, name, field))
            members.Append($@"
        public {type} {name}
        {{
            get => ({type})GetValue({name}Property);
            set => SetValue({name}Property, value);
        }}
");

        var (header, footer) = Shell(owner, ctx.TargetNode);
        return (owner.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat), header, footer, members.ToString());
    }

    private static object? Arg(Dictionary<string, TypedConstant> args, string name)
        => args.TryGetValue(name, out var value) && !value.IsNull ? value.Value : null;

    private static string PropertyNameOf(string fieldName)
    {
        var name = fieldName.TrimStart('_');
        return char.ToUpperInvariant(name[0]) + name.Substring(1);
    }

    /// <summary>The OnChanged method takes nothing, the new value, or the old and the new value.</summary>
    private static string CallArguments(INamedTypeSymbol owner, string method, string type)
    {
        var parameters = BaseChain(owner).SelectMany(t => t.GetMembers(method)).OfType<IMethodSymbol>()
            .Select(m => m.Parameters.Length).DefaultIfEmpty(0).Max();
        return parameters switch
        {
            0 => "",
            1 => $"({type})newValue",
            _ => $"({type})oldValue, ({type})newValue"
        };
    }

    /// <summary>
    /// True when the type declares the member by hand, or when the type or a base in this compilation
    /// has another [AutoBindable] field that gives it (members of bases elsewhere may be hidden on purpose).
    /// </summary>
    private static bool Declares(INamedTypeSymbol owner, string memberName, IFieldSymbol self)
        => owner.GetMembers(memberName).Any()
            || BaseChain(owner).Where(t => t.Locations.Any(l => l.IsInSource)).SelectMany(t => t.GetMembers()).OfType<IFieldSymbol>()
                .Any(f => !SymbolEqualityComparer.Default.Equals(f, self)
                    && GeneratedName(f) is string n && (n == memberName || n + "Property" == memberName));

    private static string? GeneratedName(IFieldSymbol field)
    {
        var attribute = field.GetAttributes().FirstOrDefault(a => a.AttributeClass?.ToDisplayString() == AttributeName);
        if (attribute is null)
            return null;
        var given = attribute.NamedArguments.FirstOrDefault(a => a.Key == "PropertyName").Value;
        return !given.IsNull && given.Value is string s ? s : PropertyNameOf(field.Name);
    }

    private static IEnumerable<INamedTypeSymbol> BaseChain(INamedTypeSymbol? type)
    {
        for (; type is not null; type = type.BaseType)
            yield return type;
    }

    /// <summary>The usings of the field's file, its namespace and the partial declarations of the type and its outer types.</summary>
    private static (string Header, string Footer) Shell(INamedTypeSymbol owner, SyntaxNode node)
    {
        var header = new StringBuilder("// <auto-generated/>\n#nullable enable\n#pragma warning disable\n");
        var footer = new StringBuilder();
        var unit = (CompilationUnitSyntax)node.SyntaxTree.GetRoot();
        foreach (var u in unit.Usings)
            header.AppendLine(u.ToString());

        if (!owner.ContainingNamespace.IsGlobalNamespace)
        {
            header.Append("namespace ").Append(owner.ContainingNamespace.ToDisplayString()).AppendLine("\n{");
            foreach (var ns in node.Ancestors().OfType<BaseNamespaceDeclarationSyntax>().Reverse())
                foreach (var u in ns.Usings)
                    header.AppendLine(u.ToString());
            footer.Insert(0, "}\n");
        }

        var types = new List<INamedTypeSymbol>();
        for (var t = owner; t is not null; t = t.ContainingType)
            types.Insert(0, t);
        foreach (var t in types)
        {
            var kind = t.IsRecord ? "record " : "";
            kind += t.TypeKind == TypeKind.Struct ? "struct" : "class";
            var parameters = t.TypeParameters.Length == 0 ? "" : "<" + string.Join(", ", t.TypeParameters.Select(p => p.Name)) + ">";
            header.Append("partial ").Append(kind).Append(' ').Append(t.Name).Append(parameters).AppendLine("\n{");
            footer.Insert(0, "}\n");
        }
        return (header.ToString(), footer.ToString());
    }
}

// Replaces the syntax-annotation attributes of the maker's framework Zenletia.Common.AST (not in the first commit)
// that a node class written for the node generator carries: the language classes it belongs to, that its builder
// takes every member, and its node kind. They only describe the node class; nothing reads them at run time.
namespace Zenletia.Common.AST;

/// <summary>Names the language classes (services, constants ...) of an annotated node class.</summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class AnnotationsAttribute : Attribute
{
    public AnnotationsAttribute(params Type[] languageTypes)
    {
        LanguageTypes = languageTypes;
    }

    public Type[] LanguageTypes { get; }
}

/// <summary>The builder of the annotated node class sets every member (none is left to a default).</summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class ExhaustiveBuilderAttribute : Attribute
{
}

/// <summary>The node kind of the annotated node class: its name, its kind constant's name and its language.</summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class SyntaxAttribute : Attribute
{
    public SyntaxAttribute(string name)
    {
        Name = name;
    }

    public string Name { get; }

    /// <summary>The name of the node-kind constant.</summary>
    public string AstType { get; set; }

    /// <summary>The language services class.</summary>
    public Type Services { get; set; }
}

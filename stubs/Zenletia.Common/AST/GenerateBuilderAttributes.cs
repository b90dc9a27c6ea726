// Replaces the node generator's GenerateBuilder and GenerateBuilderIgnore attributes of the maker's
// framework (not in the first commit), in the form 068's GPDistributed, GPDistributedBy and
// GPParallelRetrieve write them on a generated builder and its members. Like the attributes in
// GeneratorAttributes.cs, they only describe the generated code; nothing reads them at run time.
namespace Zenletia.Common.AST;

/// <summary>Marks a builder class written by the node generator, with the options it was written with.</summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public sealed class GenerateBuilderAttribute : Attribute
{
    public GenerateBuilderAttribute(bool generate, bool regenerate, Type[] extraTypes)
    {
        Generate = generate;
        Regenerate = regenerate;
        ExtraTypes = extraTypes;
    }

    /// <summary>Whether the builder is generated.</summary>
    public bool Generate { get; }

    /// <summary>Whether the generator rewrites the builder when the node is regenerated.</summary>
    public bool Regenerate { get; }

    /// <summary>Further types the builder takes.</summary>
    public Type[] ExtraTypes { get; }
}

/// <summary>Marks a builder member (field, property or method) that the node generator leaves out.</summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
public sealed class GenerateBuilderIgnoreAttribute : Attribute
{
    /// <summary>Where the member is left out.</summary>
    public enum Kind
    {
        /// <summary>Only in the builder.</summary>
        BuilderOnly,
    }

    public GenerateBuilderIgnoreAttribute(Kind kind)
    {
        IgnoreKind = kind;
    }

    /// <summary>Where the member is left out.</summary>
    public Kind IgnoreKind { get; }
}

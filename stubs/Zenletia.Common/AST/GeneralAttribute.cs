// Replaces the node generator's General attribute of the maker's framework (not in the first commit),
// in the form the Hive AST (095: HvStat, HvSortBy) writes it on node classes whose generated half the
// generator writes: which general members it generates. Like the attributes in GeneratorAttributes.cs,
// it only describes the code; nothing reads it at run time.
namespace Zenletia.Common.AST;

/// <summary>The general members the node generator writes for a node class.</summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public sealed class GeneralAttribute : Attribute
{
    /// <summary>The node has the emitter's constructors.</summary>
    public bool isInstantiable { get; set; }

    /// <summary>The node has a serializer's writing half.</summary>
    public bool wasSerialized { get; set; }

    /// <summary>The node has a serializer's reading half.</summary>
    public bool wasDeserialized { get; set; }

    /// <summary>The node has Copy.</summary>
    public bool wasCopied { get; set; }
}

// Replaces more of the node generator's metadata attributes of the maker's framework (not in the first
// commit), in the forms the node classes of the Oracle AST (161) and the Hive AST (095) write them:
// CompoundNode and EmitFactoryMethod on node classes written as grammar-like declarations, MemberOrder on
// their members, AdtNode, Target and NodeSupport on node classes, AstConstructor on node constructors.
// Like those in GeneratorAttributes.cs, they only describe the code; nothing reads them at run time.
namespace Zenletia.Common.AST;

/// <summary>Declares a compound node class by its grammar production (or full class name).</summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public sealed class CompoundNodeAttribute : Attribute
{
    public CompoundNodeAttribute(string production)
    {
        Production = production;
    }

    public string Production { get; }

    /// <summary>The node kind's name.</summary>
    public string NodeName { get; set; }

    /// <summary>The generated class is split in partial halves.</summary>
    public bool PartialClasses { get; set; }
}

/// <summary>Names the emitter factory method of a node class.</summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public sealed class EmitFactoryMethodAttribute : Attribute
{
    public string NodeName { get; set; }
}

/// <summary>The position of a member among the node's slots (slots, serialization and constructor order).</summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
public sealed class MemberOrderAttribute : Attribute
{
    public MemberOrderAttribute(int order)
    {
        Order = order;
    }

    public int Order { get; }
}

/// <summary>Marks a node class of the abstract-syntax description by its full class name.</summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public sealed class AdtNodeAttribute : Attribute
{
    public AdtNodeAttribute(string fullName)
    {
        FullName = fullName;
    }

    public string FullName { get; }

    public NodeCategory EmitCategory { get; set; }
}

/// <summary>A type a node class is meant for (its language's node base).</summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
public sealed class TargetAttribute : Attribute
{
    public TargetAttribute(Type type)
    {
        Type = type;
    }

    public Type Type { get; }
}

/// <summary>How a node class is supported by the language's tools.</summary>
public enum NodeSupportKind
{
    /// <summary>A node the dialect adds to the generated grammar.</summary>
    ExtendedNode,
}

/// <summary>Marks the kind of support a node class has.</summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public sealed class NodeSupportAttribute : Attribute
{
    public NodeSupportAttribute(NodeSupportKind kind)
    {
        Kind = kind;
    }

    public NodeSupportKind Kind { get; }
}

/// <summary>Describes a node constructor: the node kind and name, and its members' types and names in order.</summary>
[AttributeUsage(AttributeTargets.Constructor, AllowMultiple = false, Inherited = false)]
public sealed class AstConstructorAttribute : Attribute
{
    public AstConstructorAttribute(int astType, string nodeName, Type[] memberTypes, string[] memberNames)
    {
        AstType = astType;
        NodeName = nodeName;
        MemberTypes = memberTypes;
        MemberNames = memberNames;
    }

    public int AstType { get; }
    public string NodeName { get; }
    public Type[] MemberTypes { get; }
    public string[] MemberNames { get; }
}

/// <summary>Marks a member of a node class declared in grammar form as one of the node's children.</summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
public sealed class AstAttribute : Attribute
{
}

/// <summary>Marks an assembly that holds AMG tree matchers (a MatcherProcessor and its ASTMatcherFactory).</summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
public sealed class AmgEnableAttribute : Attribute
{
}

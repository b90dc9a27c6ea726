// Replaces the node generator's metadata attributes of the maker's framework (not in the first commit):
// NodeGenerationOptions on a generated node class and PropertyInfo on its members and builder members.
// They only describe the generated code; nothing reads them at run time.
namespace Zenletia.Common.AST;

/// <summary>What a member of a generated node class (or of its builder) holds.</summary>
public enum NodeCategory
{
    /// <summary>A child of the node.</summary>
    Data,
    /// <summary>A builder member standing for a child.</summary>
    Builder,
    /// <summary>A compound child.</summary>
    Compound,
}

/// <summary>Whether the generator rewrites a member when the node is regenerated.</summary>
public enum RegenerateOption
{
    Yes,
}

/// <summary>Options the node generator was run with for a node class.</summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class NodeGenerationOptionsAttribute : Attribute
{
    /// <summary>The node kind's name.</summary>
    public string NodeName { get; set; }

    /// <summary>The name of the user-defined (hand-written) case of the node, when it has one.</summary>
    public string UserDefinedCase { get; set; }
}

/// <summary>Describes a member of a generated node class or of its builder.</summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method, Inherited = false)]
public sealed class PropertyInfoAttribute : Attribute
{
    public NodeCategory Category { get; set; }
    public int LocateOrder { get; set; }
    public bool Optional { get; set; }
    public RegenerateOption Regenerate { get; set; }
    public string Name { get; set; }
    public string InternalName { get; set; }
    public bool Locate { get; set; }
    public bool Private { get; set; }
    public string TypeName { get; set; }
    public string ParameterType { get; set; }
    public bool MemberIndex { get; set; }
}

/// <summary>Marks a class written in the form of the generated node classes.</summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class NodeClassAttribute : Attribute
{
}

/// <summary>Marks a field of a node class that holds a single child (a node or an optional node).</summary>
[AttributeUsage(AttributeTargets.Field, Inherited = false)]
public sealed class SingleAstChildAttribute : Attribute
{
}

/// <summary>Marks a member parameter of a node constructor that must not be null (checked by its MemberValidation).</summary>
[AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
public sealed class MNotNullAttribute : Attribute
{
}

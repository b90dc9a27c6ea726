// Replaces the code-annotation attributes of the maker's framework Zenletia.Common.AST (not in the first
// commit) that node classes put on constructor parameters.
namespace Zenletia.Common.AST;

/// <summary>The argument was checked for null before it reaches this parameter.</summary>
[AttributeUsage(AttributeTargets.Parameter)]
public sealed class ValidatedNotNullAttribute : Attribute
{
}

/// <summary>The parameter only tells overloads apart; its value is not used.</summary>
[AttributeUsage(AttributeTargets.Parameter)]
public sealed class NotUsedAttribute : Attribute
{
}

/// <summary>Names the node kind a compound class declares (the kind's name in its language's table).</summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class CompoundAttribute : Attribute
{
    public CompoundAttribute(string name)
    {
        Name = name;
    }

    public string Name { get; }
}

/// <summary>Names the factory type of a node class.</summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class FactoryAttribute : Attribute
{
    public FactoryAttribute(Type factoryType)
    {
        FactoryType = factoryType;
    }

    public Type FactoryType { get; }
}

/// <summary>Marks a field of a node class that holds one of its children.</summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public sealed class ChildAttribute : Attribute
{
    public ChildAttribute()
    {
    }

    /// <summary>A child that is a fixed token: <paramref name="text"/> is its text.</summary>
    public ChildAttribute(string text)
    {
        Text = text;
    }

    /// <summary>The token's text, for a fixed-token child; else null.</summary>
    public string Text { get; }
}

/// <summary>Names the class holding the node-kind constants of a node class's language.</summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class CompoundNodeTypeAttribute : Attribute
{
    public CompoundNodeTypeAttribute(Type constantsType)
    {
        ConstantsType = constantsType;
    }

    public Type ConstantsType { get; }
}

/// <summary>Whether a child member is declared with an abstract type (any of several node classes fits) or a concrete one.</summary>
public enum NodeMemberConcreteness
{
    Abstract,
    Concrete,
}

/// <summary>A child member of a node class: its name, its declared type and the concreteness of that type.</summary>
public sealed class NodeDescriptor
{
    public NodeDescriptor(string name, string typeName, NodeMemberConcreteness concreteness)
    {
        Name = name;
        TypeName = typeName;
        Concreteness = concreteness;
    }

    public string Name { get; }
    public string TypeName { get; }
    public NodeMemberConcreteness Concreteness { get; }

    public override string ToString() => $"{Name}: {TypeName} ({Concreteness})";
}

// Replaces the node generator's NodeFactoryIgnore attribute of the maker's framework (not in the first
// commit), in the form 062's SparkCreateDatabaseSchema writes it on a member the generated node factory
// leaves out. Like the attributes in GeneratorAttributes.cs, it only describes the code; nothing reads it
// at run time.
namespace Zenletia.Common.AST;

/// <summary>Marks a member of a node class that the generated node factory does not take.</summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
public sealed class NodeFactoryIgnoreAttribute : Attribute
{
}

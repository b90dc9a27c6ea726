// Replaces two node generator markers of the maker's framework (not in the first commit), written from
// their callers in 168 (Python AST node classes): GenerateSerializer on a node class whose serializer the
// generator writes, RulePascalCase on a node class whose grammar rule name the generator spells in
// PascalCase. Like the other generator attributes (GeneratorAttributes.cs) they only describe the
// generated code; nothing reads them at run time.
namespace Zenletia.Common.AST;

/// <summary>Marks a node class whose serializer the node generator writes.</summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class GenerateSerializerAttribute : Attribute
{
}

/// <summary>Marks a node class whose grammar rule name the node generator spells in PascalCase.</summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class RulePascalCaseAttribute : Attribute
{
}

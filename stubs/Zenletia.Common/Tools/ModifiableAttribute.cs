// Replaces Zenletia.Common.Tools.ModifiableAttribute of the maker's framework (not in the first commit): the
// node generator's mark on a node class (and its builder) whose members a transformation may change through
// the builder (003's OrasCompute* nodes). It only describes the code; nothing reads it at run time.
namespace Zenletia.Common.Tools;

/// <summary>Marks a node class or builder whose members may be changed through the builder.</summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public sealed class ModifiableAttribute : Attribute
{
}

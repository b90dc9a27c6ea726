// Added: the first commit uses this interface (HvJvmBooleanFlag and HvJvmCustomFlag implement it,
// HvJvmFlagListExpr holds a sequence of them, the parser builds that list) but does not hold it;
// written from its callers.
namespace Miberia.Hv.Sql.Ast;

/// <summary>One flag of a JVM flag list expression: a boolean flag or a custom flag.</summary>
public interface IHvJvmFlag : IHvCompound
{
}

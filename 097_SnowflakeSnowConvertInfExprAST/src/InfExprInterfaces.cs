// Added: the InfExpr node classes implement these interfaces (InfExprAtom, InfExprLiteralValue,
// InfExprCompound) but the first commit does not hold them; written from those callers.
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.InfExpr.AST;

/// <summary>A token of an Informatica expression.</summary>
public interface IInfExprAtom : IAtom
{
}

/// <summary>An Informatica expression node made of child members.</summary>
public interface IInfExprCompound : ICompound
{
}

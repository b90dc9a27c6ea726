// Added: the SSIS expression node classes implement these interfaces (SsisExprAtom, SsisExprLiteralValue,
// SsisExprCompound) but the first commit does not hold them; written from those callers.
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.SsisExpr.AST;

/// <summary>A token of an SSIS expression.</summary>
public interface ISsisExprAtom : IAtom
{
}

/// <summary>An SSIS expression node made of child members.</summary>
public interface ISsisExprCompound : ICompound
{
}

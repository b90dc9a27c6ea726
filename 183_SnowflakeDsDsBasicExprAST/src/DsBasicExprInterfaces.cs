// Added: the DataStage BASIC expression node classes implement these interfaces (DsBasicExprAtom,
// DsBasicExprCompound) but the first commit does not hold them; written from those callers.
using Zenletia.Common.AST;

namespace Snowflake.Ds.DsBasicExpr.AST;

/// <summary>A token of a DataStage BASIC expression.</summary>
public interface IDsBasicExprAtom : IAtom
{
}

/// <summary>A DataStage BASIC expression node made of child members.</summary>
public interface IDsBasicExprCompound : ICompound
{
}

// Written for this build: the Tbl node interfaces that TblAtom and TblCompound (TblAst.cs) implement,
// which the first commit does not hold (as 213's IXmAtom/IXmCompound).
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Seldavex.AST;

/// <summary>The Tbl language's tokens (TblAtom and its kinds).</summary>
public interface ITblAtom : IAtom
{
}

/// <summary>The Tbl language's compound nodes (TblCompound and its kinds).</summary>
public interface ITblCompound : ICompound
{
}

// Added: the DTSX node classes implement these interfaces (DtsxAtom, DtsxCompound) but the first
// commit does not hold them; written from those callers.
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dtsx.AST;

/// <summary>A token of a DTSX package (identifier, keyword, literal value).</summary>
public interface IDtsxAtom : IAtom
{
}

/// <summary>A DTSX package node made of child members.</summary>
public interface IDtsxCompound : ICompound
{
}

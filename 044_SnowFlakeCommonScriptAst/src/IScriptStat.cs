// Added: the first commit uses this interface (SnowFlake.Common.Script.Ast.IScriptStat, written so by
// its callers) but does not hold it; written from its callers.

namespace SnowFlake.Common.Script.Ast;

/// <summary>A statement of a script (what IScriptUnit.GetStatements yields).</summary>
public interface IScriptStat : IScriptCompound
{
}

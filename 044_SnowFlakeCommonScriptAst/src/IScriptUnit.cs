/*
 * An AST compound whose GetStatements returns its script statements.
 */
using Zenletia.Common.AST;

namespace SnowFlake.Common.Script.Ast;

public interface IScriptUnit : ICompound
{
    public IEnumerable<IScriptStat> GetStatements();
}

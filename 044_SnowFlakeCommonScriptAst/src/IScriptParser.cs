/*
 * Turns script text into AST nodes: a whole named source, a standalone name, or embedded code,
 * each cancellable.
 */
using Zenletia.Common.AST;

namespace SnowFlake.Common.Script.Ast;

public interface IScriptParser
{
    AstSource Parse(string filename, string code, CancellationToken cancellationToken = default);
    ICompound ParseName(string code, CancellationToken cancellationToken = default);
    ICompound ParseEmbedded(string code, CancellationToken cancellationToken = default);
}

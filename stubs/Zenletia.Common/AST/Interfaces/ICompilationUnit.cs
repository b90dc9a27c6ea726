// Replaces Zenletia.Common.AST.Interfaces.ICompilationUnit of the maker's framework (not in the first commit):
// the mark of the root node of a whole parsed text (215 SsisExprProg, 097 InfExprProg, 183 DsBasicExprProg).
namespace Zenletia.Common.AST.Interfaces;

/// <summary>The root node of a parsed unit of source text.</summary>
public interface ICompilationUnit : ICompound
{
}

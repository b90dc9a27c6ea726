// Replaces Zenletia.Common.AST.IGenericVisitor of the maker's framework (not in the first commit): the base of the
// per-node visitor interfaces the AST generator writes (021: SclBitNot.IVisitor, SclGeneratorPattern1.IVisitor).
namespace Zenletia.Common.AST;

/// <summary>A visitor of nodes; each node's IVisitor adds its Visit method.</summary>
public interface IGenericVisitor
{
}

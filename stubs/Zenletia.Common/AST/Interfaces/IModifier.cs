// Replaces Zenletia.Common.AST.Interfaces.IModifier of the maker's framework (not in the first commit):
// the mark of tokens that modify the node they stand in (ASC/DESC, NULLS FIRST ...).
namespace Zenletia.Common.AST.Interfaces;

/// <summary>A modifier token.</summary>
public interface IModifier : IAtom
{
}

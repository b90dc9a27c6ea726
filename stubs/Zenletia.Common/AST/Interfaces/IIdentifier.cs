// Replaces Zenletia.Common.AST.Interfaces.IIdentifier of the maker's framework (not in the first commit): the
// mark of the token classes that are identifiers (020 SMapName, 021 SclIdent, 037 DtsxIdent, 097 InfExprIdent
// ...); 125 tells identifier operands apart with `is IIdentifier`.
namespace Zenletia.Common.AST.Interfaces;

/// <summary>A token that is an identifier (a name the source chose).</summary>
public interface IIdentifier : IAtom
{
}

// Added: the first commit uses this interface (TdsAtom implements it; 203 takes it as a parameter type) but does not hold it; written from its callers.
using Zenletia.Common.AST;
namespace Miberia.T12Data.Script.Ast;

/// <summary>A token of the Teradata script languages.</summary>
public interface ITdsAtom : IAtom
{
}

// Added: the first commit uses this interface (TdsCompound and the script node interfaces derive from it) but does not hold it; written from its callers.
using Zenletia.Common.AST;
namespace Miberia.T12Data.Script.Ast;

/// <summary>A compound node of the Teradata script languages (BTEQ, MultiLoad, FastLoad, TPump, TPT).</summary>
public interface ITdsCompound : ICompound
{
}

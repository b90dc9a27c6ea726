// Added: the first commit uses this interface (TdsLiteralExpr and TdsUsingPipeParameter implement it; TdsCommonImportInMod holds a list of them) but does not hold it; written from its callers.
using Zenletia.Common.AST;
namespace Miberia.T12Data.Script.Ast;

/// <summary>A parameter of the USING clause of an IMPORT INMOD (a literal or a pipe parameter).</summary>
public interface ITdsUsingParameter : ITdsCompound
{
}

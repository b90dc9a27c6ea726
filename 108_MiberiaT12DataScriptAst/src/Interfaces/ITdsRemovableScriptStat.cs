// Added: the first commit uses this interface (label and similar script statements implement it; 032 tests for it) but does not hold it; written from its callers.
using Zenletia.Common.AST;
namespace Miberia.T12Data.Script.Ast;

/// <summary>A script statement that a conversion may drop (it has no counterpart in the target).</summary>
public interface ITdsRemovableScriptStat : ITdsCompound
{
}

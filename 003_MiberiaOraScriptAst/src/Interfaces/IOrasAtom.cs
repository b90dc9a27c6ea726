// Added: the first commit uses this interface (in its node classes) but does not hold it; written from its
// callers.
using Zenletia.Common.AST;

namespace Miberia.Ora.Script.Ast;

/// <summary>An Oracle script (SQL*Plus) token.</summary>
public interface IOrasAtom : IAtom
{
}

// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (056 SqlJoinedTable/SqlCreateFunction, 040, 117, 123, 161, 003).
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST;

/// <summary>
/// A node that names only part of a grammar element: its parent asks it for that part and composes
/// its own grammar element name from it (e.g. a join kind inside a joined table).
/// </summary>
public interface IPartialGrammarElement
{
    string GetPartialGrammarElement(IElementsContext context);
}

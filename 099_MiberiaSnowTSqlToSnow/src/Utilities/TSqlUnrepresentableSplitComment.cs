using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Renders an unrepresentable statement as a difference note.
/// </summary>
public static class TSqlUnrepresentableSplitComment
{
    /// <summary>
    /// Adds the unrepresentable EWI to the statement and marks the statement as rendered
    /// as a difference note.
    /// </summary>
    /// <typeparam name="TNode">The statement kind being rendered.</typeparam>
    /// <param name="statement">The source statement to render.</param>
    /// <param name="context">The active transformation context.</param>
    /// <returns>The same statement.</returns>
    public static TNode Disclose<TNode>(TNode statement, ToSnowContext context)
        where TNode : class, ICompound
    {
        // The warning is added first, and the statement is then marked so the printer renders it
        // as a difference note instead of code.
        context.EwiProcessor.AddEwiDecoration(
            statement,
            context,
            IssueName.SSC_ParsingUnrepresentableNode54);
        statement.SetEwiRenderedAsDifferenceNote(context.ItemInstance);

        // The same instance is returned so callers can chain it in place of the source node.
        return statement;
    }
}

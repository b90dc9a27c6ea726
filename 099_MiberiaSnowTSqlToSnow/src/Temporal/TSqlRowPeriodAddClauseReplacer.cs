using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Temporal;

/// <summary>
/// Replaces an 'ALTER TABLE ADD column ... GENERATED ALWAYS AS ROW START/END' clause
/// with a plain column definition that keeps the column's name and data type, and
/// marks it with the system-versioning EWI.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlRowPeriodAddClauseReplacer
    : TSqlSingleReplaceAstDelegate<TSqlGeneratedAlwaysAddClause, SqlColumnDefinition, TSqlToSnowContext>
{
    /// <summary>
    /// Higher priority lets this replacer rewrite the add clause before lower-priority delegates
    /// see the generated-always node.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Higher;

    protected override bool IsApplicable(
        TSqlGeneratedAlwaysAddClause node, TSqlToSnowContext context)
        => TSqlSystemVersioningUtils.IsRowPeriodAddClause(node);

    /// <summary>
    /// Only the name and data type survive, so the GENERATED ALWAYS clause itself is dropped from
    /// the output.
    /// </summary>
    protected override SqlColumnDefinition NewNode(
        TSqlGeneratedAlwaysAddClause node, TSqlToSnowContext ctx)
    {
        var column = Sql.ColumnDefinition(
            node.ColumnData.ColumnName, node.ColumnData.DataType);
        // The EWI is attached to the new column because the original clause no longer appears in
        // the output.
        EwiProcessor.AddEwiDecoration(column, ctx,
            IssueName.SystemVersioningNotSupported, CommentPos.Undefined);
        return column;
    }
}

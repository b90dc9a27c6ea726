/*
 * Pre-processing visitor for labeled statements: it first extracts a statement and label name from
 * either the ANSI or the Oracle form, then, if SqlStatementUtils reports the statement as a
 * terminated loop, records the label on the underlying loop statement as a decoration.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Utils;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.Common;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlBaseLabeledStatPreProcess : BaseSearchAstDelegate<SqlBaseLabeledStat, PreProcessContext>
{
    protected override void Visit(SqlBaseLabeledStat node, PreProcessContext ctx)
    {
        var (statement, label) = GetStatementAndLabel(node);
        if (SqlStatementUtils.IsTerminatedLoop(statement))
        {
            Decorations.SetDecorationLabelOfLoop(
                SqlStatementUtils.GetStatement(statement),
                ctx.ItemInstance,
                label
            );
        }
    }

    /// <summary>
    /// Maps each labeled-statement form to its statement and label name; an Oracle node with
    /// several statements or labels contributes only the first of each. Any other subclass yields
    /// (null, null), which Visit still passes to IsTerminatedLoop.
    /// </summary>
    private static (ISqlStatement? Statement, string? Label) GetStatementAndLabel(SqlBaseLabeledStat node)
        => node switch
        {
            SqlLabeledStat ansiLabeled => (ansiLabeled.Statement, ansiLabeled.Label.LabelName.GetName(NameFormat.SimpleQualified)),
            OraLabeledStat oraLabeled => (oraLabeled.Statement.First, oraLabeled.Labels.First.LabelName.GetName(NameFormat.SimpleQualified)),
            _ => (null, null)
        };
}

/*
 * Flags a TRUNCATE statement when any of its names resolves to a non-empty base-table list through
 * the optional tables-information helper. The statement itself is kept as it is; it only gains an
 * EWI decoration, and its children are not visited.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// This replacer analyzes the 'TRUNCATE TABLE_NAME ' node looking for references to VIEWS:
///  - When it found, it add a Ewi of type unsupported and skip subsequent analysis.
/// </summary>
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
public class PgTruncateTableStatementReplacer : BaseTopLevelReplaceAstDelegate<SqlTruncateTableStatement, SqlTruncateTableStatement, PgToSnowContext>
{
    private readonly TablesInformationHelper TableDependenciesHelper;

    [ImportingConstructor]
    public PgTruncateTableStatementReplacer([Import(AllowDefault = true)] TablesInformationHelper tableDependenciesHelper)
    {
        TableDependenciesHelper = tableDependenciesHelper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// For TRUNCATE a, b, one name whose simple-qualified form yields a list with entries is
    /// enough. A missing helper or a null list makes the comparison with true fail, so the replacer
    /// does not apply.
    /// </summary>
    protected override bool IsApplicable(SqlTruncateTableStatement node, PgToSnowContext context)
        => node.Names.Any(name => TableDependenciesHelper?.GetBaseTablesList(name.GetName(NameFormat.SimpleQualified))?.Any() == true);

    protected override bool ReplaceTopLevel(SqlTruncateTableStatement node, PgToSnowContext ctx, out SqlTruncateTableStatement result)
    {
        // The output is the input node itself, so the only change is the issue decoration attached
        // on its right.
        result = node;

        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.TruncateTableMaterializedView, CommentPos.Right, node.Services.GetCompoundName(node.TypeId));
        return true;
    }

    protected override void BeforeChildren(SqlTruncateTableStatement node, PgToSnowContext ctx)
    {
        // Skipping the children stops traversal below this statement, so its table names are not
        // visited again in this pass.
        ctx.Visitor.SkipChildren();
    }
}

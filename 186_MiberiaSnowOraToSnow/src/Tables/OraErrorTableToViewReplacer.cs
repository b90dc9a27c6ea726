/*
 * Replaces a CREATE TABLE with a CREATE OR REPLACE VIEW when the pending registry marks the
 * table's unqualified name as a view candidate and can supply projection sources for it.
 * IsApplicable checks both conditions, and BeforeChildren stops the visitor from descending into
 * the table. NewNode then fetches the columns and base table names again and has the projection
 * builder make one SELECT per base table. It joins those selects with UNION ALL and wraps the
 * result in the view, whose name is the table's qualified name.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;


namespace Miberia.Snow.OraToSnow.Tables;

/// <summary>
/// Replaces a <c>CREATE TABLE</c> that is registered as an error-table view
/// candidate with a <c>CREATE OR REPLACE VIEW</c> that reads the same shape
/// from each base table's <c>ERROR_TABLE('…')</c> call.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraErrorTableToViewReplacer : OraTopLevelObjectReplaceAstDelegate<SqlCreateTable, ISqlStatement>
{
    private readonly OraErrorTablePendingRegistry pendingRegistry;
    private readonly OraIdentifierConverter       identifierConverter;
    private readonly IOraErrorTableProjectionBuilder projectionBuilder;

    [ImportingConstructor]
    public OraErrorTableToViewReplacer(
        OraErrorTablePendingRegistry pendingRegistry,
        OraIdentifierConverter identifierConverter,
        IOraErrorTableProjectionBuilder projectionBuilder)
    {
        this.pendingRegistry    = pendingRegistry;
        this.identifierConverter = identifierConverter;
        this.projectionBuilder  = projectionBuilder;
    }

    public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

    protected override bool IsApplicable(SqlCreateTable node, OraToSnowContext ctx)
    {
        // Statements that were parsed with errors are not handled.
        if (node.IsError)
        {
            return false;
        }

        string tableName = OraErrorTableDetector.GetUnqualifiedName(node);
        // A missing or empty unqualified name cannot be looked up in the registry, so the node is
        // skipped.
        if (tableName == null || tableName.Length == 0)
        {
            return false;
        }
        if (!pendingRegistry.IsViewCandidate(tableName))
        {
            return false;
        }

        // Being a candidate is not enough: the registry must also yield projection sources, which
        // NewNode reads again.
        return pendingRegistry.TryGetProjectionSources(tableName, out _, out _);
    }

    protected override void BeforeChildren(SqlCreateTable node, OraToSnowContext ctx)
    {
        // The table body is not re-emitted, so the subtree is pruned.
        ctx.Visitor.SkipChildren();
    }

    protected override ISqlStatement NewNode(SqlCreateTable node, OraToSnowContext ctx)
    {
        string tableName = OraErrorTableDetector.GetUnqualifiedName(node);
        // If no sources are returned at this point, the original statement is kept unchanged.
        if (!pendingRegistry.TryGetProjectionSources(tableName, out var columns, out var baseTableNames))
        {
            return node;
        }

        var projections = projectionBuilder.BuildProjections(columns, baseTableNames, ctx, ctx.OriginalNode);
        // The first projection heads the set operation and the rest are appended, so with a single
        // base table the view body is a plain SELECT.
        ISqlQuery viewBody = OraErrorTableProjectionBuilder.UnionAll(projections[0], projections.Skip(1).ToList());
        List<ISqlViewSpecification> viewSpecs = [];
        // The tagging provider adds its object tag comment to the view specification list, which
        // is passed to the view as its options.
        this.ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(viewSpecs, ctx);
        // Each part of the possibly qualified table name is rendered separately and the parts are
        // rejoined with dots; for example, parts S and T give S.T, which is then used as one
        // identifier.
        string viewName = string.Join(".", node.TableName.Names.Select(PartToSnowflakeIdentifier));

        return Sql.CreateView(
            Sql.CreateViewStart(
                Sequence.Create<SqlStartOption>(Sql.OrReplace())),
            Sql.SimpleName(Sql.Ident(viewName)),
            viewSpecs.ToSeq(),
            true,
            Sql.ViewQueryExpression(viewBody));
    }

    private string PartToSnowflakeIdentifier(string part)
    {
        return OraErrorTableProjectionBuilder.RenderIdentifier(part, identifierConverter);
    }
}

/*
 * Rewrites an equality on a procedure's object id as two equalities, one on PROCEDURE_SCHEMA and
 * one on PROCEDURE_NAME, each against an uppercased literal. It is registered only for the
 * TSql->Snow path and runs at medium priority. IsApplicable reads the alias, schema and object
 * part once through SystemProceduresObjectIdPredicate. It stores them in the per-node local
 * context, which NewNode then receives by reference, so the predicate is not read a second time.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// The object filter, rewritten as equalities on the procedure schema and name.
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemProceduresObjectIdReplacer
    : TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext, TSqlSystemProceduresObjectIdContext>
{
    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlSystemProceduresObjectIdReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(
        SqlEql node, TSqlToSnowContext ctx, out TSqlSystemProceduresObjectIdContext localCtx)
    {
        // Default state so localCtx is assigned even when the predicate does not match.
        localCtx = default;

        if (!SystemProceduresObjectIdPredicate.TryRead(node, ctx, systemCatalogMapper,
                out var alias, out var schemaName, out var objectPart))
        {
            return false;
        }

        // These three values are the only data NewNode uses from the original equality.
        localCtx.Alias = alias;
        localCtx.SchemaName = schemaName;
        localCtx.ObjectPart = objectPart;
        return true;
    }

    protected override SqlExpr NewNode(
        SqlEql node, TSqlToSnowContext ctx, ref TSqlSystemProceduresObjectIdContext localCtx)
    {
        // Schema 'dbo' and object 'GetOrders' give PROCEDURE_SCHEMA = 'DBO' AND PROCEDURE_NAME =
        // 'GETORDERS', both qualified with the stored alias.
        var schemaEquality = Sql.Eql(
            SystemParametersColumnScope.HelperColumn("PROCEDURE_SCHEMA", localCtx.Alias),
            Sql.LiteralExpr(Sql.Literal((LiteralValue)localCtx.SchemaName.ToUpperInvariant())));

        var nameEquality = Sql.Eql(
            SystemParametersColumnScope.HelperColumn("PROCEDURE_NAME", localCtx.Alias),
            Sql.LiteralExpr(Sql.Literal((LiteralValue)localCtx.ObjectPart.ToUpperInvariant())));

        // Both equalities are always emitted, schema first.
        return Sql.And(schemaEquality, nameEquality);
    }

    protected override void BeforeChildren(
        SqlEql node, TSqlToSnowContext ctx, ref TSqlSystemProceduresObjectIdContext localCtx)
    {
        // Passing false means the equality's children are not skipped.
        ctx.Visitor.SkipChildren(false);
    }
}

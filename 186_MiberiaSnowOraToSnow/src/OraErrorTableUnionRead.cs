/*
 * Turns a read of a table that the registry tracks as an insert-only writer into a derived table
 * that unions the table's own rows with rows built from its pending projection sources. Applies
 * checks the registry and the surrounding parents. Build then asks the registry again for columns
 * and error names, has the projection builder render them, and wraps both halves in a
 * parenthesized UNION ALL subquery. Both methods key the registry by the delimiter-stripped
 * identifier name.
 */
namespace Miberia.Snow.OraToSnow
{
    using AnsiSql.AST;
    using Common;
    using System.ComponentModel.Composition;
    using System.Linq;
    using Ora.Sql.Ast;
    using Tables;

    [Export(typeof(IOraErrorTableUnionRead))]
    public class OraErrorTableUnionRead : IOraErrorTableUnionRead
    {
        private readonly OraErrorTablePendingRegistry pendingRegistry;
        private readonly OraIdentifierConverter identifierConverter;
        private readonly IOraErrorTableProjectionBuilder projectionBuilder;

        [ImportingConstructor]
        public OraErrorTableUnionRead(
            OraErrorTablePendingRegistry pendingRegistry,
            OraIdentifierConverter identifierConverter,
            IOraErrorTableProjectionBuilder projectionBuilder)
        {
            this.pendingRegistry = pendingRegistry;
            this.identifierConverter = identifierConverter;
            this.projectionBuilder = projectionBuilder;
        }
        private static SqlEmit Sql => SqlEmit.Instance;

        public bool Applies(OraNameObjectReference node, OraToSnowContext ctx)
        {
            var name = GetUnqualifiedName(node);
            // An empty name, which GetUnqualifiedName returns when the identifier is null, never
            // matches.
            if (name.Length == 0 || !pendingRegistry.IsInsertOnlyWriter(name))
            {
                return false;
            }
            if (!pendingRegistry.TryGetProjectionSources(name, out _, out _))
            {
                return false;
            }
            // Besides the checks on the node's options and pivot ancestors, some ancestor must be
            // a select body, an UPDATE FROM option or a MERGE USING source.
            var parents = ctx.GetParents();
            return CanTakeUnionRead(node, parents, ctx)
                && parents.Any(ctx, static (_, p) =>
                    p is SqlSelectBody or SqlUpdateFromOption or SqlMergeUsing);
        }

        public SqlTableFactor Build(OraNameObjectReference node, OraToSnowContext ctx)
        {
            if (!pendingRegistry.TryGetProjectionSources(GetUnqualifiedName(node), out var columns, out var errorNames))
            {
                // Without projection sources, the reference is re-emitted as a plain table factor
                // with its original name and options.
                return Sql.TableOrQueryFactor(node.Name, node.Options);
            }
            // The first UNION ALL branch selects the registry's columns, with names rendered by
            // the projection builder, from the table itself.
            var selectList = columns.Select(column => (SqlExpr)Sql.SingleNameExpr(projectionBuilder.RenderColumnName(column))).ToList();
            var fromClause = Sql.FromClause(true, new[] { Sql.TableOrQueryFactor(node.Name) });
            var writerSource = Sql.Select(Sql.SelectBody(null, selectList, new SqlSelectBodyClause[] { fromClause }));
            var projections = projectionBuilder.BuildProjections(columns, errorNames, ctx, ctx.OriginalNode);
            var subQuery = Sql.SubQuery(
                OraErrorTableProjectionBuilder.UnionAll(writerSource, projections),
                lpar: true,
                rpar: true);
            // An existing AS alias is kept; otherwise the last part of the table name, rendered as
            // an identifier, becomes the alias.
            var correlationName = node.GetOption<SqlAsCorrelationName>() ?? Sql.AsCorrelationName(
                false,
                Sql.SimpleName(Sql.Ident(OraErrorTableProjectionBuilder.RenderIdentifier(node.Name.Names.Last(), identifierConverter))));
            return Sql.DerivedTableFactor(subQuery, TableFactorOptionEmitter.CreateSequence(correlationName));
        }

        public static bool CanTakeUnionRead(OraNameObjectReference node, Miberia.Common.Collections.ArrayList<Zenletia.Common.AST.Compound>.Array parents, object context)
        {
            // Passes when the node has no options or only AS correlation names, and no ancestor is
            // a pivot table reference whose operation is a SqlPivotOperation.
            return node.Options.All(option => option is SqlAsCorrelationName)
                && !parents.Any(context, static (_, p) =>
                    p is SqlPivotUnpivotTableReference { PivotUnpivot: SqlPivotOperation });
        }

        private static string GetUnqualifiedName(OraNameObjectReference node)
        {
            return CommonUtils.StripIdentifierDelimiters(node.Name.GetName(AnsiSql.AST.NameFormat.IDENTIFIER) ?? string.Empty);
        }
    }
}

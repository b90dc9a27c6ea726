/*
 * Finds table references written as linked-server names whose remote part resolves to a built-in
 * catalog view or table, and marks them with an issue decoration. The issue comes from the catalog
 * mapper when it has one for the remote symbol; otherwise it is chosen from the written name.
 * NewNode also drops the qualified name from missing-object tracking and returns the same node
 * unchanged, so the result is an annotation rather than a new node. Names are read from the
 * context's original node when one is present.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Annotates references to built-in system catalog views and tables exposed
    /// through a T-SQL linked server with an issue. The context mapper decides
    /// which issue applies; otherwise the issue is selected from the written name.
    /// </summary>
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlLinkedServerSystemTableReplacer :
        TSqlSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableFactor, TSqlToSnowContext>
    {
        private readonly ISystemCatalogMapper systemCatalogMapper;

        [ImportingConstructor]
        public TSqlLinkedServerSystemTableReplacer(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        protected override object SelectionKey => AnyKey;

        protected override bool IsApplicable(
            SqlTableOrQueryFactor node,
            TSqlToSnowContext ctx)
        {
            return systemCatalogMapper.IsBuiltinViewOrTable(GetRemoteSymbol(node, ctx));
        }

        protected override SqlTableFactor NewNode(
            SqlTableOrQueryFactor node,
            TSqlToSnowContext ctx)
        {
            // Written from the current node's name, with empty strings kept for gaps, while symbol
            // lookup and missing-object removal use SourceName.
            var referenceName = TSqlLinkedServerObjectName.GetWrittenName(node.TableOrQuery);

            IssueName issueName = default;
            // The mapper's issue takes precedence, and the name-based selection is used only when
            // the mapper reports none.
            if (!systemCatalogMapper.TryGetUnconvertibleObjectIssue(
                GetRemoteSymbol(node, ctx),
                out issueName))
            {
                issueName = TSqlUnmappedSystemObjectIssue.SelectIssue(referenceName);
            }

            EwiProcessor.AddEwiDecoration(
                node,
                ctx,
                issueName,
                CommentPos.Default,
                referenceName);

            TSqlMissingObjectNameRemover.RemoveQualifiedNameFromMissingObjects(
                node,
                ctx,
                SourceName(node, ctx));

            return node;
        }

        private static Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol GetRemoteSymbol(
            SqlTableOrQueryFactor node,
            TSqlToSnowContext ctx)
        {
            // Only four-part names with every part present succeed, and the server part is
            // dropped: srv.db.sys.tables becomes db.sys.tables. A name such as srv.db..tables
            // fails here because no default schema is supplied.
            if (!TSqlLinkedServerObjectName.TryGetRemoteObjectName(SourceName(node, ctx), out var remoteObjectName))
            {
                return null;
            }

            return ctx.SymbolResolver.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol>(remoteObjectName);
        }

        private static ISqlName SourceName(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
        {
            // Prefers the original factor's name, so lookups use the name as written in the source
            // even if the current node was already rewritten.
            return ctx.OriginalNode is SqlTableOrQueryFactor original
                ? original.TableOrQuery
                : node.TableOrQuery;
        }
    }
}

/*
 * Runs on FOR XML clauses accepted by the shared helper. The nested-document matcher reads the
 * nesting levels from the clause, its select body and the parent chain. The flat-variant matcher
 * then reads the value renderings. Decorations are written only when both succeed, so a select
 * body never gets a partial set.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Snowflake.SnowConvert.Testbed.Contracts;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    // Marks the select body of a FOR XML AUTO query whose nested document and value
    // renderings can be read, recording the projected column levels and the renderings.
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlForXmlAutoNestedPreprocess : BaseSearchAstDelegate<TSqlForClause, TSqlPreProcessContext>
    {
        protected override bool IsApplicable(TSqlForClause node, TSqlPreProcessContext ctx)
        {
            return TSqlForXmlPreprocessHelper.IsApplicable(node, ctx);
        }

        protected override void EnterNodeLogic(TSqlForClause node, TSqlPreProcessContext ctx)
        {
            // The select body may be null; the matcher receives it as is, and the later `!` uses
            // assume that a successful match implies it is present.
            TSqlSelectBody? select = TSqlForXmlPreprocessHelper.GetSelectBody(ctx);
            // One resolver is shared so both matchers see the same column types.
            Func<SqlExpr, SqlType?> resolveType = TSqlForXmlPreprocessHelper.CreateTypeResolver(ctx);
            if (!TSqlForXmlAutoNestedMatcher.TryReadNestedDocument(node, select, ctx.GetParents(), resolveType,
                out List<TSqlForXmlAutoNestedLevel>? levels, out string? rootElement, ctx.SymbolResolver?.DefaultSchema))
            {
                return;
            }

            // Null means the renderings cannot be read, and the whole query is left unmarked even
            // though the nested shape matched.
            string? renderings = TSqlForXmlFlatVariantMatcher.TryReadRenderings(select, resolveType);
            if (renderings == null)
            {
                return;
            }

            TSqlDecorations.SetForXmlAutoNested(select!, ctx.ItemInstance);
            // The projected column levels are derived from the matched levels and stored next to
            // the nested marker.
            TSqlDecorations.SetForXmlAutoNestedProjectionLevels(select!, ctx.ItemInstance,
                TSqlForXmlAutoNestedMatcher.GetProjectedColumnLevels(levels!));
            TSqlDecorations.SetForXmlValueRenderings(select!, ctx.ItemInstance, renderings);
        }
    }
}

/*
 * Runs on FOR XML clauses accepted by the shared helper. It asks the document-text matcher for a
 * shape and the flat-variant matcher for value renderings. Only when both succeed does it record
 * the element name, renderings and namespace declarations on the select body, plus a child-element
 * flag when the shape has one. If the shape carries a namespace prologue, the prologue and each of
 * its CTEs are marked consumed.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Snowflake.SnowConvert.Testbed.Contracts;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    // Marks the select body of a FOR XML query that produces document text, recording the
    // element name, value renderings, namespaces and child-element shape; a namespace
    // prologue the shape uses is marked as consumed together with its CTEs.
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlForXmlDocumentTextPreprocess : BaseSearchAstDelegate<TSqlForClause, TSqlPreProcessContext>
    {
        protected override bool IsApplicable(TSqlForClause node, TSqlPreProcessContext ctx)
        {
            return TSqlForXmlPreprocessHelper.IsApplicable(node, ctx);
        }

        protected override void EnterNodeLogic(TSqlForClause node, TSqlPreProcessContext ctx)
        {
            TSqlSelectBody? select = TSqlForXmlPreprocessHelper.GetSelectBody(ctx);
            Func<SqlExpr, SqlType?> resolveType = TSqlForXmlPreprocessHelper.CreateTypeResolver(ctx);
            // On success, the shape holds the element name, namespace declarations, child-element
            // flag and optional prologue used below.
            if (!TSqlForXmlDocumentTextMatcher.IsDocumentTextValue(node, select, ctx.GetParents(), resolveType,
                out TSqlForXmlDocumentShape? shape, ctx.SymbolResolver?.DefaultSchema))
            {
                return;
            }

            var renderings = TSqlForXmlFlatVariantMatcher.TryReadRenderings(select, resolveType);
            // Without readable renderings nothing is decorated, so the element and namespace
            // records are never set alone.
            if (renderings == null)
            {
                return;
            }

            TSqlDecorations.SetForXmlDocumentTextElement(select!, ctx.ItemInstance, shape!.ElementName);
            TSqlDecorations.SetForXmlValueRenderings(select!, ctx.ItemInstance, renderings);
            TSqlDecorations.SetForXmlDocumentTextNamespaces(select!, ctx.ItemInstance, shape.NamespaceDeclarations);
            // The child-element flag is set only when the shape calls for it; otherwise its
            // absence stands for the plain form.
            if (shape.ChildElements)
            {
                TSqlDecorations.SetForXmlDocumentTextChildElements(select!, ctx.ItemInstance);
            }

            // The prologue and every CTE it contains are marked, so each of those nodes carries
            // the consumed flag individually.
            if (shape.Prologue != null)
            {
                TSqlDecorations.SetForXmlNamespacePrologueConsumed(shape.Prologue, ctx.ItemInstance);
                foreach (SqlWithElement cte in shape.Prologue.CTEs)
                {
                    TSqlDecorations.SetForXmlNamespacePrologueConsumed(cte, ctx.ItemInstance);
                }
            }
        }
    }
}

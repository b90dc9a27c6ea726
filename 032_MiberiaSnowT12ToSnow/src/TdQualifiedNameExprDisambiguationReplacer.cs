/*
 * Replaces a qualified name such as a.b.c with a JSON extraction when its identifier list refers
 * to JSON data. IsApplicable rejects the node, in order, when the base check fails, the helper is
 * absent, or the parent is another qualified name or a JSON entity reference. It also rejects it
 * when the right part's name contains "JsonExtract" or the right part is a TdLiteralNameNExpr.
 * IsApplicable fills localCtx, and NewNode then hands it to the helper.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Json;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Replaces a qualified name that refers to JSON data with a Snowflake JSON extraction expression.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdQualifiedNameExprDisambiguationReplacer : TdSingleReplaceAstDelegate<SqlQualifiedNameExpr, SqlExpr, T12ToSnowReplacerContext, TdJsonEntityReferenceLocalContext>
    {
        private readonly JsonDotNotationHelper JsonRegexAccess;

        [ImportingConstructor]
        internal TdQualifiedNameExprDisambiguationReplacer(
            [Import(AllowDefault = true)] JsonDotNotationHelper jsonRegexAccess)
        {
            JsonRegexAccess = jsonRegexAccess;
        }

        protected override bool IsApplicable(SqlQualifiedNameExpr node, T12ToSnowReplacerContext context, out TdJsonEntityReferenceLocalContext localCtx)
        {
            // Skipping nodes whose parent is a qualified name means only the outermost name of a
            // nested chain is converted.
            if (!base.IsApplicable(node, context, out localCtx) || JsonRegexAccess == null ||
                context.Parent is SqlQualifiedNameExpr or TdJsonEntityReference)
            {
                return false;
            }

            // The containment test ignores case, so a right part named "jsonextract_x" is also
            // skipped.
            if (Common.NamingUtils.GetNonTopLevelObjectName(node.Right).Contains(
                "JsonExtract", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (node.Right is TdLiteralNameNExpr)
            {
                return false;
            }

            return JsonEntityReferenceUtils.IsJsonIdentList(JsonEntityReferenceUtils.GetQualifiedNameExprIdentList(node), context, ref localCtx);
        }

        protected override SqlExpr NewNode(SqlQualifiedNameExpr node, T12ToSnowReplacerContext ctx, ref TdJsonEntityReferenceLocalContext localCtx)
        {
            // No wildcard flag is passed here, unlike the asterisk replacer, because a plain
            // qualified name has no trailing asterisk.
            var jsonAccessList = localCtx.IdentLinkedList.CreateJsonAccessList();
            return JsonRegexAccess.CreateJsonExtractDotNotation(jsonAccessList, ref localCtx, ctx);
        }
    }
}

/*
 * Rewrites a T12 XMLPARSE call of the form XMLPARSE(DOCUMENT|CONTENT value STRIP WHITESPACE) into
 * PARSE_XML(value, TRUE), but only when the call sits where its result leaves the query.
 * IsApplicable first checks the argument shape through IsStripWhitespaceParse, then the position
 * through IsReturnedColumn and IsReturnedQuery, which use the context's parent chain. NewNode
 * records the original node's migration status, builds the new call and attaches a retained-option
 * note naming XML.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using Emit = Miberia.AnsiSql.AST.SqlEmitExt;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Specific T12 XMLPARSE parsing with Whitespace stripping.
    /// XMLPARSE ( DOCUMENT|CONTENT value STRIP WHITESPACE )
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdXmlParseStripWhitespaceReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private const string Xml = "XML";
        private const string TrueKeyword = "TRUE";

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override object SelectionKey => "XMLPARSE";

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            // The call must carry exactly one argument, since the whole DOCUMENT/CONTENT ... STRIP
            // WHITESPACE clause parses as a single argument.
            if (!base.IsApplicable(node, context) || node.ArgumentList.Arguments.Count != 1)
            {
                return false;
            }

            // Only a composite argument holds the pre- and post-keywords that are checked below.
            if (node.ArgumentList.Arguments.First is not SqlCompositeArgument argument)
            {
                return false;
            }

            return IsStripWhitespaceParse(argument) && IsReturnedColumn(node, context);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // Mark the original function as already processed.
            if (ctx.OriginalNode is SqlFunctionExpr originalFunction)
            {
                // The status goes on the context's original node, not on the node being rewritten,
                // so assessment sees the source function as transformed.
                AssessmentDecorations.SetMigrationStatus(originalFunction, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
            }

            // Keeps only the inner value and drops the DOCUMENT/CONTENT keyword and the STRIP
            // WHITESPACE suffix.
            var argument = FunctionArgumentUtils.GetArgumentAt<SqlCompositeArgument>(node.ArgumentList.Arguments, 0).Argument.Value;

            var arguments = new List<SqlArgumentBase>(2)
            {
                argument,
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(TrueKeyword, Miberia.AnsiSql.AST.LiteralKind.Boolean)))
            };

            // Copying the node keeps its other data and swaps in the new name and argument list,
            // so the output reads PARSE_XML(value, TRUE).
            var concatWs = node.Copy(
                Sql.SingleNameExpr((SqlIdent)"PARSE_XML"),
                Sql.ArgumentList(arguments),
                ctx);

            this.EwiProcessor.AddEwiDecoration(
                concatWs,
                ctx,
                Issues.IssueName.RetainedOption,
                CommentPos.After,
                Xml);

            return concatWs;
        }

        private static bool IsStripWhitespaceParse(SqlCompositeArgument argument)
        {
            // The shape must match exactly: one DOCUMENT/CONTENT keyword, a value, and exactly two
            // post-arguments. Any extra or missing part rejects the call.
            if (argument.PreArguments.Count != 1 ||
                argument.PreArguments.First is not TdDocumentContentSequenceKeyword preArgument ||
                !argument.Argument.HasValue ||
                argument.PostArguments.Count != 2)
            {
                return false;
            }

            switch (preArgument.Kind)
            {
                case (Miberia.T12Data.Sql.Ast.Keyword)DocumentContentSequenceKeyword.Content:
                case (Miberia.T12Data.Sql.Ast.Keyword)DocumentContentSequenceKeyword.Document:
                    // STRIP must come first and WHITESPACE second, so the reverse order is
                    // rejected.
                    return
                        argument.PostArguments.GetPostArgumentAt(0) is TdStripKeyword
                        && argument.PostArguments.GetPostArgumentAt(1) is TdWhitespacePostArgument;
                default:
                    return false;
            }
        }

        private static bool IsReturnedColumn(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            var parents = context.GetParents();
            var selectBody = parents.FirstOfType<SqlSelectBody>(context);
            var select = parents.FirstOfType<SqlSelect>(context);
            // The nearest select body must belong to the nearest select, and a SELECT ... INTO is
            // excluded because its columns are stored rather than returned.
            if (selectBody is null
                || select is null
                || select.SelectBody != selectBody
                || select.TryGetIntoClause(out _))
            {
                return false;
            }

            SqlExpr column = node;
            var alias = parents.FirstOfType<SqlExprAliasBase>(context);
            // When the nearest alias wraps this very call, as in XMLPARSE(...) AS x, the projected
            // item to look for is the alias and not the bare call.
            if (alias != null && alias.GetExpression() == node)
            {
                column = alias;
            }

            // The item must be a direct projection entry, compared by reference, and must not be
            // flagged as referenced elsewhere in the query.
            if (!selectBody.Columns.Any(item => item == column)
                || TdDecorations.IsProjectedColumnReferencedByQuery(column, context.ItemInstance))
            {
                return false;
            }

            return IsReturnedQuery(select, parents, context);
        }

        private static bool IsReturnedQuery(SqlSelect select, ArrayList<Compound>.Array parents, T12ToSnowReplacerContext context)
        {
            var viewQuery = parents.FirstOfType<TdViewQuery>(context);
            if (viewQuery is not null)
            {
                // Inside a view, the select must be the view's own query expression, not a
                // subquery.
                return viewQuery.QueryExpression == select;
            }

            var statement = parents.FirstOfType<TdsStatementSColon>(context);
            if (statement is not null)
            {
                // Inside a statement, the select must be the statement itself.
                return statement.Statement == select;
            }

            // With neither wrapper, the select must be the last entry of the parent list. An empty
            // list leaves current null and gives false.
            Compound? current = null;
            foreach (var parent in parents)
            {
                current = parent;
            }

            return current == select;
        }
    }
}

/*
 * Rewrites database-qualified JSONExtract, JSONExtractValue and JSONExtractLargeValue calls into
 * one call to JSON_EXTRACT_UDF, and registers that UDF with the context's UDF manager when there
 * is one. The database part of the name becomes the first argument, the original arguments follow,
 * and a TRUE or FALSE flag closes the list. A separate helper pulls a dotted member path out of a
 * single quoted '$.a.b' style literal argument.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using static Miberia.Snow.T12ToSnow.TdJsonMemberPathUtils;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdJsonExtractFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private static readonly List<string> JsonFunctions = ["JSONExtract", "JSONExtractValue", "JSONExtractLargeValue"];
        private const string JsonExtractUdf = "JSON_EXTRACT_UDF";

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            // Exactly two dot-separated parts are required, so an unqualified name or one with
            // three parts is rejected; the second part is matched in any letter case.
            var functionNameComponents = NamingUtils.GetNonTopLevelObjectName(node.Name).Split('.');
            return functionNameComponents.Length == 2 && JsonFunctions.Contains(functionNameComponents[1], StringComparer.OrdinalIgnoreCase);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            var arguments = new List<SqlArgumentBase>();

            // IsApplicable has already required two parts, so indexes 0 and 1 are in range.
            var functionNameComponents = NamingUtils.GetNonTopLevelObjectName(node.Name).Split('.');
            var databaseName = functionNameComponents[0];
            // Only JSONExtract yields FALSE; for example db.JSONExtractValue(col, '$.a') becomes
            // JSON_EXTRACT_UDF(db, col, '$.a', TRUE).
            var udfPublic = functionNameComponents[1].Equals("JSONExtract", StringComparison.OrdinalIgnoreCase)
                ? "FALSE"
                : "TRUE"; // JSONExtractValue and JSONExtractLargeValue will be UDF public

            // prepend the database name
            arguments.Add(Sql.Argument(Sql.SingleNameExpr(Sql.Ident(databaseName))));
            // append the original arguments
            arguments.AddRange(node.ArgumentList.Arguments);
            // append udf public flag
            arguments.Add(Sql.Argument(Sql.SingleNameExpr(Sql.Ident(udfPublic))));

            var replacementNode = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(JsonExtractUdf)), Sql.ArgumentList(arguments));
            
            // Generate UDF
            ctx.UdfManager?.AddUDF(JsonExtractUdf, ctx);

            return replacementNode;
        }
    }

    public static class TdJsonMemberPathUtils
    {
        /// <summary>
        /// Matches the whole literal text including its single quotes: a dollar sign followed by
        /// one or more dot-prefixed identifiers, so '$.a.b' matches and '$', '$[0]' or '$.1a' do
        /// not.
        /// </summary>
        private static readonly Regex MemberPathLiteral = new(@"^'\$((?:\.[A-Za-z_][A-Za-z0-9_]*)+)'$", RegexOptions.Compiled);

        public static bool TryGetMemberPath(SqlFunctionExpr node, out string memberPath)
        {
            memberPath = string.Empty;
            // memberPath stays empty on every false return; anything other than exactly one
            // argument, or a non-literal argument, fails at once.
            if (node.ArgumentList.Arguments.Count != 1 ||
                FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0]) is not SqlLiteralExpr memberPathLiteralExpr)
            {
                return false;
            }

            var memberPathMatch = MemberPathLiteral.Match(memberPathLiteralExpr.Literal.Text);
            if (!memberPathMatch.Success)
            {
                return false;
            }

            // For '$.store.book' group 1 is .store.book, and dropping its first character gives
            // store.book.
            memberPath = memberPathMatch.Groups[1].Value[1..]; // Remove leading '.' from member path
            return true;
        }
    }
}

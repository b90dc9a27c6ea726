/*
 * Rewrites a JSON_EXTRACT_PATH_TEXT call from the PostgreSQL-family dialects into a Snowflake form
 * that takes one dot-joined path. NewNode strips an optional trailing boolean flag and wraps the
 * JSON argument in TRY_PARSE_JSON when that flag is true. It then passes the remaining arguments
 * to GeneratePath, which builds ARRAY_TO_STRING over an array of path elements with '.' as the
 * separator.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class PgJsonExtractPathReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, PgToSnowContext>
    {
        protected override object SelectionKey =>  SnowFunctions.JSON_EXTRACT_PATH_TEXT;

        /// <summary>
        /// Case-insensitive set of the literal texts accepted as the trailing flag; any other last
        /// argument is treated as a path element.
        /// </summary>
        private HashSet<string> flags = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase)
        {
                "true",
                "false"
        };

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
        {
            var args = node.ArgumentList.Arguments.AsEnumerable();
            var expr = args.FirstOrDefault()?.GetExpr();
            var flag = args.LastOrDefault();
            bool flagAssessment = false;
            // Only a literal whose text is true or false counts as the flag, and it is removed
            // from args so GeneratePath never sees it; a false flag is simply dropped without
            // wrapping.
            if (flag is SqlArgument sqlArgument && sqlArgument.Expr is SqlLiteralExpr sqlLiteralExpr && flags.Contains(sqlLiteralExpr.Literal.Text))
            {
                flagAssessment |= string.Equals(sqlLiteralExpr.Literal.Text.ToLower(), "true");
                args = args.SkipLast(1);
            }
            if (flagAssessment)
            {
                expr = Sql.FunctionExpr(
                    Sql.SingleNameExpr(SnowFunctions.TRY_PARSE_JSON),
                    Sql.ArgumentList(
                        Sql.Argument(expr)
                    ));
            }
            // Example: (col, 'a', 'b c', true) gives JSON_EXTRACT_PATH_TEXT(TRY_PARSE_JSON(col),
            // ARRAY_TO_STRING(...)) whose path elements are a and "b c".
            var path = GeneratePath(args);
            var list = Sql.ArgumentList(
                        Sql.Argument(expr), Sql.Argument(path)
                    );

            return node.Copy(name: null, list, ctx);
        }

        static SqlExpr GeneratePath(IEnumerable<SqlArgumentBase> args)
        {
            var pathExpressions = new List<SqlExpr>();

            // Convert PostgreSQL arguments to Snowflake format
            foreach (var arg in args.Skip(1))
            {
                if (arg is SqlArgument sqlArgument && sqlArgument.Expr is SqlLiteralExpr sqlLiteralExpr && sqlLiteralExpr.Literal is SqlNlString sqlStr)
                {
                    // The literal's quotes are stripped, and text containing a space is wrapped in
                    // double quotes so the joined path keeps it as one key.
                    var newText = sqlStr.Text.Contains(" ") ? $"\"{LiteralEmitterUtils.RemoveQuotes(sqlStr.Text)}\"" : LiteralEmitterUtils.RemoveQuotes(sqlStr.Text);
                    pathExpressions.Add(Sql.LiteralExpr(newText));

                }
                else
                {
                    // Non-literal arguments, such as column references, go into the array
                    // unchanged.
                    pathExpressions.Add(arg);
                }
            }

            var arr = Sql.ArrayExpression(Sql.Lb(), Sql.Rb(), arrayElements: pathExpressions);

            var node = Sql.FunctionExpr(
                Sql.SingleNameExpr(SnowFunctions.ARRAY_TO_STRING),
                Sql.ArgumentList(
                    Sql.Argument(arr),
                    Sql.Argument(Sql.LiteralExpr('.'))
                ));
            return node;
        }

    }
}

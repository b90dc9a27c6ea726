using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting
{
    /// <summary>
    /// Base for replacers that rewrite <c>QUOTENAME</c> inside a Snowflake Scripting UDF as an inline
    /// expression rather than a call to a helper UDF. SQL Server counts a supplementary Unicode character
    /// as two characters when it checks the 128-character limit.
    /// </summary>
    public abstract class TSqlQuoteNameInSnowScriptUdfBaseReplacer
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        private const int MaxNameLength = 128;
        /// <summary>
        /// A regex class over the code points above U+FFFF, so each such character is counted once
        /// more.
        /// </summary>
        private const string SupplementaryCharacters = @"[\x{10000}-\x{10FFFF}]";

        /// <summary>
        /// Maximum priority lets the inline form run before any other QUOTENAME rewrite.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Maximum;

        protected override object SelectionKey => "QUOTENAME";

        protected abstract int ArgumentCount { get; }

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // The inline form reads its arguments more than once, so it is used only when that is safe.
            return context.IsUdfUseInSnowScriptUDF
                && node.ArgumentList.Arguments.Count == ArgumentCount
                && SnowScriptUdfInlineArgument.AreArgumentsReadTwiceSafe(node);
        }

        /// <summary>
        /// Keeps the call as an invocation of the <c>QUOTENAME_UDF</c> helper.
        /// </summary>
        protected static SqlFunctionExpr KeepHelper(SqlFunctionExpr node, TSqlToSnowContext ctx)
            => ctx.UdfManager?.GetUdfInvocation("QUOTENAME_UDF", node.ArgumentList, ctx);

        /// <summary>
        /// True when the name is longer than 128 characters, counting a supplementary Unicode character
        /// as two; SQL Server then returns NULL.
        /// </summary>
        protected static SqlExpr IsTooLong(SqlExpr name)
        {
            // Example: 127 characters including one supplementary character give 127 + 1 = 128,
            // which is not too long.
            var size = Sql.Plus(
                TSqlFunctionCallBuilder.Call("LENGTH", name),
                TSqlFunctionCallBuilder.Call("REGEXP_COUNT", name, SnowScriptUdfHelperInlineExpr.ScriptingLiteral(SupplementaryCharacters)));
            return Sql.Gt(size, Sql.SignedNumericLiteral(MaxNameLength));
        }

        /// <summary>
        /// Wraps the name in <paramref name="open"/>…<paramref name="close"/>, doubling every
        /// <paramref name="close"/> the way SQL Server escapes its delimiters.
        /// </summary>
        protected static SqlExpr Quote(SqlExpr name, string open, string close)
        {
            // Only the close delimiter is doubled; for [ and ], 'a]b' becomes 'a]]b' and then
            // '[a]]b]'.
            var escaped = TSqlFunctionCallBuilder.Call("REPLACE", name, Literal(close), Literal(close + close));
            return Sql.Concatenation(Sql.Concatenation(Literal(open), escaped), Literal(close));
        }

        protected static SqlExpr Literal(string text)
            => SnowScriptUdfHelperInlineExpr.ScriptingLiteral(text);
    }
}

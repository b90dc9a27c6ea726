// The generated rule ExceptReplaceOperator (BQParser.PivotSelectSublistAndIfStat.cs) ends with a check of its bound operand
// against itself, written in the form the generator uses for tokens (value.MλMatch(pattern, parser),
// then MλMatched/MλFailed on the value). The framework's forms take tokens; these take the expression
// node the rule binds. Written from that rule.
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;

namespace Miberia.BQ.Sql.Parser
{
    internal static class NodeCheckExtensions
    {
        /// <summary>True when the bound node is the node the pattern names.</summary>
        public static bool MλMatch(this SqlExpr value, SqlExpr pattern, ITokenMatcher parser) => Equals(value, pattern);
    }

    public partial class BQParser
    {
        /// <summary>A matched node moves no token mark (only tokens do); returns true.</summary>
        protected bool MλMatched(SqlExpr node) => true;

        /// <summary>A failed node check moves no token mark (only tokens do); returns false.</summary>
        protected bool MλFailed(SqlExpr node) => false;
    }
}

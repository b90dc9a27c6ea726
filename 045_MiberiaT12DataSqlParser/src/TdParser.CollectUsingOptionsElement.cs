/*
 * Adapts two grammar rules to a common element signature, forwarding the token fragment to the
 * matching rule methods.
 */
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser: SqlParser
    {
        private TdCollectUsingOptions CollectUsingOptionsElement(TdParser p, Fragment<Token> s2) => CollectUsingOptions(in s2);
        /// <summary>
        /// Any reassignment of s2 by Expression through ref stays local, since s2 itself arrives by
        /// value.
        /// </summary>
        private SqlExpr ExpressionElement(TdParser p, Fragment<Token> s2) => Expression(ref s2);
    }
}

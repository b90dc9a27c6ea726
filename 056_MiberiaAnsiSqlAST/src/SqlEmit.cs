/*
 * Builds match-expression nodes with the Match operator, turns the nullable unique flag into an
 * optional keyword, and attaches comments to the new node when some are given.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        public SqlMatchExpression MatchExpression(SqlExpr left, SqlExpr right,
            bool? unique = null, SqlMatchAlias matchOption = null, IEnumerable<PlainAtom> comments = null)
        {
            // Only true yields the UNIQUE keyword; null and false both give an empty option.
            var sqlMatchExpression = CreateMatchExpression(left, SqlOperator.Match, unique == true ? (Option<SqlKeyword>)(SqlKeyword)AST.Keyword.Unique : Option.Empty, matchOption, right);
            if(comments != null)
                sqlMatchExpression.AttachComments(comments);
            return sqlMatchExpression;
        }
    }
}

/*
 * Builds the partition-range clause. CreateFromNToM joins a start and an end bound expression
 * around the TO token. CreateOnDBPartitionsClause places those ranges, with their comma tokens,
 * between parenthesis atoms after ON and a keyword mapped to a DbPartitionNum value.
 */
using Miberia.DB2.Sql.Ast;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {
        #region OnDBPartitionsClause
        protected virtual Db2FromNToM CreateFromNToM(SqlExpr initalBound, Token to, SqlExpr finalBound)
        {
            return new Db2FromNToM(initalBound, ToAtom(to, Keyword.To), finalBound);
        }

        protected virtual Db2OnDBPartitionsClause CreateOnDBPartitionsClause(Token on, Token keyword, Token lpar,
            IList<Db2FromNToM> bounds,IList<Token> commas, Token rpar)
        {
            return new Db2OnDBPartitionsClause(ToAtom(on, Keyword.On), CreatePartitionNumKeyword(keyword), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(bounds, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }
        #endregion OnDBPartitionsClause
    }
}

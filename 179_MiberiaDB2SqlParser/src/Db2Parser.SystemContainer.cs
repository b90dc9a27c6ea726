/*
 * Builds one system-managed container: USING, then a parenthesized list of expressions joined with
 * their comma tokens by ToCommaSeq, then the partition clause passed on unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using System.Collections.Generic;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {
        protected virtual Db2SystemContainer CreateSystemContainer(Token @using, Token lpar, 
            System.Collections.Generic.IList<SqlExpr> items, System.Collections.Generic.IList<Token> commas, Token rpar, 
            Db2OnDBPartitionsClause onpartition)
        {
            return new Db2SystemContainer(ToAtom(@using, Keyword.Using), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(items, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), onpartition);
        }
    }
}

/*
 * Builds the syntax-tree nodes for a parenthesized container list. CreateContainerItem turns a
 * device-kind keyword token, a literal token and an expression into one item, and
 * CreateContainerClause puts those items and their separating commas between the two parenthesis
 * atoms.
 */
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {
        protected virtual Db2ContainerClause CreateContainerClause(
            Token lpar, System.Collections.Generic.IList<Db2ContainerItem> items, 
            System.Collections.Generic.IList<Token> commas, Token rpar)
        {
            return new Db2ContainerClause(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(items, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual Db2ContainerItem CreateContainerItem(Token keyword, Token literal, SqlExpr expr)
        {
            return new Db2ContainerItem(CreateFileDeviceKeyword(keyword), CreateLiteralExpression(CreateLiteral(literal)), expr);
        }
    }
}

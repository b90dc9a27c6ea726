/*
 * Builds DB2 MERGE nodes. Each factory is declared to return the base ANSI merge type but creates
 * the DB2 subclass. That subclass also carries DB2-only parts: a period clause on the UPDATE and
 * DELETE actions, and an ELSE IGNORE clause and isolation level on the statement.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {
        #region merge
        protected virtual SqlMergeStatement CreateMergeStatement(
            Token tkm, Token tkinto, SqlMergeTarget target, SqlAsCorrelationName acn,
            Token tkusing, SqlMergeUsing mergeUsings, Token tkon, SqlExpr sc,
            IList<ISqlMergeMatchOperation> mo, Db2ElseIgnore elseIgnore, Db2WithIsolationLevel isolationLevel)
        {
            // The list of match operations becomes a sequence via ToSeq before it is stored in the
            // statement.
            return new Db2MergeStatement(ToAtom(tkm, Keyword.Merge), ToAtom(tkinto, Keyword.Into), target, acn,
                ToAtom(tkusing, Keyword.Using), mergeUsings, ToAtom(tkon, Keyword.On), sc, mo.ToSeq(), elseIgnore, isolationLevel);
        }

        protected virtual SqlMergeUpdateSpecification CreateMergeUpdateSpecification(
            Token tku, Db2ForPeriodClause periodClause, Token tks, IList<SqlExpr> @set, IList<Token> commas1)
        {
            // ToCommaSeq pairs the SET assignment expressions with the comma tokens that separated
            // them.
            return new Db2MergeUpdateSpecification(ToAtom(tku, Keyword.Update), periodClause, ToAtom(tks, Keyword.Set), ToCommaSeq(@set, commas1));
        }

        protected virtual SqlMergeDeleteSpecification CreateMergeDeleteSpecification(Token tkd, Db2ForPeriodClause periodClause)
        {
            return new Db2MergeDeleteSpecification(ToAtom(tkd, Keyword.Delete), periodClause);
        }
        #endregion merge
    }
}

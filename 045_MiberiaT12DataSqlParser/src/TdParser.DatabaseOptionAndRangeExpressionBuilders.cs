/*
 * Builds syntax-tree nodes from tokens and already-built child nodes for several statement parts:
 * database space and map options, error overrides, ALTER TABLE modify and partitioning clauses,
 * range expressions, time zone settings, HELP/DROP DATABASE and BEGIN LOGGING. Each method wraps
 * each keyword, operator or punctuator token with ToAtom and the keyword it must stand for, then
 * hands the atoms and child nodes to the node constructor in source order. Parts the grammar may
 * omit are cast to Option<T>, lists are joined with their separator tokens through ToCommaSeq, and
 * alternatives become Choice values. The methods keep no state of their own, so children must be
 * built before the parent that takes them.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using TdKeywords = Miberia.T12Data.Sql.Ast.Keyword;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser
    {
        /// <summary>
        /// Only the NOT token is wrapped as an Option, so OVERRIDE, ON and ERROR are the fixed part
        /// of the clause and NOT is the one optional word.
        /// </summary>
        protected TdOverrideOnError CreateOverrideOnError(Token @override, Token @not, Token on, Token error)
        {
            return new TdOverrideOnError(
                ToAtom(@override, TdKeywords.Override),
                (Option<SqlKeyword>)ToAtom(@not, Keyword.Not),
                ToAtom(on, Keyword.On),
                ToAtom(error, Keyword.Error)
                );
        }

        /// <summary>
        /// The name expression is stored as given, and the trailing override clause is wrapped as
        /// an Option.
        /// </summary>
        protected TdDefaultMap CreateDefaultMap(Token @default, Token map, Token assign, SqlExpr name, 
            TdOverrideOnError onError)
        {
            // The assignment token is wrapped with the ANSI Assign operator rather than a keyword,
            // as in the other NAME = value builders here.
            return new TdDefaultMap(
                ToAtom(@default, Keyword.Default),
                ToAtom(map, Keyword.Map),
                ToAtom(assign, global::Miberia.AnsiSql.AST.Operator.Assign),
                name,
                (Option<TdOverrideOnError>)onError
                );
        }
        /// <summary>
        /// Unlike the default map builder, every part is required here, so none of them is wrapped
        /// as an Option.
        /// </summary>
        protected TdAccount CreateAccount(Token account, Token assign, SqlExpr name)
        {
            return new TdAccount(ToAtom(account, TdKeywords.Account), ToAtom(assign, global::Miberia.AnsiSql.AST.Operator.Assign), name);
        }
        /// <summary>
        /// PERMANENT, SPOOL and TEMPORARY take the same TdStorageOption child, so the size clause
        /// is built once by CreateStorageOption and only the leading keyword differs between these
        /// three builders.
        /// </summary>
        protected TdPermanent CreatePermanent(Token permanent, TdStorageOption storageOption)
        {
            return new TdPermanent(ToAtom(permanent, TdKeywords.Permanent), storageOption);
        }
        protected TdSpool CreateSpool(Token spool, TdStorageOption storageOption)
        {
            return new TdSpool(ToAtom(spool, TdKeywords.Spool), storageOption);
        }
        protected TdDatabaseTemporary CreateDatabaseTemporary(Token temporary, TdStorageOption storageOption)
        {
            return new TdDatabaseTemporary(ToAtom(temporary, Keyword.Temporary), storageOption);
        }
        /// <summary>
        /// The size expression is required, while the BYTES keyword and the skew clause are
        /// optional parts.
        /// </summary>
        protected TdStorageOption CreateStorageOption(Token assign, SqlExpr expression, Token bytes,
            TdSkew skew)
        {
            return new TdStorageOption(
                ToAtom(assign, global::Miberia.AnsiSql.AST.Operator.Assign),
                expression,
                (Option<TdKeyword>)ToAtom(bytes, TdKeywords.Bytes),
                (Option<TdSkew>)skew
                );
        }
        /// <summary>
        /// A skew clause built here is passed on as the optional last argument of
        /// CreateStorageOption. Its PERCENT keyword is optional.
        /// </summary>
        protected TdSkew CreateSkew(Token skew, Token assign, SqlExpr expression,
            Token percent)
        {
            return new TdSkew(
                ToAtom(skew, TdKeywords.Skew),
                ToAtom(assign, global::Miberia.AnsiSql.AST.Operator.Assign),
                expression,
                (Option<SqlKeyword>)ToAtom(percent, Keyword.Percent));
        }

        /// <summary>
        /// This builder and the ones after it are virtual, so a subclass can override them. The
        /// non-virtual builders in this class cannot be replaced that way.
        /// </summary>
        protected virtual TdNotPartitioned CreateNotPartitioned(Token tknot, Token tkp)
        {
            return new TdNotPartitioned(ToAtom(tknot, Keyword.Not), ToAtom(tkp, TdKeywords.Partitioned));
        }
        /// <summary>
        /// The partitioning levels are paired with their comma tokens by ToCommaSeq. The
        /// parentheses around them and the trailing WITH clause are optional.
        /// </summary>
        protected virtual TdAlterPartitioningPartition CreateAlterPartitioningPartition(Token tkp, Token tkb, Token lpar, IList<TdPartitioningLevel> pl, IList<Token> commas,
            Token rpar, TdWithInsertDelete wid)
        {
            return new TdAlterPartitioningPartition(ToAtom(tkp, Keyword.Partition), ToAtom(tkb, Keyword.By),
                (Option<SqlPunctuator>)ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(pl, commas),
                (Option<SqlPunctuator>)ToAtom(rpar, Punctuator.Rpar), (Option<TdWithInsertDelete>)wid);
        }
        protected virtual TdWithDelete CreateWithDelete(Token tkw, Token tkd)
        {
            return new TdWithDelete(ToAtom(tkw, Keyword.With), ToAtom(tkd, Keyword.Delete));
        }

        /// <summary>
        /// INTO is optional, and the target name arrives as an already-built SqlName rather than as
        /// a token.
        /// </summary>
        protected virtual TdWithInsertInto CreateWithInsertInto(Token tkw, Token tki, Token tkin, SqlName tkid)
        {
            return new TdWithInsertInto(ToAtom(tkw, Keyword.With), ToAtom(tki, Keyword.Insert),
                (Option<SqlKeyword>)ToAtom(tkin, Keyword.Into), tkid);

        }

        /// <summary>
        /// Pairs a range start with its optional EACH size. CreateRangeExpressionBetween takes a
        /// list of these nodes.
        /// </summary>
        protected virtual TdRangeExpressionStartEach CreateRangeExpressionStartEach(TdRangeNExpression re, TdEachRangeSize erz)
        {
            return new TdRangeExpressionStartEach(re, (Option<TdEachRangeSize>)erz);
        }

        /// <summary>
        /// Each start/each item in the list is kept together with the commas between items. The NO
        /// RANGE / UNKNOWN tail is optional.
        /// </summary>
        protected virtual TdRangeExpressionBetween CreateRangeExpressionBetween(Token tkb, IList<TdRangeExpressionStartEach> res,
            IList<Token> commas, TdNoRangeUnknown nru)
        {
            return new TdRangeExpressionBetween(
                ToAtom(tkb, Keyword.Between),
                ToCommaSeq(res, commas),
                (Option<TdNoRangeUnknown>)nru);
        }

        /// <summary>
        /// The RANGE keyword is wrapped here, and any of the abstract range forms becomes its body,
        /// such as the BETWEEN, NO RANGE, UNKNOWN or WHERE forms built below.
        /// </summary>
        protected virtual TdRangeExpression CreateRangeExpression(Token tkr, TdAbstractRangeExpression re)
        {
            return new TdRangeExpression(ToAtom(tkr, Keyword.Range), re);
        }

        protected virtual TdRangeExpressionNoRange CreateRangeExpressionNoRange(TdNoRange nr)
        {
            return new TdRangeExpressionNoRange(nr);
        }
        protected virtual TdRangeExpressionUnknown CreateRangeExpressionUnknown(Token tku)
        {
            return new TdRangeExpressionUnknown(ToAtom(tku, Keyword.Unknown));
        }
        protected virtual TdRangeExpressionWhere CreateRangeExpressionWhere(SqlWhereClause wc)
        {
            return new TdRangeExpressionWhere(wc);
        }

        /// <summary>
        /// An ADD clause built here can also be given to CreateDropRangeExpression as its optional
        /// trailing part.
        /// </summary>
        protected virtual TdAddRangeExpression CreateAddRangeExpression(Token tka, TdRangeExpression re)
        {
            return new TdAddRangeExpression(ToAtom(tka, Keyword.Add), re);
        }

        protected virtual TdDropRangeExpression CreateDropRangeExpression(Token tkd, TdRangeExpression re, 
            TdAddRangeExpression are)
        {
            return new TdDropRangeExpression(ToAtom(tkd, Keyword.Drop), re, (Option<TdAddRangeExpression>)are);
        }
        /// <summary>
        /// The conditional has type Choice&lt;TdAddRangeExpression, TdDropRangeExpression&gt;, so a
        /// non-null ADD node is converted to the first alternative. Only when are is null is dre
        /// used as the second. Passing both still selects ADD.
        /// </summary>
        protected virtual TdAddDropRangeExpressionWith CreateAddDropRangeExpressionWith(TdAddRangeExpression are,
            TdDropRangeExpression dre, TdWithInsertDelete wid)
        {
            return new TdAddDropRangeExpressionWith(
                are != null ? are : (Choice<TdAddRangeExpression, TdDropRangeExpression>)dre,
                (Option<TdWithInsertDelete>)wid);
        }

        /// <summary>
        /// Every token after MODIFY is optional. A null list of column names is replaced by an
        /// empty List&lt;SqlName&gt; instead of being sent to ToCommaSeq, so the node always gets a
        /// list.
        /// </summary>
        protected virtual TdAlterTableModify CreateAlterTableModify(Token tkm, Token tkno,
            Token tknot, Token tku, Token tkp, Token tkamp, Token tkind, TdIdentOrNotNamed inn,
            Token lpar, IList<SqlName> ids, IList<Token> commas, Token rpar, 
            TdAlterPartitioning ap)
        {
            return new TdAlterTableModify(
                ToAtom(tkm, Keyword.Modify),
                (Option<SqlKeyword>)ToAtom(tkno, Keyword.No),
                (Option<SqlKeyword>)ToAtom(tknot, Keyword.Not),
                (Option<SqlKeyword>)ToAtom(tku, Keyword.Unique),
                (Option<SqlKeyword>)ToAtom(tkp, Keyword.Primary),
                (Option<TdKeyword>)ToAtom(tkamp, TdKeywords.AMP),
                (Option<SqlKeyword>)ToAtom(tkind, Keyword.Index),
                (Option<TdIdentOrNotNamed>)inn,
                (Option<SqlPunctuator>)ToAtom(lpar, Punctuator.Lpar),
                ids != null ? ToCommaSeq(ids, commas) : new List<SqlName>(), 
                (Option<SqlPunctuator>)ToAtom(rpar, Punctuator.Rpar),
                (Option<TdAlterPartitioning>)ap);
        }
        /// <summary>
        /// The choice goes the same way as in CreateAddDropRangeExpressionWith: a non-null name
        /// wins, and the NOT NAMED node is used only when id is null.
        /// </summary>
        protected virtual TdIdentOrNotNamed CreateIdentOrNotNamed(SqlName id, TdNotNamed nn)
        {
            return new TdIdentOrNotNamed(
                id != null ? id : (Choice<SqlName, TdNotNamed>)nn
                );
        }
        protected virtual TdNotNamed CreateNotNamed(Token tknot, Token tknamed)
        {
            return new TdNotNamed(
                ToAtom(tknot, Keyword.Not),
                ToAtom(tknamed, TdKeywords.Named)
                );
        }
        protected TdHelpDatabase CreateHelpDatabase(Token help, Token database, SqlName name)
        {
            return new TdHelpDatabase(ToAtom(help, TdKeywords.Help), ToAtom(database, Keyword.Database), name);
        }
        protected TdDropDatabase CreateDropDatabase(Token drop, Token database, SqlName name)
        {
            return new TdDropDatabase(ToAtom(drop, Keyword.Drop), ToAtom(database, Keyword.Database), name);
        }

        /// <summary>
        /// The keyword and the assignment are fixed atoms. The value token n is turned into an atom
        /// whose content comes from ToLiteral(n), so the node holds the token's literal value
        /// rather than a keyword.
        /// </summary>
        protected virtual TdTimeDateWZControl CreateTimeDateWZControl(Token tk, Token eq, Token n)
        {
            return new TdTimeDateWZControl(
                ToAtom(tk, TdKeywords.TimeDateWZControl),
                ToAtom(eq, global::Miberia.AnsiSql.AST.Operator.Assign),
                ToAtom(n, ToLiteral(n))
                );
        }
        /// <summary>
        /// Only FROM, TIME, ZONE, the assignment and the quoted string qs are required. The sign,
        /// both commas, the control setting and the WITH/WITHOUT TIME ZONE part are optional.
        /// </summary>
        protected virtual TdAlterTableFromTimeZone CreateAlterTableFromTimeZone(
            Token tkf, Token tkt, Token tkz, Token eq, SqlSign sign, 
            SqlLiteralExpr qs, Token comma1, TdTimeDateWZControl tdc, Token comma2,
            SqlWithWithoutTimeZone wtz)
        {
            return new TdAlterTableFromTimeZone(
                ToAtom(tkf, Keyword.From), ToAtom(tkt, Keyword.Time),
                ToAtom(tkz, Keyword.Zone), ToAtom(eq, global::Miberia.AnsiSql.AST.Operator.Assign),
                (Option<SqlSign>)sign, qs,
                (Option<SqlPunctuator>)(ToAtom(comma1, Punctuator.Comma)), (Option<TdTimeDateWZControl>)tdc,
                (Option<SqlPunctuator>)(ToAtom(comma2, Punctuator.Comma)),
                (Option<SqlWithWithoutTimeZone>)wtz
                );
        }

        /// <summary>
        /// The leading keyword is built by CreateTdSetResetKeyword from the token itself rather
        /// than by ToAtom with a fixed keyword, so this node can carry either of two leading words.
        /// </summary>
        protected virtual TdAlterTableSetResetDown CreateAlterTableSetResetDown(Token tk, Token tkd)
        {
            return new TdAlterTableSetResetDown(
                CreateTdSetResetKeyword(tk), ToAtom(tkd, TdKeywords.Down));
        }

        /// <summary>
        /// RELEASE and ROWS are the only required words. DELETED and the AND RESET LOAD IDENTITY
        /// tail are each wrapped separately as optional.
        /// </summary>
        protected virtual TdAlterTableReleaseRows CreateAlterTableReleaseRows(Token release, Token deleted,
            Token rows, Token and, Token reset, Token load, Token identity)
        {
            return new TdAlterTableReleaseRows(
                ToAtom(release, TdKeywords.Release),
                (Option<TdKeyword>)ToAtom(deleted, TdKeywords.Deleted),
                ToAtom(rows, Keyword.Rows),
                (Option<SqlKeyword>)ToAtom(and, Keyword.And),
                (Option<TdKeyword>)ToAtom(reset, TdKeywords.Reset),
                (Option<TdKeyword>)ToAtom(load, TdKeywords.Load),
                (Option<SqlKeyword>)ToAtom(identity, Keyword.Identity)
                );
        }
        /// <summary>
        /// The AS token is wrapped with Keyword.Aas, and the function expression follows AS OF
        /// unchanged.
        /// </summary>
        protected virtual TdCreateViewAsOf CreateCreateViewAsOf(Token tkas, Token tkof, SqlFunctionExpr fe)
        {
            return new TdCreateViewAsOf(ToAtom(tkas, Keyword.Aas), ToAtom(tkof, Keyword.Of), fe);
        }
        protected virtual TdDateExpression CreateDateExpression(Token tkd, SqlExpr expr)
        {
            return new TdDateExpression(ToAtom(tkd, Keyword.Date), expr);
        }
        /// <summary>
        /// The WITH/WITHOUT TIME ZONE part sits between the TIMESTAMP keyword and the expression
        /// and may be absent.
        /// </summary>
        protected virtual TdTimestampExpression CreateTimestampExpression(Token tks, 
            SqlWithWithoutTimeZone wtz, SqlExpr expr)
        {
            return new TdTimestampExpression(ToAtom(tks, Keyword.Timestamp), 
                (Option<SqlWithWithoutTimeZone>)wtz, expr);
        }
        /// <summary>
        /// BEGIN, LOGGING, ON and the operations node are required. DENIALS, WITH TEXT, the
        /// frequency, the constraint, the user list and the access-object list are optional.
        /// </summary>
        protected TdBeginLogging CreateBeginLogging(Token begin, Token logging,
         Token denials, Token with, Token text, Token on, TdLoggingFrecuency loggingFrecuency, 
         TdForConstraint forConstraint, TdOperations operations,
         TdByUsers byUsers, TdOnLogAccessObjects objectsLogAccess)
        {
            return new TdBeginLogging(ToAtom(begin, Keyword.Begin), ToAtom(logging, TdKeywords.Logging),
                (Option<TdKeyword>)ToAtom(denials, TdKeywords.Denials), 
                (Option<SqlKeyword>)ToAtom(with, Keyword.With), (Option<SqlKeyword>)ToAtom(text, Keyword.Text),
                ToAtom(on, Keyword.On), 
                (Option<TdLoggingFrecuency>)loggingFrecuency, (Option<TdForConstraint>)forConstraint,
                operations, (Option<TdByUsers>)byUsers, (Option<TdOnLogAccessObjects>)objectsLogAccess);
        }

        /// <summary>
        /// Three frequency forms are built separately, FIRST AND LAST, FIRST alone and LAST alone.
        /// Any of them can be passed to CreateBeginLogging as its optional frequency.
        /// </summary>
        protected TdLoggingFrecuencyFirstAndLast CreateLoggingFrecuencyFirstAndLast(Token first,
            Token and, Token last)
        {
            return new TdLoggingFrecuencyFirstAndLast(ToAtom(first, Keyword.First), 
                ToAtom(and, Keyword.And), ToAtom(last, Keyword.Last));
        }
        protected TdLoggingFrecuencyFirst CreateLoggingFrecuencyFirst(Token first)
        {
            return new TdLoggingFrecuencyFirst(ToAtom(first, Keyword.First));
        }

        protected TdLoggingFrecuencyLast CreateLoggingFrecuencyLast(Token last)
        {
            return new TdLoggingFrecuencyLast(ToAtom(last, Keyword.Last));
        }
    }
}

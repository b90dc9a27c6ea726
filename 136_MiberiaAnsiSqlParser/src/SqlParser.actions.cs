/*
 * Builds SQL syntax-tree nodes from scanner tokens and child nodes that have already been built.
 * Each token is wrapped with ToAtom and tagged with the keyword, punctuator or operator it must
 * stand for. Lists go through ToCommaSeq, which pairs items with their separator tokens, or
 * through ToSeq. Where a grammar rule has alternatives, a null check picks which child goes into a
 * Choice value. The NOT and OR builders run ValidateUnaryBinaryPrecedence first and throw
 * InvalidOperationException when it fails. Every builder is protected virtual, so a derived parser
 * can replace any node it produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser
    {

        /// <summary>
        /// Builds a left-nested chain in which dots[i] is the separator placed before names[i]. For
        /// example, owner a with names [b, c] becomes ((a.b).c). There must be at least one name
        /// and at least as many dots as names, or the indexing throws.
        /// </summary>
        protected virtual SqlQualifiedExpression CreateQualifiedExpression(SqlExpr owner, IList<Token> dots,
            IList<SqlExpr> names)
        {
            var ret = new SqlQualifiedExpression(owner, ToDot(dots[0]), names.First());

            // Starts at 1 because the first name and first dot were used above to wrap the owner.
            for (var i = 1; i < names.Count; i++)
            {
                ret = new SqlQualifiedExpression(ret, ToDot(dots[i]), names[i]);
            }

            return ret;
        }

        /// <summary>
        /// Models an outer-join marker: the left expression followed by the three tokens "(", "+",
        /// ")", each tagged with its own kind.
        /// </summary>
        protected virtual SqlExprOuterJoin CreateExprOuterJoin(SqlExpr left, Token lpar, Token plus, Token rpar)
        {
            return new SqlExprOuterJoin(left, ToAtom(lpar, Punctuator.Lpar), ToAtom(plus, Operator.Plus),
                ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual SqlCastSpecification CreateCastSpecification(Token c, Token lpar, SqlCastOperand co, Token ass,
            SqlCastTarget ct, Token rpar)
        {
            return new SqlCastSpecification(ToAtom(c, Keyword.Cast), ToAtom(lpar, Punctuator.Lpar), co,
                ToAtom(ass, Keyword.Aas), ct, ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual SqlCastOperand CreateCastOperand(SqlExpr ve, SqlImplicitlyTypedValueSpecification it)
        {
            // If both are given, ve wins; it is used only when ve is null.
            Choice<SqlExpr, SqlImplicitlyTypedValueSpecification> c = ve ?? (Choice<SqlExpr, SqlImplicitlyTypedValueSpecification>)it;
            return new SqlCastOperand(c);
        }

        protected virtual SqlCastTargetDomainName CreateCastTargetDomainName(SqlName sqn)
        {
            return new SqlCastTargetDomainName(sqn);
        }


        protected virtual SqlCastTargetType CreateCastTargetType(SqlDataType t)
        {
            return new SqlCastTargetType(t);
        }

        protected virtual SqlImplicitlyTypedValueSpecification CreateImplicitlyTypedValueSpecification(Token tknull,
            SqlEmptySpecification es)
        {
            // The NULL keyword takes precedence; es is used only when no NULL token was matched.
            Choice<SqlKeyword, SqlEmptySpecification> c = tknull != null
                ? (Choice<SqlKeyword, SqlEmptySpecification>)ToAtom(tknull, Keyword.Null)
                : (Choice<SqlKeyword, SqlEmptySpecification>)es;
            return new SqlImplicitlyTypedValueSpecification(c);
        }

        protected virtual SqlEmptySpecification CreateEmptySpecification(SqlEmptyArray ea, SqlEmptyMultiset em)
        {
            // An empty array wins over an empty multiset; em is used only when ea is null.
            Choice<SqlEmptyArray, SqlEmptyMultiset> c = ea != null
                ? (Choice<SqlEmptyArray, SqlEmptyMultiset>)ea
                : (Choice<SqlEmptyArray, SqlEmptyMultiset>)em;
            return new SqlEmptySpecification(c);
        }

        /// <summary>
        /// The bracket pair comes in as already-built nodes, so either bracket variant is accepted
        /// here.
        /// </summary>
        protected virtual SqlEmptyArray CreateEmptyArray(Token ar, SqlLbOrLbT tkb, SqlRbOrRbT tkr)
        {
            return new SqlEmptyArray(ToAtom(ar, Keyword.Array), tkb, tkr);
        }

        protected virtual SqlEmptyMultiset CreateEmptyMultiset(Token ms, SqlLbOrLbT tkb, SqlRbOrRbT tkr)
        {
            return new SqlEmptyMultiset(ToAtom(ms, Keyword.Multiset), tkb, tkr);
        }

        /// <summary>
        /// Each of these four bracket builders tags its token with a different punctuator kind; the
        /// closing pair mirrors the opening pair.
        /// </summary>
        protected virtual SqlLb CreateLb(Token tklb)
        {
            return new SqlLb(ToAtom(tklb, Punctuator.Lbracket));
        }

        protected virtual SqlLbT CreateLbT(Token tklbt)
        {
            return new SqlLbT(ToAtom(tklbt, Punctuator.LbracketTri));
        }

        protected virtual SqlRb CreateRb(Token tkrb)
        {
            return new SqlRb(ToAtom(tkrb, Punctuator.Rbracket));
        }

        protected virtual SqlRbt CreateRbT(Token tkrbt)
        {
            return new SqlRbt(ToAtom(tkrbt, Punctuator.RbracketTri));
        }

        /// <summary>
        /// A null operator means NOT was absent, so the operand is returned unchanged. The same
        /// call can therefore serve both the negated and the plain form.
        /// </summary>
        protected virtual SqlExpr CreateNotExpression(Token oper, SqlExpr expr)
        {
            if (oper == null)
            {
                return expr;
            }

            // Only one operand exists, so it is passed as both the left and right argument of the
            // precedence check.
            if (!ValidateUnaryBinaryPrecedence(expr, expr))
            {
                throw new InvalidOperationException("Invalid Precedence");
            }

            return new SqlNot(ToAtom(oper, Operator.Not), expr);
        }

        protected virtual SqlOrderBy CreateOrderBy(Token tko, Token tkb, IList<SqlOrderByValue> values,
            IList<Token> commas0)
        {
            // The ORDER and BY tokens become keyword atoms, and the values are paired with their
            // commas.
            return new SqlOrderBy(ToAtom(tko, Keyword.Order), ToAtom(tkb, Keyword.By), ToCommaSeq(values, commas0));
        }

        protected virtual SqlOrderDirection CreateOrderDirection(SqlExpr expr, SqlDirection dir, SqlNullsFirstLast nfl)
        {
            return new SqlOrderDirection(expr, dir, nfl);
        }

        /// <summary>
        /// Returns null when no direction token is present, so a missing ASC/DESC stays absent from
        /// the tree.
        /// </summary>
        protected virtual SqlDirectionKeyword ToAscDescKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }

            AST.Direction dir;
            // Only ASC and DESC tokens are accepted; any other kind throws, with the token text in
            // the message.
            switch (tk.kind)
            {
                case Tokens.DESC: dir = AST.Direction.Desc; break;
                case Tokens.ASC: dir = AST.Direction.Asc; break;
                default: throw new InvalidOperationException("Invalid Token " + tk.val);
            }
            // The metadata is filled into a local struct and passed by reference into the node
            // constructor.
            AtomMetadata am = default;
            return new SqlDirectionKeyword(tk.val, dir, ref CreateAtomMetadata(tk, ref am));
        }

        protected virtual SqlNullsFirstLast CreateNullsFirstLast(Token tknulls, Token nullsDir)
        {
            // Only a FIRST token maps to First; any other kind maps to Last. nullsDir must not be
            // null, because its kind is read.
            SqlNullDirection nd = nullsDir.kind == Tokens.FIRST
                ? ToAtom(nullsDir, NullDirection.First)
                : ToAtom(nullsDir, NullDirection.Last);

            return new SqlNullsFirstLast(ToAtom(tknulls, Keyword.Nulls), nd);
        }

        protected virtual SqlOr CreateOrExpr(SqlExpr left, Token oper, SqlExpr right)
        {
            // Both operands are checked before the node is built; a failed check throws rather
            // than producing the OR node.
            if (!ValidateUnaryBinaryPrecedence(left, right))
            {
                throw new InvalidOperationException("Invalid Precedence");
            }

            return new SqlOr(left, ToAtom(oper, Operator.Or), right);
        }

        protected virtual SqlExprOut CreateOutExpr(SqlExpr expr, Token o)
        {
            return new SqlExprOut(expr, ToAtom(o, Keyword.Out));
        }

        protected virtual SqlPrior CreatePriorExpression(Token p, SqlExpr conditions)
        {
            return new SqlPrior(ToAtom(p, Operator.Prior), conditions);
        }

        protected virtual SqlEscapeSpecifier CreateEscapeSpecifier(Token es, SqlExpr cve)
        {
            return new SqlEscapeSpecifier(ToAtom(es, Keyword.Escape), cve);
        }

        protected virtual SqlLikeExpression CreateLikeExpression(SqlExpr left, Token not, Token like, SqlExpr right,
            SqlEscapeSpecifier escapeSpecifier)
        {
            // CreateNotKeyword receives the optional NOT token, so the same builder serves both
            // LIKE and NOT LIKE.
            return new SqlLikeExpression(left, CreateNotKeyword(not), ToAtom(like, Operator.Like), right,
                escapeSpecifier);
        }

        protected virtual SqlILikeExpression CreateILikeExpression(SqlExpr left, Token not, Token like,
            Token quantifierAlias, SqlExpr right, SqlEscapeSpecifier escapeSpecifier)
        {
            // Like the LIKE builder, but with an ILIKE operator and an optional quantifier token
            // that is converted by ToQuantified.
            return new SqlILikeExpression(left, CreateNotKeyword(not), ToAtom(like, Operator.Ilike),
                ToQuantified(quantifierAlias), right, escapeSpecifier);
        }

        protected virtual SqlNullPredicate CreateNullPredicate(SqlExpr l, SqlNullPredicateOption npinn)
        {
            return new SqlNullPredicate(l, npinn);
        }

        protected virtual SqlNullPredicateIsNotNull CreateNullPredicateIsNotNull(Token isToken, Token not, Token nullToken)
        {
            // Builds the IS [NOT] NULL tail; the operand on the left is attached separately by
            // CreateNullPredicate.
            return new SqlNullPredicateIsNotNull(ToAtom(isToken, Keyword.Is), CreateNotKeyword(not), ToAtom(nullToken, Keyword.Null));
        }

        protected virtual SqlBetweenPredicate CreateBetweenPredicate(SqlExpr l, SqlBetweenPredicatePart2 bpp2)
        {
            return new SqlBetweenPredicate(l, bpp2);
        }

        protected virtual SqlBetweenPredicatePart2 CreateBetweenPredicatePart2(Token not, Token between, SqlExpr expr1,
            Token and, SqlExpr expr2)
        {
            // Holds everything after the tested expression: optional NOT, BETWEEN, the lower
            // bound, AND and the upper bound.
            return new SqlBetweenPredicatePart2(CreateNotKeyword(not), ToAtom(between, Keyword.Between), expr1,
                ToAtom(and, Keyword.And), expr2);
        }

        protected virtual SqlTransactionControlLanguage CreateRollback(Token tkRollback, Token tkWork,
            IList<ISqlRollbackOption> options)
        {
            // WORK/TRANSACTION is converted by ToWorkTransactionKeyword, and the options list
            // becomes a sequence with no separators.
            return new SqlRollback(ToAtom(tkRollback, Keyword.Rollback),
                ToWorkTransactionKeyword(tkWork), options.ToSeq());
        }

        protected virtual SqlSelect CreateSelect(Token tkselect, SqlSelectBody so, SqlOrderBy obc, SqlResultOffsetClause rs, SqlFetchFirstClause ft)
        {
            // Wraps SELECT together with its body and the ORDER BY, offset and fetch clauses,
            // which are passed through as given.
            return new SqlSelect(ToAtom(tkselect, Keyword.Select), so, obc, rs, ft);
        }

        protected virtual SqlSelectBody CreateSelectBody(IList<ISqlSelectBodyStartOption> selectBodyStart, IList<SqlExpr> expr0, IList<Token> commas0, IList<SqlSelectBodyClause> selectBodyClauses)
        {
            // Only the select-list expressions are comma-separated; the start options and trailing
            // clauses are plain sequences.
            return new SqlSelectBody(selectBodyStart.ToSeq(), ToCommaSeq(expr0, commas0), selectBodyClauses.ToSeq());
        }


        protected virtual SqlSelectExpr CreateSelectExpr(Token lpar, ISqlSetQuery expr, Token rpar)
        {
            return new SqlSelectExpr(ToAtom(lpar, Punctuator.Lpar), expr, ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual SqlWithTies CreateWithTies(Token tkwith, Token tkties)
        {
            return new SqlWithTies(ToAtom(tkwith, Keyword.With), ToAtom(tkties, Keyword.Ties));
        }

        protected virtual SqlParenthesizedBooleanValueExpression CreateParenthesizedBooleanValueExpression(
            Token lpar, SqlExpr bve, Token rpar)
        {
            return new SqlParenthesizedBooleanValueExpression(
                ToAtom(lpar, Punctuator.Lpar), bve, ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual SqlExpr CreateSimpleExpression(Token tk)
        {
            // Only NULL and CURRENT are handled. Any other token kind falls through to the
            // exception, which reports the token text.
            switch (tk.kind)
            {
                case Tokens.NULL:
                    return new SqlExprS(ToAtom(tk, SimpleExpression.Null));

                case Tokens.CURRENT:
                    return new SqlExprS(ToAtom(tk, SimpleExpression.Current));
            }

            throw new InvalidOperationException("Unknown simpleExpression: " + tk.val);
        }

        protected virtual SqlRestrictDropBehavior CreateRestrictDropBehavior(Token restrict)
        {
            return new SqlRestrictDropBehavior(ToAtom(restrict, Keyword.Restrict));
        }

        protected virtual ISqlDropTableOption CreatePurgeDropOption(Token purge)
        {
            return new SqlPurgeDropTableOption(ToAtom(purge, Keyword.Purge));
        }

        protected virtual ISqlDropTableOption CreateForceDropOption(Token force)
        {
            return new SqlForceDropTableOption(ToAtom(force, Keyword.Force));
        }

        protected virtual SqlCascadeDropBehavior CreateCascadeDropBehavior(Token cascade)
        {
            return new SqlCascadeDropBehavior(ToAtom(cascade, Keyword.Cascade));
        }

        protected virtual SqlRoutineBodyStartAs CreateRoutineBodyStartAs(Token tkas)
        {
            return new SqlRoutineBodyStartAs(ToAtom(tkas, Keyword.Aas));
        }

        protected virtual SqlRoutineBodyLiteral CreateRoutineBodyLiteral(IList<SqlExpr> expr, IList<Token> commas)
        {
            return new SqlRoutineBodyLiteral(ToCommaSeq(expr, commas));
        }

        protected virtual SqlRoutineBodyDollarQuote CreateRoutineBodyDollarQuote(Token ops, IList<ISqlStatement> statements, Token cps)
        {
            // Both delimiters are tagged as double-dollar punctuators, and the statements between
            // them are kept in order with no separators.
            return new SqlRoutineBodyDollarQuote(ToAtom(ops, Punctuator.DoubleDollarSign), statements.ToSeq(),ToAtom(cps,Punctuator.DoubleDollarSign));
        }

        protected virtual SqlRoutineBodyDefinition CreateRoutineBodyDefinition(SqlRoutineBodyStart startToken, SqlRoutineBodyOptions options)
        {
            return new SqlRoutineBodyDefinition(startToken, options);
        }

        protected virtual SqlAlterTableStatement CreateAlterTableStatement(Token alter, Token table, SqlName tableName,
            IList<SqlAlterTableAction> action)
        {
            // The single-table form wraps the one name, after ToReferencedName, in a list. Null
            // commas are passed because a single item has no separators.
            var names = new List<SqlName>{ToReferencedName(tableName)};
            return new SqlAlterTableStatement(ToAtom(alter, Keyword.Alter), ToAtom(table, Keyword.Table), ToCommaSeq(names, null), action.ToSeq());
        }

        protected virtual SqlAlterTableStatement CreateAlterTableStatement(Token alter, Token table, IList<SqlName> tableName, IList<Token> commas, IList<SqlAlterTableAction> action)
        {
            // The multi-table form converts each name with ToReferencedName before pairing the
            // names with their commas.
            return new SqlAlterTableStatement(ToAtom(alter, Keyword.Alter), ToAtom(table, Keyword.Table), ToCommaSeq(tableName.Select(ToReferencedName).ToList(), commas), action.ToSeq());
        }

        protected virtual SqlAddTableElement CreateAddTableElementDefinition(Token tkAdd, Token tkCol, SqlAddColumnElement element)
        {
            // The unparenthesized single-column form has no brackets, so both punctuator slots are
            // Option.Empty. The single element is wrapped in a one-item list with null commas.
            return new SqlAddTableElement(ToAtom(tkAdd, Keyword.Add), ToAtom(tkCol, Keyword.Column), Option<SqlPunctuator>.Empty,ToCommaSeq(new List<SqlAddColumnElement>{element}, null), Option<SqlPunctuator>.Empty);
        }

        protected virtual SqlAddTableElement CreateAddTableElementDefinition(Token tkAdd, SqlColumnKeyword tkColumn, Token lp, IList<SqlAddColumnElement> elements, IList<Token> commas, Token rp)
        {
            // The parenthesized form receives an already-built COLUMN keyword node, so it is
            // passed through without conversion, while the parentheses become atoms.
            return new SqlAddTableElement(ToAtom(tkAdd, Keyword.Add), tkColumn, ToAtom(lp, Punctuator.Lpar),ToCommaSeq(elements, commas), ToAtom(rp, Punctuator.Rpar));
        }

        protected virtual SqlDropTableAction CreatDropTableAction(Token tkd, IList<SqlDropTableElement> tableElements,  IList<Token> commas)
        {
            // DROP becomes a keyword atom, and the dropped elements are paired with their
            // separating commas.
            return new SqlDropTableAction(ToAtom(tkd, Keyword.Drop), ToCommaSeq(tableElements, commas));
        }
        
    }
}

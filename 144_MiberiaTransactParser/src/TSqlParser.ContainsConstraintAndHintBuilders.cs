/*
 * Builds T-SQL syntax tree nodes from scanned tokens and subtrees that have already been built.
 * The converters here turn a token into a typed atom (an operator, punctuator or keyword) that
 * carries the token text, a kind value and metadata from CreateAtomMetadata. They return null for
 * a null token, so optional grammar parts can be passed through unchanged. Two base factories are
 * overridden to catch T-SQL-only forms, the caret XOR and the !< / !> comparisons, and every other
 * case goes back to the base parser. The remaining virtual factories assemble CONTAINS predicates,
 * ODBC escapes, TOP, constraint and ALTER TABLE actions, and query and table hints, with
 * ToCommaSeq pairing each list with its commas.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Operator = Miberia.Transact.Sql.Ast.Operator;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using SqlOperatorKind = Miberia.AnsiSql.AST.Operator;
using TSqlKeyword = Miberia.Transact.Sql.Ast.Keyword;
using TSqlPunctuatorKind = Miberia.Transact.Sql.Ast.Punctuator;

namespace Miberia.Transact.Parser 
{
    public partial class TSqlParser
    {
        #region Methods override

        /// <summary>
        /// Intercepts only the caret so that T-SQL bitwise XOR becomes its own node; for example "a
        /// ^ b" yields TSqlBitwiseExclusiveOr, while "a + b" falls through to the base factory. The
        /// oper token must not be null, because its kind is read before anything else.
        /// </summary>
        protected override SqlExpr CreateAdditiveExpr(SqlExpr l, Token oper, SqlExpr r)
        {
            switch (oper.kind)
            {
                // The when guard compares the token id at run time, so this case works whether or
                // not Tokens._CIRCUMFLEX is a compile-time constant.
                case int kind when kind == Tokens._CIRCUMFLEX:
                    return new TSqlBitwiseExclusiveOr(l, this.ToAtom(oper, Operator.BitwiseExclusiveOr), r);
                default:
                    return base.CreateAdditiveExpr(l, oper, r);
            }
        }


        #endregion

        /// <summary>
        /// Wraps a token as a T-SQL operator atom. A null token yields null rather than throwing,
        /// which lets callers pass missing optional operators straight through.
        /// </summary>
        protected virtual TSqlOperator ToAtom(Token tk, Operator kind)
        {
            if (tk == null)
                return null;

            var metadata = new AtomMetadata();

            // The local metadata is passed by reference to CreateAtomMetadata along with the
            // token, and the reference that call returns is what the constructor receives.
            return new TSqlOperator(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata));
        }

        /// <summary>
        /// Works the same way as the operator overload, but for T-SQL-specific punctuator kinds;
        /// the AnsiSql Punctuator values used elsewhere in this file resolve to other ToAtom
        /// overloads.
        /// </summary>
        protected virtual TSqlPunctuator ToAtom(Token tk, TSqlPunctuatorKind kind)
        {
            if (tk == null)
                return null;

            var metadata = new AtomMetadata();

            return new TSqlPunctuator(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata));
        }

        /// <summary>
        /// Builds the !&lt; comparison; the whole operator comes in as a single token, unlike the
        /// two-token legacy form handled further down.
        /// </summary>
        protected virtual SqlExpr CreateNotLessThan(SqlExpr l, Token tk, SqlExpr r)
        {
            return new TSqlNotLessThan(l, ToAtom(tk, Operator.NotLessThan), r);
        }

        protected virtual SqlExpr CreateNotGreaterThan(SqlExpr l, Token tk, SqlExpr r)
        {
            return new TSqlNotGreaterThan(l, ToAtom(tk, Operator.NotGreaterThan), r);
        }

        /// <summary>
        /// Wraps a function call written inside ODBC braces. Both brace tokens become punctuator
        /// atoms, so the braces keep their source text and metadata.
        /// </summary>
        protected virtual TSqlOdbcScalarFunction CreateOdbcScalarFunction(Token lbrace, SqlName name, SqlExpr function, Token rbrace)
        {
            return new TSqlOdbcScalarFunction(ToAtom(lbrace, Punctuator.Lbrace), name, function, ToAtom(rbrace, Punctuator.Rbrace));
        }

        /// <summary>
        /// The comma token and the language clause can both be absent. A null comma yields a null
        /// atom, and language is passed through exactly as received.
        /// </summary>
        protected virtual TSqlContainsPredicate CreateContainsPredicate(Token contains, Token lpar, ITSqlContainsColumnSpec columns, Token comma, SqlExpr searchCondition, TSqlContainsLanguage language, Token rpar)
        {
            return new TSqlContainsPredicate(ToAtom(contains, Keyword.Contains), ToAtom(lpar, Punctuator.Lpar), columns, ToAtom(comma, Punctuator.Comma), searchCondition, language, ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual TSqlContainsAllColumns CreateContainsAllColumns(Token asterisk)
        {
            // Represents CONTAINS(*, ...). The asterisk token is stored as a punctuator atom
            // rather than as a column name.
            return new TSqlContainsAllColumns(ToAtom(asterisk, Punctuator.Pointer));
        }

        protected virtual TSqlContainsProperty CreateContainsProperty(Token property, Token lpar, SqlName column, Token comma, SqlLiteralExpr propertyName, Token rpar)
        {
            return new TSqlContainsProperty(ToAtom(property, TSqlKeyword.Property), ToAtom(lpar, Punctuator.Lpar), column, ToAtom(comma, Punctuator.Comma), propertyName, ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// The columns and commas lists are combined by ToCommaSeq, so the commas list is expected
        /// to hold the separators between the column names.
        /// </summary>
        protected virtual TSqlContainsColumnList CreateContainsColumnList(Token lpar, IList<SqlName> columns, IList<Token> commas, Token rpar)
        {
            return new TSqlContainsColumnList(ToAtom(lpar, Punctuator.Lpar), ToCommaSeq<SqlName>(columns, commas), ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual TSqlContainsColumn CreateContainsColumn(SqlName column)
        {
            return new TSqlContainsColumn(column);
        }

        /// <summary>
        /// Builds the optional ", LANGUAGE term" tail that CreateContainsPredicate receives as its
        /// language argument.
        /// </summary>
        protected virtual TSqlContainsLanguage CreateContainsLanguage(Token comma, Token language, SqlExpr term)
        {
            return new TSqlContainsLanguage(ToAtom(comma, Punctuator.Comma), ToAtom(language, Keyword.Language), term);
        }

        protected virtual TSqlOdbcEscapeSpecifier CreateOdbcEscapeSpecifier(Token lbrace, Token escape, SqlExpr characterValueExpression, Token rbrace)
        {
            return new TSqlOdbcEscapeSpecifier(ToAtom(lbrace, Punctuator.Lbrace), ToAtom(escape, Keyword.Escape), characterValueExpression, ToAtom(rbrace, Punctuator.Rbrace));
        }

        /// <summary>
        /// Handles the two-token forms in which "!" is followed by "&gt;" or "&lt;", for example "a
        /// ! &gt; b", which yields TSqlLegacyNotGt. Any other pair, including "!" followed by
        /// another token, goes to the base factory. Neither op nor op2 may be null, because both
        /// kinds are read.
        /// </summary>
        protected override SqlExpr CreateLegacyComparisonOperation(SqlExpr l, Token op, Token op2, SqlQuantifierAlias quant, SqlExpr r)
        {
            if (op.kind == Tokens._EXCLAMATIONMARK)
            {
                if (op2.kind == Tokens._GT)
                {
                    // The "!" is typed with the T-SQL NotSymbol kind, while the second token keeps
                    // the ANSI comparison kind. The quantifier argument is not used on this path.
                    return new TSqlLegacyNotGt(l, ToAtom(op, Operator.NotSymbol), this.ToAtom(op2, SqlOperatorKind.GreaterThan), r);
                }
                else if (op2.kind == Tokens._LT)
                {
                    return new TSqlLegacyNotLt(l, ToAtom(op, Operator.NotSymbol), this.ToAtom(op2, SqlOperatorKind.LessThan), r);
                }
            }
            return base.CreateLegacyComparisonOperation(l, op, op2, quant, r);
        }       


        /// <summary>
        /// Builds a left :: right node; the scope-resolution token becomes a T-SQL operator atom.
        /// </summary>
        protected virtual SqlExpr CreateScopeResolution(SqlExpr left, Token scopeResolution, SqlExpr expr)
        {
            return new TSqlScopeResolution(left, ToAtom(scopeResolution, Operator.ScopeResolution), expr);
        }

        /// <summary>
        /// The PERCENT token and the WITH TIES part are optional. A missing PERCENT gives a null
        /// atom, which is passed to Option.From together with the WITH TIES value.
        /// </summary>
        protected virtual TSqlTopClause CreateTopClause(Token tktop, SqlExpr expr, Token tkpercent, SqlWithTies wt)
        {
            return new TSqlTopClause(ToAtom(tktop, TSqlKeyword.Top), expr, Option<SqlKeyword>.From(ToAtom(tkpercent, Keyword.Percent)), Option<SqlWithTies>.From(wt));
        }

        /// <summary>
        /// Maps a HASH or ORDER token to its kind. Any other token kind throws
        /// InvalidOperationException, while a null token returns null.
        /// </summary>
        protected TSqlHashOrderKeyword ToHashOrderKeyword(Token alias)
        {
            if (alias == null)
                return null;

            TSqlHashOrder kind;
            if (alias.kind == Tokens._HASH)
                kind = TSqlHashOrder.Hash;
            else if (alias.kind == Tokens._ORDER)
                kind = TSqlHashOrder.Order;
            else
                throw new System.InvalidOperationException("Unknown Cluster keyword: " + alias.val);

            var metadata = new AtomMetadata();

            return new TSqlHashOrderKeyword(alias.val, kind, ref CreateAtomMetadata(alias, ref metadata));
        }

        /// <summary>
        /// Pairs an optional HASH/ORDER keyword with the GROUP keyword to form a GROUP hint.
        /// </summary>
        protected virtual TSqlGroupHint CreateGroupHint(Token tk, Token tkgroup)
        {
            return new TSqlGroupHint(ToHashOrderKeyword(tk), ToAtom(tkgroup, Keyword.Group));
        }

        /// <summary>
        /// The drop behavior is always passed as Option.Empty, so nothing parsed here can set it;
        /// the IF EXISTS part and the column list come from the caller.
        /// </summary>
        protected virtual SqlDropColumnDefinition CreateDropColumnDefinition(Token columnToken, SqlIfNotExists ifExists, IList<SqlName> columnNames, IList<Token> commas)
        {
            return new TSqlDropColumnDefinition(this.ToAtom(columnToken, Keyword.Column), Option<SqlIfNotExists>.From(ifExists), ToCommaSeq(columnNames, commas), Option<SqlDropBehavior>.Empty);
        }

        /// <summary>
        /// allOrNames holds either the ALL keyword, built by CreateAllKeyword, or a list of
        /// constraint names, built by CreateNameSequence. The optional WITH CHECK/NOCHECK prefix is
        /// wrapped in an Option.
        /// </summary>
        protected virtual TSqlCheckConstraintAction CreateCheckConstraintAction(TSqlWithCheckNoCheck withCheckNoCheck, Token checkNoCheck, Token constraintToken, Choice<SqlKeyword, TSqlNameSequence> allOrNames)
        {
            return new TSqlCheckConstraintAction(Option<TSqlWithCheckNoCheck>.From(withCheckNoCheck), ToCheckNoCheckKeyword(checkNoCheck), ToAtom(constraintToken, Keyword.Constraint), allOrNames);
        }

        protected virtual SqlKeyword CreateAllKeyword(Token allToken)
        {
            return ToAtom(allToken, Keyword.All);
        }

        protected virtual TSqlNameSequence CreateNameSequence(IList<SqlName> constraintNames, IList<Token> commas)
        {
            return new TSqlNameSequence(ToCommaSeq(constraintNames, commas));
        }

        protected virtual TSqlWithCheckNoCheck CreateWithCheckNoCheck(Token with, Token checkNoCheck)
        {
            return new TSqlWithCheckNoCheck(ToAtom(with, Keyword.With), ToCheckNoCheckKeyword(checkNoCheck));
        }

        /// <summary>
        /// Accepts only CHECK or NOCHECK token kinds; anything else throws, while a null token
        /// yields null. This converter is shared by CreateCheckConstraintAction and
        /// CreateWithCheckNoCheck.
        /// </summary>
        protected TSqlCheckNoCheckKeyword ToCheckNoCheckKeyword(Token alias)
        {
            if (alias == null)
                return null;

            TSqlCheckNocheck kind;
            if (alias.kind == Tokens._CHECK)
                kind = TSqlCheckNocheck.Check;
            else if (alias.kind == Tokens._NOCHECK)
                kind = TSqlCheckNocheck.Nocheck;
            else
                throw new System.InvalidOperationException("Unknown check/nocheck keyword: " + alias.val);

            var metadata = new AtomMetadata();

            return new TSqlCheckNoCheckKeyword(alias.val, kind, ref CreateAtomMetadata(alias, ref metadata));
        }

        protected virtual TSqlSetAlterTableAction CreateSetAlterTableAction(Token set, Token lpar, TSqlTableOption option, Token rpar)
        {
            return new TSqlSetAlterTableAction(ToAtom(set, Keyword.Set), ToAtom(lpar, Punctuator.Lpar), option, ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// The optional IF EXISTS and WITH index-option parts are wrapped in Options, and the drop
        /// behavior is always empty.
        /// </summary>
        protected virtual SqlDropTableConstraintDefinition CreateDropTableConstraintDefinition(Token tkc, SqlIfNotExists ifExists, IList<SqlName> constraintNames, IList<Token> commas, TSqlWithIndexOption withIndexOption)
        {
            return new TSqlDropTableConstraintDefinition(this.ToAtom(tkc, Keyword.Constraint), Option<SqlIfNotExists>.From(ifExists), ToCommaSeq(constraintNames, commas), Option<TSqlWithIndexOption>.From(withIndexOption), Option<SqlDropBehavior>.Empty);
        }
        /// <summary>
        /// Each connection clause built by CreateConnectionClause is joined with its commas. The ON
        /// DELETE rule is optional and is wrapped in an Option.
        /// </summary>
        protected virtual TSqlConnectionConstraint CreateConnectionConstraint(Token connection, Token lpar, IList<TSqlConnectionClause> connections, IList<Token> commas, Token rpar, SqlUpdateDeleteRule onDelete)
        {
            return new TSqlConnectionConstraint(ToAtom(connection, Keyword.Connection), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(connections, commas), ToAtom(rpar, Punctuator.Rpar), Option<SqlUpdateDeleteRule>.From(onDelete));
        }

        protected virtual TSqlConnectionClause CreateConnectionClause(SqlName sourceNode, Token to, SqlName targetNode)
        {
            return new TSqlConnectionClause(sourceNode, ToAtom(to, Keyword.To), targetNode);
        }

        protected virtual TSqlDefaultConstraintDefinition CreateDefaultConstraintDefinition(SqlDefaultClause defaultClause, Token forToken, SqlName columnName)
        {
            return new TSqlDefaultConstraintDefinition(defaultClause, ToAtom(forToken, Keyword.For), columnName);
        }

        /// <summary>
        /// Looks the token kind up in ConcatLoopMergeHashMap. A kind that is not in the map throws
        /// InvalidOperationException, while a null token returns null.
        /// </summary>
        protected TSqlConcatLoopHashMergeRemoteKeyword ToConcatLoopMergeHashKeyword(Token alias)
        {
            if (alias == null)
                return null;

            if (!ConcatLoopMergeHashMap.TryGetValue(alias.kind, out TSqlConcatLoopHashMergeRemote kind))
            {
                throw new System.InvalidOperationException("Unknown Cluster keyword: " + alias.val);
            }

            var metadata = new AtomMetadata();

            return new TSqlConcatLoopHashMergeRemoteKeyword(alias.val, kind, ref CreateAtomMetadata(alias, ref metadata));
        }

        /// <summary>
        /// Maps a UNION or JOIN token to its kind in the same way that ToHashOrderKeyword maps HASH
        /// or ORDER.
        /// </summary>
        protected TSqlUnionJoinKeyword ToUnionJoinKeyword(Token alias)
        {
            if (alias == null)
                return null;

            TSqlUnionJoin kind;
            if (alias.kind == Tokens._UNION)
                kind = TSqlUnionJoin.Union;
            else if (alias.kind == Tokens._JOIN)
                kind = TSqlUnionJoin.Join;
            else
                throw new System.InvalidOperationException("Unknown Cluster keyword: " + alias.val);

            var metadata = new AtomMetadata();

            return new TSqlUnionJoinKeyword(alias.val, kind, ref CreateAtomMetadata(alias, ref metadata));
        }

        /// <summary>
        /// The first token goes through the map-based converter and the second through the
        /// UNION/JOIN converter, so a hint such as HASH UNION gets two typed keyword atoms.
        /// </summary>
        protected virtual TSqlUnionJoinHint CreateUnionJoinHint(Token tk, Token tk2)
        {
            return new TSqlUnionJoinHint(ToConcatLoopMergeHashKeyword(tk), ToUnionJoinKeyword(tk2));
        }

        protected virtual TSqlNameExprQueryHint CreateNameExprQueryHint(SqlNameExprValue v)
        {
            return new TSqlNameExprQueryHint(v);
        }

        protected virtual TSqlUseHintName CreateUseHintName(Token tkuse, Token tkhint, SqlParenthesizedExpr pe)
        {
            return new TSqlUseHintName(ToAtom(tkuse, Keyword.Use), ToAtom(tkhint, TSqlKeyword.Hint), pe);
        }

        /// <summary>
        /// Holds USE PLAN followed by an N-prefixed string literal.
        /// </summary>
        protected virtual TSqlUsePlanN CreateUsePlanN(Token tkuse, Token tkplan, SqlNLiteralExpr nliteral)
        {
            return new TSqlUsePlanN(ToAtom(tkuse, Keyword.Use), ToAtom(tkplan, TSqlKeyword.Plan), nliteral);
        }

        /// <summary>
        /// The equals sign is optional, so both INDEX = x and INDEX(x) can share this node; a null
        /// tkeq gives a null atom, which is passed to Option.From.
        /// </summary>
        protected virtual TSqlIndexHint CreateIndexHint(Token tkindex, Token tkeq, SqlExpr ex)
        {
            return new TSqlIndexHint(ToAtom(tkindex, Keyword.Index), Option<SqlOperator>.From(ToAtom(tkeq, SqlOperatorKind.Equal)), ex);
        }

        /// <summary>
        /// Pairs an optional leading comma with an index hint; the result is the optional value
        /// that CreateNoExpandHint takes.
        /// </summary>
        protected virtual TSqlNoExpandValue CreateNoExpandValue(Token tkc, TSqlIndexHint ii)
        {
            return new TSqlNoExpandValue(Option<SqlPunctuator>.From(ToAtom(tkc, Punctuator.Comma)), ii);
        }

        protected virtual TSqlNoExpandHint CreateNoExpandHint(Token tk, TSqlNoExpandValue nev)
        {
            return new TSqlNoExpandHint(ToAtom(tk, TSqlKeyword.Noexpand), Option<TSqlNoExpandValue>.From(nev));
        }

        /// <summary>
        /// The parenthesized argument of FORCESEEK is optional and is wrapped in an Option.
        /// </summary>
        protected virtual TSqlForceSeekHint CreateForceSeekHint(Token tkf, SqlParenthesizedExpr pe)
        {
            return new TSqlForceSeekHint(ToAtom(tkf, TSqlKeyword.Forceseek), Option<SqlParenthesizedExpr>.From(pe));
        }

        protected virtual TSqlNameExprTableHint CreateNameExprTableHint(SqlNameExprValue v)
        {
            return new TSqlNameExprTableHint(v);
        }

        /// <summary>
        /// The comma after the exposed object name is optional. The table hints and their commas
        /// are combined by ToCommaSeq, in the same way as the other lists in this file.
        /// </summary>
        protected virtual TSqlTableQueryHint CreateTableQueryHint(Token tkt, Token tkh, Token lpar, SqlName eon, Token tkc, IList<TSqlTableHint> th, IList<Token> commas, Token rpar)
        {
            return new TSqlTableQueryHint(ToAtom(tkt, Keyword.Table), ToAtom(tkh, TSqlKeyword.Hint), ToAtom(lpar, Punctuator.Lpar), eon, Option<SqlPunctuator>.From(ToAtom(tkc, Punctuator.Comma)), ToCommaSeq(th, commas), ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual TSqlOptimizeForUnknown CreateOptimizeForUnknown(Token tku)
        {
            return new TSqlOptimizeForUnknown(ToAtom(tku, Keyword.Unknown));
        }

        /// <summary>
        /// The value is either UNKNOWN, built by CreateOptimizeForUnknown, or an expression. The
        /// equals token is optional and is wrapped in an Option.
        /// </summary>
        protected virtual TSqlOptimizeForVariableItem CreateOptimizeForVariableItem(SqlName varName, Token tkeq, Choice<TSqlOptimizeForUnknown, SqlExpr> v)
        {
            return new TSqlOptimizeForVariableItem(varName, Option<SqlOperator>.From(ToAtom(tkeq, SqlOperatorKind.Equal)), v);
        }
    }
}

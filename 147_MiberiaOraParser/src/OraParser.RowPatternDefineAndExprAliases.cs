/*
 * Recursive-descent rules for row pattern terms and DEFINE clauses, aggregate calls with an
 * optional alias, AS aliases, the ANY keyword and comma-separated expression/alias lists, each
 * building its AST node through a Create… factory. Every rule opens a cursor on its input fragment
 * with MλAlloc and records the root index, and sub-rules run on child fragments made with
 * CreateFragment, bracketed by Save, then Sync and Commit on success or Rollback on failure.
 * Required parts that fail send the cursor back with Reset to the recorded root index and return
 * null or a default Choice, while optional parts are undone with Restore and leave their value
 * null. SyncParent runs before each successful return. ExprAliasSequence calls ExprAndAlias, which
 * calls ExpOrExprList and AsAlias; AggregateFunctionAs also uses AsAlias, and RowPatternDefine
 * calls RowPatternDefinition.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using System.Collections.Generic;
using AnyFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Parses a pattern variable name followed by an optional '+' or '*' quantifier. Only the
        /// name is required: without it the cursor is reset and null returned, but a missing or
        /// unrecognised quantifier still yields a term with a null quantifier. For example 'A+'
        /// gives name A with quantifier '+', while 'A B' gives A alone and leaves B unconsumed for
        /// the caller.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraRowPatternTerm RowPatternTerm(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int _idxOrCut_0 = 0;
            SqlName name = null;
            // Stays null unless '+' or '*' is matched, and is passed to CreateRowPatternTerm
            // either way.
            Zenletia.Parsers.Coco.Token quantifier = null;
            if (s.MλAlloc(ref c))
            {
                // Kept so that a failed name can send the cursor back to where the rule began.
                _idxOrCut_0 = c.c.RootIndex;
                c.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment();
                SqlName parsedName = Name(ref t);
                if (AnyFail.MλIsFail(parsedName))
                {
                    c.c.Rollback();
                    c.c.Reset(_idxOrCut_0);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                name = parsedName;
                // Marks the position just after the name; each path that keeps no quantifier
                // returns here through Restore, so a following token that is not a quantifier is
                // not consumed.
                c.c.Save();
                // Running out of tokens after the name is not an error: the term is built with no
                // quantifier.
                if (!c.c.MoveNext())
                {
                    c.c.Restore();
                    c.c.SyncParent();
                    return CreateRowPatternTerm(name, quantifier);
                }
                // '+' is tested first; on a mismatch the same token is tested against '*' below,
                // because the cursor does not move again in between.
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PLUS, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    quantifier = c.c.Value;
                    c.c.SyncParent();
                    return CreateRowPatternTerm(name, quantifier);
                }
                // A failed '+' match does not end the rule; control falls through to the '*' check
                // on the same token.
                this.MλFailed(c.c.Value);
            }
            else
            {
                c.c.Restore();
            }

            if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TIMES, this, default(RObjectType)))
            {
                this.MλMatched(c.c.Value);
                quantifier = c.c.Value;
                c.c.SyncParent();
                return CreateRowPatternTerm(name, quantifier);
            }
            // Neither quantifier matched: the cursor returns to just after the name and the term
            // is still built, with quantifier null.
            this.MλFailed(c.c.Value);
            c.c.Restore();
            c.c.SyncParent();
            return CreateRowPatternTerm(name, quantifier);
        }

        /// <summary>
        /// Parses the DEFINE keyword followed by a comma-separated list of RowPatternDefinition
        /// items, which Seq collects by reference into definitions and commas so the node keeps the
        /// separator tokens too. For 'DEFINE A AS x &gt; 1, B AS y &lt; 2', definitions would hold
        /// two items and commas one token.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraRowPatternDefine RowPatternDefine(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int _idxOrCut_0 = 0;
            Zenletia.Parsers.Coco.Token defineToken = null;
            IList<Miberia.Ora.Sql.Ast.OraRowPatternDefinition> definitions = null;
            IList<Zenletia.Parsers.Coco.Token> commas = null;
            if (s.MλAlloc(ref c))
            {
                _idxOrCut_0 = c.c.RootIndex;
                // A missing first token, or any token other than DEFINE, falls through to the
                // reset at the end.
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.Ora.Parser.Tokens._DEFINE, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        defineToken = c.c.Value;
                        c.c.Save();
                        Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment();
                        // Each list element is parsed by RowPatternDefinition through the lambda,
                        // which receives its fragment by value and passes it on with in.
                        if (!NullableFail.MλIsFail(Seq<OraRowPatternDefinition, OraParser>(this, ref t, new BaseParser.SequenceElementParser<OraRowPatternDefinition, OraParser>((OraParser p, Fragment<Zenletia.Parsers.Coco.Token> s2) => p.RowPatternDefinition(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref definitions, ref commas, false, 1, int.MaxValue)))
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateRowPatternDefine(defineToken, definitions, commas);
                        }
                        // A failed list undoes its fragment; the Reset below then moves the cursor
                        // to the rule's start, so the DEFINE token is given back as well.
                        c.c.Rollback();
                    }
                }
            }
            c.c.Reset(_idxOrCut_0);
            return null;
        }

        /// <summary>
        /// Parses 'name AS condition', e.g. 'UP AS price &gt; 10', into a definition holding the
        /// name, the AS token and the condition expression. All three parts are required; a failure
        /// at any of them leaves the nested ifs and reaches the single reset-and-return-null at the
        /// end.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraRowPatternDefinition RowPatternDefinition(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int _idxOrCut_0 = 0;
            if (s.MλAlloc(ref c))
            {
                _idxOrCut_0 = c.c.RootIndex;
                c.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment();
                SqlName name = Name(ref t);
                if (AnyFail.MλIsFail(name))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // AS is read straight from the cursor rather than through a sub-rule, so it
                    // needs no Save of its own.
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType)))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            Zenletia.Parsers.Coco.Token asToken = c.c.Value;
                            c.c.Save();
                            t = c.c.CreateFragment();
                            SqlExpr condition = Expression(ref t);
                            if (AnyFail.MλIsFail(condition))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                c.c.SyncParent();
                                return CreateRowPatternDefinition(name, asToken, condition);
                            }
                        }
                    }
                }
            }
            c.c.Reset(_idxOrCut_0);
            return null;
        }

        /// <summary>
        /// Parses a general expression, keeps it only when it is a SqlFunctionExpr or
        /// SqlGeneralSetFunction, then tries an optional alias. An expression of any other type
        /// makes the rule reset and return null even though Expression itself succeeded.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraAggregateFunctionAs AggregateFunctionAs(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int _idxOrCut_0 = 0;
            Choice<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlGeneralSetFunction> function = default;
            OraAsAlias alias = null;
            if (s.MλAlloc(ref c))
            {
                _idxOrCut_0 = c.c.RootIndex;
                c.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment();
                SqlExpr expression = Expression(ref t);
                if (AnyFail.MλIsFail(expression))
                {
                    c.c.Rollback();
                    c.c.Reset(_idxOrCut_0);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                // The type check runs after Expression has committed its tokens, so this explicit
                // Reset is what gives them back.
                if (!(expression is Miberia.AnsiSql.AST.SqlFunctionExpr) && !(expression is Miberia.AnsiSql.AST.SqlGeneralSetFunction))
                {
                    c.c.Reset(_idxOrCut_0);
                    return null;
                }
                // FunctionExprOrGeneralSet converts the expression into the two-way Choice; a fail
                // result there also resets and returns null.
                Choice<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlGeneralSetFunction> choice = FunctionExprOrGeneralSet(expression);
                if (AnyFail.MλIsFail(choice))
                {
                    c.c.Reset(_idxOrCut_0);
                    return null;
                }
                function = choice;
                // Two Saves: the outer one marks the start of the optional alias and is undone by
                // Restore when no alias follows; the inner one brackets the AsAlias fragment and
                // is undone by Rollback.
                c.c.Save();
                c.c.Save();
                t = c.c.CreateFragment();
                OraAsAlias parsedAlias = AsAlias(in t);
                if (!AnyFail.MλIsFail(parsedAlias))
                {
                    c.c.Sync();
                    c.c.Commit();
                    alias = parsedAlias;
                    c.c.SyncParent();
                    return CreateAggregateFunctionAs(function, alias);
                }
                // A missing alias is not a rule failure: after Rollback, the Restore below returns
                // the cursor to just after the function and the node is built with alias null.
                c.c.Rollback();
            }
            c.c.Restore();
            c.c.SyncParent();
            return CreateAggregateFunctionAs(function, alias);
        }

        /// <summary>
        /// Parses an alias written as 'AS name' or as a bare 'name'. asToken holds the AS keyword
        /// when it was used and null otherwise; withoutAs records that the next Name attempt is
        /// already the bare form, so the loop below tries at most two positions.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraAsAlias AsAlias(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int _idxOrCut_0 = 0;
            Zenletia.Parsers.Coco.Token asToken = null;
            bool withoutAs = false;
            // Set when the token read is not AS, or no cursor was allocated, so the cursor goes
            // back to the Save point and Name is read from that same token.
            bool restoreBeforeName;
            if (!s.MλAlloc(ref c))
            {
                restoreBeforeName = true;
            }
            else
            {
                _idxOrCut_0 = c.c.RootIndex;
                c.c.Save();
                // With no token left, the bare-name form is chosen directly, without a Restore.
                if (!c.c.MoveNext())
                {
                    withoutAs = true;
                    restoreBeforeName = false;
                }
                else if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType)))
                {
                    this.MλFailed(c.c.Value);
                    restoreBeforeName = true;
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    asToken = c.c.Value;
                    restoreBeforeName = false;
                }
            }

            if (restoreBeforeName)
            {
                c.c.Restore();
                withoutAs = true;
                asToken = null;
            }

            // First pass reads Name after AS, or at the start when AS was absent. If Name fails
            // after an AS, the second pass restores to the Save taken before AS and reads Name
            // starting at the AS token itself; for 'AS' followed by something Name rejects, that
            // second pass is the last try. A failure in the bare form breaks out.
            while (true)
            {
                c.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment();
                SqlName name = Name(ref t);
                if (!AnyFail.MλIsFail(name))
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateAsAlias(asToken, name);
                }
                c.c.Rollback();
                // A Name failure with no AS left to drop ends the loop.
                if (withoutAs)
                    break;
                // Return to the Save taken before AS so the retry starts at the AS token, and
                // forget the recorded AS.
                c.c.Restore();
                withoutAs = true;
                asToken = null;
            }

            // Both forms failed: undo, reset to the rule's start and return null, which
            // AggregateFunctionAs and ExprAndAlias treat as no alias.
            c.c.Rollback();
            c.c.Reset(_idxOrCut_0);
            return null;
        }

        /// <summary>
        /// Tries a single Name first and only then a ColumnNameList, each from the rule's start
        /// through a fresh MλAlloc after Reset. Because the first success wins, input that Name
        /// accepts is never offered to ColumnNameList. When both fail the rule returns a default
        /// Choice rather than null.
        /// </summary>
        protected virtual Choice<SqlColumnNameList, SqlName> NameOrNameList(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int _idxOrCut_0 = 0;
            Fragment<Zenletia.Parsers.Coco.Token> t;
            if (s.MλAlloc(ref c))
            {
                _idxOrCut_0 = c.c.RootIndex;
                c.c.Save();
                t = c.c.CreateFragment();
                SqlName name = Name(ref t);
                if (AnyFail.MλIsFail(name))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (Choice<SqlColumnNameList, SqlName>)name;
                }
            }
            // Resetting here makes ColumnNameList start from the same token Name failed on.
            c.c.Reset(_idxOrCut_0);

            if (s.MλAlloc(ref c))
            {
                _idxOrCut_0 = c.c.RootIndex;
                c.c.Save();
                t = c.c.CreateFragment();
                SqlColumnNameList nameList = ColumnNameList(ref t);
                if (AnyFail.MλIsFail(nameList))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (Choice<SqlColumnNameList, SqlName>)nameList;
                }
            }
            c.c.Reset(_idxOrCut_0);
            return default(Choice<SqlColumnNameList, SqlName>);
        }

        /// <summary>
        /// Matches exactly one ANY token and wraps it as an atom tagged Keyword.Any; any other
        /// token, or no token, resets and returns null.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraAnyKeywordAst AnySeq(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int _idxOrCut_0 = 0;
            if (s.MλAlloc(ref c))
            {
                _idxOrCut_0 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ANY_, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        Zenletia.Parsers.Coco.Token anyToken = c.c.Value;
                        c.c.SyncParent();
                        return CreateAnyKeywordAst(this.ToAtom(anyToken, Miberia.AnsiSql.AST.Keyword.Any));
                    }
                }
            }
            c.c.Reset(_idxOrCut_0);
            return null;
        }

        /// <summary>
        /// Parses a comma-separated list of ExprAndAlias items, such as 'a x, (b, c) y', keeping
        /// the comma tokens in commas beside items. A failed list resets to the start and returns
        /// null.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraExprAliasSequence ExprAliasSequence(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int _idxOrCut_0 = 0;
            IList<Miberia.Ora.Sql.Ast.OraExprAndAlias> items = null;
            IList<Zenletia.Parsers.Coco.Token> commas = null;
            if (s.MλAlloc(ref c))
            {
                _idxOrCut_0 = c.c.RootIndex;
                c.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment();
                if (!NullableFail.MλIsFail(Seq<OraExprAndAlias, OraParser>(this, ref t, new BaseParser.SequenceElementParser<OraExprAndAlias, OraParser>((OraParser p, Fragment<Zenletia.Parsers.Coco.Token> s2) => p.ExprAndAlias(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref items, ref commas, false, 1, int.MaxValue)))
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateExprAliasSequence(items, commas);
                }
                c.c.Rollback();
            }
            c.c.Reset(_idxOrCut_0);
            return null;
        }

        /// <summary>
        /// Parses an expression or parenthesised expression list, then an optional alias. Only the
        /// first part is required; the alias uses the same optional-group pattern as
        /// AggregateFunctionAs, so 'a + 1 total' keeps total as the alias while 'a + 1' yields
        /// alias null.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraExprAndAlias ExprAndAlias(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int _idxOrCut_0 = 0;
            Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Sql.Ast.OraExprList> expression = default;
            OraAsAlias alias = null;
            if (s.MλAlloc(ref c))
            {
                _idxOrCut_0 = c.c.RootIndex;
                c.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment();
                Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Sql.Ast.OraExprList> parsedExpression = ExpOrExprList(in t);
                if (AnyFail.MλIsFail(parsedExpression))
                {
                    c.c.Rollback();
                    c.c.Reset(_idxOrCut_0);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                expression = parsedExpression;
                // The outer Save marks the optional alias for Restore; the inner Save brackets the
                // AsAlias fragment for Rollback.
                c.c.Save();
                c.c.Save();
                t = c.c.CreateFragment();
                OraAsAlias parsedAlias = AsAlias(in t);
                if (!AnyFail.MλIsFail(parsedAlias))
                {
                    c.c.Sync();
                    c.c.Commit();
                    alias = parsedAlias;
                    c.c.SyncParent();
                    return CreateExprAndAlias(expression, alias);
                }
                c.c.Rollback();
            }
            // Reached when AsAlias fails: the cursor returns to just after the expression and the
            // node is built without an alias.
            c.c.Restore();
            c.c.SyncParent();
            return CreateExprAndAlias(expression, alias);
        }

        /// <summary>
        /// Tries Expression before ExprList, each from the rule's start. Input that Expression
        /// accepts never reaches ExprList, so ExprList is used only for input Expression rejects.
        /// Returns a default Choice when neither parses.
        /// </summary>
        private Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Sql.Ast.OraExprList> ExpOrExprList(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int _idxOrCut_0 = 0;
            Fragment<Zenletia.Parsers.Coco.Token> t;
            if (s.MλAlloc(ref c))
            {
                _idxOrCut_0 = c.c.RootIndex;
                c.c.Save();
                t = c.c.CreateFragment();
                SqlExpr expression = Expression(ref t);
                if (AnyFail.MλIsFail(expression))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Sql.Ast.OraExprList>)expression;
                }
            }
            // Resetting here gives ExprList the same starting token that Expression failed on.
            c.c.Reset(_idxOrCut_0);

            if (s.MλAlloc(ref c))
            {
                _idxOrCut_0 = c.c.RootIndex;
                c.c.Save();
                t = c.c.CreateFragment();
                OraExprList expressionList = ExprList(in t);
                if (AnyFail.MλIsFail(expressionList))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Sql.Ast.OraExprList>)expressionList;
                }
            }
            c.c.Reset(_idxOrCut_0);
            return default(Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Sql.Ast.OraExprList>);
        }

        /// <summary>
        /// Parses '(' then comma-separated expressions and a closing ')', keeping both parenthesis
        /// tokens and the commas in the node; '(a, b)' gives two expressions and one comma. Any
        /// missing part, including the closing parenthesis, resets to the start and returns null.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraExprList ExprList(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int _idxOrCut_0 = 0;
            IList<Miberia.AnsiSql.AST.SqlExpr> expressions = null;
            IList<Zenletia.Parsers.Coco.Token> commas = null;
            if (s.MλAlloc(ref c))
            {
                _idxOrCut_0 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        Zenletia.Parsers.Coco.Token leftParen = c.c.Value;
                        c.c.Save();
                        Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment();
                        // Elements go through Expression, which takes its fragment by ref, so the
                        // lambda passes its own parameter s2.
                        if (NullableFail.MλIsFail(Seq<SqlExpr, OraParser>(this, ref t, new BaseParser.SequenceElementParser<SqlExpr, OraParser>((OraParser p, Fragment<Zenletia.Parsers.Coco.Token> s2) => p.Expression(ref s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref expressions, ref commas, false, 1, int.MaxValue)))
                        {
                            c.c.Rollback();
                            c.c.Reset(_idxOrCut_0);
                            return null;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        // ToCommaSeq must accept the collected expressions and commas before the
                        // closing parenthesis is read; if it does not, or input ends here, the
                        // rule falls through to the reset.
                        if (!AnyFail.MλIsFail(ToCommaSeq<SqlExpr>(expressions, commas)) && c.c.MoveNext())
                        {
                            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                Zenletia.Parsers.Coco.Token rightParen = c.c.Value;
                                c.c.SyncParent();
                                return CreateExprList(leftParen, expressions, commas, rightParen);
                            }
                        }
                    }
                }
            }
            c.c.Reset(_idxOrCut_0);
            return null;
        }
    }
}

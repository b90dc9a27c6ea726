/*
 * Parses the routine-body, language, return-type and foreign-table parts of the grammar as methods
 * of the TdParser partial class. Each method takes a token fragment and returns an AST node, or
 * null or default when it does not match. The methods share one pattern: allocate a cursor on the
 * fragment, remember its root index, step through tokens with MoveNext, and call each sub-rule
 * between a Save and either Rollback on failure or Sync and Commit on success. A failed
 * alternative calls Reset with the remembered index before trying the next alternative or giving
 * up, and a success calls SyncParent before a Create method builds the node. Optional parts use a
 * bit mask so their empty branch is taken once, and ordered alternatives give the earlier form
 * priority.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using T = Zenletia.Common.Tools;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;


#pragma warning disable 0162
#pragma warning disable 0219

namespace Miberia.T12Data.Sql.Parser
{
using Token = Zenletia.Parsers.Coco.Token;
using SM = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using System.Collections.Immutable;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser
{
    /// <summary>
    /// Tries three forms in a fixed order and returns the first that parses: RETURN followed by an
    /// expression, then an external name, then a general routine body. Because each success returns
    /// at once, an earlier form wins over a later one that would also match the same tokens. When
    /// none of the three parses, TryRecover is asked to build an SqlRoutineSpec with
    /// RoutineBodyRecovery and SqlRoutineSpec.Factory, and the method returns null only if that
    /// also fails.
    /// </summary>
    protected SqlRoutineBody RoutineBodyWithRecovery(in Fragment<Token> s)
    {
        var __cursor__ = default(CursorForFragment<Token>);
        // Holds the cursor's root index when an alternative starts, so Reset can put the cursor
        // back there before the next alternative runs.
        var __p__ = 0;
        Token v_tok = null;
        SqlExpr v_expr = null;
        TdExternalName v_ext = null;
        SqlRoutineBody v_body = null;

        {
            if (s.MλAlloc(ref __cursor__))
            {
                __p__ = __cursor__.c.RootIndex;
                if (__cursor__.c.MoveNext())
                {
                    // Only a RETURN token opens this alternative; any other token is reported
                    // through MλFailed and the cursor is reset for the external name form.
                    if (__cursor__.c.Value is not null && __cursor__.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RETURN, this, default(SM)))
                    {
                        this.MλMatched(__cursor__.c.Value);
                        v_tok = __cursor__.c.Value;
                        // The Save before the sub-rule lets Rollback undo whatever the expression
                        // parser consumed when it fails.
                        __cursor__.c.Save();
                        v_expr = 
                            Expression(s: __cursor__.c.CreateFragment());
                        // If RETURN matched but no expression follows, this whole alternative
                        // fails and parsing moves on to the next form rather than reporting an
                        // error here.
                        if (FailOps.MλIsFail(v_expr))
                            __cursor__.c.Rollback();
                        else
                        {
                            // On success Sync and Commit keep the position reached by the
                            // sub-rule, so SyncParent afterwards sees the cursor after the
                            // expression.
                            __cursor__.c.Sync();
                            __cursor__.c.Commit();
                            goto _ALT_3;
                        }
                    }
                    else
                        this.MλFailed(__cursor__.c.Value);
                }
            }
            __cursor__.c.Reset(__p__);
            goto _ALT_1;
        _ALT_3:
            __cursor__.c.SyncParent();
            // The node is built from both the RETURN token and the parsed expression.
            return (CreateReturnExpr(v_tok, v_expr));
        _ALT_1: ;
        }
        {
            if (s.MλAlloc(ref __cursor__))
            {
                __p__ = __cursor__.c.RootIndex;
                __cursor__.c.Save();
                v_ext = 
                    ExternalName(s: __cursor__.c.CreateFragment());
                if (FailOps.MλIsFail(v_ext))
                    __cursor__.c.Rollback();
                else
                {
                    __cursor__.c.Sync();
                    __cursor__.c.Commit();
                    goto _ALT_4;
                }
            }
            __cursor__.c.Reset(__p__);
            goto _ALT_2;
        _ALT_4:
            __cursor__.c.SyncParent();
            return v_ext;
        _ALT_2: ;
        }
        {
            if (s.MλAlloc(ref __cursor__))
            {
                __p__ = __cursor__.c.RootIndex;
                __cursor__.c.Save();
                v_body = 
                    RoutineBody(s: __cursor__.c.CreateFragment());
                if (FailOps.MλIsFail(v_body))
                    __cursor__.c.Rollback();
                else
                {
                    __cursor__.c.Sync();
                    __cursor__.c.Commit();
                    goto _ALT_5;
                }
            }
            __cursor__.c.Reset(__p__);
            goto _ALT_0;
        _ALT_5:
            __cursor__.c.SyncParent();
            return v_body;
        _ALT_0: ;
        }
        {
            // All three forms failed, so recovery gets the original fragment, not the cursor, and
            // starts from the beginning of the routine body.
            var result = TryRecover<SqlRoutineSpec>(s,
                RoutineBodyRecovery,
                SqlRoutineSpec.Factory);

            if (!FailOps.MλIsFail(result))
                return result;
        }

        // Reached only when recovery also fails; null is the failure result for this rule.
        return null;
    }

    /// <summary>
    /// Matches three tokens in sequence: EXTERNAL, NAME and a string constant. A missing or
    /// different token at any of the three steps resets the cursor and returns null, so a partial
    /// match such as EXTERNAL NAME without the string yields nothing.
    /// </summary>
    protected virtual TdExternalName ExternalName(in Fragment<Token> s)
    {
        var __cursor__ = default(CursorForFragment<Token>);
        var __p__ = 0;
        Token v_ext = null;
        Token v_name = null;
        Token v_with = null;

        {
            if (s.MλAlloc(ref __cursor__))
            {
                __p__ = __cursor__.c.RootIndex;
                if (__cursor__.c.MoveNext())
                {
                    if (__cursor__.c.Value is not null && __cursor__.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EXTERNAL, this, default(SM)))
                    {
                        this.MλMatched(__cursor__.c.Value);
                        v_ext = __cursor__.c.Value;
                        if (__cursor__.c.MoveNext())
                        {
                            if (__cursor__.c.Value is not null && __cursor__.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NAME, this, default(SM)))
                            {
                                this.MλMatched(__cursor__.c.Value);
                                v_name = __cursor__.c.Value;
                                if (__cursor__.c.MoveNext())
                                {
                                    if (__cursor__.c.Value is not null && __cursor__.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._STRINGCON, this, default(SM)))
                                    {
                                        this.MλMatched(__cursor__.c.Value);
                                        // The string constant token becomes the third argument to
                                        // CreateExternalName.
                                        v_with = __cursor__.c.Value;
                                        goto _ALT_6;
                                    }
                                    else
                                        this.MλFailed(__cursor__.c.Value);
                                }
                            }
                            else
                                this.MλFailed(__cursor__.c.Value);
                        }
                    }
                    else
                        this.MλFailed(__cursor__.c.Value);
                }
            }
            // Reached on any mismatch or when the fragment runs out of tokens before the third
            // match.
            __cursor__.c.Reset(__p__);
            return null;
        _ALT_6:
            __cursor__.c.SyncParent();
            return (CreateExternalName(v_ext, v_name, v_with));
        }
    }

    /// <summary>
    /// Requires a LANGUAGE token followed by a language name from SpecificLanguage; if either is
    /// missing, the cursor is reset and null is returned.
    /// </summary>
    protected override SqlLanguageClause LanguageClause(in Fragment<Token> s)
    {
        var __cursor__ = default(CursorForFragment<Token>);
        var __p__ = 0;
        Token v_lang = null;
        SqlLanguageName v_specific = null;

        {
            if (s.MλAlloc(ref __cursor__))
            {
                __p__ = __cursor__.c.RootIndex;
                if (__cursor__.c.MoveNext())
                {
                    if (__cursor__.c.Value is not null && __cursor__.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LANGUAGE, this, default(SM)))
                    {
                        this.MλMatched(__cursor__.c.Value);
                        v_lang = __cursor__.c.Value;
                        __cursor__.c.Save();
                        // The name goes through the overridable SpecificLanguage, so names this
                        // class does not list still reach the base rule through it.
                        v_specific = 
                            SpecificLanguage(s: __cursor__.c.CreateFragment());
                        if (FailOps.MλIsFail(v_specific))
                            __cursor__.c.Rollback();
                        else
                        {
                            __cursor__.c.Sync();
                            __cursor__.c.Commit();
                            goto _ALT_7;
                        }
                    }
                    else
                        this.MλFailed(__cursor__.c.Value);
                }
            }
            __cursor__.c.Reset(__p__);
            return null;
        _ALT_7:
            __cursor__.c.SyncParent();
            return (CreateLanguageClause(v_lang, v_specific));
        }
    }

    /// <summary>
    /// Reads one token and accepts it if it is C, JAVA, SQL or CPP, tested in that order against
    /// the same token, since the cursor does not move between tests. When none matches, the cursor
    /// is reset and the whole fragment is handed to base.SpecificLanguage, so names not listed here
    /// are left to the base rule. For example a JAVA token fails the C test, passes the JAVA test
    /// and reaches CreateTdSpecificLanguage.
    /// </summary>
    protected virtual SqlLanguageName SpecificLanguage(in Fragment<Token> s)
    {
        var __cursor__ = default(CursorForFragment<Token>);
        // Bits 1, 2 and 4 mark the JAVA, SQL and CPP tests as already run for the current token.
        uint __mask__ = 0U;
        var __p__ = 0;
        Token v_tok = null;

        // With no cursor allocated there is no token to test.
        if (!s.MλAlloc(ref __cursor__))
        {
            __cursor__.c.Restore();
            goto _ALT_9;
        }
        __p__ = __cursor__.c.RootIndex;
        // An empty fragment skips every test and goes straight to the base rule.
        if (!__cursor__.c.MoveNext())
            goto _ALT_8;
        __cursor__.c.Save();
        // Clearing the three bits lets each later test run once for this token.
        __mask__ &= uint.MaxValue ^ (1U);
        __mask__ &= uint.MaxValue ^ (2U);
        __mask__ &= uint.MaxValue ^ (4U);
        if (__cursor__.c.Value is not null && __cursor__.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._C, this, default(SM)))
        {
            this.MλMatched(__cursor__.c.Value);
            goto _ALT_10;
        }
        this.MλFailed(__cursor__.c.Value);
    _ALT_9:
        if ((__mask__ & (1U)) == 0U)
        {
            // The bit is set before the test, so the JAVA check runs at most once even if control
            // passes this point again.
            __mask__ |= (1U);
            if (__cursor__.c.Value is not null && __cursor__.c.Value.MλMatch(Tokens._JAVA, this, default(SM)))
            {
                this.MλMatched(__cursor__.c.Value);
                goto _ALT_10;
            }
            this.MλFailed(__cursor__.c.Value);
        }
        if ((__mask__ & (2U)) == 0U)
        {
            __mask__ |= (2U);
            if (__cursor__.c.Value is not null && __cursor__.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SQL, this, default(SM)))
            {
                this.MλMatched(__cursor__.c.Value);
                goto _ALT_10;
            }
            this.MλFailed(__cursor__.c.Value);
        }
        if ((__mask__ & (4U)) == 0U)
        {
            __mask__ |= (4U);
            if (__cursor__.c.Value is not null && __cursor__.c.Value.MλMatch(Tokens._CPP, this, default(SM)))
            {
                this.MλMatched(__cursor__.c.Value);
                goto _ALT_10;
            }
            this.MλFailed(__cursor__.c.Value);
        }
        // No listed language matched: the Save taken before the tests is undone, the cursor goes
        // back to the root index, and the base rule parses the original fragment.
        __cursor__.c.Rollback();
    _ALT_8:
        __cursor__.c.Reset(__p__);
        return base.SpecificLanguage(s);
    _ALT_10:
        v_tok = __cursor__.c.Value;
        __cursor__.c.SyncParent();
        return (CreateTdSpecificLanguage(v_tok));
    }

    /// <summary>
    /// Parses a required data type followed by an optional character set phrase. A type with
    /// nothing after it still succeeds: CharacterSetPhrase fails and is rolled back, mask bit 1 is
    /// still clear, so the bit is set, the cursor restored, v_atomic put back to its saved null,
    /// and the node built without a phrase. If Type itself fails the cursor is reset and null is
    /// returned.
    /// </summary>
    protected override SqlReturnsDataType ReturnsDataType(in Fragment<Token> s)
    {
        var __cursor__ = default(CursorForFragment<Token>);
        uint __mask__ = 0U;
        var __p__ = 0;
        SqlDataType v_value = null;
        Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType v_atomic = null;
        // Keeps the value v_atomic had before the optional phrase so it can be put back when the
        // phrase is absent.
        Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType v_saved = v_atomic;

        if (s.MλAlloc(ref __cursor__))
        {
            __p__ = __cursor__.c.RootIndex;
            __cursor__.c.Save();
            var v_type = 
                Type(_s: __cursor__.c.CreateFragment());
            if (FailOps.MλIsFail(v_type))
            {
                __cursor__.c.Rollback();
                // A missing data type fails the whole rule before the optional phrase is tried.
                goto _ALT_9;
            }
            __cursor__.c.Sync();
            __cursor__.c.Commit();
            v_value = v_type;
            // Two checkpoints are taken here: one for the optional group, which Restore returns to
            // when the phrase is absent, and one around the sub-rule call, which Rollback undoes
            // when it fails.
            __cursor__.c.Save();
            __mask__ &= uint.MaxValue ^ (1U);
            v_saved = v_atomic;
            __cursor__.c.Save();
            var v_char = 
                CharacterSetPhrase(s: __cursor__.c.CreateFragment());
            if (FailOps.MλIsFail(v_char))
                __cursor__.c.Rollback();
            else
            {
                __cursor__.c.Sync();
                __cursor__.c.Commit();
                // The phrase result is typed as a character data type and fills the last argument
                // of the node.
                v_atomic = v_char;
                goto _ALT_11;
            }
        }
        if ((__mask__ & (1U)) == 0U)
        {
            __mask__ |= (1U);
            __cursor__.c.Restore();
            v_atomic = v_saved;
            goto _ALT_11;
        }
        __cursor__.c.Rollback();
    _ALT_9:
        __cursor__.c.Reset(__p__);
        return null;
    _ALT_11:
        __cursor__.c.SyncParent();
        // The two middle arguments are passed as default, so only the data type and the optional
        // character set phrase reach the node.
        return (CreateReturnsDataType(v_value, default, default, v_atomic));
    }

    /// <summary>
    /// Requires an @ token followed by a qualified name; for example @ followed by a dotted name
    /// gives a node holding the @ token and the name expression. A missing @ or a name that does
    /// not parse resets the cursor and returns null.
    /// </summary>
    protected virtual TdAtNameExpr AtNameExpr(in Fragment<Token> s)
    {
        var __cursor__ = default(CursorForFragment<Token>);
        var __p__ = 0;
        Token v_at = null;
        SqlExpr v_expr = null;

        {
            if (s.MλAlloc(ref __cursor__))
            {
                __p__ = __cursor__.c.RootIndex;
                if (__cursor__.c.MoveNext())
                {
                    if (__cursor__.c.Value is not null && __cursor__.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ARROBA, this, default(SM)))
                    {
                        this.MλMatched(__cursor__.c.Value);
                        v_at = __cursor__.c.Value;
                        __cursor__.c.Save();
                        v_expr = 
                            QualifiedNameExpr(s: __cursor__.c.CreateFragment());
                        if (FailOps.MλIsFail(v_expr))
                            __cursor__.c.Rollback();
                        else
                        {
                            __cursor__.c.Sync();
                            __cursor__.c.Commit();
                            goto _ALT_12;
                        }
                    }
                    else
                        this.MλFailed(__cursor__.c.Value);
                }
            }
            __cursor__.c.Reset(__p__);
            return null;
        _ALT_12:
            __cursor__.c.SyncParent();
            return (CreateAtNameExpr(v_at, v_expr));
        }
    }

    /// <summary>
    /// Same shape as AtNameExpr but opened by a question mark token: a ? followed by a qualified
    /// name becomes a named parameter node, and anything else resets the cursor and returns null.
    /// </summary>
    protected virtual TdNamedParameter NamedParameterExpr(in Fragment<Token> s)
    {
        var __cursor__ = default(CursorForFragment<Token>);
        var __p__ = 0;
        Token v_qm = null;
        SqlExpr v_expr = null;

        {
            if (s.MλAlloc(ref __cursor__))
            {
                __p__ = __cursor__.c.RootIndex;
                if (__cursor__.c.MoveNext())
                {
                    if (__cursor__.c.Value is not null && __cursor__.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._QUESTIONMARK, this, default(SM)))
                    {
                        this.MλMatched(__cursor__.c.Value);
                        v_qm = __cursor__.c.Value;
                        __cursor__.c.Save();
                        v_expr = 
                            QualifiedNameExpr(s: __cursor__.c.CreateFragment());
                        if (FailOps.MλIsFail(v_expr))
                            __cursor__.c.Rollback();
                        else
                        {
                            __cursor__.c.Sync();
                            __cursor__.c.Commit();
                            goto _ALT_13;
                        }
                    }
                    else
                        this.MλFailed(__cursor__.c.Value);
                }
            }
            __cursor__.c.Reset(__p__);
            return null;
        _ALT_13:
            __cursor__.c.SyncParent();
            return (CreateTdNamedParameter(v_qm, v_expr));
        }
    }

    /// <summary>
    /// Parses a foreign table source, an @ token, a name and an optional as-clause, in that order;
    /// the first three parts are required. The name after @ is parsed as a qualified name but kept
    /// only when it is an SqlExprName. Any other expression kind fails the whole rule even though
    /// it was committed, because the jump resets the cursor to the root index.
    /// </summary>
    protected virtual TdConnector TeradataConnector(in Fragment<Token> s)
    {
        var __cursor__ = default(CursorForFragment<Token>);
        uint __mask__ = 0U;
        var __p__ = 0;
        Miberia.T12Data.Sql.Ast.TdForeignTableSubqueryOrName v_expr = null;
        Token v_at = null;
        SqlExprName v_name = null;
        SqlAsClause v_as = null;
        // Keeps v_as from before the optional AsClause so it can be put back when the clause is
        // absent.
        SqlAsClause v_saved = v_as;

        if (s.MλAlloc(ref __cursor__))
        {
            __p__ = __cursor__.c.RootIndex;
            __cursor__.c.Save();
            var v_subselect = 
                ForeignTableSubqueryOrName(s: __cursor__.c.CreateFragment());
            if (FailOps.MλIsFail(v_subselect))
            {
                __cursor__.c.Rollback();
                goto _ALT_19;
            }
            __cursor__.c.Sync();
            __cursor__.c.Commit();
            v_expr = v_subselect;
            // Running out of tokens after the foreign table source fails the rule, since the @
            // token is required.
            if (!__cursor__.c.MoveNext())
                goto _ALT_19;
            if (!(__cursor__.c.Value is not null && __cursor__.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ARROBA, this, default(SM))))
            {
                this.MλFailed(__cursor__.c.Value);
                goto _ALT_19;
            }
            this.MλMatched(__cursor__.c.Value);
            v_at = __cursor__.c.Value;
            __cursor__.c.Save();
            var v_selectSource = 
                QualifiedNameExpr(s: __cursor__.c.CreateFragment());
            if (FailOps.MλIsFail(v_selectSource))
            {
                __cursor__.c.Rollback();
                goto _ALT_19;
            }
            __cursor__.c.Sync();
            __cursor__.c.Commit();
            // The pattern cast yields null for any expression that is not a plain name, which
            // sends control to the failure path.
            var v_selectName = v_selectSource as SqlExprName;
            if (v_selectName is null)
                goto _ALT_19;
            v_name = v_selectName;
            __cursor__.c.Save();
            // Mask bit 1 guards the empty branch of the optional as-clause: when AsClause fails
            // and the bit is still clear, the bit is set, the cursor restored and v_as put back,
            // and the connector is built with no as-clause.
            __mask__ &= uint.MaxValue ^ (1U);
            v_saved = v_as;
            __cursor__.c.Save();
            var v_clause = 
                AsClause(s: __cursor__.c.CreateFragment());
            if (FailOps.MλIsFail(v_clause))
                __cursor__.c.Rollback();
            else
            {
                __cursor__.c.Sync();
                __cursor__.c.Commit();
                v_as = v_clause;
                goto _ALT_14;
            }
        }
        if ((__mask__ & (1U)) == 0U)
        {
            __mask__ |= (1U);
            __cursor__.c.Restore();
            v_as = v_saved;
            goto _ALT_14;
        }
        __cursor__.c.Rollback();
    _ALT_19:
        __cursor__.c.Reset(__p__);
        return null;
    _ALT_14:
        __cursor__.c.SyncParent();
        // The node gets the source, the @ token, the name and the as-clause, which is null when
        // absent.
        return (CreateTeradataConnector(v_expr, v_at, v_name, v_as));
    }

    /// <summary>
    /// Turns the result of ForeignTableSubqueryOrNameChoice into a node, and fails with null unless
    /// the choice holds a name or a subquery.
    /// </summary>
    protected virtual TdForeignTableSubqueryOrName ForeignTableSubqueryOrName(in Fragment<Token> s)
    {
        var __cursor__ = default(CursorForFragment<Token>);
        var __p__ = 0;
        var value = default(Zenletia.Common.AST.Choice<Miberia.T12Data.Sql.Ast.TdForeignTableSubquery, Miberia.AnsiSql.AST.SqlExprName>);

        {
            if (s.MλAlloc(ref __cursor__))
            {
                __p__ = __cursor__.c.RootIndex;
                __cursor__.c.Save();
                var v_result = ForeignTableSubqueryOrNameChoice(
                    s: __cursor__.c.CreateFragment());
                if (FailOps.MλIsFail(v_result))
                    __cursor__.c.Rollback();
                else
                {
                    __cursor__.c.Sync();
                    __cursor__.c.Commit();
                    value = v_result;
                    // A choice with neither Value1 nor Value2 set counts as no match here, which
                    // also covers the default that the choice method returns when both of its
                    // forms fail.
                    if (value.Value1 is not null || value.Value2 is not null)
                        goto _ALT_15;
                }
            }
            __cursor__.c.Reset(__p__);
            return null;
        _ALT_15:
            __cursor__.c.SyncParent();
            return CreateForeignTableSubqueryOrName(value);
        }
    }

    /// <summary>
    /// Tries a qualified name first and a foreign table subquery second, returning whichever parses
    /// first wrapped as a Choice. A qualified name that parses but is not an SqlExprName is
    /// dropped: the cursor is reset to the root index and the subquery form is tried on the same
    /// tokens. When both fail the result is default.
    /// </summary>
    protected virtual Zenletia.Common.AST.Choice<
        Miberia.T12Data.Sql.Ast.TdForeignTableSubquery,
        Miberia.AnsiSql.AST.SqlExprName
    > ForeignTableSubqueryOrNameChoice(in Fragment<Token> s)
    {
        var __cursor__ = default(CursorForFragment<Token>);
        var __p__ = 0;
        SqlExprName v_name = null;
        Miberia.T12Data.Sql.Ast.TdForeignTableSubquery v_subquery = null;

        {
            if (s.MλAlloc(ref __cursor__))
            {
                __p__ = __cursor__.c.RootIndex;
                __cursor__.c.Save();
                var v_value = 
                        QualifiedNameExpr(s: __cursor__.c.CreateFragment());
                if (FailOps.MλIsFail(v_value))
                    __cursor__.c.Rollback();
                else
                {
                    __cursor__.c.Sync();
                    __cursor__.c.Commit();
                    // Only a plain name is accepted in the first form; any other expression kind
                    // falls through to the reset and the subquery attempt.
                    if (v_value is SqlExprName v_exprName)
                    {
                        v_name = v_exprName;
                        goto _ALT_16;
                    }
                }
            }
            __cursor__.c.Reset(__p__);
            goto _ALT_17;
        _ALT_16:
            __cursor__.c.SyncParent();
            // The cast places the name in the SqlExprName slot of the choice, leaving the subquery
            // slot empty.
            return (Choice<TdForeignTableSubquery, SqlExprName>)v_name;
        _ALT_17: ;

            if (s.MλAlloc(ref __cursor__))
            {
                __p__ = __cursor__.c.RootIndex;
                __cursor__.c.Save();
                v_subquery = 
                        ForeignTableSubquery(s: __cursor__.c.CreateFragment());
                if (FailOps.MλIsFail(v_subquery))
                    __cursor__.c.Rollback();
                else
                {
                    __cursor__.c.Sync();
                    __cursor__.c.Commit();
                    goto _ALT_18;
                }
            }
            // Both forms failed, so default is returned; ForeignTableSubqueryOrName treats it as
            // no match.
            __cursor__.c.Reset(__p__);
            return default;
        _ALT_18:
            __cursor__.c.SyncParent();
            // The cast places the subquery in the TdForeignTableSubquery slot, leaving the name
            // slot empty.
            return (Choice<TdForeignTableSubquery, SqlExprName>)v_subquery;
        }
    }
}
}

/*
 * Recursive-descent rules of TdParser for a name with a parenthesised literal, the TD_SYSFNLIB and
 * TD_SYSLIB dotted prefixes, JSON_AGG or JSON_COMPOSE calls with formatted arguments, and TRYCAST.
 * Each rule allocates a cursor over the incoming token fragment and records its root index. It
 * then walks tokens with MoveNext and MλMatch, reporting each tested token through MλMatched or
 * MλFailed, and parses nested pieces through fresh fragments opened by Save and closed by either
 * Rollback or Sync plus Commit. On success it calls SyncParent and passes the captured tokens and
 * sub-nodes to the matching Create factory; on failure it resets to the recorded index and returns
 * default. JsonAggOrCompose calls ParamFormatAsName for each comma-separated argument, and these
 * two larger rules use labelled gotos with bit flags in st to retry alternatives and skip optional
 * parts.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser : SqlParser
{

    /// <summary>
    /// Matches Name ( Literal ) with all four parts required; any missing or mismatched piece drops
    /// to the reset at the end, so no partial pair is built.
    /// </summary>
    protected TdNameValuePair NameValuePair(in Fragment<Token> s)
    {
        Fragment<Token> t;
        CursorForFragment<Token> c;

        t = default;
        c = default;

        var fallbackIndex = 0;

        // Only the fallback copies, assigned after a sub-rule passes MλIsFail, reach
        // CreateNameValuePair; name and literal hold the raw results, which may be failure values.
        SqlName name = null;
        SqlName fallbackName = null;

        Token lpar = null;

        SqlLiteral literal = null;
        SqlLiteral fallbackLiteral = null;

        Token rpar = null;

        if (s.MλAlloc(out c))
        {
            fallbackIndex = c.RootIndex;
            // This save point brackets the Name call: Rollback discards it on failure, while Sync
            // followed by Commit keeps the consumed tokens on success.
            c.Save();

            t = c.CreateFragment();
            {
                name = Name(in t);
                if (MatcherOps.MλIsFail(name))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();

                    fallbackName = name;

                    // If MoveNext fails, the input ended after the name; control falls out with no
                    // MλFailed report and the whole rule fails.
                    if (c.MoveNext())
                    {
                        if (!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this))
                        {
                            MλFailed(c.Value);
                        }
                        else
                        {
                            MλMatched(c.Value);

                            lpar = c.Value;

                            c.Save();

                            t = c.CreateFragment();
                            {
                                literal = Literal(in t);
                                if (MatcherOps.MλIsFail(literal))
                                {
                                    c.Rollback();
                                }
                                else
                                {
                                    c.Sync();
                                    c.Commit();

                                    fallbackLiteral = literal;

                                    if (c.MoveNext())
                                    {
                                        if (!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this))
                                        {
                                            MλFailed(c.Value);
                                        }
                                        else
                                        {
                                            MλMatched(c.Value);

                                            rpar = c.Value;

                                            goto Match0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Each failing branch lands here, moving the cursor back to the root index taken at
        // allocation so the caller can try another rule from the same token.
        c.Reset(fallbackIndex);
        goto Finish0;

    Match0:
        c.SyncParent();
        // SyncParent is called only on this success path, before the node is built.
        return CreateNameValuePair(fallbackName, lpar, fallbackLiteral, rpar);

    Finish0:
        return default;
    }

    /// <summary>
    /// Matches exactly two tokens, TD_SYSFNLIB followed by DOT, with no sub-rules and therefore no
    /// save points; if either token is missing or wrong, the cursor resets and the method returns
    /// default.
    /// </summary>
    protected TdSysFnLibDot T12SysFnLibDot(in Fragment<Token> s)
    {
        CursorForFragment<Token> c;

        c = default;

        var fallbackIndex = 0;

        Token ttoken = null;

        Token dot = null;

        if (s.MλAlloc(out c))
        {
            fallbackIndex = c.RootIndex;

            if (c.MoveNext())
            {
                if (!c.Value.MλMatch(Tokens._TD_SYSFNLIB, this))
                {
                    MλFailed(c.Value);
                }
                else
                {
                    MλMatched(c.Value);

                    ttoken = c.Value;

                    if (c.MoveNext())
                    {
                        if (!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DOT, this))
                        {
                            MλFailed(c.Value);
                        }
                        else
                        {
                            MλMatched(c.Value);

                            dot = c.Value;

                            goto Match0;
                        }
                    }
                }
            }
        }

        c.Reset(fallbackIndex);
        goto Finish0;

    Match0:
        c.SyncParent();
        return CreateT12SysFnLibDot(ttoken, dot);

    Finish0:
        return default;
    }

    /// <summary>
    /// Same shape as T12SysFnLibDot, except that the leading token must be TD_SYSLIB.
    /// </summary>
    protected TdSysLibDot T12SysLibDot(in Fragment<Token> s)
    {
        CursorForFragment<Token> c;

        c = default;

        var fallbackIndex = 0;

        Token ttoken = null;

        Token dot = null;

        if (s.MλAlloc(out c))
        {
            fallbackIndex = c.RootIndex;

            if (c.MoveNext())
            {
                if (!c.Value.MλMatch(Tokens._TD_SYSLIB, this))
                {
                    MλFailed(c.Value);
                }
                else
                {
                    MλMatched(c.Value);

                    ttoken = c.Value;

                    if (c.MoveNext())
                    {
                        if (!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DOT, this))
                        {
                            MλFailed(c.Value);
                        }
                        else
                        {
                            MλMatched(c.Value);

                            dot = c.Value;

                            goto Match0;
                        }
                    }
                }
            }
        }

        c.Reset(fallbackIndex);
        goto Finish0;

    Match0:
        c.SyncParent();
        return CreateT12SysLibDot(ttoken, dot);

    Finish0:
        return default;
    }

    /// <summary>
    /// Parses KEYWORD ( arg {, arg} ) followed by an optional returns clause, where KEYWORD is
    /// JSON_AGG or, on a second pass, JSON_COMPOSE; each argument comes from ParamFormatAsName.
    /// </summary>
    protected SqlExpr JsonAggOrCompose(in Fragment<Token> s)
    {
        Fragment<Token> t;
        CursorForFragment<Token> c;

        t = default;
        c = default;

        // Retry flags: bit 2 is set once JSON_COMPOSE has been tested and bit 1 once the returns
        // clause has been treated as absent, so each Finish label acts on its alternative only
        // once.
        var st = 0u;

        var fallbackIndex = 0;

        Token json_agg = null;

        Token lpar = null;

        IList<TdParamFormatAsName> args = null;
        IList<Token> deliaments = null;

        Token rpar = null;

        SqlReturnsClause returns = null;
        SqlReturnsClause fallbackReturns = null;

        // retu holds fallbackReturns as it was before the returns clause is attempted, so Finish0
        // can put it back when no clause follows.
        SqlReturnsClause retu = fallbackReturns;

        if (!s.MλAlloc(out c))
        {
            goto Finish0;
        }

        fallbackIndex = c.RootIndex;

        if (!c.MoveNext())
        {
            // An empty fragment fails at once; Finish3 only resets, because no save point has been
            // taken yet.
            goto Finish3;
        }

        // This save point sits on the keyword token; Finish1 returns to it so that Finish2 can
        // test the same token against JSON_COMPOSE.
        c.Save();

        st &= ~2u;

        if (!c.Value.MλMatch(Tokens._JSON_AGG, this))
        {
            MλFailed(c.Value);
            goto Finish2;
        }

        MλMatched(c.Value);

    // Finish2 jumps back here when JSON_COMPOSE matched, so json_agg holds whichever keyword was
    // accepted and both keywords share the rest of the rule.
    Keyword:
        json_agg = c.Value;

        if (!c.MoveNext())
        {
            goto Finish1;
        }

        if (!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this))
        {
            MλFailed(c.Value);
            goto Finish1;
        }

        MλMatched(c.Value);

        lpar = c.Value;

        c.Save();

        t = c.CreateFragment();
        // Seq collects at least one ParamFormatAsName into args and deliaments, using COMMA as the
        // separator, with int.MaxValue as the upper bound; a failed sequence goes to Finish4.
        if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq(this,
            ref t,
            new SequenceElementParser<TdParamFormatAsName, TdParser>((p, s2) => p.ParamFormatAsName(in s2)),
            Miberia.AnsiSql.Parser.Tokens._COMMA,
            ref args,
            ref deliaments,
            false,
            1,
            int.MaxValue)))
        {
            // Finish4 drops the save point taken for the argument list and then joins the
            // keyword-level failure path at Finish1.
            goto Finish4;
        }
        c.Sync();
        c.Commit();

        if (!c.MoveNext())
        {
            goto Finish1;
        }

        if (!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this))
        {
            MλFailed(c.Value);
            goto Finish1;
        }

        MλMatched(c.Value);

        rpar = c.Value;

        // Marks the position just after the closing parenthesis, which Finish0 returns to if no
        // returns clause follows.
        c.Save();

        // Clearing bit 1 lets Finish0 accept the call without a returns clause exactly once.
        st &= ~1u;
        retu = fallbackReturns;
        c.Save();
        t = c.CreateFragment();
        returns = ReturnsClause(in t);
        if (MatcherOps.MλIsFail(returns))
        {
            c.Rollback();
        }
        else
        {
            c.Sync();
            c.Commit();

            fallbackReturns = returns;

            goto Match0;
        }

    // Reached when ReturnsClause fails. The first time, bit 1 is set, the cursor restores to just
    // after the closing parenthesis, and fallbackReturns is reset from retu, so the call is built
    // without a returns clause and any following token is left for the caller.
    Finish0:
        if ((st & 1u) == 0u)
        {
            st |= 1u;

            c.Restore();
            fallbackReturns = retu;
            goto Match0;
        }

        c.Rollback();

    // Failures after the keyword come here and go back to the save point on the keyword token.
    Finish1:
        c.Restore();

    // Second chance for the leading token, which is tested as JSON_COMPOSE whether JSON_AGG failed
    // to match or its path failed later. Bit 2 limits this to one attempt, so a failure along the
    // JSON_COMPOSE path goes straight to the rollback and reset.
    Finish2:
        if ((st & 2u) == 0u)
        {
            st |= 2u;

            if (c.Value.MλMatch(Tokens._JSON_COMPOSE, this))
            {
                MλMatched(c.Value);
                goto Keyword;
            }

            MλFailed(c.Value);
        }

        c.Rollback();

    // Final failure: the cursor resets to the root index and the method returns default.
    Finish3:
        c.Reset(fallbackIndex);
        goto Finish5;

    Finish4:
        c.Rollback();
        goto Finish1;

    Match0:
        c.SyncParent();
        // fallbackReturns is null here when the returns clause was absent.
        return CreateJsonAggOrCompose(json_agg, lpar, args, deliaments, rpar, fallbackReturns);

    Finish5:
        return default;
    }

    /// <summary>
    /// Tries two alternatives in order: a built-in type, or failing that a general expression, each
    /// optionally followed by ( format attribute ) and then an optional AS clause. The type branch
    /// passes the type with a null expression to CreateParamFormatAsName, and the expression branch
    /// passes a null type. Bits 2 and 1 of st guard the type branch's group and alias, and bits 8
    /// and 4 guard those of the expression branch.
    /// </summary>
    protected TdParamFormatAsName ParamFormatAsName(in Fragment<Token> s)
    {
        Fragment<Token> t;
        CursorForFragment<Token> c;

        t = default;
        c = default;

        var st = 0u;

        var fallbackIndex = 0;

        SqlDataType dtype = null;
        SqlDataType fallbackDtype = null;

        Token lpar = null;

        TdFormatDataTypeAttribute attrb = null;
        TdFormatDataTypeAttribute fallbackAttrb = default;

        Token rpar = null;

        SqlAsClause alias = null;
        SqlAsClause fallbackAlias = default;

        SqlAsClause alia = fallbackAlias;

        // fallback0 captures rpar, fallbackAttrb and lpar before the parenthesised group is tried,
        // so Finish1 can copy them back and drop a half-matched group.
        var fallback0 = default(an<Token, TdFormatDataTypeAttribute, Token>);

        SqlExpr expr = null;
        SqlExpr fallbackExpr = null;

        Token lpare = null;

        TdFormatDataTypeAttribute attr = null;
        TdFormatDataTypeAttribute fallbackAttr = default;

        Token rpare = null;

        SqlAsClause aliaz = null;
        SqlAsClause fallbackAliaz = default;

        SqlAsClause alias_ = fallbackAliaz;

        var fallback1 = default(an<Token, TdFormatDataTypeAttribute, Token>);

        if (!s.MλAlloc(out c))
        {
            goto Finish0;
        }

        fallbackIndex = c.RootIndex;

        c.Save();

        t = c.CreateFragment();
        dtype = BuiltInType(in t);
        if (MatcherOps.MλIsFail(dtype))
        {
            c.Rollback();
            // A failed type is not final: Finish2 resets to the root index and control moves on to
            // the expression alternative.
            goto Finish2;
        }
        c.Sync();
        c.Commit();

        fallbackDtype = dtype;

        c.Save();

        // With no further token, bit 2 is set to mark the optional group as skipped, and control
        // falls through to the alias attempt.
        if (!c.MoveNext())
        {
            st |= 2u;
        }
        else
        {
            st &= ~2u;
            // The snapshot is taken before any part of the group matches, so on this path all
            // three captured values are still unset.
            fallback0 = new an<Token, TdFormatDataTypeAttribute, Token>(rpar, fallbackAttrb, lpar);

            if (!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this))
            {
                MλFailed(c.Value);
                goto Finish1;
            }

            MλMatched(c.Value);

            lpar = c.Value;

            c.Save();

            t = c.CreateFragment();
            attrb = FormatDataTypeAttribute(in t);
            if (MatcherOps.MλIsFail(attrb))
            {
                c.Rollback();
                goto Finish1;
            }
            c.Sync();
            c.Commit();

            fallbackAttrb = attrb;

            if (!c.MoveNext())
            {
                goto Finish1;
            }

            if (!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this))
            {
                MλFailed(c.Value);
                goto Finish1;
            }

            MλMatched(c.Value);

            rpar = c.Value;
        }

    // Reached both after a complete group and, through Finish1, after a failed one, so the AS
    // clause is tried from wherever the group left the cursor.
    Alias0:
        c.Save();

        st &= ~1u;

        // alia keeps the alias value from before the attempt, so Finish0 can restore it when no AS
        // clause follows.
        alia = fallbackAlias;

        c.Save();

        t = c.CreateFragment();
        alias = AsClause(in t);
        if (MatcherOps.MλIsFail(alias))
        {
            c.Rollback();
        }
        else
        {
            c.Sync();
            c.Commit();

            fallbackAlias = alias;

            goto Match0;
        }

    // On the first AsClause failure, bit 1 is set, the cursor restores to the save point before
    // the alias, and the parameter is built without one.
    Finish0:
        if ((st & 1u) == 0u)
        {
            st |= 1u;

            c.Restore();
            fallbackAlias = alia;
            goto Match0;
        }

        c.Rollback();

    // Handles a failed group, e.g. a type followed by ( and then something FormatDataTypeAttribute
    // rejects. The cursor restores to the point saved just after the type, and the lpar already
    // matched is replaced by the null held in fallback0. The alias is then tried from there, and
    // bit 2 prevents a second pass through this recovery.
    Finish1:
        if ((st & 2u) == 0u)
        {
            c.Restore();
            st |= 2u;

            rpar = fallback0.rpar;
            fallbackAttrb = fallback0.fdta;
            lpar = fallback0.lpar;

            goto Alias0;
        }

        c.Rollback();

    // The type branch is abandoned: the cursor resets to the root index so the same tokens can be
    // retried as an expression.
    Finish2:
        c.Reset(fallbackIndex);
        goto Expr;

    Match0:
        c.SyncParent();
        return CreateParamFormatAsName(fallbackDtype, null, lpar, fallbackAttrb, rpar, fallbackAlias);

    // A cursor is allocated afresh from s for the second alternative, and fallbackIndex is
    // recorded again from it.
    Expr:
        if (!s.MλAlloc(out c))
        {
            goto Finish3;
        }

        fallbackIndex = c.RootIndex;

        c.Save();

        t = c.CreateFragment();
        expr = Expression(in t);
        if (MatcherOps.MλIsFail(expr))
        {
            c.Rollback();
            // If Expression also fails, neither alternative matched; Finish5 resets and the method
            // returns default.
            goto Finish5;
        }
        c.Sync();
        c.Commit();

        fallbackExpr = expr;

        c.Save();

        if (!c.MoveNext())
        {
            st |= 8u;
        }
        else
        {
            st &= ~8u;
            // Same snapshot as fallback0, taken for the group that may follow the expression.
            fallback1 = new an<Token, TdFormatDataTypeAttribute, Token>(rpare, fallbackAttr, lpare);

            if (!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this))
            {
                MλFailed(c.Value);
                goto Finish4;
            }

            MλMatched(c.Value);

            lpare = c.Value;

            c.Save();

            t = c.CreateFragment();
            attr = FormatDataTypeAttribute(in t);
            if (MatcherOps.MλIsFail(attr))
            {
                c.Rollback();
                goto Finish4;
            }
            c.Sync();
            c.Commit();

            fallbackAttr = attr;

            if (!c.MoveNext())
            {
                goto Finish4;
            }

            if (!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this))
            {
                MλFailed(c.Value);
                goto Finish4;
            }

            MλMatched(c.Value);

            rpare = c.Value;
        }

    // Mirror of Alias0, using bit 4 and alias_ as the saved alias value.
    Alias1:
        c.Save();

        st &= ~4u;

        alias_ = fallbackAliaz;

        c.Save();

        t = c.CreateFragment();
        aliaz = AsClause(in t);
        if (MatcherOps.MλIsFail(aliaz))
        {
            c.Rollback();
        }
        else
        {
            c.Sync();
            c.Commit();

            fallbackAliaz = aliaz;

            goto Match1;
        }

    // Mirror of Finish0 for the expression branch: the first AsClause failure restores the cursor
    // and builds the parameter without an alias.
    Finish3:
        if ((st & 4u) == 0u)
        {
            st |= 4u;

            c.Restore();
            fallbackAliaz = alias_;
            goto Match1;
        }

        c.Rollback();

    // Mirror of Finish1: a partly matched group after the expression is discarded by copying back
    // the values in fallback1, and the alias is tried next; bit 8 limits this to once.
    Finish4:
        if ((st & 8u) == 0u)
        {
            c.Restore();
            st |= 8u;

            rpare = fallback1.rpar;
            fallbackAttr = fallback1.fdta;
            lpare = fallback1.lpar;

            goto Alias1;
        }

        c.Rollback();

    Finish5:
        c.Reset(fallbackIndex);
        goto Finish6;

    Match1:
        c.SyncParent();
        // The expression branch passes null in the data-type slot, the reverse of the call at
        // Match0.
        return CreateParamFormatAsName(null, fallbackExpr, lpare, fallbackAttr, rpare, fallbackAliaz);

    Finish6:
        return default;
    }

    /// <summary>
    /// Matches TRYCAST ( Expression AS Type ) with every part required. The nested Expression and
    /// Type calls each get their own save point, and any failure resets to the root index and
    /// returns default.
    /// </summary>
    protected SqlExpr TryCast(in Fragment<Token> s)
    {
        Fragment<Token> t;
        CursorForFragment<Token> c;

        t = default;
        c = default;

        var fallbackIndex = 0;

        Token ttoken = null;

        Token lpar = null;

        SqlExpr expr = null;
        SqlExpr fallbackExpr = null;

        Token as_token = null;

        SqlDataType tipo = null;
        SqlDataType fallbackTipo = null;

        Token rpar = null;

        if (s.MλAlloc(out c))
        {
            fallbackIndex = c.RootIndex;

            if (c.MoveNext())
            {
                if (!c.Value.MλMatch(Tokens._TRYCAST, this))
                {
                    MλFailed(c.Value);
                }
                else
                {
                    MλMatched(c.Value);

                    ttoken = c.Value;

                    if (c.MoveNext())
                    {
                        if (!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this))
                        {
                            MλFailed(c.Value);
                        }
                        else
                        {
                            MλMatched(c.Value);

                            lpar = c.Value;

                            c.Save();

                            t = c.CreateFragment();
                            {
                                expr = Expression(in t);
                                if (MatcherOps.MλIsFail(expr))
                                {
                                    c.Rollback();
                                }
                                else
                                {
                                    c.Sync();
                                    c.Commit();

                                    fallbackExpr = expr;

                                    if (c.MoveNext())
                                    {
                                        if (!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this))
                                        {
                                            MλFailed(c.Value);
                                        }
                                        else
                                        {
                                            MλMatched(c.Value);

                                            as_token = c.Value;

                                            // Type is parsed from a new fragment opened after AS;
                                            // if it fails, only this save point is rolled back
                                            // before the whole rule resets.
                                            c.Save();

                                            t = c.CreateFragment();
                                            {
                                                tipo = Type(in t);
                                                if (MatcherOps.MλIsFail(tipo))
                                                {
                                                    c.Rollback();
                                                }
                                                else
                                                {
                                                    c.Sync();
                                                    c.Commit();

                                                    fallbackTipo = tipo;

                                                    if (c.MoveNext())
                                                    {
                                                        if (!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this))
                                                        {
                                                            MλFailed(c.Value);
                                                        }
                                                        else
                                                        {
                                                            MλMatched(c.Value);

                                                            rpar = c.Value;

                                                            goto Match0;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Shared failure exit for each unmatched token or sub-rule, including input that ends
        // before the closing parenthesis.
        c.Reset(fallbackIndex);
        goto Finish0;

    Match0:
        c.SyncParent();
        // Only the fallback copies, set after sub-rules succeed, are passed to CreateTryCast.
        return CreateTryCast(ttoken, lpar, fallbackExpr, as_token, fallbackTipo, rpar);

    Finish0:
        return default;
    }
}

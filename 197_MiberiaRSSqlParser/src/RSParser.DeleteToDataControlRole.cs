/*
 * Extends the PostgreSQL parser with Redshift grammar for DELETE, alias detection, action keywords
 * and data control roles (privilege targets). Every method follows one pattern: allocate a cursor
 * from the incoming fragment, record its root index, and try the Redshift alternatives in order.
 * Each sub-parse runs on a child fragment between Save and either Sync/Commit on success or
 * Rollback on failure. Reset(save) rewinds before the next alternative, and SyncParent is called
 * only on the path that returns a result. When no Redshift alternative matches, most methods
 * forward to the same method on PgParser.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using static Miberia.AnsiSql.Parser.Tokens;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime;
using System.Runtime.CompilerServices;
using Miberia.RS.Sql.Ast;
using Zenletia.Common.AST;
using Miberia.Pg.Sql.Parser;
using Miberia.Pg.Sql.Ast;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using PgTokens = Miberia.Pg.Sql.Parser.Tokens;

namespace Miberia.RS.Sql.Parser
{
    /// <summary>
    /// Top-level Redshift SQL parser.
    /// </summary>
    public partial class RSParser : PgParser
    {
        #region Redshift

        /// <summary>
        /// Parses the body of a DELETE after its keyword as FROM, then optional USING, WHERE and
        /// RETURNING clauses, each tried at the position the previous one left.
        /// </summary>
        protected override ISqlDml Delete(Token delete, in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            SqlFromClause fromClause = null;
            SqlUsing usingClause = null;
            SqlWhereClause whereClause = null;
            PgReturningClause returning = null;

            // If no cursor can be allocated, the method returns a DELETE with every clause null
            // instead of forwarding to the base parser.
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateDelete(delete, fromClause, usingClause, whereClause, returning);
            }

            // The root index lets Reset rewind to the start of the statement body if the Redshift
            // form is abandoned.
            int save = c.c.RootIndex;
            c.c.Save();
            var f = c.c.CreateFragment();
            var t = OptionalFrom(in f);
            // A failed FROM parse abandons the whole Redshift path, and base.Delete reparses the
            // same fragment from the start.
            if (AnyTypeFail.MλIsFail(t))
            {
                c.c.Rollback();
                c.c.Reset(save);
                return base.Delete(delete, in s);
            }
            c.c.Sync();
            c.c.Commit();
            fromClause = t;

            // Optional USING clause.
            c.c.Save();
            // Two saves are taken. On failure, Rollback and Restore unwind both, so the WHERE
            // attempt starts at the token where USING was tried. On success, Sync and Commit keep
            // the consumed tokens.
            c.c.Save();
            f = c.c.CreateFragment();
            var u = Using(in f);
            if (AnyTypeFail.MλIsFail(u))
            {
                c.c.Rollback();
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                usingClause = u;
            }

            // Optional WHERE clause.
            c.c.Save();
            // WHERE uses the same double-save pattern, so a missing WHERE leaves the cursor where
            // RETURNING can try.
            c.c.Save();
            f = c.c.CreateFragment();
            var w = WhereClause(in f);
            if (AnyTypeFail.MλIsFail(w))
            {
                c.c.Rollback();
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                whereClause = w;
            }

            // Optional RETURNING clause.
            c.c.Save();
            // When RETURNING is absent, returning stays null and the cursor is left after the last
            // clause that matched.
            c.c.Save();
            f = c.c.CreateFragment();
            var r = ReturningClause(in f);
            if (AnyTypeFail.MλIsFail(r))
            {
                c.c.Rollback();
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                returning = r;
            }

            // Passes the cursor position back to the parent fragment so the caller continues after
            // the tokens this DELETE consumed.
            c.c.SyncParent();
            return CreateDelete(delete, fromClause, usingClause, whereClause, returning);
        }

        /// <summary>
        /// Returns true when the upcoming tokens are START WITH, or END followed by ';', a dollar
        /// tag or '$$'. These words then cannot be taken as an alias. Any other input is decided by
        /// the base parser.
        /// </summary>
        protected override bool? IsInvalidIdentForAlias(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int save = 0;

            // START WITH
            foreach (var _ in new[] { 1 })
            {
                // The single-iteration foreach acts as a block that break can leave, which jumps
                // straight to the Reset below.
                if (!s.MλAlloc(ref c)) break;
                save = c.c.RootIndex;
                if (!c.c.MoveNext()) break;
                if (c.c.Value?.MλMatch(_START, this, new RObjectType()) != true) { MλFailed(c.c.Value); break; }
                MλMatched(c.c.Value);
                Token n = null;
                // Peeks the token one position after the current one to check for WITH.
                if (!MatcherOps.GetRelativeItem<Token>(ref c.c, 1, ref n)) break;
                if (n?.MλMatch(_WITH, this, new RObjectType()) != true) { MλFailed(n); break; }
                MλMatched(n);
                c.c.SyncParent();
                return true;
            }
            // Rewinds so the END check starts at the same token the START check saw.
            c.c.Reset(save);

            // END followed by ';', a dollar tag or '$$'
            foreach (var _ in new[] { 1 })
            {
                // n is declared outside the allocation branch so the dollar checks below can test
                // it. If allocation fails, n stays null and every MλMatch test is false.
                Token n = null;
                if (s.MλAlloc(ref c))
                {
                    save = c.c.RootIndex;
                    if (!c.c.MoveNext()) break;
                    if (c.c.Value?.MλMatch(_END_, this, new RObjectType()) != true) { MλFailed(c.c.Value); break; }
                    MλMatched(c.c.Value);
                    if (!MatcherOps.GetRelativeItem<Token>(ref c.c, 1, ref n)) break;
                    // For example, END followed by ';' returns true here without trying the dollar
                    // forms.
                    if (n?.MλMatch(_SCOLON, this, new RObjectType()) == true)
                    {
                        MλMatched(n);
                        c.c.SyncParent();
                        return true;
                    }
                    MλFailed(n);
                }
                // The token after END was not ';', so the same token is tested as a dollar tag and
                // then as '$$'.
                if (n?.MλMatch(PgTokens._DOLLARTAG, this, new RObjectType()) == true)
                {
                    MλMatched(n);
                    c.c.SyncParent();
                    return true;
                }
                MλFailed(n);
                if (n?.MλMatch(_DOUBLEDOLLARSIGN, this, new RObjectType()) == true)
                {
                    MλMatched(n);
                    c.c.SyncParent();
                    return true;
                }
                MλFailed(n);
            }
            c.c.Reset(save);

            // Neither pattern matched, so the cursor is rewound and the base rules decide.
            return base.IsInvalidIdentForAlias(in s);
        }

        /// <summary>
        /// Parses an <see cref="SqlAsCorrelationName"/> instance from a sequence of tokens starting
        /// at the given position.
        /// </summary>
        protected override SqlAsCorrelationName AsCorrelationName(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int save = 0;
            if (s.MλAlloc(ref c))
            {
                save = c.c.RootIndex;

                c.c.Save();
                var f = c.c.CreateFragment();
                // When the check does not report failure, null is returned without consuming
                // anything. In that case, START WITH or END ';' following a table name is not read
                // as its correlation name.
                if (NullableFail.MλIsFail(IsInvalidIdentForAlias(in f)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    c.c.SyncParent();
                    return null;
                }
            }
            c.c.Reset(save);

            return base.AsCorrelationName(in s);
        }

        /// <summary>
        /// Parses an <see cref="SqlAsClause"/> instance from a sequence of tokens starting at the
        /// given position.
        /// </summary>
        protected override SqlAsClause AsClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int save = 0;
            if (s.MλAlloc(ref c))
            {
                save = c.c.RootIndex;

                c.c.Save();
                var f = c.c.CreateFragment();
                // Same guard as AsCorrelationName, so these keyword pairs are not swallowed as an
                // AS alias either.
                if (NullableFail.MλIsFail(IsInvalidIdentForAlias(in f)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    c.c.SyncParent();
                    return null;
                }
            }
            c.c.Reset(save);

            return base.AsClause(in s);
        }

        /// <summary>
        /// Parses an expression containing an action keyword such as <c>DROP</c>, <c>RULE</c>,
        /// <c>ASSUMEROLE</c>, or <c>SHARE</c>, from a sequence of tokens starting
        /// at the given position.
        /// </summary>
        protected override ISqlAction ActionKeywordValue(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int save = 0;

            // Without a cursor, this returns an action value with no keyword and no list, without
            // forwarding.
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateRsActionKeywordValue(null, null);
            }

            save = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                c.c.Save();
                bool matched = true;
                // DROP, ASSUMEROLE and SHARE are tested against the same current token in turn.
                // matched becomes false only when all three fail.
                if (c.c.Value?.MλMatch(_DROP, this, new RObjectType()) != true)
                {
                    MλFailed(c.c.Value);
                    if (c.c.Value?.MλMatch(Tokens._ASSUMEROLE, this, new RObjectType()) != true)
                    {
                        MλFailed(c.c.Value);
                        if (c.c.Value?.MλMatch(PgTokens._SHARE, this, new RObjectType()) != true)
                        {
                            MλFailed(c.c.Value);
                            matched = false;
                        }
                    }
                }

                if (matched)
                {
                    MλMatched(c.c.Value);
                    var keyword = c.c.Value;
                    c.c.Save();
                    c.c.Save();
                    var f = c.c.CreateFragment();
                    // The parenthesized name list is optional. For a bare ASSUMEROLE, the parse
                    // fails, l becomes null and the cursor is restored to just after the keyword.
                    SqlParenthesizedNameList l = ParenthesizedNameList(in f);
                    if (AnyTypeFail.MλIsFail(l))
                    {
                        c.c.Rollback();
                        c.c.Restore();
                        l = null;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                    }
                    c.c.SyncParent();
                    return CreateRsActionKeywordValue(keyword, l);
                }
                // Undoes the Save taken before the keyword tests, since none of the three matched.
                c.c.Rollback();
            }
            c.c.Reset(save);

            // Second alternative: RULE is accepted on its own, never followed by a name list.
            if (s.MλAlloc(ref c))
            {
                save = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch(PgTokens._RULE, this, new RObjectType()) == true)
                    {
                        MλMatched(c.c.Value);
                        var r = c.c.Value;
                        c.c.SyncParent();
                        return CreateRsActionKeywordValue(r, null);
                    }
                    MλFailed(c.c.Value);
                }
            }
            // Neither alternative matched, so the cursor is rewound and the base parser gets the
            // untouched fragment.
            c.c.Reset(save);

            // Forward.
            return base.ActionKeywordValue(in s);
        }

        /// <summary>
        /// Parses an <see cref="RSObjectPrivilege"/> instance from a sequence of tokens starting
        /// at the given position.
        /// </summary>
        protected virtual RSObjectPrivilege? RSObjectPrivilege(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int save = 0;
            bool matched = false;
            // Keywords tried after DATASHARE, in this order. next indexes into this array and only
            // increases, so each keyword is tested at most once.
            var alternatives = new[] { _GROUP, Tokens._IAM_ROLE, Tokens._MODEL, _ROLE };
            int next = 0;

            if (s.MλAlloc(ref c))
            {
                save = c.c.RootIndex;
                // An empty fragment yields null before any keyword test.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(save);
                    return null;
                }

                c.c.Save();
                matched = c.c.Value?.MλMatch(Tokens._DATASHARE, this, new RObjectType()) == true;
                if (!matched)
                    MλFailed(c.c.Value);
            }
            else
            {
                c.c.Restore();
            }

            // Each pass handles one matched keyword. The inner loop then looks for the next
            // keyword that matches the current token, and the method exits when none remains.
            while (true)
            {
                if (matched)
                {
                    MλMatched(c.c.Value);
                    Token t = c.c.Value;

                    c.c.Save();
                    var n = c.c.CreateFragment();
                    var l = LiteralOrNameList(in n);
                    if (AnyTypeFail.MλIsFail(l))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();

                        // A default Choice means neither a literal nor a name list was found. A
                        // keyword with nothing parseable after it therefore does not produce a
                        // privilege.
                        if (l.HasValue1 || l.HasValue2)
                        {
                            c.c.SyncParent();
                            return CreateObjectPrivilege(t, l);
                        }
                    }
                    // Returns the cursor to the keyword token so the remaining alternatives are
                    // tested on that same token.
                    c.c.Restore();
                    matched = false;
                }

                // Privilege kinds not tried yet.
                while (!matched && next < alternatives.Length)
                {
                    // The cursor is not advanced here, so every alternative is compared with the
                    // same token. For example, in ROLE r1, DATASHARE fails first and GROUP,
                    // IAM_ROLE and MODEL fail next. ROLE then matches at index 3, and r1 is parsed
                    // as a one-name list.
                    matched = c.c.Value?.MλMatch(alternatives[next], this, new RObjectType()) == true;
                    if (!matched)
                        MλFailed(c.c.Value);
                    next++;
                }

                if (!matched)
                    break;
            }

            // Reached only when no keyword with a following value matched. The method unwinds the
            // first Save and rewinds to the start.
            c.c.Rollback();
            c.c.Reset(save);
            return null;
        }

        /// <summary>
        /// Parses either a single literal expression or a list of names from a sequence of tokens
        /// starting from the given position.
        /// </summary>
        protected virtual Choice<SqlLiteralExpr, SqlNameList> LiteralOrNameList(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int save = 0;
            Fragment<Token> f;

            if (s.MλAlloc(ref c))
            {
                save = c.c.RootIndex;

                c.c.Save();
                f = c.c.CreateFragment();
                // A literal is tried before a name list.
                var e = LiteralExpression(in f);
                if (AnyTypeFail.MλIsFail(e))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // A successful parse that is not an SqlLiteralExpr is not returned. The Reset
                    // below rewinds past it, and the name-list attempt starts from the same token.
                    if (e is SqlLiteralExpr literalExpr)
                    {
                        c.c.SyncParent();
                        return (Choice<SqlLiteralExpr, SqlNameList>)literalExpr;
                    }
                }
            }
            c.c.Reset(save);

            if (s.MλAlloc(ref c))
            {
                save = c.c.RootIndex;

                c.c.Save();
                f = c.c.CreateFragment();
                // Names listed in RSForbiddenDataControlNames are passed to NameList so they are
                // not accepted as names here.
                var l = NameList(in f, RSForbiddenDataControlNames);
                if (AnyTypeFail.MλIsFail(l))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (Choice<SqlLiteralExpr, SqlNameList>)l;
                }
            }
            c.c.Reset(save);

            // Returning default signals that neither form matched. Callers check HasValue1 and
            // HasValue2 rather than a failure marker.
            return default;
        }

        /// <summary>
        /// Parses a data control role from a sequence of tokens starting from the given position.
        /// </summary>
        protected override ISqlDataControlRole? DataControlRole(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int save = 0;
            Fragment<Token> f;

            // Tries account, namespace, Redshift object and row-level security policy privileges
            // in that order. Each attempt starts at the same position thanks to Reset(save), and
            // the first success wins. An earlier alternative that accepts the input therefore
            // hides the later ones.
            if (s.MλAlloc(ref c))
            {
                save = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                var a = AccountPrivilege(in f);
                if (AnyTypeFail.MλIsFail(a))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return a;
                }
            }
            c.c.Reset(save);

            if (s.MλAlloc(ref c))
            {
                save = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                var n = NamespacePrivilege(in f);
                if (AnyTypeFail.MλIsFail(n))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n;
                }
            }
            c.c.Reset(save);

            if (s.MλAlloc(ref c))
            {
                save = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                var o = RSObjectPrivilege(in f);
                if (AnyTypeFail.MλIsFail(o))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return o;
                }
            }
            c.c.Reset(save);

            if (s.MλAlloc(ref c))
            {
                save = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                var r = RLSPolicyClause(in f);
                if (AnyTypeFail.MλIsFail(r))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r;
                }
            }
            c.c.Reset(save);

            // No Redshift privilege form matched, so the PostgreSQL data control role rules are
            // applied to the rewound fragment.
            return base.DataControlRole(in s);
        }

        #endregion
    }
}

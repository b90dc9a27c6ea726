/*
 * Adds Snowflake-specific grammar rules to SfParser: a LANGUAGE clause naming JAVA, JAVASCRIPT,
 * PYTHON, SCALA or SQL; DROP SCHEMA, tried before the inherited DROP rules; an UPDATE FROM clause,
 * tried before the inherited update options; and DROP PROCEDURE / DROP FUNCTION with a name list
 * and a parenthesised type list. Every rule follows the same cursor protocol: allocate a cursor
 * over the incoming fragment, remember its RootIndex, call Save before each sub-rule, run the
 * sub-rule on a fragment created from the cursor, then Sync and Commit on success or Rollback on
 * failure. A rule that matches calls SyncParent before building its node, so the caller's position
 * moves past the consumed tokens. A rule that fails resets the cursor to the remembered start and
 * returns null, or hands the untouched fragment to the base-class rule.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using IToken = Zenletia.Parsers.Coco.Token;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : SqlParser
    {
        #region [SQL]

        /// <summary>
        /// Matches LANGUAGE followed by a language name and returns
        /// CreateLanguageClause(languageToken, name). It returns null when the first token is not
        /// LANGUAGE or when SpecificLanguage fails, so no tokens are consumed unless both parts
        /// match.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlLanguageClause LanguageClause(in Fragment<IToken> s)
        {
            CursorForFragment<IToken> c = default(CursorForFragment<IToken>);
            // Start position used by the final Reset, so every failure path rewinds to where this
            // rule began.
            var cursorStart0 = 0;
            IToken n0_p0 = null;
            Miberia.AnsiSql.AST.SqlLanguageName n0_p1 = null;
            Miberia.AnsiSql.AST.SqlLanguageName r = null;
            if (s.MλAlloc(ref c))
            {
                cursorStart0 = c.c.RootIndex;
                // With no token left to read, the rule falls through to the reset and returns
                // null.
                if ((c.c.MoveNext()))
                {
                    // The keyword check reports the token through MλFailed or MλMatched; only a
                    // match continues to the language name.
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LANGUAGE, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        n0_p0 = c.c.Value;
                        c.c.Save();
                        // SpecificLanguage runs on a fragment created from this cursor after the
                        // Save checkpoint, so its failure can be undone by Rollback alone.
                        var cG0 = c.c.CreateFragment();
                        var n0_p1_from = this.SpecificLanguage(in cG0);
                        n0_p1 = (n0_p1_from );
                        // A failed name leaves LANGUAGE unmatched as a whole, and execution drops
                        // through to the Reset at the end of the method.
                        if (FailOps.MλIsFail(n0_p1))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            // Sync takes over the position reached by the sub-rule, Commit drops
                            // the checkpoint, and SyncParent passes the final position to the
                            // caller's fragment before the node is built.
                            c.c.Sync();
                            c.c.Commit();
                            r = n0_p1;
                            c.c.SyncParent();
                            return this.CreateLanguageClause(n0_p0, r);
                        }
                    }
                }
            }
            // Shared exit for every failure: rewinds to cursorStart0 so the caller sees no
            // consumed input.
            c.c.Reset(cursorStart0);
            return null;
        }

        /// <summary>
        /// Reads one token and accepts it if it is JAVA, JAVASCRIPT, PYTHON, SCALA or SQL, tried in
        /// that order; the first four come from the unqualified Tokens class and SQL from the ANSI
        /// token set. Returns CreateSpecificLanguage(token), or null when none of them matches.
        /// </summary>
        private Miberia.AnsiSql.AST.SqlLanguageName SpecificLanguage(in Fragment<IToken> s)
        {
            CursorForFragment<IToken> c = default(CursorForFragment<IToken>);
            var cursorStart0 = 0;
            IToken n5_p0 = null;
            var matched = false;
            if (s.MλAlloc(ref c))
            {
                cursorStart0 = c.c.RootIndex;
                // An exhausted fragment cannot hold a language name, so the rule rewinds and fails
                // at once.
                if ((!c.c.MoveNext()))
                {
                    c.c.Reset(cursorStart0);
                    return null;
                }
                // Checkpoint taken after the token is read; the Rollback in the no-match branch
                // below undoes it.
                c.c.Save();
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._JAVA, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
            else
            {
                c.c.Restore();
            }

            // No MoveNext runs between the alternatives, so each check tests the same current
            // token. For the input PYTHON, the JAVA and JAVASCRIPT checks each report a failure,
            // the PYTHON check sets matched, and the SCALA and SQL checks are skipped.
            if (!matched)
            {
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._JAVASCRIPT, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
            if (!matched)
            {
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._PYTHON, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
            if (!matched)
            {
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SCALA, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
            if (!matched)
            {
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SQL, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }

            // When all five alternatives fail, the checkpoint is discarded and the cursor is
            // rewound to its start.
            if (!matched)
            {
                c.c.Rollback();
                c.c.Reset(cursorStart0);
                return null;
            }
            // The token that matched is still the cursor's current value and becomes the
            // language-name node.
            n5_p0 = c.c.Value;
            c.c.SyncParent();
            return this.CreateSpecificLanguage(n5_p0);
        }

        /// <summary>
        /// Tries the Snowflake DROP SCHEMA form first. If it fails, the cursor is rewound and the
        /// original fragment s goes to the base DropStatement, so every inherited DROP form is
        /// still reachable. The DROP token has already been consumed by the caller and is passed
        /// through as drop.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlDataDefinitionLanguage DropStatement(IToken drop, in Fragment<IToken> s)
        {
            CursorForFragment<IToken> c = default(CursorForFragment<IToken>);
            var cursorStart0 = 0;
            Miberia.AnsiSql.AST.SqlDataDefinitionLanguage n0_p0 = null;
            Miberia.AnsiSql.AST.SqlDataDefinitionLanguage r = null;
            if (s.MλAlloc(ref c))
            {
                cursorStart0 = c.c.RootIndex;
                c.c.Save();
                var cJ0 = c.c.CreateFragment();
                // The sub-rule receives the DROP keyword so it can include it in the node it
                // builds.
                var n0_p0_from = this.DropSchemaStatement(drop, in cJ0);
                n0_p0 = (n0_p0_from );
                if (FailOps.MλIsFail(n0_p0))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r = n0_p0;
                    c.c.SyncParent();
                    return r;
                }
            }
            // Rewinding before delegating makes the base rule start at the same token this rule
            // started at.
            c.c.Reset(cursorStart0);
            return base.DropStatement(drop, in s);
        }

        /// <summary>
        /// Parses SCHEMA, an optional IfNotExists clause, a required Name and an optional CASCADE
        /// or RESTRICT, then builds the node with CreateDropSchemaStatement. Each optional part
        /// that is absent is passed as null. Returns null when SCHEMA or the name is missing.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlDataDefinitionLanguage DropSchemaStatement(IToken dropKeyword, in Fragment<IToken> s)
        {
            CursorForFragment<IToken> c = default(CursorForFragment<IToken>);
            var cursorStart0 = 0;
            IToken n1_p0 = null;
            global::Miberia.AnsiSql.AST.SqlIfNotExists r = null;
            global::Miberia.AnsiSql.AST.SqlName n3_p0 = null;
            IToken n4_p0 = null;
            // If the cursor cannot be allocated, the rule restores the cursor and only tests the
            // current token for RESTRICT. It then builds a node in which the SCHEMA token, the
            // IfNotExists result and the name are all still null.
            if ((!s.MλAlloc(ref c)))
            {
                c.c.Restore();
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RESTRICT, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    n4_p0 = c.c.Value;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                    c.c.Restore();
                }
                c.c.SyncParent();
                return this.CreateDropSchemaStatement(dropKeyword, n1_p0, r, n3_p0, n4_p0);
            }
            cursorStart0 = c.c.RootIndex;
            if ((!c.c.MoveNext()))
            {
                c.c.Reset(cursorStart0);
                return null;
            }
            // Anything other than SCHEMA as the first token means this is not a schema drop:
            // rewind and fail, so DropStatement can fall back to the base rules.
            if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SCHEMA, this, default(RObjectType))))
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(cursorStart0);
                return null;
            }
            this.MλMatched(c.c.Value);
            n1_p0 = c.c.Value;
            // Outer checkpoint at the position just after SCHEMA. The retry loop below restores to
            // it when the IfNotExists result has to be thrown away.
            c.c.Save();

            // Inner checkpoint for the IfNotExists attempt alone.
            c.c.Save();
            var cG0 = c.c.CreateFragment();
            var n2_p0 = this.IfNotExists(in cG0);
            var withoutIfNotExists = FailOps.MλIsFail(n2_p0);
            // Without the clause, Rollback drops the inner checkpoint and Restore returns to the
            // outer one, so Name starts right after SCHEMA.
            if (withoutIfNotExists)
            {
                c.c.Rollback();
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                r = n2_p0;
            }

            // Runs at most twice. The first pass parses the name after any accepted IfNotExists
            // clause. If that fails while a clause was accepted, the second pass drops the clause
            // and parses the name from just after SCHEMA, so tokens the clause consumed can be
            // read as part of the name.
            while (true)
            {
                c.c.Save();
                var cJ0 = c.c.CreateFragment();
                var nameResult = this.Name(in cJ0);
                if (!FailOps.MλIsFail(nameResult))
                {
                    c.c.Sync();
                    c.c.Commit();
                    n3_p0 = nameResult;
                    break;
                }
                // Discards the checkpoint taken for this Name attempt.
                c.c.Rollback();
                // A name that fails without any IfNotExists clause before it cannot be retried:
                // the outer checkpoint is rolled back and the rule fails.
                if (withoutIfNotExists)
                {
                    c.c.Rollback();
                    c.c.Reset(cursorStart0);
                    return null;
                }
                // Marks that the retry has no IfNotExists clause and clears r, so the built node
                // will not carry a clause whose tokens are being read again.
                withoutIfNotExists = true;
                c.c.Restore();
                r = null;
            }

            // The trailing option is optional: its checkpoint is restored whenever no CASCADE or
            // RESTRICT follows, including at end of input, so the next rule still sees that token.
            c.c.Save();
            if (c.c.MoveNext())
            {
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._CASCADE, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    n4_p0 = c.c.Value;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                    // RESTRICT is tested against the same token that failed the CASCADE test,
                    // without reading another token.
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RESTRICT, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        n4_p0 = c.c.Value;
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                        c.c.Restore();
                    }
                }
            }
            else
            {
                c.c.Restore();
            }
            // Reached whether or not an option matched; n4_p0 is null when neither CASCADE nor
            // RESTRICT was present.
            c.c.SyncParent();
            return this.CreateDropSchemaStatement(dropKeyword, n1_p0, r, n3_p0, n4_p0);
        }

        /// <summary>
        /// Tries UpdateFromClause before the inherited update options. On failure it rewinds and
        /// passes the original fragment to base.UpdateOption, so the FROM form is checked first.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlUpdateOption UpdateOption(in Fragment<IToken> s)
        {
            CursorForFragment<IToken> c = default(CursorForFragment<IToken>);
            var cursorStart0 = 0;
            Miberia.AnsiSql.AST.SqlUpdateOption n0_p0 = null;
            Miberia.AnsiSql.AST.SqlUpdateOption r = null;
            if (s.MλAlloc(ref c))
            {
                cursorStart0 = c.c.RootIndex;
                c.c.Save();
                var cG0 = c.c.CreateFragment();
                var n0_p0_from = this.UpdateFromClause(in cG0);
                n0_p0 = (n0_p0_from );
                if (FailOps.MλIsFail(n0_p0))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r = n0_p0;
                    c.c.SyncParent();
                    return r;
                }
            }
            // Same fallback pattern as DropStatement: restore the start position, then let the
            // base grammar try its alternatives.
            c.c.Reset(cursorStart0);
            return base.UpdateOption(in s);
        }

        #region [Procedures, Functions, Triggers, Views]

        /// <summary>
        /// After the caller's DROP, requires PROCEDURE, an IfNotExists result, a comma-separated
        /// list of at least one Name, then a parenthesised comma-separated list of zero or more
        /// Types. Returns CreateDropProcedure with every token and list, or null after rewinding to
        /// cS if any step fails.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlDropProcedure DropProcedure(IToken drop, in Fragment<IToken> s)
        {
            CursorForFragment<IToken> c = default(CursorForFragment<IToken>);
            var cS = 0;
            IToken keyword = null;
            SqlIfNotExists n = null;
            IList<SqlName> nList = null;
            IList<IToken> cList = null;
            IToken lpar = null;
            IList<SqlDataType> tList = null;
            IList<IToken> vList = null;
            if (s.MλAlloc(ref c))
            {
                cS = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._PROCEDURE, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        keyword = c.c.Value;
                        c.c.Save();
                        var f = c.c.CreateFragment();
                        // The rule only goes on to the names when IfNotExists returns a
                        // non-failing result; a failing result ends in the shared reset at the
                        // bottom.
                        var ifNotExists = this.IfNotExists(in f);
                        if (FailOps.MλIsFail(ifNotExists))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            n = ifNotExists;
                            c.c.Save();
                            f = c.c.CreateFragment();
                            // Seq parses Name repeatedly, separated by COMMA tokens, at least once
                            // and with no practical upper limit. The names go into nList and the
                            // separators into cList, so input like p1, p2 yields two names and one
                            // comma.
                            if (NullableFailOps.MλIsFail<bool>(base.Seq<SqlName, SfParser>(this, in f,
                                    new SequenceElementParser<SqlName, SfParser>(static (SfParser p, Fragment<IToken> s2) => p.Name(in s2)),
                                    AnsiTokens._COMMA, ref nList, ref cList, false, 1, int.MaxValue)))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                // The name list must be followed directly by LPAR; any other
                                // token, or end of input, fails the whole statement.
                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType))))
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        lpar = c.c.Value;
                                        c.c.Save();
                                        f = c.c.CreateFragment();
                                        // The minimum of 0 allows empty parentheses. For ( NUMBER,
                                        // VARCHAR ), tList holds two types and vList one comma.
                                        if (NullableFailOps.MλIsFail<bool>(base.Seq<SqlDataType, SfParser>(this, in f,
                                                new SequenceElementParser<SqlDataType, SfParser>(static (SfParser p, Fragment<IToken> s2) => p.Type(in s2)),
                                                AnsiTokens._COMMA, ref tList, ref vList, false, 0, int.MaxValue)))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            // A closing RPAR must come right after the type list
                                            // before the node is built and the parent position is
                                            // synced.
                                            if (c.c.MoveNext())
                                            {
                                                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType))))
                                                {
                                                    this.MλFailed(c.c.Value);
                                                }
                                                else
                                                {
                                                    this.MλMatched(c.c.Value);
                                                    var rpar = c.c.Value;
                                                    c.c.SyncParent();
                                                    return this.CreateDropProcedure(drop, keyword, n, nList, cList, lpar, tList, vList, rpar);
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
            // Every unmatched branch ends here: rewind to the start so the caller can try another
            // DROP form.
            c.c.Reset(cS);
            return null;
        }

        /// <summary>
        /// Follows the same steps as DropProcedure with FUNCTION as the keyword: an IfNotExists
        /// result, one or more comma-separated names, then a parenthesised list of zero or more
        /// types. It builds the node with CreateDropFunction, or rewinds and returns null.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlDropFunction DropFunction(IToken drop, in Fragment<IToken> s)
        {
            CursorForFragment<IToken> c = default(CursorForFragment<IToken>);
            var cS = 0;
            IToken keyword = null;
            SqlIfNotExists n = null;
            IList<SqlName> nList = null;
            IList<IToken> cList = null;
            IToken lpar = null;
            IList<SqlDataType> tList = null;
            IList<IToken> vList = null;
            if (s.MλAlloc(ref c))
            {
                cS = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._FUNCTION, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        keyword = c.c.Value;
                        c.c.Save();
                        var f = c.c.CreateFragment();
                        // As in DropProcedure, a failing IfNotExists result leaves nothing else to
                        // try and the rule falls through to the reset.
                        var ifNotExists = this.IfNotExists(in f);
                        if (FailOps.MλIsFail(ifNotExists))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            n = ifNotExists;
                            c.c.Save();
                            f = c.c.CreateFragment();
                            // Name list with a minimum of one entry; names and separating commas
                            // are collected into nList and cList.
                            if (NullableFailOps.MλIsFail<bool>(base.Seq<SqlName, SfParser>(this, in f,
                                    new SequenceElementParser<SqlName, SfParser>(static (SfParser p, Fragment<IToken> s2) => p.Name(in s2)),
                                    AnsiTokens._COMMA, ref nList, ref cList, false, 1, int.MaxValue)))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType))))
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        lpar = c.c.Value;
                                        c.c.Save();
                                        f = c.c.CreateFragment();
                                        // The type list may be empty (minimum 0), so FUNCTION f()
                                        // is accepted once the parentheses match.
                                        if (NullableFailOps.MλIsFail<bool>(base.Seq<SqlDataType, SfParser>(this, in f,
                                                new SequenceElementParser<SqlDataType, SfParser>(static (SfParser p, Fragment<IToken> s2) => p.Type(in s2)),
                                                AnsiTokens._COMMA, ref tList, ref vList, false, 0, int.MaxValue)))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            if (c.c.MoveNext())
                                            {
                                                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType))))
                                                {
                                                    this.MλFailed(c.c.Value);
                                                }
                                                else
                                                {
                                                    this.MλMatched(c.c.Value);
                                                    var rpar = c.c.Value;
                                                    c.c.SyncParent();
                                                    return this.CreateDropFunction(drop, keyword, n, nList, cList, lpar, tList, vList, rpar);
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
            // Shared failure exit that restores the starting position before returning null.
            c.c.Reset(cS);
            return null;
        }

        #endregion
        #endregion
    }
}

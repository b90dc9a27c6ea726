/*
 * Adds Snowflake DDL grammar rules on top of the shared ANSI SQL parser. They cover the option
 * keywords that StartOption recognises, the start of a type definition after a create token the
 * caller has already matched, and KEYWORD = value settings for retention days, change tracking,
 * error logging and default collation, plus COPY GRANTS. Every rule follows one pattern: allocate
 * a cursor over the incoming token fragment, remember its root index, step through tokens with
 * MoveNext, report each tested token with MλMatched or MλFailed, and call SyncParent before
 * passing the matched tokens to a Create* factory. On any mismatch the cursor is reset to the
 * remembered index, so another rule can start from the same place. StartOption falls back to the
 * base parser, and TypeStart calls OrReplace as a sub-rule on a child fragment.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.SnowFlake.Parser
{
    /// <summary>
    /// Parser for Snowflake. Have both, common and specific grammar.
    /// </summary>
    public partial class SfParser
    {
        /// <summary>
        /// Tries six Snowflake prefixes in a fixed order: SECURE, INLINE, OR ALTER, AGGREGATE,
        /// EXTERNAL and DATA METRIC. The first one that matches returns its option node, and the
        /// later ones are not tried. The base implementation gets the fragment only when all six
        /// miss, so these forms win over anything the base would accept for the same tokens.
        /// </summary>
        protected override SqlStartOption StartOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int index = 0;

            // Each alternative calls MλAlloc again and re-reads RootIndex, so its reset point is
            // taken fresh rather than inherited from the previous attempt.
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token create = cursor.c.Value;
                    if (create != null && create.MλMatch<RObjectType>(Tokens._SECURE, this, default(RObjectType)))
                    {
                        MλMatched(create);
                        // SyncParent is called only after the last token of an alternative has
                        // matched, right before the node is built; every success path in this file
                        // keeps this order.
                        cursor.c.SyncParent();
                        return CreateSecure(create);
                    }
                    MλFailed(create);
                }
            }
            // Rewinds to the root index so the next alternative tests the first token of the
            // fragment again.
            cursor.c.Reset(index);

            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token inline = cursor.c.Value;
                    if (inline != null && inline.MλMatch<RObjectType>(AnsiTokens._INLINE, this, default(RObjectType)))
                    {
                        MλMatched(inline);
                        cursor.c.SyncParent();
                        return CreateInlineOption(inline);
                    }
                    MλFailed(inline);
                }
            }
            cursor.c.Reset(index);

            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token replace = cursor.c.Value;
                    // The token held in replace is tested against OR. If OR matches but the next
                    // token is not ALTER, this alternative fails and, after the reset, OR followed
                    // by another keyword is left to the later alternatives and the base rule.
                    if (replace != null && replace.MλMatch<RObjectType>(AnsiTokens._OR, this, default(RObjectType)))
                    {
                        MλMatched(replace);
                        if (cursor.c.MoveNext())
                        {
                            Token alter = cursor.c.Value;
                            if (alter != null && alter.MλMatch<RObjectType>(AnsiTokens._ALTER, this, default(RObjectType)))
                            {
                                MλMatched(alter);
                                cursor.c.SyncParent();
                                return CreateOrAlter(replace, alter);
                            }
                            // MλFailed marks the token that broke the sequence: here the one after
                            // OR, and in the else branch the OR slot itself. When MoveNext finds
                            // no token after OR, no failure is reported for the missing token.
                            MλFailed(alter);
                        }
                    }
                    else
                    {
                        MλFailed(replace);
                    }
                }
            }
            cursor.c.Reset(index);

            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token aggregate = cursor.c.Value;
                    if (aggregate != null && aggregate.MλMatch<RObjectType>(Tokens._AGGREGATE, this, default(RObjectType)))
                    {
                        MλMatched(aggregate);
                        cursor.c.SyncParent();
                        return CreateAggregateOption(aggregate);
                    }
                    MλFailed(aggregate);
                }
            }
            cursor.c.Reset(index);

            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token external = cursor.c.Value;
                    if (external != null && external.MλMatch<RObjectType>(AnsiTokens._EXTERNAL, this, default(RObjectType)))
                    {
                        MλMatched(external);
                        cursor.c.SyncParent();
                        return CreateExternalOption(external);
                    }
                    MλFailed(external);
                }
            }
            cursor.c.Reset(index);

            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token data = cursor.c.Value;
                    // Two-token alternative like OR ALTER: DATA comes from the ANSI token set and
                    // METRIC from the Snowflake set, and both tokens go to the factory.
                    if (data != null && data.MλMatch<RObjectType>(AnsiTokens._DATA, this, default(RObjectType)))
                    {
                        MλMatched(data);
                        if (cursor.c.MoveNext())
                        {
                            Token metric = cursor.c.Value;
                            if (metric != null && metric.MλMatch<RObjectType>(Tokens._METRIC, this, default(RObjectType)))
                            {
                                MλMatched(metric);
                                cursor.c.SyncParent();
                                return CreateDataMetricOption(data, metric);
                            }
                            MλFailed(metric);
                        }
                    }
                    else
                    {
                        MλFailed(data);
                    }
                }
            }
            cursor.c.Reset(index);

            // Reached with the cursor rewound, so the base rule sees the fragment from its first
            // token.
            return base.StartOption(in s);
        }

        /// <summary>
        /// Parses an optional OR REPLACE prefix followed by TYPE and builds the start node, with
        /// the prefix as its only option when present. If OrReplace succeeds but TYPE does not
        /// follow, the loop retries once from the saved position without the prefix, and returns
        /// null when neither pass finds TYPE. Example: OR REPLACE TYPE gives options [or]; TYPE
        /// alone makes OrReplace fail, skips the first pass, and matches on the retry with an empty
        /// options list.
        /// </summary>
        protected override SqlCreateTypeStart TypeStart(
            Token create,
            in Fragment<Token> s
        )
        {
            CursorForFragment<Token> cursor = default;
            int index = 0;
            SqlOrReplace or = null;
            // or is still null here, so savedOr is null too. Restoring it on the retry makes sure
            // the retried match carries no OR REPLACE option.
            SqlOrReplace savedOr = or;
            bool matchType = false;
            bool retried = false;

            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                // Two save points are taken. The first marks where the retry returns with Restore;
                // the second brackets the OrReplace attempt and is closed by Rollback or Commit
                // just below.
                cursor.c.Save();
                savedOr = or;
                cursor.c.Save();
                // OrReplace reads from a child fragment created at the cursor's current position.
                // Its result is tested with MλIsFail rather than against null, unlike the rules in
                // this file, which signal failure with null.
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SqlOrReplace result = OrReplace(in fragment);
                if (MatcherOps.MλIsFail<SqlOrReplace>(result))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    // On success, Sync brings the child's progress into this cursor before Commit,
                    // so the TYPE test below reads the token after the prefix.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    or = result;
                    // matchType stays false when OrReplace fails, so the first loop pass skips the
                    // TYPE test and goes straight to the retry.
                    matchType = true;
                }
            }

            // Runs at most twice: the retried flag ends the loop after the second pass.
            while (true)
            {
                if (matchType && cursor.c.MoveNext())
                {
                    Token type = cursor.c.Value;
                    if (type != null && type.MλMatch<RObjectType>(AnsiTokens._TYPE, this, default(RObjectType)))
                    {
                        MλMatched(type);
                        cursor.c.SyncParent();
                        // A new list is built for each successful match and holds zero or one
                        // option.
                        List<SqlStartOption> options = new List<SqlStartOption>();
                        if (or != null)
                        {
                            options.Add(or);
                        }
                        return CreateCreateTypeStart(create, options, type);
                    }
                    MλFailed(type);
                }

                // The second miss ends the loop; a first miss falls through to set up the retry.
                if (retried)
                {
                    break;
                }
                retried = true;
                // Restore goes back to the first save point, dropping the tokens taken by
                // OrReplace and the failed TYPE test. matchType is then forced on so the second
                // pass tests TYPE from there.
                cursor.c.Restore();
                or = savedOr;
                matchType = true;
            }

            // Both passes missed: roll back, rewind to the root index and return null.
            cursor.c.Rollback();
            cursor.c.Reset(index);
            return null;
        }

        /// <summary>
        /// Matches DATA_RETENTION_TIME_IN_DAYS = &lt;integer literal&gt;, for example
        /// DATA_RETENTION_TIME_IN_DAYS = 1, and passes all three tokens to the factory. Another
        /// kind of value, a missing equals sign or running out of tokens resets the cursor and
        /// yields null; the integer's range is not checked here.
        /// </summary>
        SfSimpleDdlConfigurationElement DataRetentionTimeInDays(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int index = 0;
            // The three slots are filled in order as each token matches; only the success path
            // reads them, and by then all three are set.
            Token kw = null, eq = null, val = null;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token current = cursor.c.Value;
                    if (current != null && current.MλMatch<RObjectType>(Tokens._DATA_RETENTION_TIME_IN_DAYS, this, default(RObjectType)))
                    {
                        MλMatched(current);
                        kw = current;
                        if (cursor.c.MoveNext())
                        {
                            current = cursor.c.Value;
                            if (current != null && current.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
                            {
                                MλMatched(current);
                                eq = current;
                                if (cursor.c.MoveNext())
                                {
                                    current = cursor.c.Value;
                                    if (current != null && current.MλMatch<RObjectType>(AnsiTokens._INTCON, this, default(RObjectType)))
                                    {
                                        MλMatched(current);
                                        val = current;
                                        cursor.c.SyncParent();
                                        return CreateDataRetentionTimeInDays(kw, eq, val);
                                    }
                                    // A value that is not an integer literal, such as a string, is
                                    // reported as failed and the rule falls through to the reset.
                                    MλFailed(current);
                                }
                            }
                            else
                            {
                                MλFailed(current);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(current);
                    }
                }
            }
            // Every failure path ends here, so a caller that gets null can try another rule from
            // the same root index.
            cursor.c.Reset(index);
            return null;
        }

        /// <summary>
        /// Same shape as DataRetentionTimeInDays, for MAX_DATA_EXTENSION_TIME_IN_DAYS = &lt;integer
        /// literal&gt;; only the keyword token and the factory differ.
        /// </summary>
        SfSimpleDdlConfigurationElement MaxDataExtensionTimeInDays(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int index = 0;
            Token kw = null, eq = null, val = null;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token current = cursor.c.Value;
                    if (current != null && current.MλMatch<RObjectType>(Tokens._MAX_DATA_EXTENSION_TIME_IN_DAYS, this, default(RObjectType)))
                    {
                        MλMatched(current);
                        kw = current;
                        if (cursor.c.MoveNext())
                        {
                            current = cursor.c.Value;
                            if (current != null && current.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
                            {
                                MλMatched(current);
                                eq = current;
                                if (cursor.c.MoveNext())
                                {
                                    current = cursor.c.Value;
                                    if (current != null && current.MλMatch<RObjectType>(AnsiTokens._INTCON, this, default(RObjectType)))
                                    {
                                        MλMatched(current);
                                        val = current;
                                        cursor.c.SyncParent();
                                        return CreateMaxDataExtensionTimeInDays(kw, eq, val);
                                    }
                                    MλFailed(current);
                                }
                            }
                            else
                            {
                                MλFailed(current);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(current);
                    }
                }
            }
            cursor.c.Reset(index);
            return null;
        }

        /// <summary>
        /// Matches CHANGE_TRACKING = TRUE or FALSE and builds the element from the keyword, the
        /// equals sign and whichever boolean keyword appeared.
        /// </summary>
        SfSimpleDdlConfigurationElement ChangeTracking(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            Token kw = null, eq = null, val = null;
            // When allocation fails there is no root index to return to, so null is returned at
            // once without a reset.
            if (!s.MλAlloc(ref cursor))
            {
                return null;
            }
            int index = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                Token current = cursor.c.Value;
                if (current != null && current.MλMatch<RObjectType>(AnsiTokens._CHANGE_TRACKING, this, default(RObjectType)))
                {
                    MλMatched(current);
                    kw = current;
                    if (cursor.c.MoveNext())
                    {
                        current = cursor.c.Value;
                        if (current != null && current.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
                        {
                            MλMatched(current);
                            eq = current;
                            if (cursor.c.MoveNext())
                            {
                                // A save point is taken before the value, so a value that is
                                // neither TRUE nor FALSE can be rolled back before the final
                                // reset.
                                cursor.c.Save();
                                current = cursor.c.Value;
                                if (current != null && current.MλMatch<RObjectType>(AnsiTokens._TRUE, this, default(RObjectType)))
                                {
                                    MλMatched(current);
                                    val = current;
                                }
                                else
                                {
                                    MλFailed(current);
                                    // The same token is tested against FALSE without advancing,
                                    // because TRUE and FALSE compete for one position. A value
                                    // such as ON therefore reports two failures, one for each
                                    // keyword tried.
                                    if (current != null && current.MλMatch<RObjectType>(AnsiTokens._FALSE, this, default(RObjectType)))
                                    {
                                        MλMatched(current);
                                        val = current;
                                    }
                                    else
                                    {
                                        MλFailed(current);
                                    }
                                }
                                // val starts null and is set only by one of the two keyword
                                // matches, so a non-null val means the value was TRUE or FALSE.
                                if (val != null)
                                {
                                    cursor.c.SyncParent();
                                    return CreateChangeTracking(kw, eq, val);
                                }
                                // Undoes the save taken before the value; the reset below then
                                // returns to the root index.
                                cursor.c.Rollback();
                            }
                        }
                        else
                        {
                            MλFailed(current);
                        }
                    }
                }
                else
                {
                    MλFailed(current);
                }
            }
            cursor.c.Reset(index);
            return null;
        }

        /// <summary>
        /// Same shape as ChangeTracking for ERROR_LOGGING = TRUE or FALSE, with the keyword taken
        /// from the Snowflake token set instead of the ANSI one; an allocation failure also returns
        /// null without a reset.
        /// </summary>
        SfSimpleDdlConfigurationElement ErrorLogging(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            Token kw = null, eq = null, val = null;
            if (!s.MλAlloc(ref cursor))
            {
                return null;
            }
            int index = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                Token current = cursor.c.Value;
                if (current != null && current.MλMatch<RObjectType>(Tokens._ERROR_LOGGING, this, default(RObjectType)))
                {
                    MλMatched(current);
                    kw = current;
                    if (cursor.c.MoveNext())
                    {
                        current = cursor.c.Value;
                        if (current != null && current.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
                        {
                            MλMatched(current);
                            eq = current;
                            if (cursor.c.MoveNext())
                            {
                                cursor.c.Save();
                                current = cursor.c.Value;
                                if (current != null && current.MλMatch<RObjectType>(AnsiTokens._TRUE, this, default(RObjectType)))
                                {
                                    MλMatched(current);
                                    val = current;
                                }
                                else
                                {
                                    MλFailed(current);
                                    if (current != null && current.MλMatch<RObjectType>(AnsiTokens._FALSE, this, default(RObjectType)))
                                    {
                                        MλMatched(current);
                                        val = current;
                                    }
                                    else
                                    {
                                        MλFailed(current);
                                    }
                                }
                                if (val != null)
                                {
                                    cursor.c.SyncParent();
                                    return CreateErrorLogging(kw, eq, val);
                                }
                                cursor.c.Rollback();
                            }
                        }
                        else
                        {
                            MλFailed(current);
                        }
                    }
                }
                else
                {
                    MλFailed(current);
                }
            }
            cursor.c.Reset(index);
            return null;
        }

        /// <summary>
        /// Matches DEFAULT_DDL_COLLATION = &lt;string literal&gt; and passes the three tokens to
        /// the factory; any other value kind resets the cursor and yields null.
        /// </summary>
        SfSimpleDdlConfigurationElement DefaultDdlCollation(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int index = 0;
            Token kw = null, eq = null, val = null;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token current = cursor.c.Value;
                    if (current != null && current.MλMatch<RObjectType>(Tokens._DEFAULT_DDL_COLLATION, this, default(RObjectType)))
                    {
                        MλMatched(current);
                        kw = current;
                        if (cursor.c.MoveNext())
                        {
                            current = cursor.c.Value;
                            if (current != null && current.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
                            {
                                MλMatched(current);
                                eq = current;
                                if (cursor.c.MoveNext())
                                {
                                    current = cursor.c.Value;
                                    // Only the token kind is checked; the text of the string
                                    // literal is not examined by this rule.
                                    if (current != null && current.MλMatch<RObjectType>(AnsiTokens._STRINGCON, this, default(RObjectType)))
                                    {
                                        MλMatched(current);
                                        val = current;
                                        cursor.c.SyncParent();
                                        return CreateDefaultDdlCollation(kw, eq, val);
                                    }
                                    MλFailed(current);
                                }
                            }
                            else
                            {
                                MλFailed(current);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(current);
                    }
                }
            }
            cursor.c.Reset(index);
            return null;
        }

        /// <summary>
        /// Matches the two-token sequence COPY GRANTS, with COPY from the ANSI token set and GRANTS
        /// from the Snowflake set. When either token is missing or different, the cursor is rewound
        /// and null is returned.
        /// </summary>
        SfCopyGrants CopyGrants(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int index = 0;
            Token kw = null;
            // Holds the GRANTS token once matched; it and kw are both set before the factory is
            // called.
            Token need = null;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token current = cursor.c.Value;
                    if (current != null && current.MλMatch<RObjectType>(AnsiTokens._COPY_, this, default(RObjectType)))
                    {
                        MλMatched(current);
                        kw = current;
                        if (cursor.c.MoveNext())
                        {
                            current = cursor.c.Value;
                            if (current != null && current.MλMatch<RObjectType>(Tokens._GRANTS, this, default(RObjectType)))
                            {
                                MλMatched(current);
                                need = current;
                                cursor.c.SyncParent();
                                return CreateCopyGrants(kw, need);
                            }
                            MλFailed(current);
                        }
                    }
                    else
                    {
                        MλFailed(current);
                    }
                }
            }
            cursor.c.Reset(index);
            return null;
        }
    }
}

/*
 * Parses three pieces of T-SQL table and index syntax into syntax nodes: the `ONLINE = ON|OFF`
 * index option with an optional parenthesised low-priority wait, a generic `name = ON|OFF` index
 * option, and foreign-key `REFERENCES` clauses with their trailing options. Every rule follows one
 * cursor protocol: allocate a cursor over the input fragment, record its root index, match tokens
 * one by one or call a sub-rule inside a Save/CreateFragment step, and either call SyncParent and
 * build a node or Reset to the root index and return null. Sub-rule results are tested with
 * FailOps.MλIsFail, and each token test reports MλMatched or MλFailed. ReferencesSpecification
 * tries two grammar alternatives in order and uses ReferencesSpecificationOption for the repeated
 * options after the referenced table.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Matches `ONLINE = &lt;on/off&gt; [( &lt;wait at low priority&gt; )]`; the first three
        /// parts are required, while the parenthesised tail is optional and is dropped whole if any
        /// piece of it fails, so `ONLINE = ON (` with a bad body still returns a node built from
        /// the first three parts.
        /// </summary>
        protected virtual TSqlOnlineIndexOption OnlineIndexOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;

            // If no cursor can be allocated, control falls through to the Reset at the end with
            // rootIndex still 0 and the rule returns null.
            if (s.MλAlloc(ref c))
            {
                // Kept so that every failure path can return the cursor to where this rule
                // started, whatever was consumed before the failure.
                rootIndex = c.c.RootIndex;

                Token online = null;
                // A false MoveNext means the input ended, so `ok` stays false and no later step
                // runs.
                bool ok = c.c.MoveNext();
                if (ok)
                {
                    // The Value null check stops a missing token from being treated as a match; a
                    // failed test is still reported through MλFailed below.
                    ok = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._ONLINE, this, default(RObjectType));
                    if (ok)
                    {
                        MλMatched(c.c.Value);
                        online = c.c.Value;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }

                Token eq1 = null;
                if (ok)
                {
                    ok = c.c.MoveNext();
                    if (ok)
                    {
                        ok = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType));
                        if (ok)
                        {
                            MλMatched(c.c.Value);
                            eq1 = c.c.Value;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                        }
                    }
                }

                // Save before calling the sub-rule lets a failed OnOffKeyword be undone with
                // Rollback; on success Sync copies the sub-cursor's position back before Commit.
                SqlOnOffKeyword onOff = null;
                if (ok)
                {
                    c.c.Save();

                    onOff = OnOffKeyword(c.c.CreateFragment());
                    ok = !FailOps.MλIsFail(onOff);
                    if (ok)
                    {
                        c.c.Sync();
                        c.c.Commit();
                    }
                    else
                    {
                        c.c.Rollback();
                    }
                }

                if (ok)
                {
                    #region (WAIT_AT_LOW_PRIORITY...)

                    // These three locals are all null when the optional part is absent, and
                    // CreateOnlineIndexOption receives them in that state.
                    Token lPar = null;
                    TSqlWaitAtLowPriority waitAtLowPriority = null;
                    Token rPar = null;

                    // This checkpoint marks the position just after the on/off keyword, which
                    // Restore returns to if the parenthesised tail is only partly matched.
                    c.c.Save();

                    if (c.c.MoveNext())
                    {
                        bool inParens = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType));
                        if (inParens)
                        {
                            MλMatched(c.c.Value);
                            lPar = c.c.Value;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                        }

                        // Each later step runs only while `inParens` is still true, so the first
                        // failure skips the rest of the tail.
                        if (inParens)
                        {
                            c.c.Save();

                            waitAtLowPriority = WaitAtLowPriority(c.c.CreateFragment());
                            inParens = !FailOps.MλIsFail(waitAtLowPriority);
                            if (inParens)
                            {
                                c.c.Sync();
                                c.c.Commit();
                            }
                            else
                            {
                                c.c.Rollback();
                            }
                        }

                        // The closing parenthesis is required once WaitAtLowPriority has matched;
                        // without it the whole tail is discarded.
                        if (inParens)
                        {
                            inParens = c.c.MoveNext();
                            if (inParens)
                            {
                                inParens = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType));
                                if (inParens)
                                {
                                    MλMatched(c.c.Value);
                                    rPar = c.c.Value;
                                }
                                else
                                {
                                    MλFailed(c.c.Value);
                                }
                            }
                        }

                        // Restore puts the cursor back at the saved checkpoint, and clearing the
                        // three locals keeps a half-matched tail out of the node, so `ONLINE = ON
                        // (X` yields lPar, waitAtLowPriority and rPar all null.
                        if (!inParens)
                        {
                            c.c.Restore();
                            rPar = null;
                            waitAtLowPriority = null;
                            lPar = null;
                        }
                    }

                    #endregion

                    // SyncParent runs before the node is built so the caller's cursor advances
                    // past everything this rule consumed.
                    c.c.SyncParent();
                    return CreateOnlineIndexOption(online, eq1, onOff, lPar, waitAtLowPriority, rPar);
                }
            }

            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches `&lt;name&gt; = &lt;on/off&gt;` with no optional tail; any failed part resets to
        /// the root index and returns null.
        /// </summary>
        protected virtual TSqlIndexOptionOnOff IndexOptionOnOff(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                c.c.Save();

                // The name is parsed by the Name sub-rule rather than a fixed token, so this rule
                // is not limited to one option keyword.
                SqlName name = Name(c.c.CreateFragment());
                bool ok = !FailOps.MλIsFail(name);
                if (ok)
                {
                    c.c.Sync();
                    c.c.Commit();
                }
                else
                {
                    c.c.Rollback();
                }

                Token eq = null;
                if (ok)
                {
                    ok = c.c.MoveNext();
                    if (ok)
                    {
                        ok = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType));
                        if (ok)
                        {
                            MλMatched(c.c.Value);
                            eq = c.c.Value;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                        }
                    }
                }

                SqlOnOffKeyword onOffK = null;
                if (ok)
                {
                    c.c.Save();

                    onOffK = OnOffKeyword(c.c.CreateFragment());
                    ok = !FailOps.MλIsFail(onOffK);
                    if (ok)
                    {
                        c.c.Sync();
                        c.c.Commit();
                    }
                    else
                    {
                        c.c.Rollback();
                    }
                }

                // Reached only when name, `=` and the on/off keyword all matched in that order.
                if (ok)
                {
                    c.c.SyncParent();
                    return CreateIndexOptionOnOff(name, eq, onOffK);
                }
            }

            // Shared failure exit, also taken when the cursor could not be allocated.
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Tries two alternatives in order from the same start: `FOREIGN KEY [columns] REFERENCES
        /// table [options]`, then a bare `REFERENCES table [options]`; the first that matches wins,
        /// and null is returned if neither does.
        /// </summary>
        protected override SqlReferencesSpecification ReferencesSpecification(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;

            #region `FOREIGN KEY` ColumnNameList REFERENCES ReferencedTableAndColumns ReferencesSpecificationOption*

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                Token foreign = null;
                bool ok = c.c.MoveNext();
                if (ok)
                {
                    ok = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FOREIGN, this, default(RObjectType));
                    if (ok)
                    {
                        MλMatched(c.c.Value);
                        foreign = c.c.Value;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }

                // FOREIGN and KEY must be adjacent tokens; `FOREIGN` followed by anything else
                // fails this alternative.
                Token key = null;
                if (ok)
                {
                    ok = c.c.MoveNext();
                    if (ok)
                    {
                        ok = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._KEY, this, default(RObjectType));
                        if (ok)
                        {
                            MλMatched(c.c.Value);
                            key = c.c.Value;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                        }
                    }
                }

                if (ok)
                {
                    // The outer checkpoint marks the position right after KEY, which Restore
                    // returns to when the REFERENCES part must be retried without a column list;
                    // the inner checkpoint guards only the ColumnNameList call.
                    c.c.Save();

                    c.c.Save();
                    SqlColumnNameList columnNameList = ColumnNameList(c.c.CreateFragment());
                    // `triedWithoutColumns` starts true when no column list matched, so the loop
                    // below makes only one pass; when a list did match, a second pass without it
                    // is still possible.
                    bool triedWithoutColumns = FailOps.MλIsFail(columnNameList);
                    if (triedWithoutColumns)
                    {
                        // Rollback drops the inner checkpoint and Restore returns to the position
                        // after KEY, so the loop starts exactly where the missing list would have
                        // begun.
                        c.c.Rollback();
                        c.c.Restore();
                        columnNameList = null;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                    }

                    // Runs at most twice: once with the column list if it matched, and once more
                    // without it when REFERENCES or the referenced table fails after a list was
                    // consumed.
                    while (true)
                    {
                        Token references = null;
                        SqlReferencedTableAndColumns referencedTableAndColumns = null;
                        IList<ISqlColumnDefinitionOption> refSpecOptions = null;

                        bool matched = c.c.MoveNext();
                        if (matched)
                        {
                            matched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._REFERENCES, this, default(RObjectType));
                            if (matched)
                            {
                                MλMatched(c.c.Value);
                                references = c.c.Value;
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                            }
                        }

                        // The referenced table is required; if it fails after REFERENCES matched,
                        // the pass is treated like a missing REFERENCES keyword.
                        if (matched)
                        {
                            c.c.Save();

                            var internalReferencedTableAndColumns = ReferencedTableAndColumns(c.c.CreateFragment());
                            matched = !FailOps.MλIsFail(internalReferencedTableAndColumns);
                            if (matched)
                            {
                                c.c.Sync();
                                c.c.Commit();
                                referencedTableAndColumns = internalReferencedTableAndColumns;
                            }
                            else
                            {
                                c.c.Rollback();
                            }
                        }

                        // Once REFERENCES and the table have matched, the rule always succeeds;
                        // the options loop below may match zero items.
                        if (matched)
                        {
                            // The list starts null on each pass, so `count` starts at 0 here.
                            var count = refSpecOptions == null ? 0 : refSpecOptions.Count;
                            while (true)
                            {
                                c.c.Save();

                                ISqlColumnDefinitionOption option = ReferencesSpecificationOption(c.c.CreateFragment());
                                // The first failing option ends the loop, and Rollback undoes only
                                // that failed attempt, keeping earlier options.
                                if (FailOps.MλIsFail(option))
                                {
                                    c.c.Rollback();
                                    break;
                                }

                                c.c.Sync();
                                c.c.Commit();

                                // The list is passed by reference so AddBinding can set it from
                                // null; with no options it stays null and `count` stays 0, as it
                                // does when passed to SetLength.
                                MatcherOps.AddBinding(ref refSpecOptions, option);
                                count = refSpecOptions == null ? 0 : refSpecOptions.Count;
                            }
                            MatcherOps.SetLength(refSpecOptions, count);

                            c.c.SyncParent();
                            return CreateForeignKeyReferencesSpecification(foreign, key, columnNameList, references, referencedTableAndColumns, refSpecOptions);
                        }

                        // After the pass without columns has also failed, Rollback drops the outer
                        // checkpoint and this alternative is abandoned.
                        if (triedWithoutColumns)
                        {
                            c.c.Rollback();
                            break;
                        }

                        // Second pass: the position is restored to just after KEY and the column
                        // list is cleared, so for example a list that swallowed tokens needed
                        // after it is retried as absent.
                        triedWithoutColumns = true;
                        c.c.Restore();
                        columnNameList = null;
                    }
                }

                // Resets before the second alternative so it starts from this rule's beginning
                // rather than wherever the first one stopped.
                c.c.Reset(rootIndex);
            }

            #endregion

            #region REFERENCES ReferencedTableAndColumns ReferencesSpecificationOption*

            // A fresh cursor is allocated for the column-level form, which has no FOREIGN KEY
            // prefix or column list.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                Token references = null;
                bool ok = c.c.MoveNext();
                if (ok)
                {
                    ok = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._REFERENCES, this, default(RObjectType));
                    if (ok)
                    {
                        MλMatched(c.c.Value);
                        references = c.c.Value;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }

                SqlReferencedTableAndColumns refTable = null;
                if (ok)
                {
                    c.c.Save();

                    var internalReferencedTableAndColumns = ReferencedTableAndColumns(c.c.CreateFragment());
                    ok = !FailOps.MλIsFail(internalReferencedTableAndColumns);
                    if (ok)
                    {
                        c.c.Sync();
                        c.c.Commit();
                        refTable = internalReferencedTableAndColumns;
                    }
                    else
                    {
                        c.c.Rollback();
                    }
                }

                // Same zero-or-more option loop as in the first alternative, with the list
                // starting null and growing only through AddBinding.
                if (ok)
                {
                    IList<ISqlColumnDefinitionOption> refSpecOpts = null;
                    var count = refSpecOpts == null ? 0 : refSpecOpts.Count;
                    while (true)
                    {
                        c.c.Save();

                        ISqlColumnDefinitionOption refSpecOpt = ReferencesSpecificationOption(c.c.CreateFragment());
                        if (FailOps.MλIsFail(refSpecOpt))
                        {
                            c.c.Rollback();
                            break;
                        }

                        c.c.Sync();
                        c.c.Commit();

                        MatcherOps.AddBinding(ref refSpecOpts, refSpecOpt);
                        count = refSpecOpts == null ? 0 : refSpecOpts.Count;
                    }
                    MatcherOps.SetLength(refSpecOpts, count);

                    c.c.SyncParent();
                    return CreateReferencesSpecification(references, refTable, refSpecOpts);
                }
            }

            // Reached when both alternatives failed, or when the second could not allocate a
            // cursor, and returns the cursor to the start before null is returned.
            c.c.Reset(rootIndex);

            #endregion

            return null;
        }

        /// <summary>
        /// Ordered choice of one option after the referenced table: a NotForReplicationOption is
        /// tried first and a ReferentialTriggeredAction second, and the first success is returned
        /// as the shared option interface.
        /// </summary>
        protected override ISqlColumnDefinitionOption ReferencesSpecificationOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                c.c.Save();

                TSqlNotForReplicationOption netOpt = NotForReplicationOption(c.c.CreateFragment());
                // On failure only the checkpoint is rolled back; the Reset after this block then
                // returns to the root index before the second choice is tried.
                if (FailOps.MλIsFail(netOpt))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    c.c.SyncParent();
                    return netOpt;
                }
            }
            // Runs whether or not the first choice was attempted, so the second choice always
            // starts from the rule's beginning.
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                c.c.Save();

                SqlReferentialTriggeredAction refAction = ReferentialTriggeredAction(c.c.CreateFragment());
                if (FailOps.MλIsFail(refAction))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    c.c.SyncParent();
                    return refAction;
                }
            }
            c.c.Reset(rootIndex);

            // Neither choice matched, which is the signal that ends the options loops in
            // ReferencesSpecification.
            return null;
        }
    }
}

/*
 * Parses several ALTER TABLE option forms and a family of query-logging statements into syntax
 * tree nodes. Each rule method takes a token fragment, allocates a cursor over it, matches keyword
 * tokens and sub-rules, and on success calls SyncParent before building a node through a Create*
 * factory method. On failure it resets the cursor to the recorded root index and returns the
 * type's default value, which callers test with MλIsFail. Every sub-rule call is wrapped in Save,
 * then either Rollback on failure or Sync and Commit on success. LoggingStatement tries the
 * logging statement rules as an ordered choice. BeginQueryLogging backtracks over its optional
 * clauses until its required ON clause matches.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.AST;
using T=Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : global::Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Matches ADD, then one or more comma-separated names, then CONSTRAINT. It returns the
        /// node built from all four parts, or default when any step fails.
        /// </summary>
        protected virtual TdAlterOptionsAddColumnNameConstraint AlterOptionsAddColumnNameConstraint(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            // The cursor's position at entry. Every failure path resets to it so the caller sees
            // no tokens consumed.
            int rootIndex=0;
            global::Zenletia.Parsers.Coco.Token addToken = default(global::Zenletia.Parsers.Coco.Token);
            IList<global::Miberia.AnsiSql.AST.SqlName> names = default(IList<global::Miberia.AnsiSql.AST.SqlName>);
            IList<global::Zenletia.Parsers.Coco.Token> commas = default(IList<global::Zenletia.Parsers.Coco.Token>);
            global::Zenletia.Parsers.Coco.Token constraintToken = default(global::Zenletia.Parsers.Coco.Token);
            // When allocation fails, no token is examined and control drops straight to the reset
            // and default return at the end.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex=cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // A null token (end of input) counts as a mismatch, as a wrong keyword does.
                    // MλFailed is reported and no node is built.
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>((T._ADD), this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) 
                        MλFailed(cursor.c.Value);
                    else
                    {
                        MλMatched(cursor.c.Value);
                        addToken = cursor.c.Value;
                        // Checkpoint before the name list, so a failed list can be rolled back
                        // without losing the ADD already matched.
                        cursor.c.Save();
                        Fragment<global::Zenletia.Parsers.Coco.Token> namesFragment=cursor.c.CreateFragment();
                        // Seq calls Name repeatedly with COMMA as separator and needs at least one
                        // name (minimum 1, maximum int.MaxValue). It fills names and commas by
                        // reference; MλIsFail on its bool result means the list did not match.
                        if(global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<global::Miberia.AnsiSql.AST.SqlName, TdParser>(this, ref namesFragment, new global::Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<global::Miberia.AnsiSql.AST.SqlName, TdParser>((TdParser p,Fragment<global::Zenletia.Parsers.Coco.Token> s2)=>{ return p.Name(ref s2); }), T._COMMA, ref names, ref commas, false,1,int.MaxValue))) {
                            // After the rollback, control falls through to the final reset, so the
                            // method returns default even though ADD matched.
                            cursor.c.Rollback();
                        } else {
                            // Sync advances this cursor to where the name list stopped, and Commit
                            // drops the checkpoint taken before the list.
                            cursor.c.Sync();
                            cursor.c.Commit();
                            if (cursor.c.MoveNext())
                            {
                                if (cursor.c.Value == null || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>((T._CONSTRAINT), this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) 
                                    MλFailed(cursor.c.Value);
                                else
                                {
                                    MλMatched(cursor.c.Value);
                                    constraintToken = cursor.c.Value;
                                    // Hands the consumed position up to the caller's fragment;
                                    // without it the parent would re-read these tokens.
                                    cursor.c.SyncParent();
                                    return CreateAlterOptionsAddColumnNameConstraint(addToken, names, commas, constraintToken);
                                }
                            }
                        }}
                }
            }
            // Shared failure exit for every mismatch above.
            cursor.c.Reset(rootIndex);
            return default(TdAlterOptionsAddColumnNameConstraint);
        }


        /// <summary>
        /// Requires table options, then optionally takes sequence alter options. It returns a node
        /// built from both, with sequence options left at default when they are absent.
        /// </summary>
        protected virtual TdAlterTableTableAlterOptions AlterTableTableAlterOptions(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            uint flags=0;
            int rootIndex=0;
            TdOptions tableOptionsResult = default(TdOptions);
            TdOptions tableOptions =default(TdOptions);
            TdAlterTableSequenceAlterOptions sequenceOptionsResult = default(TdAlterTableSequenceAlterOptions);
            TdAlterTableSequenceAlterOptions sequenceOptions =default(TdAlterTableSequenceAlterOptions);
            // Value to restore if the optional sequence options are abandoned; it starts as
            // default.
            TdAlterTableSequenceAlterOptions savedSequenceOptions=sequenceOptions;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex=cursor.c.RootIndex;
                // Table options are mandatory: on failure the checkpoint is rolled back and the
                // whole rule fails at once.
                cursor.c.Save();
                if((tableOptionsResult=this.TableOptions(cursor.c.CreateFragment())).MλIsFail())
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return default(TdAlterTableTableAlterOptions);
                }
                cursor.c.Sync();
                cursor.c.Commit();
                tableOptions=tableOptionsResult;
                // Outer checkpoint for the optional part. The Restore below returns to it when the
                // optional part is skipped.
                cursor.c.Save();
                // Bit 0x1 records whether the skip-the-optional alternative has been taken;
                // clearing it allows one skip.
                flags&=unchecked((uint)~(0x1));
                savedSequenceOptions=sequenceOptions;
                cursor.c.Save();
                // Inner checkpoint belongs to this attempt alone; Rollback on failure pops it and
                // leaves the outer one for Restore.
                if((sequenceOptionsResult=this.AlterTableSequenceAlterOptions(cursor.c.CreateFragment())).MλIsFail())
                    cursor.c.Rollback();
                else {cursor.c.Sync();
                    cursor.c.Commit();
                    sequenceOptions=sequenceOptionsResult;
                    cursor.c.SyncParent();
                    return CreateAlterTableTableAlterOptions(tableOptions, sequenceOptions);
                }
            }
            // Reached when sequence options fail to parse. The skip alternative is taken: position
            // returns to the outer checkpoint and the node is built with table options only.
            if((flags&(0x1))==0)
            {
                flags|=0x1;
                cursor.c.Restore();
                sequenceOptions=savedSequenceOptions;
                cursor.c.SyncParent();
                return CreateAlterTableTableAlterOptions(tableOptions, sequenceOptions);
            }
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return default(TdAlterTableTableAlterOptions);
        }


        /// <summary>
        /// Matches ADD followed by a normalize option and builds the node from both. A missing or
        /// failing option makes the whole rule fail.
        /// </summary>
        protected virtual TdAlterTableAddNormalize AlterTableNormalize(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int rootIndex=0;
            global::Zenletia.Parsers.Coco.Token addToken = default(global::Zenletia.Parsers.Coco.Token);
            TdNormalizeOption normalizeOptionResult = default(TdNormalizeOption);
            TdNormalizeOption normalizeOption = default(TdNormalizeOption);
            if (s.MλAlloc(ref cursor))
            {
                rootIndex=cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>((T._ADD), this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) 
                        MλFailed(cursor.c.Value);
                    else
                    {
                        MλMatched(cursor.c.Value);
                        addToken = cursor.c.Value;
                        cursor.c.Save();
                        // NormalizeOption gets its own fragment; only on success is its end
                        // position synced back into this cursor.
                        if((normalizeOptionResult=this.NormalizeOption(cursor.c.CreateFragment())).MλIsFail())
                            cursor.c.Rollback();
                        else {cursor.c.Sync();
                            cursor.c.Commit();
                            normalizeOption=normalizeOptionResult;
                            cursor.c.SyncParent();
                            return CreateAlterTableAddNormalize(addToken, normalizeOption);
                        }}
                }
            }
            cursor.c.Reset(rootIndex);
            return default(TdAlterTableAddNormalize);
        }


        /// <summary>
        /// Matches the two-keyword sequence DROP NORMALIZE with no sub-rules, keeping both tokens
        /// for the node.
        /// </summary>
        protected virtual TdAlterTableDropNormalize AlterTableDropNormalize(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int rootIndex=0;
            global::Zenletia.Parsers.Coco.Token dropToken = default(global::Zenletia.Parsers.Coco.Token);
            global::Zenletia.Parsers.Coco.Token normalizeToken = default(global::Zenletia.Parsers.Coco.Token);
            if (s.MλAlloc(ref cursor))
            {
                rootIndex=cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>((T._DROP), this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) 
                        MλFailed(cursor.c.Value);
                    else
                    {
                        MλMatched(cursor.c.Value);
                        dropToken = cursor.c.Value;
                        // The second keyword is read only after DROP matched, so a lone DROP falls
                        // through to the reset.
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value == null || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>((T._NORMALIZE), this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) 
                                MλFailed(cursor.c.Value);
                            else
                            {
                                MλMatched(cursor.c.Value);
                                normalizeToken = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateAlterTableDropNormalize(dropToken, normalizeToken);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return default(TdAlterTableDropNormalize);
        }


    /// <summary>
    /// Ordered choice over nine logging statement rules, returning the first that matches. Order
    /// matters: a rule listed earlier that accepts the same leading tokens wins over a later one.
    /// </summary>
    protected virtual global::Miberia.AnsiSql.AST.ISqlTopLevelStatement LoggingStatement(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
    {
        CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        int rootIndex=0;
        Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
        global::Miberia.AnsiSql.AST.ISqlTopLevelStatement statement = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
        if (s.MλAlloc(ref cursor))
        {
            rootIndex=cursor.c.RootIndex;
            cursor.c.Save();
            // Each alternative parses from a fresh fragment, so a failed attempt's partial
            // matching leaves nothing behind.
            fragment=cursor.c.CreateFragment();
            // BeginQueryLogging is tried first; its rule requires BEGIN QUERY LOGGING, so inputs
            // starting that way go to it before BeginLogging is considered.
            if((statement=this.BeginQueryLogging(in fragment)).MλIsFail())
                cursor.c.Rollback();
            else {cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return statement;
            }
        }
        // Returns to the entry position before the next alternative is tried on a newly allocated
        // cursor, so every alternative starts at the same token.
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
            rootIndex=cursor.c.RootIndex;
            cursor.c.Save();
            fragment=cursor.c.CreateFragment();
            if((statement=this.BeginQueryCapture(in fragment)).MλIsFail())
                cursor.c.Rollback();
            else {cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return statement;
            }
        }
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
            rootIndex=cursor.c.RootIndex;
            cursor.c.Save();
            fragment=cursor.c.CreateFragment();
            if((statement=this.ReplaceQueryLogging(in fragment)).MλIsFail())
                cursor.c.Rollback();
            else {cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return statement;
            }
        }
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
            rootIndex=cursor.c.RootIndex;
            cursor.c.Save();
            fragment=cursor.c.CreateFragment();
            if((statement=this.ShowQueryLogging(in fragment)).MλIsFail())
                cursor.c.Rollback();
            else {cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return statement;
            }
        }
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
            rootIndex=cursor.c.RootIndex;
            cursor.c.Save();
            fragment=cursor.c.CreateFragment();
            if((statement=this.EndQueryLogging(in fragment)).MλIsFail())
                cursor.c.Rollback();
            else {cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return statement;
            }
        }
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
            rootIndex=cursor.c.RootIndex;
            cursor.c.Save();
            fragment=cursor.c.CreateFragment();
            if((statement=this.EndQueryCapture(in fragment)).MλIsFail())
                cursor.c.Rollback();
            else {cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return statement;
            }
        }
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
            rootIndex=cursor.c.RootIndex;
            cursor.c.Save();
            fragment=cursor.c.CreateFragment();
            // BeginLogging and EndLogging come after the query-logging and query-capture forms
            // that also begin with BEGIN or END.
            if((statement=this.BeginLogging(in fragment)).MλIsFail())
                cursor.c.Rollback();
            else {cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return statement;
            }
        }
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
            rootIndex=cursor.c.RootIndex;
            cursor.c.Save();
            fragment=cursor.c.CreateFragment();
            if((statement=this.EndLogging(in fragment)).MλIsFail())
                cursor.c.Rollback();
            else {cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return statement;
            }
        }
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
            rootIndex=cursor.c.RootIndex;
            cursor.c.Save();
            fragment=cursor.c.CreateFragment();
            if((statement=this.FlushQueryLogging(in fragment)).MλIsFail())
                cursor.c.Rollback();
            else {cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return statement;
            }
        }
        // No alternative matched; the caller gets default, which MλIsFail reports as failure.
        cursor.c.Reset(rootIndex);
        return default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
    }


        /// <summary>
        /// Requires BEGIN QUERY LOGGING, then optional WITH options, mode and limit clauses, then a
        /// required ON clause. Optional clauses are dropped by backtracking, innermost first, until
        /// ON parses or every combination has failed.
        /// </summary>
        protected virtual global::Miberia.AnsiSql.AST.ISqlTopLevelStatement BeginQueryLogging(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            // Bits 0x4, 0x2 and 0x1 belong to the with-options, mode and limit levels. A set bit
            // means that level has already tried the skip-this-clause alternative.
            uint flags=0;
            int rootIndex=0;
            global::Zenletia.Parsers.Coco.Token beginToken = default(global::Zenletia.Parsers.Coco.Token);
            global::Zenletia.Parsers.Coco.Token queryToken=default(global::Zenletia.Parsers.Coco.Token);
            global::Zenletia.Parsers.Coco.Token loggingToken = default(global::Zenletia.Parsers.Coco.Token);
            TdBegingQueryLoggingWithOptions withOptionsResult = default(TdBegingQueryLoggingWithOptions);
            TdBegingQueryLoggingWithOptions withOptions = default(TdBegingQueryLoggingWithOptions);
            TdQueryLoggingMode modeResult = default(TdQueryLoggingMode);
            TdQueryLoggingMode mode = default(TdQueryLoggingMode);
            TdQueryLoggingLimit limitResult = default(TdQueryLoggingLimit);
            TdQueryLoggingLimit limit = default(TdQueryLoggingLimit);
            TdQueryLoggingOn onResult = default(TdQueryLoggingOn);
            TdQueryLoggingOn on = default(TdQueryLoggingOn);
            // Clause values restored whenever a level falls back to skipping its clause, so a
            // discarded match does not leak into the built node.
            TdQueryLoggingLimit savedLimit=limit;
            TdQueryLoggingMode savedMode=mode;
            TdBegingQueryLoggingWithOptions savedWithOptions=withOptions;
            bool allocated = s.MλAlloc(ref cursor);
            // True when WITH options matched. False sends the loop to the skip branch of the
            // with-options level first.
            bool tryMode = false;
            if (allocated)
            {
                rootIndex=cursor.c.RootIndex;
                bool headMatched = false;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>((T._BEGIN), this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) 
                        MλFailed(cursor.c.Value);
                    else
                    {
                        MλMatched(cursor.c.Value);
                        beginToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value == null || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>((T._QUERY), this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) 
                                MλFailed(cursor.c.Value);
                            else
                            {
                                MλMatched(cursor.c.Value);
                                queryToken = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>((Tokens._LOGGING), this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) 
                                        MλFailed(cursor.c.Value);
                                    else
                                    {
                                        MλMatched(cursor.c.Value);
                                        loggingToken = cursor.c.Value;
                                        headMatched = true;
                                    }
                                }
                            }
                        }
                    }
                }
                // The three-keyword head is mandatory. Failing it resets and returns default
                // without trying any optional clause.
                if (!headMatched)
                {
                    cursor.c.Reset(rootIndex);
                    return default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
                }
                cursor.c.Save();
                // Arms the with-options level: one skip alternative remains available.
                flags&=unchecked((uint)~(0x4));
                savedWithOptions=withOptions;
                cursor.c.Save();
                // A failed WITH attempt only rolls back its own checkpoint; the level checkpoint
                // from the previous Save stays for Restore.
                if((withOptionsResult=this.QueryLoggingWithOptions(cursor.c.CreateFragment())).MλIsFail())
                    cursor.c.Rollback();
                else {cursor.c.Sync();
                    cursor.c.Commit();
                    withOptions=withOptionsResult;
                    tryMode = true;
                }
            }
            bool resume = !allocated;
            bool tryLimit = false;
            bool tryOn = false;
            // Outer loop for the mode level; the nested loops below handle the limit and ON
            // levels. A break from an inner loop drives backtracking to the next level out.
            while (true)
            {
                if (!resume)
                {
                    // Entered on the first pass when WITH failed, and again when the inner levels
                    // are exhausted. It either retries with WITH skipped or, if that skip was
                    // already tried, fails the whole rule.
                    if (!tryMode)
                    {
                        if((flags&(0x4))==0)
                        {
                            flags|=0x4;
                            cursor.c.Restore();
                            withOptions=savedWithOptions;
                        }
                        else
                        {
                            cursor.c.Rollback();
                            cursor.c.Reset(rootIndex);
                            return default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
                        }
                    }
                    cursor.c.Save();
                    // Clearing 0x2 on every entry gives the mode level both alternatives again
                    // after an outer level changes. For example, after WITH is skipped, mode is
                    // tried present and then absent once more.
                    flags&=unchecked((uint)~(0x2));
                    savedMode=mode;
                    cursor.c.Save();
                    // tryLimit records whether mode matched, which decides whether the limit level
                    // runs directly or first skips mode.
                    if((modeResult=this.QueryLoggingMode(cursor.c.CreateFragment())).MλIsFail())
                    {
                        cursor.c.Rollback();
                        tryLimit = false;
                    }
                    else {cursor.c.Sync();
                        cursor.c.Commit();
                        mode=modeResult;
                        tryLimit = true;
                    }
                }
                while (true)
                {
                    if (!resume)
                    {
                        if (!tryLimit)
                        {
                            // The first time, mode is skipped by restoring to the level
                            // checkpoint. The second time the mode level is exhausted and control
                            // breaks out to the with-options level.
                            if((flags&(0x2))==0)
                            {
                                flags|=0x2;
                                cursor.c.Restore();
                                mode=savedMode;
                            }
                            else
                            {
                                cursor.c.Rollback();
                                break;
                            }
                        }
                        cursor.c.Save();
                        // Re-arms the limit level's single skip for this mode choice, as 0x2 is
                        // re-armed above.
                        flags&=unchecked((uint)~(0x1));
                        savedLimit=limit;
                        cursor.c.Save();
                        // tryOn records whether the limit matched. False makes the ON loop skip
                        // the limit before trying ON.
                        if((limitResult=this.QueryLoggingLimit(cursor.c.CreateFragment())).MλIsFail())
                        {
                            cursor.c.Rollback();
                            tryOn = false;
                        }
                        else {cursor.c.Sync();
                            cursor.c.Commit();
                            limit=limitResult;
                            tryOn = true;
                        }
                    }
                    resume = false;
                    while (true)
                    {
                        // ON is the final required clause. Its success is the only way this rule
                        // returns a node.
                        if (tryOn)
                        {
                            cursor.c.Save();
                            if((onResult=this.QueryLoggingOn(cursor.c.CreateFragment())).MλIsFail())
                                cursor.c.Rollback();
                            else {cursor.c.Sync();
                                cursor.c.Commit();
                                on=onResult;
                                cursor.c.SyncParent();
                                // The node is built from whichever optional clauses survived
                                // backtracking; skipped ones carry their restored default values.
                                return CreateBeginQueryLogging(beginToken, queryToken, loggingToken, withOptions, mode, limit, on);
                            }
                        }
                        // ON failed or was not yet tried. The first time, the limit is dropped and
                        // ON is retried; the second time, the limit level gives up. Trace for
                        // BEGIN QUERY LOGGING followed by a valid ON clause: WITH, mode and limit
                        // each fail, each level takes its skip, and ON then matches.
                        if((flags&(0x1))==0)
                        {
                            flags|=0x1;
                            cursor.c.Restore();
                            limit=savedLimit;
                            tryOn = true;
                        }
                        else
                        {
                            // Both limit choices failed with the current mode choice, so control
                            // breaks out to reconsider mode.
                            cursor.c.Rollback();
                            break;
                        }
                    }
                    // Tells the mode level its inner levels are exhausted, so it must skip mode or
                    // give up.
                    tryLimit = false;
                }
                // Tells the with-options level its inner levels are exhausted, so it must skip
                // WITH or fail the rule.
                tryMode = false;
            }
        }

    }
}

/*
 * Parses several Sybase-specific clauses: a LOCK scheme, IN dbspace, ENABLE/DISABLE RLV STORE, AT
 * location, and PARTITION BY with range partitioning. Each method is a recursive-descent rule over
 * a token fragment. It allocates a cursor and records the root index, then moves token by token.
 * On failure it resets to that index and returns null; on success it calls SyncParent and the
 * matching Create factory. Nested rules run on sub-fragments from CreateFragment, bracketed by
 * Save and then Sync/Commit or Rollback. PartitionBy reaches PartitionSpecification,
 * RangePartitioningScheme and RangePartitionDeclaration, and each declaration can end in an
 * InDbSpace clause.
 */
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Sybase.Sql.Ast;
using Miberia.Transact.Parser;
using System;
using System.Collections.Generic;


namespace Miberia.Sybase.Parser
{
    public partial class SyParser : TSqlParser
    {
        /// <summary>
        /// Matches LOCK followed by one of ALLPAGES, DATAPAGES or DATAROWS, tried in that order on
        /// the same token. Builds a SyLock from the LOCK token and the mode token, or returns null
        /// after resetting the cursor.
        /// </summary>
        protected virtual SyLock Lock(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            // Bit 1 marks that DATAPAGES has been tried and bit 2 that DATAROWS has, so each
            // alternative is attempted at most once.
            uint allocatorCheckpoint = 0;
            // Holds the root index taken after allocation; every failure path resets to it so the
            // caller's fragment is left where it started.
            int initialStatus = 0;
            Token token = null;
            Token token2 = null;
            bool matched = false;
            bool tryAlternatives = false;
            if (s.MλAlloc(ref cursor))
            {
                // Captured before the first MoveNext, so a reset also un-consumes the LOCK token
                // itself.
                initialStatus = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._LOCK, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        token = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            // Marks the position of the mode keyword; the Rollback at the end of
                            // the alternatives is paired with this Save.
                            cursor.c.Save();
                            // Both bits are cleared here so the DATAPAGES and DATAROWS checks
                            // below are armed for this attempt.
                            allocatorCheckpoint &= ~2u;
                            allocatorCheckpoint &= ~1u;
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ALLPAGES, this, default(RObjectType)))
                            {
                                this.MλMatched(cursor.c.Value);
                                matched = true;
                            }
                            else
                            {
                                // ALLPAGES failed without moving the cursor, so the alternatives
                                // compare the same token. For "LOCK DATAROWS", ALLPAGES fails,
                                // DATAPAGES fails, and DATAROWS matches.
                                this.MλFailed(cursor.c.Value);
                                tryAlternatives = true;
                            }
                        }
                    }
                    else
                    {
                        // When the first token is not LOCK, tryAlternatives stays false, so no
                        // mode keyword is tested and the method falls through to the reset and
                        // null.
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            else
            {
                cursor.c.Restore();
                tryAlternatives = true;
            }
            if (tryAlternatives)
            {
                // The alternative branches never call MoveNext, so each test sees the token that
                // followed LOCK.
                if ((allocatorCheckpoint & 1u) == 0u)
                {
                    allocatorCheckpoint |= 1u;
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DATAPAGES, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        matched = true;
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
                // The !matched guard skips DATAROWS once DATAPAGES has matched, so a single token
                // is never matched twice.
                if (!matched && (allocatorCheckpoint & 2u) == 0u)
                {
                    allocatorCheckpoint |= 2u;
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DATAROWS, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        matched = true;
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
                if (!matched)
                {
                    // No mode keyword matched, so the position saved before the alternatives is
                    // rolled back before the reset below.
                    cursor.c.Rollback();
                }
            }
            // This is also reached when LOCK is missing or the tokens end right after LOCK; a bare
            // LOCK never produces a node.
            if (!matched)
            {
                cursor.c.Reset(initialStatus);
                return null;
            }
            // Reads the current token, which is whichever mode keyword matched, since the
            // alternatives did not advance the cursor.
            token2 = cursor.c.Value;
            // Success paths call SyncParent before the factory, while failure paths call Reset
            // instead; the same pairing holds in every rule below.
            cursor.c.SyncParent();
            return CreateSyLock(token, token2);
        }

        /// <summary>
        /// Matches the keyword IN followed by a Name and builds a SyInDbSpace from both, or returns
        /// null.
        /// </summary>
        protected virtual SyInDbSpace InDbSpace(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int initialStatus = 0;
            Token token = null;
            SqlName match1 = null;
            SqlName match0 = null;
            if (s.MλAlloc(ref cursor))
            {
                initialStatus = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IN, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        token = cursor.c.Value;
                        // Save plus CreateFragment lets Name parse on a sub-fragment that starts
                        // after IN; a successful parse is committed, a failed one rolled back.
                        cursor.c.Save();
                        var fm0 = cursor.c.CreateFragment();
                        match1 = this.Name(ref fm0);
                        if (match1.MλIsFail())
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            // Sync then Commit adopts the position the Name parse reached before
                            // SyncParent hands it upward.
                            cursor.c.Sync();
                            cursor.c.Commit();
                            match0 = match1;
                            cursor.c.SyncParent();
                            return CreateInDbSpace(token, match0);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            // Reached when the fragment is empty, the token is not IN, or Name fails after IN; IN
            // on its own is not accepted.
            cursor.c.Reset(initialStatus);
            return null;
        }

        /// <summary>
        /// Matches ENABLE or DISABLE followed by RLV and STORE. A loop runs the shared RLV STORE
        /// tail once per leading keyword, ENABLE first and then DISABLE.
        /// </summary>
        protected virtual SyRLV RLV(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            uint allocatorCheckpoint = 0;
            int initialStatus = 0;
            Token token = null;
            Token token2 = null;
            Token token3 = null;
            // keywordMatched says a leading keyword was matched and the tail should run. restore
            // says the cursor must go back to the saved position before DISABLE is tested.
            bool keywordMatched = false;
            bool restore = true;
            if (s.MλAlloc(ref cursor))
            {
                initialStatus = cursor.c.RootIndex;
                // An empty fragment returns null at once, before anything is saved.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(initialStatus);
                    return null;
                }
                // Saves the position of the first token so DISABLE can be tested on it even after
                // the ENABLE path has advanced the cursor.
                cursor.c.Save();
                allocatorCheckpoint &= ~1u;
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ENABLE, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    keywordMatched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                    // ENABLE failed without moving the cursor, so no restore is needed and DISABLE
                    // is checked on the current token directly.
                    restore = false;
                }
            }
            while (true)
            {
                if (keywordMatched)
                {
                    // The leading keyword token, ENABLE or DISABLE, is captured here before the
                    // tail advances the cursor.
                    token = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RLV, this, default(RObjectType)))
                        {
                            this.MλMatched(cursor.c.Value);
                            token2 = cursor.c.Value;
                            if (cursor.c.MoveNext())
                            {
                                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._STORE, this, default(RObjectType)))
                                {
                                    this.MλMatched(cursor.c.Value);
                                    token3 = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateRLV(token, token2, token3);
                                }
                                else
                                {
                                    this.MλFailed(cursor.c.Value);
                                }
                            }
                        }
                        else
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                    // The tail failed after the cursor had moved past the keyword, so the saved
                    // position must be restored before DISABLE is tried.
                    restore = true;
                }
                if (restore)
                {
                    cursor.c.Restore();
                }
                keywordMatched = false;
                // Bit 1 makes DISABLE a one-time alternative; on the second failing pass this is
                // skipped and the method rolls back.
                if ((allocatorCheckpoint & 1u) == 0u)
                {
                    allocatorCheckpoint |= 1u;
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DISABLE, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        keywordMatched = true;
                        // Re-enters the loop to run the tail with DISABLE as the keyword. For
                        // "DISABLE RLV STORE": ENABLE fails, DISABLE matches, then RLV and STORE
                        // build the node.
                        continue;
                    }
                    this.MλFailed(cursor.c.Value);
                }
                // Reached once both keywords are used up. For "ENABLE RLV" with no STORE, the tail
                // fails and the cursor is restored. DISABLE then fails on the ENABLE token, so the
                // method returns null.
                cursor.c.Rollback();
                cursor.c.Reset(initialStatus);
                return null;
            }
        }

        /// <summary>
        /// Matches the keyword AT followed by a literal expression and builds a SyAtLocation, or
        /// returns null.
        /// </summary>
        protected virtual SyAtLocation AtLocation(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int initialStatus = 0;
            Token token = null;
            SqlExpr match1 = null;
            SqlExpr match0 = null;
            if (s.MλAlloc(ref cursor))
            {
                initialStatus = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AT, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        token = cursor.c.Value;
                        cursor.c.Save();
                        var fm0 = cursor.c.CreateFragment();
                        match1 = this.LiteralExpression(ref fm0);
                        // A failed literal rolls back the sub-fragment, so AT without a literal
                        // value yields null after the reset.
                        if (match1.MλIsFail())
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            match0 = match1;
                            cursor.c.SyncParent();
                            return CreateAtLocation(token, match0);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            // Every non-success path ends here, including an empty fragment and a first token
            // other than AT.
            cursor.c.Reset(initialStatus);
            return null;
        }

        /// <summary>
        /// Matches PARTITION BY followed by a partition specification; all three parts are
        /// required, and the factory receives both keyword tokens and the specification.
        /// </summary>
        protected virtual SyPartitionBy PartitionBy(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int initialStatus = 0;
            Token token = null;
            Token token2 = null;
            ISyPartitionSpecification match1 = null;
            ISyPartitionSpecification match0 = null;
            if (s.MλAlloc(ref cursor))
            {
                initialStatus = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        token = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType)))
                            {
                                this.MλMatched(cursor.c.Value);
                                token2 = cursor.c.Value;
                                // The specification is parsed on its own sub-fragment starting
                                // after BY, committed on success and rolled back on failure.
                                cursor.c.Save();
                                var fm0 = cursor.c.CreateFragment();
                                match1 = this.PartitionSpecification(fm0);
                                if (match1.MλIsFail())
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    match0 = match1;
                                    cursor.c.SyncParent();
                                    return CreatePartitionBy(token, token2, match0);
                                }
                            }
                            else
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            // Reached when PARTITION or BY is missing or the specification fails, leaving the
            // fragment at its starting index.
            cursor.c.Reset(initialStatus);
            return null;
        }

        /// <summary>
        /// An ordered choice: the range scheme is tried first and the composite scheme second, and
        /// the first success is returned unchanged.
        /// </summary>
        protected virtual ISyPartitionSpecification PartitionSpecification(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int initialStatus = 0;
            SyRangePartitioningScheme match01 = null;
            SyRangePartitioningScheme matching = null;
            if (s.MλAlloc(ref cursor))
            {
                initialStatus = cursor.c.RootIndex;
                // Saves before the range attempt so a failure can be rolled back before the
                // composite alternative runs.
                cursor.c.Save();
                var fm01 = cursor.c.CreateFragment();
                match01 = this.RangePartitioningScheme(fm01);
                if (match01.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    matching = match01;
                    cursor.c.SyncParent();
                    return matching;
                }
            }
            // Resetting to the root index and allocating a fresh cursor gives the composite parse
            // the same starting tokens the range parse saw.
            cursor.c.Reset(initialStatus);
            ISyPartitionSpecification match02 = null;
            ISyPartitionSpecification matching0 = null;
            if (s.MλAlloc(ref cursor))
            {
                initialStatus = cursor.c.RootIndex;
                cursor.c.Save();
                var fm02 = cursor.c.CreateFragment();
                match02 = this.CompositePartitioningScheme(fm02);
                if (match02.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    matching0 = match02;
                    cursor.c.SyncParent();
                    return matching0;
                }
            }
            cursor.c.Reset(initialStatus);
            // Neither scheme matched, so null is returned with the cursor at its start.
            return null;
        }

        /// <summary>
        /// Matches RANGE ( name ) ( declaration {, declaration} ). Each token and the declaration
        /// list are passed to the factory, and any missing piece returns null.
        /// </summary>
        protected virtual SyRangePartitioningScheme RangePartitioningScheme(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int initialStatus = 0;
            Token token = null;
            Token token2 = null;
            SqlName match01 = null;
            SqlName match02 = null;
            Token token3 = null;
            Token token4 = null;
            // items and syntaxErrors are written by Seq through ref and passed unchanged to
            // CreateRangePartitioningScheme.
            IList<SyRangePartitionDeclaration> items = null;
            IList<Token> syntaxErrors = null;
            Token token5 = null;
            if (s.MλAlloc(ref cursor))
            {
                initialStatus = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RANGE, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        token = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                            {
                                this.MλMatched(cursor.c.Value);
                                token2 = cursor.c.Value;
                                // The partitioning column name is parsed on a sub-fragment after
                                // the first left parenthesis.
                                cursor.c.Save();
                                var fm01 = cursor.c.CreateFragment();
                                match01 = this.Name(ref fm01);
                                if (match01.MλIsFail())
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    match02 = match01;
                                    // After the committed Name the cursor sits on its last token,
                                    // so MoveNext steps to the expected right parenthesis.
                                    if (cursor.c.MoveNext())
                                    {
                                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                                        {
                                            this.MλMatched(cursor.c.Value);
                                            token3 = cursor.c.Value;
                                            if (cursor.c.MoveNext())
                                            {
                                                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                                                {
                                                    this.MλMatched(cursor.c.Value);
                                                    token4 = cursor.c.Value;
                                                    cursor.c.Save();
                                                    var fm0 = cursor.c.CreateFragment();
                                                    // Seq parses RangePartitionDeclaration elements
                                                    // separated by commas, with a minimum of 1 and a
                                                    // maximum of int.MaxValue, so empty parentheses
                                                    // fail. The lambda adapts the in-parameter rule to
                                                    // the element-parser delegate.
                                                    if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq(this, ref fm0, new BaseParser.SequenceElementParser<SyRangePartitionDeclaration, SyParser>((p, s2) => p.RangePartitionDeclaration(s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref items, ref syntaxErrors, false, 1, int.MaxValue)))
                                                    {
                                                        cursor.c.Rollback();
                                                    }
                                                    else
                                                    {
                                                        cursor.c.Sync();
                                                        cursor.c.Commit();
                                                        // The closing parenthesis after the last declaration
                                                        // completes the scheme.
                                                        if (cursor.c.MoveNext())
                                                        {
                                                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                                                            {
                                                                this.MλMatched(cursor.c.Value);
                                                                token5 = cursor.c.Value;
                                                                cursor.c.SyncParent();
                                                                return CreateRangePartitioningScheme(token, token2, match02, token3, token4, items, syntaxErrors, token5);
                                                            }
                                                            else
                                                            {
                                                                this.MλFailed(cursor.c.Value);
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    this.MλFailed(cursor.c.Value);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            this.MλFailed(cursor.c.Value);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            // Any missing token or failed sub-rule lands here; the tokens consumed so far are
            // discarded by the reset.
            cursor.c.Reset(initialStatus);
            return null;
        }

        /// <summary>
        /// Matches Name VALUES &lt;= ( constant ) and an optional IN dbspace clause. The required
        /// steps are written flat, and each one returns null after resetting as soon as it fails.
        /// </summary>
        protected virtual SyRangePartitionDeclaration RangePartitionDeclaration(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            uint allocatorCheckpoint = 0;
            int initialStatus = 0;
            Token token = null;
            Token token2 = null;
            Token token3 = null;
            Token token4 = null;
            SqlName match01 = null;
            SqlName match02 = null;
            SqlExpr match03 = null;
            SqlExpr match04 = null;
            // group0 holds the raw InDbSpace result and group1 the value given to the factory.
            // savedGroup1 is the snapshot restored when the optional clause is skipped, so a
            // missing IN clause yields a null dbspace.
            SyInDbSpace group0 = null;
            SyInDbSpace group1 = null;
            SyInDbSpace savedGroup1 = group1;
            if (s.MλAlloc(ref cursor))
            {
                initialStatus = cursor.c.RootIndex;
                cursor.c.Save();
                var fm00 = cursor.c.CreateFragment();
                match01 = this.Name(ref fm00);
                // The name is required; when it fails the sub-fragment is rolled back and the
                // whole rule is reset.
                if (match01.MλIsFail())
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(initialStatus);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                match02 = match01;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(initialStatus);
                    return null;
                }
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._VALUES, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    token = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(initialStatus);
                    return null;
                }
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(initialStatus);
                    return null;
                }
                // Only the <= token is accepted as the bound operator here.
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LTEQ, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    token2 = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(initialStatus);
                    return null;
                }
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(initialStatus);
                    return null;
                }
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    token3 = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(initialStatus);
                    return null;
                }
                cursor.c.Save();
                var fm01 = cursor.c.CreateFragment();
                // The bound value inside the parentheses is parsed on its own sub-fragment by
                // RangePartitionConstant.
                match03 = this.RangePartitionConstant(fm01);
                if (match03.MλIsFail())
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(initialStatus);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                match04 = match03;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(initialStatus);
                    return null;
                }
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    token4 = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(initialStatus);
                    return null;
                }
                // Saves the position after the closing parenthesis; the fallback restores to it
                // when the optional IN clause is absent.
                cursor.c.Save();
                // Clearing bit 1 arms the fallback below, so a failed InDbSpace does not fail the
                // declaration.
                allocatorCheckpoint &= ~1u;
                savedGroup1 = group1;
                // A second Save brackets the InDbSpace attempt itself and pairs with its Commit or
                // Rollback; the first Save is consumed by Restore in the fallback.
                cursor.c.Save();
                var fm02 = cursor.c.CreateFragment();
                group0 = this.InDbSpace(fm02);
                // A failed IN clause is not fatal; after the rollback control falls through to the
                // fallback branch.
                if (group0.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    group1 = group0;
                    cursor.c.SyncParent();
                    return CreateRangePartitionDeclaration(match02, token, token2, token3, match04, token4, group1);
                }
            }
            else
            {
                // Allocation failed, so nothing was consumed and the method returns null.
                cursor.c.Reset(initialStatus);
                return null;
            }
            // With bit 1 just cleared, this branch runs whenever InDbSpace fails. For "p1 VALUES
            // <= (100)" followed by a comma, the cursor returns to after the right parenthesis and
            // the declaration is built with a null dbspace.
            if ((allocatorCheckpoint & 1u) == 0u)
            {
                allocatorCheckpoint |= 1u;
                // Restore returns to the position saved after the right parenthesis, so tokens
                // examined by the failed IN attempt stay unconsumed for the caller's
                // comma-separated sequence.
                cursor.c.Restore();
                group1 = savedGroup1;
                cursor.c.SyncParent();
                return CreateRangePartitionDeclaration(match02, token, token2, token3, match04, token4, group1);
            }
            cursor.c.Rollback();
            cursor.c.Reset(initialStatus);
            return null;
        }
    }
}

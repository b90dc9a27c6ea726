/*
 * Parses DB2 ALTER TABLE clauses: ADD RESTRICT ON DROP, ADD with optional MATERIALIZED and QUERY
 * before a sub query and refreshable table, ALTER FOREIGN KEY or CHECK constraints, SECURED WITH,
 * and COMPRESS settings for column alteration. Each rule allocates a cursor over its token
 * fragment, records the start index, matches keywords in order and reports each through MλMatched
 * or MλFailed. A sub-rule is run on a fresh fragment between a Save and either Rollback on failure
 * or Sync and Commit on success. On success a rule calls SyncParent and a Create factory;
 * otherwise it calls Reset(start) and returns null, or a default Choice for the Choice-returning
 * rule.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {
        /// <summary>
        /// Matches exactly ADD RESTRICT ON DROP in that order and passes all four tokens to
        /// CreateAlterTableAddRestrict, so for ADD RESTRICT ON DELETE the fourth test fails and the
        /// method returns null.
        /// </summary>
        protected virtual Db2AlterTableAddRestrict AlterTableAddRestrict(in Fragment<Token> s)
        {
            // Left at its default until MλAlloc fills it; the Reset calls at the end run even when
            // MλAlloc returned false.
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            var addToken = default(Token);
            var restrictToken = default(Token);
            var onToken = default(Token);
            var dropToken = default(Token);
            if(s.MλAlloc(ref cursor))
            {
                // The root index from before any token is consumed is kept so that every failure
                // path can Reset back to it.
                start = cursor.c.RootIndex;
                // When MoveNext finds no token, neither MλFailed nor MλMatched is called and
                // control drops straight to the Reset at the end.
                if(cursor.c.MoveNext())
                    if(!cursor.c.Value.MλMatch(SqlTokens._ADD, this, default(RObjectType)))
                        MλFailed(cursor.c.Value);
                    else
                    {
                        MλMatched(cursor.c.Value);
                        addToken = cursor.c.Value;
                        if(cursor.c.MoveNext())
                            if(!cursor.c.Value.MλMatch(SqlTokens._RESTRICT, this, default(RObjectType)))
                                MλFailed(cursor.c.Value);
                            else
                            {
                                MλMatched(cursor.c.Value);
                                restrictToken = cursor.c.Value;
                                if(cursor.c.MoveNext())
                                    if(!cursor.c.Value.MλMatch(SqlTokens._ON, this, default(RObjectType)))
                                        MλFailed(cursor.c.Value);
                                    else
                                    {
                                        MλMatched(cursor.c.Value);
                                        onToken = cursor.c.Value;
                                        if(cursor.c.MoveNext())
                                            if(!cursor.c.Value.MλMatch(SqlTokens._DROP, this, default(RObjectType)))
                                                MλFailed(cursor.c.Value);
                                            else
                                            {
                                                MλMatched(cursor.c.Value);
                                                dropToken = cursor.c.Value;
                                                // SyncParent runs only on full success, just before
                                                // the node is built; no partial match reaches the
                                                // caller.
                                                cursor.c.SyncParent();
                                                return CreateAlterTableAddRestrict(addToken, restrictToken, onToken, dropToken);
                                            }
                                    }
                            }
                    }
            }
            // Reached by any mismatch or early end of input at any depth of the nested checks.
            cursor.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Matches ADD, then optional MATERIALIZED, then optional QUERY, then a sub query followed
        /// by a refreshable table, trying the options by backtracking through the small state
        /// machine held in next and flags.
        /// </summary>
        protected virtual Db2AlterTableAddMaterialized AlterTableAddMaterialized(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            // Bit 1 marks that the "with QUERY" path is used up (no token left or already retried
            // without QUERY); bit 2 does the same for MATERIALIZED. A set bit stops that retry
            // from being taken again.
            var flags = 0u;
            var start = 0;
            var addToken = default(Token);
            var materializedToken = default(Token);
            var queryToken = default(Token);
            var subQueryMatch = default(SqlSubQuery);
            var subQuery = default(SqlSubQuery);
            var tableMatch = default(Db2RefreshableTable);
            var table = default(Db2RefreshableTable);
            // The token values from before each optional keyword was read, put back when a retry
            // drops that keyword, so a skipped option is not handed to the factory.
            var savedQuery = queryToken;
            var savedMaterialized = materializedToken;
            // 0: optional QUERY, 1: sub query and table, 2: retry without QUERY, 3: retry without MATERIALIZED, 4: failed
            var next = 0;
            if(!s.MλAlloc(ref cursor))
                next = 4;
            else
            {
                start = cursor.c.RootIndex;
                if(!cursor.c.MoveNext())
                    next = 4;
                else if(!cursor.c.Value.MλMatch(SqlTokens._ADD, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    next = 4;
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    addToken = cursor.c.Value;
                    // Marks the position right after ADD so that a later retry can drop
                    // MATERIALIZED and read again from here.
                    cursor.c.Save();
                    // With no token after ADD there is nothing to drop, so bit 2 is set at once
                    // and the MATERIALIZED retry is never taken.
                    if(!cursor.c.MoveNext())
                        flags |= 2u;
                    else
                    {
                        // A token exists, so the path without MATERIALIZED stays available for a
                        // later retry.
                        flags &= ~2u;
                        savedMaterialized = materializedToken;
                        if(!cursor.c.Value.MλMatch(SqlTokens._MATERIALIZED, this, default(RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                            // State 3 skips states 0 to 2 inside the loop and lands on the
                            // MATERIALIZED retry. For ADD QUERY ..., this restores to just after
                            // ADD, sets bit 2 and starts over at state 0, where QUERY then
                            // matches.
                            next = 3;
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            materializedToken = cursor.c.Value;
                        }
                    }
                }
            }
            // Every pass either returns a node, moves to a higher state, or sets a flag bit before
            // looping back. A bit, once set, is never cleared again inside the loop, so the loop
            // ends after at most one retry for each option.
            while(next != 4)
            {
                if(next == 0)
                {
                    // Marks the position before QUERY so that state 2 can retry the sub query from
                    // here without it.
                    cursor.c.Save();
                    if(!cursor.c.MoveNext())
                        flags |= 1u;
                    else
                    {
                        flags &= ~1u;
                        savedQuery = queryToken;
                        if(!cursor.c.Value.MλMatch(SqlTokens._QUERY, this, default(RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                            // A token that is not QUERY jumps to state 2, which restores to the
                            // mark and tries the sub query at that same token.
                            next = 2;
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            queryToken = cursor.c.Value;
                        }
                    }
                    // Whether QUERY matched or no token was left, the sub query is tried next; in
                    // the no-token case it runs on an empty remainder.
                    if(next == 0)
                        next = 1;
                }
                if(next == 1)
                {
                    cursor.c.Save();
                    // The sub query and the table must both match. If either fails, the whole
                    // option combination is abandoned, not just the failing part.
                    subQueryMatch = SubQuery(cursor.c.CreateFragment());
                    if(MatcherOps.MλIsFail(subQueryMatch))
                        cursor.c.Rollback();
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        subQuery = subQueryMatch;
                        cursor.c.Save();
                        tableMatch = RefreshableTable(cursor.c.CreateFragment());
                        if(MatcherOps.MλIsFail(tableMatch))
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            table = tableMatch;
                            cursor.c.SyncParent();
                            return CreateAlterTableAddMaterialized(addToken, materializedToken, queryToken, subQuery, table);
                        }
                    }
                    // Reached only when the sub query or the table failed.
                    next = 2;
                }
                if(next == 2)
                {
                    // First failure with QUERY consumed: go back to before QUERY, mark bit 1 and
                    // retry the sub query without it. For ADD MATERIALIZED QUERY x where x is not
                    // a sub query, this retry then tries the sub query at QUERY itself.
                    if((flags & 1u) == 0u)
                    {
                        cursor.c.Restore();
                        flags |= 1u;
                        queryToken = savedQuery;
                        next = 1;
                        continue;
                    }
                    cursor.c.Rollback();
                    next = 3;
                }
                // Reached from state 3, or from state 2 once the QUERY retry is used up; it drops
                // MATERIALIZED and runs the QUERY step again from the position after ADD.
                if((flags & 2u) == 0u)
                {
                    cursor.c.Restore();
                    flags |= 2u;
                    materializedToken = savedMaterialized;
                    next = 0;
                    continue;
                }
                // Both options are used up, so the parse of this clause fails.
                cursor.c.Rollback();
                next = 4;
            }
            cursor.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Matches ALTER, then FOREIGN KEY or CHECK, then a name, then constraint characteristics.
        /// All four parts are required, and a failure at any of them returns null.
        /// </summary>
        protected virtual Db2AlterTableAlterConstraint AlterTableAlterConstraint(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            var alterToken = default(Token);
            var keywordMatch = default(Db2AlterTableAlterKeyword);
            var keyword = default(Db2AlterTableAlterKeyword);
            var nameMatch = default(SqlName);
            var name = default(SqlName);
            var characteristicsMatch = default(ISqlConstraintCharacteristics);
            var characteristics = default(ISqlConstraintCharacteristics);
            if(s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if(cursor.c.MoveNext())
                    if(!cursor.c.Value.MλMatch(SqlTokens._ALTER, this, default(RObjectType)))
                        MλFailed(cursor.c.Value);
                    else
                    {
                        MλMatched(cursor.c.Value);
                        alterToken = cursor.c.Value;
                        cursor.c.Save();
                        // The keyword sub-rule returns a different node for FOREIGN KEY and for
                        // CHECK; both are passed through the same keyword slot.
                        keywordMatch = AlterTableAlterKeyword(cursor.c.CreateFragment());
                        if(MatcherOps.MλIsFail(keywordMatch))
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            keyword = keywordMatch;
                            cursor.c.Save();
                            nameMatch = Name(cursor.c.CreateFragment());
                            if(MatcherOps.MλIsFail(nameMatch))
                                cursor.c.Rollback();
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                name = nameMatch;
                                cursor.c.Save();
                                // This dispatches to the override below, so DB2 forms are tried
                                // before the base ones.
                                characteristicsMatch = ConstraintCharacteristics(cursor.c.CreateFragment());
                                if(MatcherOps.MλIsFail(characteristicsMatch))
                                    cursor.c.Rollback();
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    characteristics = characteristicsMatch;
                                    cursor.c.SyncParent();
                                    return CreateAlterTableAlterConstraint(alterToken, keyword, name, characteristics);
                                }
                            }
                        }
                    }
            }
            cursor.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Tries the DB2 query optimization form first, then the enforced/trusted form, and only
        /// then falls back to the base implementation on the untouched fragment s.
        /// </summary>
        protected override ISqlConstraintCharacteristics ConstraintCharacteristics(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            var optimizationMatch = default(Db2EnableDisableQueryOptimization);
            var optimization = default(Db2EnableDisableQueryOptimization);
            if(s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                optimizationMatch = EnableDisableQueryOptimization(cursor.c.CreateFragment());
                if(MatcherOps.MλIsFail(optimizationMatch))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    optimization = optimizationMatch;
                    cursor.c.SyncParent();
                    return optimization;
                }
            }
            // The cursor is reset and allocated again from s, so the second alternative starts at
            // the same token as the first.
            cursor.c.Reset(start);
            var enforcedMatch = default(Db2EnforcedTrusted);
            var enforced = default(Db2EnforcedTrusted);
            if(s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                enforcedMatch = EnforcedTrusted(cursor.c.CreateFragment());
                if(MatcherOps.MλIsFail(enforcedMatch))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    enforced = enforcedMatch;
                    cursor.c.SyncParent();
                    return enforced;
                }
            }
            cursor.c.Reset(start);
            // The base call gets the original fragment, not the cursor, so it reads from the
            // starting token whatever the DB2 alternatives consumed.
            return base.ConstraintCharacteristics(s);
        }
        /// <summary>
        /// Two alternatives in order: FOREIGN KEY, then CHECK alone. FOREIGN followed by anything
        /// but KEY fails the first branch, and the second branch then fails on FOREIGN, so null is
        /// returned.
        /// </summary>
        protected virtual Db2AlterTableAlterKeyword AlterTableAlterKeyword(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            var foreignToken = default(Token);
            var keyToken = default(Token);
            if(s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if(cursor.c.MoveNext())
                    if(!cursor.c.Value.MλMatch(SqlTokens._FOREIGN, this, default(RObjectType)))
                        MλFailed(cursor.c.Value);
                    else
                    {
                        MλMatched(cursor.c.Value);
                        foreignToken = cursor.c.Value;
                        if(cursor.c.MoveNext())
                            if(!cursor.c.Value.MλMatch(SqlTokens._KEY, this, default(RObjectType)))
                                MλFailed(cursor.c.Value);
                            else
                            {
                                MλMatched(cursor.c.Value);
                                keyToken = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateAlterTableAlterForeignKey(foreignToken, keyToken);
                            }
                    }
            }
            // Rewinds to the start before the CHECK alternative, discarding any FOREIGN token
            // matched by the failed first branch.
            cursor.c.Reset(start);
            var checkToken = default(Token);
            if(s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if(cursor.c.MoveNext())
                    if(!cursor.c.Value.MλMatch(SqlTokens._CHECK, this, default(RObjectType)))
                        MλFailed(cursor.c.Value);
                    else
                    {
                        MλMatched(cursor.c.Value);
                        checkToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateAlterTableAlterCheck(checkToken);
                    }
            }
            cursor.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Matches SECURED WITH and a name; the name sub-rule must succeed, or the whole clause is
        /// rejected.
        /// </summary>
        protected virtual Db2SecuredWithSecurity SecuredWithSecurity(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            var securedToken = default(Token);
            var withToken = default(Token);
            var nameMatch = default(SqlName);
            var name = default(SqlName);
            if(s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // SECURED is checked against the unaliased Tokens set rather than SqlTokens,
                // unlike WITH on the next test.
                if(cursor.c.MoveNext())
                    if(!cursor.c.Value.MλMatch(Tokens._SECURED, this, default(RObjectType)))
                        MλFailed(cursor.c.Value);
                    else
                    {
                        MλMatched(cursor.c.Value);
                        securedToken = cursor.c.Value;
                        if(cursor.c.MoveNext())
                            if(!cursor.c.Value.MλMatch(SqlTokens._WITH, this, default(RObjectType)))
                                MλFailed(cursor.c.Value);
                            else
                            {
                                MλMatched(cursor.c.Value);
                                withToken = cursor.c.Value;
                                cursor.c.Save();
                                nameMatch = Name(cursor.c.CreateFragment());
                                if(MatcherOps.MλIsFail(nameMatch))
                                    cursor.c.Rollback();
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    name = nameMatch;
                                    cursor.c.SyncParent();
                                    return CreateSecuredWithSecurity(securedToken, withToken, name);
                                }
                            }
                    }
            }
            cursor.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Matches the two tokens COMPRESS OFF; COMPRESS followed by any other token fails.
        /// </summary>
        protected virtual Db2CompressOff CompressOff(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            var compressToken = default(Token);
            var offToken = default(Token);
            if(s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if(cursor.c.MoveNext())
                    if(!cursor.c.Value.MλMatch(Tokens._COMPRESS, this, default(RObjectType)))
                        MλFailed(cursor.c.Value);
                    else
                    {
                        MλMatched(cursor.c.Value);
                        compressToken = cursor.c.Value;
                        if(cursor.c.MoveNext())
                            if(!cursor.c.Value.MλMatch(SqlTokens._OFF, this, default(RObjectType)))
                                MλFailed(cursor.c.Value);
                            else
                            {
                                MλMatched(cursor.c.Value);
                                offToken = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateCompressOff(compressToken, offToken);
                            }
                    }
            }
            cursor.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Ordered choice: COMPRESS OFF is tried first, then the column compress system option, and
        /// the first success is returned as one side of the Choice.
        /// </summary>
        protected virtual Choice<Db2CompressOff, Db2ColumnOptionCompressSystem> ColumnAlterationCompressValue(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            var compressOffMatch = default(Db2CompressOff);
            var compressOff = default(Db2CompressOff);
            if(s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                compressOffMatch = CompressOff(cursor.c.CreateFragment());
                if(MatcherOps.MλIsFail(compressOffMatch))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    compressOff = compressOffMatch;
                    cursor.c.SyncParent();
                    return compressOff;
                }
            }
            // The second alternative is allocated afresh from s after the reset, so it sees the
            // same first token the COMPRESS OFF attempt did.
            cursor.c.Reset(start);
            var compressSystemMatch = default(Db2ColumnOptionCompressSystem);
            var compressSystem = default(Db2ColumnOptionCompressSystem);
            if(s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                compressSystemMatch = ColumnOptionCompressSystem(cursor.c.CreateFragment());
                if(MatcherOps.MλIsFail(compressSystemMatch))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    compressSystem = compressSystemMatch;
                    cursor.c.SyncParent();
                    return compressSystem;
                }
            }
            cursor.c.Reset(start);
            // Neither alternative matched, so a default Choice with both sides unset is returned;
            // ColumnAlterationCompress relies on this to detect failure.
            return default(Choice<Db2CompressOff, Db2ColumnOptionCompressSystem>);
        }
        /// <summary>
        /// Wraps the compress choice in a column alteration node, provided one side of the choice
        /// is actually set.
        /// </summary>
        protected virtual Db2ColumnAlterationCompress ColumnAlterationCompress(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            var compressionMatch = default(Choice<Db2CompressOff, Db2ColumnOptionCompressSystem>);
            var compression = default(Choice<Db2CompressOff, Db2ColumnOptionCompressSystem>);
            if(s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                compressionMatch = ColumnAlterationCompressValue(cursor.c.CreateFragment());
                if(MatcherOps.MλIsFail(compressionMatch))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    compression = compressionMatch;
                    // A Choice that passed the fail test but has both sides null is still treated
                    // as no match. It falls through to Reset and null even though Sync and Commit
                    // already ran.
                    if(compression.Value1 != null || compression.Value2 != null)
                    {
                        cursor.c.SyncParent();
                        return CreateColumnAlterationCompress(compression);
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }
    }
}

/*
 * Parses two statement forms from a token fragment: CREATE [OR REPLACE] DCM PROJECT name followed
 * by any number of DCM clauses, and GRANT OWNERSHIP ON TABLE or DATABASE name TO ROLE name. Both
 * methods step through fixed keywords with a local IsNext test, report each keyword test through
 * MλMatched or MλFailed, and pass nested parts to Name, OrReplace and DcmClause on fragments
 * created from the cursor. Each method has a single alternative, tracked by bit 0 of frame: when
 * the first attempt fails, it restores the cursor and tries once more, then gives up. Success
 * builds the node through a factory call; failure rolls back, resets to the starting index and
 * returns null.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.SnowFlake.Parser
{
	public partial class SfParser
        : SqlParser
	{
        /// <summary>
        /// Returns the DCM project node, or null when the tokens do not fit. OR REPLACE is
        /// attempted first, so CREATE OR REPLACE DCM PROJECT p keeps it, while CREATE DCM PROJECT p
        /// reaches the node on the retry pass with orReplace null.
        /// </summary>
        private SfCreateDcmProject DcmProjectStatement(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit 0 is set once the retry has started, so a second failure leaves the loop instead
            // of retrying forever.
            uint frame = 0u;
            // Every failure path resets to this index, so a failed attempt leaves the caller's
            // position where it was.
            int origin = 0;
            Zenletia.Parsers.Coco.Token createToken = null;
            SqlOrReplace orReplace = null;
            Zenletia.Parsers.Coco.Token dcmToken = null;
            Zenletia.Parsers.Coco.Token projectToken = null;
            SqlName projectName = null;
            IList<SfDcmClause> clauses = null;
            int clauseCount = 0;
            // Holds orReplace as it was before the OR REPLACE attempt; the retry copies it back so
            // that an OR REPLACE that matched but whose tail then failed is not passed into the
            // node.
            SqlOrReplace savedOrReplace = orReplace;
            // Gates the DCM PROJECT tail. It stays false when OrReplace fails, so the first loop
            // pass goes straight to the retry, which sets it.
            bool tryTail = false;

            // A null current token counts as no match instead of being passed to MλMatch.
            bool IsNext(int kind) => c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(kind, this, default(RObjectType));

            if (s.MλAlloc(ref c))
            {
                origin = c.c.RootIndex;
                // No token is left to report, so this path returns without calling MλFailed.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(origin);
                    return null;
                }
                if (!IsNext(AnsiTokens._CREATE))
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(origin);
                    return null;
                }
                this.MλMatched(c.c.Value);
                createToken = c.c.Value;
                // This save is taken right after CREATE; on the retry, Restore returns here so the
                // tail is tried directly after CREATE.
                c.c.Save();
                frame &= ~1u;
                savedOrReplace = orReplace;
                // This second save pairs with the Rollback on failure, or with Sync and Commit on
                // success, that follow the OrReplace call.
                c.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> orReplaceFragment = c.c.CreateFragment();
                SqlOrReplace orReplaceCandidate = OrReplace(ref orReplaceFragment);
                if (FailOps.MλIsFail<SqlOrReplace>(orReplaceCandidate))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    orReplace = orReplaceCandidate;
                    tryTail = true;
                }
            }

            while (true)
            {
                // Steps to the token after CREATE, or after OR REPLACE when that was committed.
                if (tryTail && c.c.MoveNext())
                {
                    if (!IsNext(Tokens._DCM))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        dcmToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (!IsNext(Tokens._PROJECT))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                projectToken = c.c.Value;
                                c.c.Save();
                                Fragment<Zenletia.Parsers.Coco.Token> nameFragment = c.c.CreateFragment();
                                SqlName name = Name(ref nameFragment);
                                if (FailOps.MλIsFail<SqlName>(name))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    projectName = name;
                                    // clauses is still null on the one pass that reaches this
                                    // point, so the count starts at 0.
                                    clauseCount = clauses == null ? 0 : clauses.Count;
                                    // Greedy loop: each DcmClause success is committed and
                                    // appended, and the first failure is rolled back and ends the
                                    // loop. Zero clauses is therefore valid, and three clauses
                                    // followed by an unrelated token yield a list of three.
                                    while (true)
                                    {
                                        c.c.Save();
                                        Fragment<Zenletia.Parsers.Coco.Token> clauseFragment = c.c.CreateFragment();
                                        SfDcmClause clause = DcmClause(in clauseFragment);
                                        if (FailOps.MλIsFail<SfDcmClause>(clause))
                                        {
                                            c.c.Rollback();
                                            break;
                                        }
                                        c.c.Sync();
                                        c.c.Commit();
                                        MatcherOps.AddBinding<SfDcmClause, SfDcmClause>(ref clauses, clause);
                                        clauseCount = clauses == null ? 0 : clauses.Count;
                                    }
                                    // Sets the list length to the count of clauses that were
                                    // committed.
                                    MatcherOps.SetLength<SfDcmClause>(clauses, clauseCount);
                                    // SyncParent is called only on the success path; failure paths
                                    // reset to origin instead.
                                    c.c.SyncParent();
                                    return CreateDcmProject(createToken, orReplace, dcmToken, projectToken, projectName, clauses);
                                }
                            }
                        }
                    }
                }

                // backtrack: retry once without the optional OR REPLACE
                if ((frame & 1u) != 0u)
                {
                    break;
                }
                // Marks the retry so that the next pass through this check breaks out.
                frame |= 1u;
                c.c.Restore();
                orReplace = savedOrReplace;
                // The tail is always attempted on the retry, even when OrReplace failed on the
                // first pass.
                tryTail = true;
            }

            // Both attempts failed, so the outer save is rolled back and the cursor returns to
            // where the fragment began.
            c.c.Rollback();
            c.c.Reset(origin);
            return null;
		}

		/// <summary>
		/// Expects GRANT OWNERSHIP ON, then TABLE (first pass) or DATABASE (retry), an object name,
		/// TO ROLE and a role name. A mismatch before the object-type keyword returns null at once
		/// with no retry; only the part from the object type onward is retried.
		/// </summary>
		private SfGrantOwnership GrantOwnershipStatement(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint frame = 0u;
            int origin = 0;
            Zenletia.Parsers.Coco.Token grantToken = null;
            Zenletia.Parsers.Coco.Token ownershipToken = null;
            Zenletia.Parsers.Coco.Token onToken = null;
            Zenletia.Parsers.Coco.Token objectTypeToken = null;
            SqlName objectName = null;
            Zenletia.Parsers.Coco.Token toToken = null;
            Zenletia.Parsers.Coco.Token roleToken = null;
            SqlName roleName = null;
            // When true, the loop body parses the object name and the rest of the tail after the
            // type keyword.
            bool objectTypeMatched = false;
            // Tells the loop whether Restore must run before the DATABASE test. It is false when
            // TABLE did not match, because the cursor has not moved past that token, and true
            // after a TABLE attempt that moved further and failed.
            bool restore = true;

            bool IsNext(int kind) => c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(kind, this, default(RObjectType));

            if (s.MλAlloc(ref c))
            {
                origin = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(origin);
                    return null;
                }
                if (!IsNext(AnsiTokens._GRANT))
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(origin);
                    return null;
                }
                this.MλMatched(c.c.Value);
                grantToken = c.c.Value;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(origin);
                    return null;
                }
                if (!IsNext(Tokens._OWNERSHIP))
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(origin);
                    return null;
                }
                this.MλMatched(c.c.Value);
                ownershipToken = c.c.Value;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(origin);
                    return null;
                }
                if (!IsNext(AnsiTokens._ON))
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(origin);
                    return null;
                }
                this.MλMatched(c.c.Value);
                onToken = c.c.Value;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(origin);
                    return null;
                }
                // Saved while the cursor is on the object-type token, so the DATABASE retry tests
                // that same token.
                c.c.Save();
                frame &= ~1u;
                restore = false;
                objectTypeMatched = IsNext(AnsiTokens._TABLE);
                if (objectTypeMatched)
                {
                    this.MλMatched(c.c.Value);
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }

            while (true)
            {
                if (objectTypeMatched)
                {
                    // Captures whichever keyword matched, TABLE or DATABASE, for the node.
                    objectTypeToken = c.c.Value;
                    c.c.Save();
                    Fragment<Zenletia.Parsers.Coco.Token> objectFragment = c.c.CreateFragment();
                    SqlName name = Name(ref objectFragment);
                    if (FailOps.MλIsFail<SqlName>(name))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        objectName = name;
                        if (c.c.MoveNext())
                        {
                            if (!IsNext(AnsiTokens._TO_))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                toToken = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if (!IsNext(AnsiTokens._ROLE))
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        roleToken = c.c.Value;
                                        c.c.Save();
                                        Fragment<Zenletia.Parsers.Coco.Token> roleFragment = c.c.CreateFragment();
                                        SqlName role = Name(ref roleFragment);
                                        if (FailOps.MλIsFail<SqlName>(role))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            roleName = role;
                                            c.c.SyncParent();
                                            return CreateGrantOwnership(grantToken, ownershipToken, onToken, objectTypeToken, objectName, toToken, roleToken, roleName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Reached on any failure after the object type matched, so the cursor is
                    // restored before the next test.
                    restore = true;
                }

                if (restore)
                {
                    c.c.Restore();
                }

                // backtrack: try DATABASE instead of TABLE
                if ((frame & 1u) != 0u)
                {
                    break;
                }
                frame |= 1u;
                // For GRANT OWNERSHIP ON DATABASE d TO ROLE r, the TABLE test fails without a
                // Restore, DATABASE then matches on the same token, and the second pass parses the
                // rest. If that pass fails too, bit 0 is already set and the loop breaks.
                objectTypeMatched = IsNext(AnsiTokens._DATABASE);
                if (!objectTypeMatched)
                {
                    this.MλFailed(c.c.Value);
                    break;
                }
                this.MλMatched(c.c.Value);
            }

            // Neither object type led to a full statement, so the save is rolled back and the
            // cursor is reset to origin before returning null.
            c.c.Rollback();
            c.c.Reset(origin);
            return null;
		}
	}
}

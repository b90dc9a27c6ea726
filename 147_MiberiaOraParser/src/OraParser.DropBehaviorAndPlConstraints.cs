/*
 * Parses dialect-specific grammar rules over token fragments: the FORCE clause, TRUNCATE TABLE
 * options (materialized view log handling and DROP/REUSE STORAGE), the CASCADE CONSTRAINTS drop
 * behaviour, and PL constraints that may instead be a character set. Each rule allocates a cursor
 * over its fragment and remembers the root index. On a match it returns a node from a Create…
 * factory; on failure it resets to that index and returns null or a default Choice. Sub-rules run
 * on fragments created after Save. Success is followed by Sync and Commit and failure by Rollback,
 * so a failed sub-rule consumes no input. The overrides try these forms first and fall back to the
 * inherited SqlParser rules with the untouched fragment.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;

using Zenletia.Common.AST;
using AST = Miberia.AnsiSql.AST;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using AnsiTokens = global::Miberia.AnsiSql.Parser.Tokens;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Matches FORCE, then a literal, then an optional interval fractional precision; only the
        /// precision is optional, so FORCE plus a literal with nothing usable after it still yields
        /// a clause whose precision is null.
        /// </summary>
        protected virtual OraCommitForceClause CommitForceClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit 0 decides, at the end of the method, whether a failed optional part leads to the
            // optional path or to failure; it is cleared before the precision attempt.
            uint flag = 0;
            int index = 0;
            Zenletia.Parsers.Coco.Token forceToken = null;
            AST.SqlLiteral tmp1 = null;
            AST.SqlLiteral literal = null;
            AST.SqlIntervalFractionalPrecision tmp3 = null;
            AST.SqlIntervalFractionalPrecision intervalFractionalPrecision = null;
            // tmp2 keeps the precision value from before the optional attempt, so it can be put
            // back after that attempt is rolled back.
            AST.SqlIntervalFractionalPrecision tmp2 = intervalFractionalPrecision;
            if (s.MλAlloc(ref c))
            {
                // The root index lets every failure path reset the cursor to where this rule
                // began, leaving the caller's position as it was.
                index = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(index);
                    return null;
                }
                // A null current token counts as a mismatch, just like a different keyword.
                if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._FORCE, this, default(RObjectType)))
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(index);
                    return null;
                }
                this.MλMatched(c.c.Value);
                forceToken = c.c.Value;
                // This mark, taken after FORCE, guards the literal sub-rule so its tokens can be
                // dropped if it fails.
                c.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
                tmp1 = Literal(in fragment);
                if (MλIsFail(tmp1))
                {
                    // FORCE without a literal is no clause: the mark is rolled back and the cursor
                    // returns to the rule's start.
                    c.c.Rollback();
                    c.c.Reset(index);
                    return null;
                }
                // On success Sync and Commit keep the tokens the literal consumed, the counterpart
                // of Rollback on failure.
                c.c.Sync();
                c.c.Commit();
                literal = tmp1;
                // This mark, just after the literal, is the point Restore returns to when the
                // optional precision is not present.
                c.c.Save();
                flag &= 0xfffffffe;
                tmp2 = intervalFractionalPrecision;
                // A second nested mark guards the precision sub-rule itself; it is rolled back
                // first, then the outer mark is restored below.
                c.c.Save();
                fragment = c.c.CreateFragment();
                tmp3 = IntervalFractionalPrecision(in fragment);
                if (!MλIsFail(tmp3))
                {
                    c.c.Sync();
                    c.c.Commit();
                    intervalFractionalPrecision = tmp3;
                    // SyncParent passes the final position up to the caller's fragment before the
                    // node is built.
                    c.c.SyncParent();
                    return CreateCommitForceClause(forceToken, literal, intervalFractionalPrecision);
                }
                c.c.Rollback();
            }
            // Reached after a failed precision: the cursor rewinds to just after the literal and
            // the clause is built without a precision. For example, FORCE '1.23' followed by a
            // token that is not a precision yields a clause with that literal and a null
            // precision, leaving the trailing token for the caller.
            if ((flag & 1) == 0)
            {
                c.c.Restore();
                intervalFractionalPrecision = tmp2;
                c.c.SyncParent();
                return CreateCommitForceClause(forceToken, literal, intervalFractionalPrecision);
            }
            c.c.Rollback();
            c.c.Reset(index);
            return null;
        }
        /// <summary>
        /// Adds two dialect options ahead of the inherited TRUNCATE options. A materialized view
        /// log clause is tried first, then a drop/reuse storage clause. Only if both fail does the
        /// base rule run.
        /// </summary>
        protected override AST.ISqlTruncateTableOption CreateTruncateTableOptions(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index = 0;
            OraMaterializedViewLog tmp1 = null;
            OraMaterializedViewLog materializedViewLog = null;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                tmp1 = MaterializedViewLog(in fragment);
                if (MλIsFail(tmp1))
                {
                    // A failed alternative is rolled back and, after the reset below, the next
                    // alternative starts at the same token.
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    materializedViewLog = tmp1;
                    c.c.SyncParent();
                    return materializedViewLog;
                }
            }
            // The cursor is reset before it is allocated again, so the storage alternative begins
            // from the rule's start.
            c.c.Reset(index);
            OraDropAllOrReuseStorage tmp2 = null;
            OraDropAllOrReuseStorage dropAllOrReuseStorage = null;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                tmp2 = DropAllOrReuseStorage(in fragment);
                if (MλIsFail(tmp2))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    dropAllOrReuseStorage = tmp2;
                    c.c.SyncParent();
                    return dropAllOrReuseStorage;
                }
            }
            c.c.Reset(index);
            // The fallback receives the original fragment s, so the base rule sees exactly the
            // tokens this override saw.
            return base.CreateTruncateTableOptions(in s);
        }
        /// <summary>
        /// Matches PRESERVE or PURGE, followed by MATERIALIZED VIEW LOG; whichever first keyword
        /// matched is stored in preserveToken and passed to CreateMaterializedViewLog.
        /// </summary>
        protected virtual OraMaterializedViewLog MaterializedViewLog(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit 0 records that the PURGE alternative has already been tried, so a second failure
            // ends the loop instead of retrying.
            uint flag = 0;
            int index = 0;
            bool matched = false;
            Zenletia.Parsers.Coco.Token preserveToken = null;
            Zenletia.Parsers.Coco.Token materializedToken = null;
            Zenletia.Parsers.Coco.Token viewToken = null;
            Zenletia.Parsers.Coco.Token logToken = null;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
            }
            else
            {
                index = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(index);
                    return null;
                }
                // The mark is taken after stepping onto the first token, so Restore lets PURGE be
                // tested against the same token that PRESERVE was tested against.
                c.c.Save();
                flag &= 0xfffffffe;
                // The PRESERVE result carries into the loop, which walks the remaining keywords
                // only when it is true.
                matched = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._PRESERVE, this, default(RObjectType));
                if (matched)
                    this.MλMatched(c.c.Value);
                else
                    this.MλFailed(c.c.Value);
            }
            // The loop runs at most twice. For PURGE MATERIALIZED VIEW LOG, PRESERVE fails on the
            // first pass, bit 0 is set, and PURGE matches the first token. The second pass then
            // walks MATERIALIZED, VIEW and LOG and builds the node.
            while (true)
            {
                if (matched)
                {
                    preserveToken = c.c.Value;
                    // Each remaining keyword must follow directly; running out of tokens or a
                    // wrong keyword at any step drops to the Restore below.
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._MATERIALIZED, this, default(RObjectType)))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            materializedToken = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._VIEW, this, default(RObjectType)))
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    viewToken = c.c.Value;
                                    if (c.c.MoveNext())
                                    {
                                        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._LOG, this, default(RObjectType)))
                                        {
                                            this.MλFailed(c.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(c.c.Value);
                                            logToken = c.c.Value;
                                            c.c.SyncParent();
                                            return CreateMaterializedViewLog(preserveToken, materializedToken, viewToken, logToken);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // A partial match such as PRESERVE MATERIALIZED followed by anything but VIEW
                    // rewinds to the first token before PURGE is tried, so PURGE then fails
                    // against PRESERVE.
                    c.c.Restore();
                }
                if ((flag & 1) != 0)
                    break;
                // PURGE is tested only once, because the check above breaks out on the next pass.
                flag |= 1;
                matched = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._PURGE, this, default(RObjectType));
                if (!matched)
                {
                    this.MλFailed(c.c.Value);
                    break;
                }
                this.MλMatched(c.c.Value);
            }
            // Both first keywords failed or the keyword chain broke: the mark is dropped and the
            // cursor returns to the start.
            c.c.Rollback();
            c.c.Reset(index);
            return null;
        }
        /// <summary>
        /// Matches DROP with an optional ALL; DROP alone yields a node whose allToken is null.
        /// </summary>
        protected virtual OraDropAll DropAll(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint flag = 0;
            int index = 0;
            Zenletia.Parsers.Coco.Token dropToken = null;
            Zenletia.Parsers.Coco.Token allToken = null;
            // tmp1 holds allToken's value from before the optional ALL, so it can be restored when
            // ALL is absent.
            Zenletia.Parsers.Coco.Token tmp1 = allToken;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(index);
                    return null;
                }
                if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._DROP, this, default(RObjectType)))
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(index);
                    return null;
                }
                this.MλMatched(c.c.Value);
                dropToken = c.c.Value;
                c.c.Save();
                // DROP as the last token of the fragment is still a full match, built without ALL.
                if (!c.c.MoveNext())
                {
                    c.c.SyncParent();
                    return CreateDropAll(dropToken, allToken);
                }
                flag &= 0xfffffffe;
                tmp1 = allToken;
                // A token other than ALL does not fail the rule; it falls through to the optional
                // path below.
                if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._ALL, this, default(RObjectType)))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    allToken = c.c.Value;
                    c.c.SyncParent();
                    return CreateDropAll(dropToken, allToken);
                }
            }
            // When ALL is absent, Restore rewinds to the mark taken just after DROP, leaving the
            // other token for the caller. For example, DROP STORAGE gives a node with DROP and a
            // null ALL, and STORAGE stays unread.
            if ((flag & 1) == 0)
            {
                c.c.Restore();
                allToken = tmp1;
                c.c.SyncParent();
                return CreateDropAll(dropToken, allToken);
            }
            c.c.Rollback();
            c.c.Reset(index);
            return null;
        }
        /// <summary>
        /// Ordered choice: DROP [ALL] fills Value1, and REUSE fills Value2 with a keyword atom.
        /// DROP is tried first. A default Choice, with both values null, means neither matched.
        /// </summary>
        protected virtual Choice<OraDropAll, OraKeyword> DropAllOrReuse(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index = 0;
            OraDropAll tmp1 = null;
            OraDropAll dropAll = null;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                c.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
                tmp1 = DropAll(in fragment);
                if (MλIsFail(tmp1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    dropAll = tmp1;
                    c.c.SyncParent();
                    return dropAll;
                }
            }
            // The cursor is reset so REUSE is tested against the same first token that DROP was.
            c.c.Reset(index);
            Zenletia.Parsers.Coco.Token reuseToken = null;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._REUSE, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        reuseToken = c.c.Value;
                        c.c.SyncParent();
                        // ToAtom pairs the REUSE token with Keyword.Reuse to form the OraKeyword
                        // alternative.
                        return ToAtom(reuseToken, Keyword.Reuse);
                    }
                }
            }
            c.c.Reset(index);
            return default(Choice<OraDropAll, OraKeyword>);
        }
        /// <summary>
        /// Matches DROP [ALL] STORAGE or REUSE STORAGE. For DROP ALL STORAGE, DropAllOrReuse
        /// returns Value1 holding both tokens, STORAGE is matched next, and the node combines them.
        /// </summary>
        protected virtual OraDropAllOrReuseStorage DropAllOrReuseStorage(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index = 0;
            Choice<OraDropAll, OraKeyword> tmp1 = default(Choice<OraDropAll, OraKeyword>);
            Choice<OraDropAll, OraKeyword> dropAll = default(Choice<OraDropAll, OraKeyword>);
            Zenletia.Parsers.Coco.Token storageToken = null;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                c.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
                tmp1 = DropAllOrReuse(in fragment);
                if (MλIsFail(tmp1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    dropAll = tmp1;
                    // One alternative of the Choice must be set before STORAGE is read; a default
                    // Choice carries neither.
                    if (!ReferenceEquals(dropAll.Value1, null) || !ReferenceEquals(dropAll.Value2, null))
                    {
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._STORAGE, this, default(RObjectType)))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                storageToken = c.c.Value;
                                c.c.SyncParent();
                                return CreateDropAllOrReuseStorage(dropAll, storageToken);
                            }
                        }
                    }
                }
            }
            // A missing STORAGE fails the whole rule. Reset returns to the rule's start, even
            // though the DROP/REUSE part was already committed.
            c.c.Reset(index);
            return null;
        }
        /// <summary>
        /// The two-keyword CASCADE CONSTRAINTS form is tried ahead of the inherited drop behaviours
        /// and returns on success. The base rule therefore runs only where that form did not match.
        /// </summary>
        protected override AST.SqlDropBehavior DropBehavior(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index = 0;
            OraDropBehavior tmp1 = null;
            OraDropBehavior oraDropBehavior = null;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                c.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
                tmp1 = CascadeConstraintsDropBehavior(in fragment);
                if (MλIsFail(tmp1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    oraDropBehavior = tmp1;
                    c.c.SyncParent();
                    return oraDropBehavior;
                }
            }
            c.c.Reset(index);
            // The fallback receives the original fragment, so a lone CASCADE is still left for the
            // base rule to read.
            return base.DropBehavior(in s);
        }
        /// <summary>
        /// CASCADE and CONSTRAINTS must appear in that order. CASCADE followed by anything else
        /// returns null and resets to the start.
        /// </summary>
        protected virtual OraDropBehavior CascadeConstraintsDropBehavior(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index = 0;
            Zenletia.Parsers.Coco.Token cascadeToken = null;
            Zenletia.Parsers.Coco.Token constraintsToken = null;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._CASCADE, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        cascadeToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._CONSTRAINTS, this, default(RObjectType)))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                constraintsToken = c.c.Value;
                                c.c.SyncParent();
                                return CreateOraDropBehavior(cascadeToken, constraintsToken);
                            }
                        }
                    }
                }
            }
            c.c.Reset(index);
            return null;
        }
        /// <summary>
        /// Ordered choice: a PL constraint is tried first, then a character set. The first success
        /// wins, so input that both could parse becomes a constraint. A default Choice means
        /// neither matched.
        /// </summary>
        protected virtual Choice<OraPlConstraint, AST.SqlCharacterSet> ChoiceConstraintOrCharacterSet(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index = 0;
            OraPlConstraint tmp1 = null;
            OraPlConstraint plConstraint = null;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                tmp1 = PlConstraint(in fragment);
                if (MλIsFail(tmp1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    plConstraint = tmp1;
                    c.c.SyncParent();
                    return plConstraint;
                }
            }
            // The cursor is reset so the character set is tried from the same starting token.
            c.c.Reset(index);
            AST.SqlCharacterSet tmp2 = null;
            AST.SqlCharacterSet characterSet = null;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                tmp2 = CharacterSet(in fragment);
                if (MλIsFail(tmp2))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    characterSet = tmp2;
                    c.c.SyncParent();
                    return characterSet;
                }
            }
            c.c.Reset(index);
            return default(Choice<OraPlConstraint, AST.SqlCharacterSet>);
        }
        /// <summary>
        /// Wraps the constraint-or-character-set choice in its own node, failing with null when
        /// neither alternative was produced.
        /// </summary>
        protected virtual OraPlConstraintOrCharacterSet PlConstraintOrCharacterSet(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index = 0;
            Choice<OraPlConstraint, AST.SqlCharacterSet> tmp1 = default(Choice<OraPlConstraint, AST.SqlCharacterSet>);
            Choice<OraPlConstraint, AST.SqlCharacterSet> choiceConstraintOrCharacterSet = default(Choice<OraPlConstraint, AST.SqlCharacterSet>);
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                c.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
                tmp1 = ChoiceConstraintOrCharacterSet(in fragment);
                if (MλIsFail(tmp1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    choiceConstraintOrCharacterSet = tmp1;
                    // A Choice struct carries no failure of its own, so one of its two values must
                    // be non-null before the node is created.
                    if (!ReferenceEquals(choiceConstraintOrCharacterSet.Value1, null) || !ReferenceEquals(choiceConstraintOrCharacterSet.Value2, null))
                    {
                        c.c.SyncParent();
                        return CreatePlConstraintOrCharacterSet(choiceConstraintOrCharacterSet);
                    }
                }
            }
            c.c.Reset(index);
            return null;
        }
        /// <summary>
        /// A PL constraint is either a number precision without parentheses or a range bounds
        /// clause, as chosen by NumberPrecisionOrRangeBounds; it is wrapped by CreatePlConstraint.
        /// </summary>
        protected virtual OraPlConstraint PlConstraint(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index = 0;
            Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> tmp1 = default(Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper>);
            Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> numberPrecisionOrRangeBounds = default(Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper>);
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                c.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
                tmp1 = NumberPrecisionOrRangeBounds(in fragment);
                if (MλIsFail(tmp1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    numberPrecisionOrRangeBounds = tmp1;
                    // The same rule applies as in the wrappers above: a node is built only when
                    // one alternative of the choice is set, otherwise the rule resets and returns
                    // null.
                    if (!ReferenceEquals(numberPrecisionOrRangeBounds.Value1, null) || !ReferenceEquals(numberPrecisionOrRangeBounds.Value2, null))
                    {
                        c.c.SyncParent();
                        return CreatePlConstraint(numberPrecisionOrRangeBounds);
                    }
                }
            }
            c.c.Reset(index);
            return null;
        }
    }
}

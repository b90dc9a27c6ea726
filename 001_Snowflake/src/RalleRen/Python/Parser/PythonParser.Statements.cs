/*
 * Turns a fragment of tokens into Python statement nodes by ordered choice. Stat checks
 * indentation before handing the input to StatInternal, and falls back to three recovery attempts
 * that wrap input it cannot parse in a PySimpleStat. StatInternal tries CompoundStat before
 * SimpleStat. SimpleStat collects SmallStat results separated by semicolon tokens, followed by an
 * optional trailing semicolon. SmallStat and CompoundStat each return the first of their
 * alternatives that succeeds. Every alternative uses the same cursor steps: allocate a cursor over
 * the input, remember its root index, save, and parse a child fragment; then sync, commit and sync
 * the parent on success, or roll back and reset to the root before the next alternative.
 */
namespace Snowflake.SnowConvert.Python.Parser
{
    using System.Collections.Generic;
    using Snowflake.SnowConvert.Python.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
    using StructFailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    
    
    public partial class PythonParser : BaseParser<PySource>
    {
        /// <summary>
        /// Parses one statement. The plain parse runs only when both indentation checks pass; when
        /// they block it or it returns null, the three recovery branches are tried in order, and
        /// null is returned if none of them applies.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyStat Stat(in Fragment<Zenletia.Parsers.Coco.Token> input)
        {
            // The cursor is a struct shared by every alternative in this method; each alternative
            // passes it to MλAlloc again before use and ends with a Reset, so a failed alternative
            // leaves nothing for the next one to step over.
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Captured after each successful allocation; Reset(rootIndex) after a failed
            // alternative puts the cursor back where that alternative started.
            int rootIndex = 0;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;
            Snowflake.SnowConvert.Python.AST.PyStat stat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // Both indentation checks must not report a fail before the plain parse is
                // attempted; if either fails, this branch is skipped and control goes straight to
                // the recovery branches.
                if (((NullableFailOps.MλIsFail<bool>(StopIfDedent(ref cursor.c)) == false) 
                            && (NullableFailOps.MλIsFail<bool>(StopIfBadIndent(ref cursor.c)) == false)))
                {
                    // Save marks the point Rollback returns to if StatInternal fails; the child
                    // fragment handed to StatInternal starts here.
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    stat = StatInternal(fragment);
                    // Sync, Commit and SyncParent run in this order on every success path in this
                    // file, keeping the tokens the child consumed; Rollback is the counterpart on
                    // every failure path.
                    if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyStat>(stat) == false))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return stat;
                    }
                    else
                    {
                        // Undoes whatever StatInternal consumed before the reset, so no partial
                        // statement is left behind for the recovery branches.
                        cursor.c.Rollback();
                    }
                }
            }
            // Reached when an indentation check reported a fail or StatInternal returned null;
            // every recovery branch below starts again from the root.
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PySimpleStat recoveredMember = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // The first recovery branch runs only when BadIndentation does not fail. It
                // recovers with ClassMemberRecovery and builds the node through
                // PySimpleStat.Factory.
                if ((NullableFailOps.MλIsFail<bool>(BadIndentation(ref cursor.c)) == false))
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // TryRecover takes the fragment by ref together with the recovery routine and
                    // the factory; its result is checked with the same fail test as a parsed node.
                    recoveredMember = TryRecover<Snowflake.SnowConvert.Python.AST.PySimpleStat>(ref fragment, ClassMemberRecovery, Snowflake.SnowConvert.Python.AST.PySimpleStat.Factory);
                    if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PySimpleStat>(recoveredMember) == false))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // A recovered node is returned only if DedentNext also succeeds. If
                        // DedentNext fails, nothing is rolled back here, and control falls through
                        // to the Reset below, so the next recovery branch starts again from the
                        // root.
                        if ((NullableFailOps.MλIsFail<bool>(DedentNext(ref cursor.c)) == false))
                        {
                            cursor.c.SyncParent();
                            return recoveredMember;
                        }
                    }
                    else
                    {
                        cursor.c.Rollback();
                    }
                }
            }
            // Second recovery branch: it is guarded by StopIfDedent instead of BadIndentation.
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PySimpleStat recoveredDef = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if ((NullableFailOps.MλIsFail<bool>(StopIfDedent(ref cursor.c)) == false))
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // DefRecovery replaces ClassMemberRecovery here; the node is still built by
                    // PySimpleStat.Factory, so every recovery branch yields a PySimpleStat.
                    recoveredDef = TryRecover<Snowflake.SnowConvert.Python.AST.PySimpleStat>(ref fragment, DefRecovery, Snowflake.SnowConvert.Python.AST.PySimpleStat.Factory);
                    if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PySimpleStat>(recoveredDef) == false))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // As in the first recovery branch, DedentNext must succeed after recovery
                        // before the node is returned.
                        if ((NullableFailOps.MλIsFail<bool>(DedentNext(ref cursor.c)) == false))
                        {
                            cursor.c.SyncParent();
                            return recoveredDef;
                        }
                    }
                    else
                    {
                        cursor.c.Rollback();
                    }
                }
            }
            // Third recovery branch: it has the same StopIfDedent guard as the second but uses
            // ClassMemberRecovery, and is reached only after the DefRecovery branch returned
            // nothing.
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PySimpleStat recoveredDefMember = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if ((NullableFailOps.MλIsFail<bool>(StopIfDedent(ref cursor.c)) == false))
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    recoveredDefMember = TryRecover<Snowflake.SnowConvert.Python.AST.PySimpleStat>(ref fragment, ClassMemberRecovery, Snowflake.SnowConvert.Python.AST.PySimpleStat.Factory);
                    if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PySimpleStat>(recoveredDefMember) == false))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        if ((NullableFailOps.MλIsFail<bool>(DedentNext(ref cursor.c)) == false))
                        {
                            cursor.c.SyncParent();
                            return recoveredDefMember;
                        }
                    }
                    else
                    {
                        cursor.c.Rollback();
                    }
                }
            }
            // All four branches failed; the cursor is left at the root, and null tells the caller
            // that no statement was recognised here.
            cursor.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Ordered choice between a compound and a simple statement. CompoundStat is tried first,
        /// and only when it fails is the same input read again from the root by SimpleStat.
        /// Swapping the two would change which node is produced for any input both accept.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyStat StatInternal(in Fragment<Zenletia.Parsers.Coco.Token> input)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;
            Snowflake.SnowConvert.Python.AST.PyCompoundStat compoundStat = null;
            // If the input cannot be allocated, this branch is skipped, and the simple-statement
            // branch still makes its own allocation attempt.
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                compoundStat = CompoundStat(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyCompoundStat>(compoundStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return compoundStat;
                }
                else
                {
                    // Undoes whatever CompoundStat consumed, so the Reset below leaves no partial
                    // compound statement behind.
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PySimpleStat simpleStat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                simpleStat = SimpleStat(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PySimpleStat>(simpleStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return simpleStat;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            // Neither form matched; Stat treats this null as a fail and moves on to its recovery
            // branches.
            cursor.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Parses one or more small statements separated by semicolons, then an optional trailing
        /// semicolon, and builds the node with CreateSimpleStat from the collected statements,
        /// separators and that semicolon. The first small statement is required, and each further
        /// one must be preceded by a semicolon. A semicolon that is not followed by a small
        /// statement is not kept as a separator; it is left for the trailing-semicolon parse.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PySimpleStat SimpleStat(in Fragment<Zenletia.Parsers.Coco.Token> input)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit 0 stays set until the separator loop has finished and is cleared before the
            // trailing semicolon is tried. The check after the main block uses it to tell a parsed
            // list with no trailing semicolon (build the node without one) from a failed
            // allocation (return null).
            uint _state = 1;
            int rootIndex = 0;
            Snowflake.SnowConvert.Python.AST.PySmallStat first = null;
            // heads holds the parsed small statements and separators the semicolon tokens between
            // them. Both start null and are passed by ref to AddBinding; the snapshot code treats
            // a null list as size zero.
            IList<Snowflake.SnowConvert.Python.AST.PySmallStat> heads = null;
            IList<Zenletia.Parsers.Coco.Token> separators = null;
            Snowflake.SnowConvert.Python.AST.PySmallStat last = null;
            Snowflake.SnowConvert.Python.AST.PySemiColon parsedSemiColon = null;
            Snowflake.SnowConvert.Python.AST.PySemiColon semiColon = null;
            // @default is the value used when no trailing semicolon is parsed. It copies
            // semiColon, which is still null at both assignments, so in that case the result has
            // no trailing semicolon.
            Snowflake.SnowConvert.Python.AST.PySemiColon @default = semiColon;
            // Holds the sizes of both lists, taken in each loop pass before that pass adds
            // anything, so that a half-finished pass can be dropped afterwards.
            StatCounts<int, int> counts = default(StatCounts<int, int>);
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                // The first small statement is mandatory; without it the cursor is rolled back and
                // reset and null is returned, so input that does not begin with a small statement
                // yields no node.
                first = SmallStat(fragment);
                if (StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PySmallStat>(first))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                // The first statement is stored before the loop, so heads holds at least one
                // element whenever CreateSimpleStat is called.
                MatcherOps.AddBinding(ref heads, first);
                bool endOfInput = false;
                // Each pass consumes one semicolon and the small statement after it. The save
                // taken before the token and the one taken before the small statement are both
                // closed by the two commits on success.
                while (true)
                {
                    cursor.c.Save();
                    // Running out of tokens ends the loop before this pass takes its snapshot,
                    // which is why the trimming below is skipped in that case.
                    if (cursor.c.MoveNext() == false)
                    {
                        endOfInput = true;
                        break;
                    }
                    // Sizes before this pass. For "a; b;" the second pass records 2 statements and
                    // 1 separator before it adds the second semicolon.
                    counts = new StatCounts<int, int>(((heads == null) 
                                    ? 0
                                    : heads.Count), ((separators == null) 
                                    ? 0
                                    : separators.Count));
                    // A token with no value, or any token other than a semicolon, ends the list.
                    // The save taken at the top of the pass is rolled back after the loop, so this
                    // token is not consumed.
                    if ((cursor.c.Value is null) 
                                || (cursor.c.Value.MλMatch(Tokens._SEMICOLON, this, default(RObjectType)) == false))
                    {
                        // The rejected token is reported to this parser as failed before the loop
                        // ends.
                        this.MλFailed(cursor.c.Value);
                        break;
                    }
                    // The semicolon is reported as matched before the small statement that should
                    // follow it is attempted.
                    this.MλMatched(cursor.c.Value);
                    // The semicolon is recorded before the following small statement is known to
                    // parse; the snapshot lets it be removed again if that parse fails.
                    MatcherOps.AddBinding(ref separators, cursor.c.Value);
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    last = SmallStat(fragment);
                    if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PySmallStat>(last) == false))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        MatcherOps.AddBinding(ref heads, last);
                        // The second commit closes the save taken at the top of the pass, so a
                        // completed pass leaves no open save behind.
                        cursor.c.Commit();
                    }
                    else
                    {
                        // A semicolon with no small statement after it ends the loop. This
                        // rollback returns to just after that semicolon, and the outer save is
                        // rolled back after the loop.
                        cursor.c.Rollback();
                        break;
                    }
                }
                // Trims both lists back to the snapshot, dropping a separator whose small
                // statement failed. For "a; b;" followed by something that is not a small
                // statement, heads [a, b] keeps its 2 elements and separators drops from 2 to 1,
                // leaving the final semicolon for the trailing-semicolon parse. When the loop
                // stopped at a non-semicolon token, the snapshot equals the real sizes and nothing
                // is removed.
                if (endOfInput == false)
                {
                    MatcherOps.SetLength(heads, counts.stats);
                    MatcherOps.SetLength(separators, counts.semiColons);
                }
                // Rolls back the save opened at the top of the last pass, so however the loop
                // ended, the cursor sits just after the last accepted small statement.
                cursor.c.Rollback();
                cursor.c.Save();
                // The list is complete from here; clearing bit 0 makes a failed trailing-semicolon
                // parse still return the list instead of null.
                _state &= ~1u;
                @default = semiColon;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The optional trailing semicolon is parsed as its own PySemiColon node, starting
                // right after the last accepted small statement.
                parsedSemiColon = SemiColon(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PySemiColon>(parsedSemiColon) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // parsedSemiColon is copied into semiColon only on success, so semiColon keeps
                    // its null value when the attempt fails.
                    semiColon = parsedSemiColon;
                    cursor.c.SyncParent();
                    // Success with a trailing semicolon: the node carries the statements, the
                    // separators and the parsed semicolon.
                    return CreateSimpleStat(heads, separators, semiColon);
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            // Taken when bit 0 was cleared and the trailing semicolon failed: the cursor is
            // restored and the list is returned with the default, null, semicolon. Bit 0 is still
            // set only when the allocation failed, and then the method falls through to return
            // null.
            if (((_state & 1) 
                        == 0))
            {
                _state |= 1;
                cursor.c.Restore();
                semiColon = @default;
                cursor.c.SyncParent();
                return CreateSimpleStat(heads, separators, semiColon);
            }
            // Reached only when the input could not be allocated; the cursor is rolled back and
            // reset to the root, and null is returned.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Tries thirteen small-statement forms in a fixed order and returns the first that
        /// succeeds. Each failed attempt is rolled back and the cursor reset, so every form reads
        /// from the same starting token.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PySmallStat SmallStat(in Fragment<Zenletia.Parsers.Coco.Token> input)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;
            Snowflake.SnowConvert.Python.AST.PyAssignment assignment = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Assignment is tried first, ahead of StarExprs further down; any input both
                // accept comes back as a PyAssignment, so moving it after StarExprs would change
                // the node produced.
                assignment = Assignment(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyAssignment>(assignment) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return assignment;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            // Each block from here repeats the same steps for one form, and only the parse method
            // and result type differ; a new form goes in as a copied block placed at the priority
            // it needs.
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyBreak breakStat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                breakStat = Break(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyBreak>(breakStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return breakStat;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyReturn returnStat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                returnStat = Return(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyReturn>(returnStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return returnStat;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyGlobalStat globalStat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                globalStat = GlobalStat(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyGlobalStat>(globalStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return globalStat;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyContinue continueStat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                continueStat = Continue(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyContinue>(continueStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return continueStat;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyPass passStat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                passStat = Pass(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyPass>(passStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return passStat;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyStarExprs starExprs = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // StarExprs is tried after Break, Return, GlobalStat, Continue and Pass, so those
                // win whenever they parse. NonLocalStat, YieldStat, AssertStat, RaiseStat, DelStat
                // and Import below are reached only when StarExprs fails.
                starExprs = StarExprs(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyStarExprs>(starExprs) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return starExprs;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyNonLocalStat nonLocalStat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                nonLocalStat = NonLocalStat(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyNonLocalStat>(nonLocalStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return nonLocalStat;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyYieldStat yieldStat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                yieldStat = YieldStat(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyYieldStat>(yieldStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return yieldStat;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyAssertStat assertStat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                assertStat = AssertStat(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyAssertStat>(assertStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return assertStat;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyRaise raiseStat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                raiseStat = Raise(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyRaise>(raiseStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return raiseStat;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyDelStat delStat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                delStat = DelStat(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyDelStat>(delStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return delStat;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyImport importStat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                importStat = Import(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyImport>(importStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return importStat;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            // All thirteen forms failed. SimpleStat then returns null when this was its first
            // small statement, or ends the semicolon list for a later one.
            cursor.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Ordered choice over the compound statement forms; the first one that parses is returned,
        /// and no later form is tried after it.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyCompoundStat CompoundStat(in Fragment<Zenletia.Parsers.Coco.Token> input)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;
            Snowflake.SnowConvert.Python.AST.PyFuncDef funcDef = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // FuncDef has the highest priority among the compound forms; a result from it ends
                // the search before ClassDef is attempted.
                funcDef = FuncDef(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyFuncDef>(funcDef) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return funcDef;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            // Each later compound form is tried only after the previous one was rolled back and
            // the cursor reset, so FuncDef and ClassDef results take precedence over Try, With,
            // If, For, While and Match.
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyClassDef classDef = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                classDef = ClassDef(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyClassDef>(classDef) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return classDef;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyTry tryStat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                tryStat = Try(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyTry>(tryStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return tryStat;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyWith withStat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                withStat = With(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyWith>(withStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return withStat;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyIf ifStat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                ifStat = If(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyIf>(ifStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return ifStat;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyFor forStat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                forStat = For(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyFor>(forStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return forStat;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyWhile whileStat = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                whileStat = While(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyWhile>(whileStat) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return whileStat;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            Snowflake.SnowConvert.Python.AST.PyMatch match = null;
            if (input.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Match is the last compound form tried, so it is reached only when every other
                // compound form failed at this position.
                match = Match(fragment);
                if ((StructFailOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyMatch>(match) == false))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return match;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            // Null here makes StatInternal try SimpleStat on the same input.
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}

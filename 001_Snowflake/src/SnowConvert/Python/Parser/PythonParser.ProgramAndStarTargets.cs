/*
 * Parses a Python program and lists of star targets by recursive descent over a backtracking
 * cursor. Each rule allocates a cursor over its input fragment and calls Save before trying a
 * sub-rule. On failure it calls Rollback; on success it calls Sync and Commit. A rule that returns
 * a node ends with SyncParent, and a rule that fails resets to its start index and returns null.
 * The public Parse* methods wrap a rule over an IEnumerable of tokens and succeed only when no
 * token is left over. StarTargets and StarTargetsTupleSeq are ordered choices, and the three
 * sequence rules share one comma-separated loop followed by an optional trailing Comma.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Python.AST;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser : BaseParser<PySource>
    {
// <Program*>
        PyProgram Program(in Fragment<Token> s)
        {
            // Program matches statements greedily and succeeds even when none match: CreateProgram
            // then receives stats still at its default, and null comes back only when cursor
            // allocation fails. It does not require the fragment to be used up, so any tokens
            // after the last statement are left for the caller.
            CursorForFragment<Token> news = default(CursorForFragment<Token>);
            int start = 0;
            PyStat stat = default(PyStat);
            IList<PyStat> stats = default(IList<PyStat>);
            int count = 0;
            // MλAlloc fills news with a cursor over the fragment, and its RootIndex becomes the
            // start that Reset returns to.
            if(s.MλAlloc(ref news)) {
                start = news.c.RootIndex;
                // stats is still at its default on the first pass, so count starts at 0 and is
                // recomputed after each accepted statement to match the bindings so far.
                count = (stats == default(IList<PyStat>)) ? 0 : stats.Count;
                while(true) {
                    // Every attempt gets its own save point, so a failing Stat is rolled back to
                    // just after the last accepted statement. The first failure ends the
                    // repetition, which is the only way out of the loop.
                    news.c.Save();
                    Fragment<Token> fragment = news.c.CreateFragment();
                    stat = Stat(fragment);
                    if(stat.MλIsFail()) {
                        news.c.Rollback();
                        break;
                    } else {
                        // The save point is settled with Sync and Commit before the statement is
                        // bound, so the next iteration's Save starts after this statement.
                        news.c.Sync();
                        news.c.Commit();
                        BindingOps.AddBinding<PyStat, PyStat>(ref stats, stat);
                        count = (stats == default(IList<PyStat>)) ? 0 : stats.Count;
                    }
                }
                // Trims stats to the count taken after the last accepted statement.
                BindingOps.SetLength(stats, count);
            } else {
                // start is still 0 here because allocation failed before RootIndex was read.
                news.c.Reset(start);
                return null;
            }
            // Passes the final position up to the caller's fragment before the node is built.
            news.c.SyncParent();
            return CreateProgram(stats);
        }
        
        PyProgram RecoveryProgram(in Fragment<Token> s)
        {
            // TryRecover receives the input, ProgramRecovery and PyProgram.Factory. Any result
            // that is not a fail is returned as is, and a fail result becomes null.
            PyProgram r0 = null;
            PyProgram recovered = null;
            r0 = TryRecover<PyProgram>(s, ProgramRecovery, PyProgram.Factory);
            if(!r0.MλIsFail()) {
                recovered = r0;
                return recovered;
            }
            return null;
        }
// </Program*>

// <StarTargets*>
        public PyStarTargets ParseStarTargets(IEnumerable<Token> s)
        {
            // Whole-input entry point: StarTargets must match, and afterwards MoveNext must find
            // no further token. For example, an input whose targets all match but which has one
            // more token after them resets and returns null.
            CursorForEnum<Token> newc = default(CursorForEnum<Token>);
            int start = 0;
            PyStarTargets parsed = default(PyStarTargets);
            PyStarTargets result = default(PyStarTargets);
            // AllocOps.MλAlloc builds the cursor over the enumerable, and its RootIndex is the
            // start used by the final Reset.
            if(AllocOps.MλAlloc(s, ref newc)) {
                start = newc.c.RootIndex;
                newc.c.Save();
                Fragment<Token> fragment = newc.c.CreateFragment();
                parsed = StarTargets(fragment);
                if(parsed.MλIsFail()) {
                    newc.c.Rollback();
                } else {
                    newc.c.Sync();
                    newc.c.Commit();
                    result = parsed;
                    // A false MoveNext means the rule used every token; a remaining token fails
                    // the whole parse even though the rule itself matched.
                    if(!newc.c.MoveNext()) {
                        newc.c.SyncParent();
                        return result;
                    }
                }
            }
            // Reached on allocation failure, rule failure or leftover tokens, and all three return
            // null after resetting to start.
            newc.c.Reset(start);
            return null;
        }
        
        PyStarTargets StarTargets(in Fragment<Token> s)
        {
            // Ordered choice: StarTargetsSingle first, then StarTargetsSeq. The first alternative
            // that matches is returned, and the second is tried only after Reset has rewound to
            // the original start.
            CursorForFragment<Token> news = default(CursorForFragment<Token>);
            int start = 0;
            PyStarTargetsSingle single = default(PyStarTargetsSingle);
            PyStarTargetsSingle singleResult = default(PyStarTargetsSingle);
            Fragment<Token> fragment;
            if(s.MλAlloc(ref news)) {
                start = news.c.RootIndex;
                news.c.Save();
                fragment = news.c.CreateFragment();
                // This alternative succeeds only for a lone target that also passes the check
                // against token kind 56 in StarTargetsSingle, so other inputs fall through to the
                // sequence form.
                single = StarTargetsSingle(fragment);
                if(single.MλIsFail()) {
                    news.c.Rollback();
                } else {
                    news.c.Sync();
                    news.c.Commit();
                    singleResult = single;
                    news.c.SyncParent();
                    return singleResult;
                }
            }
            // Rewinds so the second alternative sees the same tokens the first did; start is read
            // again from the newly allocated cursor.
            news.c.Reset(start);
            PyStarTargetsSeq seq = default(PyStarTargetsSeq);
            PyStarTargetsSeq seqResult = default(PyStarTargetsSeq);
            if(s.MλAlloc(ref news)) {
                start = news.c.RootIndex;
                news.c.Save();
                fragment = news.c.CreateFragment();
                // StarTargetsSeq also accepts one target with no commas, so an input that failed
                // the single form only at the kind 56 check can still match here.
                seq = StarTargetsSeq(fragment);
                if(seq.MλIsFail()) {
                    news.c.Rollback();
                } else {
                    news.c.Sync();
                    news.c.Commit();
                    seqResult = seq;
                    news.c.SyncParent();
                    return seqResult;
                }
            }
            // Both alternatives failed, so the rule resets and reports failure with null.
            news.c.Reset(start);
            return null;
        }
        
        PyStarTargetsSingle StarTargetsSingle(in Fragment<Token> s)
        {
            // Matches one StarTarget; then StopIfMatchToken with kind 56 must not return a fail.
            // Only then is the target wrapped by CreateStarTargetsSingle; otherwise the cursor
            // resets to start and null is returned.
            CursorForFragment<Token> news = default(CursorForFragment<Token>);
            int start = 0;
            PyStarTarget target = default(PyStarTarget);
            PyStarTarget result = default(PyStarTarget);
            if(s.MλAlloc(ref news)) {
                start = news.c.RootIndex;
                news.c.Save();
                Fragment<Token> fragment = news.c.CreateFragment();
                target = StarTarget(fragment);
                if(target.MλIsFail()) {
                    news.c.Rollback();
                } else {
                    news.c.Sync();
                    news.c.Commit();
                    result = target;
                    // The check receives the cursor by ref, positioned just after the target that
                    // was committed above.
                    if(!StopIfMatchToken(ref news.c, 56).MλIsFail()) {
                        news.c.SyncParent();
                        return CreateStarTargetsSingle(result);
                    }
                }
            }
            news.c.Reset(start);
            return null;
        }
        
        PyStarTargetsSeq StarTargetsSeq(in Fragment<Token> s)
        {
            // Matches comma-separated targets with an optional trailing comma. A first StarTarget
            // is required. The loop then repeats comma plus target until either is missing, and
            // finally Comma is tried once. exprs holds the targets and commas holds only the
            // separators between them.
            CursorForFragment<Token> news = default(CursorForFragment<Token>);
            int start = 0;
            IList<PyStarTarget> exprs = default(IList<PyStarTarget>);
            IList<Token> commas = default(IList<Token>);
            PyComma comma_opt = default(PyComma);
            PyComma savedComma = comma_opt;
            SequenceCounts<int, int> counts = null;
            if(s.MλAlloc(ref news)) {
                start = news.c.RootIndex;
                news.c.Save();
                Fragment<Token> fragment = news.c.CreateFragment();
                // Without a first target the rule fails outright; after a successful allocation,
                // this is the only way it returns null.
                PyStarTarget first = StarTarget(fragment);
                if(first.MλIsFail()) {
                    news.c.Rollback();
                    news.c.Reset(start);
                    return null;
                }
                news.c.Sync();
                news.c.Commit();
                BindingOps.AddBinding<PyStarTarget, PyStarTarget>(ref exprs, first);
                bool ended = false;
                while(true) {
                    // This save marks the position just after the last accepted target. It is
                    // rolled back after the loop, so a comma that was consumed without a following
                    // target goes back to the token stream.
                    news.c.Save();
                    // When the tokens run out right after a target, nothing is half-matched, so
                    // ended skips the trimming below. This matters on the first pass, where counts
                    // is still null.
                    if(!news.c.MoveNext()) {
                        ended = true;
                        break;
                    }
                    // Snapshot of both list lengths taken before this round adds anything, so a
                    // comma bound here can be undone if no target follows it.
                    counts = new SequenceCounts<int, int>(exprs == default(IList<PyStarTarget>) ? 0 : exprs.Count, commas == default(IList<Token>) ? 0 : commas.Count);
                    // A missing or non-comma token ends the sequence normally and keeps every
                    // target matched so far.
                    if(!(news.c.Value != null && news.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))) {
                        MλFailed(news.c.Value);
                        break;
                    }
                    MλMatched(news.c.Value);
                    // The comma is bound before its target is known, and the SetLength trim
                    // removes it again if the target fails.
                    BindingOps.AddBinding<Token, Token>(ref commas, news.c.Value);
                    news.c.Save();
                    fragment = news.c.CreateFragment();
                    PyStarTarget next = StarTarget(fragment);
                    if(next.MλIsFail()) {
                        news.c.Rollback();
                        break;
                    }
                    news.c.Sync();
                    news.c.Commit();
                    BindingOps.AddBinding<PyStarTarget, PyStarTarget>(ref exprs, next);
                    // Pairs with the Save at the top of the iteration, just as the Commit before
                    // it pairs with the Save taken after the comma.
                    news.c.Commit();
                }
                if(!ended) {
                    // Example: targets a and b, two commas, then a non-target. Round two snapshots
                    // (2, 1), binds the second comma, and StarTarget fails. Trimming gives exprs
                    // length 2 and commas length 1, leaving that comma for the optional Comma
                    // below.
                    BindingOps.SetLength(exprs, counts.exprs);
                    BindingOps.SetLength(commas, counts.commas);
                }
                // Returns to the save of the last round, which is the position right after the
                // last accepted target.
                news.c.Rollback();
                news.c.Save();
                // savedComma keeps comma_opt's value from before the optional attempt so it can be
                // put back if Comma fails.
                savedComma = comma_opt;
                news.c.Save();
                fragment = news.c.CreateFragment();
                // The trailing comma goes through the Comma rule rather than the token check used
                // in the loop, and its result is passed apart from the separator list.
                PyComma comma = Comma(fragment);
                if(comma.MλIsFail()) {
                    news.c.Rollback();
                } else {
                    news.c.Sync();
                    news.c.Commit();
                    comma_opt = comma;
                    news.c.SyncParent();
                    return CreateStarTargetsSeq(exprs, commas, comma_opt);
                }
            }
            // On the path where Comma failed, Restore returns to the save taken before the
            // attempt. The node is then built with comma_opt back at its default, so a sequence
            // without a trailing comma still succeeds.
            news.c.Restore();
            comma_opt = savedComma;
            news.c.SyncParent();
            return CreateStarTargetsSeq(exprs, commas, comma_opt);
        }
// </StarTargets*>

// <StarTargetsListSeq*>
        public PyStarTargetsListSeq ParseStarTargetsListSeq(IEnumerable<Token> s)
        {
            // Whole-input wrapper like ParseStarTargets, around StarTargetsListSeq: a match with
            // any token left over returns null.
            CursorForEnum<Token> newc = default(CursorForEnum<Token>);
            int start = 0;
            PyStarTargetsListSeq parsed = default(PyStarTargetsListSeq);
            PyStarTargetsListSeq result = default(PyStarTargetsListSeq);
            if(AllocOps.MλAlloc(s, ref newc)) {
                start = newc.c.RootIndex;
                newc.c.Save();
                Fragment<Token> fragment = newc.c.CreateFragment();
                parsed = StarTargetsListSeq(fragment);
                if(parsed.MλIsFail()) {
                    newc.c.Rollback();
                } else {
                    newc.c.Sync();
                    newc.c.Commit();
                    result = parsed;
                    if(!newc.c.MoveNext()) {
                        newc.c.SyncParent();
                        return result;
                    }
                }
            }
            newc.c.Reset(start);
            return null;
        }
        
        PyStarTargetsListSeq StarTargetsListSeq(in Fragment<Token> s)
        {
            // Follows StarTargetsSeq step for step: a required first target, a comma-and-target
            // loop with trimming, and an optional trailing Comma. So it accepts the same token
            // sequences and differs only in building its node with CreateStarTargetsListSeq.
            CursorForFragment<Token> news = default(CursorForFragment<Token>);
            int start = 0;
            IList<PyStarTarget> exprs = default(IList<PyStarTarget>);
            IList<Token> commas = default(IList<Token>);
            PyComma comma_opt = default(PyComma);
            PyComma savedComma = comma_opt;
            SequenceCounts<int, int> counts = null;
            if(s.MλAlloc(ref news)) {
                start = news.c.RootIndex;
                news.c.Save();
                Fragment<Token> fragment = news.c.CreateFragment();
                PyStarTarget first = StarTarget(fragment);
                if(first.MλIsFail()) {
                    news.c.Rollback();
                    news.c.Reset(start);
                    return null;
                }
                news.c.Sync();
                news.c.Commit();
                BindingOps.AddBinding<PyStarTarget, PyStarTarget>(ref exprs, first);
                bool ended = false;
                while(true) {
                    news.c.Save();
                    if(!news.c.MoveNext()) {
                        ended = true;
                        break;
                    }
                    // Snapshot taken before each comma so that a comma without a following target
                    // can be trimmed off after the loop.
                    counts = new SequenceCounts<int, int>(exprs == default(IList<PyStarTarget>) ? 0 : exprs.Count, commas == default(IList<Token>) ? 0 : commas.Count);
                    if(!(news.c.Value != null && news.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))) {
                        MλFailed(news.c.Value);
                        break;
                    }
                    MλMatched(news.c.Value);
                    BindingOps.AddBinding<Token, Token>(ref commas, news.c.Value);
                    news.c.Save();
                    fragment = news.c.CreateFragment();
                    PyStarTarget next = StarTarget(fragment);
                    if(next.MλIsFail()) {
                        news.c.Rollback();
                        break;
                    }
                    news.c.Sync();
                    news.c.Commit();
                    BindingOps.AddBinding<PyStarTarget, PyStarTarget>(ref exprs, next);
                    news.c.Commit();
                }
                if(!ended) {
                    BindingOps.SetLength(exprs, counts.exprs);
                    BindingOps.SetLength(commas, counts.commas);
                }
                // Back to just after the last accepted target before the optional trailing comma
                // is tried.
                news.c.Rollback();
                news.c.Save();
                savedComma = comma_opt;
                news.c.Save();
                fragment = news.c.CreateFragment();
                PyComma comma = Comma(fragment);
                if(comma.MλIsFail()) {
                    news.c.Rollback();
                } else {
                    news.c.Sync();
                    news.c.Commit();
                    comma_opt = comma;
                    news.c.SyncParent();
                    return CreateStarTargetsListSeq(exprs, commas, comma_opt);
                }
            }
            // Without a trailing comma the list form still succeeds, with comma_opt restored to
            // its default.
            news.c.Restore();
            comma_opt = savedComma;
            news.c.SyncParent();
            return CreateStarTargetsListSeq(exprs, commas, comma_opt);
        }
// </StarTargetsListSeq*>

// <StarTargetsTupleSeq*>
        public PyStarTargetsTupleSeq ParseStarTargetsTupleSeq(IEnumerable<Token> s)
        {
            // Whole-input wrapper around StarTargetsTupleSeq, with the same rule that no token may
            // remain.
            CursorForEnum<Token> newc = default(CursorForEnum<Token>);
            int start = 0;
            PyStarTargetsTupleSeq parsed = default(PyStarTargetsTupleSeq);
            PyStarTargetsTupleSeq result = default(PyStarTargetsTupleSeq);
            if(AllocOps.MλAlloc(s, ref newc)) {
                start = newc.c.RootIndex;
                newc.c.Save();
                Fragment<Token> fragment = newc.c.CreateFragment();
                parsed = StarTargetsTupleSeq(fragment);
                if(parsed.MλIsFail()) {
                    newc.c.Rollback();
                } else {
                    newc.c.Sync();
                    newc.c.Commit();
                    result = parsed;
                    if(!newc.c.MoveNext()) {
                        newc.c.SyncParent();
                        return result;
                    }
                }
            }
            newc.c.Reset(start);
            return null;
        }
        
        PyStarTargetsTupleSeq StarTargetsTupleSeq(in Fragment<Token> s)
        {
            // Ordered choice: StarTargetsTupleSequence first, then StarTargetsTupleSingle.
            // Example: a target and one comma followed by a non-target fails the sequence form,
            // because its only comma is trimmed off, and is then matched by the single form as
            // target plus comma.
            CursorForFragment<Token> news = default(CursorForFragment<Token>);
            int start = 0;
            PyStarTargetsTupleSequence sequence = default(PyStarTargetsTupleSequence);
            PyStarTargetsTupleSequence sequenceResult = default(PyStarTargetsTupleSequence);
            Fragment<Token> fragment;
            if(s.MλAlloc(ref news)) {
                start = news.c.RootIndex;
                news.c.Save();
                fragment = news.c.CreateFragment();
                sequence = StarTargetsTupleSequence(fragment);
                if(sequence.MλIsFail()) {
                    news.c.Rollback();
                } else {
                    news.c.Sync();
                    news.c.Commit();
                    sequenceResult = sequence;
                    news.c.SyncParent();
                    return sequenceResult;
                }
            }
            // Restores start so the single form begins at the same token the sequence form did.
            news.c.Reset(start);
            PyStarTargetsTupleSingle single = default(PyStarTargetsTupleSingle);
            PyStarTargetsTupleSingle singleResult = default(PyStarTargetsTupleSingle);
            if(s.MλAlloc(ref news)) {
                start = news.c.RootIndex;
                news.c.Save();
                fragment = news.c.CreateFragment();
                single = StarTargetsTupleSingle(fragment);
                if(single.MλIsFail()) {
                    news.c.Rollback();
                } else {
                    news.c.Sync();
                    news.c.Commit();
                    singleResult = single;
                    news.c.SyncParent();
                    return singleResult;
                }
            }
            news.c.Reset(start);
            return null;
        }
        
        PyStarTargetsTupleSequence StarTargetsTupleSequence(in Fragment<Token> s)
        {
            // Uses the same loop as StarTargetsSeq but also requires at least one separator comma
            // that survives trimming. A bare target, with or without a trailing comma, is rejected
            // here and left to StarTargetsTupleSingle.
            CursorForFragment<Token> news = default(CursorForFragment<Token>);
            int start = 0;
            IList<PyStarTarget> exprs = default(IList<PyStarTarget>);
            IList<Token> commas = default(IList<Token>);
            PyComma comma_opt = default(PyComma);
            PyComma savedComma = comma_opt;
            SequenceCounts<int, int> counts = null;
            if(s.MλAlloc(ref news)) {
                start = news.c.RootIndex;
                news.c.Save();
                Fragment<Token> fragment = news.c.CreateFragment();
                PyStarTarget first = StarTarget(fragment);
                if(first.MλIsFail()) {
                    news.c.Rollback();
                    news.c.Reset(start);
                    return null;
                }
                news.c.Sync();
                news.c.Commit();
                BindingOps.AddBinding<PyStarTarget, PyStarTarget>(ref exprs, first);
                bool ended = false;
                while(true) {
                    news.c.Save();
                    if(!news.c.MoveNext()) {
                        ended = true;
                        break;
                    }
                    // Snapshot before the comma, as in the other sequence rules; the tuple check
                    // below depends on this trim.
                    counts = new SequenceCounts<int, int>(exprs == default(IList<PyStarTarget>) ? 0 : exprs.Count, commas == default(IList<Token>) ? 0 : commas.Count);
                    if(!(news.c.Value != null && news.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))) {
                        MλFailed(news.c.Value);
                        break;
                    }
                    MλMatched(news.c.Value);
                    BindingOps.AddBinding<Token, Token>(ref commas, news.c.Value);
                    news.c.Save();
                    fragment = news.c.CreateFragment();
                    PyStarTarget next = StarTarget(fragment);
                    if(next.MλIsFail()) {
                        news.c.Rollback();
                        break;
                    }
                    news.c.Sync();
                    news.c.Commit();
                    BindingOps.AddBinding<PyStarTarget, PyStarTarget>(ref exprs, next);
                    news.c.Commit();
                }
                if(!ended) {
                    BindingOps.SetLength(exprs, counts.exprs);
                    BindingOps.SetLength(commas, counts.commas);
                }
                news.c.Rollback();
                // The trim has already removed any comma with no target after it, so only commas
                // between two targets count here. For targets a and b with one comma between them,
                // commas has length 1 and the rule goes on.
                if(commas == default(IList<Token>) || commas.Count == 0) {
                    news.c.Reset(start);
                    return null;
                }
                news.c.Save();
                savedComma = comma_opt;
                news.c.Save();
                fragment = news.c.CreateFragment();
                PyComma comma = Comma(fragment);
                if(comma.MλIsFail()) {
                    news.c.Rollback();
                } else {
                    news.c.Sync();
                    news.c.Commit();
                    comma_opt = comma;
                    news.c.SyncParent();
                    return CreateStarTargetsTupleSequence(exprs, commas, comma_opt);
                }
            }
            // When the trailing Comma fails, the sequence is built with comma_opt at its default,
            // just as in the list and plain forms.
            news.c.Restore();
            comma_opt = savedComma;
            news.c.SyncParent();
            return CreateStarTargetsTupleSequence(exprs, commas, comma_opt);
        }
        
        PyStarTargetsTupleSingle StarTargetsTupleSingle(in Fragment<Token> s)
        {
            // Matches exactly one StarTarget followed by a required Comma. If either fails, the
            // cursor resets to start and null is returned; otherwise both results go to
            // CreateStarTargetsTupleSingle.
            CursorForFragment<Token> news = default(CursorForFragment<Token>);
            int start = 0;
            PyStarTarget target = default(PyStarTarget);
            PyStarTarget targetResult = default(PyStarTarget);
            PyComma comma = default(PyComma);
            PyComma commaResult = default(PyComma);
            if(s.MλAlloc(ref news)) {
                start = news.c.RootIndex;
                news.c.Save();
                Fragment<Token> fragment = news.c.CreateFragment();
                target = StarTarget(fragment);
                if(target.MλIsFail()) {
                    news.c.Rollback();
                } else {
                    news.c.Sync();
                    news.c.Commit();
                    targetResult = target;
                    news.c.Save();
                    fragment = news.c.CreateFragment();
                    // Unlike the sequence rules, the comma here is mandatory, so a failed Comma
                    // makes the whole rule fail.
                    comma = Comma(fragment);
                    if(comma.MλIsFail()) {
                        news.c.Rollback();
                    } else {
                        news.c.Sync();
                        news.c.Commit();
                        commaResult = comma;
                        news.c.SyncParent();
                        return CreateStarTargetsTupleSingle(targetResult, commaResult);
                    }
                }
            }
            news.c.Reset(start);
            return null;
        }
// </StarTargetsTupleSeq*>

// <StarTarget*>
        public PyStarTarget ParseStarTarget(IEnumerable<Token> s)
        {
            // Whole-input wrapper around StarTarget: it returns null unless one target covers
            // every token.
            CursorForEnum<Token> newc = default(CursorForEnum<Token>);
            int start = 0;
            PyStarTarget parsed = default(PyStarTarget);
            PyStarTarget result = default(PyStarTarget);
            if(AllocOps.MλAlloc(s, ref newc)) {
                start = newc.c.RootIndex;
                newc.c.Save();
                Fragment<Token> fragment = newc.c.CreateFragment();
                parsed = StarTarget(fragment);
                if(parsed.MλIsFail()) {
                    newc.c.Rollback();
                } else {
                    newc.c.Sync();
                    newc.c.Commit();
                    result = parsed;
                    // Same full-consumption check as the other Parse entry points: one more token
                    // after the target means failure.
                    if(!newc.c.MoveNext()) {
                        newc.c.SyncParent();
                        return result;
                    }
                }
            }
            newc.c.Reset(start);
            return null;
        }
        
    }
}

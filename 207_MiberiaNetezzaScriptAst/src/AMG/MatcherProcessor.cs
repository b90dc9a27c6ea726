/*
 * Builds and runs structural matchers for three Netezza script node kinds: empty statements,
 * statements with an optional terminating semicolon, and units that hold a statement list. The
 * constructor registers one Prepare method per kind in the inherited functions table. Each Prepare
 * method casts a template node, turns its properties into child matchers through inherited
 * helpers, and hands them to Factory, which creates the matching nested matcher class. Each
 * matcher offers three things: a single-answer Match, a lazy backtracking MultiMatchCompound that
 * threads a match result through its property matchers in order, and GenerateMatchinePattern,
 * which writes the matcher back out as pattern text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.Netezza.Script.Ast.AMG;

namespace Miberia.Netezza.Script.Ast.AMG;

[ExcludeFromCodeCoverage]
public abstract class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// Turns an NzsEmptyStat template node into a matcher for its only property, the optional
    /// semicolon.
    /// </summary>
    public virtual IMatcher PrepareEmptyStatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The cast throws InvalidCastException for any other node type, so this method must only
        // be called with an NzsEmptyStat.
        NzsEmptyStat casted = (NzsEmptyStat)xP;

        // An atom matcher for the semicolon is built only when the template node carries one;
        // otherwise null goes into the option matcher instead.
        return Factory.CreateNzsEmptyStatMatcher(
            PrepareOptionTypeMatcher(
                false,
                casted.Semicolon.HasValue ? PrepareAtomValueMatcher(casted.Semicolon.Value, ctxt) : null
            )
        );
    }

    /// <summary>
    /// Follows the same scheme as PrepareEmptyStatMatcher, plus a recursive PrepareTypeMatcher call
    /// for the wrapped Stat. Its matcher is passed first to the factory, just as Stat is matched
    /// first later.
    /// </summary>
    public virtual IMatcher PrepareStatWithTerminationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        NzsStatWithTermination casted = (NzsStatWithTermination)xP;

        return Factory.CreateNzsStatWithTerminationMatcher(
            PrepareTypeMatcher(casted.Stat, ctxt),
            PrepareOptionTypeMatcher(
                false,
                casted.Semicolon.HasValue ? PrepareAtomValueMatcher(casted.Semicolon.Value, ctxt) : null
            )
        );
    }

    /// <summary>
    /// Builds a sequence matcher over the unit's Stats list, so a unit pattern is matched statement
    /// by statement rather than as one node.
    /// </summary>
    public virtual IMatcher PrepareUnitMatcher(ICompound xP, IPrepareContext ctxt)
    {
        NzsUnit casted = (NzsUnit)xP;

        return Factory.CreateNzsUnitMatcher(
            PrepareCompoundSequenceTypeMatcher(casted.Stats, ctxt)
        );
    }

    /// <summary>
    /// The field is public and not readonly, so it can be replaced with a subclass of
    /// ASTMatcherFactory whose virtual Create methods return other matchers. Its initializer runs
    /// before the constructor body.
    /// </summary>
    public ASTMatcherFactory Factory = new ASTMatcherFactory();

    public MatcherProcessor()
    {
        // The table has ten slots indexed by node-kind constant; only the three compound kinds get
        // a Prepare method here, and every other slot stays null.
        this.functions = new Func<ICompound, IPrepareContext, IMatcher>[10];
        this.functions[NzsConstants.EmptyStat] = this.PrepareEmptyStatMatcher;
        this.functions[NzsConstants.StatWithTermination] = this.PrepareStatWithTerminationMatcher;
        this.functions[NzsConstants.Unit] = this.PrepareUnitMatcher;
    }

    /// <summary>
    /// Matches a node only if it is an NzsEmptyStat whose semicolon agrees with the option matcher
    /// built from the template.
    /// </summary>
    public class NzsEmptyStatMatcher : BaseTypeMatcher
    {
        private OptionMatcher SemicolonPropMatcher;

        public NzsEmptyStatMatcher(OptionMatcher SemicolonPropMatcher)
        {
            this.SemicolonPropMatcher = SemicolonPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is NzsEmptyStat)
            {
                NzsEmptyStat castedCompound = (NzsEmptyStat)compound;

                IMatchResult result = new MatchResult(true);
                IMatchResult subMatchResult;

                // The semicolon rule has three cases. If the semicolon is present in the node and
                // Specified is true, the atom matcher decides. If it is absent from both, the
                // check succeeds. If it is present on one side only, the check fails. For example,
                // with Specified true and no semicolon on the node, the else branch gives
                // MatchResult.Fail.
                if (castedCompound.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                {
                    subMatchResult = SemicolonPropMatcher.Matcher.MatchAtom(castedCompound.Semicolon.Value);
                }
                else if (!castedCompound.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                {
                    subMatchResult = new MatchResult(true);
                }
                else
                {
                    subMatchResult = MatchResult.Fail;
                }

                // A failing sub-result is returned as is, so the caller sees that result rather
                // than the accumulated one; on success it is combined into result, which started
                // as a plain success.
                if (!subMatchResult.Success)
                {
                    return subMatchResult;
                }
                else
                {
                    result = result.Combine(subMatchResult);
                }

                return result;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Lazy counterpart of Match that yields every way the semicolon can match, each result
        /// continuing from currBs. It yields nothing for a node of another type or for a presence
        /// mismatch.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBacktrack = currBs;

            if (compound is NzsEmptyStat)
            {
                NzsEmptyStat castedCompound = (NzsEmptyStat)compound;

                IEnumerable<IMatchResult> subMatchResults;

                if (castedCompound.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                {
                    subMatchResults = SemicolonPropMatcher.Matcher.MultiMatchAtom(castedCompound.Semicolon.Value, currentBacktrack, ctxt);
                }
                else if (!castedCompound.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                {
                    // With no semicolon on either side, the incoming result is passed through
                    // unchanged as the single answer.
                    subMatchResults = MatchResult.SingleElementSequence(currentBacktrack);
                }
                else
                {
                    yield break;
                }

                foreach (IMatchResult subMatchResult in subMatchResults)
                {
                 currentBacktrack = subMatchResult;
                 yield return currentBacktrack;
                }
            }
            yield break;
        }

        /// <summary>
        /// Writes the matcher as pattern text; with the semicolon matcher printing M, the output is
        /// (NzsEmptyStat _: ((@`_.Semicolon` :M))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("NzsEmptyStat _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Semicolon` :");
            this.SemicolonPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an NzsStatWithTermination by its Stat property and then by its optional semicolon,
    /// in that order.
    /// </summary>
    public class NzsStatWithTerminationMatcher : BaseTypeMatcher
    {
        private IMatcher StatPropMatcher;
        private OptionMatcher SemicolonPropMatcher;

        public NzsStatWithTerminationMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
        {
            this.StatPropMatcher = StatPropMatcher;
            this.SemicolonPropMatcher = SemicolonPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is NzsStatWithTermination)
            {
                NzsStatWithTermination castedCompound = (NzsStatWithTermination)compound;

                IMatchResult result = new MatchResult(true);
                IMatchResult subMatchResult;

                // Stat is checked first; if it fails, the semicolon is never examined and Stat's
                // own failing result is returned.
                subMatchResult = StatPropMatcher.MatchCompound(castedCompound.Stat);
                if (!subMatchResult.Success)
                {
                    return subMatchResult;
                }
                else
                {
                    result = result.Combine(subMatchResult);
                }

                // Applies the same three-way presence rule as NzsEmptyStatMatcher.Match.
                if (castedCompound.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                {
                    subMatchResult = SemicolonPropMatcher.Matcher.MatchAtom(castedCompound.Semicolon.Value);
                }
                else if (!castedCompound.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                {
                    subMatchResult = new MatchResult(true);
                }
                else
                {
                    subMatchResult = MatchResult.Fail;
                }

                if (!subMatchResult.Success)
                {
                    return subMatchResult;
                }
                else
                {
                    result = result.Combine(subMatchResult);
                }

                return result;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBacktrack = currBs;

            if (compound is NzsStatWithTermination)
            {
                NzsStatWithTermination castedCompound = (NzsStatWithTermination)compound;


                // Backtracking is nested: for each way Stat matches, the semicolon is tried
                // starting from that Stat result, so each yielded result has passed through both
                // property matchers. For example, two Stat answers, each followed by one semicolon
                // answer, give two yielded results.
                foreach(IMatchResult subMatchResult1 in this.StatPropMatcher.MultiMatchCompound(castedCompound.Stat, currentBacktrack, ctxt))
                {
                    currentBacktrack = subMatchResult1;

                    IEnumerable<IMatchResult> subMatchResults;

                    if (castedCompound.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                    {
                        subMatchResults = SemicolonPropMatcher.Matcher.MultiMatchAtom(castedCompound.Semicolon.Value, currentBacktrack, ctxt);
                    }
                    else if (!castedCompound.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                    {
                        subMatchResults = MatchResult.SingleElementSequence(currentBacktrack);
                    }
                    else
                    {
                        // The presence check does not depend on which Stat answer was found. Once
                        // it fails, every later Stat answer would fail too, so leaving the outer
                        // loop ends the sequence.
                        break;
                    }

                    foreach (IMatchResult subMatchResult in subMatchResults)
                    {
                        currentBacktrack = subMatchResult;
                        yield return currentBacktrack;
                    }
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("NzsStatWithTermination _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Stat` :");
            // With Stat printing S and the semicolon printing M, the output is
            // (NzsStatWithTermination _: ((@`_.Stat` :S)&(@`_.Semicolon` :M))), with & joining the
            // two property clauses.
            this.StatPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Semicolon` :");
            this.SemicolonPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an NzsUnit by running a sequence matcher over its Stats, whose elements are typed as
    /// SnowFlake.Common.Script.Ast.IScriptStat.
    /// </summary>
    public class NzsUnitMatcher : BaseTypeMatcher
    {
        private ISeqMatcher<SnowFlake.Common.Script.Ast.IScriptStat> StatsPropMatcher;

        public NzsUnitMatcher(ISeqMatcher<SnowFlake.Common.Script.Ast.IScriptStat> StatsPropMatcher)
        {
            this.StatsPropMatcher = StatsPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is NzsUnit)
            {
                NzsUnit castedCompound = (NzsUnit)compound;

                IMatchResult result = new MatchResult(true);
                IMatchResult subMatchResult;

                // Matching starts at index 0 of Stats, so the sequence matcher sees the whole
                // list.
                subMatchResult = StatsPropMatcher.Match(0, castedCompound.Stats);
                if (!subMatchResult.Success)
                {
                    return subMatchResult;
                }
                else
                {
                    result = result.Combine(subMatchResult);
                }

                return result;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBacktrack = currBs;

            if (compound is NzsUnit)
            {
                NzsUnit castedCompound = (NzsUnit)compound;

                // Each answer from the sequence matcher, started at index 0, is yielded as it
                // comes, since a unit has no further property to check.
                foreach (IMatchResult subMatchResult in this.StatsPropMatcher.MultiMatch(0, castedCompound.Stats, currentBacktrack, ctxt))
                {
                    currentBacktrack = subMatchResult;
                    yield return currentBacktrack;
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("NzsUnit _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Stats` :");
            this.StatsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}

/// <summary>
/// Creates the three nested matcher classes of MatcherProcessor; each method is virtual, so a
/// subclass can return a different IMatcher for the same inputs.
/// </summary>
[ExcludeFromCodeCoverage]
public class ASTMatcherFactory
{
    public virtual IMatcher CreateNzsEmptyStatMatcher(OptionMatcher SemicolonPropMatcher)
    {
        IMatcher matcher;
        matcher = new MatcherProcessor.NzsEmptyStatMatcher(SemicolonPropMatcher);
        return matcher;
    }
    public virtual IMatcher CreateNzsStatWithTerminationMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
    {
        IMatcher matcher;
        matcher = new MatcherProcessor.NzsStatWithTerminationMatcher(StatPropMatcher, SemicolonPropMatcher);
        return matcher;
    }
    public virtual IMatcher CreateNzsUnitMatcher(ISeqMatcher<SnowFlake.Common.Script.Ast.IScriptStat> StatsPropMatcher)
    {
        IMatcher matcher;
        matcher = new MatcherProcessor.NzsUnitMatcher(StatsPropMatcher);
        return matcher;
    }
}

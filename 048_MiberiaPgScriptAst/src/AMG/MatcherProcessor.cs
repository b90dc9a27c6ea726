/*
 * Builds pattern matchers for four script AST node kinds and runs them against nodes. The
 * constructor fills a delegate table indexed by node-type constant. Each Prepare method takes a
 * template node of its kind, builds matchers for that node's child properties through the
 * inherited Prepare helpers, and hands them to Factory, which wraps them in the matching nested
 * matcher class. Each nested matcher offers three operations. Match returns a single result and
 * stops at the first failing property. MultiMatchCompound lazily threads the caller's result
 * through every property and yields each alternative. GenerateMatchinePattern writes the matcher
 * back out as pattern text.
 */
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Tools.Matching;
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Script.Ast.AMG;

/// <summary>
/// PG.net generated matchers.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// The matcher factory.
    /// </summary>
    public ASTMatcherFactory Factory = new ASTMatcherFactory();

    /// <summary>
    /// Initializes the matchers.
    /// </summary>
    public MatcherProcessor()
    {
        // The table has eleven slots, but only the four compound kinds get a Prepare method here,
        // and the other slots keep the array default of null. Each delegate is created from a
        // virtual method on this, so if a subclass overrides a Prepare method, that override is
        // the one stored in the slot.
        this.functions = new Func<ICompound, IPrepareContext, IMatcher>[11];
        this.functions[PgsConstants.CommandOption] = this.PrepareCommandOptionMatcher;
        this.functions[PgsConstants.EmtpyStat] = this.PrepareEmtpyStatMatcher;
        this.functions[PgsConstants.StatWithTermination] = this.PrepareStatWithTerminationMatcher;
        this.functions[PgsConstants.Unit] = this.PrepareUnitMatcher;
    }

    /// <summary>
    /// Matcher for PgsCommandOption
    /// </summary>
    public class PgsCommandOptionMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// This matcher is prepared for the Command atom, and every Match and MultiMatchCompound
        /// call delegates to it.
        /// </summary>
        private IMatcher CommandPropMatcher;

        public PgsCommandOptionMatcher(IMatcher CommandPropMatcher)
        {
            this.CommandPropMatcher = CommandPropMatcher;
        }

        /// <summary>
        /// Returns MatchResult.Fail for any compound that is not a PgsCommandOption. Otherwise it
        /// starts from a plain success and combines in the Command result. If Command fails, that
        /// failing result is returned as it is, not MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result = MatchResult.Fail;
            if (compound is PgsCommandOption)
            {
                PgsCommandOption target = (PgsCommandOption)compound;
                result = new MatchResult(true);
                IMatchResult auxResult;
                auxResult = this.CommandPropMatcher.MatchAtom(target.Command);
                if (!auxResult.Success)
                {
                    return auxResult;
                }
                result = result.Combine(auxResult);
            }
            return result;
        }

        /// <summary>
        /// This is a lazy iterator, so nothing runs until the sequence is enumerated. Starting from
        /// currBs, it yields one result per alternative produced by the Command matcher. A node of
        /// another type, or a Command with no alternatives, gives an empty sequence.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult result = currBs;
            
            if (compound is PgsCommandOption)
            {
                PgsCommandOption target = (PgsCommandOption)compound;
                
                foreach (IMatchResult overrideResult in this.CommandPropMatcher.MultiMatchAtom(target.Command, result, ctxt))
                {
                    result = overrideResult;
                    yield return result;
                }
            }
        }

        /// <summary>
        /// If the Command matcher writes X, the output is (PgsCommandOption _: ((@`_.Command`
        /// :X))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PgsCommandOption _");
            {
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Command` :");
                    this.CommandPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
            }
            builder.Append(")");
        }
    }

    /// <summary>
    /// Override for Prepare PgsCommandOption
    /// </summary>
    /// <param name="xP">The AST node.</param>
    /// <param name="ctxt">The prepare context.</param>
    /// <returns>The matcher.</returns>
    public virtual IMatcher PrepareCommandOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The cast throws InvalidCastException if a node of another kind reaches this method. The
        // constructor stores it under PgsConstants.CommandOption, so lookups by that constant
        // reach it.
        PgsCommandOption target = (PgsCommandOption)xP;
        // The template node's Command value becomes an atom matcher. Creation goes through
        // Factory, so a replaced factory can supply a different matcher class.
        return this.Factory.CreatePgsCommandOptionMatcher(PrepareAtomValueMatcher(target.Command, ctxt));
    }

    /// <summary>
    /// Matcher for PgsEmtpyStat
    /// </summary>
    public class PgsEmtpyStatMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// The Specified flag of this option matcher is compared against whether the node has a
        /// Semicolon.
        /// </summary>
        private OptionMatcher SemicolonPropMatcher;

        public PgsEmtpyStatMatcher(OptionMatcher SemicolonPropMatcher)
        {
            this.SemicolonPropMatcher = SemicolonPropMatcher;
        }

        /// <summary>
        /// The result depends on two facts: whether the node has a Semicolon and whether the option
        /// matcher is Specified. If both are true, the semicolon atom is matched. If both are
        /// false, the result is success. If only one is true, the result is Fail, so a pattern with
        /// a semicolon never matches a node without one, and the reverse also holds.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result = MatchResult.Fail;
            if (compound is PgsEmtpyStat)
            {
                PgsEmtpyStat target = (PgsEmtpyStat)compound;
                result = new MatchResult(true);
                IMatchResult auxResult;
                if (target.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
                {
                    auxResult = this.SemicolonPropMatcher.Matcher.MatchAtom(target.Semicolon.Value);
                }
                else if (!target.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
                {
                    auxResult = new MatchResult(true);
                }
                else
                {
                    auxResult = MatchResult.Fail;
                }
                if (!auxResult.Success)
                {
                    return auxResult;
                }
                result = result.Combine(auxResult);
            }
            return result;
        }

        /// <summary>
        /// Follows the same three cases as Match, but as sequences. When both are present, it
        /// yields each alternative from the semicolon atom matcher. When both are absent, it yields
        /// currBs once. A mismatch ends the iterator with no results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult result = currBs;
            
            if (compound is PgsEmtpyStat)
            {
                PgsEmtpyStat target = (PgsEmtpyStat)compound;
                IEnumerable<IMatchResult> auxEnumerable;
                if (target.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
                {
                    auxEnumerable = this.SemicolonPropMatcher.Matcher.MultiMatchAtom(target.Semicolon.Value, result, ctxt);
                }
                else if (!target.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
                {
                    auxEnumerable = MatchResult.SingleElementSequence(result);
                }
                else
                {
                    yield break;
                }
                foreach (IMatchResult auxResult in auxEnumerable)
                {
                    result = auxResult;
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Writes (PgsEmtpyStat _: ((@`_.Semicolon` :X))), where X comes from the option matcher.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PgsEmtpyStat _");
            {
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Semicolon` :");
                    this.SemicolonPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
            }
            builder.Append(")");
        }
    }

    /// <summary>
    /// Override for Prepare PgsEmtpyStat
    /// </summary>
    /// <param name="xP">The AST node.</param>
    /// <param name="ctxt">The prepare context.</param>
    /// <returns>The matcher.</returns>
    public virtual IMatcher PrepareEmtpyStatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        PgsEmtpyStat target = (PgsEmtpyStat)xP;
        // A semicolon on the template node is turned into an atom matcher. Without one, null is
        // passed to PrepareOptionTypeMatcher together with false.
        return this.Factory.CreatePgsEmtpyStatMatcher(PrepareOptionTypeMatcher(false, target.Semicolon.HasValue ? PrepareAtomValueMatcher(target.Semicolon.Value, ctxt) : null));
    }

    /// <summary>
    /// Matcher for PgsStatWithTermination
    /// </summary>
    public class PgsStatWithTerminationMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// These are the matchers for the Stat child node and the optional Semicolon, and they are
        /// checked in that order.
        /// </summary>
        private IMatcher StatPropMatcher;
        private OptionMatcher SemicolonPropMatcher;

        public PgsStatWithTerminationMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
        {
            this.StatPropMatcher = StatPropMatcher;
            this.SemicolonPropMatcher = SemicolonPropMatcher;
        }

        /// <summary>
        /// Stat is checked first, and its failing result is returned at once, so the Semicolon is
        /// only examined when Stat matches. The Semicolon then follows the same presence rules as
        /// in PgsEmtpyStatMatcher. On success, both results are combined into the initial success.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result = MatchResult.Fail;
            if (compound is PgsStatWithTermination)
            {
                PgsStatWithTermination target = (PgsStatWithTermination)compound;
                result = new MatchResult(true);
                IMatchResult auxResult;
                auxResult = this.StatPropMatcher.MatchCompound(target.Stat);
                if (!auxResult.Success)
                {
                    return auxResult;
                }
                result = result.Combine(auxResult);
                if (target.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
                {
                    auxResult = this.SemicolonPropMatcher.Matcher.MatchAtom(target.Semicolon.Value);
                }
                else if (!target.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
                {
                    auxResult = new MatchResult(true);
                }
                else
                {
                    auxResult = MatchResult.Fail;
                }
                if (!auxResult.Success)
                {
                    return auxResult;
                }
                result = result.Combine(auxResult);
            }
            return result;
        }

        /// <summary>
        /// The enumeration is nested: each alternative from the Stat matcher becomes the starting
        /// result for the Semicolon step, and every Semicolon alternative is yielded. For example,
        /// two Stat alternatives with a present, matching semicolon that yields one result each
        /// give two results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult result = currBs;
            
            if (compound is PgsStatWithTermination)
            {
                PgsStatWithTermination target = (PgsStatWithTermination)compound;
                
                foreach (IMatchResult overrideResult in this.StatPropMatcher.MultiMatchCompound(target.Stat, result, ctxt))
                {
                    result = overrideResult;
                    IEnumerable<IMatchResult> auxEnumerable;
                    if (target.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
                    {
                        auxEnumerable = this.SemicolonPropMatcher.Matcher.MultiMatchAtom(target.Semicolon.Value, result, ctxt);
                    }
                    else if (!target.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
                    {
                        auxEnumerable = MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // This break leaves the outer Stat loop, not just the current iteration,
                        // so a presence mismatch ends the whole sequence. The mismatch does not
                        // depend on the Stat alternative, so it appears on the first one and
                        // nothing is yielded.
                        break;
                    }
                    foreach (IMatchResult auxResult in auxEnumerable)
                    {
                        result = auxResult;
                        yield return result;
                    }
                }
            }
        }

        /// <summary>
        /// The two property patterns are joined with &amp;, giving (PgsStatWithTermination _:
        /// ((@`_.Stat` :S)&amp;(@`_.Semicolon` :T))) for sub-patterns S and T.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PgsStatWithTermination _");
            {
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Stat` :");
                    this.StatPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Semicolon` :");
                    this.SemicolonPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
            }
            builder.Append(")");
        }
    }

    /// <summary>
    /// Override for Prepare PgsStatWithTermination
    /// </summary>
    /// <param name="xP">The AST node.</param>
    /// <param name="ctxt">The prepare context.</param>
    /// <returns>The matcher.</returns>
    public virtual IMatcher PrepareStatWithTerminationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        PgsStatWithTermination target = (PgsStatWithTermination)xP;
        // Stat is prepared as a compound type matcher, while Semicolon is handled as in
        // PrepareEmtpyStatMatcher.
        return this.Factory.CreatePgsStatWithTerminationMatcher(PrepareTypeMatcher(target.Stat, ctxt), PrepareOptionTypeMatcher(false, target.Semicolon.HasValue ? PrepareAtomValueMatcher(target.Semicolon.Value, ctxt) : null));
    }

    /// <summary>
    /// Matcher for PgsUnit
    /// </summary>
    public class PgsUnitMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// A sequence matcher over the Stats list of script statements.
        /// </summary>
        private ISeqMatcher<IScriptStat> StatsPropMatcher;

        public PgsUnitMatcher(ISeqMatcher<IScriptStat> StatsPropMatcher)
        {
            this.StatsPropMatcher = StatsPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result = MatchResult.Fail;
            if (compound is PgsUnit)
            {
                PgsUnit target = (PgsUnit)compound;
                result = new MatchResult(true);
                IMatchResult auxResult;
                // Matching starts at position 0 of target.Stats.
                auxResult = this.StatsPropMatcher.Match(0, target.Stats);
                if (!auxResult.Success)
                {
                    return auxResult;
                }
                result = result.Combine(auxResult);
            }
            return result;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult result = currBs;
            
            if (compound is PgsUnit)
            {
                PgsUnit target = (PgsUnit)compound;
                
                // Each alternative from the sequence matcher is yielded unchanged; the matcher
                // starts at position 0 with the current result.
                foreach (IMatchResult overrideResult in this.StatsPropMatcher.MultiMatch(0, target.Stats, result, ctxt))
                {
                    result = overrideResult;
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Writes (PgsUnit _: ((@`_.Stats` :X))), with X written by the sequence matcher.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PgsUnit _");
            {
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Stats` :");
                    this.StatsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
            }
            builder.Append(")");
        }
    }

    /// <summary>
    /// Override for Prepare PgsUnit
    /// </summary>
    /// <param name="xP">The AST node.</param>
    /// <param name="ctxt">The prepare context.</param>
    /// <returns>The matcher.</returns>
    public virtual IMatcher PrepareUnitMatcher(ICompound xP, IPrepareContext ctxt)
    {
        PgsUnit target = (PgsUnit)xP;
        // The whole Stats list of the template node becomes a single sequence matcher.
        return this.Factory.CreatePgsUnitMatcher(PrepareCompoundSequenceTypeMatcher(target.Stats, ctxt));
    }
}

/// <summary>
/// Factory of matchers for Miberia.Pg.Script.Ast
/// </summary>
[ExcludeFromCodeCoverage]
public class ASTMatcherFactory
{
    /// <summary>
    /// Creates a matcher for PgsCommandOption.
    /// </summary>
    /// <param name="CommandPropMatcher">The matcher for Command.</param>
    /// <returns>The new matcher.</returns>
    public virtual IMatcher CreatePgsCommandOptionMatcher(IMatcher CommandPropMatcher)
    {
        // Every Create method is virtual. Overriding one in a subclass and assigning that subclass
        // to MatcherProcessor.Factory changes which matcher class the corresponding Prepare method
        // returns.
        return new MatcherProcessor.PgsCommandOptionMatcher(CommandPropMatcher);
    }

    /// <summary>
    /// Creates a matcher for PgsEmtpyStat.
    /// </summary>
    /// <param name="SemicolonPropMatcher">The matcher for Semicolon.</param>
    /// <returns>The new matcher.</returns>
    public virtual IMatcher CreatePgsEmtpyStatMatcher(OptionMatcher SemicolonPropMatcher)
    {
        return new MatcherProcessor.PgsEmtpyStatMatcher(SemicolonPropMatcher);
    }

    /// <summary>
    /// Creates a matcher for PgsStatWithTermination.
    /// </summary>
    /// <param name="StatPropMatcher">The matcher for Stat.</param>
    /// <param name="SemicolonPropMatcher">The matcher for Semicolon.</param>
    /// <returns>The new matcher.</returns>
    public virtual IMatcher CreatePgsStatWithTerminationMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
    {
        return new MatcherProcessor.PgsStatWithTerminationMatcher(StatPropMatcher, SemicolonPropMatcher);
    }

    /// <summary>
    /// Creates a matcher for PgsUnit.
    /// </summary>
    /// <param name="StatsPropMatcher">The matcher for Stats.</param>
    /// <returns>The new matcher.</returns>
    public virtual IMatcher CreatePgsUnitMatcher(ISeqMatcher<IScriptStat> StatsPropMatcher)
    {
        return new MatcherProcessor.PgsUnitMatcher(StatsPropMatcher);
    }
}

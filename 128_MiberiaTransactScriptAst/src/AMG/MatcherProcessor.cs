/*
 * Turns pattern nodes of the T-SQL script tree into matcher objects and runs those matchers
 * against real nodes. The constructor fills the inherited functions table so that each node-type
 * constant leads to its Prepare method. A Prepare method casts the pattern node, builds matchers
 * for its properties through base-class helpers, and asks Factory for the nested matcher class of
 * that type. Each matcher has three parts: Match, which stops at the first failing property;
 * MultiMatchCompound, which lazily threads a running result through every property and yields each
 * combination; and GenerateMatchinePattern, which writes the pattern out as text.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Miberia.Transact.Script.Ast.AMG;

[ExcludeFromCodeCoverage]
public abstract class MatcherProcessor : BaseMatcherProcessor
{
    #region Matcher Preparation

    /// <summary>
    /// Public and replaceable, so a caller or subclass can set a factory whose overridden Create
    /// methods return other matcher classes; every Prepare method here builds its matcher through
    /// it.
    /// </summary>
    public ASTMatcherFactory Factory = new ASTMatcherFactory();

    public MatcherProcessor() {
        // The table has ten slots and only five are filled here; an unfilled slot stays null.
        functions = new Func<ICompound, IPrepareContext, IMatcher>[10];
        functions[TSqlsConstants.Batch] = PrepareBatchMatcher;
        functions[TSqlsConstants.EmptyStat] = PrepareEmptyStatMatcher;
        functions[TSqlsConstants.Go] = PrepareGoMatcher;
        functions[TSqlsConstants.Stat] = PrepareStatMatcher;
        functions[TSqlsConstants.Unit] = PrepareUnitMatcher;
    }

    /// <summary>
    /// The cast throws InvalidCastException if xP is not a TSqlsBatch, so each table entry must
    /// stay paired with its own constant. Both list properties become sequence matchers, Statements
    /// first, then Go.
    /// </summary>
    public virtual IMatcher PrepareBatchMatcher(ICompound xP, IPrepareContext ctxt) {
        var node = (TSqlsBatch)xP;
        return Factory.CreateTSqlsBatchMatcher(
            PrepareCompoundSequenceTypeMatcher(node.Statements, ctxt),
            PrepareCompoundSequenceTypeMatcher(node.Go, ctxt)
            );
    }

    /// <summary>
    /// Matches a TSqlsBatch whose Statements list and Go list both satisfy their sequence matchers.
    /// </summary>
    public class TSqlsBatchMatcher : BaseTypeMatcher
    {
        ISeqMatcher<IScriptStat> StatementsPropMatcher;
        ISeqMatcher<TSqlsGo> GoPropMatcher;

        public TSqlsBatchMatcher(
            ISeqMatcher<IScriptStat> StatementsPropMatcher,
            ISeqMatcher<TSqlsGo> GoPropMatcher
            ) : base()
        {
            this.StatementsPropMatcher = StatementsPropMatcher;
            this.GoPropMatcher = GoPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (!(compound is TSqlsBatch))
                return MatchResult.Fail;

            var node = (TSqlsBatch)compound;

            // Starts from a success and folds in each property result with Combine; a failing
            // result is returned as it is, so later properties are not tried.
            var ret = new MatchResult(true);
            var rb = StatementsPropMatcher.Match(0, node.Statements);
            if (!rb.Success)
                return rb;
            ret = ret.Combine(rb);

            rb = GoPropMatcher.Match(0, node.Go);
            if (!rb.Success)
                return rb;
            ret = ret.Combine(rb);

            return ret;
        }

        /// <summary>
        /// Backtracking form: each result of the Statements matcher, built on currBs, seeds a full
        /// run of the Go matcher. So a batch whose Statements match two ways and whose Go list
        /// matches one way yields two results. A node of another type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ret = currBs;

            if (!(compound is TSqlsBatch))
                yield break;

            var node = (TSqlsBatch)compound;

            foreach (var rb1 in StatementsPropMatcher.MultiMatch(0, node.Statements, ret, ctxt))
            {
                // Reset on each outer pass, so the Go matcher always starts from the current
                // Statements result and not from a Go result left by the previous pass.
                ret = rb1;
                foreach (var rb2 in GoPropMatcher.MultiMatch(0, node.Go, ret, ctxt))
                {
                    ret = rb2;
                    yield return ret;
                }
            }
        }

        /// <summary>
        /// Writes, for example, (TSqlsBatch _: ((@`_.Statements` :S)&amp;(@`_.Go` :G))), where S
        /// and G are the text the two sequence matchers append; &amp; joins the property clauses.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("TSqlsBatch _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Statements` :");
            StatementsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Go` :");
            GoPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// The termination option is given an atom matcher only when the pattern node has a termination
    /// value; otherwise null is passed.
    /// </summary>
    public virtual IMatcher PrepareEmptyStatMatcher(ICompound xP, IPrepareContext ctxt) {
        var node = (TSqlsEmptyStat)xP;
        return Factory.CreateTSqlsEmptyStatMatcher(
            PrepareOptionTypeMatcher(
                false,
                node.Termination.HasValue ? PrepareAtomValueMatcher(node.Termination.Value, ctxt) : null
                )
            );
    }

    /// <summary>
    /// Matches a TSqlsEmptyStat on its optional termination alone.
    /// </summary>
    public class TSqlsEmptyStatMatcher : BaseTypeMatcher
    {
        OptionMatcher TerminationPropMatcher;

        public TSqlsEmptyStatMatcher(
            OptionMatcher TerminationPropMatcher
            ) : base()
        {
            this.TerminationPropMatcher = TerminationPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (!(compound is TSqlsEmptyStat))
                return MatchResult.Fail;

            var node = (TSqlsEmptyStat)compound;

            var ret = new MatchResult(true);

            IMatchResult rb;
            // Three cases. If the node has a termination and the option is Specified, the atom
            // matcher decides. If neither holds, the match succeeds. If exactly one holds, it
            // fails; for example, a node with a termination fails against an option that is not
            // Specified.
            if (node.Termination.HasValue && TerminationPropMatcher.Specified)
                rb = TerminationPropMatcher.Matcher.MatchAtom(node.Termination.Value);
            else if (!node.Termination.HasValue && !TerminationPropMatcher.Specified)
                rb = new MatchResult(true);
            else rb = MatchResult.Fail;
            if (!rb.Success)
                return rb;
            ret = ret.Combine(rb);

            return ret;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ret = currBs;

            if (!(compound is TSqlsEmptyStat))
                yield break;

            var node = (TSqlsEmptyStat)compound;

            IEnumerable<IMatchResult> rbs;
            // Same three cases as Match: the mismatched case yields nothing, and the case with no
            // termination passes ret through unchanged as its single result.
            if (node.Termination.HasValue && TerminationPropMatcher.Specified)
                rbs = TerminationPropMatcher.Matcher.MultiMatchAtom(node.Termination.Value, ret, ctxt);
            else if (!node.Termination.HasValue && !TerminationPropMatcher.Specified)
                rbs = MatchResult.SingleElementSequence(ret);
            else yield break;
            foreach (var rb in rbs)
            {
                ret = rb;
                yield return ret;
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("TSqlsEmptyStat _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Termination` :");
            TerminationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// The pattern node has no properties to compile, so the cast is the only use of it.
    /// </summary>
    public virtual IMatcher PrepareGoMatcher(ICompound xP, IPrepareContext ctxt) {
        var node = (TSqlsGo)xP;
        return Factory.CreateTSqlsGoMatcher();
    }

    /// <summary>
    /// Accepts any TSqlsGo; there is nothing below it to compare.
    /// </summary>
    public class TSqlsGoMatcher : BaseTypeMatcher
    {
        public TSqlsGoMatcher() : base()
        {
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (!(compound is TSqlsGo))
                return MatchResult.Fail;

            var node = (TSqlsGo)compound;

            var ret = new MatchResult(true);

            return ret;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ret = currBs;

            if (!(compound is TSqlsGo))
                yield break;

            var node = (TSqlsGo)compound;

            // Yields currBs unchanged exactly once and adds no bindings.
            yield return ret;
        }

        /// <summary>
        /// Writes just (TSqlsGo _).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("TSqlsGo _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// The statement becomes a general type matcher for whatever node it holds, and the termination
    /// is compiled as in the empty-statement case.
    /// </summary>
    public virtual IMatcher PrepareStatMatcher(ICompound xP, IPrepareContext ctxt) {
        var node = (TSqlsStat)xP;
        return Factory.CreateTSqlsStatMatcher(
            PrepareTypeMatcher(node.Statement, ctxt),
            PrepareOptionTypeMatcher(
                false,
                node.Termination.HasValue ? PrepareAtomValueMatcher(node.Termination.Value, ctxt) : null
                )
            );
    }

    public class TSqlsStatMatcher : BaseTypeMatcher
    {
        IMatcher StatementPropMatcher;
        OptionMatcher TerminationPropMatcher;

        public TSqlsStatMatcher(
            IMatcher StatementPropMatcher,
            OptionMatcher TerminationPropMatcher
            ) : base()
        {
            this.StatementPropMatcher = StatementPropMatcher;
            this.TerminationPropMatcher = TerminationPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (!(compound is TSqlsStat))
                return MatchResult.Fail;

            var node = (TSqlsStat)compound;

            var ret = new MatchResult(true);
            // The statement is matched before the termination, so a failing statement returns
            // before the termination is looked at.
            var rb = StatementPropMatcher.MatchCompound(node.Statement);
            if (!rb.Success)
                return rb;
            ret = ret.Combine(rb);

            if (node.Termination.HasValue && TerminationPropMatcher.Specified)
                rb = TerminationPropMatcher.Matcher.MatchAtom(node.Termination.Value);
            else if (!node.Termination.HasValue && !TerminationPropMatcher.Specified)
                rb = new MatchResult(true);
            else rb = MatchResult.Fail;
            if (!rb.Success)
                return rb;
            ret = ret.Combine(rb);

            return ret;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ret = currBs;

            if (!(compound is TSqlsStat))
                yield break;

            var node = (TSqlsStat)compound;

            // For each way the inner statement matches, the termination is then matched starting
            // from that result.
            foreach (var rb1 in StatementPropMatcher.MultiMatchCompound(node.Statement, ret, ctxt))
            {
                ret = rb1;
                IEnumerable<IMatchResult> rbs;
                // The termination test does not depend on rb1, so in the mismatched case the break
                // fires on the first pass and nothing is yielded at all.
                if (node.Termination.HasValue && TerminationPropMatcher.Specified)
                    rbs = TerminationPropMatcher.Matcher.MultiMatchAtom(node.Termination.Value, ret, ctxt);
                else if (!node.Termination.HasValue && !TerminationPropMatcher.Specified)
                    rbs = MatchResult.SingleElementSequence(ret);
                else break;
                foreach (var rb in rbs)
                {
                    ret = rb;
                    yield return ret;
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("TSqlsStat _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Statement` :");
            StatementPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Termination` :");
            TerminationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// A unit is compiled from its Batches list alone.
    /// </summary>
    public virtual IMatcher PrepareUnitMatcher(ICompound xP, IPrepareContext ctxt) {
        var node = (TSqlsUnit)xP;
        return Factory.CreateTSqlsUnitMatcher(
            PrepareCompoundSequenceTypeMatcher(node.Batches, ctxt)
            );
    }

    public class TSqlsUnitMatcher : BaseTypeMatcher
    {
        ISeqMatcher<TSqlsBatch> BatchesPropMatcher;

        public TSqlsUnitMatcher(
            ISeqMatcher<TSqlsBatch> BatchesPropMatcher
            ) : base()
        {
            this.BatchesPropMatcher = BatchesPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (!(compound is TSqlsUnit))
                return MatchResult.Fail;

            var node = (TSqlsUnit)compound;

            var ret = new MatchResult(true);
            var rb = BatchesPropMatcher.Match(0, node.Batches);
            if (!rb.Success)
                return rb;
            ret = ret.Combine(rb);

            return ret;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ret = currBs;

            if (!(compound is TSqlsUnit))
                yield break;

            var node = (TSqlsUnit)compound;

            // Each result of the batches sequence matcher is passed on as it arrives, in the order
            // that matcher produces it.
            foreach (var rb1 in BatchesPropMatcher.MultiMatch(0, node.Batches, ret, ctxt))
            {
                ret = rb1;
                yield return ret;
            }
        }

        /// <summary>
        /// Writes (TSqlsUnit _: ((@`_.Batches` :B))), with B taken from the batches matcher.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("TSqlsUnit _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Batches` :");
            BatchesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion

}

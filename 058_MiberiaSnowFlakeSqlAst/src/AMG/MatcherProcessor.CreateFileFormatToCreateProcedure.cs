/*
 * Matches Snowflake-style statement AST nodes (file format, aggregate option, call,
 * called-on-null-input, function and procedure creation) against patterns assembled from
 * per-property sub-matchers. Each type matcher first checks the node's runtime type and then walks
 * the node's properties in a fixed order, delegating each one to the sub-matcher handed in for it.
 * Match chains one result per property and stops at the first failure. MultiMatchCompound nests
 * one enumeration per property, so every combination of alternative bindings comes out, threaded
 * through a running result. GenerateMatchinePattern writes the same structure back as pattern
 * text, with properties in that same order.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    #region createFileFormatMatcher

    /// <summary>
    /// Matcher para tipo SfCreateFileFormat
    /// </summary>
    public partial class SfCreateFileFormatMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Yields every binding that matches this node, or nothing if it is not an
        /// SfCreateFileFormat. Properties are tried in the order OrReplace, Temporary, IfNotExist,
        /// Name, Options. Each level enumerates the alternatives of its sub-matcher, starting from
        /// the binding produced by the level above. Only the innermost level yields, so each result
        /// has passed all five properties.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {

            // Running binding. Each loop level overwrites it with its current alternative before
            // calling the next sub-matcher, so deeper properties extend the binding chosen above
            // them.
            var currentResult = currBs;
            if (compound is SfCreateFileFormat compObj)
            {
                IEnumerable<IMatchResult> t1;
                IEnumerable<IMatchResult> t2;
                IEnumerable<IMatchResult> t3;
                // An optional property matches only when the node value and the pattern agree on
                // presence. If both are present, the inner matcher decides. If both are absent,
                // the binding passes through unchanged. If only one side has it, the match fails.
                if (compObj.OrReplace.HasValue && this.OrReplacePropMatcher.Specified)
                {
                    t1 = this.OrReplacePropMatcher.Matcher.MultiMatchCompound(compObj.OrReplace.Value, currentResult, ctxt);
                }
                else if (!compObj.OrReplace.HasValue && !this.OrReplacePropMatcher.Specified)
                {
                    // Wraps the unchanged binding as a one-item sequence, so the foreach below
                    // runs exactly once when the property is absent on both sides.
                    t1 = MatchResult.SingleElementSequence(currentResult);
                }
                else
                {
                    // The presence check depends only on the node and this matcher's
                    // configuration, not on the binding. Stopping the whole enumeration therefore
                    // loses no result that another branch could have produced.
                    yield break;
                }
                // Nested foreach over lazy sequences gives backtracking. Once an inner level is
                // exhausted, the outer level moves to its next alternative and the inner
                // sub-matchers run again from that binding.
                foreach (var bs1 in t1)
                {
                    currentResult = bs1;
                    if (compObj.Temporary.HasValue && this.TemporaryPropMatcher.Specified)
                    {
                        t2 = this.TemporaryPropMatcher.Matcher.MultiMatchAtom(compObj.Temporary.Value, currentResult, ctxt);
                    }
                    else if (!compObj.Temporary.HasValue && !this.TemporaryPropMatcher.Specified)
                    {
                        t2 = MatchResult.SingleElementSequence(currentResult);
                    }
                    else
                    {
                        // Leaves the OrReplace loop. Nothing follows that loop in the method, so
                        // the enumeration ends here, just as it does in the yield break branches.
                        break;
                    }
                    foreach (var bs2 in t2)
                    {
                        currentResult = bs2;
                        if (compObj.IfNotExist.HasValue && this.IfNotExistPropMatcher.Specified)
                        {
                            t3 = this.IfNotExistPropMatcher.Matcher.MultiMatchCompound(compObj.IfNotExist.Value, currentResult, ctxt);
                        }
                        else if (!compObj.IfNotExist.HasValue && !this.IfNotExistPropMatcher.Specified)
                        {
                            t3 = MatchResult.SingleElementSequence(currentResult);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (var bs3 in t3)
                        {
                            currentResult = bs3;
                            // Name has no presence check, so a name sub-matcher is always
                            // consulted and may itself yield several bindings.
                            foreach (var bs4 in this.NamePropMatcher.MultiMatchCompound(compObj.Name, currentResult, ctxt))
                            {
                                currentResult = bs4;
                                // The Options list is matched as a sequence starting at position
                                // 0. Each way the sequence pattern fits the list gives a separate
                                // binding.
                                foreach (var bs5 in this.OptionsPropMatcher.MultiMatch(0, compObj.Options, currentResult, ctxt))
                                {
                                    currentResult = bs5;
                                    // A binding is emitted only once it has passed all five
                                    // properties. For example, two OrReplace alternatives and
                                    // three Options alternatives, with the others single, give six
                                    // results.
                                    yield return currentResult;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the pattern text in the same property order that matching uses. Each property
        /// becomes a group of the form (@`_.Prop` :sub-pattern), and the groups are joined by
        /// &amp;. The whole is wrapped as (SfCreateFileFormat _: (...)), where _ names the node
        /// that the property paths refer to.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {

            builder.Append("(");
            builder.Append("SfCreateFileFormat _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.OrReplace` :");
            // The sub-matcher writes its own pattern text directly into the same builder, so
            // nested patterns come out inline.
            this.OrReplacePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Temporary` :");
            this.TemporaryPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.IfNotExist` :");
            this.IfNotExistPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            this.NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Options` :");
            this.OptionsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // Closes the group that holds all the property groups.
            builder.Append(")");
            // Closes the outer group opened with the type name.
            builder.Append(")");
        }
    }

    #endregion // createFileFormatMatcher

    #region aggregateOptionMatcher

    /// <summary>
    /// Matcher para tipo SfAggregateOption
    /// </summary>
    public class SfAggregateOptionMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Takes no sub-matchers, because this matcher tests only the node type.
        /// </summary>
        public SfAggregateOptionMatcher() : base()
        {
        }

        /// <summary>
        /// Succeeds with an empty successful result for any SfAggregateOption and fails for any
        /// other node. No property is inspected, so nothing is bound.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {

            IMatchResult currentResult;
            if (compound is SfAggregateOption compObj)
            {
                currentResult = new MatchResult(true);
                return currentResult;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// For a matching node, yields the incoming binding unchanged exactly once. For any other
        /// node, yields nothing, so an outer enumeration drops that branch.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {

            var currentResult = currBs;
            if (compound is SfAggregateOption compObj)
            {
                yield return currentResult;
            }
        }

        /// <summary>
        /// The pattern has no property section, only the type name and the node placeholder:
        /// (SfAggregateOption _).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {

            builder.Append("(");
            builder.Append("SfAggregateOption _");
            builder.Append(")");
        }
    }

    #endregion // aggregateOptionMatcher

    #region callMatcher

    /// <summary>
    /// Matcher para tipo SfCall
    /// </summary>
    public class SfCallMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Matcher for the node's RoutineInvocation. It is required, so it has no presence check.
        /// </summary>
        private IMatcher RoutineInvocationPropMatcher;
        /// <summary>
        /// Sequence matcher for the IntoTargets expression list, applied from position 0.
        /// </summary>
        private ISeqMatcher<SqlExpr> IntoTargetsPropMatcher;

        public SfCallMatcher(
            IMatcher RoutineInvocationPropMatcher,
            ISeqMatcher<SqlExpr> IntoTargetsPropMatcher
        )
        {
            this.RoutineInvocationPropMatcher = RoutineInvocationPropMatcher;
            this.IntoTargetsPropMatcher = IntoTargetsPropMatcher;
        }

        /// <summary>
        /// Checks the RoutineInvocation first and then the IntoTargets. Successful sub-results are
        /// folded into one result with Combine, starting from an empty success.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {

            IMatchResult currentResult;
            if (compound is SfCall compObj)
            {
                currentResult = new MatchResult(true);
                // This single-result path takes no incoming binding or context, unlike
                // MultiMatchCompound.
                var localBs1 = this.RoutineInvocationPropMatcher.MatchCompound(compObj.RoutineInvocation);
                if (!localBs1.Success)
                {
                    // Returns the failing sub-result itself rather than a generic failure, and
                    // IntoTargets is then never examined.
                    return localBs1;
                }
                else
                {
                    // Combine builds a new accumulated result, and the merged value replaces the
                    // running one.
                    currentResult = currentResult.Combine(localBs1);
                }
                // Position 0 makes the sequence pattern start at the first element of IntoTargets.
                var localBs2 = this.IntoTargetsPropMatcher.Match(0, compObj.IntoTargets);
                if (!localBs2.Success)
                {
                    return localBs2;
                }
                else
                {
                    currentResult = currentResult.Combine(localBs2);
                }
            }
            else
            {
                // Any node that is not an SfCall fails without consulting either sub-matcher.
                currentResult = MatchResult.Fail;
            }
            return currentResult;
        }

        /// <summary>
        /// Enumerates the RoutineInvocation alternatives and, for each, the IntoTargets
        /// alternatives from that binding. The output is their cross product, and it is empty for a
        /// node of another type.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {

            var currentResult = currBs;
            if (compound is SfCall compObj)
            {
                foreach (var bs1 in this.RoutineInvocationPropMatcher.MultiMatchCompound(compObj.RoutineInvocation, currentResult, ctxt))
                {
                    currentResult = bs1;
                    foreach (var bs2 in this.IntoTargetsPropMatcher.MultiMatch(0, compObj.IntoTargets, currentResult, ctxt))
                    {
                        currentResult = bs2;
                        yield return currentResult;
                    }
                }
            }
        }

        /// <summary>
        /// Produces (SfCall _: ((@`_.RoutineInvocation` :...)&amp;(@`_.IntoTargets` :...))),
        /// keeping the matching order of the two properties.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {

            builder.Append("(");
            builder.Append("SfCall _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.RoutineInvocation` :");
            this.RoutineInvocationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.IntoTargets` :");
            this.IntoTargetsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    #endregion // callMatcher

    #region calledOnNullInputMatcher

    /// <summary>
    /// Matcher para tipo SfCalledOnNullInput
    /// </summary>
    public class SfCalledOnNullInputMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Takes no sub-matchers, because this matcher tests only the node type.
        /// </summary>
        public SfCalledOnNullInputMatcher() : base()
        {
        }

        /// <summary>
        /// Accepts any SfCalledOnNullInput without binding anything and fails for any other node.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {

            IMatchResult currentResult;
            if (compound is SfCalledOnNullInput compObj)
            {
                currentResult = new MatchResult(true);
                return currentResult;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// Passes the incoming binding through once for the right node type and yields nothing
        /// otherwise.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {

            var currentResult = currBs;
            if (compound is SfCalledOnNullInput compObj)
            {
                yield return currentResult;
            }
        }

        /// <summary>
        /// Writes only the type name and node placeholder, since the type has no properties to
        /// constrain.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {

            builder.Append("(");
            builder.Append("SfCalledOnNullInput _");
            builder.Append(")");
        }
    }

    #endregion // calledOnNullInputMatcher

    #region createFunctionMatcher

    /// <summary>
    /// Matcher para tipo SfCreateFunction
    /// </summary>
    public class SfCreateFunctionMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// FunctionStart and SchemaQualifiedRoutineName are plain IMatchers and are always checked.
        /// </summary>
        private IMatcher FunctionStartPropMatcher;
        private IMatcher SchemaQualifiedRoutineNamePropMatcher;
        /// <summary>
        /// Optional clauses use OptionMatcher. Its Specified flag says whether the pattern expects
        /// the clause, and Matcher holds the matcher for the clause value.
        /// </summary>
        private OptionMatcher ParameterListPropMatcher;
        private OptionMatcher ReturnsClausePropMatcher;
        /// <summary>
        /// Matches the Specs list of routine characteristics as a sequence from position 0.
        /// </summary>
        private ISeqMatcher<ISqlRoutineCharacteristic> SpecsPropMatcher;
        private OptionMatcher CommentClausePropMatcher;
        private OptionMatcher CallerOrOwnerPropMatcher;
        private OptionMatcher DispathClausePropMatcher;
        private OptionMatcher BodyPropMatcher;

        /// <summary>
        /// The nine sub-matchers are stored as given and are used in this parameter order by all
        /// three methods below.
        /// </summary>
        public SfCreateFunctionMatcher(
            IMatcher FunctionStartPropMatcher,
            IMatcher SchemaQualifiedRoutineNamePropMatcher,
            OptionMatcher ParameterListPropMatcher,
            OptionMatcher ReturnsClausePropMatcher,
            ISeqMatcher<ISqlRoutineCharacteristic> SpecsPropMatcher,
            OptionMatcher CommentClausePropMatcher,
            OptionMatcher CallerOrOwnerPropMatcher,
            OptionMatcher DispathClausePropMatcher,
            OptionMatcher BodyPropMatcher
        )
        {
            this.FunctionStartPropMatcher = FunctionStartPropMatcher;
            this.SchemaQualifiedRoutineNamePropMatcher = SchemaQualifiedRoutineNamePropMatcher;
            this.ParameterListPropMatcher = ParameterListPropMatcher;
            this.ReturnsClausePropMatcher = ReturnsClausePropMatcher;
            this.SpecsPropMatcher = SpecsPropMatcher;
            this.CommentClausePropMatcher = CommentClausePropMatcher;
            this.CallerOrOwnerPropMatcher = CallerOrOwnerPropMatcher;
            this.DispathClausePropMatcher = DispathClausePropMatcher;
            this.BodyPropMatcher = BodyPropMatcher;
        }

        /// <summary>
        /// Checks nine properties in a fixed order and returns at the first failure. Mandatory
        /// properties go straight to their sub-matcher. The six optional clauses first go through a
        /// presence check that yields success, failure or a delegated result. A successful result
        /// is the Combine of all nine sub-results.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {

            IMatchResult currentResult;
            if (compound is SfCreateFunction compObj)
            {
                // Starts from an empty success, so Combine can fold in each property result as it
                // arrives.
                currentResult = new MatchResult(true);
                IMatchResult localBs1;
                IMatchResult localBs2;
                IMatchResult localBs3;
                IMatchResult localBs4;
                IMatchResult localBs5;
                IMatchResult localBs6;
                IMatchResult localBs7;
                IMatchResult localBs8;
                IMatchResult localBs9;
                localBs1 = this.FunctionStartPropMatcher.MatchCompound(compObj.FunctionStart);
                if (!localBs1.Success)
                {
                    return localBs1;
                }
                else
                {
                    currentResult = currentResult.Combine(localBs1);
                }
                localBs2 = this.SchemaQualifiedRoutineNamePropMatcher.MatchCompound(compObj.SchemaQualifiedRoutineName);
                if (!localBs2.Success)
                {
                    return localBs2;
                }
                else
                {
                    currentResult = currentResult.Combine(localBs2);
                }
                // A presence mismatch makes localBs3 a failure, which the check below returns.
                // This keeps the one exit path shared by all properties.
                if (compObj.ParameterList.HasValue && this.ParameterListPropMatcher.Specified)
                {
                    localBs3 = this.ParameterListPropMatcher.Matcher.MatchCompound(compObj.ParameterList.Value);
                }
                else if (!compObj.ParameterList.HasValue && !this.ParameterListPropMatcher.Specified)
                {
                    // The clause is absent and the pattern does not ask for it, which counts as a
                    // success with nothing to bind.
                    localBs3 = new MatchResult(true);
                }
                else
                {
                    // The clause is present on only one side, for example a ParameterList in the
                    // node but none in the pattern, so the match fails.
                    localBs3 = MatchResult.Fail;
                }
                if (!localBs3.Success)
                {
                    return localBs3;
                }
                else
                {
                    currentResult = currentResult.Combine(localBs3);
                }
                if (compObj.ReturnsClause.HasValue && this.ReturnsClausePropMatcher.Specified)
                {
                    localBs4 = this.ReturnsClausePropMatcher.Matcher.MatchCompound(compObj.ReturnsClause.Value);
                }
                else if (!compObj.ReturnsClause.HasValue && !this.ReturnsClausePropMatcher.Specified)
                {
                    localBs4 = new MatchResult(true);
                }
                else
                {
                    localBs4 = MatchResult.Fail;
                }
                if (!localBs4.Success)
                {
                    return localBs4;
                }
                else
                {
                    currentResult = currentResult.Combine(localBs4);
                }
                // Specs is the only list property here and goes to the sequence matcher from
                // position 0, with no presence check.
                localBs5 = this.SpecsPropMatcher.Match(0, compObj.Specs);
                if (!localBs5.Success)
                {
                    return localBs5;
                }
                else
                {
                    currentResult = currentResult.Combine(localBs5);
                }
                if (compObj.CommentClause.HasValue && this.CommentClausePropMatcher.Specified)
                {
                    localBs6 = this.CommentClausePropMatcher.Matcher.MatchCompound(compObj.CommentClause.Value);
                }
                else if (!compObj.CommentClause.HasValue && !this.CommentClausePropMatcher.Specified)
                {
                    localBs6 = new MatchResult(true);
                }
                else
                {
                    localBs6 = MatchResult.Fail;
                }
                if (!localBs6.Success)
                {
                    return localBs6;
                }
                else
                {
                    currentResult = currentResult.Combine(localBs6);
                }
                if (compObj.CallerOrOwner.HasValue && this.CallerOrOwnerPropMatcher.Specified)
                {
                    localBs7 = this.CallerOrOwnerPropMatcher.Matcher.MatchCompound(compObj.CallerOrOwner.Value);
                }
                else if (!compObj.CallerOrOwner.HasValue && !this.CallerOrOwnerPropMatcher.Specified)
                {
                    localBs7 = new MatchResult(true);
                }
                else
                {
                    localBs7 = MatchResult.Fail;
                }
                if (!localBs7.Success)
                {
                    return localBs7;
                }
                else
                {
                    currentResult = currentResult.Combine(localBs7);
                }
                if (compObj.DispathClause.HasValue && this.DispathClausePropMatcher.Specified)
                {
                    localBs8 = this.DispathClausePropMatcher.Matcher.MatchCompound(compObj.DispathClause.Value);
                }
                else if (!compObj.DispathClause.HasValue && !this.DispathClausePropMatcher.Specified)
                {
                    localBs8 = new MatchResult(true);
                }
                else
                {
                    localBs8 = MatchResult.Fail;
                }
                if (!localBs8.Success)
                {
                    return localBs8;
                }
                else
                {
                    currentResult = currentResult.Combine(localBs8);
                }
                if (compObj.Body.HasValue && this.BodyPropMatcher.Specified)
                {
                    localBs9 = this.BodyPropMatcher.Matcher.MatchCompound(compObj.Body.Value);
                }
                else if (!compObj.Body.HasValue && !this.BodyPropMatcher.Specified)
                {
                    localBs9 = new MatchResult(true);
                }
                else
                {
                    localBs9 = MatchResult.Fail;
                }
                if (!localBs9.Success)
                {
                    return localBs9;
                }
                else
                {
                    currentResult = currentResult.Combine(localBs9);
                }
            }
            else
            {
                currentResult = MatchResult.Fail;
            }
            // Holds either the combined result of all nine properties or MatchResult.Fail for a
            // node that is not an SfCreateFunction. Early returns hand back the failing sub-result
            // instead.
            return currentResult;
        }

        /// <summary>
        /// Nests one enumeration per property, in the same order as Match, and yields only from the
        /// ninth level. The number of results is the product of the alternatives at each level. For
        /// example, two FunctionStart bindings times three Specs bindings, with the other levels
        /// single, give six results. A mismatch in any optional clause ends the enumeration.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {

            var currentResult = currBs;
            if (compound is SfCreateFunction compObj)
            {
                // Sequence variables are needed only for the optional clauses. The mandatory
                // levels iterate their sub-matcher's output directly.
                IEnumerable<IMatchResult> t3;
                IEnumerable<IMatchResult> t4;
                IEnumerable<IMatchResult> t6;
                IEnumerable<IMatchResult> t7;
                IEnumerable<IMatchResult> t8;
                IEnumerable<IMatchResult> t9;
                foreach (var bs1 in this.FunctionStartPropMatcher.MultiMatchCompound(compObj.FunctionStart, currentResult, ctxt))
                {
                    currentResult = bs1;
                    foreach (var bs2 in this.SchemaQualifiedRoutineNamePropMatcher.MultiMatchCompound(compObj.SchemaQualifiedRoutineName, currentResult, ctxt))
                    {
                        currentResult = bs2;
                        // The check runs once per alternative of the enclosing levels, but its
                        // outcome depends only on the node and the configuration, so every pass
                        // gives the same decision.
                        if (compObj.ParameterList.HasValue && this.ParameterListPropMatcher.Specified)
                        {
                            t3 = this.ParameterListPropMatcher.Matcher.MultiMatchCompound(compObj.ParameterList.Value, currentResult, ctxt);
                        }
                        else if (!compObj.ParameterList.HasValue && !this.ParameterListPropMatcher.Specified)
                        {
                            t3 = MatchResult.SingleElementSequence(currentResult);
                        }
                        else
                        {
                            // The first time a presence mismatch is reached, nothing has been
                            // yielded yet, so the method yields no results at all.
                            yield break;
                        }
                        foreach (var bs3 in t3)
                        {
                            currentResult = bs3;
                            if (compObj.ReturnsClause.HasValue && this.ReturnsClausePropMatcher.Specified)
                            {
                                t4 = this.ReturnsClausePropMatcher.Matcher.MultiMatchCompound(compObj.ReturnsClause.Value, currentResult, ctxt);
                            }
                            else if (!compObj.ReturnsClause.HasValue && !this.ReturnsClausePropMatcher.Specified)
                            {
                                t4 = MatchResult.SingleElementSequence(currentResult);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (var bs4 in t4)
                            {
                                currentResult = bs4;
                                // Each way the Specs sequence pattern fits the list continues the
                                // search with its own binding.
                                foreach (var bs5 in this.SpecsPropMatcher.MultiMatch(0, compObj.Specs, currentResult, ctxt))
                                {
                                    currentResult = bs5;
                                    if (compObj.CommentClause.HasValue && this.CommentClausePropMatcher.Specified)
                                    {
                                        t6 = this.CommentClausePropMatcher.Matcher.MultiMatchCompound(compObj.CommentClause.Value, currentResult, ctxt);
                                    }
                                    else if (!compObj.CommentClause.HasValue && !this.CommentClausePropMatcher.Specified)
                                    {
                                        t6 = MatchResult.SingleElementSequence(currentResult);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var bs6 in t6)
                                    {
                                        currentResult = bs6;
                                        if (compObj.CallerOrOwner.HasValue && this.CallerOrOwnerPropMatcher.Specified)
                                        {
                                            t7 = this.CallerOrOwnerPropMatcher.Matcher.MultiMatchCompound(compObj.CallerOrOwner.Value, currentResult, ctxt);
                                        }
                                        else if (!compObj.CallerOrOwner.HasValue && !this.CallerOrOwnerPropMatcher.Specified)
                                        {
                                            t7 = MatchResult.SingleElementSequence(currentResult);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (var bs7 in t7)
                                        {
                                            currentResult = bs7;
                                            if (compObj.DispathClause.HasValue && this.DispathClausePropMatcher.Specified)
                                            {
                                                t8 = this.DispathClausePropMatcher.Matcher.MultiMatchCompound(compObj.DispathClause.Value, currentResult, ctxt);
                                            }
                                            else if (!compObj.DispathClause.HasValue && !this.DispathClausePropMatcher.Specified)
                                            {
                                                t8 = MatchResult.SingleElementSequence(currentResult);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (var bs8 in t8)
                                            {
                                                currentResult = bs8;
                                                if (compObj.Body.HasValue && this.BodyPropMatcher.Specified)
                                                {
                                                    t9 = this.BodyPropMatcher.Matcher.MultiMatchCompound(compObj.Body.Value, currentResult, ctxt);
                                                }
                                                else if (!compObj.Body.HasValue && !this.BodyPropMatcher.Specified)
                                                {
                                                    // Body is the last property, so both being absent
                                                    // hands the running binding straight to the final
                                                    // loop.
                                                    t9 = MatchResult.SingleElementSequence(currentResult);
                                                }
                                                else
                                                {
                                                    // A mismatch at the last optional clause still
                                                    // discards every binding built by the eight levels
                                                    // above.
                                                    yield break;
                                                }
                                                foreach (var bs9 in t9)
                                                {
                                                    currentResult = bs9;
                                                    // Each emitted binding has passed all nine
                                                    // properties along one path of alternatives.
                                                    yield return currentResult;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes (SfCreateFunction _: (...)) with nine &amp;-joined property groups, in the same
        /// order used for matching, each delegating its text to its sub-matcher.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {

            builder.Append("(");
            builder.Append("SfCreateFunction _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.FunctionStart` :");
            this.FunctionStartPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.SchemaQualifiedRoutineName` :");
            this.SchemaQualifiedRoutineNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ParameterList` :");
            this.ParameterListPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ReturnsClause` :");
            this.ReturnsClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Specs` :");
            this.SpecsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.CommentClause` :");
            this.CommentClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.CallerOrOwner` :");
            this.CallerOrOwnerPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.DispathClause` :");
            this.DispathClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Body` :");
            this.BodyPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    #endregion // createFunctionMatcher

    #region createProcedureMatcher

    /// <summary>
    /// Matcher para tipo SfCreateProcedure
    /// </summary>
    public partial class SfCreateProcedureMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// ReturnsClause and RoutineBody are declared as IMatcher, while ParameterList,
        /// CommentClause and CallerOrOwner are OptionMatcher, so only those three carry a Specified
        /// flag.
        /// </summary>
        private IMatcher ProcedureStartPropMatcher;
        private IMatcher SchemaQualifiedRoutineNamePropMatcher;
        private OptionMatcher ParameterListPropMatcher;
        private IMatcher ReturnsClausePropMatcher;
        /// <summary>
        /// Sequence matcher for the procedure's routine characteristics list.
        /// </summary>
        private ISeqMatcher<ISqlRoutineCharacteristic> RoutineCharacteristicsPropMatcher;
        private OptionMatcher CommentClausePropMatcher;
        private OptionMatcher CallerOrOwnerPropMatcher;
        private IMatcher RoutineBodyPropMatcher;

        /// <summary>
        /// Stores the eight sub-matchers for the matching methods of this partial class to use.
        /// </summary>
        public SfCreateProcedureMatcher(
            IMatcher ProcedureStartPropMatcher,
            IMatcher SchemaQualifiedRoutineNamePropMatcher,
            OptionMatcher ParameterListPropMatcher,
            IMatcher ReturnsClausePropMatcher,
            ISeqMatcher<ISqlRoutineCharacteristic> RoutineCharacteristicsPropMatcher,
            OptionMatcher CommentClausePropMatcher,
            OptionMatcher CallerOrOwnerPropMatcher,
            IMatcher RoutineBodyPropMatcher
        )
        {
            this.ProcedureStartPropMatcher = ProcedureStartPropMatcher;
            this.SchemaQualifiedRoutineNamePropMatcher = SchemaQualifiedRoutineNamePropMatcher;
            this.ParameterListPropMatcher = ParameterListPropMatcher;
            this.ReturnsClausePropMatcher = ReturnsClausePropMatcher;
            this.RoutineCharacteristicsPropMatcher = RoutineCharacteristicsPropMatcher;
            this.CommentClausePropMatcher = CommentClausePropMatcher;
            this.CallerOrOwnerPropMatcher = CallerOrOwnerPropMatcher;
            this.RoutineBodyPropMatcher = RoutineBodyPropMatcher;
        }
    }

    #endregion // createProcedureMatcher
}
}

/*
 * Matchers that test Spark SQL syntax-tree nodes against a pattern, one nested class per node
 * type. Each class first checks the node's runtime type, then hands each property of the node to a
 * sub-matcher supplied through its constructor. Match gives a single result: it combines the
 * property results in a fixed order and stops at the first failure. MultiMatchCompound threads the
 * current bindings through nested enumerations and lazily yields every way all properties can
 * match together. GenerateMatchinePattern writes the same structure as text. Optional properties
 * go through an OptionMatcher and choice properties through a ChoiceMatcher's Kind, with the rules
 * described at each use.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;

using Miberia.Assessment.AssessmentMode;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Spark.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches a SparkWithSerdeProperties node whose Properties child satisfies the one
        /// sub-matcher held by this class.
        /// </summary>
        public class SparkWithSerdePropertiesMatcher : BaseTypeMatcher
        {
            #region Matchers
            /// <summary>
            /// Sub-matcher for the Properties child. It is set once by the constructor and shared
            /// by Match, MultiMatchCompound and pattern generation.
            /// </summary>
            private IMatcher PropertiesPropMatcher;
            #endregion Matchers
            public SparkWithSerdePropertiesMatcher(IMatcher PropertiesPropMatcher)
            {
                this.PropertiesPropMatcher = PropertiesPropMatcher;
            }
            /// <summary>
            /// A node of any other type gets MatchResult.Fail. Otherwise the result starts as a
            /// plain success and absorbs the Properties result through Combine, so a successful
            /// match carries whatever the sub-matcher produced.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SparkWithSerdeProperties)
                {
                    SparkWithSerdeProperties target = ((SparkWithSerdeProperties)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult subResult;
                    subResult = PropertiesPropMatcher.MatchCompound(target.Properties);
                    if ((subResult.Success == false))
                    {
                        // The failing sub-result is passed back as it is, rather than
                        // MatchResult.Fail, so the caller sees exactly what the sub-matcher
                        // reported.
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields one result for each way the Properties sub-matcher can extend currBs. A node
            /// of another type yields an empty sequence rather than a failure result, so callers
            /// see "no matches" instead of an explicit Fail.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is SparkWithSerdeProperties)
                {
                    SparkWithSerdeProperties target = ((SparkWithSerdeProperties)(compound));
                    foreach (IMatchResult r0 in PropertiesPropMatcher.MultiMatchCompound(target.Properties, result, ctxt))
                    {
                        result = r0;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// Writes the pattern text. If the Properties sub-matcher writes X, the output is
            /// "(SparkWithSerdeProperties _: ((@`_.Properties` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkWithSerdeProperties _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Properties` :");
                this.PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Same shape as the serde-properties matcher, applied to a SparkAlterViewOwnerTo node and
        /// its OwnerTo child.
        /// </summary>
        public class SparkAlterViewOwnerToMatcher : BaseTypeMatcher
        {
            #region Matchers
            /// <summary>
            /// Sub-matcher for the OwnerTo child. It is fixed at construction and used by all three
            /// members below.
            /// </summary>
            private IMatcher OwnerToPropMatcher;
            #endregion Matchers
            public SparkAlterViewOwnerToMatcher(IMatcher OwnerToPropMatcher)
            {
                this.OwnerToPropMatcher = OwnerToPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for any other node type. For a SparkAlterViewOwnerTo node,
            /// the outcome depends only on OwnerTo: its failing result is returned unchanged, and
            /// its successful result is combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SparkAlterViewOwnerTo)
                {
                    SparkAlterViewOwnerTo target = ((SparkAlterViewOwnerTo)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult subResult;
                    subResult = OwnerToPropMatcher.MatchCompound(target.OwnerTo);
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Each binding the OwnerTo sub-matcher produces from currBs is yielded in turn. A node
            /// of another type produces no results at all.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is SparkAlterViewOwnerTo)
                {
                    SparkAlterViewOwnerTo target = ((SparkAlterViewOwnerTo)(compound));
                    foreach (IMatchResult r0 in OwnerToPropMatcher.MultiMatchCompound(target.OwnerTo, result, ctxt))
                    {
                        result = r0;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// With an OwnerTo sub-matcher writing X, this produces "(SparkAlterViewOwnerTo _:
            /// ((@`_.OwnerTo` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkAlterViewOwnerTo _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OwnerTo` :");
                this.OwnerToPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SparkAnalyzeTable node on three properties, checked in the order Name,
        /// PartitionClause, ComputeStatistics. Later properties are never examined once an earlier
        /// one fails.
        /// </summary>
        public class SparkAnalyzeTableMatcher : BaseTypeMatcher
        {
            #region Matchers
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Optional-property matcher. Specified tells whether the pattern expects a partition
            /// clause, and its inner Matcher is consulted only when Specified is true.
            /// </summary>
            private OptionMatcher PartitionClausePropMatcher;
            private IMatcher ComputeStatisticsPropMatcher;
            #endregion Matchers
            public SparkAnalyzeTableMatcher(IMatcher NamePropMatcher, OptionMatcher PartitionClausePropMatcher, IMatcher ComputeStatisticsPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.PartitionClausePropMatcher = PartitionClausePropMatcher;
                this.ComputeStatisticsPropMatcher = ComputeStatisticsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SparkAnalyzeTable)
                {
                    SparkAnalyzeTable target = ((SparkAnalyzeTable)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult subResult;
                    // Name is checked first, so a name mismatch returns before either of the later
                    // properties is looked at.
                    subResult = NamePropMatcher.MatchCompound(target.Name);
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // Optional properties follow a three-way rule. If the node has the clause and
                    // the pattern specifies one, the decision goes to the inner matcher. If
                    // neither has it, the step succeeds trivially. If only one side has it, the
                    // step fails. Example: a table with a partition clause against a pattern that
                    // leaves it unspecified gets Fail, and ComputeStatistics is never checked.
                    if (target.PartitionClause.HasValue && PartitionClausePropMatcher.Specified)
                    {
                        subResult = PartitionClausePropMatcher.Matcher.MatchCompound(target.PartitionClause.Value);
                    }
                    else if (!target.PartitionClause.HasValue && !PartitionClausePropMatcher.Specified)
                    {
                        subResult = new MatchResult(true); //trivial match sucess
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // ComputeStatistics is a required property, so it goes straight to its
                    // sub-matcher with no option test.
                    subResult = ComputeStatisticsPropMatcher.MatchCompound(target.ComputeStatistics);
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// The loops are nested depth-first: for each Name binding, each PartitionClause
            /// binding built on it, and each ComputeStatistics binding built on that. The variable
            /// result is reassigned before each inner call, so every stage starts from the bindings
            /// its outer stage produced.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is SparkAnalyzeTable)
                {
                    SparkAnalyzeTable target = ((SparkAnalyzeTable)(compound));
                    foreach (IMatchResult r0 in NamePropMatcher.MultiMatchCompound(target.Name, result, ctxt))
                    {
                        result = r0;
                        global::System.Collections.Generic.IEnumerable<IMatchResult> subResult;
                        if (target.PartitionClause.HasValue && PartitionClausePropMatcher.Specified)
                        {
                            subResult = PartitionClausePropMatcher.Matcher.MultiMatchCompound(target.PartitionClause.Value, result, ctxt);
                        }
                        else if (!target.PartitionClause.HasValue && !PartitionClausePropMatcher.Specified)
                        {
                            // A one-element array holding the current bindings lets the
                            // absent/unspecified case continue along a single unchanged path into
                            // the ComputeStatistics stage.
                            subResult = new IMatchResult[] {result};
                        }
                        else
                        {
                            // The break leaves the Name loop completely. The presence mismatch
                            // depends only on the node and the option matcher, not on r0, so no
                            // later Name binding could get past this point either.
                            break;
                        }
                        foreach (IMatchResult r1 in subResult)
                        {
                            result = r1;
                            foreach (IMatchResult r2 in ComputeStatisticsPropMatcher.MultiMatchCompound(target.ComputeStatistics, result, ctxt))
                            {
                                result = r2;
                                yield return result;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Property parts are joined with "&amp;". With sub-patterns N, P and C the text is
            /// "(SparkAnalyzeTable _: ((@`_.Name` :N)&amp;(@`_.PartitionClause`
            /// :P)&amp;(@`_.ComputeStatistics` :C)))". How an unspecified option is written is left
            /// to the OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkAnalyzeTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitionClause` :");
                this.PartitionClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ComputeStatistics` :");
                this.ComputeStatisticsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SparkComputeStatistics node whose only property, ComputeStatisticsOption, is
        /// optional.
        /// </summary>
        public class SparkComputeStatisticsMatcher : BaseTypeMatcher
        {
            #region Matchers
            /// <summary>
            /// Holds whether the pattern expects a statistics option and, if so, the matcher for
            /// it.
            /// </summary>
            private OptionMatcher ComputeStatisticsOptionPropMatcher;
            #endregion Matchers
            public SparkComputeStatisticsMatcher(OptionMatcher ComputeStatisticsOptionPropMatcher)
            {
                this.ComputeStatisticsOptionPropMatcher = ComputeStatisticsOptionPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SparkComputeStatistics)
                {
                    SparkComputeStatistics target = ((SparkComputeStatistics)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult subResult;
                    // Same presence rule as the other optional properties. Both present means
                    // delegate, both absent means success, and a mismatch means Fail. Example: a
                    // node without an option against a pattern that specifies one fails here.
                    if (target.ComputeStatisticsOption.HasValue && ComputeStatisticsOptionPropMatcher.Specified)
                    {
                        subResult = ComputeStatisticsOptionPropMatcher.Matcher.MatchCompound(target.ComputeStatisticsOption.Value);
                    }
                    else if (!target.ComputeStatisticsOption.HasValue && !ComputeStatisticsOptionPropMatcher.Specified)
                    {
                        subResult = new MatchResult(true); //trivial match sucess
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Without a second property, each result of the option stage is yielded directly. The
            /// absent/unspecified case yields currBs exactly once.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is SparkComputeStatistics)
                {
                    SparkComputeStatistics target = ((SparkComputeStatistics)(compound));
                    global::System.Collections.Generic.IEnumerable<IMatchResult> subResult;
                    if (target.ComputeStatisticsOption.HasValue && ComputeStatisticsOptionPropMatcher.Specified)
                    {
                        subResult = ComputeStatisticsOptionPropMatcher.Matcher.MultiMatchCompound(target.ComputeStatisticsOption.Value, result, ctxt);
                    }
                    else if (!target.ComputeStatisticsOption.HasValue && !ComputeStatisticsOptionPropMatcher.Specified)
                    {
                        subResult = new IMatchResult[] {result};
                    }
                    else
                    {
                        // A presence mismatch ends the enumeration with no results, the
                        // multi-match counterpart of returning Fail.
                        yield break;
                    }
                    foreach (IMatchResult r0 in subResult)
                    {
                        result = r0;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// Produces "(SparkComputeStatistics _: ((@`_.ComputeStatisticsOption` :X)))" for an
            /// option pattern X.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkComputeStatistics _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ComputeStatisticsOption` :");
                this.ComputeStatisticsOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SparkComputeStatisticsOptions node whose NoscanForClause holds one of two
        /// alternatives, identified by a Kind number.
        /// </summary>
        public class SparkComputeStatisticsOptionsMatcher : BaseTypeMatcher
        {
            #region Matchers
            /// <summary>
            /// Choice matcher. Its Kind names the alternative the pattern expects, and its Matcher
            /// tests that alternative's value.
            /// </summary>
            private ChoiceMatcher NoscanForClausePropMatcher;
            #endregion Matchers
            public SparkComputeStatisticsOptionsMatcher(ChoiceMatcher NoscanForClausePropMatcher)
            {
                this.NoscanForClausePropMatcher = NoscanForClausePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SparkComputeStatisticsOptions)
                {
                    SparkComputeStatisticsOptions target = ((SparkComputeStatisticsOptions)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult subResult;
                    // The kinds must be equal before any value is tested. Kind 1 carries an atom
                    // in Value1, tested with MatchAtom. Kind 2 carries a compound in Value2,
                    // tested with MatchCompound. Any other kind fails even when both sides agree.
                    // Example: a node of Kind 2 against a matcher of Kind 1 fails without
                    // consulting the inner Matcher.
                    if (target.NoscanForClause.Kind == NoscanForClausePropMatcher.Kind)
                    {
                        if (target.NoscanForClause.Kind == 1)
                        {
                            subResult = NoscanForClausePropMatcher.Matcher.MatchAtom(target.NoscanForClause.Value1);
                        }
                        else if (target.NoscanForClause.Kind == 2)
                        {
                            subResult = NoscanForClausePropMatcher.Matcher.MatchCompound(target.NoscanForClause.Value2);
                        }
                        else
                        {
                            // Equal kinds outside 1 and 2 have no value accessor here, so they are
                            // treated as a failed match.
                            subResult = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Mirrors Match. A kind mismatch or a different node type yields nothing, and
            /// otherwise every binding from the chosen alternative's multi-match is yielded.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is SparkComputeStatisticsOptions)
                {
                    SparkComputeStatisticsOptions target = ((SparkComputeStatisticsOptions)(compound));
                    if (target.NoscanForClause.Kind == NoscanForClausePropMatcher.Kind)
                    {
                        global::System.Collections.Generic.IEnumerable<IMatchResult> subResult;
                        if (target.NoscanForClause.Kind == 1)
                        {
                            // The atom alternative uses MultiMatchAtom, while the compound
                            // alternative below uses MultiMatchCompound, matching the value types
                            // seen in Match.
                            subResult = NoscanForClausePropMatcher.Matcher.MultiMatchAtom(target.NoscanForClause.Value1, result, ctxt);
                        }
                        else if (target.NoscanForClause.Kind == 2)
                        {
                            subResult = NoscanForClausePropMatcher.Matcher.MultiMatchCompound(target.NoscanForClause.Value2, result, ctxt);
                        }
                        else
                        {
                            // Kinds other than 1 and 2 end the sequence empty, matching the Fail
                            // in Match.
                            yield break;
                        }
                        foreach (IMatchResult r0 in subResult)
                        {
                            result = r0;
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// For a choice pattern X the text is "(SparkComputeStatisticsOptions _:
            /// ((@`_.NoscanForClause` :X)))". Writing the chosen alternative is left to the
            /// ChoiceMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkComputeStatisticsOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NoscanForClause` :");
                this.NoscanForClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SparkForClause node with two optional properties: All, an atom, and
        /// ColumnNames, a compound. All is checked first.
        /// </summary>
        public class SparkForClauseMatcher : BaseTypeMatcher
        {
            #region Matchers
            /// <summary>
            /// Option matcher for the atom-valued All property.
            /// </summary>
            private OptionMatcher AllPropMatcher;
            /// <summary>
            /// Option matcher for the compound-valued ColumnNames property.
            /// </summary>
            private OptionMatcher ColumnNamesPropMatcher;
            #endregion Matchers
            public SparkForClauseMatcher(OptionMatcher AllPropMatcher, OptionMatcher ColumnNamesPropMatcher)
            {
                this.AllPropMatcher = AllPropMatcher;
                this.ColumnNamesPropMatcher = ColumnNamesPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SparkForClause)
                {
                    SparkForClause target = ((SparkForClause)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult subResult;
                    // All holds an atom, so the inner matcher is called with MatchAtom rather than
                    // MatchCompound. The presence rule is the same as for every optional property.
                    if (target.All.HasValue && AllPropMatcher.Specified)
                    {
                        subResult = AllPropMatcher.Matcher.MatchAtom(target.All.Value);
                    }
                    else if (!target.All.HasValue && !AllPropMatcher.Specified)
                    {
                        subResult = new MatchResult(true); //trivial match sucess
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // ColumnNames is reached only if All succeeded. It follows the same presence
                    // rule, and its value is matched as a compound.
                    if (target.ColumnNames.HasValue && ColumnNamesPropMatcher.Specified)
                    {
                        subResult = ColumnNamesPropMatcher.Matcher.MatchCompound(target.ColumnNames.Value);
                    }
                    else if (!target.ColumnNames.HasValue && !ColumnNamesPropMatcher.Specified)
                    {
                        subResult = new MatchResult(true); //trivial match sucess
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Two nested stages: every binding from the All stage becomes the starting point for
            /// the ColumnNames stage, and each ColumnNames binding is yielded.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is SparkForClause)
                {
                    SparkForClause target = ((SparkForClause)(compound));
                    global::System.Collections.Generic.IEnumerable<IMatchResult> subResult;
                    if (target.All.HasValue && AllPropMatcher.Specified)
                    {
                        subResult = AllPropMatcher.Matcher.MultiMatchAtom(target.All.Value, result, ctxt);
                    }
                    else if (!target.All.HasValue && !AllPropMatcher.Specified)
                    {
                        subResult = new IMatchResult[] {result};
                    }
                    else
                    {
                        // A presence mismatch on All leaves the sequence empty before ColumnNames
                        // is considered.
                        yield break;
                    }
                    foreach (IMatchResult r0 in subResult)
                    {
                        result = r0;
                        // Named apart from subResult because the outer loop is still enumerating
                        // subResult while this stage runs.
                        global::System.Collections.Generic.IEnumerable<IMatchResult> columnNamesSubResult;
                        if (target.ColumnNames.HasValue && ColumnNamesPropMatcher.Specified)
                        {
                            columnNamesSubResult = ColumnNamesPropMatcher.Matcher.MultiMatchCompound(target.ColumnNames.Value, result, ctxt);
                        }
                        else if (!target.ColumnNames.HasValue && !ColumnNamesPropMatcher.Specified)
                        {
                            columnNamesSubResult = new IMatchResult[] {result};
                        }
                        else
                        {
                            // The break stops the All loop entirely. The ColumnNames presence
                            // mismatch does not depend on r0, so every remaining All binding would
                            // fail the same way.
                            break;
                        }
                        foreach (IMatchResult r1 in columnNamesSubResult)
                        {
                            result = r1;
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// With sub-patterns A and C the text is "(SparkForClause _: ((@`_.All`
            /// :A)&amp;(@`_.ColumnNames` :C)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkForClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.All` :");
                this.AllPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnNames` :");
                this.ColumnNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SparkCreateDbSchemaComment node by its required CommentClause child.
        /// </summary>
        public class SparkCreateDbSchemaCommentMatcher : BaseTypeMatcher
        {
            #region Matchers
            /// <summary>
            /// Sub-matcher for CommentClause, fixed at construction.
            /// </summary>
            private IMatcher CommentClausePropMatcher;
            #endregion Matchers
            public SparkCreateDbSchemaCommentMatcher(IMatcher CommentClausePropMatcher)
            {
                this.CommentClausePropMatcher = CommentClausePropMatcher;
            }
            /// <summary>
            /// Other node types give MatchResult.Fail. Otherwise the CommentClause result decides:
            /// a failure is returned unchanged, and a success is combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SparkCreateDbSchemaComment)
                {
                    SparkCreateDbSchemaComment target = ((SparkCreateDbSchemaComment)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult subResult;
                    subResult = CommentClausePropMatcher.MatchCompound(target.CommentClause);
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields each extension of currBs produced by the CommentClause sub-matcher. A node of
            /// another type yields an empty sequence.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is SparkCreateDbSchemaComment)
                {
                    SparkCreateDbSchemaComment target = ((SparkCreateDbSchemaComment)(compound));
                    foreach (IMatchResult r0 in CommentClausePropMatcher.MultiMatchCompound(target.CommentClause, result, ctxt))
                    {
                        result = r0;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// Produces "(SparkCreateDbSchemaComment _: ((@`_.CommentClause` :X)))" for a comment
            /// pattern X.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkCreateDbSchemaComment _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CommentClause` :");
                this.CommentClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SparkWithDatabaseProperties node by its required DbProperties child.
        /// </summary>
        public class SparkWithDatabasePropertiesMatcher : BaseTypeMatcher
        {
            #region Matchers
            /// <summary>
            /// Sub-matcher for DbProperties, shared by the three members below.
            /// </summary>
            private IMatcher DbPropertiesPropMatcher;
            #endregion Matchers
            public SparkWithDatabasePropertiesMatcher(IMatcher DbPropertiesPropMatcher)
            {
                this.DbPropertiesPropMatcher = DbPropertiesPropMatcher;
            }
            /// <summary>
            /// Succeeds exactly when the node has this type and DbProperties matches. The
            /// sub-matcher's failing result is returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SparkWithDatabaseProperties)
                {
                    SparkWithDatabaseProperties target = ((SparkWithDatabaseProperties)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult subResult;
                    subResult = DbPropertiesPropMatcher.MatchCompound(target.DbProperties);
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Each binding the DbProperties sub-matcher derives from currBs is yielded. Other node
            /// types yield nothing.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is SparkWithDatabaseProperties)
                {
                    SparkWithDatabaseProperties target = ((SparkWithDatabaseProperties)(compound));
                    foreach (IMatchResult r0 in DbPropertiesPropMatcher.MultiMatchCompound(target.DbProperties, result, ctxt))
                    {
                        result = r0;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// Produces "(SparkWithDatabaseProperties _: ((@`_.DbProperties` :X)))" for a
            /// properties pattern X.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkWithDatabaseProperties _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DbProperties` :");
                this.DbPropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class SparkCreateDatabaseSchemaMatcher : BaseTypeMatcher
        {
            #region Matchers
            /// <summary>
            /// Matcher for the DatabaseSchema property, which is matched as an atom rather than a
            /// compound.
            /// </summary>
            private IMatcher DatabaseSchemaPropMatcher;
            /// <summary>
            /// Option matcher for the IfNotExists clause. Its Specified flag must agree with
            /// whether the node carries the clause.
            /// </summary>
            private OptionMatcher IfNotExistsPropMatcher;
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Sequence matcher over the node's list of create options, each typed as
            /// ISparkCreateDbSchemaOption.
            /// </summary>
            private ISeqMatcher<ISparkCreateDbSchemaOption> OptionsPropMatcher;
            #endregion Matchers
            public SparkCreateDatabaseSchemaMatcher(IMatcher DatabaseSchemaPropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<ISparkCreateDbSchemaOption> OptionsPropMatcher)
            {
                this.DatabaseSchemaPropMatcher = DatabaseSchemaPropMatcher;
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            /// <summary>
            /// Checks four properties in order: DatabaseSchema, IfNotExists, Name, Options. It
            /// returns the first failing sub-result, and otherwise returns the success combined
            /// from all four.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SparkCreateDatabaseSchema)
                {
                    SparkCreateDatabaseSchema target = ((SparkCreateDatabaseSchema)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult subResult;
                    // DatabaseSchema goes through MatchAtom, unlike Name and the option values,
                    // which go through MatchCompound.
                    subResult = DatabaseSchemaPropMatcher.MatchAtom(target.DatabaseSchema);
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // The usual presence rule: delegate when the node has the clause and the
                    // pattern specifies it, succeed when both lack it, and fail when only one side
                    // has it. Example: CREATE without IF NOT EXISTS against a pattern that
                    // specifies it fails before Name is checked.
                    if (target.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
                    {
                        subResult = IfNotExistsPropMatcher.Matcher.MatchCompound(target.IfNotExists.Value);
                    }
                    else if (!target.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
                    {
                        subResult = new MatchResult(true); //trivial match sucess
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // Name is checked only after both DatabaseSchema and IfNotExists have passed.
                    subResult = NamePropMatcher.MatchCompound(target.Name);
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // The whole Options list goes to the sequence matcher's Match together with
                    // the argument 0. Its result is handled like every single-property result: a
                    // failure is returned, and a success is combined in.
                    subResult = OptionsPropMatcher.Match(0, target.Options);
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        }
    }
}

/*
 * Matches Spark SQL syntax-tree nodes against structured patterns, with one matcher class per node
 * type and one sub-matcher per node property. Each matcher first tests the compound's runtime type
 * and then checks properties in a fixed order. Match returns a single result, either the first
 * failing property's result or a success combining all property bindings. MultiMatchCompound
 * lazily enumerates every combination of alternative bindings, passing each partial binding into
 * the next property's sub-matcher. GenerateMatchinePattern writes the same structure as text by
 * recursing into each sub-matcher.
 */
#pragma warning disable
using System.Text;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using baseAST = Miberia.AnsiSql.AST;
using userAST = Miberia.Spark.Sql.Ast;
using Miberia.Hv.Sql.Ast;
using Miberia.Spark.Sql.Ast.AMG;


namespace Miberia.Spark.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public  partial class SparkDropColumnDefinitionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the four properties in the order Column, IfExists, ColumnName, DropBehavior
            /// and stops at the first failure, returning that failing result itself rather than a
            /// generic failure; a compound of any other type yields MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // The type test guards the cast below, so a compound of another type never reaches
                // any property check.
                if (compound is userAST.SparkDropColumnDefinition)
                {
                    userAST.SparkDropColumnDefinition _node = (userAST.SparkDropColumnDefinition)compound;
                    // Seeds a success with no bindings; each successful property result is folded
                    // in with Combine, so the final result carries the bindings of every property
                    // checked.
                    result = new MatchResult(true);
                    IMatchResult bindingResult;
                    // Column is optional on both sides. When the node has a value and the pattern
                    // specifies a matcher, the value is matched as an atom; when both are absent
                    // the property trivially succeeds; otherwise it fails, for example a node with
                    // a Column value against a pattern that leaves Column unspecified.
                    if (_node.Column.HasValue && ColumnPropMatcher.Specified)
                        bindingResult = ColumnPropMatcher.Matcher.MatchAtom(_node.Column.Value);
                    else
                        bindingResult = _node.Column.HasValue == false && ColumnPropMatcher.Specified == false ? new MatchResult(true) : MatchResult.Fail;

                    // Returning here keeps later properties from being evaluated once one has
                    // failed, and hands the caller the failing result unchanged.
                    if (!bindingResult.Success) return bindingResult;
                    result = result.Combine(bindingResult);
                    // IfExists follows the same presence rule as Column, but its value is matched
                    // as a compound rather than an atom.
                    if (_node.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        bindingResult = IfExistsPropMatcher.Matcher.MatchCompound(_node.IfExists.Value);
                    else
                        bindingResult = _node.IfExists.HasValue == false && IfExistsPropMatcher.Specified == false ? new MatchResult(true) : MatchResult.Fail;

                    if (!bindingResult.Success) return bindingResult;
                    result = result.Combine(bindingResult);
                    // ColumnName has no presence check and goes straight to its matcher, with 0
                    // passed as the first argument.
                    bindingResult = ColumnNamePropMatcher.Match(0, _node.ColumnName);

                    if (!bindingResult.Success) return bindingResult;
                    result = result.Combine(bindingResult);
                    // DropBehavior, matched as a compound, applies the same rule: both present
                    // delegates, both absent succeeds, exactly one present fails.
                    if (_node.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified)
                        bindingResult = DropBehaviorPropMatcher.Matcher.MatchCompound(_node.DropBehavior.Value);
                    else
                        bindingResult = _node.DropBehavior.HasValue == false && DropBehaviorPropMatcher.Specified == false ? new MatchResult(true) : MatchResult.Fail;

                    if (!bindingResult.Success) return bindingResult;
                    result = result.Combine(bindingResult);
                }
                else
                    result = MatchResult.Fail;

                return result;
            }
            /// <summary>
            /// Runs as a lazy iterator, so no property is examined until the caller enumerates. The
            /// nested loops form a product: each alternative from one property becomes the starting
            /// state for the next property's matcher, so if Column yields 2 alternatives and
            /// ColumnName yields 3 for each, up to 6 results come out. A compound of another type
            /// produces an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Starting from the caller's bindings means every yielded result extends currBs
                // rather than replacing it.
                IMatchResult result = currBs;
                if (compound is userAST.SparkDropColumnDefinition)
                {
                    userAST.SparkDropColumnDefinition _node = (userAST.SparkDropColumnDefinition)compound;
                    IEnumerable<IMatchResult> __Column;
                    // In the both-absent case the current state is wrapped in a one-element
                    // sequence, so the nesting below proceeds unchanged. A presence mismatch ends
                    // the sequence before anything is yielded.
                    if (_node.Column.HasValue && ColumnPropMatcher.Specified)
                        __Column = ColumnPropMatcher.Matcher.MultiMatchAtom(_node.Column.Value, result, ctxt);
                    else if (_node.Column.HasValue == false && ColumnPropMatcher.Specified == false)
                        __Column = MatchResult.SingleElementSequence(result);
                    else
                        yield break;

                    foreach (IMatchResult __Column2 in __Column)
                    {
                        // Reassigning result passes this alternative's bindings to the next
                        // property; since it is overwritten on each iteration, every branch starts
                        // from the value its enclosing loop has just assigned.
                        result = __Column2;
                        IEnumerable<IMatchResult> __IfExists;
                        // An IfExists presence mismatch leaves the outer loop through break.
                        // Because nothing follows that loop, the sequence ends just as it would
                        // with yield break.
                        if (_node.IfExists.HasValue && IfExistsPropMatcher.Specified)
                            __IfExists = IfExistsPropMatcher.Matcher.MultiMatchCompound(_node.IfExists.Value, result, ctxt);
                        else if (_node.IfExists.HasValue == false && IfExistsPropMatcher.Specified == false)
                            __IfExists = MatchResult.SingleElementSequence(result);
                        else
                            break;

                        foreach (IMatchResult __IfExists2 in __IfExists)
                        {
                            result = __IfExists2;
                            // ColumnName's matcher receives the binding state reached after Column
                            // and IfExists, with 0 as the first argument as in Match.
                            IEnumerable<IMatchResult> __ColumnName = ColumnNamePropMatcher.MultiMatch(0, _node.ColumnName, result, ctxt);
                            foreach (IMatchResult __ColumnName2 in __ColumnName)
                            {
                                result = __ColumnName2;
                                IEnumerable<IMatchResult> __DropBehavior;
                                // The presence test does not depend on result, and results are
                                // yielded only past it. A DropBehavior mismatch therefore ends the
                                // sequence with nothing yielded.
                                if (_node.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified)
                                    __DropBehavior = DropBehaviorPropMatcher.Matcher.MultiMatchCompound(_node.DropBehavior.Value, result, ctxt);
                                else if (_node.DropBehavior.HasValue == false && DropBehaviorPropMatcher.Specified == false)
                                    __DropBehavior = MatchResult.SingleElementSequence(result);
                                else
                                    yield break;

                                foreach (IMatchResult __DropBehavior2 in __DropBehavior)
                                {
                                    result = __DropBehavior2;
                                    // Each yielded result carries the bindings of all four
                                    // properties for one combination of alternatives.
                                    yield return result;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes text of the form (SparkDropColumnDefinition _: ((@`_.Column`
            /// :…)&amp;(@`_.IfExists` :…)&amp;(@`_.ColumnName` :…)&amp;(@`_.DropBehavior` :…))),
            /// where each ellipsis is filled by that property's own matcher. The property order is
            /// the same as in Match and MultiMatchCompound.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkDropColumnDefinition _");
                // The ": (" opens the property group that the first of the two final parentheses
                // closes; the last parenthesis closes the one opened before the type name.
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Column` :");
                ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Clauses are separated by &, one parenthesised clause per property.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IfExists` :");
                IfExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DropBehavior` :");
                DropBehaviorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SparkPartitionSetLocation node by its Partition and Location properties. Both
        /// are required, and both are matched as compounds.
        /// </summary>
        public  class SparkPartitionSetLocationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The sub-matchers are set once in the constructor and used by all three operations.
            /// </summary>
            IMatcher PartitionPropMatcher;
            IMatcher LocationPropMatcher;
            /// <summary>
            /// Takes the sub-matchers in property order, Partition first and then Location.
            /// </summary>
            public SparkPartitionSetLocationMatcher(IMatcher PartitionPropMatcher,IMatcher LocationPropMatcher)
            {
                this.PartitionPropMatcher = PartitionPropMatcher;
                this.LocationPropMatcher = LocationPropMatcher;
            }
            /// <summary>
            /// Partition is checked before Location; the first failing property's result is
            /// returned as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is userAST.SparkPartitionSetLocation)
                {
                    userAST.SparkPartitionSetLocation _node = (userAST.SparkPartitionSetLocation)compound;
                    result = new MatchResult(true);
                    // With no optional properties there is no presence check; the node's Partition
                    // goes straight to its matcher.
                    IMatchResult bindingResult = PartitionPropMatcher.MatchCompound(_node.Partition);
                    if (!bindingResult.Success) return bindingResult;
                    result = result.Combine(bindingResult);
                    bindingResult = LocationPropMatcher.MatchCompound(_node.Location);
                    if (!bindingResult.Success) return bindingResult;
                    result = result.Combine(bindingResult);
                }
                else
                    result = MatchResult.Fail;

                return result;
            }
            /// <summary>
            /// Yields one result for each pair of Partition and Location alternatives. The Location
            /// matcher starts from the bindings of the chosen Partition alternative, so 2 Partition
            /// alternatives with 1 Location alternative each give 2 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is userAST.SparkPartitionSetLocation)
                {
                    userAST.SparkPartitionSetLocation _node = (userAST.SparkPartitionSetLocation)compound;
                    IEnumerable<IMatchResult> ___Partition = PartitionPropMatcher.MultiMatchCompound(_node.Partition, result, ctxt);
                    foreach (IMatchResult ___Partition2 in ___Partition)
                    {
                        result = ___Partition2;
                        IEnumerable<IMatchResult> ___Location = LocationPropMatcher.MultiMatchCompound(_node.Location, result, ctxt);
                        foreach (IMatchResult ___Location2 in ___Location)
                        {
                            result = ___Location2;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces (SparkPartitionSetLocation _: ((@`_.Partition` :…)&amp;(@`_.Location`
            /// :…))), with each clause filled by its sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkPartitionSetLocation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Partition` :");
                PartitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Location` :");
                LocationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// SparkRecoverPartitions has no properties to check, so matching reduces to the type test.
        /// </summary>
        public  class SparkRecoverPartitionsMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is userAST.SparkRecoverPartitions)
                {
                    userAST.SparkRecoverPartitions _node = (userAST.SparkRecoverPartitions)compound;
                    // The result is a success with no bindings of its own.
                    result = new MatchResult(true);
                }
                else
                    result = MatchResult.Fail;

                return result;
            }
            /// <summary>
            /// Yields currBs unchanged exactly once for a matching type and nothing otherwise, so
            /// it neither adds nor removes bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is userAST.SparkRecoverPartitions)
                {
                    userAST.SparkRecoverPartitions _node = (userAST.SparkRecoverPartitions)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// With no properties the pattern has no property group, only (SparkRecoverPartitions
            /// _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkRecoverPartitions _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SparkRenamePartition by FromPartition and then ToPartition, both required and
        /// both matched as compounds.
        /// </summary>
        public  class SparkRenamePartitionMatcher : BaseTypeMatcher
        {
            IMatcher FromPartitionPropMatcher;
            IMatcher ToPartitionPropMatcher;
            /// <summary>
            /// The constructor argument order fixes which sub-matcher applies to which side of the
            /// rename.
            /// </summary>
            public SparkRenamePartitionMatcher(IMatcher FromPartitionPropMatcher,IMatcher ToPartitionPropMatcher)
            {
                this.FromPartitionPropMatcher = FromPartitionPropMatcher;
                this.ToPartitionPropMatcher = ToPartitionPropMatcher;
            }
            /// <summary>
            /// If FromPartition fails, ToPartition is never matched, and the FromPartition failure
            /// is what the caller sees.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is userAST.SparkRenamePartition)
                {
                    userAST.SparkRenamePartition _node = (userAST.SparkRenamePartition)compound;
                    result = new MatchResult(true);
                    IMatchResult bindingResult = FromPartitionPropMatcher.MatchCompound(_node.FromPartition);
                    if (!bindingResult.Success) return bindingResult;
                    result = result.Combine(bindingResult);
                    bindingResult = ToPartitionPropMatcher.MatchCompound(_node.ToPartition);
                    if (!bindingResult.Success) return bindingResult;
                    result = result.Combine(bindingResult);
                }
                else
                    result = MatchResult.Fail;

                return result;
            }
            /// <summary>
            /// ToPartition's matcher runs once per FromPartition alternative, each time starting
            /// from that alternative's bindings; the results are yielded in that nested order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is userAST.SparkRenamePartition)
                {
                    userAST.SparkRenamePartition _node = (userAST.SparkRenamePartition)compound;
                    IEnumerable<IMatchResult> ___FromPartition = FromPartitionPropMatcher.MultiMatchCompound(_node.FromPartition, result, ctxt);
                    foreach (IMatchResult ___FromPartition2 in ___FromPartition)
                    {
                        result = ___FromPartition2;
                        IEnumerable<IMatchResult> ___ToPartition = ToPartitionPropMatcher.MultiMatchCompound(_node.ToPartition, result, ctxt);
                        foreach (IMatchResult ___ToPartition2 in ___ToPartition)
                        {
                            result = ___ToPartition2;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces (SparkRenamePartition _: ((@`_.FromPartition` :…)&amp;(@`_.ToPartition`
            /// :…))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkRenamePartition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FromPartition` :");
                FromPartitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ToPartition` :");
                ToPartitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// A single-property matcher for SparkSetLocation, where the Location compound alone
        /// decides the outcome.
        /// </summary>
        public  class SparkSetLocationMatcher : BaseTypeMatcher
        {
            IMatcher LocationPropMatcher;
            public SparkSetLocationMatcher(IMatcher LocationPropMatcher)
            {
                this.LocationPropMatcher = LocationPropMatcher;
            }
            /// <summary>
            /// The result is an empty success combined with the Location result, or the Location
            /// failure itself.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is userAST.SparkSetLocation)
                {
                    userAST.SparkSetLocation _node = (userAST.SparkSetLocation)compound;
                    result = new MatchResult(true);
                    IMatchResult bindingResult = LocationPropMatcher.MatchCompound(_node.Location);
                    if (!bindingResult.Success) return bindingResult;
                    result = result.Combine(bindingResult);
                }
                else
                    result = MatchResult.Fail;

                return result;
            }
            /// <summary>
            /// Passes each Location alternative through as one result; if the Location matcher
            /// yields none, neither does this.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is userAST.SparkSetLocation)
                {
                    userAST.SparkSetLocation _node = (userAST.SparkSetLocation)compound;
                    IEnumerable<IMatchResult> __Location = LocationPropMatcher.MultiMatchCompound(_node.Location, result, ctxt);
                    foreach (IMatchResult __Location2 in __Location)
                    {
                        result = __Location2;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Produces (SparkSetLocation _: ((@`_.Location` :…))); the inner parentheses are kept
            /// even for a single clause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkSetLocation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Location` :");
                LocationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SparkSetOwnerTo on its NewOwnerName compound alone, in the same single-property
        /// shape as SparkSetLocationMatcher.
        /// </summary>
        public  class SparkSetOwnerToMatcher : BaseTypeMatcher
        {
            IMatcher NewOwnerNamePropMatcher;
            public SparkSetOwnerToMatcher(IMatcher NewOwnerNamePropMatcher)
            {
                this.NewOwnerNamePropMatcher = NewOwnerNamePropMatcher;
            }
            /// <summary>
            /// A type mismatch gives MatchResult.Fail; otherwise the outcome follows the
            /// NewOwnerName matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is userAST.SparkSetOwnerTo)
                {
                    userAST.SparkSetOwnerTo _node = (userAST.SparkSetOwnerTo)compound;
                    result = new MatchResult(true);
                    IMatchResult bindingResult = NewOwnerNamePropMatcher.MatchCompound(_node.NewOwnerName);
                    if (!bindingResult.Success) return bindingResult;
                    result = result.Combine(bindingResult);
                }
                else
                    result = MatchResult.Fail;

                return result;
            }
            /// <summary>
            /// Each NewOwnerName alternative, built on currBs, is yielded as it is.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is userAST.SparkSetOwnerTo)
                {
                    userAST.SparkSetOwnerTo _node = (userAST.SparkSetOwnerTo)compound;
                    IEnumerable<IMatchResult> ___NewOwnerName = NewOwnerNamePropMatcher.MultiMatchCompound(_node.NewOwnerName, result, ctxt);
                    foreach (IMatchResult ___NewOwnerName2 in ___NewOwnerName)
                    {
                        result = ___NewOwnerName2;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Produces (SparkSetOwnerTo _: ((@`_.NewOwnerName` :…))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkSetOwnerTo _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NewOwnerName` :");
                NewOwnerNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SparkSetRowFilter on its RowFilterStatement compound alone.
        /// </summary>
        public  class SparkSetRowFilterMatcher : BaseTypeMatcher
        {
            IMatcher RowFilterStatementPropMatcher;
            public SparkSetRowFilterMatcher(IMatcher RowFilterStatementPropMatcher)
            {
                this.RowFilterStatementPropMatcher = RowFilterStatementPropMatcher;
            }
            /// <summary>
            /// The RowFilterStatement result is combined onto an empty success, or returned
            /// directly when it fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is userAST.SparkSetRowFilter)
                {
                    userAST.SparkSetRowFilter _node = (userAST.SparkSetRowFilter)compound;
                    result = new MatchResult(true);
                    IMatchResult bindingResult = RowFilterStatementPropMatcher.MatchCompound(_node.RowFilterStatement);
                    if (!bindingResult.Success) return bindingResult;
                    result = result.Combine(bindingResult);
                }
                else
                    result = MatchResult.Fail;

                return result;
            }
            /// <summary>
            /// Yields every RowFilterStatement alternative that extends currBs, in the order its
            /// matcher produces them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is userAST.SparkSetRowFilter)
                {
                    userAST.SparkSetRowFilter _node = (userAST.SparkSetRowFilter)compound;
                    IEnumerable<IMatchResult> __RowFilterStatement = RowFilterStatementPropMatcher.MultiMatchCompound(_node.RowFilterStatement, result, ctxt);
                    foreach (IMatchResult __RowFilterStatement2 in __RowFilterStatement)
                    {
                        result = __RowFilterStatement2;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Produces (SparkSetRowFilter _: ((@`_.RowFilterStatement` :…))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkSetRowFilter _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RowFilterStatement` :");
                RowFilterStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SparkSetSerde by a required SerdeClassName and an optional WithSerdeProperties.
        /// The optional one is held as an OptionMatcher, whose Specified flag and inner Matcher
        /// drive the presence rule.
        /// </summary>
        public  class SparkSetSerdeMatcher : BaseTypeMatcher
        {
            IMatcher SerdeClassNamePropMatcher;
            OptionMatcher WithSerdePropertiesPropMatcher;
            public SparkSetSerdeMatcher(IMatcher SerdeClassNamePropMatcher,OptionMatcher WithSerdePropertiesPropMatcher)
            {
                this.SerdeClassNamePropMatcher = SerdeClassNamePropMatcher;
                this.WithSerdePropertiesPropMatcher = WithSerdePropertiesPropMatcher;
            }
            /// <summary>
            /// SerdeClassName is checked first, so a failure there skips the optional property
            /// entirely.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is userAST.SparkSetSerde)
                {
                    userAST.SparkSetSerde _node = (userAST.SparkSetSerde)compound;
                    result = new MatchResult(true);
                    IMatchResult bindingResult = SerdeClassNamePropMatcher.MatchCompound(_node.SerdeClassName);
                    if (!bindingResult.Success) return bindingResult;
                    result = result.Combine(bindingResult);

                    // The optional property is matched only when both the node value and the
                    // pattern's option are present. Both absent gives an empty success, and
                    // exactly one present fails, for example a node with serde properties against
                    // a pattern that leaves them unspecified.
                    if (_node.WithSerdeProperties.HasValue && WithSerdePropertiesPropMatcher.Specified)
                        bindingResult = WithSerdePropertiesPropMatcher.Matcher.MatchCompound(_node.WithSerdeProperties.Value);
                    else
                        bindingResult = _node.WithSerdeProperties.HasValue == false && WithSerdePropertiesPropMatcher.Specified == false ? new MatchResult(true) : MatchResult.Fail;

                    if (!bindingResult.Success) return bindingResult;
                    result = result.Combine(bindingResult);
                }
                else
                    result = MatchResult.Fail;

                return result;
            }
            /// <summary>
            /// SerdeClassName alternatives drive the outer loop. For each one, WithSerdeProperties
            /// either delegates, passes the state through as a one-element sequence, or on a
            /// presence mismatch leaves the loop with break; the test does not depend on result, so
            /// the sequence then ends with nothing yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is userAST.SparkSetSerde)
                {
                    userAST.SparkSetSerde _node = (userAST.SparkSetSerde)compound;
                    IEnumerable<IMatchResult> __SerdeClassName = SerdeClassNamePropMatcher.MultiMatchCompound(_node.SerdeClassName, result, ctxt);
                    foreach (IMatchResult __SerdeClassName2 in __SerdeClassName)
                    {
                        result = __SerdeClassName2;
                        IEnumerable<IMatchResult> __WithSerdeProperties;
                        if (_node.WithSerdeProperties.HasValue && WithSerdePropertiesPropMatcher.Specified)
                            __WithSerdeProperties = WithSerdePropertiesPropMatcher.Matcher.MultiMatchCompound(_node.WithSerdeProperties.Value, result, ctxt);
                        else if (_node.WithSerdeProperties.HasValue == false && WithSerdePropertiesPropMatcher.Specified == false)
                            __WithSerdeProperties = MatchResult.SingleElementSequence(result);
                        else
                            break;

                        foreach (IMatchResult __WithSerdeProperties2 in __WithSerdeProperties)
                        {
                            result = __WithSerdeProperties2;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Both clauses are always written, the optional one through the OptionMatcher's own
            /// GenerateMatchinePattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkSetSerde _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SerdeClassName` :");
                SerdeClassNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithSerdeProperties` :");
                WithSerdePropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SparkSetUnsetTags by SetUnset, matched as an atom, and ArgumentList, matched as
        /// a compound; both are required.
        /// </summary>
        public  class SparkSetUnsetTagsMatcher : BaseTypeMatcher
        {
            IMatcher SetUnsetPropMatcher;
            IMatcher ArgumentListPropMatcher;
            public SparkSetUnsetTagsMatcher(IMatcher SetUnsetPropMatcher,IMatcher ArgumentListPropMatcher)
            {
                this.SetUnsetPropMatcher = SetUnsetPropMatcher;
                this.ArgumentListPropMatcher = ArgumentListPropMatcher;
            }
            /// <summary>
            /// SetUnset is checked first with MatchAtom, and a failure there skips ArgumentList.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is userAST.SparkSetUnsetTags)
                {
                    userAST.SparkSetUnsetTags _node = (userAST.SparkSetUnsetTags)compound;
                    result = new MatchResult(true);
                    IMatchResult bindingResult = SetUnsetPropMatcher.MatchAtom(_node.SetUnset);
                    if (!bindingResult.Success) return bindingResult;
                    result = result.Combine(bindingResult);
                    bindingResult = ArgumentListPropMatcher.MatchCompound(_node.ArgumentList);
                    if (!bindingResult.Success) return bindingResult;
                    result = result.Combine(bindingResult);
                }
                else
                    result = MatchResult.Fail;

                return result;
            }
            /// <summary>
            /// Uses MultiMatchAtom for SetUnset and MultiMatchCompound for ArgumentList, nested so
            /// that every ArgumentList alternative extends one SetUnset alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is userAST.SparkSetUnsetTags)
                {
                    userAST.SparkSetUnsetTags _node = (userAST.SparkSetUnsetTags)compound;
                    IEnumerable<IMatchResult> __SetUnset = SetUnsetPropMatcher.MultiMatchAtom(_node.SetUnset, result, ctxt);
                    foreach (IMatchResult __SetUnset2 in __SetUnset)
                    {
                        result = __SetUnset2;
                        IEnumerable<IMatchResult> __ArgumentList = ArgumentListPropMatcher.MultiMatchCompound(_node.ArgumentList, result, ctxt);
                        foreach (IMatchResult __ArgumentList2 in __ArgumentList)
                        {
                            result = __ArgumentList2;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces (SparkSetUnsetTags _: ((@`_.SetUnset` :…)&amp;(@`_.ArgumentList` :…))), in
            /// the same property order used for matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkSetUnsetTags _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SetUnset` :");
                SetUnsetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArgumentList` :");
                ArgumentListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}

/*
 * Structural matchers for three node types, TdTableOperator, TdTableOperatorOnClause and
 * TdCalcMatrix, each holding one sub-matcher per property and testing a node property by property
 * in a fixed order. Match gives one answer: it checks the node's runtime type, runs each
 * property's matcher in turn, returns the first failing sub-result as is, and otherwise folds
 * every partial result into one with Combine. MultiMatchCompound threads a running result through
 * nested loops, one loop per property, so every combination of alternatives the sub-matchers offer
 * comes out lazily as a separate result. Optional properties pair a value that has HasValue with
 * an OptionMatcher, and pass only when the value's presence agrees with whether the option is
 * Specified. GenerateMatchinePattern, on the table operator and on-clause matchers, writes a text
 * pattern naming the same properties in the same order, joined by '&'.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor: BaseMatcherProcessor
    {
        public partial class TdTableOperatorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Returns MatchResult.Fail when the node is not a TdTableOperator. Otherwise it runs
            /// the property matchers in this order: Name, TableOperatorOnClauseSequence,
            /// ExecuteMap, OutTableSequence, UsingNameValues, AsCorrelationName,
            /// ColumnNamesSequence. The first property that fails ends the method, so later
            /// properties are never examined. On full success the result is the starting success
            /// combined, one by one, with every sub-result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;
                // The type test guards the cast below. Any other compound type fails at once, even
                // one that has properties with the same names.
                if (compound is TdTableOperator)
                {
                    TdTableOperator concreteCompound = (TdTableOperator)compound;
                    // Starts from a plain success so that the first Combine below already has a
                    // left operand.
                    retVal = new MatchResult(true);
                    IMatchResult submatchResult;
                	// Name is required, so its matcher is called directly, with no HasValue guard
                	// like the optional properties further down.
                	submatchResult = this.NamePropMatcher.MatchCompound(concreteCompound.Name);
			        if (!submatchResult.Success)
			        {
			        	// Returning the sub-result rather than MatchResult.Fail passes the caller
			        	// whatever the failing property matcher reported.
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
                    // The on-clause list goes to a sequence matcher with start index 0, so the
                    // pattern is applied from the list's first element.
                    submatchResult = this.TableOperatorOnClauseSequencePropMatcher.Match(0, concreteCompound.TableOperatorOnClauseSequence);
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
		        	// Three-way presence rule for optional properties. If the value is present and
		        	// the option is Specified, the inner matcher decides. If both are absent, the
		        	// property passes trivially. Any other pairing fails. For example, a node
		        	// without ExecuteMap fails against a pattern that specifies one, and a node
		        	// with ExecuteMap fails against a pattern that leaves it unspecified.
		        	if (concreteCompound.ExecuteMap.HasValue && this.ExecuteMapPropMatcher.Specified)
			        {
			        	submatchResult = this.ExecuteMapPropMatcher.Matcher.MatchCompound(concreteCompound.ExecuteMap.Value);
			        }
			        else if (!concreteCompound.ExecuteMap.HasValue && !this.ExecuteMapPropMatcher.Specified)
			        {
						// Absence on both sides counts as agreement and adds only a plain success.
						submatchResult = new MatchResult(true);
			        }
			        else 
			        {
			        	// Presence disagrees, so the inner matcher is never consulted and the
			        	// check below returns this failure.
			        	submatchResult = MatchResult.Fail;
			        }
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
		        	// OutTableSequence follows the same presence rule as ExecuteMap.
		        	if (concreteCompound.OutTableSequence.HasValue && this.OutTableSequencePropMatcher.Specified)
			        {
			        	submatchResult = this.OutTableSequencePropMatcher.Matcher.MatchCompound(concreteCompound.OutTableSequence.Value);
			        }
			        else if (!concreteCompound.OutTableSequence.HasValue && !this.OutTableSequencePropMatcher.Specified)
			        {
						submatchResult = new MatchResult(true);
			        }
			        else 
			        {
			        	submatchResult = MatchResult.Fail;
			        }
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
		        	// UsingNameValues follows the same presence rule as ExecuteMap.
		        	if (concreteCompound.UsingNameValues.HasValue && this.UsingNameValuesPropMatcher.Specified)
			        {
			        	submatchResult = this.UsingNameValuesPropMatcher.Matcher.MatchCompound(concreteCompound.UsingNameValues.Value);
			        }
			        else if (!concreteCompound.UsingNameValues.HasValue && !this.UsingNameValuesPropMatcher.Specified)
			        {
						submatchResult = new MatchResult(true);
			        }
			        else 
			        {
			        	submatchResult = MatchResult.Fail;
			        }
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
                	// AsCorrelationName is required and matched directly, like Name.
                	submatchResult = this.AsCorrelationNamePropMatcher.MatchCompound(concreteCompound.AsCorrelationName);
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
		        	// ColumnNamesSequence is the last property; passing it means the whole node
		        	// has matched.
		        	if (concreteCompound.ColumnNamesSequence.HasValue && this.ColumnNamesSequencePropMatcher.Specified)
			        {
			        	submatchResult = this.ColumnNamesSequencePropMatcher.Matcher.MatchCompound(concreteCompound.ColumnNamesSequence.Value);
			        }
			        else if (!concreteCompound.ColumnNamesSequence.HasValue && !this.ColumnNamesSequencePropMatcher.Specified)
			        {
						submatchResult = new MatchResult(true);
			        }
			        else 
			        {
			        	submatchResult = MatchResult.Fail;
			        }
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
                }
                else
                {
                    // Only reached for a node of another type. No property matcher runs.
                    retVal = MatchResult.Fail;
                }
                return retVal;
            }
            /// <summary>
            /// Lazily yields every way the node can match, starting from currBs. Each property's
            /// matcher is handed the result chosen at the level above, so one yielded value records
            /// one consistent choice for every property. It yields nothing if the node is not a
            /// TdTableOperator. Example: if Name offers 2 alternatives, the on-clause sequence
            /// offers 3 for each of them, and every later property offers exactly 1, then 6 results
            /// come out. All 3 for the first Name alternative come before any for the second.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult retVal = currBs;
                // Unlike Match, a wrong type produces no failure result here. The sequence is
                // simply empty.
                if (compound is TdTableOperator)
                {
                    TdTableOperator concreteCompound = (TdTableOperator)compound;
					foreach (IMatchResult submatchResult1 in this.NamePropMatcher.MultiMatchCompound(concreteCompound.Name, retVal, ctxt))
			        {
	                	// retVal is overwritten with each alternative, so inner levels start from
	                	// that alternative and never from a sibling's result.
	                	retVal = submatchResult1;
						// ctxt is passed unchanged to every sub-matcher at every level.
						foreach (IMatchResult submatchResult2 in this.TableOperatorOnClauseSequencePropMatcher.MultiMatch(0, concreteCompound.TableOperatorOnClauseSequence, retVal, ctxt))
				        {
		                	retVal = submatchResult2;
		                	// The optional levels first pick a source sequence and only then loop
		                	// over it, so all three presence cases share one loop.
		                	IEnumerable<IMatchResult> submatchResultSeq12;
				        	if (concreteCompound.ExecuteMap.HasValue && this.ExecuteMapPropMatcher.Specified)
					        {
					        	submatchResultSeq12 = this.ExecuteMapPropMatcher.Matcher.MultiMatchCompound(concreteCompound.ExecuteMap.Value, retVal, ctxt);
					        }
					        else if (!concreteCompound.ExecuteMap.HasValue && !this.ExecuteMapPropMatcher.Specified)
					        {
								// Absence on both sides gives exactly one alternative equal to the
								// current result, so this level passes the result through
								// unchanged.
								submatchResultSeq12 = MatchResult.SingleElementSequence(retVal);
					        }
					        else 
					        {
					        	// The presence test depends only on the node and the pattern,
					        	// never on retVal. It is therefore first reached before anything
					        	// has been yielded, and yield break ends the whole enumeration
					        	// empty rather than skipping one branch.
					        	yield break;
					        }
							foreach (IMatchResult submatchResult3 in submatchResultSeq12)
					        {
			                	retVal = submatchResult3;
			                	IEnumerable<IMatchResult> submatchResultSeq13;
					        	if (concreteCompound.OutTableSequence.HasValue && this.OutTableSequencePropMatcher.Specified)
						        {
						        	submatchResultSeq13 = this.OutTableSequencePropMatcher.Matcher.MultiMatchCompound(concreteCompound.OutTableSequence.Value, retVal, ctxt);
						        }
						        else if (!concreteCompound.OutTableSequence.HasValue && !this.OutTableSequencePropMatcher.Specified)
						        {
									submatchResultSeq13 = MatchResult.SingleElementSequence(retVal);
						        }
						        else 
						        {
						        	// Same reasoning as the ExecuteMap level: a presence mismatch
						        	// here ends the enumeration before any result is produced.
						        	yield break;
						        }
								foreach (IMatchResult submatchResult4 in submatchResultSeq13)
						        {
				                	retVal = submatchResult4;
				                	IEnumerable<IMatchResult> submatchResultSeq14;
						        	if (concreteCompound.UsingNameValues.HasValue && this.UsingNameValuesPropMatcher.Specified)
							        {
							        	submatchResultSeq14 = this.UsingNameValuesPropMatcher.Matcher.MultiMatchCompound(concreteCompound.UsingNameValues.Value, retVal, ctxt);
							        }
							        else if (!concreteCompound.UsingNameValues.HasValue && !this.UsingNameValuesPropMatcher.Specified)
							        {
										submatchResultSeq14 = MatchResult.SingleElementSequence(retVal);
							        }
							        else 
							        {
							        	yield break;
							        }
									foreach (IMatchResult submatchResult5 in submatchResultSeq14)
							        {
					                	retVal = submatchResult5;
					                	// AsCorrelationName is required, so its matcher's
					                	// alternatives are looped over directly, with no presence
					                	// check.
					                	foreach (IMatchResult submatchResult6 in this.AsCorrelationNamePropMatcher.MultiMatchCompound(concreteCompound.AsCorrelationName, retVal, ctxt))
							        	{
					                		retVal = submatchResult6;
					                		IEnumerable<IMatchResult> submatchResultSeq16;
							        		if (concreteCompound.ColumnNamesSequence.HasValue && this.ColumnNamesSequencePropMatcher.Specified)
									        {
									        	submatchResultSeq16 = this.ColumnNamesSequencePropMatcher.Matcher.MultiMatchCompound(concreteCompound.ColumnNamesSequence.Value, retVal, ctxt);
									        }
									        else if (!concreteCompound.ColumnNamesSequence.HasValue && !this.ColumnNamesSequencePropMatcher.Specified)
									        {
												submatchResultSeq16 = MatchResult.SingleElementSequence(retVal);
									        }
									        else 
									        {
									        	yield break;
									        }
											foreach (IMatchResult submatchResult7 in submatchResultSeq16)
									        {
					                			retVal = submatchResult7;
					                			// Only the innermost level yields, so each result
					                			// has passed every one of the seven properties.
					                			yield return retVal;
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
        /// Appends the header "(TdTableOperator _: (", then one group "(@`_.Prop` :" plus the
        /// sub-pattern plus ")" for each property, joined by "&amp;", and finally two closing
        /// parentheses. The properties appear in the same order Match checks them.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdTableOperator _");
            builder.Append(": (");
            builder.Append("(");
			builder.Append("@`_.Name` :");
            // Each sub-matcher appends its own pattern to the same builder, so the nesting of the
            // text follows the nesting of the matchers.
            this.NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.TableOperatorOnClauseSequence` :");
            this.TableOperatorOnClauseSequencePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.ExecuteMap` :");
            this.ExecuteMapPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.OutTableSequence` :");
            this.OutTableSequencePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.UsingNameValues` :");
            this.UsingNameValuesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.AsCorrelationName` :");
            this.AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.ColumnNamesSequence` :");
            this.ColumnNamesSequencePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // These two characters close the property list opened by ": (" and the outer group
            // opened first. Without either one the pattern's parentheses would not balance.
            builder.Append(")");                    
            builder.Append(")");
        }
        }
        /// <summary>
        /// Matcher for TdTableOperatorOnClause nodes. It gets its four property matchers through
        /// the constructor and keeps them for its whole lifetime.
        /// </summary>
        public class TdTableOperatorOnClauseMatcher : BaseTypeMatcher
        {
 
            /// <summary>
            /// OnExpression is required and is a plain IMatcher. The other three fields are
            /// OptionMatchers, whose Specified flag must agree with the node's HasValue.
            /// </summary>
            private IMatcher OnExpressionPropMatcher;
            private OptionMatcher AsClausePropMatcher;
            private OptionMatcher HashOrPartitionOrDimensionPropMatcher;
            private OptionMatcher OrderByPropMatcher;
     
            /// <summary>
            /// Each argument is stored as given, in the order the matching methods later use the
            /// fields.
            /// </summary>
            public TdTableOperatorOnClauseMatcher(IMatcher OnExpressionPropMatcher, OptionMatcher AsClausePropMatcher, OptionMatcher HashOrPartitionOrDimensionPropMatcher, OptionMatcher OrderByPropMatcher)
            {
                this.OnExpressionPropMatcher = OnExpressionPropMatcher;
                this.AsClausePropMatcher = AsClausePropMatcher;
                this.HashOrPartitionOrDimensionPropMatcher = HashOrPartitionOrDimensionPropMatcher;
                this.OrderByPropMatcher = OrderByPropMatcher;
            }
            /// <summary>
            /// Same single-answer scheme as the table operator matcher, checking OnExpression,
            /// AsClause, HashOrPartitionOrDimension and OrderBy in that order and stopping at the
            /// first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;
                if (compound is TdTableOperatorOnClause)
                {
                    TdTableOperatorOnClause concreteCompound = (TdTableOperatorOnClause)compound;
                    retVal = new MatchResult(true);
                    IMatchResult submatchResult;
                	// OnExpression is checked first and unconditionally, so a node that fails
                	// there never has its optional clauses examined.
                	submatchResult = this.OnExpressionPropMatcher.MatchCompound(concreteCompound.OnExpression);
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
		        	// Example: a node with an AsClause matched against an AsClausePropMatcher that
		        	// is not Specified falls to the else branch and fails.
		        	if (concreteCompound.AsClause.HasValue && this.AsClausePropMatcher.Specified)
			        {
			        	submatchResult = this.AsClausePropMatcher.Matcher.MatchCompound(concreteCompound.AsClause.Value);
			        }
			        else if (!concreteCompound.AsClause.HasValue && !this.AsClausePropMatcher.Specified)
			        {
						submatchResult = new MatchResult(true);
			        }
			        else 
			        {
			        	submatchResult = MatchResult.Fail;
			        }
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
		        	// HashOrPartitionOrDimension follows the same presence rule as AsClause.
		        	if (concreteCompound.HashOrPartitionOrDimension.HasValue && this.HashOrPartitionOrDimensionPropMatcher.Specified)
			        {
			        	submatchResult = this.HashOrPartitionOrDimensionPropMatcher.Matcher.MatchCompound(concreteCompound.HashOrPartitionOrDimension.Value);
			        }
			        else if (!concreteCompound.HashOrPartitionOrDimension.HasValue && !this.HashOrPartitionOrDimensionPropMatcher.Specified)
			        {
						submatchResult = new MatchResult(true);
			        }
			        else 
			        {
			        	submatchResult = MatchResult.Fail;
			        }
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
		        	// OrderBy follows the same presence rule as AsClause and is the last property
		        	// checked.
		        	if (concreteCompound.OrderBy.HasValue && this.OrderByPropMatcher.Specified)
			        {
			        	submatchResult = this.OrderByPropMatcher.Matcher.MatchCompound(concreteCompound.OrderBy.Value);
			        }
			        else if (!concreteCompound.OrderBy.HasValue && !this.OrderByPropMatcher.Specified)
			        {
						submatchResult = new MatchResult(true);
			        }
			        else 
			        {
			        	submatchResult = MatchResult.Fail;
			        }
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
                }
                else
                {
                    // A node that is not a TdTableOperatorOnClause fails without running any
                    // property matcher.
                    retVal = MatchResult.Fail;
                }
                return retVal;
            }
            /// <summary>
            /// Enumerates every combination of alternatives for OnExpression, AsClause,
            /// HashOrPartitionOrDimension and OrderBy, nested in that order. Each level starts from
            /// the result chosen at the level above. The sequence is empty for any other node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult retVal = currBs;
                if (compound is TdTableOperatorOnClause)
                {
                    TdTableOperatorOnClause concreteCompound = (TdTableOperatorOnClause)compound;
					foreach (IMatchResult submatchResult1 in this.OnExpressionPropMatcher.MultiMatchCompound(concreteCompound.OnExpression, retVal, ctxt))
			        {
	                	retVal = submatchResult1;
	                	IEnumerable<IMatchResult> submatchResultSeq11;
			        	if (concreteCompound.AsClause.HasValue && this.AsClausePropMatcher.Specified)
				        {
				        	submatchResultSeq11 = this.AsClausePropMatcher.Matcher.MultiMatchCompound(concreteCompound.AsClause.Value, retVal, ctxt);
				        }
				        else if (!concreteCompound.AsClause.HasValue && !this.AsClausePropMatcher.Specified)
				        {
							// Absence on both sides gives exactly one alternative, the current
							// result, so this level passes the result through unchanged.
							submatchResultSeq11 = MatchResult.SingleElementSequence(retVal);
				        }
				        else 
				        {
				        	// break leaves the OnExpression loop. No statement follows that loop,
				        	// so the enumeration ends, with the same effect as the yield break
				        	// used at the other levels. As the check does not depend on retVal, it
				        	// is reached before anything is yielded.
				        	break;
				        }
						foreach (IMatchResult submatchResult2 in submatchResultSeq11)
				        {
		                	retVal = submatchResult2;
		                	IEnumerable<IMatchResult> submatchResultSeq12;
				        	if (concreteCompound.HashOrPartitionOrDimension.HasValue && this.HashOrPartitionOrDimensionPropMatcher.Specified)
					        {
					        	submatchResultSeq12 = this.HashOrPartitionOrDimensionPropMatcher.Matcher.MultiMatchCompound(concreteCompound.HashOrPartitionOrDimension.Value, retVal, ctxt);
					        }
					        else if (!concreteCompound.HashOrPartitionOrDimension.HasValue && !this.HashOrPartitionOrDimensionPropMatcher.Specified)
					        {
								submatchResultSeq12 = MatchResult.SingleElementSequence(retVal);
					        }
					        else 
					        {
					        	// A presence mismatch here also ends the enumeration before any
					        	// result is produced.
					        	yield break;
					        }
							foreach (IMatchResult submatchResult3 in submatchResultSeq12)
					        {
			                	retVal = submatchResult3;
			                	IEnumerable<IMatchResult> submatchResultSeq13;
					        	if (concreteCompound.OrderBy.HasValue && this.OrderByPropMatcher.Specified)
						        {
						        	submatchResultSeq13 = this.OrderByPropMatcher.Matcher.MultiMatchCompound(concreteCompound.OrderBy.Value, retVal, ctxt);
						        }
						        else if (!concreteCompound.OrderBy.HasValue && !this.OrderByPropMatcher.Specified)
						        {
									submatchResultSeq13 = MatchResult.SingleElementSequence(retVal);
						        }
						        else 
						        {
						        	yield break;
						        }
								foreach (IMatchResult submatchResult4 in submatchResultSeq13)
						        {
				                	retVal = submatchResult4;
				                	// Each yielded result has passed all four properties.
				                	yield return retVal;
						        }
					        }
				        }
			        }
                }
            }
        /// <summary>
        /// Writes the header "TdTableOperatorOnClause _" and then the four property groups joined
        /// by "&amp;", in the same order the matching methods use.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdTableOperatorOnClause _");
            builder.Append(": (");
            builder.Append("(");
			builder.Append("@`_.OnExpression` :");
            // OnExpressionPropMatcher is a plain IMatcher, while the next three are
            // OptionMatchers. All four append their own pattern into the shared builder.
            this.OnExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.AsClause` :");
            this.AsClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.HashOrPartitionOrDimension` :");
            this.HashOrPartitionOrDimensionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.OrderBy` :");
            this.OrderByPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // Closes the property list and then the outer group, balancing the two openings above.
            builder.Append(")");                    
            builder.Append(")");
        }
        }
        public partial class TdCalcMatrixMatcher : BaseTypeMatcher
        {
 
            /// <summary>
            /// Of the nine property matchers, OnOption and UsingPhase are plain IMatcher fields for
            /// required properties. The other seven are OptionMatchers for properties a node may
            /// lack.
            /// </summary>
            private OptionMatcher SysfnlibDotPropMatcher;
            private IMatcher OnOptionPropMatcher;
            private OptionMatcher HashByPropMatcher;
            private OptionMatcher LocalOrderPropMatcher;
            private IMatcher UsingPhasePropMatcher;
            private OptionMatcher CalcTypePropMatcher;
            private OptionMatcher OutputPropMatcher;
            private OptionMatcher NullHandlingPropMatcher;
            private OptionMatcher AsClausePropMatcher;
     
            /// <summary>
            /// Each argument is stored as given. The parameter order matches the order in which
            /// Match and MultiMatchCompound visit the properties.
            /// </summary>
            public TdCalcMatrixMatcher(OptionMatcher SysfnlibDotPropMatcher, IMatcher OnOptionPropMatcher, OptionMatcher HashByPropMatcher, OptionMatcher LocalOrderPropMatcher, IMatcher UsingPhasePropMatcher, OptionMatcher CalcTypePropMatcher, OptionMatcher OutputPropMatcher, OptionMatcher NullHandlingPropMatcher, OptionMatcher AsClausePropMatcher)
            {
                this.SysfnlibDotPropMatcher = SysfnlibDotPropMatcher;
                this.OnOptionPropMatcher = OnOptionPropMatcher;
                this.HashByPropMatcher = HashByPropMatcher;
                this.LocalOrderPropMatcher = LocalOrderPropMatcher;
                this.UsingPhasePropMatcher = UsingPhasePropMatcher;
                this.CalcTypePropMatcher = CalcTypePropMatcher;
                this.OutputPropMatcher = OutputPropMatcher;
                this.NullHandlingPropMatcher = NullHandlingPropMatcher;
                this.AsClausePropMatcher = AsClausePropMatcher;
            }
            /// <summary>
            /// Single-answer match over nine properties in this order: SysfnlibDot, OnOption,
            /// HashBy, LocalOrder, UsingPhase, CalcType, Output, NullHandling, AsClause. The first
            /// failure is returned as is. A node of another type gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;
                if (compound is TdCalcMatrix)
                {
                    TdCalcMatrix concreteCompound = (TdCalcMatrix)compound;
                    retVal = new MatchResult(true);
                    IMatchResult submatchResult;
		        	// The first property is optional, so a presence mismatch on SysfnlibDot
		        	// rejects the node before any required matcher runs.
		        	if (concreteCompound.SysfnlibDot.HasValue && this.SysfnlibDotPropMatcher.Specified)
			        {
			        	submatchResult = this.SysfnlibDotPropMatcher.Matcher.MatchCompound(concreteCompound.SysfnlibDot.Value);
			        }
			        else if (!concreteCompound.SysfnlibDot.HasValue && !this.SysfnlibDotPropMatcher.Specified)
			        {
						submatchResult = new MatchResult(true);
			        }
			        else 
			        {
			        	submatchResult = MatchResult.Fail;
			        }
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
                	// OnOption is required and matched directly, with no HasValue guard.
                	submatchResult = this.OnOptionPropMatcher.MatchCompound(concreteCompound.OnOption);
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
		        	if (concreteCompound.HashBy.HasValue && this.HashByPropMatcher.Specified)
			        {
			        	submatchResult = this.HashByPropMatcher.Matcher.MatchCompound(concreteCompound.HashBy.Value);
			        }
			        else if (!concreteCompound.HashBy.HasValue && !this.HashByPropMatcher.Specified)
			        {
						submatchResult = new MatchResult(true);
			        }
			        else 
			        {
			        	submatchResult = MatchResult.Fail;
			        }
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
		        	if (concreteCompound.LocalOrder.HasValue && this.LocalOrderPropMatcher.Specified)
			        {
			        	submatchResult = this.LocalOrderPropMatcher.Matcher.MatchCompound(concreteCompound.LocalOrder.Value);
			        }
			        else if (!concreteCompound.LocalOrder.HasValue && !this.LocalOrderPropMatcher.Specified)
			        {
						submatchResult = new MatchResult(true);
			        }
			        else 
			        {
			        	submatchResult = MatchResult.Fail;
			        }
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
                	// UsingPhase is the second required property and is also matched directly.
                	submatchResult = this.UsingPhasePropMatcher.MatchCompound(concreteCompound.UsingPhase);
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
		        	if (concreteCompound.CalcType.HasValue && this.CalcTypePropMatcher.Specified)
			        {
			        	submatchResult = this.CalcTypePropMatcher.Matcher.MatchCompound(concreteCompound.CalcType.Value);
			        }
			        else if (!concreteCompound.CalcType.HasValue && !this.CalcTypePropMatcher.Specified)
			        {
						submatchResult = new MatchResult(true);
			        }
			        else 
			        {
			        	submatchResult = MatchResult.Fail;
			        }
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
		        	if (concreteCompound.Output.HasValue && this.OutputPropMatcher.Specified)
			        {
			        	submatchResult = this.OutputPropMatcher.Matcher.MatchCompound(concreteCompound.Output.Value);
			        }
			        else if (!concreteCompound.Output.HasValue && !this.OutputPropMatcher.Specified)
			        {
						submatchResult = new MatchResult(true);
			        }
			        else 
			        {
			        	submatchResult = MatchResult.Fail;
			        }
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
		        	if (concreteCompound.NullHandling.HasValue && this.NullHandlingPropMatcher.Specified)
			        {
			        	submatchResult = this.NullHandlingPropMatcher.Matcher.MatchCompound(concreteCompound.NullHandling.Value);
			        }
			        else if (!concreteCompound.NullHandling.HasValue && !this.NullHandlingPropMatcher.Specified)
			        {
						submatchResult = new MatchResult(true);
			        }
			        else 
			        {
			        	submatchResult = MatchResult.Fail;
			        }
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        retVal = retVal.Combine(submatchResult);
		        	if (concreteCompound.AsClause.HasValue && this.AsClausePropMatcher.Specified)
			        {
			        	submatchResult = this.AsClausePropMatcher.Matcher.MatchCompound(concreteCompound.AsClause.Value);
			        }
			        else if (!concreteCompound.AsClause.HasValue && !this.AsClausePropMatcher.Specified)
			        {
						submatchResult = new MatchResult(true);
			        }
			        else 
			        {
			        	submatchResult = MatchResult.Fail;
			        }
			        if (!submatchResult.Success)
			        {
			        	return submatchResult;
			        }
			        // After this Combine, retVal holds the starting success combined with all nine
			        // sub-results.
			        retVal = retVal.Combine(submatchResult);
                }
                else
                {
                    retVal = MatchResult.Fail;
                }
                return retVal;
            }
            /// <summary>
            /// Enumerates every combination of alternatives across the nine properties, nested in
            /// the same order as Match. Each level is handed the result chosen at the level above,
            /// and ctxt is passed unchanged. The sequence is empty for a node that is not a
            /// TdCalcMatrix.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult retVal = currBs;
                if (compound is TdCalcMatrix)
                {
                    TdCalcMatrix concreteCompound = (TdCalcMatrix)compound;
					// The first property is optional, so its source sequence is chosen before the
					// outermost loop starts. A mismatch is detected before any sub-matcher has
					// run.
					IEnumerable<IMatchResult> submatchResultSeq1;
		        	if (concreteCompound.SysfnlibDot.HasValue && this.SysfnlibDotPropMatcher.Specified)
			        {
			        	submatchResultSeq1 = this.SysfnlibDotPropMatcher.Matcher.MultiMatchCompound(concreteCompound.SysfnlibDot.Value, retVal, ctxt);
			        }
			        else if (!concreteCompound.SysfnlibDot.HasValue && !this.SysfnlibDotPropMatcher.Specified)
			        {
						// Absence on both sides passes currBs through as the single alternative.
						submatchResultSeq1 = MatchResult.SingleElementSequence(retVal);
			        }
			        else 
			        {
			        	// Nothing has been yielded yet, so this yield break leaves the sequence
			        	// empty.
			        	yield break;
			        }
					foreach (IMatchResult submatchResult2 in submatchResultSeq1)
			        {
	                	retVal = submatchResult2;
	                	// OnOption is required, so its alternatives are looped over directly for
	                	// each SysfnlibDot alternative.
	                	foreach (IMatchResult submatchResult3 in this.OnOptionPropMatcher.MultiMatchCompound(concreteCompound.OnOption, retVal, ctxt))
			        	{
	                		retVal = submatchResult3;
	                		IEnumerable<IMatchResult> submatchResultSeq4;
			        		if (concreteCompound.HashBy.HasValue && this.HashByPropMatcher.Specified)
					        {
					        	submatchResultSeq4 = this.HashByPropMatcher.Matcher.MultiMatchCompound(concreteCompound.HashBy.Value, retVal, ctxt);
					        }
					        else if (!concreteCompound.HashBy.HasValue && !this.HashByPropMatcher.Specified)
					        {
								submatchResultSeq4 = MatchResult.SingleElementSequence(retVal);
					        }
					        else 
					        {
					        	// The presence test ignores retVal, so this line is reached before
					        	// any yield, and the enumeration ends empty.
					        	yield break;
					        }
							foreach (IMatchResult submatchResult5 in submatchResultSeq4)
					        {
			                	retVal = submatchResult5;
			                	IEnumerable<IMatchResult> submatchResultSeq6;
					        	if (concreteCompound.LocalOrder.HasValue && this.LocalOrderPropMatcher.Specified)
						        {
						        	submatchResultSeq6 = this.LocalOrderPropMatcher.Matcher.MultiMatchCompound(concreteCompound.LocalOrder.Value, retVal, ctxt);
						        }
						        else if (!concreteCompound.LocalOrder.HasValue && !this.LocalOrderPropMatcher.Specified)
						        {
									submatchResultSeq6 = MatchResult.SingleElementSequence(retVal);
						        }
						        else 
						        {
						        	yield break;
						        }
								foreach (IMatchResult submatchResult7 in submatchResultSeq6)
						        {
				                	retVal = submatchResult7;
				                	// UsingPhase is required and, like OnOption, is looped over
				                	// with no presence check.
				                	foreach (IMatchResult submatchResult8 in this.UsingPhasePropMatcher.MultiMatchCompound(concreteCompound.UsingPhase, retVal, ctxt))
						        	{
				                		retVal = submatchResult8;
				                		IEnumerable<IMatchResult> submatchResultSeq9;
						        		if (concreteCompound.CalcType.HasValue && this.CalcTypePropMatcher.Specified)
								        {
								        	submatchResultSeq9 = this.CalcTypePropMatcher.Matcher.MultiMatchCompound(concreteCompound.CalcType.Value, retVal, ctxt);
								        }
								        else if (!concreteCompound.CalcType.HasValue && !this.CalcTypePropMatcher.Specified)
								        {
											submatchResultSeq9 = MatchResult.SingleElementSequence(retVal);
								        }
								        else 
								        {
								        	yield break;
								        }
										foreach (IMatchResult submatchResult10 in submatchResultSeq9)
								        {
						                	retVal = submatchResult10;
						                	IEnumerable<IMatchResult> submatchResultSeq11;
								        	if (concreteCompound.Output.HasValue && this.OutputPropMatcher.Specified)
									        {
									        	submatchResultSeq11 = this.OutputPropMatcher.Matcher.MultiMatchCompound(concreteCompound.Output.Value, retVal, ctxt);
									        }
									        else if (!concreteCompound.Output.HasValue && !this.OutputPropMatcher.Specified)
									        {
												submatchResultSeq11 = MatchResult.SingleElementSequence(retVal);
									        }
									        else 
									        {
									        	yield break;
									        }
											foreach (IMatchResult submatchResult12 in submatchResultSeq11)
									        {
							                	retVal = submatchResult12;
							                	IEnumerable<IMatchResult> submatchResultSeq13;
									        	if (concreteCompound.NullHandling.HasValue && this.NullHandlingPropMatcher.Specified)
									        	{
									        		submatchResultSeq13 = this.NullHandlingPropMatcher.Matcher.MultiMatchCompound(concreteCompound.NullHandling.Value, retVal, ctxt);
									        	}
									        	else if (!concreteCompound.NullHandling.HasValue && !this.NullHandlingPropMatcher.Specified)
									        	{
													submatchResultSeq13 = MatchResult.SingleElementSequence(retVal);
									        	}
									        	else 
									        	{
									        		// As at the other optional levels, a NullHandling
									        		// mismatch ends the enumeration with no results.
									        		yield break;
									        	}
										        foreach (IMatchResult submatchResult14 in submatchResultSeq13)
											    {
								                	retVal = submatchResult14;
								                	IEnumerable<IMatchResult> submatchResultSeq15;
										        	if (concreteCompound.AsClause.HasValue && this.AsClausePropMatcher.Specified)
											        {
											        	submatchResultSeq15 = this.AsClausePropMatcher.Matcher.MultiMatchCompound(concreteCompound.AsClause.Value, retVal, ctxt);
											        }
											        else if (!concreteCompound.AsClause.HasValue && !this.AsClausePropMatcher.Specified)
											        {
														submatchResultSeq15 = MatchResult.SingleElementSequence(retVal);
											        }
											        else 
											        {
											        	yield break;
											        }
													foreach (IMatchResult submatchResult16 in submatchResultSeq15)
											        {
									                	retVal = submatchResult16;
									                	// Only this innermost level yields. Each value
									                	// carries one chosen alternative for every one of
									                	// the nine properties.
									                	yield return retVal;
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
        }
    }
}

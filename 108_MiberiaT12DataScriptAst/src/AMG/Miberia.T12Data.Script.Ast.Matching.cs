/*
 * Matchers for several script syntax-tree node types test a node against per-property sub-matchers
 * supplied at construction. Match gives a single result: it checks the node's runtime type, then
 * each property in a fixed order, stops at the first failure, and otherwise folds every property
 * result into one through Combine. MultiMatchCompound instead lazily enumerates every way the
 * properties can match. It threads the result of each property into the next through nested loops,
 * so later properties see what earlier ones produced. GenerateMatchinePattern writes the same
 * property order as text, joining property clauses with an ampersand.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
namespace Miberia.T12Data.Script.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		//---------------------------------------------------------------
				// 					TDS WITH PARAMETER
		//---------------------------------------------------------------
		
		public partial class TdsWithParameterMatcher : BaseTypeMatcher
		{
			//---------------------------------------------------------------
				// 					CompoundMatcher
			//---------------------------------------------------------------
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// retBs starts as the caller's result and is overwritten at each loop level before
				// it is passed further down.
				IMatchResult retBs = currBs;
				// A node of any other type makes the iterator end without yielding, so the caller
				// sees an empty sequence rather than a failure result.
				if (compound is TdsWithParameter)
				{
					TdsWithParameter structuredCompound = (TdsWithParameter)compound;
					IEnumerable<IMatchResult> isupSequenceSPL;
					// SPL is optional on both sides: the inner matcher runs only when the node has
					// a value and the option matcher was built as specified.
					if (structuredCompound.SPL.HasValue && SPLPropMatcher.Specified)
					{
						isupSequenceSPL = SPLPropMatcher.Matcher.MultiMatchAtom(structuredCompound.SPL.Value, retBs, ctxt);
					}
					else if (!structuredCompound.SPL.HasValue && !SPLPropMatcher.Specified)
					{
						// When the value is absent and no matcher was specified, the incoming
						// result is wrapped so the loop below still runs once with it unchanged.
						isupSequenceSPL = MatchResult.SingleElementSequence(retBs);
					}
					else
					{
						// A presence mismatch, such as an SPL value checked against an unspecified
						// option, ends the enumeration with no alternatives.
						yield break;
					}
					// SPL is the only property checked here, so each alternative the SPL matcher
					// produces is yielded directly as a complete match.
					foreach (IMatchResult rNewBs in isupSequenceSPL)
					{
						retBs = rNewBs;
						yield return retBs;
					}
				}
			}
			
			//---------------------------------------------------------------
				// 					IMatcher methods
			//---------------------------------------------------------------
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// The text mirrors the property order used in matching, e.g. "(TdsWithParameter _:
				// ((@`_.SPL` :" then the sub-pattern, then three closing parentheses.
				builder.Append("(");
				builder.Append("TdsWithParameter _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SPL` :");
				SPLPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		} // class TdsWithParameterMatcher
		
		//---------------------------------------------------------------
				// 					TDS COMMON DATA ENCRYPTION
		//---------------------------------------------------------------
		
		public class TdsCommonDataEncryptionMatcher : BaseTypeMatcher
		{
			// Constructors
			public TdsCommonDataEncryptionMatcher(
			IMatcher OnOffKeywordPropMatcher) : base()
			{
				// The sub-matcher is kept for the life of this matcher and is shared by Match,
				// MultiMatchCompound and the pattern writer.
				this.OnOffKeywordPropMatcher = OnOffKeywordPropMatcher;
			}
			
			// Methods
			public override IMatchResult Match(ICompound compound)
			{
				// Only a TdsCommonDataEncryption node can match; every other node type gets
				// MatchResult.Fail.
				if (compound is TdsCommonDataEncryption)
				{
					TdsCommonDataEncryption castedCompound = (TdsCommonDataEncryption)compound;
					IMatchResult retBs = new MatchResult(true);
					// OnOffKeyword is tested as an atom through MatchAtom, not descended into as a
					// compound.
					IMatchResult matchOnOffKeywordProp = OnOffKeywordPropMatcher.MatchAtom(castedCompound.OnOffKeyword);
					if (!matchOnOffKeywordProp.Success)
					{
						// The sub-matcher's own failing result is returned, not MatchResult.Fail,
						// so whatever it carries reaches the caller unchanged.
						return matchOnOffKeywordProp;
					}
					// The property result is folded into the plain success created above, so the
					// returned value carries what the keyword match produced.
					retBs = retBs.Combine(matchOnOffKeywordProp);
					
					return retBs;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult retBs = currBs;
				if (compound is TdsCommonDataEncryption)
				{
					TdsCommonDataEncryption structuredCompound = (TdsCommonDataEncryption)compound;
					// The keyword matcher receives the running result, so it can build on results
					// produced by an enclosing matcher.
					IEnumerable<IMatchResult> isupSequenceOnOffKeyword = OnOffKeywordPropMatcher.MultiMatchAtom(structuredCompound.OnOffKeyword, retBs, ctxt);
					foreach (IMatchResult rNewBs in isupSequenceOnOffKeyword)
					{
						retBs = rNewBs;
						
						// Each keyword alternative is a complete match for this node and is
						// yielded as soon as it is produced.
						yield return retBs;
					}
				}
			}
			
			// Atributes
			private IMatcher OnOffKeywordPropMatcher;
			
			//---------------------------------------------------------------
				// 					IMatcher methods
			//---------------------------------------------------------------
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Output has the form "(TdsCommonDataEncryption _: ((@`_.OnOffKeyword` :" followed
				// by the sub-pattern and three closing parentheses.
				builder.Append("(");
				builder.Append("TdsCommonDataEncryption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.OnOffKeyword` :");
				OnOffKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		} // class TdsCommonDataEncryptionMatcher
		
		//---------------------------------------------------------------
				// 					TDS COMMON FILLER
		//---------------------------------------------------------------
		
		public class TdsCommonFillerMatcher : BaseTypeMatcher
		{
			// Constructors
			public TdsCommonFillerMatcher(
			OptionMatcher PointPropMatcher,
			IMatcher FieldNamePropMatcher,
			IMatcher StartPositionPropMatcher,
			IMatcher DataTypePropMatcher) : base()
			{
				// Point takes an OptionMatcher because that property may be absent on the node;
				// the other three properties are always matched.
				this.PointPropMatcher = PointPropMatcher;
				this.FieldNamePropMatcher = FieldNamePropMatcher;
				this.StartPositionPropMatcher = StartPositionPropMatcher;
				this.DataTypePropMatcher = DataTypePropMatcher;
			}
			
			// Methods
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsCommonFiller)
				{
					TdsCommonFiller castedCompound = (TdsCommonFiller)compound;
					IMatchResult retBs = new MatchResult(true);
					IMatchResult matchPointProp;
					// Three cases: both present runs the inner matcher; both absent counts as
					// success; any mismatch fails. For example, a filler without Point checked
					// against a matcher built with a Point pattern gets MatchResult.Fail.
					if (castedCompound.Point.HasValue && PointPropMatcher.Specified)
					{
						matchPointProp = PointPropMatcher.Matcher.MatchAtom(castedCompound.Point.Value);
					}
					else if (!castedCompound.Point.HasValue && !PointPropMatcher.Specified)
					{
						matchPointProp = new MatchResult(true);
					}
					else
					{
						matchPointProp = MatchResult.Fail;
					}
					// Stopping here means FieldName, StartPosition and DataType are never
					// evaluated once Point has failed.
					if (!matchPointProp.Success)
					{
						return matchPointProp;
					}
					retBs = retBs.Combine(matchPointProp);
					// FieldName is matched as an atom, while StartPosition and DataType below are
					// matched as compounds whose matchers descend into their subnodes.
					IMatchResult matchFieldNameProp = FieldNamePropMatcher.MatchAtom(castedCompound.FieldName);
					if (!matchFieldNameProp.Success)
					{
						return matchFieldNameProp;
					}
					// Each successful property is combined in declaration order, so the final
					// result holds the contributions of all four properties.
					retBs = retBs.Combine(matchFieldNameProp);
					IMatchResult matchStartPositionProp = StartPositionPropMatcher.MatchCompound(castedCompound.StartPosition);
					if (!matchStartPositionProp.Success)
					{
						return matchStartPositionProp;
					}
					retBs = retBs.Combine(matchStartPositionProp);
					IMatchResult matchDataTypeProp = DataTypePropMatcher.MatchCompound(castedCompound.DataType);
					if (!matchDataTypeProp.Success)
					{
						return matchDataTypeProp;
					}
					retBs = retBs.Combine(matchDataTypeProp);
					
					return retBs;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
			/// <summary>
			/// Unlike Match, this enumerates every combination of property alternatives lazily; a
			/// caller that stops iterating early skips the remaining work.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult retBs = currBs;
				if (compound is TdsCommonFiller)
				{
					TdsCommonFiller structuredCompound = (TdsCommonFiller)compound;
					IEnumerable<IMatchResult> isupSequencePoint;
					// The same three-way optional check as in Match, but a mismatch ends the
					// enumeration instead of returning a failure result.
					if (structuredCompound.Point.HasValue && PointPropMatcher.Specified)
					{
						isupSequencePoint = PointPropMatcher.Matcher.MultiMatchAtom(structuredCompound.Point.Value, retBs, ctxt);
					}
					else if (!structuredCompound.Point.HasValue && !PointPropMatcher.Specified)
					{
						// With Point absent on both sides, the incoming result passes through as
						// the single starting point for the FieldName loop.
						isupSequencePoint = MatchResult.SingleElementSequence(retBs);
					}
					else
					{
						yield break;
					}
					// Loops nest in property order, so alternatives multiply: two Point results,
					// each with three FieldName results, give up to six starting points for
					// StartPosition.
					foreach (IMatchResult rNewBs in isupSequencePoint)
					{
						// Reassigning retBs at the top of each level resets it to this branch's
						// result; without it the last result from a deeper loop would leak into
						// the next sibling branch.
						retBs = rNewBs;
						IEnumerable<IMatchResult> isupSequenceFieldName = FieldNamePropMatcher.MultiMatchAtom(structuredCompound.FieldName, retBs, ctxt);
						foreach (IMatchResult rNewBs1 in isupSequenceFieldName)
						{
							retBs = rNewBs1;
							// The inner call receives retBs as it stands now, so StartPosition is
							// matched on top of the chosen Point and FieldName results.
							IEnumerable<IMatchResult> isupSequenceStartPosition = StartPositionPropMatcher.MultiMatchCompound(structuredCompound.StartPosition, retBs, ctxt);
							foreach (IMatchResult rNewBs2 in isupSequenceStartPosition)
							{
								retBs = rNewBs2;
								IEnumerable<IMatchResult> isupSequenceDataType = DataTypePropMatcher.MultiMatchCompound(structuredCompound.DataType, retBs, ctxt);
								foreach (IMatchResult rNewBs3 in isupSequenceDataType)
								{
									retBs = rNewBs3;
									
									// A result is yielded only after all four properties have
									// matched along one path, so each yielded value is a full
									// combination.
									yield return retBs;
								}
							}
						}
					}
				}
			}
			
			// Atributes
			private OptionMatcher PointPropMatcher;
			private IMatcher FieldNamePropMatcher;
			private IMatcher StartPositionPropMatcher;
			private IMatcher DataTypePropMatcher;
			
			//---------------------------------------------------------------
				// 					IMatcher methods
			//---------------------------------------------------------------
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Property clauses are written in the same order Match checks them: Point,
				// FieldName, StartPosition, DataType.
				builder.Append("(");
				builder.Append("TdsCommonFiller _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// Each ampersand joins the preceding property clause to the next, so all four
				// clauses sit inside one group.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FieldName` :");
				FieldNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.StartPosition` :");
				StartPositionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		} // class TdsCommonFillerMatcher
		
		//---------------------------------------------------------------
				// 					TDS COMMON IMPORT
		//---------------------------------------------------------------
		
		public class TdsCommonImportMatcher : BaseTypeMatcher
		{
			// Constructors
			public TdsCommonImportMatcher(
			OptionMatcher PointPropMatcher,
			OptionMatcher InFileNodePropMatcher,
			OptionMatcher InModOrHoldFreeNodePropMatcher,
			ISeqMatcher<TdsCommonImportPart> PartsPropMatcher,
			ISeqMatcher<TdsCommonImportApply> ApplyNodePropMatcher) : base()
			{
				// Point, InFileNode and InModOrHoldFreeNode may be absent on the node; Parts and
				// ApplyNode are lists handled by sequence matchers.
				this.PointPropMatcher = PointPropMatcher;
				this.InFileNodePropMatcher = InFileNodePropMatcher;
				this.InModOrHoldFreeNodePropMatcher = InModOrHoldFreeNodePropMatcher;
				this.PartsPropMatcher = PartsPropMatcher;
				this.ApplyNodePropMatcher = ApplyNodePropMatcher;
			}
			
			// Methods
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsCommonImport)
				{
					TdsCommonImport castedCompound = (TdsCommonImport)compound;
					IMatchResult retBs = new MatchResult(true);
					IMatchResult matchPointProp;
					// Point is an optional atom, while the two optional nodes below are optional
					// compounds matched through their option's inner matcher.
					if (castedCompound.Point.HasValue && PointPropMatcher.Specified)
					{
						matchPointProp = PointPropMatcher.Matcher.MatchAtom(castedCompound.Point.Value);
					}
					else if (!castedCompound.Point.HasValue && !PointPropMatcher.Specified)
					{
						matchPointProp = new MatchResult(true);
					}
					else
					{
						matchPointProp = MatchResult.Fail;
					}
					if (!matchPointProp.Success)
					{
						return matchPointProp;
					}
					retBs = retBs.Combine(matchPointProp);
					IMatchResult matchInFileNodeProp;
					// InFileNode follows the same rule as Point: match only when both sides are
					// present, succeed when both are absent, fail on a mismatch.
					if (castedCompound.InFileNode.HasValue && InFileNodePropMatcher.Specified)
					{
						matchInFileNodeProp = InFileNodePropMatcher.Matcher.MatchCompound(castedCompound.InFileNode.Value);
					}
					else if (!castedCompound.InFileNode.HasValue && !InFileNodePropMatcher.Specified)
					{
						matchInFileNodeProp = new MatchResult(true);
					}
					else
					{
						matchInFileNodeProp = MatchResult.Fail;
					}
					if (!matchInFileNodeProp.Success)
					{
						return matchInFileNodeProp;
					}
					retBs = retBs.Combine(matchInFileNodeProp);
					IMatchResult matchInModOrHoldFreeNodeProp;
					if (castedCompound.InModOrHoldFreeNode.HasValue && InModOrHoldFreeNodePropMatcher.Specified)
					{
						matchInModOrHoldFreeNodeProp = InModOrHoldFreeNodePropMatcher.Matcher.MatchCompound(castedCompound.InModOrHoldFreeNode.Value);
					}
					else if (!castedCompound.InModOrHoldFreeNode.HasValue && !InModOrHoldFreeNodePropMatcher.Specified)
					{
						matchInModOrHoldFreeNodeProp = new MatchResult(true);
					}
					else
					{
						matchInModOrHoldFreeNodeProp = MatchResult.Fail;
					}
					if (!matchInModOrHoldFreeNodeProp.Success)
					{
						return matchInModOrHoldFreeNodeProp;
					}
					retBs = retBs.Combine(matchInModOrHoldFreeNodeProp);
					// The sequence matcher is given the whole Parts list starting at position 0.
					IMatchResult matchPartsProp = PartsPropMatcher.Match(0, castedCompound.Parts);
					if (!matchPartsProp.Success)
					{
						return matchPartsProp;
					}
					retBs = retBs.Combine(matchPartsProp);
					// ApplyNode is also a list and is matched from position 0 like Parts; it is
					// checked last, so failures in earlier properties skip it.
					IMatchResult matchApplyNodeProp = ApplyNodePropMatcher.Match(0, castedCompound.ApplyNode);
					if (!matchApplyNodeProp.Success)
					{
						return matchApplyNodeProp;
					}
					retBs = retBs.Combine(matchApplyNodeProp);
					
					return retBs;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
			/// <summary>
			/// Five property levels nest below, so the number of yielded results can be the product
			/// of each level's alternative counts.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult retBs = currBs;
				if (compound is TdsCommonImport)
				{
					TdsCommonImport structuredCompound = (TdsCommonImport)compound;
					IEnumerable<IMatchResult> isupSequencePoint;
					if (structuredCompound.Point.HasValue && PointPropMatcher.Specified)
					{
						isupSequencePoint = PointPropMatcher.Matcher.MultiMatchAtom(structuredCompound.Point.Value, retBs, ctxt);
					}
					else if (!structuredCompound.Point.HasValue && !PointPropMatcher.Specified)
					{
						isupSequencePoint = MatchResult.SingleElementSequence(retBs);
					}
					else
					{
						// Ends the whole enumeration, not one branch; nothing has been yielded yet
						// at this point.
						yield break;
					}
					foreach (IMatchResult rNewBs in isupSequencePoint)
					{
						retBs = rNewBs;
						IEnumerable<IMatchResult> isupSequenceInFileNode;
						if (structuredCompound.InFileNode.HasValue && InFileNodePropMatcher.Specified)
						{
							isupSequenceInFileNode = InFileNodePropMatcher.Matcher.MultiMatchCompound(structuredCompound.InFileNode.Value, retBs, ctxt);
						}
						else if (!structuredCompound.InFileNode.HasValue && !InFileNodePropMatcher.Specified)
						{
							isupSequenceInFileNode = MatchResult.SingleElementSequence(retBs);
						}
						else
						{
							// Although this sits inside the Point loop, the test depends only on
							// the node and the matcher, so a mismatch fires on the first pass and
							// the enumeration ends without yielding anything.
							yield break;
						}
						foreach (IMatchResult rNewBs1 in isupSequenceInFileNode)
						{
							retBs = rNewBs1;
							IEnumerable<IMatchResult> isupSequenceInModOrHoldFreeNode;
							if (structuredCompound.InModOrHoldFreeNode.HasValue && InModOrHoldFreeNodePropMatcher.Specified)
							{
								isupSequenceInModOrHoldFreeNode = InModOrHoldFreeNodePropMatcher.Matcher.MultiMatchCompound(structuredCompound.InModOrHoldFreeNode.Value, retBs, ctxt);
							}
							else if (!structuredCompound.InModOrHoldFreeNode.HasValue && !InModOrHoldFreeNodePropMatcher.Specified)
							{
								isupSequenceInModOrHoldFreeNode = MatchResult.SingleElementSequence(retBs);
							}
							else
							{
								yield break;
							}
							foreach (IMatchResult rNewBs2 in isupSequenceInModOrHoldFreeNode)
							{
								retBs = rNewBs2;
								// The Parts sequence matcher may produce several alternatives, and
								// each one becomes a separate starting point for matching
								// ApplyNode.
								IEnumerable<IMatchResult> isupSequenceParts = PartsPropMatcher.MultiMatch(0, structuredCompound.Parts, retBs, ctxt);
								foreach (IMatchResult rNewBs3 in isupSequenceParts)
								{
									retBs = rNewBs3;
									IEnumerable<IMatchResult> isupSequenceApplyNode = ApplyNodePropMatcher.MultiMatch(0, structuredCompound.ApplyNode, retBs, ctxt);
									foreach (IMatchResult rNewBs4 in isupSequenceApplyNode)
									{
										retBs = rNewBs4;
										
										// Yielded only once all five properties, including both
										// lists, have matched along this path.
										yield return retBs;
									}
								}
							}
						}
					}
				}
			}
			
			// Atributes
			private OptionMatcher PointPropMatcher;
			private OptionMatcher InFileNodePropMatcher;
			private OptionMatcher InModOrHoldFreeNodePropMatcher;
			private ISeqMatcher<TdsCommonImportPart> PartsPropMatcher;
			private ISeqMatcher<TdsCommonImportApply> ApplyNodePropMatcher;
			
			//---------------------------------------------------------------
				// 					IMatcher methods
			//---------------------------------------------------------------
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Clauses appear in the same order as in matching: Point, InFileNode,
				// InModOrHoldFreeNode, Parts, ApplyNode.
				builder.Append("(");
				builder.Append("TdsCommonImport _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.InFileNode` :");
				InFileNodePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.InModOrHoldFreeNode` :");
				InModOrHoldFreeNodePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Parts` :");
				PartsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ApplyNode` :");
				ApplyNodePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		} // class TdsCommonImportMatcher
		
		//---------------------------------------------------------------
				// 					TDS COMMON IMPORT APPLY
		//---------------------------------------------------------------
		
		public class TdsCommonImportApplyMatcher : BaseTypeMatcher
		{
			// Constructors
			public TdsCommonImportApplyMatcher(
			IMatcher LabelPropMatcher,
			OptionMatcher WherePropMatcher,
			OptionMatcher ConditionPropMatcher) : base()
			{
				// Label is always matched; Where and Condition are optional and use OptionMatcher.
				this.LabelPropMatcher = LabelPropMatcher;
				this.WherePropMatcher = WherePropMatcher;
				this.ConditionPropMatcher = ConditionPropMatcher;
			}
			
			// Methods
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsCommonImportApply)
				{
					TdsCommonImportApply castedCompound = (TdsCommonImportApply)compound;
					IMatchResult retBs = new MatchResult(true);
					// Label is checked first, so a Label failure returns before either optional
					// property is examined.
					IMatchResult matchLabelProp = LabelPropMatcher.MatchAtom(castedCompound.Label);
					if (!matchLabelProp.Success)
					{
						return matchLabelProp;
					}
					retBs = retBs.Combine(matchLabelProp);
					IMatchResult matchWhereProp;
					// Where is an optional atom: present-and-specified runs the inner matcher,
					// absent-and-unspecified succeeds, any mismatch fails.
					if (castedCompound.Where.HasValue && WherePropMatcher.Specified)
					{
						matchWhereProp = WherePropMatcher.Matcher.MatchAtom(castedCompound.Where.Value);
					}
					else if (!castedCompound.Where.HasValue && !WherePropMatcher.Specified)
					{
						matchWhereProp = new MatchResult(true);
					}
					else
					{
						matchWhereProp = MatchResult.Fail;
					}
					if (!matchWhereProp.Success)
					{
						return matchWhereProp;
					}
					retBs = retBs.Combine(matchWhereProp);
					IMatchResult matchConditionProp;
					// Condition is an optional compound, so its inner matcher is called through
					// MatchCompound rather than MatchAtom.
					if (castedCompound.Condition.HasValue && ConditionPropMatcher.Specified)
					{
						matchConditionProp = ConditionPropMatcher.Matcher.MatchCompound(castedCompound.Condition.Value);
					}
					else if (!castedCompound.Condition.HasValue && !ConditionPropMatcher.Specified)
					{
						matchConditionProp = new MatchResult(true);
					}
					else
					{
						matchConditionProp = MatchResult.Fail;
					}
					if (!matchConditionProp.Success)
					{
						return matchConditionProp;
					}
					retBs = retBs.Combine(matchConditionProp);
					
					return retBs;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult retBs = currBs;
				if (compound is TdsCommonImportApply)
				{
					TdsCommonImportApply structuredCompound = (TdsCommonImportApply)compound;
					// The Label sequence is produced before Where is checked, so the Where
					// presence test only runs once Label offers at least one alternative.
					IEnumerable<IMatchResult> isupSequenceLabel = LabelPropMatcher.MultiMatchAtom(structuredCompound.Label, retBs, ctxt);
					foreach (IMatchResult rNewBs in isupSequenceLabel)
					{
						retBs = rNewBs;
						IEnumerable<IMatchResult> isupSequenceWhere;
						if (structuredCompound.Where.HasValue && WherePropMatcher.Specified)
						{
							isupSequenceWhere = WherePropMatcher.Matcher.MultiMatchAtom(structuredCompound.Where.Value, retBs, ctxt);
						}
						else if (!structuredCompound.Where.HasValue && !WherePropMatcher.Specified)
						{
							isupSequenceWhere = MatchResult.SingleElementSequence(retBs);
						}
						else
						{
							// A Where presence mismatch stops the whole enumeration; because it
							// does not depend on the Label result, this happens on the first Label
							// alternative.
							yield break;
						}
						foreach (IMatchResult rNewBs1 in isupSequenceWhere)
						{
							retBs = rNewBs1;
							IEnumerable<IMatchResult> isupSequenceCondition;
							if (structuredCompound.Condition.HasValue && ConditionPropMatcher.Specified)
							{
								isupSequenceCondition = ConditionPropMatcher.Matcher.MultiMatchCompound(structuredCompound.Condition.Value, retBs, ctxt);
							}
							else if (!structuredCompound.Condition.HasValue && !ConditionPropMatcher.Specified)
							{
								isupSequenceCondition = MatchResult.SingleElementSequence(retBs);
							}
							else
							{
								// A Condition presence mismatch likewise ends the enumeration at
								// its first check, so no partial result is ever yielded.
								yield break;
							}
							foreach (IMatchResult rNewBs2 in isupSequenceCondition)
							{
								retBs = rNewBs2;
								
								// Each yielded value is one combination of Label, Where and
								// Condition alternatives built on the caller's result.
								yield return retBs;
							}
						}
					}
				}
			}
			
			// Atributes
			private IMatcher LabelPropMatcher;
			private OptionMatcher WherePropMatcher;
			private OptionMatcher ConditionPropMatcher;
			
			//---------------------------------------------------------------
				// 					IMatcher methods
			//---------------------------------------------------------------
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Clause order matches matching order: Label, Where, Condition, joined with
				// ampersands.
				builder.Append("(");
				builder.Append("TdsCommonImportApply _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Label` :");
				LabelPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Where` :");
				WherePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Condition` :");
				ConditionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		} // class TdsCommonImportApplyMatcher
		
		//---------------------------------------------------------------
				// 					TDS COMMON IMPORT FORMAT
		//---------------------------------------------------------------
		
		public class TdsCommonImportFormatMatcher : BaseTypeMatcher
		{
			// Constructors
			public TdsCommonImportFormatMatcher(
			IMatcher FormatSpecificationPropMatcher) : base()
			{
				// The single sub-matcher is applied to FormatSpecification, which is matched as a
				// compound.
				this.FormatSpecificationPropMatcher = FormatSpecificationPropMatcher;
			}
			
			// Methods
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsCommonImportFormat)
				{
					TdsCommonImportFormat castedCompound = (TdsCommonImportFormat)compound;
					IMatchResult retBs = new MatchResult(true);
					// MatchCompound lets the sub-matcher descend into the FormatSpecification node
					// instead of comparing it as an atom.
					IMatchResult matchFormatSpecificationProp = FormatSpecificationPropMatcher.MatchCompound(castedCompound.FormatSpecification);
					if (!matchFormatSpecificationProp.Success)
					{
						return matchFormatSpecificationProp;
					}
					retBs = retBs.Combine(matchFormatSpecificationProp);
					
					return retBs;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult retBs = currBs;
				if (compound is TdsCommonImportFormat)
				{
					TdsCommonImportFormat structuredCompound = (TdsCommonImportFormat)compound;
					// With only one property, every alternative from the FormatSpecification
					// matcher is yielded as a full match.
					IEnumerable<IMatchResult> isupSequenceFormatSpecification = FormatSpecificationPropMatcher.MultiMatchCompound(structuredCompound.FormatSpecification, retBs, ctxt);
					foreach (IMatchResult rNewBs in isupSequenceFormatSpecification)
					{
						retBs = rNewBs;
						
						yield return retBs;
					}
				}
			}
			
			// Atributes
			private IMatcher FormatSpecificationPropMatcher;
			
			//---------------------------------------------------------------
				// 					IMatcher methods
			//---------------------------------------------------------------
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Output has the form "(TdsCommonImportFormat _: ((@`_.FormatSpecification` :"
				// followed by the sub-pattern and three closing parentheses.
				builder.Append("(");
				builder.Append("TdsCommonImportFormat _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FormatSpecification` :");
				FormatSpecificationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		} // class TdsCommonImportFormatMatcher
		
		//---------------------------------------------------------------
				// 					TDS COMMON IMPORT FORMAT DISPLAY
		//---------------------------------------------------------------
		
		public partial class TdsCommonImportFormatDisplayMatcher : BaseTypeMatcher
		{
			// Constructors
			public TdsCommonImportFormatDisplayMatcher(
			OptionMatcher EfilePropMatcher,
			OptionMatcher DdnamePropMatcher) : base()
			{
				// Both properties are optional, so each one needs an OptionMatcher that records
				// whether a pattern was specified.
				this.EfilePropMatcher = EfilePropMatcher;
				this.DdnamePropMatcher = DdnamePropMatcher;
			}
			
			// Methods
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsCommonImportFormatDisplay)
				{
					TdsCommonImportFormatDisplay castedCompound = (TdsCommonImportFormatDisplay)compound;
					IMatchResult retBs = new MatchResult(true);
					IMatchResult matchEfileProp;
					// Efile uses the three-way rule. For example, a node with an Efile value
					// checked against an unspecified option fails here, before Ddname is looked
					// at.
					if (castedCompound.Efile.HasValue && EfilePropMatcher.Specified)
					{
						matchEfileProp = EfilePropMatcher.Matcher.MatchAtom(castedCompound.Efile.Value);
					}
					else if (!castedCompound.Efile.HasValue && !EfilePropMatcher.Specified)
					{
						matchEfileProp = new MatchResult(true);
					}
					else
					{
						matchEfileProp = MatchResult.Fail;
					}
					if (!matchEfileProp.Success)
					{
						return matchEfileProp;
					}
					retBs = retBs.Combine(matchEfileProp);
					IMatchResult matchDdnameProp;
					// Ddname is checked only after Efile has succeeded, and its result is combined
					// after Efile's result.
					if (castedCompound.Ddname.HasValue && DdnamePropMatcher.Specified)
					{
						matchDdnameProp = DdnamePropMatcher.Matcher.MatchAtom(castedCompound.Ddname.Value);
					}
					else if (!castedCompound.Ddname.HasValue && !DdnamePropMatcher.Specified)
					{
						matchDdnameProp = new MatchResult(true);
					}
					else
					{
						matchDdnameProp = MatchResult.Fail;
					}
					if (!matchDdnameProp.Success)
					{
						return matchDdnameProp;
					}
					retBs = retBs.Combine(matchDdnameProp);
					
					return retBs;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
			/// <summary>
			/// This enumerates Efile alternatives and, for each one, the Ddname alternatives built
			/// on it.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult retBs = currBs;
				if (compound is TdsCommonImportFormatDisplay)
				{
					TdsCommonImportFormatDisplay structuredCompound = (TdsCommonImportFormatDisplay)compound;
					IEnumerable<IMatchResult> isupSequenceEfile;
					// When both properties are absent on both sides, each level passes the
					// incoming result through, so exactly one result, the caller's own, is
					// yielded.
					if (structuredCompound.Efile.HasValue && EfilePropMatcher.Specified)
					{
						isupSequenceEfile = EfilePropMatcher.Matcher.MultiMatchAtom(structuredCompound.Efile.Value, retBs, ctxt);
					}
					else if (!structuredCompound.Efile.HasValue && !EfilePropMatcher.Specified)
					{
						isupSequenceEfile = MatchResult.SingleElementSequence(retBs);
					}
					else
					{
						// An Efile presence mismatch ends the enumeration before anything is
						// yielded.
						yield break;
					}
					foreach (IMatchResult rNewBs in isupSequenceEfile)
					{
						retBs = rNewBs;
						IEnumerable<IMatchResult> isupSequenceDdname;
						if (structuredCompound.Ddname.HasValue && DdnamePropMatcher.Specified)
						{
							isupSequenceDdname = DdnamePropMatcher.Matcher.MultiMatchAtom(structuredCompound.Ddname.Value, retBs, ctxt);
						}
						else if (!structuredCompound.Ddname.HasValue && !DdnamePropMatcher.Specified)
						{
							isupSequenceDdname = MatchResult.SingleElementSequence(retBs);
						}
						else
						{
							// A Ddname mismatch is found on the first Efile alternative, because
							// the test depends only on the node and the matcher, so nothing is
							// yielded.
							yield break;
						}
						foreach (IMatchResult rNewBs1 in isupSequenceDdname)
						{
							retBs = rNewBs1;
							
							// Yielded only after both optional checks have passed for this Efile
							// and Ddname pair.
							yield return retBs;
						}
					}
				}
			}
			
			// Atributes
			private OptionMatcher EfilePropMatcher;
			/// <summary>
			/// Read by both Match and MultiMatchCompound, and never reassigned after construction
			/// within this class.
			/// </summary>
			private OptionMatcher DdnamePropMatcher;
		} // class TdsCommonImportFormatDisplayMatcher
	} // class MatcherProcessor
} // namespace Miberia.T12Data.Script.Ast.AMG

/*
 * Structural matchers for DTSX AST nodes: a pipeline path, a precedence constraint and a property.
 * Each type matcher holds one sub-matcher per node property. Plain IMatcher fields are applied
 * without a presence check, OptionMatcher fields handle optional values, and an ISeqMatcher
 * handles the PropertyExpression list. Match walks the properties in a fixed order, stops at the
 * first failure and otherwise folds every success into one result with Combine. MultiMatchCompound
 * makes the same walk lazily as nested loops, passing each property's result on to the next so
 * that every combination of alternatives is yielded. GenerateMatchinePattern writes the same order
 * as a textual pattern.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class DtsxPipelinePathMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Checks a DtsxPipelinePath against its property matchers in the order RefId, Id,
			/// Name, Description, StartId, EndId; any other compound type fails outright. The first
			/// failing property's result is returned as is, so later properties are never examined.
			/// Otherwise each success is joined into result with Combine, so the returned result
			/// carries whatever every property matcher contributed.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
                if (compound is DtsxPipelinePath)
                {
					DtsxPipelinePath item = (DtsxPipelinePath)compound;
					// Starts from a plain success so the first Combine has a neutral value to join
					// with.
					IMatchResult result = new MatchResult(true);
					
					//Match property RefId
					var matchPropResult = RefIdPropMatcher.MatchCompound(item.RefId);
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					
					//Match property Id
					if (item.Id.HasValue && IdPropMatcher.Specified)
					{
						matchPropResult = IdPropMatcher.Matcher.MatchCompound(item.Id.Value);
					}
					else if (!item.Id.HasValue && !IdPropMatcher.Specified)
					{
						// There is nothing to compare, so a fresh success is used; it contributes
						// nothing extra to the combined result.
						matchPropResult = new MatchResult(true);
					}
					else
					{
						matchPropResult = MatchResult.Fail;
					}
					// The failing result is returned, not the partial combination built so far, so
					// bindings from earlier properties are dropped.
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					
					//Match property Name
					if (item.Name.HasValue && NamePropMatcher.Specified)
					{
						matchPropResult = NamePropMatcher.Matcher.MatchCompound(item.Name.Value);
					}
					else if (!item.Name.HasValue && !NamePropMatcher.Specified)
					{
						matchPropResult = new MatchResult(true);
					}
					else
					{
						matchPropResult = MatchResult.Fail;
					}
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					
					//Match property Description
					if (item.Description.HasValue && DescriptionPropMatcher.Specified)
					{
						matchPropResult = DescriptionPropMatcher.Matcher.MatchCompound(item.Description.Value);
					}
					else if (!item.Description.HasValue && !DescriptionPropMatcher.Specified)
					{
						matchPropResult = new MatchResult(true);
					}
					else
					{
						matchPropResult = MatchResult.Fail;
					}
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					
					//Match property StartId
					if (item.StartId.HasValue && StartIdPropMatcher.Specified)
					{
						matchPropResult = StartIdPropMatcher.Matcher.MatchCompound(item.StartId.Value);
					}
					else if (!item.StartId.HasValue && !StartIdPropMatcher.Specified)
					{
						matchPropResult = new MatchResult(true);
					}
					else
					{
						matchPropResult = MatchResult.Fail;
					}
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					
					//Match property EndId
					if (item.EndId.HasValue && EndIdPropMatcher.Specified)
					{
						matchPropResult = EndIdPropMatcher.Matcher.MatchCompound(item.EndId.Value);
					}
					else if (!item.EndId.HasValue && !EndIdPropMatcher.Specified)
					{
						matchPropResult = new MatchResult(true);
					}
					else
					{
						matchPropResult = MatchResult.Fail;
					}
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					// Reached only when all six property checks succeeded.
					return result;
                }
				// The compound is not a DtsxPipelinePath, so no property is inspected.
				return MatchResult.Fail;
            }
			/// <summary>
			/// Lazily yields every successful way to match the path, starting from the incoming
			/// result currBs. Each property matcher is given the result produced for the previous
			/// property, so the nesting order fixes how results flow: RefId, then Id, Name,
			/// Description, StartId, EndId. If a deeper level produces no alternatives, the
			/// enclosing loop moves on to its next alternative. A compound of another type yields
			/// an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult curRes = currBs;
                if (compound is DtsxPipelinePath)
                {
					DtsxPipelinePath item = (DtsxPipelinePath)compound;
					//MultiMatch property RefId
					foreach (var seqresRefId1 in RefIdPropMatcher.MultiMatchCompound(item.RefId, curRes, ctxt))
					{
						// curRes is reassigned before each inner call so the next matcher
						// continues from this alternative; the value is passed as an argument when
						// the call is made, so reassigning curRes later does not change a sequence
						// already created.
						curRes = seqresRefId1;
						//MultiMatch property Id
						IEnumerable<IMatchResult> seqresId1;
						if (item.Id.HasValue && IdPropMatcher.Specified)
						{
							seqresId1 = IdPropMatcher.Matcher.MultiMatchCompound(item.Id.Value, curRes, ctxt);
						}
						else if (!item.Id.HasValue && !IdPropMatcher.Specified)
						{
							// An absent Id with an unspecified matcher passes the current result
							// through as a one-element sequence, so the next level runs exactly
							// once for each incoming alternative.
							seqresId1 = MatchResult.SingleElementSequence(curRes);
						}
						else
						{
							// The presence mismatch depends only on the item and the matcher,
							// never on the loop value, so every RefId alternative would reach it.
							// Leaving the outer loop ends the method with nothing yielded, the
							// same effect as the yield break used at the deeper levels.
							break;
						}
						foreach (var seqresName2 in seqresId1)
						{
							curRes = seqresName2;
							//MultiMatch property Name
							IEnumerable<IMatchResult> seqresName3;
							if (item.Name.HasValue && NamePropMatcher.Specified)
							{
								seqresName3 = NamePropMatcher.Matcher.MultiMatchCompound(item.Name.Value, curRes, ctxt);
							}
							else if (!item.Name.HasValue && !NamePropMatcher.Specified)
							{
								seqresName3 = MatchResult.SingleElementSequence(curRes);
							}
							else
							{
								// Ends the whole enumeration, including alternatives still pending
								// in the outer loops; nothing is lost, because the same mismatch
								// would recur for each of them.
								yield break;
							}
							foreach (var seqresDescription4 in seqresName3)
							{
								curRes = seqresDescription4;
								//MultiMatch property Description
								IEnumerable<IMatchResult> seqresDescription5;
								if (item.Description.HasValue && DescriptionPropMatcher.Specified)
								{
									seqresDescription5 = DescriptionPropMatcher.Matcher.MultiMatchCompound(item.Description.Value, curRes, ctxt);
								}
								else if (!item.Description.HasValue && !DescriptionPropMatcher.Specified)
								{
									seqresDescription5 = MatchResult.SingleElementSequence(curRes);
								}
								else
								{
									yield break;
								}
								foreach (var seqresStartId6 in seqresDescription5)
								{
									curRes = seqresStartId6;
									//MultiMatch property StartId
									IEnumerable<IMatchResult> seqresStartId7;
									if (item.StartId.HasValue && StartIdPropMatcher.Specified)
									{
										seqresStartId7 = StartIdPropMatcher.Matcher.MultiMatchCompound(item.StartId.Value, curRes, ctxt);
									}
									else if (!item.StartId.HasValue && !StartIdPropMatcher.Specified)
									{
										seqresStartId7 = MatchResult.SingleElementSequence(curRes);
									}
									else
									{
										yield break;
									}
									foreach (var seqresEndId8 in seqresStartId7)
									{
										curRes = seqresEndId8;
										//MultiMatch property EndId
										IEnumerable<IMatchResult> seqresEndId9;
										if (item.EndId.HasValue && EndIdPropMatcher.Specified)
										{
											// EndId is the innermost property, so its alternatives
											// are the complete matches.
											seqresEndId9 = EndIdPropMatcher.Matcher.MultiMatchCompound(item.EndId.Value, curRes, ctxt);
										}
										else if (!item.EndId.HasValue && !EndIdPropMatcher.Specified)
										{
											seqresEndId9 = MatchResult.SingleElementSequence(curRes);
										}
										else
										{
											yield break;
										}
										foreach (var seqresEndId10 in seqresEndId9)
										{
											curRes = seqresEndId10;
											// Each full combination through all six properties is
											// yielded as soon as it is found; if the caller stops
											// enumerating, the remaining alternatives are never
											// computed.
											yield return curRes;
										}
									}
								}
							}
						}
					}
                }
            }
			/// <summary>
			/// Writes a textual pattern that mirrors Match: the node type with the binding `_`,
			/// then one parenthesized clause per property, each opened with `@`_.Prop` :`, filled
			/// in by that property's matcher and joined by `&amp;`. With the sub-patterns written
			/// as P1 to P6 the output is (DtsxPipelinePath _: ((@`_.RefId` :P1)&amp;(@`_.Id`
			/// :P2)&amp;...&amp;(@`_.EndId` :P6))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
                builder.Append("(");//Pattern match start for DtsxPipelinePathMatcher
                builder.Append("DtsxPipelinePath _");//a ast type matcher will always start its pattern with a binding
                builder.Append(": (");//Start type matcher compound
                builder.Append("(");//Start matcher for RefId
                builder.Append("@`_.RefId` :"); // Start property matcher
                RefIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for RefId
                // `&` goes only between clauses; the last one, EndId, has none, so adding a
                // property after it means adding a separator in front of the new clause.
                builder.Append("&");//Op and for RefId
                builder.Append("(");//Start matcher for Id
                builder.Append("@`_.Id` :"); // Start property matcher
                IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for Id
                builder.Append("&");//Op and for Id
                builder.Append("(");//Start matcher for Name
                builder.Append("@`_.Name` :"); // Start property matcher
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for Name
                builder.Append("&");//Op and for Name
                builder.Append("(");//Start matcher for Description
                builder.Append("@`_.Description` :"); // Start property matcher
                DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for Description
                builder.Append("&");//Op and for Description
                builder.Append("(");//Start matcher for StartId
                builder.Append("@`_.StartId` :"); // Start property matcher
                StartIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for StartId
                builder.Append("&");//Op and for StartId
                builder.Append("(");//Start matcher for EndId
                builder.Append("@`_.EndId` :"); // Start property matcher
                EndIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for EndId
                // Closes the property list opened by ": (".
                builder.Append(")");//End type matcher compound
                builder.Append(")");//Pattern match end for DtsxPipelinePathMatcher
            }
		}
		/// <summary>
		/// Matcher for DtsxPrecedenceConstraint nodes over twelve properties: PropertyExpression
		/// through a sequence matcher, DTSID, CreationName, From, To and RefId through direct
		/// matchers, and Description, ObjectName, Value, EvalOp, LogicalAnd and Expression through
		/// OptionMatchers.
		/// </summary>
		public class DtsxPrecedenceConstraintMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matches the PropertyExpression list as a sequence, always starting at index 0.
			/// </summary>
			private ISeqMatcher<DtsxPropertyExpression> PropertyExpressionPropMatcher;
			/// <summary>
			/// Each OptionMatcher pairs a Specified flag with an inner Matcher; the presence rule
			/// in Match compares that flag with whether the node's value is present.
			/// </summary>
			private OptionMatcher DescriptionPropMatcher;
			/// <summary>
			/// The IMatcher fields are applied to their property values directly, with no presence
			/// check.
			/// </summary>
			private IMatcher DTSIDPropMatcher;
			private IMatcher CreationNamePropMatcher;
			private OptionMatcher ObjectNamePropMatcher;
			private OptionMatcher ValuePropMatcher;
			private OptionMatcher EvalOpPropMatcher;
			private OptionMatcher LogicalAndPropMatcher;
			private OptionMatcher ExpressionPropMatcher;
			private IMatcher FromPropMatcher;
			private IMatcher ToPropMatcher;
			private IMatcher RefIdPropMatcher;
			/// <summary>
			/// Stores each argument in the field of the same name; nothing is checked or copied.
			/// </summary>
			public DtsxPrecedenceConstraintMatcher(ISeqMatcher<DtsxPropertyExpression> PropertyExpressionPropMatcher, OptionMatcher DescriptionPropMatcher, IMatcher DTSIDPropMatcher, IMatcher CreationNamePropMatcher, OptionMatcher ObjectNamePropMatcher, OptionMatcher ValuePropMatcher, OptionMatcher EvalOpPropMatcher, OptionMatcher LogicalAndPropMatcher, OptionMatcher ExpressionPropMatcher, IMatcher FromPropMatcher, IMatcher ToPropMatcher, IMatcher RefIdPropMatcher)
			{
				this.PropertyExpressionPropMatcher = PropertyExpressionPropMatcher;
				this.DescriptionPropMatcher = DescriptionPropMatcher;
				this.DTSIDPropMatcher = DTSIDPropMatcher;
				this.CreationNamePropMatcher = CreationNamePropMatcher;
				this.ObjectNamePropMatcher = ObjectNamePropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
				this.EvalOpPropMatcher = EvalOpPropMatcher;
				this.LogicalAndPropMatcher = LogicalAndPropMatcher;
				this.ExpressionPropMatcher = ExpressionPropMatcher;
				this.FromPropMatcher = FromPropMatcher;
				this.ToPropMatcher = ToPropMatcher;
				this.RefIdPropMatcher = RefIdPropMatcher;
			}
			/// <summary>
			/// Checks a DtsxPrecedenceConstraint in the order PropertyExpression, Description,
			/// DTSID, CreationName, ObjectName, Value, EvalOp, LogicalAnd, Expression, From, To,
			/// RefId. It returns the first failing result unchanged, and otherwise the Combine of
			/// all twelve successes; any other compound type fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
                if (compound is DtsxPrecedenceConstraint)
                {
					DtsxPrecedenceConstraint item = (DtsxPrecedenceConstraint)compound;
					IMatchResult result = new MatchResult(true);
					
					//Match property PropertyExpression
					var matchPropResult = PropertyExpressionPropMatcher.Match(0, item.PropertyExpression);
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					
					//Match property Description
					if (item.Description.HasValue && DescriptionPropMatcher.Specified)
					{
						matchPropResult = DescriptionPropMatcher.Matcher.MatchCompound(item.Description.Value);
					}
					else if (!item.Description.HasValue && !DescriptionPropMatcher.Specified)
					{
						matchPropResult = new MatchResult(true);
					}
					else
					{
						matchPropResult = MatchResult.Fail;
					}
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					
					//Match property DTSID
					matchPropResult = DTSIDPropMatcher.MatchCompound(item.DTSID);
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					
					//Match property CreationName
					matchPropResult = CreationNamePropMatcher.MatchCompound(item.CreationName);
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					
					//Match property ObjectName
					if (item.ObjectName.HasValue && ObjectNamePropMatcher.Specified)
					{
						matchPropResult = ObjectNamePropMatcher.Matcher.MatchCompound(item.ObjectName.Value);
					}
					else if (!item.ObjectName.HasValue && !ObjectNamePropMatcher.Specified)
					{
						matchPropResult = new MatchResult(true);
					}
					else
					{
						matchPropResult = MatchResult.Fail;
					}
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					
					//Match property Value
					if (item.Value.HasValue && ValuePropMatcher.Specified)
					{
						matchPropResult = ValuePropMatcher.Matcher.MatchCompound(item.Value.Value);
					}
					else if (!item.Value.HasValue && !ValuePropMatcher.Specified)
					{
						matchPropResult = new MatchResult(true);
					}
					else
					{
						matchPropResult = MatchResult.Fail;
					}
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					
					//Match property EvalOp
					if (item.EvalOp.HasValue && EvalOpPropMatcher.Specified)
					{
						matchPropResult = EvalOpPropMatcher.Matcher.MatchCompound(item.EvalOp.Value);
					}
					else if (!item.EvalOp.HasValue && !EvalOpPropMatcher.Specified)
					{
						matchPropResult = new MatchResult(true);
					}
					else
					{
						matchPropResult = MatchResult.Fail;
					}
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					
					//Match property LogicalAnd
					if (item.LogicalAnd.HasValue && LogicalAndPropMatcher.Specified)
					{
						matchPropResult = LogicalAndPropMatcher.Matcher.MatchCompound(item.LogicalAnd.Value);
					}
					else if (!item.LogicalAnd.HasValue && !LogicalAndPropMatcher.Specified)
					{
						matchPropResult = new MatchResult(true);
					}
					else
					{
						matchPropResult = MatchResult.Fail;
					}
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					
					//Match property Expression
					if (item.Expression.HasValue && ExpressionPropMatcher.Specified)
					{
						matchPropResult = ExpressionPropMatcher.Matcher.MatchCompound(item.Expression.Value);
					}
					else if (!item.Expression.HasValue && !ExpressionPropMatcher.Specified)
					{
						matchPropResult = new MatchResult(true);
					}
					else
					{
						matchPropResult = MatchResult.Fail;
					}
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					
					//Match property From
					matchPropResult = FromPropMatcher.MatchCompound(item.From);
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					
					//Match property To
					matchPropResult = ToPropMatcher.MatchCompound(item.To);
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					
					//Match property RefId
					matchPropResult = RefIdPropMatcher.MatchCompound(item.RefId);
					if (!matchPropResult.Success)
					{
						return matchPropResult;
					}
					result = result.Combine(matchPropResult);
					// Reached only after all twelve properties succeeded.
					return result;
                }
				// The compound is not a DtsxPrecedenceConstraint.
				return MatchResult.Fail;
            }
			/// <summary>
			/// Lazily yields every complete match of the constraint, nesting one loop per property
			/// in the same order as Match. Each level starts from the result of the level above,
			/// and every result that gets through the innermost RefId loop is yielded. A compound
			/// of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult curRes = currBs;
                if (compound is DtsxPrecedenceConstraint)
                {
					DtsxPrecedenceConstraint item = (DtsxPrecedenceConstraint)compound;
					//MultiMatch property PropertyExpression
					foreach (var seqresPropertyExpression1 in PropertyExpressionPropMatcher.MultiMatch(0, item.PropertyExpression, curRes, ctxt))
					{
						curRes = seqresPropertyExpression1;
						//MultiMatch property Description
						IEnumerable<IMatchResult> seqresDescription1;
						if (item.Description.HasValue && DescriptionPropMatcher.Specified)
						{
							seqresDescription1 = DescriptionPropMatcher.Matcher.MultiMatchCompound(item.Description.Value, curRes, ctxt);
						}
						else if (!item.Description.HasValue && !DescriptionPropMatcher.Specified)
						{
							// An absent Description with an unspecified matcher contributes
							// exactly one alternative, the current result unchanged.
							seqresDescription1 = MatchResult.SingleElementSequence(curRes);
						}
						else
						{
							// This mismatch would recur for every list alternative, so leaving the
							// outer loop ends the method with nothing yielded.
							break;
						}
						foreach (var seqresDTSID2 in seqresDescription1)
						{
							curRes = seqresDTSID2;
							//MultiMatch property DTSID
							foreach (var seqresDTSID3 in DTSIDPropMatcher.MultiMatchCompound(item.DTSID, curRes, ctxt))
							{
								curRes = seqresDTSID3;
								//MultiMatch property CreationName
								foreach (var seqresCreationName4 in CreationNamePropMatcher.MultiMatchCompound(item.CreationName, curRes, ctxt))
								{
									curRes = seqresCreationName4;
									//MultiMatch property ObjectName
									IEnumerable<IMatchResult> seqresObjectName5;
									if (item.ObjectName.HasValue && ObjectNamePropMatcher.Specified)
									{
										seqresObjectName5 = ObjectNamePropMatcher.Matcher.MultiMatchCompound(item.ObjectName.Value, curRes, ctxt);
									}
									else if (!item.ObjectName.HasValue && !ObjectNamePropMatcher.Specified)
									{
										seqresObjectName5 = MatchResult.SingleElementSequence(curRes);
									}
									else
									{
										// Ends the whole enumeration; every pending outer
										// alternative would reach the same ObjectName mismatch, so
										// no match is lost.
										yield break;
									}
									foreach (var seqresValue6 in seqresObjectName5)
									{
										curRes = seqresValue6;
										//MultiMatch property Value
										IEnumerable<IMatchResult> seqresValue7;
										if (item.Value.HasValue && ValuePropMatcher.Specified)
										{
											seqresValue7 = ValuePropMatcher.Matcher.MultiMatchCompound(item.Value.Value, curRes, ctxt);
										}
										else if (!item.Value.HasValue && !ValuePropMatcher.Specified)
										{
											seqresValue7 = MatchResult.SingleElementSequence(curRes);
										}
										else
										{
											yield break;
										}
										foreach (var seqresEvalOp8 in seqresValue7)
										{
											curRes = seqresEvalOp8;
											//MultiMatch property EvalOp
											IEnumerable<IMatchResult> seqresEvalOp9;
											if (item.EvalOp.HasValue && EvalOpPropMatcher.Specified)
											{
												seqresEvalOp9 = EvalOpPropMatcher.Matcher.MultiMatchCompound(item.EvalOp.Value, curRes, ctxt);
											}
											else if (!item.EvalOp.HasValue && !EvalOpPropMatcher.Specified)
											{
												seqresEvalOp9 = MatchResult.SingleElementSequence(curRes);
											}
											else
											{
												yield break;
											}
											foreach (var seqresLogicalAnd10 in seqresEvalOp9)
											{
												curRes = seqresLogicalAnd10;
												//MultiMatch property LogicalAnd
												IEnumerable<IMatchResult> seqresLogicalAnd11;
												if (item.LogicalAnd.HasValue && LogicalAndPropMatcher.Specified)
												{
													seqresLogicalAnd11 = LogicalAndPropMatcher.Matcher.MultiMatchCompound(item.LogicalAnd.Value, curRes, ctxt);
												}
												else if (!item.LogicalAnd.HasValue && !LogicalAndPropMatcher.Specified)
												{
													seqresLogicalAnd11 = MatchResult.SingleElementSequence(curRes);
												}
												else
												{
													yield break;
												}
												foreach (var seqresExpression12 in seqresLogicalAnd11)
												{
													curRes = seqresExpression12;
													//MultiMatch property Expression
													IEnumerable<IMatchResult> seqresExpression13;
													if (item.Expression.HasValue && ExpressionPropMatcher.Specified)
													{
														seqresExpression13 = ExpressionPropMatcher.Matcher.MultiMatchCompound(item.Expression.Value, curRes, ctxt);
													}
													else if (!item.Expression.HasValue && !ExpressionPropMatcher.Specified)
													{
														seqresExpression13 = MatchResult.SingleElementSequence(curRes);
													}
													else
													{
														yield break;
													}
													foreach (var seqresExpression14 in seqresExpression13)
													{
														curRes = seqresExpression14;
														//MultiMatch property From
														foreach (var seqresFrom15 in FromPropMatcher.MultiMatchCompound(item.From, curRes, ctxt))
														{
															curRes = seqresFrom15;
															//MultiMatch property To
															foreach (var seqresTo16 in ToPropMatcher.MultiMatchCompound(item.To, curRes, ctxt))
															{
																curRes = seqresTo16;
																//MultiMatch property RefId
																foreach (var seqresRefId17 in RefIdPropMatcher.MultiMatchCompound(item.RefId, curRes, ctxt))
																{
																	curRes = seqresRefId17;
																	// Each full combination of all twelve properties is
																	// yielded; enumeration can stop at any point,
																	// leaving the rest uncomputed.
																	yield return curRes;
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
			/// <summary>
			/// Writes the pattern for a precedence constraint in the same shape as the pipeline
			/// path: binding `_`, then twelve `@`_.Prop` :` clauses in Match order, joined by
			/// `&amp;`, with RefId last and without a trailing separator.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
                builder.Append("(");//Pattern match start for DtsxPrecedenceConstraintMatcher
                builder.Append("DtsxPrecedenceConstraint _");//a ast type matcher will always start its pattern with a binding
                builder.Append(": (");//Start type matcher compound
                builder.Append("(");//Start matcher for PropertyExpression
                builder.Append("@`_.PropertyExpression` :"); // Start property matcher
                // The sequence matcher writes its own pattern for the list, nested inside this
                // clause.
                PropertyExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for PropertyExpression
                builder.Append("&");//Op and for PropertyExpression
                builder.Append("(");//Start matcher for Description
                builder.Append("@`_.Description` :"); // Start property matcher
                DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for Description
                builder.Append("&");//Op and for Description
                builder.Append("(");//Start matcher for DTSID
                builder.Append("@`_.DTSID` :"); // Start property matcher
                DTSIDPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for DTSID
                builder.Append("&");//Op and for DTSID
                builder.Append("(");//Start matcher for CreationName
                builder.Append("@`_.CreationName` :"); // Start property matcher
                CreationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for CreationName
                builder.Append("&");//Op and for CreationName
                builder.Append("(");//Start matcher for ObjectName
                builder.Append("@`_.ObjectName` :"); // Start property matcher
                ObjectNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for ObjectName
                builder.Append("&");//Op and for ObjectName
                builder.Append("(");//Start matcher for Value
                builder.Append("@`_.Value` :"); // Start property matcher
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for Value
                builder.Append("&");//Op and for Value
                builder.Append("(");//Start matcher for EvalOp
                builder.Append("@`_.EvalOp` :"); // Start property matcher
                EvalOpPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for EvalOp
                builder.Append("&");//Op and for EvalOp
                builder.Append("(");//Start matcher for LogicalAnd
                builder.Append("@`_.LogicalAnd` :"); // Start property matcher
                LogicalAndPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for LogicalAnd
                builder.Append("&");//Op and for LogicalAnd
                builder.Append("(");//Start matcher for Expression
                builder.Append("@`_.Expression` :"); // Start property matcher
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for Expression
                builder.Append("&");//Op and for Expression
                builder.Append("(");//Start matcher for From
                builder.Append("@`_.From` :"); // Start property matcher
                FromPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for From
                builder.Append("&");//Op and for From
                builder.Append("(");//Start matcher for To
                builder.Append("@`_.To` :"); // Start property matcher
                ToPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for To
                builder.Append("&");//Op and for To
                builder.Append("(");//Start matcher for RefId
                builder.Append("@`_.RefId` :"); // Start property matcher
                RefIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");//End matcher for RefId
                // Closes the property list; the next parenthesis closes the whole pattern.
                builder.Append(")");//End type matcher compound
                builder.Append(")");//Pattern match end for DtsxPrecedenceConstraintMatcher
            }
		}
		public partial class DtsxPropertyMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// TextContents and Name are matched directly; the ten OptionMatcher fields that follow
			/// each pair a Specified flag with an inner matcher for an optional property.
			/// </summary>
			private IMatcher TextContentsPropMatcher;
			private IMatcher NamePropMatcher;
			private OptionMatcher DataTypePropMatcher;
			private OptionMatcher StatePropMatcher;
			private OptionMatcher IsArrayPropMatcher;
			private OptionMatcher DescriptionPropMatcher;
			private OptionMatcher TypeConverterPropMatcher;
			private OptionMatcher UITypeEditorPropMatcher;
			private OptionMatcher ContainsIDPropMatcher;
			private OptionMatcher ExpressionTypePropMatcher;
			private OptionMatcher EmbeddedSqlPropMatcher;
			private OptionMatcher ReferenceMetadataPropMatcher;
			/// <summary>
			/// Stores the twelve matchers in the fields of the same name, in parameter order,
			/// without checks.
			/// </summary>
			public DtsxPropertyMatcher(IMatcher TextContentsPropMatcher, IMatcher NamePropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher StatePropMatcher, OptionMatcher IsArrayPropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher TypeConverterPropMatcher, OptionMatcher UITypeEditorPropMatcher, OptionMatcher ContainsIDPropMatcher, OptionMatcher ExpressionTypePropMatcher, OptionMatcher EmbeddedSqlPropMatcher, OptionMatcher ReferenceMetadataPropMatcher)
			{
				this.TextContentsPropMatcher = TextContentsPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.DataTypePropMatcher = DataTypePropMatcher;
				this.StatePropMatcher = StatePropMatcher;
				this.IsArrayPropMatcher = IsArrayPropMatcher;
				this.DescriptionPropMatcher = DescriptionPropMatcher;
				this.TypeConverterPropMatcher = TypeConverterPropMatcher;
				this.UITypeEditorPropMatcher = UITypeEditorPropMatcher;
				this.ContainsIDPropMatcher = ContainsIDPropMatcher;
				this.ExpressionTypePropMatcher = ExpressionTypePropMatcher;
				this.EmbeddedSqlPropMatcher = EmbeddedSqlPropMatcher;
				this.ReferenceMetadataPropMatcher = ReferenceMetadataPropMatcher;
			}
		}
	}
}

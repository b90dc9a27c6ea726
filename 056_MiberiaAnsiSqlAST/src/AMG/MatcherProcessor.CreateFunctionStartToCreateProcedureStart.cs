/*
 * Matchers that decide whether a SQL syntax-tree node of one given kind fits a pattern, built from
 * one sub-matcher per property of that node. Each matcher first checks the node's runtime type,
 * then checks its properties in a fixed order. Match returns the first failed sub-result, or all
 * successful sub-results combined. MultiMatchCompound lazily threads a binding set through nested
 * loops, one loop per property, and yields every binding combination that satisfies all
 * properties. Optional properties must agree with their OptionMatcher on presence.
 * GenerateMatchinePattern writes the same structure as text, with properties in the same order as
 * the matching.
 */
using System.Text;
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.AnsiSql.AST.AMG
{
	public abstract partial class MatcherProcessor
	{
		public partial class SqlCreateFunctionStartMatcher: BaseTypeMatcher
			{
				/// <summary>
				/// Yields nothing unless the node is a SqlCreateFunctionStart. Otherwise it matches
				/// Options as a sequence from index 0, then IfNotExists, from each binding set
				/// produced by Options, and yields each binding set that survives both.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult nBindings = currBs;
					if (compound is SqlCreateFunctionStart)
					{
						var spCompound = (SqlCreateFunctionStart)compound;
						foreach(var c0 in OptionsPropMatcher.MultiMatch(0, spCompound.Options, nBindings, ctxt))
						{
							// Reassigning before the IfNotExists step makes each branch start from
							// the bindings of the current Options result, not from those of an
							// earlier branch.
							nBindings = c0;
							IEnumerable<IMatchResult> c1;
							// An optional property matches only when node and pattern agree. If
							// both have it, the inner matcher decides. If neither has it, the
							// current bindings pass through unchanged as a single result. Any
							// other combination fails.
							if (spCompound.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
							{
								c1 = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(spCompound.IfNotExists.Value, nBindings, ctxt);
							}
							else if (!spCompound.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
							{
								// A one-element sequence lets the absent-on-both-sides case flow
								// through the same loop below as a real match.
								c1 = MatchResult.SingleElementSequence(nBindings);
							}
							else
							{
								// Leaving the loop ends the whole enumeration, because nothing
								// follows it. Presence depends only on the node and the matcher,
								// not on bindings, so every other Options result would fail here
								// too. Nothing has been yielded when this is first reached.
								break;
							}
							foreach(var b0 in c1)
							{
								nBindings = b0;
								yield return nBindings;
							}
						}
					}
				}
				/// <summary>
				/// Writes "(SqlCreateFunctionStart _: ((@`_.Options` :" followed by the Options
				/// sub-pattern, then ")&amp;(@`_.IfNotExists` :" followed by its sub-pattern, then
				/// ")))". Property order matches the matching order.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SqlCreateFunctionStart _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Options` :");
					OptionsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.IfNotExists` :");
					IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
				
			}
		/// <summary>
		/// Matches a SqlCreateMaterializedView by testing six properties in order: ViewStart,
		/// ViewName, ViewSpecification, Aas, QueryExpression and ViewOptions.
		/// </summary>
		public class SqlCreateMaterializedViewMatcher: BaseTypeMatcher
			{
				private IMatcher ViewStartPropMatcher;
				private IMatcher ViewNamePropMatcher;
				/// <summary>
				/// A sequence matcher for the list of view specifications, always applied from
				/// index 0 of the list.
				/// </summary>
				private ISeqMatcher<ISqlViewSpecification> ViewSpecificationPropMatcher;
				/// <summary>
				/// Aas and QueryExpression are optional on the node, so their matchers also record
				/// whether the pattern expects them at all (Specified).
				/// </summary>
				private OptionMatcher AasPropMatcher;
				private OptionMatcher QueryExpressionPropMatcher;
				private ISeqMatcher<ISqlViewOption> ViewOptionsPropMatcher;
				public SqlCreateMaterializedViewMatcher (IMatcher ViewStartPropMatcher, IMatcher ViewNamePropMatcher, ISeqMatcher<ISqlViewSpecification> ViewSpecificationPropMatcher, OptionMatcher AasPropMatcher, OptionMatcher QueryExpressionPropMatcher, ISeqMatcher<ISqlViewOption> ViewOptionsPropMatcher)
				{
					this.ViewStartPropMatcher = ViewStartPropMatcher;
					this.ViewNamePropMatcher = ViewNamePropMatcher;
					this.ViewSpecificationPropMatcher = ViewSpecificationPropMatcher;
					this.AasPropMatcher = AasPropMatcher;
					this.QueryExpressionPropMatcher = QueryExpressionPropMatcher;
					this.ViewOptionsPropMatcher = ViewOptionsPropMatcher;
				}
				/// <summary>
				/// Single-result match without incoming bindings. It stops at the first failing
				/// property and returns that property's own failed result, not the partial
				/// combination.
				/// </summary>
				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult result;
					if (compound is SqlCreateMaterializedView)
					{
						var eleComp = (SqlCreateMaterializedView)compound;
						// Starts as a success with nothing bound, so the first Combine effectively
						// yields the first property's result.
						result = new MatchResult(true);
						IMatchResult tempResult;
						tempResult = ViewStartPropMatcher.MatchCompound(eleComp.ViewStart);
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
						tempResult = ViewNamePropMatcher.MatchCompound(eleComp.ViewName);
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
						// Sequence matchers take a start index; 0 means the whole
						// ViewSpecification list is matched from its first element.
						tempResult = ViewSpecificationPropMatcher.Match(0, eleComp.ViewSpecification);
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
						// Aas is tested as an atom, not a compound. For example, a node with an
						// Aas value against a pattern whose AasPropMatcher is not Specified falls
						// to the Fail branch.
						if(eleComp.Aas.HasValue && AasPropMatcher.Specified)
						{
							tempResult = AasPropMatcher.Matcher.MatchAtom(eleComp.Aas.Value);
						}
						else if (!eleComp.Aas.HasValue && !AasPropMatcher.Specified)
						{
							tempResult = new MatchResult(true);
						}
						else
						{
							tempResult = MatchResult.Fail;
						}
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
						if(eleComp.QueryExpression.HasValue && QueryExpressionPropMatcher.Specified)
						{
							tempResult = QueryExpressionPropMatcher.Matcher.MatchCompound(eleComp.QueryExpression.Value);
						}
						else if (!eleComp.QueryExpression.HasValue && !QueryExpressionPropMatcher.Specified)
						{
							tempResult = new MatchResult(true);
						}
						else
						{
							tempResult = MatchResult.Fail;
						}
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
						tempResult = ViewOptionsPropMatcher.Match(0, eleComp.ViewOptions);
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
					}
					else
					{
						// Any other node type fails outright, before any property is looked at.
						result = MatchResult.Fail;
					}
					return result;
				}
				/// <summary>
				/// Enumerates lazily, so callers may stop after the first binding set. Each nested
				/// loop feeds the bindings of its enclosing level into the next property's matcher,
				/// in the same order as Match. The number of results is the product of the
				/// alternatives at each level.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult nBindings = currBs;
					if (compound is SqlCreateMaterializedView)
					{
						var eleComp = (SqlCreateMaterializedView)compound;
						foreach(var a0 in ViewStartPropMatcher.MultiMatchCompound(eleComp.ViewStart, nBindings, ctxt))
						{
							// Set before each inner call so that the sub-matcher starts from this
							// branch's bindings. A sub-matcher enumeration that has already
							// started keeps the value it was given, even though deeper loops
							// overwrite the variable.
							nBindings = a0;
							foreach(var a1 in ViewNamePropMatcher.MultiMatchCompound(eleComp.ViewName, nBindings, ctxt))
							{
								nBindings = a1;
								foreach(var a2 in ViewSpecificationPropMatcher.MultiMatch(0, eleComp.ViewSpecification, nBindings, ctxt))
								{
									nBindings = a2;
									IEnumerable<IMatchResult> a3;
									if (eleComp.Aas.HasValue && AasPropMatcher.Specified)
									{
										a3 = AasPropMatcher.Matcher.MultiMatchAtom(eleComp.Aas.Value, nBindings, ctxt);
									}
									else if (!eleComp.Aas.HasValue && !AasPropMatcher.Specified)
									{
										a3 = MatchResult.SingleElementSequence(nBindings);
									}
									else
									{
										// Ends the whole sequence. The presence check gives the
										// same answer in every branch, so skipping only this
										// branch would still produce no results.
										yield break;
									}
									foreach(var b0 in a3)
									{
										nBindings = b0;
										IEnumerable<IMatchResult> a4;
										if (eleComp.QueryExpression.HasValue && QueryExpressionPropMatcher.Specified)
										{
											a4 = QueryExpressionPropMatcher.Matcher.MultiMatchCompound(eleComp.QueryExpression.Value, nBindings, ctxt);
										}
										else if (!eleComp.QueryExpression.HasValue && !QueryExpressionPropMatcher.Specified)
										{
											a4 = MatchResult.SingleElementSequence(nBindings);
										}
										else
										{
											yield break;
										}
										foreach(var b1 in a4)
										{
											nBindings = b1;
											foreach(var a5 in ViewOptionsPropMatcher.MultiMatch(0, eleComp.ViewOptions, nBindings, ctxt))
											{
												nBindings = a5;
												// Each yielded binding set holds the bindings from
												// all six properties of one successful combination.
												yield return nBindings;
											}
										}
									}
								}
							}
						}
					}
				}
				/// <summary>
				/// Same layout as the other matchers: "(SqlCreateMaterializedView _: (" then one
				/// "(@`_.Prop` : sub)" group per property joined by "&amp;", then "))". The groups
				/// appear in matching order.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SqlCreateMaterializedView _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.ViewStart` :");
					ViewStartPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.ViewName` :");
					ViewNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.ViewSpecification` :");
					ViewSpecificationPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Aas` :");
					AasPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.QueryExpression` :");
					QueryExpressionPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.ViewOptions` :");
					ViewOptionsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
				
			}
		/// <summary>
		/// Matches a SqlCreateMethod over InstanceStaticConstructor, MethodName,
		/// ParametersDeclarionList, ReturnsClause, SchemaResolvedUserDefinedTypeName and Body. Of
		/// these, InstanceStaticConstructor, ReturnsClause and Body are optional.
		/// </summary>
		public class SqlCreateMethodMatcher: BaseTypeMatcher
			{
				private OptionMatcher InstanceStaticConstructorPropMatcher;
				private IMatcher MethodNamePropMatcher;
				private ISeqMatcher<SqlParameterDeclaration> ParametersDeclarionListPropMatcher;
				private OptionMatcher ReturnsClausePropMatcher;
				private IMatcher SchemaResolvedUserDefinedTypeNamePropMatcher;
				private OptionMatcher BodyPropMatcher;
				public SqlCreateMethodMatcher (OptionMatcher InstanceStaticConstructorPropMatcher, IMatcher MethodNamePropMatcher, ISeqMatcher<SqlParameterDeclaration> ParametersDeclarionListPropMatcher, OptionMatcher ReturnsClausePropMatcher, IMatcher SchemaResolvedUserDefinedTypeNamePropMatcher, OptionMatcher BodyPropMatcher)
				{
					this.InstanceStaticConstructorPropMatcher = InstanceStaticConstructorPropMatcher;
					this.MethodNamePropMatcher = MethodNamePropMatcher;
					this.ParametersDeclarionListPropMatcher = ParametersDeclarionListPropMatcher;
					this.ReturnsClausePropMatcher = ReturnsClausePropMatcher;
					this.SchemaResolvedUserDefinedTypeNamePropMatcher = SchemaResolvedUserDefinedTypeNamePropMatcher;
					this.BodyPropMatcher = BodyPropMatcher;
				}
				/// <summary>
				/// Unlike the view matcher, the first property checked here is optional, so the
				/// presence rule is applied before any required property.
				/// </summary>
				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult result;
					if (compound is SqlCreateMethod)
					{
						var eleComp = (SqlCreateMethod)compound;
						result = new MatchResult(true);
						IMatchResult tempResult;
						// InstanceStaticConstructor is matched as an atom. ReturnsClause and Body
						// are matched as compounds.
						if(eleComp.InstanceStaticConstructor.HasValue && InstanceStaticConstructorPropMatcher.Specified)
						{
							tempResult = InstanceStaticConstructorPropMatcher.Matcher.MatchAtom(eleComp.InstanceStaticConstructor.Value);
						}
						else if (!eleComp.InstanceStaticConstructor.HasValue && !InstanceStaticConstructorPropMatcher.Specified)
						{
							tempResult = new MatchResult(true);
						}
						else
						{
							tempResult = MatchResult.Fail;
						}
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
						tempResult = MethodNamePropMatcher.MatchCompound(eleComp.MethodName);
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
						// The parameter list is matched as a sequence from index 0, so an empty
						// list is decided by the sequence matcher, not by this code.
						tempResult = ParametersDeclarionListPropMatcher.Match(0, eleComp.ParametersDeclarionList);
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
						if(eleComp.ReturnsClause.HasValue && ReturnsClausePropMatcher.Specified)
						{
							tempResult = ReturnsClausePropMatcher.Matcher.MatchCompound(eleComp.ReturnsClause.Value);
						}
						else if (!eleComp.ReturnsClause.HasValue && !ReturnsClausePropMatcher.Specified)
						{
							tempResult = new MatchResult(true);
						}
						else
						{
							tempResult = MatchResult.Fail;
						}
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
						// Required property: it is always matched, with no presence test.
						tempResult = SchemaResolvedUserDefinedTypeNamePropMatcher.MatchCompound(eleComp.SchemaResolvedUserDefinedTypeName);
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
						if(eleComp.Body.HasValue && BodyPropMatcher.Specified)
						{
							tempResult = BodyPropMatcher.Matcher.MatchCompound(eleComp.Body.Value);
						}
						else if (!eleComp.Body.HasValue && !BodyPropMatcher.Specified)
						{
							tempResult = new MatchResult(true);
						}
						else
						{
							tempResult = MatchResult.Fail;
						}
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
					}
					else
					{
						result = MatchResult.Fail;
					}
					return result;
				}
				/// <summary>
				/// Nested enumeration of all binding sets over the six properties, in the same
				/// order as Match. An optional-presence mismatch ends the sequence at the level
				/// where it is found.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult nBindings = currBs;
					if (compound is SqlCreateMethod)
					{
						var eleComp = (SqlCreateMethod)compound;
						IEnumerable<IMatchResult> m0;
						if (eleComp.InstanceStaticConstructor.HasValue && InstanceStaticConstructorPropMatcher.Specified)
						{
							m0 = InstanceStaticConstructorPropMatcher.Matcher.MultiMatchAtom(eleComp.InstanceStaticConstructor.Value, nBindings, ctxt);
						}
						else if (!eleComp.InstanceStaticConstructor.HasValue && !InstanceStaticConstructorPropMatcher.Specified)
						{
							// With neither side having an InstanceStaticConstructor, the incoming
							// bindings currBs pass unchanged to the MethodName level.
							m0 = MatchResult.SingleElementSequence(nBindings);
						}
						else
						{
							// Reached before any loop runs, so a presence mismatch here yields an
							// empty sequence immediately.
							yield break;
						}
						foreach(var b0 in m0)
						{
							nBindings = b0;
							foreach(var m1 in MethodNamePropMatcher.MultiMatchCompound(eleComp.MethodName, nBindings, ctxt))
							{
								nBindings = m1;
								foreach(var m2 in ParametersDeclarionListPropMatcher.MultiMatch(0, eleComp.ParametersDeclarionList, nBindings, ctxt))
								{
									nBindings = m2;
									IEnumerable<IMatchResult> m3;
									if (eleComp.ReturnsClause.HasValue && ReturnsClausePropMatcher.Specified)
									{
										m3 = ReturnsClausePropMatcher.Matcher.MultiMatchCompound(eleComp.ReturnsClause.Value, nBindings, ctxt);
									}
									else if (!eleComp.ReturnsClause.HasValue && !ReturnsClausePropMatcher.Specified)
									{
										m3 = MatchResult.SingleElementSequence(nBindings);
									}
									else
									{
										yield break;
									}
									foreach(var b1 in m3)
									{
										nBindings = b1;
										foreach(var m4 in SchemaResolvedUserDefinedTypeNamePropMatcher.MultiMatchCompound(eleComp.SchemaResolvedUserDefinedTypeName, nBindings, ctxt))
										{
											nBindings = m4;
											IEnumerable<IMatchResult> m5;
											if (eleComp.Body.HasValue && BodyPropMatcher.Specified)
											{
												m5 = BodyPropMatcher.Matcher.MultiMatchCompound(eleComp.Body.Value, nBindings, ctxt);
											}
											else if (!eleComp.Body.HasValue && !BodyPropMatcher.Specified)
											{
												m5 = MatchResult.SingleElementSequence(nBindings);
											}
											else
											{
												yield break;
											}
											foreach(var b2 in m5)
											{
												nBindings = b2;
												// Yields only after Body, the last property, has
												// matched, so every result covers all six
												// properties.
												yield return nBindings;
											}
										}
									}
								}
							}
						}
					}
				}
				/// <summary>
				/// Writes the SqlCreateMethod pattern with its six property groups joined by
				/// "&amp;", in matching order.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SqlCreateMethod _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.InstanceStaticConstructor` :");
					InstanceStaticConstructorPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.MethodName` :");
					MethodNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.ParametersDeclarionList` :");
					ParametersDeclarionListPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.ReturnsClause` :");
					ReturnsClausePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.SchemaResolvedUserDefinedTypeName` :");
					SchemaResolvedUserDefinedTypeNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Body` :");
					BodyPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
				
			}
		/// <summary>
		/// Matches a SqlCreateProcedure over ProcedureStart, SchemaQualifiedRoutineName,
		/// ParameterList, RoutineCharacteristics and RoutineBody. Only ParameterList is optional.
		/// </summary>
		public class SqlCreateProcedureMatcher: BaseTypeMatcher
			{
				private IMatcher ProcedureStartPropMatcher;
				private IMatcher SchemaQualifiedRoutineNamePropMatcher;
				private OptionMatcher ParameterListPropMatcher;
				private ISeqMatcher<ISqlRoutineCharacteristic> RoutineCharacteristicsPropMatcher;
				private IMatcher RoutineBodyPropMatcher;
				public SqlCreateProcedureMatcher (IMatcher ProcedureStartPropMatcher, IMatcher SchemaQualifiedRoutineNamePropMatcher, OptionMatcher ParameterListPropMatcher, ISeqMatcher<ISqlRoutineCharacteristic> RoutineCharacteristicsPropMatcher, IMatcher RoutineBodyPropMatcher)
				{
					this.ProcedureStartPropMatcher = ProcedureStartPropMatcher;
					this.SchemaQualifiedRoutineNamePropMatcher = SchemaQualifiedRoutineNamePropMatcher;
					this.ParameterListPropMatcher = ParameterListPropMatcher;
					this.RoutineCharacteristicsPropMatcher = RoutineCharacteristicsPropMatcher;
					this.RoutineBodyPropMatcher = RoutineBodyPropMatcher;
				}
				/// <summary>
				/// Checks the five properties in order and returns the first failure unchanged.
				/// Otherwise it returns the combination of all five results.
				/// </summary>
				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult result;
					if (compound is SqlCreateProcedure)
					{
						var eleComp = (SqlCreateProcedure)compound;
						result = new MatchResult(true);
						IMatchResult tempResult;
						tempResult = ProcedureStartPropMatcher.MatchCompound(eleComp.ProcedureStart);
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
						tempResult = SchemaQualifiedRoutineNamePropMatcher.MatchCompound(eleComp.SchemaQualifiedRoutineName);
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
						// Example: a procedure written without a parameter list matches only a
						// pattern whose ParameterListPropMatcher is not Specified. That case gives
						// a bare success and adds no bindings.
						if(eleComp.ParameterList.HasValue && ParameterListPropMatcher.Specified)
						{
							tempResult = ParameterListPropMatcher.Matcher.MatchCompound(eleComp.ParameterList.Value);
						}
						else if (!eleComp.ParameterList.HasValue && !ParameterListPropMatcher.Specified)
						{
							tempResult = new MatchResult(true);
						}
						else
						{
							tempResult = MatchResult.Fail;
						}
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
						// Routine characteristics form a list matched from index 0 by the sequence
						// matcher.
						tempResult = RoutineCharacteristicsPropMatcher.Match(0, eleComp.RoutineCharacteristics);
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
						tempResult = RoutineBodyPropMatcher.MatchCompound(eleComp.RoutineBody);
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
					}
					else
					{
						result = MatchResult.Fail;
					}
					return result;
				}
				/// <summary>
				/// Threads bindings through five nested levels. For example, if the ProcedureStart
				/// level produces 2 binding sets and each of those gives 3 at RoutineBody, with one
				/// at every other level, the caller receives 6 results.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult nBindings = currBs;
					if (compound is SqlCreateProcedure)
					{
						var eleComp = (SqlCreateProcedure)compound;
						foreach(var p0 in ProcedureStartPropMatcher.MultiMatchCompound(eleComp.ProcedureStart, nBindings, ctxt))
						{
							nBindings = p0;
							foreach(var p1 in SchemaQualifiedRoutineNamePropMatcher.MultiMatchCompound(eleComp.SchemaQualifiedRoutineName, nBindings, ctxt))
							{
								nBindings = p1;
								IEnumerable<IMatchResult> p2;
								if (eleComp.ParameterList.HasValue && ParameterListPropMatcher.Specified)
								{
									p2 = ParameterListPropMatcher.Matcher.MultiMatchCompound(eleComp.ParameterList.Value, nBindings, ctxt);
								}
								else if (!eleComp.ParameterList.HasValue && !ParameterListPropMatcher.Specified)
								{
									p2 = MatchResult.SingleElementSequence(nBindings);
								}
								else
								{
									// A ParameterList presence mismatch is independent of the
									// bindings, so the sequence ends here with nothing yielded.
									yield break;
								}
								foreach(var b0 in p2)
								{
									nBindings = b0;
									foreach(var p3 in RoutineCharacteristicsPropMatcher.MultiMatch(0, eleComp.RoutineCharacteristics, nBindings, ctxt))
									{
										nBindings = p3;
										foreach(var p4 in RoutineBodyPropMatcher.MultiMatchCompound(eleComp.RoutineBody, nBindings, ctxt))
										{
											nBindings = p4;
											yield return nBindings;
										}
									}
								}
							}
						}
					}
				}
				/// <summary>
				/// Writes "(SqlCreateProcedure _: (" then five "(@`_.Prop` : sub)" groups joined by
				/// "&amp;", then "))". Each group's sub-pattern comes from the matching property
				/// matcher.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SqlCreateProcedure _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.ProcedureStart` :");
					ProcedureStartPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.SchemaQualifiedRoutineName` :");
					SchemaQualifiedRoutineNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.ParameterList` :");
					ParameterListPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.RoutineCharacteristics` :");
					RoutineCharacteristicsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.RoutineBody` :");
					RoutineBodyPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
				
			}
		/// <summary>
		/// Matches a SqlCreateProcedureStart by its StartOptions list alone.
		/// </summary>
		public class SqlCreateProcedureStartMatcher: BaseTypeMatcher
			{
				private ISeqMatcher<SqlStartOption> StartOptionsPropMatcher;
				public SqlCreateProcedureStartMatcher (ISeqMatcher<SqlStartOption> StartOptionsPropMatcher)
				{
					this.StartOptionsPropMatcher = StartOptionsPropMatcher;
				}
				/// <summary>
				/// With one property, success here is exactly the StartOptions sequence match from
				/// index 0, combined onto an empty success.
				/// </summary>
				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult result;
					if (compound is SqlCreateProcedureStart)
					{
						var eleComp = (SqlCreateProcedureStart)compound;
						result = new MatchResult(true);
						IMatchResult tempResult;
						tempResult = StartOptionsPropMatcher.Match(0, eleComp.StartOptions);
						if(!tempResult.Success)
						{
							return tempResult;
						}
						result = result.Combine(tempResult);
					}
					else
					{
						result = MatchResult.Fail;
					}
					return result;
				}
				/// <summary>
				/// Yields one binding set per way the StartOptions sequence matcher can match from
				/// index 0, each built on currBs.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult nBindings = currBs;
					if (compound is SqlCreateProcedureStart)
					{
						var eleComp = (SqlCreateProcedureStart)compound;
						foreach(var s0 in StartOptionsPropMatcher.MultiMatch(0, eleComp.StartOptions, nBindings, ctxt))
						{
							nBindings = s0;
							yield return nBindings;
						}
					}
				}
				/// <summary>
				/// Output is "(SqlCreateProcedureStart _: ((@`_.StartOptions` :", then the sequence
				/// sub-pattern, then ")))".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SqlCreateProcedureStart _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.StartOptions` :");
					StartOptionsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
				
			}
	}
}

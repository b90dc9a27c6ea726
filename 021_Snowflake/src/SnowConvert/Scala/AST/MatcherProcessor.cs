/*
 * Matchers that test whether a Scala syntax-tree node has one specific node type and, if it does,
 * hand each of its properties to child matchers supplied at construction. Each matcher has up to
 * three entry points. Match returns one result: it starts from a success, folds each property's
 * result in with Combine, and returns the first failing property result as soon as it appears.
 * MultiMatchCompound enumerates every way the properties can match, threading the running result
 * through nested loops so each yielded result builds on the ones before it.
 * GenerateMatchinePattern writes the matcher as text, naming the node type and each matched
 * property in declaration order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text;

namespace Snowflake.SnowConvert.Scala.AST
{
	namespace AMG
	{
		public abstract partial class MatcherProcessor : BaseMatcherProcessor
		{
			public partial class SclCompoundTypeAnnotTypeMatcher : BaseTypeMatcher
			{
				/// <summary>
				/// Takes a sequence matcher for the AnnotTypes list and an option matcher for the
				/// optional Refinement; both are stored on the instance and used by all three entry
				/// points.
				/// </summary>
				public SclCompoundTypeAnnotTypeMatcher(
					ISeqMatcher<SclAnnotType> AnnotTypesPropMatcher,
					OptionMatcher RefinementPropMatcher
				)
				{
					this.AnnotTypesPropMatcher = AnnotTypesPropMatcher;
					this.RefinementPropMatcher = RefinementPropMatcher;
				}

				/// <summary>
				/// Checks the node type, then AnnotTypes, then Refinement, stopping at the first
				/// property that fails; a node of any other type gives MatchResult.Fail.
				/// </summary>
				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult result;
					if(compound is SclCompoundTypeAnnotType)
					{
					var castedCompound = ((SclCompoundTypeAnnotType)compound);
						result = new MatchResult(true);
						// The sequence matcher starts at index 0, so the whole AnnotTypes list is
						// offered to it.
						IMatchResult res = AnnotTypesPropMatcher.Match(0, castedCompound.AnnotTypes);
						// The failed property result itself is returned, not the accumulated
						// result, so earlier successes are dropped once a later property fails.
						if (!res.Success) return res;
						result = result.Combine(res);
						// Presence on the node and Specified on the option matcher must agree:
						// present and specified runs the inner matcher, absent and unspecified
						// counts as a success, and the two mixed cases fail. For example, a node
						// with no Refinement against a pattern that specifies one reaches the Fail
						// branch.
						if(castedCompound.Refinement.HasValue && RefinementPropMatcher.Specified) {
							res = RefinementPropMatcher.Matcher.MatchCompound(castedCompound.Refinement.Value);
						} else if (!castedCompound.Refinement.HasValue && !RefinementPropMatcher.Specified) {
							res = new MatchResult(true);
						} else {
							res = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}

						if (!res.Success) return res;
						result = result.Combine(res);
					}
					else
					{
						// A node of a different type is not an error; the caller just sees a
						// failed match.
						result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					return result;
				}

				/// <summary>
				/// Yields nothing for a node of another type, where Match would return an explicit
				/// Fail. For a matching node, each AnnotTypes alternative is tried in turn and
				/// extended by the Refinement check, so one call can yield several results.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult result = currBs;
					if(compound is SclCompoundTypeAnnotType)
					{
					    var castedCompound = ((SclCompoundTypeAnnotType)compound);
						// Each alternative from the sequence matcher starts from the result passed
						// in as currBs, so bindings made before this node are kept.
						foreach (var aRes in AnnotTypesPropMatcher.MultiMatch(0, castedCompound.AnnotTypes, result, ctxt))
						{
							result = aRes;
							IEnumerable<IMatchResult> analysis;
							// Same presence rule as in Match; when both sides agree on absence,
							// the AnnotTypes result passes through unchanged as a one-element
							// sequence.
							if (castedCompound.Refinement.HasValue && RefinementPropMatcher.Specified) {
								analysis = RefinementPropMatcher.Matcher.MultiMatchCompound(castedCompound.Refinement.Value, result, ctxt);
							} else if (!castedCompound.Refinement.HasValue && !RefinementPropMatcher.Specified) {
								analysis = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
							} else {
								// Whether Refinement is present does not depend on the AnnotTypes
								// alternative, so a mismatch here would fail for every
								// alternative; yield break therefore ends the whole enumeration at
								// the first one.
								yield break;
							}

							// Every Refinement result for this AnnotTypes alternative is yielded
							// before the outer loop moves to the next alternative.
							foreach (var res in analysis)
							{
								result = res;
								yield return result;
							}
						}
					}
				}

				/// <summary>
				/// Writes the type name, then each property as an at-sign-tagged clause holding the
				/// child matcher's own pattern. With child patterns A and R the output is
				/// "(SclCompoundTypeAnnotType _: ((@`_.AnnotTypes` :A)&amp;(@`_.Refinement` :R)))".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SclCompoundTypeAnnotType _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.AnnotTypes` :");
					AnnotTypesPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					// The ampersand joins the two property clauses, so a node must satisfy both.
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Refinement` :");
					RefinementPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches SclCompoundTypeRefinement nodes by passing their single Refinement property
			/// to one child matcher.
			/// </summary>
			public class SclCompoundTypeRefinementMatcher : BaseTypeMatcher
			{
				/// <summary>
				/// Child matcher for the Refinement property; it is applied as a compound, not an
				/// atom.
				/// </summary>
				IMatcher RefinementPropMatcher;

				public SclCompoundTypeRefinementMatcher(
					IMatcher RefinementPropMatcher
				)
				{
					this.RefinementPropMatcher = RefinementPropMatcher;
				}

				/// <summary>
				/// A node of this type succeeds only if its Refinement matches; any other node type
				/// gives Fail.
				/// </summary>
				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult result;
					if(compound is SclCompoundTypeRefinement)
					{
					var castedCompound = ((SclCompoundTypeRefinement)compound);
						result = new MatchResult(true);
						IMatchResult res = RefinementPropMatcher.MatchCompound(castedCompound.Refinement);
						if (!res.Success) return res;
						result = result.Combine(res);
					}
					else
					{
						result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					return result;
				}

				/// <summary>
				/// Yields exactly what the child matcher yields for Refinement, each result built
				/// on currBs; a node of another type yields nothing.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult result = currBs;
					if(compound is SclCompoundTypeRefinement)
					{
					    var castedCompound = ((SclCompoundTypeRefinement)compound);
						foreach (var rRes in RefinementPropMatcher.MultiMatchCompound(castedCompound.Refinement, result, ctxt))
						{
							result = rRes;
							yield return result;
						}
					}
				}

				/// <summary>
				/// For a child pattern R this writes "(SclCompoundTypeRefinement _:
				/// ((@`_.Refinement` :R)))".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SclCompoundTypeRefinement _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Refinement` :");
					RefinementPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches SclExistentialDclType nodes through their TypeDcl property alone.
			/// </summary>
			public class SclExistentialDclTypeMatcher : BaseTypeMatcher
			{
				IMatcher TypeDclPropMatcher;

				public SclExistentialDclTypeMatcher(
					IMatcher TypeDclPropMatcher
				)
				{
					this.TypeDclPropMatcher = TypeDclPropMatcher;
				}

				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult result;
					if(compound is SclExistentialDclType)
					{
					var castedCompound = ((SclExistentialDclType)compound);
						result = new MatchResult(true);
						// The outcome of Match depends only on this TypeDcl check once the node
						// type is right.
						IMatchResult res = TypeDclPropMatcher.MatchCompound(castedCompound.TypeDcl);
						if (!res.Success) return res;
						result = result.Combine(res);
					}
					else
					{
						result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					return result;
				}

				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult result = currBs;
					if(compound is SclExistentialDclType)
					{
					    var castedCompound = ((SclExistentialDclType)compound);
						// Each TypeDcl alternative is passed straight through, so the number of
						// results equals the child matcher's count.
						foreach (var aRes in TypeDclPropMatcher.MultiMatchCompound(castedCompound.TypeDcl, result, ctxt))
						{
							result = aRes;
							yield return result;
						}
					}
				}

				/// <summary>
				/// The output has the same shape as the other single-property matchers, with
				/// TypeDcl as the property name.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SclExistentialDclType _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.TypeDcl` :");
					TypeDclPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches SclExistentialDclVal nodes through their ValDcl property.
			/// </summary>
			public class SclExistentialDclValMatcher : BaseTypeMatcher
			{
				IMatcher ValDclPropMatcher;

				public SclExistentialDclValMatcher(
					IMatcher ValDclPropMatcher
				)
				{
					this.ValDclPropMatcher = ValDclPropMatcher;
				}

				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult result;
					if(compound is SclExistentialDclVal)
					{
					var castedCompound = ((SclExistentialDclVal)compound);
						result = new MatchResult(true);
						// A failed ValDcl result is returned as is rather than replaced with a
						// generic Fail.
						IMatchResult res = ValDclPropMatcher.MatchCompound(castedCompound.ValDcl);
						if (!res.Success) return res;
						result = result.Combine(res);
					}
					else
					{
						result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					return result;
				}

				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult result = currBs;
					if(compound is SclExistentialDclVal)
					{
					    var castedCompound = ((SclExistentialDclVal)compound);
						// Results are yielded lazily, so nothing is matched until the caller
						// enumerates them.
						foreach (var aRes in ValDclPropMatcher.MultiMatchCompound(castedCompound.ValDcl, result, ctxt))
						{
							result = aRes;
							yield return result;
						}
					}
				}

				/// <summary>
				/// For a child pattern V this writes "(SclExistentialDclVal _: ((@`_.ValDcl`
				/// :V)))".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SclExistentialDclVal _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.ValDcl` :");
					ValDclPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches SclFunctionArgTypesInfixType nodes through their InfixType property.
			/// </summary>
			public class SclFunctionArgTypesInfixTypeMatcher : BaseTypeMatcher
			{
				IMatcher InfixTypePropMatcher;

				public SclFunctionArgTypesInfixTypeMatcher(
					IMatcher InfixTypePropMatcher
				)
				{
					this.InfixTypePropMatcher = InfixTypePropMatcher;
				}

				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult result;
					if(compound is SclFunctionArgTypesInfixType)
					{
					var castedCompound = ((SclFunctionArgTypesInfixType)compound);
						result = new MatchResult(true);
						// InfixType is handed to the child matcher as a compound node.
						IMatchResult res = InfixTypePropMatcher.MatchCompound(castedCompound.InfixType);
						if (!res.Success) return res;
						result = result.Combine(res);
					}
					else
					{
						result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					return result;
				}

				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult result = currBs;
					if(compound is SclFunctionArgTypesInfixType)
					{
					    var castedCompound = ((SclFunctionArgTypesInfixType)compound);
						// Each result from the child matcher is yielded in the order the child
						// matcher produces it.
						foreach (var iRes in InfixTypePropMatcher.MultiMatchCompound(castedCompound.InfixType, result, ctxt))
						{
							result = iRes;
							yield return result;
						}
					}
				}

				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SclFunctionArgTypesInfixType _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.InfixType` :");
					InfixTypePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches SclFunctionArgTypesParamTypes nodes, whose ParamTypes property is a list
			/// matched by a sequence matcher.
			/// </summary>
			public class SclFunctionArgTypesParamTypesMatcher : BaseTypeMatcher
			{
				/// <summary>
				/// The sequence matcher is typed to SclParamType elements, matching the element
				/// type of the ParamTypes list.
				/// </summary>
				ISeqMatcher<SclParamType> ParamTypesPropMatcher;

				public SclFunctionArgTypesParamTypesMatcher(
					ISeqMatcher<SclParamType> ParamTypesPropMatcher
				)
				{
					this.ParamTypesPropMatcher = ParamTypesPropMatcher;
				}

				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult result;
					if(compound is SclFunctionArgTypesParamTypes)
					{
					var castedCompound = ((SclFunctionArgTypesParamTypes)compound);
						result = new MatchResult(true);
						// Matching begins at index 0, so the sequence matcher sees the whole
						// parameter type list, including an empty one.
						IMatchResult res = ParamTypesPropMatcher.Match(0, castedCompound.ParamTypes);
						if (!res.Success) return res;
						result = result.Combine(res);
					}
					else
					{
						result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					return result;
				}

				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult result = currBs;
					if(compound is SclFunctionArgTypesParamTypes)
					{
					    var castedCompound = ((SclFunctionArgTypesParamTypes)compound);
						// The sequence matcher may find several ways to match the list; each one
						// is yielded separately.
						foreach (var pRes in ParamTypesPropMatcher.MultiMatch(0, castedCompound.ParamTypes, result, ctxt))
						{
							result = pRes;
							yield return result;
						}
					}
				}

				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SclFunctionArgTypesParamTypes _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.ParamTypes` :");
					ParamTypesPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches SclRefineStatDcl nodes through their Dcl property.
			/// </summary>
			public class SclRefineStatDclMatcher : BaseTypeMatcher
			{
				IMatcher DclPropMatcher;

				public SclRefineStatDclMatcher(
					IMatcher DclPropMatcher
				)
				{
					this.DclPropMatcher = DclPropMatcher;
				}

				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult result;
					if(compound is SclRefineStatDcl)
					{
					var castedCompound = ((SclRefineStatDcl)compound);
						result = new MatchResult(true);
						// The Dcl result is folded into a fresh success, so on success the
						// returned result is that combination.
						IMatchResult res = DclPropMatcher.MatchCompound(castedCompound.Dcl);
						if (!res.Success) return res;
						result = result.Combine(res);
					}
					else
					{
						result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					return result;
				}

				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult result = currBs;
					if(compound is SclRefineStatDcl)
					{
					    var castedCompound = ((SclRefineStatDcl)compound);
						// Each Dcl alternative is yielded on top of the incoming currBs.
						foreach (var dRes in DclPropMatcher.MultiMatchCompound(castedCompound.Dcl, result, ctxt))
						{
							result = dRes;
							yield return result;
						}
					}
				}

				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SclRefineStatDcl _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Dcl` :");
					DclPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches SclRefineStatType nodes through their TypeDef property.
			/// </summary>
			public class SclRefineStatTypeMatcher : BaseTypeMatcher
			{
				IMatcher TypeDefPropMatcher;

				public SclRefineStatTypeMatcher(
					IMatcher TypeDefPropMatcher
				)
				{
					this.TypeDefPropMatcher = TypeDefPropMatcher;
				}

				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult result;
					if(compound is SclRefineStatType)
					{
					var castedCompound = ((SclRefineStatType)compound);
						result = new MatchResult(true);
						// Only TypeDef is checked; the node carries no other property that this
						// matcher tests.
						IMatchResult res = TypeDefPropMatcher.MatchCompound(castedCompound.TypeDef);
						if (!res.Success) return res;
						result = result.Combine(res);
					}
					else
					{
						result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					return result;
				}

				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult result = currBs;
					if(compound is SclRefineStatType)
					{
					    var castedCompound = ((SclRefineStatType)compound);
						// Results come straight from the TypeDef child matcher, each built on
						// currBs.
						foreach (var tRes in TypeDefPropMatcher.MultiMatchCompound(castedCompound.TypeDef, result, ctxt))
						{
							result = tRes;
							yield return result;
						}
					}
				}

				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SclRefineStatType _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.TypeDef` :");
					TypeDefPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches SclAnnotType nodes on two properties: the single SympleType node and the
			/// Annotation list.
			/// </summary>
			public class SclAnnotTypeMatcher : BaseTypeMatcher
			{
				IMatcher SympleTypePropMatcher;
				/// <summary>
				/// Sequence matcher for the Annotation list, typed to SclAnnotation elements.
				/// </summary>
				ISeqMatcher<SclAnnotation> AnnotationPropMatcher;

				public SclAnnotTypeMatcher(
					IMatcher SympleTypePropMatcher,
					ISeqMatcher<SclAnnotation> AnnotationPropMatcher
				)
				{
					this.SympleTypePropMatcher = SympleTypePropMatcher;
					this.AnnotationPropMatcher = AnnotationPropMatcher;
				}

				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult result;
					if(compound is SclAnnotType)
					{
					var castedCompound = ((SclAnnotType)compound);
						result = new MatchResult(true);
						// SympleType is checked first, so when both properties would fail the
						// SympleType failure is the one returned.
						IMatchResult res = SympleTypePropMatcher.MatchCompound(castedCompound.SympleType);
						if (!res.Success) return res;
						result = result.Combine(res);
						// The Annotation list is matched from index 0 and only after SympleType
						// has succeeded.
						res = AnnotationPropMatcher.Match(0, castedCompound.Annotation);
						if (!res.Success) return res;
						result = result.Combine(res);
					}
					else
					{
						result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					return result;
				}

				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult result = currBs;
					if(compound is SclAnnotType)
					{
					    var castedCompound = ((SclAnnotType)compound);
						// Nested loops form a cross product: for every SympleType alternative,
						// every Annotation alternative built on it is yielded. Two alternatives
						// from each side give four results.
						foreach (var sRes in SympleTypePropMatcher.MultiMatchCompound(castedCompound.SympleType, result, ctxt))
						{
							result = sRes;
							// Annotation matching starts from the SympleType result, so later
							// bindings extend earlier ones rather than replace them.
							foreach (var aRes in AnnotationPropMatcher.MultiMatch(0, castedCompound.Annotation, result, ctxt))
							{
								result = aRes;
								yield return result;
							}
						}
					}
				}

				/// <summary>
				/// Property clauses appear in the same order in which Match checks them.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SclAnnotType _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.SympleType` :");
					SympleTypePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					// The ampersand requires both the SympleType and Annotation clauses to hold.
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Annotation` :");
					AnnotationPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches SclColonType nodes through their Type property.
			/// </summary>
			public class SclColonTypeMatcher : BaseTypeMatcher
			{
				IMatcher TypePropMatcher;

				public SclColonTypeMatcher(
					IMatcher TypePropMatcher
				)
				{
					this.TypePropMatcher = TypePropMatcher;
				}

				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult result;
					if(compound is SclColonType)
					{
					var castedCompound = ((SclColonType)compound);
						result = new MatchResult(true);
						// Once the node type is right, the Type check alone decides the outcome.
						IMatchResult res = TypePropMatcher.MatchCompound(castedCompound.Type);
						if (!res.Success) return res;
						result = result.Combine(res);
					}
					else
					{
						result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					return result;
				}

				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult result = currBs;
					if(compound is SclColonType)
					{
					    var castedCompound = ((SclColonType)compound);
						// A node of another type makes this enumeration empty rather than yielding
						// a failure.
						foreach (var tRes in TypePropMatcher.MultiMatchCompound(castedCompound.Type, result, ctxt))
						{
							result = tRes;
							yield return result;
						}
					}
				}

				/// <summary>
				/// For a child pattern X this writes "(SclColonType _: ((@`_.Type` :X)))".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SclColonType _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Type` :");
					TypePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches SclExistentialClause nodes, whose ExistentialDcl property is a list of
			/// declarations.
			/// </summary>
			public class SclExistentialClauseMatcher : BaseTypeMatcher
			{
				ISeqMatcher<SclExistentialDcl> ExistentialDclPropMatcher;

				public SclExistentialClauseMatcher(
					ISeqMatcher<SclExistentialDcl> ExistentialDclPropMatcher
				)
				{
					this.ExistentialDclPropMatcher = ExistentialDclPropMatcher;
				}

				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult result;
					if(compound is SclExistentialClause)
					{
					var castedCompound = ((SclExistentialClause)compound);
						result = new MatchResult(true);
						// The whole ExistentialDcl list is matched from its first element.
						IMatchResult res = ExistentialDclPropMatcher.Match(0, castedCompound.ExistentialDcl);
						if (!res.Success) return res;
						result = result.Combine(res);
					}
					else
					{
						result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					return result;
				}

				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult result = currBs;
					if(compound is SclExistentialClause)
					{
					    var castedCompound = ((SclExistentialClause)compound);
						// Each way the sequence matcher can match the declaration list is yielded
						// in turn.
						foreach (var eRes in ExistentialDclPropMatcher.MultiMatch(0, castedCompound.ExistentialDcl, result, ctxt))
						{
							result = eRes;
							yield return result;
						}
					}
				}

				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SclExistentialClause _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.ExistentialDcl` :");
					ExistentialDclPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			public partial class SclIdCompoundTypeMatcher : BaseTypeMatcher
			{
				/// <summary>
				/// Child matcher for the Id property, which is applied as an atom rather than a
				/// compound node.
				/// </summary>
				IMatcher IdPropMatcher;
				/// <summary>
				/// Child matcher for the nested CompoundType node.
				/// </summary>
				IMatcher CompoundTypePropMatcher;

				public SclIdCompoundTypeMatcher(
					IMatcher IdPropMatcher,
					IMatcher CompoundTypePropMatcher
				)
				{
					this.IdPropMatcher = IdPropMatcher;
					this.CompoundTypePropMatcher = CompoundTypePropMatcher;
				}

				/// <summary>
				/// Checks Id first and then CompoundType, returning the first failing result; a
				/// node of another type gives Fail.
				/// </summary>
				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult result;
					if(compound is SclIdCompoundType)
					{
					var castedCompound = ((SclIdCompoundType)compound);
						result = new MatchResult(true);
						// MatchAtom is used because Id is matched as a leaf value, unlike the
						// compound properties elsewhere in this code.
						IMatchResult res = IdPropMatcher.MatchAtom(castedCompound.Id);
						if (!res.Success) return res;
						result = result.Combine(res);
						// CompoundType is reached only after Id has succeeded, and its result is
						// combined with the Id result.
						res = CompoundTypePropMatcher.MatchCompound(castedCompound.CompoundType);
						if (!res.Success) return res;
						result = result.Combine(res);
					}
					else
					{
						result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					return result;
				}
			}
		}
	}
}

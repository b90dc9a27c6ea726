/*
 * Matches SQL syntax-tree nodes against patterns built from per-property sub-matchers, with one
 * nested matcher class per node type. Each class takes one sub-matcher per node property in its
 * constructor. The Match methods test a node once and fold the property results with Combine,
 * stopping at the first property that fails. The MultiMatchCompound methods thread a binding
 * result through the properties in a fixed order and yield every binding set that satisfies all of
 * them. Optional properties follow one rule throughout: a present value needs a specified option
 * matcher, an absent value needs an unspecified one, and any other pairing fails.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		#region SfScopedTemporaryMatcher
		public partial class SfScopedTemporaryMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Yields one binding for each way the Scope option matches, starting from currBs, and
			/// yields nothing for a node of any other type. Because this is an iterator, the type
			/// test and the sub-matcher call run only when the caller starts enumerating. Scope is
			/// matched as a compound, unlike the atom-valued options further down.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is SfScopedTemporary _c)
				{
					var _t_v_Scope = _c.Scope;
					// Three-way rule for the optional Scope. A present value with a specified
					// matcher delegates to the inner matcher. If both are absent, currBs passes
					// through unchanged as a one-element sequence. A present value with an
					// unspecified matcher, or the reverse, gives null, which the next check turns
					// into an empty result.
					var mm_v_Scope = (_t_v_Scope.HasValue && ScopePropMatcher.Specified) ? ScopePropMatcher.Matcher.MultiMatchCompound(_t_v_Scope.Value, bs, ctxt) :
						(!_t_v_Scope.HasValue && !ScopePropMatcher.Specified) ? MatchResult.SingleElementSequence(bs) :
						null;
					if (mm_v_Scope != null)
					{
						foreach (var _scope in mm_v_Scope)
						{
							// The sub-matcher was started from bs, so each binding it yields is
							// passed on as is rather than merged again.
							bs = _scope;
							yield return bs;
						}
					}
				}
			}
			/// <summary>
			/// Writes (SfScopedTemporary _: ((@`_.Scope` : &lt;scope pattern&gt;))), with the
			/// sub-matcher writing its own text in the middle. Every opener appended here has a
			/// matching closer below, so the nesting stays balanced.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfScopedTemporary _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Scope` :");
				this.ScopePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		} 
		#endregion
		#region SfProcedureScopedTypeMatcher
		/// <summary>
		/// Matches SfProcedureScopedType nodes whose optional Procedure and Scoped values both
		/// satisfy their option matchers. Both values are matched as atoms through MatchAtom and
		/// MultiMatchAtom, not as compounds.
		/// </summary>
		public class SfProcedureScopedTypeMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Option matchers for the two optional properties. Specified tells whether the pattern
			/// constrains the property at all, and Matcher is consulted only when it does.
			/// </summary>
			private OptionMatcher ProcedurePropMatcher;
			private OptionMatcher ScopedPropMatcher;
			
			public SfProcedureScopedTypeMatcher( 
				OptionMatcher ProcedurePropMatcher,
				OptionMatcher ScopedPropMatcher)
			{
				this.ProcedurePropMatcher = ProcedurePropMatcher;
				this.ScopedPropMatcher = ScopedPropMatcher;
			} 
			
			/// <summary>
			/// Returns the combined success of both properties, MatchResult.Fail for any other node
			/// type, or the first failing property result itself. In that last case Scoped is never
			/// checked once Procedure fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if (compound is SfProcedureScopedType _c)
				{
					IMatchResult resultOfthis;
					res = new MatchResult(true);
					var _v_Procedure = _c.Procedure;
					// Example: if Procedure is absent and ProcedurePropMatcher is unspecified, the
					// result is a plain success. If Procedure is present but the matcher is
					// unspecified, the result is MatchResult.Fail. So a pattern that leaves a
					// property out matches only nodes that also leave it out.
					resultOfthis = (_v_Procedure.HasValue && ProcedurePropMatcher.Specified) ? ProcedurePropMatcher.Matcher.MatchAtom(_v_Procedure.Value) : 
						(!_v_Procedure.HasValue && !ProcedurePropMatcher.Specified) ? new MatchResult(true) : 
						MatchResult.Fail; 
					if (!resultOfthis.Success)
					{
						return resultOfthis;
					} 
					// Results are folded left to right onto the success created above, Procedure
					// first and then Scoped.
					res = res.Combine(resultOfthis);
					var _v_Scoped = _c.Scoped;
					resultOfthis = (_v_Scoped.HasValue && ScopedPropMatcher.Specified) ? ScopedPropMatcher.Matcher.MatchAtom(_v_Scoped.Value) : 
						(!_v_Scoped.HasValue && !ScopedPropMatcher.Specified) ? new MatchResult(true) : 
						MatchResult.Fail; 
					if (!resultOfthis.Success)
					{
						return resultOfthis;
					} 
					res = res.Combine(resultOfthis);
				}
				else
					res = MatchResult.Fail;
				return res;
			}

			/// <summary>
			/// Enumerates bindings as a nested product: each binding from Procedure seeds a
			/// separate Scoped match, and every Scoped result is yielded. Example: Procedure gives
			/// 2 bindings, and Scoped gives 1 for the first and 0 for the second, so the caller
			/// receives exactly 1 binding.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tempBind = currBs;
				if (compound is SfProcedureScopedType _c)
				{
					var _t_v_Procedure = _c.Procedure;
					var mm_v_Procedure = (_t_v_Procedure.HasValue && ProcedurePropMatcher.Specified) ? ProcedurePropMatcher.Matcher.MultiMatchAtom(_t_v_Procedure.Value, tempBind, ctxt) :
						(!_t_v_Procedure.HasValue && !ProcedurePropMatcher.Specified) ? MatchResult.SingleElementSequence(tempBind) :
						null;
					if (mm_v_Procedure != null)
					{
						foreach (var __v_Procedure in mm_v_Procedure)
						{
							// tempBind is reset from the outer loop on each pass, so a binding
							// left by an earlier Scoped enumeration never seeds the next Procedure
							// alternative.
							tempBind = __v_Procedure;
							var _t_v_Scoped = _c.Scoped;
							var mm_v_Scoped = (_t_v_Scoped.HasValue && ScopedPropMatcher.Specified) ? ScopedPropMatcher.Matcher.MultiMatchAtom(_t_v_Scoped.Value, tempBind, ctxt) :
								(!_t_v_Scoped.HasValue && !ScopedPropMatcher.Specified) ? MatchResult.SingleElementSequence(tempBind) :
								null;
							// A null sequence means the Scoped presence pairing failed. That drops
							// this Procedure alternative without yielding, while later Procedure
							// alternatives are still tried.
							if (mm_v_Scoped != null)
							{
								foreach (var __v_Scoped in mm_v_Scoped)
								{
									tempBind = __v_Scoped;
									yield return tempBind;
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Produces (SfProcedureScopedType _: ((@`_.Procedure` : ...)&amp;(@`_.Scoped` :
			/// ...))). The clauses appear in the same order the properties are tested in Match and
			/// MultiMatchCompound.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfProcedureScopedType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Procedure` :");
				this.ProcedurePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Scoped` :");
				this.ScopedPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		} 
		#endregion
		#region SfSessionScopedTypeMatcher
		/// <summary>
		/// Single-property variant: an SfSessionScopedType node matches when its optional Scoped
		/// atom satisfies the presence rule and, if present, the inner matcher.
		/// </summary>
		public class SfSessionScopedTypeMatcher : BaseTypeMatcher
		{
			private OptionMatcher ScopedPropMatcher;
			
			public SfSessionScopedTypeMatcher( 
				OptionMatcher ScopedPropMatcher)
			{
				this.ScopedPropMatcher = ScopedPropMatcher;
			} 
			
			/// <summary>
			/// Gives MatchResult.Fail for a node of another type. Otherwise it returns the Scoped
			/// result if that result fails, or that result combined onto an initial success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if (compound is SfSessionScopedType _c)
				{
					IMatchResult resultOfthis;
					res = new MatchResult(true);
					var _v_Scoped = _c.Scoped;
					resultOfthis = (_v_Scoped.HasValue && ScopedPropMatcher.Specified) ? ScopedPropMatcher.Matcher.MatchAtom(_v_Scoped.Value) : 
						(!_v_Scoped.HasValue && !ScopedPropMatcher.Specified) ? new MatchResult(true) : 
						MatchResult.Fail; 
					if (!resultOfthis.Success)
					{
						return resultOfthis;
					} 
					res = res.Combine(resultOfthis);
				}
				else
					res = MatchResult.Fail;
				return res;
			}

			/// <summary>
			/// Yields each binding from the Scoped option in turn. A mismatched presence pairing
			/// produces null and therefore no output at all.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is SfSessionScopedType _c)
				{
					var _t_v_Scoped = _c.Scoped;
					var mm_v_Scoped = (_t_v_Scoped.HasValue && ScopedPropMatcher.Specified) ? ScopedPropMatcher.Matcher.MultiMatchAtom(_t_v_Scoped.Value, bs, ctxt) :
						(!_t_v_Scoped.HasValue && !ScopedPropMatcher.Specified) ? MatchResult.SingleElementSequence(bs) :
						null;
					if (mm_v_Scoped != null)
					{
						foreach (var _scoped in mm_v_Scoped)
						{
							bs = _scoped;
							yield return bs;
						}
					}
				}
			}
			/// <summary>
			/// Writes (SfSessionScopedType _: ((@`_.Scoped` : ...))), leaving the inner text to the
			/// option matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfSessionScopedType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Scoped` :");
				this.ScopedPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		} 
		#endregion
		#region SfStrictOptionMatcher
		/// <summary>
		/// Matches any SfStrictOption node. No property is checked, so the node type is the only
		/// test.
		/// </summary>
		public class SfStrictOptionMatcher : BaseTypeMatcher
		{
			public SfStrictOptionMatcher()
			{
			} 
			
			/// <summary>
			/// Success carries nothing from sub-matchers, because there are no properties to
			/// combine.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if (compound is SfStrictOption _c)
				{
					res = new MatchResult(true);
				}
				else
					res = MatchResult.Fail;
				return res;
			}

			/// <summary>
			/// For a matching node, yields the incoming binding exactly once and unchanged. For any
			/// other node it yields nothing, which ends that branch in a caller's nested loops.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is SfStrictOption _c)
				{
					yield return bs;
				}
				else
					yield break;
			}
			/// <summary>
			/// The pattern has no property clause, only the type name and the placeholder.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfStrictOption _");
				builder.Append(")");
			}
		} 
		#endregion
		#region SfCreateStorageIntegrationMatcher
		/// <summary>
		/// Matches SfCreateStorageIntegration nodes on three properties: the optional IfNotExist,
		/// the required Name and the Options sequence.
		/// </summary>
		public class SfCreateStorageIntegrationMatcher : BaseTypeMatcher
		{
			private OptionMatcher IfNotExistPropMatcher;
			private IMatcher NamePropMatcher;
			/// <summary>
			/// Sequence matcher for the node's option list, always applied from position 0.
			/// </summary>
			private ISeqMatcher<SqlNameExprValue> OptionsPropMatcher;
			
			public SfCreateStorageIntegrationMatcher( 
				OptionMatcher IfNotExistPropMatcher,
				IMatcher NamePropMatcher,
				ISeqMatcher<SqlNameExprValue> OptionsPropMatcher)
			{
				this.IfNotExistPropMatcher = IfNotExistPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			} 
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if (compound is SfCreateStorageIntegration _c)
				{
					IMatchResult resultOfthis;
					res = new MatchResult(true);
					var _v_IfNotExist = _c.IfNotExist;
					// IfNotExist is matched as a compound, unlike the atom-valued scope options,
					// but follows the same present/specified pairing rule.
					resultOfthis = (_v_IfNotExist.HasValue && IfNotExistPropMatcher.Specified) ? IfNotExistPropMatcher.Matcher.MatchCompound(_v_IfNotExist.Value) : 
						(!_v_IfNotExist.HasValue && !IfNotExistPropMatcher.Specified) ? new MatchResult(true) : 
						MatchResult.Fail; 
					if (!resultOfthis.Success)
					{
						return resultOfthis;
					} 
					res = res.Combine(resultOfthis);
					// Name is required, so its matcher is called unconditionally with whatever the
					// node holds.
					resultOfthis = NamePropMatcher.MatchCompound(_c.Name);
					if (!resultOfthis.Success)
					{
						return resultOfthis;
					}
					res = res.Combine(resultOfthis);
					// The option list is handed to the sequence matcher starting at index 0, and
					// its result joins the others only if it succeeds.
					resultOfthis = OptionsPropMatcher.Match(0, _c.Options);
					if (!resultOfthis.Success)
					{
						return resultOfthis;
					}
					res = res.Combine(resultOfthis);
				}
				else
					res = MatchResult.Fail;
				return res;
			}

			/// <summary>
			/// Chains three stages. Each IfNotExist binding seeds the Name matcher, and each Name
			/// binding seeds the Options sequence matcher. Only bindings that pass all three are
			/// yielded, in depth-first order.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tempBind = currBs;
				if (compound is SfCreateStorageIntegration _c)
				{
					var _t_v_IfNotExist = _c.IfNotExist;
					var mm_v_IfNotExist = (_t_v_IfNotExist.HasValue && IfNotExistPropMatcher.Specified) ? IfNotExistPropMatcher.Matcher.MultiMatchCompound(_t_v_IfNotExist.Value, tempBind, ctxt) :
						(!_t_v_IfNotExist.HasValue && !IfNotExistPropMatcher.Specified) ? MatchResult.SingleElementSequence(tempBind) :
						null;
					if (mm_v_IfNotExist != null)
					{
						foreach (var __v_IfNotExist in mm_v_IfNotExist)
						{
							tempBind = __v_IfNotExist;
							// The Name and Options stages have no null guard because their
							// matchers always take part. An empty enumeration from either simply
							// ends that branch.
							foreach (var __v_Name in NamePropMatcher.MultiMatchCompound(_c.Name, tempBind, ctxt))
							{
								tempBind = __v_Name;
								foreach (var __v_Options in this.OptionsPropMatcher.MultiMatch(0, _c.Options, tempBind, ctxt))
								{
									tempBind = __v_Options;
									yield return tempBind;
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes the three property clauses joined by '&amp;', in the order IfNotExist, Name,
			/// Options, matching the order of evaluation.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfCreateStorageIntegration _");
				builder.Append(": (");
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
				builder.Append(")");
				builder.Append(")");
			}
		} 
		#endregion
		#region SfCreateMaskingPolicyMatcher
		/// <summary>
		/// Matches SfCreateMaskingPolicy nodes on two optional properties, OrReplace and
		/// IfNotExists, plus a required Name and a required MaskingPolicyBody, each checked by its
		/// own matcher.
		/// </summary>
		public class SfCreateMaskingPolicyMatcher : BaseTypeMatcher
		{
			private OptionMatcher OrReplacePropMatcher;
			private OptionMatcher IfNotExistsPropMatcher;
			private IMatcher NamePropMatcher;
			private IMatcher MaskingPolicyBodyPropMatcher;
			
			public SfCreateMaskingPolicyMatcher( 
				OptionMatcher OrReplacePropMatcher,
				OptionMatcher IfNotExistsPropMatcher,
				IMatcher NamePropMatcher,
				IMatcher MaskingPolicyBodyPropMatcher)
			{
				this.OrReplacePropMatcher = OrReplacePropMatcher;
				this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.MaskingPolicyBodyPropMatcher = MaskingPolicyBodyPropMatcher;
			} 
			
			/// <summary>
			/// Checks properties in the order OrReplace, IfNotExists, Name, MaskingPolicyBody and
			/// returns at the first failure. Once one property fails, the later matchers are not
			/// run.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if (compound is SfCreateMaskingPolicy _c)
				{
					IMatchResult resultOfthis;
					res = new MatchResult(true);
					var _v_OrReplace = _c.OrReplace;
					// Example: a node with OrReplace set, checked against a pattern that left
					// OrReplace unspecified, fails here before IfNotExists is examined.
					resultOfthis = (_v_OrReplace.HasValue && OrReplacePropMatcher.Specified) ? OrReplacePropMatcher.Matcher.MatchCompound(_v_OrReplace.Value) : 
						(!_v_OrReplace.HasValue && !OrReplacePropMatcher.Specified) ? new MatchResult(true) : 
						MatchResult.Fail; 
					if (!resultOfthis.Success)
					{
						return resultOfthis;
					} 
					res = res.Combine(resultOfthis);
					var _v_IfNotExists = _c.IfNotExists;
					resultOfthis = (_v_IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) ? IfNotExistsPropMatcher.Matcher.MatchCompound(_v_IfNotExists.Value) : 
						(!_v_IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) ? new MatchResult(true) : 
						MatchResult.Fail; 
					if (!resultOfthis.Success)
					{
						return resultOfthis;
					} 
					res = res.Combine(resultOfthis);
					resultOfthis = NamePropMatcher.MatchCompound(_c.Name);
					if (!resultOfthis.Success)
					{
						return resultOfthis;
					}
					res = res.Combine(resultOfthis);
					// The body is a compound matched through whichever matcher was passed in, and
					// its result joins the others like any other property.
					resultOfthis = MaskingPolicyBodyPropMatcher.MatchCompound(_c.MaskingPolicyBody);
					if (!resultOfthis.Success)
					{
						return resultOfthis;
					}
					res = res.Combine(resultOfthis);
				}
				else
					res = MatchResult.Fail;
				return res;
			}

			/// <summary>
			/// Four nested stages in the same order as Match. The yield count is the product of the
			/// stage counts along each path, summed over paths. Example: OrReplace 1, IfNotExists
			/// 1, Name 2 and body 1 for each gives 2 results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tempBind = currBs;
				if (compound is SfCreateMaskingPolicy _c)
				{
					var _t_v_OrReplace = _c.OrReplace;
					var mm_v_OrReplace = (_t_v_OrReplace.HasValue && OrReplacePropMatcher.Specified) ? OrReplacePropMatcher.Matcher.MultiMatchCompound(_t_v_OrReplace.Value, tempBind, ctxt) :
						(!_t_v_OrReplace.HasValue && !OrReplacePropMatcher.Specified) ? MatchResult.SingleElementSequence(tempBind) :
						null;
					if (mm_v_OrReplace != null)
					{
						foreach (var __v_OrReplace in mm_v_OrReplace)
						{
							tempBind = __v_OrReplace;
							var _t_v_IfNotExists = _c.IfNotExists;
							var mm_v_IfNotExists = (_t_v_IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) ? IfNotExistsPropMatcher.Matcher.MultiMatchCompound(_t_v_IfNotExists.Value, tempBind, ctxt) :
								(!_t_v_IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) ? MatchResult.SingleElementSequence(tempBind) :
								null;
							// A null from the presence rule ends only this OrReplace branch. Other
							// OrReplace alternatives still continue in the outer loop.
							if (mm_v_IfNotExists != null)
							{
								foreach (var __v_IfNotExists in mm_v_IfNotExists)
								{
									tempBind = __v_IfNotExists;
									foreach (var __v_Name in NamePropMatcher.MultiMatchCompound(_c.Name, tempBind, ctxt))
									{
										tempBind = __v_Name;
										foreach (var __v_MaskingPolicyBody in MaskingPolicyBodyPropMatcher.MultiMatchCompound(_c.MaskingPolicyBody, tempBind, ctxt))
										{
											tempBind = __v_MaskingPolicyBody;
											yield return tempBind;
										}
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes four '&amp;'-joined clauses, OrReplace, IfNotExists, Name and
			/// MaskingPolicyBody, each filled in by its sub-matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfCreateMaskingPolicy _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.OrReplace` :");
				this.OrReplacePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IfNotExists` :");
				this.IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				this.NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.MaskingPolicyBody` :");
				this.MaskingPolicyBodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		} 
		#endregion
		#region SfMaskingPolicyBodyMatcher
		/// <summary>
		/// Matches SfMaskingPolicyBody nodes on four properties: a sequence of name/type entries,
		/// the argument type to mask, the expression on the argument name, and an optional Comment
		/// checked last.
		/// </summary>
		public class SfMaskingPolicyBodyMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sequence matcher applied to the NameDataType list from index 0.
			/// </summary>
			private ISeqMatcher<SfNameDataType> NameDataTypePropMatcher;
			private IMatcher ArgTypeToMaskPropMatcher;
			private IMatcher ExprOnArgNamePropMatcher;
			private OptionMatcher CommentPropMatcher;
			
			public SfMaskingPolicyBodyMatcher( 
				ISeqMatcher<SfNameDataType> NameDataTypePropMatcher,
				IMatcher ArgTypeToMaskPropMatcher,
				IMatcher ExprOnArgNamePropMatcher,
				OptionMatcher CommentPropMatcher)
			{
				this.NameDataTypePropMatcher = NameDataTypePropMatcher;
				this.ArgTypeToMaskPropMatcher = ArgTypeToMaskPropMatcher;
				this.ExprOnArgNamePropMatcher = ExprOnArgNamePropMatcher;
				this.CommentPropMatcher = CommentPropMatcher;
			} 
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if (compound is SfMaskingPolicyBody _c)
				{
					IMatchResult resultOfthis;
					res = new MatchResult(true);
					// The sequence is checked first, so a body whose entry list does not match
					// fails before its type or expression is examined.
					resultOfthis = NameDataTypePropMatcher.Match(0, _c.NameDataType);
					if (!resultOfthis.Success)
					{
						return resultOfthis;
					}
					res = res.Combine(resultOfthis);
					resultOfthis = ArgTypeToMaskPropMatcher.MatchCompound(_c.ArgTypeToMask);
					if (!resultOfthis.Success)
					{
						return resultOfthis;
					}
					res = res.Combine(resultOfthis);
					resultOfthis = ExprOnArgNamePropMatcher.MatchCompound(_c.ExprOnArgName);
					if (!resultOfthis.Success)
					{
						return resultOfthis;
					}
					res = res.Combine(resultOfthis);
					var _v_Comment = _c.Comment;
					// The optional Comment comes last here, after all the required properties, and
					// follows the same present/specified pairing rule.
					resultOfthis = (_v_Comment.HasValue && CommentPropMatcher.Specified) ? CommentPropMatcher.Matcher.MatchCompound(_v_Comment.Value) : 
						(!_v_Comment.HasValue && !CommentPropMatcher.Specified) ? new MatchResult(true) : 
						MatchResult.Fail; 
					if (!resultOfthis.Success)
					{
						return resultOfthis;
					} 
					res = res.Combine(resultOfthis);
				}
				else
					res = MatchResult.Fail;
				return res;
			}

			/// <summary>
			/// The NameDataType sequence stage leads. Every binding it yields runs through
			/// ArgTypeToMask, then ExprOnArgName, then the Comment option, and each binding that
			/// survives all four is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tempBind = currBs;
				if (compound is SfMaskingPolicyBody _c)
				{
					foreach (var __v_NameDataType in this.NameDataTypePropMatcher.MultiMatch(0, _c.NameDataType, tempBind, ctxt))
					{
						tempBind = __v_NameDataType;
						foreach (var __v_ArgTypeToMask in ArgTypeToMaskPropMatcher.MultiMatchCompound(_c.ArgTypeToMask, tempBind, ctxt))
						{
							tempBind = __v_ArgTypeToMask;
							foreach (var __v_ExprOnArgName in ExprOnArgNamePropMatcher.MultiMatchCompound(_c.ExprOnArgName, tempBind, ctxt))
							{
								tempBind = __v_ExprOnArgName;
								// The Comment option is evaluated again for each binding that
								// reaches this depth, because its sub-matcher must start from that
								// binding.
								var _t_v_Comment = _c.Comment;
								var mm_v_Comment = (_t_v_Comment.HasValue && CommentPropMatcher.Specified) ? CommentPropMatcher.Matcher.MultiMatchCompound(_t_v_Comment.Value, tempBind, ctxt) :
									(!_t_v_Comment.HasValue && !CommentPropMatcher.Specified) ? MatchResult.SingleElementSequence(tempBind) :
									null;
								if (mm_v_Comment != null)
								{
									foreach (var __v_Comment in mm_v_Comment)
									{
										tempBind = __v_Comment;
										yield return tempBind;
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes four '&amp;'-joined clauses in evaluation order, with the sequence matcher
			/// writing the NameDataType part.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfMaskingPolicyBody _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.NameDataType` :");
				this.NameDataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ArgTypeToMask` :");
				this.ArgTypeToMaskPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ExprOnArgName` :");
				this.ExprOnArgNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Comment` :");
				this.CommentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		} 
		#endregion
		#region SfNameDataTypeMatcher
		public partial class SfNameDataTypeMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matchers for the two required properties, ArgName and ArgType, applied in that
			/// order.
			/// </summary>
			private IMatcher ArgNamePropMatcher;
			private IMatcher ArgTypePropMatcher;
			
			public SfNameDataTypeMatcher( 
				IMatcher ArgNamePropMatcher,
				IMatcher ArgTypePropMatcher)
			{
				this.ArgNamePropMatcher = ArgNamePropMatcher;
				this.ArgTypePropMatcher = ArgTypePropMatcher;
			} 
			
			/// <summary>
			/// Both properties are required compounds. The first failing result is returned as is;
			/// otherwise the two results are combined onto an initial success. Any other node type
			/// gets MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if (compound is SfNameDataType _c)
				{
					IMatchResult resultOfthis;
					res = new MatchResult(true);
					resultOfthis = ArgNamePropMatcher.MatchCompound(_c.ArgName);
					if (!resultOfthis.Success)
					{
						return resultOfthis;
					}
					res = res.Combine(resultOfthis);
					resultOfthis = ArgTypePropMatcher.MatchCompound(_c.ArgType);
					if (!resultOfthis.Success)
					{
						return resultOfthis;
					}
					res = res.Combine(resultOfthis);
				}
				else
					res = MatchResult.Fail;
				return res;
			}
		}
		#endregion
	}
}

/*
 * Checks parsed TdsRetCancel, TdsRetLimit, TdsRetLimitParameter, TdsRetry and TdsRTitle nodes
 * against one sub-matcher per property, and also holds the sub-matchers for TdsRun. Properties are
 * checked in declaration order. An optional property passes only when its presence agrees with its
 * OptionMatcher's Specified flag. A union property passes only when its Kind agrees with its
 * ChoiceMatcher's Kind. Match folds per-property results into one and stops at the first failure,
 * while MultiMatchCompound threads a match state through the properties and yields each state that
 * survives all of them.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Text;
using System.Collections.Generic;

namespace Miberia.T12Data.Script.Ast.AMG
{
	public abstract partial class MatcherProcessor
		: BaseMatcherProcessor
	{
		/// <summary>
		/// TdsRetCancelMatcher : Automatically generated for 
		///     <para>
		///         TdsRetCancel(Point: Object, Set: Object, OnOrOff: Object)
		///     </para>
		/// </summary>
		public partial class TdsRetCancelMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Lazily enumerates each way Point, Set and OnOrOff can be matched in that order,
			/// starting from currBs. A node that is not a TdsRetCancel yields nothing. Nothing runs
			/// until the caller enumerates the result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{ 
				// s is reassigned inside the loops, and each inner sequence is built from s at
				// that moment. This is how the state produced by one property becomes the input
				// state of the next.
				IMatchResult s = currBs;
				if (compound is TdsRetCancel c)
				{ 
					// Three cases. If the property is present and the matcher is Specified, the
					// sub-matcher decides. If it is absent and not Specified, s passes through
					// unchanged as a single result. Any mismatch gives an empty sequence. For
					// example, an absent Point with a Specified matcher yields nothing at all.
					var pointOpts = c.Point != default && PointPropMatcher.Specified 
					 ? PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, s, ctxt) 
					 : c.Point == default && !PointPropMatcher.Specified
						 ? MatchResult.SingleElementSequence(s)
						 : System.Linq.Enumerable.Empty<IMatchResult>();
					// The nested loops form a cross product. For example, 2 Point states, each
					// leading to 3 Set states, give up to 6 attempts at OnOrOff.
					foreach (var pointOut in pointOpts)
					{ 
						s = pointOut;
						var setOpts = c.Set != default && SetPropMatcher.Specified 
						? SetPropMatcher.Matcher.MultiMatchAtom(c.Set.Value, s, ctxt) 
						: c.Set == default && !SetPropMatcher.Specified
							? MatchResult.SingleElementSequence(s)
							: System.Linq.Enumerable.Empty<IMatchResult>();
						foreach (var setOut in setOpts)
						{ 
							s = setOut;
							var onOrOffOpts = c.OnOrOff != default && OnOrOffPropMatcher.Specified 
							? OnOrOffPropMatcher.Matcher.MultiMatchAtom(c.OnOrOff.Value, s, ctxt) 
							: c.OnOrOff == default && !OnOrOffPropMatcher.Specified
								? MatchResult.SingleElementSequence(s)
								: System.Linq.Enumerable.Empty<IMatchResult>();
							foreach (var onOrOffOut in onOrOffOpts)
							{ 
								s = onOrOffOut;
								// A state is yielded only after all three properties have accepted
								// it, so an empty sequence at any stage prunes that branch.
								yield return s;
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes "(TdsRetCancel _: ((@`_.Point` :P)&amp;(@`_.Set` :S)&amp;(@`_.OnOrOff`
			/// :O)))", where P, S and O are written by the sub-matchers into the same builder, in
			/// that order.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{	
				builder.Append("(");
				builder.Append("TdsRetCancel _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				this.PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Set` :");
				this.SetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OnOrOff` :");
				this.OnOrOffPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// TdsRetLimitMatcher : Automatically generated for 
		///     <para>
		///         TdsRetLimit(Point: Object, Set: Object, RetLimitParameterN1: Union`2, RetLimitParameterN2: Object)
		///     </para>
		/// </summary>
		public class TdsRetLimitMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Property sub-matchers are assigned only by the constructor. OptionMatcher pairs a
			/// Specified flag with the Matcher used when the property is present.
			/// </summary>
			private OptionMatcher PointPropMatcher;
			private OptionMatcher SetPropMatcher;
			/// <summary>
			/// Checked with a ChoiceMatcher because RetLimitParameterN1 is a union; its Kind
			/// selects which value is matched.
			/// </summary>
			private ChoiceMatcher RetLimitParameterN1PropMatcher;
			private OptionMatcher RetLimitParameterN2PropMatcher;
			public TdsRetLimitMatcher(
				OptionMatcher PointPropMatcher,
				OptionMatcher SetPropMatcher,
				ChoiceMatcher RetLimitParameterN1PropMatcher,
				OptionMatcher RetLimitParameterN2PropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.SetPropMatcher = SetPropMatcher;
				this.RetLimitParameterN1PropMatcher = RetLimitParameterN1PropMatcher;
				this.RetLimitParameterN2PropMatcher = RetLimitParameterN2PropMatcher;
			}

			/// <summary>
			/// Starts from a successful result and merges in each property's result with Combine,
			/// in the order Point, Set, RetLimitParameterN1, RetLimitParameterN2. A node of another
			/// type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult m;
				IMatchResult m0;
				if (compound is TdsRetLimit c)
				{
					m = new MatchResult(true);
					// Same presence rule as the multi-match path: present and Specified delegates,
					// absent and unspecified succeeds, and any other combination fails.
					m0 = (c.Point != default && PointPropMatcher.Specified
					? PointPropMatcher.Matcher.MatchAtom(c.Point.Value)
					: c.Point == default && !PointPropMatcher.Specified
					? new MatchResult(true)
					: MatchResult.Fail);
					// On failure the property's own result is returned, not the combined one, and
					// later properties are never examined.
					if (!m0.Success) return m0;
					m = m.Combine(m0);
					m0 = (c.Set != default && SetPropMatcher.Specified
					? SetPropMatcher.Matcher.MatchAtom(c.Set.Value)
					: c.Set == default && !SetPropMatcher.Specified
					? new MatchResult(true)
					: MatchResult.Fail);
					if (!m0.Success) return m0;
					m = m.Combine(m0);
					// Kinds must agree first. Then Kind 1 matches Value1 and Kind 2 matches Value2
					// with the same Matcher, and any other Kind fails even when both sides agree.
					// For example, Kind 2 on both sides calls MatchAtom on Value2.
					m0 = (c.RetLimitParameterN1.Kind == RetLimitParameterN1PropMatcher.Kind
					? c.RetLimitParameterN1.Kind == 1
					? RetLimitParameterN1PropMatcher.Matcher.MatchAtom(c.RetLimitParameterN1.Value1)
					: c.RetLimitParameterN1.Kind == 2
					? RetLimitParameterN1PropMatcher.Matcher.MatchAtom(c.RetLimitParameterN1.Value2)
					: MatchResult.Fail
					: MatchResult.Fail);
					if (!m0.Success) return m0;
					m = m.Combine(m0);
					// RetLimitParameterN2 holds a nested node, so it is matched with MatchCompound
					// rather than MatchAtom.
					m0 = (c.RetLimitParameterN2 != default && RetLimitParameterN2PropMatcher.Specified
					? RetLimitParameterN2PropMatcher.Matcher.MatchCompound(c.RetLimitParameterN2.Value)
					: c.RetLimitParameterN2 == default && !RetLimitParameterN2PropMatcher.Specified
					? new MatchResult(true)
					: MatchResult.Fail);
					if (!m0.Success) return m0;
					m = m.Combine(m0);
				}
				else
				{
					m = MatchResult.Fail;
				}
				return m;
			}

			/// <summary>
			/// Same lazy threading as the other multi-match methods, with four stages. The union
			/// stage and the nested-node stage can each fan out into several states or prune a
			/// branch.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{ 
				IMatchResult s = currBs;
				if (compound is TdsRetLimit c)
				{ 
					var pointOpts = c.Point != default && PointPropMatcher.Specified 
					 ? PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, s, ctxt) 
					 : c.Point == default && !PointPropMatcher.Specified
						 ? MatchResult.SingleElementSequence(s)
						 : System.Linq.Enumerable.Empty<IMatchResult>();
					foreach (var pointOut in pointOpts)
					{ 
						s = pointOut;
						var setOpts = c.Set != default && SetPropMatcher.Specified 
						? SetPropMatcher.Matcher.MultiMatchAtom(c.Set.Value, s, ctxt) 
						: c.Set == default && !SetPropMatcher.Specified
							? MatchResult.SingleElementSequence(s)
							: System.Linq.Enumerable.Empty<IMatchResult>();
						foreach (var setOut in setOpts)
						{ 
							s = setOut;
							// A Kind mismatch, or a Kind other than 1 or 2, gives an empty
							// sequence. That drops every state reaching this stage from the
							// current Set branch.
							var retLimitParameterN1Opts = c.RetLimitParameterN1.Kind == RetLimitParameterN1PropMatcher.Kind
							? c.RetLimitParameterN1.Kind == 1
							? RetLimitParameterN1PropMatcher.Matcher.MultiMatchAtom(c.RetLimitParameterN1.Value1, s, ctxt)
							: c.RetLimitParameterN1.Kind == 2
							? RetLimitParameterN1PropMatcher.Matcher.MultiMatchAtom(c.RetLimitParameterN1.Value2, s, ctxt)
							: System.Linq.Enumerable.Empty<IMatchResult>()
							: System.Linq.Enumerable.Empty<IMatchResult>();
							foreach (var retLimitParameterN1Out in retLimitParameterN1Opts)
							{ 
								s = retLimitParameterN1Out;
								// Recurses into the nested node's own matcher, passing the current
								// state and ctxt so that matches inside the node build on the
								// outer ones.
								var retLimitParameterN2Opts = c.RetLimitParameterN2 != default && RetLimitParameterN2PropMatcher.Specified 
								? RetLimitParameterN2PropMatcher.Matcher.MultiMatchCompound(c.RetLimitParameterN2.Value, s, ctxt) 
								: c.RetLimitParameterN2 == default && !RetLimitParameterN2PropMatcher.Specified
									? MatchResult.SingleElementSequence(s)
									: System.Linq.Enumerable.Empty<IMatchResult>();
								foreach (var retLimitParameterN2Out in retLimitParameterN2Opts)
								{ 
									s = retLimitParameterN2Out;
									yield return s;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Emits four '&amp;'-joined clauses in the same property order as Match, wrapped as
			/// "(TdsRetLimit _: (...))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsRetLimit _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				this.PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Set` :");
				this.SetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RetLimitParameterN1` :");
				this.RetLimitParameterN1PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RetLimitParameterN2` :");
				this.RetLimitParameterN2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// TdsRetLimitParameterMatcher : Automatically generated for 
		///     <para>
		///         TdsRetLimitParameter(N2: Object)
		///     </para>
		/// </summary>
		public class TdsRetLimitParameterMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Only one union property is checked, so this ChoiceMatcher alone decides the outcome.
			/// </summary>
			private ChoiceMatcher N2PropMatcher;
			public TdsRetLimitParameterMatcher(
				ChoiceMatcher N2PropMatcher)
			{
				this.N2PropMatcher = N2PropMatcher;
			}

			/// <summary>
			/// Succeeds only for a TdsRetLimitParameter whose N2 Kind equals the matcher's Kind and
			/// is 1 or 2, and only if the sub-matcher accepts the chosen value.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult m;
				IMatchResult m0;
				if (compound is TdsRetLimitParameter c)
				{
					m = new MatchResult(true);
					m0 = (c.N2.Kind == N2PropMatcher.Kind
					? c.N2.Kind == 1
					? N2PropMatcher.Matcher.MatchAtom(c.N2.Value1)
					: c.N2.Kind == 2
					? N2PropMatcher.Matcher.MatchAtom(c.N2.Value2)
					: MatchResult.Fail
					: MatchResult.Fail);
					if (!m0.Success) return m0;
					m = m.Combine(m0);
				}
				else
				{
					m = MatchResult.Fail;
				}
				return m;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{ 
				IMatchResult s = currBs;
				if (compound is TdsRetLimitParameter c)
				{ 
					// Same union rule as in Match. A kind mismatch or an unknown Kind yields no
					// states, and otherwise each state from the chosen value's MultiMatchAtom is
					// passed on.
					var n2Opts = c.N2.Kind == N2PropMatcher.Kind
							? c.N2.Kind == 1
							? N2PropMatcher.Matcher.MultiMatchAtom(c.N2.Value1, s, ctxt)
							: c.N2.Kind == 2
							? N2PropMatcher.Matcher.MultiMatchAtom(c.N2.Value2, s, ctxt)
							: System.Linq.Enumerable.Empty<IMatchResult>()
							: System.Linq.Enumerable.Empty<IMatchResult>();
					foreach (var n2Out in n2Opts)
					{ 
						s = n2Out;
						yield return s;
					}
				}
			}

			/// <summary>
			/// Produces "(TdsRetLimitParameter _: ((@`_.N2` :X)))", with X written by the choice
			/// matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsRetLimitParameter _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.N2` :");
				this.N2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// TdsRetryMatcher : Automatically generated for 
		///     <para>
		///         TdsRetry(Point: Object, Set: Object, OnOrOff: Object)
		///     </para>
		/// </summary>
		public class TdsRetryMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Optional-property sub-matchers set once by the constructor, with the same
			/// three-property layout as TdsRetCancel.
			/// </summary>
			private OptionMatcher PointPropMatcher;
			private OptionMatcher SetPropMatcher;
			private OptionMatcher OnOrOffPropMatcher;
			public TdsRetryMatcher(
				OptionMatcher PointPropMatcher,
				OptionMatcher SetPropMatcher,
				OptionMatcher OnOrOffPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.SetPropMatcher = SetPropMatcher;
				this.OnOrOffPropMatcher = OnOrOffPropMatcher;
			}

			/// <summary>
			/// Checks Point, Set and OnOrOff in order with the presence rule, returning the first
			/// failing result or the combined success. A node of another type fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult m;
				IMatchResult m0;
				if (compound is TdsRetry c)
				{
					m = new MatchResult(true);
					m0 = (c.Point != default && PointPropMatcher.Specified
					? PointPropMatcher.Matcher.MatchAtom(c.Point.Value)
					: c.Point == default && !PointPropMatcher.Specified
					? new MatchResult(true)
					: MatchResult.Fail);
					if (!m0.Success) return m0;
					m = m.Combine(m0);
					m0 = (c.Set != default && SetPropMatcher.Specified
					? SetPropMatcher.Matcher.MatchAtom(c.Set.Value)
					: c.Set == default && !SetPropMatcher.Specified
					? new MatchResult(true)
					: MatchResult.Fail);
					if (!m0.Success) return m0;
					m = m.Combine(m0);
					m0 = (c.OnOrOff != default && OnOrOffPropMatcher.Specified
					? OnOrOffPropMatcher.Matcher.MatchAtom(c.OnOrOff.Value)
					: c.OnOrOff == default && !OnOrOffPropMatcher.Specified
					? new MatchResult(true)
					: MatchResult.Fail);
					if (!m0.Success) return m0;
					m = m.Combine(m0);
				}
				else
				{
					m = MatchResult.Fail;
				}
				return m;
			}

			/// <summary>
			/// Yields every state accepted by Point, then Set, then OnOrOff, each stage starting
			/// from the state left by the previous one.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{ 
				IMatchResult s = currBs;
				if (compound is TdsRetry c)
				{ 
					var pointOpts = c.Point != default && PointPropMatcher.Specified 
					 ? PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, s, ctxt) 
					 : c.Point == default && !PointPropMatcher.Specified
						 ? MatchResult.SingleElementSequence(s)
						 : System.Linq.Enumerable.Empty<IMatchResult>();
					foreach (var pointOut in pointOpts)
					{ 
						s = pointOut;
						var setOpts = c.Set != default && SetPropMatcher.Specified 
						? SetPropMatcher.Matcher.MultiMatchAtom(c.Set.Value, s, ctxt) 
						: c.Set == default && !SetPropMatcher.Specified
							? MatchResult.SingleElementSequence(s)
							: System.Linq.Enumerable.Empty<IMatchResult>();
						foreach (var setOut in setOpts)
						{ 
							s = setOut;
							var onOrOffOpts = c.OnOrOff != default && OnOrOffPropMatcher.Specified 
							? OnOrOffPropMatcher.Matcher.MultiMatchAtom(c.OnOrOff.Value, s, ctxt) 
							: c.OnOrOff == default && !OnOrOffPropMatcher.Specified
								? MatchResult.SingleElementSequence(s)
								: System.Linq.Enumerable.Empty<IMatchResult>();
							foreach (var onOrOffOut in onOrOffOpts)
							{ 
								s = onOrOffOut;
								yield return s;
							}
						}
					}
				}
			}

			/// <summary>
			/// Pattern text matches the TdsRetCancel form apart from the leading type name.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsRetry _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				this.PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Set` :");
				this.SetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OnOrOff` :");
				this.OnOrOffPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// TdsRTitleMatcher : Automatically generated for 
		///     <para>
		///         TdsRTitle(Point: Object, Set: Object, RTitleParameters: Atom{String})
		///     </para>
		/// </summary>
		public class TdsRTitleMatcher : BaseTypeMatcher
		{
			private OptionMatcher PointPropMatcher;
			private OptionMatcher SetPropMatcher;
			/// <summary>
			/// A plain IMatcher, not an OptionMatcher, so this property has no presence check and
			/// is always handed to the sub-matcher.
			/// </summary>
			private IMatcher RTitleParametersPropMatcher;
			public TdsRTitleMatcher(
				OptionMatcher PointPropMatcher,
				OptionMatcher SetPropMatcher,
				IMatcher RTitleParametersPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.SetPropMatcher = SetPropMatcher;
				this.RTitleParametersPropMatcher = RTitleParametersPropMatcher;
			}

			/// <summary>
			/// Point and Set follow the presence rule. RTitleParameters is matched directly, and
			/// the first failure is returned as is.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult m;
				IMatchResult m0;
				if (compound is TdsRTitle c)
				{
					m = new MatchResult(true);
					m0 = (c.Point != default && PointPropMatcher.Specified
					? PointPropMatcher.Matcher.MatchAtom(c.Point.Value)
					: c.Point == default && !PointPropMatcher.Specified
					? new MatchResult(true)
					: MatchResult.Fail);
					if (!m0.Success) return m0;
					m = m.Combine(m0);
					m0 = (c.Set != default && SetPropMatcher.Specified
					? SetPropMatcher.Matcher.MatchAtom(c.Set.Value)
					: c.Set == default && !SetPropMatcher.Specified
					? new MatchResult(true)
					: MatchResult.Fail);
					if (!m0.Success) return m0;
					m = m.Combine(m0);
					// Passed straight to MatchAtom with no default check, so whatever value the
					// property holds is what the sub-matcher sees.
					m0 = RTitleParametersPropMatcher.MatchAtom(c.RTitleParameters);
					if (!m0.Success) return m0;
					m = m.Combine(m0);
				}
				else
				{
					m = MatchResult.Fail;
				}
				return m;
			}

			/// <summary>
			/// Point and Set can prune branches through the presence rule, while RTitleParameters
			/// always calls MultiMatchAtom with the current state.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{ 
				IMatchResult s = currBs;
				if (compound is TdsRTitle c)
				{ 
					var pointOpts = c.Point != default && PointPropMatcher.Specified 
					 ? PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, s, ctxt) 
					 : c.Point == default && !PointPropMatcher.Specified
						 ? MatchResult.SingleElementSequence(s)
						 : System.Linq.Enumerable.Empty<IMatchResult>();
					foreach (var pointOut in pointOpts)
					{ 
						s = pointOut;
						var setOpts = c.Set != default && SetPropMatcher.Specified 
						? SetPropMatcher.Matcher.MultiMatchAtom(c.Set.Value, s, ctxt) 
						: c.Set == default && !SetPropMatcher.Specified
							? MatchResult.SingleElementSequence(s)
							: System.Linq.Enumerable.Empty<IMatchResult>();
						foreach (var setOut in setOpts)
						{ 
							s = setOut;
							var rTitleParametersOpts = RTitleParametersPropMatcher.MultiMatchAtom(c.RTitleParameters, s, ctxt);
							foreach (var rTitleParametersOut in rTitleParametersOpts)
							{ 
								s = rTitleParametersOut;
								yield return s;
							}
						}
					}
				}
			}

			/// <summary>
			/// The third clause is written by the plain IMatcher directly, since there is no
			/// OptionMatcher wrapping it.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsRTitle _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				this.PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Set` :");
				this.SetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RTitleParameters` :");
				this.RTitleParametersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// TdsRunMatcher : Automatically generated for 
		///     <para>
		///         TdsRun(Point: Object, RunCommand: Object, Equals: Object, Filename: Object, Skip: Object)
		///     </para>
		/// </summary>
		public partial class TdsRunMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Five optional-property sub-matchers, one per TdsRun property, stored by the
			/// constructor in the same order as its parameters.
			/// </summary>
			private OptionMatcher PointPropMatcher;
			private OptionMatcher RunCommandPropMatcher;
			private OptionMatcher EqualsPropMatcher;
			private OptionMatcher FilenamePropMatcher;
			private OptionMatcher SkipPropMatcher;
			public TdsRunMatcher(
				OptionMatcher PointPropMatcher,
				OptionMatcher RunCommandPropMatcher,
				OptionMatcher EqualsPropMatcher,
				OptionMatcher FilenamePropMatcher,
				OptionMatcher SkipPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.RunCommandPropMatcher = RunCommandPropMatcher;
				this.EqualsPropMatcher = EqualsPropMatcher;
				this.FilenamePropMatcher = FilenamePropMatcher;
				this.SkipPropMatcher = SkipPropMatcher;
			}
		}
	}
}

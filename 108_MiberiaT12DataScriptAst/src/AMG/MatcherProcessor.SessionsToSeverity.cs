/*
 * Matchers that test whether a syntax-tree node of one session-statement type fits a pattern, one
 * property at a time. Each matcher first checks the node's runtime type and then walks the node's
 * properties in a fixed order. Optional properties go through an OptionMatcher, and a node's value
 * must be present exactly when that matcher is Specified. Required properties go straight to an
 * IMatcher. Match returns one combined result or the first failing part, MultiMatchCompound lazily
 * yields every binding set by passing bindings from each property to the next, and
 * GenerateMatchinePattern writes a text pattern in the same property order.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;
	using Miberia.AnsiSql.AST;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class TdsSessionsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Each optional property follows a three-way rule. If the node has a value and the
			/// matcher is Specified, the value is matched as an atom. If neither holds, the
			/// property passes. Any mismatch fails, so a node with Point set against an unspecified
			/// Point matcher returns Fail without checking Set or Value.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is TdsSessions t)) {
					return MatchResult.Fail;
				}
				// Starts as a success so that Combine can fold in each property's result in turn.
				IMatchResult result = new MatchResult(true);
				var part = t.Point.HasValue && PointPropMatcher.Specified ? PointPropMatcher.Matcher.MatchAtom(t.Point.Value)
					: !t.Point.HasValue && !PointPropMatcher.Specified ? new MatchResult(true)
					: MatchResult.Fail;
				// Returns the failing part itself rather than a combination, so the caller sees
				// the result of the property that failed and later properties are never evaluated.
				if (!part.Success) {
					return part;
				}
				result = result.Combine(part);
				part = t.Set.HasValue && SetPropMatcher.Specified ? SetPropMatcher.Matcher.MatchAtom(t.Set.Value)
					: !t.Set.HasValue && !SetPropMatcher.Specified ? new MatchResult(true)
					: MatchResult.Fail;
				if (!part.Success) {
					return part;
				}
				result = result.Combine(part);
				part = t.Value.HasValue && ValuePropMatcher.Specified ? ValuePropMatcher.Matcher.MatchAtom(t.Value.Value)
					: !t.Value.HasValue && !ValuePropMatcher.Specified ? new MatchResult(true)
					: MatchResult.Fail;
				if (!part.Success) {
					return part;
				}
				return result.Combine(part);
			}
			/// <summary>
			/// Yields every way the three properties can match together, starting from currBs. Each
			/// loop level receives the bindings produced by the level above it. If the Point
			/// matcher yields 2 binding sets, Set yields 1 for each, and Value yields 3 for each,
			/// then 2×1×3 = 6 results come out. Nothing runs until the caller enumerates.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bindings = currBs;
				// A node of another type falls through to yield break, so the caller gets an empty
				// sequence rather than an exception.
				if (compound is TdsSessions t) {
					// A presence mismatch makes the ternary null, and the ?? turns that into an
					// empty array, so the loop body never runs and this branch yields nothing.
					// When the property is absent on both sides, SingleElementSequence passes the
					// current bindings through unchanged.
					foreach (var m0 in (t.Point.HasValue && PointPropMatcher.Specified ? PointPropMatcher.Matcher.MultiMatchAtom(t.Point.Value, bindings, ctxt)
					: !t.Point.HasValue && !PointPropMatcher.Specified ? MatchResult.SingleElementSequence(bindings)
					: null) ?? Array.Empty<IMatchResult>()) {
						// Reassigning bindings before the inner foreach matters, because the inner
						// sequence expression is evaluated only when that loop starts and must
						// extend this m0 rather than currBs.
						bindings = m0;
						foreach (var m1 in (t.Set.HasValue && SetPropMatcher.Specified ? SetPropMatcher.Matcher.MultiMatchAtom(t.Set.Value, bindings, ctxt)
						: !t.Set.HasValue && !SetPropMatcher.Specified ? MatchResult.SingleElementSequence(bindings)
						: null) ?? Array.Empty<IMatchResult>()) {
							bindings = m1;
							foreach (var m2 in (t.Value.HasValue && ValuePropMatcher.Specified ? ValuePropMatcher.Matcher.MultiMatchAtom(t.Value.Value, bindings, ctxt)
							: !t.Value.HasValue && !ValuePropMatcher.Specified ? MatchResult.SingleElementSequence(bindings)
							: null) ?? Array.Empty<IMatchResult>()) {
								bindings = m2;
								yield return bindings;
							}
						}
					}
				}
				yield break;
			}
			/// <summary>
			/// Writes "(TdsSessions _: ((@`_.Point` :P)&amp;(@`_.Set` :S)&amp;(@`_.Value` :V)))",
			/// where P, S and V are what each property matcher appends to the same builder. The
			/// clause order mirrors the order used by Match.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdsSessions _");
					builder.Append(": (");
							builder.Append("(");
								builder.Append("@`_.Point` :"); PointPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append("&");
							builder.Append("(");
								builder.Append("@`_.Set` :"); SetPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append("&");
							builder.Append("(");
								builder.Append("@`_.Value` :"); ValuePropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Same scheme as TdsSessionsMatcher, but over two optional properties, Point and Set.
		/// </summary>
		public class TdsSessionSqlflagMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Assigned only in the constructor; Match, MultiMatchCompound and
			/// GenerateMatchinePattern all read it and never replace it.
			/// </summary>
			private OptionMatcher PointPropMatcher;
			private OptionMatcher SetPropMatcher;
			public TdsSessionSqlflagMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.SetPropMatcher = SetPropMatcher;
			}
			/// <summary>
			/// Point is checked before Set. A failure on Point returns at once, so a failing result
			/// never reflects Set.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is TdsSessionSqlflag t)) {
					return MatchResult.Fail;
				}
				IMatchResult result = new MatchResult(true);
				var part = t.Point.HasValue && PointPropMatcher.Specified ? PointPropMatcher.Matcher.MatchAtom(t.Point.Value)
					: !t.Point.HasValue && !PointPropMatcher.Specified ? new MatchResult(true)
					: MatchResult.Fail;
				if (!part.Success) {
					return part;
				}
				result = result.Combine(part);
				part = t.Set.HasValue && SetPropMatcher.Specified ? SetPropMatcher.Matcher.MatchAtom(t.Set.Value)
					: !t.Set.HasValue && !SetPropMatcher.Specified ? new MatchResult(true)
					: MatchResult.Fail;
				if (!part.Success) {
					return part;
				}
				return result.Combine(part);
			}
			/// <summary>
			/// Two nested levels. The number of results is the product of the binding sets yielded
			/// for Point and for each of those by Set, and a presence mismatch at either level
			/// yields none.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bindings = currBs;
				if (compound is TdsSessionSqlflag t) {
					foreach (var m0 in (t.Point.HasValue && PointPropMatcher.Specified ? PointPropMatcher.Matcher.MultiMatchAtom(t.Point.Value, bindings, ctxt)
					: !t.Point.HasValue && !PointPropMatcher.Specified ? MatchResult.SingleElementSequence(bindings)
					: null) ?? Array.Empty<IMatchResult>()) {
						bindings = m0;
						foreach (var m1 in (t.Set.HasValue && SetPropMatcher.Specified ? SetPropMatcher.Matcher.MultiMatchAtom(t.Set.Value, bindings, ctxt)
						: !t.Set.HasValue && !SetPropMatcher.Specified ? MatchResult.SingleElementSequence(bindings)
						: null) ?? Array.Empty<IMatchResult>()) {
							bindings = m1;
							yield return bindings;
						}
					}
				}
				yield break;
			}
			/// <summary>
			/// Produces "(TdsSessionSqlflag _: ((@`_.Point` :P)&amp;(@`_.Set` :S)))", with the same
			/// two clauses in the same order as Match.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdsSessionSqlflag _");
					builder.Append(": (");
							builder.Append("(");
								builder.Append("@`_.Point` :"); PointPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append("&");
							builder.Append("(");
								builder.Append("@`_.Set` :"); SetPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Structurally identical to TdsSessionSqlflagMatcher. Only the type test and the type name
		/// written into the pattern differ.
		/// </summary>
		public class TdsSessionTransactionMatcher : BaseTypeMatcher
		{
			private OptionMatcher PointPropMatcher;
			private OptionMatcher SetPropMatcher;
			public TdsSessionTransactionMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.SetPropMatcher = SetPropMatcher;
			}
			/// <summary>
			/// The type test against TdsSessionTransaction is the only thing separating this result
			/// from the Sqlflag matcher's for the same property matchers.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is TdsSessionTransaction t)) {
					return MatchResult.Fail;
				}
				IMatchResult result = new MatchResult(true);
				var part = t.Point.HasValue && PointPropMatcher.Specified ? PointPropMatcher.Matcher.MatchAtom(t.Point.Value)
					: !t.Point.HasValue && !PointPropMatcher.Specified ? new MatchResult(true)
					: MatchResult.Fail;
				if (!part.Success) {
					return part;
				}
				result = result.Combine(part);
				part = t.Set.HasValue && SetPropMatcher.Specified ? SetPropMatcher.Matcher.MatchAtom(t.Set.Value)
					: !t.Set.HasValue && !SetPropMatcher.Specified ? new MatchResult(true)
					: MatchResult.Fail;
				if (!part.Success) {
					return part;
				}
				return result.Combine(part);
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bindings = currBs;
				if (compound is TdsSessionTransaction t) {
					foreach (var m0 in (t.Point.HasValue && PointPropMatcher.Specified ? PointPropMatcher.Matcher.MultiMatchAtom(t.Point.Value, bindings, ctxt)
					: !t.Point.HasValue && !PointPropMatcher.Specified ? MatchResult.SingleElementSequence(bindings)
					: null) ?? Array.Empty<IMatchResult>()) {
						bindings = m0;
						foreach (var m1 in (t.Set.HasValue && SetPropMatcher.Specified ? SetPropMatcher.Matcher.MultiMatchAtom(t.Set.Value, bindings, ctxt)
						: !t.Set.HasValue && !SetPropMatcher.Specified ? MatchResult.SingleElementSequence(bindings)
						: null) ?? Array.Empty<IMatchResult>()) {
							bindings = m1;
							yield return bindings;
						}
					}
				}
				yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdsSessionTransaction _");
					builder.Append(": (");
							builder.Append("(");
								builder.Append("@`_.Point` :"); PointPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append("&");
							builder.Append("(");
								builder.Append("@`_.Set` :"); SetPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Extends the two-property scheme with a third optional property, OnOrOff, which is
		/// checked last and follows the same presence rule.
		/// </summary>
		public class TdsSessionTworespbufsMatcher : BaseTypeMatcher
		{
			private OptionMatcher PointPropMatcher;
			private OptionMatcher SetPropMatcher;
			private OptionMatcher OnOrOffPropMatcher;
			public TdsSessionTworespbufsMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher OnOrOffPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.SetPropMatcher = SetPropMatcher;
				this.OnOrOffPropMatcher = OnOrOffPropMatcher;
			}
			/// <summary>
			/// Order is Point, then Set, then OnOrOff. Each passing part is folded into result
			/// before the next is checked.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is TdsSessionTworespbufs t)) {
					return MatchResult.Fail;
				}
				IMatchResult result = new MatchResult(true);
				var part = t.Point.HasValue && PointPropMatcher.Specified ? PointPropMatcher.Matcher.MatchAtom(t.Point.Value)
					: !t.Point.HasValue && !PointPropMatcher.Specified ? new MatchResult(true)
					: MatchResult.Fail;
				if (!part.Success) {
					return part;
				}
				result = result.Combine(part);
				part = t.Set.HasValue && SetPropMatcher.Specified ? SetPropMatcher.Matcher.MatchAtom(t.Set.Value)
					: !t.Set.HasValue && !SetPropMatcher.Specified ? new MatchResult(true)
					: MatchResult.Fail;
				if (!part.Success) {
					return part;
				}
				result = result.Combine(part);
				part = t.OnOrOff.HasValue && OnOrOffPropMatcher.Specified ? OnOrOffPropMatcher.Matcher.MatchAtom(t.OnOrOff.Value)
					: !t.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified ? new MatchResult(true)
					: MatchResult.Fail;
				if (!part.Success) {
					return part;
				}
				return result.Combine(part);
			}
			/// <summary>
			/// Three nested levels, one per optional property. A result is yielded only after
			/// OnOrOff has matched on bindings that already carry the Point and Set matches.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bindings = currBs;
				if (compound is TdsSessionTworespbufs t) {
					foreach (var m0 in (t.Point.HasValue && PointPropMatcher.Specified ? PointPropMatcher.Matcher.MultiMatchAtom(t.Point.Value, bindings, ctxt)
					: !t.Point.HasValue && !PointPropMatcher.Specified ? MatchResult.SingleElementSequence(bindings)
					: null) ?? Array.Empty<IMatchResult>()) {
						bindings = m0;
						foreach (var m1 in (t.Set.HasValue && SetPropMatcher.Specified ? SetPropMatcher.Matcher.MultiMatchAtom(t.Set.Value, bindings, ctxt)
						: !t.Set.HasValue && !SetPropMatcher.Specified ? MatchResult.SingleElementSequence(bindings)
						: null) ?? Array.Empty<IMatchResult>()) {
							bindings = m1;
							foreach (var m2 in (t.OnOrOff.HasValue && OnOrOffPropMatcher.Specified ? OnOrOffPropMatcher.Matcher.MultiMatchAtom(t.OnOrOff.Value, bindings, ctxt)
							: !t.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified ? MatchResult.SingleElementSequence(bindings)
							: null) ?? Array.Empty<IMatchResult>()) {
								bindings = m2;
								yield return bindings;
							}
						}
					}
				}
				yield break;
			}
			/// <summary>
			/// Adds an "&amp;(@`_.OnOrOff` :O)" clause after Set, keeping the pattern text in the
			/// same order as the checks.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdsSessionTworespbufs _");
					builder.Append(": (");
							builder.Append("(");
								builder.Append("@`_.Point` :"); PointPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append("&");
							builder.Append("(");
								builder.Append("@`_.Set` :"); SetPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append("&");
							builder.Append("(");
								builder.Append("@`_.OnOrOff` :"); OnOrOffPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Mixes three optional properties (Point, Set, To) with two required ones (Name and
		/// Value). Value is matched as a compound, so matching can descend into a subtree.
		/// </summary>
		public class TdsSetVariableMatcher : BaseTypeMatcher
		{
			private OptionMatcher PointPropMatcher;
			private OptionMatcher SetPropMatcher;
			/// <summary>
			/// A plain IMatcher with no Specified flag. Name is always matched, with no presence
			/// check.
			/// </summary>
			private IMatcher NamePropMatcher;
			private OptionMatcher ToPropMatcher;
			/// <summary>
			/// Also a plain IMatcher. It is used through MatchCompound and MultiMatchCompound, not
			/// the atom methods, because Value is a compound node.
			/// </summary>
			private IMatcher ValuePropMatcher;
			public TdsSetVariableMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, IMatcher NamePropMatcher, OptionMatcher ToPropMatcher, IMatcher ValuePropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.SetPropMatcher = SetPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.ToPropMatcher = ToPropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
			}
			/// <summary>
			/// Checks properties in the order Point, Set, Name, To, Value. Name and Value bypass
			/// the presence rule and go straight to their matchers.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is TdsSetVariable t)) {
					return MatchResult.Fail;
				}
				IMatchResult result = new MatchResult(true);
				var part = t.Point.HasValue && PointPropMatcher.Specified ? PointPropMatcher.Matcher.MatchAtom(t.Point.Value)
					: !t.Point.HasValue && !PointPropMatcher.Specified ? new MatchResult(true)
					: MatchResult.Fail;
				if (!part.Success) {
					return part;
				}
				result = result.Combine(part);
				part = t.Set.HasValue && SetPropMatcher.Specified ? SetPropMatcher.Matcher.MatchAtom(t.Set.Value)
					: !t.Set.HasValue && !SetPropMatcher.Specified ? new MatchResult(true)
					: MatchResult.Fail;
				if (!part.Success) {
					return part;
				}
				result = result.Combine(part);
				// No HasValue test here: t.Name is handed to the matcher as is.
				part = NamePropMatcher.MatchAtom(t.Name);
				if (!part.Success) {
					return part;
				}
				result = result.Combine(part);
				part = t.To.HasValue && ToPropMatcher.Specified ? ToPropMatcher.Matcher.MatchAtom(t.To.Value)
					: !t.To.HasValue && !ToPropMatcher.Specified ? new MatchResult(true)
					: MatchResult.Fail;
				if (!part.Success) {
					return part;
				}
				result = result.Combine(part);
				// Matching the value recurses into its subtree through the matcher's own
				// MatchCompound. Its result is combined last.
				part = ValuePropMatcher.MatchCompound(t.Value);
				if (!part.Success) {
					return part;
				}
				return result.Combine(part);
			}
			/// <summary>
			/// Five nested levels in declaration order. The last level passes the accumulated
			/// bindings into the value subtree's MultiMatchCompound, so the subtree matcher can use
			/// or extend bindings made by Point, Set, Name and To.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bindings = currBs;
				if (compound is TdsSetVariable t) {
					foreach (var m0 in (t.Point.HasValue && PointPropMatcher.Specified ? PointPropMatcher.Matcher.MultiMatchAtom(t.Point.Value, bindings, ctxt)
					: !t.Point.HasValue && !PointPropMatcher.Specified ? MatchResult.SingleElementSequence(bindings)
					: null) ?? Array.Empty<IMatchResult>()) {
						bindings = m0;
						foreach (var m1 in (t.Set.HasValue && SetPropMatcher.Specified ? SetPropMatcher.Matcher.MultiMatchAtom(t.Set.Value, bindings, ctxt)
						: !t.Set.HasValue && !SetPropMatcher.Specified ? MatchResult.SingleElementSequence(bindings)
						: null) ?? Array.Empty<IMatchResult>()) {
							bindings = m1;
							// The name matcher's sequence is used directly without a ?? guard. An
							// empty sequence from it ends this branch with no results.
							foreach (var m2 in NamePropMatcher.MultiMatchAtom(t.Name, bindings, ctxt)) {
								bindings = m2;
								foreach (var m3 in (t.To.HasValue && ToPropMatcher.Specified ? ToPropMatcher.Matcher.MultiMatchAtom(t.To.Value, bindings, ctxt)
								: !t.To.HasValue && !ToPropMatcher.Specified ? MatchResult.SingleElementSequence(bindings)
								: null) ?? Array.Empty<IMatchResult>()) {
									bindings = m3;
									// Each binding set the subtree yields becomes one result. A
									// subtree with several matches multiplies the outer count.
									foreach (var m4 in ValuePropMatcher.MultiMatchCompound(t.Value, bindings, ctxt)) {
										bindings = m4;
										yield return bindings;
									}
								}
							}
						}
					}
				}
				yield break;
			}
			/// <summary>
			/// Writes five "&amp;"-joined clauses, Point, Set, Name, To and Value, in the same
			/// order as Match.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdsSetVariable _");
					builder.Append(": (");
							builder.Append("(");
								builder.Append("@`_.Point` :"); PointPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append("&");
							builder.Append("(");
								builder.Append("@`_.Set` :"); SetPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append("&");
							builder.Append("(");
								builder.Append("@`_.Name` :"); NamePropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append("&");
							builder.Append("(");
								builder.Append("@`_.To` :"); ToPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append("&");
							builder.Append("(");
								builder.Append("@`_.Value` :"); ValuePropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class TdsSeverityMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Holds the optional matcher for the SeverityParameter property. It is paired with
			/// NPropMatcher and both are set only through the constructor.
			/// </summary>
			private OptionMatcher SeverityParameterPropMatcher;
			private OptionMatcher NPropMatcher;
			/// <summary>
			/// Stores both option matchers as given. Neither is read here, so their use by this
			/// matcher's match and pattern methods is not visible in this code.
			/// </summary>
			public TdsSeverityMatcher(OptionMatcher SeverityParameterPropMatcher, OptionMatcher NPropMatcher)
			{
				this.SeverityParameterPropMatcher = SeverityParameterPropMatcher;
				this.NPropMatcher = NPropMatcher;
			}
		}
	}
}

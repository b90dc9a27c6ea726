/*
 * Provides type matchers for several SQL syntax-tree node types, each nested in the shared matcher
 * processor. Every matcher first checks that a node has its exact node type. It then matches that
 * node's properties in a fixed order with sub-matchers: required properties always, optional ones
 * through an OptionMatcher that demands the node and matcher agree on whether a value is present.
 * Match returns one combined result and stops at the first failing property. MultiMatchCompound
 * lazily enumerates every combination, threading the bindings from one property's results into the
 * next property's matcher. GenerateMatchinePattern writes a textual pattern whose property order
 * mirrors the order the match methods use.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    /// <summary>
    /// Class used for doing a match against a compound
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		
        public partial class TdTimestampExpressionMatcher : BaseTypeMatcher
		{
            /// <summary>
            /// Matches a compound against this matcher
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>The result of matching the compound against the matcher</returns>
            public override IMatchResult Match(ICompound compound)
			{
				// A node of any other type fails at once. Otherwise WithTimeZone is checked before
				// Expr, and the first failing property result is returned, so later properties are
				// never examined.
				if(compound is TdTimestampExpression)
				{
					TdTimestampExpression c = (TdTimestampExpression)compound;
					IMatchResult r;
					// Starts from a successful result so that each property's result can be folded
					// in with Combine as it succeeds.
					r = new MatchResult(true);
					IMatchResult mr;
					// The optional WithTimeZone is compared only when the node has a value and the
					// option matcher is specified. Both absent counts as success, and presence on
					// just one side fails; a node without a time zone against a matcher that
					// requires one lands in the final branch.
					if(c.WithTimeZone.HasValue && WithTimeZonePropMatcher.Specified)
					{
						mr = WithTimeZonePropMatcher.Matcher.MatchCompound(c.WithTimeZone.Value);
					}
					else if(!c.WithTimeZone.HasValue && !WithTimeZonePropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
					{
						mr = MatchResult.Fail;
					}
					// Returning the failing result itself, rather than MatchResult.Fail, hands the
					// caller whatever the sub-matcher reported.
					if(!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					// Expr is required, so its matcher runs unconditionally once the time-zone
					// check has passed.
					mr = ExprPropMatcher.MatchCompound(c.Expr);
					if(!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					return r;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

            /// <summary>
            /// Matches all the posible matching combinations of the matcher agains a compound
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>Sequence of matching results </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// l holds the bindings built so far. Each nested level passes it into the next
				// sub-matcher and then replaces it with that matcher's result.
				IMatchResult l = currBs;
				// A node of another type yields an empty sequence rather than a failure result.
				if(compound is TdTimestampExpression)
				{
					TdTimestampExpression c = (TdTimestampExpression)compound;
					{IEnumerable<IMatchResult> rs;
					if(c.WithTimeZone.HasValue && WithTimeZonePropMatcher.Specified)
					{
						// Each result from the time-zone matcher starts a separate branch in the
						// loop below.
						rs = WithTimeZonePropMatcher.Matcher.MultiMatchCompound(c.WithTimeZone.Value, l, ctxt);
					}
					else if(!c.WithTimeZone.HasValue && !WithTimeZonePropMatcher.Specified)
					{
						// When both sides lack a time zone, the incoming bindings pass through
						// unchanged as the only branch.
						rs = MatchResult.SingleElementSequence(l);
					}
					else
					{
						// A presence mismatch ends the iterator with no results at all.
						yield break;
					}
					// Expr is matched from each time-zone branch's bindings, so the output is a
					// cross product. Two time-zone results with three Expr results each give six
					// yields, ordered outer branch first, then inner.
					foreach(var r in rs)
					{
						// Reassigning l at each outer branch discards whatever the previous
						// branch's inner loop left in it, so bindings never leak between branches.
						l = r;
						{IEnumerable<IMatchResult> rs1;
						rs1 = ExprPropMatcher.MultiMatchCompound(c.Expr, l, ctxt);
						foreach(var r1 in rs1)
						{
							l = r1;
							{
							yield return l;
							}
						}
						}
					}}
				}
			}

			/// <summary>
			/// Produces "(TdTimestampExpression _: ((@`_.WithTimeZone` :P1)&amp;(@`_.Expr` :P2)))".
			/// P1 and P2 are appended by the property matchers in the same order that Match checks
			/// them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdTimestampExpression _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.WithTimeZone` :");
				WithTimeZonePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
        /// <summary>
        /// Matches a TdTimeZoneExpression through its single Value property, which is a compound.
        /// </summary>
        public class TdTimeZoneExpressionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matcher for the node's Value; it is set once by the constructor and never
			/// replaced.
			/// </summary>
			private IMatcher ValuePropMatcher;
			
			public TdTimeZoneExpressionMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher =ValuePropMatcher;
			}

            /// <summary>
            /// Matches a compound against this matcher
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>The result of matching the compound against the matcher</returns>
            public override IMatchResult Match(ICompound compound)
			{
				// The whole result depends on the one Value sub-match, and a failing result from
				// it is returned unchanged.
				if(compound is TdTimeZoneExpression)
				{
					TdTimeZoneExpression c = (TdTimeZoneExpression)compound;
					IMatchResult r;
					r = new MatchResult(true);
					IMatchResult mr;
					mr = ValuePropMatcher.MatchCompound(c.Value);
					if(!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					return r;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

            /// <summary>
            /// Matches all the posible matching combinations of the matcher agains a compound
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>Sequence of matching results </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult l = currBs;
				if(compound is TdTimeZoneExpression)
				{
					TdTimeZoneExpression c = (TdTimeZoneExpression)compound;
					{IEnumerable<IMatchResult> rs;
					// Each Value result is yielded directly, so this matcher yields exactly as
					// many results as the Value matcher. A node of another type yields none.
					rs = ValuePropMatcher.MultiMatchCompound(c.Value, l, ctxt);
					foreach(var r in rs)
					{
						l = r;
						{
						yield return l;
						}
					}
					}
				}
			}

			/// <summary>
			/// With a value pattern P, the output is "(TdTimeZoneExpression _: ((@`_.Value` :P)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdTimeZoneExpression _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
        /// <summary>
        /// Matches a TdTopSetQuantifier on its required Value first, then on its optional Percent.
        /// </summary>
        public class TdTopSetQuantifierMatcher : BaseTypeMatcher
		{
			private IMatcher ValuePropMatcher;
			
			/// <summary>
			/// Specified tells whether Percent must be present on the node; Matcher compares the
			/// present value.
			/// </summary>
			private OptionMatcher PercentPropMatcher;
			
			public TdTopSetQuantifierMatcher(IMatcher ValuePropMatcher, OptionMatcher PercentPropMatcher)
			{
				this.ValuePropMatcher =ValuePropMatcher;
				this.PercentPropMatcher =PercentPropMatcher;
			}

            /// <summary>
            /// Matches a compound against this matcher
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>The result of matching the compound against the matcher</returns>
            public override IMatchResult Match(ICompound compound)
			{
				if(compound is TdTopSetQuantifier)
				{
					TdTopSetQuantifier c = (TdTopSetQuantifier)compound;
					IMatchResult r;
					r = new MatchResult(true);
					IMatchResult mr;
					// Value is cast to ICompound here before it is passed to the compound matcher.
					mr = ValuePropMatcher.MatchCompound((ICompound)c.Value);
					if(!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					// Applies the same presence rule as other optional properties: both absent
					// succeeds, and a one-sided presence fails.
					if(c.Percent.HasValue && PercentPropMatcher.Specified)
					{
						// Percent is compared as an atom rather than as a compound.
						mr = PercentPropMatcher.Matcher.MatchAtom(c.Percent.Value);
					}
					else if(!c.Percent.HasValue && !PercentPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
					{
						mr = MatchResult.Fail;
					}
					if(!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					return r;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

            /// <summary>
            /// Matches all the posible matching combinations of the matcher agains a compound
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>Sequence of matching results </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult l = currBs;
				if(compound is TdTopSetQuantifier)
				{
					TdTopSetQuantifier c = (TdTopSetQuantifier)compound;
					{IEnumerable<IMatchResult> rs;
					// Each Value result becomes the starting bindings for the Percent step nested
					// inside it.
					rs = ValuePropMatcher.MultiMatchCompound(c.Value, l, ctxt);
					foreach(var r in rs)
					{
						l = r;
						{
						IEnumerable<IMatchResult> rs1;
						// This presence test depends only on the node and the matcher, not on the
						// current branch, so it gives the same outcome for every Value result.
						if(c.Percent.HasValue && PercentPropMatcher.Specified)
						{
							rs1 = PercentPropMatcher.Matcher.MultiMatchAtom(c.Percent.Value, l, ctxt);
						}
						else if(!c.Percent.HasValue && !PercentPropMatcher.Specified)
						{
							rs1 = MatchResult.SingleElementSequence(l);
						}
						else
						{
							// break leaves the outer loop over Value results, so a Percent
							// presence mismatch ends enumeration with no yields, even after Value
							// matched.
							break;
						}
						foreach(var r1 in rs1)
						{
							l = r1;
							{
							yield return l;
							}
						}
						}
					}
					}
				}
			}

			/// <summary>
			/// Emits Value before Percent, joined by "&amp;", matching the order that the match
			/// methods check them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdTopSetQuantifier _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Percent` :");
				PercentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
        /// <summary>
        /// Matches a TdTopSetValueHostParameter through its single compound Value property.
        /// </summary>
        public class TdTopSetValueHostParameterMatcher : BaseTypeMatcher
		{
			private IMatcher ValuePropMatcher;
			
			public TdTopSetValueHostParameterMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher =ValuePropMatcher;
			}

            /// <summary>
            /// Matches a compound against this matcher
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>The result of matching the compound against the matcher</returns>
            public override IMatchResult Match(ICompound compound)
			{
				if(compound is TdTopSetValueHostParameter)
				{
					TdTopSetValueHostParameter c = (TdTopSetValueHostParameter)compound;
					IMatchResult r;
					r = new MatchResult(true);
					IMatchResult mr;
					// Success depends solely on Value, and a failing sub-result is returned as-is.
					mr = ValuePropMatcher.MatchCompound(c.Value);
					if(!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					return r;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

            /// <summary>
            /// Matches all the posible matching combinations of the matcher agains a compound
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>Sequence of matching results </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult l = currBs;
				if(compound is TdTopSetValueHostParameter)
				{
					TdTopSetValueHostParameter c = (TdTopSetValueHostParameter)compound;
					{IEnumerable<IMatchResult> rs;
					// Passes the incoming bindings to the Value matcher and yields each of its
					// results unchanged.
					rs = ValuePropMatcher.MultiMatchCompound(c.Value, l, ctxt);
					foreach(var r in rs)
					{
						l = r;
						{
						yield return l;
						}
					}
					}
				}
			}

			/// <summary>
			/// With a value pattern P, the output is "(TdTopSetValueHostParameter _: ((@`_.Value`
			/// :P)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdTopSetValueHostParameter _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
        /// <summary>
        /// Matches a TdTopSetValueLiteralExpr through its single compound Value property.
        /// </summary>
        public class TdTopSetValueLiteralExprMatcher : BaseTypeMatcher
		{
			private IMatcher ValuePropMatcher;
			
			public TdTopSetValueLiteralExprMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher =ValuePropMatcher;
			}

            /// <summary>
            /// Matches a compound against this matcher
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>The result of matching the compound against the matcher</returns>
            public override IMatchResult Match(ICompound compound)
			{
				if(compound is TdTopSetValueLiteralExpr)
				{
					TdTopSetValueLiteralExpr c = (TdTopSetValueLiteralExpr)compound;
					IMatchResult r;
					r = new MatchResult(true);
					IMatchResult mr;
					// Success depends solely on Value, and a failing sub-result is returned as-is.
					mr = ValuePropMatcher.MatchCompound(c.Value);
					if(!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					return r;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

            /// <summary>
            /// Matches all the posible matching combinations of the matcher agains a compound
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>Sequence of matching results </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult l = currBs;
				if(compound is TdTopSetValueLiteralExpr)
				{
					TdTopSetValueLiteralExpr c = (TdTopSetValueLiteralExpr)compound;
					{IEnumerable<IMatchResult> rs;
					// Yields each Value result unchanged, and yields nothing when the node type
					// differs.
					rs = ValuePropMatcher.MultiMatchCompound(c.Value, l, ctxt);
					foreach(var r in rs)
					{
						l = r;
						{
						yield return l;
						}
					}
					}
				}
			}

			/// <summary>
			/// With a value pattern P, the output is "(TdTopSetValueLiteralExpr _: ((@`_.Value`
			/// :P)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdTopSetValueLiteralExpr _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
        /// <summary>
        /// Matches a TdTrimOperands node on three properties, in this order: an optional compound
        /// Specification, an optional atom Charset and a required compound Source.
        /// </summary>
        public class TdTrimOperandsMatcher : BaseTypeMatcher
		{
			private OptionMatcher SpecificationPropMatcher;
			
			private OptionMatcher CharsetPropMatcher;
			
			private IMatcher SourcePropMatcher;
			
			public TdTrimOperandsMatcher(OptionMatcher SpecificationPropMatcher, OptionMatcher CharsetPropMatcher, IMatcher SourcePropMatcher)
			{
				this.SpecificationPropMatcher =SpecificationPropMatcher;
				this.CharsetPropMatcher =CharsetPropMatcher;
				this.SourcePropMatcher =SourcePropMatcher;
			}

            /// <summary>
            /// Matches a compound against this matcher
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>The result of matching the compound against the matcher</returns>
            public override IMatchResult Match(ICompound compound)
			{
				// Checks stop at the first failing property, so Source is reached only after both
				// optional checks have passed.
				if(compound is TdTrimOperands)
				{
					TdTrimOperands c = (TdTrimOperands)compound;
					IMatchResult r;
					r = new MatchResult(true);
					IMatchResult mr;
					// Specification succeeds when both sides agree it is absent, and otherwise
					// needs both present and a successful match.
					if(c.Specification.HasValue && SpecificationPropMatcher.Specified)
					{
						mr = SpecificationPropMatcher.Matcher.MatchCompound(c.Specification.Value);
					}
					else if(!c.Specification.HasValue && !SpecificationPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
					{
						mr = MatchResult.Fail;
					}
					if(!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					// Charset follows the same presence rule but is compared as an atom.
					if(c.Charset.HasValue && CharsetPropMatcher.Specified)
					{
						mr = CharsetPropMatcher.Matcher.MatchAtom(c.Charset.Value);
					}
					else if(!c.Charset.HasValue && !CharsetPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
					{
						mr = MatchResult.Fail;
					}
					if(!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					// Source is required and is always matched once the two optional checks pass.
					mr = SourcePropMatcher.MatchCompound(c.Source);
					if(!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					return r;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

            /// <summary>
            /// Matches all the posible matching combinations of the matcher agains a compound
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>Sequence of matching results </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult l = currBs;
				if(compound is TdTrimOperands)
				{
					TdTrimOperands c = (TdTrimOperands)compound;
					{IEnumerable<IMatchResult> rs;
					// Each Specification result, or the passed-through bindings when both sides
					// lack one, opens an outer branch.
					if(c.Specification.HasValue && SpecificationPropMatcher.Specified)
					{
						rs = SpecificationPropMatcher.Matcher.MultiMatchCompound(c.Specification.Value, l, ctxt);
					}
					else if(!c.Specification.HasValue && !SpecificationPropMatcher.Specified)
					{
						rs = MatchResult.SingleElementSequence(l);
					}
					else
					{
						// A Specification presence mismatch ends enumeration before any branch
						// starts.
						yield break;
					}
					foreach(var r in rs)
					{
						l = r;
						{IEnumerable<IMatchResult> rs1;
						// This Charset presence test does not depend on the branch, so it gives
						// the same outcome in every Specification branch.
						if(c.Charset.HasValue && CharsetPropMatcher.Specified)
						{
							rs1 = CharsetPropMatcher.Matcher.MultiMatchAtom(c.Charset.Value, l, ctxt);
						}
						else if(!c.Charset.HasValue && !CharsetPropMatcher.Specified)
						{
							rs1 = MatchResult.SingleElementSequence(l);
						}
						else
						{
							// break leaves the loop over Specification results, so a Charset
							// presence mismatch yields nothing at all.
							break;
						}
						foreach(var r1 in rs1)
						{
							l = r1;
							{IEnumerable<IMatchResult> rs2;
							// Source is matched under every Specification-and-Charset branch. One
							// Specification result, one Charset result and two Source results give
							// two yields.
							rs2 = SourcePropMatcher.MultiMatchCompound(c.Source, l, ctxt);
							foreach(var r2 in rs2)
							{
								l = r2;
								{
								yield return l;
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
			/// Emits Specification, Charset and Source joined by "&amp;", in the same order that
			/// the match methods use.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdTrimOperands _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Specification` :");
				SpecificationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Charset` :");
				CharsetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Source` :");
				SourcePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
        /// <summary>
        /// Matches a TdUnicodeCharacterName on its Name, compared as an atom, and then its
        /// EscapeSpecifier, compared as a compound.
        /// </summary>
        public class TdUnicodeCharacterNameMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			
			private IMatcher EscapeSpecifierPropMatcher;
			
			public TdUnicodeCharacterNameMatcher(IMatcher NamePropMatcher, IMatcher EscapeSpecifierPropMatcher)
			{
				this.NamePropMatcher =NamePropMatcher;
				this.EscapeSpecifierPropMatcher =EscapeSpecifierPropMatcher;
			}

            /// <summary>
            /// Matches a compound against this matcher
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>The result of matching the compound against the matcher</returns>
            public override IMatchResult Match(ICompound compound)
			{
				if(compound is TdUnicodeCharacterName)
				{
					TdUnicodeCharacterName c = (TdUnicodeCharacterName)compound;
					IMatchResult r;
					r = new MatchResult(true);
					IMatchResult mr;
					// Name is checked first, so a failing Name is returned before EscapeSpecifier
					// is looked at.
					mr = NamePropMatcher.MatchAtom(c.Name);
					if(!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					mr = EscapeSpecifierPropMatcher.MatchCompound(c.EscapeSpecifier);
					if(!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					return r;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

            /// <summary>
            /// Matches all the posible matching combinations of the matcher agains a compound
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>Sequence of matching results </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult l = currBs;
				if(compound is TdUnicodeCharacterName)
				{
					TdUnicodeCharacterName c = (TdUnicodeCharacterName)compound;
					{IEnumerable<IMatchResult> rs;
					// Each Name result supplies the starting bindings for the EscapeSpecifier
					// match nested under it, giving every pairing of the two.
					rs = NamePropMatcher.MultiMatchAtom(c.Name, l, ctxt);
					foreach(var r in rs)
					{
						l = r;
						{IEnumerable<IMatchResult> rs1;
						rs1 = EscapeSpecifierPropMatcher.MultiMatchCompound(c.EscapeSpecifier, l, ctxt);
						foreach(var r1 in rs1)
						{
							l = r1;
							{
							yield return l;
							}
						}
						}
					}
					}
				}
			}

			/// <summary>
			/// Emits Name before EscapeSpecifier, joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdUnicodeCharacterName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.EscapeSpecifier` :");
				EscapeSpecifierPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
        /// <summary>
        /// Matches a TdUnicodeConcatenation on its Values list, through a sequence matcher, and
        /// then on its EscapeSpecifier.
        /// </summary>
        public class TdUnicodeConcatenationMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// A sequence matcher over SqlExpr items, used for the Values list instead of a
			/// single-node matcher.
			/// </summary>
			private ISeqMatcher<SqlExpr> ValuesPropMatcher;
			
			private IMatcher EscapeSpecifierPropMatcher;
			
			public TdUnicodeConcatenationMatcher(ISeqMatcher<SqlExpr> ValuesPropMatcher, IMatcher EscapeSpecifierPropMatcher)
			{
				this.ValuesPropMatcher =ValuesPropMatcher;
				this.EscapeSpecifierPropMatcher =EscapeSpecifierPropMatcher;
			}

            /// <summary>
            /// Matches a compound against this matcher
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>The result of matching the compound against the matcher</returns>
            public override IMatchResult Match(ICompound compound)
			{
				if(compound is TdUnicodeConcatenation)
				{
					TdUnicodeConcatenation c = (TdUnicodeConcatenation)compound;
					IMatchResult r;
					r = new MatchResult(true);
					IMatchResult mr;
					// Matches the Values list starting at position 0; a failing list result is
					// returned before EscapeSpecifier is checked.
					mr = ValuesPropMatcher.Match(0, c.Values);
					if(!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					mr = EscapeSpecifierPropMatcher.MatchCompound(c.EscapeSpecifier);
					if(!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					return r;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

            /// <summary>
            /// Matches all the posible matching combinations of the matcher agains a compound
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>Sequence of matching results </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult l = currBs;
				if(compound is TdUnicodeConcatenation)
				{
					TdUnicodeConcatenation c = (TdUnicodeConcatenation)compound;
					{IEnumerable<IMatchResult> rs;
					// Each way the sequence matcher can match Values, starting at position 0,
					// opens a branch in which EscapeSpecifier is matched from that branch's
					// bindings.
					rs = ValuesPropMatcher.MultiMatch(0, c.Values, l, ctxt);
					foreach(var r in rs)
					{
						l = r;
						{IEnumerable<IMatchResult> rs1;
						rs1 = EscapeSpecifierPropMatcher.MultiMatchCompound(c.EscapeSpecifier, l, ctxt);
						foreach(var r1 in rs1)
						{
							l = r1;
							{
							yield return l;
							}
						}
						}
					}
					}
				}
			}

			/// <summary>
			/// Emits the Values sequence pattern before EscapeSpecifier, joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdUnicodeConcatenation _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Values` :");
				ValuesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.EscapeSpecifier` :");
				EscapeSpecifierPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
        /// <summary>
        /// Matches a TdUnPivotInAsLiteral through its single Literal property, which is compared as
        /// an atom.
        /// </summary>
        public class TdUnPivotInAsLiteralMatcher : BaseTypeMatcher
		{
			private IMatcher LiteralPropMatcher;
			
			public TdUnPivotInAsLiteralMatcher(IMatcher LiteralPropMatcher)
			{
				this.LiteralPropMatcher =LiteralPropMatcher;
			}

            /// <summary>
            /// Matches a compound against this matcher
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>The result of matching the compound against the matcher</returns>
            public override IMatchResult Match(ICompound compound)
			{
				if(compound is TdUnPivotInAsLiteral)
				{
					TdUnPivotInAsLiteral c = (TdUnPivotInAsLiteral)compound;
					IMatchResult r;
					r = new MatchResult(true);
					IMatchResult mr;
					// Success depends solely on the Literal atom match, and a failing sub-result
					// is returned as-is.
					mr = LiteralPropMatcher.MatchAtom(c.Literal);
					if(!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					return r;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

            /// <summary>
            /// Matches all the posible matching combinations of the matcher agains a compound
            /// </summary>
            /// <param name="compound">Node to match</param>
            /// <returns>Sequence of matching results </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult l = currBs;
				if(compound is TdUnPivotInAsLiteral)
				{
					TdUnPivotInAsLiteral c = (TdUnPivotInAsLiteral)compound;
					{IEnumerable<IMatchResult> rs;
					// Yields each result of the atom matcher for Literal unchanged.
					rs = LiteralPropMatcher.MultiMatchAtom(c.Literal, l, ctxt);
					foreach(var r in rs)
					{
						l = r;
						{
						yield return l;
						}
					}
					}
				}
			}

			/// <summary>
			/// With a literal pattern P, the output is "(TdUnPivotInAsLiteral _: ((@`_.Literal`
			/// :P)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdUnPivotInAsLiteral _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Literal` :");
				LiteralPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
        public partial class TdUnpivotInItemMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// A ChoiceMatcher for the Columns property, stored by the constructor.
			/// </summary>
			private ChoiceMatcher ColumnsPropMatcher;
			
			/// <summary>
			/// An OptionMatcher for the AsLiteral property, stored by the constructor.
			/// </summary>
			private OptionMatcher AsLiteralPropMatcher;
			
			/// <summary>
			/// Stores both property matchers exactly as passed in, with no checks on them.
			/// </summary>
			public TdUnpivotInItemMatcher(ChoiceMatcher ColumnsPropMatcher, OptionMatcher AsLiteralPropMatcher)
			{
				this.ColumnsPropMatcher =ColumnsPropMatcher;
				this.AsLiteralPropMatcher =AsLiteralPropMatcher;
			}
		}
	}
}

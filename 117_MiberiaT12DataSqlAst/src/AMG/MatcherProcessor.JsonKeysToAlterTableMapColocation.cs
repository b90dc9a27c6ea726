/*
 * Matches AST nodes of several node types against patterns built from per-property matchers, and
 * writes those patterns out as text. A matcher first checks the node's runtime type and then tests
 * the node's properties in a fixed order, using the property matchers passed to its constructor.
 * Match returns one combined result and stops at the first failing property. MultiMatchCompound
 * lazily yields every binding set the properties allow, with one nested loop per property.
 * GenerateMatchinePattern appends the textual pattern. Optional properties go through
 * OptionMatcher, where the node's value and the matcher's Specified flag must be both present or
 * both absent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Ast.AMG
{

    using Miberia.Assessment.AssessmentMode;
    using Miberia.AnsiSql.AST.AMG;
    using Miberia.AnsiSql.AST;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor 
    {


		
				
		
		public partial class TdJsonKeysTableOperatorMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Appends a conjunction of four labelled property patterns in the order TdSysfnlibDot,
			/// OnExpression, UsingNameValues, AsClause, with each sub-matcher writing its own text
			/// in place; with sub-patterns A, B, C and D the output is "(TdJsonKeysTableOperator _:
			/// ((@`_.TdSysfnlibDot` :A)&amp;(@`_.OnExpression` :B)&amp;(@`_.UsingNameValues`
			/// :C)&amp;(@`_.AsClause` :D)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdJsonKeysTableOperator _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.TdSysfnlibDot` :");
				TdSysfnlibDotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.OnExpression` :");
				OnExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.UsingNameValues` :");
				UsingNameValuesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.AsClause` :");
				AsClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				// The first of these closes the conjunction opened after ": " and the second
				// closes the parenthesis opened at the start, so the appended text stays balanced.
				builder.Append(@")");
				builder.Append(@")");
			}

        }


		/// <summary>
		/// Matches a using clause by handing its NameValuePairs list to a sequence matcher; the
		/// list is the only property checked.
		/// </summary>
		public class TdJsonKeysUsingClauseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// A sequence matcher receives the whole list and a start position rather than a single
			/// node.
			/// </summary>
			private ISeqMatcher<TdNameValuePair> NameValuePairsPropMatcher;
			
			public TdJsonKeysUsingClauseMatcher(ISeqMatcher<TdNameValuePair> NameValuePairsPropMatcher)
			{
				this.NameValuePairsPropMatcher=NameValuePairsPropMatcher;
			}
			/// <summary>
			/// A node of any other type yields MatchResult.Fail without consulting the sequence
			/// matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;
				if(compound is TdJsonKeysUsingClause)
				{
					var __tmp = (TdJsonKeysUsingClause)compound;
					r=new MatchResult(true);
					// Matching begins at position 0 of the list; a failing result is returned as
					// it is, so nothing from r is kept.
					var lr=NameValuePairsPropMatcher.Match(0, __tmp.NameValuePairs);
					if(!lr.Success)
						return lr;
					// r starts as an empty success, so after combining it carries only the
					// bindings produced for the list.
					r=r.Combine(lr);
				}
				else
					r = MatchResult.Fail;
				return r;
			}

			/// <summary>
			/// Yields one binding set for each way the sequence matcher can match the list from
			/// position 0, starting from the caller's bindings; for a node of another type the
			/// sequence is empty.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
				IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBindings = currBs;
				if(compound is TdJsonKeysUsingClause)
				{
					var __tmp = (TdJsonKeysUsingClause)compound;
					foreach (var nameValuePairsBindings in NameValuePairsPropMatcher.MultiMatch(0, __tmp.NameValuePairs,
						currentBindings, ctxt))
					{
						currentBindings = nameValuePairsBindings;
						yield return currentBindings;
					}
				}
				yield break;
			}

			/// <summary>
			/// With S as the text written by the sequence matcher, this produces
			/// "(TdJsonKeysUsingClause _: ((@`_.NameValuePairs` :S)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdJsonKeysUsingClause _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.NameValuePairs` :");
				NameValuePairsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}

        }

		
		/// <summary>
		/// Matches a name/value pair, treating Name as a compound node and Value as an atom.
		/// </summary>
		public class TdNameValuePairMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Used with MatchCompound and MultiMatchCompound, while the value matcher below is
			/// used only with the atom variants.
			/// </summary>
			private IMatcher NamePropMatcher;
			private IMatcher ValuePropMatcher;
			
			public TdNameValuePairMatcher(IMatcher NamePropMatcher, IMatcher ValuePropMatcher)
			{
				this.NamePropMatcher=NamePropMatcher;
				this.ValuePropMatcher=ValuePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;
				if(compound is TdNameValuePair)
				{
					var __tmp = (TdNameValuePair)compound;
					r=new MatchResult(true);
					// Name is checked first; if it fails, Value is never examined and the failing
					// result replaces the empty success in r.
					var lr=NamePropMatcher.MatchCompound(__tmp.Name);
					if(!lr.Success)
						return lr;
					r=r.Combine(lr);
					lr=ValuePropMatcher.MatchAtom(__tmp.Value);
					if(!lr.Success)
						return lr;
					r=r.Combine(lr);
				}
				else
					r = MatchResult.Fail;
				return r;
			}

			/// <summary>
			/// Backtracks over both properties: each Name alternative restarts the Value matcher
			/// from that alternative's bindings, so 2 Name alternatives with 3 Value alternatives
			/// each give 6 yielded binding sets, in Name-major order.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
				IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBindings = currBs;
				if(compound is TdNameValuePair)
				{
					var __tmp = (TdNameValuePair)compound;
					foreach (var nameBindings in NamePropMatcher.MultiMatchCompound(__tmp.Name, currentBindings, ctxt))
					{
						// Rebinding before the inner loop starts makes the Value matcher extend
						// the Name alternative just chosen rather than the caller's original
						// bindings.
						currentBindings = nameBindings;
						foreach (var valueBindings in ValuePropMatcher.MultiMatchAtom(__tmp.Value,
							currentBindings, ctxt))
						{
							currentBindings = valueBindings;
							yield return currentBindings;
						}
					}
				}
				yield break;
			}

			/// <summary>
			/// With sub-patterns P and Q this yields "(TdNameValuePair _: ((@`_.Name`
			/// :P)&amp;(@`_.Value` :Q)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdNameValuePair _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}

        }

		
		/// <summary>
		/// Matches a table operator with four properties, where TdSysfnlibDot and UsingNameValues
		/// are optional and OnClause and AsClause are required.
		/// </summary>
		public class TdJsonPublishTableOperatorMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// For the optional properties, Specified says whether the pattern expects a value, and
			/// Matcher is used only when both sides have one.
			/// </summary>
			private OptionMatcher TdSysfnlibDotPropMatcher;
			private IMatcher OnClausePropMatcher;
			private OptionMatcher UsingNameValuesPropMatcher;
			private IMatcher AsClausePropMatcher;
			
			public TdJsonPublishTableOperatorMatcher(
			OptionMatcher TdSysfnlibDotPropMatcher,
			IMatcher OnClausePropMatcher,
			OptionMatcher UsingNameValuesPropMatcher,
			IMatcher AsClausePropMatcher
			)
			{
				this.TdSysfnlibDotPropMatcher=TdSysfnlibDotPropMatcher;
				this.OnClausePropMatcher=OnClausePropMatcher;
				this.UsingNameValuesPropMatcher=UsingNameValuesPropMatcher;
				this.AsClausePropMatcher=AsClausePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;
				if(compound is TdJsonPublishTableOperator)
				{
					var __tmp = (TdJsonPublishTableOperator)compound;
					r=new MatchResult(true);
					IMatchResult lr;
					// There are three cases: the node has a value and the matcher is specified, so
					// the value is delegated; neither side has one, so the step is an empty
					// success; any other combination is MatchResult.Fail.
					if (__tmp.TdSysfnlibDot.HasValue && TdSysfnlibDotPropMatcher.Specified)
						lr = TdSysfnlibDotPropMatcher.Matcher.MatchCompound(__tmp.TdSysfnlibDot.Value);
					else if(!__tmp.TdSysfnlibDot.HasValue && !TdSysfnlibDotPropMatcher.Specified)
						lr = new MatchResult(true);
					else
						lr = MatchResult.Fail;
					if(!lr.Success)
						return lr;
					r=r.Combine(lr);
					// OnClause is required, so it goes straight to its matcher with no presence
					// check.
					lr=OnClausePropMatcher.MatchCompound(__tmp.OnClause);
					if(!lr.Success)
						return lr;
					r=r.Combine(lr);
					if (__tmp.UsingNameValues.HasValue && UsingNameValuesPropMatcher.Specified)
						lr = UsingNameValuesPropMatcher.Matcher.MatchCompound(__tmp.UsingNameValues.Value);
					else if(!__tmp.UsingNameValues.HasValue && !UsingNameValuesPropMatcher.Specified)
						lr = new MatchResult(true);
					else
						lr = MatchResult.Fail;
					if(!lr.Success)
						return lr;
					r=r.Combine(lr);
					lr=AsClausePropMatcher.MatchCompound(__tmp.AsClause);
					if(!lr.Success)
						return lr;
					r=r.Combine(lr);
				}
				else
					r = MatchResult.Fail;
				return r;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
				IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBindings = currBs;
				if(compound is TdJsonPublishTableOperator)
				{
					var __tmp = (TdJsonPublishTableOperator)compound;
					IEnumerable<IMatchResult> __tempEnumerator8;
					// When the presence of the value and Specified disagree, the sequence ends
					// with no results. When both are absent, the current bindings pass through as
					// a one-element sequence so that the later loops still run once.
					if (__tmp.TdSysfnlibDot.HasValue && TdSysfnlibDotPropMatcher.Specified)
						__tempEnumerator8 = TdSysfnlibDotPropMatcher.Matcher
							.MultiMatchCompound(__tmp.TdSysfnlibDot.Value, currentBindings, ctxt);
					else if(!__tmp.TdSysfnlibDot.HasValue && !TdSysfnlibDotPropMatcher.Specified)
						__tempEnumerator8 = MatchResult.SingleElementSequence(currentBindings);
					else
						yield break;
					foreach (var sysfnlibDotBindings in __tempEnumerator8)
					{
						currentBindings = sysfnlibDotBindings;
						foreach (var onClauseBindings in OnClausePropMatcher.MultiMatchCompound(__tmp.OnClause,
							currentBindings, ctxt))
						{
							currentBindings = onClauseBindings;
							IEnumerable<IMatchResult> __tempEnumerator10;
							// This test sits inside the OnClause loop but depends only on the node
							// and the matcher, so a mismatch stops the enumeration on the first
							// OnClause alternative, before anything is yielded.
							if (__tmp.UsingNameValues.HasValue && UsingNameValuesPropMatcher.Specified)
								__tempEnumerator10 = UsingNameValuesPropMatcher.Matcher
									.MultiMatchCompound(__tmp.UsingNameValues.Value, currentBindings, ctxt);
							else if(!__tmp.UsingNameValues.HasValue && !UsingNameValuesPropMatcher.Specified)
								__tempEnumerator10 = MatchResult.SingleElementSequence(currentBindings);
							else
								yield break;
							foreach (var usingNameValuesBindings in __tempEnumerator10)
							{
								currentBindings = usingNameValuesBindings;
								// AsClause is the innermost level, so every yielded binding set
								// has gone through all four properties in declaration order.
								foreach (var asClauseBindings in AsClausePropMatcher.MultiMatchCompound(__tmp.AsClause,
									currentBindings, ctxt))
								{
									currentBindings = asClauseBindings;
									yield return currentBindings;
								}
							}
						}
					}
				}
				yield break;
			}

			/// <summary>
			/// The optional properties print through OptionMatcher's own GenerateMatchinePattern,
			/// so the outline matches the other operator's pattern apart from the type name and the
			/// OnClause label.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdJsonPublishTableOperator _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.TdSysfnlibDot` :");
				TdSysfnlibDotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.OnClause` :");
				OnClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.UsingNameValues` :");
				UsingNameValuesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.AsClause` :");
				AsClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}

        }

		
		/// <summary>
		/// Matches a node whose three properties are all optional: Message is matched as an atom,
		/// and FromOption and Where as compound nodes.
		/// </summary>
		public class TdAbortMatcher : BaseTypeMatcher
		{
			private OptionMatcher MessagePropMatcher;
			private OptionMatcher FromOptionPropMatcher;
			private OptionMatcher WherePropMatcher;
			
			public TdAbortMatcher(
			OptionMatcher MessagePropMatcher,
			OptionMatcher FromOptionPropMatcher,
			OptionMatcher WherePropMatcher
			)
			{
				this.MessagePropMatcher=MessagePropMatcher;
				this.FromOptionPropMatcher=FromOptionPropMatcher;
				this.WherePropMatcher=WherePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;
				if(compound is TdAbort)
				{
					var __tmp = (TdAbort)compound;
					r=new MatchResult(true);
					IMatchResult lr;
					// Message is an atom, so it uses MatchAtom, unlike FromOption and Where.
					if (__tmp.Message.HasValue && MessagePropMatcher.Specified)
						lr = MessagePropMatcher.Matcher.MatchAtom(__tmp.Message.Value);
					else if(!__tmp.Message.HasValue && !MessagePropMatcher.Specified)
						lr = new MatchResult(true);
					else
						lr = MatchResult.Fail;
					if(!lr.Success)
						return lr;
					r=r.Combine(lr);
					// The same three-way presence rule is applied to FromOption, and only after
					// Message has succeeded.
					if (__tmp.FromOption.HasValue && FromOptionPropMatcher.Specified)
						lr = FromOptionPropMatcher.Matcher.MatchCompound(__tmp.FromOption.Value);
					else if(!__tmp.FromOption.HasValue && !FromOptionPropMatcher.Specified)
						lr = new MatchResult(true);
					else
						lr = MatchResult.Fail;
					if(!lr.Success)
						return lr;
					r=r.Combine(lr);
					if (__tmp.Where.HasValue && WherePropMatcher.Specified)
						lr = WherePropMatcher.Matcher.MatchCompound(__tmp.Where.Value);
					else if(!__tmp.Where.HasValue && !WherePropMatcher.Specified)
						lr = new MatchResult(true);
					else
						lr = MatchResult.Fail;
					if(!lr.Success)
						return lr;
					r=r.Combine(lr);
				}
				else
					r = MatchResult.Fail;
				return r;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
				IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBindings = currBs;
				if(compound is TdAbort)
				{
					var __tmp = (TdAbort)compound;
					IEnumerable<IMatchResult> __tempEnumerator16;
					// Message is the outermost loop; a presence mismatch ends the sequence before
					// any result.
					if (__tmp.Message.HasValue && MessagePropMatcher.Specified)
						__tempEnumerator16 = MessagePropMatcher.Matcher
							.MultiMatchAtom(__tmp.Message.Value, currentBindings, ctxt);
					else if(!__tmp.Message.HasValue && !MessagePropMatcher.Specified)
						__tempEnumerator16 = MatchResult.SingleElementSequence(currentBindings);
					else
						yield break;
					foreach (var messageBindings in __tempEnumerator16)
					{
						currentBindings = messageBindings;
						IEnumerable<IMatchResult> __tempEnumerator18;
						// Here break leaves the Message loop and the trailing yield break ends the
						// sequence. Because the test depends only on the node and the matcher, a
						// mismatch shows on the first Message alternative and nothing is yielded.
						if (__tmp.FromOption.HasValue && FromOptionPropMatcher.Specified)
							__tempEnumerator18 = FromOptionPropMatcher.Matcher
								.MultiMatchCompound(__tmp.FromOption.Value, currentBindings, ctxt);
						else if(!__tmp.FromOption.HasValue && !FromOptionPropMatcher.Specified)
							__tempEnumerator18 = MatchResult.SingleElementSequence(currentBindings);
						else
							break;
						foreach (var fromOptionBindings in __tempEnumerator18)
						{
							currentBindings = fromOptionBindings;
							IEnumerable<IMatchResult> __tempEnumerator20;
							if (__tmp.Where.HasValue && WherePropMatcher.Specified)
								__tempEnumerator20 = WherePropMatcher.Matcher
									.MultiMatchCompound(__tmp.Where.Value, currentBindings, ctxt);
							else if(!__tmp.Where.HasValue && !WherePropMatcher.Specified)
								__tempEnumerator20 = MatchResult.SingleElementSequence(currentBindings);
							else
								yield break;
							// With all three properties absent on both sides, this loop runs once
							// and yields the caller's bindings unchanged.
							foreach (var whereBindings in __tempEnumerator20)
							{
								currentBindings = whereBindings;
								yield return currentBindings;
							}
						}
					}
				}
				yield break;
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdAbort _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.Message` :");
				MessagePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.FromOption` :");
				FromOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.Where` :");
				WherePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}

        }

		
		/// <summary>
		/// Matches a node with one required property, Constant, which is passed to its matcher as a
		/// compound node.
		/// </summary>
		public class TdAddConstantMatcher : BaseTypeMatcher
		{
			private IMatcher ConstantPropMatcher;
			
			public TdAddConstantMatcher(IMatcher ConstantPropMatcher)
			{
				this.ConstantPropMatcher=ConstantPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;
				if(compound is TdAddConstant)
				{
					var __tmp = (TdAddConstant)compound;
					r=new MatchResult(true);
					var lr=ConstantPropMatcher.MatchCompound(__tmp.Constant);
					if(!lr.Success)
						return lr;
					r=r.Combine(lr);
				}
				else
					r = MatchResult.Fail;
				return r;
			}

			/// <summary>
			/// Yields every binding set the Constant matcher produces from the caller's bindings,
			/// unchanged.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
				IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBindings = currBs;
				if(compound is TdAddConstant)
				{
					var __tmp = (TdAddConstant)compound;
					foreach (var constantBindings in ConstantPropMatcher.MultiMatchCompound(__tmp.Constant,
						currentBindings, ctxt))
					{
						currentBindings = constantBindings;
						yield return currentBindings;
					}
				}
				yield break;
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdAddConstant _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.Constant` :");
				ConstantPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}

        }

		
		/// <summary>
		/// Matches any node of this type, since there are no properties to check.
		/// </summary>
		public class TdAllButMatcher : BaseTypeMatcher
		{
			
			public TdAllButMatcher()
			{
			}
			/// <summary>
			/// Any node of this type gives an empty success that adds no bindings; the cast value
			/// is not used.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;
				if(compound is TdAllBut)
				{
					var __tmp = (TdAllBut)compound;
					r=new MatchResult(true);
				}
				else
					r = MatchResult.Fail;
				return r;
			}

			/// <summary>
			/// For a node of this type, yields the caller's bindings exactly once; for any other
			/// node, yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
				IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBindings = currBs;
				if(compound is TdAllBut)
				{
					var __tmp = (TdAllBut)compound;
					yield return currentBindings;
				}
				else
					yield break;
			}

			/// <summary>
			/// Produces "(TdAllBut _)" with no property list, so the pattern constrains only the
			/// type.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdAllBut _");
				builder.Append(@")");
			}

        }

		
		/// <summary>
		/// Matches an index-alteration node by IndexName and then MapOption, both of which are
		/// required.
		/// </summary>
		public class TdAlterHashIndexMatcher : BaseTypeMatcher
		{
			private IMatcher IndexNamePropMatcher;
			private IMatcher MapOptionPropMatcher;
			
			public TdAlterHashIndexMatcher(IMatcher IndexNamePropMatcher, IMatcher MapOptionPropMatcher)
			{
				this.IndexNamePropMatcher=IndexNamePropMatcher;
				this.MapOptionPropMatcher=MapOptionPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;
				if(compound is TdAlterHashIndex)
				{
					var __tmp = (TdAlterHashIndex)compound;
					r=new MatchResult(true);
					// If IndexName fails, MapOption is not examined.
					var lr=IndexNamePropMatcher.MatchCompound(__tmp.IndexName);
					if(!lr.Success)
						return lr;
					r=r.Combine(lr);
					lr=MapOptionPropMatcher.MatchCompound(__tmp.MapOption);
					if(!lr.Success)
						return lr;
					r=r.Combine(lr);
				}
				else
					r = MatchResult.Fail;
				return r;
			}

			/// <summary>
			/// Each IndexName alternative starts a fresh MapOption enumeration from its own
			/// bindings, giving the cross-product of alternatives.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
				IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBindings = currBs;
				if(compound is TdAlterHashIndex)
				{
					var __tmp = (TdAlterHashIndex)compound;
					foreach (var indexNameBindings in IndexNamePropMatcher.MultiMatchCompound(__tmp.IndexName,
						currentBindings, ctxt))
					{
						currentBindings = indexNameBindings;
						foreach (var mapOptionBindings in MapOptionPropMatcher.MultiMatchCompound(__tmp.MapOption,
							currentBindings, ctxt))
						{
							currentBindings = mapOptionBindings;
							yield return currentBindings;
						}
					}
				}
				yield break;
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdAlterHashIndex _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.IndexName` :");
				IndexNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.MapOption` :");
				MapOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}

        }

		
		/// <summary>
		/// Has the same shape as the hash-index matcher, but reads the node's Name property instead
		/// of IndexName.
		/// </summary>
		public class TdAlterJoinIndexMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			private IMatcher MapOptionPropMatcher;
			
			public TdAlterJoinIndexMatcher(IMatcher NamePropMatcher, IMatcher MapOptionPropMatcher)
			{
				this.NamePropMatcher=NamePropMatcher;
				this.MapOptionPropMatcher=MapOptionPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;
				if(compound is TdAlterJoinIndex)
				{
					var __tmp = (TdAlterJoinIndex)compound;
					r=new MatchResult(true);
					// Name is checked before MapOption, and a failure returns at once.
					var lr=NamePropMatcher.MatchCompound(__tmp.Name);
					if(!lr.Success)
						return lr;
					r=r.Combine(lr);
					lr=MapOptionPropMatcher.MatchCompound(__tmp.MapOption);
					if(!lr.Success)
						return lr;
					r=r.Combine(lr);
				}
				else
					r = MatchResult.Fail;
				return r;
			}

			/// <summary>
			/// Name alternatives form the outer loop and MapOption alternatives the inner one;
			/// yielded sets are ordered by Name first.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
				IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBindings = currBs;
				if(compound is TdAlterJoinIndex)
				{
					var __tmp = (TdAlterJoinIndex)compound;
					foreach (var nameBindings in NamePropMatcher.MultiMatchCompound(__tmp.Name, currentBindings,
						ctxt))
					{
						currentBindings = nameBindings;
						foreach (var mapOptionBindings in MapOptionPropMatcher.MultiMatchCompound(__tmp.MapOption,
							currentBindings, ctxt))
						{
							currentBindings = mapOptionBindings;
							yield return currentBindings;
						}
					}
				}
				yield break;
			}

			/// <summary>
			/// With sub-patterns N and M this yields "(TdAlterJoinIndex _: ((@`_.Name`
			/// :N)&amp;(@`_.MapOption` :M)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdAlterJoinIndex _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.MapOption` :");
				MapOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}

        }

		
		public partial class TdAlterTableMapColocationMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Hold the Name and MapOption property matchers, which the constructor sets once.
			/// </summary>
			private IMatcher NamePropMatcher;
			private IMatcher MapOptionPropMatcher;
			
			public TdAlterTableMapColocationMatcher(IMatcher NamePropMatcher, IMatcher MapOptionPropMatcher)
			{
				this.NamePropMatcher=NamePropMatcher;
				this.MapOptionPropMatcher=MapOptionPropMatcher;
			}
		}


	}
}

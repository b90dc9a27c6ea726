/*
 * Matchers that test whether an AST node is one particular Oracle SQL type or heading node and
 * whether its properties satisfy sub-matchers supplied at construction. A typical matcher has
 * three parts. Match gives one result, checks properties in a fixed order and stops at the first
 * failure. MultiMatchCompound lazily yields every binding set reachable from a seed, passing each
 * property's results on to the next property through nested loops. GenerateMatchinePattern writes
 * a textual pattern for the same shape. Optional properties use an OptionMatcher, whose Specified
 * flag must agree with whether the node actually holds a value.
 */
#pragma warning disable

using System;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
#pragma warning disable

		public partial class OraLongRawTypeMatcher : BaseTypeMatcher
		{
			#region IMatcher

			/// <summary>
			/// Any node that is not an OraLongRawType gets Fail at once. Otherwise matching starts
			/// from an empty successful result, and the Raw property's outcome is folded into it
			/// with Combine.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is global::Miberia.Ora.Sql.Ast.OraLongRawType)
				{
					IMatchResult partialResult;
					var cast = (global::Miberia.Ora.Sql.Ast.OraLongRawType)compound;
					result = new MatchResult(true);
					var Raw = cast.Raw;
					// Raw is optional, which gives four cases. If it is present and the option is
					// specified, the inner matcher decides. If it is absent and the option is
					// unspecified, the match trivially succeeds. A node with Raw set checked by an
					// unspecified option fails, and so does a node without Raw checked by a
					// specified option.
					if (Raw.HasValue && RawPropMatcher.Specified)
					{
						// The value is cast to Atom so the inner matcher's atom-level entry point
						// is used instead of the compound one.
						partialResult = RawPropMatcher.Matcher.MatchAtom((Atom)Raw.Value);
					}
					else if (!Raw.HasValue && !RawPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else
					{
						partialResult = MatchResult.Fail;
					}
					// The failed partial result is returned as is, so the caller gets that failure
					// rather than the partly combined result.
					if(!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// This is a lazy iterator. currBs is the seed binding set, and each yielded value
			/// extends it. A node of another type yields an empty sequence rather than a Fail
			/// result.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				global::Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
				if (compound is global::Miberia.Ora.Sql.Ast.OraLongRawType)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraLongRawType)compound;
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> e1;
					var Raw = cast.Raw;
					if (Raw.HasValue && RawPropMatcher.Specified)
					{
						// Each alternative the inner matcher finds for Raw becomes one yielded
						// result of this matcher.
						e1 = RawPropMatcher.Matcher.MultiMatchAtom((Zenletia.Common.AST.Atom)Raw.Value, result, ctxt);
					}
					else if (!Raw.HasValue && !RawPropMatcher.Specified)
					{
						// Wrapping the unchanged bindings in a one-element sequence lets the loop
						// below yield exactly once with nothing added.
						e1 = MatchResult.SingleElementSequence(result);
					}
					else
					{
						// An empty sequence is the multi-match counterpart of MatchResult.Fail in
						// Match.
						yield break;
					}
					foreach(var m1 in e1)
					{
						result = m1;
						yield return result;
					}
				}
			}

			/// <summary>
			/// This writes "(OraLongRawType _: ((@`_.Raw` :" followed by the option's own pattern
			/// and then ")))". The three opening and three closing parentheses balance.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraLongRawType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Raw` :");
				RawPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		#endregion
		}

		/// <summary>
		/// Matches OraNumberPrecisionWithoutParenthesis nodes. Precision is a required compound
		/// property and Scale is an optional one.
		/// </summary>
		public class OraNumberPrecisionWithoutParenthesisMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Applied with MatchCompound to the node's Precision. It has no option wrapper, so a
			/// value is always expected.
			/// </summary>
			private IMatcher PrecisionPropMatcher;

			/// <summary>
			/// Specified records whether the pattern expects a Scale to be present, and Matcher
			/// checks it when it is.
			/// </summary>
			private OptionMatcher ScalePropMatcher;

			public OraNumberPrecisionWithoutParenthesisMatcher(IMatcher PrecisionPropMatcher, OptionMatcher ScalePropMatcher)
			{
				this.PrecisionPropMatcher = PrecisionPropMatcher;
				this.ScalePropMatcher = ScalePropMatcher;
			}

			#region IMatcher

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is global::Miberia.Ora.Sql.Ast.OraNumberPrecisionWithoutParenthesis)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraNumberPrecisionWithoutParenthesis)compound;
					result = new MatchResult(true);
					IMatchResult partialResult;
					// Precision is checked before Scale. If Precision fails, Scale is never looked
					// at.
					partialResult = PrecisionPropMatcher.MatchCompound(cast.Precision);
					if(!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
					var Scale = cast.Scale;
					// Same four-case rule as for optional atoms, except that the value is passed
					// on as a compound with no cast to Atom.
					if (Scale.HasValue && ScalePropMatcher.Specified)
					{
						partialResult = ScalePropMatcher.Matcher.MatchCompound(Scale.Value);
					}
					else if (!Scale.HasValue && !ScalePropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else
					{
						partialResult = MatchResult.Fail;
					}
					if(!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// For each binding set that Precision produces from currBs, the Scale alternatives are
			/// enumerated from that set. For example, two Precision alternatives that each allow
			/// one Scale result give two yielded results, in Precision order.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				global::Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
				if (compound is global::Miberia.Ora.Sql.Ast.OraNumberPrecisionWithoutParenthesis)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraNumberPrecisionWithoutParenthesis)compound;
					foreach(var m1 in PrecisionPropMatcher.MultiMatchCompound(cast.Precision, result, ctxt))
					{
						// Assigning from m1 on each outer pass resets the bindings, so values set
						// by the inner loop for one Precision alternative do not carry over into
						// the next.
						result = m1;
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> e2;
						var Scale = cast.Scale;
						if (Scale.HasValue && ScalePropMatcher.Specified)
						{
							e2 = ScalePropMatcher.Matcher.MultiMatchCompound(Scale.Value, result, ctxt);
						}
						else if (!Scale.HasValue && !ScalePropMatcher.Specified)
						{
							e2 = MatchResult.SingleElementSequence(result);
						}
						else
						{
							// This break leaves the outer loop and ends the sequence. Whether
							// Scale is present and whether the option is specified do not depend
							// on m1, so every later Precision alternative would reach this same
							// branch.
							break;
						}
						foreach(var m2 in e2)
						{
							result = m2;
							yield return result;
						}
					}
				}
			}

			/// <summary>
			/// Property sub-patterns are joined with "&amp;", in the same order the properties are
			/// matched.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraNumberPrecisionWithoutParenthesis _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Precision` :");
				PrecisionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Scale` :");
				ScalePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		#endregion
		}

		/// <summary>
		/// Matches OraPrecisionDecimals nodes through a single required Value property, which is
		/// matched as a compound.
		/// </summary>
		public class OraPrecisionDecimalsMatcher : BaseTypeMatcher
		{
			private IMatcher ValuePropMatcher;

			public OraPrecisionDecimalsMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}

			#region IMatcher

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is global::Miberia.Ora.Sql.Ast.OraPrecisionDecimals)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraPrecisionDecimals)compound;
					result = new MatchResult(true);
					IMatchResult partialResult;
					// The outcome for Value alone decides the match, once the type test has
					// passed.
					partialResult = ValuePropMatcher.MatchCompound(cast.Value);
					if(!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Yields one result for each alternative ValuePropMatcher finds for Value, starting
			/// from currBs. A node of another type yields nothing.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				global::Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
				if (compound is global::Miberia.Ora.Sql.Ast.OraPrecisionDecimals)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraPrecisionDecimals)compound;
					foreach(var m1 in ValuePropMatcher.MultiMatchCompound(cast.Value, result, ctxt))
					{
						result = m1;
						yield return result;
					}
				}
			}

			/// <summary>
			/// This produces "(OraPrecisionDecimals _: ((@`_.Value` :" followed by the inner
			/// pattern and ")))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPrecisionDecimals _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		#endregion
		}

		/// <summary>
		/// Same shape as the decimals matcher, but it accepts only OraPrecisionIntegerDefined nodes
		/// and checks their Value compound.
		/// </summary>
		public class OraPrecisionIntegerDefinedMatcher : BaseTypeMatcher
		{
			private IMatcher ValuePropMatcher;

			public OraPrecisionIntegerDefinedMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}

			#region IMatcher

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is global::Miberia.Ora.Sql.Ast.OraPrecisionIntegerDefined)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraPrecisionIntegerDefined)compound;
					result = new MatchResult(true);
					IMatchResult partialResult;
					// A failure here is returned directly. Success is combined into the fresh
					// successful result.
					partialResult = ValuePropMatcher.MatchCompound(cast.Value);
					if(!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				global::Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
				if (compound is global::Miberia.Ora.Sql.Ast.OraPrecisionIntegerDefined)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraPrecisionIntegerDefined)compound;
					// Each inner alternative is passed through unchanged as one yielded binding
					// set.
					foreach(var m1 in ValuePropMatcher.MultiMatchCompound(cast.Value, result, ctxt))
					{
						result = m1;
						yield return result;
					}
				}
			}

			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPrecisionIntegerDefined _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		#endregion
		}

		/// <summary>
		/// Has no property matchers, so the node's type alone decides the match.
		/// </summary>
		public class OraPrecisionIntegerUndefinedMatcher : BaseTypeMatcher
		{
			public OraPrecisionIntegerUndefinedMatcher()
			{
			}

			#region IMatcher

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is global::Miberia.Ora.Sql.Ast.OraPrecisionIntegerUndefined)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraPrecisionIntegerUndefined)compound;
					// A successful result with no property bindings, since there are no properties
					// to combine.
					result = new MatchResult(true);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Yields currBs unchanged exactly once when the type matches, and nothing otherwise.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				global::Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
				if (compound is global::Miberia.Ora.Sql.Ast.OraPrecisionIntegerUndefined)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraPrecisionIntegerUndefined)compound;
					yield return result;
				}
			}

			/// <summary>
			/// With no properties, the pattern has no ": (...)" body, only
			/// "(OraPrecisionIntegerUndefined _)".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPrecisionIntegerUndefined _");
				builder.Append(")");
			}

		#endregion
		}

		/// <summary>
		/// Matches OraStringType nodes whose required Size compound satisfies SizePropMatcher.
		/// </summary>
		public class OraStringTypeMatcher : BaseTypeMatcher
		{
			private IMatcher SizePropMatcher;

			public OraStringTypeMatcher(IMatcher SizePropMatcher)
			{
				this.SizePropMatcher = SizePropMatcher;
			}

			#region IMatcher

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is global::Miberia.Ora.Sql.Ast.OraStringType)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraStringType)compound;
					result = new MatchResult(true);
					IMatchResult partialResult;
					// Size is the only property, so its result alone decides the match once the
					// type test has passed.
					partialResult = SizePropMatcher.MatchCompound(cast.Size);
					if(!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				global::Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
				if (compound is global::Miberia.Ora.Sql.Ast.OraStringType)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraStringType)compound;
					// One yielded binding set for each alternative the Size matcher finds from
					// currBs.
					foreach(var m1 in SizePropMatcher.MultiMatchCompound(cast.Size, result, ctxt))
					{
						result = m1;
						yield return result;
					}
				}
			}

			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraStringType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Size` :");
				SizePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		#endregion
		}

		/// <summary>
		/// A type-only matcher like the integer-undefined one. It succeeds on any OraSysPrefix node
		/// without inspecting properties.
		/// </summary>
		public class OraSysPrefixMatcher : BaseTypeMatcher
		{
			public OraSysPrefixMatcher()
			{
			}

			#region IMatcher

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is global::Miberia.Ora.Sql.Ast.OraSysPrefix)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraSysPrefix)compound;
					result = new MatchResult(true);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Yields the incoming bindings once for an OraSysPrefix node and yields nothing for
			/// any other node.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				global::Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
				if (compound is global::Miberia.Ora.Sql.Ast.OraSysPrefix)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraSysPrefix)compound;
					yield return result;
				}
			}

			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraSysPrefix _");
				builder.Append(")");
			}

		#endregion
		}

		/// <summary>
		/// Matches OraUriType nodes with an optional Sys compound and a required TypeAlias atom,
		/// checked in that order.
		/// </summary>
		public class OraUriTypeMatcher : BaseTypeMatcher
		{
			private OptionMatcher SysPropMatcher;

			private IMatcher TypeAliasPropMatcher;

			public OraUriTypeMatcher(OptionMatcher SysPropMatcher, IMatcher TypeAliasPropMatcher)
			{
				this.SysPropMatcher = SysPropMatcher;
				this.TypeAliasPropMatcher = TypeAliasPropMatcher;
			}

			#region IMatcher

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is global::Miberia.Ora.Sql.Ast.OraUriType)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraUriType)compound;
					result = new MatchResult(true);
					IMatchResult partialResult;
					var Sys = cast.Sys;
					if (Sys.HasValue && SysPropMatcher.Specified)
					{
						// Unlike the optional atoms elsewhere in this class, Sys is handed to
						// MatchCompound without a cast to Atom.
						partialResult = SysPropMatcher.Matcher.MatchCompound(Sys.Value);
					}
					else if (!Sys.HasValue && !SysPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else
					{
						partialResult = MatchResult.Fail;
					}
					if(!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
					// TypeAlias is checked only after Sys has succeeded. A Sys mismatch returns
					// before this line.
					partialResult = TypeAliasPropMatcher.MatchAtom(cast.TypeAlias);
					if(!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				global::Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
				if (compound is global::Miberia.Ora.Sql.Ast.OraUriType)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraUriType)compound;
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> e1;
					var Sys = cast.Sys;
					if (Sys.HasValue && SysPropMatcher.Specified)
					{
						e1 = SysPropMatcher.Matcher.MultiMatchCompound(Sys.Value, result, ctxt);
					}
					else if (!Sys.HasValue && !SysPropMatcher.Specified)
					{
						e1 = MatchResult.SingleElementSequence(result);
					}
					else
					{
						// Ends the sequence before any TypeAlias work, so a Sys presence mismatch
						// yields no results at all.
						yield break;
					}
					foreach(var m1 in e1)
					{
						result = m1;
						// TypeAlias is matched again from each Sys binding set. The total count is
						// the sum over Sys alternatives of the TypeAlias alternatives found for
						// each.
						foreach(var m2 in TypeAliasPropMatcher.MultiMatchAtom(cast.TypeAlias, result, ctxt))
						{
							result = m2;
							yield return result;
						}
					}
				}
			}

			/// <summary>
			/// Sys and TypeAlias sub-patterns are joined with "&amp;" inside one body, in matching
			/// order.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraUriType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Sys` :");
				SysPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TypeAlias` :");
				TypeAliasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		#endregion
		}

		/// <summary>
		/// Matches OraWithLocalTimeZone nodes on three properties, in this order: a required
		/// keyword atom, an optional Local atom and a required TimeZone compound.
		/// </summary>
		public class OraWithLocalTimeZoneMatcher : BaseTypeMatcher
		{
			private IMatcher WithOrWithoutKeywordPropMatcher;

			private OptionMatcher LocalPropMatcher;

			private IMatcher TimeZonePropMatcher;

			public OraWithLocalTimeZoneMatcher(IMatcher WithOrWithoutKeywordPropMatcher, OptionMatcher LocalPropMatcher, IMatcher TimeZonePropMatcher)
			{
				this.WithOrWithoutKeywordPropMatcher = WithOrWithoutKeywordPropMatcher;
				this.LocalPropMatcher = LocalPropMatcher;
				this.TimeZonePropMatcher = TimeZonePropMatcher;
			}

			#region IMatcher

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is global::Miberia.Ora.Sql.Ast.OraWithLocalTimeZone)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraWithLocalTimeZone)compound;
					result = new MatchResult(true);
					IMatchResult partialResult;
					// The keyword atom is checked first. Its failure stops the match before Local
					// or TimeZone is looked at.
					partialResult = WithOrWithoutKeywordPropMatcher.MatchAtom(cast.WithOrWithoutKeyword);
					if(!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
					var Local = cast.Local;
					// Local follows the four-case optional rule. A node with Local present checked
					// by an unspecified option fails here.
					if (Local.HasValue && LocalPropMatcher.Specified)
					{
						partialResult = LocalPropMatcher.Matcher.MatchAtom((Atom)Local.Value);
					}
					else if (!Local.HasValue && !LocalPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else
					{
						partialResult = MatchResult.Fail;
					}
					if(!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
					// TimeZone is required and is matched last, as a compound.
					partialResult = TimeZonePropMatcher.MatchCompound(cast.TimeZone);
					if(!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Three nested levels feed each binding set into the next property. For example, one
			/// keyword alternative, one Local result and two TimeZone alternatives give two yielded
			/// results.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				global::Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
				if (compound is global::Miberia.Ora.Sql.Ast.OraWithLocalTimeZone)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraWithLocalTimeZone)compound;
					foreach(var m1 in WithOrWithoutKeywordPropMatcher.MultiMatchAtom(cast.WithOrWithoutKeyword, result, ctxt))
					{
						result = m1;
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> e2;
						var Local = cast.Local;
						if (Local.HasValue && LocalPropMatcher.Specified)
						{
							e2 = LocalPropMatcher.Matcher.MultiMatchAtom((Zenletia.Common.AST.Atom)Local.Value, result, ctxt);
						}
						else if (!Local.HasValue && !LocalPropMatcher.Specified)
						{
							e2 = MatchResult.SingleElementSequence(result);
						}
						else
						{
							// Leaves the keyword loop entirely. The Local presence check does not
							// depend on m1, so no keyword alternative could get past it.
							break;
						}
						foreach(var m2 in e2)
						{
							result = m2;
							foreach(var m3 in TimeZonePropMatcher.MultiMatchCompound(cast.TimeZone, result, ctxt))
							{
								result = m3;
								yield return result;
							}
						}
					}
				}
			}

			/// <summary>
			/// Three sub-patterns joined by "&amp;" in matching order: WithOrWithoutKeyword, Local,
			/// TimeZone.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraWithLocalTimeZone _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.WithOrWithoutKeyword` :");
				WithOrWithoutKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Local` :");
				LocalPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TimeZone` :");
				TimeZonePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		#endregion
		}

		public partial class OraWrappedFunctionHeadingMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Optional atom matcher for the node's Or property. It must be specified exactly when
			/// the node has Or.
			/// </summary>
			private OptionMatcher OrPropMatcher;

			/// <summary>
			/// Optional atom matcher for REPLACE, with the same presence rule as Or.
			/// </summary>
			private OptionMatcher REPLACEPropMatcher;

			/// <summary>
			/// Optional atom matcher for EditionableKeyword, with the same presence rule.
			/// </summary>
			private OptionMatcher EditionableKeywordPropMatcher;

			/// <summary>
			/// Required matcher applied to the Name compound after all three optional atoms have
			/// passed.
			/// </summary>
			private IMatcher NamePropMatcher;

			public OraWrappedFunctionHeadingMatcher(OptionMatcher OrPropMatcher, OptionMatcher REPLACEPropMatcher, OptionMatcher EditionableKeywordPropMatcher, IMatcher NamePropMatcher)
			{
				this.OrPropMatcher = OrPropMatcher;
				this.REPLACEPropMatcher = REPLACEPropMatcher;
				this.EditionableKeywordPropMatcher = EditionableKeywordPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
			}

			#region IMatcher

			/// <summary>
			/// Checks Or, REPLACE, EditionableKeyword and then Name, and returns the first failing
			/// partial result. For example, a node with both Or and REPLACE present, checked with
			/// Or specified but REPLACE unspecified, fails at REPLACE, and Name is never matched.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is global::Miberia.Ora.Sql.Ast.OraWrappedFunctionHeading)
				{
					var cast = (global::Miberia.Ora.Sql.Ast.OraWrappedFunctionHeading)compound;
					result = new MatchResult(true);
					IMatchResult partialResult;
					var Or = cast.Or;
					if (Or.HasValue && OrPropMatcher.Specified)
					{
						partialResult = OrPropMatcher.Matcher.MatchAtom((Atom)Or.Value);
					}
					else if (!Or.HasValue && !OrPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else
					{
						partialResult = MatchResult.Fail;
					}
					if(!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
					var REPLACE = cast.REPLACE;
					if (REPLACE.HasValue && REPLACEPropMatcher.Specified)
					{
						partialResult = REPLACEPropMatcher.Matcher.MatchAtom((Atom)REPLACE.Value);
					}
					else if (!REPLACE.HasValue && !REPLACEPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else
					{
						partialResult = MatchResult.Fail;
					}
					if(!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
					var EditionableKeyword = cast.EditionableKeyword;
					if (EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
					{
						partialResult = EditionableKeywordPropMatcher.Matcher.MatchAtom((Atom)EditionableKeyword.Value);
					}
					else if (!EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else
					{
						partialResult = MatchResult.Fail;
					}
					if(!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
					// Name is matched as a compound only after all three optional atoms have
					// agreed with their options.
					partialResult = NamePropMatcher.MatchCompound(cast.Name);
					if(!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

		#endregion
		}
	}
}

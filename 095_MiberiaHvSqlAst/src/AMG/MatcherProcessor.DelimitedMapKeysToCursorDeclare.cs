/*
 * Type matchers that test a compound AST node against a pattern, one class per node type. Each
 * checks the node's type and then hands each of its properties to the sub-matcher it was built
 * with, in a fixed order. Match returns one result: it starts from a success, combines each
 * property's result into it, and stops at the first failing property, returning that failure
 * itself. MultiMatchCompound instead lazily enumerates every way the properties can match, passing
 * the binding from one property's matcher into the next through nested loops, and yields nothing
 * for a node of the wrong type. GenerateMatchinePattern writes a textual form of the same pattern,
 * naming the node type and joining per-property clauses with '&'.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.Hv.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
		public partial class HvDelimitedMapKeysMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// Writes the pattern as three nested parentheses: the outer pair wraps the node type
			/// and its '_' binder, the second wraps the property list, and the third wraps the
			/// single Body clause. For example, if BodyPropMatcher writes X, the text is
			/// (HvDelimitedMapKeys _: ((@`_.Body` :X))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // 1 
				builder.Append("HvDelimitedMapKeys _");
				builder.Append(": ("); // 2
				builder.Append("("); // 3
				builder.Append("@`_.Body` :");
				// The sub-matcher appends straight into the same builder, so its text has to be
				// written between the label and the closing parentheses for the nesting to stay
				// balanced.
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // 3
				builder.Append(")"); // 2
				builder.Append(")"); // 1
			}
		}

		/// <summary>
		/// Matches an HvDelimitedNull node by its Body compound alone; the layout is the same as
		/// for HvDelimitedMapKeys, with only the type name differing.
		/// </summary>
		public class HvDelimitedNullMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private IMatcher BodyPropMatcher;
			public HvDelimitedNullMatcher(IMatcher BodyPropMatcher)
			{
				this.BodyPropMatcher = BodyPropMatcher;
			}

			/// <summary>
			/// Single-result match: a type test, then the Body sub-matcher. On success, the
			/// returned result is a fresh success combined with Body's bindings. On failure, Body's
			/// own failing result is returned as it is, not MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				// The test uses 'is', so an instance of a type derived from HvDelimitedNull also
				// passes.
				if(compound is HvDelimitedNull)
				{
				    IMatchResult bs0;
				    var node = (HvDelimitedNull) compound;
				                result = new MatchResult(true);
				    bs0 = BodyPropMatcher.MatchCompound(node.Body);
				            if (!bs0.Success)
				        return bs0;
				                 result = result.Combine(bs0);
				
				}
				else
				{
				    //Not of the correct type
				      result = MatchResult.Fail;
				
				}
				return result;
			}

						public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// result starts as currBs, so the Body matcher extends the bindings collected so
				// far instead of starting from nothing.
				IMatchResult result = currBs;
				// A node of another type skips this block, so the iterator ends with an empty
				// sequence rather than producing a failed result.
				if(compound is HvDelimitedNull)
				{
				    var node = (HvDelimitedNull) compound;
				    				    foreach(var bs0 in BodyPropMatcher.MultiMatchCompound(node.Body, result, ctxt))
				    {
				        result = bs0;
				        yield return result;
				    }
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // 1 
				builder.Append("HvDelimitedNull _");
				builder.Append(": ("); // 2
				builder.Append("("); // 3
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // 3
				builder.Append(")"); // 2
				builder.Append(")"); // 1
			}
		}

		/// <summary>
		/// Matches HvDelimitedOptionBody on three properties in the order DefinedTerminated,
		/// AsOrBy, Char. The first two are matched as atoms and the last as a compound, through
		/// MatchAtom and MatchCompound respectively.
		/// </summary>
		public class HvDelimitedOptionBodyMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private IMatcher DefinedTerminatedPropMatcher;
			private IMatcher AsOrByPropMatcher;
			private IMatcher CharPropMatcher;
			public HvDelimitedOptionBodyMatcher(IMatcher DefinedTerminatedPropMatcher, IMatcher AsOrByPropMatcher, IMatcher CharPropMatcher)
			{
				this.DefinedTerminatedPropMatcher = DefinedTerminatedPropMatcher;
				this.AsOrByPropMatcher = AsOrByPropMatcher;
				this.CharPropMatcher = CharPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is HvDelimitedOptionBody)
				{
				    IMatchResult bs0;
				    var node = (HvDelimitedOptionBody) compound;
				                result = new MatchResult(true);
				    // The checks short-circuit: if DefinedTerminated fails, AsOrBy and Char are
				    // never tried, and the DefinedTerminated failure is what the caller gets.
				    bs0 = DefinedTerminatedPropMatcher.MatchAtom(node.DefinedTerminated);
				            if (!bs0.Success)
				        return bs0;
				                 result = result.Combine(bs0);
				    bs0 = AsOrByPropMatcher.MatchAtom(node.AsOrBy);
				            if (!bs0.Success)
				        return bs0;
				                 result = result.Combine(bs0);
				    bs0 = CharPropMatcher.MatchCompound(node.Char);
				            if (!bs0.Success)
				        return bs0;
				                 result = result.Combine(bs0);
				
				}
				else
				{
				    //Not of the correct type
				      result = MatchResult.Fail;
				
				}
				return result;
			}

						public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if(compound is HvDelimitedOptionBody)
				{
				    var node = (HvDelimitedOptionBody) compound;
				    				    // The nested loops form a cross product: one result is
				    				    // yielded for each DefinedTerminated match, each AsOrBy
				    				    // match reached from it, and each Char match reached from
				    				    // that. With 2, 1 and 3 alternatives along every branch
				    				    // this yields 6 results, and any level that yields nothing
				    				    // cuts off its branch.
				    				    foreach(var bs0 in DefinedTerminatedPropMatcher.MultiMatchAtom(node.DefinedTerminated, result, ctxt))
				    {
				        result = bs0;
				        // The inner call runs with result just set to bs0, so each inner level
				        // starts from the bindings of the alternative chosen above it.
				        foreach(var bs1 in AsOrByPropMatcher.MultiMatchAtom(node.AsOrBy, result, ctxt))
				        {
				            result = bs1;
				            foreach(var bs2 in CharPropMatcher.MultiMatchCompound(node.Char, result, ctxt))
				            {
				                result = bs2;
				                yield return result;
				            }
				        }
				    }
				}
			}
			/// <summary>
			/// Same outer and property-list parentheses as the one-property matchers. Here the
			/// three property clauses are joined by '&amp;', in the same order that Match checks
			/// them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // 1 
				builder.Append("HvDelimitedOptionBody _");
				builder.Append(": ("); // 2
				builder.Append("("); // 3
				builder.Append("@`_.DefinedTerminated` :");
				DefinedTerminatedPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // 3
				builder.Append("&");
				builder.Append("("); // 3
				builder.Append("@`_.AsOrBy` :");
				AsOrByPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // 3
				builder.Append("&");
				builder.Append("("); // 3
				builder.Append("@`_.Char` :");
				CharPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // 3
				builder.Append(")"); // 2
				builder.Append(")"); // 1
			}
		}

		/// <summary>
		/// Matches an HvEscaped node through its Char compound only.
		/// </summary>
		public class HvEscapedMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private IMatcher CharPropMatcher;
			public HvEscapedMatcher(IMatcher CharPropMatcher)
			{
				this.CharPropMatcher = CharPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is HvEscaped)
				{
				    IMatchResult bs0;
				    var node = (HvEscaped) compound;
				                result = new MatchResult(true);
				    // A Char failure is returned directly, so the caller sees the sub-matcher's
				    // own failure, while a node of the wrong type gets MatchResult.Fail.
				    bs0 = CharPropMatcher.MatchCompound(node.Char);
				            if (!bs0.Success)
				        return bs0;
				                 result = result.Combine(bs0);
				
				}
				else
				{
				    //Not of the correct type
				      result = MatchResult.Fail;
				
				}
				return result;
			}

						public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if(compound is HvEscaped)
				{
				    var node = (HvEscaped) compound;
				    				    foreach(var bs0 in CharPropMatcher.MultiMatchCompound(node.Char, result, ctxt))
				    {
				        result = bs0;
				        yield return result;
				    }
				}
			}
			/// <summary>
			/// Produces (HvEscaped _: ((@`_.Char` :…))), with the Char matcher's text in place of
			/// the dots.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // 1 
				builder.Append("HvEscaped _");
				builder.Append(": ("); // 2
				builder.Append("("); // 3
				builder.Append("@`_.Char` :");
				CharPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // 3
				builder.Append(")"); // 2
				builder.Append(")"); // 1
			}
		}

		/// <summary>
		/// Matches an HvRowFormat node through its RowFormatOption compound.
		/// </summary>
		public class HvRowFormatMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private IMatcher RowFormatOptionPropMatcher;
			public HvRowFormatMatcher(IMatcher RowFormatOptionPropMatcher)
			{
				this.RowFormatOptionPropMatcher = RowFormatOptionPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is HvRowFormat)
				{
				    IMatchResult bs0;
				    var node = (HvRowFormat) compound;
				                result = new MatchResult(true);
				    bs0 = RowFormatOptionPropMatcher.MatchCompound(node.RowFormatOption);
				            if (!bs0.Success)
				        return bs0;
				                 result = result.Combine(bs0);
				
				}
				else
				{
				    //Not of the correct type
				      result = MatchResult.Fail;
				
				}
				return result;
			}

						/// <summary>
						/// As an iterator, this yields each RowFormatOption alternative as soon as
						/// it is produced. A caller that stops enumerating early therefore never
						/// causes later alternatives to be computed.
						/// </summary>
						public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if(compound is HvRowFormat)
				{
				    var node = (HvRowFormat) compound;
				    				    foreach(var bs0 in RowFormatOptionPropMatcher.MultiMatchCompound(node.RowFormatOption, result, ctxt))
				    {
				        result = bs0;
				        yield return result;
				    }
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // 1 
				builder.Append("HvRowFormat _");
				builder.Append(": ("); // 2
				builder.Append("("); // 3
				builder.Append("@`_.RowFormatOption` :");
				RowFormatOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // 3
				builder.Append(")"); // 2
				builder.Append(")"); // 1
			}
		}

		/// <summary>
		/// DelimitedBody holds HvRowFormatDelimitedOption items, so it is matched with an
		/// ISeqMatcher instead of an IMatcher, through Match and MultiMatch rather than
		/// MatchCompound.
		/// </summary>
		public class HvRowFormatDelimitedMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private ISeqMatcher<HvRowFormatDelimitedOption> DelimitedBodyPropMatcher;
			public HvRowFormatDelimitedMatcher(ISeqMatcher<HvRowFormatDelimitedOption> DelimitedBodyPropMatcher)
			{
				this.DelimitedBodyPropMatcher = DelimitedBodyPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is HvRowFormatDelimited)
				{
				    IMatchResult bs0;
				    var node = (HvRowFormatDelimited) compound;
				                result = new MatchResult(true);
				    bs0 = DelimitedBodyPropMatcher.Match(0, node.DelimitedBody);
				            if (!bs0.Success)
				        return bs0;
				                 result = result.Combine(bs0);
				
				}
				else
				{
				    //Not of the correct type
				      result = MatchResult.Fail;
				
				}
				return result;
			}

						public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if(compound is HvRowFormatDelimited)
				{
				    var node = (HvRowFormatDelimited) compound;
				    				    // Each alternative the sequence matcher produces already
				    				    // extends currBs and is yielded unchanged.
				    				    foreach(var bs0 in DelimitedBodyPropMatcher.MultiMatch(0, node.DelimitedBody, result, ctxt))
				    {
				        result = bs0;
				        yield return result;
				    }
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // 1 
				builder.Append("HvRowFormatDelimited _");
				builder.Append(": ("); // 2
				builder.Append("("); // 3
				builder.Append("@`_.DelimitedBody` :");
				DelimitedBodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // 3
				builder.Append(")"); // 2
				builder.Append(")"); // 1
			}
		}

		/// <summary>
		/// SerdeName is always matched. WithSerdeProperties is optional on the node, so its matcher
		/// is an OptionMatcher whose Specified flag says whether the pattern expects the property.
		/// </summary>
		public class HvRowFormatSerdeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private IMatcher SerdeNamePropMatcher;
			private OptionMatcher WithSerdePropertiesPropMatcher;
			public HvRowFormatSerdeMatcher(IMatcher SerdeNamePropMatcher, OptionMatcher WithSerdePropertiesPropMatcher)
			{
				this.SerdeNamePropMatcher = SerdeNamePropMatcher;
				this.WithSerdePropertiesPropMatcher = WithSerdePropertiesPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is HvRowFormatSerde)
				{
				    IMatchResult bs0;
				    var node = (HvRowFormatSerde) compound;
				                result = new MatchResult(true);
				    bs0 = SerdeNamePropMatcher.MatchAtom(node.SerdeName);
				            if (!bs0.Success)
				        return bs0;
				                 result = result.Combine(bs0);
				    // There are three cases. If the node has the property and the pattern
				    // specifies it, the inner matcher decides. If neither has it, the result is a
				    // success with no bindings. If exactly one has it, the match fails; for
				    // example, a node carrying properties against a pattern that leaves them
				    // unspecified fails here.
				    if(node.WithSerdeProperties.HasValue && WithSerdePropertiesPropMatcher.Specified)
				        bs0 = WithSerdePropertiesPropMatcher.Matcher.MatchCompound(node.WithSerdeProperties.Value);
				    else if(!node.WithSerdeProperties.HasValue && !WithSerdePropertiesPropMatcher.Specified)
				        bs0 = new MatchResult(true);
				    else
				        bs0 = MatchResult.Fail;
				            if (!bs0.Success)
				        return bs0;
				                 result = result.Combine(bs0);
				
				}
				else
				{
				    //Not of the correct type
				      result = MatchResult.Fail;
				
				}
				return result;
			}

						public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if(compound is HvRowFormatSerde)
				{
				    var node = (HvRowFormatSerde) compound;
				    				    foreach(var bs0 in SerdeNamePropMatcher.MultiMatchAtom(node.SerdeName, result, ctxt))
				    {
				        result = bs0;
				        IEnumerable<IMatchResult> bss;
				        // Same three cases as in Match. When both are absent, the current binding
				        // passes through as a one-element sequence. On a mismatch, break leaves
				        // the SerdeName loop; the check does not depend on bs0, so no later
				        // SerdeName alternative could pass it anyway, and the sequence ends empty.
				        if(node.WithSerdeProperties.HasValue && WithSerdePropertiesPropMatcher.Specified)
				            bss = WithSerdePropertiesPropMatcher.Matcher.MultiMatchCompound(node.WithSerdeProperties.Value, result, ctxt);
				        else if(!node.WithSerdeProperties.HasValue && !WithSerdePropertiesPropMatcher.Specified)
				            bss = MatchResult.SingleElementSequence(result);
				        else
				            break;
				        foreach(var bs1 in bss)
				        {
				            result = bs1;
				            yield return result;
				        }
				    }
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // 1 
				builder.Append("HvRowFormatSerde _");
				builder.Append(": ("); // 2
				builder.Append("("); // 3
				builder.Append("@`_.SerdeName` :");
				SerdeNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // 3
				builder.Append("&");
				builder.Append("("); // 3
				builder.Append("@`_.WithSerdeProperties` :");
				// The OptionMatcher writes its own clause text. The node's actual
				// WithSerdeProperties value plays no part in the pattern text.
				WithSerdePropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // 3
				builder.Append(")"); // 2
				builder.Append(")"); // 1
			}
		}

		/// <summary>
		/// Matches HvAllocateCursor by CursorName, ProcedureOrResult and LocatorName, all
		/// compounds. They are checked in that order in Match and nested in that order in
		/// MultiMatchCompound.
		/// </summary>
		public class HvAllocateCursorMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private IMatcher CursorNamePropMatcher;
			private IMatcher ProcedureOrResultPropMatcher;
			private IMatcher LocatorNamePropMatcher;
			public HvAllocateCursorMatcher(IMatcher CursorNamePropMatcher, IMatcher ProcedureOrResultPropMatcher, IMatcher LocatorNamePropMatcher)
			{
				this.CursorNamePropMatcher = CursorNamePropMatcher;
				this.ProcedureOrResultPropMatcher = ProcedureOrResultPropMatcher;
				this.LocatorNamePropMatcher = LocatorNamePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is HvAllocateCursor)
				{
				    IMatchResult bs0;
				    var node = (HvAllocateCursor) compound;
				                result = new MatchResult(true);
				    bs0 = CursorNamePropMatcher.MatchCompound(node.CursorName);
				            if (!bs0.Success)
				        return bs0;
				                 result = result.Combine(bs0);
				    bs0 = ProcedureOrResultPropMatcher.MatchCompound(node.ProcedureOrResult);
				            if (!bs0.Success)
				        return bs0;
				                 result = result.Combine(bs0);
				    bs0 = LocatorNamePropMatcher.MatchCompound(node.LocatorName);
				            if (!bs0.Success)
				        return bs0;
				                 result = result.Combine(bs0);
				
				}
				else
				{
				    //Not of the correct type
				      result = MatchResult.Fail;
				
				}
				return result;
			}

						public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if(compound is HvAllocateCursor)
				{
				    var node = (HvAllocateCursor) compound;
				    				    // result is overwritten as the loops go deeper, but each
				    				    // foreach evaluates its argument only when it starts. So
				    				    // when control returns to an outer loop, the inner
				    				    // matchers restart from that loop's own current
				    				    // alternative.
				    				    foreach(var bs0 in CursorNamePropMatcher.MultiMatchCompound(node.CursorName, result, ctxt))
				    {
				        result = bs0;
				        foreach(var bs1 in ProcedureOrResultPropMatcher.MultiMatchCompound(node.ProcedureOrResult, result, ctxt))
				        {
				            result = bs1;
				            foreach(var bs2 in LocatorNamePropMatcher.MultiMatchCompound(node.LocatorName, result, ctxt))
				            {
				                result = bs2;
				                yield return result;
				            }
				        }
				    }
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // 1 
				builder.Append("HvAllocateCursor _");
				builder.Append(": ("); // 2
				builder.Append("("); // 3
				builder.Append("@`_.CursorName` :");
				CursorNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // 3
				builder.Append("&");
				builder.Append("("); // 3
				builder.Append("@`_.ProcedureOrResult` :");
				ProcedureOrResultPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // 3
				builder.Append("&");
				builder.Append("("); // 3
				builder.Append("@`_.LocatorName` :");
				LocatorNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // 3
				builder.Append(")"); // 2
				builder.Append(")"); // 1
			}
		}

		/// <summary>
		/// A leaf matcher: HvAllocateCursorProcedure has no properties to check, so matching is a
		/// pure type test and the constructor takes nothing.
		/// </summary>
		public class HvAllocateCursorProcedureMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			public HvAllocateCursorProcedureMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is HvAllocateCursorProcedure)
				{
				    
				    // No sub-matcher runs, so the success carries no bindings.
				    result = new MatchResult(true);
				
				}
				else
				{
				    //Not of the correct type
				      result = MatchResult.Fail;
				
				}
				return result;
			}

						public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if(compound is HvAllocateCursorProcedure)
				{
				    
				    // Yields the incoming currBs unchanged, exactly once for a matching type and
				    // not at all otherwise, so this leaf neither adds nor removes bindings.
				    yield return result;
				}
				
			}
			/// <summary>
			/// With no properties, the pattern is just the type name and binder in one pair of
			/// parentheses: (HvAllocateCursorProcedure _).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // 1 
				builder.Append("HvAllocateCursorProcedure _");
				builder.Append(")"); // 1
			}
		}

		/// <summary>
		/// The same leaf shape as the procedure matcher, for HvAllocateCursorResult: a type test
		/// only, and it yields currBs unchanged when the type fits.
		/// </summary>
		public class HvAllocateCursorResultMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			public HvAllocateCursorResultMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is HvAllocateCursorResult)
				{
				    
				    result = new MatchResult(true);
				
				}
				else
				{
				    //Not of the correct type
				      result = MatchResult.Fail;
				
				}
				return result;
			}

						public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if(compound is HvAllocateCursorResult)
				{
				    
				    yield return result;
				}
				
			}
			/// <summary>
			/// Produces (HvAllocateCursorResult _), with no property list.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // 1 
				builder.Append("HvAllocateCursorResult _");
				builder.Append(")"); // 1
			}
		}

		public partial class HvCursorDeclareMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// Only CursorName uses a plain IMatcher. The other seven are OptionMatcher instances,
			/// each pairing a Specified flag with an inner Matcher, the pairing that
			/// HvRowFormatSerdeMatcher uses for its optional property.
			/// </summary>
			private OptionMatcher DeclarePropMatcher;
			private IMatcher CursorNamePropMatcher;
			private OptionMatcher CursorPropertiesPropMatcher;
			private OptionMatcher ForPropMatcher;
			private OptionMatcher AsOrIsPropMatcher;
			private OptionMatcher SetQueryOrNamePropMatcher;
			private OptionMatcher ExprPropMatcher;
			private OptionMatcher UpdatabilityClausePropMatcher;
			/// <summary>
			/// Stores the eight sub-matchers one-to-one in the fields of the same names, without
			/// any checks.
			/// </summary>
			public HvCursorDeclareMatcher(OptionMatcher DeclarePropMatcher, IMatcher CursorNamePropMatcher, OptionMatcher CursorPropertiesPropMatcher, OptionMatcher ForPropMatcher, OptionMatcher AsOrIsPropMatcher, OptionMatcher SetQueryOrNamePropMatcher, OptionMatcher ExprPropMatcher, OptionMatcher UpdatabilityClausePropMatcher)
			{
				this.DeclarePropMatcher = DeclarePropMatcher;
				this.CursorNamePropMatcher = CursorNamePropMatcher;
				this.CursorPropertiesPropMatcher = CursorPropertiesPropMatcher;
				this.ForPropMatcher = ForPropMatcher;
				this.AsOrIsPropMatcher = AsOrIsPropMatcher;
				this.SetQueryOrNamePropMatcher = SetQueryOrNamePropMatcher;
				this.ExprPropMatcher = ExprPropMatcher;
				this.UpdatabilityClausePropMatcher = UpdatabilityClausePropMatcher;
			}

		}
	}
}

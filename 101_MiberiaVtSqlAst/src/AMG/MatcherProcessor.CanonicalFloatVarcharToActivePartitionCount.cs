/*
 * Matches SQL type nodes against patterns built from sub-matchers that are passed to each
 * constructor. Every matcher first checks the node's runtime type. It then matches each child
 * property in a fixed order against the matcher for that property. Match returns one result: it
 * folds child results into an initial success with Combine and returns the first failing child
 * result as it is. MultiMatchCompound is an iterator that passes a running state (currBs) through
 * nested loops over each child's alternatives and yields every state that reaches the end. For
 * OptionMatcher properties, a node matches only when the value being present agrees with the
 * matcher being Specified. GenerateMatchinePattern writes a parenthesised text form of the pattern
 * and nests each child matcher's own text inside it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
namespace Miberia.Vt.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class VtCanonicalFloatVarcharTypeMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// This node type has no child properties. A node of the right type yields the incoming
			/// state unchanged, exactly once. Any other node yields nothing, so callers see zero
			/// alternatives rather than a failed result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if ( (compound is VtCanonicalFloatVarcharType) ) {
					var vtCanonicalFloatVarcharType = (VtCanonicalFloatVarcharType)compound;
					yield return result;
				} else {
					yield break;
					
				}
			}
			/// <summary>
			/// Writes only "(VtCanonicalFloatVarcharType _)". No property clause is added because
			/// nothing below the type is constrained.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtCanonicalFloatVarcharType _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches VtComplexTypeDefinition nodes in three stages: a required DataType, an optional
		/// Comma and an optional MaxElements. Both Match and MultiMatchCompound use this same
		/// order.
		/// </summary>
		public class VtComplexTypeDefinitionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matcher for the DataType property. DataType is always matched because it is not
			/// wrapped in an option.
			/// </summary>
			private IMatcher DataTypePropMatcher;
			/// <summary>
			/// Optional matcher for Comma. When it is Specified, its inner Matcher is applied to
			/// the unwrapped value as an atom, not as a compound.
			/// </summary>
			private OptionMatcher CommaPropMatcher;
			/// <summary>
			/// Optional matcher for MaxElements. When it is Specified, its inner Matcher is applied
			/// to the unwrapped value as a compound.
			/// </summary>
			private OptionMatcher MaxElementsPropMatcher;
			public VtComplexTypeDefinitionMatcher(IMatcher DataTypePropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher MaxElementsPropMatcher)
			{
				this.DataTypePropMatcher = DataTypePropMatcher;
				this.CommaPropMatcher = CommaPropMatcher;
				this.MaxElementsPropMatcher = MaxElementsPropMatcher;
			}
			/// <summary>
			/// Checks DataType, then Comma, then MaxElements, and stops at the first child that
			/// fails. The caller gets that child's own failure result, not a generic Fail. Later
			/// children are not evaluated after an earlier failure.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ( (compound is VtComplexTypeDefinition) ) {
					IMatchResult childResult;
					var vtComplexTypeDefinition = (VtComplexTypeDefinition)compound;
					// Starts from a plain success so that each later Combine only adds what a
					// child contributed.
					result = new MatchResult(true);
					childResult = this.DataTypePropMatcher.MatchCompound(vtComplexTypeDefinition.DataType);
					if ( (childResult.Success == false) ) {
						return childResult;
					}
					result = result.Combine(childResult);
					// Presence rule for an optional property. If the node has a Comma and the
					// pattern Specified one, the value is delegated to the inner matcher. If both
					// are absent, the step is a trivial success. Any mismatch fails: for example,
					// a node with a Comma against an unspecified pattern fails, and so does a node
					// without one against a Specified pattern.
					if ( (vtComplexTypeDefinition.Comma.HasValue ) && (this.CommaPropMatcher.Specified ) ) {
						childResult = this.CommaPropMatcher.Matcher.MatchAtom(vtComplexTypeDefinition.Comma.Value);
					} else if ( (vtComplexTypeDefinition.Comma.HasValue == false) && (this.CommaPropMatcher.Specified == false) ) {
						childResult = new MatchResult(true);
					} else {
						childResult = MatchResult.Fail;
					}
					if ( (childResult.Success == false) ) {
						return childResult;
					}
					result = result.Combine(childResult);
					// Same presence rule as Comma. The value here is matched with MatchCompound
					// because MaxElements is a compound.
					if ( (vtComplexTypeDefinition.MaxElements.HasValue ) && (this.MaxElementsPropMatcher.Specified ) ) {
						childResult = this.MaxElementsPropMatcher.Matcher.MatchCompound(vtComplexTypeDefinition.MaxElements.Value);
					} else if ( (vtComplexTypeDefinition.MaxElements.HasValue == false) && (this.MaxElementsPropMatcher.Specified == false) ) {
						childResult = new MatchResult(true);
					} else {
						childResult = MatchResult.Fail;
					}
					if ( (childResult.Success == false) ) {
						return childResult;
					}
					result = result.Combine(childResult);
				} else {
					// A node of any other type fails at once. No child matcher is consulted.
					result = MatchResult.Fail;
					
				}
				return result;
			}
			/// <summary>
			/// Each DataType alternative starts a Comma stage, and each Comma alternative starts a
			/// MaxElements stage. The output is therefore every combination of alternatives. For
			/// example, two DataType states followed by one Comma state and one MaxElements state
			/// each yields two results. Results are produced lazily as the caller enumerates.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if ( (compound is VtComplexTypeDefinition) ) {
					var vtComplexTypeDefinition = (VtComplexTypeDefinition)compound;
					foreach (IMatchResult datatype_intermidiate_bs in DataTypePropMatcher.MultiMatchCompound(vtComplexTypeDefinition.DataType, result, ctxt)){
					// The running state is overwritten at each level so that the next stage starts
					// from the bindings made by the stage before it.
					result = datatype_intermidiate_bs;
					IEnumerable<IMatchResult> comma_bs_gen;
					if ( (vtComplexTypeDefinition.Comma.HasValue ) && (this.CommaPropMatcher.Specified ) ) {
						comma_bs_gen = CommaPropMatcher.Matcher.MultiMatchAtom(vtComplexTypeDefinition.Comma.Value, result, ctxt);
					} else if ( (vtComplexTypeDefinition.Comma.HasValue == false) && (this.CommaPropMatcher.Specified == false) ) {
						// When both Comma sides are absent, the current state becomes the only
						// alternative for the next stage and nothing is added.
						comma_bs_gen = MatchResult.SingleElementSequence(result);
					} else {
						// Breaking out of the DataType loop ends the whole sequence. That is
						// enough here because the mismatch depends only on the node and the
						// matcher, never on the state. Every remaining DataType alternative would
						// hit the same mismatch.
						break;
					}
					foreach (IMatchResult comma_intermidiate_bs in comma_bs_gen){
					result = comma_intermidiate_bs;
					IEnumerable<IMatchResult> maxelements_bs_gen;
					if ( (vtComplexTypeDefinition.MaxElements.HasValue ) && (this.MaxElementsPropMatcher.Specified ) ) {
						maxelements_bs_gen = MaxElementsPropMatcher.Matcher.MultiMatchCompound(vtComplexTypeDefinition.MaxElements.Value, result, ctxt);
					} else if ( (vtComplexTypeDefinition.MaxElements.HasValue == false) && (this.MaxElementsPropMatcher.Specified == false) ) {
						maxelements_bs_gen = MatchResult.SingleElementSequence(result);
					} else {
						// Ends the iterator outright. The MaxElements mismatch, like the Comma
						// one, does not depend on the state, so no later alternative could
						// succeed.
						yield break;
					}
					foreach (IMatchResult maxelements_intermidiate_bs in maxelements_bs_gen){
					result = maxelements_intermidiate_bs;
					yield return result;
					} } }
					
				}
			}
			/// <summary>
			/// Produces "(VtComplexTypeDefinition _: ((@`_.DataType` :…)&amp;(@`_.Comma`
			/// :…)&amp;(@`_.MaxElements` :…)))". Each ellipsis is filled by that property's matcher
			/// writing into the same builder, in the same order that matching uses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtComplexTypeDefinition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				this.DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Comma` :");
				this.CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.MaxElements` :");
				this.MaxElementsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches VtDate nodes. Here TimePrecision is held by a plain IMatcher, so it is always
		/// matched and there is no presence check.
		/// </summary>
		public class VtDateMatcher : BaseTypeMatcher
		{
			private IMatcher TimePrecisionPropMatcher;
			public VtDateMatcher(IMatcher TimePrecisionPropMatcher)
			{
				this.TimePrecisionPropMatcher = TimePrecisionPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ( (compound is VtDate) ) {
					IMatchResult childResult;
					var vtDate = (VtDate)compound;
					result = new MatchResult(true);
					// TimePrecision is passed straight to MatchCompound, so a failing child result
					// goes back to the caller unchanged.
					childResult = this.TimePrecisionPropMatcher.MatchCompound(vtDate.TimePrecision);
					if ( (childResult.Success == false) ) {
						return childResult;
					}
					result = result.Combine(childResult);
				} else {
					result = MatchResult.Fail;
					
				}
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if ( (compound is VtDate) ) {
					var vtDate = (VtDate)compound;
					// Yields each TimePrecision alternative as the final state. If the child
					// yields none, this matcher yields none.
					foreach (IMatchResult timeprecision_intermidiate_bs in TimePrecisionPropMatcher.MultiMatchCompound(vtDate.TimePrecision, result, ctxt)){
					result = timeprecision_intermidiate_bs;
					yield return result;
					}
					
				}
			}
			/// <summary>
			/// Produces "(VtDate _: ((@`_.TimePrecision` :…)))", with the child matcher's text in
			/// place of the ellipsis.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtDate _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TimePrecision` :");
				this.TimePrecisionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches VtLongVarbinaryType nodes, whose only property is an optional Size.
		/// </summary>
		public class VtLongVarbinaryTypeMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Optional matcher for Size. Whether it is Specified must agree with whether the node
			/// has a Size.
			/// </summary>
			private OptionMatcher SizePropMatcher;
			public VtLongVarbinaryTypeMatcher(OptionMatcher SizePropMatcher)
			{
				this.SizePropMatcher = SizePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ( (compound is VtLongVarbinaryType) ) {
					IMatchResult childResult;
					var vtLongVarbinaryType = (VtLongVarbinaryType)compound;
					result = new MatchResult(true);
					// Both present delegates to the inner matcher. Both absent succeeds. Either
					// one alone fails.
					if ( (vtLongVarbinaryType.Size.HasValue ) && (this.SizePropMatcher.Specified ) ) {
						childResult = this.SizePropMatcher.Matcher.MatchCompound(vtLongVarbinaryType.Size.Value);
					} else if ( (vtLongVarbinaryType.Size.HasValue == false) && (this.SizePropMatcher.Specified == false) ) {
						childResult = new MatchResult(true);
					} else {
						childResult = MatchResult.Fail;
					}
					if ( (childResult.Success == false) ) {
						return childResult;
					}
					result = result.Combine(childResult);
				} else {
					result = MatchResult.Fail;
					
				}
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if ( (compound is VtLongVarbinaryType) ) {
					var vtLongVarbinaryType = (VtLongVarbinaryType)compound;
					IEnumerable<IMatchResult> size_bs_gen;
					if ( (vtLongVarbinaryType.Size.HasValue ) && (this.SizePropMatcher.Specified ) ) {
						// When both sides are present, the inner matcher's alternatives become the
						// output, each one starting from the incoming state.
						size_bs_gen = this.SizePropMatcher.Matcher.MultiMatchCompound(vtLongVarbinaryType.Size.Value, result, ctxt);
					} else if ( (vtLongVarbinaryType.Size.HasValue == false) && (this.SizePropMatcher.Specified == false) ) {
						size_bs_gen = MatchResult.SingleElementSequence(result);
					} else {
						// A presence mismatch produces an empty sequence, not a failure value.
						yield break;
					}
					foreach (IMatchResult size_intermidiate_bs in size_bs_gen){
					result = size_intermidiate_bs;
					yield return result;
					}
					
				}
			}
			/// <summary>
			/// Produces "(VtLongVarbinaryType _: ((@`_.Size` :…)))". The OptionMatcher writes its
			/// own text for the ellipsis.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtLongVarbinaryType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Size` :");
				this.SizePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Same shape as the varbinary matcher, but it checks for VtLongVarcharType nodes.
		/// </summary>
		public class VtLongVarcharTypeMatcher : BaseTypeMatcher
		{
			private OptionMatcher SizePropMatcher;
			public VtLongVarcharTypeMatcher(OptionMatcher SizePropMatcher)
			{
				this.SizePropMatcher = SizePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ( (compound is VtLongVarcharType) ) {
					IMatchResult childResult;
					var vtLongVarcharType = (VtLongVarcharType)compound;
					result = new MatchResult(true);
					// Size presence on the node must agree with the matcher being Specified. Any
					// mismatch fails before the inner matcher is used.
					if ( (vtLongVarcharType.Size.HasValue ) && (this.SizePropMatcher.Specified ) ) {
						childResult = this.SizePropMatcher.Matcher.MatchCompound(vtLongVarcharType.Size.Value);
					} else if ( (vtLongVarcharType.Size.HasValue == false) && (this.SizePropMatcher.Specified == false) ) {
						childResult = new MatchResult(true);
					} else {
						childResult = MatchResult.Fail;
					}
					if ( (childResult.Success == false) ) {
						return childResult;
					}
					result = result.Combine(childResult);
				} else {
					result = MatchResult.Fail;
					
				}
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if ( (compound is VtLongVarcharType) ) {
					var vtLongVarcharType = (VtLongVarcharType)compound;
					IEnumerable<IMatchResult> size_bs_gen;
					if ( (vtLongVarcharType.Size.HasValue ) && (this.SizePropMatcher.Specified ) ) {
						size_bs_gen = this.SizePropMatcher.Matcher.MultiMatchCompound(vtLongVarcharType.Size.Value, result, ctxt);
					} else if ( (vtLongVarcharType.Size.HasValue == false) && (this.SizePropMatcher.Specified == false) ) {
						size_bs_gen = MatchResult.SingleElementSequence(result);
					} else {
						// A presence mismatch yields no alternatives.
						yield break;
					}
					foreach (IMatchResult size_intermidiate_bs in size_bs_gen){
					result = size_intermidiate_bs;
					yield return result;
					}
					
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtLongVarcharType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Size` :");
				this.SizePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches VtMapType nodes by giving their KeyValue list of SqlDataType to a sequence
		/// matcher.
		/// </summary>
		public class VtMapTypeMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sequence matcher for the KeyValue elements. It is always called with start index 0.
			/// </summary>
			private ISeqMatcher<SqlDataType> KeyValuePropMatcher;
			public VtMapTypeMatcher(ISeqMatcher<SqlDataType> KeyValuePropMatcher)
			{
				this.KeyValuePropMatcher = KeyValuePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ( (compound is VtMapType) ) {
					IMatchResult childResult;
					var vtMapType = (VtMapType)compound;
					result = new MatchResult(true);
					// Starts the sequence match at the first element. How much of the list has to
					// be consumed is left to the sequence matcher.
					childResult = this.KeyValuePropMatcher.Match(0, vtMapType.KeyValue);
					if ( (childResult.Success == false) ) {
						return childResult;
					}
					result = result.Combine(childResult);
				} else {
					result = MatchResult.Fail;
					
				}
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if ( (compound is VtMapType) ) {
					var vtMapType = (VtMapType)compound;
					// Each alternative from the sequence matcher, begun at index 0 with the
					// current state, is yielded as it comes.
					foreach (IMatchResult keyvalue_intermidiate_bs in KeyValuePropMatcher.MultiMatch(0, vtMapType.KeyValue, result, ctxt)){
					result = keyvalue_intermidiate_bs;
					yield return result;
					}
					
				}
			}
			/// <summary>
			/// Produces "(VtMapType _: ((@`_.KeyValue` :…)))", with the sequence matcher's text
			/// nested inside.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtMapType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.KeyValue` :");
				this.KeyValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches VtRefCursorType nodes on their type alone, because they have no properties to
		/// check.
		/// </summary>
		public class VtRefCursorTypeMatcher : BaseTypeMatcher
		{
			public VtRefCursorTypeMatcher()
			{
			}
			/// <summary>
			/// Success depends only on the runtime type check. The result carries no child
			/// contributions.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ( (compound is VtRefCursorType) ) {
					var vtRefCursorType = (VtRefCursorType)compound;
					result = new MatchResult(true);
				} else {
					result = MatchResult.Fail;
					
				}
				return result;
			}
			/// <summary>
			/// A node of the right type yields the incoming state once. Any other node yields
			/// nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if ( (compound is VtRefCursorType) ) {
					var vtRefCursorType = (VtRefCursorType)compound;
					yield return result;
				} else {
					yield break;
					
				}
			}
			/// <summary>
			/// Writes only "(VtRefCursorType _)".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtRefCursorType _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches VtRowType nodes through a sequence matcher over their ColumnDefinition list.
		/// </summary>
		public class VtRowTypeMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<SqlColumnDefinition> ColumnDefinitionPropMatcher;
			public VtRowTypeMatcher(ISeqMatcher<SqlColumnDefinition> ColumnDefinitionPropMatcher)
			{
				this.ColumnDefinitionPropMatcher = ColumnDefinitionPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ( (compound is VtRowType) ) {
					IMatchResult childResult;
					var vtRowType = (VtRowType)compound;
					result = new MatchResult(true);
					// Runs the sequence matcher from index 0 on ColumnDefinition. Its failure
					// result is returned unchanged.
					childResult = this.ColumnDefinitionPropMatcher.Match(0, vtRowType.ColumnDefinition);
					if ( (childResult.Success == false) ) {
						return childResult;
					}
					result = result.Combine(childResult);
				} else {
					result = MatchResult.Fail;
					
				}
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if ( (compound is VtRowType) ) {
					var vtRowType = (VtRowType)compound;
					// Yields each alternative from the column sequence matcher, begun at index 0
					// with the current state.
					foreach (IMatchResult columndefinition_intermidiate_bs in ColumnDefinitionPropMatcher.MultiMatch(0, vtRowType.ColumnDefinition, result, ctxt)){
					result = columndefinition_intermidiate_bs;
					yield return result;
					}
					
				}
			}
			/// <summary>
			/// Produces "(VtRowType _: ((@`_.ColumnDefinition` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtRowType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ColumnDefinition` :");
				this.ColumnDefinitionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches VtSetType nodes with a required SetDefinition followed by an optional Size.
		/// </summary>
		public class VtSetTypeMatcher : BaseTypeMatcher
		{
			private IMatcher SetDefinitionPropMatcher;
			private OptionMatcher SizePropMatcher;
			public VtSetTypeMatcher(IMatcher SetDefinitionPropMatcher, OptionMatcher SizePropMatcher)
			{
				this.SetDefinitionPropMatcher = SetDefinitionPropMatcher;
				this.SizePropMatcher = SizePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ( (compound is VtSetType) ) {
					IMatchResult childResult;
					var vtSetType = (VtSetType)compound;
					result = new MatchResult(true);
					// SetDefinition is checked first. A failure here returns before Size is looked
					// at.
					childResult = this.SetDefinitionPropMatcher.MatchCompound(vtSetType.SetDefinition);
					if ( (childResult.Success == false) ) {
						return childResult;
					}
					result = result.Combine(childResult);
					// Size follows the presence rule: both present delegates, both absent
					// succeeds, and a mismatch fails.
					if ( (vtSetType.Size.HasValue ) && (this.SizePropMatcher.Specified ) ) {
						childResult = this.SizePropMatcher.Matcher.MatchCompound(vtSetType.Size.Value);
					} else if ( (vtSetType.Size.HasValue == false) && (this.SizePropMatcher.Specified == false) ) {
						childResult = new MatchResult(true);
					} else {
						childResult = MatchResult.Fail;
					}
					if ( (childResult.Success == false) ) {
						return childResult;
					}
					result = result.Combine(childResult);
				} else {
					result = MatchResult.Fail;
					
				}
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if ( (compound is VtSetType) ) {
					var vtSetType = (VtSetType)compound;
					// Each SetDefinition alternative feeds the Size stage. The results are every
					// SetDefinition state extended by each of its Size alternatives.
					foreach (IMatchResult setdefinition_intermidiate_bs in SetDefinitionPropMatcher.MultiMatchCompound(vtSetType.SetDefinition, result, ctxt)){
					result = setdefinition_intermidiate_bs;
					IEnumerable<IMatchResult> size_bs_gen;
					if ( (vtSetType.Size.HasValue ) && (this.SizePropMatcher.Specified ) ) {
						size_bs_gen = this.SizePropMatcher.Matcher.MultiMatchCompound(vtSetType.Size.Value, result, ctxt);
					} else if ( (vtSetType.Size.HasValue == false) && (this.SizePropMatcher.Specified == false) ) {
						size_bs_gen = MatchResult.SingleElementSequence(result);
					} else {
						// Leaves the outer loop and so ends the sequence. The Size mismatch does
						// not depend on the state, so every other SetDefinition alternative would
						// fail the same way.
						break;
					}
					foreach (IMatchResult size_intermidiate_bs in size_bs_gen){
					result = size_intermidiate_bs;
					yield return result;
					} }
					
				}
			}
			/// <summary>
			/// Produces "(VtSetType _: ((@`_.SetDefinition` :…)&amp;(@`_.Size` :…)))", with the two
			/// property clauses joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtSetType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SetDefinition` :");
				this.SetDefinitionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Size` :");
				this.SizePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches VtSmallDateTime nodes. Unlike VtDate, TimePrecision here is optional and goes
		/// through an OptionMatcher.
		/// </summary>
		public class VtSmallDateTimeMatcher : BaseTypeMatcher
		{
			private OptionMatcher TimePrecisionPropMatcher;
			public VtSmallDateTimeMatcher(OptionMatcher TimePrecisionPropMatcher)
			{
				this.TimePrecisionPropMatcher = TimePrecisionPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ( (compound is VtSmallDateTime) ) {
					IMatchResult childResult;
					var vtSmallDateTime = (VtSmallDateTime)compound;
					result = new MatchResult(true);
					// Both present delegates to the inner matcher. Both absent succeeds. For
					// example, a node with no precision against a Specified pattern fails.
					if ( (vtSmallDateTime.TimePrecision.HasValue ) && (this.TimePrecisionPropMatcher.Specified ) ) {
						childResult = this.TimePrecisionPropMatcher.Matcher.MatchCompound(vtSmallDateTime.TimePrecision.Value);
					} else if ( (vtSmallDateTime.TimePrecision.HasValue == false) && (this.TimePrecisionPropMatcher.Specified == false) ) {
						childResult = new MatchResult(true);
					} else {
						childResult = MatchResult.Fail;
					}
					if ( (childResult.Success == false) ) {
						return childResult;
					}
					result = result.Combine(childResult);
				} else {
					result = MatchResult.Fail;
					
				}
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if ( (compound is VtSmallDateTime) ) {
					var vtSmallDateTime = (VtSmallDateTime)compound;
					IEnumerable<IMatchResult> timeprecision_bs_gen;
					if ( (vtSmallDateTime.TimePrecision.HasValue ) && (this.TimePrecisionPropMatcher.Specified ) ) {
						timeprecision_bs_gen = this.TimePrecisionPropMatcher.Matcher.MultiMatchCompound(vtSmallDateTime.TimePrecision.Value, result, ctxt);
					} else if ( (vtSmallDateTime.TimePrecision.HasValue == false) && (this.TimePrecisionPropMatcher.Specified == false) ) {
						timeprecision_bs_gen = MatchResult.SingleElementSequence(result);
					} else {
						// A presence mismatch ends the iterator with no alternatives.
						yield break;
					}
					foreach (IMatchResult timeprecision_intermidiate_bs in timeprecision_bs_gen){
					result = timeprecision_intermidiate_bs;
					yield return result;
					}
					
				}
			}
			/// <summary>
			/// Produces "(VtSmallDateTime _: ((@`_.TimePrecision` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtSmallDateTime _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TimePrecision` :");
				this.TimePrecisionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches VtTimezone nodes on their type alone, because they have no child properties.
		/// </summary>
		public class VtTimezoneMatcher : BaseTypeMatcher
		{
			public VtTimezoneMatcher()
			{
			}
			/// <summary>
			/// Success depends only on the runtime type of the node.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ( (compound is VtTimezone) ) {
					var vtTimezone = (VtTimezone)compound;
					result = new MatchResult(true);
				} else {
					result = MatchResult.Fail;
					
				}
				return result;
			}
			/// <summary>
			/// A node of the right type yields the incoming state once. Any other node yields
			/// nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if ( (compound is VtTimezone) ) {
					var vtTimezone = (VtTimezone)compound;
					yield return result;
				} else {
					yield break;
					
				}
			}
			/// <summary>
			/// Writes only "(VtTimezone _)".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtTimezone _");
				builder.Append(")");
			}
		}
		public partial class VtActivePartitionCountExprMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matcher for the IntegerValue property. The constructor sets it once.
			/// </summary>
			private IMatcher IntegerValuePropMatcher;
			public VtActivePartitionCountExprMatcher(IMatcher IntegerValuePropMatcher)
			{
				this.IntegerValuePropMatcher = IntegerValuePropMatcher;
			}
		}
	}
}

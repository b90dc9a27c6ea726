/*
 * Matchers for T-SQL hint nodes, each testing whether an AST compound has one node type and then
 * checking that node's properties, in declaration order, with child matchers passed to its
 * constructor. Match gives a single result: it stops at the first property that fails and returns
 * that failure, or folds every success into a fresh successful result. MultiMatchCompound lazily
 * enumerates every alternative result, starting from the caller's state and feeding each
 * property's alternatives into the next property's matcher. GenerateMatchinePattern writes a text
 * form of the pattern by nesting each child matcher's own text under the property path it checks.
 */
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast.AMG {

	public abstract partial class MatcherProcessor : BaseMatcherProcessor{
	
		public partial class TSqlNoExpandValueMatcher : BaseTypeMatcher{
			
			/// <summary>
			/// The type test runs first, then Comma, then IndexHint; a node of any other type fails
			/// without touching the child matchers.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is TSqlNoExpandValue) {
				var mee = (TSqlNoExpandValue)compound;
				IMatchResult br, res;
				res = new MatchResult(true);
				// The optional Comma matches only when presence agrees: token present and matcher
				// specified lets the inner matcher decide, both absent succeeds, and one without
				// the other fails. For example, a node with no comma against a pattern that
				// specifies one fails here, before IndexHint is checked.
				if (mee.Comma.HasValue && CommaPropMatcher.Specified) {
					br = CommaPropMatcher.Matcher.MatchAtom(mee.Comma.Value);
				}
				else if (!mee.Comma.HasValue && !CommaPropMatcher.Specified) {
					br = new MatchResult(true);
				}
				else {
					br = MatchResult.Fail;
				}
				// On failure the property's own result is returned rather than the accumulated
				// one, so the caller sees the failing result itself.
				if (!br.Success) return br;
				res = res.Combine(br);
				// IndexHint is a compound, so it goes through MatchCompound rather than MatchAtom
				// as the comma token does.
				br = IndexHintPropMatcher.MatchCompound(mee.IndexHint);
				if (!br.Success) return br;
				res = res.Combine(br);
				return res;
				}
				else return MatchResult.Fail;
			}
			
			/// <summary>
			/// Yields the product of all alternatives that survive every property, each built on
			/// currBs; a node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is TSqlNoExpandValue) {
			var mee = (TSqlNoExpandValue)compound;
			IEnumerable<IMatchResult> commaResults;
			if (mee.Comma.HasValue && CommaPropMatcher.Specified) {
				commaResults = CommaPropMatcher.Matcher.MultiMatchAtom(mee.Comma.Value, bs, ctxt);
			}
			else if (!mee.Comma.HasValue && !CommaPropMatcher.Specified) {
				// With both absent the current state passes through as one alternative, so the
				// IndexHint step still runs exactly once.
				commaResults = MatchResult.SingleElementSequence(bs);
			}
			else yield break;
			foreach (var tmp in commaResults) {
				bs = tmp;
				// IndexHint is matched once for each Comma alternative, from that alternative's
				// state; if Comma yields 2 alternatives and IndexHint yields 1 for each, 2 results
				// come out.
				foreach (var tmp2 in IndexHintPropMatcher.MultiMatchCompound(mee.IndexHint, bs, ctxt)) {
					bs = tmp2;
					yield return bs;
				}
			}
			}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
				builder.Append("(");
				builder.Append("TSqlNoExpandValue _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Comma` :");
				CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IndexHint` :");
				IndexHintPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches TSqlStandAloneTableHint nodes by their single atom property Hint.
		/// </summary>
		public class TSqlStandAloneTableHintMatcher : BaseTypeMatcher{
			private global::Zenletia.Common.Tools.Matching.IMatcher HintPropMatcher;
			
			public TSqlStandAloneTableHintMatcher(global::Zenletia.Common.Tools.Matching.IMatcher HintPropMatcher) {
				this.HintPropMatcher = HintPropMatcher;
			}
			
			/// <summary>
			/// Succeeds exactly when the node has this type and HintPropMatcher accepts the Hint
			/// atom; the result is that success combined onto a fresh successful result.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is TSqlStandAloneTableHint) {
				var mee = (TSqlStandAloneTableHint)compound;
				IMatchResult br, res;
				res = new MatchResult(true);
				br = HintPropMatcher.MatchAtom(mee.Hint);
				if (!br.Success) return br;
				res = res.Combine(br);
				return res;
				}
				else return MatchResult.Fail;
			}
			
			/// <summary>
			/// Yields one result per alternative that HintPropMatcher produces from currBs, and
			/// nothing for a node of another type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is TSqlStandAloneTableHint) {
			var mee = (TSqlStandAloneTableHint)compound;
			foreach (var tmp in HintPropMatcher.MultiMatchAtom(mee.Hint, bs, ctxt)) {
				bs = tmp;
				yield return bs;
			}
			}
			}
			
			/// <summary>
			/// Produces "(TSqlStandAloneTableHint _: ((@`_.Hint` :H)))", where H is the Hint
			/// matcher's text.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
				builder.Append("(");
				builder.Append("TSqlStandAloneTableHint _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Hint` :");
				HintPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Same single-property shape as the stand-alone table hint matcher, applied to the Keyword
		/// atom of TSqlGroupHint.
		/// </summary>
		public class TSqlGroupHintMatcher : BaseTypeMatcher{
			private global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
			
			public TSqlGroupHintMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher) {
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			
			/// <summary>
			/// Fails for other node types; otherwise the outcome is whatever KeywordPropMatcher
			/// says about the Keyword atom.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is TSqlGroupHint) {
				var mee = (TSqlGroupHint)compound;
				IMatchResult br, res;
				res = new MatchResult(true);
				br = KeywordPropMatcher.MatchAtom(mee.Keyword);
				if (!br.Success) return br;
				res = res.Combine(br);
				return res;
				}
				else return MatchResult.Fail;
			}
			
			/// <summary>
			/// Each Keyword alternative built from currBs is yielded as is; no further properties
			/// follow.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is TSqlGroupHint) {
			var mee = (TSqlGroupHint)compound;
			foreach (var tmp in KeywordPropMatcher.MultiMatchAtom(mee.Keyword, bs, ctxt)) {
				bs = tmp;
				yield return bs;
			}
			}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
				builder.Append("(");
				builder.Append("TSqlGroupHint _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches TSqlNameExprQueryHint by its Value property, which is a compound and so is
		/// matched with MatchCompound.
		/// </summary>
		public class TSqlNameExprQueryHintMatcher : BaseTypeMatcher{
			private global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;
			
			public TSqlNameExprQueryHintMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher) {
				this.ValuePropMatcher = ValuePropMatcher;
			}
			
			/// <summary>
			/// A failing Value result is returned unchanged; a success is combined onto a fresh
			/// successful result.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is TSqlNameExprQueryHint) {
				var mee = (TSqlNameExprQueryHint)compound;
				IMatchResult br, res;
				res = new MatchResult(true);
				br = ValuePropMatcher.MatchCompound(mee.Value);
				if (!br.Success) return br;
				res = res.Combine(br);
				return res;
				}
				else return MatchResult.Fail;
			}
			
			/// <summary>
			/// Passes currBs and the context straight to the Value matcher and re-yields each
			/// alternative it produces.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is TSqlNameExprQueryHint) {
			var mee = (TSqlNameExprQueryHint)compound;
			foreach (var tmp in ValuePropMatcher.MultiMatchCompound(mee.Value, bs, ctxt)) {
				bs = tmp;
				yield return bs;
			}
			}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
				builder.Append("(");
				builder.Append("TSqlNameExprQueryHint _");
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
		/// Matches TSqlOptimizeForQueryHint by its compound property Unknown.
		/// </summary>
		public class TSqlOptimizeForQueryHintMatcher : BaseTypeMatcher{
			private global::Zenletia.Common.Tools.Matching.IMatcher UnknownPropMatcher;
			
			public TSqlOptimizeForQueryHintMatcher(global::Zenletia.Common.Tools.Matching.IMatcher UnknownPropMatcher) {
				this.UnknownPropMatcher = UnknownPropMatcher;
			}
			
			/// <summary>
			/// Same flow as the other single-property matchers: type test, one MatchCompound call,
			/// and the failure returned or the success combined.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is TSqlOptimizeForQueryHint) {
				var mee = (TSqlOptimizeForQueryHint)compound;
				IMatchResult br, res;
				res = new MatchResult(true);
				br = UnknownPropMatcher.MatchCompound(mee.Unknown);
				if (!br.Success) return br;
				res = res.Combine(br);
				return res;
				}
				else return MatchResult.Fail;
			}
			
			/// <summary>
			/// Alternatives for Unknown are yielded one by one, each built on currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is TSqlOptimizeForQueryHint) {
			var mee = (TSqlOptimizeForQueryHint)compound;
			foreach (var tmp in UnknownPropMatcher.MultiMatchCompound(mee.Unknown, bs, ctxt)) {
				bs = tmp;
				yield return bs;
			}
			}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
				builder.Append("(");
				builder.Append("TSqlOptimizeForQueryHint _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Unknown` :");
				UnknownPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// TSqlOptimizeForUnknown has no properties here, so the type test alone decides the match.
		/// </summary>
		public class TSqlOptimizeForUnknownMatcher : BaseTypeMatcher{
				
			/// <summary>
			/// Any node of this type succeeds with a fresh success result; anything else fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is TSqlOptimizeForUnknown) {
				var mee = (TSqlOptimizeForUnknown)compound;
				IMatchResult res;
				res = new MatchResult(true);
				return res;
				}
				else return MatchResult.Fail;
			}
			
			/// <summary>
			/// Yields currBs exactly once for a matching node, so the binding state passes through
			/// unchanged; other types give an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is TSqlOptimizeForUnknown) {
			var mee = (TSqlOptimizeForUnknown)compound;
			yield return bs;

			}
			else yield break;
			}
			
			/// <summary>
			/// Writes only "(TSqlOptimizeForUnknown _)", with no property clause, since there is
			/// nothing to check.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
				builder.Append("(");
				builder.Append("TSqlOptimizeForUnknown _");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// VariableItem is a sequence, so its matcher is an ISeqMatcher typed on the item node
		/// rather than a plain IMatcher.
		/// </summary>
		public class TSqlOptimizeForVariableMatcher : BaseTypeMatcher{
			private global::Zenletia.Common.Tools.Matching.ISeqMatcher<TSqlOptimizeForVariableItem> VariableItemPropMatcher;
			
			public TSqlOptimizeForVariableMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<TSqlOptimizeForVariableItem> VariableItemPropMatcher) {
				this.VariableItemPropMatcher = VariableItemPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound) {
				if (compound is TSqlOptimizeForVariable) {
				var mee = (TSqlOptimizeForVariable)compound;
				IMatchResult br, res;
				res = new MatchResult(true);
				// The whole VariableItem sequence goes to the sequence matcher with 0 as the first
				// argument; how the items are consumed is decided by that matcher.
				br = VariableItemPropMatcher.Match(0, mee.VariableItem);
				if (!br.Success) return br;
				res = res.Combine(br);
				return res;
				}
				else return MatchResult.Fail;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is TSqlOptimizeForVariable) {
			var mee = (TSqlOptimizeForVariable)compound;
			// Same 0 argument as in Match; every alternative the sequence matcher yields from
			// currBs is passed on.
			foreach (var tmp in VariableItemPropMatcher.MultiMatch(0, mee.VariableItem, bs, ctxt)) {
				bs = tmp;
				yield return bs;
			}
			}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
				builder.Append("(");
				builder.Append("TSqlOptimizeForVariable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.VariableItem` :");
				VariableItemPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches one OPTIMIZE FOR item: Variable, a compound, then Equal, an optional atom, then
		/// Value, a choice between two compound alternatives, checked in that order.
		/// </summary>
		public class TSqlOptimizeForVariableItemMatcher : BaseTypeMatcher{
			private global::Zenletia.Common.Tools.Matching.IMatcher VariablePropMatcher;
			/// <summary>
			/// Provides the Specified flag and the inner Matcher used only when the Equal token is
			/// present.
			/// </summary>
			private global::Zenletia.Common.Tools.Matching.OptionMatcher EqualPropMatcher;
			/// <summary>
			/// Its Kind selects which alternative of Value the pattern expects.
			/// </summary>
			private global::Zenletia.Common.Tools.Matching.ChoiceMatcher ValuePropMatcher;
			
			public TSqlOptimizeForVariableItemMatcher(global::Zenletia.Common.Tools.Matching.IMatcher VariablePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EqualPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher ValuePropMatcher) {
				this.VariablePropMatcher = VariablePropMatcher;
				this.EqualPropMatcher = EqualPropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound) {
				if (compound is TSqlOptimizeForVariableItem) {
				var mee = (TSqlOptimizeForVariableItem)compound;
				IMatchResult br, res;
				res = new MatchResult(true);
				br = VariablePropMatcher.MatchCompound(mee.Variable);
				if (!br.Success) return br;
				res = res.Combine(br);
				// Equal follows the same presence rule as the optional comma in the other
				// matchers: both present defers to the inner matcher, both absent succeeds, a
				// mismatch fails.
				if (mee.Equal.HasValue && EqualPropMatcher.Specified) {
					br = EqualPropMatcher.Matcher.MatchAtom(mee.Equal.Value);
				}
				else if (!mee.Equal.HasValue && !EqualPropMatcher.Specified) {
					br = new MatchResult(true);
				}
				else {
					br = MatchResult.Fail;
				}
				if (!br.Success) return br;
				res = res.Combine(br);
				// Kinds must agree first; then kind 1 matches Value1 and kind 2 matches Value2.
				// For example, a node of kind 2 against a matcher of kind 1 fails without calling
				// the inner matcher, and a kind other than 1 or 2 fails even when both kinds
				// agree.
				if (mee.Value.Kind==ValuePropMatcher.Kind) {
					if (mee.Value.Kind==1) {
						br = ValuePropMatcher.Matcher.MatchCompound(mee.Value.Value1);
					}
					else if (mee.Value.Kind==2) {
						br = ValuePropMatcher.Matcher.MatchCompound(mee.Value.Value2);
					}
					else {
						br = MatchResult.Fail;
					}
				}
				else {
					br = MatchResult.Fail;
				}
				if (!br.Success) return br;
				res = res.Combine(br);
				return res;
				}
				else return MatchResult.Fail;
			}
			
			/// <summary>
			/// Three nested loops thread the state through Variable, then Equal, then Value, so
			/// every result carries one alternative from each property.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is TSqlOptimizeForVariableItem) {
			var mee = (TSqlOptimizeForVariableItem)compound;
			foreach (var tmp in VariablePropMatcher.MultiMatchCompound(mee.Variable, bs, ctxt)) {
				bs = tmp;
				IEnumerable<IMatchResult> equalResults;
				if (mee.Equal.HasValue && EqualPropMatcher.Specified) {
					equalResults = EqualPropMatcher.Matcher.MultiMatchAtom(mee.Equal.Value, bs, ctxt);
				}
				else if (!mee.Equal.HasValue && !EqualPropMatcher.Specified) {
					equalResults = MatchResult.SingleElementSequence(bs);
				}
				else yield break;
				foreach (var tmp2 in equalResults) {
					bs = tmp2;
					IEnumerable<IMatchResult> valueResults;
					// Uses the same kind rule as Match; a kind mismatch or a kind other than 1 or
					// 2 ends the enumeration.
					if (mee.Value.Kind==ValuePropMatcher.Kind) {
						if (mee.Value.Kind==1) {
							valueResults = ValuePropMatcher.Matcher.MultiMatchCompound(mee.Value.Value1, bs, ctxt);
						}
						else if (mee.Value.Kind==2) {
							valueResults = ValuePropMatcher.Matcher.MultiMatchCompound(mee.Value.Value2, bs, ctxt);
						}
						else yield break;
					}
					else yield break;
					foreach (var tmp3 in valueResults) {
						bs = tmp3;
						yield return bs;
					}
				}
			}
			}
			}
			
			/// <summary>
			/// Writes the three property clauses in the order they are matched, joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
				builder.Append("(");
				builder.Append("TSqlOptimizeForVariableItem _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Variable` :");
				VariablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Equal` :");
				EqualPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches TSqlTableQueryHint by ExposedObjectName, then the optional Comma, then
		/// TableHintSequence.
		/// </summary>
		public class TSqlTableQueryHintMatcher : BaseTypeMatcher{
			private global::Zenletia.Common.Tools.Matching.IMatcher ExposedObjectNamePropMatcher;
			private global::Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;
			private global::Zenletia.Common.Tools.Matching.ISeqMatcher<TSqlTableHint> TableHintSequencePropMatcher;
			
			public TSqlTableQueryHintMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExposedObjectNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<TSqlTableHint> TableHintSequencePropMatcher) {
				this.ExposedObjectNamePropMatcher = ExposedObjectNamePropMatcher;
				this.CommaPropMatcher = CommaPropMatcher;
				this.TableHintSequencePropMatcher = TableHintSequencePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound) {
				if (compound is TSqlTableQueryHint) {
				var mee = (TSqlTableQueryHint)compound;
				IMatchResult br, res;
				res = new MatchResult(true);
				// The name is checked first, so a failing name is returned before the comma or the
				// hint sequence is looked at.
				br = ExposedObjectNamePropMatcher.MatchCompound(mee.ExposedObjectName);
				if (!br.Success) return br;
				res = res.Combine(br);
				// Comma presence must agree with the matcher's Specified flag, exactly as in the
				// no-expand matcher.
				if (mee.Comma.HasValue && CommaPropMatcher.Specified) {
					br = CommaPropMatcher.Matcher.MatchAtom(mee.Comma.Value);
				}
				else if (!mee.Comma.HasValue && !CommaPropMatcher.Specified) {
					br = new MatchResult(true);
				}
				else {
					br = MatchResult.Fail;
				}
				if (!br.Success) return br;
				res = res.Combine(br);
				// The hint sequence goes whole to the sequence matcher, again with 0 as the first
				// argument.
				br = TableHintSequencePropMatcher.Match(0, mee.TableHintSequence);
				if (!br.Success) return br;
				res = res.Combine(br);
				return res;
				}
				else return MatchResult.Fail;
			}
			
			/// <summary>
			/// Yields the product of alternatives across name, comma and hint sequence, each level
			/// starting from the state the previous level produced.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is TSqlTableQueryHint) {
			var mee = (TSqlTableQueryHint)compound;
			foreach (var tmp in ExposedObjectNamePropMatcher.MultiMatchCompound(mee.ExposedObjectName, bs, ctxt)) {
				bs = tmp;
				IEnumerable<IMatchResult> commaResults;
				if (mee.Comma.HasValue && CommaPropMatcher.Specified) {
					commaResults = CommaPropMatcher.Matcher.MultiMatchAtom(mee.Comma.Value, bs, ctxt);
				}
				else if (!mee.Comma.HasValue && !CommaPropMatcher.Specified) {
					commaResults = MatchResult.SingleElementSequence(bs);
				}
				else yield break;
				foreach (var tmp2 in commaResults) {
					bs = tmp2;
					foreach (var tmp3 in TableHintSequencePropMatcher.MultiMatch(0, mee.TableHintSequence, bs, ctxt)) {
						bs = tmp3;
						yield return bs;
					}
				}
			}
			}
			}
			
			/// <summary>
			/// Output has the form "(TSqlTableQueryHint _: ((@`_.ExposedObjectName`
			/// :N)&amp;(@`_.Comma` :C)&amp;(@`_.TableHintSequence` :S)))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
				builder.Append("(");
				builder.Append("TSqlTableQueryHint _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ExposedObjectName` :");
				ExposedObjectNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Comma` :");
				CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TableHintSequence` :");
				TableHintSequencePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class TSqlUnionJoinHintMatcher : BaseTypeMatcher{
			/// <summary>
			/// The two keyword atoms of TSqlUnionJoinHint are matched by separate child matchers,
			/// in order.
			/// </summary>
			private global::Zenletia.Common.Tools.Matching.IMatcher FirstKeywordPropMatcher;
			private global::Zenletia.Common.Tools.Matching.IMatcher SecondKeywordPropMatcher;
			
			public TSqlUnionJoinHintMatcher(global::Zenletia.Common.Tools.Matching.IMatcher FirstKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher SecondKeywordPropMatcher) {
				this.FirstKeywordPropMatcher = FirstKeywordPropMatcher;
				this.SecondKeywordPropMatcher = SecondKeywordPropMatcher;
			}
			
			/// <summary>
			/// Both keywords must match; a failing FirstKeyword returns its result without
			/// SecondKeyword being checked.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is TSqlUnionJoinHint) {
				var mee = (TSqlUnionJoinHint)compound;
				IMatchResult br, res;
				res = new MatchResult(true);
				br = FirstKeywordPropMatcher.MatchAtom(mee.FirstKeyword);
				if (!br.Success) return br;
				res = res.Combine(br);
				br = SecondKeywordPropMatcher.MatchAtom(mee.SecondKeyword);
				if (!br.Success) return br;
				res = res.Combine(br);
				return res;
				}
				else return MatchResult.Fail;
			}
		}
	
	}
}

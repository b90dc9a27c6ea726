/*
 * Builds structural matchers for several Python AST node kinds: comprehensions, lists, sets,
 * tuples, SQL literals, string literals and maybe-patterns. Each matcher class shown with a
 * `Match` first checks the node's runtime type. It then checks the node's child properties in a
 * fixed order, returns the first failing child result, and otherwise folds every child result into
 * one accumulated result with `Combine`. `MultiMatchCompound` is the lazy, multi-solution form: it
 * nests one `foreach` per property so that each child enumeration starts from the result produced
 * by the previous one. Optional properties go through an `OptionMatcher` with a three-way rule:
 * value present and matcher specified delegates, both absent succeeds, and any mismatch fails.
 * `GenerateMatchinePattern` writes a textual pattern whose nesting mirrors the property order.
 */
namespace Snowflake.SnowConvert.Python.AST.AMG;

using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;


public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	public partial class PyDictCompMatcher : BaseTypeMatcher {
		/// <summary>
		/// Writes `(PyDictComp _: ((@`_.Kvpair` :K)&amp;(@`_.ForIfClauses` :F)))`, where K and F
		/// are whatever the two property matchers append at those points, so the order of these
		/// appends fixes where each child pattern lands.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
		// The outer parenthesis opened here is closed by the last append, so every append in
		// between must keep the parentheses balanced.
		builder.Append("(");
		builder.Append("PyDictComp _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.Kvpair` :");
		this.KvpairPropMatcher.GenerateMatchinePattern(builder);
		// `&` joins two property clauses; matchers with a single property, such as the list or set
		// ones, write no separator.
		builder.Append(")"); builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.ForIfClauses` :");
		this.ForIfClausesPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
 builder.Append(")");
 builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a `PyListComp` node by checking its `NamedExpr` and then its `ForIfClauses` with the
	/// two matchers given to the constructor.
	/// </summary>
	public class PyListCompMatcher : BaseTypeMatcher {
		IMatcher NamedExprPropMatcher;
		IMatcher ForIfClausesPropMatcher;
		public PyListCompMatcher(IMatcher NamedExprPropMatcher, IMatcher ForIfClausesPropMatcher)
		{
		this.NamedExprPropMatcher = NamedExprPropMatcher;
		this.ForIfClausesPropMatcher = ForIfClausesPropMatcher;
		}
		/// <summary>
		/// Returns `MatchResult.Fail` for any other node type. On a child failure it returns that
		/// child's own result rather than `Fail`, and it never checks `ForIfClauses` when
		/// `NamedExpr` has already failed.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			 if (compound is PyListComp compound2 ){
			IMatchResult innerResult;
		// Seeds the accumulation with a successful result so that `Combine` has something to fold
		// the first child into.
		result = new MatchResult(true);
			innerResult = NamedExprPropMatcher.MatchCompound(compound2.NamedExpr);
			if (!innerResult.Success) {
				return innerResult;
			}
			// Only reached on success, so the accumulated result stays successful until a child
			// fails.
			result = result.Combine(innerResult);
			innerResult = ForIfClausesPropMatcher.MatchCompound(compound2.ForIfClauses);
			if (!innerResult.Success) {
				return innerResult;
			}
			result = result.Combine(innerResult);
			}
			else{
			result = MatchResult.Fail;
			}
			return result;
		}
		/// <summary>
		/// Yields nothing when the node is another type. For example, if `NamedExpr` yields 2
		/// results and `ForIfClauses` yields 3 for each of them, the caller receives 6 results,
		/// produced lazily as it enumerates.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		var result = currBs;
		if (compound is PyListComp compound2) {
			// Starts from `currBs`, so results already built by outer matchers flow into the
			// children.
			foreach (var result0 in (NamedExprPropMatcher.MultiMatchCompound(compound2.NamedExpr, result, ctxt))) {
				// Reset at the top of every outer iteration, so each inner enumeration starts from
				// the current `NamedExpr` outcome and not from the last inner value.
				result = result0;
				foreach (var result1 in (ForIfClausesPropMatcher.MultiMatchCompound(compound2.ForIfClauses, result, ctxt))) {
					result = result1;
				yield return result;
				}
			}
		}
		}
		/// <summary>
		/// Same shape as the dict-comprehension pattern, with `NamedExpr` as the first property.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
		builder.Append("(");
		builder.Append("PyListComp _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.NamedExpr` :");
		this.NamedExprPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")"); builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.ForIfClauses` :");
		this.ForIfClausesPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
 builder.Append(")");
 builder.Append(")");
		}
	}
	/// <summary>
	/// Same algorithm as the list-comprehension matcher, but it accepts only `PySetComp` nodes.
	/// </summary>
	public class PySetCompMatcher : BaseTypeMatcher {
		IMatcher NamedExprPropMatcher;
		IMatcher ForIfClausesPropMatcher;
		public PySetCompMatcher(IMatcher NamedExprPropMatcher, IMatcher ForIfClausesPropMatcher)
		{
		this.NamedExprPropMatcher = NamedExprPropMatcher;
		this.ForIfClausesPropMatcher = ForIfClausesPropMatcher;
		}
		/// <summary>
		/// Same checks as the list-comprehension `Match`: type test first, then `NamedExpr`, then
		/// `ForIfClauses`, stopping at the first failure.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			 if (compound is PySetComp compound2 ){
			IMatchResult innerResult;
		result = new MatchResult(true);
			innerResult = NamedExprPropMatcher.MatchCompound(compound2.NamedExpr);
			if (!innerResult.Success) {
				return innerResult;
			}
			result = result.Combine(innerResult);
			innerResult = ForIfClausesPropMatcher.MatchCompound(compound2.ForIfClauses);
			if (!innerResult.Success) {
				return innerResult;
			}
			result = result.Combine(innerResult);
			}
			else{
			result = MatchResult.Fail;
			}
			return result;
		}
		/// <summary>
		/// Nested enumeration: every `ForIfClauses` result is produced from one particular
		/// `NamedExpr` result.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		var result = currBs;
		if (compound is PySetComp compound2) {
			foreach (var result0 in (NamedExprPropMatcher.MultiMatchCompound(compound2.NamedExpr, result, ctxt))) {
				result = result0;
				foreach (var result1 in (ForIfClausesPropMatcher.MultiMatchCompound(compound2.ForIfClauses, result, ctxt))) {
					result = result1;
				yield return result;
				}
			}
		}
		}
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
		builder.Append("(");
		builder.Append("PySetComp _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.NamedExpr` :");
		this.NamedExprPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")"); builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.ForIfClauses` :");
		this.ForIfClausesPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
 builder.Append(")");
 builder.Append(")");
		}
	}
	/// <summary>
	/// Matches `PyList`, whose `StarNamedExprs` is optional, so presence and absence must agree
	/// with whether the pattern specified a matcher.
	/// </summary>
	public class PyListMatcher : BaseTypeMatcher {
		OptionMatcher StarNamedExprsPropMatcher;
		public PyListMatcher(OptionMatcher StarNamedExprsPropMatcher)
		{
		this.StarNamedExprsPropMatcher = StarNamedExprsPropMatcher;
		}
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			 if (compound is PyList compound2 ){
			IMatchResult innerResult;
		result = new MatchResult(true);
			// Presence rule: a value with a specified matcher delegates to the inner `Matcher`,
			// and no value with no specified matcher is an automatic success. A value without a
			// specified matcher fails, and so does a specified matcher with no value.
			if(compound2.StarNamedExprs.HasValue && StarNamedExprsPropMatcher.Specified){
				innerResult = StarNamedExprsPropMatcher.Matcher.MatchCompound(compound2.StarNamedExprs.Value);
			} else if(!compound2.StarNamedExprs.HasValue && !StarNamedExprsPropMatcher.Specified){
				innerResult = new MatchResult(true);
			} else {
				innerResult = MatchResult.Fail;
			}
			// Also catches the mismatch case, because `MatchResult.Fail` is reported through the
			// same success check.
			if (!innerResult.Success) {
				return innerResult;
			}
			result = result.Combine(innerResult);
			}
			else{
			result = MatchResult.Fail;
			}
			return result;
		}
		/// <summary>
		/// Picks one sequence from the presence rule and then re-yields its items, so a successful
		/// absent-and-unspecified case produces exactly one result.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		var result = currBs;
		if (compound is PyList compound2) {
			IEnumerable<IMatchResult> finalResult;
			if(compound2.StarNamedExprs.HasValue && StarNamedExprsPropMatcher.Specified){
				finalResult = StarNamedExprsPropMatcher.Matcher.MultiMatchCompound(compound2.StarNamedExprs.Value, result, ctxt);
			} else if(!compound2.StarNamedExprs.HasValue && !StarNamedExprsPropMatcher.Specified){
				// No child to match, so the incoming result is wrapped as the only outcome and
				// nothing is added to it.
				finalResult = MatchResult.SingleElementSequence(result);
			} else {
				// On a presence mismatch the iterator ends immediately and the caller sees an
				// empty sequence.
				yield break;
			}
			foreach (var result0 in (finalResult)) {
				result = result0;
				yield return result;
			}
		}
		}
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
		builder.Append("(");
		builder.Append("PyList _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.StarNamedExprs` :");
		// The `OptionMatcher` writes its own text here, whether or not it is specified.
		this.StarNamedExprsPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
 builder.Append(")");
 builder.Append(")");
		}
	}
	/// <summary>
	/// Matches `PyLiteralSql` through its `SqlUnit`, which is matched as an atom rather than as a
	/// compound node.
	/// </summary>
	public class PyLiteralSqlMatcher : BaseTypeMatcher {
		IMatcher SqlUnitPropMatcher;
		public PyLiteralSqlMatcher(IMatcher SqlUnitPropMatcher)
		{
		this.SqlUnitPropMatcher = SqlUnitPropMatcher;
		}
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			 if (compound is PyLiteralSql compound2 ){
			IMatchResult innerResult;
		result = new MatchResult(true);
			// Uses the atom form of matching, and `MultiMatchCompound` likewise calls
			// `MultiMatchAtom`.
			innerResult = SqlUnitPropMatcher.MatchAtom(compound2.SqlUnit);
			if (!innerResult.Success) {
				return innerResult;
			}
			result = result.Combine(innerResult);
			}
			else{
			result = MatchResult.Fail;
			}
			return result;
		}
		/// <summary>
		/// Yields one result per atom match of `SqlUnit`, each one built from `currBs`.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		var result = currBs;
		if (compound is PyLiteralSql compound2) {
			foreach (var result0 in (SqlUnitPropMatcher.MultiMatchAtom(compound2.SqlUnit, result, ctxt))) {
				result = result0;
			yield return result;
			}
		}
		}
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
		builder.Append("(");
		builder.Append("PyLiteralSql _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.SqlUnit` :");
		this.SqlUnitPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
 builder.Append(")");
 builder.Append(")");
		}
	}
	/// <summary>
	/// Matches `PyLitStringLiteral` by its `String` value, which is treated as an atom.
	/// </summary>
	public class PyLitStringLiteralMatcher : BaseTypeMatcher {
		IMatcher StringPropMatcher;
		public PyLitStringLiteralMatcher(IMatcher StringPropMatcher)
		{
		this.StringPropMatcher = StringPropMatcher;
		}
		/// <summary>
		/// Type check first; the single atom check decides the outcome, and a failure returns the
		/// atom matcher's own result.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			 if (compound is PyLitStringLiteral compound2 ){
			IMatchResult innerResult;
		result = new MatchResult(true);
			innerResult = StringPropMatcher.MatchAtom(compound2.String);
			if (!innerResult.Success) {
				return innerResult;
			}
			result = result.Combine(innerResult);
			}
			else{
			result = MatchResult.Fail;
			}
			return result;
		}
		/// <summary>
		/// One level of nesting, because there is only one property.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		var result = currBs;
		if (compound is PyLitStringLiteral compound2) {
			foreach (var result0 in (StringPropMatcher.MultiMatchAtom(compound2.String, result, ctxt))) {
				result = result0;
			yield return result;
			}
		}
		}
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
		builder.Append("(");
		builder.Append("PyLitStringLiteral _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.String` :");
		this.StringPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
 builder.Append(")");
 builder.Append(")");
		}
	}
	/// <summary>
	/// Matches `PyLitStringOptBackSlash`: first an optional atom `BackSlash`, then a required
	/// compound `LitString`.
	/// </summary>
	public class PyLitStringOptBackSlashMatcher : BaseTypeMatcher {
		OptionMatcher BackSlashPropMatcher;
		IMatcher LitStringPropMatcher;
		public PyLitStringOptBackSlashMatcher(OptionMatcher BackSlashPropMatcher, IMatcher LitStringPropMatcher)
		{
		this.BackSlashPropMatcher = BackSlashPropMatcher;
		this.LitStringPropMatcher = LitStringPropMatcher;
		}
		/// <summary>
		/// `LitString` is examined only after the backslash presence rule and any backslash match
		/// have both succeeded.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			 if (compound is PyLitStringOptBackSlash compound2 ){
			IMatchResult innerResult;
		result = new MatchResult(true);
			// Same presence rule as for lists, but the delegate uses `MatchAtom` because the
			// optional value is an atom.
			if(compound2.BackSlash.HasValue && BackSlashPropMatcher.Specified){
				innerResult = BackSlashPropMatcher.Matcher.MatchAtom(compound2.BackSlash.Value);
			} else if(!compound2.BackSlash.HasValue && !BackSlashPropMatcher.Specified){
				innerResult = new MatchResult(true);
			} else {
				innerResult = MatchResult.Fail;
			}
			if (!innerResult.Success) {
				return innerResult;
			}
			result = result.Combine(innerResult);
			// The accumulated result already contains the backslash outcome when `LitString` is
			// matched.
			innerResult = LitStringPropMatcher.MatchCompound(compound2.LitString);
			if (!innerResult.Success) {
				return innerResult;
			}
			result = result.Combine(innerResult);
			}
			else{
			result = MatchResult.Fail;
			}
			return result;
		}
		/// <summary>
		/// The option decision is made once, before any enumeration. Each backslash outcome then
		/// feeds a full enumeration of `LitString` matches.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		var result = currBs;
		if (compound is PyLitStringOptBackSlash compound2) {
			IEnumerable<IMatchResult> finalResult;
			if(compound2.BackSlash.HasValue && BackSlashPropMatcher.Specified){
				finalResult = BackSlashPropMatcher.Matcher.MultiMatchAtom(compound2.BackSlash.Value, result, ctxt);
			} else if(!compound2.BackSlash.HasValue && !BackSlashPropMatcher.Specified){
				finalResult = MatchResult.SingleElementSequence(result);
			} else {
				// A presence mismatch means `LitString` is never enumerated and nothing is
				// yielded.
				yield break;
			}
			foreach (var result0 in (finalResult)) {
				result = result0;
				// Starts from the backslash outcome, so both properties contribute to every
				// yielded result.
				foreach (var result1 in (LitStringPropMatcher.MultiMatchCompound(compound2.LitString, result, ctxt))) {
					result = result1;
				yield return result;
				}
			}
		}
		}
		/// <summary>
		/// The `OptionMatcher` emits its own text for `BackSlash`, followed by `&amp;` and the
		/// `LitString` clause.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
		builder.Append("(");
		builder.Append("PyLitStringOptBackSlash _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.BackSlash` :");
		this.BackSlashPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")"); builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.LitString` :");
		this.LitStringPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
 builder.Append(")");
 builder.Append(")");
		}
	}
	/// <summary>
	/// Unlike `PyListMatcher`, this takes a plain `IMatcher`, so `StarNamedExprs` is always matched
	/// directly and there is no presence rule.
	/// </summary>
	public class PySetMatcher : BaseTypeMatcher {
		IMatcher StarNamedExprsPropMatcher;
		public PySetMatcher(IMatcher StarNamedExprsPropMatcher)
		{
		this.StarNamedExprsPropMatcher = StarNamedExprsPropMatcher;
		}
		/// <summary>
		/// Fails only on a wrong node type or a failing `StarNamedExprs` result, and returns that
		/// child result unchanged.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			 if (compound is PySet compound2 ){
			IMatchResult innerResult;
		result = new MatchResult(true);
			innerResult = StarNamedExprsPropMatcher.MatchCompound(compound2.StarNamedExprs);
			if (!innerResult.Success) {
				return innerResult;
			}
			result = result.Combine(innerResult);
			}
			else{
			result = MatchResult.Fail;
			}
			return result;
		}
		public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		var result = currBs;
		if (compound is PySet compound2) {
			foreach (var result0 in (StarNamedExprsPropMatcher.MultiMatchCompound(compound2.StarNamedExprs, result, ctxt))) {
				result = result0;
			yield return result;
			}
		}
		}
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
		builder.Append("(");
		builder.Append("PySet _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.StarNamedExprs` :");
		this.StarNamedExprsPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
 builder.Append(")");
 builder.Append(")");
		}
	}
	/// <summary>
	/// Matches `PyTuple`, whose `TupleExprSeq` is optional and follows the same presence rule as
	/// the list matcher.
	/// </summary>
	public class PyTupleMatcher : BaseTypeMatcher {
		OptionMatcher TupleExprSeqPropMatcher;
		public PyTupleMatcher(OptionMatcher TupleExprSeqPropMatcher)
		{
		this.TupleExprSeqPropMatcher = TupleExprSeqPropMatcher;
		}
		/// <summary>
		/// A tuple without `TupleExprSeq` succeeds only when the pattern left the option
		/// unspecified; otherwise it returns `Fail`.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			 if (compound is PyTuple compound2 ){
			IMatchResult innerResult;
		result = new MatchResult(true);
			if(compound2.TupleExprSeq.HasValue && TupleExprSeqPropMatcher.Specified){
				innerResult = TupleExprSeqPropMatcher.Matcher.MatchCompound(compound2.TupleExprSeq.Value);
			} else if(!compound2.TupleExprSeq.HasValue && !TupleExprSeqPropMatcher.Specified){
				innerResult = new MatchResult(true);
			} else {
				innerResult = MatchResult.Fail;
			}
			if (!innerResult.Success) {
				return innerResult;
			}
			result = result.Combine(innerResult);
			}
			else{
			result = MatchResult.Fail;
			}
			return result;
		}
		/// <summary>
		/// On a presence mismatch the iterator stops at once with no results; otherwise it
		/// re-yields whatever the chosen sequence produces.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		var result = currBs;
		if (compound is PyTuple compound2) {
			IEnumerable<IMatchResult> finalResult;
			if(compound2.TupleExprSeq.HasValue && TupleExprSeqPropMatcher.Specified){
				finalResult = TupleExprSeqPropMatcher.Matcher.MultiMatchCompound(compound2.TupleExprSeq.Value, result, ctxt);
			} else if(!compound2.TupleExprSeq.HasValue && !TupleExprSeqPropMatcher.Specified){
				finalResult = MatchResult.SingleElementSequence(result);
			} else {
				yield break;
			}
			foreach (var result0 in (finalResult)) {
				result = result0;
			yield return result;
			}
		}
		}
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
		builder.Append("(");
		builder.Append("PyTuple _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.TupleExprSeq` :");
		this.TupleExprSeqPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
 builder.Append(")");
 builder.Append(")");
		}
	}
	/// <summary>
	/// Matches `PyTupleExprSeq`: a required `StarNamedExpr` first, then an optional
	/// `StarNamedExprs` checked with the presence rule.
	/// </summary>
	public class PyTupleExprSeqMatcher : BaseTypeMatcher {
		IMatcher StarNamedExprPropMatcher;
		OptionMatcher StarNamedExprsPropMatcher;
		public PyTupleExprSeqMatcher(IMatcher StarNamedExprPropMatcher, OptionMatcher StarNamedExprsPropMatcher)
		{
		this.StarNamedExprPropMatcher = StarNamedExprPropMatcher;
		this.StarNamedExprsPropMatcher = StarNamedExprsPropMatcher;
		}
		/// <summary>
		/// The required child is checked first. The presence rule for the optional child is applied
		/// only when that first check succeeds.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			 if (compound is PyTupleExprSeq compound2 ){
			IMatchResult innerResult;
		result = new MatchResult(true);
			innerResult = StarNamedExprPropMatcher.MatchCompound(compound2.StarNamedExpr);
			if (!innerResult.Success) {
				return innerResult;
			}
			result = result.Combine(innerResult);
			if(compound2.StarNamedExprs.HasValue && StarNamedExprsPropMatcher.Specified){
				innerResult = StarNamedExprsPropMatcher.Matcher.MatchCompound(compound2.StarNamedExprs.Value);
			} else if(!compound2.StarNamedExprs.HasValue && !StarNamedExprsPropMatcher.Specified){
				innerResult = new MatchResult(true);
			} else {
				innerResult = MatchResult.Fail;
			}
			if (!innerResult.Success) {
				return innerResult;
			}
			result = result.Combine(innerResult);
			}
			else{
			result = MatchResult.Fail;
			}
			return result;
		}
		/// <summary>
		/// For each `StarNamedExpr` result, the optional child is either enumerated from that
		/// result or passed through as a single element.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		var result = currBs;
		if (compound is PyTupleExprSeq compound2) {
			foreach (var result0 in (StarNamedExprPropMatcher.MultiMatchCompound(compound2.StarNamedExpr, result, ctxt))) {
				result = result0;
				IEnumerable<IMatchResult> finalResult;
				if(compound2.StarNamedExprs.HasValue && StarNamedExprsPropMatcher.Specified){
					finalResult = StarNamedExprsPropMatcher.Matcher.MultiMatchCompound(compound2.StarNamedExprs.Value, result, ctxt);
				} else if(!compound2.StarNamedExprs.HasValue && !StarNamedExprsPropMatcher.Specified){
					finalResult = MatchResult.SingleElementSequence(result);
				} else {
    				// The presence test depends only on the node and the matcher, never on
    				// `result0`, so a mismatch would repeat on every outer iteration. Leaving the
    				// outer loop therefore ends the sequence with no results.
    				break;
				}
				// Each yielded value carries both the first-element outcome and the optional-tail
				// outcome.
				foreach (var result1 in (finalResult)) {
					result = result1;
				yield return result;
				}
			}
		}
		}
		/// <summary>
		/// Writes both property clauses joined by `&amp;`; the option text comes from the
		/// `OptionMatcher` itself.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
		builder.Append("(");
		builder.Append("PyTupleExprSeq _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.StarNamedExpr` :");
		this.StarNamedExprPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")"); builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.StarNamedExprs` :");
		this.StarNamedExprsPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
 builder.Append(")");
 builder.Append(")");
		}
	}
	/// <summary>
	/// Matches `PyMaybePattern` by applying one matcher to its `Pattern` child.
	/// </summary>
	public class PyMaybePatternMatcher : BaseTypeMatcher {
		IMatcher PatternPropMatcher;
		public PyMaybePatternMatcher(IMatcher PatternPropMatcher)
		{
		this.PatternPropMatcher = PatternPropMatcher;
		}
		/// <summary>
		/// Wrong node type gives `Fail`; otherwise the outcome is the `Pattern` child's result
		/// folded into a fresh success.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			 if (compound is PyMaybePattern compound2 ){
			IMatchResult innerResult;
		result = new MatchResult(true);
			innerResult = PatternPropMatcher.MatchCompound(compound2.Pattern);
			if (!innerResult.Success) {
				return innerResult;
			}
			result = result.Combine(innerResult);
			}
			else{
			result = MatchResult.Fail;
			}
			return result;
		}
		/// <summary>
		/// Passes `currBs` to the `Pattern` matcher and re-yields each of its results.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		var result = currBs;
		if (compound is PyMaybePattern compound2) {
			foreach (var result0 in (PatternPropMatcher.MultiMatchCompound(compound2.Pattern, result, ctxt))) {
				result = result0;
			yield return result;
			}
		}
		}
		/// <summary>
		/// Single-property pattern, so no `&amp;` appears between the parentheses.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
		builder.Append("(");
		builder.Append("PyMaybePattern _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.Pattern` :");
		this.PatternPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
 builder.Append(")");
 builder.Append(")");
		}
	}
}

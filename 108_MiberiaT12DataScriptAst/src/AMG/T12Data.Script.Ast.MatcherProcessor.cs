/*
 * Implements structural matchers for several syntax-tree node types. Each matcher first checks the
 * node's type, then checks its properties in a fixed order against sub-matchers supplied at
 * construction. Match returns a single result: it combines the per-property results and stops at
 * the first failure. MultiMatchCompound instead enumerates every way the properties can match
 * together, passing the bindings produced by one property's matcher into the next.
 * GenerateMatchinePattern writes a textual form of the same pattern, listing the properties in the
 * same order, joined by ampersands.
 */
namespace Miberia.T12Data.Script.Ast.AMG;
#pragma warning disable
using System.Text;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;

public abstract partial class MatcherProcessor : BaseMatcherProcessor {
	public partial class TdsPageLengthMatcher : BaseTypeMatcher {
		/// <summary>
		/// Writes the pattern text for a TdsPageLength node: the type name with its placeholder,
		/// then the Point, Set and Value sub-patterns. Each is wrapped as (@`_.Name` :sub) and they
		/// are joined by &amp;, all inside two outer parentheses.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
				builder.Append("TdsPageLength _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Point` :");
					this.PointPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&"); // sep
					builder.Append("(");
					builder.Append("@`_.Set` :");
					this.SetPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&"); // sep
					builder.Append("(");
					builder.Append("@`_.Value` :");
					this.ValuePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a TdsQuiet node by its four optional properties. Each OptionMatcher says whether the
	/// pattern expects the property (Specified) and, if so, which matcher to apply to its value.
	/// </summary>
	public class TdsQuietMatcher : BaseTypeMatcher {
		private OptionMatcher PointPropMatcher;
		private OptionMatcher SetPropMatcher;
		private OptionMatcher OnOrOffPropMatcher;
		private OptionMatcher AllPropMatcher;
		/// <summary>
		/// Stores the four sub-matchers as given, with no checks; Match, MultiMatchCompound and
		/// pattern generation all read them in the order Point, Set, OnOrOff, All.
		/// </summary>
		public TdsQuietMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher OnOrOffPropMatcher, OptionMatcher AllPropMatcher) {
			this.PointPropMatcher = PointPropMatcher;
			this.SetPropMatcher = SetPropMatcher;
			this.OnOrOffPropMatcher = OnOrOffPropMatcher;
			this.AllPropMatcher = AllPropMatcher;
		}
		public override IMatchResult Match(ICompound compound) {
			if (compound is TdsQuiet){
				TdsQuiet c = (TdsQuiet) compound;
				var result = new MatchResult(true);
				// An optional property matches only when presence agrees. Present with a specified
				// matcher delegates to that matcher; absent with an unspecified one succeeds
				// trivially; either mismatch fails. For example, a node with Point set, checked
				// against a pattern that leaves Point unspecified, gives MatchResult.Fail.
				var r = 
c.Point.HasValue && this.PointPropMatcher.Specified ? 
							this.PointPropMatcher.Matcher.MatchAtom(c.Point.Value) :
!c.Point.HasValue && !this.PointPropMatcher.Specified ? 
								new MatchResult(true) : 
								MatchResult.Fail;
				
				// Returning the failed result at once skips the remaining properties; each
				// successful result is merged into the running result by Combine.
				if (!r.Success) return r;
				result = result.Combine(r);
				r = 
c.Set.HasValue && this.SetPropMatcher.Specified ? 
							this.SetPropMatcher.Matcher.MatchAtom(c.Set.Value) :
!c.Set.HasValue && !this.SetPropMatcher.Specified ? 
								new MatchResult(true) : 
								MatchResult.Fail;
				
				if (!r.Success) return r;
				result = result.Combine(r);
				r = 
c.OnOrOff.HasValue && this.OnOrOffPropMatcher.Specified ? 
							this.OnOrOffPropMatcher.Matcher.MatchAtom(c.OnOrOff.Value) :
!c.OnOrOff.HasValue && !this.OnOrOffPropMatcher.Specified ? 
								new MatchResult(true) : 
								MatchResult.Fail;
				if (!r.Success) return r;
				result = result.Combine(r);
				r = 
c.All.HasValue && this.AllPropMatcher.Specified ? 
							this.AllPropMatcher.Matcher.MatchAtom(c.All.Value) :
!c.All.HasValue && !this.AllPropMatcher.Specified ? 
								new MatchResult(true) : 
								MatchResult.Fail;
				
				if (!r.Success) return r;
				result = result.Combine(r);
				// Reached only when all four properties matched, so result is the combination of
				// their four results.
				return result;
			}
			// Any other node type fails without any property being inspected.
			return MatchResult.Fail;
		}
		/// <summary>
		/// Yields one result for each way all four properties can match together. Each level's
		/// sub-matcher receives the bindings chosen at the level above, so a choice made for Point
		/// constrains Set, and so on. The sequence is lazy, and each inner sequence is rebuilt for
		/// every outer result.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){	
			var oldbs = currBs;
			if (compound is TdsQuiet){
				TdsQuiet c = (TdsQuiet) compound;
				IEnumerable<IMatchResult> results1 = null;
				// Same presence rule as in Match. An absent, unspecified property passes the
				// incoming bindings through unchanged as a one-element sequence, while a presence
				// mismatch yields nothing.
				if (c.Point.HasValue && this.PointPropMatcher.Specified){
					results1 = this.PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, oldbs, ctxt);
				}
				else if (!c.Point.HasValue && !this.PointPropMatcher.Specified)
					results1 = MatchResult.SingleElementSequence(oldbs);
				else yield break;
				foreach (var bs1 in results1) {
					// oldbs is overwritten at each level so the next property's matcher starts
					// from the bindings chosen here; the next outer iteration resets it from its
					// own element.
					oldbs = bs1;
					
					IEnumerable<IMatchResult> results2 = null;
					// On a presence mismatch this level leaves the loop with break rather than
					// yield break. Nothing follows the loop, and the mismatch already shows on the
					// first outer element, so the node yields no results at all.
					if (c.Set.HasValue && this.SetPropMatcher.Specified){
						results2 = this.SetPropMatcher.Matcher.MultiMatchAtom(c.Set.Value, oldbs, ctxt);
					}
					else if (!c.Set.HasValue && !this.SetPropMatcher.Specified)
						results2 = MatchResult.SingleElementSequence(oldbs);
					else break;
					foreach (var bs2 in results2) {
						oldbs = bs2;
						
						IEnumerable<IMatchResult> results3 = null;
						if (c.OnOrOff.HasValue && this.OnOrOffPropMatcher.Specified){
							results3 = this.OnOrOffPropMatcher.Matcher.MultiMatchAtom(c.OnOrOff.Value, oldbs, ctxt);
						}
						else if (!c.OnOrOff.HasValue && !this.OnOrOffPropMatcher.Specified)
							results3 = MatchResult.SingleElementSequence(oldbs);
						else yield break;
						foreach (var bs3 in results3) {
							oldbs = bs3;
							
							IEnumerable<IMatchResult> results4 = null;
							if (c.All.HasValue && this.AllPropMatcher.Specified){
								results4 = this.AllPropMatcher.Matcher.MultiMatchAtom(c.All.Value, oldbs, ctxt);
							}
							else if (!c.All.HasValue && !this.AllPropMatcher.Specified)
								results4 = MatchResult.SingleElementSequence(oldbs);
							else yield break;
							foreach (var bs4 in results4) {
								oldbs = bs4;
								
								// Each yielded result carries the bindings built up across all
								// four properties for one combination.
								yield return oldbs;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// With sub-pattern texts P, S, O and A, this writes (TdsQuiet _: ((@`_.Point`
		/// :P)&amp;(@`_.Set` :S)&amp;(@`_.OnOrOff` :O)&amp;(@`_.All` :A))), listing the properties
		/// in the same order Match checks them.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
				builder.Append("TdsQuiet _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Point` :");
					this.PointPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&"); // sep
					builder.Append("(");
					builder.Append("@`_.Set` :");
					this.SetPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&"); // sep
					builder.Append("(");
					builder.Append("@`_.OnOrOff` :");
					this.OnOrOffPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&"); // sep
					builder.Append("(");
					builder.Append("@`_.All` :");
					this.AllPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a TdsRCParameter node whose Parameters property is a choice. Kind 1 carries an atom
	/// in Value1, and Kind 2 carries a compound in Value2.
	/// </summary>
	public class TdsRCParameterMatcher : BaseTypeMatcher {
		private ChoiceMatcher ParametersPropMatcher;
		public TdsRCParameterMatcher(ChoiceMatcher ParametersPropMatcher) {
			this.ParametersPropMatcher = ParametersPropMatcher;
		}
		public override IMatchResult Match(ICompound compound) {
			if (compound is TdsRCParameter){
				TdsRCParameter c = (TdsRCParameter) compound;
				var result = new MatchResult(true);
				// The pattern's Kind must equal the node's Kind before anything is matched; Kind 1
				// then goes through MatchAtom and Kind 2 through MatchCompound. A Kind 2 node
				// against a Kind 1 pattern fails, as does any Kind other than 1 or 2, even when
				// both sides agree.
				var r = 
						 c.Parameters.Kind == this.ParametersPropMatcher.Kind ?
							c.Parameters.Kind == 1 ?
								this.ParametersPropMatcher.Matcher.MatchAtom(c.Parameters.Value1) :
							c.Parameters.Kind == 2 ?
								this.ParametersPropMatcher.Matcher.MatchCompound(c.Parameters.Value2) :
							MatchResult.Fail :
						MatchResult.Fail;
				if (!r.Success) return r;
				result = result.Combine(r);
				return result;
			}
			return MatchResult.Fail;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){	
			var oldbs = currBs;
			if (compound is TdsRCParameter){
				TdsRCParameter c = (TdsRCParameter) compound;
				// With differing kinds this test is false and the iterator yields nothing; an
				// agreed kind outside 1 and 2 also yields nothing, through yield break.
				if (c.Parameters.Kind == this.ParametersPropMatcher.Kind){
					IEnumerable<IMatchResult> results1 = null;
					if (c.Parameters.Kind == 1)
						results1 = this.ParametersPropMatcher.Matcher.MultiMatchAtom(c.Parameters.Value1, oldbs, ctxt);
					else if (c.Parameters.Kind == 2)
						results1 = this.ParametersPropMatcher.Matcher.MultiMatchCompound(c.Parameters.Value2, oldbs, ctxt);
					else yield break;
					// Every binding set the choice's matcher produces is yielded, since this is
					// the only property.
					foreach (var bs1 in results1) {
						oldbs = bs1;
						
						yield return oldbs;
					}
				}
			}
		}
		/// <summary>
		/// Writes (TdsRCParameter _: ((@`_.Parameters` :C))), where C is the text the ChoiceMatcher
		/// writes for itself.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
				builder.Append("TdsRCParameter _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Parameters` :");
					this.ParametersPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a TdsRecordLength node by four optional properties (Point, Set, EqualsSign,
	/// Defaults), using the same presence rule as the TdsQuiet matcher.
	/// </summary>
	public class TdsRecordLengthMatcher : BaseTypeMatcher {
		private OptionMatcher PointPropMatcher;
		private OptionMatcher SetPropMatcher;
		private OptionMatcher EqualsSignPropMatcher;
		private OptionMatcher DefaultsPropMatcher;
		public TdsRecordLengthMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher EqualsSignPropMatcher, OptionMatcher DefaultsPropMatcher) {
			this.PointPropMatcher = PointPropMatcher;
			this.SetPropMatcher = SetPropMatcher;
			this.EqualsSignPropMatcher = EqualsSignPropMatcher;
			this.DefaultsPropMatcher = DefaultsPropMatcher;
		}
		public override IMatchResult Match(ICompound compound) {
			if (compound is TdsRecordLength){
				TdsRecordLength c = (TdsRecordLength) compound;
				var result = new MatchResult(true);
				// Present with a specified matcher delegates; absent with an unspecified one
				// succeeds; a presence mismatch fails. Checks run Point, Set, EqualsSign, Defaults
				// and stop at the first failure.
				var r = 
c.Point.HasValue && this.PointPropMatcher.Specified ? 
							this.PointPropMatcher.Matcher.MatchAtom(c.Point.Value) :
!c.Point.HasValue && !this.PointPropMatcher.Specified ? 
								new MatchResult(true) : 
								MatchResult.Fail;
				
				if (!r.Success) return r;
				result = result.Combine(r);
				r = 
c.Set.HasValue && this.SetPropMatcher.Specified ? 
							this.SetPropMatcher.Matcher.MatchAtom(c.Set.Value) :
!c.Set.HasValue && !this.SetPropMatcher.Specified ? 
								new MatchResult(true) : 
								MatchResult.Fail;
				
				if (!r.Success) return r;
				result = result.Combine(r);
				r = 
c.EqualsSign.HasValue && this.EqualsSignPropMatcher.Specified ? 
							this.EqualsSignPropMatcher.Matcher.MatchAtom(c.EqualsSign.Value) :
!c.EqualsSign.HasValue && !this.EqualsSignPropMatcher.Specified ? 
								new MatchResult(true) : 
								MatchResult.Fail;
				
				if (!r.Success) return r;
				result = result.Combine(r);
				r = 
c.Defaults.HasValue && this.DefaultsPropMatcher.Specified ? 
							this.DefaultsPropMatcher.Matcher.MatchAtom(c.Defaults.Value) :
!c.Defaults.HasValue && !this.DefaultsPropMatcher.Specified ? 
								new MatchResult(true) : 
								MatchResult.Fail;
				
				if (!r.Success) return r;
				result = result.Combine(r);
				return result;
			}
			return MatchResult.Fail;
		}
		/// <summary>
		/// Nested enumeration over the four properties in Match's order. The bindings chosen for
		/// one property are handed to the next property's matcher, and each full combination is
		/// yielded.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){	
			var oldbs = currBs;
			if (compound is TdsRecordLength){
				TdsRecordLength c = (TdsRecordLength) compound;
				IEnumerable<IMatchResult> results1 = null;
				if (c.Point.HasValue && this.PointPropMatcher.Specified){
					results1 = this.PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, oldbs, ctxt);
				}
				else if (!c.Point.HasValue && !this.PointPropMatcher.Specified)
					results1 = MatchResult.SingleElementSequence(oldbs);
				else yield break;
				foreach (var bs1 in results1) {
					oldbs = bs1;
					
					IEnumerable<IMatchResult> results2 = null;
					// As in the TdsQuiet matcher, a Set mismatch leaves through break, which still
					// ends the enumeration because nothing follows the outer loop.
					if (c.Set.HasValue && this.SetPropMatcher.Specified){
						results2 = this.SetPropMatcher.Matcher.MultiMatchAtom(c.Set.Value, oldbs, ctxt);
					}
					else if (!c.Set.HasValue && !this.SetPropMatcher.Specified)
						results2 = MatchResult.SingleElementSequence(oldbs);
					else break;
					foreach (var bs2 in results2) {
						oldbs = bs2;
						
						IEnumerable<IMatchResult> results3 = null;
						if (c.EqualsSign.HasValue && this.EqualsSignPropMatcher.Specified){
							results3 = this.EqualsSignPropMatcher.Matcher.MultiMatchAtom(c.EqualsSign.Value, oldbs, ctxt);
						}
						else if (!c.EqualsSign.HasValue && !this.EqualsSignPropMatcher.Specified)
							results3 = MatchResult.SingleElementSequence(oldbs);
						else yield break;
						foreach (var bs3 in results3) {
							oldbs = bs3;
							
							IEnumerable<IMatchResult> results4 = null;
							if (c.Defaults.HasValue && this.DefaultsPropMatcher.Specified){
								results4 = this.DefaultsPropMatcher.Matcher.MultiMatchAtom(c.Defaults.Value, oldbs, ctxt);
							}
							else if (!c.Defaults.HasValue && !this.DefaultsPropMatcher.Specified)
								results4 = MatchResult.SingleElementSequence(oldbs);
							else yield break;
							foreach (var bs4 in results4) {
								oldbs = bs4;
								
								yield return oldbs;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Pattern order here matches the checking order: Point, Set, EqualsSign, then Defaults,
		/// joined by &amp;.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
				builder.Append("TdsRecordLength _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Point` :");
					this.PointPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&"); // sep
					builder.Append("(");
					builder.Append("@`_.Set` :");
					this.SetPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&"); // sep
					builder.Append("(");
					builder.Append("@`_.EqualsSign` :");
					this.EqualsSignPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&"); // sep
					builder.Append("(");
					builder.Append("@`_.Defaults` :");
					this.DefaultsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a TdsRecordMode node by three optional properties, Point, Set and OnOrOff, under the
	/// same presence rule used throughout this class.
	/// </summary>
	public class TdsRecordModeMatcher : BaseTypeMatcher {
		private OptionMatcher PointPropMatcher;
		private OptionMatcher SetPropMatcher;
		private OptionMatcher OnOrOffPropMatcher;
		public TdsRecordModeMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher OnOrOffPropMatcher) {
			this.PointPropMatcher = PointPropMatcher;
			this.SetPropMatcher = SetPropMatcher;
			this.OnOrOffPropMatcher = OnOrOffPropMatcher;
		}
		public override IMatchResult Match(ICompound compound) {
			if (compound is TdsRecordMode){
				TdsRecordMode c = (TdsRecordMode) compound;
				var result = new MatchResult(true);
				// Point is checked first; a mismatch returns at once without touching Set or
				// OnOrOff.
				var r = 
c.Point.HasValue && this.PointPropMatcher.Specified ? 
							this.PointPropMatcher.Matcher.MatchAtom(c.Point.Value) :
!c.Point.HasValue && !this.PointPropMatcher.Specified ? 
								new MatchResult(true) : 
								MatchResult.Fail;
				
				if (!r.Success) return r;
				result = result.Combine(r);
				r = 
c.Set.HasValue && this.SetPropMatcher.Specified ? 
							this.SetPropMatcher.Matcher.MatchAtom(c.Set.Value) :
!c.Set.HasValue && !this.SetPropMatcher.Specified ? 
								new MatchResult(true) : 
								MatchResult.Fail;
				
				if (!r.Success) return r;
				result = result.Combine(r);
				r = 
c.OnOrOff.HasValue && this.OnOrOffPropMatcher.Specified ? 
							this.OnOrOffPropMatcher.Matcher.MatchAtom(c.OnOrOff.Value) :
!c.OnOrOff.HasValue && !this.OnOrOffPropMatcher.Specified ? 
								new MatchResult(true) : 
								MatchResult.Fail;
				if (!r.Success) return r;
				result = result.Combine(r);
				return result;
			}
			return MatchResult.Fail;
		}
		/// <summary>
		/// Three nested levels, one per property. The innermost loop yields the bindings after
		/// OnOrOff has been matched on top of Set and Point.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){	
			var oldbs = currBs;
			if (compound is TdsRecordMode){
				TdsRecordMode c = (TdsRecordMode) compound;
				IEnumerable<IMatchResult> results1 = null;
				if (c.Point.HasValue && this.PointPropMatcher.Specified){
					results1 = this.PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, oldbs, ctxt);
				}
				else if (!c.Point.HasValue && !this.PointPropMatcher.Specified)
					results1 = MatchResult.SingleElementSequence(oldbs);
				else yield break;
				foreach (var bs1 in results1) {
					oldbs = bs1;
					
					IEnumerable<IMatchResult> results2 = null;
					// A Set presence mismatch ends the enumeration through break, because the
					// outer loop is the last statement.
					if (c.Set.HasValue && this.SetPropMatcher.Specified){
						results2 = this.SetPropMatcher.Matcher.MultiMatchAtom(c.Set.Value, oldbs, ctxt);
					}
					else if (!c.Set.HasValue && !this.SetPropMatcher.Specified)
						results2 = MatchResult.SingleElementSequence(oldbs);
					else break;
					foreach (var bs2 in results2) {
						oldbs = bs2;
						
						IEnumerable<IMatchResult> results3 = null;
						if (c.OnOrOff.HasValue && this.OnOrOffPropMatcher.Specified){
							results3 = this.OnOrOffPropMatcher.Matcher.MultiMatchAtom(c.OnOrOff.Value, oldbs, ctxt);
						}
						else if (!c.OnOrOff.HasValue && !this.OnOrOffPropMatcher.Specified)
							results3 = MatchResult.SingleElementSequence(oldbs);
						else yield break;
						foreach (var bs3 in results3) {
							oldbs = bs3;
							
							yield return oldbs;
						}
					}
				}
			}
		}
		/// <summary>
		/// Writes the three properties in checking order, so a node with Point and OnOrOff present
		/// needs those two sub-patterns specified and Set unspecified.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
				builder.Append("TdsRecordMode _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Point` :");
					this.PointPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&"); // sep
					builder.Append("(");
					builder.Append("@`_.Set` :");
					this.SetPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&"); // sep
					builder.Append("(");
					builder.Append("@`_.OnOrOff` :");
					this.OnOrOffPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a TdsRemark node. Point is optional, but RemarkParameters uses a plain IMatcher with
	/// no Specified test, so it is always handed to its matcher once Point has matched.
	/// </summary>
	public class TdsRemarkMatcher : BaseTypeMatcher {
		private OptionMatcher PointPropMatcher;
		private IMatcher RemarkParametersPropMatcher;
		public TdsRemarkMatcher(OptionMatcher PointPropMatcher, IMatcher RemarkParametersPropMatcher) {
			this.PointPropMatcher = PointPropMatcher;
			this.RemarkParametersPropMatcher = RemarkParametersPropMatcher;
		}
		public override IMatchResult Match(ICompound compound) {
			if (compound is TdsRemark){
				TdsRemark c = (TdsRemark) compound;
				var result = new MatchResult(true);
				var r = 
c.Point.HasValue && this.PointPropMatcher.Specified ? 
							this.PointPropMatcher.Matcher.MatchAtom(c.Point.Value) :
!c.Point.HasValue && !this.PointPropMatcher.Specified ? 
								new MatchResult(true) : 
								MatchResult.Fail;
				
				if (!r.Success) return r;
				result = result.Combine(r);
				// No presence check here: the RemarkParameters matcher alone decides whether the
				// value fits, and its failure is returned as-is.
				r = this.RemarkParametersPropMatcher.MatchAtom(c.RemarkParameters);
				if (!r.Success) return r;
				result = result.Combine(r);
				return result;
			}
			return MatchResult.Fail;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){	
			var oldbs = currBs;
			if (compound is TdsRemark){
				TdsRemark c = (TdsRemark) compound;
				IEnumerable<IMatchResult> results1 = null;
				if (c.Point.HasValue && this.PointPropMatcher.Specified){
					results1 = this.PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, oldbs, ctxt);
				}
				else if (!c.Point.HasValue && !this.PointPropMatcher.Specified)
					results1 = MatchResult.SingleElementSequence(oldbs);
				else yield break;
				foreach (var bs1 in results1) {
					oldbs = bs1;
					// Each binding set from Point feeds the RemarkParameters matcher, and every
					// result it gives is yielded in turn.
					foreach (var bs2 in this.RemarkParametersPropMatcher.MultiMatchAtom(c.RemarkParameters, oldbs, ctxt)) {
						oldbs = bs2;
						yield return oldbs;
					}
				}
			}
		}
		/// <summary>
		/// Writes (TdsRemark _: ((@`_.Point` :P)&amp;(@`_.RemarkParameters` :R))), where R comes
		/// from the plain IMatcher rather than an OptionMatcher.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
				builder.Append("TdsRemark _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Point` :");
					this.PointPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&"); // sep
					builder.Append("(");
					builder.Append("@`_.RemarkParameters` :");
					this.RemarkParametersPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
			builder.Append(")");
		}
	}
	public partial class TdsRepeatMatcher : BaseTypeMatcher {
		/// <summary>
		/// OptionMatcher for Point, the same field type the other matchers here pair with a
		/// Specified test.
		/// </summary>
		private OptionMatcher PointPropMatcher;
		/// <summary>
		/// ChoiceMatcher for LoopArg, the same type TdsRCParameterMatcher compares by Kind.
		/// </summary>
		private ChoiceMatcher LoopArgPropMatcher;
		private OptionMatcher PackConfigurationPropMatcher;
		private OptionMatcher ReqBufLenConfigurationPropMatcher;
		/// <summary>
		/// Sequence matcher over IScriptTopLevelElement values, the only sequence-typed sub-matcher
		/// in these classes.
		/// </summary>
		private ISeqMatcher<IScriptTopLevelElement> StatementRequestPropMatcher;
	}
}

/*
 * Matchers that test Oracle SQL syntax-tree nodes against structural patterns, nested inside
 * MatcherProcessor. Each matcher first checks the node's runtime type, then checks each of its
 * properties in declaration order with a sub-matcher given to its constructor. Match gives one
 * combined result and returns the first failing property's result as soon as one fails.
 * MultiMatchCompound lazily yields every binding state: the incoming state is passed through
 * nested loops, one loop per property. GenerateMatchinePattern writes the same structure as
 * pattern text, with nested sub-patterns appended to a shared StringBuilder.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
		: BaseMatcherProcessor
    {
		#region Matchers
		
        public partial class OraMappingTableClauseMatcher: BaseTypeMatcher
        {
			/// <summary>
			/// The MappingNoMapping property is a two-variant value chosen by Kind. It succeeds
			/// only when the node's Kind equals the property matcher's Kind. Kind 1 matches Value1
			/// as a compound and Kind 2 matches Value2 as an atom; any other Kind fails even when
			/// both kinds agree. For example, node Kind 2 with matcher Kind 2 calls
			/// MatchAtom(Value2), while node Kind 1 with matcher Kind 2 fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(!(compound is OraMappingTableClause o)) return MatchResult.Fail;
				// Starts from a success so that each property result can be folded in with
				// Combine.
				IMatchResult result = new MatchResult(true);
				IMatchResult resultM4 = o.MappingNoMapping.Kind == MappingNoMappingPropMatcher.Kind ? (o.MappingNoMapping.Kind == 1 ? MappingNoMappingPropMatcher.Matcher.MatchCompound(o.MappingNoMapping.Value1) : o.MappingNoMapping.Kind == 2 ? MappingNoMappingPropMatcher.Matcher.MatchAtom(o.MappingNoMapping.Value2) : MatchResult.Fail) : MatchResult.Fail;
				// Returns the property's own failing result rather than a generic
				// MatchResult.Fail.
				if(!resultM4.Success) return resultM4;
				result = result.Combine(resultM4);
				return result;
			}
			/// <summary>
			/// Yields nothing when the type or the Kind differs. Otherwise it yields each binding
			/// state that the variant's matcher produces from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if(compound is OraMappingTableClause o){
				if(o.MappingNoMapping.Kind == MappingNoMappingPropMatcher.Kind){
				// A null here marks a shared Kind outside 1 and 2, and yield break then turns it
				// into an empty sequence.
				var sequenceM4 = o.MappingNoMapping.Kind == 1 ? MappingNoMappingPropMatcher.Matcher.MultiMatchCompound(o.MappingNoMapping.Value1, currB, ctxt) : o.MappingNoMapping.Kind == 2 ? MappingNoMappingPropMatcher.Matcher.MultiMatchAtom(o.MappingNoMapping.Value2, currB, ctxt) : null;
				if(sequenceM4 == null) yield break;foreach(var currB_m4 in sequenceM4){
				currB = currB_m4; 
				yield return currB;
				}
				}
				}
			}
			/// <summary>
			/// Produces "(OraMappingTableClause _: ((@`_.MappingNoMapping` :" followed by the
			/// sub-pattern, then ")))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
					builder.Append("(");
					builder.Append("OraMappingTableClause _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.MappingNoMapping` :");
					MappingNoMappingPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				
			}
		}
		
        /// <summary>
        /// Matches on node type alone, because it has no property sub-matchers.
        /// </summary>
        public class OraNoInmemoryMatcher: BaseTypeMatcher
        {
			/// <summary>
			/// Takes no sub-matchers, so construction stores nothing.
			/// </summary>
			public OraNoInmemoryMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				return compound is OraNoInmemory o ? new MatchResult(true) : MatchResult.Fail;
			}
			/// <summary>
			/// On a type match it yields the incoming binding state once and unchanged, so an
			/// enclosing matcher's loop runs exactly once.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if(compound is OraNoInmemory o){
				  yield return currB;
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
					builder.Append("(");
					builder.Append("OraNoInmemory _");
					builder.Append(")");
				
			}
		}
		
        /// <summary>
        /// Checks an optional DeferredSegment and then a required OrganizationBody.
        /// </summary>
        public class OraOrganizationPhysicalPropertyStartMatcher: BaseTypeMatcher
        {
			/// <summary>
			/// Holds the option rule for DeferredSegment. Specified says whether the pattern
			/// expects a value.
			/// </summary>
			OptionMatcher DeferredSegmentPropMatcher;
			/// <summary>
			/// Required sub-matcher that is always applied to OrganizationBody.
			/// </summary>
			IMatcher OrganizationBodyPropMatcher;
			public OraOrganizationPhysicalPropertyStartMatcher(OptionMatcher DeferredSegmentPropMatcher, IMatcher OrganizationBodyPropMatcher)
			{
				this.DeferredSegmentPropMatcher = DeferredSegmentPropMatcher;
				this.OrganizationBodyPropMatcher = OrganizationBodyPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(!(compound is OraOrganizationPhysicalPropertyStart o)) return MatchResult.Fail;
				IMatchResult result = new MatchResult(true);
				// Option rule: the node has a value and the matcher is Specified, so delegate;
				// both are absent, so succeed; one is present without the other, so fail. For
				// example, a node with no DeferredSegment against a Specified matcher fails.
				IMatchResult resultM4 = o.DeferredSegment.HasValue && DeferredSegmentPropMatcher.Specified ? DeferredSegmentPropMatcher.Matcher.MatchCompound(o.DeferredSegment.Value) : !o.DeferredSegment.HasValue && !DeferredSegmentPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail;
				if(!resultM4.Success) return resultM4;
				result = result.Combine(resultM4);
				// This is reached only if DeferredSegment matched, so the second property is
				// skipped after a failure.
				IMatchResult resultM5 = OrganizationBodyPropMatcher.MatchCompound(o.OrganizationBody);
				if(!resultM5.Success) return resultM5;
				result = result.Combine(resultM5);
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if(compound is OraOrganizationPhysicalPropertyStart o){
				// When both sides are absent, SingleElementSequence(currB) keeps the current
				// bindings so that the nested loop still runs once. A mismatch gives null, which
				// ends the sequence empty.
				var sequenceM4 = o.DeferredSegment.HasValue && DeferredSegmentPropMatcher.Specified ? DeferredSegmentPropMatcher.Matcher.MultiMatchCompound(o.DeferredSegment.Value, currB, ctxt) : !o.DeferredSegment.HasValue && !DeferredSegmentPropMatcher.Specified ? MatchResult.SingleElementSequence(currB) : null;
				if(sequenceM4 == null) yield break;foreach(var currB_m4 in sequenceM4){
				currB = currB_m4; 
				// Each binding from DeferredSegment is fed into the OrganizationBody matcher. The
				// output is every compatible pair: 2 bindings from the first step, each extended
				// in 3 ways, give 6 yields.
				var sequenceM5 = OrganizationBodyPropMatcher.MultiMatchCompound(o.OrganizationBody, currB, ctxt);
				foreach(var currB_m5 in sequenceM5){
				currB = currB_m5; 
				yield return currB;
				}
				}
				}
			}
			/// <summary>
			/// Property sub-patterns are joined with "&amp;", so all of them must hold.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
					builder.Append("(");
					builder.Append("OraOrganizationPhysicalPropertyStart _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.DeferredSegment` :");
					DeferredSegmentPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.OrganizationBody` :");
					OrganizationBodyPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				
			}
		}
		
        /// <summary>
        /// Matches the node's Number as an atom, not as a compound.
        /// </summary>
        public class OraPctthresholdIntegerMatcher: BaseTypeMatcher
        {
			/// <summary>
			/// Sub-matcher applied to the atom in Number.
			/// </summary>
			IMatcher NumberPropMatcher;
			public OraPctthresholdIntegerMatcher(IMatcher NumberPropMatcher)
			{
				this.NumberPropMatcher = NumberPropMatcher;
			}
			/// <summary>
			/// Fails on a wrong type or a Number mismatch. Otherwise it returns the success
			/// combined with the Number result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(!(compound is OraPctthresholdInteger o)) return MatchResult.Fail;
				IMatchResult result = new MatchResult(true);
				IMatchResult resultM4 = NumberPropMatcher.MatchAtom(o.Number);
				if(!resultM4.Success) return resultM4;
				result = result.Combine(resultM4);
				return result;
			}
			/// <summary>
			/// Yields each binding state the Number matcher produces from currBs. A wrong type
			/// yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if(compound is OraPctthresholdInteger o){
				var sequenceM4 = NumberPropMatcher.MultiMatchAtom(o.Number, currB, ctxt);
				foreach(var currB_m4 in sequenceM4){
				currB = currB_m4; 
				yield return currB;
				}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
					builder.Append("(");
					builder.Append("OraPctthresholdInteger _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Number` :");
					NumberPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				
			}
		}
		
        /// <summary>
        /// Checks ClusterName as a compound and then ClusterKeyColumnList as a sequence of SqlName.
        /// </summary>
        public class OraPhysicalPropertiesClusterMatcher: BaseTypeMatcher
        {
			/// <summary>
			/// Sub-matcher applied to the ClusterName compound.
			/// </summary>
			IMatcher ClusterNamePropMatcher;
			/// <summary>
			/// Sequence matcher over the column list. Its first argument is a start position.
			/// </summary>
			ISeqMatcher<SqlName> ClusterKeyColumnListPropMatcher;
			public OraPhysicalPropertiesClusterMatcher(IMatcher ClusterNamePropMatcher, ISeqMatcher<SqlName> ClusterKeyColumnListPropMatcher)
			{
				this.ClusterNamePropMatcher = ClusterNamePropMatcher;
				this.ClusterKeyColumnListPropMatcher = ClusterKeyColumnListPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(!(compound is OraPhysicalPropertiesCluster o)) return MatchResult.Fail;
				IMatchResult result = new MatchResult(true);
				IMatchResult resultM4 = ClusterNamePropMatcher.MatchCompound(o.ClusterName);
				if(!resultM4.Success) return resultM4;
				result = result.Combine(resultM4);
				// Position 0 makes the sequence matcher start at the beginning of
				// ClusterKeyColumnList.
				IMatchResult resultM5 = ClusterKeyColumnListPropMatcher.Match(0, o.ClusterKeyColumnList);
				if(!resultM5.Success) return resultM5;
				result = result.Combine(resultM5);
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if(compound is OraPhysicalPropertiesCluster o){
				var sequenceM4 = ClusterNamePropMatcher.MultiMatchCompound(o.ClusterName, currB, ctxt);
				foreach(var currB_m4 in sequenceM4){
				currB = currB_m4; 
				// The list is matched once for each binding produced by ClusterName, always
				// starting at position 0 with that binding as the current state.
				var sequenceM5 = ClusterKeyColumnListPropMatcher.MultiMatch(0, o.ClusterKeyColumnList, currB, ctxt);
				foreach(var currB_m5 in sequenceM5){
				currB = currB_m5; 
				yield return currB;
				}
				}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
					builder.Append("(");
					builder.Append("OraPhysicalPropertiesCluster _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.ClusterName` :");
					ClusterNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.ClusterKeyColumnList` :");
					ClusterKeyColumnListPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				
			}
		}
		
        /// <summary>
        /// Wraps one required compound property, OrgExternalTableClause.
        /// </summary>
        public class OraPhysicalPropertiesOrgExternalMatcher: BaseTypeMatcher
        {
			IMatcher OrgExternalTableClausePropMatcher;
			public OraPhysicalPropertiesOrgExternalMatcher(IMatcher OrgExternalTableClausePropMatcher)
			{
				this.OrgExternalTableClausePropMatcher = OrgExternalTableClausePropMatcher;
			}
			/// <summary>
			/// Passes through the sub-matcher's result after the type test, folded into the initial
			/// success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(!(compound is OraPhysicalPropertiesOrgExternal o)) return MatchResult.Fail;
				IMatchResult result = new MatchResult(true);
				IMatchResult resultM4 = OrgExternalTableClausePropMatcher.MatchCompound(o.OrgExternalTableClause);
				if(!resultM4.Success) return resultM4;
				result = result.Combine(resultM4);
				return result;
			}
			/// <summary>
			/// Yields exactly the bindings that the OrgExternalTableClause matcher produces.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if(compound is OraPhysicalPropertiesOrgExternal o){
				var sequenceM4 = OrgExternalTableClausePropMatcher.MultiMatchCompound(o.OrgExternalTableClause, currB, ctxt);
				foreach(var currB_m4 in sequenceM4){
				currB = currB_m4; 
				yield return currB;
				}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
					builder.Append("(");
					builder.Append("OraPhysicalPropertiesOrgExternal _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.OrgExternalTableClause` :");
					OrgExternalTableClausePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				
			}
		}
		
        /// <summary>
        /// Checks only the optional HeapOrgTableClause, using the same presence rule as the other
        /// optional properties.
        /// </summary>
        public class OraPhysicalPropertiesOrgHeapMatcher: BaseTypeMatcher
        {
			/// <summary>
			/// Option rule for HeapOrgTableClause. An unspecified matcher requires the clause to be
			/// absent.
			/// </summary>
			OptionMatcher HeapOrgTableClausePropMatcher;
			public OraPhysicalPropertiesOrgHeapMatcher(OptionMatcher HeapOrgTableClausePropMatcher)
			{
				this.HeapOrgTableClausePropMatcher = HeapOrgTableClausePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(!(compound is OraPhysicalPropertiesOrgHeap o)) return MatchResult.Fail;
				IMatchResult result = new MatchResult(true);
				// A present clause against an unspecified matcher fails, and so does an absent
				// clause against a specified one.
				IMatchResult resultM4 = o.HeapOrgTableClause.HasValue && HeapOrgTableClausePropMatcher.Specified ? HeapOrgTableClausePropMatcher.Matcher.MatchCompound(o.HeapOrgTableClause.Value) : !o.HeapOrgTableClause.HasValue && !HeapOrgTableClausePropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail;
				if(!resultM4.Success) return resultM4;
				result = result.Combine(resultM4);
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if(compound is OraPhysicalPropertiesOrgHeap o){
				// null on a presence mismatch gives an empty sequence. When both are absent, currB
				// passes through once.
				var sequenceM4 = o.HeapOrgTableClause.HasValue && HeapOrgTableClausePropMatcher.Specified ? HeapOrgTableClausePropMatcher.Matcher.MultiMatchCompound(o.HeapOrgTableClause.Value, currB, ctxt) : !o.HeapOrgTableClause.HasValue && !HeapOrgTableClausePropMatcher.Specified ? MatchResult.SingleElementSequence(currB) : null;
				if(sequenceM4 == null) yield break;foreach(var currB_m4 in sequenceM4){
				currB = currB_m4; 
				yield return currB;
				}
				}
			}
			/// <summary>
			/// The optional sub-pattern is written by the OptionMatcher itself, so this method only
			/// adds the property wrapper.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
					builder.Append("(");
					builder.Append("OraPhysicalPropertiesOrgHeap _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.HeapOrgTableClause` :");
					HeapOrgTableClausePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				
			}
		}
		
        /// <summary>
        /// Checks three properties in order: optional PrefixCompression, the SegmentAttributeClause
        /// sequence, and the required IndexOrgTableClause.
        /// </summary>
        public class OraPhysicalPropertiesOrgIndexMatcher: BaseTypeMatcher
        {
			/// <summary>
			/// Option rule for PrefixCompression.
			/// </summary>
			OptionMatcher PrefixCompressionPropMatcher;
			/// <summary>
			/// Sequence matcher over SqlClause items, called with start position 0.
			/// </summary>
			ISeqMatcher<SqlClause> SegmentAttributeClausePropMatcher;
			/// <summary>
			/// Required sub-matcher for IndexOrgTableClause.
			/// </summary>
			IMatcher IndexOrgTableClausePropMatcher;
			public OraPhysicalPropertiesOrgIndexMatcher(OptionMatcher PrefixCompressionPropMatcher, ISeqMatcher<SqlClause> SegmentAttributeClausePropMatcher, IMatcher IndexOrgTableClausePropMatcher)
			{
				this.PrefixCompressionPropMatcher = PrefixCompressionPropMatcher;
				this.SegmentAttributeClausePropMatcher = SegmentAttributeClausePropMatcher;
				this.IndexOrgTableClausePropMatcher = IndexOrgTableClausePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(!(compound is OraPhysicalPropertiesOrgIndex o)) return MatchResult.Fail;
				IMatchResult result = new MatchResult(true);
				// Applies the same presence rule to PrefixCompression before any later property is
				// looked at.
				IMatchResult resultM4 = o.PrefixCompression.HasValue && PrefixCompressionPropMatcher.Specified ? PrefixCompressionPropMatcher.Matcher.MatchCompound(o.PrefixCompression.Value) : !o.PrefixCompression.HasValue && !PrefixCompressionPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail;
				if(!resultM4.Success) return resultM4;
				result = result.Combine(resultM4);
				// Runs only after PrefixCompression passed, and matches from the start of the
				// clause sequence.
				IMatchResult resultM5 = SegmentAttributeClausePropMatcher.Match(0, o.SegmentAttributeClause);
				if(!resultM5.Success) return resultM5;
				result = result.Combine(resultM5);
				// Last check. Its failure result is returned as is, discarding the results already
				// combined.
				IMatchResult resultM6 = IndexOrgTableClausePropMatcher.MatchCompound(o.IndexOrgTableClause);
				if(!resultM6.Success) return resultM6;
				result = result.Combine(resultM6);
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if(compound is OraPhysicalPropertiesOrgIndex o){
				// The first of three nested loops, so the bindings grow property by property in
				// declaration order.
				var sequenceM4 = o.PrefixCompression.HasValue && PrefixCompressionPropMatcher.Specified ? PrefixCompressionPropMatcher.Matcher.MultiMatchCompound(o.PrefixCompression.Value, currB, ctxt) : !o.PrefixCompression.HasValue && !PrefixCompressionPropMatcher.Specified ? MatchResult.SingleElementSequence(currB) : null;
				if(sequenceM4 == null) yield break;foreach(var currB_m4 in sequenceM4){
				currB = currB_m4; 
				var sequenceM5 = SegmentAttributeClausePropMatcher.MultiMatch(0, o.SegmentAttributeClause, currB, ctxt);
				foreach(var currB_m5 in sequenceM5){
				currB = currB_m5; 
				// The innermost loop starts from a binding that already includes the
				// PrefixCompression and SegmentAttributeClause bindings. Each combination that
				// survives all three properties is yielded.
				var sequenceM6 = IndexOrgTableClausePropMatcher.MultiMatchCompound(o.IndexOrgTableClause, currB, ctxt);
				foreach(var currB_m6 in sequenceM6){
				currB = currB_m6; 
				yield return currB;
				}
				}
				}
				}
			}
			/// <summary>
			/// Three sub-patterns are joined by two "&amp;" separators, in the same order as the
			/// checks.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
					builder.Append("(");
					builder.Append("OraPhysicalPropertiesOrgIndex _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.PrefixCompression` :");
					PrefixCompressionPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.SegmentAttributeClause` :");
					SegmentAttributeClausePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.IndexOrgTableClause` :");
					IndexOrgTableClausePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				
			}
		}
		
        /// <summary>
        /// Checks an optional integer atom named Integer.
        /// </summary>
        public class OraPrefixCompressionCompressMatcher: BaseTypeMatcher
        {
			/// <summary>
			/// Option rule for Integer. Its Matcher is used with MatchAtom, so it must accept
			/// atoms.
			/// </summary>
			OptionMatcher IntegerPropMatcher;
			public OraPrefixCompressionCompressMatcher(OptionMatcher IntegerPropMatcher)
			{
				this.IntegerPropMatcher = IntegerPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(!(compound is OraPrefixCompressionCompress o)) return MatchResult.Fail;
				IMatchResult result = new MatchResult(true);
				// Present with Specified delegates to MatchAtom. Absent with not Specified
				// succeeds. Any other combination fails.
				IMatchResult resultM4 = o.Integer.HasValue && IntegerPropMatcher.Specified ? IntegerPropMatcher.Matcher.MatchAtom(o.Integer.Value) : !o.Integer.HasValue && !IntegerPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail;
				if(!resultM4.Success) return resultM4;
				result = result.Combine(resultM4);
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if(compound is OraPrefixCompressionCompress o){
				// Same presence rule as in Match. When both are absent, the incoming state is
				// yielded once unchanged.
				var sequenceM4 = o.Integer.HasValue && IntegerPropMatcher.Specified ? IntegerPropMatcher.Matcher.MultiMatchAtom(o.Integer.Value, currB, ctxt) : !o.Integer.HasValue && !IntegerPropMatcher.Specified ? MatchResult.SingleElementSequence(currB) : null;
				if(sequenceM4 == null) yield break;foreach(var currB_m4 in sequenceM4){
				currB = currB_m4; 
				yield return currB;
				}
				}
			}
			/// <summary>
			/// Produces "(OraPrefixCompressionCompress _: ((@`_.Integer` :" followed by the option
			/// sub-pattern, then ")))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
					builder.Append("(");
					builder.Append("OraPrefixCompressionCompress _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Integer` :");
					IntegerPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				
			}
		}
		
        public partial class OraPrefixCompressionNoCompressMatcher: BaseTypeMatcher
        {
			/// <summary>
			/// Takes no sub-matchers, so construction stores nothing.
			/// </summary>
			public OraPrefixCompressionNoCompressMatcher()
			{
			}
		}
		#endregion
	}
}

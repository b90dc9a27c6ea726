/*
 * Each matcher here tests one AST node type against a pattern built from per-property sub-matchers
 * passed to its constructor. Match checks the node's runtime type, runs the sub-matchers over its
 * properties in a fixed order, returns the first failing result, and otherwise folds the successes
 * together with Combine. MultiMatchCompound does the same lazily for every alternative. It nests
 * one loop per property, hands the bindings from each earlier property to the next, and yields
 * each full combination. Optional properties go through an OptionMatcher, which passes only when
 * the value's presence agrees with Specified. GenerateMatchinePattern writes the same structure as
 * pattern text.
 */
using System.Collections.Generic;
using System.CodeDom;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using System.ComponentModel.Composition;
using System.Text;
namespace Miberia.T12Data.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
    		public partial class TdCreateForeignTableStartMatcher : BaseTypeMatcher
{
 /// <summary>
 /// Succeeds only for a TdCreateForeignTableStart; any other node, including null, fails the is
 /// test and falls through to MatchResult.Fail.
 /// </summary>
 public override IMatchResult Match(ICompound compound)/*Match atom*/
{ if( compound is TdCreateForeignTableStart ) {TdCreateForeignTableStart _cmp= (TdCreateForeignTableStart )compound;
 // Successful seed result that each property's successful result is folded into with Combine.
 var result = new MatchResult(true);
IMatchResult localResult;
// Optional Multiset has three cases. If the node has a value and the pattern specifies a matcher,
// the atom is matched. If both are absent, the property counts as matched. If only one side is
// present, the match fails: a node without Multiset fails against a pattern that specifies one.
if ( _cmp.Multiset.HasValue && MultisetPropMatcher.Specified )
		localResult = MultisetPropMatcher.Matcher.MatchAtom(_cmp.Multiset.Value);
else if ( !_cmp.Multiset.HasValue && !MultisetPropMatcher.Specified )
		localResult = new MatchResult(true);
else
		localResult = MatchResult.Fail;
// Returns the sub-matcher's own failing result as is, instead of MatchResult.Fail.
if(!localResult.Success) { return localResult;} result = result.Combine(localResult);

return result;
}
// Reached only when the type test above fails.
return MatchResult.Fail;}

/// <summary>
/// Lazily enumerates every way the node can match, starting from the bindings in currBs; an empty
/// sequence means no match.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
// inputBs carries the bindings built so far and is replaced by each alternative before it is
// passed on or yielded.
var inputBs = currBs;
if( compound is TdCreateForeignTableStart ) {TdCreateForeignTableStart _cmp= (TdCreateForeignTableStart )compound;
      	IEnumerable<IMatchResult> localResults;
// Same presence rule as Match. A mismatch ends the sequence without yielding anything, while
// both-absent lets the incoming bindings through as the single alternative.
if ( _cmp.Multiset.HasValue && MultisetPropMatcher.Specified )
		localResults = MultisetPropMatcher.Matcher.MultiMatchAtom(_cmp.Multiset.Value, inputBs, ctxt);
else if ( !_cmp.Multiset.HasValue && !MultisetPropMatcher.Specified )
		localResults = MatchResult.SingleElementSequence(inputBs);
else
		yield break;
foreach(var bs0 in localResults)
{
inputBs = bs0;
// One result per Multiset alternative: two alternatives from MultiMatchAtom give two yielded
// binding sets.
yield return inputBs;
}
}
}

/// <summary>
/// With M for the text the Multiset matcher writes, the output is (TdCreateForeignTableStart _:
/// ((@`_.Multiset` :M))).
/// </summary>
public override void  GenerateMatchinePattern(StringBuilder builder)
{
builder.Append("(");
builder.Append("TdCreateForeignTableStart _");
builder.Append(": (");
builder.Append("(");
// The three closing parentheses close, in reverse order, the property group, the property list and
// the node group opened above.
builder.Append("@`_.Multiset` :"); MultisetPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");builder.Append(")");
}} public class TdUsingExternalTableMatcher : BaseTypeMatcher
{
 /// <summary>
 /// Options is a sequence property, so it takes an ISeqMatcher rather than an IMatcher or
 /// OptionMatcher.
 /// </summary>
 private ISeqMatcher<TdUsingExternalTableOption> OptionsPropMatcher;public TdUsingExternalTableMatcher (ISeqMatcher<TdUsingExternalTableOption> OptionsPropMatcher){
    this.OptionsPropMatcher=OptionsPropMatcher;
}public override IMatchResult Match(ICompound compound)/*Match atom*/
{ if( compound is TdUsingExternalTable ) {TdUsingExternalTable _cmp= (TdUsingExternalTable )compound;
 var result = new MatchResult(true);
IMatchResult localResult;
// Matches the Options sequence starting at index 0; no presence test is made here, unlike the
// optional properties.
localResult=OptionsPropMatcher.Match(0,_cmp.Options);
if(!localResult.Success) { return localResult;} result = result.Combine(localResult);

return result;
}
return MatchResult.Fail;}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
var inputBs = currBs;
if( compound is TdUsingExternalTable ) {TdUsingExternalTable _cmp= (TdUsingExternalTable )compound;
      	IEnumerable<IMatchResult> localResults;
// Each binding set the sequence matcher yields for Options is yielded in turn.
localResults=OptionsPropMatcher.MultiMatch(0,_cmp.Options,inputBs,ctxt);
foreach(var bs0 in localResults)
{
inputBs = bs0;
yield return inputBs;
}
}
}

public override void  GenerateMatchinePattern(StringBuilder builder)
{
builder.Append("(");
builder.Append("TdUsingExternalTable _");
builder.Append(": (");
builder.Append("(");
// With S for the sequence matcher's text, the output is (TdUsingExternalTableOption… no:
// (TdUsingExternalTable _: ((@`_.Options` :S))).
builder.Append("@`_.Options` :"); OptionsPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");builder.Append(")");
}} public class TdUsingExternalTableOptionMatcher : BaseTypeMatcher
{
 /// <summary>
 /// Key and Value are required and matched as compounds; only Equal is optional and goes through an
 /// OptionMatcher.
 /// </summary>
 private IMatcher KeyPropMatcher ;private OptionMatcher EqualPropMatcher ;private IMatcher ValuePropMatcher ;public TdUsingExternalTableOptionMatcher (IMatcher KeyPropMatcher,OptionMatcher EqualPropMatcher,IMatcher ValuePropMatcher){
    this.KeyPropMatcher=KeyPropMatcher;this.EqualPropMatcher=EqualPropMatcher;this.ValuePropMatcher=ValuePropMatcher;
}public override IMatchResult Match(ICompound compound)/*Match atom*/
{ if( compound is TdUsingExternalTableOption ) {TdUsingExternalTableOption _cmp= (TdUsingExternalTableOption )compound;
 var result = new MatchResult(true);
IMatchResult localResult;
// Properties are checked in the order Key, Equal, Value, so a Key failure returns before Equal or
// Value are looked at.
localResult=KeyPropMatcher.MatchCompound(_cmp.Key);
if(!localResult.Success) { return localResult;} result = result.Combine(localResult);
// Equal is matched as an atom only when both the node value and the pattern matcher are present;
// both absent passes, one-sided fails.
if ( _cmp.Equal.HasValue && EqualPropMatcher.Specified )
		localResult = EqualPropMatcher.Matcher.MatchAtom(_cmp.Equal.Value);
else if ( !_cmp.Equal.HasValue && !EqualPropMatcher.Specified )
		localResult = new MatchResult(true);
else
		localResult = MatchResult.Fail;
if(!localResult.Success) { return localResult;} result = result.Combine(localResult);
// Value is reached only after Key and Equal have both passed.
localResult=ValuePropMatcher.MatchCompound(_cmp.Value);
if(!localResult.Success) { return localResult;} result = result.Combine(localResult);

return result;
}
return MatchResult.Fail;}

/// <summary>
/// The nested loops form a cross product. With 2 Key alternatives, 1 Equal alternative and 3 Value
/// alternatives for each, 6 binding sets are yielded, each built on its outer levels' bindings.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
var inputBs = currBs;
if( compound is TdUsingExternalTableOption ) {TdUsingExternalTableOption _cmp= (TdUsingExternalTableOption )compound;
      	foreach(var bs0 in KeyPropMatcher.MultiMatchCompound(_cmp.Key,inputBs,ctxt))
{
// Resetting inputBs from the loop variable at each level lets the next property see this
// alternative's bindings rather than those left by an earlier inner iteration.
inputBs = bs0;
 IEnumerable<IMatchResult> localResults;
// The Equal check does not depend on the Key alternative. On a presence mismatch, break leaves the
// Key loop on its first pass and the sequence ends with nothing yielded.
if ( _cmp.Equal.HasValue && EqualPropMatcher.Specified )
		localResults = EqualPropMatcher.Matcher.MultiMatchAtom(_cmp.Equal.Value, inputBs, ctxt);
else if ( !_cmp.Equal.HasValue && !EqualPropMatcher.Specified )
		localResults = MatchResult.SingleElementSequence(inputBs);
else
		break;
foreach(var bs1 in localResults)
{
inputBs = bs1;
      	// For each Equal alternative, every Value alternative is enumerated from the bindings
      	// reached so far.
      	foreach(var bs2 in ValuePropMatcher.MultiMatchCompound(_cmp.Value,inputBs,ctxt))
{
inputBs = bs2;
yield return inputBs;
}
}
}
}
}

/// <summary>
/// With K, E and V for the sub-matchers' text, the output is (TdUsingExternalTableOption _:
/// ((@`_.Key` :K)&amp;(@`_.Equal` :E)&amp;(@`_.Value` :V))).
/// </summary>
public override void  GenerateMatchinePattern(StringBuilder builder)
{
builder.Append("(");
builder.Append("TdUsingExternalTableOption _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.Key` :"); KeyPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
// & joins the property groups, one parenthesised group per property, in the same order Match
// checks them.
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Equal` :"); EqualPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Value` :"); ValuePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");builder.Append(")");
}} public class TdAndStatisticsMatcher : BaseTypeMatcher
{
 /// <summary>
 /// No is optional and Stat is required.
 /// </summary>
 private OptionMatcher NoPropMatcher ;private IMatcher StatPropMatcher ;public TdAndStatisticsMatcher (OptionMatcher NoPropMatcher,IMatcher StatPropMatcher){
    this.NoPropMatcher=NoPropMatcher;this.StatPropMatcher=StatPropMatcher;
}public override IMatchResult Match(ICompound compound)/*Match atom*/
{ if( compound is TdAndStatistics ) {TdAndStatistics _cmp= (TdAndStatistics )compound;
 var result = new MatchResult(true);
IMatchResult localResult;
// No's value is cast to Atom before MatchAtom; the presence rule matches the other optional
// properties.
if ( _cmp.No.HasValue && NoPropMatcher.Specified )
		localResult = NoPropMatcher.Matcher.MatchAtom((Atom)_cmp.No.Value);
else if ( !_cmp.No.HasValue && !NoPropMatcher.Specified )
		localResult = new MatchResult(true);
else
		localResult = MatchResult.Fail;
if(!localResult.Success) { return localResult;} result = result.Combine(localResult);
// Stat is checked only once No has passed.
localResult=StatPropMatcher.MatchCompound(_cmp.Stat);
if(!localResult.Success) { return localResult;} result = result.Combine(localResult);

return result;
}
return MatchResult.Fail;}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
var inputBs = currBs;
if( compound is TdAndStatistics ) {TdAndStatistics _cmp= (TdAndStatistics )compound;
      	IEnumerable<IMatchResult> localResults;
// A presence mismatch on No ends the enumeration at once with yield break, before Stat is tried.
if ( _cmp.No.HasValue && NoPropMatcher.Specified )
		localResults = NoPropMatcher.Matcher.MultiMatchAtom(_cmp.No.Value, inputBs, ctxt);
else if ( !_cmp.No.HasValue && !NoPropMatcher.Specified )
		localResults = MatchResult.SingleElementSequence(inputBs);
else
		yield break;
foreach(var bs0 in localResults)
{
inputBs = bs0;
      	// For each No alternative, every Stat alternative is enumerated starting from that
      	// alternative's bindings.
      	foreach(var bs1 in StatPropMatcher.MultiMatchCompound(_cmp.Stat,inputBs,ctxt))
{
inputBs = bs1;
yield return inputBs;
}
}
}
}

public override void  GenerateMatchinePattern(StringBuilder builder)
{
builder.Append("(");
builder.Append("TdAndStatistics _");
builder.Append(": (");
builder.Append("(");
// With N and S for the sub-matchers' text, the output is (TdAndStatistics _: ((@`_.No`
// :N)&(@`_.Stat` :S))).
builder.Append("@`_.No` :"); NoPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append("&");builder.Append("(");builder.Append("@`_.Stat` :"); StatPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");builder.Append(")");
}} public class TdIndexDefinitionOrPartitionOptionMatcher : BaseTypeMatcher
{
 /// <summary>
 /// Single required Value property, so both match methods are a type test in front of the Value
 /// matcher.
 /// </summary>
 private IMatcher ValuePropMatcher ;public TdIndexDefinitionOrPartitionOptionMatcher (IMatcher ValuePropMatcher){
    this.ValuePropMatcher=ValuePropMatcher;
}public override IMatchResult Match(ICompound compound)/*Match atom*/
{ if( compound is TdIndexDefinitionOrPartitionOption ) {TdIndexDefinitionOrPartitionOption _cmp= (TdIndexDefinitionOrPartitionOption )compound;
 var result = new MatchResult(true);
IMatchResult localResult;
localResult=ValuePropMatcher.MatchCompound(_cmp.Value);
if(!localResult.Success) { return localResult;} result = result.Combine(localResult);

return result;
}
return MatchResult.Fail;}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
var inputBs = currBs;
if( compound is TdIndexDefinitionOrPartitionOption ) {TdIndexDefinitionOrPartitionOption _cmp= (TdIndexDefinitionOrPartitionOption )compound;
      	IEnumerable<IMatchResult> localResults;
// Every alternative of the Value matcher is yielded unchanged.
localResults=ValuePropMatcher.MultiMatchCompound(_cmp.Value,inputBs,ctxt);
foreach(var bs0 in localResults)
{
inputBs = bs0;
yield return inputBs;
}
}
}

public override void  GenerateMatchinePattern(StringBuilder builder)
{
builder.Append("(");
builder.Append("TdIndexDefinitionOrPartitionOption _");
builder.Append(": (");
builder.Append("(");
// With V for the Value matcher's text, the output is (TdIndexDefinitionOrPartitionOption _:
// ((@`_.Value` :V))).
builder.Append("@`_.Value` :"); ValuePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");builder.Append(")");
}} public class TdTableContentsSourceOptionMatcher : BaseTypeMatcher
{
 /// <summary>
 /// Same shape as the matcher above, but its type test accepts only TdTableContentsSourceOption, so
 /// a node of the other option type fails even though both carry Value.
 /// </summary>
 private IMatcher ValuePropMatcher ;public TdTableContentsSourceOptionMatcher (IMatcher ValuePropMatcher){
    this.ValuePropMatcher=ValuePropMatcher;
}public override IMatchResult Match(ICompound compound)/*Match atom*/
{ if( compound is TdTableContentsSourceOption ) {TdTableContentsSourceOption _cmp= (TdTableContentsSourceOption )compound;
 var result = new MatchResult(true);
IMatchResult localResult;
localResult=ValuePropMatcher.MatchCompound(_cmp.Value);
if(!localResult.Success) { return localResult;} result = result.Combine(localResult);

return result;
}
return MatchResult.Fail;}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
var inputBs = currBs;
if( compound is TdTableContentsSourceOption ) {TdTableContentsSourceOption _cmp= (TdTableContentsSourceOption )compound;
      	IEnumerable<IMatchResult> localResults;
localResults=ValuePropMatcher.MultiMatchCompound(_cmp.Value,inputBs,ctxt);
foreach(var bs0 in localResults)
{
inputBs = bs0;
yield return inputBs;
}
}
}

public override void  GenerateMatchinePattern(StringBuilder builder)
{
builder.Append("(");
builder.Append("TdTableContentsSourceOption _");
builder.Append(": (");
builder.Append("(");
// Only the type name in the pattern text differs from the matcher above.
builder.Append("@`_.Value` :"); ValuePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");builder.Append(")");
}} public class TdAsTableOrViewReferenceMatcher : BaseTypeMatcher
{
 /// <summary>
 /// Reference and WithOrWithoutData are required. AndStatistics is optional and, unlike the atom
 /// options above, its value is matched as a compound.
 /// </summary>
 private IMatcher ReferencePropMatcher ;private IMatcher WithOrWithoutDataPropMatcher ;private OptionMatcher AndStatisticsPropMatcher ;public TdAsTableOrViewReferenceMatcher (IMatcher ReferencePropMatcher,IMatcher WithOrWithoutDataPropMatcher,OptionMatcher AndStatisticsPropMatcher){
    this.ReferencePropMatcher=ReferencePropMatcher;this.WithOrWithoutDataPropMatcher=WithOrWithoutDataPropMatcher;this.AndStatisticsPropMatcher=AndStatisticsPropMatcher;
}public override IMatchResult Match(ICompound compound)/*Match atom*/
{ if( compound is TdAsTableOrViewReference ) {TdAsTableOrViewReference _cmp= (TdAsTableOrViewReference )compound;
 var result = new MatchResult(true);
IMatchResult localResult;
localResult=ReferencePropMatcher.MatchCompound(_cmp.Reference);
if(!localResult.Success) { return localResult;} result = result.Combine(localResult);
localResult=WithOrWithoutDataPropMatcher.MatchCompound(_cmp.WithOrWithoutData);
if(!localResult.Success) { return localResult;} result = result.Combine(localResult);
// Presence rule for AndStatistics, checked only after both required properties have passed.
if ( _cmp.AndStatistics.HasValue && AndStatisticsPropMatcher.Specified )
		localResult = AndStatisticsPropMatcher.Matcher.MatchCompound(_cmp.AndStatistics.Value);
else if ( !_cmp.AndStatistics.HasValue && !AndStatisticsPropMatcher.Specified )
		localResult = new MatchResult(true);
else
		localResult = MatchResult.Fail;
if(!localResult.Success) { return localResult;} result = result.Combine(localResult);

return result;
}
return MatchResult.Fail;}

/// <summary>
/// Reference and WithOrWithoutData alternatives are crossed, and each pair is carried into the
/// AndStatistics step.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
var inputBs = currBs;
if( compound is TdAsTableOrViewReference ) {TdAsTableOrViewReference _cmp= (TdAsTableOrViewReference )compound;
      	foreach(var bs0 in ReferencePropMatcher.MultiMatchCompound(_cmp.Reference,inputBs,ctxt))
{
inputBs = bs0;
      	foreach(var bs1 in WithOrWithoutDataPropMatcher.MultiMatchCompound(_cmp.WithOrWithoutData,inputBs,ctxt))
{
inputBs = bs1;
 IEnumerable<IMatchResult> localResults;
// This check sits inside two loops, but yield break ends the whole enumeration. A presence
// mismatch therefore yields nothing, even when Reference and WithOrWithoutData matched.
if ( _cmp.AndStatistics.HasValue && AndStatisticsPropMatcher.Specified )
		localResults = AndStatisticsPropMatcher.Matcher.MultiMatchCompound(_cmp.AndStatistics.Value, inputBs, ctxt);
else if ( !_cmp.AndStatistics.HasValue && !AndStatisticsPropMatcher.Specified )
		localResults = MatchResult.SingleElementSequence(inputBs);
else
		yield break;
foreach(var bs2 in localResults)
{
inputBs = bs2;
yield return inputBs;
}
}
}
}
}

/// <summary>
/// The output is (TdAsTableOrViewReference _: ((@`_.Reference` :R)&amp;(@`_.WithOrWithoutData`
/// :W)&amp;(@`_.AndStatistics` :A))).
/// </summary>
public override void  GenerateMatchinePattern(StringBuilder builder)
{
builder.Append("(");
builder.Append("TdAsTableOrViewReference _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.Reference` :"); ReferencePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.WithOrWithoutData` :"); WithOrWithoutDataPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.AndStatistics` :"); AndStatisticsPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");builder.Append(")");
}} public class TdCreateTableOptionScopeMatcher : BaseTypeMatcher
{
 /// <summary>
 /// Both properties are optional and matched as compounds. The node matches only when each
 /// property's presence agrees with its own Specified flag, whichever of the four presence
 /// combinations it has.
 /// </summary>
 private OptionMatcher MultisetOrSetPropMatcher ;private OptionMatcher TableScopePropMatcher ;public TdCreateTableOptionScopeMatcher (OptionMatcher MultisetOrSetPropMatcher,OptionMatcher TableScopePropMatcher){
    this.MultisetOrSetPropMatcher=MultisetOrSetPropMatcher;this.TableScopePropMatcher=TableScopePropMatcher;
}public override IMatchResult Match(ICompound compound)/*Match atom*/
{ if( compound is TdCreateTableOptionScope ) {TdCreateTableOptionScope _cmp= (TdCreateTableOptionScope )compound;
 var result = new MatchResult(true);
IMatchResult localResult;
// MultisetOrSet is checked first; a failure here returns before TableScope is looked at.
if ( _cmp.MultisetOrSet.HasValue && MultisetOrSetPropMatcher.Specified )
		localResult = MultisetOrSetPropMatcher.Matcher.MatchCompound(_cmp.MultisetOrSet.Value);
else if ( !_cmp.MultisetOrSet.HasValue && !MultisetOrSetPropMatcher.Specified )
		localResult = new MatchResult(true);
else
		localResult = MatchResult.Fail;
if(!localResult.Success) { return localResult;} result = result.Combine(localResult);
// TableScope gets the same independent presence test.
if ( _cmp.TableScope.HasValue && TableScopePropMatcher.Specified )
		localResult = TableScopePropMatcher.Matcher.MatchCompound(_cmp.TableScope.Value);
else if ( !_cmp.TableScope.HasValue && !TableScopePropMatcher.Specified )
		localResult = new MatchResult(true);
else
		localResult = MatchResult.Fail;
if(!localResult.Success) { return localResult;} result = result.Combine(localResult);

return result;
}
return MatchResult.Fail;}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
var inputBs = currBs;
if( compound is TdCreateTableOptionScope ) {TdCreateTableOptionScope _cmp= (TdCreateTableOptionScope )compound;
      	IEnumerable<IMatchResult> localResults;
// A MultisetOrSet mismatch ends the sequence with yield break.
if ( _cmp.MultisetOrSet.HasValue && MultisetOrSetPropMatcher.Specified )
		localResults = MultisetOrSetPropMatcher.Matcher.MultiMatchCompound(_cmp.MultisetOrSet.Value, inputBs, ctxt);
else if ( !_cmp.MultisetOrSet.HasValue && !MultisetOrSetPropMatcher.Specified )
		localResults = MatchResult.SingleElementSequence(inputBs);
else
		yield break;
foreach(var bs0 in localResults)
{
inputBs = bs0;
 IEnumerable<IMatchResult> localResults1;
// break leaves the loop over MultisetOrSet alternatives. Nothing follows that loop, so a
// TableScope mismatch also ends the sequence with nothing yielded.
if ( _cmp.TableScope.HasValue && TableScopePropMatcher.Specified )
		localResults1 = TableScopePropMatcher.Matcher.MultiMatchCompound(_cmp.TableScope.Value, inputBs, ctxt);
else if ( !_cmp.TableScope.HasValue && !TableScopePropMatcher.Specified )
		localResults1 = MatchResult.SingleElementSequence(inputBs);
else
		break;
// Each TableScope alternative is yielded on top of the bindings of the current MultisetOrSet
// alternative.
foreach(var bs1 in localResults1)
{
inputBs = bs1;
yield return inputBs;
}
}
}
}

public override void  GenerateMatchinePattern(StringBuilder builder)
{
builder.Append("(");
builder.Append("TdCreateTableOptionScope _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.MultisetOrSet` :"); MultisetOrSetPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
// The output is (TdCreateTableOptionScope _: ((@`_.MultisetOrSet` :M)&(@`_.TableScope` :T))).
builder.Append("@`_.TableScope` :"); TableScopePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");builder.Append(")");
}} public partial class TdCreateTablePropertyMatcher : BaseTypeMatcher
{
 /// <summary>
 /// Comma is optional and matched as an atom; TableOption is required and matched as a compound.
 /// </summary>
 private OptionMatcher CommaPropMatcher ;private IMatcher TableOptionPropMatcher ;public TdCreateTablePropertyMatcher (OptionMatcher CommaPropMatcher,IMatcher TableOptionPropMatcher){
    this.CommaPropMatcher=CommaPropMatcher;this.TableOptionPropMatcher=TableOptionPropMatcher;
}public override IMatchResult Match(ICompound compound)/*Match atom*/
{ if( compound is TdCreateTableProperty ) {TdCreateTableProperty _cmp= (TdCreateTableProperty )compound;
 var result = new MatchResult(true);
IMatchResult localResult;
// Comma's presence must agree with Specified. A node with a Comma fails against a pattern that
// leaves Comma unspecified.
if ( _cmp.Comma.HasValue && CommaPropMatcher.Specified )
		localResult = CommaPropMatcher.Matcher.MatchAtom(_cmp.Comma.Value);
else if ( !_cmp.Comma.HasValue && !CommaPropMatcher.Specified )
		localResult = new MatchResult(true);
else
		localResult = MatchResult.Fail;
if(!localResult.Success) { return localResult;} result = result.Combine(localResult);
// TableOption is checked only after the Comma test has passed.
localResult=TableOptionPropMatcher.MatchCompound(_cmp.TableOption);
if(!localResult.Success) { return localResult;} result = result.Combine(localResult);

return result;
}
// A failed type test falls back to MatchResult.Fail, as in the other matchers.
return MatchResult.Fail;}
}
}
}

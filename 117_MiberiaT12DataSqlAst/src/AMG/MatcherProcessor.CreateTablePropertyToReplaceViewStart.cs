/*
 * Matchers that test parsed create-table and view-start tree nodes against patterns made of
 * per-property option matchers. Each matcher first checks the node's runtime type; matchers with
 * properties then visit them in a fixed order, and a property passes only when its presence on the
 * node agrees with whether its option matcher is Specified, with the nested matcher deciding when
 * both are present. Match folds these checks into one result and stops at the first failure, while
 * MultiMatchCompound threads a running result through nested loops and yields every combination
 * the nested matchers produce. GenerateMatchinePattern writes a text pattern in the same property
 * order, with each property clause joined by "&".
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG {
  public abstract partial class MatcherProcessor : BaseMatcherProcessor {
    #region CompoundMatchers
    #region TdCreateTablePropertyMatcher
    public partial class TdCreateTablePropertyMatcher : BaseTypeMatcher {
/// <summary>
/// Enumerates every way a TdCreateTableProperty node matches, starting from currBs; a node of any
/// other type yields nothing, because the type test falls through to the end of the iterator.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
var curr = currBs;
if(compound is TdCreateTableProperty){
var csCompound = (TdCreateTableProperty)compound;
IEnumerable<IMatchResult> temp_res1;
// Comma is an atom, so it goes through MultiMatchAtom; present with a Specified matcher delegates,
// absent with an unspecified matcher passes currBs through as a single result, and either mismatch
// ends the sequence empty.
if(csCompound.Comma.HasValue && this.CommaPropMatcher.Specified) temp_res1 = this.CommaPropMatcher.Matcher.MultiMatchAtom(csCompound.Comma.Value, curr, ctxt);
else if (!csCompound.Comma.HasValue && !this.CommaPropMatcher.Specified) temp_res1 = MatchResult.SingleElementSequence(curr);
else yield break;
foreach(var res1 in temp_res1) {
curr = res1;
// TableOption has no presence check and is always matched, with each Comma result as the starting
// point, so the yield count is the sum of TableOption results over all Comma results.
foreach (var resInternal in this.TableOptionPropMatcher.MultiMatchCompound(csCompound.TableOption, curr, ctxt)) {
curr = resInternal; yield return curr; }
}
}
}
/// <summary>
/// With sub-patterns C and T this appends "(TdCreateTableProperty _: ((@`_.Comma`
/// :C)&amp;(@`_.TableOption` :T)))", keeping the property order used by the matching methods.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder){
builder.Append("(");
builder.Append("TdCreateTableProperty _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.Comma` :");
this.CommaPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.TableOption` :");
this.TableOptionPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");}
}
    #endregion

    #region TdCreateTableScopeOptionMatcher
    /// <summary>
    /// Matches TdCreateTableScopeOption nodes on two optional compound properties, TableScope then
    /// MultisetOrSet, each governed by its own OptionMatcher.
    /// </summary>
    public class TdCreateTableScopeOptionMatcher : BaseTypeMatcher {
/// <summary>
/// Each OptionMatcher pairs a Specified flag with a nested Matcher; when Specified is false, the
/// pattern requires the property to be absent rather than treating it as a wildcard.
/// </summary>
private OptionMatcher TableScopePropMatcher;
private OptionMatcher MultisetOrSetPropMatcher;
public TdCreateTableScopeOptionMatcher(OptionMatcher TableScopePropMatcher, OptionMatcher MultisetOrSetPropMatcher) {
this.TableScopePropMatcher = TableScopePropMatcher;
this.MultisetOrSetPropMatcher = MultisetOrSetPropMatcher; }
/// <summary>
/// Starts from a successful empty result and combines each property's result in order, so the
/// returned result carries what both property checks contributed.
/// </summary>
public override IMatchResult Match(ICompound compound){
if(compound is TdCreateTableScopeOption){
var csCompound = (TdCreateTableScopeOption)compound;
IMatchResult curr = new MatchResult(true);
IMatchResult temp1;
// Four cases: present and Specified delegates to the nested matcher; absent and unspecified
// succeeds; present but unspecified, or absent but Specified, fails.
if(csCompound.TableScope.HasValue && this.TableScopePropMatcher.Specified) temp1 = this.TableScopePropMatcher.Matcher.MatchCompound(csCompound.TableScope.Value);
else if (!csCompound.TableScope.HasValue && !this.TableScopePropMatcher.Specified) temp1 = new MatchResult(true);
else temp1 = MatchResult.Fail;
// The failing sub-result is returned as it is rather than MatchResult.Fail, so the caller sees
// what the nested matcher produced, and MultisetOrSet is never checked.
if(!temp1.Success) return temp1; 
curr = curr.Combine(temp1);
IMatchResult temp2;
if(csCompound.MultisetOrSet.HasValue && this.MultisetOrSetPropMatcher.Specified) temp2 = this.MultisetOrSetPropMatcher.Matcher.MatchCompound(csCompound.MultisetOrSet.Value);
else if (!csCompound.MultisetOrSet.HasValue && !this.MultisetOrSetPropMatcher.Specified) temp2 = new MatchResult(true);
else temp2 = MatchResult.Fail;
if(!temp2.Success) return temp2; 
curr = curr.Combine(temp2);
return curr; }
else return MatchResult.Fail;}
/// <summary>
/// Nested enumeration: if TableScope yields 2 results and MultisetOrSet yields 3 for each, six
/// results come out, each built on the TableScope result it started from.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
var curr = currBs;
if(compound is TdCreateTableScopeOption){
var csCompound = (TdCreateTableScopeOption)compound;
IEnumerable<IMatchResult> temp_res1;
if(csCompound.TableScope.HasValue && this.TableScopePropMatcher.Specified) temp_res1 = this.TableScopePropMatcher.Matcher.MultiMatchCompound(csCompound.TableScope.Value, curr, ctxt);
else if (!csCompound.TableScope.HasValue && !this.TableScopePropMatcher.Specified) temp_res1 = MatchResult.SingleElementSequence(curr);
else yield break;
foreach(var res1 in temp_res1) {
// curr is reset from the outer loop variable on every pass, so the MultisetOrSet matching for the
// next TableScope result never starts from a result left by the previous inner loop.
curr = res1;
IEnumerable<IMatchResult> temp_res2;
if(csCompound.MultisetOrSet.HasValue && this.MultisetOrSetPropMatcher.Specified) temp_res2 = this.MultisetOrSetPropMatcher.Matcher.MultiMatchCompound(csCompound.MultisetOrSet.Value, curr, ctxt);
else if (!csCompound.MultisetOrSet.HasValue && !this.MultisetOrSetPropMatcher.Specified) temp_res2 = MatchResult.SingleElementSequence(curr);
else break;
foreach(var res2 in temp_res2) {
curr = res2; yield return curr; }
}
}
}
/// <summary>
/// With sub-patterns S and M this appends "(TdCreateTableScopeOption _: ((@`_.TableScope`
/// :S)&amp;(@`_.MultisetOrSet` :M)))".
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder){
builder.Append("(");
builder.Append("TdCreateTableScopeOption _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.TableScope` :");
this.TableScopePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.MultisetOrSet` :");
this.MultisetOrSetPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");}
}
    #endregion

    #region TdCreateTableStartMatcher
    /// <summary>
    /// Matches TdCreateTableStart nodes on five optional properties, checked in this order:
    /// Attributes, Trace, OrReplace, TableScope, IfNotExists.
    /// </summary>
    public class TdCreateTableStartMatcher : BaseTypeMatcher {
private OptionMatcher AttributesPropMatcher;
private OptionMatcher TracePropMatcher;
private OptionMatcher OrReplacePropMatcher;
private OptionMatcher TableScopePropMatcher;
private OptionMatcher IfNotExistsPropMatcher;
public TdCreateTableStartMatcher(OptionMatcher AttributesPropMatcher, OptionMatcher TracePropMatcher, OptionMatcher OrReplacePropMatcher, OptionMatcher TableScopePropMatcher, OptionMatcher IfNotExistsPropMatcher) {
this.AttributesPropMatcher = AttributesPropMatcher;
this.TracePropMatcher = TracePropMatcher;
this.OrReplacePropMatcher = OrReplacePropMatcher;
this.TableScopePropMatcher = TableScopePropMatcher;
this.IfNotExistsPropMatcher = IfNotExistsPropMatcher; }
/// <summary>
/// Same fold as the other Match methods: each property's result is combined into curr, and the
/// first failing property returns at once, so later properties are never examined.
/// </summary>
public override IMatchResult Match(ICompound compound){
if(compound is TdCreateTableStart){
var csCompound = (TdCreateTableStart)compound;
IMatchResult curr = new MatchResult(true);
IMatchResult temp1;
if(csCompound.Attributes.HasValue && this.AttributesPropMatcher.Specified) temp1 = this.AttributesPropMatcher.Matcher.MatchCompound(csCompound.Attributes.Value);
else if (!csCompound.Attributes.HasValue && !this.AttributesPropMatcher.Specified) temp1 = new MatchResult(true);
else temp1 = MatchResult.Fail;
if(!temp1.Success) return temp1; 
curr = curr.Combine(temp1);
IMatchResult temp2;
// Trace is an atom-valued property, so the nested matcher's MatchAtom is used instead of
// MatchCompound; the presence rules are the same.
if(csCompound.Trace.HasValue && this.TracePropMatcher.Specified) temp2 = this.TracePropMatcher.Matcher.MatchAtom(csCompound.Trace.Value);
else if (!csCompound.Trace.HasValue && !this.TracePropMatcher.Specified) temp2 = new MatchResult(true);
else temp2 = MatchResult.Fail;
if(!temp2.Success) return temp2; 
curr = curr.Combine(temp2);
IMatchResult temp3;
if(csCompound.OrReplace.HasValue && this.OrReplacePropMatcher.Specified) temp3 = this.OrReplacePropMatcher.Matcher.MatchCompound(csCompound.OrReplace.Value);
else if (!csCompound.OrReplace.HasValue && !this.OrReplacePropMatcher.Specified) temp3 = new MatchResult(true);
else temp3 = MatchResult.Fail;
if(!temp3.Success) return temp3; 
curr = curr.Combine(temp3);
IMatchResult temp4;
if(csCompound.TableScope.HasValue && this.TableScopePropMatcher.Specified) temp4 = this.TableScopePropMatcher.Matcher.MatchCompound(csCompound.TableScope.Value);
else if (!csCompound.TableScope.HasValue && !this.TableScopePropMatcher.Specified) temp4 = new MatchResult(true);
else temp4 = MatchResult.Fail;
if(!temp4.Success) return temp4; 
curr = curr.Combine(temp4);
IMatchResult temp5;
if(csCompound.IfNotExists.HasValue && this.IfNotExistsPropMatcher.Specified) temp5 = this.IfNotExistsPropMatcher.Matcher.MatchCompound(csCompound.IfNotExists.Value);
else if (!csCompound.IfNotExists.HasValue && !this.IfNotExistsPropMatcher.Specified) temp5 = new MatchResult(true);
else temp5 = MatchResult.Fail;
if(!temp5.Success) return temp5; 
curr = curr.Combine(temp5);
return curr; }
else return MatchResult.Fail;}
/// <summary>
/// Five nested loops, one per property in Match's order; the yield count is the product of the
/// per-level counts along each path, and a presence mismatch at any level leaves the sequence
/// empty.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
var curr = currBs;
if(compound is TdCreateTableStart){
var csCompound = (TdCreateTableStart)compound;
IEnumerable<IMatchResult> temp_res1;
if(csCompound.Attributes.HasValue && this.AttributesPropMatcher.Specified) temp_res1 = this.AttributesPropMatcher.Matcher.MultiMatchCompound(csCompound.Attributes.Value, curr, ctxt);
else if (!csCompound.Attributes.HasValue && !this.AttributesPropMatcher.Specified) temp_res1 = MatchResult.SingleElementSequence(curr);
else yield break;
foreach(var res1 in temp_res1) {
curr = res1;
IEnumerable<IMatchResult> temp_res2;
if(csCompound.Trace.HasValue && this.TracePropMatcher.Specified) temp_res2 = this.TracePropMatcher.Matcher.MultiMatchAtom(csCompound.Trace.Value, curr, ctxt);
else if (!csCompound.Trace.HasValue && !this.TracePropMatcher.Specified) temp_res2 = MatchResult.SingleElementSequence(curr);
else break;
foreach(var res2 in temp_res2) {
curr = res2;
IEnumerable<IMatchResult> temp_res3;
if(csCompound.OrReplace.HasValue && this.OrReplacePropMatcher.Specified) temp_res3 = this.OrReplacePropMatcher.Matcher.MultiMatchCompound(csCompound.OrReplace.Value, curr, ctxt);
else if (!csCompound.OrReplace.HasValue && !this.OrReplacePropMatcher.Specified) temp_res3 = MatchResult.SingleElementSequence(curr);
else yield break;
foreach(var res3 in temp_res3) {
curr = res3;
IEnumerable<IMatchResult> temp_res4;
if(csCompound.TableScope.HasValue && this.TableScopePropMatcher.Specified) temp_res4 = this.TableScopePropMatcher.Matcher.MultiMatchCompound(csCompound.TableScope.Value, curr, ctxt);
else if (!csCompound.TableScope.HasValue && !this.TableScopePropMatcher.Specified) temp_res4 = MatchResult.SingleElementSequence(curr);
else yield break;
foreach(var res4 in temp_res4) {
curr = res4;
IEnumerable<IMatchResult> temp_res5;
if(csCompound.IfNotExists.HasValue && this.IfNotExistsPropMatcher.Specified) temp_res5 = this.IfNotExistsPropMatcher.Matcher.MultiMatchCompound(csCompound.IfNotExists.Value, curr, ctxt);
else if (!csCompound.IfNotExists.HasValue && !this.IfNotExistsPropMatcher.Specified) temp_res5 = MatchResult.SingleElementSequence(curr);
else yield break;
foreach(var res5 in temp_res5) {
curr = res5; yield return curr; }
}
}
}
}
}
}
/// <summary>
/// Writes the five property clauses, joined by "&amp;", inside "(TdCreateTableStart _: (...))", in
/// the same order the matching methods check them.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder){
builder.Append("(");
builder.Append("TdCreateTableStart _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.Attributes` :");
this.AttributesPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Trace` :");
this.TracePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.OrReplace` :");
this.OrReplacePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.TableScope` :");
this.TableScopePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.IfNotExists` :");
this.IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");}
}
    #endregion

    #region TdCTMatcher
    /// <summary>
    /// TdCT nodes have no properties to compare, so a type test alone decides the match.
    /// </summary>
    public class TdCTMatcher() : BaseTypeMatcher {
public override IMatchResult Match(ICompound compound){
if(compound is TdCT){
var csCompound = (TdCT)compound;
return new MatchResult(true); }
else return MatchResult.Fail;}
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
var curr = currBs;
if(compound is TdCT){
var csCompound = (TdCT)compound;
// Passes the incoming result through unchanged as the only element, so this matcher adds nothing
// to the result and does not multiply the result count.
yield return curr; }
else yield break;
}
public override void GenerateMatchinePattern(StringBuilder builder){
builder.Append("(");
builder.Append("TdCT _");
builder.Append(")");}
}
    #endregion

    #region TdGeneratedAsTimeColumnMatcher
    /// <summary>
    /// Matches TdGeneratedAsTimeColumn nodes on the single optional atom property System.
    /// </summary>
    public class TdGeneratedAsTimeColumnMatcher : BaseTypeMatcher {
private OptionMatcher SystemPropMatcher;
public TdGeneratedAsTimeColumnMatcher(OptionMatcher SystemPropMatcher) {
this.SystemPropMatcher = SystemPropMatcher; }
public override IMatchResult Match(ICompound compound){
if(compound is TdGeneratedAsTimeColumn){
var csCompound = (TdGeneratedAsTimeColumn)compound;
IMatchResult curr = new MatchResult(true);
IMatchResult temp1;
// System goes through MatchAtom under the same four-case presence rule; with one property, the
// combined result is the empty starting result combined with this one.
if(csCompound.System.HasValue && this.SystemPropMatcher.Specified) temp1 = this.SystemPropMatcher.Matcher.MatchAtom(csCompound.System.Value);
else if (!csCompound.System.HasValue && !this.SystemPropMatcher.Specified) temp1 = new MatchResult(true);
else temp1 = MatchResult.Fail;
if(!temp1.Success) return temp1; 
curr = curr.Combine(temp1);
return curr; }
else return MatchResult.Fail;}
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
var curr = currBs;
if(compound is TdGeneratedAsTimeColumn){
var csCompound = (TdGeneratedAsTimeColumn)compound;
IEnumerable<IMatchResult> temp_res1;
// The nested matcher's results pass straight through; a presence mismatch yields nothing.
if(csCompound.System.HasValue && this.SystemPropMatcher.Specified) temp_res1 = this.SystemPropMatcher.Matcher.MultiMatchAtom(csCompound.System.Value, curr, ctxt);
else if (!csCompound.System.HasValue && !this.SystemPropMatcher.Specified) temp_res1 = MatchResult.SingleElementSequence(curr);
else yield break;
foreach(var res1 in temp_res1) {
curr = res1; yield return curr; }
}
}
/// <summary>
/// Produces "(TdGeneratedAsTimeColumn _: ((@`_.System` :X)))" for a sub-pattern X.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder){
builder.Append("(");
builder.Append("TdGeneratedAsTimeColumn _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.System` :");
this.SystemPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");}
}
    #endregion

    #region TdMultiSetMatcher
    /// <summary>
    /// Type-only matcher: any TdMultiSet node matches, and the pattern is "(TdMultiSet _)".
    /// </summary>
    public class TdMultiSetMatcher() : BaseTypeMatcher {
public override IMatchResult Match(ICompound compound){
if(compound is TdMultiSet){
var csCompound = (TdMultiSet)compound;
return new MatchResult(true); }
else return MatchResult.Fail;}
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
var curr = currBs;
if(compound is TdMultiSet){
var csCompound = (TdMultiSet)compound;
yield return curr; }
else yield break;
}
public override void GenerateMatchinePattern(StringBuilder builder){
builder.Append("(");
builder.Append("TdMultiSet _");
builder.Append(")");}
}
    #endregion

    #region TdSetMatcher
    /// <summary>
    /// Type-only matcher: any TdSet node matches, and the pattern is "(TdSet _)".
    /// </summary>
    public class TdSetMatcher() : BaseTypeMatcher {
public override IMatchResult Match(ICompound compound){
if(compound is TdSet){
var csCompound = (TdSet)compound;
return new MatchResult(true); }
else return MatchResult.Fail;}
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
var curr = currBs;
if(compound is TdSet){
var csCompound = (TdSet)compound;
yield return curr; }
else yield break;
}
public override void GenerateMatchinePattern(StringBuilder builder){
builder.Append("(");
builder.Append("TdSet _");
builder.Append(")");}
}
    #endregion

    #region TdCVStartMatcher
    /// <summary>
    /// Type-only matcher: any TdCVStart node matches, and MultiMatchCompound passes the incoming
    /// result through unchanged.
    /// </summary>
    public class TdCVStartMatcher() : BaseTypeMatcher {
public override IMatchResult Match(ICompound compound){
if(compound is TdCVStart){
var csCompound = (TdCVStart)compound;
return new MatchResult(true); }
else return MatchResult.Fail;}
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
var curr = currBs;
if(compound is TdCVStart){
var csCompound = (TdCVStart)compound;
yield return curr; }
else yield break;
}
public override void GenerateMatchinePattern(StringBuilder builder){
builder.Append("(");
builder.Append("TdCVStart _");
builder.Append(")");}
}
    #endregion

    #region TdReplaceViewStartMatcher
    public partial class TdReplaceViewStartMatcher : BaseTypeMatcher {
/// <summary>
/// Governs the atom-valued Recursive property; if it is not Specified, only nodes without Recursive
/// match.
/// </summary>
private OptionMatcher RecursivePropMatcher;
public TdReplaceViewStartMatcher(OptionMatcher RecursivePropMatcher) {
this.RecursivePropMatcher = RecursivePropMatcher; }
/// <summary>
/// Matches TdReplaceViewStart nodes on Recursive alone; a node of another type, or a presence
/// mismatch, gives a failure.
/// </summary>
public override IMatchResult Match(ICompound compound){
if(compound is TdReplaceViewStart){
var csCompound = (TdReplaceViewStart)compound;
IMatchResult curr = new MatchResult(true);
IMatchResult temp1;
if(csCompound.Recursive.HasValue && this.RecursivePropMatcher.Specified) temp1 = this.RecursivePropMatcher.Matcher.MatchAtom(csCompound.Recursive.Value);
else if (!csCompound.Recursive.HasValue && !this.RecursivePropMatcher.Specified) temp1 = new MatchResult(true);
else temp1 = MatchResult.Fail;
if(!temp1.Success) return temp1; 
curr = curr.Combine(temp1);
return curr; }
else return MatchResult.Fail;}
}
    #endregion
    #endregion
  }
}

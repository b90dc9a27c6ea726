using System.Collections.Generic;
using System.Text;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.Ora.Sql.Ast.AMG {
public abstract partial class MatcherProcessor : BaseMatcherProcessor{
public partial class OraOnlyTableReferenceMatcher : BaseTypeMatcher {
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
// Each nesting level passes the bindings chosen by the level above into the next property matcher.
// Every yielded result carries the bindings of one full path through Partition, For and Partitions
// in that order. eBs must be reassigned from the loop variable before the inner call. Otherwise,
// the inner matcher would see bindings from a sibling alternative.
var eBs = currBs;
// For a node of any other type, the sequence is empty rather than containing a failure.
if (compound is OraOnlyTableReference) {
var ot = (OraOnlyTableReference)compound;
foreach (var t1 in TableExpressionPropMatcher.MultiMatchCompound(ot.TableExpression, eBs, ctxt)) {
eBs = t1;
// The option sequence is matched from index 0, so the whole Options list takes part in the match.
foreach (var t5 in OptionsPropMatcher.MultiMatch(0, ot.Options, eBs, ctxt)) {
eBs = t5;
yield return eBs;
}
}
}
}

/// <summary>
/// The pattern text is wrapped as "(Type _: (...))", and each property appears as "(@`_.Name`
/// :&lt;sub-pattern&gt;)" joined by "&amp;". The properties come in the same order the matchers
/// test them.
/// </summary>
public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
{
builder.Append("(");
builder.Append("OraOnlyTableReference _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.TableExpression` :");
TableExpressionPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Options` :");
OptionsPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}

public class OraPartitionExtensionClauseMatcher : BaseTypeMatcher {
private IMatcher PartitionPropMatcher; // OraPartitionExtensionClause
private OptionMatcher ForPropMatcher; // OraPartitionExtensionClause
private IMatcher PartitionsPropMatcher; // OraPartitionExtensionClause

public OraPartitionExtensionClauseMatcher(IMatcher PartitionPropMatcher, OptionMatcher ForPropMatcher, IMatcher PartitionsPropMatcher) : base() {
this.PartitionPropMatcher = PartitionPropMatcher;
this.ForPropMatcher = ForPropMatcher;
this.PartitionsPropMatcher = PartitionsPropMatcher;
}

public override IMatchResult Match(ICompound compound)
{
IMatchResult result;
if (compound is OraPartitionExtensionClause) {
IMatchResult eq;
var it = (OraPartitionExtensionClause)compound;
// The result starts as an empty success, so each property's result is combined into it. A node
// with no failing property returns the union of all their bindings.
result = new MatchResult(true);
eq = PartitionPropMatcher.MatchAtom(it.Partition);
// The failing property's own result is returned at once. Later properties are never evaluated, so
// their cost and side effects are skipped.
if(!eq.Success)return eq;
result = result.Combine(eq);
// An optional part matches in three ways. If the node has the value and the pattern specifies it,
// the inner matcher decides. If both lack it, the part succeeds with nothing bound. Any presence
// mismatch fails.
if(it.For.HasValue && ForPropMatcher.Specified){
eq = ForPropMatcher.Matcher.MatchAtom(it.For.Value);
}else if(!it.For.HasValue && !ForPropMatcher.Specified){
eq = new MatchResult(true);
}else{
eq = MatchResult.Fail;
}
if(!eq.Success)return eq;
result = result.Combine(eq);
eq = PartitionsPropMatcher.MatchCompound(it.Partitions);
if(!eq.Success)return eq;
result = result.Combine(eq);
}else {
// A node of any other type fails without any property being examined.
result = MatchResult.Fail;
}
return result;
}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
var eBs = currBs;
if (compound is OraPartitionExtensionClause) {
var il = (OraPartitionExtensionClause)compound;
foreach (var t1 in PartitionPropMatcher.MultiMatchAtom(il.Partition, eBs, ctxt)) {
eBs = t1;
IEnumerable<IMatchResult> t2;
// This uses the same three-way rule as Match. When both sides lack the value, the current bindings
// pass through unchanged as a one-element sequence.
if(il.For.HasValue && ForPropMatcher.Specified){
t2 = ForPropMatcher.Matcher.MultiMatchAtom(il.For.Value, eBs, ctxt);
}else if(!il.For.HasValue && !ForPropMatcher.Specified){
t2 = MatchResult.SingleElementSequence(eBs);
}else{
// This exits the loop over Partition matches, so the whole sequence ends with no results. The For
// presence check does not depend on the Partition binding, so a mismatch here fails every
// alternative.
break;
}
foreach (var t3 in t2) {
eBs = t3;
foreach (var t4 in PartitionsPropMatcher.MultiMatchCompound(il.Partitions, eBs, ctxt)) {
eBs = t4;
yield return eBs;
}
}
}
}
}

public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
{
builder.Append("(");
builder.Append("OraPartitionExtensionClause _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.Partition` :");
PartitionPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.For` :");
// For an option matcher, the sub-pattern text comes from the OptionMatcher itself, whether or not
// the option is specified.
ForPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Partitions` :");
PartitionsPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}

public class OraPivotOperationMatcher : BaseTypeMatcher {
private IMatcher PivotUnpivotPropMatcher; // OraPivotOperation
private OptionMatcher XmlPropMatcher; // OraPivotOperation
private ISeqMatcher<global::Miberia.AnsiSql.AST.SqlAggregateExpressionAs> AggregateFunctionListPropMatcher; // OraPivotOperation
private IMatcher ForPropMatcher; // OraPivotOperation
private OptionMatcher WithAggregateFunctionListPropMatcher; // OraPivotOperation
private OptionMatcher AsDerivedTableNamePropMatcher; // OraPivotOperation
private OptionMatcher DerivedColumnListPropMatcher; // OraPivotOperation

public OraPivotOperationMatcher(IMatcher PivotUnpivotPropMatcher, OptionMatcher XmlPropMatcher, ISeqMatcher<global::Miberia.AnsiSql.AST.SqlAggregateExpressionAs> AggregateFunctionListPropMatcher, IMatcher ForPropMatcher, OptionMatcher WithAggregateFunctionListPropMatcher, OptionMatcher AsDerivedTableNamePropMatcher, OptionMatcher DerivedColumnListPropMatcher) : base() {
this.PivotUnpivotPropMatcher = PivotUnpivotPropMatcher;
this.XmlPropMatcher = XmlPropMatcher;
this.AggregateFunctionListPropMatcher = AggregateFunctionListPropMatcher;
this.ForPropMatcher = ForPropMatcher;
this.WithAggregateFunctionListPropMatcher = WithAggregateFunctionListPropMatcher;
this.AsDerivedTableNamePropMatcher = AsDerivedTableNamePropMatcher;
this.DerivedColumnListPropMatcher = DerivedColumnListPropMatcher;
}

public override IMatchResult Match(ICompound compound)
{
IMatchResult result;
if (compound is OraPivotOperation) {
IMatchResult eq;
var it = (OraPivotOperation)compound;
// PivotUnpivot, For, AsDerivedTableName and DerivedColumnList are read through the
// SqlPivotUnpivotClause view. Xml and both aggregate lists are read from the Oracle node. The cast
// throws if the node is not that clause type.
var clause = (global::Miberia.AnsiSql.AST.SqlPivotUnpivotClause)it;
result = new MatchResult(true);
eq = PivotUnpivotPropMatcher.MatchAtom(clause.PivotUnpivot);
if(!eq.Success)return eq;
result = result.Combine(eq);
if(it.Xml.HasValue && XmlPropMatcher.Specified){
eq = XmlPropMatcher.Matcher.MatchAtom(it.Xml.Value);
}else if(!it.Xml.HasValue && !XmlPropMatcher.Specified){
eq = new MatchResult(true);
}else{
eq = MatchResult.Fail;
}
if(!eq.Success)return eq;
result = result.Combine(eq);
// The sequence matcher starts at element 0 of AggregateFunctionList.
eq = AggregateFunctionListPropMatcher.Match(0, it.AggregateFunctionList);
if(!eq.Success)return eq;
result = result.Combine(eq);
eq = ForPropMatcher.MatchCompound(clause.For);
if(!eq.Success)return eq;
result = result.Combine(eq);
if(it.WithAggregateFunctionList.HasValue && WithAggregateFunctionListPropMatcher.Specified){
eq = WithAggregateFunctionListPropMatcher.Matcher.MatchCompound(it.WithAggregateFunctionList.Value);
}else if(!it.WithAggregateFunctionList.HasValue && !WithAggregateFunctionListPropMatcher.Specified){
eq = new MatchResult(true);
}else{
eq = MatchResult.Fail;
}
if(!eq.Success)return eq;
result = result.Combine(eq);
if(clause.AsDerivedTableName.HasValue && AsDerivedTableNamePropMatcher.Specified){
eq = AsDerivedTableNamePropMatcher.Matcher.MatchCompound(clause.AsDerivedTableName.Value);
}else if(!clause.AsDerivedTableName.HasValue && !AsDerivedTableNamePropMatcher.Specified){
eq = new MatchResult(true);
}else{
eq = MatchResult.Fail;
}
if(!eq.Success)return eq;
result = result.Combine(eq);
if(clause.DerivedColumnList.HasValue && DerivedColumnListPropMatcher.Specified){
eq = DerivedColumnListPropMatcher.Matcher.MatchCompound(clause.DerivedColumnList.Value);
}else if(!clause.DerivedColumnList.HasValue && !DerivedColumnListPropMatcher.Specified){
eq = new MatchResult(true);
}else{
eq = MatchResult.Fail;
}
if(!eq.Success)return eq;
result = result.Combine(eq);
}else {
result = MatchResult.Fail;
}
return result;
}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
var eBs = currBs;
if (compound is OraPivotOperation) {
var il = (OraPivotOperation)compound;
// This is the same split as in Match: the shared clause properties are read through the base
// clause view.
var clause = (global::Miberia.AnsiSql.AST.SqlPivotUnpivotClause)il;
foreach (var t1 in PivotUnpivotPropMatcher.MultiMatchAtom(clause.PivotUnpivot, eBs, ctxt)) {
eBs = t1;
IEnumerable<IMatchResult> t2;
if(il.Xml.HasValue && XmlPropMatcher.Specified){
t2 = XmlPropMatcher.Matcher.MultiMatchAtom(il.Xml.Value, eBs, ctxt);
}else if(!il.Xml.HasValue && !XmlPropMatcher.Specified){
t2 = MatchResult.SingleElementSequence(eBs);
}else{
// This leaves the loop over PivotUnpivot alternatives, and the method then ends. When the Xml
// presence check fails, no result is yielded for any alternative.
break;
}
foreach (var t3 in t2) {
eBs = t3;
// Each aggregate-list alternative is tried with the bindings of the current Xml alternative. The
// number of results is the product of the alternatives at each level.
foreach (var t4 in AggregateFunctionListPropMatcher.MultiMatch(0, il.AggregateFunctionList, eBs, ctxt)) {
eBs = t4;
foreach (var t5 in ForPropMatcher.MultiMatchCompound(clause.For, eBs, ctxt)) {
eBs = t5;
IEnumerable<IMatchResult> t6;
if(il.WithAggregateFunctionList.HasValue && WithAggregateFunctionListPropMatcher.Specified){
t6 = WithAggregateFunctionListPropMatcher.Matcher.MultiMatchCompound(il.WithAggregateFunctionList.Value, eBs, ctxt);
}else if(!il.WithAggregateFunctionList.HasValue && !WithAggregateFunctionListPropMatcher.Specified){
t6 = MatchResult.SingleElementSequence(eBs);
}else{
// This ends the whole enumeration, not just the current branch. Results already yielded for
// earlier PivotUnpivot, Xml, AggregateFunctionList or For alternatives stay valid, but later
// alternatives are never tried.
yield break;
}
foreach (var t7 in t6) {
eBs = t7;
IEnumerable<IMatchResult> t8;
if(clause.AsDerivedTableName.HasValue && AsDerivedTableNamePropMatcher.Specified){
t8 = AsDerivedTableNamePropMatcher.Matcher.MultiMatchCompound(clause.AsDerivedTableName.Value, eBs, ctxt);
}else if(!clause.AsDerivedTableName.HasValue && !AsDerivedTableNamePropMatcher.Specified){
t8 = MatchResult.SingleElementSequence(eBs);
}else{
// This also ends the whole enumeration. A presence mismatch on AsDerivedTableName stops every
// remaining outer alternative.
yield break;
}
foreach (var t9 in t8) {
eBs = t9;
IEnumerable<IMatchResult> t10;
if(clause.DerivedColumnList.HasValue && DerivedColumnListPropMatcher.Specified){
t10 = DerivedColumnListPropMatcher.Matcher.MultiMatchCompound(clause.DerivedColumnList.Value, eBs, ctxt);
}else if(!clause.DerivedColumnList.HasValue && !DerivedColumnListPropMatcher.Specified){
t10 = MatchResult.SingleElementSequence(eBs);
}else{
// As above, a presence mismatch on DerivedColumnList ends the whole sequence.
yield break;
}
foreach (var t11 in t10) {
eBs = t11;
yield return eBs;
}
}
}
}
}
}
}
}
}

public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
{
builder.Append("(");
builder.Append("OraPivotOperation _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.PivotUnpivot` :");
PivotUnpivotPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Xml` :");
XmlPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.AggregateFunctionList` :");
AggregateFunctionListPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.For` :");
ForPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.WithAggregateFunctionList` :");
WithAggregateFunctionListPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.AsDerivedTableName` :");
AsDerivedTableNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.DerivedColumnList` :");
DerivedColumnListPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}

public class OraRowPatternMatcher : BaseTypeMatcher {
private IMatcher ElementPropMatcher; // OraRowPattern

public OraRowPatternMatcher(IMatcher ElementPropMatcher) : base() {
this.ElementPropMatcher = ElementPropMatcher;
}

public override IMatchResult Match(ICompound compound)
{
IMatchResult result;
if (compound is OraRowPattern) {
IMatchResult eq;
var it = (OraRowPattern)compound;
result = new MatchResult(true);
eq = ElementPropMatcher.MatchCompound(it.Element);
if(!eq.Success)return eq;
result = result.Combine(eq);
}else {
result = MatchResult.Fail;
}
return result;
}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
var eBs = currBs;
if (compound is OraRowPattern) {
var il = (OraRowPattern)compound;
// There is one result per Element alternative. Each result extends the incoming bindings.
foreach (var hr in ElementPropMatcher.MultiMatchCompound(il.Element, eBs, ctxt)) {
eBs = hr;
yield return eBs;
}
}
}

/// <summary>
/// With an Element sub-pattern P, this writes "(OraRowPattern _: ((@`_.Element` :P)))".
/// </summary>
public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
{
builder.Append("(");
builder.Append("OraRowPattern _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.Element` :");
ElementPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}

public partial class OraRowPatternClauseMatcher : BaseTypeMatcher {
private OptionMatcher PartitionByPropMatcher; // OraRowPatternClause
private OptionMatcher OrderByPropMatcher; // OraRowPatternClause
private OptionMatcher MeasuresPropMatcher; // OraRowPatternClause
private OptionMatcher RowsPerMatchPropMatcher; // OraRowPatternClause
private IMatcher PatternPropMatcher; // OraRowPatternClause
private IMatcher DefinePropMatcher; // OraRowPatternClause

public OraRowPatternClauseMatcher(OptionMatcher PartitionByPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher MeasuresPropMatcher, OptionMatcher RowsPerMatchPropMatcher, IMatcher PatternPropMatcher, IMatcher DefinePropMatcher) : base() {
this.PartitionByPropMatcher = PartitionByPropMatcher;
this.OrderByPropMatcher = OrderByPropMatcher;
this.MeasuresPropMatcher = MeasuresPropMatcher;
this.RowsPerMatchPropMatcher = RowsPerMatchPropMatcher;
this.PatternPropMatcher = PatternPropMatcher;
this.DefinePropMatcher = DefinePropMatcher;
}

public override IMatchResult Match(ICompound compound)
{
IMatchResult result;
if (compound is OraRowPatternClause) {
IMatchResult eq;
var it = (OraRowPatternClause)compound;
result = new MatchResult(true);
// Each of the four leading optional clauses uses the three-way presence rule. A node with a
// PARTITION BY, tested against a pattern that leaves it unspecified, fails here before ORDER BY is
// looked at.
if(it.PartitionBy.HasValue && PartitionByPropMatcher.Specified){
eq = PartitionByPropMatcher.Matcher.MatchCompound(it.PartitionBy.Value);
}else if(!it.PartitionBy.HasValue && !PartitionByPropMatcher.Specified){
eq = new MatchResult(true);
}else{
eq = MatchResult.Fail;
}
if(!eq.Success)return eq;
result = result.Combine(eq);
if(it.OrderBy.HasValue && OrderByPropMatcher.Specified){
eq = OrderByPropMatcher.Matcher.MatchCompound(it.OrderBy.Value);
}else if(!it.OrderBy.HasValue && !OrderByPropMatcher.Specified){
eq = new MatchResult(true);
}else{
eq = MatchResult.Fail;
}
if(!eq.Success)return eq;
result = result.Combine(eq);
if(it.Measures.HasValue && MeasuresPropMatcher.Specified){
eq = MeasuresPropMatcher.Matcher.MatchCompound(it.Measures.Value);
}else if(!it.Measures.HasValue && !MeasuresPropMatcher.Specified){
eq = new MatchResult(true);
}else{
eq = MatchResult.Fail;
}
if(!eq.Success)return eq;
result = result.Combine(eq);
if(it.RowsPerMatch.HasValue && RowsPerMatchPropMatcher.Specified){
eq = RowsPerMatchPropMatcher.Matcher.MatchCompound(it.RowsPerMatch.Value);
}else if(!it.RowsPerMatch.HasValue && !RowsPerMatchPropMatcher.Specified){
eq = new MatchResult(true);
}else{
eq = MatchResult.Fail;
}
if(!eq.Success)return eq;
result = result.Combine(eq);
// Pattern and Define are required parts. They are matched last, only after every optional clause
// has passed.
eq = PatternPropMatcher.MatchCompound(it.Pattern);
if(!eq.Success)return eq;
result = result.Combine(eq);
eq = DefinePropMatcher.MatchCompound(it.Define);
if(!eq.Success)return eq;
result = result.Combine(eq);
}else {
result = MatchResult.Fail;
}
return result;
}
}
}
}

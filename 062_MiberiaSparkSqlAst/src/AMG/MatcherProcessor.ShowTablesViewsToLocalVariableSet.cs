/*
 * Matches Spark SQL syntax-tree nodes against prebuilt property matchers, with one matcher class
 * per node type, each nested in the abstract MatcherProcessor. A matcher holds one sub-matcher per
 * node property, and these are supplied through its constructor. Match checks the properties in
 * declaration order and stops at the first failure. MultiMatchCompound passes the bindings from
 * each property's results into the next property's matcher and lazily yields every combination
 * that survives. Optional properties wrapped in an OptionMatcher match only when the node's value
 * presence agrees with whether the matcher was specified, and GenerateMatchinePattern writes a
 * textual pattern with the same structure.
 */
#pragma warning disable 1591  // Ignore "Missing XML comment for publicly visible type or member"

namespace Miberia.Spark.Sql.Ast.AMG {
 using System.Text;
 using System.Diagnostics.CodeAnalysis;
 using System.Collections.Generic;
 using System.Linq;
 using Zenletia.Common.Tools.Matching;
 using Zenletia.Common.AST;
 public abstract partial class MatcherProcessor: BaseMatcherProcessor {
public partial class SparkShowTablesViewsMatcher : BaseTypeMatcher {

/// <summary>
/// The type test comes first, so a compound of any other type yields nothing. Otherwise the
/// TablesView atom is matched starting from currBs, each binding it produces seeds the FromInSchema
/// step, and those results seed the SqlNameOrRegex step. The output is therefore the depth-first
/// product of all alternatives: two TablesView results times one result for each other property
/// yields two results.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,  IMatchContext ctxt) {var cbs = currBs;{if(compound is SparkShowTablesViews) {
var c = (SparkShowTablesViews) compound;
foreach(var bs1 in TablesViewPropMatcher.MultiMatchAtom(c.TablesView,cbs, ctxt)) {
 // This is the optional-property rule. A present value with a specified matcher delegates to that
 // matcher, and both absent passes cbs through unchanged as a single result. Any mismatch reaches
 // yield break, which ends the whole iterator rather than just this branch. Because the check does
 // not depend on bs1, a mismatch stops on the first iteration and the method yields no results at
 // all.
 cbs = bs1 ;  IEnumerable<IMatchResult> seq2; if(c.FromInSchema.HasValue && FromInSchemaPropMatcher.Specified ) { seq2 = FromInSchemaPropMatcher.Matcher.MultiMatchCompound(c.FromInSchema.Value, cbs, ctxt); } else if (!c.FromInSchema.HasValue && !FromInSchemaPropMatcher.Specified) { seq2 = MatchResult.SingleElementSequence(cbs);} else { yield break; } 
 foreach(var bs2 in seq2) {
 cbs = bs2 ;  IEnumerable<IMatchResult> seq3; if(c.SqlNameOrRegex.HasValue && SqlNameOrRegexPropMatcher.Specified ) { seq3 = SqlNameOrRegexPropMatcher.Matcher.MultiMatchCompound(c.SqlNameOrRegex.Value, cbs, ctxt); } else if (!c.SqlNameOrRegex.HasValue && !SqlNameOrRegexPropMatcher.Specified) { seq3 = MatchResult.SingleElementSequence(cbs);} else { yield break; } 
 foreach(var bs3 in seq3) {
 // cbs here has accumulated the bindings from all three property steps, because each step was
 // started from the previous step's result.
 cbs = bs3 ;  yield return  cbs ; } 
 } 
} 
}}yield break;}public override void GenerateMatchinePattern(StringBuilder builder) {
builder.Append("(");
// The pattern takes the form (SparkShowTablesViews _: ((@`_.TablesView` :P1)&(@`_.FromInSchema`
// :P2)&(@`_.SqlNameOrRegex` :P3))), where each P is written by that property's own matcher.
// Properties are joined by &, and the last one has none.
builder.Append("SparkShowTablesViews "+"_");builder.Append(": (");
builder.Append("(");
builder.Append("@`_.TablesView` :");TablesViewPropMatcher.GenerateMatchinePattern(builder);builder.Append(")" +"&");
builder.Append("(");
builder.Append("@`_.FromInSchema` :");FromInSchemaPropMatcher.GenerateMatchinePattern(builder);builder.Append(")" +"&");
builder.Append("(");
builder.Append("@`_.SqlNameOrRegex` :");SqlNameOrRegexPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")" +")");} }
/// <summary>
/// Matches a SparkAsColumnNameTypes node through its single Columns property, using a sequence
/// matcher over SqlColumnNameDataType elements.
/// </summary>
public class SparkAsColumnNameTypesMatcher : BaseTypeMatcher {

 private ISeqMatcher<Miberia.AnsiSql.AST.SqlColumnNameDataType> ColumnsPropMatcher; 
public SparkAsColumnNameTypesMatcher (ISeqMatcher<Miberia.AnsiSql.AST.SqlColumnNameDataType> ColumnsPropMatcher) {
this.ColumnsPropMatcher = ColumnsPropMatcher;
}

/// <summary>
/// Starts from an empty successful result. A failing property result is returned as is, so callers
/// see that failure rather than MatchResult.Fail, while a node of another type returns
/// MatchResult.Fail.
/// </summary>
public override IMatchResult Match(ICompound compound) {
if(compound is SparkAsColumnNameTypes) {
var t = (SparkAsColumnNameTypes) compound;
var cbs = new MatchResult(true);
  // The sequence matcher receives 0 as its first argument together with the Columns list, as
  // MultiMatchCompound also does.
  var r55 = ColumnsPropMatcher.Match(0,t.Columns);
  if(!r55.Success) return r55;
  cbs = cbs.Combine(r55);
 return cbs;} else {
 return MatchResult.Fail;
}

}

/// <summary>
/// Yields one result for each way the sequence matcher can match Columns, each extending currBs; a
/// node of another type yields nothing.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,  IMatchContext ctxt) {var cbs = currBs;{if(compound is SparkAsColumnNameTypes) {
var c = (SparkAsColumnNameTypes) compound;
foreach(var bs1 in ColumnsPropMatcher.MultiMatch(0, c.Columns,cbs, ctxt)) {
 cbs = bs1 ;  yield return  cbs ; } 
}}yield break;}public override void GenerateMatchinePattern(StringBuilder builder) {
builder.Append("(");
builder.Append("SparkAsColumnNameTypes "+"_");builder.Append(": (");
builder.Append("(");
builder.Append("@`_.Columns` :");ColumnsPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")" +")");} }
/// <summary>
/// Matches a SparkComment node by handing its Literal to a single sub-matcher.
/// </summary>
public class SparkCommentMatcher : BaseTypeMatcher {

 private IMatcher LiteralPropMatcher; 
public SparkCommentMatcher (IMatcher LiteralPropMatcher) {
this.LiteralPropMatcher = LiteralPropMatcher;
}

public override IMatchResult Match(ICompound compound) {
if(compound is SparkComment) {
var t = (SparkComment) compound;
var cbs = new MatchResult(true);
  // Literal is matched as a compound via MatchCompound, unlike Concat in SparkConcatStatMatcher,
  // which goes through MatchAtom.
  var r55 = LiteralPropMatcher.MatchCompound(t.Literal);
  if(!r55.Success) return r55;
  cbs = cbs.Combine(r55);
 return cbs;} else {
 return MatchResult.Fail;
}

}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,  IMatchContext ctxt) {var cbs = currBs;{if(compound is SparkComment) {
var c = (SparkComment) compound;
foreach(var bs1 in LiteralPropMatcher.MultiMatchCompound(c.Literal,cbs, ctxt)) {
 cbs = bs1 ;  yield return  cbs ; } 
}}yield break;}public override void GenerateMatchinePattern(StringBuilder builder) {
builder.Append("(");
builder.Append("SparkComment "+"_");builder.Append(": (");
builder.Append("(");
builder.Append("@`_.Literal` :");LiteralPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")" +")");} }
/// <summary>
/// Matches a SparkConcatStat node. Its Concat property is matched through the atom entry points of
/// the sub-matcher in both the single and the multi match.
/// </summary>
public class SparkConcatStatMatcher : BaseTypeMatcher {

 private IMatcher ConcatPropMatcher; 
public SparkConcatStatMatcher (IMatcher ConcatPropMatcher) {
this.ConcatPropMatcher = ConcatPropMatcher;
}

public override IMatchResult Match(ICompound compound) {
if(compound is SparkConcatStat) {
var t = (SparkConcatStat) compound;
var cbs = new MatchResult(true);
  var r55 = ConcatPropMatcher.MatchAtom(t.Concat);
  if(!r55.Success) return r55;
  cbs = cbs.Combine(r55);
 return cbs;} else {
 return MatchResult.Fail;
}

}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,  IMatchContext ctxt) {var cbs = currBs;{if(compound is SparkConcatStat) {
var c = (SparkConcatStat) compound;
foreach(var bs1 in ConcatPropMatcher.MultiMatchAtom(c.Concat,cbs, ctxt)) {
 cbs = bs1 ;  yield return  cbs ; } 
}}yield break;}public override void GenerateMatchinePattern(StringBuilder builder) {
builder.Append("(");
builder.Append("SparkConcatStat "+"_");builder.Append(": (");
builder.Append("(");
builder.Append("@`_.Concat` :");ConcatPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")" +")");} }
/// <summary>
/// Matches a SparkDatabaseProperties node by its ArgumentList, following the same single-property
/// pattern as SparkCommentMatcher.
/// </summary>
public class SparkDatabasePropertiesMatcher : BaseTypeMatcher {

 private IMatcher ArgumentListPropMatcher; 
public SparkDatabasePropertiesMatcher (IMatcher ArgumentListPropMatcher) {
this.ArgumentListPropMatcher = ArgumentListPropMatcher;
}

public override IMatchResult Match(ICompound compound) {
if(compound is SparkDatabaseProperties) {
var t = (SparkDatabaseProperties) compound;
var cbs = new MatchResult(true);
  var r55 = ArgumentListPropMatcher.MatchCompound(t.ArgumentList);
  if(!r55.Success) return r55;
  cbs = cbs.Combine(r55);
 return cbs;} else {
 return MatchResult.Fail;
}

}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,  IMatchContext ctxt) {var cbs = currBs;{if(compound is SparkDatabaseProperties) {
var c = (SparkDatabaseProperties) compound;
foreach(var bs1 in ArgumentListPropMatcher.MultiMatchCompound(c.ArgumentList,cbs, ctxt)) {
 cbs = bs1 ;  yield return  cbs ; } 
}}yield break;}public override void GenerateMatchinePattern(StringBuilder builder) {
builder.Append("(");
builder.Append("SparkDatabaseProperties "+"_");builder.Append(": (");
builder.Append("(");
builder.Append("@`_.ArgumentList` :");ArgumentListPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")" +")");} }
/// <summary>
/// Matches a SparkDeleteStatement, whose four properties FromClause, Where, Using and Concat are
/// all optional and each guarded by an OptionMatcher.
/// </summary>
public class SparkDeleteStatementMatcher : BaseTypeMatcher {

 private OptionMatcher FromClausePropMatcher; 
 private OptionMatcher WherePropMatcher; 
 private OptionMatcher UsingPropMatcher; 
 private OptionMatcher ConcatPropMatcher; 
public SparkDeleteStatementMatcher (OptionMatcher FromClausePropMatcher, OptionMatcher WherePropMatcher, OptionMatcher UsingPropMatcher, OptionMatcher ConcatPropMatcher) {
this.FromClausePropMatcher = FromClausePropMatcher;
this.WherePropMatcher = WherePropMatcher;
this.UsingPropMatcher = UsingPropMatcher;
this.ConcatPropMatcher = ConcatPropMatcher;
}

public override IMatchResult Match(ICompound compound) {
if(compound is SparkDeleteStatement) {
var t = (SparkDeleteStatement) compound;
var cbs = new MatchResult(true);
  // With FromClause absent and FromClausePropMatcher unspecified, the result is new
  // MatchResult(true), which passes. With FromClause present but the matcher unspecified, or the
  // reverse, the result is MatchResult.Fail. A pattern that omits a clause therefore rejects
  // statements that have it.
  var r55 = t.FromClause.HasValue && FromClausePropMatcher.Specified ? FromClausePropMatcher.Matcher.MatchCompound(t.FromClause.Value) : !t.FromClause.HasValue && !FromClausePropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail;
  if(!r55.Success) return r55;
  cbs = cbs.Combine(r55);
  r55 = t.Where.HasValue && WherePropMatcher.Specified ? WherePropMatcher.Matcher.MatchCompound(t.Where.Value) : !t.Where.HasValue && !WherePropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail;
  if(!r55.Success) return r55;
  cbs = cbs.Combine(r55);
  r55 = t.Using.HasValue && UsingPropMatcher.Specified ? UsingPropMatcher.Matcher.MatchCompound(t.Using.Value) : !t.Using.HasValue && !UsingPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail;
  if(!r55.Success) return r55;
  cbs = cbs.Combine(r55);
  r55 = t.Concat.HasValue && ConcatPropMatcher.Specified ? ConcatPropMatcher.Matcher.MatchCompound(t.Concat.Value) : !t.Concat.HasValue && !ConcatPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail;
  if(!r55.Success) return r55;
  cbs = cbs.Combine(r55);
 return cbs;} else {
 return MatchResult.Fail;
}

}

/// <summary>
/// There are four nested levels in declaration order: FromClause, Where, Using, Concat. Each
/// level's results become cbs for the next, and only results that pass all four are yielded.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,  IMatchContext ctxt) {var cbs = currBs;{if(compound is SparkDeleteStatement) {
var c = (SparkDeleteStatement) compound;
// When the value is absent and the matcher unspecified, cbs is wrapped in a one-element sequence
// so the nesting continues with unchanged bindings. A presence mismatch at any level ends the
// iterator outright.
IEnumerable<IMatchResult> seq1; if(c.FromClause.HasValue && FromClausePropMatcher.Specified ) { seq1 = FromClausePropMatcher.Matcher.MultiMatchCompound(c.FromClause.Value, cbs, ctxt); } else if (!c.FromClause.HasValue && !FromClausePropMatcher.Specified) { seq1 = MatchResult.SingleElementSequence(cbs);} else { yield break; } 
foreach(var bs1 in seq1) {
 cbs = bs1 ;  IEnumerable<IMatchResult> seq2; if(c.Where.HasValue && WherePropMatcher.Specified ) { seq2 = WherePropMatcher.Matcher.MultiMatchCompound(c.Where.Value, cbs, ctxt); } else if (!c.Where.HasValue && !WherePropMatcher.Specified) { seq2 = MatchResult.SingleElementSequence(cbs);} else { yield break; } 
 foreach(var bs2 in seq2) {
 cbs = bs2 ;  IEnumerable<IMatchResult> seq3; if(c.Using.HasValue && UsingPropMatcher.Specified ) { seq3 = UsingPropMatcher.Matcher.MultiMatchCompound(c.Using.Value, cbs, ctxt); } else if (!c.Using.HasValue && !UsingPropMatcher.Specified) { seq3 = MatchResult.SingleElementSequence(cbs);} else { yield break; } 
 foreach(var bs3 in seq3) {
 cbs = bs3 ;  IEnumerable<IMatchResult> seq4; if(c.Concat.HasValue && ConcatPropMatcher.Specified ) { seq4 = ConcatPropMatcher.Matcher.MultiMatchCompound(c.Concat.Value, cbs, ctxt); } else if (!c.Concat.HasValue && !ConcatPropMatcher.Specified) { seq4 = MatchResult.SingleElementSequence(cbs);} else { yield break; } 
 foreach(var bs4 in seq4) {
 cbs = bs4 ;  yield return  cbs ; } 
 } 
 } 
} 
}}yield break;}public override void GenerateMatchinePattern(StringBuilder builder) {
// Uses the same shape as the other patterns, with four property clauses joined by &.
builder.Append("(");
builder.Append("SparkDeleteStatement "+"_");builder.Append(": (");
builder.Append("(");
builder.Append("@`_.FromClause` :");FromClausePropMatcher.GenerateMatchinePattern(builder);builder.Append(")" +"&");
builder.Append("(");
builder.Append("@`_.Where` :");WherePropMatcher.GenerateMatchinePattern(builder);builder.Append(")" +"&");
builder.Append("(");
builder.Append("@`_.Using` :");UsingPropMatcher.GenerateMatchinePattern(builder);builder.Append(")" +"&");
builder.Append("(");
builder.Append("@`_.Concat` :");ConcatPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")" +")");} }
/// <summary>
/// Matches a SparkLateralView by a required Expr compound, an optional TableAlias and a Columns
/// sequence of SqlAsClause elements.
/// </summary>
public class SparkLateralViewMatcher : BaseTypeMatcher {

 private IMatcher ExprPropMatcher; 
 private OptionMatcher TableAliasPropMatcher; 
 private ISeqMatcher<Miberia.AnsiSql.AST.SqlAsClause> ColumnsPropMatcher; 
public SparkLateralViewMatcher (IMatcher ExprPropMatcher, OptionMatcher TableAliasPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlAsClause> ColumnsPropMatcher) {
this.ExprPropMatcher = ExprPropMatcher;
this.TableAliasPropMatcher = TableAliasPropMatcher;
this.ColumnsPropMatcher = ColumnsPropMatcher;
}

public override IMatchResult Match(ICompound compound) {
if(compound is SparkLateralView) {
var t = (SparkLateralView) compound;
var cbs = new MatchResult(true);
  var r55 = ExprPropMatcher.MatchCompound(t.Expr);
  if(!r55.Success) return r55;
  cbs = cbs.Combine(r55);
  // TableAlias follows the optional-property rule. Expr is checked before it, so an Expr failure
  // is returned without looking at the alias.
  r55 = t.TableAlias.HasValue && TableAliasPropMatcher.Specified ? TableAliasPropMatcher.Matcher.MatchCompound(t.TableAlias.Value) : !t.TableAlias.HasValue && !TableAliasPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail;
  if(!r55.Success) return r55;
  cbs = cbs.Combine(r55);
  r55 = ColumnsPropMatcher.Match(0,t.Columns);
  if(!r55.Success) return r55;
  cbs = cbs.Combine(r55);
 return cbs;} else {
 return MatchResult.Fail;
}

}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,  IMatchContext ctxt) {var cbs = currBs;{if(compound is SparkLateralView) {
var c = (SparkLateralView) compound;
foreach(var bs1 in ExprPropMatcher.MultiMatchCompound(c.Expr,cbs, ctxt)) {
 cbs = bs1 ;  IEnumerable<IMatchResult> seq2; if(c.TableAlias.HasValue && TableAliasPropMatcher.Specified ) { seq2 = TableAliasPropMatcher.Matcher.MultiMatchCompound(c.TableAlias.Value, cbs, ctxt); } else if (!c.TableAlias.HasValue && !TableAliasPropMatcher.Specified) { seq2 = MatchResult.SingleElementSequence(cbs);} else { yield break; } 
 foreach(var bs2 in seq2) {
 // Columns is matched last, with 0 as the sequence matcher's first argument, starting from the
 // bindings accumulated through Expr and TableAlias.
 cbs = bs2 ;  foreach(var bs3 in ColumnsPropMatcher.MultiMatch(0, c.Columns,cbs, ctxt)) {
 cbs = bs3 ;  yield return  cbs ; } 
 } 
} 
}}yield break;}public override void GenerateMatchinePattern(StringBuilder builder) {
builder.Append("(");
builder.Append("SparkLateralView "+"_");builder.Append(": (");
builder.Append("(");
builder.Append("@`_.Expr` :");ExprPropMatcher.GenerateMatchinePattern(builder);builder.Append(")" +"&");
builder.Append("(");
builder.Append("@`_.TableAlias` :");TableAliasPropMatcher.GenerateMatchinePattern(builder);builder.Append(")" +"&");
builder.Append("(");
builder.Append("@`_.Columns` :");ColumnsPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")" +")");} }
public partial class SparkLocalVariableSetMatcher : BaseTypeMatcher {

 private IMatcher VariableNamePropMatcher; 
 private IMatcher ExpressionPropMatcher; 
public SparkLocalVariableSetMatcher (IMatcher VariableNamePropMatcher, IMatcher ExpressionPropMatcher) {
this.VariableNamePropMatcher = VariableNamePropMatcher;
this.ExpressionPropMatcher = ExpressionPropMatcher;
}

/// <summary>
/// Matches a SparkLocalVariableSet by VariableName and then Expression, both required compounds.
/// The Expression matcher runs only after the name has matched, and its bindings are merged with
/// the name's through Combine.
/// </summary>
public override IMatchResult Match(ICompound compound) {
if(compound is SparkLocalVariableSet) {
var t = (SparkLocalVariableSet) compound;
var cbs = new MatchResult(true);
  var r55 = VariableNamePropMatcher.MatchCompound(t.VariableName);
  if(!r55.Success) return r55;
  cbs = cbs.Combine(r55);
  r55 = ExpressionPropMatcher.MatchCompound(t.Expression);
  if(!r55.Success) return r55;
  cbs = cbs.Combine(r55);
 return cbs;} else {
 return MatchResult.Fail;
}

}

} // Matchers class
}
}

/*
 * Checks Oracle PL/SQL syntax-tree nodes against structural patterns, one matcher class per node
 * type. Each matcher first tests the node's runtime type, then hands each property of the node to
 * the child matcher it received in its constructor. Match returns one combined result and stops at
 * the first property that fails. MultiMatchCompound instead yields every binding set, passing the
 * bindings from each property to the matcher of the next. GenerateMatchinePattern writes the same
 * structure as text. Option properties match only when the node value's presence agrees with the
 * matcher's Specified flag, and choice properties only when the node's Kind equals the matcher's
 * Kind.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using C=Miberia.Ora.Sql.Ast.AMG;


namespace Miberia.Ora.Sql.Ast.AMG {
public abstract partial class MatcherProcessor: Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
public partial class OraPlConstraintOrCharacterSetMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
 /// <summary>
 /// Keeps the choice matcher that is later applied to whichever alternative the node's
 /// ContraintOrCharacterSet property holds.
 /// </summary>
 public OraPlConstraintOrCharacterSetMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher ContraintOrCharacterSetPropMatcher) {
  this.ContraintOrCharacterSetPropMatcher = ContraintOrCharacterSetPropMatcher; }
 /// <summary>
 /// Returns MatchResult.Fail for any compound that is not an OraPlConstraintOrCharacterSet;
 /// otherwise it starts from a successful empty result and combines in the result of the choice
 /// property.
 /// </summary>
 public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
  Zenletia.Common.Tools.Matching.IMatchResult rs = default;
  if (compound is OraPlConstraintOrCharacterSet) {
  Zenletia.Common.Tools.Matching.IMatchResult r;
  var node = (OraPlConstraintOrCharacterSet)compound;
  rs = new MatchResult(true);
  // The node's alternative must be the same one the matcher was built for: a node of Kind 2
  // checked by a matcher of Kind 2 matches Value2, but the same node checked by a Kind 1 matcher
  // fails without visiting either value.
  if (node.ContraintOrCharacterSet.Kind == ContraintOrCharacterSetPropMatcher.Kind) {
  // Kind 1 selects Value1 and Kind 2 selects Value2; any other Kind fails even when both sides
  // agree on it.
  if (node.ContraintOrCharacterSet.Kind == 1)
  r = ContraintOrCharacterSetPropMatcher.Matcher.MatchCompound(node.ContraintOrCharacterSet.Value1);
  else if (node.ContraintOrCharacterSet.Kind == 2)
  r = ContraintOrCharacterSetPropMatcher.Matcher.MatchCompound(node.ContraintOrCharacterSet.Value2);
  else r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
  } else r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
  // On failure the child's own result is returned rather than MatchResult.Fail, so the caller gets
  // whatever the failing sub-match reported and not the partly combined rs.
  if (!r.Success) return r;
  rs = rs.Combine(r);
  } else rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
  // Reaching this point means the type test failed or the single property matched and was combined
  // into rs.
  return rs;
 }
 /// <summary>
 /// Lazy iterator: a wrong node type or a Kind mismatch produces an empty sequence, not an error,
 /// and a consumer that stops early also stops the child enumeration.
 /// </summary>
 public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
   Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
  if (compound is OraPlConstraintOrCharacterSet) {
  var node = (OraPlConstraintOrCharacterSet)compound;
  if (node.ContraintOrCharacterSet.Kind == ContraintOrCharacterSetPropMatcher.Kind) {
   IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultsIterable;
  // Picks the enumeration for the held alternative, starting from the caller's bindings; a Kind
  // other than 1 or 2 ends the sequence before anything is yielded.
  if (node.ContraintOrCharacterSet.Kind == 1)
  resultsIterable = ContraintOrCharacterSetPropMatcher.Matcher.MultiMatchCompound(node.ContraintOrCharacterSet.Value1, bs, ctxt);
  else { if (node.ContraintOrCharacterSet.Kind != 2) yield break;
  resultsIterable = ContraintOrCharacterSetPropMatcher.Matcher.MultiMatchCompound(node.ContraintOrCharacterSet.Value2, bs, ctxt); }
  // Every binding set the child produces is passed on unchanged, so this matcher yields exactly as
  // many results as the child matcher does.
  foreach (Zenletia.Common.Tools.Matching.IMatchResult choiceResult in resultsIterable) { bs = choiceResult; yield return bs; }
  }
  }
 }
 /// <summary>
 /// Writes the node type, the placeholder "_" and the property path, with the choice matcher's own
 /// pattern nested inside. With child text X the output is (OraPlConstraintOrCharacterSet _:
 /// ((@`_.ContraintOrCharacterSet` :X))).
 /// </summary>
 public override void GenerateMatchinePattern(StringBuilder builder) {
  builder.Append("(");
  builder.Append("OraPlConstraintOrCharacterSet _");
  builder.Append(": (");
  builder.Append("(");
  builder.Append("@" + "`" + "_" + "." + "ContraintOrCharacterSet" + "`" + " :");
  ContraintOrCharacterSetPropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");
  builder.Append(")");
  builder.Append(")");
}
}

/// <summary>
/// Matches OraPlCursorDeclaration nodes through two required properties, both of which must
/// succeed.
/// </summary>
public class OraPlCursorDeclarationMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
 private Zenletia.Common.Tools.Matching.IMatcher CursorNameParametersPropMatcher;
 private Zenletia.Common.Tools.Matching.IMatcher ReturnTypePropMatcher;
 public OraPlCursorDeclarationMatcher(Zenletia.Common.Tools.Matching.IMatcher CursorNameParametersPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ReturnTypePropMatcher) {
  this.CursorNameParametersPropMatcher = CursorNameParametersPropMatcher;
  this.ReturnTypePropMatcher = ReturnTypePropMatcher; }
 /// <summary>
 /// Checks CursorNameParameters first and ReturnType second; when the name check fails the return
 /// type is never examined and the name matcher's failing result is returned.
 /// </summary>
 public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
  Zenletia.Common.Tools.Matching.IMatchResult rs = default;
  if (compound is OraPlCursorDeclaration) {
  Zenletia.Common.Tools.Matching.IMatchResult r;
  var node = (OraPlCursorDeclaration)compound;
  rs = new MatchResult(true);
  r = CursorNameParametersPropMatcher.MatchCompound(node.CursorNameParameters);
  if (!r.Success) return r;
  // Combine gathers the successful sub-results in order into the single result that is returned at
  // the end.
  rs = rs.Combine(r);
  r = ReturnTypePropMatcher.MatchCompound(node.ReturnType);
  if (!r.Success) return r;
  rs = rs.Combine(r);
  } else rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
  return rs;
 }
 /// <summary>
 /// Nested enumeration: every name/parameter binding set is extended by every return-type binding
 /// set that can follow it. For example, 2 name results each followed by 3 return-type results
 /// yield 6 results. A non-matching node type yields nothing.
 /// </summary>
 public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
   Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
  if (compound is OraPlCursorDeclaration) {
  var node = (OraPlCursorDeclaration)compound;
  foreach (Zenletia.Common.Tools.Matching.IMatchResult nameParametersResult in CursorNameParametersPropMatcher.MultiMatchCompound(node.CursorNameParameters, bs, ctxt))
  { bs = nameParametersResult;
  // The inner enumeration starts from the bindings the current name result produced; bs is reset
  // by the outer loop on each pass, so one branch's return-type bindings never carry over into the
  // next branch.
  foreach (Zenletia.Common.Tools.Matching.IMatchResult returnTypeResult in ReturnTypePropMatcher.MultiMatchCompound(node.ReturnType, bs, ctxt))
  { bs = returnTypeResult; 
  yield return bs; } }
  }
 }
 /// <summary>
 /// Properties are joined with "&amp;". With child texts A and B the output is
 /// (OraPlCursorDeclaration _: ((@`_.CursorNameParameters` :A)&amp;(@`_.ReturnType` :B))).
 /// </summary>
 public override void GenerateMatchinePattern(StringBuilder builder) {
  builder.Append("(");
  builder.Append("OraPlCursorDeclaration _");
  builder.Append(": (");
  builder.Append("(");
  builder.Append("@" + "`" + "_" + "." + "CursorNameParameters" + "`" + " :");
  CursorNameParametersPropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");
  builder.Append("&");
  builder.Append("(");
  builder.Append("@" + "`" + "_" + "." + "ReturnType" + "`" + " :");
  ReturnTypePropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");
  builder.Append(")");
  builder.Append(")");
}
}

/// <summary>
/// Matches OraPlCursorDefinition nodes, whose ReturnType is optional and whose name/parameters and
/// select query are required.
/// </summary>
public class OraPlCursorDefinitionMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
 private Zenletia.Common.Tools.Matching.IMatcher CursorNameParametersPropMatcher;
 /// <summary>
 /// Its Specified flag states whether the pattern expects a return type; the inner Matcher is used
 /// only when the flag is set.
 /// </summary>
 private Zenletia.Common.Tools.Matching.OptionMatcher ReturnTypePropMatcher;
 private Zenletia.Common.Tools.Matching.IMatcher SelectQueryPropMatcher;
 public OraPlCursorDefinitionMatcher(Zenletia.Common.Tools.Matching.IMatcher CursorNameParametersPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReturnTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher SelectQueryPropMatcher) {
  this.CursorNameParametersPropMatcher = CursorNameParametersPropMatcher;
  this.ReturnTypePropMatcher = ReturnTypePropMatcher;
  this.SelectQueryPropMatcher = SelectQueryPropMatcher; }
 /// <summary>
 /// Checks the three properties in declaration order and returns the first failing sub-result
 /// unchanged.
 /// </summary>
 public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
  Zenletia.Common.Tools.Matching.IMatchResult rs = default;
  if (compound is OraPlCursorDefinition) {
  Zenletia.Common.Tools.Matching.IMatchResult r;
  var node = (OraPlCursorDefinition)compound;
  rs = new MatchResult(true);
  r = CursorNameParametersPropMatcher.MatchCompound(node.CursorNameParameters);
  if (!r.Success) return r;
  rs = rs.Combine(r);
  // Agreement table: node has a return type and the pattern specifies one, so the inner matcher
  // decides; neither has one, so the step succeeds with nothing added; a node with a return type
  // against a pattern without one, or the reverse, fails.
  if (node.ReturnType.HasValue && ReturnTypePropMatcher.Specified)
  r = ReturnTypePropMatcher.Matcher.MatchCompound(node.ReturnType.Value);
  else if (!node.ReturnType.HasValue && !ReturnTypePropMatcher.Specified)
  r = new MatchResult(true);
  else r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
  if (!r.Success) return r;
  rs = rs.Combine(r);
  // The select query is checked only after both earlier properties have succeeded.
  r = SelectQueryPropMatcher.MatchCompound(node.SelectQuery);
  if (!r.Success) return r;
  rs = rs.Combine(r);
  } else rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
  return rs;
 }
 /// <summary>
 /// Enumerates name/parameter results, then return-type results, then select-query results,
 /// yielding one binding set per full path through the three levels.
 /// </summary>
 public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
   Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
  if (compound is OraPlCursorDefinition) {
  var node = (OraPlCursorDefinition)compound;
  foreach (Zenletia.Common.Tools.Matching.IMatchResult nameParametersResult in CursorNameParametersPropMatcher.MultiMatchCompound(node.CursorNameParameters, bs, ctxt))
  { bs = nameParametersResult; IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultsIterable;
  // With both sides lacking a return type, the current bindings are wrapped in a one-element
  // sequence so the select-query level still runs once; with presence mismatched, break ends the
  // outer loop on its first pass and the whole sequence stays empty.
  if (node.ReturnType.HasValue && ReturnTypePropMatcher.Specified)
  resultsIterable = ReturnTypePropMatcher.Matcher.MultiMatchCompound(node.ReturnType.Value, bs, ctxt);
  else if (!node.ReturnType.HasValue && !ReturnTypePropMatcher.Specified)
  resultsIterable = MatchResult.SingleElementSequence(bs);
  else break;
  foreach (Zenletia.Common.Tools.Matching.IMatchResult returnTypeResult in resultsIterable)
  { bs = returnTypeResult;
  // Each select-query enumeration starts from the bindings of the return-type branch it is nested
  // in.
  foreach (Zenletia.Common.Tools.Matching.IMatchResult selectQueryResult in SelectQueryPropMatcher.MultiMatchCompound(node.SelectQuery, bs, ctxt))
  { bs = selectQueryResult; 
  yield return bs; } } }
  }
 }
 /// <summary>
 /// Emits three "&amp;"-joined property groups in the same order that Match checks them; the option
 /// matcher writes its own text for the ReturnType slot.
 /// </summary>
 public override void GenerateMatchinePattern(StringBuilder builder) {
  builder.Append("(");
  builder.Append("OraPlCursorDefinition _");
  builder.Append(": (");
  builder.Append("(");
  builder.Append("@" + "`" + "_" + "." + "CursorNameParameters" + "`" + " :");
  CursorNameParametersPropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");
  builder.Append("&");
  builder.Append("(");
  builder.Append("@" + "`" + "_" + "." + "ReturnType" + "`" + " :");
  ReturnTypePropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");
  builder.Append("&");
  builder.Append("(");
  builder.Append("@" + "`" + "_" + "." + "SelectQuery" + "`" + " :");
  SelectQueryPropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");
  builder.Append(")");
  builder.Append(")");
}
}

/// <summary>
/// Matches OraPlCursorForLoop nodes: a required cursor name, a two-way choice stored in
/// CursorOrSelect, and a required loop body.
/// </summary>
public class OraPlCursorForLoopMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
 private Zenletia.Common.Tools.Matching.IMatcher CursorNamePropMatcher;
 private Zenletia.Common.Tools.Matching.ChoiceMatcher CursorOrSelectPropMatcher;
 private Zenletia.Common.Tools.Matching.IMatcher LoopPropMatcher;
 public OraPlCursorForLoopMatcher(Zenletia.Common.Tools.Matching.IMatcher CursorNamePropMatcher, Zenletia.Common.Tools.Matching.ChoiceMatcher CursorOrSelectPropMatcher, Zenletia.Common.Tools.Matching.IMatcher LoopPropMatcher) {
  this.CursorNamePropMatcher = CursorNamePropMatcher;
  this.CursorOrSelectPropMatcher = CursorOrSelectPropMatcher;
  this.LoopPropMatcher = LoopPropMatcher; }
 public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
  Zenletia.Common.Tools.Matching.IMatchResult rs = default;
  if (compound is OraPlCursorForLoop) {
  Zenletia.Common.Tools.Matching.IMatchResult r;
  var node = (OraPlCursorForLoop)compound;
  rs = new MatchResult(true);
  r = CursorNamePropMatcher.MatchCompound(node.CursorName);
  if (!r.Success) return r;
  rs = rs.Combine(r);
  // Same Kind rule as for other choices: the node's alternative (1 for Value1, 2 for Value2) must
  // equal the matcher's Kind, otherwise the step fails before the loop body is checked.
  if (node.CursorOrSelect.Kind == CursorOrSelectPropMatcher.Kind) {
  if (node.CursorOrSelect.Kind == 1)
  r = CursorOrSelectPropMatcher.Matcher.MatchCompound(node.CursorOrSelect.Value1);
  else if (node.CursorOrSelect.Kind == 2)
  r = CursorOrSelectPropMatcher.Matcher.MatchCompound(node.CursorOrSelect.Value2);
  else r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
  } else r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
  if (!r.Success) return r;
  rs = rs.Combine(r);
  // The loop body is matched last, so an earlier failure skips this work.
  r = LoopPropMatcher.MatchCompound(node.Loop);
  if (!r.Success) return r;
  rs = rs.Combine(r);
  } else rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
  return rs;
 }
 /// <summary>
 /// Yields one binding set for every combination of cursor-name result, choice result and loop
 /// result that can be chained together, or nothing when the node type differs.
 /// </summary>
 public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
   Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
  if (compound is OraPlCursorForLoop) {
  var node = (OraPlCursorForLoop)compound;
  foreach (Zenletia.Common.Tools.Matching.IMatchResult cursorNameResult in CursorNamePropMatcher.MultiMatchCompound(node.CursorName, bs, ctxt))
  { bs = cursorNameResult; IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultsIterable;
  // The Kind test does not depend on the loop variable, so a mismatch exits on the first
  // cursor-name result and nothing is ever yielded.
  if (node.CursorOrSelect.Kind != CursorOrSelectPropMatcher.Kind) break;
  if (node.CursorOrSelect.Kind == 1)
  resultsIterable = CursorOrSelectPropMatcher.Matcher.MultiMatchCompound(node.CursorOrSelect.Value1, bs, ctxt);
  else if (node.CursorOrSelect.Kind == 2)
  resultsIterable = CursorOrSelectPropMatcher.Matcher.MultiMatchCompound(node.CursorOrSelect.Value2, bs, ctxt);
  else break;
  foreach (Zenletia.Common.Tools.Matching.IMatchResult choiceResult in resultsIterable)
  { bs = choiceResult;
  // Each loop-body enumeration starts from the bindings of the choice branch that encloses it.
  foreach (Zenletia.Common.Tools.Matching.IMatchResult loopResult in LoopPropMatcher.MultiMatchCompound(node.Loop, bs, ctxt))
  { bs = loopResult; 
  yield return bs; } } }
  }
 }
 /// <summary>
 /// Writes the CursorName, CursorOrSelect and Loop groups joined by "&amp;", each holding its child
 /// matcher's pattern text.
 /// </summary>
 public override void GenerateMatchinePattern(StringBuilder builder) {
  builder.Append("(");
  builder.Append("OraPlCursorForLoop _");
  builder.Append(": (");
  builder.Append("(");
  builder.Append("@" + "`" + "_" + "." + "CursorName" + "`" + " :");
  CursorNamePropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");
  builder.Append("&");
  builder.Append("(");
  builder.Append("@" + "`" + "_" + "." + "CursorOrSelect" + "`" + " :");
  CursorOrSelectPropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");
  builder.Append("&");
  builder.Append("(");
  builder.Append("@" + "`" + "_" + "." + "Loop" + "`" + " :");
  LoopPropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");
  builder.Append(")");
  builder.Append(")");
}
}

/// <summary>
/// Matches OraPlCursorNameParameters nodes: a required cursor name and an optional parameter part.
/// </summary>
public class OraPlCursorNameParametersMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
 private Zenletia.Common.Tools.Matching.IMatcher CursorNamePropMatcher;
 private Zenletia.Common.Tools.Matching.OptionMatcher CursorParametersPropMatcher;
 public OraPlCursorNameParametersMatcher(Zenletia.Common.Tools.Matching.IMatcher CursorNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CursorParametersPropMatcher) {
  this.CursorNamePropMatcher = CursorNamePropMatcher;
  this.CursorParametersPropMatcher = CursorParametersPropMatcher; }
 /// <summary>
 /// The name is checked first; the optional parameters then follow the presence agreement rule, so
 /// a node without parameters matches only a pattern that also leaves them unspecified.
 /// </summary>
 public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
  Zenletia.Common.Tools.Matching.IMatchResult rs = default;
  if (compound is OraPlCursorNameParameters) {
  Zenletia.Common.Tools.Matching.IMatchResult r;
  var node = (OraPlCursorNameParameters)compound;
  rs = new MatchResult(true);
  r = CursorNamePropMatcher.MatchCompound(node.CursorName);
  if (!r.Success) return r;
  rs = rs.Combine(r);
  // For example, a node with parameters checked by a pattern whose Specified flag is false gets
  // MatchResult.Fail here, even though the name already matched.
  if (node.CursorParameters.HasValue && CursorParametersPropMatcher.Specified)
  r = CursorParametersPropMatcher.Matcher.MatchCompound(node.CursorParameters.Value);
  else if (!node.CursorParameters.HasValue && !CursorParametersPropMatcher.Specified)
  r = new MatchResult(true);
  else r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
  if (!r.Success) return r;
  rs = rs.Combine(r);
  } else rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
  return rs;
 }
 /// <summary>
 /// Combines name bindings with parameter bindings; when neither side has parameters, each name
 /// result is yielded once unchanged through the one-element sequence.
 /// </summary>
 public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
   Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
  if (compound is OraPlCursorNameParameters) {
  var node = (OraPlCursorNameParameters)compound;
  foreach (Zenletia.Common.Tools.Matching.IMatchResult cursorNameResult in CursorNamePropMatcher.MultiMatchCompound(node.CursorName, bs, ctxt))
  { bs = cursorNameResult; IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultsIterable;
  // A presence mismatch breaks out on the first name result, so the sequence is empty.
  if (node.CursorParameters.HasValue && CursorParametersPropMatcher.Specified)
  resultsIterable = CursorParametersPropMatcher.Matcher.MultiMatchCompound(node.CursorParameters.Value, bs, ctxt);
  else if (!node.CursorParameters.HasValue && !CursorParametersPropMatcher.Specified)
  resultsIterable = MatchResult.SingleElementSequence(bs);
  else break;
  foreach (Zenletia.Common.Tools.Matching.IMatchResult parametersResult in resultsIterable)
  { bs = parametersResult; 
  yield return bs; } }
  }
 }
 /// <summary>
 /// Writes the CursorName and CursorParameters groups joined by "&amp;"; the option matcher
 /// supplies the text for the optional slot.
 /// </summary>
 public override void GenerateMatchinePattern(StringBuilder builder) {
  builder.Append("(");
  builder.Append("OraPlCursorNameParameters _");
  builder.Append(": (");
  builder.Append("(");
  builder.Append("@" + "`" + "_" + "." + "CursorName" + "`" + " :");
  CursorNamePropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");
  builder.Append("&");
  builder.Append("(");
  builder.Append("@" + "`" + "_" + "." + "CursorParameters" + "`" + " :");
  CursorParametersPropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");
  builder.Append(")");
  builder.Append(")");
}
}

/// <summary>
/// Matches OraPlCursorParameterSeq nodes by handing their whole parameter list to a sequence
/// matcher of SqlParameterDeclaration items.
/// </summary>
public class OraPlCursorParameterSeqMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
 /// <summary>
 /// Typed sequence matcher: it is applied to a list rather than to one compound, through Match and
 /// MultiMatch.
 /// </summary>
 private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlParameterDeclaration> CursorParametersPropMatcher;
 public OraPlCursorParameterSeqMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlParameterDeclaration> CursorParametersPropMatcher) {
  this.CursorParametersPropMatcher = CursorParametersPropMatcher; }
 public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
  Zenletia.Common.Tools.Matching.IMatchResult rs = default;
  if (compound is OraPlCursorParameterSeq) {
  Zenletia.Common.Tools.Matching.IMatchResult r;
  var node = (OraPlCursorParameterSeq)compound;
  rs = new MatchResult(true);
  // The sequence matcher is called with 0 and the node's full CursorParameters list, and its
  // failing result is returned unchanged.
  r = CursorParametersPropMatcher.Match(0, node.CursorParameters);
  if (!r.Success) return r;
  rs = rs.Combine(r);
  } else rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
  return rs;
 }
 public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
   Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
  if (compound is OraPlCursorParameterSeq) {
  var node = (OraPlCursorParameterSeq)compound;
  // MultiMatch is called with the same 0 argument and the current bindings; each binding set it
  // produces is yielded as it is.
  foreach (Zenletia.Common.Tools.Matching.IMatchResult parametersResult in CursorParametersPropMatcher.MultiMatch(0, node.CursorParameters, bs, ctxt))
  { bs = parametersResult; 
  yield return bs; }
  }
 }
 /// <summary>
 /// A single property group whose inner text comes from the sequence matcher.
 /// </summary>
 public override void GenerateMatchinePattern(StringBuilder builder) {
  builder.Append("(");
  builder.Append("OraPlCursorParameterSeq _");
  builder.Append(": (");
  builder.Append("(");
  builder.Append("@" + "`" + "_" + "." + "CursorParameters" + "`" + " :");
  CursorParametersPropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");
  builder.Append(")");
  builder.Append(")");
}
}

/// <summary>
/// Matches OraPlCursorReturn nodes on their one required ReturnType property.
/// </summary>
public class OraPlCursorReturnMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
 private Zenletia.Common.Tools.Matching.IMatcher ReturnTypePropMatcher;
 public OraPlCursorReturnMatcher(Zenletia.Common.Tools.Matching.IMatcher ReturnTypePropMatcher) {
  this.ReturnTypePropMatcher = ReturnTypePropMatcher; }
 /// <summary>
 /// Fails for other node types; otherwise the result is the combined ReturnType result, or the
 /// child's own result when that fails.
 /// </summary>
 public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
  Zenletia.Common.Tools.Matching.IMatchResult rs = default;
  if (compound is OraPlCursorReturn) {
  Zenletia.Common.Tools.Matching.IMatchResult r;
  var node = (OraPlCursorReturn)compound;
  rs = new MatchResult(true);
  r = ReturnTypePropMatcher.MatchCompound(node.ReturnType);
  if (!r.Success) return r;
  rs = rs.Combine(r);
  } else rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
  return rs;
 }
 public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
   Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
  if (compound is OraPlCursorReturn) {
  var node = (OraPlCursorReturn)compound;
  // Yields exactly the return-type matcher's binding sets, each started from the caller's
  // bindings.
  foreach (Zenletia.Common.Tools.Matching.IMatchResult returnTypeResult in ReturnTypePropMatcher.MultiMatchCompound(node.ReturnType, bs, ctxt))
  { bs = returnTypeResult; 
  yield return bs; }
  }
 }
 /// <summary>
 /// Output for child text R: (OraPlCursorReturn _: ((@`_.ReturnType` :R))).
 /// </summary>
 public override void GenerateMatchinePattern(StringBuilder builder) {
  builder.Append("(");
  builder.Append("OraPlCursorReturn _");
  builder.Append(": (");
  builder.Append("(");
  builder.Append("@" + "`" + "_" + "." + "ReturnType" + "`" + " :");
  ReturnTypePropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");
  builder.Append(")");
  builder.Append(")");
}
}

public partial class OraPlDbmsSqlParseCallMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
 /// <summary>
 /// Required matcher for the node's Name property, checked before anything else.
 /// </summary>
 private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
 /// <summary>
 /// Optional property: the node's ParameterList must be present exactly when this matcher is
 /// Specified.
 /// </summary>
 private Zenletia.Common.Tools.Matching.OptionMatcher ParameterListPropMatcher;
 /// <summary>
 /// Sequence matcher applied to the node's list of OraPlNestedCall items.
 /// </summary>
 private Zenletia.Common.Tools.Matching.ISeqMatcher<OraPlNestedCall> NestedCallPropMatcher;
 public OraPlDbmsSqlParseCallMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParameterListPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<OraPlNestedCall> NestedCallPropMatcher) {
  this.NamePropMatcher = NamePropMatcher;
  this.ParameterListPropMatcher = ParameterListPropMatcher;
  this.NestedCallPropMatcher = NestedCallPropMatcher; }
 /// <summary>
 /// Checks Name, then the optional ParameterList, then the NestedCall sequence; the first failing
 /// sub-result is returned and the later properties are skipped.
 /// </summary>
 public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
  Zenletia.Common.Tools.Matching.IMatchResult rs = default;
  if (compound is OraPlDbmsSqlParseCall) {
  Zenletia.Common.Tools.Matching.IMatchResult r;
  var node = (OraPlDbmsSqlParseCall)compound;
  rs = new MatchResult(true);
  r = NamePropMatcher.MatchCompound(node.Name);
  if (!r.Success) return r;
  rs = rs.Combine(r);
  // Present value with a specified pattern goes to the inner matcher; both absent succeeds with
  // nothing added; either side present without the other fails.
  if (node.ParameterList.HasValue && ParameterListPropMatcher.Specified)
  r = ParameterListPropMatcher.Matcher.MatchCompound(node.ParameterList.Value);
  else if (!node.ParameterList.HasValue && !ParameterListPropMatcher.Specified)
  r = new MatchResult(true);
  else r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
  if (!r.Success) return r;
  rs = rs.Combine(r);
  // The nested-call list is handed over whole with 0 as the first argument, the same way the
  // cursor parameter sequence is matched.
  r = NestedCallPropMatcher.Match(0, node.NestedCall);
  if (!r.Success) return r;
  rs = rs.Combine(r);
  } else rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
  return rs;
 }
}
}
}

/*
 * Matches Python star-target and target-with-star-atom syntax nodes against patterns, one nested
 * matcher class per node type, each holding sub-matchers passed in through its constructor. A
 * matcher first tests that the compound is its own node type, then runs its sub-matchers over the
 * node's properties in declared order, merging each partial result into a running one with
 * Combine. Match returns a single result and stops at the first failing property.
 * MultiMatchCompound is a lazy iterator that threads the caller's result through nested loops and
 * yields every combined alternative. GenerateMatchinePattern writes the equivalent textual
 * pattern, recursing into the sub-matchers in the same property order.
 */
namespace Snowflake.SnowConvert.Python.AST.AMG;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public abstract partial class MatcherProcessor: BaseMatcherProcessor
{
public partial class PyStarAtomPStarMatcher: BaseTypeMatcher
{
/// <summary>
/// The node's one optional property is matched against an OptionMatcher: present plus Specified
/// delegates to the inner matcher, absent plus not Specified succeeds with no constraint, and any
/// other pairing fails.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
//type=Asterisk NotStandard=False
if(compound is PyStarAtomPStar comp)
{
// Starts from a plain success so the first Combine has something to merge into.
IMatchResult Bs = new MatchResult(true);
//div=1, min=1 max=1
   IMatchResult NewBs;
//sep type=Always minOccur=0 maxOccurs=1 min=0 max=1
   if(comp.StarTargetsTupleSeq.HasValue && StarTargetsTupleSeqPropMatcher.Specified)
   {
       // Both the node and the pattern carry the property, so the decision goes to the inner
       // matcher applied to the unwrapped value.
       NewBs = StarTargetsTupleSeqPropMatcher.Matcher.MatchCompound(comp.StarTargetsTupleSeq.Value);
   }
   else if (!comp.StarTargetsTupleSeq.HasValue && !StarTargetsTupleSeqPropMatcher.Specified)
   {
       // Absent on both sides means the pattern puts no constraint here, so this step succeeds
       // without binding anything.
       NewBs = new MatchResult(true);
   }
   else
   {
       // Mismatch case, for example the node has a StarTargetsTupleSeq but the pattern leaves it
       // unspecified, or the reverse; the whole match fails.
       NewBs = MatchResult.Fail;
   }
   if (!NewBs.Success)
   {
      // Returns the failing result itself rather than MatchResult.Fail, so whatever the inner
      // matcher reported reaches the caller.
      return NewBs;
   }
   Bs = Bs.Combine(NewBs);
   return Bs;
}
// Any compound of another node type, null included, fails here because the type test does not
// pass.
return MatchResult.Fail;
}//MatchCompoundType

/// <summary>
/// Unlike Match, this starts from the caller's currBs and builds on it, so bindings made earlier in
/// an enclosing pattern carry into every yielded alternative; nothing runs until the sequence is
/// enumerated.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
IMatchResult Bs = currBs;
//type=Asterisk NotStandard=False
if(compound is PyStarAtomPStar comp)
{
//div=1, min=1 max=1
   IEnumerable<IMatchResult> NewBsSeq;
//sep type=Always minOccur=0 maxOccurs=1 min=0 max=1
   if(comp.StarTargetsTupleSeq.HasValue && StarTargetsTupleSeqPropMatcher.Specified)
   {
       // The inner matcher receives the running result and context, so each alternative it yields
       // already contains currBs.
       NewBsSeq = StarTargetsTupleSeqPropMatcher.Matcher.MultiMatchCompound(comp.StarTargetsTupleSeq.Value,Bs, ctxt);
   }
   else if (!comp.StarTargetsTupleSeq.HasValue && !StarTargetsTupleSeqPropMatcher.Specified)
   {
       // With nothing to match, currBs itself becomes the only alternative and passes through
       // unchanged.
       NewBsSeq = MatchResult.SingleElementSequence(Bs);
   }
   else
   {
       // A mismatch yields an empty sequence, not a failure result; callers see no alternatives.
       yield break;
   }
   // Forwards each inner alternative; Bs is reassigned only to hold the value being yielded.
   foreach(var it1 in NewBsSeq)
   {
      Bs = it1;
      yield return Bs;
   }
}
}//MultiMatchCompoundType
/// <summary>
/// Produces text of the form "(PyStarAtomPStar _: ((@`_.StarTargetsTupleSeq` :&lt;inner&gt;)))",
/// where &lt;inner&gt; is whatever the property matcher writes.
/// </summary>
public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
{
builder.Append("(");
builder.Append("PyStarAtomPStar _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.StarTargetsTupleSeq` :");
// The sub-matcher appends its own pattern in place, so it must come after the property label and
// before the closing parentheses; three are opened above and three closed below.
StarTargetsTupleSeqPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}
public class PyStarAtomPTargetMatcher: BaseTypeMatcher
{
/// <summary>
/// The sub-matcher for the single required TargetWithStarAtom property, set once by the
/// constructor.
/// </summary>
IMatcher  TargetWithStarAtomPropMatcher;
public PyStarAtomPTargetMatcher(IMatcher TargetWithStarAtomPropMatcher)
{
this.TargetWithStarAtomPropMatcher = TargetWithStarAtomPropMatcher;
}
public override IMatchResult Match(ICompound compound)
{
//type=SynTargetWithStarAtom NotStandard=False
if(compound is PyStarAtomPTarget comp)
{
IMatchResult Bs = new MatchResult(true);
//div=1, min=1 max=1
   IMatchResult NewBs;
   // The property is required, so there is no presence check and the result comes straight from
   // the sub-matcher.
   NewBs = TargetWithStarAtomPropMatcher.MatchCompound(comp.TargetWithStarAtom);
   if (!NewBs.Success)
   {
      return NewBs;
   }
   Bs = Bs.Combine(NewBs);
   return Bs;
}
// Wrong node type gives MatchResult.Fail.
return MatchResult.Fail;
}//MatchCompoundType

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
IMatchResult Bs = currBs;
//type=SynTargetWithStarAtom NotStandard=False
if(compound is PyStarAtomPTarget comp)
{
//div=1, min=1 max=1
   IEnumerable<IMatchResult> NewBsSeq;
   // Each alternative from the sub-matcher is yielded as is, already built on currBs.
   NewBsSeq = TargetWithStarAtomPropMatcher.MultiMatchCompound(comp.TargetWithStarAtom,Bs, ctxt);
   foreach(var it1 in NewBsSeq)
   {
      Bs = it1;
      yield return Bs;
   }
}
}//MultiMatchCompoundType
/// <summary>
/// Same pattern shape as above, with the node name PyStarAtomPTarget and the TargetWithStarAtom
/// label.
/// </summary>
public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
{
builder.Append("(");
builder.Append("PyStarAtomPTarget _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.TargetWithStarAtom` :");
TargetWithStarAtomPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}
public class PyStarTargetsTupleSequenceMatcher: BaseTypeMatcher
{
/// <summary>
/// A sequence matcher over the node's PyStarTarget collection, used instead of a single-node
/// matcher because StarTarget holds several elements.
/// </summary>
ISeqMatcher<PyStarTarget> StarTargetPropMatcher;
/// <summary>
/// Optional trailing Comma token, matched under the same present or specified rule as other
/// optional properties.
/// </summary>
OptionMatcher  CommaPropMatcher;
public PyStarTargetsTupleSequenceMatcher(ISeqMatcher<PyStarTarget> StarTargetPropMatcher, OptionMatcher  CommaPropMatcher)
{
this.StarTargetPropMatcher = StarTargetPropMatcher;
this.CommaPropMatcher = CommaPropMatcher;
}
public override IMatchResult Match(ICompound compound)
{
//type=SynTargetsListComprehensionDefiner NotStandard=False
if(compound is PyStarTargetsTupleSequence comp)
{
IMatchResult Bs = new MatchResult(true);
//div=1, min=1 max=1
   IMatchResult NewBs;
   // Matching begins at index 0 of the StarTarget collection; a failure there returns before the
   // comma is examined.
   NewBs = StarTargetPropMatcher.Match(0,comp.StarTarget);
   if (!NewBs.Success)
   {
      return NewBs;
   }
   Bs = Bs.Combine(NewBs);
//div=1, min=1 max=1
   NewBs = default(IMatchResult);
//sep type=Always minOccur=0 maxOccurs=1 min=0 max=1
   if(comp.Comma.HasValue && CommaPropMatcher.Specified)
   {
       // MatchAtom is used because the comma is a token atom, not a compound node.
       NewBs = CommaPropMatcher.Matcher.MatchAtom(comp.Comma.Value);
   }
   else if (!comp.Comma.HasValue && !CommaPropMatcher.Specified)
   {
       NewBs = new MatchResult(true);
   }
   else
   {
       NewBs = MatchResult.Fail;
   }
   if (!NewBs.Success)
   {
      return NewBs;
   }
   Bs = Bs.Combine(NewBs);
   return Bs;
}
return MatchResult.Fail;
}//MatchCompoundType

/// <summary>
/// Must be enumerated to run; it produces one result for each combination of star-target and comma
/// alternatives.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
IMatchResult Bs = currBs;
//type=SynTargetsListComprehensionDefiner NotStandard=False
if(compound is PyStarTargetsTupleSequence comp)
{
//div=1, min=1 max=1
   IEnumerable<IMatchResult> NewBsSeq;
   // The outer loop takes each star-target alternative, and for each one the comma alternatives
   // are built from it, giving a product: two star-target alternatives and one comma alternative
   // yield two results.
   NewBsSeq = StarTargetPropMatcher.MultiMatch(0,comp.StarTarget,Bs, ctxt);
   foreach(var it1 in NewBsSeq)
   {
      Bs = it1;
//div=1, min=1 max=1
   IEnumerable<IMatchResult> NewBsSeq1;
//sep type=Always minOccur=0 maxOccurs=1 min=0 max=1
   if(comp.Comma.HasValue && CommaPropMatcher.Specified)
   {
       NewBsSeq1 = CommaPropMatcher.Matcher.MultiMatchAtom(comp.Comma.Value,Bs, ctxt);
   }
   else if (!comp.Comma.HasValue && !CommaPropMatcher.Specified)
   {
       NewBsSeq1 = MatchResult.SingleElementSequence(Bs);
   }
   else
   {
       // The branch depends only on the node and the comma matcher, not on the loop variable, so a
       // mismatch breaks on the first outer iteration before anything has been yielded.
       break;
   }
   // Inner results already include the star-target bindings, so each yield carries both
   // properties.
   foreach(var it2 in NewBsSeq1)
   {
      Bs = it2;
      yield return Bs;
   }
   }
}
}//MultiMatchCompoundType
/// <summary>
/// The same node layout in the pattern language: "(PyStarTargetsTupleSequence _: ((@`_.StarTarget`
/// :&lt;seq&gt;)&amp;(@`_.Comma` :&lt;opt&gt;)))".
/// </summary>
public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
{
builder.Append("(");
builder.Append("PyStarTargetsTupleSequence _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.StarTarget` :");
StarTargetPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
// The "&" joins the per-property sub-patterns, matching the code's requirement that both
// properties match.
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Comma` :");
CommaPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}
public class PyStarTargetsTupleSingleMatcher: BaseTypeMatcher
{
/// <summary>
/// Sub-matcher for the single required StarTarget child.
/// </summary>
IMatcher  StarTargetPropMatcher;
public PyStarTargetsTupleSingleMatcher(IMatcher StarTargetPropMatcher)
{
this.StarTargetPropMatcher = StarTargetPropMatcher;
}
public override IMatchResult Match(ICompound compound)
{
//type=SynTargetsListComprehensionDefinerSingle NotStandard=False
if(compound is PyStarTargetsTupleSingle comp)
{
IMatchResult Bs = new MatchResult(true);
//div=1, min=1 max=1
   IMatchResult NewBs;
   // One required child, so the result is just that child's match merged into the initial success.
   NewBs = StarTargetPropMatcher.MatchCompound(comp.StarTarget);
   if (!NewBs.Success)
   {
      return NewBs;
   }
   Bs = Bs.Combine(NewBs);
   return Bs;
}
return MatchResult.Fail;
}//MatchCompoundType

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
IMatchResult Bs = currBs;
//type=SynTargetsListComprehensionDefinerSingle NotStandard=False
if(compound is PyStarTargetsTupleSingle comp)
{
//div=1, min=1 max=1
   IEnumerable<IMatchResult> NewBsSeq;
   // Alternatives from the child are forwarded one for one.
   NewBsSeq = StarTargetPropMatcher.MultiMatchCompound(comp.StarTarget,Bs, ctxt);
   foreach(var it1 in NewBsSeq)
   {
      Bs = it1;
      yield return Bs;
   }
}
}//MultiMatchCompoundType
public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
{
builder.Append("(");
builder.Append("PyStarTargetsTupleSingle _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.StarTarget` :");
StarTargetPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}
/// <summary>
/// Same structure as the tuple-sequence matcher, but applied to PyStarTargetsSeq nodes: a
/// StarTarget sequence followed by an optional Comma.
/// </summary>
public class PyStarTargetsSeqMatcher: BaseTypeMatcher
{
ISeqMatcher<PyStarTarget> StarTargetPropMatcher;
OptionMatcher  CommaPropMatcher;
public PyStarTargetsSeqMatcher(ISeqMatcher<PyStarTarget> StarTargetPropMatcher, OptionMatcher  CommaPropMatcher)
{
this.StarTargetPropMatcher = StarTargetPropMatcher;
this.CommaPropMatcher = CommaPropMatcher;
}
public override IMatchResult Match(ICompound compound)
{
//type=PyStarTargetsSeq NotStandard=False
if(compound is PyStarTargetsSeq comp)
{
IMatchResult Bs = new MatchResult(true);
//div=1, min=1 max=1
   IMatchResult NewBs;
   // Sequence matching starts at index 0; a failure returns immediately and the comma is never
   // checked.
   NewBs = StarTargetPropMatcher.Match(0,comp.StarTarget);
   if (!NewBs.Success)
   {
      return NewBs;
   }
   Bs = Bs.Combine(NewBs);
//div=1, min=1 max=1
   NewBs = default(IMatchResult);
//sep type=Always minOccur=0 maxOccurs=1 min=0 max=1
   if(comp.Comma.HasValue && CommaPropMatcher.Specified)
   {
       NewBs = CommaPropMatcher.Matcher.MatchAtom(comp.Comma.Value);
   }
   else if (!comp.Comma.HasValue && !CommaPropMatcher.Specified)
   {
       NewBs = new MatchResult(true);
   }
   else
   {
       // A comma present on only one side, node or pattern, fails the match.
       NewBs = MatchResult.Fail;
   }
   if (!NewBs.Success)
   {
      return NewBs;
   }
   Bs = Bs.Combine(NewBs);
   return Bs;
}
return MatchResult.Fail;
}//MatchCompoundType

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
IMatchResult Bs = currBs;
//type=PyStarTargetsSeq NotStandard=False
if(compound is PyStarTargetsSeq comp)
{
//div=1, min=1 max=1
   IEnumerable<IMatchResult> NewBsSeq;
   // The same nested product of alternatives as above: star-target alternatives outside, comma
   // alternatives inside.
   NewBsSeq = StarTargetPropMatcher.MultiMatch(0,comp.StarTarget,Bs, ctxt);
   foreach(var it1 in NewBsSeq)
   {
      Bs = it1;
//div=1, min=1 max=1
   IEnumerable<IMatchResult> NewBsSeq1;
//sep type=Always minOccur=0 maxOccurs=1 min=0 max=1
   if(comp.Comma.HasValue && CommaPropMatcher.Specified)
   {
       NewBsSeq1 = CommaPropMatcher.Matcher.MultiMatchAtom(comp.Comma.Value,Bs, ctxt);
   }
   else if (!comp.Comma.HasValue && !CommaPropMatcher.Specified)
   {
       NewBsSeq1 = MatchResult.SingleElementSequence(Bs);
   }
   else
   {
       // As above, a comma mismatch stops the whole iterator on its first pass, so nothing is
       // yielded.
       break;
   }
   foreach(var it2 in NewBsSeq1)
   {
      Bs = it2;
      yield return Bs;
   }
   }
}
}//MultiMatchCompoundType
public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
{
builder.Append("(");
builder.Append("PyStarTargetsSeq _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.StarTarget` :");
StarTargetPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
// Joins the StarTarget and Comma sub-patterns, written in the order Match checks them.
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Comma` :");
CommaPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}
public class PyStarTargetsSingleMatcher: BaseTypeMatcher
{
/// <summary>
/// Sub-matcher for the required StarTarget child of a PyStarTargetsSingle node.
/// </summary>
IMatcher  StarTargetPropMatcher;
public PyStarTargetsSingleMatcher(IMatcher StarTargetPropMatcher)
{
this.StarTargetPropMatcher = StarTargetPropMatcher;
}
public override IMatchResult Match(ICompound compound)
{
//type=PyStarTargetsSingle NotStandard=False
if(compound is PyStarTargetsSingle comp)
{
IMatchResult Bs = new MatchResult(true);
//div=1, min=1 max=1
   IMatchResult NewBs;
   // Matches the lone child; only the node type and this child decide the result.
   NewBs = StarTargetPropMatcher.MatchCompound(comp.StarTarget);
   if (!NewBs.Success)
   {
      return NewBs;
   }
   Bs = Bs.Combine(NewBs);
   return Bs;
}
return MatchResult.Fail;
}//MatchCompoundType

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
IMatchResult Bs = currBs;
//type=PyStarTargetsSingle NotStandard=False
if(compound is PyStarTargetsSingle comp)
{
//div=1, min=1 max=1
   IEnumerable<IMatchResult> NewBsSeq;
   // Each child alternative, already containing currBs, is yielded unchanged.
   NewBsSeq = StarTargetPropMatcher.MultiMatchCompound(comp.StarTarget,Bs, ctxt);
   foreach(var it1 in NewBsSeq)
   {
      Bs = it1;
      yield return Bs;
   }
}
}//MultiMatchCompoundType
public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
{
builder.Append("(");
builder.Append("PyStarTargetsSingle _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.StarTarget` :");
StarTargetPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}
public class PyStarTargetStarMatcher: BaseTypeMatcher
{
/// <summary>
/// Sub-matcher for the StarTarget child of a PyStarTargetStar node.
/// </summary>
IMatcher  StarTargetPropMatcher;
public PyStarTargetStarMatcher(IMatcher StarTargetPropMatcher)
{
this.StarTargetPropMatcher = StarTargetPropMatcher;
}
public override IMatchResult Match(ICompound compound)
{
//type=PyStarTargetStar NotStandard=False
if(compound is PyStarTargetStar comp)
{
IMatchResult Bs = new MatchResult(true);
//div=1, min=1 max=1
   IMatchResult NewBs;
   // Passes the wrapped target to the sub-matcher; the wrapper node adds no checks of its own.
   NewBs = StarTargetPropMatcher.MatchCompound(comp.StarTarget);
   if (!NewBs.Success)
   {
      return NewBs;
   }
   Bs = Bs.Combine(NewBs);
   return Bs;
}
return MatchResult.Fail;
}//MatchCompoundType

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
IMatchResult Bs = currBs;
//type=PyStarTargetStar NotStandard=False
if(compound is PyStarTargetStar comp)
{
//div=1, min=1 max=1
   IEnumerable<IMatchResult> NewBsSeq;
   // Each child alternative is forwarded as is.
   NewBsSeq = StarTargetPropMatcher.MultiMatchCompound(comp.StarTarget,Bs, ctxt);
   foreach(var it1 in NewBsSeq)
   {
      Bs = it1;
      yield return Bs;
   }
}
}//MultiMatchCompoundType
public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
{
builder.Append("(");
builder.Append("PyStarTargetStar _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.StarTarget` :");
StarTargetPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}
public class PyStarTargetWithStarAtomMatcher: BaseTypeMatcher
{
/// <summary>
/// Optional BackSlash token, checked before the required target.
/// </summary>
OptionMatcher  BackSlashPropMatcher;
/// <summary>
/// Required sub-matcher for the TargetWithStarAtom child.
/// </summary>
IMatcher  TargetWithStarAtomPropMatcher;
public PyStarTargetWithStarAtomMatcher(OptionMatcher  BackSlashPropMatcher, IMatcher TargetWithStarAtomPropMatcher)
{
this.BackSlashPropMatcher = BackSlashPropMatcher;
this.TargetWithStarAtomPropMatcher = TargetWithStarAtomPropMatcher;
}
/// <summary>
/// Checks BackSlash first and then TargetWithStarAtom; a BackSlash mismatch returns before the
/// target is visited.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
//type=SynTargetStarAtom NotStandard=False
if(compound is PyStarTargetWithStarAtom comp)
{
IMatchResult Bs = new MatchResult(true);
//div=1, min=1 max=1
   IMatchResult NewBs;
//sep type=Always minOccur=0 maxOccurs=1 min=0 max=1
   if(comp.BackSlash.HasValue && BackSlashPropMatcher.Specified)
   {
       NewBs = BackSlashPropMatcher.Matcher.MatchAtom(comp.BackSlash.Value);
   }
   else if (!comp.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
   {
       NewBs = new MatchResult(true);
   }
   else
   {
       // A BackSlash present on only one side fails the match.
       NewBs = MatchResult.Fail;
   }
   if (!NewBs.Success)
   {
      return NewBs;
   }
   Bs = Bs.Combine(NewBs);
//div=1, min=1 max=1
   NewBs = default(IMatchResult);
   // Runs only after the optional token has succeeded, and its result is merged onto the one that
   // already includes the BackSlash match.
   NewBs = TargetWithStarAtomPropMatcher.MatchCompound(comp.TargetWithStarAtom);
   if (!NewBs.Success)
   {
      return NewBs;
   }
   Bs = Bs.Combine(NewBs);
   return Bs;
}
return MatchResult.Fail;
}//MatchCompoundType

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
IMatchResult Bs = currBs;
//type=SynTargetStarAtom NotStandard=False
if(compound is PyStarTargetWithStarAtom comp)
{
//div=1, min=1 max=1
   IEnumerable<IMatchResult> NewBsSeq;
//sep type=Always minOccur=0 maxOccurs=1 min=0 max=1
   if(comp.BackSlash.HasValue && BackSlashPropMatcher.Specified)
   {
       NewBsSeq = BackSlashPropMatcher.Matcher.MultiMatchAtom(comp.BackSlash.Value,Bs, ctxt);
   }
   else if (!comp.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
   {
       NewBsSeq = MatchResult.SingleElementSequence(Bs);
   }
   else
   {
       // A BackSlash mismatch ends the iterator with no alternatives.
       yield break;
   }
   foreach(var it1 in NewBsSeq)
   {
      Bs = it1;
//div=1, min=1 max=1
   IEnumerable<IMatchResult> NewBsSeq1;
   // Target alternatives are generated from each BackSlash alternative in turn, so every yielded
   // result holds both properties.
   NewBsSeq1 = TargetWithStarAtomPropMatcher.MultiMatchCompound(comp.TargetWithStarAtom,Bs, ctxt);
   foreach(var it2 in NewBsSeq1)
   {
      Bs = it2;
      yield return Bs;
   }
   }
}
}//MultiMatchCompoundType
public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
{
builder.Append("(");
builder.Append("PyStarTargetWithStarAtom _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.BackSlash` :");
BackSlashPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
// Two property sub-patterns joined by "&", in the same order as the matching code.
builder.Append("&");
builder.Append("(");
builder.Append("@`_.TargetWithStarAtom` :");
TargetWithStarAtomPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}
public class PyTWSABraceMatcher: BaseTypeMatcher
{
/// <summary>
/// Sub-matcher for the braced-slices child of a PyTWSABrace node.
/// </summary>
IMatcher  TPrimaryBracedSlicesPropMatcher;
public PyTWSABraceMatcher(IMatcher TPrimaryBracedSlicesPropMatcher)
{
this.TPrimaryBracedSlicesPropMatcher = TPrimaryBracedSlicesPropMatcher;
}
public override IMatchResult Match(ICompound compound)
{
//type=PyTWSABrace NotStandard=False
if(compound is PyTWSABrace comp)
{
IMatchResult Bs = new MatchResult(true);
//div=1, min=1 max=1
   IMatchResult NewBs;
   // The only check beyond the node type; the child decides success.
   NewBs = TPrimaryBracedSlicesPropMatcher.MatchCompound(comp.TPrimaryBracedSlices);
   if (!NewBs.Success)
   {
      return NewBs;
   }
   Bs = Bs.Combine(NewBs);
   return Bs;
}
return MatchResult.Fail;
}//MatchCompoundType

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
IMatchResult Bs = currBs;
//type=PyTWSABrace NotStandard=False
if(compound is PyTWSABrace comp)
{
//div=1, min=1 max=1
   IEnumerable<IMatchResult> NewBsSeq;
   // Forwards each alternative for the braced-slices child.
   NewBsSeq = TPrimaryBracedSlicesPropMatcher.MultiMatchCompound(comp.TPrimaryBracedSlices,Bs, ctxt);
   foreach(var it1 in NewBsSeq)
   {
      Bs = it1;
      yield return Bs;
   }
}
}//MultiMatchCompoundType
public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
{
builder.Append("(");
builder.Append("PyTWSABrace _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.TPrimaryBracedSlices` :");
TPrimaryBracedSlicesPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}
public class PyTWSADotMatcher: BaseTypeMatcher
{
/// <summary>
/// Sub-matcher for the dot-name child of a PyTWSADot node.
/// </summary>
IMatcher  TPrimaryDotNamePropMatcher;
public PyTWSADotMatcher(IMatcher TPrimaryDotNamePropMatcher)
{
this.TPrimaryDotNamePropMatcher = TPrimaryDotNamePropMatcher;
}
public override IMatchResult Match(ICompound compound)
{
//type=PyTWSADot NotStandard=False
if(compound is PyTWSADot comp)
{
IMatchResult Bs = new MatchResult(true);
//div=1, min=1 max=1
   IMatchResult NewBs;
   // The only check beyond the node type; the dot-name child decides success.
   NewBs = TPrimaryDotNamePropMatcher.MatchCompound(comp.TPrimaryDotName);
   if (!NewBs.Success)
   {
      return NewBs;
   }
   Bs = Bs.Combine(NewBs);
   return Bs;
}
return MatchResult.Fail;
}//MatchCompoundType

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
IMatchResult Bs = currBs;
//type=PyTWSADot NotStandard=False
if(compound is PyTWSADot comp)
{
//div=1, min=1 max=1
   IEnumerable<IMatchResult> NewBsSeq;
   // Forwards each alternative for the dot-name child, each already built on currBs.
   NewBsSeq = TPrimaryDotNamePropMatcher.MultiMatchCompound(comp.TPrimaryDotName,Bs, ctxt);
   foreach(var it1 in NewBsSeq)
   {
      Bs = it1;
      yield return Bs;
   }
}
}//MultiMatchCompoundType
public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
{
builder.Append("(");
builder.Append("PyTWSADot _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.TPrimaryDotName` :");
TPrimaryDotNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}
public partial class PyTWSAStarMatcher: BaseTypeMatcher
{
/// <summary>
/// Sub-matcher for the StarAtom property, stored once by the constructor below.
/// </summary>
IMatcher  StarAtomPropMatcher;
public PyTWSAStarMatcher(IMatcher StarAtomPropMatcher)
{
this.StarAtomPropMatcher = StarAtomPropMatcher;
}
}
}

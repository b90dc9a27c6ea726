/*
 * Nested matchers that test nodes of a Python syntax tree against a pattern, each handling one
 * node type. For that type, every matcher hands one property to a child matcher given to its
 * constructor, so the matchers nest the same way the nodes do. Match gives a single result, and
 * MultiMatchCompound lazily yields every way the property can match, starting from a result the
 * caller passes in. GenerateMatchinePattern writes the pattern back out as text: each child
 * appends its own part inside its parent's parentheses. For optional properties, an
 * OptionMatcher's Specified flag must agree with whether the node holds a value.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Conditions = System.Func<Zenletia.Common.Tools.Matching.IMatchContext, Zenletia.Common.Tools.Matching.IMatchResult>;
using System.Text;
namespace Miberia.Python.AST.AMG {
public abstract partial class MatcherProcessor: global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
  /// <summary>
  /// Matches for compound PySingleSubsAttribTargetBrace _:
  /// (
  ///   (
  ///     @`_.TPrimaryBracedSlices` : TSingleTargetProperty
  ///   )
  /// )
  /// </summary>
  public partial class PySingleSubsAttribTargetBraceMatcher : BaseTypeMatcher {
    /// <summary>
    /// Keeps the one child matcher that Match, MultiMatchCompound and GenerateMatchinePattern all
    /// delegate to; the instance holds no other per-pattern state.
    /// </summary>
    public PySingleSubsAttribTargetBraceMatcher(IMatcher TPrimaryBracedSlicesPropMatcher): base() {
      this.TPrimaryBracedSlicesPropMatcher = TPrimaryBracedSlicesPropMatcher;
    }
    /// <summary>
    /// Any node of another type gets MatchResult.Fail. For this type, the method starts from a
    /// fresh success and merges the property's result into it with Combine. A failing property
    /// result is returned as it is, so whatever the child stored in it reaches the caller
    /// unchanged.
    /// </summary>
    public override IMatchResult Match(ICompound compound) {
      IMatchResult result;
      if (compound is PySingleSubsAttribTargetBrace) {
        PySingleSubsAttribTargetBrace syntaxPySingleSubsAttribTargetBrace = (PySingleSubsAttribTargetBrace)compound;
        result = new MatchResult(true);
        // TPrimaryBracedSlices is itself a compound, so it is matched with MatchCompound rather
        // than MatchAtom.
        IMatchResult TPrimaryBracedSlicesPropResult = TPrimaryBracedSlicesPropMatcher.MatchCompound(syntaxPySingleSubsAttribTargetBrace.TPrimaryBracedSlices);
        if (!TPrimaryBracedSlicesPropResult.Success) {
          return TPrimaryBracedSlicesPropResult;
        }
        result = result.Combine(TPrimaryBracedSlicesPropResult);
      } else {
        result = MatchResult.Fail;
      }
      return result;
    }
    /// <summary>
    /// Yields one result for each way the property matches, each built by the child from currBs. A
    /// node of another type yields an empty sequence instead of a failure value, so the caller
    /// simply sees no alternatives.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult currentResult = currBs;
      if (compound is PySingleSubsAttribTargetBrace) {
        PySingleSubsAttribTargetBrace syntaxPySingleSubsAttribTargetBrace = (PySingleSubsAttribTargetBrace)compound;
        // The child's results pass straight through. The argument currentResult is evaluated once,
        // when the loop starts, so reassigning it below only changes what is yielded and not what
        // the child extends.
        foreach (IMatchResult TPrimaryBracedSlicesMatchResult in TPrimaryBracedSlicesPropMatcher.MultiMatchCompound(syntaxPySingleSubsAttribTargetBrace.TPrimaryBracedSlices, currentResult, ctxt)) {
        currentResult = TPrimaryBracedSlicesMatchResult;
        yield return currentResult;
        }
      };
    }
    /// <summary>
    /// The text mirrors the doc comment above. If the child appends X, the builder receives
    /// "(PySingleSubsAttribTargetBrace _: ((@`_.TPrimaryBracedSlices` :X)))": three opening
    /// parentheses and three closing ones, with the child's text nested inside.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("PySingleSubsAttribTargetBrace _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.TPrimaryBracedSlices` :");
      TPrimaryBracedSlicesPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }  
  /// <summary>
  /// Matches for compound PySingleSubsAttribTargetDot _:
  /// (
  ///   (
  ///     @`_.TPrimaryDotName` : Atom
  ///   )
  /// )
  /// </summary>
  public class PySingleSubsAttribTargetDotMatcher : BaseTypeMatcher {
    /// <summary>
    /// The child matcher for the dotted name property; the node's value is handed to it as a
    /// compound.
    /// </summary>
    IMatcher TPrimaryDotNamePropMatcher;
    public PySingleSubsAttribTargetDotMatcher(IMatcher TPrimaryDotNamePropMatcher): base() {
      this.TPrimaryDotNamePropMatcher = TPrimaryDotNamePropMatcher;
    }
    /// <summary>
    /// Same shape as the other single-property matchers: type check, one child call, early return
    /// on failure, and otherwise Combine onto a fresh success.
    /// </summary>
    public override IMatchResult Match(ICompound compound) {
      IMatchResult result;
      if (compound is PySingleSubsAttribTargetDot) {
        PySingleSubsAttribTargetDot syntaxPySingleSubsAttribTargetDot = (PySingleSubsAttribTargetDot)compound;
        result = new MatchResult(true);
        // A failure here ends the match at once, because the node has no other property that could
        // still decide the outcome.
        IMatchResult TPrimaryDotNamePropResult = TPrimaryDotNamePropMatcher.MatchCompound(syntaxPySingleSubsAttribTargetDot.TPrimaryDotName);
        if (!TPrimaryDotNamePropResult.Success) {
          return TPrimaryDotNamePropResult;
        }
        result = result.Combine(TPrimaryDotNamePropResult);
      } else {
        result = MatchResult.Fail;
      }
      return result;
    }
    /// <summary>
    /// Lazy iterator: nothing runs until the caller enumerates, and the type test is repeated here
    /// because it does not share work with Match.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult currentResult = currBs;
      if (compound is PySingleSubsAttribTargetDot) {
        PySingleSubsAttribTargetDot syntaxPySingleSubsAttribTargetDot = (PySingleSubsAttribTargetDot)compound;
        foreach (IMatchResult TPrimaryDotNameMatchResult in TPrimaryDotNamePropMatcher.MultiMatchCompound(syntaxPySingleSubsAttribTargetDot.TPrimaryDotName, currentResult, ctxt)) {
        currentResult = TPrimaryDotNameMatchResult;
        yield return currentResult;
        }
      };
    }
    /// <summary>
    /// The appended literal must stay in step with the node type tested above, so that the printed
    /// pattern names the type this matcher accepts.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("PySingleSubsAttribTargetDot _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.TPrimaryDotName` :");
      TPrimaryDotNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }  
  /// <summary>
  /// Matches for compound PySingleTargetName _:
  /// (
  ///   (
  ///     @`_.Name` : Atom
  ///   )
  /// )
  /// </summary>
  public class PySingleTargetNameMatcher : BaseTypeMatcher {
    /// <summary>
    /// Name is matched as an atom, so this child is used through its atom methods rather than its
    /// compound ones.
    /// </summary>
    IMatcher NamePropMatcher;
    public PySingleTargetNameMatcher(IMatcher NamePropMatcher): base() {
      this.NamePropMatcher = NamePropMatcher;
    }
    /// <summary>
    /// Any node that is not a PySingleTargetName fails without the child being consulted.
    /// </summary>
    public override IMatchResult Match(ICompound compound) {
      IMatchResult result;
      if (compound is PySingleTargetName) {
        PySingleTargetName syntaxPySingleTargetName = (PySingleTargetName)compound;
        result = new MatchResult(true);
        // MatchAtom is used because Name is an atom value, not a child node. Switching to
        // MatchCompound would send the value down a different path in the child.
        IMatchResult NamePropResult = NamePropMatcher.MatchAtom(syntaxPySingleTargetName.Name);
        if (!NamePropResult.Success) {
          return NamePropResult;
        }
        result = result.Combine(NamePropResult);
      } else {
        result = MatchResult.Fail;
      }
      return result;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult currentResult = currBs;
      if (compound is PySingleTargetName) {
        PySingleTargetName syntaxPySingleTargetName = (PySingleTargetName)compound;
        // The atom form of the multi-match is used, for the same reason as in Match. Each yielded
        // result extends currBs with whatever the child binds for the name.
        foreach (IMatchResult NameMatchResult in NamePropMatcher.MultiMatchAtom(syntaxPySingleTargetName.Name, currentResult, ctxt)) {
        currentResult = NameMatchResult;
        yield return currentResult;
        }
      };
    }
    /// <summary>
    /// For a child that prints Atom, this yields "(PySingleTargetName _: ((@`_.Name` :Atom)))".
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("PySingleTargetName _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Name` :");
      NamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }  
  /// <summary>
  /// Matches for compound PySingleTargetPSingle _:
  /// (
  ///   (
  ///     @`_.SingleTarget` : TSingleTarget
  ///   )
  /// )
  /// </summary>
  public class PySingleTargetPSingleMatcher : BaseTypeMatcher {
    /// <summary>
    /// The child matcher receives the nested single target as a compound, so it may itself be any
    /// matcher over compounds.
    /// </summary>
    IMatcher SingleTargetPropMatcher;
    public PySingleTargetPSingleMatcher(IMatcher SingleTargetPropMatcher): base() {
      this.SingleTargetPropMatcher = SingleTargetPropMatcher;
    }
    public override IMatchResult Match(ICompound compound) {
      IMatchResult result;
      if (compound is PySingleTargetPSingle) {
        PySingleTargetPSingle syntaxPySingleTargetPSingle = (PySingleTargetPSingle)compound;
        result = new MatchResult(true);
        // The nested target goes through the child matcher's own MatchCompound, which can recurse
        // further into the tree.
        IMatchResult SingleTargetPropResult = SingleTargetPropMatcher.MatchCompound(syntaxPySingleTargetPSingle.SingleTarget);
        if (!SingleTargetPropResult.Success) {
          return SingleTargetPropResult;
        }
        result = result.Combine(SingleTargetPropResult);
      } else {
        result = MatchResult.Fail;
      }
      return result;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult currentResult = currBs;
      if (compound is PySingleTargetPSingle) {
        PySingleTargetPSingle syntaxPySingleTargetPSingle = (PySingleTargetPSingle)compound;
        // Every alternative the nested matcher produces is yielded in the order it produces them,
        // so the ordering rests entirely with the child.
        foreach (IMatchResult SingleTargetMatchResult in SingleTargetPropMatcher.MultiMatchCompound(syntaxPySingleTargetPSingle.SingleTarget, currentResult, ctxt)) {
        currentResult = SingleTargetMatchResult;
        yield return currentResult;
        }
      };
    }
    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("PySingleTargetPSingle _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.SingleTarget` :");
      SingleTargetPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }  
  /// <summary>
  /// Matches for compound PySingleTargetSingleSubscript _:
  /// (
  ///   (
  ///     @`_.SingleSubscriptAttributeTarget` : TSingleTarget
  ///   )
  /// )
  /// </summary>
  public class PySingleTargetSingleSubscriptMatcher : BaseTypeMatcher {
    IMatcher SingleSubscriptAttributeTargetPropMatcher;
    public PySingleTargetSingleSubscriptMatcher(IMatcher SingleSubscriptAttributeTargetPropMatcher): base() {
      this.SingleSubscriptAttributeTargetPropMatcher = SingleSubscriptAttributeTargetPropMatcher;
    }
    public override IMatchResult Match(ICompound compound) {
      IMatchResult result;
      if (compound is PySingleTargetSingleSubscript) {
        PySingleTargetSingleSubscript syntaxPySingleTargetSingleSubscript = (PySingleTargetSingleSubscript)compound;
        result = new MatchResult(true);
        // A failure in the nested subscript or attribute target is returned as it is, and the
        // surrounding success is discarded.
        IMatchResult SingleSubscriptAttributeTargetPropResult = SingleSubscriptAttributeTargetPropMatcher.MatchCompound(syntaxPySingleTargetSingleSubscript.SingleSubscriptAttributeTarget);
        if (!SingleSubscriptAttributeTargetPropResult.Success) {
          return SingleSubscriptAttributeTargetPropResult;
        }
        result = result.Combine(SingleSubscriptAttributeTargetPropResult);
      } else {
        result = MatchResult.Fail;
      }
      return result;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult currentResult = currBs;
      if (compound is PySingleTargetSingleSubscript) {
        PySingleTargetSingleSubscript syntaxPySingleTargetSingleSubscript = (PySingleTargetSingleSubscript)compound;
        // This matcher adds no alternatives of its own. The number of results equals the number
        // the child yields, and that is zero for a node of another type.
        foreach (IMatchResult SingleSubscriptAttributeTargetMatchResult in SingleSubscriptAttributeTargetPropMatcher.MultiMatchCompound(syntaxPySingleTargetSingleSubscript.SingleSubscriptAttributeTarget, currentResult, ctxt)) {
        currentResult = SingleSubscriptAttributeTargetMatchResult;
        yield return currentResult;
        }
      };
    }
    /// <summary>
    /// The property label printed here must match the property read in Match and
    /// MultiMatchCompound, so the printed pattern describes what is really tested.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("PySingleTargetSingleSubscript _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.SingleSubscriptAttributeTarget` :");
      SingleSubscriptAttributeTargetPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }  
  /// <summary>
  /// Matches for compound PyStarAtomBStar _:
  /// (
  ///   (
  ///     @`_.StarTargetsListSeq` : ?( StarTargetsListSeq )
  ///   )
  /// )
  /// </summary>
  public class PyStarAtomBStarMatcher : BaseTypeMatcher {
    /// <summary>
    /// An OptionMatcher: Specified tells whether the pattern expects the optional property to be
    /// present, and its inner Matcher is consulted only when it is.
    /// </summary>
    OptionMatcher StarTargetsListSeqPropMatcher;
    public PyStarAtomBStarMatcher(OptionMatcher StarTargetsListSeqPropMatcher): base() {
      this.StarTargetsListSeqPropMatcher = StarTargetsListSeqPropMatcher;
    }
    public override IMatchResult Match(ICompound compound) {
      IMatchResult result;
      if (compound is PyStarAtomBStar) {
        PyStarAtomBStar syntaxPyStarAtomBStar = (PyStarAtomBStar)compound;
        result = new MatchResult(true);
        IMatchResult StarTargetsListSeqPropResult;
        // Four cases. If the node has a value and the pattern specifies one, the inner matcher
        // decides. If neither has one, the property succeeds. A node value against an unspecified
        // pattern fails, and so does an empty node against a specified pattern. Presence must
        // agree, not just be allowed.
        if (syntaxPyStarAtomBStar.StarTargetsListSeq.HasValue
          && StarTargetsListSeqPropMatcher.Specified
        ) {
          StarTargetsListSeqPropResult = StarTargetsListSeqPropMatcher.Matcher.MatchCompound(syntaxPyStarAtomBStar.StarTargetsListSeq.Value);
        }
        else if (! syntaxPyStarAtomBStar.StarTargetsListSeq.HasValue
          && ! StarTargetsListSeqPropMatcher.Specified
        ) {
          // Both sides are absent, so there is nothing to compare and the property counts as a
          // plain success.
          StarTargetsListSeqPropResult = new MatchResult(true);
        }
        else StarTargetsListSeqPropResult = MatchResult.Fail;
        if (!StarTargetsListSeqPropResult.Success) {
          return StarTargetsListSeqPropResult;
        }
        result = result.Combine(StarTargetsListSeqPropResult);
      } else {
        result = MatchResult.Fail;
      }
      return result;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult currentResult = currBs;
      if (compound is PyStarAtomBStar) {
        PyStarAtomBStar syntaxPyStarAtomBStar = (PyStarAtomBStar)compound;
        IEnumerable<IMatchResult> StarTargetsListSeqpropMatchResult;
        // Only when both the node value and the pattern exist is the inner matcher's lazy sequence
        // used as the source of alternatives.
        if (syntaxPyStarAtomBStar.StarTargetsListSeq.HasValue
          && StarTargetsListSeqPropMatcher.Specified
        ) StarTargetsListSeqpropMatchResult = StarTargetsListSeqPropMatcher.Matcher.MultiMatchCompound(syntaxPyStarAtomBStar.StarTargetsListSeq.Value, currentResult, ctxt);
        else {
          // A presence mismatch ends the iterator with no results, which is the multi-match form
          // of the MatchResult.Fail used in Match.
          if (!(
            ! syntaxPyStarAtomBStar.StarTargetsListSeq.HasValue
            && ! StarTargetsListSeqPropMatcher.Specified
          )) yield break;
          // Both sides are absent, so exactly one alternative is produced: currBs, carried forward
          // unchanged.
          StarTargetsListSeqpropMatchResult = MatchResult.SingleElementSequence(currentResult);
        }
        // One loop serves both paths, so the single carried-forward result and the inner matcher's
        // results are yielded the same way.
        foreach (IMatchResult StarTargetsListSeqMatchResult in StarTargetsListSeqpropMatchResult) {
        currentResult = StarTargetsListSeqMatchResult;
        yield return currentResult;
        }
      };
    }
    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("PyStarAtomBStar _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.StarTargetsListSeq` :");
      // The OptionMatcher prints its own part, which per the doc comment wraps the inner pattern
      // in the ?( ... ) form.
      StarTargetsListSeqPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }  
  /// <summary>
  /// Matches for compound PyStarAtomName _:
  /// (
  ///   (
  ///     @`_.Name` : Atom
  ///   )
  /// )
  /// </summary>
  public class PyStarAtomNameMatcher : BaseTypeMatcher {
    /// <summary>
    /// As in the single-target name matcher, the property is an atom, so this child is used through
    /// its atom methods.
    /// </summary>
    IMatcher NamePropMatcher;
    public PyStarAtomNameMatcher(IMatcher NamePropMatcher): base() {
      this.NamePropMatcher = NamePropMatcher;
    }
    public override IMatchResult Match(ICompound compound) {
      IMatchResult result;
      if (compound is PyStarAtomName) {
        PyStarAtomName syntaxPyStarAtomName = (PyStarAtomName)compound;
        result = new MatchResult(true);
        // The name is passed as an atom. A failure is returned directly and is not wrapped in
        // MatchResult.Fail.
        IMatchResult NamePropResult = NamePropMatcher.MatchAtom(syntaxPyStarAtomName.Name);
        if (!NamePropResult.Success) {
          return NamePropResult;
        }
        result = result.Combine(NamePropResult);
      } else {
        result = MatchResult.Fail;
      }
      return result;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult currentResult = currBs;
      if (compound is PyStarAtomName) {
        PyStarAtomName syntaxPyStarAtomName = (PyStarAtomName)compound;
        // Each way the atom matches, starting from currBs, becomes one yielded result.
        foreach (IMatchResult NameMatchResult in NamePropMatcher.MultiMatchAtom(syntaxPyStarAtomName.Name, currentResult, ctxt)) {
        currentResult = NameMatchResult;
        yield return currentResult;
        }
      };
    }
    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("PyStarAtomName _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Name` :");
      NamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }  
  /// <summary>
  /// Matches for compound PyStarAtomPStar _:
  /// (
  ///   (
  ///     @`_.StarTargetsTupleSeq` : ?( StarTargetsTupleSeq )
  ///   )
  /// )
  /// </summary>
  public class PyStarAtomPStarMatcher : BaseTypeMatcher {
    /// <summary>
    /// The option wrapper for the tuple sequence property. Both its Specified flag and its inner
    /// Matcher are read here.
    /// </summary>
    OptionMatcher StarTargetsTupleSeqPropMatcher;
    public PyStarAtomPStarMatcher(OptionMatcher StarTargetsTupleSeqPropMatcher): base() {
      this.StarTargetsTupleSeqPropMatcher = StarTargetsTupleSeqPropMatcher;
    }
    /// <summary>
    /// Uses the same four-case presence rule as the list-sequence matcher, applied to
    /// StarTargetsTupleSeq.
    /// </summary>
    public override IMatchResult Match(ICompound compound) {
      IMatchResult result;
      if (compound is PyStarAtomPStar) {
        PyStarAtomPStar syntaxPyStarAtomPStar = (PyStarAtomPStar)compound;
        result = new MatchResult(true);
        IMatchResult StarTargetsTupleSeqPropResult;
        // The inner matcher is consulted only when the node holds a tuple sequence and the pattern
        // specifies one.
        if (syntaxPyStarAtomPStar.StarTargetsTupleSeq.HasValue
          && StarTargetsTupleSeqPropMatcher.Specified
        ) {
          StarTargetsTupleSeqPropResult = StarTargetsTupleSeqPropMatcher.Matcher.MatchCompound(syntaxPyStarAtomPStar.StarTargetsTupleSeq.Value);
        }
        else if (! syntaxPyStarAtomPStar.StarTargetsTupleSeq.HasValue
          && ! StarTargetsTupleSeqPropMatcher.Specified
        ) {
          // With no value on the node and none expected, the property succeeds on its own.
          StarTargetsTupleSeqPropResult = new MatchResult(true);
        }
        else StarTargetsTupleSeqPropResult = MatchResult.Fail;
        if (!StarTargetsTupleSeqPropResult.Success) {
          return StarTargetsTupleSeqPropResult;
        }
        result = result.Combine(StarTargetsTupleSeqPropResult);
      } else {
        result = MatchResult.Fail;
      }
      return result;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult currentResult = currBs;
      if (compound is PyStarAtomPStar) {
        PyStarAtomPStar syntaxPyStarAtomPStar = (PyStarAtomPStar)compound;
        IEnumerable<IMatchResult> StarTargetsTupleSeqpropMatchResult;
        if (syntaxPyStarAtomPStar.StarTargetsTupleSeq.HasValue
          && StarTargetsTupleSeqPropMatcher.Specified
        ) StarTargetsTupleSeqpropMatchResult = StarTargetsTupleSeqPropMatcher.Matcher.MultiMatchCompound(syntaxPyStarAtomPStar.StarTargetsTupleSeq.Value, currentResult, ctxt);
        else {
          // The node and the pattern disagree on presence, so the sequence ends empty and no
          // alternative survives this node.
          if (!(
            ! syntaxPyStarAtomPStar.StarTargetsTupleSeq.HasValue
            && ! StarTargetsTupleSeqPropMatcher.Specified
          )) yield break;
          // Wraps currBs as a one-element sequence, so the loop below still yields exactly one
          // result for the both-absent case.
          StarTargetsTupleSeqpropMatchResult = MatchResult.SingleElementSequence(currentResult);
        }
        foreach (IMatchResult StarTargetsTupleSeqMatchResult in StarTargetsTupleSeqpropMatchResult) {
        currentResult = StarTargetsTupleSeqMatchResult;
        yield return currentResult;
        }
      };
    }
    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("PyStarAtomPStar _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.StarTargetsTupleSeq` :");
      // Delegates to the OptionMatcher, so how an unspecified option prints is decided there and
      // not here.
      StarTargetsTupleSeqPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }  
  /// <summary>
  /// Matches for compound PyStarAtomPTarget _:
  /// (
  ///   (
  ///     @`_.TargetWithStarAtom` : TargetWithStarAtom
  ///   )
  /// )
  /// </summary>
  public class PyStarAtomPTargetMatcher : BaseTypeMatcher {
    /// <summary>
    /// The child matcher for the target-with-star-atom property, which is matched as a compound
    /// node.
    /// </summary>
    IMatcher TargetWithStarAtomPropMatcher;
    public PyStarAtomPTargetMatcher(IMatcher TargetWithStarAtomPropMatcher): base() {
      this.TargetWithStarAtomPropMatcher = TargetWithStarAtomPropMatcher;
    }
    public override IMatchResult Match(ICompound compound) {
      IMatchResult result;
      if (compound is PyStarAtomPTarget) {
        PyStarAtomPTarget syntaxPyStarAtomPTarget = (PyStarAtomPTarget)compound;
        result = new MatchResult(true);
        // The result rests entirely on the child. The type check above only decides whether the
        // child is asked at all.
        IMatchResult TargetWithStarAtomPropResult = TargetWithStarAtomPropMatcher.MatchCompound(syntaxPyStarAtomPTarget.TargetWithStarAtom);
        if (!TargetWithStarAtomPropResult.Success) {
          return TargetWithStarAtomPropResult;
        }
        result = result.Combine(TargetWithStarAtomPropResult);
      } else {
        result = MatchResult.Fail;
      }
      return result;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult currentResult = currBs;
      if (compound is PyStarAtomPTarget) {
        PyStarAtomPTarget syntaxPyStarAtomPTarget = (PyStarAtomPTarget)compound;
        // Results from the child are yielded one at a time, as the caller pulls them, and none are
        // buffered.
        foreach (IMatchResult TargetWithStarAtomMatchResult in TargetWithStarAtomPropMatcher.MultiMatchCompound(syntaxPyStarAtomPTarget.TargetWithStarAtom, currentResult, ctxt)) {
        currentResult = TargetWithStarAtomMatchResult;
        yield return currentResult;
        }
      };
    }
    public override void GenerateMatchinePattern(StringBuilder builder) {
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
  /// <summary>
  /// Matches for compound PyStarTargetStar _:
  /// (
  ///   (
  ///     @`_.StarTarget` : StarTargetBrace
  ///   )
  /// )
  /// </summary>
  public class PyStarTargetStarMatcher : BaseTypeMatcher {
    IMatcher StarTargetPropMatcher;
    public PyStarTargetStarMatcher(IMatcher StarTargetPropMatcher): base() {
      this.StarTargetPropMatcher = StarTargetPropMatcher;
    }
    public override IMatchResult Match(ICompound compound) {
      IMatchResult result;
      if (compound is PyStarTargetStar) {
        PyStarTargetStar syntaxPyStarTargetStar = (PyStarTargetStar)compound;
        result = new MatchResult(true);
        // The starred target is a compound, matched by whatever matcher was given for
        // StarTargetBrace patterns.
        IMatchResult StarTargetPropResult = StarTargetPropMatcher.MatchCompound(syntaxPyStarTargetStar.StarTarget);
        if (!StarTargetPropResult.Success) {
          return StarTargetPropResult;
        }
        result = result.Combine(StarTargetPropResult);
      } else {
        result = MatchResult.Fail;
      }
      return result;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult currentResult = currBs;
      if (compound is PyStarTargetStar) {
        PyStarTargetStar syntaxPyStarTargetStar = (PyStarTargetStar)compound;
        // A node of another type skips the loop, so the enumeration finishes with no results.
        foreach (IMatchResult StarTargetMatchResult in StarTargetPropMatcher.MultiMatchCompound(syntaxPyStarTargetStar.StarTarget, currentResult, ctxt)) {
        currentResult = StarTargetMatchResult;
        yield return currentResult;
        }
      };
    }
    public override void GenerateMatchinePattern(StringBuilder builder) {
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
  /// <summary>
  /// Matches for compound PyStarTargetWithStarAtom _:
  /// (
  ///   (
  ///     @`_.TargetWithStarAtom` : TargetWithStarAtom
  ///   )
  /// )
  /// </summary>
  public class PyStarTargetWithStarAtomMatcher : BaseTypeMatcher {
    IMatcher TargetWithStarAtomPropMatcher;
    public PyStarTargetWithStarAtomMatcher(IMatcher TargetWithStarAtomPropMatcher): base() {
      this.TargetWithStarAtomPropMatcher = TargetWithStarAtomPropMatcher;
    }
    public override IMatchResult Match(ICompound compound) {
      IMatchResult result;
      if (compound is PyStarTargetWithStarAtom) {
        PyStarTargetWithStarAtom syntaxPyStarTargetWithStarAtom = (PyStarTargetWithStarAtom)compound;
        result = new MatchResult(true);
        // Reads the same property name as the PyStarAtomPTarget matcher, but the type check ties
        // this matcher to PyStarTargetWithStarAtom only.
        IMatchResult TargetWithStarAtomPropResult = TargetWithStarAtomPropMatcher.MatchCompound(syntaxPyStarTargetWithStarAtom.TargetWithStarAtom);
        if (!TargetWithStarAtomPropResult.Success) {
          return TargetWithStarAtomPropResult;
        }
        result = result.Combine(TargetWithStarAtomPropResult);
      } else {
        result = MatchResult.Fail;
      }
      return result;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult currentResult = currBs;
      if (compound is PyStarTargetWithStarAtom) {
        PyStarTargetWithStarAtom syntaxPyStarTargetWithStarAtom = (PyStarTargetWithStarAtom)compound;
        // Each alternative from the child becomes both the new currentResult and the value yielded
        // to the caller.
        foreach (IMatchResult TargetWithStarAtomMatchResult in TargetWithStarAtomPropMatcher.MultiMatchCompound(syntaxPyStarTargetWithStarAtom.TargetWithStarAtom, currentResult, ctxt)) {
        currentResult = TargetWithStarAtomMatchResult;
        yield return currentResult;
        }
      };
    }
    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("PyStarTargetWithStarAtom _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.TargetWithStarAtom` :");
      // The child appends its own pattern text between the label and the closing parentheses.
      TargetWithStarAtomPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }  
  /// <summary>
  /// Matches for compound PyStarTargetsSeq _:
  /// (StarTarget, ?( "," ) )*
  /// </summary>
  public partial class PyStarTargetsSeqMatcher : BaseTypeMatcher {
    /// <summary>
    /// Matches the repeated star-target items of the sequence, typed for PyStarTarget elements, in
    /// line with the (StarTarget, ?( "," ))* pattern above.
    /// </summary>
    ISeqMatcher<PyStarTarget> StarTargetPropMatcher;
    /// <summary>
    /// The optional comma in the pattern above is matched through this OptionMatcher.
    /// </summary>
    OptionMatcher CommaPropMatcher;
  }
}
}

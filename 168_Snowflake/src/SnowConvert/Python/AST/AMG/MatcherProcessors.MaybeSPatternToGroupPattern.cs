/*
 * Tests whether a node of the Python pattern-matching syntax tree has a given runtime type, then
 * hands each of its properties to a sub-matcher passed to the constructor. Each matcher has three
 * paths: Match returns one result by checking properties in a fixed order, stopping at the first
 * failure and folding each success into a running result. MultiMatchCompound yields every way to
 * match, feeding the result from one property's matcher into the next through nested loops.
 * GenerateMatchinePattern writes a textual pattern built from the type name and the sub-matchers'
 * own text, and optional properties go through OptionMatcher, whose Specified flag must agree with
 * whether the node has a value.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;


namespace Snowflake.SnowConvert.Python.AST.AMG
{
  using BaseMatcherProcessor = Zenletia.Common.Tools.Matching.BaseMatcherProcessor;
  using BaseTypeMatcher = Zenletia.Common.Tools.Matching.BaseTypeMatcher;
  using IMatcher = Zenletia.Common.Tools.Matching.IMatcher;
  using IMatchResult = Zenletia.Common.Tools.Matching.IMatchResult;
  using IMatchContext = Zenletia.Common.Tools.Matching.IMatchContext;
  using Zenletia.Common.Tools.Matching;
  using MatchResult = Zenletia.Common.Tools.Matching.MatchResult;
  using OptionMatcher = Zenletia.Common.Tools.Matching.OptionMatcher;
  using ICompound = Zenletia.Common.AST.ICompound;
  using Atom = Zenletia.Common.AST.Atom;

  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    /// <summary>
    /// Accepts only PyMaybeSPattern nodes whose StarPattern property satisfies the compound
    /// sub-matcher.
    /// </summary>
    public class PyMaybeSPatternMatcher : BaseTypeMatcher
    {
      public PyMaybeSPatternMatcher (IMatcher StarPatternPropMatcher)
      {
        this.StarPatternPropMatcher = StarPatternPropMatcher;
      }
      public override IMatchResult Match (ICompound compound)
      {
        // The type test runs before anything else, so a node of another type, or null (for which
        // `is` is false), fails without calling the sub-matcher.
        if (!(compound is PyMaybeSPattern))
          return MatchResult.Fail;
        var node = (PyMaybeSPattern)compound;
        // ret starts as a bare success so that Combine has a base to fold the property results
        // into; curr holds the latest property result.
        IMatchResult ret = new MatchResult (true), curr;
        curr = StarPatternPropMatcher.MatchCompound (node.StarPattern);
        // A failing property result is returned as-is rather than a fresh Fail, so the caller sees
        // what the sub-matcher reported.
        if (!curr.Success)
          return curr;
        ret = ret.Combine (curr);
        return ret;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
      	// res carries the results accumulated by the caller; each property matcher extends it
      	// rather than starting from nothing.
      	var res = currBs;
        // Ending the iterator here yields an empty sequence, which is how this path reports no
        // match.
        if (!(compound is PyMaybeSPattern))
          yield break;
        var node = (PyMaybeSPattern)compound;
        // Each result from the sub-matcher already builds on res, so it is yielded directly; the
        // caller gets one result per alternative the sub-matcher finds, or none if it finds none.
        foreach (var curr2 in StarPatternPropMatcher.MultiMatchCompound (node.StarPattern, res, ctxt)) {
          res = curr2;
          yield return res;
        }
      }
      
      public override void GenerateMatchinePattern (StringBuilder builder)
      {
        // With a sub-matcher that writes X, the appends below produce "(PyMaybeSPattern _:
        // ((@`_.StarPattern` :X)))", naming the node `_` and labelling the property it constrains.
        builder.Append ("(");
        builder.Append ("PyMaybeSPattern _");
        builder.Append (": (");
        builder.Append ("(");
        builder.Append ("@`_.StarPattern` :");
        StarPatternPropMatcher.GenerateMatchinePattern (builder);
        builder.Append (")");
        builder.Append (")");
        builder.Append (")");
      }
      
      /// <summary>
      /// Set once by the constructor and read by all three paths.
      /// </summary>
      private IMatcher StarPatternPropMatcher;
    }
    
    /// <summary>
    /// Same shape as the matcher above, for PyAsPatternCaptureTarget nodes and their CapturePattern
    /// property.
    /// </summary>
    public class PyAsPatternCaptureTargetMatcher : BaseTypeMatcher
    {
      public PyAsPatternCaptureTargetMatcher (IMatcher CapturePatternPropMatcher)
      {
        this.CapturePatternPropMatcher = CapturePatternPropMatcher;
      }
      public override IMatchResult Match (ICompound compound)
      {
        if (!(compound is PyAsPatternCaptureTarget))
          return MatchResult.Fail;
        var node = (PyAsPatternCaptureTarget)compound;
        IMatchResult ret = new MatchResult (true), curr;
        // CapturePattern is a compound, so the compound form of the sub-matcher is used.
        curr = CapturePatternPropMatcher.MatchCompound (node.CapturePattern);
        if (!curr.Success)
          return curr;
        ret = ret.Combine (curr);
        return ret;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
      	var res = currBs;
        if (!(compound is PyAsPatternCaptureTarget))
          yield break;
        var node = (PyAsPatternCaptureTarget)compound;
        // Yields one result per way the sub-matcher matches CapturePattern, each extending the
        // results passed in.
        foreach (var curr2 in CapturePatternPropMatcher.MultiMatchCompound (node.CapturePattern, res, ctxt)) {
          res = curr2;
          yield return res;
        }
      }
      
      public override void GenerateMatchinePattern (StringBuilder builder)
      {
        // Writes "(PyAsPatternCaptureTarget _: ((@`_.CapturePattern` :X)))", where X comes from
        // the sub-matcher.
        builder.Append ("(");
        builder.Append ("PyAsPatternCaptureTarget _");
        builder.Append (": (");
        builder.Append ("(");
        builder.Append ("@`_.CapturePattern` :");
        CapturePatternPropMatcher.GenerateMatchinePattern (builder);
        builder.Append (")");
        builder.Append (")");
        builder.Append (")");
      }
      
      private IMatcher CapturePatternPropMatcher;
    }
    
    /// <summary>
    /// Matches PyAttr nodes by running a sequence matcher over their list of PyName parts.
    /// </summary>
    public class PyAttrMatcher : BaseTypeMatcher
    {
      public PyAttrMatcher (ISeqMatcher<Snowflake.SnowConvert.Python.AST.PyName> NamesPropMatcher)
      {
        this.NamesPropMatcher = NamesPropMatcher;
      }
      public override IMatchResult Match (ICompound compound)
      {
        if (!(compound is PyAttr))
          return MatchResult.Fail;
        var node = (PyAttr)compound;
        IMatchResult ret = new MatchResult (true), curr;
        // The sequence matcher is asked to match starting at position 0 of Names, so the whole
        // list is offered to it from its first element.
        curr = NamesPropMatcher.Match (0, node.Names);
        if (!curr.Success)
          return curr;
        ret = ret.Combine (curr);
        return ret;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
      	var res = currBs;
        if (!(compound is PyAttr))
          yield break;
        var node = (PyAttr)compound;
        // The multi-match form also starts at position 0; each yielded result is one way the
        // sequence matcher covers Names.
        foreach (var curr2 in NamesPropMatcher.MultiMatch (0, node.Names, res, ctxt)) {
          res = curr2;
          yield return res;
        }
      }
      
      public override void GenerateMatchinePattern (StringBuilder builder)
      {
        builder.Append ("(");
        builder.Append ("PyAttr _");
        builder.Append (": (");
        builder.Append ("(");
        builder.Append ("@`_.Names` :");
        NamesPropMatcher.GenerateMatchinePattern (builder);
        builder.Append (")");
        builder.Append (")");
        builder.Append (")");
      }
      
      /// <summary>
      /// Typed as a sequence matcher over PyName rather than IMatcher, because Names is a list and
      /// not a single node.
      /// </summary>
      private ISeqMatcher<Snowflake.SnowConvert.Python.AST.PyName> NamesPropMatcher;
    }
    
    /// <summary>
    /// Matches PyCapturePattern nodes; their Name property is an atom, not a compound.
    /// </summary>
    public class PyCapturePatternMatcher : BaseTypeMatcher
    {
      public PyCapturePatternMatcher (IMatcher NamePropMatcher)
      {
        this.NamePropMatcher = NamePropMatcher;
      }
      public override IMatchResult Match (ICompound compound)
      {
        if (!(compound is PyCapturePattern))
          return MatchResult.Fail;
        var node = (PyCapturePattern)compound;
        IMatchResult ret = new MatchResult (true), curr;
        // MatchAtom is used because Name is a leaf value; passing it to MatchCompound would not
        // fit its type.
        curr = NamePropMatcher.MatchAtom (node.Name);
        if (!curr.Success)
          return curr;
        ret = ret.Combine (curr);
        return ret;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
      	var res = currBs;
        if (!(compound is PyCapturePattern))
          yield break;
        var node = (PyCapturePattern)compound;
        // Atom form of multi-matching: one result per way the name matcher accepts Name.
        foreach (var curr2 in NamePropMatcher.MultiMatchAtom (node.Name, res, ctxt)) {
          res = curr2;
          yield return res;
        }
      }
      
      public override void GenerateMatchinePattern (StringBuilder builder)
      {
        builder.Append ("(");
        builder.Append ("PyCapturePattern _");
        builder.Append (": (");
        builder.Append ("(");
        builder.Append ("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern (builder);
        builder.Append (")");
        builder.Append (")");
        builder.Append (")");
      }
      
      private IMatcher NamePropMatcher;
    }
    
    /// <summary>
    /// Matches a case block by checking Patterns, then the optional Guard, then Block, in that
    /// order.
    /// </summary>
    public class PyCaseBlockMatcher : BaseTypeMatcher
    {
      public PyCaseBlockMatcher (IMatcher PatternsPropMatcher, OptionMatcher GuardPropMatcher, IMatcher BlockPropMatcher)
      {
        this.PatternsPropMatcher = PatternsPropMatcher;
        this.GuardPropMatcher = GuardPropMatcher;
        this.BlockPropMatcher = BlockPropMatcher;
      }
      public override IMatchResult Match (ICompound compound)
      {
        if (!(compound is PyCaseBlock))
          return MatchResult.Fail;
        var node = (PyCaseBlock)compound;
        IMatchResult ret = new MatchResult (true), curr;
        curr = PatternsPropMatcher.MatchCompound (node.Patterns);
        if (!curr.Success)
          return curr;
        ret = ret.Combine (curr);
        // Three-way rule for the optional Guard: if the node has a guard and the option is
        // Specified, the inner matcher decides; if neither has one, this step succeeds; any
        // mismatch, such as a guard in the node but none asked for, fails.
        if (node.Guard.HasValue && GuardPropMatcher.Specified)
          curr = GuardPropMatcher.Matcher.MatchCompound (node.Guard.Value);
        else if (!node.Guard.HasValue && !GuardPropMatcher.Specified)
          curr = new MatchResult (true);
        else
          curr = MatchResult.Fail;
        // Block is not examined once the guard fails, so its sub-matcher runs only after both
        // earlier properties succeed.
        if (!curr.Success)
          return curr;
        ret = ret.Combine (curr);
        curr = BlockPropMatcher.MatchCompound (node.Block);
        if (!curr.Success)
          return curr;
        ret = ret.Combine (curr);
        return ret;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
      	var res = currBs;
        if (!(compound is PyCaseBlock))
          yield break;
        var node = (PyCaseBlock)compound;
        // Nested loops give backtracking: for each Patterns result, every Guard result is tried,
        // and for each of those every Block result, so 2 Patterns results each allowing 3 Block
        // results can yield 6 matches.
        foreach (var curr14 in PatternsPropMatcher.MultiMatchCompound (node.Patterns, res, ctxt)) {
          res = curr14;
          IEnumerable<IMatchResult> it1;
          // Guard presence and Specified do not depend on res, so a mismatch would fail for every
          // Patterns alternative; ending the whole iterator here skips trying them.
          if (node.Guard.HasValue && GuardPropMatcher.Specified)
            it1 = GuardPropMatcher.Matcher.MultiMatchCompound (node.Guard.Value, res, ctxt);
          else if (!node.Guard.HasValue && !GuardPropMatcher.Specified)
            it1 = MatchResult.SingleElementSequence (res);
          else
            yield break;
          foreach (var curr15 in it1) {
            // Each level resets res from its own loop variable, so a value assigned in a deeper
            // loop does not carry over into the next alternative at this level.
            res = curr15;
            foreach (var curr16 in BlockPropMatcher.MultiMatchCompound (node.Block, res, ctxt)) {
              res = curr16;
              yield return res;
            }
          }
        }
      }
      
      public override void GenerateMatchinePattern (StringBuilder builder)
      {
        builder.Append ("(");
        builder.Append ("PyCaseBlock _");
        builder.Append (": (");
        builder.Append ("(");
        builder.Append ("@`_.Patterns` :");
        PatternsPropMatcher.GenerateMatchinePattern (builder);
        builder.Append (")");
        // "&" joins the property sections, so the written pattern requires all three to hold; with
        // sub-matcher texts P, G and B it reads "(PyCaseBlock _: ((@`_.Patterns` :P)&(@`_.Guard`
        // :G)&(@`_.Block` :B)))".
        builder.Append ("&");
        builder.Append ("(");
        builder.Append ("@`_.Guard` :");
        // The option matcher writes its own text, whether or not a guard is Specified.
        GuardPropMatcher.GenerateMatchinePattern (builder);
        builder.Append (")");
        builder.Append ("&");
        builder.Append ("(");
        builder.Append ("@`_.Block` :");
        BlockPropMatcher.GenerateMatchinePattern (builder);
        builder.Append (")");
        builder.Append (")");
        builder.Append (")");
      }
      
      private IMatcher PatternsPropMatcher;
      
      /// <summary>
      /// Matcher is read only when Specified is true; when it is false, the node must have no Guard
      /// for the match to go on.
      /// </summary>
      private OptionMatcher GuardPropMatcher;
      
      private IMatcher BlockPropMatcher;
    }
    
    /// <summary>
    /// Matches class patterns over five properties in fixed order: Attr, PositionalPatterns, Comma,
    /// KeywordPatterns, Comma2; all but Attr are optional.
    /// </summary>
    public class PyClassPatternMatcher : BaseTypeMatcher
    {
      public PyClassPatternMatcher (IMatcher AttrPropMatcher, OptionMatcher PositionalPatternsPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher KeywordPatternsPropMatcher, OptionMatcher Comma2PropMatcher)
      {
        this.AttrPropMatcher = AttrPropMatcher;
        this.PositionalPatternsPropMatcher = PositionalPatternsPropMatcher;
        this.CommaPropMatcher = CommaPropMatcher;
        this.KeywordPatternsPropMatcher = KeywordPatternsPropMatcher;
        this.Comma2PropMatcher = Comma2PropMatcher;
      }
      public override IMatchResult Match (ICompound compound)
      {
        if (!(compound is PyClassPattern))
          return MatchResult.Fail;
        var node = (PyClassPattern)compound;
        IMatchResult ret = new MatchResult (true), curr;
        curr = AttrPropMatcher.MatchCompound (node.Attr);
        if (!curr.Success)
          return curr;
        ret = ret.Combine (curr);
        // Each optional property follows the same rule as a case guard; for example, a node with
        // positional patterns but no keyword patterns matches only if
        // PositionalPatternsPropMatcher is Specified and KeywordPatternsPropMatcher is not.
        if (node.PositionalPatterns.HasValue && PositionalPatternsPropMatcher.Specified)
          curr = PositionalPatternsPropMatcher.Matcher.MatchCompound (node.PositionalPatterns.Value);
        else if (!node.PositionalPatterns.HasValue && !PositionalPatternsPropMatcher.Specified)
          curr = new MatchResult (true);
        else
          curr = MatchResult.Fail;
        if (!curr.Success)
          return curr;
        ret = ret.Combine (curr);
        // Comma is an atom, so its inner matcher is called through MatchAtom, unlike the compound
        // pattern lists.
        if (node.Comma.HasValue && CommaPropMatcher.Specified)
          curr = CommaPropMatcher.Matcher.MatchAtom (node.Comma.Value);
        else if (!node.Comma.HasValue && !CommaPropMatcher.Specified)
          curr = new MatchResult (true);
        else
          curr = MatchResult.Fail;
        if (!curr.Success)
          return curr;
        ret = ret.Combine (curr);
        if (node.KeywordPatterns.HasValue && KeywordPatternsPropMatcher.Specified)
          curr = KeywordPatternsPropMatcher.Matcher.MatchCompound (node.KeywordPatterns.Value);
        else if (!node.KeywordPatterns.HasValue && !KeywordPatternsPropMatcher.Specified)
          curr = new MatchResult (true);
        else
          curr = MatchResult.Fail;
        if (!curr.Success)
          return curr;
        ret = ret.Combine (curr);
        // Comma2 is the second optional comma atom and is checked last, with the same presence
        // rule.
        if (node.Comma2.HasValue && Comma2PropMatcher.Specified)
          curr = Comma2PropMatcher.Matcher.MatchAtom (node.Comma2.Value);
        else if (!node.Comma2.HasValue && !Comma2PropMatcher.Specified)
          curr = new MatchResult (true);
        else
          curr = MatchResult.Fail;
        if (!curr.Success)
          return curr;
        ret = ret.Combine (curr);
        return ret;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
      	var res = currBs;
        if (!(compound is PyClassPattern))
          yield break;
        var node = (PyClassPattern)compound;
        // Four levels of nesting follow the five properties; the innermost loop yields once per
        // combination of alternatives across all of them.
        foreach (var curr30 in AttrPropMatcher.MultiMatchCompound (node.Attr, res, ctxt)) {
          res = curr30;
          IEnumerable<IMatchResult> it1;
          // A presence mismatch at any level ends the whole enumeration, including alternatives
          // not yet tried at outer levels, since presence does not depend on earlier results.
          if (node.PositionalPatterns.HasValue && PositionalPatternsPropMatcher.Specified)
            it1 = PositionalPatternsPropMatcher.Matcher.MultiMatchCompound (node.PositionalPatterns.Value, res, ctxt);
          else if (!node.PositionalPatterns.HasValue && !PositionalPatternsPropMatcher.Specified)
            it1 = MatchResult.SingleElementSequence (res);
          else
            yield break;
          foreach (var curr31 in it1) {
            res = curr31;
            IEnumerable<IMatchResult> it2;
            // Atom multi-matching for the first comma, or a single pass-through of res when
            // neither side has one.
            if (node.Comma.HasValue && CommaPropMatcher.Specified)
              it2 = CommaPropMatcher.Matcher.MultiMatchAtom (node.Comma.Value, res, ctxt);
            else if (!node.Comma.HasValue && !CommaPropMatcher.Specified)
              it2 = MatchResult.SingleElementSequence (res);
            else
              yield break;
            foreach (var curr32 in it2) {
              res = curr32;
              IEnumerable<IMatchResult> it3;
              if (node.KeywordPatterns.HasValue && KeywordPatternsPropMatcher.Specified)
                it3 = KeywordPatternsPropMatcher.Matcher.MultiMatchCompound (node.KeywordPatterns.Value, res, ctxt);
              else if (!node.KeywordPatterns.HasValue && !KeywordPatternsPropMatcher.Specified)
                it3 = MatchResult.SingleElementSequence (res);
              else
                yield break;
              foreach (var curr33 in it3) {
                res = curr33;
                IEnumerable<IMatchResult> it4;
                // Last property; only results that got through all earlier levels reach this
                // point.
                if (node.Comma2.HasValue && Comma2PropMatcher.Specified)
                  it4 = Comma2PropMatcher.Matcher.MultiMatchAtom (node.Comma2.Value, res, ctxt);
                else if (!node.Comma2.HasValue && !Comma2PropMatcher.Specified)
                  it4 = MatchResult.SingleElementSequence (res);
                else
                  yield break;
                foreach (var curr34 in it4) {
                  res = curr34;
                  yield return res;
                }
              }
            }
          }
        }
      }
      
      public override void GenerateMatchinePattern (StringBuilder builder)
      {
        // Writes five "@`_.Name` :" sections joined by "&", in the same order the match paths
        // check them.
        builder.Append ("(");
        builder.Append ("PyClassPattern _");
        builder.Append (": (");
        builder.Append ("(");
        builder.Append ("@`_.Attr` :");
        AttrPropMatcher.GenerateMatchinePattern (builder);
        builder.Append (")");
        builder.Append ("&");
        builder.Append ("(");
        builder.Append ("@`_.PositionalPatterns` :");
        PositionalPatternsPropMatcher.GenerateMatchinePattern (builder);
        builder.Append (")");
        builder.Append ("&");
        builder.Append ("(");
        builder.Append ("@`_.Comma` :");
        CommaPropMatcher.GenerateMatchinePattern (builder);
        builder.Append (")");
        builder.Append ("&");
        builder.Append ("(");
        builder.Append ("@`_.KeywordPatterns` :");
        KeywordPatternsPropMatcher.GenerateMatchinePattern (builder);
        builder.Append (")");
        builder.Append ("&");
        builder.Append ("(");
        builder.Append ("@`_.Comma2` :");
        Comma2PropMatcher.GenerateMatchinePattern (builder);
        builder.Append (")");
        builder.Append (")");
        builder.Append (")");
      }
      
      private IMatcher AttrPropMatcher;
      
      private OptionMatcher PositionalPatternsPropMatcher;
      
      private OptionMatcher CommaPropMatcher;
      
      private OptionMatcher KeywordPatternsPropMatcher;
      
      private OptionMatcher Comma2PropMatcher;
    }
    
    /// <summary>
    /// Matches PyCPLiteralPatternOrStr nodes through their single compound property
    /// LiteralPatternOrStr.
    /// </summary>
    public class PyCPLiteralPatternOrStrMatcher : BaseTypeMatcher
    {
      public PyCPLiteralPatternOrStrMatcher (IMatcher LiteralPatternOrStrPropMatcher)
      {
        this.LiteralPatternOrStrPropMatcher = LiteralPatternOrStrPropMatcher;
      }
      public override IMatchResult Match (ICompound compound)
      {
        if (!(compound is PyCPLiteralPatternOrStr))
          return MatchResult.Fail;
        var node = (PyCPLiteralPatternOrStr)compound;
        IMatchResult ret = new MatchResult (true), curr;
        curr = LiteralPatternOrStrPropMatcher.MatchCompound (node.LiteralPatternOrStr);
        if (!curr.Success)
          return curr;
        ret = ret.Combine (curr);
        return ret;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
      	var res = currBs;
        if (!(compound is PyCPLiteralPatternOrStr))
          yield break;
        var node = (PyCPLiteralPatternOrStr)compound;
        // One result per way the sub-matcher matches LiteralPatternOrStr, each built on the
        // results passed in.
        foreach (var curr2 in LiteralPatternOrStrPropMatcher.MultiMatchCompound (node.LiteralPatternOrStr, res, ctxt)) {
          res = curr2;
          yield return res;
        }
      }
      
      public override void GenerateMatchinePattern (StringBuilder builder)
      {
        builder.Append ("(");
        builder.Append ("PyCPLiteralPatternOrStr _");
        builder.Append (": (");
        builder.Append ("(");
        builder.Append ("@`_.LiteralPatternOrStr` :");
        LiteralPatternOrStrPropMatcher.GenerateMatchinePattern (builder);
        builder.Append (")");
        builder.Append (")");
        builder.Append (")");
      }
      
      private IMatcher LiteralPatternOrStrPropMatcher;
    }
    
    /// <summary>
    /// Matches PyCPUnderscore nodes, which this matcher checks for type alone, with no property
    /// sub-matchers.
    /// </summary>
    public class PyCPUnderscoreMatcher : BaseTypeMatcher
    {
      public PyCPUnderscoreMatcher ()
      {
      }
      /// <summary>
      /// Succeeds for any PyCPUnderscore with a plain success result, since there is no property to
      /// test.
      /// </summary>
      public override IMatchResult Match (ICompound compound)
      {
        if (!(compound is PyCPUnderscore))
          return MatchResult.Fail;
        var node = (PyCPUnderscore)compound;
        IMatchResult ret = new MatchResult (true), curr;
        return ret;
      }
      
      /// <summary>
      /// Yields the incoming results unchanged exactly once when the type fits, and nothing
      /// otherwise.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
      	var res = currBs;
        if (!(compound is PyCPUnderscore))
          yield break;
        var node = (PyCPUnderscore)compound;
        yield return res;
      }
      
      public override void GenerateMatchinePattern (StringBuilder builder)
      {
        // The written pattern has no property section: "(PyCPUnderscore _)".
        builder.Append ("(");
        builder.Append ("PyCPUnderscore _");
        builder.Append (")");
      }
    }
    
    /// <summary>
    /// Matches PyDoubleStarPattern nodes by delegating their Pattern property to one compound
    /// sub-matcher.
    /// </summary>
    public class PyDoubleStarPatternMatcher : BaseTypeMatcher
    {
      public PyDoubleStarPatternMatcher (IMatcher PatternPropMatcher)
      {
        this.PatternPropMatcher = PatternPropMatcher;
      }
      public override IMatchResult Match (ICompound compound)
      {
        if (!(compound is PyDoubleStarPattern))
          return MatchResult.Fail;
        var node = (PyDoubleStarPattern)compound;
        IMatchResult ret = new MatchResult (true), curr;
        curr = PatternPropMatcher.MatchCompound (node.Pattern);
        if (!curr.Success)
          return curr;
        ret = ret.Combine (curr);
        return ret;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
      	var res = currBs;
        if (!(compound is PyDoubleStarPattern))
          yield break;
        var node = (PyDoubleStarPattern)compound;
        // One result per way the sub-matcher matches Pattern.
        foreach (var curr2 in PatternPropMatcher.MultiMatchCompound (node.Pattern, res, ctxt)) {
          res = curr2;
          yield return res;
        }
      }
      
      public override void GenerateMatchinePattern (StringBuilder builder)
      {
        // Writes "(PyDoubleStarPattern _: ((@`_.Pattern` :X)))", with X from the sub-matcher.
        builder.Append ("(");
        builder.Append ("PyDoubleStarPattern _");
        builder.Append (": (");
        builder.Append ("(");
        builder.Append ("@`_.Pattern` :");
        PatternPropMatcher.GenerateMatchinePattern (builder);
        builder.Append (")");
        builder.Append (")");
        builder.Append (")");
      }
      
      private IMatcher PatternPropMatcher;
    }
    
    public partial class PyGroupPatternMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Stores the matcher for the group's inner Pattern, the only property this type checks.
      /// </summary>
      public PyGroupPatternMatcher (IMatcher PatternPropMatcher)
      {
        this.PatternPropMatcher = PatternPropMatcher;
      }
      /// <summary>
      /// Single-result match: the type must be PyGroupPattern and its Pattern must satisfy the
      /// sub-matcher, with that result folded into a base success.
      /// </summary>
      public override IMatchResult Match (ICompound compound)
      {
        if (!(compound is PyGroupPattern))
          return MatchResult.Fail;
        var node = (PyGroupPattern)compound;
        IMatchResult ret = new MatchResult (true), curr;
        curr = PatternPropMatcher.MatchCompound (node.Pattern);
        if (!curr.Success)
          return curr;
        ret = ret.Combine (curr);
        return ret;
      }
      
      /// <summary>
      /// Set by the constructor and read by Match.
      /// </summary>
      private IMatcher PatternPropMatcher;
    }
    
  }
}

/*
 * Holds structural matchers for several AST node types. Each matcher checks a node's runtime type
 * and then hands each of the node's properties to a child matcher, in a fixed order. Match gives
 * one result: the children's results are combined in order, and the first failing child's result
 * is returned. MultiMatchCompound is a lazy generator that yields every binding set. It nests one
 * enumeration per property and feeds each child the bindings produced so far.
 * GenerateMatchinePattern writes a textual pattern with the same shape, and optional properties
 * follow one three-way rule through OptionMatcher.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {

    public partial class TdSelectConsumeMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Bindings build up in property order: One, then SelectBody, OrderBy, ResultOffset and
        /// FetchFirstClause. When an inner enumeration runs dry, the enclosing foreach moves to its
        /// next alternative, which is how backtracking happens. A compound that is not a
        /// TdSelectConsume produces an empty sequence rather than a failure value.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt)
        {
          // bs is overwritten at each depth before the deeper matcher runs. Every inner call
          // therefore receives the bindings of the branch currently being explored, not the
          // caller's original currBs.
          var bs = currBs;

          if (compound is TdSelectConsume c)
          {
            foreach (var b in OnePropMatcher.MultiMatchCompound(c.One, bs,ctxt))
            {
              bs = b;

              foreach (var b1 in SelectBodyPropMatcher.MultiMatchCompound(c.SelectBody, bs,ctxt))
              {
                bs = b1;

                // Optional property rule: if the node has a value and the pattern specifies one,
                // the inner matcher decides. If both are absent, the current bindings pass through
                // unchanged as a one-element sequence. Any mismatch between the two ends the
                // enumeration.
                IEnumerable<IMatchResult> lets;
            if (c.OrderBy.HasValue && OrderByPropMatcher.Specified)
            {
              lets = OrderByPropMatcher.Matcher.MultiMatchCompound(c.OrderBy.Value, bs, ctxt);
            }
            else if (!c.OrderBy.HasValue && !OrderByPropMatcher.Specified)
            {
              lets = MatchResult.SingleElementSequence(bs);
            }
            else
            {
              // This test depends only on c and the matcher, not on the current branch, so
              // reaching it ends the whole generator with nothing yielded. For example, a node
              // with an ORDER BY against a pattern that leaves OrderBy unspecified gives zero
              // matches.
              yield break;
            }
            foreach (var b2 in lets)
            {
              bs = b2;

              IEnumerable<IMatchResult> let2s;
              // ResultOffset uses the same three-way rule as OrderBy, starting from the bindings
              // of the current OrderBy branch.
              if (c.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified)
              {
                let2s = ResultOffsetPropMatcher.Matcher.MultiMatchCompound(c.ResultOffset.Value, bs, ctxt);
              }
              else if (!c.ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified)
              {
                let2s = MatchResult.SingleElementSequence(bs);
              }
              else
              {
                yield break;
              }
              foreach (var b3 in let2s)
              {
                bs = b3;

                IEnumerable<IMatchResult> let3s;
                // FetchFirstClause uses the same rule again; it is the last property checked, so
                // its results are final.
                if (c.FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified)
                {
                  let3s = FetchFirstClausePropMatcher.Matcher.MultiMatchCompound(c.FetchFirstClause.Value, bs, ctxt);
                }
                else if (!c.FetchFirstClause.HasValue && !FetchFirstClausePropMatcher.Specified)
                {
                  let3s = MatchResult.SingleElementSequence(bs);
                }
                else
                {
                  yield break;
                }
                foreach (var b4 in let3s)
                {
                  bs = b4;

                  // Each result that reaches here has passed all five properties. Because the
                  // method is a lazy iterator, a caller that stops after the first result never
                  // evaluates the remaining alternatives.
                  yield return bs;
                }
              }
            }
              }
            }
          }
        }
        /// <summary>
        /// Emits "(TdSelectConsume _: ((@`_.One` :…)&amp;(@`_.SelectBody` :…)&amp;…))", where each
        /// child matcher writes its own pattern in place of the ellipsis. The properties are listed
        /// in the same order that MultiMatchCompound visits them.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
          builder.Append("(");
        builder.Append("TdSelectConsume _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.One` :");
        OnePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.SelectBody` :");
        SelectBodyPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.OrderBy` :");
        OrderByPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ResultOffset` :");
        ResultOffsetPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.FetchFirstClause` :");
        FetchFirstClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        }

    }


    /// <summary>
    /// Matches a TdServerCharacterSet by its single Alias property, which is checked with the atom
    /// variant of the child matcher.
    /// </summary>
    public class TdServerCharacterSetMatcher : BaseTypeMatcher
    {
      IMatcher AliasPropMatcher;
      public TdServerCharacterSetMatcher(IMatcher AliasPropMatcher)
      {
        this.AliasPropMatcher = AliasPropMatcher;
      }
      /// <summary>
      /// Starts from a successful empty result and merges in the Alias result. Any other node type
      /// returns MatchResult.Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdServerCharacterSet c)
        {
          IMatchResult bres;
          var br = new MatchResult(true);
          bres = AliasPropMatcher.MatchAtom(c.Alias);
          // A failing child result is returned as-is, so the caller sees that child's failure
          // rather than a generic one.
          if (!bres.Success) return bres; else br = br.Combine(bres);
          return br;
        }
        else
        {
          return MatchResult.Fail;
        }
      }
      /// <summary>
      /// Yields one binding set per Alias alternative, and nothing if the node is of another type.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var bs = currBs;
        if (compound is TdServerCharacterSet c)
        {
          foreach (var b in AliasPropMatcher.MultiMatchAtom(c.Alias, bs, ctxt))
          {
            bs = b;
            yield return bs;
          }
        }
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
          builder.Append("(");
        builder.Append("TdServerCharacterSet _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Alias` :");
        AliasPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }

    }


    /// <summary>
    /// Has no properties, so matching is a pure type test and adds no bindings.
    /// </summary>
    public class TdSetQuantifierUniqueMatcher : BaseTypeMatcher
    {
      public TdSetQuantifierUniqueMatcher()
      {
      }
      public override IMatchResult Match(ICompound compound)
      {
        // The discard pattern checks only the type, since there is nothing inside the node to
        // compare.
        if (compound is TdSetQuantifierUnique _)
        {
          var br = new MatchResult(true);

          return br;
        }
        else
        {
          return MatchResult.Fail;
        }
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var bs = currBs;
        if (compound is TdSetQuantifierUnique _)
        {
          // The incoming bindings are yielded unchanged exactly once, which lets this matcher sit
          // inside a larger pattern without altering its bindings.
          yield return bs;
        }
      }
      /// <summary>
      /// The pattern has no property section, only "(TdSetQuantifierUnique _)".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
          builder.Append("(");
        builder.Append("TdSetQuantifierUnique _");
        builder.Append(")");
      }

    }


    /// <summary>
    /// Matches a TdSetVariablesDotName through three child matchers: Left and Right as compounds
    /// and Dot as an atom.
    /// </summary>
    public class TdSetVariablesDotNameMatcher : BaseTypeMatcher
    {
      IMatcher LeftPropMatcher;
      IMatcher DotPropMatcher;
      IMatcher RightPropMatcher;
      public TdSetVariablesDotNameMatcher(IMatcher LeftPropMatcher, IMatcher DotPropMatcher, IMatcher RightPropMatcher)
      {
        this.LeftPropMatcher = LeftPropMatcher;
        this.DotPropMatcher = DotPropMatcher;
        this.RightPropMatcher = RightPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdSetVariablesDotName c)
        {
          IMatchResult bres;
          // The checks run in order Left, Dot, Right. The first failure returns at once, so later
          // properties are not examined, and bindings from earlier children are merged through
          // Combine.
          var br = new MatchResult(true);
          bres = LeftPropMatcher.MatchCompound(c.Left);
          if (!bres.Success) return bres; else br = br.Combine(bres);
          bres = DotPropMatcher.MatchAtom(c.Dot);
          if (!bres.Success) return bres; else br = br.Combine(bres);
          bres = RightPropMatcher.MatchCompound(c.Right);
          if (!bres.Success) return bres; else br = br.Combine(bres);
          return br;
        }
        else
        {
          return MatchResult.Fail;
        }
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var bs = currBs;
        if (compound is TdSetVariablesDotName c)
        {
          // The nesting order fixes the order of the binding sets. All Right alternatives for the
          // first Left/Dot pair come before any alternative for the next pair.
          foreach (var b in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
          {
            bs = b;
            foreach (var b1 in DotPropMatcher.MultiMatchAtom(c.Dot, bs, ctxt))
            {
              bs = b1;
              foreach (var b2 in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
              {
                bs = b2;
                yield return bs;
              }
            }
          }
        }
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
          builder.Append("(");
        builder.Append("TdSetVariablesDotName _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Left` :");
        LeftPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Dot` :");
        DotPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Right` :");
        RightPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }

    }


    public class TdShowMapMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// InXml is optional, so its matcher is an OptionMatcher: Specified says whether the pattern
      /// expects a value, and Matcher holds the inner matcher for it.
      /// </summary>
      OptionMatcher InXmlPropMatcher;
      IMatcher NamePropMatcher;
      public TdShowMapMatcher(OptionMatcher InXmlPropMatcher, IMatcher NamePropMatcher)
      {
        this.InXmlPropMatcher = InXmlPropMatcher;
        this.NamePropMatcher = NamePropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdShowMap c)
        {
          IMatchResult bres;
          var br = new MatchResult(true);
          // This is the single-result form of the optional rule. Absent on both sides counts as
          // success with no bindings, and present on only one side fails the whole match.
          if (c.InXml.HasValue && InXmlPropMatcher.Specified)
        bres = InXmlPropMatcher.Matcher.MatchCompound(c.InXml.Value);
        else if (!c.InXml.HasValue && !InXmlPropMatcher.Specified)
        bres = new MatchResult(true);
        else
        return MatchResult.Fail;
        if (!bres.Success) return bres; else br = br.Combine(bres);
          bres = NamePropMatcher.MatchCompound(c.Name);
          if (!bres.Success) return bres; else br = br.Combine(bres);
          return br;
        }
        else
        {
          return MatchResult.Fail;
        }
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var bs = currBs;
        if (compound is TdShowMap c)
        {
           // If the InXml presence check fails, the generator ends before Name is ever tried.
           // Otherwise let4s holds either the inner matcher's alternatives or the current bindings
           // alone.
           IEnumerable<IMatchResult> let4s;
          if (c.InXml.HasValue && InXmlPropMatcher.Specified)
          let4s = InXmlPropMatcher.Matcher.MultiMatchCompound(c.InXml.Value, bs, ctxt);
          else if (!c.InXml.HasValue && !InXmlPropMatcher.Specified)
          let4s = MatchResult.SingleElementSequence(bs);
          else
          yield break;
          foreach (var b in let4s)
          {
            bs = b;
            // Name is matched once for each InXml alternative, starting from that alternative's
            // bindings.
            foreach (var b1 in NamePropMatcher.MultiMatchCompound(c.Name, bs, ctxt))
            {
              bs = b1;
              yield return bs;
            }
          }
        }
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
          builder.Append("(");
        builder.Append("TdShowMap _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.InXml` :");
        InXmlPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }

    }


    /// <summary>
    /// Matches a TdShowStatement by Object, checked as an atom, then by Name, checked as a
    /// compound.
    /// </summary>
    public class TdShowStatementMatcher : BaseTypeMatcher
    {
      IMatcher ObjectPropMatcher;
      IMatcher NamePropMatcher;
      public TdShowStatementMatcher(IMatcher ObjectPropMatcher, IMatcher NamePropMatcher)
      {
        this.ObjectPropMatcher = ObjectPropMatcher;
        this.NamePropMatcher = NamePropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdShowStatement c)
        {
          IMatchResult bres;
          var br = new MatchResult(true);
          bres = ObjectPropMatcher.MatchAtom(c.Object);
          if (!bres.Success) return bres; else br = br.Combine(bres);
          bres = NamePropMatcher.MatchCompound(c.Name);
          if (!bres.Success) return bres; else br = br.Combine(bres);
          return br;
        }
        else
        {
          return MatchResult.Fail;
        }
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var bs = currBs;
        if (compound is TdShowStatement c)
        {
          // The two nested loops yield the cross product of Object and Name alternatives, each
          // built on the one before it.
          foreach (var b in ObjectPropMatcher.MultiMatchAtom(c.Object, bs, ctxt))
          {
            bs = b;
            foreach (var b1 in NamePropMatcher.MultiMatchCompound(c.Name, bs, ctxt))
            {
              bs = b1;
              yield return bs;
            }
          }
        }
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
          builder.Append("(");
        builder.Append("TdShowStatement _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Object` :");
        ObjectPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }

    }



    /// <summary>
    /// Has two optional properties, InXml and Temporary, each with its own OptionMatcher, and a
    /// required Name.
    /// </summary>
    public class TdShowTableMatcher : BaseTypeMatcher
    {
      OptionMatcher InXmlPropMatcher;OptionMatcher TemporaryPropMatcher;
      IMatcher NamePropMatcher;
      public TdShowTableMatcher(OptionMatcher InXmlPropMatcher,OptionMatcher TemporaryPropMatcher, IMatcher NamePropMatcher)
      {
        this.InXmlPropMatcher = InXmlPropMatcher;
        this.TemporaryPropMatcher = TemporaryPropMatcher;
        this.NamePropMatcher = NamePropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdShowTable c)
        {
          IMatchResult bres;
          var br = new MatchResult(true);
          // InXml is checked first; a presence mismatch returns Fail before Temporary or Name are
          // looked at.
          if (c.InXml.HasValue && InXmlPropMatcher.Specified)
        bres = InXmlPropMatcher.Matcher.MatchCompound(c.InXml.Value);
        else if (!c.InXml.HasValue && !InXmlPropMatcher.Specified)
        bres = new  MatchResult(true);
        else return MatchResult.Fail;
        if (!bres.Success) return bres; else br = br.Combine(bres);
        // Temporary uses the same presence rule but goes through the atom form of its inner
        // matcher.
        if (c.Temporary.HasValue && TemporaryPropMatcher.Specified)
        bres = TemporaryPropMatcher.Matcher.MatchAtom(c.Temporary.Value);
        else if (!c.Temporary.HasValue && !TemporaryPropMatcher.Specified)
        bres = new  MatchResult(true);
        else return MatchResult.Fail;
        if (!bres.Success) return bres; else br = br.Combine(bres);
          bres = NamePropMatcher.MatchCompound(c.Name);
          if (!bres.Success) return bres; else br = br.Combine(bres);
          return br;
        }
        else
        {
          return MatchResult.Fail;
        }
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var bs = currBs;
        if (compound is TdShowTable c)
        {
           IEnumerable<IMatchResult> let6s;
          if (c.InXml.HasValue && InXmlPropMatcher.Specified)
          let6s = InXmlPropMatcher.Matcher.MultiMatchCompound(c.InXml.Value, bs, ctxt);
          else if (!c.InXml.HasValue && !InXmlPropMatcher.Specified)
          let6s = MatchResult.SingleElementSequence(bs);
          else
          yield break;
          foreach (var b in let6s)
          {
          // let7s is computed inside the InXml loop so that the Temporary matcher receives that
          // InXml branch's bindings.
          IEnumerable<IMatchResult> let7s;
        bs = b;
        // The presence test does not depend on b. On a mismatch, break therefore leaves the loop
        // on its first pass and nothing is ever yielded, the same outcome as the early exit used
        // for InXml.
        if (c.Temporary.HasValue && TemporaryPropMatcher.Specified)
        let7s = TemporaryPropMatcher.Matcher.MultiMatchAtom(c.Temporary.Value, bs, ctxt);
        else if (!c.Temporary.HasValue && !TemporaryPropMatcher.Specified)
        let7s = MatchResult.SingleElementSequence(bs);
        else break;
        foreach (var b2 in let7s)
        {
          bs = b2;
            // Name is tried last, once per combined InXml and Temporary branch.
            foreach (var b1 in NamePropMatcher.MultiMatchCompound(c.Name, bs, ctxt))
            {
              bs = b1;
              yield return bs;
            }
          }
          }
        }
      }
      /// <summary>
      /// Both options write their own pattern fragment whether or not they are specified, so all
      /// three property sections always appear in the output.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
          builder.Append("(");
        builder.Append("TdShowTable _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.InXml` :");
        InXmlPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Temporary` :");
        TemporaryPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }

    }



    /// <summary>
    /// Matches a TdSingleColumnPartitioning by its Name alone. Success or failure is exactly that
    /// of the Name matcher, wrapped in a Combine.
    /// </summary>
    public class TdSingleColumnPartitioningMatcher : BaseTypeMatcher
    {

      IMatcher NamePropMatcher;
      public TdSingleColumnPartitioningMatcher(IMatcher NamePropMatcher)
      {
        this.NamePropMatcher = NamePropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdSingleColumnPartitioning c)
        {
          IMatchResult bres;
          var br = new MatchResult(true);
          bres = NamePropMatcher.MatchCompound(c.Name);
          if (!bres.Success) return bres; else br = br.Combine(bres);
          return br;
        }
        else
        {
          return MatchResult.Fail;
        }
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var bs = currBs;
        if (compound is TdSingleColumnPartitioning c)
        {
          // Each Name alternative is yielded as a separate binding set.
          foreach (var b in NamePropMatcher.MultiMatchCompound(c.Name, bs, ctxt))
          {
            bs = b;
            yield return bs;
          }
        }
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
          builder.Append("(");
        builder.Append("TdSingleColumnPartitioning _");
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
    /// Matches a TdSizeAssign by its SizeValue property only.
    /// </summary>
    public class TdSizeAssignMatcher : BaseTypeMatcher
    {

      IMatcher SizeValuePropMatcher;
      public TdSizeAssignMatcher(IMatcher SizeValuePropMatcher)
      {
        this.SizeValuePropMatcher = SizeValuePropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdSizeAssign c)
        {
          IMatchResult bres;
          var br = new MatchResult(true);
          // The result is the SizeValue match merged into an initially successful result; a
          // failure is passed back unchanged.
          bres = SizeValuePropMatcher.MatchCompound(c.SizeValue);
          if (!bres.Success) return bres; else br = br.Combine(bres);
          return br;
        }
        else
        {
          return MatchResult.Fail;
        }
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var bs = currBs;
        if (compound is TdSizeAssign c)
        {
          // One binding set is yielded per SizeValue alternative, and none if the node is of
          // another type.
          foreach (var b in SizeValuePropMatcher.MultiMatchCompound(c.SizeValue, bs, ctxt))
          {
            bs = b;
            yield return bs;
          }
        }
      }
      /// <summary>
      /// Produces "(TdSizeAssign _: ((@`_.SizeValue` :…)))", with the SizeValue matcher writing its
      /// own pattern in place of the ellipsis.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
          builder.Append("(");
        builder.Append("TdSizeAssign _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.SizeValue` :");
        SizeValuePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }

    }





  }
}
#pragma warning restore 1591

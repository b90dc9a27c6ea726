/*
 * Matchers for a set of window-specification and WITH-option AST nodes. Each one first tests that
 * the compound is its node type. It then checks that node's properties against its stored
 * sub-matchers in a fixed order. Match returns a single result built with Combine and stops at the
 * first failing property. MultiMatchCompound lazily threads the incoming result through each
 * property's matcher in nested loops and yields every complete combination.
 * GenerateMatchinePattern writes a textual pattern by wrapping each sub-matcher's own pattern
 * under its property label.
 */
using Zenletia.Common.AST;
using System.Linq;
using System.Text;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
  {
    public partial class TdWindowSpecificationMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      /// <summary>
      /// Yields every match result for a TdWindowSpecification by chaining the five property
      /// matchers in declaration order: ExistingWindowName, PartitionClause, OrderByClause,
      /// WithTies, FrameClause. Each result from one level is fed as the current result into the
      /// next level, so the output is every combination of alternatives, depth-first. As an
      /// iterator it runs nothing until enumerated. A compound of any other type yields an empty
      /// sequence.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        // bt is the result being threaded through the levels. Each loop reassigns it at its head,
        // so every alternative at a level starts from its own outer result and not from what a
        // deeper level left behind.
        Zenletia.Common.Tools.Matching.IMatchResult bt = currBs;
        if (compound is TdWindowSpecification)
        {
          TdWindowSpecification c = ((TdWindowSpecification)(compound));
          System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> by;
          // Optional-property rule, used at every level. If the value is present and the matcher
          // is Specified, matching is delegated to the matcher. If both are absent, bt passes
          // through unchanged as a one-element sequence. If only one side is present, no results
          // are produced. For example, a name that is present with an unspecified matcher yields
          // nothing.
          if (c.ExistingWindowName.HasValue && ExistingWindowNamePropMatcher.Specified)
          {
            by = ExistingWindowNamePropMatcher.Matcher.MultiMatchCompound(c.ExistingWindowName.Value, bt, ctxt);
          }
          else if (!c.ExistingWindowName.HasValue && !ExistingWindowNamePropMatcher.Specified)
          {
            by = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bt);
          }
          else
          {
            // A presence mismatch on the first property ends the enumeration before anything is
            // yielded.
            yield break;
          }
          foreach (Zenletia.Common.Tools.Matching.IMatchResult ru in by)
          {
            // The chosen ExistingWindowName alternative becomes the starting result for the
            // PartitionClause level.
            bt = ru;
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> cm;
            // Same presence rule as above, now for PartitionClause.
            if (c.PartitionClause.HasValue && PartitionClausePropMatcher.Specified)
            {
              cm = PartitionClausePropMatcher.Matcher.MultiMatchCompound(c.PartitionClause.Value, bt, ctxt);
            }
            else if (!c.PartitionClause.HasValue && !PartitionClausePropMatcher.Specified)
            {
              cm = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bt);
            }
            else
            {
              // This break leaves the loop over by. The presence test does not depend on ru, so it
              // fails the same way on every iteration. The method then ends with nothing yielded,
              // the same outcome as yield break.
              break;
            }
            foreach (Zenletia.Common.Tools.Matching.IMatchResult @or in cm)
            {
              // The chosen PartitionClause alternative becomes the starting result for the
              // OrderByClause level.
              bt = @or;
              System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> ct;
              if (c.OrderByClause.HasValue && OrderByClausePropMatcher.Specified)
              {
                ct = OrderByClausePropMatcher.Matcher.MultiMatchCompound(c.OrderByClause.Value, bt, ctxt);
              }
              else if (!c.OrderByClause.HasValue && !OrderByClausePropMatcher.Specified)
              {
                ct = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bt);
              }
              else
              {
                yield break;
              }
              foreach (Zenletia.Common.Tools.Matching.IMatchResult on in ct)
              {
                // The chosen OrderByClause alternative becomes the starting result for the
                // WithTies level.
                bt = on;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> @do;
                // Here WithTies is an optional property of the window specification. It is matched
                // through WithTiesPropMatcher like the other properties.
                if (c.WithTies.HasValue && WithTiesPropMatcher.Specified)
                {
                  @do = WithTiesPropMatcher.Matcher.MultiMatchCompound(c.WithTies.Value, bt, ctxt);
                }
                else if (!c.WithTies.HasValue && !WithTiesPropMatcher.Specified)
                {
                  @do = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bt);
                }
                else
                {
                  yield break;
                }
                foreach (Zenletia.Common.Tools.Matching.IMatchResult of in @do)
                {
                  // The chosen WithTies alternative becomes the starting result for the
                  // FrameClause level.
                  bt = of;
                  System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> id;
                  if (c.FrameClause.HasValue && FrameClausePropMatcher.Specified)
                  {
                    id = FrameClausePropMatcher.Matcher.MultiMatchCompound(c.FrameClause.Value, bt, ctxt);
                  }
                  else if (!c.FrameClause.HasValue && !FrameClausePropMatcher.Specified)
                  {
                    id = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bt);
                  }
                  else
                  {
                    yield break;
                  }
                  foreach (Zenletia.Common.Tools.Matching.IMatchResult no in id)
                  {
                    bt = no;
                    // Each yielded result has passed all five properties. With two
                    // ExistingWindowName alternatives and one alternative at every other level,
                    // two results are yielded, one for each name alternative.
                    yield return bt;
                  }
                }
              }
            }
          }
        }
      }


      /// <summary>
      /// Writes "(TdWindowSpecification _: (" followed by five "(@`_.Prop` :" + sub-pattern + ")"
      /// groups joined with "&amp;", then "))". Sub-patterns are appended in the same property
      /// order that MultiMatchCompound uses.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdWindowSpecification _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ExistingWindowName` :");
        this.ExistingWindowNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.PartitionClause` :");
        this.PartitionClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.OrderByClause` :");
        this.OrderByClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.WithTies` :");
        this.WithTiesPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.FrameClause` :");
        this.FrameClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }



    }


    /// <summary>
    /// Matches a TdWithClause node. Expr1 and Columns are matched as sequences, and By as an
    /// optional atom.
    /// </summary>
    public class TdWithClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      /// <summary>
      /// Sequence matcher applied to the whole Expr1 list of the node.
      /// </summary>
      Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExpr> Expr1PropMatcher;


      /// <summary>
      /// Matcher for the optional By value. Its Specified flag states whether the pattern expects
      /// By to be present.
      /// </summary>
      Zenletia.Common.Tools.Matching.OptionMatcher ByPropMatcher;


      /// <summary>
      /// Sequence matcher applied to the Columns list, whose elements are SqlOrderDirection values.
      /// </summary>
      Zenletia.Common.Tools.Matching.ISeqMatcher<SqlOrderDirection> ColumnsPropMatcher;


      /// <summary>
      /// Stores the three property matchers unchanged. Match, MultiMatchCompound and
      /// GenerateMatchinePattern all read these fields.
      /// </summary>
      public TdWithClauseMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExpr> Expr1PropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ByPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlOrderDirection> ColumnsPropMatcher)
      {
        this.Expr1PropMatcher = Expr1PropMatcher;
        this.ByPropMatcher = ByPropMatcher;
        this.ColumnsPropMatcher = ColumnsPropMatcher;
      }
      /// <summary>
      /// Single-result match. It starts from a successful result and combines each property's
      /// result in turn: Expr1, By, Columns. On the first failure it returns that failing result
      /// itself instead of the partly combined d.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult d;
        if (compound is TdWithClause)
        {
          TdWithClause l = ((TdWithClause)(compound));
          Zenletia.Common.Tools.Matching.IMatchResult e;
          d = new Zenletia.Common.Tools.Matching.MatchResult(true);
          // Expr1 is matched by the sequence matcher with a starting argument of 0.
          e = Expr1PropMatcher.Match(0, l.Expr1);
          if (!e.Success)
          {
            return e;
          }
          d = d.Combine(e);
          // Presence rule for By. A present value with a Specified matcher delegates to MatchAtom.
          // Both absent counts as success. Any other combination fails.
          if (l.By.HasValue && ByPropMatcher.Specified)
          {
            e = ByPropMatcher.Matcher.MatchAtom(l.By.Value);
          }
          else if (!l.By.HasValue && !ByPropMatcher.Specified)
          {
            e = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            e = Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          if (!e.Success)
          {
            return e;
          }
          d = d.Combine(e);
          // Columns is checked only after Expr1 and By have both succeeded.
          e = ColumnsPropMatcher.Match(0, l.Columns);
          if (!e.Success)
          {
            return e;
          }
          d = d.Combine(e);
        }
        else
        {
          // A compound of any other node type fails without any property being inspected.
          d = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return d;
      }


      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult @as = currBs;
        if (compound is TdWithClause)
        {
          TdWithClause c = ((TdWithClause)(compound));
          foreach (Zenletia.Common.Tools.Matching.IMatchResult cm in Expr1PropMatcher.MultiMatch(0, c.Expr1, @as, ctxt))
          {
            @as = cm;
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> at;
            if (c.By.HasValue && ByPropMatcher.Specified)
            {
              at = ByPropMatcher.Matcher.MultiMatchAtom(c.By.Value, @as, ctxt);
            }
            else if (!c.By.HasValue && !ByPropMatcher.Specified)
            {
              at = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(@as);
            }
            else
            {
              // The By presence test does not depend on the Expr1 alternative. Breaking out of the
              // Expr1 loop therefore ends the enumeration with no results.
              break;
            }
            foreach (Zenletia.Common.Tools.Matching.IMatchResult cd in at)
            {
              @as = cd;
              foreach (Zenletia.Common.Tools.Matching.IMatchResult by in ColumnsPropMatcher.MultiMatch(0, c.Columns, @as, ctxt))
              {
                @as = by;
                // Each yielded result has matched Expr1, By and Columns in sequence from the
                // starting currBs.
                yield return @as;
              }
            }
          }
        }
      }


      /// <summary>
      /// Produces "(TdWithClause _: ((@`_.Expr1` :…)&amp;(@`_.By` :…)&amp;(@`_.Columns` :…)))",
      /// with each sub-matcher filling its own slot.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdWithClause _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Expr1` :");
        this.Expr1PropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.By` :");
        this.ByPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Columns` :");
        this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }



    }


    /// <summary>
    /// Matcher for a node type that has no matched properties, so only the type test decides the
    /// result.
    /// </summary>
    public class TdWithDeletedRowsMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      public TdWithDeletedRowsMatcher()
      {
      }
      /// <summary>
      /// Succeeds with a fresh successful result for any TdWithDeletedRows, otherwise returns Fail.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult d;
        if (compound is TdWithDeletedRows)
        {
          TdWithDeletedRows l = ((TdWithDeletedRows)(compound));
          d = new Zenletia.Common.Tools.Matching.MatchResult(true);
        }
        else
        {
          d = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return d;
      }


      /// <summary>
      /// Yields currBs unchanged exactly once when the type matches. Otherwise it yields nothing,
      /// so no binding is added.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult d = currBs;
        if (compound is TdWithDeletedRows)
        {
          TdWithDeletedRows l = ((TdWithDeletedRows)(compound));
          yield return d;
        }
        else
        {
          yield break;
        }
      }


      /// <summary>
      /// The pattern has no property section, only "(TdWithDeletedRows _)".
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdWithDeletedRows _");
        builder.Append(")");
      }
    }


    /// <summary>
    /// Type-only matcher for TdWithError, with no property matchers.
    /// </summary>
    public class TdWithErrorMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      public TdWithErrorMatcher()
      {
      }
      /// <summary>
      /// Success for any TdWithError and Fail for every other compound.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult d;
        if (compound is TdWithError)
        {
          TdWithError l = ((TdWithError)(compound));
          d = new Zenletia.Common.Tools.Matching.MatchResult(true);
        }
        else
        {
          d = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return d;
      }


      /// <summary>
      /// Passes currBs through once on a type match and yields nothing otherwise.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult d = currBs;
        if (compound is TdWithError)
        {
          TdWithError l = ((TdWithError)(compound));
          yield return d;
        }
        else
        {
          yield break;
        }
      }


      /// <summary>
      /// Writes "(TdWithError _)".
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdWithError _");
        builder.Append(")");
      }
    }


    /// <summary>
    /// Matches a TdWithInsertInto node with an optional Into atom followed by a required SaveTable
    /// compound.
    /// </summary>
    public class TdWithInsertIntoMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      /// <summary>
      /// Matcher for the optional Into value. It follows the same Specified/HasValue pairing rule
      /// as the other option matchers here.
      /// </summary>
      Zenletia.Common.Tools.Matching.OptionMatcher IntoPropMatcher;


      /// <summary>
      /// General matcher applied to SaveTable as a compound, with no presence check before it.
      /// </summary>
      Zenletia.Common.Tools.Matching.IMatcher SaveTablePropMatcher;


      public TdWithInsertIntoMatcher(Zenletia.Common.Tools.Matching.OptionMatcher IntoPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SaveTablePropMatcher)
      {
        this.IntoPropMatcher = IntoPropMatcher;
        this.SaveTablePropMatcher = SaveTablePropMatcher;
      }
      /// <summary>
      /// Single-result match over Into then SaveTable. It returns the first failing result
      /// directly.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult d;
        if (compound is TdWithInsertInto)
        {
          TdWithInsertInto l = ((TdWithInsertInto)(compound));
          Zenletia.Common.Tools.Matching.IMatchResult e;
          d = new Zenletia.Common.Tools.Matching.MatchResult(true);
          if (l.Into.HasValue && IntoPropMatcher.Specified)
          {
            e = IntoPropMatcher.Matcher.MatchAtom(l.Into.Value);
          }
          else if (!l.Into.HasValue && !IntoPropMatcher.Specified)
          {
            e = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            e = Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          if (!e.Success)
          {
            return e;
          }
          d = d.Combine(e);
          // SaveTable is matched only once Into has succeeded, and its result is combined after
          // Into's.
          e = SaveTablePropMatcher.MatchCompound(l.SaveTable);
          if (!e.Success)
          {
            return e;
          }
          d = d.Combine(e);
        }
        else
        {
          // A compound of any other node type fails at once.
          d = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return d;
      }


      /// <summary>
      /// Threads l through the Into alternatives and then, for each one, through every SaveTable
      /// alternative. One result is yielded per pair.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult l = currBs;
        if (compound is TdWithInsertInto)
        {
          TdWithInsertInto c = ((TdWithInsertInto)(compound));
          System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bu;
          if (c.Into.HasValue && IntoPropMatcher.Specified)
          {
            bu = IntoPropMatcher.Matcher.MultiMatchAtom(c.Into.Value, l, ctxt);
          }
          else if (!c.Into.HasValue && !IntoPropMatcher.Specified)
          {
            bu = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(l);
          }
          else
          {
            // An Into presence mismatch yields no results at all.
            yield break;
          }
          foreach (Zenletia.Common.Tools.Matching.IMatchResult by in bu)
          {
            l = by;
            // Each Into alternative restarts the SaveTable enumeration from its own result l.
            foreach (Zenletia.Common.Tools.Matching.IMatchResult bt in SaveTablePropMatcher.MultiMatchCompound(c.SaveTable, l, ctxt))
            {
              l = bt;
              yield return l;
            }
          }
        }
      }


      /// <summary>
      /// Produces "(TdWithInsertInto _: ((@`_.Into` :…)&amp;(@`_.SaveTable` :…)))".
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdWithInsertInto _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Into` :");
        this.IntoPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.SaveTable` :");
        this.SaveTablePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }



    }


    /// <summary>
    /// Type-only matcher for TdWithDelete, with no property matchers.
    /// </summary>
    public class TdWithDeleteMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      public TdWithDeleteMatcher()
      {
      }
      /// <summary>
      /// Success for any TdWithDelete and Fail otherwise.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult d;
        if (compound is TdWithDelete)
        {
          TdWithDelete l = ((TdWithDelete)(compound));
          d = new Zenletia.Common.Tools.Matching.MatchResult(true);
        }
        else
        {
          d = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return d;
      }


      /// <summary>
      /// Yields currBs once on a type match and nothing otherwise.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult d = currBs;
        if (compound is TdWithDelete)
        {
          TdWithDelete l = ((TdWithDelete)(compound));
          yield return d;
        }
        else
        {
          yield break;
        }
      }


      /// <summary>
      /// Writes "(TdWithDelete _)".
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdWithDelete _");
        builder.Append(")");
      }
    }


    /// <summary>
    /// Matches a TdWithIsolatedLoading node with two optional atoms, No and Concurrent, checked in
    /// that order.
    /// </summary>
    public class TdWithIsolatedLoadingMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher;


      Zenletia.Common.Tools.Matching.OptionMatcher ConcurrentPropMatcher;


      public TdWithIsolatedLoadingMatcher(Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ConcurrentPropMatcher)
      {
        this.NoPropMatcher = NoPropMatcher;
        this.ConcurrentPropMatcher = ConcurrentPropMatcher;
      }
      /// <summary>
      /// Single-result match that combines the No result and then the Concurrent result, returning
      /// the first failure as is.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult d;
        if (compound is TdWithIsolatedLoading)
        {
          TdWithIsolatedLoading l = ((TdWithIsolatedLoading)(compound));
          Zenletia.Common.Tools.Matching.IMatchResult e;
          d = new Zenletia.Common.Tools.Matching.MatchResult(true);
          // The No presence rule. Its value is matched only when it is present and NoPropMatcher
          // is Specified.
          if (l.No.HasValue && NoPropMatcher.Specified)
          {
            e = NoPropMatcher.Matcher.MatchAtom(l.No.Value);
          }
          else if (!l.No.HasValue && !NoPropMatcher.Specified)
          {
            e = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            e = Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          if (!e.Success)
          {
            return e;
          }
          d = d.Combine(e);
          // Concurrent is checked independently of No. For example, if No is present with a
          // Specified matcher, and Concurrent is absent with an unspecified matcher, the node
          // matches with only the No result combined.
          if (l.Concurrent.HasValue && ConcurrentPropMatcher.Specified)
          {
            e = ConcurrentPropMatcher.Matcher.MatchAtom(l.Concurrent.Value);
          }
          else if (!l.Concurrent.HasValue && !ConcurrentPropMatcher.Specified)
          {
            e = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            e = Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          if (!e.Success)
          {
            return e;
          }
          d = d.Combine(e);
        }
        else
        {
          // A compound of any other node type fails.
          d = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return d;
      }


      /// <summary>
      /// Threads l through the No alternatives and then the Concurrent alternatives, yielding each
      /// combination.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult l = currBs;
        if (compound is TdWithIsolatedLoading)
        {
          TdWithIsolatedLoading c = ((TdWithIsolatedLoading)(compound));
          System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bu;
          if (c.No.HasValue && NoPropMatcher.Specified)
          {
            bu = NoPropMatcher.Matcher.MultiMatchAtom(c.No.Value, l, ctxt);
          }
          else if (!c.No.HasValue && !NoPropMatcher.Specified)
          {
            bu = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(l);
          }
          else
          {
            // A No presence mismatch ends the enumeration with nothing yielded.
            yield break;
          }
          foreach (Zenletia.Common.Tools.Matching.IMatchResult cm in bu)
          {
            l = cm;
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bt;
            if (c.Concurrent.HasValue && ConcurrentPropMatcher.Specified)
            {
              bt = ConcurrentPropMatcher.Matcher.MultiMatchAtom(c.Concurrent.Value, l, ctxt);
            }
            else if (!c.Concurrent.HasValue && !ConcurrentPropMatcher.Specified)
            {
              bt = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(l);
            }
            else
            {
              // The Concurrent presence test does not depend on the No alternative. Breaking out
              // of the outer loop therefore yields nothing further, and here nothing at all.
              break;
            }
            foreach (Zenletia.Common.Tools.Matching.IMatchResult cd in bt)
            {
              l = cd;
              yield return l;
            }
          }
        }
      }


      /// <summary>
      /// Produces "(TdWithIsolatedLoading _: ((@`_.No` :…)&amp;(@`_.Concurrent` :…)))".
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdWithIsolatedLoading _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.No` :");
        this.NoPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Concurrent` :");
        this.ConcurrentPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }



    }


    /// <summary>
    /// Matches a TdWithNoBom node with a single optional No atom.
    /// </summary>
    public class TdWithNoBomMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher;


      public TdWithNoBomMatcher(Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher)
      {
        this.NoPropMatcher = NoPropMatcher;
      }
      /// <summary>
      /// Succeeds when the presence of No agrees with NoPropMatcher.Specified and, if No is
      /// present, its atom also matches. Otherwise it returns the failing result.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult d;
        if (compound is TdWithNoBom)
        {
          TdWithNoBom l = ((TdWithNoBom)(compound));
          Zenletia.Common.Tools.Matching.IMatchResult e;
          d = new Zenletia.Common.Tools.Matching.MatchResult(true);
          if (l.No.HasValue && NoPropMatcher.Specified)
          {
            e = NoPropMatcher.Matcher.MatchAtom(l.No.Value);
          }
          else if (!l.No.HasValue && !NoPropMatcher.Specified)
          {
            e = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            e = Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          if (!e.Success)
          {
            return e;
          }
          d = d.Combine(e);
        }
        else
        {
          d = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return d;
      }


      /// <summary>
      /// Yields each result of matching No against currBs. When No and the matcher are both absent,
      /// it yields currBs once unchanged.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult e = currBs;
        if (compound is TdWithNoBom)
        {
          TdWithNoBom l = ((TdWithNoBom)(compound));
          System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bu;
          if (l.No.HasValue && NoPropMatcher.Specified)
          {
            bu = NoPropMatcher.Matcher.MultiMatchAtom(l.No.Value, e, ctxt);
          }
          else if (!l.No.HasValue && !NoPropMatcher.Specified)
          {
            bu = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(e);
          }
          else
          {
            // A presence mismatch produces an empty sequence.
            yield break;
          }
          foreach (Zenletia.Common.Tools.Matching.IMatchResult bt in bu)
          {
            e = bt;
            yield return e;
          }
        }
      }


      /// <summary>
      /// With a sub-pattern P, the text is "(TdWithNoBom _: ((@`_.No` :P)))": one opening paren for
      /// the type group, one for the property section, and one for the property.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdWithNoBom _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.No` :");
        this.NoPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }



    }


    /// <summary>
    /// Type-only matcher for TdWithTies nodes. It is separate from the WithTies property matched
    /// inside the window specification.
    /// </summary>
    public class TdWithTiesMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      public TdWithTiesMatcher()
      {
      }
      /// <summary>
      /// Success for any TdWithTies and Fail otherwise.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult d;
        if (compound is TdWithTies)
        {
          TdWithTies l = ((TdWithTies)(compound));
          d = new Zenletia.Common.Tools.Matching.MatchResult(true);
        }
        else
        {
          d = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return d;
      }


      /// <summary>
      /// Yields currBs once on a type match and nothing otherwise.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult d = currBs;
        if (compound is TdWithTies)
        {
          TdWithTies l = ((TdWithTies)(compound));
          yield return d;
        }
        else
        {
          yield break;
        }
      }


      /// <summary>
      /// Writes "(TdWithTies _)".
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdWithTies _");
        builder.Append(")");
      }
    }


    public partial class TdXmlAttributesMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      /// <summary>
      /// Sequence matcher for the AttributesElement list of a TdXmlAttributes node.
      /// </summary>
      Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExpr> AttributesElementPropMatcher;


      /// <summary>
      /// Stores the single sequence matcher that both matching methods use.
      /// </summary>
      public TdXmlAttributesMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExpr> AttributesElementPropMatcher)
      {
        this.AttributesElementPropMatcher = AttributesElementPropMatcher;
      }
      /// <summary>
      /// Succeeds only for a TdXmlAttributes whose AttributesElement sequence matches. A sequence
      /// failure is returned as is.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult d;
        if (compound is TdXmlAttributes)
        {
          TdXmlAttributes l = ((TdXmlAttributes)(compound));
          Zenletia.Common.Tools.Matching.IMatchResult e;
          d = new Zenletia.Common.Tools.Matching.MatchResult(true);
          // The whole AttributesElement list goes to the sequence matcher with a starting argument
          // of 0.
          e = AttributesElementPropMatcher.Match(0, l.AttributesElement);
          if (!e.Success)
          {
            return e;
          }
          d = d.Combine(e);
        }
        else
        {
          // A compound of any other node type fails.
          d = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return d;
      }


      /// <summary>
      /// Yields each alternative produced by the sequence matcher over AttributesElement, starting
      /// from currBs. A non-TdXmlAttributes compound yields nothing.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult e = currBs;
        if (compound is TdXmlAttributes)
        {
          TdXmlAttributes l = ((TdXmlAttributes)(compound));
          // If the sequence matcher produces no alternatives, this loop does not run and nothing
          // is yielded.
          foreach (Zenletia.Common.Tools.Matching.IMatchResult @as in AttributesElementPropMatcher.MultiMatch(0, l.AttributesElement, e, ctxt))
          {
            e = @as;
            yield return e;
          }
        }
      }


    }


  }

}

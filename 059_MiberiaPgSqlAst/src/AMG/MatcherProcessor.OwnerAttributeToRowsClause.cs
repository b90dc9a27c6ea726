/*
 * Matches syntax-tree nodes of several clause and statement types against patterns built from one
 * sub-matcher per node property, and writes those patterns back out as text. Each matcher first
 * checks the node's runtime type. Match then tests the node once, combining sub-results in
 * property order and stopping at the first failure. MultiMatchCompound threads a binding result
 * through nested loops over the sub-matchers, so every combination of alternatives comes out as
 * its own result. GenerateMatchinePattern appends the pattern text, asking each sub-matcher to
 * write its own part in place.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast.AMG
{
  using sequence = System.Collections.Generic.IEnumerable<IMatchResult>;

  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    public partial class PgOwnerAttributeMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Enumerates every binding in which both Equal and Name match, starting from currBs; a node
      /// that is not a PgOwnerAttribute yields nothing. Each Equal result becomes the starting
      /// binding for the Name stage, so the output is a cross product: 2 Equal bindings, each
      /// extended by 3 Name bindings, give up to 6 results.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(
        ICompound compound, IMatchResult currBs,
        IMatchContext ctxt)
      {
        var b = currBs;
        if (compound is PgOwnerAttribute)
        {
          var c = (PgOwnerAttribute)compound;
          IEnumerable<IMatchResult> ms2;
          // Equal is an optional atom value, so the node and the option matcher must agree. A
          // present value needs a specified matcher and is matched with MultiMatchAtom rather than
          // as a compound.
          if (c.Equal.HasValue && this.EqualPropMatcher.Specified)
          {
            ms2 = this.EqualPropMatcher.Matcher.MultiMatchAtom(
              c.Equal.Value, b, ctxt);
          }
          else if (!c.Equal.HasValue && !this.EqualPropMatcher.Specified)
          {
            // When the value is absent and no matcher is specified, the incoming binding passes
            // through unchanged as one result, so the Name stage still runs exactly once.
            ms2 = MatchResult.SingleElementSequence(b);
          }
          else
          {
            // A present value without a specified matcher, or the reverse, ends the enumeration
            // with no results at all.
            yield break;
          }
          foreach (var res2 in ms2)
          {
            // b is shared across the loops. It is reset from each Equal result before the inner
            // call, so each Name match extends that Equal result and not a binding left over from
            // a previous Name match.
            b = res2;
            foreach (var res3 in this.NamePropMatcher.MultiMatchCompound(
              c.Name,
              b,
              ctxt))
            {
              b = res3;

              yield return b;
            }
          }
        }
      }

      /// <summary>
      /// Emits text of the form "(PgOwnerAttribute _: ((@`_.Equal` :X)&amp;(@`_.Name` :Y)))", where
      /// X and Y are whatever the two sub-matchers append. Property clauses are joined with "&amp;"
      /// in the same order the match methods test them.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PgOwnerAttribute _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Equal` :");
        this.EqualPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        this.NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches a cost clause through a single required sub-matcher for its ExecutionCost property.
    /// </summary>
    public class PgCostClauseMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Sub-matcher applied to ExecutionCost. It is required, so a node always has that property
      /// checked.
      /// </summary>
      private IMatcher ExecutionCostPropMatcher;

      public PgCostClauseMatcher(
        IMatcher ExecutionCostPropMatcher)
      {
        this.ExecutionCostPropMatcher = ExecutionCostPropMatcher;
      }

      /// <summary>
      /// Starts from an empty successful result and merges in the ExecutionCost result. A failing
      /// sub-result is returned as it is, not replaced by MatchResult.Fail, so the caller receives
      /// that sub-matcher's own failure.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is PgCostClause)
        {
          var c = (PgCostClause)compound;
          var mb = new MatchResult(true);
          var m0 = this.ExecutionCostPropMatcher.MatchCompound(
            (c.ExecutionCost));
          if (!m0.Success) return m0;
          mb = mb.Combine(m0);
          return mb;
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      /// <summary>
      /// Yields one binding for each way ExecutionCost matches when extended from currBs. Any other
      /// node type yields nothing.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(
        ICompound compound, IMatchResult currBs,
        IMatchContext ctxt)
      {
        var b = currBs;
        if (compound is PgCostClause)
        {
          var c = (PgCostClause)compound;
          foreach (var res0 in this.ExecutionCostPropMatcher.MultiMatchCompound(
            c.ExecutionCost,
            b,
            ctxt))
          {
            b = res0;

            yield return b;
          }
        }
      }

      /// <summary>
      /// Emits "(PgCostClause _: ((@`_.ExecutionCost` :X)))", with X written by the sub-matcher.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PgCostClause _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ExecutionCost` :");
        this.ExecutionCostPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches a function-creation node through eight property matchers. FunctionStart and
    /// SchemaQualifiedRoutineName are required, ParameterList, ReturnsClause, DispathClause and
    /// Body are optional, and Specs and Characteristics are sequences of routine characteristics.
    /// </summary>
    public class PgCreateFunctionMatcher : BaseTypeMatcher
    {
      private IMatcher FunctionStartPropMatcher;
      private IMatcher SchemaQualifiedRoutineNamePropMatcher;
      /// <summary>
      /// An OptionMatcher carries a Specified flag and, when set, an inner Matcher. The match
      /// methods require the flag to agree with whether the node's property has a value.
      /// </summary>
      private OptionMatcher ParameterListPropMatcher;
      private OptionMatcher ReturnsClausePropMatcher;
      /// <summary>
      /// Sequence matchers are called with a start index of 0, so each is applied to its whole list
      /// from the beginning.
      /// </summary>
      private ISeqMatcher<
        ISqlRoutineCharacteristic
      > SpecsPropMatcher;
      private OptionMatcher DispathClausePropMatcher;
      private OptionMatcher BodyPropMatcher;
      private ISeqMatcher<
        ISqlRoutineCharacteristic
      > CharacteristicsPropMatcher;

      public PgCreateFunctionMatcher(
        IMatcher FunctionStartPropMatcher,
        IMatcher SchemaQualifiedRoutineNamePropMatcher,
        OptionMatcher ParameterListPropMatcher,
        OptionMatcher ReturnsClausePropMatcher,
        ISeqMatcher<
          ISqlRoutineCharacteristic
        > SpecsPropMatcher,
        OptionMatcher DispathClausePropMatcher,
        OptionMatcher BodyPropMatcher,
        ISeqMatcher<
          ISqlRoutineCharacteristic
        > CharacteristicsPropMatcher)
      {
        this.FunctionStartPropMatcher = FunctionStartPropMatcher;
        this.SchemaQualifiedRoutineNamePropMatcher = SchemaQualifiedRoutineNamePropMatcher;
        this.ParameterListPropMatcher = ParameterListPropMatcher;
        this.ReturnsClausePropMatcher = ReturnsClausePropMatcher;
        this.SpecsPropMatcher = SpecsPropMatcher;
        this.DispathClausePropMatcher = DispathClausePropMatcher;
        this.BodyPropMatcher = BodyPropMatcher;
        this.CharacteristicsPropMatcher = CharacteristicsPropMatcher;
      }

      /// <summary>
      /// Checks the properties in a fixed order: FunctionStart, name, ParameterList, ReturnsClause,
      /// Specs, DispathClause, Body, Characteristics. It returns at the first failure, so later
      /// sub-matchers never run once an earlier property has failed.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is PgCreateFunction)
        {
          var c = (PgCreateFunction)compound;
          var mb = new MatchResult(true);
          var m0 = this.FunctionStartPropMatcher.MatchCompound(
            (c.FunctionStart));
          if (!m0.Success) return m0;
          mb = mb.Combine(m0);
          var m1 = this.SchemaQualifiedRoutineNamePropMatcher.MatchCompound(
            (c.SchemaQualifiedRoutineName));
          if (!m1.Success) return m1;
          mb = mb.Combine(m1);
          IMatchResult m2;
          // Trace for the optional rule: ParameterList absent and matcher unspecified gives
          // success, both present runs the inner matcher, and present with an unspecified matcher
          // gives Fail.
          if (c.ParameterList.HasValue && this.ParameterListPropMatcher.Specified)
          {
            m2 = this.ParameterListPropMatcher.Matcher.MatchCompound(
              (c.ParameterList.Value));
          }
          else if (!c.ParameterList.HasValue && !this.ParameterListPropMatcher.Specified)
          {
            m2 = new MatchResult(true);
          }
          else { m2 = MatchResult.Fail; }
          if (!m2.Success) return m2;
          mb = mb.Combine(m2);
          IMatchResult m3;
          if (c.ReturnsClause.HasValue && this.ReturnsClausePropMatcher.Specified)
          {
            m3 = this.ReturnsClausePropMatcher.Matcher.MatchCompound(
              (c.ReturnsClause.Value));
          }
          else if (!c.ReturnsClause.HasValue && !this.ReturnsClausePropMatcher.Specified)
          {
            m3 = new MatchResult(true);
          }
          else { m3 = MatchResult.Fail; }
          if (!m3.Success) return m3;
          mb = mb.Combine(m3);
          // Specs is matched as a sequence starting at index 0 of c.Specs, and its result is
          // merged like any other property result.
          var m4 = this.SpecsPropMatcher.Match(0, c.Specs);
          if (!m4.Success) return m4;
          mb = mb.Combine(m4);
          IMatchResult m5;
          if (c.DispathClause.HasValue && this.DispathClausePropMatcher.Specified)
          {
            m5 = this.DispathClausePropMatcher.Matcher.MatchCompound(
              (c.DispathClause.Value));
          }
          else if (!c.DispathClause.HasValue && !this.DispathClausePropMatcher.Specified)
          {
            m5 = new MatchResult(true);
          }
          else { m5 = MatchResult.Fail; }
          if (!m5.Success) return m5;
          mb = mb.Combine(m5);
          IMatchResult m6;
          if (c.Body.HasValue && this.BodyPropMatcher.Specified)
          {
            m6 = this.BodyPropMatcher.Matcher.MatchCompound(
              (c.Body.Value));
          }
          else if (!c.Body.HasValue && !this.BodyPropMatcher.Specified)
          {
            m6 = new MatchResult(true);
          }
          else { m6 = MatchResult.Fail; }
          if (!m6.Success) return m6;
          mb = mb.Combine(m6);
          // Characteristics is checked last, with the same index-0 sequence matching as Specs.
          var m7 = this.CharacteristicsPropMatcher.Match(0, c.Characteristics);
          if (!m7.Success) return m7;
          mb = mb.Combine(m7);
          return mb;
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      /// <summary>
      /// Runs the same property order as Match as eight nested stages, each consuming one binding
      /// and feeding each of its results to the next stage. Only the innermost loop yields. The
      /// optional-property checks depend only on the node and the option matchers, not on b, so a
      /// mismatch is reached on the first path before anything is yielded, and the enumeration is
      /// then empty.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(
        ICompound compound, IMatchResult currBs,
        IMatchContext ctxt)
      {
        var b = currBs;
        if (compound is PgCreateFunction)
        {
          var c = (PgCreateFunction)compound;
          foreach (var res0 in this.FunctionStartPropMatcher.MultiMatchCompound(
            c.FunctionStart,
            b,
            ctxt))
          {
            b = res0;
            foreach (var res1 in this.SchemaQualifiedRoutineNamePropMatcher.MultiMatchCompound(
              c.SchemaQualifiedRoutineName,
              b,
              ctxt))
            {
              // Each stage overwrites b with its current result before starting the next stage, so
              // deeper stages always extend the binding produced just above them.
              b = res1;
              IEnumerable<IMatchResult> ms2;
              if (c.ParameterList.HasValue && this.ParameterListPropMatcher.Specified)
              {
                ms2 = this.ParameterListPropMatcher.Matcher.MultiMatchCompound(
                  c.ParameterList.Value, b, ctxt);
              }
              else if (!c.ParameterList.HasValue && !this.ParameterListPropMatcher.Specified)
              {
                // An absent property with no specified matcher contributes a single pass-through
                // result, which keeps the nesting going without adding bindings.
                ms2 = MatchResult.SingleElementSequence(b);
              }
              else
              {
                // yield break leaves the whole iterator, not just this loop. No further
                // alternatives of the outer stages are tried.
                yield break;
              }
              foreach (var res2 in ms2)
              {
                b = res2;
                IEnumerable<IMatchResult> ms3;
                if (c.ReturnsClause.HasValue && this.ReturnsClausePropMatcher.Specified)
                {
                  ms3 = this.ReturnsClausePropMatcher.Matcher.MultiMatchCompound(
                    c.ReturnsClause.Value, b, ctxt);
                }
                else if (!c.ReturnsClause.HasValue && !this.ReturnsClausePropMatcher.Specified)
                {
                  ms3 = MatchResult.SingleElementSequence(b);
                }
                else
                {
                  yield break;
                }
                foreach (var res3 in ms3)
                {
                  b = res3;
                  // MultiMatch may yield several bindings for one list, for example when sequence
                  // elements can be aligned in more than one way. Each binding continues through
                  // the remaining stages.
                  foreach (var res4 in this.SpecsPropMatcher.MultiMatch(0, c.Specs, b, ctxt))
                  {
                    b = res4;
                    IEnumerable<IMatchResult> ms5;
                    if (c.DispathClause.HasValue && this.DispathClausePropMatcher.Specified)
                    {
                      ms5 = this.DispathClausePropMatcher.Matcher.MultiMatchCompound(
                        c.DispathClause.Value, b, ctxt);
                    }
                    else if (!c.DispathClause.HasValue && !this.DispathClausePropMatcher.Specified)
                    {
                      ms5 = MatchResult.SingleElementSequence(b);
                    }
                    else
                    {
                      yield break;
                    }
                    foreach (var res5 in ms5)
                    {
                      b = res5;
                      IEnumerable<IMatchResult> ms6;
                      if (c.Body.HasValue && this.BodyPropMatcher.Specified)
                      {
                        ms6 = this.BodyPropMatcher.Matcher.MultiMatchCompound(
                          c.Body.Value, b, ctxt);
                      }
                      else if (!c.Body.HasValue && !this.BodyPropMatcher.Specified)
                      {
                        ms6 = MatchResult.SingleElementSequence(b);
                      }
                      else
                      {
                        yield break;
                      }
                      foreach (var res6 in ms6)
                      {
                        b = res6;
                        // Only a binding that has passed all eight stages reaches this yield. The
                        // number of results is the number of complete paths through the stages.
                        foreach (var res7 in this.CharacteristicsPropMatcher.MultiMatch(0, c.Characteristics, b, ctxt))
                        {
                          b = res7;

                          yield return b;
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }

      /// <summary>
      /// Emits one "(@`_.Prop` :X)" clause per property, joined by "&amp;" inside
      /// "(PgCreateFunction _: (...))". Optional and sequence matchers write their own text for X,
      /// including the unspecified case.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PgCreateFunction _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.FunctionStart` :");
        this.FunctionStartPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.SchemaQualifiedRoutineName` :");
        this.SchemaQualifiedRoutineNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ParameterList` :");
        this.ParameterListPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ReturnsClause` :");
        this.ReturnsClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Specs` :");
        this.SpecsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.DispathClause` :");
        this.DispathClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Body` :");
        this.BodyPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Characteristics` :");
        this.CharacteristicsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches a leakproof clause whose only property is the optional atom Not.
    /// </summary>
    public class PgLeakproofClauseMatcher : BaseTypeMatcher
    {
      private OptionMatcher NotPropMatcher;

      public PgLeakproofClauseMatcher(
        OptionMatcher NotPropMatcher)
      {
        this.NotPropMatcher = NotPropMatcher;
      }

      /// <summary>
      /// Not is compared with MatchAtom when both the node value and the option matcher are
      /// present. Both absent is an empty success, and any other combination is Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is PgLeakproofClause)
        {
          var c = (PgLeakproofClause)compound;
          var mb = new MatchResult(true);
          IMatchResult m0;
          if (c.Not.HasValue && this.NotPropMatcher.Specified)
          {
            m0 = this.NotPropMatcher.Matcher.MatchAtom((c.Not.Value));
          }
          else if (!c.Not.HasValue && !this.NotPropMatcher.Specified)
          {
            m0 = new MatchResult(true);
          }
          else { m0 = MatchResult.Fail; }
          if (!m0.Success) return m0;
          mb = mb.Combine(m0);
          return mb;
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      /// <summary>
      /// Yields each binding from MultiMatchAtom on Not, or the incoming binding once when Not is
      /// absent and unspecified. A mismatch or another node type yields nothing.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(
        ICompound compound, IMatchResult currBs,
        IMatchContext ctxt)
      {
        var b = currBs;
        if (compound is PgLeakproofClause)
        {
          var c = (PgLeakproofClause)compound;
          IEnumerable<IMatchResult> ms0;
          if (c.Not.HasValue && this.NotPropMatcher.Specified)
          {
            ms0 = this.NotPropMatcher.Matcher.MultiMatchAtom(
              c.Not.Value, b, ctxt);
          }
          else if (!c.Not.HasValue && !this.NotPropMatcher.Specified)
          {
            ms0 = MatchResult.SingleElementSequence(b);
          }
          else
          {
            yield break;
          }
          foreach (var res0 in ms0)
          {
            b = res0;

            yield return b;
          }
        }
      }

      /// <summary>
      /// Emits "(PgLeakproofClause _: ((@`_.Not` :X)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PgLeakproofClause _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Not` :");
        this.NotPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches a parallel clause whose only property is the optional atom ParallelMode.
    /// </summary>
    public class PgParallelClauseMatcher : BaseTypeMatcher
    {
      private OptionMatcher ParallelModePropMatcher;

      public PgParallelClauseMatcher(
        OptionMatcher ParallelModePropMatcher)
      {
        this.ParallelModePropMatcher = ParallelModePropMatcher;
      }

      /// <summary>
      /// Uses the same present/specified agreement as the other optional properties. ParallelMode
      /// is an atom, so it goes through MatchAtom.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is PgParallelClause)
        {
          var c = (PgParallelClause)compound;
          var mb = new MatchResult(true);
          IMatchResult m0;
          if (c.ParallelMode.HasValue && this.ParallelModePropMatcher.Specified)
          {
            m0 = this.ParallelModePropMatcher.Matcher.MatchAtom((c.ParallelMode.Value));
          }
          else if (!c.ParallelMode.HasValue && !this.ParallelModePropMatcher.Specified)
          {
            m0 = new MatchResult(true);
          }
          else { m0 = MatchResult.Fail; }
          if (!m0.Success) return m0;
          mb = mb.Combine(m0);
          return mb;
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      /// <summary>
      /// Yields each binding from MultiMatchAtom on ParallelMode extended from currBs, or currBs
      /// once when the mode is absent and unspecified. A mismatch yields nothing.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(
        ICompound compound, IMatchResult currBs,
        IMatchContext ctxt)
      {
        var b = currBs;
        if (compound is PgParallelClause)
        {
          var c = (PgParallelClause)compound;
          IEnumerable<IMatchResult> ms0;
          if (c.ParallelMode.HasValue && this.ParallelModePropMatcher.Specified)
          {
            ms0 = this.ParallelModePropMatcher.Matcher.MultiMatchAtom(
              c.ParallelMode.Value, b, ctxt);
          }
          else if (!c.ParallelMode.HasValue && !this.ParallelModePropMatcher.Specified)
          {
            ms0 = MatchResult.SingleElementSequence(b);
          }
          else
          {
            yield break;
          }
          foreach (var res0 in ms0)
          {
            b = res0;

            yield return b;
          }
        }
      }

      /// <summary>
      /// Emits "(PgParallelClause _: ((@`_.ParallelMode` :X)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PgParallelClause _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ParallelMode` :");
        this.ParallelModePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches a return-behavior clause by type alone, because no property is checked.
    /// </summary>
    public class PgReturnBehaviorClauseMatcher : BaseTypeMatcher
    {

      public PgReturnBehaviorClauseMatcher()
      {
      }

      /// <summary>
      /// Any PgReturnBehaviorClause gives an empty success with nothing to combine. Every other
      /// node gives Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is PgReturnBehaviorClause)
        {
          var c = (PgReturnBehaviorClause)compound;
          var mb = new MatchResult(true);
          return mb;
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      /// <summary>
      /// For a matching node, yields the incoming binding once and unchanged. Other nodes yield
      /// nothing.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(
        ICompound compound, IMatchResult currBs,
        IMatchContext ctxt)
      {
        var b = currBs;
        if (compound is PgReturnBehaviorClause)
        {
          var c = (PgReturnBehaviorClause)compound;
          yield return b;
        }
      }

      /// <summary>
      /// Emits "(PgReturnBehaviorClause _)" with no property clause, mirroring the type-only match.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PgReturnBehaviorClause _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches a dollar-tag routine body through a sequence matcher over its statements.
    /// </summary>
    public class PgRoutineBodyDollarTagMatcher : BaseTypeMatcher
    {
      private ISeqMatcher<
        ISqlStatement
      > StatementsPropMatcher;

      public PgRoutineBodyDollarTagMatcher(
        ISeqMatcher<
          ISqlStatement
        > StatementsPropMatcher)
      {
        this.StatementsPropMatcher = StatementsPropMatcher;
      }

      /// <summary>
      /// The statement list is matched from index 0, and a failing sequence result is returned
      /// directly.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is PgRoutineBodyDollarTag)
        {
          var c = (PgRoutineBodyDollarTag)compound;
          var mb = new MatchResult(true);
          var m0 = this.StatementsPropMatcher.Match(0, c.Statements);
          if (!m0.Success) return m0;
          mb = mb.Combine(m0);
          return mb;
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      /// <summary>
      /// Yields one binding for each way the sequence matcher matches the statements, starting from
      /// currBs.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(
        ICompound compound, IMatchResult currBs,
        IMatchContext ctxt)
      {
        var b = currBs;
        if (compound is PgRoutineBodyDollarTag)
        {
          var c = (PgRoutineBodyDollarTag)compound;
          foreach (var res0 in this.StatementsPropMatcher.MultiMatch(0, c.Statements, b, ctxt))
          {
            b = res0;

            yield return b;
          }
        }
      }

      /// <summary>
      /// Emits "(PgRoutineBodyDollarTag _: ((@`_.Statements` :X)))", with X written by the sequence
      /// matcher.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PgRoutineBodyDollarTag _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Statements` :");
        this.StatementsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    public partial class PgRowsClauseMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Sub-matcher for the required ResultRows property of a rows clause.
      /// </summary>
      private IMatcher ResultRowsPropMatcher;

      public PgRowsClauseMatcher(
        IMatcher ResultRowsPropMatcher)
      {
        this.ResultRowsPropMatcher = ResultRowsPropMatcher;
      }

      /// <summary>
      /// Starts from an empty success and merges the ResultRows result. A failing sub-result is
      /// returned as is, and other node types give Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is PgRowsClause)
        {
          var c = (PgRowsClause)compound;
          var mb = new MatchResult(true);
          var m0 = this.ResultRowsPropMatcher.MatchCompound(
            (c.ResultRows));
          if (!m0.Success) return m0;
          mb = mb.Combine(m0);
          return mb;
        }
        else
        {
          return MatchResult.Fail;
        }
      }
    }
  }
}

/*
 * Defines matchers for several Oracle SQL AST node types, each testing a node against one
 * sub-matcher per property. Each matcher first checks the node's runtime type and then checks its
 * properties in a fixed order. Match returns one combined result and stops at the first property
 * that fails. MultiMatchCompound lazily yields every way the node can match, passing the running
 * IMatchResult from each property's matcher into the next, so later properties build on bindings
 * made by earlier ones. Optional properties go through an OptionMatcher: if both the value and the
 * matcher are present the check is delegated, if both are absent the current result passes through
 * unchanged, and any other pairing fails the node. GenerateMatchinePattern writes the same
 * properties in the same order as text, so the emitted pattern mirrors the checks.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
  #region Matcher Manipulators
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    public partial class OraAsSubqueryClauseMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Enumerates every match of an OraAsSubqueryClause as a chain of nested loops, one level per
      /// property. Each level starts from a result produced by the level above, so the yielded
      /// results are the cross product of the choices at each level. For example, two ways to match
      /// ColumnNameList and three ways to match BlockchainClause, with one way for each later
      /// property, give six results. Because this is an iterator, nothing runs until the caller
      /// enumerates it, and input of another type yields nothing.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        // The single running result. Each loop level overwrites it before using it, so a deeper
        // level never sees a stale value left by a sibling iteration.
        IMatchResult result = currBs;
        if (compound is OraAsSubqueryClause)
        {
          OraAsSubqueryClause c = (OraAsSubqueryClause)compound;
          System.Collections.Generic.IEnumerable<IMatchResult>
          iterColumnNameListPropResult;
          // If the property is present and its matcher is specified, the check is delegated. If
          // both are absent, the current result passes through as a one-element sequence. Any
          // other pairing means the pattern and the node disagree, and the whole clause yields no
          // results.
          if (c.ColumnNameList.HasValue && this.ColumnNameListPropMatcher.Specified)
          {
            // The current result is handed to the sub-matcher so it extends the bindings already
            // made, rather than starting over.
            iterColumnNameListPropResult = this.ColumnNameListPropMatcher.Matcher.MultiMatchCompound(c.ColumnNameList.Value, result, ctxt);
          }
          else if (!c.ColumnNameList.HasValue && !this.ColumnNameListPropMatcher.Specified)
          {
            iterColumnNameListPropResult = MatchResult.SingleElementSequence(result);
          }
          else
            yield break;
          // Each ColumnNameList alternative drives a full pass over all remaining properties
          // before the next alternative is tried, so results come out depth first.
          foreach (IMatchResult resultColumnNameListProp in iterColumnNameListPropResult)
          {
            System.Collections.Generic.IEnumerable<IMatchResult>
            iterBlockchainClausePropResult;
            result = resultColumnNameListProp;
            // This mismatch exits with break rather than yield break. The check depends only on
            // the node and the matcher, not on the current result, so leaving the outer loop falls
            // through to the final yield break and likewise ends the enumeration.
            if (c.BlockchainClause.HasValue&& this.BlockchainClausePropMatcher.Specified)
            {
              iterBlockchainClausePropResult = this.BlockchainClausePropMatcher.Matcher.MultiMatchCompound(c.BlockchainClause.Value, result, ctxt);
            }
            else if (!c.BlockchainClause.HasValue && !this.BlockchainClausePropMatcher.Specified)
            {
              iterBlockchainClausePropResult = MatchResult.SingleElementSequence(result);
            }
            else
              break;
            foreach (IMatchResult resultBlockchainClauseProp in iterBlockchainClausePropResult)
            {
              System.Collections.Generic.IEnumerable<IMatchResult>
              iterDefaultCollationPropResult;
              result = resultBlockchainClauseProp;
              if (c.DefaultCollation.HasValue&& this.DefaultCollationPropMatcher.Specified)
              {
                iterDefaultCollationPropResult = this.DefaultCollationPropMatcher.Matcher.MultiMatchCompound(c.DefaultCollation.Value, result, ctxt);
              }
              else if (!c.DefaultCollation.HasValue && !this.DefaultCollationPropMatcher.Specified)
              {
                iterDefaultCollationPropResult = MatchResult.SingleElementSequence(result);
              }
              else
                yield break;
              foreach (IMatchResult resultDefaultCollationProp in iterDefaultCollationPropResult)
              {
                System.Collections.Generic.IEnumerable<IMatchResult>
                iterOnCommitDefinitionPropResult;
                result = resultDefaultCollationProp;
                if (c.OnCommitDefinition.HasValue&& this.OnCommitDefinitionPropMatcher.Specified)
                {
                  iterOnCommitDefinitionPropResult = this.OnCommitDefinitionPropMatcher.Matcher.MultiMatchCompound(c.OnCommitDefinition.Value, result, ctxt);
                }
                else if (!c.OnCommitDefinition.HasValue && !this.OnCommitDefinitionPropMatcher.Specified)
                {
                  iterOnCommitDefinitionPropResult = MatchResult.SingleElementSequence(result);
                }
                else
                  yield break;
                foreach (IMatchResult resultOnCommitDefinitionProp in iterOnCommitDefinitionPropResult)
                {
                  System.Collections.Generic.IEnumerable<IMatchResult>
                  iterOnCommitRowsPropResult;
                  result = resultOnCommitDefinitionProp;
                  if (c.OnCommitRows.HasValue&& this.OnCommitRowsPropMatcher.Specified)
                  {
                    iterOnCommitRowsPropResult = this.OnCommitRowsPropMatcher.Matcher.MultiMatchCompound(c.OnCommitRows.Value, result, ctxt);
                  }
                  else if (!c.OnCommitRows.HasValue && !this.OnCommitRowsPropMatcher.Specified)
                  {
                    iterOnCommitRowsPropResult = MatchResult.SingleElementSequence(result);
                  }
                  else
                    yield break;
                  foreach (IMatchResult resultOnCommitRowsProp in iterOnCommitRowsPropResult)
                  {
                    System.Collections.Generic.IEnumerable<IMatchResult>
                    iterUsageQueuePropResult;
                    result = resultOnCommitRowsProp;
                    if (c.UsageQueue.HasValue&& this.UsageQueuePropMatcher.Specified)
                    {
                      iterUsageQueuePropResult = this.UsageQueuePropMatcher.Matcher.MultiMatchCompound(c.UsageQueue.Value, result, ctxt);
                    }
                    else if (!c.UsageQueue.HasValue && !this.UsageQueuePropMatcher.Specified)
                    {
                      iterUsageQueuePropResult = MatchResult.SingleElementSequence(result);
                    }
                    else
                      yield break;
                    foreach (IMatchResult resultUsageQueueProp in iterUsageQueuePropResult)
                    {
                      System.Collections.Generic.IEnumerable<IMatchResult>
                      iterPropertiesPropResult;
                      result = resultUsageQueueProp;
                      if (c.Properties.HasValue&& this.PropertiesPropMatcher.Specified)
                      {
                        iterPropertiesPropResult = this.PropertiesPropMatcher.Matcher.MultiMatchCompound(c.Properties.Value, result, ctxt);
                      }
                      else if (!c.Properties.HasValue && !this.PropertiesPropMatcher.Specified)
                      {
                        iterPropertiesPropResult = MatchResult.SingleElementSequence(result);
                      }
                      else
                        yield break;
                      foreach (IMatchResult resultPropertiesProp in iterPropertiesPropResult)
                      {
                        System.Collections.Generic.IEnumerable<IMatchResult>
                        iterAasPropResult;
                        result = resultPropertiesProp;
                        if (c.Aas.HasValue&& this.AasPropMatcher.Specified)
                        {
                          // Aas is matched as an atom through MultiMatchAtom, unlike the compound
                          // properties before it.
                          iterAasPropResult = this.AasPropMatcher.Matcher.MultiMatchAtom(c.Aas.Value, result, ctxt);
                        }
                        else if (!c.Aas.HasValue && !this.AasPropMatcher.Specified)
                        {
                          iterAasPropResult = MatchResult.SingleElementSequence(result);
                        }
                        else
                          yield break;
                        foreach (IMatchResult resultAasProp in iterAasPropResult)
                        {
                          System.Collections.Generic.IEnumerable<IMatchResult>
                          iterTableSubqueryPropResult;
                          result = resultAasProp;
                          // TableSubquery gets no presence check and no OptionMatcher wrapper. Its
                          // matcher is always called directly with the node's value and the
                          // current result.
                          iterTableSubqueryPropResult = this.TableSubqueryPropMatcher.MultiMatchCompound(c.TableSubquery, result, ctxt);
                          foreach (IMatchResult resultTableSubqueryProp in iterTableSubqueryPropResult)
                          {
                            System.Collections.Generic.IEnumerable<IMatchResult>
                            iterWithOrWithoutDataPropResult;
                            result = resultTableSubqueryProp;
                            // WithOrWithoutData is the last optional property and follows the same
                            // both-present, both-absent or fail rule as the others.
                            if (c.WithOrWithoutData.HasValue&& this.WithOrWithoutDataPropMatcher.Specified)
                            {
                              iterWithOrWithoutDataPropResult = this.WithOrWithoutDataPropMatcher.Matcher.MultiMatchCompound(c.WithOrWithoutData.Value, result, ctxt);
                            }
                            else if (!c.WithOrWithoutData.HasValue && !this.WithOrWithoutDataPropMatcher.Specified)
                            {
                              iterWithOrWithoutDataPropResult = MatchResult.SingleElementSequence(result);
                            }
                            else
                              yield break;
                            foreach (IMatchResult resultWithOrWithoutDataProp in iterWithOrWithoutDataPropResult)
                            {
                              result = resultWithOrWithoutDataProp;
                              // Only results that got through all ten property levels reach this
                              // point, each carrying the bindings gathered along its path.
                              yield return result;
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
        }
        // Reached after the loops finish or when compound is some other type, and ends the
        // sequence with no further results.
        yield break;
      }

      /// <summary>
      /// Writes the type name with a `_` placeholder, then each property as an @`_.Name` path
      /// followed by its sub-matcher's pattern. The properties are joined by '&amp;' in the same
      /// order MultiMatchCompound checks them, giving the shape (OraAsSubqueryClause _:
      /// ((@`_.ColumnNameList` :...)&amp;...&amp;(@`_.WithOrWithoutData` :...))). The last two
      /// closing parentheses close the property group and the outer group opened at the start.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append('(');
        builder.Append("OraAsSubqueryClause _");
        builder.Append(": (");
        builder.Append('(');
        builder.Append("@`_.ColumnNameList` :");
        this.ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append('&');
        builder.Append('(');
        builder.Append("@`_.BlockchainClause` :");
        this.BlockchainClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append('&');
        builder.Append('(');
        builder.Append("@`_.DefaultCollation` :");
        this.DefaultCollationPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append('&');
        builder.Append('(');
        builder.Append("@`_.OnCommitDefinition` :");
        this.OnCommitDefinitionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append('&');
        builder.Append('(');
        builder.Append("@`_.OnCommitRows` :");
        this.OnCommitRowsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append('&');
        builder.Append('(');
        builder.Append("@`_.UsageQueue` :");
        this.UsageQueuePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append('&');
        builder.Append('(');
        builder.Append("@`_.Properties` :");
        this.PropertiesPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append('&');
        builder.Append('(');
        builder.Append("@`_.Aas` :");
        this.AasPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append('&');
        builder.Append('(');
        builder.Append("@`_.TableSubquery` :");
        this.TableSubqueryPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append('&');
        builder.Append('(');
        builder.Append("@`_.WithOrWithoutData` :");
        this.WithOrWithoutDataPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append(')');
        builder.Append(')');
      }
    }
  }

  public partial class MatcherProcessor
  {
    /// <summary>
    /// Matcher for OraBinaryXml nodes that tests only the runtime type. It checks no properties, so
    /// it takes no sub-matchers.
    /// </summary>
    public class OraBinaryXmlMatcher : BaseTypeMatcher
    {
      public OraBinaryXmlMatcher() { }

      /// <summary>
      /// Succeeds with a fresh MatchResult(true) for any OraBinaryXml and returns MatchResult.Fail
      /// for any other compound.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is OraBinaryXml)
        {
          OraBinaryXml c1 = (OraBinaryXml)compound;
          result = new MatchResult(true);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }

      /// <summary>
      /// For an OraBinaryXml, yields the incoming result once and unchanged, adding no bindings.
      /// For any other type it yields nothing.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult r = currBs;
        if (compound is OraBinaryXml)
        {
          OraBinaryXml c1 = (OraBinaryXml)compound;
          yield return r;
        }
        else
        {
          yield break;
        }
      }

      /// <summary>
      /// Emits just (OraBinaryXml _), because there are no property sub-patterns to add.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append('(');
        builder.Append("OraBinaryXml _");
        builder.Append(')');
      }

    }
  }

  public partial class MatcherProcessor
  {
    /// <summary>
    /// Matches OraColumnAsExpr nodes by applying one sub-matcher to Column and another to Expr, in
    /// that order.
    /// </summary>
    public class OraColumnAsExprMatcher : BaseTypeMatcher
    {
      private IMatcher ColumnPropMatcher;
      private IMatcher ExprPropMatcher;
      /// <summary>
      /// Both sub-matchers are plain IMatchers used directly, not OptionMatchers, so both
      /// properties are checked with no presence test.
      /// </summary>
      public OraColumnAsExprMatcher(IMatcher ColumnPropMatcher, IMatcher ExprPropMatcher)
      {
        this.ColumnPropMatcher = ColumnPropMatcher;
        this.ExprPropMatcher = ExprPropMatcher;
      }

      /// <summary>
      /// Starts from an empty successful MatchResult and folds each property's success into it with
      /// Combine. If Column fails, its failed result is returned as-is and Expr is never checked.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is OraColumnAsExpr)
        {
          OraColumnAsExpr c1 = (OraColumnAsExpr)compound;
          IMatchResult r;
          result = new MatchResult(true);
          r = ColumnPropMatcher.MatchCompound(c1.Column);
          if (!r.Success)
            return r;
          result = result.Combine(r);
          r = ExprPropMatcher.MatchCompound(c1.Expr);
          if (!r.Success)
            return r;
          result = result.Combine(r);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }

      /// <summary>
      /// For each way Column matches, tries every way Expr can match from that point. With m Column
      /// results and n Expr results for each, up to m times n results are yielded. Input of another
      /// type yields nothing, because the iterator simply ends.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult r = currBs;
        if (compound is OraColumnAsExpr)
        {
          OraColumnAsExpr c1 = (OraColumnAsExpr)compound;
          foreach (IMatchResult r2 in ColumnPropMatcher.MultiMatchCompound(c1.Column, r, ctxt))
          {
            r = r2;
            foreach (IMatchResult r3 in ExprPropMatcher.MultiMatchCompound(c1.Expr, r, ctxt))
            {
              r = r3;
              yield return r;
            }
          }
        }
      }

      /// <summary>
      /// Produces (OraColumnAsExpr _: ((@`_.Column` :...)&amp;(@`_.Expr` :...))), with each ...
      /// filled in by that sub-matcher's own pattern.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append('(');
        builder.Append("OraColumnAsExpr _");
        builder.Append(": (");
        builder.Append('(');
        builder.Append("@`_.Column` :");
        ColumnPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append('&');
        builder.Append('(');
        builder.Append("@`_.Expr` :");
        ExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append(')');
        builder.Append(')');
      }

    }
  }

  public partial class MatcherProcessor
  {
    /// <summary>
    /// Matches OraColumnConstraintSequence nodes through a sequence matcher over the node's
    /// ColumnConstraint items of type OraColumnInlineConstraint.
    /// </summary>
    public class OraColumnConstraintSequenceMatcher : BaseTypeMatcher
    {
      private ISeqMatcher<OraColumnInlineConstraint> ColumnConstraintPropMatcher;
      public OraColumnConstraintSequenceMatcher(ISeqMatcher<OraColumnInlineConstraint> ColumnConstraintPropMatcher)
      {
        this.ColumnConstraintPropMatcher = ColumnConstraintPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is OraColumnConstraintSequence)
        {
          OraColumnConstraintSequence c1 = (OraColumnConstraintSequence)compound;
          IMatchResult r;
          result = new MatchResult(true);
          // The sequence matcher is started at index 0, so matching begins at the first element of
          // ColumnConstraint. A failure is returned at once, before Combine.
          r = ColumnConstraintPropMatcher.Match(0, c1.ColumnConstraint);
          if (!r.Success)
            return r;
          result = result.Combine(r);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }

      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult r = currBs;
        if (compound is OraColumnConstraintSequence)
        {
          OraColumnConstraintSequence c1 = (OraColumnConstraintSequence)compound;
          // Each alternative the sequence matcher produces from index 0 is yielded in turn, each
          // building on the incoming result.
          foreach (IMatchResult r2 in ColumnConstraintPropMatcher.MultiMatch(0, c1.ColumnConstraint, r, ctxt))
          {
            r = r2;
            yield return r;
          }
        }
      }

      /// <summary>
      /// Emits the type name and a single @`_.ColumnConstraint` group holding the sequence
      /// matcher's pattern.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append('(');
        builder.Append("OraColumnConstraintSequence _");
        builder.Append(": (");
        builder.Append('(');
        builder.Append("@`_.ColumnConstraint` :");
        ColumnConstraintPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append(')');
        builder.Append(')');
      }

    }
  }

  public partial class MatcherProcessor
  {
    /// <summary>
    /// Matches OraColumnEncrypt nodes, whose only checked property, EncryptSpect, is optional and
    /// handled by an OptionMatcher.
    /// </summary>
    public class OraColumnEncryptMatcher : BaseTypeMatcher
    {
      private OptionMatcher EncryptSpectPropMatcher;
      public OraColumnEncryptMatcher(OptionMatcher EncryptSpectPropMatcher)
      {
        this.EncryptSpectPropMatcher = EncryptSpectPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is OraColumnEncrypt)
        {
          OraColumnEncrypt c1 = (OraColumnEncrypt)compound;
          IMatchResult r;
          result = new MatchResult(true);
          // Compares only when both the value and the matcher are present, and succeeds trivially
          // when both are missing. A one-sided pairing fails, for example a node that has
          // EncryptSpect checked against an unspecified matcher.
          if (c1.EncryptSpect.HasValue && this.EncryptSpectPropMatcher.Specified)
          {
            r = this.EncryptSpectPropMatcher.Matcher.MatchCompound(c1.EncryptSpect.Value);
          }
          else if (!c1.EncryptSpect.HasValue && !this.EncryptSpectPropMatcher.Specified)
          {
            r = new MatchResult(true);
          }
          else
            r = MatchResult.Fail;
          if (!r.Success)
            return r;
          result = result.Combine(r);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }

      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult r = currBs;
        if (compound is OraColumnEncrypt)
        {
          OraColumnEncrypt c1 = (OraColumnEncrypt)compound;
          System.Collections.Generic.IEnumerable<IMatchResult>
          iterEncryptSpectPropResult;
          // A mismatch ends the sequence before anything is yielded. The both-absent case yields
          // the incoming result exactly once.
          if (c1.EncryptSpect.HasValue && this.EncryptSpectPropMatcher.Specified)
          {
            iterEncryptSpectPropResult = this.EncryptSpectPropMatcher.Matcher.MultiMatchCompound(c1.EncryptSpect.Value, r, ctxt);
          }
          else if (!c1.EncryptSpect.HasValue && !this.EncryptSpectPropMatcher.Specified)
          {
            iterEncryptSpectPropResult = MatchResult.SingleElementSequence(r);
          }
          else
            yield break;
          foreach (IMatchResult r2 in iterEncryptSpectPropResult)
          {
            r = r2;
            yield return r;
          }
        }
      }

      /// <summary>
      /// Emits the type name and one @`_.EncryptSpect` group, leaving it to the OptionMatcher to
      /// write its own part.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append('(');
        builder.Append("OraColumnEncrypt _");
        builder.Append(": (");
        builder.Append('(');
        builder.Append("@`_.EncryptSpect` :");
        this.EncryptSpectPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append(')');
        builder.Append(')');
      }

    }
  }

  public partial class MatcherProcessor
  {
    /// <summary>
    /// Matches OraColumnNoLog nodes: a required ColumnName followed by two optional atom
    /// properties, No and Log.
    /// </summary>
    public class OraColumnNoLogMatcher : BaseTypeMatcher
    {
      private IMatcher ColumnNamePropMatcher;
      private OptionMatcher
        NoPropMatcher
      , LogPropMatcher
      ;
      /// <summary>
      /// ColumnName takes a plain IMatcher, while No and Log take OptionMatchers, which matches the
      /// properties that carry HasValue on the node.
      /// </summary>
      public OraColumnNoLogMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher NoPropMatcher, OptionMatcher LogPropMatcher)
      {
        this.ColumnNamePropMatcher = ColumnNamePropMatcher;
        this.NoPropMatcher = NoPropMatcher;
        this.LogPropMatcher = LogPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is OraColumnNoLog)
        {
          OraColumnNoLog c1 = (OraColumnNoLog)compound;
          IMatchResult r;
          result = new MatchResult(true);
          r = ColumnNamePropMatcher.MatchCompound(c1.ColumnName);
          if (!r.Success)
            return r;
          result = result.Combine(r);
          // No and Log are compared with MatchAtom, not MatchCompound. Each follows the
          // present/absent pairing rule, and the first failure among the three properties is
          // returned immediately.
          if (c1.No.HasValue && this.NoPropMatcher.Specified)
          {
            r = this.NoPropMatcher.Matcher.MatchAtom(c1.No.Value);
          }
          else if (!c1.No.HasValue && !this.NoPropMatcher.Specified)
          {
            r = new MatchResult(true);
          }
          else
            r = MatchResult.Fail;
          if (!r.Success)
            return r;
          result = result.Combine(r);
          if (c1.Log.HasValue && this.LogPropMatcher.Specified)
          {
            r = this.LogPropMatcher.Matcher.MatchAtom(c1.Log.Value);
          }
          else if (!c1.Log.HasValue && !this.LogPropMatcher.Specified)
          {
            r = new MatchResult(true);
          }
          else
            r = MatchResult.Fail;
          if (!r.Success)
            return r;
          result = result.Combine(r);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }

      /// <summary>
      /// Three nested levels, ColumnName alternatives, then No, then Log, each starting from the
      /// result of the level above and yielding their combinations.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult r = currBs;
        if (compound is OraColumnNoLog)
        {
          OraColumnNoLog c1 = (OraColumnNoLog)compound;
          foreach (IMatchResult r2 in ColumnNamePropMatcher.MultiMatchCompound(c1.ColumnName, r, ctxt))
          {
            System.Collections.Generic.IEnumerable<IMatchResult>
            iterNoPropResult;
            r = r2;
            if (c1.No.HasValue && this.NoPropMatcher.Specified)
            {
              iterNoPropResult = this.NoPropMatcher.Matcher.MultiMatchAtom(c1.No.Value, r, ctxt);
            }
            else if (!c1.No.HasValue && !this.NoPropMatcher.Specified)
            {
              iterNoPropResult = MatchResult.SingleElementSequence(r);
            }
            else
              break;
            foreach (IMatchResult r3 in iterNoPropResult)
            {
              System.Collections.Generic.IEnumerable<IMatchResult>
              iterLogPropResult;
              r = r3;
              if (c1.Log.HasValue && this.LogPropMatcher.Specified)
              {
                iterLogPropResult = this.LogPropMatcher.Matcher.MultiMatchAtom(c1.Log.Value, r, ctxt);
              }
              else if (!c1.Log.HasValue && !this.LogPropMatcher.Specified)
              {
                iterLogPropResult = MatchResult.SingleElementSequence(r);
              }
              else
                yield break;
              foreach (IMatchResult r4 in iterLogPropResult)
              {
                r = r4;
                yield return r;
              }
            }
          }
        }
      }

      /// <summary>
      /// Emits the three property groups in checking order: ColumnName, then No, then Log.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append('(');
        builder.Append("OraColumnNoLog _");
        builder.Append(": (");
        builder.Append('(');
        builder.Append("@`_.ColumnName` :");
        ColumnNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append('&');
        builder.Append('(');
        builder.Append("@`_.No` :");
        this.NoPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append('&');
        builder.Append('(');
        builder.Append("@`_.Log` :");
        this.LogPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append(')');
        builder.Append(')');
      }

    }
  }

  public partial class MatcherProcessor
  {
    /// <summary>
    /// Matches OraCtasColumnName nodes with a required Name sub-matcher and a sequence matcher over
    /// the InlineConstraints collection.
    /// </summary>
    public class OraCtasColumnNameMatcher : BaseTypeMatcher
    {
      private IMatcher NamePropMatcher;
      /// <summary>
      /// The element type is OraColumnConstraintSequence, the same node type matched by
      /// OraColumnConstraintSequenceMatcher above.
      /// </summary>
      private ISeqMatcher<OraColumnConstraintSequence> InlineConstraintsPropMatcher;
      public OraCtasColumnNameMatcher(IMatcher NamePropMatcher, ISeqMatcher<OraColumnConstraintSequence> InlineConstraintsPropMatcher)
      {
        this.NamePropMatcher = NamePropMatcher;
        this.InlineConstraintsPropMatcher = InlineConstraintsPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is OraCtasColumnName)
        {
          OraCtasColumnName c1 = (OraCtasColumnName)compound;
          IMatchResult r;
          result = new MatchResult(true);
          r = NamePropMatcher.MatchCompound(c1.Name);
          if (!r.Success)
            return r;
          result = result.Combine(r);
          // The sequence is matched from index 0, and only after Name has succeeded. Its failure
          // result is returned as-is.
          r = InlineConstraintsPropMatcher.Match(0, c1.InlineConstraints);
          if (!r.Success)
            return r;
          result = result.Combine(r);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }

      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult r = currBs;
        if (compound is OraCtasColumnName)
        {
          OraCtasColumnName c1 = (OraCtasColumnName)compound;
          foreach (IMatchResult r2 in NamePropMatcher.MultiMatchCompound(c1.Name, r, ctxt))
          {
            r = r2;
            // For every Name alternative, enumerates every sequence alternative from index 0, so
            // each yielded result carries bindings from both properties.
            foreach (IMatchResult r3 in InlineConstraintsPropMatcher.MultiMatch(0, c1.InlineConstraints, r, ctxt))
            {
              r = r3;
              yield return r;
            }
          }
        }
      }

      /// <summary>
      /// Emits (OraCtasColumnName _: ((@`_.Name` :...)&amp;(@`_.InlineConstraints` :...))), in the
      /// same order the properties are checked.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append('(');
        builder.Append("OraCtasColumnName _");
        builder.Append(": (");
        builder.Append('(');
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append('&');
        builder.Append('(');
        builder.Append("@`_.InlineConstraints` :");
        InlineConstraintsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(')');
        builder.Append(')');
        builder.Append(')');
      }

    }
  }

  public partial class MatcherProcessor
  {
    public partial class OraDefaultClauseMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// OptionMatchers for the two optional properties of an OraDefaultClause, OnNull and
      /// DefaultOption.
      /// </summary>
      private OptionMatcher
        OnNullPropMatcher
      , DefaultOptionPropMatcher
      ;
      public OraDefaultClauseMatcher(OptionMatcher OnNullPropMatcher, OptionMatcher DefaultOptionPropMatcher)
      {
        this.OnNullPropMatcher = OnNullPropMatcher;
        this.DefaultOptionPropMatcher = DefaultOptionPropMatcher;
      }

    }
  }
  #endregion
}

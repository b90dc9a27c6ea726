/*
 * Matchers for several Oracle SQL AST node types, each testing a node against one sub-matcher per
 * property. Match gives a single combined result: it starts from success, folds in each property's
 * result in a fixed order, and stops at the first failure. MultiMatchCompound walks the same
 * properties in the same order with nested loops, feeding each binding into the next property's
 * matcher, so it yields every way the whole node can match. Optional properties go through an
 * OptionMatcher: a present value meets a specified matcher, an absent value meets an unspecified
 * one, and any other pairing fails. GenerateMatchinePattern writes the equivalent textual pattern,
 * with the property parts joined by &.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor:BaseMatcherProcessor
  {
    #region OraLockTableInMode

    public partial class OraLockTableInModeMatcher:BaseTypeMatcher
    {
      /// <summary>
      /// Enumerates every binding under which an OraLockTableInMode node matches, starting from
      /// currBs. Each binding from the LockModeClause matcher is carried into the NowaitOrWait
      /// check, and each binding that passes both is yielded. A node of any other type yields an
      /// empty sequence.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        // bs holds the binding being extended; each loop overwrites it with its current element
        // before calling further in, so every inner matcher sees the bindings of all properties
        // matched so far.
        IMatchResult bs = currBs;
        if(compound is OraLockTableInMode)
        {
          OraLockTableInMode c=(OraLockTableInMode)compound;
          foreach(var i1 in this.LockModeClausePropMatcher.MultiMatchCompound(c.LockModeClause,bs,ctxt))
          {
             bs=i1;
            IEnumerable<IMatchResult> result1;
            // Optional-property rule: a present value is matched only when the option matcher is
            // Specified, an absent value with an unspecified matcher passes bs through unchanged,
            // and any mixed case is a mismatch.
            if(c.NowaitOrWait.HasValue && this.NowaitOrWaitPropMatcher.Specified)
            {
              result1=this.NowaitOrWaitPropMatcher.Matcher.MultiMatchCompound(c.NowaitOrWait.Value,bs,ctxt);
            }
            else if(!c.NowaitOrWait.HasValue && !this.NowaitOrWaitPropMatcher.Specified)
            {
              // Wrapping bs in a one-element sequence lets the loop below treat "nothing to match"
              // the same way as a matcher that produced exactly one binding.
              result1=MatchResult.SingleElementSequence(bs);
            }
            else
            {
              // Both conditions above depend only on the node and this matcher, not on the loop
              // element, so this branch is reached on the first outer iteration before anything is
              // yielded, and the enumeration ends with no results.
              yield break;
            }
            foreach(var i2 in result1)
            {
              bs=i2;
              yield return bs;
            }
          }
        }
      }
      /// <summary>
      /// Appends this matcher's pattern text. With sub-patterns A and B the output is
      /// "(OraLockTableInMode _: ((@`_.LockModeClause` :A)&amp;(@`_.NowaitOrWait` :B)))", with the
      /// property parts in the same order the match methods use.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraLockTableInMode _");
        builder.Append(": (");
        {
          builder.Append("(");
          builder.Append("@`_.LockModeClause` :");
          this.LockModeClausePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.NowaitOrWait` :");
          this.NowaitOrWaitPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
        }
        builder.Append(")");
        builder.Append(")");
      }
    }

    #endregion

    #region OraLockTableName

    /// <summary>
    /// Matches OraLockTableName nodes on a required Name and an optional PartitionOrDblink,
    /// following the same single- and multi-result scheme as the other matchers here.
    /// </summary>
    public class OraLockTableNameMatcher:BaseTypeMatcher
    {
      /// <summary>
      /// The argument order, Name then PartitionOrDblink, is the order in which both match methods
      /// check the properties.
      /// </summary>
      public OraLockTableNameMatcher(IMatcher NamePropMatcher,OptionMatcher PartitionOrDblinkPropMatcher)
      {
        this.NamePropMatcher=NamePropMatcher;
        this.PartitionOrDblinkPropMatcher=PartitionOrDblinkPropMatcher;
      }
      /// <summary>
      /// Matcher for the required Name compound; it is consulted for every OraLockTableName node,
      /// with no presence check.
      /// </summary>
      private IMatcher NamePropMatcher;
      /// <summary>
      /// Its Specified flag tells whether the pattern expects a PartitionOrDblink value; when it is
      /// set, its Matcher handles that value.
      /// </summary>
      private OptionMatcher PartitionOrDblinkPropMatcher;
      /// <summary>
      /// Single-result match: mr begins as a success and each property's result is combined into it
      /// in order. The first failing result is returned as it is, so later properties are never
      /// examined and the partial mr is discarded.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult mr;
        if(compound is OraLockTableName)
        {
          OraLockTableName c=(OraLockTableName)compound;
          mr=new MatchResult(true);
          {
            // Name is required, so its result decides at once: a failure here ends the match
            // before the optional property is looked at.
            IMatchResult result1=this.NamePropMatcher.MatchCompound(c.Name);
            if(!result1.Success)
            {
              return result1;
            }
            else
            {
              mr=mr.Combine(result1);
            }
            // Example: a node with a PartitionOrDblink value and an unspecified option matcher
            // falls to the last branch and fails, as does an absent value with a specified
            // matcher.
            if(c.PartitionOrDblink.HasValue && this.PartitionOrDblinkPropMatcher.Specified)
            {
              result1=this.PartitionOrDblinkPropMatcher.Matcher.MatchCompound(c.PartitionOrDblink.Value);
            }
            else if(!c.PartitionOrDblink.HasValue && !this.PartitionOrDblinkPropMatcher.Specified)
            {
              result1=new MatchResult(true);
            }
            else
            {
              result1=MatchResult.Fail;
            }
            if(!result1.Success)
            {
              return result1;
            }
            else
            {
              mr=mr.Combine(result1);
            }
          }
        }
        else
        {
          // A node of any other type gives MatchResult.Fail; no cast is attempted.
          mr=MatchResult.Fail;
        }
        return mr;
      }
      /// <summary>
      /// Multi-result version of Match. Example: if the Name matcher yields 2 bindings and the
      /// PartitionOrDblink matcher yields 3 for each, up to 6 bindings are yielded, grouped by the
      /// Name binding that produced them.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult bs = currBs;
        if(compound is OraLockTableName)
        {
          OraLockTableName c=(OraLockTableName)compound;
          foreach(var i1 in this.NamePropMatcher.MultiMatchCompound(c.Name,bs,ctxt))
          {
             bs=i1;
            IEnumerable<IMatchResult> result1;
            if(c.PartitionOrDblink.HasValue && this.PartitionOrDblinkPropMatcher.Specified)
            {
              result1=this.PartitionOrDblinkPropMatcher.Matcher.MultiMatchCompound(c.PartitionOrDblink.Value,bs,ctxt);
            }
            else if(!c.PartitionOrDblink.HasValue && !this.PartitionOrDblinkPropMatcher.Specified)
            {
              // With no value and no expectation, the binding from Name is passed on unchanged, so
              // exactly one result comes out per Name binding.
              result1=MatchResult.SingleElementSequence(bs);
            }
            else
            {
              // The mismatch does not depend on the Name binding, so the whole enumeration stops
              // at its first step and yields nothing.
              yield break;
            }
            foreach(var i2 in result1)
            {
              bs=i2;
              yield return bs;
            }
          }
        }
      }
      /// <summary>
      /// Produces "(OraLockTableName _: ((@`_.Name` :N)&amp;(@`_.PartitionOrDblink` :P)))", where N
      /// and P are the patterns written by the two sub-matchers.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraLockTableName _");
        builder.Append(": (");
        {
          builder.Append("(");
          builder.Append("@`_.Name` :");
          this.NamePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.PartitionOrDblink` :");
          this.PartitionOrDblinkPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
        }
        builder.Append(")");
        builder.Append(")");
      }
    }

    #endregion

    #region OraMergeStatement

    /// <summary>
    /// Matches OraMergeStatement nodes on eight properties, always in this order: Into, Target,
    /// PartitionClause, AsCorrelationName, MergeUsing, SearchCondition, MergeOperation,
    /// ErrorLogging. The four OptionMatcher properties follow the optional rule, and the rest must
    /// always match.
    /// </summary>
    public class OraMergeStatementMatcher:BaseTypeMatcher
    {
      /// <summary>
      /// Each argument is kept for the property of the same name; adding a property means changing
      /// the constructor, both match methods and the pattern writer together.
      /// </summary>
      public OraMergeStatementMatcher(OptionMatcher IntoPropMatcher,IMatcher TargetPropMatcher,OptionMatcher PartitionClausePropMatcher,OptionMatcher AsCorrelationNamePropMatcher,IMatcher MergeUsingPropMatcher,IMatcher SearchConditionPropMatcher,ISeqMatcher<ISqlMergeMatchOperation> MergeOperationPropMatcher,OptionMatcher ErrorLoggingPropMatcher)
      {
        this.IntoPropMatcher=IntoPropMatcher;
        this.TargetPropMatcher=TargetPropMatcher;
        this.PartitionClausePropMatcher=PartitionClausePropMatcher;
        this.AsCorrelationNamePropMatcher=AsCorrelationNamePropMatcher;
        this.MergeUsingPropMatcher=MergeUsingPropMatcher;
        this.SearchConditionPropMatcher=SearchConditionPropMatcher;
        this.MergeOperationPropMatcher=MergeOperationPropMatcher;
        this.ErrorLoggingPropMatcher=ErrorLoggingPropMatcher;
      }
      private OptionMatcher IntoPropMatcher;
      private IMatcher TargetPropMatcher;
      private OptionMatcher PartitionClausePropMatcher;
      private OptionMatcher AsCorrelationNamePropMatcher;
      private IMatcher MergeUsingPropMatcher;
      private IMatcher SearchConditionPropMatcher;
      /// <summary>
      /// Sequence matcher for the list-valued MergeOperation property; the other matchers each
      /// handle a single value.
      /// </summary>
      private ISeqMatcher<ISqlMergeMatchOperation> MergeOperationPropMatcher;
      private OptionMatcher ErrorLoggingPropMatcher;
      /// <summary>
      /// Checks the eight properties in order, combining each success into mr and returning the
      /// first failure unchanged, so a failing Into means Target and everything after it are never
      /// matched.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult mr;
        if(compound is OraMergeStatement)
        {
          OraMergeStatement c=(OraMergeStatement)compound;
          mr=new MatchResult(true);
          {
            IMatchResult result1;
            if(c.Into.HasValue && this.IntoPropMatcher.Specified)
            {
              // Into is matched as an atom rather than a compound, so the option's Matcher must
              // accept MatchAtom.
              result1=this.IntoPropMatcher.Matcher.MatchAtom(c.Into.Value);
            }
            else if(!c.Into.HasValue && !this.IntoPropMatcher.Specified)
            {
              result1=new MatchResult(true);
            }
            else
            {
              result1=MatchResult.Fail;
            }
            if(!result1.Success)
            {
              return result1;
            }
            else
            {
              mr=mr.Combine(result1);
            }
            // Target is required and checked with no presence test; a failure here returns before
            // PartitionClause.
            result1=this.TargetPropMatcher.MatchCompound(c.Target);
            if(!result1.Success)
            {
              return result1;
            }
            else
            {
              mr=mr.Combine(result1);
            }
            if(c.PartitionClause.HasValue && this.PartitionClausePropMatcher.Specified)
            {
              result1=this.PartitionClausePropMatcher.Matcher.MatchCompound(c.PartitionClause.Value);
            }
            else if(!c.PartitionClause.HasValue && !this.PartitionClausePropMatcher.Specified)
            {
              result1=new MatchResult(true);
            }
            else
            {
              result1=MatchResult.Fail;
            }
            if(!result1.Success)
            {
              return result1;
            }
            else
            {
              mr=mr.Combine(result1);
            }
            {
              if(c.AsCorrelationName.HasValue && this.AsCorrelationNamePropMatcher.Specified)
              {
                result1=this.AsCorrelationNamePropMatcher.Matcher.MatchCompound(c.AsCorrelationName.Value);
              }
              else if(!c.AsCorrelationName.HasValue && !this.AsCorrelationNamePropMatcher.Specified)
              {
                result1=new MatchResult(true);
              }
              else
              {
                result1=MatchResult.Fail;
              }
              if(!result1.Success)
              {
                return result1;
              }
              else
              {
                mr=mr.Combine(result1);
              }
              result1=this.MergeUsingPropMatcher.MatchCompound(c.MergeUsing);
              if(!result1.Success)
              {
                return result1;
              }
              else
              {
                mr=mr.Combine(result1);
              }
              result1=this.SearchConditionPropMatcher.MatchCompound(c.SearchCondition);
              if(!result1.Success)
              {
                return result1;
              }
              else
              {
                mr=mr.Combine(result1);
              }
              // The sequence matcher gets 0 along with the whole MergeOperation list, and its
              // outcome counts as one property result in the combined match.
              result1=this.MergeOperationPropMatcher.Match(0,c.MergeOperation);
              if(!result1.Success)
              {
                return result1;
              }
              else
              {
                mr=mr.Combine(result1);
              }
              if(c.ErrorLogging.HasValue && this.ErrorLoggingPropMatcher.Specified)
              {
                result1=this.ErrorLoggingPropMatcher.Matcher.MatchCompound(c.ErrorLogging.Value);
              }
              else if(!c.ErrorLogging.HasValue && !this.ErrorLoggingPropMatcher.Specified)
              {
                result1=new MatchResult(true);
              }
              else
              {
                result1=MatchResult.Fail;
              }
              if(!result1.Success)
              {
                return result1;
              }
              else
              {
                mr=mr.Combine(result1);
              }
            }
          }
        }
        else
        {
          // A node that is not an OraMergeStatement fails outright.
          mr=MatchResult.Fail;
        }
        return mr;
      }
      /// <summary>
      /// Yields every binding for the eight properties through eight nested loops, one per property
      /// in the same order as Match. The result count is at most the product of the per-property
      /// binding counts; for example, 2 Target bindings times 2 SearchCondition bindings, with one
      /// binding for each other property, gives up to 4.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult bs = currBs;
        if(compound is OraMergeStatement)
        {
          OraMergeStatement c=(OraMergeStatement)compound;
          IEnumerable<IMatchResult> result1;
          if(c.Into.HasValue && this.IntoPropMatcher.Specified)
          {
            // Into uses the atom form of multi-matching, in line with MatchAtom in Match.
            result1=this.IntoPropMatcher.Matcher.MultiMatchAtom(c.Into.Value,bs,ctxt);
          }
          else if(!c.Into.HasValue && !this.IntoPropMatcher.Specified)
          {
            result1=MatchResult.SingleElementSequence(bs);
          }
          else
          {
            // Because presence and Specified do not change between iterations, leaving here or at
            // any later optional mismatch happens before any binding is yielded, so the whole
            // result is empty.
            yield break;
          }
          foreach(var i1 in result1)
          {
            bs=i1;
            foreach(var i2 in this.TargetPropMatcher.MultiMatchCompound(c.Target,bs,ctxt))
            {
               bs=i2;
              IEnumerable<IMatchResult> result3;
              if(c.PartitionClause.HasValue && this.PartitionClausePropMatcher.Specified)
              {
                result3=this.PartitionClausePropMatcher.Matcher.MultiMatchCompound(c.PartitionClause.Value,bs,ctxt);
              }
              else if(!c.PartitionClause.HasValue && !this.PartitionClausePropMatcher.Specified)
              {
                result3=MatchResult.SingleElementSequence(bs);
              }
              else
              {
                // Reached on the first Target binding if PartitionClause presence and expectation
                // disagree; that ends all enumeration, not just this Target branch.
                yield break;
              }
              foreach(var i3 in result3)
              {
                bs=i3;
                {
                  IEnumerable<IMatchResult> result4;
                  if(c.AsCorrelationName.HasValue && this.AsCorrelationNamePropMatcher.Specified)
                  {
                    result4=this.AsCorrelationNamePropMatcher.Matcher.MultiMatchCompound(c.AsCorrelationName.Value,bs,ctxt);
                  }
                  else if(!c.AsCorrelationName.HasValue && !this.AsCorrelationNamePropMatcher.Specified)
                  {
                    result4=MatchResult.SingleElementSequence(bs);
                  }
                  else
                  {
                    yield break;
                  }
                  foreach(var i4 in result4)
                  {
                    bs=i4;
                    foreach(var i5 in this.MergeUsingPropMatcher.MultiMatchCompound(c.MergeUsing,bs,ctxt))
                    {
                       bs=i5;
                      foreach(var i6 in this.SearchConditionPropMatcher.MultiMatchCompound(c.SearchCondition,bs,ctxt))
                      {
                         bs=i6;
                        // Each binding the sequence matcher yields for the MergeOperation list is
                        // carried into the ErrorLogging check on its own, so one list can lead to
                        // several results.
                        foreach(var i7 in this.MergeOperationPropMatcher.MultiMatch(0,c.MergeOperation,bs,ctxt))
                        {
                           bs=i7;
                          IEnumerable<IMatchResult> result8;
                          if(c.ErrorLogging.HasValue && this.ErrorLoggingPropMatcher.Specified)
                          {
                            result8=this.ErrorLoggingPropMatcher.Matcher.MultiMatchCompound(c.ErrorLogging.Value,bs,ctxt);
                          }
                          else if(!c.ErrorLogging.HasValue && !this.ErrorLoggingPropMatcher.Specified)
                          {
                            result8=MatchResult.SingleElementSequence(bs);
                          }
                          else
                          {
                            yield break;
                          }
                          foreach(var i8 in result8)
                          {
                            bs=i8;
                            // Only the innermost loop yields, so every result has passed all eight
                            // properties, each building on the bindings before it.
                            yield return bs;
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
      /// <summary>
      /// Writes the eight property parts in match order, each as (@`_.Prop` :pattern), joined by
      /// &amp;, inside "(OraMergeStatement _: (...))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraMergeStatement _");
        builder.Append(": (");
        {
          builder.Append("(");
          builder.Append("@`_.Into` :");
          this.IntoPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.Target` :");
          this.TargetPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.PartitionClause` :");
          this.PartitionClausePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.AsCorrelationName` :");
          this.AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.MergeUsing` :");
          this.MergeUsingPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.SearchCondition` :");
          this.SearchConditionPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.MergeOperation` :");
          this.MergeOperationPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.ErrorLogging` :");
          this.ErrorLoggingPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
        }
        builder.Append(")");
        builder.Append(")");
      }
    }

    #endregion

    #region OraMergeUpdateSpecification

    /// <summary>
    /// Matches OraMergeUpdateSpecification nodes on a required SetClauseList sequence followed by
    /// three optional properties: WhereClause, Delete and DeleteWhereClause.
    /// </summary>
    public class OraMergeUpdateSpecificationMatcher:BaseTypeMatcher
    {
      public OraMergeUpdateSpecificationMatcher(ISeqMatcher<SqlExpr> SetClauseListPropMatcher,OptionMatcher WhereClausePropMatcher,OptionMatcher DeletePropMatcher,OptionMatcher DeleteWhereClausePropMatcher)
      {
        this.SetClauseListPropMatcher=SetClauseListPropMatcher;
        this.WhereClausePropMatcher=WhereClausePropMatcher;
        this.DeletePropMatcher=DeletePropMatcher;
        this.DeleteWhereClausePropMatcher=DeleteWhereClausePropMatcher;
      }
      /// <summary>
      /// Sequence matcher over the SqlExpr elements of SetClauseList; it is the only required
      /// property of this node.
      /// </summary>
      private ISeqMatcher<SqlExpr> SetClauseListPropMatcher;
      private OptionMatcher WhereClausePropMatcher;
      private OptionMatcher DeletePropMatcher;
      private OptionMatcher DeleteWhereClausePropMatcher;
      /// <summary>
      /// Matches SetClauseList first, then each optional property under the presence and Specified
      /// rule, returning the first failing result and otherwise the combination of all four.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult mr;
        if(compound is OraMergeUpdateSpecification)
        {
          OraMergeUpdateSpecification c=(OraMergeUpdateSpecification)compound;
          mr=new MatchResult(true);
          {
            // Like MergeOperation above, the list goes to the sequence matcher together with 0,
            // and a failure ends the match before the optional properties are read.
            IMatchResult result1=this.SetClauseListPropMatcher.Match(0,c.SetClauseList);
            if(!result1.Success)
            {
              return result1;
            }
            else
            {
              mr=mr.Combine(result1);
            }
            if(c.WhereClause.HasValue && this.WhereClausePropMatcher.Specified)
            {
              result1=this.WhereClausePropMatcher.Matcher.MatchCompound(c.WhereClause.Value);
            }
            else if(!c.WhereClause.HasValue && !this.WhereClausePropMatcher.Specified)
            {
              result1=new MatchResult(true);
            }
            else
            {
              result1=MatchResult.Fail;
            }
            if(!result1.Success)
            {
              return result1;
            }
            else
            {
              mr=mr.Combine(result1);
            }
            if(c.Delete.HasValue && this.DeletePropMatcher.Specified)
            {
              // Delete is matched as an atom, while WhereClause and DeleteWhereClause are matched
              // as compounds.
              result1=this.DeletePropMatcher.Matcher.MatchAtom(c.Delete.Value);
            }
            else if(!c.Delete.HasValue && !this.DeletePropMatcher.Specified)
            {
              result1=new MatchResult(true);
            }
            else
            {
              result1=MatchResult.Fail;
            }
            if(!result1.Success)
            {
              return result1;
            }
            else
            {
              mr=mr.Combine(result1);
            }
            // DeleteWhereClause is checked on its own and does not depend on Delete: a node with a
            // DeleteWhereClause and no Delete still matches if the option matchers agree with each
            // property's presence.
            if(c.DeleteWhereClause.HasValue && this.DeleteWhereClausePropMatcher.Specified)
            {
              result1=this.DeleteWhereClausePropMatcher.Matcher.MatchCompound(c.DeleteWhereClause.Value);
            }
            else if(!c.DeleteWhereClause.HasValue && !this.DeleteWhereClausePropMatcher.Specified)
            {
              result1=new MatchResult(true);
            }
            else
            {
              result1=MatchResult.Fail;
            }
            if(!result1.Success)
            {
              return result1;
            }
            else
            {
              mr=mr.Combine(result1);
            }
          }
        }
        else
        {
          mr=MatchResult.Fail;
        }
        return mr;
      }
      /// <summary>
      /// Multi-result form: each SetClauseList binding flows through WhereClause, Delete and
      /// DeleteWhereClause in turn, and only bindings that pass all four properties are yielded.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult bs = currBs;
        if(compound is OraMergeUpdateSpecification)
        {
          OraMergeUpdateSpecification c=(OraMergeUpdateSpecification)compound;
          foreach(var i1 in this.SetClauseListPropMatcher.MultiMatch(0,c.SetClauseList,bs,ctxt))
          {
             bs=i1;
            IEnumerable<IMatchResult> result1;
            if(c.WhereClause.HasValue && this.WhereClausePropMatcher.Specified)
            {
              result1=this.WhereClausePropMatcher.Matcher.MultiMatchCompound(c.WhereClause.Value,bs,ctxt);
            }
            else if(!c.WhereClause.HasValue && !this.WhereClausePropMatcher.Specified)
            {
              result1=MatchResult.SingleElementSequence(bs);
            }
            else
            {
              // An optional mismatch found here, or at either later check, ends the sequence
              // before any yield, since none of the checks depends on the current binding.
              yield break;
            }
            foreach(var i2 in result1)
            {
              bs=i2;
              IEnumerable<IMatchResult> result3;
              if(c.Delete.HasValue && this.DeletePropMatcher.Specified)
              {
                // Delete uses the atom form, matching the MatchAtom call in Match.
                result3=this.DeletePropMatcher.Matcher.MultiMatchAtom(c.Delete.Value,bs,ctxt);
              }
              else if(!c.Delete.HasValue && !this.DeletePropMatcher.Specified)
              {
                result3=MatchResult.SingleElementSequence(bs);
              }
              else
              {
                yield break;
              }
              foreach(var i3 in result3)
              {
                bs=i3;
                IEnumerable<IMatchResult> result4;
                if(c.DeleteWhereClause.HasValue && this.DeleteWhereClausePropMatcher.Specified)
                {
                  result4=this.DeleteWhereClausePropMatcher.Matcher.MultiMatchCompound(c.DeleteWhereClause.Value,bs,ctxt);
                }
                else if(!c.DeleteWhereClause.HasValue && !this.DeleteWhereClausePropMatcher.Specified)
                {
                  result4=MatchResult.SingleElementSequence(bs);
                }
                else
                {
                  yield break;
                }
                foreach(var i4 in result4)
                {
                  bs=i4;
                  yield return bs;
                }
              }
            }
          }
        }
      }
      /// <summary>
      /// Writes "(OraMergeUpdateSpecification _: (...))" with the SetClauseList, WhereClause,
      /// Delete and DeleteWhereClause parts joined by &amp; in match order.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraMergeUpdateSpecification _");
        builder.Append(": (");
        {
          builder.Append("(");
          builder.Append("@`_.SetClauseList` :");
          this.SetClauseListPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.WhereClause` :");
          this.WhereClausePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.Delete` :");
          this.DeletePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.DeleteWhereClause` :");
          this.DeleteWhereClausePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
        }
        builder.Append(")");
        builder.Append(")");
      }
    }

    #endregion

    #region OraNameClause

    /// <summary>
    /// Matches OraNameClause nodes on their single required NameValue property.
    /// </summary>
    public class OraNameClauseMatcher:BaseTypeMatcher
    {
      public OraNameClauseMatcher(IMatcher NameValuePropMatcher)
      {
        this.NameValuePropMatcher=NameValuePropMatcher;
      }
      private IMatcher NameValuePropMatcher;
      /// <summary>
      /// With one property, the result is either NameValue's failure returned unchanged or success
      /// combined with NameValue's result.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult mr;
        if(compound is OraNameClause)
        {
          OraNameClause c=(OraNameClause)compound;
          mr=new MatchResult(true);
          {
            IMatchResult result1=this.NameValuePropMatcher.MatchCompound(c.NameValue);
            if(!result1.Success)
            {
              return result1;
            }
            else
            {
              mr=mr.Combine(result1);
            }
          }
        }
        else
        {
          // Nodes of any other type fail.
          mr=MatchResult.Fail;
        }
        return mr;
      }
      /// <summary>
      /// Yields each NameValue binding as it comes, so this matcher gives exactly as many results
      /// as the NameValue matcher does, and none for other node types.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult bs = currBs;
        if(compound is OraNameClause)
        {
          OraNameClause c=(OraNameClause)compound;
          foreach(var i1 in this.NameValuePropMatcher.MultiMatchCompound(c.NameValue,bs,ctxt))
          {
             bs=i1;
            yield return bs;
          }
        }
      }
      /// <summary>
      /// With sub-pattern V the output is "(OraNameClause _: ((@`_.NameValue` :V)))", which has no
      /// &amp; because there is only one property.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraNameClause _");
        builder.Append(": (");
        {
          builder.Append("(");
          builder.Append("@`_.NameValue` :");
          this.NameValuePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
        }
        builder.Append(")");
        builder.Append(")");
      }
    }

    #endregion

    #region OraNamedEdition

    public partial class OraNamedEditionMatcher:BaseTypeMatcher
    {
      /// <summary>
      /// Stores the matcher for the Name property of OraNamedEdition nodes, passed in at
      /// construction.
      /// </summary>
      public OraNamedEditionMatcher(IMatcher NamePropMatcher)
      {
        this.NamePropMatcher=NamePropMatcher;
      }
      private IMatcher NamePropMatcher;
    }

    #endregion
  }
}

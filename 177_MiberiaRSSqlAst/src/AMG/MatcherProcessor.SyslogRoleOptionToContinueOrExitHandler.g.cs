using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast.AMG
{
   [ExcludeFromCodeCoverage]
   public abstract partial class MatcherProcessor : BaseMatcherProcessor
   {
       public partial class RSSyslogRoleOptionMatcher : BaseTypeMatcher
      {
          /// <summary>
          /// Succeeds only for an RSSyslogRoleOption whose RestrictedOrUnrestricted atom matches.
          /// Any other node kind gives MatchResult.Fail.
          /// </summary>
          public override IMatchResult Match(ICompound compound)
          {
              if(compound is RSSyslogRoleOption c)
                  {
                     IMatchResult acc= new MatchResult(true);
                     IMatchResult bRes;

                     //Match against property: RestrictedOrUnrestricted
                     bRes = RestrictedOrUnrestrictedPropMatcher.MatchAtom(c.RestrictedOrUnrestricted);
                     // The failing property result is returned as it is, not MatchResult.Fail, so
                     // the caller gets that property's own failure.
                     if(!bRes.Success) return bRes;
                     acc = acc.Combine(bRes);

                  return acc;
                  }
              return MatchResult.Fail;
          }
          /// <summary>
          /// This is an iterator, so the type test and every property match run only when the
          /// sequence is enumerated. A node of another kind yields an empty sequence rather than a
          /// failure result.
          /// </summary>
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult lastAcc= currBs;
              if(compound is RSSyslogRoleOption c)
              {
                  // Each result the atom matcher yields becomes one complete match, so n
                  // alternatives for RestrictedOrUnrestricted give n results. Each is built on
                  // currBs.
                  foreach(var bCRes in RestrictedOrUnrestrictedPropMatcher.MultiMatchAtom(c.RestrictedOrUnrestricted, lastAcc, ctxt))
                  {
                      lastAcc= bCRes;
                      //Match against property: RestrictedOrUnrestricted
                      yield return lastAcc;
                  }
              }
          }
          public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
          {
             // This writes "(RSSyslogRoleOption _: ((@`_.RestrictedOrUnrestricted` :" then the
             // child pattern, then ")))". The three closing parentheses balance the three opened
             // before the child, so none may be dropped alone.
             builder.Append("(");
             builder.Append("RSSyslogRoleOption _");
             builder.Append(": (");
             builder.Append("(");
             builder.Append("@`_.RestrictedOrUnrestricted` :");
             RestrictedOrUnrestrictedPropMatcher.GenerateMatchinePattern(builder);
             builder.Append(")");
             builder.Append(")");
             builder.Append(")");
          }
      }
       /// <summary>
       /// Matches RSWithRoleOption nodes on With (optional), UserPassword and RoleOption, checked
       /// in that order.
       /// </summary>
       public class RSWithRoleOptionMatcher : BaseTypeMatcher
      {
          private OptionMatcher WithPropMatcher;
          private IMatcher UserPasswordPropMatcher;
          private ISeqMatcher<IPgRoleOption> RoleOptionPropMatcher;
          public RSWithRoleOptionMatcher(OptionMatcher WithPropMatcher, IMatcher UserPasswordPropMatcher, ISeqMatcher<IPgRoleOption> RoleOptionPropMatcher){
              this.WithPropMatcher = WithPropMatcher;
              this.UserPasswordPropMatcher = UserPasswordPropMatcher;
              this.RoleOptionPropMatcher = RoleOptionPropMatcher;
          }
          /// <summary>
          /// Properties are checked in declaration order, and the first one that fails ends the
          /// match. Later property matchers never run for that node.
          /// </summary>
          public override IMatchResult Match(ICompound compound)
          {
              if(compound is RSWithRoleOption c)
                  {
                     IMatchResult acc= new MatchResult(true);
                     IMatchResult bRes;

                     //Match against property: With
                     if(c.With.HasValue && WithPropMatcher.Specified)
                     {
                         bRes = WithPropMatcher.Matcher.MatchAtom(c.With.Value);
                     }
                     else if(!c.With.HasValue && !WithPropMatcher.Specified)
                     {
                         // Both sides absent counts as a success that adds nothing to the
                         // accumulated result.
                         bRes = new MatchResult(true);
                     }
                     else
                     {
                         // A value on one side only fails at once, before UserPassword and
                         // RoleOption are looked at.
                         return MatchResult.Fail;
                     }
                     if(!bRes.Success) return bRes;
                     acc = acc.Combine(bRes);

                     //Match against property: UserPassword
                     bRes = UserPasswordPropMatcher.MatchCompound(c.UserPassword);
                     if(!bRes.Success) return bRes;
                     acc = acc.Combine(bRes);

                     //Match against property: RoleOption
                     bRes = RoleOptionPropMatcher.Match(0,c.RoleOption);
                     if(!bRes.Success) return bRes;
                     acc = acc.Combine(bRes);

                  return acc;
                  }
              return MatchResult.Fail;
          }
          /// <summary>
          /// Produces every combination of property alternatives in depth-first order. With yields
          /// first, then UserPassword, then RoleOption. For example, 2 With results, 3 UserPassword
          /// results and 1 RoleOption result give 6 matches.
          /// </summary>
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult lastAcc= currBs;
              if(compound is RSWithRoleOption c)
              {
                  IEnumerable<IMatchResult> bWithResults;
                  // The same presence rule as in Match applies here, but the result sets are
                  // chosen before any enumeration starts.
                  if(c.With.HasValue && WithPropMatcher.Specified)
                  {
                      bWithResults = WithPropMatcher.Matcher.MultiMatchAtom(c.With.Value, lastAcc, ctxt);
                  }
                  else if(!c.With.HasValue && !WithPropMatcher.Specified)
                  {
                     // When both sides are absent, the current accumulated result passes through
                     // once unchanged, so the nested loops still run a single time.
                     bWithResults = MatchResult.SingleElementSequence(lastAcc);
                  }
                  else
                  {
                      // A one-sided value ends the sequence with no results, which is how "no
                      // match" is signalled here.
                      yield break;
                  }

                  foreach(var bWithRes in bWithResults)
                  {
                      // lastAcc is reassigned from the outer result before each inner call. Every
                      // inner enumeration therefore extends the right branch, even after deeper
                      // loops have overwritten lastAcc.
                      lastAcc= bWithRes;
                      //Match against property: With
                      foreach(var bUserPasswordRes in UserPasswordPropMatcher.MultiMatchCompound(c.UserPassword, lastAcc, ctxt))
                      {
                          lastAcc= bUserPasswordRes;
                          //Match against property: UserPassword
                          foreach(var bRoleOptionRes in RoleOptionPropMatcher.MultiMatch(0,c.RoleOption, lastAcc, ctxt))
                          {
                              lastAcc= bRoleOptionRes;
                              //Match against property: RoleOption
                              yield return lastAcc;
                          }
                      }
                  }
              }
          }
          /// <summary>
          /// Property patterns are joined with "&amp;" inside one "_: ( ... )" group, in the same
          /// order Match checks them. With no child text the output looks like "(RSWithRoleOption
          /// _: ((@`_.With` :)&amp;(@`_.UserPassword` :)&amp;(@`_.RoleOption` :)))".
          /// </summary>
          public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
          {
             builder.Append("(");
             builder.Append("RSWithRoleOption _");
             builder.Append(": (");
             builder.Append("(");
             builder.Append("@`_.With` :");
             // The OptionMatcher writes its own form here, whether or not a matcher is specified.
             WithPropMatcher.GenerateMatchinePattern(builder);
             builder.Append(")");
             builder.Append("&");
             builder.Append("(");
             builder.Append("@`_.UserPassword` :");
             UserPasswordPropMatcher.GenerateMatchinePattern(builder);
             builder.Append(")");
             builder.Append("&");
             builder.Append("(");
             builder.Append("@`_.RoleOption` :");
             RoleOptionPropMatcher.GenerateMatchinePattern(builder);
             builder.Append(")");
             builder.Append(")");
             builder.Append(")");
          }
      }
       /// <summary>
       /// RSAllKeywordExpr has no properties to check, so the type test alone decides the match.
       /// </summary>
       public class RSAllKeywordExprMatcher : BaseTypeMatcher
      {
          public RSAllKeywordExprMatcher()
          {
          }
          public override IMatchResult Match(ICompound compound)
          {
              if(compound is RSAllKeywordExpr c)
                  {
                     // The accumulated result is a plain success with nothing bound.
                     IMatchResult acc= new MatchResult(true);

                  return acc;
                  }
              return MatchResult.Fail;
          }
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult lastAcc= currBs;
              // Yields currBs exactly once, unchanged, for a matching node kind. Any other kind
              // yields nothing.
              if(compound is RSAllKeywordExpr c)
              {
                  yield return lastAcc;
              }
          }
          public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
          {
             // With no properties the pattern is only "(RSAllKeywordExpr _)", with no ": (" group.
             builder.Append("(");
             builder.Append("RSAllKeywordExpr _");
             builder.Append(")");
          }
      }
       /// <summary>
       /// Matches RSAnalyzeStatement on Analyze, AnalyzeOptions, TableColumn and AllOrPredicate, in
       /// that order. Analyze and AllOrPredicate are atoms, and the other two are sequences.
       /// </summary>
       public class RSAnalyzeStatementMatcher : BaseTypeMatcher
      {
          private IMatcher AnalyzePropMatcher;
          private ISeqMatcher<IPgAnalyzeOption> AnalyzeOptionsPropMatcher;
          private ISeqMatcher<IPgAnalyzeTableColumn> TableColumnPropMatcher;
          private IMatcher AllOrPredicatePropMatcher;
          public RSAnalyzeStatementMatcher(IMatcher AnalyzePropMatcher, ISeqMatcher<IPgAnalyzeOption> AnalyzeOptionsPropMatcher, ISeqMatcher<IPgAnalyzeTableColumn> TableColumnPropMatcher, IMatcher AllOrPredicatePropMatcher){
              this.AnalyzePropMatcher = AnalyzePropMatcher;
              this.AnalyzeOptionsPropMatcher = AnalyzeOptionsPropMatcher;
              this.TableColumnPropMatcher = TableColumnPropMatcher;
              this.AllOrPredicatePropMatcher = AllOrPredicatePropMatcher;
          }
          public override IMatchResult Match(ICompound compound)
          {
              if(compound is RSAnalyzeStatement c)
                  {
                     IMatchResult acc= new MatchResult(true);
                     IMatchResult bRes;

                     //Match against property: Analyze
                     bRes = AnalyzePropMatcher.MatchAtom(c.Analyze);
                     if(!bRes.Success) return bRes;
                     acc = acc.Combine(bRes);

                     //Match against property: AnalyzeOptions
                     bRes = AnalyzeOptionsPropMatcher.Match(0,c.AnalyzeOptions);
                     if(!bRes.Success) return bRes;
                     acc = acc.Combine(bRes);

                     //Match against property: TableColumn
                     bRes = TableColumnPropMatcher.Match(0,c.TableColumn);
                     if(!bRes.Success) return bRes;
                     acc = acc.Combine(bRes);

                     //Match against property: AllOrPredicate
                     bRes = AllOrPredicatePropMatcher.MatchAtom(c.AllOrPredicate);
                     if(!bRes.Success) return bRes;
                     acc = acc.Combine(bRes);

                  return acc;
                  }
              return MatchResult.Fail;
          }
          /// <summary>
          /// There are four nested levels, so the result count is the product of the alternatives
          /// at each level. Any level with zero results yields nothing for that branch.
          /// </summary>
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult lastAcc= currBs;
              if(compound is RSAnalyzeStatement c)
              {
                  foreach(var bAnalyzeRes in AnalyzePropMatcher.MultiMatchAtom(c.Analyze, lastAcc, ctxt))
                  {
                      lastAcc= bAnalyzeRes;
                      //Match against property: Analyze
                      foreach(var bAnalyzeOptionsRes in AnalyzeOptionsPropMatcher.MultiMatch(0,c.AnalyzeOptions, lastAcc, ctxt))
                      {
                          lastAcc= bAnalyzeOptionsRes;
                          //Match against property: AnalyzeOptions
                          foreach(var bTableColumnRes in TableColumnPropMatcher.MultiMatch(0,c.TableColumn, lastAcc, ctxt))
                          {
                              lastAcc= bTableColumnRes;
                              //Match against property: TableColumn
                              foreach(var bAllOrPredicateRes in AllOrPredicatePropMatcher.MultiMatchAtom(c.AllOrPredicate, lastAcc, ctxt))
                              {
                                  lastAcc= bAllOrPredicateRes;
                                  //Match against property: AllOrPredicate
                                  yield return lastAcc;
                              }
                          }
                      }
                  }
              }
          }
          public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
          {
             builder.Append("(");
             builder.Append("RSAnalyzeStatement _");
             // The four property groups are joined by "&" in the same order as the match. The
             // final two ")" close the property group and then the outer group.
             builder.Append(": (");
             builder.Append("(");
             builder.Append("@`_.Analyze` :");
             AnalyzePropMatcher.GenerateMatchinePattern(builder);
             builder.Append(")");
             builder.Append("&");
             builder.Append("(");
             builder.Append("@`_.AnalyzeOptions` :");
             AnalyzeOptionsPropMatcher.GenerateMatchinePattern(builder);
             builder.Append(")");
             builder.Append("&");
             builder.Append("(");
             builder.Append("@`_.TableColumn` :");
             TableColumnPropMatcher.GenerateMatchinePattern(builder);
             builder.Append(")");
             builder.Append("&");
             builder.Append("(");
             builder.Append("@`_.AllOrPredicate` :");
             AllOrPredicatePropMatcher.GenerateMatchinePattern(builder);
             builder.Append(")");
             builder.Append(")");
             builder.Append(")");
          }
      }
       public class RSApproximateCountFunctionMatcher : BaseTypeMatcher
      {
          private IMatcher ArgumentListPropMatcher;
          public RSApproximateCountFunctionMatcher(IMatcher ArgumentListPropMatcher){
              this.ArgumentListPropMatcher = ArgumentListPropMatcher;
          }
          /// <summary>
          /// ArgumentList is a compound, so it goes through MatchCompound rather than MatchAtom.
          /// </summary>
          public override IMatchResult Match(ICompound compound)
          {
              if(compound is RSApproximateCountFunction c)
                  {
                     IMatchResult acc= new MatchResult(true);
                     IMatchResult bRes;

                     //Match against property: ArgumentList
                     bRes = ArgumentListPropMatcher.MatchCompound(c.ArgumentList);
                     if(!bRes.Success) return bRes;
                     acc = acc.Combine(bRes);

                  return acc;
                  }
              return MatchResult.Fail;
          }
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult lastAcc= currBs;
              if(compound is RSApproximateCountFunction c)
              {
                  foreach(var bArgumentListRes in ArgumentListPropMatcher.MultiMatchCompound(c.ArgumentList, lastAcc, ctxt))
                  {
                      lastAcc= bArgumentListRes;
                      //Match against property: ArgumentList
                      yield return lastAcc;
                  }
              }
          }
          public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
          {
             builder.Append("(");
             builder.Append("RSApproximateCountFunction _");
             builder.Append(": (");
             builder.Append("(");
             builder.Append("@`_.ArgumentList` :");
             ArgumentListPropMatcher.GenerateMatchinePattern(builder);
             builder.Append(")");
             builder.Append(")");
             builder.Append(")");
          }
      }
       public class RSApproximatePercentileDiscFunctionMatcher : BaseTypeMatcher
      {
          private IMatcher PercentileDiscPropMatcher;
          public RSApproximatePercentileDiscFunctionMatcher(IMatcher PercentileDiscPropMatcher){
              this.PercentileDiscPropMatcher = PercentileDiscPropMatcher;
          }
          /// <summary>
          /// PercentileDisc is matched as a compound child node, so the whole subtree is checked by
          /// the child matcher.
          /// </summary>
          public override IMatchResult Match(ICompound compound)
          {
              if(compound is RSApproximatePercentileDiscFunction c)
                  {
                     IMatchResult acc= new MatchResult(true);
                     IMatchResult bRes;

                     //Match against property: PercentileDisc
                     bRes = PercentileDiscPropMatcher.MatchCompound(c.PercentileDisc);
                     if(!bRes.Success) return bRes;
                     acc = acc.Combine(bRes);

                  return acc;
                  }
              return MatchResult.Fail;
          }
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult lastAcc= currBs;
              if(compound is RSApproximatePercentileDiscFunction c)
              {
                  foreach(var bPercentileDiscRes in PercentileDiscPropMatcher.MultiMatchCompound(c.PercentileDisc, lastAcc, ctxt))
                  {
                      lastAcc= bPercentileDiscRes;
                      //Match against property: PercentileDisc
                      yield return lastAcc;
                  }
              }
          }
          public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
          {
             builder.Append("(");
             builder.Append("RSApproximatePercentileDiscFunction _");
             builder.Append(": (");
             builder.Append("(");
             builder.Append("@`_.PercentileDisc` :");
             PercentileDiscPropMatcher.GenerateMatchinePattern(builder);
             builder.Append(")");
             builder.Append(")");
             builder.Append(")");
          }
      }
       public class RSAtAttributeAliasMatcher : BaseTypeMatcher
      {
          private IMatcher AttributePropMatcher;
          public RSAtAttributeAliasMatcher(IMatcher AttributePropMatcher){
              this.AttributePropMatcher = AttributePropMatcher;
          }
          /// <summary>
          /// Succeeds only when the node is an RSAtAttributeAlias and its Attribute compound
          /// matches.
          /// </summary>
          public override IMatchResult Match(ICompound compound)
          {
              if(compound is RSAtAttributeAlias c)
                  {
                     IMatchResult acc= new MatchResult(true);
                     IMatchResult bRes;

                     //Match against property: Attribute
                     bRes = AttributePropMatcher.MatchCompound(c.Attribute);
                     if(!bRes.Success) return bRes;
                     acc = acc.Combine(bRes);

                  return acc;
                  }
              return MatchResult.Fail;
          }
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult lastAcc= currBs;
              if(compound is RSAtAttributeAlias c)
              {
                  foreach(var bAttributeRes in AttributePropMatcher.MultiMatchCompound(c.Attribute, lastAcc, ctxt))
                  {
                      lastAcc= bAttributeRes;
                      //Match against property: Attribute
                      yield return lastAcc;
                  }
              }
          }
          public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
          {
             builder.Append("(");
             builder.Append("RSAtAttributeAlias _");
             builder.Append(": (");
             builder.Append("(");
             builder.Append("@`_.Attribute` :");
             AttributePropMatcher.GenerateMatchinePattern(builder);
             builder.Append(")");
             builder.Append(")");
             builder.Append(")");
          }
      }
       public class RSBackUpOptionMatcher : BaseTypeMatcher
      {
          private IMatcher YesOrNoPropMatcher;
          public RSBackUpOptionMatcher(IMatcher YesOrNoPropMatcher){
              this.YesOrNoPropMatcher = YesOrNoPropMatcher;
          }
          /// <summary>
          /// YesOrNo is an atom, so it is matched with MatchAtom.
          /// </summary>
          public override IMatchResult Match(ICompound compound)
          {
              if(compound is RSBackUpOption c)
                  {
                     IMatchResult acc= new MatchResult(true);
                     IMatchResult bRes;

                     //Match against property: YesOrNo
                     bRes = YesOrNoPropMatcher.MatchAtom(c.YesOrNo);
                     if(!bRes.Success) return bRes;
                     acc = acc.Combine(bRes);

                  return acc;
                  }
              return MatchResult.Fail;
          }
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult lastAcc= currBs;
              if(compound is RSBackUpOption c)
              {
                  foreach(var bYesOrNoRes in YesOrNoPropMatcher.MultiMatchAtom(c.YesOrNo, lastAcc, ctxt))
                  {
                      lastAcc= bYesOrNoRes;
                      //Match against property: YesOrNo
                      yield return lastAcc;
                  }
              }
          }
          public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
          {
             builder.Append("(");
             builder.Append("RSBackUpOption _");
             builder.Append(": (");
             builder.Append("(");
             builder.Append("@`_.YesOrNo` :");
             YesOrNoPropMatcher.GenerateMatchinePattern(builder);
             builder.Append(")");
             builder.Append(")");
             builder.Append(")");
          }
      }
       public class RSCancelCommandMatcher : BaseTypeMatcher
      {
          private IMatcher ProcessIdPropMatcher;
          private OptionMatcher MessagePropMatcher;
          public RSCancelCommandMatcher(IMatcher ProcessIdPropMatcher, OptionMatcher MessagePropMatcher){
              this.ProcessIdPropMatcher = ProcessIdPropMatcher;
              this.MessagePropMatcher = MessagePropMatcher;
          }
          /// <summary>
          /// ProcessId must match before the optional Message is considered.
          /// </summary>
          public override IMatchResult Match(ICompound compound)
          {
              if(compound is RSCancelCommand c)
                  {
                     IMatchResult acc= new MatchResult(true);
                     IMatchResult bRes;

                     //Match against property: ProcessId
                     bRes = ProcessIdPropMatcher.MatchAtom(c.ProcessId);
                     if(!bRes.Success) return bRes;
                     acc = acc.Combine(bRes);

                     //Match against property: Message
                     if(c.Message.HasValue && MessagePropMatcher.Specified)
                     {
                         bRes = MessagePropMatcher.Matcher.MatchAtom(c.Message.Value);
                     }
                     else if(!c.Message.HasValue && !MessagePropMatcher.Specified)
                     {
                         bRes = new MatchResult(true);
                     }
                     else
                     {
                         // A Message on one side only fails the whole node, even though ProcessId
                         // already matched.
                         return MatchResult.Fail;
                     }
                     if(!bRes.Success) return bRes;
                     acc = acc.Combine(bRes);

                  return acc;
                  }
              return MatchResult.Fail;
          }
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult lastAcc= currBs;
              if(compound is RSCancelCommand c)
              {
                  // For each ProcessId alternative the Message decision is made again, but its
                  // outcome depends only on the node and the pattern. So a one-sided Message ends
                  // the sequence on the first ProcessId result.
                  foreach(var bProcessIdRes in ProcessIdPropMatcher.MultiMatchAtom(c.ProcessId, lastAcc, ctxt))
                  {
                      lastAcc= bProcessIdRes;
                      //Match against property: ProcessId
                      IEnumerable<IMatchResult> bMessageResults;
                      if(c.Message.HasValue && MessagePropMatcher.Specified)
                      {
                          bMessageResults = MessagePropMatcher.Matcher.MultiMatchAtom(c.Message.Value, lastAcc, ctxt);
                      }
                      else if(!c.Message.HasValue && !MessagePropMatcher.Specified)
                      {
                         // When neither side has a Message, each ProcessId result passes through
                         // once unchanged.
                         bMessageResults = MatchResult.SingleElementSequence(lastAcc);
                      }
                      else
                      {
                          // yield break ends the whole iterator, not just this ProcessId branch,
                          // so no later ProcessId alternatives are tried.
                          yield break;
                      }

                      foreach(var bMessageRes in bMessageResults)
                      {
                          lastAcc= bMessageRes;
                          //Match against property: Message
                          yield return lastAcc;
                      }
                  }
              }
          }
          public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
          {
             builder.Append("(");
             builder.Append("RSCancelCommand _");
             builder.Append(": (");
             builder.Append("(");
             builder.Append("@`_.ProcessId` :");
             ProcessIdPropMatcher.GenerateMatchinePattern(builder);
             builder.Append(")");
             builder.Append("&");
             builder.Append("(");
             // The Message group is written even when no matcher is specified. The OptionMatcher
             // decides its own text.
             builder.Append("@`_.Message` :");
             MessagePropMatcher.GenerateMatchinePattern(builder);
             builder.Append(")");
             builder.Append(")");
             builder.Append(")");
          }
      }
       public partial class RSContinueOrExitHandlerMatcher : BaseTypeMatcher
      {
          private IMatcher ContinueExitHandlerPropMatcher;
          public RSContinueOrExitHandlerMatcher(IMatcher ContinueExitHandlerPropMatcher){
              this.ContinueExitHandlerPropMatcher = ContinueExitHandlerPropMatcher;
          }
          /// <summary>
          /// Succeeds only for an RSContinueOrExitHandler whose ContinueExitHandler atom matches.
          /// Any other node kind gives MatchResult.Fail.
          /// </summary>
          public override IMatchResult Match(ICompound compound)
          {
              if(compound is RSContinueOrExitHandler c)
                  {
                     IMatchResult acc= new MatchResult(true);
                     IMatchResult bRes;

                     //Match against property: ContinueExitHandler
                     bRes = ContinueExitHandlerPropMatcher.MatchAtom(c.ContinueExitHandler);
                     if(!bRes.Success) return bRes;
                     acc = acc.Combine(bRes);

                  return acc;
                  }
              return MatchResult.Fail;
          }
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult lastAcc= currBs;
              if(compound is RSContinueOrExitHandler c)
              {
                  // Each ContinueExitHandler alternative yields one result built on currBs.
                  foreach(var bContinueExitHandlerRes in ContinueExitHandlerPropMatcher.MultiMatchAtom(c.ContinueExitHandler, lastAcc, ctxt))
                  {
                      lastAcc= bContinueExitHandlerRes;
                      //Match against property: ContinueExitHandler
                      yield return lastAcc;
                  }
              }
          }
      }
    }
}

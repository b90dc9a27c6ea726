/*
 * Matchers that test whether a syntax-tree node of one specific type fits a pattern made of
 * per-property sub-matchers, and that write that pattern as readable text. A matcher first checks
 * the node's runtime type and then its properties in a fixed order. Match stops at the first
 * failing property and otherwise merges the property results with Combine. MultiMatchCompound
 * lazily yields every result, and each property's result becomes the starting state for the next
 * property. An optional property uses an OptionMatcher whose Specified flag must agree with
 * whether the node has a value, and an alternative uses a ChoiceMatcher whose Kind must equal the
 * node's Kind, 1 or 2.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast.AMG
{   
    /// <summary>
    /// Represents the matcher factory processor
    /// </summary>
   public abstract partial class MatcherProcessor: BaseMatcherProcessor
   {
      public partial class TdQueryCaptureWithMatcher : BaseTypeMatcher
      {
         /// <summary>
         /// Yields one result for each way the Options sequence matches, with the sequence matcher
         /// starting at position 0 and the incoming state currBs; a node of any other type yields
         /// nothing. The enumeration is lazy, so the sub-matcher runs only as the caller iterates.
         /// </summary>
         public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
         {
            IMatchResult r1 = currBs;
            if (compound is TdQueryCaptureWith __)
            {
               foreach (IMatchResult r2 in OptionsPropMatcher.MultiMatch(0, __.Options, r1, ctxt))
               {
                  // With only one property, each result becomes the current state and goes
                  // straight out to the caller.
                  r1 = r2;
                  yield return r1;
               }
            }

         }
         /// <summary>
         /// Writes a readable pattern of the form (TdQueryCaptureWith _: ((@`__.Options`
         /// :&lt;options pattern&gt;))). The nested matcher writes its own text in place.
         /// </summary>
         public override void GenerateMatchinePattern(StringBuilder builder)
         {
            builder.Append("(");
            builder.Append("TdQueryCaptureWith _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`__.Options` :");
            OptionsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
         }
      }
      /// <summary>
      /// Matches a TdQueryLoggingLimit node by its required Condition1 and then its optional
      /// Condition2; in MultiMatchCompound, each Condition1 result sets the state in which
      /// Condition2 is matched.
      /// </summary>
      public class TdQueryLoggingLimitMatcher : BaseTypeMatcher
      {
         private  IMatcher Condition1PropMatcher;
         /// <summary>
         /// Its Specified flag says whether the pattern expects Condition2 to be present; its
         /// Matcher is used only when both the pattern and the node have a value.
         /// </summary>
         private  OptionMatcher Condition2PropMatcher;
         public TdQueryLoggingLimitMatcher(IMatcher Condition1PropMatcher, OptionMatcher Condition2PropMatcher)
         {
            this.Condition1PropMatcher = Condition1PropMatcher;
            this.Condition2PropMatcher = Condition2PropMatcher;
         }
         /// <summary>
         /// Returns MatchResult.Fail for a node of another type, the first failing sub-result
         /// unchanged, or, when every property matches, the successes merged with Combine onto a
         /// plain success.
         /// </summary>
         public override IMatchResult Match(ICompound compound)
         {
            IMatchResult _ret;
            if (compound is TdQueryLoggingLimit __)
            {
               IMatchResult r;
               // Starting from a plain success lets each property's result be merged in the same
               // way.
               _ret = new MatchResult(true);
               r = Condition1PropMatcher.MatchCompound(__.Condition1);
               if (!r.Success)
               {
                  // Returning the sub-result itself, rather than Fail, keeps what the sub-matcher
                  // reported, and Condition2 is then not examined.
                  return r;
               }
               _ret = _ret.Combine(r);
               // Presence must agree. If the node has a value and the pattern is Specified, the
               // value is matched; if neither has one, the result is a success; one without the
               // other fails. For example, a node with Condition2 set fails against an unspecified
               // pattern even though Condition1 matched.
               if (__.Condition2.HasValue && Condition2PropMatcher.Specified)
               {
                  r = Condition2PropMatcher.Matcher.MatchCompound(__.Condition2.Value);
               }
               else if (!__.Condition2.HasValue && !Condition2PropMatcher.Specified)
               {
                  r = new MatchResult(true);
               }
               else
               {
                  r = MatchResult.Fail;
               }
               if (!r.Success)
               {
                  return r;
               }
               _ret = _ret.Combine(r);
            }
            else
            {
               _ret = (MatchResult.Fail);
            }

            return _ret;
         }
         /// <summary>
         /// Backtracking form that works depth first. For each Condition1 result, threaded from
         /// currBs, it yields every Condition2 result matched in that state. For example, two
         /// Condition1 results that each allow three Condition2 results give six results, in that
         /// order.
         /// </summary>
         public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
         {
            // r starts as currBs and is reassigned at each level, so each nested call receives the
            // most recent result as its state.
            IMatchResult r = currBs;
            if (compound is TdQueryLoggingLimit __)
            {
               foreach (IMatchResult r2 in Condition1PropMatcher.MultiMatchCompound(__.Condition1, r, ctxt))
               {
                  IEnumerable<IMatchResult> _match;
                  r = r2;
                  if (__.Condition2.HasValue && Condition2PropMatcher.Specified)
                  {
                     _match = Condition2PropMatcher.Matcher.MultiMatchCompound(__.Condition2.Value, r, ctxt);
                  }
                  else if (!__.Condition2.HasValue && !Condition2PropMatcher.Specified)
                  {
                     // When Condition2 is absent on both sides, the Condition1 state passes
                     // through unchanged as a one-element sequence, so the inner loop still yields
                     // once.
                     _match = (MatchResult.SingleElementSequence(r));
                  }
                  else
                  {
                     // The presence test does not depend on the Condition1 result, so a mismatch
                     // would repeat on every pass; leaving the loop ends the sequence with no
                     // further results.
                     break;
                  }

                  foreach (IMatchResult r3 in _match)
                  {
                     r = r3;
                     yield return r;
                  }

               }
            }

         }
         /// <summary>
         /// Each property becomes (@`__.Name` :&lt;sub-pattern&gt;), and properties are joined with
         /// "&amp;". For example, the result is (TdQueryLoggingLimit _: ((@`__.Condition1`
         /// :A)&amp;(@`__.Condition2` :B))).
         /// </summary>
         public override void GenerateMatchinePattern(StringBuilder builder)
         {
            builder.Append("(");
            builder.Append("TdQueryLoggingLimit _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`__.Condition1` :");
            Condition1PropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`__.Condition2` :");
            Condition2PropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
         }
      }
      /// <summary>
      /// Matches a TdQueryLoggingMode node through its one required AssignNumber property.
      /// </summary>
      public class TdQueryLoggingModeMatcher : BaseTypeMatcher
      {
         private  IMatcher AssignNumberPropMatcher;
         public TdQueryLoggingModeMatcher(IMatcher AssignNumberPropMatcher)
         {
            this.AssignNumberPropMatcher = AssignNumberPropMatcher;
         }
         /// <summary>
         /// With a single property, the result is Fail for a wrong node type, the failing
         /// AssignNumber result itself, or that success merged with Combine onto a plain success.
         /// </summary>
         public override IMatchResult Match(ICompound compound)
         {
            IMatchResult _ret;
            if (compound is TdQueryLoggingMode __)
            {
               IMatchResult r;
               _ret = new MatchResult(true);
               r = AssignNumberPropMatcher.MatchCompound(__.AssignNumber);
               if (!r.Success)
               {
                  return r;
               }
               _ret = _ret.Combine(r);
            }
            else
            {
               _ret = (MatchResult.Fail);
            }

            return _ret;
         }
         /// <summary>
         /// Yields each AssignNumber result as it arrives, threaded from currBs; a node of another
         /// type yields nothing.
         /// </summary>
         public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
         {
            IMatchResult r = currBs;
            if (compound is TdQueryLoggingMode __)
            {
               foreach (IMatchResult r2 in AssignNumberPropMatcher.MultiMatchCompound(__.AssignNumber, r, ctxt))
               {
                  r = r2;
                  yield return r;
               }
            }

         }
         /// <summary>
         /// Writes, for example, (TdQueryLoggingMode _: ((@`__.AssignNumber` :X))), where X is the
         /// text the AssignNumber matcher writes in place.
         /// </summary>
         public override void GenerateMatchinePattern(StringBuilder builder)
         {
            builder.Append("(");
            builder.Append("TdQueryLoggingMode _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`__.AssignNumber` :");
            AssignNumberPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
         }
      }
      /// <summary>
      /// Matches a TdQueryLoggingOnAllUser node by the two-way alternative AllOrUserName and then
      /// the optional Account.
      /// </summary>
      public class TdQueryLoggingOnAllUserMatcher : BaseTypeMatcher
      {
         /// <summary>
         /// Its Kind selects the alternative the pattern accepts: with 1, Value1 is matched as an
         /// atom, and with 2, Value2 is matched as a compound.
         /// </summary>
         private  ChoiceMatcher AllOrUserNamePropMatcher;
         private  OptionMatcher AccountPropMatcher;
         public TdQueryLoggingOnAllUserMatcher(ChoiceMatcher AllOrUserNamePropMatcher, OptionMatcher AccountPropMatcher)
         {
            this.AllOrUserNamePropMatcher = AllOrUserNamePropMatcher;
            this.AccountPropMatcher = AccountPropMatcher;
         }
         public override IMatchResult Match(ICompound compound)
         {
            IMatchResult _ret;
            if (compound is TdQueryLoggingOnAllUser __)
            {
               IMatchResult r;
               _ret = new MatchResult(true);
               // The node must hold the same alternative as the pattern before any value is
               // examined. For example, a node of Kind 2 against a pattern of Kind 1 fails here.
               if (__.AllOrUserName.Kind == AllOrUserNamePropMatcher.Kind)
               {
                  if (__.AllOrUserName.Kind == 1)
                  {
                     // Value1 goes to MatchAtom rather than MatchCompound, unlike Value2.
                     r = AllOrUserNamePropMatcher.Matcher.MatchAtom(__.AllOrUserName.Value1);
                  }
                  else if (__.AllOrUserName.Kind == 2)
                  {
                     r = AllOrUserNamePropMatcher.Matcher.MatchCompound(__.AllOrUserName.Value2);
                  }
                  else
                  {
                     // The Kind agrees with the pattern but is neither 1 nor 2, so there is no
                     // value to match.
                     r = MatchResult.Fail;
                  }
               }
               else
               {
                  r = MatchResult.Fail;
               }
               if (!r.Success)
               {
                  return r;
               }
               _ret = _ret.Combine(r);
               // Account follows the same presence rule as other optional properties: both present
               // means the value is matched, both absent is a success, and a mismatch fails.
               if (__.Account.HasValue && AccountPropMatcher.Specified)
               {
                  r = AccountPropMatcher.Matcher.MatchCompound(__.Account.Value);
               }
               else if (!__.Account.HasValue && !AccountPropMatcher.Specified)
               {
                  r = new MatchResult(true);
               }
               else
               {
                  r = MatchResult.Fail;
               }
               if (!r.Success)
               {
                  return r;
               }
               _ret = _ret.Combine(r);
            }
            else
            {
               _ret = (MatchResult.Fail);
            }

            return _ret;
         }
         /// <summary>
         /// Each result of the chosen alternative, threaded from currBs, becomes the state in which
         /// Account is matched, and every Account result is yielded in turn.
         /// </summary>
         public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
         {
            IMatchResult r = currBs;
            if (compound is TdQueryLoggingOnAllUser __)
            {
               if (__.AllOrUserName.Kind == AllOrUserNamePropMatcher.Kind)
               {
                  IEnumerable<IMatchResult> _match;
                  if (__.AllOrUserName.Kind == 1)
                  {
                     _match = AllOrUserNamePropMatcher.Matcher.MultiMatchAtom(__.AllOrUserName.Value1, r, ctxt);
                  }
                  else
                  {
                     // A Kind outside 1 and 2 gives no way to match, so the enumeration ends with
                     // nothing.
                     if (__.AllOrUserName.Kind != 2)
                     {
                        yield break;
                     }

                     _match = AllOrUserNamePropMatcher.Matcher.MultiMatchCompound(__.AllOrUserName.Value2, r, ctxt);
                  }

                  foreach (IMatchResult r2 in _match)
                  {
                     r = r2;
                     IEnumerable<IMatchResult> _match_1;
                     if (__.Account.HasValue && AccountPropMatcher.Specified)
                     {
                        _match_1 = AccountPropMatcher.Matcher.MultiMatchCompound(__.Account.Value, r, ctxt);
                     }
                     else if (!__.Account.HasValue && !AccountPropMatcher.Specified)
                     {
                        // When neither side has an Account, the state passes through once
                        // unchanged.
                        _match_1 = (MatchResult.SingleElementSequence(r));
                     }
                     else
                     {
                        // Account presence is fixed for a given node and pattern, so a mismatch
                        // would fail for every AllOrUserName result; leaving the loop yields
                        // nothing further.
                        break;
                     }

                     foreach (IMatchResult r3 in _match_1)
                     {
                        r = r3;
                        yield return r;
                     }

                  }
               }
            }

         }
         /// <summary>
         /// Writes the two properties joined by &amp;, and the ChoiceMatcher and OptionMatcher
         /// write their own text inside the parentheses.
         /// </summary>
         public override void GenerateMatchinePattern(StringBuilder builder)
         {
            builder.Append("(");
            builder.Append("TdQueryLoggingOnAllUser _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`__.AllOrUserName` :");
            AllOrUserNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`__.Account` :");
            AccountPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
         }
      }
      /// <summary>
      /// Matches a TdQueryLoggingOnAllUserAccount node by its single two-way alternative
      /// UserAccounts.
      /// </summary>
      public class TdQueryLoggingOnAllUserAccountMatcher : BaseTypeMatcher
      {
         private  ChoiceMatcher UserAccountsPropMatcher;
         public TdQueryLoggingOnAllUserAccountMatcher(ChoiceMatcher UserAccountsPropMatcher)
         {
            this.UserAccountsPropMatcher = UserAccountsPropMatcher;
         }
         public override IMatchResult Match(ICompound compound)
         {
            IMatchResult _ret;
            if (compound is TdQueryLoggingOnAllUserAccount __)
            {
               IMatchResult r;
               _ret = new MatchResult(true);
               // Both alternatives are compounds, so Kind 1 and Kind 2 differ only in which value
               // is passed to MatchCompound; the node's Kind must still equal the pattern's.
               if (__.UserAccounts.Kind == UserAccountsPropMatcher.Kind)
               {
                  if (__.UserAccounts.Kind == 1)
                  {
                     r = UserAccountsPropMatcher.Matcher.MatchCompound(__.UserAccounts.Value1);
                  }
                  else if (__.UserAccounts.Kind == 2)
                  {
                     r = UserAccountsPropMatcher.Matcher.MatchCompound(__.UserAccounts.Value2);
                  }
                  else
                  {
                     r = MatchResult.Fail;
                  }
               }
               else
               {
                  r = MatchResult.Fail;
               }
               if (!r.Success)
               {
                  return r;
               }
               _ret = _ret.Combine(r);
            }
            else
            {
               _ret = (MatchResult.Fail);
            }

            return _ret;
         }
         /// <summary>
         /// Yields every result of the selected alternative, starting from currBs. A Kind mismatch,
         /// a Kind other than 1 or 2, or another node type yields nothing.
         /// </summary>
         public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
         {
            IMatchResult r = currBs;
            if (compound is TdQueryLoggingOnAllUserAccount __)
            {
               if (__.UserAccounts.Kind == UserAccountsPropMatcher.Kind)
               {
                  IEnumerable<IMatchResult> _match;
                  if (__.UserAccounts.Kind == 1)
                  {
                     _match = UserAccountsPropMatcher.Matcher.MultiMatchCompound(__.UserAccounts.Value1, r, ctxt);
                  }
                  else
                  {
                     if (__.UserAccounts.Kind != 2)
                     {
                        yield break;
                     }

                     _match = UserAccountsPropMatcher.Matcher.MultiMatchCompound(__.UserAccounts.Value2, r, ctxt);
                  }

                  foreach (IMatchResult r2 in _match)
                  {
                     r = r2;
                     yield return r;
                  }

               }
            }

         }
         /// <summary>
         /// Writes (TdQueryLoggingOnAllUserAccount _: ((@`__.UserAccounts` :X))), where X is
         /// written by the ChoiceMatcher.
         /// </summary>
         public override void GenerateMatchinePattern(StringBuilder builder)
         {
            builder.Append("(");
            builder.Append("TdQueryLoggingOnAllUserAccount _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`__.UserAccounts` :");
            UserAccountsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
         }
      }
      /// <summary>
      /// Matches a TdQueryLoggingOnApplName node by its two-way alternative ApplicationNames, with
      /// the same Kind rule as the UserAccounts matcher.
      /// </summary>
      public class TdQueryLoggingOnApplNameMatcher : BaseTypeMatcher
      {
         private  ChoiceMatcher ApplicationNamesPropMatcher;
         public TdQueryLoggingOnApplNameMatcher(ChoiceMatcher ApplicationNamesPropMatcher)
         {
            this.ApplicationNamesPropMatcher = ApplicationNamesPropMatcher;
         }
         public override IMatchResult Match(ICompound compound)
         {
            IMatchResult _ret;
            if (compound is TdQueryLoggingOnApplName __)
            {
               IMatchResult r;
               _ret = new MatchResult(true);
               // The node and pattern must agree on the alternative. Kind 1 checks Value1 and Kind
               // 2 checks Value2, both as compounds, and any other Kind fails.
               if (__.ApplicationNames.Kind == ApplicationNamesPropMatcher.Kind)
               {
                  if (__.ApplicationNames.Kind == 1)
                  {
                     r = ApplicationNamesPropMatcher.Matcher.MatchCompound(__.ApplicationNames.Value1);
                  }
                  else if (__.ApplicationNames.Kind == 2)
                  {
                     r = ApplicationNamesPropMatcher.Matcher.MatchCompound(__.ApplicationNames.Value2);
                  }
                  else
                  {
                     r = MatchResult.Fail;
                  }
               }
               else
               {
                  r = MatchResult.Fail;
               }
               if (!r.Success)
               {
                  return r;
               }
               _ret = _ret.Combine(r);
            }
            else
            {
               _ret = (MatchResult.Fail);
            }

            return _ret;
         }
         /// <summary>
         /// Lazily yields each result of the selected alternative, threaded from currBs; nothing is
         /// yielded on a Kind mismatch or for another node type.
         /// </summary>
         public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
         {
            IMatchResult r = currBs;
            if (compound is TdQueryLoggingOnApplName __)
            {
               if (__.ApplicationNames.Kind == ApplicationNamesPropMatcher.Kind)
               {
                  IEnumerable<IMatchResult> _match;
                  if (__.ApplicationNames.Kind == 1)
                  {
                     _match = ApplicationNamesPropMatcher.Matcher.MultiMatchCompound(__.ApplicationNames.Value1, r, ctxt);
                  }
                  else
                  {
                     if (__.ApplicationNames.Kind != 2)
                     {
                        yield break;
                     }

                     _match = ApplicationNamesPropMatcher.Matcher.MultiMatchCompound(__.ApplicationNames.Value2, r, ctxt);
                  }

                  foreach (IMatchResult r2 in _match)
                  {
                     r = r2;
                     yield return r;
                  }

               }
            }

         }
         public override void GenerateMatchinePattern(StringBuilder builder)
         {
            builder.Append("(");
            builder.Append("TdQueryLoggingOnApplName _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`__.ApplicationNames` :");
            ApplicationNamesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
         }
      }
      /// <summary>
      /// Matches a TdQueryLoggingOnUserOrDatabase node by its sequence of SqlName values, using a
      /// sequence matcher.
      /// </summary>
      public class TdQueryLoggingOnUserOrDatabaseMatcher : BaseTypeMatcher
      {
         private  ISeqMatcher<SqlName> UserOrDabataseNamesPropMatcher;
         public TdQueryLoggingOnUserOrDatabaseMatcher(ISeqMatcher<SqlName> UserOrDabataseNamesPropMatcher)
         {
            this.UserOrDabataseNamesPropMatcher = UserOrDabataseNamesPropMatcher;
         }
         public override IMatchResult Match(ICompound compound)
         {
            IMatchResult _ret;
            if (compound is TdQueryLoggingOnUserOrDatabase __)
            {
               IMatchResult r;
               _ret = new MatchResult(true);
               // The sequence matcher starts at position 0 of UserOrDabataseNames. Its result is
               // returned as is on failure, or merged onto a plain success.
               r = UserOrDabataseNamesPropMatcher.Match(0, __.UserOrDabataseNames);
               if (!r.Success)
               {
                  return r;
               }
               _ret = _ret.Combine(r);
            }
            else
            {
               _ret = (MatchResult.Fail);
            }

            return _ret;
         }
         public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
         {
            IMatchResult r = currBs;
            if (compound is TdQueryLoggingOnUserOrDatabase __)
            {
               // Each way the sequence matcher fits the names from position 0 is yielded, with
               // currBs as the starting state.
               foreach (IMatchResult r2 in UserOrDabataseNamesPropMatcher.MultiMatch(0, __.UserOrDabataseNames, r, ctxt))
               {
                  r = r2;
                  yield return r;
               }
            }

         }
         public override void GenerateMatchinePattern(StringBuilder builder)
         {
            builder.Append("(");
            builder.Append("TdQueryLoggingOnUserOrDatabase _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`__.UserOrDabataseNames` :");
            UserOrDabataseNamesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
         }
      }
      /// <summary>
      /// Matches a TdReplaceQueryLogging node by the optional WithOptions, Mode and Limit and the
      /// required On, checked in that order by both matching methods.
      /// </summary>
      public class TdReplaceQueryLoggingMatcher : BaseTypeMatcher
      {
         /// <summary>
         /// The Specified flag of each OptionMatcher must agree with whether the node's matching
         /// property has a value.
         /// </summary>
         private  OptionMatcher WithOptionsPropMatcher;
         private  OptionMatcher ModePropMatcher;
         private  OptionMatcher LimitPropMatcher;
         /// <summary>
         /// On has a plain matcher because that property is always matched, never skipped.
         /// </summary>
         private  IMatcher OnPropMatcher;
         public TdReplaceQueryLoggingMatcher(OptionMatcher WithOptionsPropMatcher, OptionMatcher ModePropMatcher, OptionMatcher LimitPropMatcher, IMatcher OnPropMatcher)
         {
            this.WithOptionsPropMatcher = WithOptionsPropMatcher;
            this.ModePropMatcher = ModePropMatcher;
            this.LimitPropMatcher = LimitPropMatcher;
            this.OnPropMatcher = OnPropMatcher;
         }
         /// <summary>
         /// Stops at the first property that fails and returns that result. For example, if
         /// WithOptions and Mode match but the node has a Limit while the pattern leaves it
         /// unspecified, the return is MatchResult.Fail and On is never checked.
         /// </summary>
         public override IMatchResult Match(ICompound compound)
         {
            IMatchResult _ret;
            if (compound is TdReplaceQueryLogging __)
            {
               IMatchResult r;
               _ret = new MatchResult(true);
               if (__.WithOptions.HasValue && WithOptionsPropMatcher.Specified)
               {
                  r = WithOptionsPropMatcher.Matcher.MatchCompound(__.WithOptions.Value);
               }
               else if (!__.WithOptions.HasValue && !WithOptionsPropMatcher.Specified)
               {
                  r = new MatchResult(true);
               }
               else
               {
                  r = MatchResult.Fail;
               }
               if (!r.Success)
               {
                  return r;
               }
               _ret = _ret.Combine(r);
               if (__.Mode.HasValue && ModePropMatcher.Specified)
               {
                  r = ModePropMatcher.Matcher.MatchCompound(__.Mode.Value);
               }
               else if (!__.Mode.HasValue && !ModePropMatcher.Specified)
               {
                  r = new MatchResult(true);
               }
               else
               {
                  r = MatchResult.Fail;
               }
               if (!r.Success)
               {
                  return r;
               }
               _ret = _ret.Combine(r);
               if (__.Limit.HasValue && LimitPropMatcher.Specified)
               {
                  r = LimitPropMatcher.Matcher.MatchCompound(__.Limit.Value);
               }
               else if (!__.Limit.HasValue && !LimitPropMatcher.Specified)
               {
                  r = new MatchResult(true);
               }
               else
               {
                  r = MatchResult.Fail;
               }
               if (!r.Success)
               {
                  return r;
               }
               _ret = _ret.Combine(r);
               r = OnPropMatcher.MatchCompound(__.On);
               if (!r.Success)
               {
                  return r;
               }
               _ret = _ret.Combine(r);
            }
            else
            {
               _ret = (MatchResult.Fail);
            }

            return _ret;
         }
         /// <summary>
         /// The nested loops form a depth-first search. Each WithOptions result is the state for
         /// Mode, each Mode result is the state for Limit, and each Limit result is the state for
         /// On, so only On's results reach the caller, one per full combination.
         /// </summary>
         public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
         {
            IMatchResult r2 = currBs;
            if (compound is TdReplaceQueryLogging __)
            {
               IEnumerable<IMatchResult> _match;
               if (__.WithOptions.HasValue && WithOptionsPropMatcher.Specified)
               {
                  _match = WithOptionsPropMatcher.Matcher.MultiMatchCompound(__.WithOptions.Value, r2, ctxt);
               }
               else
               {
                  // Exactly one side has WithOptions, so no combination can match and the sequence
                  // is empty.
                  if (__.WithOptions.HasValue || WithOptionsPropMatcher.Specified)
                  {
                     yield break;
                  }

                  _match = (MatchResult.SingleElementSequence(r2));
               }

               foreach (IMatchResult r3 in _match)
               {
                  r2 = r3;
                  IEnumerable<IMatchResult> _match_1;
                  if (__.Mode.HasValue && ModePropMatcher.Specified)
                  {
                     _match_1 = ModePropMatcher.Matcher.MultiMatchCompound(__.Mode.Value, r2, ctxt);
                  }
                  else if (!__.Mode.HasValue && !ModePropMatcher.Specified)
                  {
                     _match_1 = (MatchResult.SingleElementSequence(r2));
                  }
                  else
                  {
                     // Mode presence does not change between passes, so a mismatch here ends the
                     // search.
                     break;
                  }

                  foreach (IMatchResult r4 in _match_1)
                  {
                     r2 = r4;
                     IEnumerable<IMatchResult> _match_2;
                     if (__.Limit.HasValue && LimitPropMatcher.Specified)
                     {
                        _match_2 = LimitPropMatcher.Matcher.MultiMatchCompound(__.Limit.Value, r2, ctxt);
                     }
                     else if (!__.Limit.HasValue && !LimitPropMatcher.Specified)
                     {
                        _match_2 = (MatchResult.SingleElementSequence(r2));
                     }
                     else
                     {
                        // Ends the whole enumeration, outer loops included. Limit presence is the
                        // same for every earlier combination, so none of them could succeed.
                        yield break;
                     }

                     foreach (IMatchResult r5 in _match_2)
                     {
                        r2 = r5;
                        // On is required, so its matcher always runs here, in the state that
                        // carries the results of the three optional properties.
                        foreach (IMatchResult r3_2 in OnPropMatcher.MultiMatchCompound(__.On, r2, ctxt))
                        {
                           r2 = r3_2;
                           yield return r2;
                        }

                     }
                  }
               }
            }

         }
         /// <summary>
         /// Writes the four properties in match order, joined by &amp;, for example
         /// (TdReplaceQueryLogging _: ((@`__.WithOptions` :A)&amp;(@`__.Mode` :B)&amp;(@`__.Limit`
         /// :C)&amp;(@`__.On` :D))).
         /// </summary>
         public override void GenerateMatchinePattern(StringBuilder builder)
         {
            builder.Append("(");
            builder.Append("TdReplaceQueryLogging _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`__.WithOptions` :");
            WithOptionsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`__.Mode` :");
            ModePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`__.Limit` :");
            LimitPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`__.On` :");
            OnPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
         }
      }
      public partial class TdShowQueryLoggingMatcher : BaseTypeMatcher
      {
         private  IMatcher OnPropMatcher;
      }
   }
}

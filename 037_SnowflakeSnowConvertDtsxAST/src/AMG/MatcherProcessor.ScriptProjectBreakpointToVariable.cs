/*
 * Type-specific pattern matchers for DTSX nodes: a script project breakpoint, a script project
 * item, one selected log provider and a list of selected log providers, plus the fields of a
 * variable matcher. Each matcher supports three operations. Match first checks the runtime node
 * type, then checks each property in a fixed order and combines the per-property results, stopping
 * at the first failure. MultiMatchCompound lazily yields every binding state produced by passing a
 * state through the property sub-matchers in that same order. GenerateMatchinePattern writes the
 * equivalent textual pattern into a StringBuilder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
   public abstract partial class MatcherProcessor : BaseMatcherProcessor
   {
      #region Pattern Matchers

      public partial class DtsxScriptProjectBreakpointMatcher : BaseTypeMatcher
      {
         /// <summary>
         /// Produces one result for a breakpoint node. A node of any other type fails outright.
         /// Otherwise the eleven properties are checked in declaration order, from Name to
         /// HitCountType. Each successful property result is folded into the running result with
         /// Combine.
         /// </summary>
         public override IMatchResult Match(ICompound compound)
         {
            IMatchResult matchResult;
            if (compound is DtsxScriptProjectBreakpoint)
            {
               IMatchResult thisMatchResult;
               DtsxScriptProjectBreakpoint auxCompound = (DtsxScriptProjectBreakpoint)compound;
               // The accumulator starts as a plain success, so each Combine only adds what the
               // property matchers contributed.
               matchResult = new MatchResult(true);

               // Each optional property follows a three-way rule. If the node has a value and the
               // pattern specified a sub-matcher, the sub-matcher decides. If neither side has
               // one, the property passes. A one-sided case fails. For example, a breakpoint with
               // no Name fails against a pattern that specified a Name matcher.
               if (auxCompound.Name.HasValue && this.NamePropMatcher.Specified)
                  thisMatchResult = this.NamePropMatcher.Matcher.MatchCompound(auxCompound.Name.Value);
               else if (!auxCompound.Name.HasValue && !this.NamePropMatcher.Specified)
                  thisMatchResult = new MatchResult(true);
               else thisMatchResult = MatchResult.Fail;

               // On failure the property's own failing result is returned, not the accumulated
               // one, and the remaining properties are never examined.
               if (!thisMatchResult.Success) return thisMatchResult;
               matchResult = matchResult.Combine(thisMatchResult);

               // Enabled is checked only after Name has passed, so a cheaper earlier mismatch
               // short-circuits all later sub-matcher calls.
               if (auxCompound.Enabled.HasValue && this.EnabledPropMatcher.Specified)
                  thisMatchResult = this.EnabledPropMatcher.Matcher.MatchCompound(auxCompound.Enabled.Value);
               else if (!auxCompound.Enabled.HasValue && !this.EnabledPropMatcher.Specified)
                  thisMatchResult = new MatchResult(true);
               else thisMatchResult = MatchResult.Fail;

               if (!thisMatchResult.Success) return thisMatchResult;
               matchResult = matchResult.Combine(thisMatchResult);

               if (auxCompound.Function.HasValue && this.FunctionPropMatcher.Specified)
                  thisMatchResult = this.FunctionPropMatcher.Matcher.MatchCompound(auxCompound.Function.Value);
               else if (!auxCompound.Function.HasValue && !this.FunctionPropMatcher.Specified)
                  thisMatchResult = new MatchResult(true);
               else thisMatchResult = MatchResult.Fail;

               if (!thisMatchResult.Success) return thisMatchResult;
               matchResult = matchResult.Combine(thisMatchResult);

               if (auxCompound.File.HasValue && this.FilePropMatcher.Specified)
                  thisMatchResult = this.FilePropMatcher.Matcher.MatchCompound(auxCompound.File.Value);
               else if (!auxCompound.File.HasValue && !this.FilePropMatcher.Specified)
                  thisMatchResult = new MatchResult(true);
               else thisMatchResult = MatchResult.Fail;

               if (!thisMatchResult.Success) return thisMatchResult;
               matchResult = matchResult.Combine(thisMatchResult);

               if (auxCompound.Line.HasValue && this.LinePropMatcher.Specified)
                  thisMatchResult = this.LinePropMatcher.Matcher.MatchCompound(auxCompound.Line.Value);
               else if (!auxCompound.Line.HasValue && !this.LinePropMatcher.Specified)
                  thisMatchResult = new MatchResult(true);
               else thisMatchResult = MatchResult.Fail;

               if (!thisMatchResult.Success) return thisMatchResult;
               matchResult = matchResult.Combine(thisMatchResult);

               if (auxCompound.Column.HasValue && this.ColumnPropMatcher.Specified)
                  thisMatchResult = this.ColumnPropMatcher.Matcher.MatchCompound(auxCompound.Column.Value);
               else if (!auxCompound.Column.HasValue && !this.ColumnPropMatcher.Specified)
                  thisMatchResult = new MatchResult(true);
               else thisMatchResult = MatchResult.Fail;

               if (!thisMatchResult.Success) return thisMatchResult;
               matchResult = matchResult.Combine(thisMatchResult);

               if (auxCompound.Condition.HasValue && this.ConditionPropMatcher.Specified)
                  thisMatchResult = this.ConditionPropMatcher.Matcher.MatchCompound(auxCompound.Condition.Value);
               else if (!auxCompound.Condition.HasValue && !this.ConditionPropMatcher.Specified)
                  thisMatchResult = new MatchResult(true);
               else thisMatchResult = MatchResult.Fail;

               if (!thisMatchResult.Success) return thisMatchResult;
               matchResult = matchResult.Combine(thisMatchResult);

               if (auxCompound.ConditionType.HasValue && this.ConditionTypePropMatcher.Specified)
                  thisMatchResult = this.ConditionTypePropMatcher.Matcher.MatchCompound(auxCompound.ConditionType.Value);
               else if (!auxCompound.ConditionType.HasValue && !this.ConditionTypePropMatcher.Specified)
                  thisMatchResult = new MatchResult(true);
               else thisMatchResult = MatchResult.Fail;

               if (!thisMatchResult.Success) return thisMatchResult;
               matchResult = matchResult.Combine(thisMatchResult);

               if (auxCompound.Language.HasValue && this.LanguagePropMatcher.Specified)
                  thisMatchResult = this.LanguagePropMatcher.Matcher.MatchCompound(auxCompound.Language.Value);
               else if (!auxCompound.Language.HasValue && !this.LanguagePropMatcher.Specified)
                  thisMatchResult = new MatchResult(true);
               else thisMatchResult = MatchResult.Fail;

               if (!thisMatchResult.Success) return thisMatchResult;
               matchResult = matchResult.Combine(thisMatchResult);

               if (auxCompound.HitCount.HasValue && this.HitCountPropMatcher.Specified)
                  thisMatchResult = this.HitCountPropMatcher.Matcher.MatchCompound(auxCompound.HitCount.Value);
               else if (!auxCompound.HitCount.HasValue && !this.HitCountPropMatcher.Specified)
                  thisMatchResult = new MatchResult(true);
               else thisMatchResult = MatchResult.Fail;

               if (!thisMatchResult.Success) return thisMatchResult;
               matchResult = matchResult.Combine(thisMatchResult);

               if (auxCompound.HitCountType.HasValue && this.HitCountTypePropMatcher.Specified)
                  thisMatchResult = this.HitCountTypePropMatcher.Matcher.MatchCompound(auxCompound.HitCountType.Value);
               else if (!auxCompound.HitCountType.HasValue && !this.HitCountTypePropMatcher.Specified)
                  thisMatchResult = new MatchResult(true);
               else thisMatchResult = MatchResult.Fail;

               if (!thisMatchResult.Success) return thisMatchResult;
               matchResult = matchResult.Combine(thisMatchResult);

            }
            else matchResult = MatchResult.Fail;
            // A non-breakpoint node reaches this point holding MatchResult.Fail. A breakpoint node
            // that passed every property arrives with all eleven property results combined.
            return matchResult;
         }

         /// <summary>
         /// Enumerates every way the breakpoint's properties can match, starting from binding state
         /// currBs. Each nested loop level handles one property and feeds every result it gets into
         /// the next level as the new state. Each complete path through all eleven properties
         /// yields once. A non-breakpoint node yields nothing, which is an empty sequence rather
         /// than a Fail value.
         /// </summary>
         public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
         {
            // bs holds the binding state handed to the next property matcher. Each loop overwrites
            // it with its current element, so every branch resumes from its own state after a
            // deeper loop finishes.
            IMatchResult bs = currBs;
            if (compound is DtsxScriptProjectBreakpoint)
            {
               DtsxScriptProjectBreakpoint auxCompound = (DtsxScriptProjectBreakpoint)compound;

               IEnumerable<IMatchResult> thisMatchResult;
               // The same present/specified rule as in Match applies. The "both absent" case
               // passes bs through unchanged as a one-element sequence, so the nesting depth is
               // the same whichever way a property is handled.
               if (auxCompound.Name.HasValue && this.NamePropMatcher.Specified)
                  thisMatchResult = this.NamePropMatcher.Matcher.MultiMatchCompound(auxCompound.Name.Value, bs, ctxt);
               else if (!auxCompound.Name.HasValue && !this.NamePropMatcher.Specified)
                  thisMatchResult = MatchResult.SingleElementSequence(bs);
               else yield break;

               // foreach evaluates its sequence once. Assigning a new sequence to thisMatchResult
               // inside the loop body therefore does not disturb the enumeration already in
               // progress at this level.
               foreach (IMatchResult thisMatchResult5 in thisMatchResult)
               {
                  bs=thisMatchResult5;

                  // Here a one-sided mismatch uses break instead of yield break. That leaves the
                  // Name loop, and since nothing follows that loop, the sequence ends the same
                  // way.
                  if (auxCompound.Enabled.HasValue && this.EnabledPropMatcher.Specified)
                     thisMatchResult = this.EnabledPropMatcher.Matcher.MultiMatchCompound(auxCompound.Enabled.Value, bs, ctxt);
                  else if (!auxCompound.Enabled.HasValue && !this.EnabledPropMatcher.Specified)
                     thisMatchResult = MatchResult.SingleElementSequence(bs);
                  else break;

                  foreach (IMatchResult thisMatchResult1 in thisMatchResult)
                  {
                     bs=thisMatchResult1;

                     // The present/specified test does not depend on bs. A mismatch found on the
                     // first pass through the outer loops would be found on every pass, so ending
                     // the whole enumeration loses no results.
                     if (auxCompound.Function.HasValue && this.FunctionPropMatcher.Specified)
                        thisMatchResult = this.FunctionPropMatcher.Matcher.MultiMatchCompound(auxCompound.Function.Value, bs, ctxt);
                     else if (!auxCompound.Function.HasValue && !this.FunctionPropMatcher.Specified)
                        thisMatchResult = MatchResult.SingleElementSequence(bs);
                     else yield break;

                     foreach (IMatchResult thisMatchResult2 in thisMatchResult)
                     {
                        bs=thisMatchResult2;

                        if (auxCompound.File.HasValue && this.FilePropMatcher.Specified)
                           thisMatchResult = this.FilePropMatcher.Matcher.MultiMatchCompound(auxCompound.File.Value, bs, ctxt);
                        else if (!auxCompound.File.HasValue && !this.FilePropMatcher.Specified)
                           thisMatchResult = MatchResult.SingleElementSequence(bs);
                        else yield break;

                        foreach (IMatchResult thisMatchResult3 in thisMatchResult)
                        {
                           bs=thisMatchResult3;

                           if (auxCompound.Line.HasValue && this.LinePropMatcher.Specified)
                              thisMatchResult = this.LinePropMatcher.Matcher.MultiMatchCompound(auxCompound.Line.Value, bs, ctxt);
                           else if (!auxCompound.Line.HasValue && !this.LinePropMatcher.Specified)
                              thisMatchResult = MatchResult.SingleElementSequence(bs);
                           else yield break;

                           foreach (IMatchResult thisMatchResult4 in thisMatchResult)
                           {
                              bs=thisMatchResult4;

                              if (auxCompound.Column.HasValue && this.ColumnPropMatcher.Specified)
                                 thisMatchResult = this.ColumnPropMatcher.Matcher.MultiMatchCompound(auxCompound.Column.Value, bs, ctxt);
                              else if (!auxCompound.Column.HasValue && !this.ColumnPropMatcher.Specified)
                                 thisMatchResult = MatchResult.SingleElementSequence(bs);
                              else yield break;

                              foreach (IMatchResult thisMatchResult6 in thisMatchResult)
                              {
                                 bs=thisMatchResult6;

                                 if (auxCompound.Condition.HasValue && this.ConditionPropMatcher.Specified)
                                    thisMatchResult = this.ConditionPropMatcher.Matcher.MultiMatchCompound(auxCompound.Condition.Value, bs, ctxt);
                                 else if (!auxCompound.Condition.HasValue && !this.ConditionPropMatcher.Specified)
                                    thisMatchResult = MatchResult.SingleElementSequence(bs);
                                 else yield break;

                                 foreach (IMatchResult thisMatchResult7 in thisMatchResult)
                                 {
                                    bs=thisMatchResult7;

                                    if (auxCompound.ConditionType.HasValue && this.ConditionTypePropMatcher.Specified)
                                       thisMatchResult = this.ConditionTypePropMatcher.Matcher.MultiMatchCompound(auxCompound.ConditionType.Value, bs, ctxt);
                                    else if (!auxCompound.ConditionType.HasValue && !this.ConditionTypePropMatcher.Specified)
                                       thisMatchResult = MatchResult.SingleElementSequence(bs);
                                    else yield break;

                                    foreach (IMatchResult thisMatchResult8 in thisMatchResult)
                                    {
                                       bs=thisMatchResult8;

                                       if (auxCompound.Language.HasValue && this.LanguagePropMatcher.Specified)
                                          thisMatchResult = this.LanguagePropMatcher.Matcher.MultiMatchCompound(auxCompound.Language.Value, bs, ctxt);
                                       else if (!auxCompound.Language.HasValue && !this.LanguagePropMatcher.Specified)
                                          thisMatchResult = MatchResult.SingleElementSequence(bs);
                                       else yield break;

                                       foreach (IMatchResult thisMatchResult9 in thisMatchResult)
                                       {
                                          bs=thisMatchResult9;

                                          if (auxCompound.HitCount.HasValue && this.HitCountPropMatcher.Specified)
                                             thisMatchResult = this.HitCountPropMatcher.Matcher.MultiMatchCompound(auxCompound.HitCount.Value, bs, ctxt);
                                          else if (!auxCompound.HitCount.HasValue && !this.HitCountPropMatcher.Specified)
                                             thisMatchResult = MatchResult.SingleElementSequence(bs);
                                          else yield break;

                                          foreach (IMatchResult thisMatchResult12 in thisMatchResult)
                                          {
                                             bs=thisMatchResult12;

                                             if (auxCompound.HitCountType.HasValue && this.HitCountTypePropMatcher.Specified)
                                                thisMatchResult = this.HitCountTypePropMatcher.Matcher.MultiMatchCompound(auxCompound.HitCountType.Value, bs, ctxt);
                                             else if (!auxCompound.HitCountType.HasValue && !this.HitCountTypePropMatcher.Specified)
                                                thisMatchResult = MatchResult.SingleElementSequence(bs);
                                             else yield break;

                                             // The HitCountType property is the last level, so
                                             // every state that reaches here has passed all eleven
                                             // properties in order.
                                             foreach (IMatchResult thisMatchResult10 in thisMatchResult)
                                             {
                                                bs=thisMatchResult10;

                                                // Each surviving state is yielded lazily. A caller
                                                // that stops after the first result never runs the
                                                // remaining sub-matcher alternatives.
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

            }
         }

         /// <summary>
         /// Writes a textual form of this pattern. It starts with the node type and the placeholder
         /// _, then lists one group per property in the same order Match uses. Each group has the
         /// shape (@`_.Prop` :sub), the groups are joined by &amp;, and each property's matcher
         /// writes its own part.
         /// </summary>
         public override void GenerateMatchinePattern(StringBuilder builder)
         {
            builder.Append("(");

            builder.Append("DtsxScriptProjectBreakpoint _");

            // The ": (" opens the conjunction of property groups. The first of the two closing
            // parentheses at the end closes it.
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Name` :");
            this.NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            // The & separator goes before every group except the first, so no stray separator
            // appears at either end.
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Enabled` :");
            this.EnabledPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Function` :");
            this.FunctionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.File` :");
            this.FilePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Line` :");
            this.LinePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Column` :");
            this.ColumnPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Condition` :");
            this.ConditionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ConditionType` :");
            this.ConditionTypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Language` :");
            this.LanguagePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.HitCount` :");
            this.HitCountPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.HitCountType` :");
            this.HitCountTypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");

            // This closes the outermost parenthesis opened at the start, so the pattern can be
            // nested inside an enclosing matcher's output.
            builder.Append(")");
         }
      }
      /// <summary>
      /// Matcher for a script project item with three properties, checked in a fixed order:
      /// TextContents first, then the optional Name and Encoding.
      /// </summary>
      public class DtsxScriptProjectProjectItemMatcher : BaseTypeMatcher
      {
         /// <summary>
         /// TextContents is held as a plain IMatcher, not an OptionMatcher. It is always matched
         /// directly, with no presence check.
         /// </summary>
         private IMatcher TextContentsPropMatcher;
         /// <summary>
         /// These are optional properties. The Specified flag records whether the pattern
         /// constrains them, and Matcher holds the sub-matcher used when it does.
         /// </summary>
         private OptionMatcher NamePropMatcher;
         private OptionMatcher EncodingPropMatcher;

         /// <summary>
         /// Stores the three property sub-matchers. The item's matching methods consult them in the
         /// same order as these parameters.
         /// </summary>
         public DtsxScriptProjectProjectItemMatcher(IMatcher TextContentsPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher EncodingPropMatcher)
         {
            this.TextContentsPropMatcher = TextContentsPropMatcher;
            this.NamePropMatcher = NamePropMatcher;
            this.EncodingPropMatcher = EncodingPropMatcher;
         }

         /// <summary>
         /// Matches a project item. TextContents is checked first, then Name and Encoding under the
         /// present/specified rule. The first failing property's result is returned as is.
         /// </summary>
         public override IMatchResult Match(ICompound compound)
         {
            IMatchResult matchResult;
            if (compound is DtsxScriptProjectProjectItem)
            {
               IMatchResult thisMatchResult;
               DtsxScriptProjectProjectItem auxCompound = (DtsxScriptProjectProjectItem)compound;
               matchResult = new MatchResult(true);

               // TextContents has no HasValue test, so its sub-matcher always runs. Any absent
               // content is left to that matcher to accept or reject.
               thisMatchResult = this.TextContentsPropMatcher.MatchCompound(auxCompound.TextContents);

               if (!thisMatchResult.Success) return thisMatchResult;
               matchResult = matchResult.Combine(thisMatchResult);

               if (auxCompound.Name.HasValue && this.NamePropMatcher.Specified)
                  thisMatchResult = this.NamePropMatcher.Matcher.MatchCompound(auxCompound.Name.Value);
               else if (!auxCompound.Name.HasValue && !this.NamePropMatcher.Specified)
                  thisMatchResult = new MatchResult(true);
               else thisMatchResult = MatchResult.Fail;

               // An early return keeps a TextContents success from being combined with a later
               // Name failure.
               if (!thisMatchResult.Success) return thisMatchResult;
               matchResult = matchResult.Combine(thisMatchResult);

               if (auxCompound.Encoding.HasValue && this.EncodingPropMatcher.Specified)
                  thisMatchResult = this.EncodingPropMatcher.Matcher.MatchCompound(auxCompound.Encoding.Value);
               else if (!auxCompound.Encoding.HasValue && !this.EncodingPropMatcher.Specified)
                  thisMatchResult = new MatchResult(true);
               else thisMatchResult = MatchResult.Fail;

               if (!thisMatchResult.Success) return thisMatchResult;
               matchResult = matchResult.Combine(thisMatchResult);

            }
            else matchResult = MatchResult.Fail;
            // A node of another type yields Fail here. A project item that passed all three
            // properties yields the combined success.
            return matchResult;
         }

         /// <summary>
         /// Enumerates binding states for a project item. The outer loop runs over every
         /// TextContents alternative. For each one, Name and then Encoding are matched from that
         /// alternative's state, and each complete state is yielded.
         /// </summary>
         public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
         {
            IMatchResult bs = currBs;
            if (compound is DtsxScriptProjectProjectItem)
            {
               DtsxScriptProjectProjectItem auxCompound = (DtsxScriptProjectProjectItem)compound;

               IEnumerable<IMatchResult> thisMatchResult;
               // The TextContents sub-matcher is called directly with the incoming state. Its
               // alternatives drive the outermost loop, since no optional-presence check guards
               // this property.
               foreach (IMatchResult thisMatchResult2 in  this.TextContentsPropMatcher.MultiMatchCompound(auxCompound.TextContents, bs, ctxt))
               {
                  bs=thisMatchResult2;

                  // A Name mismatch breaks out of the TextContents loop. Nothing follows that
                  // loop, so the sequence simply ends without yielding.
                  if (auxCompound.Name.HasValue && this.NamePropMatcher.Specified)
                     thisMatchResult = this.NamePropMatcher.Matcher.MultiMatchCompound(auxCompound.Name.Value, bs, ctxt);
                  else if (!auxCompound.Name.HasValue && !this.NamePropMatcher.Specified)
                     thisMatchResult = MatchResult.SingleElementSequence(bs);
                  else break;

                  foreach (IMatchResult thisMatchResult1 in thisMatchResult)
                  {
                     bs=thisMatchResult1;

                     // An Encoding mismatch ends the whole enumeration with yield break, including
                     // any unvisited TextContents alternatives.
                     if (auxCompound.Encoding.HasValue && this.EncodingPropMatcher.Specified)
                        thisMatchResult = this.EncodingPropMatcher.Matcher.MultiMatchCompound(auxCompound.Encoding.Value, bs, ctxt);
                     else if (!auxCompound.Encoding.HasValue && !this.EncodingPropMatcher.Specified)
                        thisMatchResult = MatchResult.SingleElementSequence(bs);
                     else yield break;

                     foreach (IMatchResult thisMatchResult3 in thisMatchResult)
                     {
                        bs=thisMatchResult3;

                        // Every state yielded here has passed TextContents, Name and Encoding,
                        // each extending the state produced by the one before.
                        yield return bs;
                     }
                  }
               }

            }
         }

         /// <summary>
         /// Writes the item pattern with three groups: TextContents, Name and Encoding, joined by
         /// &amp;. For example, the result looks like (DtsxScriptProjectProjectItem _:
         /// ((@`_.TextContents` :…)&amp;(@`_.Name` :…)&amp;(@`_.Encoding` :…))).
         /// </summary>
         public override void GenerateMatchinePattern(StringBuilder builder)
         {
            builder.Append("(");

            builder.Append("DtsxScriptProjectProjectItem _");

            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.TextContents` :");
            this.TextContentsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            this.NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Encoding` :");
            this.EncodingPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");

            builder.Append(")");
         }
      }
      /// <summary>
      /// Matcher for a selected log provider node. Its only property is an optional InstanceID.
      /// </summary>
      public class DtsxSelectedLogProviderMatcher : BaseTypeMatcher
      {
         /// <summary>
         /// This optional matcher decides InstanceID under the present/specified rule. An absent
         /// value passes only when the pattern also left it unspecified.
         /// </summary>
         private OptionMatcher InstanceIDPropMatcher;

         /// <summary>
         /// Stores the InstanceID sub-matcher that both matching methods consult.
         /// </summary>
         public DtsxSelectedLogProviderMatcher(OptionMatcher InstanceIDPropMatcher)
         {
            this.InstanceIDPropMatcher = InstanceIDPropMatcher;
         }

         /// <summary>
         /// Returns Fail for any other node type. For a log provider, the single InstanceID check
         /// decides the outcome.
         /// </summary>
         public override IMatchResult Match(ICompound compound)
         {
            IMatchResult matchResult;
            if (compound is DtsxSelectedLogProvider)
            {
               IMatchResult thisMatchResult;
               DtsxSelectedLogProvider auxCompound = (DtsxSelectedLogProvider)compound;
               matchResult = new MatchResult(true);

               // With only one property, the combined result equals the InstanceID result whenever
               // that result succeeds.
               if (auxCompound.InstanceID.HasValue && this.InstanceIDPropMatcher.Specified)
                  thisMatchResult = this.InstanceIDPropMatcher.Matcher.MatchCompound(auxCompound.InstanceID.Value);
               else if (!auxCompound.InstanceID.HasValue && !this.InstanceIDPropMatcher.Specified)
                  thisMatchResult = new MatchResult(true);
               else thisMatchResult = MatchResult.Fail;

               if (!thisMatchResult.Success) return thisMatchResult;
               matchResult = matchResult.Combine(thisMatchResult);

            }
            else matchResult = MatchResult.Fail;
            return matchResult;
         }

         /// <summary>
         /// Yields every state the InstanceID sub-matcher produces from currBs. If both sides lack
         /// an InstanceID, it yields currBs itself exactly once. A one-sided mismatch or a wrong
         /// node type yields nothing.
         /// </summary>
         public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
         {
            IMatchResult bs = currBs;
            if (compound is DtsxSelectedLogProvider)
            {
               DtsxSelectedLogProvider auxCompound = (DtsxSelectedLogProvider)compound;

               IEnumerable<IMatchResult> thisMatchResult;
               if (auxCompound.InstanceID.HasValue && this.InstanceIDPropMatcher.Specified)
                  thisMatchResult = this.InstanceIDPropMatcher.Matcher.MultiMatchCompound(auxCompound.InstanceID.Value, bs, ctxt);
               else if (!auxCompound.InstanceID.HasValue && !this.InstanceIDPropMatcher.Specified)
                  thisMatchResult = MatchResult.SingleElementSequence(bs);
               else yield break;

               // The single loop re-yields each InstanceID state unchanged, because no further
               // properties follow.
               foreach (IMatchResult thisMatchResult1 in thisMatchResult)
               {
                  bs=thisMatchResult1;

                  yield return bs;
               }

            }
         }

         /// <summary>
         /// Writes the pattern in the form (DtsxSelectedLogProvider _: ((@`_.InstanceID` :…))),
         /// leaving the property's contents to the InstanceID matcher.
         /// </summary>
         public override void GenerateMatchinePattern(StringBuilder builder)
         {
            builder.Append("(");

            builder.Append("DtsxSelectedLogProvider _");

            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.InstanceID` :");
            this.InstanceIDPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");

            builder.Append(")");
         }
      }
      /// <summary>
      /// Matcher for a container of selected log providers. Its one property is a sequence, matched
      /// by a sequence matcher instead of a single-value matcher.
      /// </summary>
      public class DtsxSelectedLogProvidersMatcher : BaseTypeMatcher
      {
         /// <summary>
         /// This sequence matcher is typed to DtsxSelectedLogProvider. It matches the container's
         /// list of providers as a whole.
         /// </summary>
         private ISeqMatcher<DtsxSelectedLogProvider> SelectedLogProviderPropMatcher;

         /// <summary>
         /// Stores the sequence matcher used for the SelectedLogProvider list.
         /// </summary>
         public DtsxSelectedLogProvidersMatcher(ISeqMatcher<DtsxSelectedLogProvider> SelectedLogProviderPropMatcher)
         {
            this.SelectedLogProviderPropMatcher = SelectedLogProviderPropMatcher;
         }

         /// <summary>
         /// Fails for other node types. Otherwise the outcome is the sequence matcher's result for
         /// the whole SelectedLogProvider list.
         /// </summary>
         public override IMatchResult Match(ICompound compound)
         {
            IMatchResult matchResult;
            if (compound is DtsxSelectedLogProviders)
            {
               IMatchResult thisMatchResult;
               DtsxSelectedLogProviders auxCompound = (DtsxSelectedLogProviders)compound;
               matchResult = new MatchResult(true);

               // The 0 passed here is the starting position within the list, so matching begins at
               // the first provider.
               thisMatchResult = this.SelectedLogProviderPropMatcher.Match(0, auxCompound.SelectedLogProvider);

               if (!thisMatchResult.Success) return thisMatchResult;
               matchResult = matchResult.Combine(thisMatchResult);

            }
            else matchResult = MatchResult.Fail;
            return matchResult;
         }

         /// <summary>
         /// Enumerates every state the sequence matcher yields over the provider list from position
         /// 0. Other node types give an empty sequence.
         /// </summary>
         public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
         {
            IMatchResult bs = currBs;
            if (compound is DtsxSelectedLogProviders)
            {
               DtsxSelectedLogProviders auxCompound = (DtsxSelectedLogProviders)compound;

               // Sequence matchers can yield several states, for example when one pattern element
               // can cover a different number of list items. Each of those states is passed on
               // unchanged.
               foreach (IMatchResult thisMatchResult1 in  this.SelectedLogProviderPropMatcher.MultiMatch(0, auxCompound.SelectedLogProvider, bs, ctxt))
               {
                  bs=thisMatchResult1;

                  yield return bs;
               }

            }
         }

         /// <summary>
         /// Writes the pattern in the form (DtsxSelectedLogProviders _: ((@`_.SelectedLogProvider`
         /// :…))), where the sequence matcher writes its own element pattern.
         /// </summary>
         public override void GenerateMatchinePattern(StringBuilder builder)
         {
            builder.Append("(");

            builder.Append("DtsxSelectedLogProviders _");

            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.SelectedLogProvider` :");
            this.SelectedLogProviderPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");

            builder.Append(")");
         }
      }
      public partial class DtsxVariableMatcher : BaseTypeMatcher
      {
         /// <summary>
         /// CreationName and Namespace are plain IMatcher fields, the same split the item matcher
         /// uses between its TextContents and its optional properties.
         /// </summary>
         private IMatcher CreationNamePropMatcher;
         private IMatcher NamespacePropMatcher;
         /// <summary>
         /// The OptionMatcher fields from DataType to ObjectName each pair a Specified flag with a
         /// sub-matcher for one optional variable property.
         /// </summary>
         private OptionMatcher DataTypePropMatcher;
         private OptionMatcher ExpressionPropMatcher;
         private OptionMatcher EvaluateAsExpressionPropMatcher;
         private OptionMatcher ReadOnlyPropMatcher;
         private OptionMatcher RaiseChangedEventPropMatcher;
         private OptionMatcher IncludeInDebugDumpPropMatcher;
         private OptionMatcher DescriptionPropMatcher;
         private OptionMatcher DTSIDPropMatcher;
         private OptionMatcher ObjectNamePropMatcher;
         /// <summary>
         /// The VariableValue list uses a sequence matcher typed to DtsxVariableValue, like the log
         /// provider list above.
         /// </summary>
         private ISeqMatcher<DtsxVariableValue> VariableValuePropMatcher;
      }
      #endregion
   }
}

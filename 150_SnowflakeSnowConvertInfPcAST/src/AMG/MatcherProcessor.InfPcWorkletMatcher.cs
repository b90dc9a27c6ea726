/*
 * Matches a worklet node against a property-by-property pattern made of sixteen sub-matchers, and
 * can render that pattern as text. Match gives one verdict: it tests the node type, then checks
 * each property in a fixed order, folding each success into the result with Combine and returning
 * the first failure as it is. MultiMatchCompound instead enumerates every binding set that
 * satisfies all sub-matchers, passing each binding from one property on to the next through nested
 * loops. GenerateMatchinePattern writes the same properties in the same order as an &-joined
 * expression.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class InfPcWorkletMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
        /// <summary>
        /// Stores each sub-matcher by reference, with no null checks, so a null one only surfaces
        /// when its property is reached during matching. Plain IMatcher arguments are for
        /// properties the node reads without a HasValue test. OptionMatcher arguments are for
        /// properties that may be absent, and ISeqMatcher arguments are for list properties.
        /// </summary>
        public InfPcWorkletMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ReusablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsValidPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParentPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParentTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VersionNumberPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTask> TasksPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSession> SessionsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcWorklet> WorkletsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTaskInstance> TaskInstancesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcWorkflowLink> WorkflowLinksPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcWorkflowVariable> WorkflowVariablesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcWorkflowEvent> WorkflowEventsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcAttribute> AttributesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
            this.DescriptionPropMatcher = DescriptionPropMatcher;
            this.ReusablePropMatcher = ReusablePropMatcher;
            this.IsValidPropMatcher = IsValidPropMatcher;
            this.ParentPropMatcher = ParentPropMatcher;
            this.ParentTypePropMatcher = ParentTypePropMatcher;
            this.VersionNumberPropMatcher = VersionNumberPropMatcher;
            this.TasksPropMatcher = TasksPropMatcher;
            this.SessionsPropMatcher = SessionsPropMatcher;
            this.WorkletsPropMatcher = WorkletsPropMatcher;
            this.TaskInstancesPropMatcher = TaskInstancesPropMatcher;
            this.WorkflowLinksPropMatcher = WorkflowLinksPropMatcher;
            this.WorkflowVariablesPropMatcher = WorkflowVariablesPropMatcher;
            this.WorkflowEventsPropMatcher = WorkflowEventsPropMatcher;
            this.AttributesPropMatcher = AttributesPropMatcher;
            this.MetadataExtensionsPropMatcher = MetadataExtensionsPropMatcher;
        }

            /// <summary>
            /// Returns Fail for any compound that is not a worklet. Otherwise it checks the
            /// properties in the order they are listed here and stops at the first one that fails,
            /// so later sub-matchers are never called. Only when all sixteen pass is the
            /// accumulated result returned.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {

                if (compound is Snowflake.SnowConvert.InfPc.AST.AMG.InfPcWorklet)
                {
                    Snowflake.SnowConvert.InfPc.AST.AMG.InfPcWorklet node =(Snowflake.SnowConvert.InfPc.AST.AMG.InfPcWorklet)compound;
                    // Starts from a plain success so the first Combine has something to fold into;
                    // if every property passes, this value collects all the sub-results.
                    Zenletia.Common.Tools.Matching.IMatchResult result =new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult currResult;
                    // Name has no HasValue test, so its matcher always runs on the value itself.
                    currResult = this.NamePropMatcher.MatchCompound(node.Name);
                    
                    // Returning currResult rather than result discards what earlier properties
                    // contributed; on failure the caller sees only the failing property's own
                    // result.
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    // Optional-property rule: a value with a specified matcher runs that matcher,
                    // and no value with no matcher counts as success. A value without a matcher,
                    // or a matcher without a value, fails. For example, a worklet that has a
                    // description, checked by an OptionMatcher whose Specified is false, gets Fail
                    // here and Reusable is never looked at.
                    if (node.Description.HasValue && this.DescriptionPropMatcher.Specified)
                    {
                        currResult = this.DescriptionPropMatcher.Matcher.MatchCompound(node.Description.Value);
                    }
                    else if (!node.Description.HasValue && !this.DescriptionPropMatcher.Specified)
                    {
                        currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    currResult = this.ReusablePropMatcher.MatchCompound(node.Reusable);
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    // IsValid, Parent, ParentType and VersionNumber below follow the same presence
                    // rule as Description, each against its own OptionMatcher.
                    if (node.IsValid.HasValue && this.IsValidPropMatcher.Specified)
                    {
                        currResult = this.IsValidPropMatcher.Matcher.MatchCompound(node.IsValid.Value);
                    }
                    else if (!node.IsValid.HasValue && !this.IsValidPropMatcher.Specified)
                    {
                        currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    if (node.Parent.HasValue && this.ParentPropMatcher.Specified)
                    {
                        currResult = this.ParentPropMatcher.Matcher.MatchCompound(node.Parent.Value);
                    }
                    else if (!node.Parent.HasValue && !this.ParentPropMatcher.Specified)
                    {
                        currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    if (node.ParentType.HasValue && this.ParentTypePropMatcher.Specified)
                    {
                        currResult = this.ParentTypePropMatcher.Matcher.MatchCompound(node.ParentType.Value);
                    }
                    else if (!node.ParentType.HasValue && !this.ParentTypePropMatcher.Specified)
                    {
                        currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    if (node.VersionNumber.HasValue && this.VersionNumberPropMatcher.Specified)
                    {
                        currResult = this.VersionNumberPropMatcher.Matcher.MatchCompound(node.VersionNumber.Value);
                    }
                    else if (!node.VersionNumber.HasValue && !this.VersionNumberPropMatcher.Specified)
                    {
                        currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    // Each list goes to its sequence matcher starting at position 0, so matching
                    // begins at the head of the list; how much of the list must be consumed is
                    // decided by the sequence matcher.
                    currResult = this.TasksPropMatcher.Match(0, node.Tasks);
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    currResult = this.SessionsPropMatcher.Match(0, node.Sessions);
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    currResult = this.WorkletsPropMatcher.Match(0, node.Worklets);
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    currResult = this.TaskInstancesPropMatcher.Match(0, node.TaskInstances);
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    currResult = this.WorkflowLinksPropMatcher.Match(0, node.WorkflowLinks);
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    currResult = this.WorkflowVariablesPropMatcher.Match(0, node.WorkflowVariables);
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    currResult = this.WorkflowEventsPropMatcher.Match(0, node.WorkflowEvents);
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    currResult = this.AttributesPropMatcher.Match(0, node.Attributes);
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    currResult = this.MetadataExtensionsPropMatcher.Match(0, node.MetadataExtensions);
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    return result;
                }

                // A non-worklet compound fails outright, without consulting any sub-matcher.
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;

            }

            /// <summary>
            /// Lazily yields every binding set that extends currBs and satisfies all sixteen
            /// properties. Each nesting level takes one alternative from the level above and asks
            /// the next sub-matcher to extend it. The number of results is therefore at most the
            /// product of the alternatives along each path: for example, two Name bindings, each
            /// allowing three Tasks bindings and one for everything else, give six results. A
            /// non-worklet compound yields nothing, not a failure value.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // result is reassigned at every level. Because each loop overwrites it with its
                // own current alternative before going deeper, a level always extends its parent's
                // binding, never one left behind by a sibling branch that has already finished.
                Zenletia.Common.Tools.Matching.IMatchResult result =currBs;

                if (compound is Snowflake.SnowConvert.InfPc.AST.AMG.InfPcWorklet)
                {
                    Snowflake.SnowConvert.InfPc.AST.AMG.InfPcWorklet node =(Snowflake.SnowConvert.InfPc.AST.AMG.InfPcWorklet)compound;
                    foreach (var NamePropMatcher_cr in this.NamePropMatcher.MultiMatchCompound(node.Name,result,ctxt))
                    {
                        result =NamePropMatcher_cr;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> DescriptionPropMatcher_res;
                        // This is the same presence rule as in Match, except that success without
                        // a matcher passes the incoming binding on unchanged as a one-element
                        // sequence.
                        if (node.Description.HasValue && this.DescriptionPropMatcher.Specified)
                        {
                            DescriptionPropMatcher_res = this.DescriptionPropMatcher.Matcher.MultiMatchCompound(node.Description.Value,result,ctxt);
                        }
                        else if (!node.Description.HasValue && !this.DescriptionPropMatcher.Specified)
                        {
                            DescriptionPropMatcher_res = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // break leaves the Name loop, and since nothing follows that loop, the
                            // whole enumeration ends. The presence test depends only on the node
                            // and the matcher, not on bindings, so no other Name alternative could
                            // pass it either.
                            break;
                        }
                        foreach  (var DescriptionPropMatcher_bs in DescriptionPropMatcher_res)
                        {
                            result =DescriptionPropMatcher_bs;
                            foreach (var ReusablePropMatcher_cr in this.ReusablePropMatcher.MultiMatchCompound(node.Reusable,result,ctxt))
                            {
                                result =ReusablePropMatcher_cr;
                                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> IsValidPropMatcher_res;
                                if (node.IsValid.HasValue && this.IsValidPropMatcher.Specified)
                                {
                                    IsValidPropMatcher_res = this.IsValidPropMatcher.Matcher.MultiMatchCompound(node.IsValid.Value,result,ctxt);
                                }
                                else if (!node.IsValid.HasValue && !this.IsValidPropMatcher.Specified)
                                {
                                    IsValidPropMatcher_res = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                }
                                else
                                {
                                    // yield break ends the enumeration from inside the loops. The
                                    // mismatch depends only on the node and the matcher, so it is
                                    // hit on the first pass before anything is yielded, and the
                                    // sequence comes out empty without losing any result another
                                    // outer alternative could have given.
                                    yield break;
                                }
                                foreach  (var IsValidPropMatcher_bs in IsValidPropMatcher_res)
                                {
                                    result =IsValidPropMatcher_bs;
                                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> ParentPropMatcher_res;
                                    if (node.Parent.HasValue && this.ParentPropMatcher.Specified)
                                    {
                                        ParentPropMatcher_res = this.ParentPropMatcher.Matcher.MultiMatchCompound(node.Parent.Value,result,ctxt);
                                    }
                                    else if (!node.Parent.HasValue && !this.ParentPropMatcher.Specified)
                                    {
                                        ParentPropMatcher_res = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach  (var ParentPropMatcher_bs in ParentPropMatcher_res)
                                    {
                                        result =ParentPropMatcher_bs;
                                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> ParentTypePropMatcher_res;
                                        if (node.ParentType.HasValue && this.ParentTypePropMatcher.Specified)
                                        {
                                            ParentTypePropMatcher_res = this.ParentTypePropMatcher.Matcher.MultiMatchCompound(node.ParentType.Value,result,ctxt);
                                        }
                                        else if (!node.ParentType.HasValue && !this.ParentTypePropMatcher.Specified)
                                        {
                                            ParentTypePropMatcher_res = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach  (var ParentTypePropMatcher_bs in ParentTypePropMatcher_res)
                                        {
                                            result =ParentTypePropMatcher_bs;
                                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> VersionNumberPropMatcher_res;
                                            if (node.VersionNumber.HasValue && this.VersionNumberPropMatcher.Specified)
                                            {
                                                VersionNumberPropMatcher_res = this.VersionNumberPropMatcher.Matcher.MultiMatchCompound(node.VersionNumber.Value,result,ctxt);
                                            }
                                            else if (!node.VersionNumber.HasValue && !this.VersionNumberPropMatcher.Specified)
                                            {
                                                VersionNumberPropMatcher_res = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach  (var VersionNumberPropMatcher_bs in VersionNumberPropMatcher_res)
                                            {
                                                result =VersionNumberPropMatcher_bs;
                                                // List properties are extended in turn, each from
                                                // position 0. A sequence matcher may return several
                                                // bindings for one list, and each is explored
                                                // through all remaining lists before the next one is
                                                // tried.
                                                foreach (var TasksPropMatcher_cr in this.TasksPropMatcher.MultiMatch(0, node.Tasks, result, ctxt))
                                                {
                                                    result =TasksPropMatcher_cr;
                                                    foreach (var SessionsPropMatcher_cr in this.SessionsPropMatcher.MultiMatch(0, node.Sessions, result, ctxt))
                                                    {
                                                        result =SessionsPropMatcher_cr;
                                                        foreach (var WorkletsPropMatcher_cr in this.WorkletsPropMatcher.MultiMatch(0, node.Worklets, result, ctxt))
                                                        {
                                                            result =WorkletsPropMatcher_cr;
                                                            foreach (var TaskInstancesPropMatcher_cr in this.TaskInstancesPropMatcher.MultiMatch(0, node.TaskInstances, result, ctxt))
                                                            {
                                                                result =TaskInstancesPropMatcher_cr;
                                                                foreach (var WorkflowLinksPropMatcher_cr in this.WorkflowLinksPropMatcher.MultiMatch(0, node.WorkflowLinks, result, ctxt))
                                                                {
                                                                    result =WorkflowLinksPropMatcher_cr;
                                                                    foreach (var WorkflowVariablesPropMatcher_cr in this.WorkflowVariablesPropMatcher.MultiMatch(0, node.WorkflowVariables, result, ctxt))
                                                                    {
                                                                        result =WorkflowVariablesPropMatcher_cr;
                                                                        foreach (var WorkflowEventsPropMatcher_cr in this.WorkflowEventsPropMatcher.MultiMatch(0, node.WorkflowEvents, result, ctxt))
                                                                        {
                                                                            result =WorkflowEventsPropMatcher_cr;
                                                                            foreach (var AttributesPropMatcher_cr in this.AttributesPropMatcher.MultiMatch(0, node.Attributes, result, ctxt))
                                                                            {
                                                                                result =AttributesPropMatcher_cr;
                                                                                foreach (var MetadataExtensionsPropMatcher_cr in this.MetadataExtensionsPropMatcher.MultiMatch(0, node.MetadataExtensions, result, ctxt))
                                                                                {
                                                                                    result =MetadataExtensionsPropMatcher_cr;
                                                                                    // Only a binding that has passed all sixteen levels
                                                                                    // is yielded. Since this is an iterator, a caller
                                                                                    // that stops enumerating early also stops any
                                                                                    // further sub-matcher calls.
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
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the pattern as text: the type name with the placeholder _, then each property
            /// as (@`_.Prop` :sub-pattern), joined by &amp; in the order Match checks them. Each
            /// sub-matcher appends its own text straight into the same builder. The result has the
            /// shape (InfPcWorklet _: ((@`_.Name` :N)&amp;(@`_.Description` :D)&amp;…)), where N
            /// and D are what those sub-matchers wrote.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("InfPcWorklet _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            this.NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Description` :");
            // Optional properties are written through OptionMatcher's own method, so how an
            // unspecified matcher appears in the text is decided there.
            this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Reusable` :");
            this.ReusablePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.IsValid` :");
            this.IsValidPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Parent` :");
            this.ParentPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ParentType` :");
            this.ParentTypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.VersionNumber` :");
            this.VersionNumberPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Tasks` :");
            this.TasksPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Sessions` :");
            this.SessionsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Worklets` :");
            this.WorkletsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.TaskInstances` :");
            this.TaskInstancesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.WorkflowLinks` :");
            this.WorkflowLinksPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.WorkflowVariables` :");
            this.WorkflowVariablesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.WorkflowEvents` :");
            this.WorkflowEventsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Attributes` :");
            this.AttributesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.MetadataExtensions` :");
            this.MetadataExtensionsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // These two closers pair with the opening "(" and the ": (" written at the start;
            // dropping either leaves the pattern unbalanced.
            builder.Append(")");
            builder.Append(")");
            }
        }
    }
}

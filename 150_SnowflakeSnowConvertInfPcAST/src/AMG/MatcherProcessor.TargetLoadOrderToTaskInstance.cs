/*
 * Pattern matchers for three node types of the InfPc tree: target load orders, tasks and task
 * instances. The target load order and task matchers first check the node's runtime type, then run
 * one sub-matcher per node property in a fixed order. Match stops at the first failure and folds
 * each success into one result with Combine. MultiMatchCompound does the same search lazily,
 * threading the bindings from each property into the next and yielding every complete combination
 * of alternatives. GenerateMatchinePattern writes a matcher out as pattern text, one @`_.Property`
 * clause per sub-matcher joined by &, while the task instance matcher here only stores its
 * sub-matchers.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Messages;
using Zenletia.Common.System.ComponentModel.Composition;
using Zenletia.Common.Tools.Casting;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Tools.String;
using Snowflake.SnowConvert.InfPc.AST.AST;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class InfPcTargetLoadOrderMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Returns MatchResult.Fail for any node that is not an InfPcTargetLoadOrder; otherwise
            /// it requires TargetInstance to match and the optional Order to agree with its
            /// pattern.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is InfPcTargetLoadOrder)) return MatchResult.Fail;
                InfPcTargetLoadOrder _ = (InfPcTargetLoadOrder)compound;
                // Match starts from a fresh successful result, unlike MultiMatchCompound, which
                // builds on the bindings the caller passes in.
                var rs = new MatchResult(true);
                // TargetInstance is mandatory, so it is matched directly; on failure the
                // sub-matcher's own result is returned unchanged rather than MatchResult.Fail, so
                // whatever it reported reaches the caller.
                var tempRs = TargetInstancePropMatcher.MatchCompound(_.TargetInstance);
                if (!tempRs.Success) return tempRs;
                rs = rs.Combine(tempRs);
                // Optional Order has three cases: present with a Specified option, the value goes
                // to the wrapped Matcher; absent with an unspecified option, it counts as success;
                // any presence mismatch, e.g. the node has an Order but the pattern leaves it out,
                // fails the whole node.
                if (_.Order.HasValue && OrderPropMatcher.Specified)
                {
                    tempRs = OrderPropMatcher.Matcher.MatchCompound(_.Order.Value);
                }
                else if (!_.Order.HasValue && !OrderPropMatcher.Specified)
                {
                    tempRs = new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
                // Only a successful Order result is folded into rs, so a returned success carries
                // both property matches.
                if (!tempRs.Success) return tempRs;
                rs = rs.Combine(tempRs);
                return rs;
            }

            /// <summary>
            /// Lazy backtracking variant that yields one result per combination of TargetInstance
            /// and Order alternatives, each built on currBs; a node of any other type yields
            /// nothing. With 2 TargetInstance alternatives and 3 Order alternatives each, 6 results
            /// come out, all three Order results of the first alternative before those of the
            /// second.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // rs starts as currBs, so bindings made by enclosing matchers carry into every
                // property step.
                IMatchResult rs = currBs;
                if (compound is InfPcTargetLoadOrder)
                {
                    InfPcTargetLoadOrder c = (InfPcTargetLoadOrder)compound;
                    // Each TargetInstance alternative becomes the bindings passed into the Order
                    // step, so Order is matched in the context of what TargetInstance bound.
                    foreach (var targetInstanceRs in TargetInstancePropMatcher.MultiMatchCompound(c.TargetInstance, rs, ctxt))
                    {
                        rs = targetInstanceRs;
                        System.Collections.Generic.IEnumerable<IMatchResult> orderResults;
                        if (c.Order.HasValue && OrderPropMatcher.Specified)
                        {
                            orderResults = OrderPropMatcher.Matcher.MultiMatchCompound(c.Order.Value, rs, ctxt);
                        }
                        else if (!c.Order.HasValue && !OrderPropMatcher.Specified)
                        {
                            // An absent Order with an unspecified option contributes exactly one
                            // result, the current bindings, so the TargetInstance alternative
                            // still reaches the yield.
                            orderResults = MatchResult.SingleElementSequence(rs);
                        }
                        else
                        {
                            // The presence mismatch does not depend on the TargetInstance
                            // alternative, and it is met before anything is yielded, so leaving
                            // the loop here ends the sequence with no results at all.
                            break;
                        }
                        foreach (var orderRs in orderResults)
                        {
                            rs = orderRs;
                            yield return rs;
                        }
                    }
                }
            }

            /// <summary>
            /// Emits text of the form (InfPcTargetLoadOrder _: ((@`_.TargetInstance`
            /// :X)&amp;(@`_.Order` :Y))), where X and Y are whatever each sub-matcher appends;
            /// three parentheses open before the first clause and the last two appends close the
            /// outer ones, so the balance must be kept when clauses are added.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcTargetLoadOrder _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TargetInstance` :");
                TargetInstancePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Order` :");
                // The Order clause is appended whatever the option holds; its contents are left to
                // the OptionMatcher.
                OrderPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matcher for InfPcTask nodes over twelve properties: three plain ones through IMatcher,
        /// five optional ones through OptionMatcher and four sequences through ISeqMatcher.
        /// </summary>
        public class InfPcTaskMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The parameter order is the property order used by Match, MultiMatchCompound and the
            /// generated pattern, and the arguments are stored without null checks.
            /// </summary>
            public InfPcTaskMatcher(IMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, IMatcher TypePropMatcher, IMatcher ReusablePropMatcher, OptionMatcher ParentPropMatcher, OptionMatcher ParentTypePropMatcher, OptionMatcher VersionNumberPropMatcher, ISeqMatcher<InfPcAttribute> AttributesPropMatcher
                                    , ISeqMatcher<InfPcNamedElement> ExprMacroDependenciesPropMatcher, OptionMatcher TimerPropMatcher, ISeqMatcher<InfPcValuePair> ValuePairsPropMatcher, ISeqMatcher<InfPcResourceReference> ResourceReferencesPropMatcher)
            {
                // Parameters share the field names and shadow them, so the this. prefix is what
                // makes each assignment reach the field instead of reassigning the parameter.
                this.NamePropMatcher = NamePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.TypePropMatcher = TypePropMatcher;
                this.ReusablePropMatcher = ReusablePropMatcher;
                this.ParentPropMatcher = ParentPropMatcher;
                this.ParentTypePropMatcher = ParentTypePropMatcher;
                this.VersionNumberPropMatcher = VersionNumberPropMatcher;
                this.AttributesPropMatcher = AttributesPropMatcher;
                this.ExprMacroDependenciesPropMatcher = ExprMacroDependenciesPropMatcher;
                this.TimerPropMatcher = TimerPropMatcher;
                this.ValuePairsPropMatcher = ValuePairsPropMatcher;
                this.ResourceReferencesPropMatcher = ResourceReferencesPropMatcher;
            }

            #region Fields for Matchers of Props

            /// <summary>
            /// Assigned by the constructor and only read afterwards by the matching and pattern
            /// methods of this class.
            /// </summary>
            private IMatcher NamePropMatcher;
            private OptionMatcher DescriptionPropMatcher;
            private IMatcher TypePropMatcher;
            private IMatcher ReusablePropMatcher;
            private OptionMatcher ParentPropMatcher;
            private OptionMatcher ParentTypePropMatcher;
            private OptionMatcher VersionNumberPropMatcher;
            private ISeqMatcher<InfPcAttribute> AttributesPropMatcher;
            private ISeqMatcher<InfPcNamedElement> ExprMacroDependenciesPropMatcher;
            private OptionMatcher TimerPropMatcher;
            private ISeqMatcher<InfPcValuePair> ValuePairsPropMatcher;
            private ISeqMatcher<InfPcResourceReference> ResourceReferencesPropMatcher;

            #endregion
            /// <summary>
            /// Checks the twelve properties in declaration order and stops at the first failure, so
            /// later sub-matchers never run once an earlier one fails. The failure returned is the
            /// sub-matcher's own result, or MatchResult.Fail when an optional property's presence
            /// disagrees with its pattern.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is InfPcTask)) return MatchResult.Fail;
                InfPcTask _ = (InfPcTask)compound;
                var rs = new MatchResult(true);
                var tempRs = NamePropMatcher.MatchCompound(_.Name);
                if (!tempRs.Success) return tempRs;
                rs = rs.Combine(tempRs);
                // Every optional property here follows one presence rule: present and Specified is
                // matched by the wrapped Matcher, absent and not Specified passes, anything else
                // fails.
                if (_.Description.HasValue && DescriptionPropMatcher.Specified)
                {
                    tempRs = DescriptionPropMatcher.Matcher.MatchCompound(_.Description.Value);
                }
                else if (!_.Description.HasValue && !DescriptionPropMatcher.Specified)
                {
                    tempRs = new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
                if (!tempRs.Success) return tempRs;
                rs = rs.Combine(tempRs);
                tempRs = TypePropMatcher.MatchCompound(_.Type);
                if (!tempRs.Success) return tempRs;
                rs = rs.Combine(tempRs);
                tempRs = ReusablePropMatcher.MatchCompound(_.Reusable);
                if (!tempRs.Success) return tempRs;
                rs = rs.Combine(tempRs);
                if (_.Parent.HasValue && ParentPropMatcher.Specified)
                {
                    tempRs = ParentPropMatcher.Matcher.MatchCompound(_.Parent.Value);
                }
                else if (!_.Parent.HasValue && !ParentPropMatcher.Specified)
                {
                    tempRs = new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
                if (!tempRs.Success) return tempRs;
                rs = rs.Combine(tempRs);
                if (_.ParentType.HasValue && ParentTypePropMatcher.Specified)
                {
                    tempRs = ParentTypePropMatcher.Matcher.MatchCompound(_.ParentType.Value);
                }
                else if (!_.ParentType.HasValue && !ParentTypePropMatcher.Specified)
                {
                    tempRs = new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
                if (!tempRs.Success) return tempRs;
                rs = rs.Combine(tempRs);
                if (_.VersionNumber.HasValue && VersionNumberPropMatcher.Specified)
                {
                    tempRs = VersionNumberPropMatcher.Matcher.MatchCompound(_.VersionNumber.Value);
                }
                else if (!_.VersionNumber.HasValue && !VersionNumberPropMatcher.Specified)
                {
                    tempRs = new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
                if (!tempRs.Success) return tempRs;
                rs = rs.Combine(tempRs);
                // Sequence matchers get the start index 0 and the whole list, so each sequence
                // pattern is matched from the list's first element.
                tempRs = AttributesPropMatcher.Match(0, _.Attributes);
                if (!tempRs.Success) return tempRs;
                rs = rs.Combine(tempRs);
                tempRs = ExprMacroDependenciesPropMatcher.Match(0, _.ExprMacroDependencies);
                if (!tempRs.Success) return tempRs;
                rs = rs.Combine(tempRs);
                if (_.Timer.HasValue && TimerPropMatcher.Specified)
                {
                    tempRs = TimerPropMatcher.Matcher.MatchCompound(_.Timer.Value);
                }
                else if (!_.Timer.HasValue && !TimerPropMatcher.Specified)
                {
                    tempRs = new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
                if (!tempRs.Success) return tempRs;
                rs = rs.Combine(tempRs);
                tempRs = ValuePairsPropMatcher.Match(0, _.ValuePairs);
                if (!tempRs.Success) return tempRs;
                rs = rs.Combine(tempRs);
                tempRs = ResourceReferencesPropMatcher.Match(0, _.ResourceReferences);
                if (!tempRs.Success) return tempRs;
                rs = rs.Combine(tempRs);
                return rs;
            }

            /// <summary>
            /// Depth-first search over all twelve properties in the same order as Match, each loop
            /// level feeding its result into the next as the current bindings. A full result is
            /// yielded only from the innermost ResourceReferences loop, so every yield carries
            /// bindings from all properties, and the number of results is the product of the
            /// alternatives along each path.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult rs = currBs;
                if (compound is InfPcTask)
                {
                    InfPcTask c = (InfPcTask)compound;
                    // Name alternatives drive the outermost loop, so every result reached from one
                    // Name alternative comes out before the next Name alternative is tried.
                    foreach (var nameRs in NamePropMatcher.MultiMatchCompound(c.Name, rs, ctxt))
                    {
                        rs = nameRs;
                        System.Collections.Generic.IEnumerable<IMatchResult> descriptionResults;
                        if (c.Description.HasValue && DescriptionPropMatcher.Specified)
                        {
                            descriptionResults = DescriptionPropMatcher.Matcher.MultiMatchCompound(c.Description.Value, rs, ctxt);
                        }
                        else if (!c.Description.HasValue && !DescriptionPropMatcher.Specified)
                        {
                            descriptionResults = MatchResult.SingleElementSequence(rs);
                        }
                        else
                        {
                            // Leaving the Name loop ends the method, the same outcome as the yield
                            // break used for the later optional properties.
                            break;
                        }
                        foreach (var descriptionRs in descriptionResults)
                        {
                            rs = descriptionRs;
                            foreach (var typeRs in TypePropMatcher.MultiMatchCompound(c.Type, rs, ctxt))
                            {
                                rs = typeRs;
                                foreach (var reusableRs in ReusablePropMatcher.MultiMatchCompound(c.Reusable, rs, ctxt))
                                {
                                    rs = reusableRs;
                                    System.Collections.Generic.IEnumerable<IMatchResult> parentResults;
                                    if (c.Parent.HasValue && ParentPropMatcher.Specified)
                                    {
                                        parentResults = ParentPropMatcher.Matcher.MultiMatchCompound(c.Parent.Value, rs, ctxt);
                                    }
                                    else if (!c.Parent.HasValue && !ParentPropMatcher.Specified)
                                    {
                                        parentResults = MatchResult.SingleElementSequence(rs);
                                    }
                                    else
                                    {
                                        // A presence mismatch on Parent ends the whole
                                        // enumeration, including untried Name, Type or Reusable
                                        // alternatives; presence does not vary between those
                                        // alternatives and the mismatch is met before any yield,
                                        // so none of them could have produced a result.
                                        yield break;
                                    }
                                    foreach (var parentRs in parentResults)
                                    {
                                        rs = parentRs;
                                        System.Collections.Generic.IEnumerable<IMatchResult> parentTypeResults;
                                        if (c.ParentType.HasValue && ParentTypePropMatcher.Specified)
                                        {
                                            parentTypeResults = ParentTypePropMatcher.Matcher.MultiMatchCompound(c.ParentType.Value, rs, ctxt);
                                        }
                                        else if (!c.ParentType.HasValue && !ParentTypePropMatcher.Specified)
                                        {
                                            parentTypeResults = MatchResult.SingleElementSequence(rs);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (var parentTypeRs in parentTypeResults)
                                        {
                                            rs = parentTypeRs;
                                            System.Collections.Generic.IEnumerable<IMatchResult> versionNumberResults;
                                            if (c.VersionNumber.HasValue && VersionNumberPropMatcher.Specified)
                                            {
                                                versionNumberResults = VersionNumberPropMatcher.Matcher.MultiMatchCompound(c.VersionNumber.Value, rs, ctxt);
                                            }
                                            else if (!c.VersionNumber.HasValue && !VersionNumberPropMatcher.Specified)
                                            {
                                                versionNumberResults = MatchResult.SingleElementSequence(rs);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (var versionNumberRs in versionNumberResults)
                                            {
                                                rs = versionNumberRs;
                                                // Each sequence matcher may yield several
                                                // alternatives, and each one is carried separately
                                                // through all the remaining properties.
                                                foreach (var attributesRs in AttributesPropMatcher.MultiMatch(0, c.Attributes, rs, ctxt))
                                                {
                                                    rs = attributesRs;
                                                    foreach (var exprMacroDependenciesRs in ExprMacroDependenciesPropMatcher.MultiMatch(0, c.ExprMacroDependencies, rs, ctxt))
                                                    {
                                                        rs = exprMacroDependenciesRs;
                                                        System.Collections.Generic.IEnumerable<IMatchResult> timerResults;
                                                        if (c.Timer.HasValue && TimerPropMatcher.Specified)
                                                        {
                                                            timerResults = TimerPropMatcher.Matcher.MultiMatchCompound(c.Timer.Value, rs, ctxt);
                                                        }
                                                        else if (!c.Timer.HasValue && !TimerPropMatcher.Specified)
                                                        {
                                                            timerResults = MatchResult.SingleElementSequence(rs);
                                                        }
                                                        else
                                                        {
                                                            yield break;
                                                        }
                                                        foreach (var timerRs in timerResults)
                                                        {
                                                            rs = timerRs;
                                                            foreach (var valuePairsRs in ValuePairsPropMatcher.MultiMatch(0, c.ValuePairs, rs, ctxt))
                                                            {
                                                                rs = valuePairsRs;
                                                                foreach (var resourceReferencesRs in ResourceReferencesPropMatcher.MultiMatch(0, c.ResourceReferences, rs, ctxt))
                                                                {
                                                                    rs = resourceReferencesRs;
                                                                    // rs is reassigned at the top of every loop body, so
                                                                    // when an outer loop moves on, it starts from its
                                                                    // own alternative and not from bindings left by an
                                                                    // inner loop.
                                                                    yield return rs;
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
            /// Produces one parenthesised @`_.Property` clause per property, joined by &amp; inside
            /// (InfPcTask _: ( ... )), in the same order the properties are matched.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcTask _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                // Optional properties get a clause like any other; what it contains when the
                // option is not Specified is up to the OptionMatcher.
                DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Reusable` :");
                ReusablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Parent` :");
                ParentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParentType` :");
                ParentTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VersionNumber` :");
                VersionNumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Attributes` :");
                // Sequence matchers append their own pattern text for the list after the property
                // label, just as the single-value matchers do.
                AttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExprMacroDependencies` :");
                ExprMacroDependenciesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Timer` :");
                TimerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ValuePairs` :");
                ValuePairsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ResourceReferences` :");
                ResourceReferencesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers balance the ": (" and the first "(" written before the Name
                // clause; each clause closes its own parenthesis.
                builder.Append(")");
                builder.Append(")");
            }

        }
        public partial class InfPcTaskInstanceMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Eighteen sub-matchers for InfPcTaskInstance properties: Name, Description, TaskType,
            /// TaskName and Reusable are plain IMatcher, six properties go through OptionMatcher
            /// and seven lists through ISeqMatcher. Description is mandatory here, unlike the
            /// optional Description of the task matcher.
            /// </summary>
            private IMatcher NamePropMatcher;
            private IMatcher DescriptionPropMatcher;
            private IMatcher TaskTypePropMatcher;
            private IMatcher TaskNamePropMatcher;
            private OptionMatcher IsEnabledPropMatcher;
            private IMatcher ReusablePropMatcher;
            private OptionMatcher TreatInputLinkAsAndPropMatcher;
            private OptionMatcher FailParentIfInstanceFailsPropMatcher;
            private OptionMatcher FailParentIfInstanceDidNotRunPropMatcher;
            private OptionMatcher ServerOverridePropMatcher;
            private ISeqMatcher<InfPcAttribute> AttributesPropMatcher;
            private ISeqMatcher<InfPcWorkflowVariable> WorkflowVariablesPropMatcher;
            private ISeqMatcher<InfPcValuePair> ValuePairsPropMatcher;
            private OptionMatcher ConfigReferencePropMatcher;
            private ISeqMatcher<InfPcSessionComponent> SessionComponentsPropMatcher;
            private ISeqMatcher<InfPcSessionExtension> SessionExtensionsPropMatcher;
            private ISeqMatcher<InfPcResourceReference> ResourceReferencesPropMatcher;
            private ISeqMatcher<InfPcTransformResourceRef> TransformResourceRefsPropMatcher;

            /// <summary>
            /// Arguments arrive in the same order as the fields are declared, and each parameter
            /// shadows the field of the same name.
            /// </summary>
            public InfPcTaskInstanceMatcher(IMatcher NamePropMatcher, IMatcher DescriptionPropMatcher, IMatcher TaskTypePropMatcher, IMatcher TaskNamePropMatcher, OptionMatcher IsEnabledPropMatcher, IMatcher ReusablePropMatcher, OptionMatcher TreatInputLinkAsAndPropMatcher, OptionMatcher FailParentIfInstanceFailsPropMatcher, OptionMatcher FailParentIfInstanceDidNotRunPropMatcher, OptionMatcher ServerOverridePropMatcher, ISeqMatcher<InfPcAttribute> AttributesPropMatcher
                                    , ISeqMatcher<InfPcWorkflowVariable> WorkflowVariablesPropMatcher, ISeqMatcher<InfPcValuePair> ValuePairsPropMatcher, OptionMatcher ConfigReferencePropMatcher, ISeqMatcher<InfPcSessionComponent> SessionComponentsPropMatcher, ISeqMatcher<InfPcSessionExtension> SessionExtensionsPropMatcher, ISeqMatcher<InfPcResourceReference> ResourceReferencesPropMatcher, ISeqMatcher<InfPcTransformResourceRef> TransformResourceRefsPropMatcher)
            {
                // Each argument is copied into its field through the this. prefix, without null
                // checks.
                this.NamePropMatcher = NamePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.TaskTypePropMatcher = TaskTypePropMatcher;
                this.TaskNamePropMatcher = TaskNamePropMatcher;
                this.IsEnabledPropMatcher = IsEnabledPropMatcher;
                this.ReusablePropMatcher = ReusablePropMatcher;
                this.TreatInputLinkAsAndPropMatcher = TreatInputLinkAsAndPropMatcher;
                this.FailParentIfInstanceFailsPropMatcher = FailParentIfInstanceFailsPropMatcher;
                this.FailParentIfInstanceDidNotRunPropMatcher = FailParentIfInstanceDidNotRunPropMatcher;
                this.ServerOverridePropMatcher = ServerOverridePropMatcher;
                this.AttributesPropMatcher = AttributesPropMatcher;
                this.WorkflowVariablesPropMatcher = WorkflowVariablesPropMatcher;
                this.ValuePairsPropMatcher = ValuePairsPropMatcher;
                this.ConfigReferencePropMatcher = ConfigReferencePropMatcher;
                this.SessionComponentsPropMatcher = SessionComponentsPropMatcher;
                this.SessionExtensionsPropMatcher = SessionExtensionsPropMatcher;
                this.ResourceReferencesPropMatcher = ResourceReferencesPropMatcher;
                this.TransformResourceRefsPropMatcher = TransformResourceRefsPropMatcher;
            }
        }
    }
}

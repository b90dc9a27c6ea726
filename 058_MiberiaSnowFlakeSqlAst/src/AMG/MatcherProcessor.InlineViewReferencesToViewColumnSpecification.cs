/*
 * Tests syntax-tree nodes for view constraints, view clustering and view column specifications
 * against matcher patterns, with one matcher class per node type. Each class checks the node's
 * runtime type and then visits its properties in a fixed order. An optional property passes only
 * when its presence on the node agrees with whether its matcher is specified. Match returns one
 * result and stops at the first property that fails. MultiMatchCompound lazily yields every
 * combination of bindings, threading the current binding state from each property into the next.
 * GenerateMatchinePattern writes a textual form of the same pattern.
 */
#pragma warning disable 1591
namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    using System.Linq;
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.SnowFlake.Script.Ast;
    
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Class for matching a tree to the two-way GAST
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SfInlineViewReferencesConstraintMatcher : BaseTypeMatcher {

            /// <summary>
            /// Decides in one pass whether the node is an SfInlineViewReferencesConstraint whose
            /// seven properties all satisfy their matchers. The properties are checked in this
            /// order: Constraint, ConstraintName, TableName, Lpar, ColumnName, Rpar, Properties.
            /// Each successful property result is folded into the running result. The first failure
            /// is returned at once, so later properties are never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Holds the running combination of property results, or Fail when the node has
                // another type.
                IMatchResult result;
                if (compound is SfInlineViewReferencesConstraint typedCompound)
                {
                    IMatchResult currentResult;

                    // Seeds the fold with a plain success so the first Combine has something to
                    // merge into; this also keeps a type match valid when every property passes
                    // trivially.
                    result = new MatchResult(true);

                    // Optional-property rule: a present value with a specified matcher delegates
                    // to that matcher, and an absent value with an unspecified matcher passes. For
                    // example, a node with no Constraint checked by a pattern that does not
                    // specify one yields success without calling any matcher.
                    if (typedCompound.Constraint.HasValue && ConstraintPropMatcher.Specified) {
                        currentResult = ConstraintPropMatcher.Matcher.MatchAtom(typedCompound.Constraint.Value);
                    } else if (!typedCompound.Constraint.HasValue && !ConstraintPropMatcher.Specified) {
                        currentResult = new MatchResult(true);
                    } else {
                        // The remaining cases are a mismatch: the value is present but the pattern
                        // leaves it unspecified, or the pattern specifies it but the node lacks
                        // it. Both fail.
                        currentResult = MatchResult.Fail;
                    }
                    
                    // Returns the failing property result itself rather than the accumulated
                    // result, so earlier partial bindings are discarded.
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);

                    // ConstraintName is matched as a compound node, whereas Constraint, Lpar and
                    // Rpar go through MatchAtom.
                    if (typedCompound.ConstraintName.HasValue && ConstraintNamePropMatcher.Specified) {
                        currentResult = ConstraintNamePropMatcher.Matcher.MatchCompound(typedCompound.ConstraintName.Value);
                    } else if (!typedCompound.ConstraintName.HasValue && !ConstraintNamePropMatcher.Specified) {
                        currentResult = new MatchResult(true);
                    } else {
                        currentResult = MatchResult.Fail;
                    }
                    
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);
                    
                    {
                        // TableName is not optional here, so its matcher is applied directly and
                        // no presence check is made.
                        currentResult = TableNamePropMatcher.MatchCompound(typedCompound.TableName);
                    }
                    
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);

                    // Lpar follows the same optional-atom rule as Constraint: a present
                    // parenthesis needs a specified matcher, and an absent one needs an
                    // unspecified matcher.
                    if (typedCompound.Lpar.HasValue && LparPropMatcher.Specified) {
                        currentResult = LparPropMatcher.Matcher.MatchAtom(typedCompound.Lpar.Value);
                    } else if (!typedCompound.Lpar.HasValue && !LparPropMatcher.Specified) {
                        currentResult = new MatchResult(true);
                    } else {
                        currentResult = MatchResult.Fail;
                    }
                    
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);

                    // ColumnName is optional on this node and is matched as a compound when
                    // present.
                    if (typedCompound.ColumnName.HasValue && ColumnNamePropMatcher.Specified) {
                        currentResult = ColumnNamePropMatcher.Matcher.MatchCompound(typedCompound.ColumnName.Value);
                    } else if (!typedCompound.ColumnName.HasValue && !ColumnNamePropMatcher.Specified) {
                        currentResult = new MatchResult(true);
                    } else {
                        currentResult = MatchResult.Fail;
                    }
                    
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);

                    // Rpar is checked after ColumnName, mirroring Lpar, using the atom form of the
                    // matcher.
                    if (typedCompound.Rpar.HasValue && RparPropMatcher.Specified) {
                        currentResult = RparPropMatcher.Matcher.MatchAtom(typedCompound.Rpar.Value);
                    } else if (!typedCompound.Rpar.HasValue && !RparPropMatcher.Specified) {
                        currentResult = new MatchResult(true);
                    } else {
                        currentResult = MatchResult.Fail;
                    }
                    
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);

                    // Properties is the last optional compound, and its result completes the
                    // combined match.
                    if (typedCompound.Properties.HasValue && PropertiesPropMatcher.Specified) {
                        currentResult = PropertiesPropMatcher.Matcher.MatchCompound(typedCompound.Properties.Value);
                    } else if (!typedCompound.Properties.HasValue && !PropertiesPropMatcher.Specified) {
                        currentResult = new MatchResult(true);
                    } else {
                        currentResult = MatchResult.Fail;
                    }
                    
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);

                } else {
                
                    // Any node that is not an SfInlineViewReferencesConstraint fails outright, and
                    // no property matcher runs.
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Enumerates every way the node can match, starting from the binding state currBs.
            /// Each property stage takes the state produced by the stage before it, and a nested
            /// loop explores each alternative. The number of results yielded is the product of the
            /// alternatives per stage; for example, two TableName bindings and three Properties
            /// bindings with all other stages single give six results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // temp carries the binding state being extended; each loop level overwrites it
                // with the alternative it is currently exploring.
                IMatchResult temp = currBs;
                if (compound is SfInlineViewReferencesConstraint typedCompound)
                {

                    IEnumerable<IMatchResult> matchResults;

                    // Options use the same presence rule as Match, but a satisfied-absent option
                    // passes the incoming state through unchanged as a one-element sequence.
                    if (typedCompound.Constraint.HasValue && ConstraintPropMatcher.Specified) {
                        matchResults = ConstraintPropMatcher.Matcher.MultiMatchAtom(typedCompound.Constraint.Value, temp, ctxt);
                    } else if (!typedCompound.Constraint.HasValue && !ConstraintPropMatcher.Specified) {
                        matchResults = MatchResult.SingleElementSequence(temp);
                    } else {
                        // On a presence mismatch the iterator ends before yielding anything, so
                        // the caller sees an empty sequence.
                        yield break;
                    }

                    // foreach has already taken its enumerator from matchResults, so the inner
                    // stages can reassign that variable without disturbing this loop.
                    foreach (IMatchResult matchResult0 in matchResults)
                    {
                        temp = matchResult0;

                        if (typedCompound.ConstraintName.HasValue && ConstraintNamePropMatcher.Specified) {
                            matchResults = ConstraintNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.ConstraintName.Value, temp, ctxt);
                        } else if (!typedCompound.ConstraintName.HasValue && !ConstraintNamePropMatcher.Specified) {
                            matchResults = MatchResult.SingleElementSequence(temp);
                        } else {
                            // break leaves the Constraint loop, after which the method ends.
                            // HasValue and Specified do not change between iterations, so a
                            // mismatch is hit on the first pass and nothing is yielded, which is
                            // the same as yield break.
                            break;
                        }

                        foreach (IMatchResult matchResult1 in matchResults)
                        {
                            temp = matchResult1;    
                            
                            // TableName is required, so its alternatives are enumerated directly
                            // with no presence check.
                            foreach (IMatchResult matchResult2 in TableNamePropMatcher.MultiMatchCompound(typedCompound.TableName, temp, ctxt))
                            {
                                temp = matchResult2;
                                 
                                if (typedCompound.Lpar.HasValue && LparPropMatcher.Specified) {
                                    matchResults = LparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Lpar.Value, temp, ctxt);
                                } else if (!typedCompound.Lpar.HasValue && !LparPropMatcher.Specified) {
                                    matchResults = MatchResult.SingleElementSequence(temp);
                                } else {
                                    // The Lpar check depends only on the node and the pattern.
                                    // When it fails, the iterator stops on the first pass through
                                    // this level, before any result escapes.
                                    yield break;
                                }

                                foreach (IMatchResult matchResult3 in matchResults)
                                {
                                    temp = matchResult3;                              
                                    
                                    // ColumnName alternatives are built from the state that
                                    // already includes the Constraint, ConstraintName, TableName
                                    // and Lpar bindings.
                                    if (typedCompound.ColumnName.HasValue && ColumnNamePropMatcher.Specified) {
                                        matchResults = ColumnNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.ColumnName.Value, temp, ctxt);
                                    } else if (!typedCompound.ColumnName.HasValue && !ColumnNamePropMatcher.Specified) {
                                        matchResults = MatchResult.SingleElementSequence(temp);
                                    } else {
                                        yield break;
                                    }

                                    foreach (IMatchResult matchResult4 in matchResults)
                                    {
                                        temp = matchResult4;                             
                                        
                                        // Rpar is checked next, following the same presence rule
                                        // as Lpar.
                                        if (typedCompound.Rpar.HasValue && RparPropMatcher.Specified) {
                                            matchResults = RparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Rpar.Value, temp, ctxt);
                                        } else if (!typedCompound.Rpar.HasValue && !RparPropMatcher.Specified) {
                                            matchResults = MatchResult.SingleElementSequence(temp);
                                        } else {
                                            yield break;
                                        }

                                        foreach (IMatchResult matchResult5 in matchResults)
                                        {
                                            temp = matchResult5;                              
                                            
                                            // Properties is the innermost stage, so each of its
                                            // alternatives is a complete binding for the whole
                                            // node.
                                            if (typedCompound.Properties.HasValue && PropertiesPropMatcher.Specified) {
                                                matchResults = PropertiesPropMatcher.Matcher.MultiMatchCompound(typedCompound.Properties.Value, temp, ctxt);
                                            } else if (!typedCompound.Properties.HasValue && !PropertiesPropMatcher.Specified) {
                                                matchResults = MatchResult.SingleElementSequence(temp);
                                            } else {
                                                yield break;
                                            }

                                            foreach (IMatchResult matchResult6 in matchResults)
                                            {
                                                temp = matchResult6;                             
                                                // Each state that survives all seven stages is
                                                // yielded at once; results stream lazily as the
                                                // caller enumerates them.
                                                yield return temp;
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
            /// Writes the pattern as a conjunction of per-property sub-patterns in the same order
            /// Match uses. The output has the form "(SfInlineViewReferencesConstraint _:
            /// ((@`_.Constraint` :A)&amp;(@`_.ConstraintName` :B)&amp;...&amp;(@`_.Properties`
            /// :G)))", where A to G are the texts written by the property matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The underscore names the node being matched, and each later "@`_.Name`" label
                // refers to a property of that node.
                builder.Append("SfInlineViewReferencesConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Constraint` :");
                // The property matcher appends its own text in place, so the order of these calls
                // fixes the order of the sub-patterns.
                this.ConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the property sub-patterns, matching the rule in Match that every
                // property must succeed.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConstraintName` :");
                this.ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                this.TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Properties` :");
                this.PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The first closing parenthesis ends the conjunction opened by ": (", and the
                // second ends the group opened at the start.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SfOutOfLineViewConstraint nodes on three properties in this order: the optional
        /// Constraint atom, the optional ConstraintName compound and the required ConstraintBody
        /// compound.
        /// </summary>
        public class SfOutOfLineViewConstraintMatcher : BaseTypeMatcher {

            /// <summary>
            /// Option wrapper for the Constraint atom; its Specified flag must agree with whether
            /// the node has a Constraint.
            /// </summary>
            private OptionMatcher ConstraintPropMatcher;

            private OptionMatcher ConstraintNamePropMatcher;

            /// <summary>
            /// Plain matcher for ConstraintBody, which every matched node must satisfy.
            /// </summary>
            private IMatcher ConstraintBodyPropMatcher;

            /// <summary>
            /// Stores the three property matchers unchanged; no checks are made here.
            /// </summary>
            public SfOutOfLineViewConstraintMatcher(OptionMatcher ConstraintPropMatcher, OptionMatcher ConstraintNamePropMatcher, IMatcher ConstraintBodyPropMatcher)
            {
                this.ConstraintPropMatcher = ConstraintPropMatcher;
                this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
                this.ConstraintBodyPropMatcher = ConstraintBodyPropMatcher;
            }

            /// <summary>
            /// Works like the inline variant's Match: it tests the type, folds each passing
            /// property result into the running result, and returns the first failing property
            /// result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfOutOfLineViewConstraint typedCompound)
                {
                    IMatchResult currentResult;

                    result = new MatchResult(true);

                    // Example: a node with a Constraint matched by a pattern whose option is
                    // unspecified falls to the final branch and fails.
                    if (typedCompound.Constraint.HasValue && ConstraintPropMatcher.Specified) {
                        currentResult = ConstraintPropMatcher.Matcher.MatchAtom(typedCompound.Constraint.Value);
                    } else if (!typedCompound.Constraint.HasValue && !ConstraintPropMatcher.Specified) {
                        currentResult = new MatchResult(true);
                    } else {
                        currentResult = MatchResult.Fail;
                    }
                    
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);

                    if (typedCompound.ConstraintName.HasValue && ConstraintNamePropMatcher.Specified) {
                        currentResult = ConstraintNamePropMatcher.Matcher.MatchCompound(typedCompound.ConstraintName.Value);
                    } else if (!typedCompound.ConstraintName.HasValue && !ConstraintNamePropMatcher.Specified) {
                        currentResult = new MatchResult(true);
                    } else {
                        currentResult = MatchResult.Fail;
                    }
                    
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);
                    
                    {
                        // ConstraintBody is always matched, because the node carries it as a
                        // required value.
                        currentResult = ConstraintBodyPropMatcher.MatchCompound(typedCompound.ConstraintBody);
                    }
                    
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);

                } else {
                
                    // Nodes of any other type fail without running the property matchers.
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields every binding state that extends currBs through Constraint, ConstraintName
            /// and ConstraintBody, in that nesting order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult temp = currBs;
                if (compound is SfOutOfLineViewConstraint typedCompound)
                {

                    IEnumerable<IMatchResult> matchResults;

                    if (typedCompound.Constraint.HasValue && ConstraintPropMatcher.Specified) {
                        matchResults = ConstraintPropMatcher.Matcher.MultiMatchAtom(typedCompound.Constraint.Value, temp, ctxt);
                    } else if (!typedCompound.Constraint.HasValue && !ConstraintPropMatcher.Specified) {
                        matchResults = MatchResult.SingleElementSequence(temp);
                    } else {
                        // A Constraint presence mismatch ends the sequence empty.
                        yield break;
                    }

                    foreach (IMatchResult matchResult0 in matchResults)
                    {
                        temp = matchResult0;

                        if (typedCompound.ConstraintName.HasValue && ConstraintNamePropMatcher.Specified) {
                            matchResults = ConstraintNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.ConstraintName.Value, temp, ctxt);
                        } else if (!typedCompound.ConstraintName.HasValue && !ConstraintNamePropMatcher.Specified) {
                            matchResults = MatchResult.SingleElementSequence(temp);
                        } else {
                            // break leaves the only outer loop and the method then ends. The
                            // ConstraintName check is the same on every pass, so on a mismatch
                            // nothing is ever yielded.
                            break;
                        }

                        foreach (IMatchResult matchResult1 in matchResults)
                        {
                            temp = matchResult1;    
                            
                            // Each ConstraintBody alternative is a complete binding and is yielded
                            // directly.
                            foreach (IMatchResult matchResult2 in ConstraintBodyPropMatcher.MultiMatchCompound(typedCompound.ConstraintBody, temp, ctxt))
                            {
                                temp = matchResult2;
                                yield return temp;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(SfOutOfLineViewConstraint _: ((@`_.Constraint` :A)&amp;(@`_.ConstraintName`
            /// :B)&amp;(@`_.ConstraintBody` :C)))", where A, B and C come from the three property
            /// matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfOutOfLineViewConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Constraint` :");
                this.ConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConstraintName` :");
                this.ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConstraintBody` :");
                this.ConstraintBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SfViewClusterBy nodes, whose only checked property is the required ClusterBy
        /// compound.
        /// </summary>
        public class SfViewClusterByMatcher : BaseTypeMatcher {

            private IMatcher ClusterByPropMatcher;

            public SfViewClusterByMatcher(IMatcher ClusterByPropMatcher)
            {
                this.ClusterByPropMatcher = ClusterByPropMatcher;
            }

            /// <summary>
            /// Success is exactly the ClusterBy result combined onto a plain success. A ClusterBy
            /// failure is returned as is, and a different node type gives Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfViewClusterBy typedCompound)
                {
                    IMatchResult currentResult;

                    result = new MatchResult(true);
                    
                    {
                        // With only one property there is no optional case, so the result rests
                        // entirely on this call.
                        currentResult = ClusterByPropMatcher.MatchCompound(typedCompound.ClusterBy);
                    }
                    
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);

                } else {
                
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Passes each ClusterBy alternative straight through. For a node of another type the
            /// loop never runs and the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult temp = currBs;
                if (compound is SfViewClusterBy typedCompound)
                {
                    foreach (IMatchResult matchResult0 in ClusterByPropMatcher.MultiMatchCompound(typedCompound.ClusterBy, temp, ctxt))
                    {
                        temp = matchResult0;
                        yield return temp;
                    }
                }
            }
            
            /// <summary>
            /// For a child pattern text X this writes "(SfViewClusterBy _: ((@`_.ClusterBy` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfViewClusterBy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ClusterBy` :");
                this.ClusterByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class SfViewColumnSpecificationMatcher : BaseTypeMatcher {

            /// <summary>
            /// ColumnName is required here, unlike the optional ColumnName on the inline references
            /// constraint.
            /// </summary>
            private IMatcher ColumnNamePropMatcher;

            /// <summary>
            /// This option, like the next four, applies the presence rule: node value and Specified
            /// must agree, or the match fails.
            /// </summary>
            private OptionMatcher ProjectionPolicyPropMatcher;

            private OptionMatcher MaskingPolicyPropMatcher;

            private OptionMatcher TagClausePropMatcher;

            private OptionMatcher PrivacyDomainPropMatcher;

            private OptionMatcher CommentClausePropMatcher;

            /// <summary>
            /// Sequence matcher over the node's list of inline constraints, typed to the element
            /// type SfInlineViewConstraint.
            /// </summary>
            private ISeqMatcher<SfInlineViewConstraint> InlineConstraintsPropMatcher;

            /// <summary>
            /// Takes the matchers in the same order the match methods visit the properties.
            /// </summary>
            public SfViewColumnSpecificationMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher ProjectionPolicyPropMatcher, OptionMatcher MaskingPolicyPropMatcher, OptionMatcher TagClausePropMatcher, OptionMatcher PrivacyDomainPropMatcher, OptionMatcher CommentClausePropMatcher, ISeqMatcher<SfInlineViewConstraint> InlineConstraintsPropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.ProjectionPolicyPropMatcher = ProjectionPolicyPropMatcher;
                this.MaskingPolicyPropMatcher = MaskingPolicyPropMatcher;
                this.TagClausePropMatcher = TagClausePropMatcher;
                this.PrivacyDomainPropMatcher = PrivacyDomainPropMatcher;
                this.CommentClausePropMatcher = CommentClausePropMatcher;
                this.InlineConstraintsPropMatcher = InlineConstraintsPropMatcher;
            }

            /// <summary>
            /// Checks ColumnName first, then the five optional policy and clause properties, then
            /// the InlineConstraints sequence. It returns the first failing result, or the
            /// combination of all seven results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfViewColumnSpecification typedCompound)
                {
                    IMatchResult currentResult;

                    result = new MatchResult(true);
                    
                    {
                        // A ColumnName failure ends the match before any optional property is
                        // inspected.
                        currentResult = ColumnNamePropMatcher.MatchCompound(typedCompound.ColumnName);
                    }
                    
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);

                    // Example: a node with a ProjectionPolicy matched by a pattern with an
                    // unspecified ProjectionPolicy option fails here, even when ColumnName
                    // matched.
                    if (typedCompound.ProjectionPolicy.HasValue && ProjectionPolicyPropMatcher.Specified) {
                        currentResult = ProjectionPolicyPropMatcher.Matcher.MatchCompound(typedCompound.ProjectionPolicy.Value);
                    } else if (!typedCompound.ProjectionPolicy.HasValue && !ProjectionPolicyPropMatcher.Specified) {
                        currentResult = new MatchResult(true);
                    } else {
                        currentResult = MatchResult.Fail;
                    }
                    
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);

                    // MaskingPolicy, TagClause, PrivacyDomain and CommentClause below repeat the
                    // same three-way presence check, each using the compound form of its matcher.
                    if (typedCompound.MaskingPolicy.HasValue && MaskingPolicyPropMatcher.Specified) {
                        currentResult = MaskingPolicyPropMatcher.Matcher.MatchCompound(typedCompound.MaskingPolicy.Value);
                    } else if (!typedCompound.MaskingPolicy.HasValue && !MaskingPolicyPropMatcher.Specified) {
                        currentResult = new MatchResult(true);
                    } else {
                        currentResult = MatchResult.Fail;
                    }
                    
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);

                    if (typedCompound.TagClause.HasValue && TagClausePropMatcher.Specified) {
                        currentResult = TagClausePropMatcher.Matcher.MatchCompound(typedCompound.TagClause.Value);
                    } else if (!typedCompound.TagClause.HasValue && !TagClausePropMatcher.Specified) {
                        currentResult = new MatchResult(true);
                    } else {
                        currentResult = MatchResult.Fail;
                    }
                    
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);

                    if (typedCompound.PrivacyDomain.HasValue && PrivacyDomainPropMatcher.Specified) {
                        currentResult = PrivacyDomainPropMatcher.Matcher.MatchCompound(typedCompound.PrivacyDomain.Value);
                    } else if (!typedCompound.PrivacyDomain.HasValue && !PrivacyDomainPropMatcher.Specified) {
                        currentResult = new MatchResult(true);
                    } else {
                        currentResult = MatchResult.Fail;
                    }
                    
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);

                    if (typedCompound.CommentClause.HasValue && CommentClausePropMatcher.Specified) {
                        currentResult = CommentClausePropMatcher.Matcher.MatchCompound(typedCompound.CommentClause.Value);
                    } else if (!typedCompound.CommentClause.HasValue && !CommentClausePropMatcher.Specified) {
                        currentResult = new MatchResult(true);
                    } else {
                        currentResult = MatchResult.Fail;
                    }
                    
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);
                    
                    {
                        // The sequence matcher receives 0 together with the whole
                        // InlineConstraints list, and its single result is folded in like any
                        // other property.
                        currentResult = InlineConstraintsPropMatcher.Match(0, typedCompound.InlineConstraints);
                    }
                    
                    if (!currentResult.Success) {
                        return currentResult;
                    }

                    result = result.Combine(currentResult);

                } else {
                
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Enumerates bindings through ColumnName, the five optional properties and then the
            /// InlineConstraints sequence, each stage extending the state yielded by the stage
            /// before it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult temp = currBs;
                if (compound is SfViewColumnSpecification typedCompound)
                {
                    // ColumnName is the outermost loop, so every later stage runs once for each
                    // ColumnName alternative.
                    foreach (IMatchResult matchResult0 in ColumnNamePropMatcher.MultiMatchCompound(typedCompound.ColumnName, temp, ctxt))
                    {
                        temp = matchResult0;

                        IEnumerable<IMatchResult> matchResults;

                        if (typedCompound.ProjectionPolicy.HasValue && ProjectionPolicyPropMatcher.Specified) {
                            matchResults = ProjectionPolicyPropMatcher.Matcher.MultiMatchCompound(typedCompound.ProjectionPolicy.Value, temp, ctxt);
                        } else if (!typedCompound.ProjectionPolicy.HasValue && !ProjectionPolicyPropMatcher.Specified) {
                            matchResults = MatchResult.SingleElementSequence(temp);
                        } else {
                            // break leaves the ColumnName loop and ends the iterator.
                            // ProjectionPolicy presence is the same for every ColumnName
                            // alternative, so a mismatch stops on the first one with nothing
                            // yielded.
                            break;
                        }

                        foreach (IMatchResult matchResult1 in matchResults)
                        {
                            temp = matchResult1;
                             
                            if (typedCompound.MaskingPolicy.HasValue && MaskingPolicyPropMatcher.Specified) {
                                matchResults = MaskingPolicyPropMatcher.Matcher.MultiMatchCompound(typedCompound.MaskingPolicy.Value, temp, ctxt);
                            } else if (!typedCompound.MaskingPolicy.HasValue && !MaskingPolicyPropMatcher.Specified) {
                                matchResults = MatchResult.SingleElementSequence(temp);
                            } else {
                                // A MaskingPolicy mismatch ends the whole enumeration rather than
                                // skipping to the next alternative; because the check is the same
                                // on each pass, it triggers before any result has been yielded.
                                yield break;
                            }

                            foreach (IMatchResult matchResult2 in matchResults)
                            {
                                temp = matchResult2;
                                 
                                if (typedCompound.TagClause.HasValue && TagClausePropMatcher.Specified) {
                                    matchResults = TagClausePropMatcher.Matcher.MultiMatchCompound(typedCompound.TagClause.Value, temp, ctxt);
                                } else if (!typedCompound.TagClause.HasValue && !TagClausePropMatcher.Specified) {
                                    matchResults = MatchResult.SingleElementSequence(temp);
                                } else {
                                    yield break;
                                }

                                foreach (IMatchResult matchResult3 in matchResults)
                                {
                                    temp = matchResult3;                              
                                    
                                    if (typedCompound.PrivacyDomain.HasValue && PrivacyDomainPropMatcher.Specified) {
                                        matchResults = PrivacyDomainPropMatcher.Matcher.MultiMatchCompound(typedCompound.PrivacyDomain.Value, temp, ctxt);
                                    } else if (!typedCompound.PrivacyDomain.HasValue && !PrivacyDomainPropMatcher.Specified) {
                                        matchResults = MatchResult.SingleElementSequence(temp);
                                    } else {
                                        yield break;
                                    }

                                    foreach (IMatchResult matchResult4 in matchResults)
                                    {
                                        temp = matchResult4;                             
                                        
                                        if (typedCompound.CommentClause.HasValue && CommentClausePropMatcher.Specified) {
                                            matchResults = CommentClausePropMatcher.Matcher.MultiMatchCompound(typedCompound.CommentClause.Value, temp, ctxt);
                                        } else if (!typedCompound.CommentClause.HasValue && !CommentClausePropMatcher.Specified) {
                                            matchResults = MatchResult.SingleElementSequence(temp);
                                        } else {
                                            yield break;
                                        }

                                        foreach (IMatchResult matchResult5 in matchResults)
                                        {
                                            temp = matchResult5;                              
                                            
                                            // The inline-constraint sequence matcher can itself
                                            // yield several states, such as different ways of
                                            // aligning the list, and each one becomes a separate
                                            // result.
                                            foreach (IMatchResult matchResult6 in InlineConstraintsPropMatcher.MultiMatch(0, typedCompound.InlineConstraints, temp, ctxt))
                                            {
                                                temp = matchResult6;
                                                // Each yielded state carries the bindings from all
                                                // seven stages of this column specification.
                                                yield return temp;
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

/*
 * These nested matchers each test one Pg AST node type: they check the runtime type, then hand
 * each property to a child matcher supplied at construction. Match makes one yes/no pass. It
 * checks properties in a fixed order, folds each success into the result with Combine and returns
 * the first failing sub-result at once. MultiMatchCompound does the same walk lazily as nested
 * loops, passing the binding state acc from one property's matcher to the next and yielding every
 * combined binding. Optional properties go through an OptionMatcher whose Specified flag must
 * agree with the node's HasValue, and choice properties through a ChoiceMatcher whose Kind must
 * equal the node's.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;


namespace Miberia.Pg.Sql.Ast.AMG{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor{

        /// <summary>
        /// PgCursorOpenBoundMatcher
        /// </summary>
        public class PgCursorOpenBoundMatcher : BaseTypeMatcher {
            /// <summary>
            /// CursorName.
            /// </summary>
            private IMatcher CursorNamePropMatcher;
            /// <summary>
            /// CursorValue.
            /// </summary>
            private OptionMatcher CursorValuePropMatcher;
            /// <summary>
            /// Using.
            /// </summary>
            private OptionMatcher UsingPropMatcher;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="CursorNamePropMatcher">The CursorName matcher.</param>
            /// <param name="CursorValuePropMatcher">The CursorValue matcher.</param>
            /// <param name="UsingPropMatcher">The Using matcher.</param>
            public PgCursorOpenBoundMatcher(IMatcher CursorNamePropMatcher, OptionMatcher CursorValuePropMatcher, OptionMatcher UsingPropMatcher) {
                // All three arguments must be non-null, because Match, MultiMatchCompound and
                // GenerateMatchinePattern call into them without checking; the stored order
                // CursorName, CursorValue, Using is the order every method walks.
                this.CursorNamePropMatcher = CursorNamePropMatcher;
                this.CursorValuePropMatcher = CursorValuePropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;

            }

            /// <summary>
            /// Matches the atom.
            /// </summary>
            /// <param name="compound">compound.</param>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                // The runtime type is tested first, so any other node kind fails straight away and
                // none of the child matchers is consulted.
                if(compound is PgCursorOpenBound) {
                    IMatchResult subResult;
                    var obj = ((PgCursorOpenBound) compound);
                    // Matching starts from a successful result so that each property's sub-result
                    // can be folded in with Combine; once all three properties pass, the returned
                    // value is this seed combined with three sub-results.
                    result = new MatchResult(true);
                    subResult = this.CursorNamePropMatcher.MatchCompound(obj.CursorName);
                    // On failure the child's own result is returned rather than MatchResult.Fail,
                    // and CursorValue and Using are never examined.
                    if(!subResult.Success) return subResult;
                    result = result.Combine(subResult);
                    // An optional property matches on one of two agreeing cases: present on the
                    // node with a specified matcher, which delegates to the inner matcher, or
                    // absent with an unspecified matcher, which succeeds trivially. Any
                    // disagreement fails; for example, a node with no CursorValue checked against
                    // a pattern that specifies one gives MatchResult.Fail.
                    if(obj.CursorValue.HasValue && this.CursorValuePropMatcher.Specified) {
                        subResult = this.CursorValuePropMatcher.Matcher.MatchCompound(obj.CursorValue.Value);
                    } else if (!obj.CursorValue.HasValue && !this.CursorValuePropMatcher.Specified) {
                        subResult = new MatchResult(true);
                    } else {
                        subResult = MatchResult.Fail;
                    }
                    if(!subResult.Success) return subResult;
                    result = result.Combine(subResult);
                    // Using follows the same agreement rule as CursorValue and is reached only
                    // after CursorName and CursorValue have both succeeded.
                    if(obj.Using.HasValue && this.UsingPropMatcher.Specified) {
                        subResult = this.UsingPropMatcher.Matcher.MatchCompound(obj.Using.Value);
                    } else if (!obj.Using.HasValue && !this.UsingPropMatcher.Specified) {
                        subResult = new MatchResult(true);
                    } else {
                        subResult = MatchResult.Fail;
                    }
                    if(!subResult.Success) return subResult;
                    result = result.Combine(subResult);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Multis the match atom.
            /// </summary>
            /// <param name="compound">compound.</param>
            /// <param name="currBs">The curr bs.</param>
            /// <param name="ctxt">The ctxt.</param>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // acc starts as the caller's binding and is extended stage by stage as each
                // property's matcher yields.
                IMatchResult acc = currBs;
                if(compound is PgCursorOpenBound) {
                    var obj = ((PgCursorOpenBound) compound);
                    // Each CursorName binding seeds the CursorValue stage, and each of those seeds
                    // the Using stage, so results multiply: 2 name bindings, 1 value binding and 3
                    // using bindings can yield up to 6 results.
                    foreach(var CursorNamePropborderBs in  this.CursorNamePropMatcher.MultiMatchCompound(obj.CursorName, acc, ctxt)) {
                        // acc is reassigned at the top of each outer iteration, so every branch
                        // restarts from its own CursorName binding, whatever the inner loops last
                        // stored there.
                        acc = CursorNamePropborderBs;
                        IEnumerable<IMatchResult> CursorValuePropborderBs;
                        if(obj.CursorValue.HasValue && this.CursorValuePropMatcher.Specified) {
                            CursorValuePropborderBs = this.CursorValuePropMatcher.Matcher.MultiMatchCompound(obj.CursorValue.Value, acc, ctxt);
                        } else if (!obj.CursorValue.HasValue && !this.CursorValuePropMatcher.Specified) {
                            // When neither the node nor the pattern has a CursorValue, the current
                            // binding passes through unchanged as a one-element sequence, so the
                            // Using stage still runs once.
                            CursorValuePropborderBs = MatchResult.SingleElementSequence(acc);
                        } else {
                            // break leaves the CursorName loop and ends the sequence. The test
                            // does not depend on the loop variable, so it fires on the first pass
                            // and nothing is yielded.
                            break;
                        }
                        foreach(var ___borderBs in  CursorValuePropborderBs) {
                            acc = ___borderBs;
                            IEnumerable<IMatchResult> UsingPropborderBs;
                            if(obj.Using.HasValue && this.UsingPropMatcher.Specified) {
                                UsingPropborderBs = this.UsingPropMatcher.Matcher.MultiMatchCompound(obj.Using.Value, acc, ctxt);
                            } else if (!obj.Using.HasValue && !this.UsingPropMatcher.Specified) {
                                UsingPropborderBs = MatchResult.SingleElementSequence(acc);
                            } else {
                                // yield break ends the whole enumeration, including any remaining
                                // CursorName and CursorValue bindings.
                                yield break;
                            }
                            foreach(var ___usingBorderBs in  UsingPropborderBs) {
                                acc = ___usingBorderBs;
                                // Each binding that has passed all three stages is yielded lazily,
                                // so the caller's enumeration drives how far the nested child
                                // matchers run.
                                yield return acc;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Generates the matchine pattern.
            /// </summary>
            /// <param name="builder">The builder.</param>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // With child patterns A, B and C this writes "(PgCursorOpenBound _:
                // ((@`_.CursorName` :A)&(@`_.CursorValue` :B)&(@`_.Using` :C)))", with the
                // properties joined by & in the same order that Match checks them.
                builder.Append("(");
                    builder.Append("PgCursorOpenBound _");
                        builder.Append(": (");
                        builder.Append("(");
                            builder.Append("@`_.CursorName` :");
                            CursorNamePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                            builder.Append("@`_.CursorValue` :");
                            // The OptionMatcher writes its own text here whether or not it is
                            // specified, so the surrounding parentheses and label are always
                            // present.
                            CursorValuePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                            builder.Append("@`_.Using` :");
                            UsingPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// PgCursorOpenBoundValueMatcher
        /// </summary>
        public class PgCursorOpenBoundValueMatcher : BaseTypeMatcher {
            /// <summary>
            /// Expression.
            /// </summary>
            private ChoiceMatcher ExpressionPropMatcher;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="ExpressionPropMatcher">The Expression matcher.</param>
            public PgCursorOpenBoundValueMatcher(ChoiceMatcher ExpressionPropMatcher) {
                // The ChoiceMatcher supplies both a Kind to compare with the node's expression and
                // the Matcher used for the selected alternative.
                this.ExpressionPropMatcher = ExpressionPropMatcher;

            }

            /// <summary>
            /// Matches the atom.
            /// </summary>
            /// <param name="compound">compound.</param>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if(compound is PgCursorOpenBoundValue) {
                    IMatchResult subResult;
                    var obj = ((PgCursorOpenBoundValue) compound);
                    result = new MatchResult(true);
                    // The kinds must be equal before the switch runs; then kind 1 matches Value1
                    // and kind 2 matches Value2 with the same inner matcher. Any other kind fails
                    // even when both sides agree. For example, a node of kind 2 against a matcher
                    // of kind 1 fails without consulting the inner matcher.
                    if(obj.Expression.Kind == this.ExpressionPropMatcher.Kind) {switch(obj.Expression.Kind) {
                    case 1:
                        subResult = this.ExpressionPropMatcher.Matcher.MatchCompound(obj.Expression.Value1);
                        break;
                    case 2:
                        subResult = this.ExpressionPropMatcher.Matcher.MatchCompound(obj.Expression.Value2);
                        break;
                    default:
                        subResult = MatchResult.Fail;
                        break;
                    }} else {
                        subResult = MatchResult.Fail;
                    }
                    // A failed alternative's own result is returned; a success is folded into the
                    // seed, just as for the other node types.
                    if(!subResult.Success) return subResult;
                    result = result.Combine(subResult);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Multis the match atom.
            /// </summary>
            /// <param name="compound">compound.</param>
            /// <param name="currBs">The curr bs.</param>
            /// <param name="ctxt">The ctxt.</param>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult acc = currBs;
                // A node of another type produces an empty sequence rather than a failure value.
                if(compound is PgCursorOpenBoundValue) {
                    var obj = ((PgCursorOpenBoundValue) compound);
                    // A kind mismatch skips the switch, so the sequence is empty.
                    if(obj.Expression.Kind == this.ExpressionPropMatcher.Kind) {
                        switch(obj.Expression.Kind){
                        case 1:
                            // Every binding the inner matcher yields for Value1 is passed on as
                            // is, starting from the caller's binding.
                            foreach(var ___space in  this.ExpressionPropMatcher.Matcher.MultiMatchCompound(obj.Expression.Value1, acc, ctxt)) {
                                acc = ___space;
                                yield return acc;
                            }
                            break;
                        case 2:
                            // Value2 is handled exactly like Value1, with the same inner matcher.
                            foreach(var ___space in  this.ExpressionPropMatcher.Matcher.MultiMatchCompound(obj.Expression.Value2, acc, ctxt)) {
                                acc = ___space;
                                yield return acc;
                            }
                            break;
                        default:
                            // Kinds other than 1 or 2 end the sequence without yielding anything.
                            yield break;
                        }
                    }
                }
            }

            /// <summary>
            /// Generates the matchine pattern.
            /// </summary>
            /// <param name="builder">The builder.</param>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // With an expression pattern E this writes "(PgCursorOpenBoundValue _:
                // ((@`_.Expression` :E)))"; the ChoiceMatcher writes E itself.
                builder.Append("(");
                    builder.Append("PgCursorOpenBoundValue _");
                        builder.Append(": (");
                        builder.Append("(");
                            builder.Append("@`_.Expression` :");
                            ExpressionPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// PgReferenceMatcher
        /// </summary>
        public class PgReferenceMatcher : BaseTypeMatcher {
            /// <summary>
            /// Alias.
            /// </summary>
            private IMatcher AliasPropMatcher;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="AliasPropMatcher">The Alias matcher.</param>
            public PgReferenceMatcher(IMatcher AliasPropMatcher) {
                this.AliasPropMatcher = AliasPropMatcher;

            }

            /// <summary>
            /// Matches the atom.
            /// </summary>
            /// <param name="compound">compound.</param>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if(compound is PgReference) {
                    IMatchResult subResult;
                    var obj = ((PgReference) compound);
                    result = new MatchResult(true);
                    // Alias goes through MatchAtom rather than MatchCompound, so it is compared as
                    // a single atom value, not as a nested node.
                    subResult = this.AliasPropMatcher.MatchAtom(obj.Alias);
                    if(!subResult.Success) return subResult;
                    result = result.Combine(subResult);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Multis the match atom.
            /// </summary>
            /// <param name="compound">compound.</param>
            /// <param name="currBs">The curr bs.</param>
            /// <param name="ctxt">The ctxt.</param>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult acc = currBs;
                if(compound is PgReference) {
                    var obj = ((PgReference) compound);
                    // Each alias binding from MultiMatchAtom is yielded directly, since Alias is
                    // the only property.
                    foreach(var Aliasborder in  this.AliasPropMatcher.MultiMatchAtom(obj.Alias, acc, ctxt)) {
                        acc = Aliasborder;
                        yield return acc;
                    }
                }
            }

            /// <summary>
            /// Generates the matchine pattern.
            /// </summary>
            /// <param name="builder">The builder.</param>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // With an alias pattern A this writes "(PgReference _: ((@`_.Alias` :A)))".
                builder.Append("(");
                    builder.Append("PgReference _");
                        builder.Append(": (");
                        builder.Append("(");
                            builder.Append("@`_.Alias` :");
                            AliasPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// PgActionValueMatcher
        /// </summary>
        public class PgActionValueMatcher : BaseTypeMatcher {
            /// <summary>
            /// ActionKeyword.
            /// </summary>
            private IMatcher ActionKeywordPropMatcher;
            /// <summary>
            /// NameList.
            /// </summary>
            private OptionMatcher NameListPropMatcher;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="ActionKeywordPropMatcher">The ActionKeyword matcher.</param>
            /// <param name="NameListPropMatcher">The NameList matcher.</param>
            public PgActionValueMatcher(IMatcher ActionKeywordPropMatcher, OptionMatcher NameListPropMatcher) {
                this.ActionKeywordPropMatcher = ActionKeywordPropMatcher;
                this.NameListPropMatcher = NameListPropMatcher;

            }

            /// <summary>
            /// Matches the atom.
            /// </summary>
            /// <param name="compound">compound.</param>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if(compound is PgActionValue) {
                    IMatchResult subResult;
                    var obj = ((PgActionValue) compound);
                    result = new MatchResult(true);
                    // ActionKeyword is required and matched as an atom; NameList is checked only
                    // if it passes.
                    subResult = this.ActionKeywordPropMatcher.MatchAtom(obj.ActionKeyword);
                    if(!subResult.Success) return subResult;
                    result = result.Combine(subResult);
                    // NameList follows the optional-property rule: present with a specified
                    // matcher delegates, absent with an unspecified matcher succeeds, and any
                    // disagreement fails.
                    if(obj.NameList.HasValue && NameListPropMatcher.Specified) {
                        subResult = this.NameListPropMatcher.Matcher.MatchCompound(obj.NameList.Value);
                    } else if (!obj.NameList.HasValue && !NameListPropMatcher.Specified) {
                        subResult = new MatchResult(true);
                    } else {
                        subResult = MatchResult.Fail;
                    }
                    if(!subResult.Success) return subResult;
                    result = result.Combine(subResult);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Multis the match atom.
            /// </summary>
            /// <param name="compound">compound.</param>
            /// <param name="currBs">The curr bs.</param>
            /// <param name="ctxt">The ctxt.</param>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult acc = currBs;
                if(compound is PgActionValue) {
                    var obj = ((PgActionValue) compound);
                    // Each ActionKeyword binding seeds the NameList stage, so the result count is
                    // the product of the two stages' binding counts.
                    foreach(var ActionKeywordPropborderBs in  this.ActionKeywordPropMatcher.MultiMatchAtom(obj.ActionKeyword, acc, ctxt)) {
                        acc = ActionKeywordPropborderBs;
                        IEnumerable<IMatchResult> NameListPropborderBs;
                        if(obj.NameList.HasValue && NameListPropMatcher.Specified) {
                            NameListPropborderBs = this.NameListPropMatcher.Matcher.MultiMatchCompound(obj.NameList.Value, acc, ctxt);
                        } else if (!obj.NameList.HasValue && !NameListPropMatcher.Specified) {
                            // When NameList is absent on both sides, the ActionKeyword binding is
                            // yielded unchanged once.
                            NameListPropborderBs = MatchResult.SingleElementSequence(acc);
                        } else {
                            // A NameList disagreement leaves the ActionKeyword loop on its first
                            // pass, so nothing is yielded.
                            break;
                        }
                        foreach(var ___borderBs in  NameListPropborderBs) {
                            acc = ___borderBs;
                            yield return acc;
                        }
                    }
                }
            }

            /// <summary>
            /// Generates the matchine pattern.
            /// </summary>
            /// <param name="builder">The builder.</param>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // The pattern is "(PgActionValue _: ((@`_.ActionKeyword` :K)&(@`_.NameList`
                // :N)))", where K and N come from the child matchers.
                builder.Append("(");
                    builder.Append("PgActionValue _");
                        builder.Append(": (");
                        builder.Append("(");
                            builder.Append("@`_.ActionKeyword` :");
                            ActionKeywordPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                            builder.Append("@`_.NameList` :");
                            NameListPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// PgAllPrivilegesMatcher
        /// </summary>
        public class PgAllPrivilegesMatcher : BaseTypeMatcher {
            /// <summary>
            /// Privileges.
            /// </summary>
            private OptionMatcher PrivilegesPropMatcher;
            /// <summary>
            /// NameList.
            /// </summary>
            private IMatcher NameListPropMatcher;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="PrivilegesPropMatcher">The Privileges matcher.</param>
            /// <param name="NameListPropMatcher">The NameList matcher.</param>
            public PgAllPrivilegesMatcher(OptionMatcher PrivilegesPropMatcher, IMatcher NameListPropMatcher) {
                this.PrivilegesPropMatcher = PrivilegesPropMatcher;
                this.NameListPropMatcher = NameListPropMatcher;

            }

            /// <summary>
            /// Matches the atom.
            /// </summary>
            /// <param name="compound">compound.</param>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if(compound is PgAllPrivileges) {
                    IMatchResult subResult;
                    var obj = ((PgAllPrivileges) compound);
                    result = new MatchResult(true);
                    // Unlike the other nodes, the optional property comes first here, and
                    // Privileges is matched as an atom through MatchAtom; the required NameList
                    // compound is checked only afterwards.
                    if(obj.Privileges.HasValue && PrivilegesPropMatcher.Specified) {
                        subResult = this.PrivilegesPropMatcher.Matcher.MatchAtom(obj.Privileges.Value);
                    } else if (!obj.Privileges.HasValue && !PrivilegesPropMatcher.Specified) {
                        subResult = new MatchResult(true);
                    } else {
                        subResult = MatchResult.Fail;
                    }
                    if(!subResult.Success) return subResult;
                    result = result.Combine(subResult);
                    // NameList is matched as a compound, so a failed Privileges check means this
                    // child matcher is never reached.
                    subResult = this.NameListPropMatcher.MatchCompound(obj.NameList);
                    if(!subResult.Success) return subResult;
                    result = result.Combine(subResult);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Multis the match atom.
            /// </summary>
            /// <param name="compound">compound.</param>
            /// <param name="currBs">The curr bs.</param>
            /// <param name="ctxt">The ctxt.</param>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult acc = currBs;
                if(compound is PgAllPrivileges) {
                    var obj = ((PgAllPrivileges) compound);
                    IEnumerable<IMatchResult> PrivilegesPropborderBs;
                    // Because the optional Privileges stage comes first, a disagreement at this
                    // point ends the enumeration before any NameList matching starts.
                    if(obj.Privileges.HasValue && PrivilegesPropMatcher.Specified) {
                        PrivilegesPropborderBs = this.PrivilegesPropMatcher.Matcher.MultiMatchAtom(obj.Privileges.Value, acc, ctxt);
                    } else if (!obj.Privileges.HasValue && !PrivilegesPropMatcher.Specified) {
                        PrivilegesPropborderBs = MatchResult.SingleElementSequence(acc);
                    } else {
                        yield break;
                    }
                    // acc is reset from each Privileges binding, so every NameList search starts
                    // from its own branch.
                    foreach(var ___borderBs in  PrivilegesPropborderBs) {
                        acc = ___borderBs;
                        // Each Privileges binding is extended by every NameList binding, and each
                        // combination is yielded.
                        foreach(var NameListborderBs in  this.NameListPropMatcher.MultiMatchCompound(obj.NameList, acc, ctxt)) {
                            acc = NameListborderBs;
                            yield return acc;
                        }
                    }
                }
            }

            /// <summary>
            /// Generates the matchine pattern.
            /// </summary>
            /// <param name="builder">The builder.</param>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // The pattern is "(PgAllPrivileges _: ((@`_.Privileges` :P)&(@`_.NameList` :N)))",
                // keeping Privileges before NameList as in Match.
                builder.Append("(");
                    builder.Append("PgAllPrivileges _");
                        builder.Append(": (");
                        builder.Append("(");
                            builder.Append("@`_.Privileges` :");
                            PrivilegesPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                            builder.Append("@`_.NameList` :");
                            NameListPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// PgAllSchemaPrivilegesObjectMatcher
        /// </summary>
        public partial class PgAllSchemaPrivilegesObjectMatcher : BaseTypeMatcher {
            /// <summary>
            /// Object.
            /// </summary>
            private IMatcher ObjectPropMatcher;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="ObjectPropMatcher">The Object matcher.</param>
            public PgAllSchemaPrivilegesObjectMatcher(IMatcher ObjectPropMatcher) {
                // Object is the single child matcher and must be non-null, because Match calls it
                // without checking.
                this.ObjectPropMatcher = ObjectPropMatcher;

            }

            /// <summary>
            /// Matches the atom.
            /// </summary>
            /// <param name="compound">compound.</param>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if(compound is PgAllSchemaPrivilegesObject) {
                    IMatchResult subResult;
                    var obj = ((PgAllSchemaPrivilegesObject) compound);
                    result = new MatchResult(true);
                    // Object is matched as an atom; its own result is returned on failure, or
                    // folded into the seed on success.
                    subResult = this.ObjectPropMatcher.MatchAtom(obj.Object);
                    if(!subResult.Success) return subResult;
                    result = result.Combine(subResult);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
        }

    }
}

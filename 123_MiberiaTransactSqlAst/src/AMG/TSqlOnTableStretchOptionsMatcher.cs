/*
 * Matches a TSqlOnTableStretchOptions node against four property matchers in the fixed order On,
 * Lpar, TableStretchOptions, Rpar, and writes the equivalent textual pattern. Match gives one
 * result and stops at the first property that fails. MultiMatchCompound threads a running result
 * through nested loops and yields every combination the property matchers allow.
 * GenerateMatchinePattern writes the same four properties joined by &. The optional tokens On,
 * Lpar and Rpar succeed only when the node's value and the matcher's Specified flag agree, both
 * present or both absent, while the list of stretch options goes to its sequence matcher.
 */
#nullable disable

#pragma warning disable CheckNamespace
#pragma warning disable CS0659
#pragma warning disable CS0693 
#pragma warning disable CS1591

using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;

using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor {
        /// <summary>
        /// Each OptionMatcher field pairs a Specified flag with an inner Matcher that is used on
        /// the token's value; the sequence matcher covers the list of stretch options.
        /// </summary>
        public class TSqlOnTableStretchOptionsMatcher : BaseTypeMatcher {
            private OptionMatcher OnPropMatcher;
            private OptionMatcher LparPropMatcher;
            private ISeqMatcher<TSqlTableStretchOptions> TableStretchOptionsPropMatcher;
            private OptionMatcher RparPropMatcher;

            public TSqlOnTableStretchOptionsMatcher(OptionMatcher OnPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<TSqlTableStretchOptions> TableStretchOptionsPropMatcher, OptionMatcher RparPropMatcher) {
                this.OnPropMatcher = OnPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.TableStretchOptionsPropMatcher = TableStretchOptionsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for anything that is not a TSqlOnTableStretchOptions, null
            /// included, since the is test is false then. Otherwise it starts from a successful
            /// result and combines each property's result into it; the first failing property
            /// result is returned as is, not combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult ret;
                if(compound is TSqlOnTableStretchOptions) {
                    IMatchResult ret1;
                    TSqlOnTableStretchOptions node = (TSqlOnTableStretchOptions)compound;
                    ret = new MatchResult(true);
                    // Presence rule, worked through: On present with a Specified matcher runs the
                    // atom match on the value; On absent with an unspecified matcher counts as
                    // success; On present with no Specified matcher, or absent with one, fails.
                    if (node.On.HasValue && OnPropMatcher.Specified) {
                        ret1 = OnPropMatcher.Matcher.MatchAtom(node.On.Value); 
                    } else if( !node.On.HasValue && !OnPropMatcher.Specified) {
                        ret1 = new MatchResult(true);                                 
                    } else {
                        ret1 = MatchResult.Fail;
                    }
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                    if (node.Lpar.HasValue && LparPropMatcher.Specified) {
                        ret1 = LparPropMatcher.Matcher.MatchAtom(node.Lpar.Value); 
                    } else if( !node.Lpar.HasValue && !LparPropMatcher.Specified) {
                        ret1 = new MatchResult(true);                                 
                    } else {
                        ret1 = MatchResult.Fail;
                    }
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                    // The whole TableStretchOptions list is handed to the sequence matcher, with 0
                    // as its first argument, and its result decides this step.
                    ret1 = TableStretchOptionsPropMatcher.Match(0, node.TableStretchOptions);
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                    if (node.Rpar.HasValue && RparPropMatcher.Specified) {
                        ret1 = RparPropMatcher.Matcher.MatchAtom(node.Rpar.Value); 
                    } else if( !node.Rpar.HasValue && !RparPropMatcher.Specified) {
                        ret1 = new MatchResult(true);                                 
                    } else {
                        ret1 = MatchResult.Fail;
                    }
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                } else {
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// Yields nothing for a node of another type. For a matching node each level takes the
            /// result from the level above as bs and passes it on, so every yielded result has
            /// passed all four properties; if On gives two results and each later level one, two
            /// results come out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if(compound is TSqlOnTableStretchOptions) {
                    TSqlOnTableStretchOptions node = (TSqlOnTableStretchOptions)compound;
                    IEnumerable<IMatchResult> opt1; 
                    if (node.On.HasValue && OnPropMatcher.Specified) {
                        opt1 = OnPropMatcher.Matcher.MultiMatchAtom(node.On.Value, bs, ctxt);  
                    } else if( !node.On.HasValue && !OnPropMatcher.Specified) {
                        opt1 = MatchResult.SingleElementSequence(bs);                             
                    } else {
                        // A presence mismatch on On ends the enumeration before any result, just
                        // as Match fails.
                        yield break;
                    }
                    foreach(var r0 in opt1) {
                        IEnumerable<IMatchResult> opt2; 
                        bs = r0;
                        if (node.Lpar.HasValue && LparPropMatcher.Specified) {
                            opt2 = LparPropMatcher.Matcher.MultiMatchAtom(node.Lpar.Value, bs, ctxt);  
                        } else if( !node.Lpar.HasValue && !LparPropMatcher.Specified) {
                            opt2 = MatchResult.SingleElementSequence(bs);                             
                        } else {
                            // The Lpar check does not depend on r0, so a mismatch is met on the
                            // first pass; break leaves the outer loop and, with nothing after it,
                            // the enumeration ends empty.
                            break;
                        }
                        foreach(var r1 in opt2) {
                            IEnumerable<IMatchResult> opt4; 
                            bs = r1;
                            foreach(var r2 in TableStretchOptionsPropMatcher.MultiMatch(0, node.TableStretchOptions, bs, ctxt)) {
                                bs = r2;
                                if (node.Rpar.HasValue && RparPropMatcher.Specified) {
                                    opt4 = RparPropMatcher.Matcher.MultiMatchAtom(node.Rpar.Value, bs, ctxt);  
                                } else if( !node.Rpar.HasValue && !RparPropMatcher.Specified) {
                                    opt4 = MatchResult.SingleElementSequence(bs);                             
                                } else {
                                    // Likewise the Rpar check is the same for every r2, so a
                                    // mismatch ends everything on the first sequence result,
                                    // before any yield.
                                    yield break;
                                }
                                foreach(var r3 in opt4) {
                                    bs = r3;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Emits the type name bound to _, then four parenthesised clauses labelled _.On,
            /// _.Lpar, _.TableStretchOptions and _.Rpar joined by &amp;, each filled in by that
            /// property's matcher in the same builder, so clause order follows the order used in
            /// matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlOnTableStretchOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.On` :");
                OnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableStretchOptions` :");
                TableStretchOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}

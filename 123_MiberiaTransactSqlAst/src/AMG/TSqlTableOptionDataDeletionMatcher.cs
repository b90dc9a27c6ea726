/*
 * Matches a TSqlTableOptionDataDeletion node by a required OnOff atom followed by an optional
 * DeletionBody compound, and writes the matching textual pattern. OnOff goes straight to its
 * matcher. DeletionBody goes through an OptionMatcher and succeeds only when the node's value and
 * the matcher's Specified flag are both present or both absent. Match stops at the first failure,
 * while MultiMatchCompound yields each DeletionBody result built on each OnOff result.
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
        public class TSqlTableOptionDataDeletionMatcher : BaseTypeMatcher {
            private IMatcher OnOffPropMatcher;
            private OptionMatcher DeletionBodyPropMatcher;

            public TSqlTableOptionDataDeletionMatcher(IMatcher OnOffPropMatcher, OptionMatcher DeletionBodyPropMatcher) {
                this.OnOffPropMatcher = OnOffPropMatcher;
                this.DeletionBodyPropMatcher = DeletionBodyPropMatcher;
            }

            /// <summary>
            /// Other node types, and null, give MatchResult.Fail; OnOff is checked before
            /// DeletionBody, so a failing OnOff result is returned without looking at the body.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult ret;
                if(compound is TSqlTableOptionDataDeletion) {
                    IMatchResult ret1;
                    TSqlTableOptionDataDeletion node = (TSqlTableOptionDataDeletion)compound;
                    ret = new MatchResult(true);
                    ret1 = OnOffPropMatcher.MatchAtom(node.OnOff);
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                    // Worked cases: a node with a deletion body and a Specified matcher runs the
                    // compound match on the body's value; a node without one and an unspecified
                    // matcher succeeds; a body against an unspecified matcher, or none against a
                    // Specified one, fails.
                    if (node.DeletionBody.HasValue && DeletionBodyPropMatcher.Specified) {
                        ret1 = DeletionBodyPropMatcher.Matcher.MatchCompound(node.DeletionBody.Value); 
                    } else if( !node.DeletionBody.HasValue && !DeletionBodyPropMatcher.Specified) {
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
            /// Nests DeletionBody inside the OnOff enumeration, passing each OnOff result on as bs;
            /// two OnOff results with one body result each give two yielded results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if(compound is TSqlTableOptionDataDeletion) {
                    TSqlTableOptionDataDeletion node = (TSqlTableOptionDataDeletion)compound;
                    foreach(var r0 in OnOffPropMatcher.MultiMatchAtom(node.OnOff, bs, ctxt)) {
                        IEnumerable<IMatchResult> opt1; 
                        bs = r0;
                        if (node.DeletionBody.HasValue && DeletionBodyPropMatcher.Specified) {
                            opt1 = DeletionBodyPropMatcher.Matcher.MultiMatchCompound(node.DeletionBody.Value, bs, ctxt);  
                        } else if( !node.DeletionBody.HasValue && !DeletionBodyPropMatcher.Specified) {
                            opt1 = MatchResult.SingleElementSequence(bs);                             
                        } else {
                            // The presence check is the same for every OnOff result, so a mismatch
                            // is met on the first pass; break ends the loop and the method yields
                            // nothing.
                            break;
                        }
                        foreach(var r1 in opt1) {
                            bs = r1;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the type name bound to _, then clauses labelled _.OnOff and _.DeletionBody
            /// joined by &amp;, each from that property's matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlTableOptionDataDeletion _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DeletionBody` :");
                DeletionBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}

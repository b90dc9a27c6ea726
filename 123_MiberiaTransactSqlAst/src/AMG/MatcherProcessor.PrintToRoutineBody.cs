/*
 * Tests whether an AST node has a given T-SQL node type and whether its properties satisfy
 * per-property sub-matchers, with one nested matcher class per node type. Each matcher has three
 * entry points: Match gives a single result, folding the property results in declaration order;
 * MultiMatchCompound enumerates every way the properties can match together by threading a running
 * result through nested sub-matcher enumerations; GenerateMatchinePattern writes a textual pattern
 * by recursing into the sub-matchers. Optional properties go through OptionMatcher, whose
 * Specified flag must agree with whether the node's property has a value. The routine-body matcher
 * is partial and only declares its fields here.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches a TSqlPrint node on its one property, StringExpression, which is handed to the
        /// compound matcher given at construction.
        /// </summary>
        public class TSqlPrintMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Sub-matcher for StringExpression; the constructor stores it without a null check, so
            /// a null matcher fails at the first match attempt.
            /// </summary>
            IMatcher StringExpressionPropMatcher;

            public TSqlPrintMatcher(IMatcher StringExpressionPropMatcher) {
                this.StringExpressionPropMatcher = StringExpressionPropMatcher;
            }


            /// <summary>
            /// Returns MatchResult.Fail for any other node type; otherwise it starts from a
            /// successful result and folds in the property result with Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TSqlPrint) {
                    var t = (TSqlPrint)compound;
                    var rslt = new MatchResult(true);
                    var subresult = StringExpressionPropMatcher.MatchCompound(t.StringExpression);
                    // A failed sub-result is returned as it is rather than replaced by
                    // MatchResult.Fail, so the caller sees the sub-matcher's own failure object.
                    if (!subresult.Success) return subresult;
                    rslt = rslt.Combine(subresult);
                    return rslt;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Lazy iterator: if the node is not a TSqlPrint the sequence is empty, and otherwise
            /// there is one output per alternative the StringExpression matcher yields, each built
            /// on currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var currRslt = currBs;
                if (compound is TSqlPrint) {
                    var t = (TSqlPrint)compound;
                    foreach (var subresult in StringExpressionPropMatcher.MultiMatchCompound(t.StringExpression, currRslt, ctxt)) {
                        // Each alternative replaces the running result before it is yielded, so
                        // the caller receives exactly the sub-matcher's results in their order.
                        currRslt = subresult;
                        yield return currRslt;
                    }
                }
            }


            /// <summary>
            /// Writes the node type, then each property as a labelled group; for example a
            /// sub-pattern X gives "(TSqlPrint _: ((@`_.StringExpression` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlPrint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StringExpression` :");
                StringExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlProcedureCall node: the required Name goes through a compound matcher and
        /// the optional ParameterList through an OptionMatcher.
        /// </summary>
        public class TSqlProcedureCallMatcher : BaseTypeMatcher
        {

            IMatcher NamePropMatcher;
            /// <summary>
            /// The Specified flag says whether the pattern expects a parameter list, and Matcher is
            /// only read when Specified is true.
            /// </summary>
            OptionMatcher ParameterListPropMatcher;

            public TSqlProcedureCallMatcher(IMatcher NamePropMatcher,OptionMatcher ParameterListPropMatcher) {
                this.NamePropMatcher = NamePropMatcher;
                this.ParameterListPropMatcher = ParameterListPropMatcher;
            }


            public override IMatchResult Match(ICompound compound) {
                if (compound is TSqlProcedureCall) {
                    var t = (TSqlProcedureCall)compound;
                    var rslt = new MatchResult(true);
                    var subresult = NamePropMatcher.MatchCompound(t.Name);
                    if (!subresult.Success) return subresult;
                    rslt = rslt.Combine(subresult);
                    // Presence must agree: a value with Specified runs the inner matcher, no value
                    // and no Specified counts as success, and either mixed case fails the whole
                    // node. A call without parameters therefore does not match a pattern that
                    // names a parameter list, even a permissive one.
                    if(t.ParameterList.HasValue && ParameterListPropMatcher.Specified)
                        subresult = ParameterListPropMatcher.Matcher.MatchCompound(t.ParameterList.Value);
                    else if(!t.ParameterList.HasValue && !ParameterListPropMatcher.Specified)
                        subresult = new MatchResult(true);
 else return MatchResult.Fail;
                    // Reached only from the first two branches, because the mixed case has already
                    // returned MatchResult.Fail.
                    if (!subresult.Success) return subresult;
                    rslt = rslt.Combine(subresult);
                    return rslt;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Nested enumeration: every Name alternative is extended by every ParameterList
            /// alternative, and the ParameterList matcher starts from the Name alternative it is
            /// paired with.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var currRslt = currBs;
                if (compound is TSqlProcedureCall) {
                    var t = (TSqlProcedureCall)compound;
                    foreach (var subresult in NamePropMatcher.MultiMatchCompound(t.Name, currRslt, ctxt)) {
                        currRslt = subresult;
                        IEnumerable<IMatchResult> subsubresult;
                        // The presence test depends only on the node and the pattern, not on the
                        // Name alternative. When it fails, break leaves the Name loop on its first
                        // pass, so the sequence ends empty.
                        if(t.ParameterList.HasValue && ParameterListPropMatcher.Specified)
                            subsubresult = ParameterListPropMatcher.Matcher.MultiMatchCompound(t.ParameterList.Value, currRslt, ctxt);
                        else if(!t.ParameterList.HasValue && !ParameterListPropMatcher.Specified)
                            subsubresult = new[] { currRslt };
 else break;
                        // When the list is absent and not specified, the one-element array passes
                        // the Name result through unchanged as the only alternative.
                        foreach(var m2 in subsubresult)
                        {
                            currRslt = m2;
                            yield return currRslt;
                        }
                    }
                }
            }


            /// <summary>
            /// For two properties the output is "(TSqlProcedureCall _: ((@`_.Name`
            /// :N)&amp;(@`_.ParameterList` :P)))", where N and P are written by the sub-matchers
            /// and &amp; joins the property groups.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlProcedureCall _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParameterList` :");
                ParameterListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlRangeOptionStatement on SplitOrMerge, tested as an atom, and on Boundary,
        /// tested as a compound node.
        /// </summary>
        public class TSqlRangeOptionStatementMatcher : BaseTypeMatcher
        {

            IMatcher SplitOrMergePropMatcher;
            IMatcher BoundaryPropMatcher;

            public TSqlRangeOptionStatementMatcher(IMatcher SplitOrMergePropMatcher,IMatcher BoundaryPropMatcher) {
                this.SplitOrMergePropMatcher = SplitOrMergePropMatcher;
                this.BoundaryPropMatcher = BoundaryPropMatcher;
            }


            public override IMatchResult Match(ICompound compound) {
                if (compound is TSqlRangeOptionStatement) {
                    var t = (TSqlRangeOptionStatement)compound;
                    var rslt = new MatchResult(true);
                    // SplitOrMerge goes to MatchAtom rather than MatchCompound, so its sub-matcher
                    // must accept atom values. Boundary is only tried if this step succeeds.
                    var subresult = SplitOrMergePropMatcher.MatchAtom(t.SplitOrMerge);
                    if (!subresult.Success) return subresult;
                    rslt = rslt.Combine(subresult);
                    subresult = BoundaryPropMatcher.MatchCompound(t.Boundary);
                    if (!subresult.Success) return subresult;
                    rslt = rslt.Combine(subresult);
                    return rslt;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Produces the cross product of alternatives. If SplitOrMerge yields 2 results and
            /// Boundary yields 3 for each of them, the caller receives 6 results, grouped by the
            /// SplitOrMerge alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var currRslt = currBs;
                if (compound is TSqlRangeOptionStatement) {
                    var t = (TSqlRangeOptionStatement)compound;
                    foreach (var subresult in SplitOrMergePropMatcher.MultiMatchAtom(t.SplitOrMerge, currRslt, ctxt)) {
                        // This assignment also resets the running result for each outer
                        // alternative, so Boundary results from the previous alternative do not
                        // leak into the next one.
                        currRslt = subresult;
                        // The Boundary enumeration receives currRslt at call time. Later
                        // reassignments inside the loop do not change what was passed in.
                        foreach (var subsubresult in BoundaryPropMatcher.MultiMatchCompound(t.Boundary, currRslt, ctxt)) {
                            currRslt = subsubresult;
                            yield return currRslt;
                        }
                    }
                }
            }


            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlRangeOptionStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SplitOrMerge` :");
                SplitOrMergePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Boundary` :");
                BoundaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlReconfigureStatement whose two properties, With and Override, are both
        /// optional atoms checked through OptionMatchers.
        /// </summary>
        public class TSqlReconfigureStatementMatcher : BaseTypeMatcher
        {

            OptionMatcher WithPropMatcher;
            OptionMatcher OverridePropMatcher;

            public TSqlReconfigureStatementMatcher(OptionMatcher WithPropMatcher,OptionMatcher OverridePropMatcher) {
                this.WithPropMatcher = WithPropMatcher;
                this.OverridePropMatcher = OverridePropMatcher;
            }


            /// <summary>
            /// Checks With and then Override with the same presence rule, and returns at the first
            /// mismatch or failed sub-result. The result therefore combines at most two sub-results
            /// onto the initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TSqlReconfigureStatement) {
                    var t = (TSqlReconfigureStatement)compound;
                    var rslt = new MatchResult(true);
                    // Declared without an initial value; each path below either assigns it or
                    // returns before it is read.
                    IMatchResult subresult;
                    if(t.With.HasValue && WithPropMatcher.Specified)
                        subresult = WithPropMatcher.Matcher.MatchAtom(t.With.Value);
                    else if(!t.With.HasValue && !WithPropMatcher.Specified)
                        subresult = new MatchResult(true);
 else return MatchResult.Fail;
                    if (!subresult.Success) return subresult;
                    rslt = rslt.Combine(subresult);
                    if(t.Override.HasValue && OverridePropMatcher.Specified)
                        subresult = OverridePropMatcher.Matcher.MatchAtom(t.Override.Value);
                    else if(!t.Override.HasValue && !OverridePropMatcher.Specified)
                        subresult = new MatchResult(true);
 else return MatchResult.Fail;
                    if (!subresult.Success) return subresult;
                    rslt = rslt.Combine(subresult);
                    return rslt;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var currRslt = currBs;
                if (compound is TSqlReconfigureStatement) {
                    var t = (TSqlReconfigureStatement)compound;
                    IEnumerable<IMatchResult> subresult;
                    // With is checked outside any loop, so yield break is used here to end the
                    // sequence empty, which is the iterator form of returning a failure.
                    if(t.With.HasValue && WithPropMatcher.Specified)
                        subresult = WithPropMatcher.Matcher.MultiMatchAtom(t.With.Value, currRslt, ctxt);
                    else if(!t.With.HasValue && !WithPropMatcher.Specified)
                        subresult = new[] { currRslt };
                    else yield break;
                    foreach (var subsubresult in subresult) {
                        currRslt = subsubresult;
                        IEnumerable<IMatchResult> subsubsubresult;
                        // A presence mismatch on Override leaves the With loop at once. This gives
                        // no results at all, because the check is the same for every With
                        // alternative.
                        if(t.Override.HasValue && OverridePropMatcher.Specified)
                            subsubsubresult = OverridePropMatcher.Matcher.MultiMatchAtom(t.Override.Value, currRslt, ctxt);
                        else if(!t.Override.HasValue && !OverridePropMatcher.Specified)
                            subsubsubresult = new[] { currRslt };
 else break;
                        foreach(var m3 in subsubsubresult)
                        {
                            currRslt = m3;
                            yield return currRslt;
                        }
                    }
                }
            }


            /// <summary>
            /// The pattern has the same two-group shape as the other two-property matchers. How an
            /// unspecified OptionMatcher writes its part is up to OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlReconfigureStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.With` :");
                WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Override` :");
                OverridePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlRenameObjectStatement by testing OldName and then NewName, each with its
        /// own compound matcher.
        /// </summary>
        public class TSqlRenameObjectStatementMatcher : BaseTypeMatcher
        {

            IMatcher OldNamePropMatcher;
            IMatcher NewNamePropMatcher;

            public TSqlRenameObjectStatementMatcher(IMatcher OldNamePropMatcher,IMatcher NewNamePropMatcher) {
                this.OldNamePropMatcher = OldNamePropMatcher;
                this.NewNamePropMatcher = NewNamePropMatcher;
            }


            public override IMatchResult Match(ICompound compound) {
                if (compound is TSqlRenameObjectStatement) {
                    var t = (TSqlRenameObjectStatement)compound;
                    var rslt = new MatchResult(true);
                    // OldName is tested first, and NewName is only evaluated if OldName succeeds,
                    // so a failing OldName skips the second sub-matcher entirely.
                    var subresult = OldNamePropMatcher.MatchCompound(t.OldName);
                    if (!subresult.Success) return subresult;
                    rslt = rslt.Combine(subresult);
                    subresult = NewNamePropMatcher.MatchCompound(t.NewName);
                    if (!subresult.Success) return subresult;
                    rslt = rslt.Combine(subresult);
                    return rslt;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var currRslt = currBs;
                if (compound is TSqlRenameObjectStatement) {
                    var t = (TSqlRenameObjectStatement)compound;
                    foreach (var subresult in OldNamePropMatcher.MultiMatchCompound(t.OldName, currRslt, ctxt)) {
                        currRslt = subresult;
                        // NewName alternatives are built on the OldName result, so anything the
                        // OldName matcher recorded in the running result is visible when NewName
                        // is matched.
                        foreach (var subsubresult in NewNamePropMatcher.MultiMatchCompound(t.NewName, currRslt, ctxt)) {
                            currRslt = subsubresult;
                            yield return currRslt;
                        }
                    }
                }
            }


            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlRenameObjectStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OldName` :");
                OldNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NewName` :");
                NewNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlReturnsTableType whose VariableName and TableElementList are both optional
        /// compound nodes.
        /// </summary>
        public class TSqlReturnsTableTypeMatcher : BaseTypeMatcher
        {

            OptionMatcher VariableNamePropMatcher;
            OptionMatcher TableElementListPropMatcher;

            public TSqlReturnsTableTypeMatcher(OptionMatcher VariableNamePropMatcher,OptionMatcher TableElementListPropMatcher) {
                this.VariableNamePropMatcher = VariableNamePropMatcher;
                this.TableElementListPropMatcher = TableElementListPropMatcher;
            }


            public override IMatchResult Match(ICompound compound) {
                if (compound is TSqlReturnsTableType) {
                    var t = (TSqlReturnsTableType)compound;
                    var rslt = new MatchResult(true);
                    IMatchResult subresult;
                    // If VariableName has a value but the pattern leaves it unspecified, the match
                    // fails, and so does the reverse case. TableElementList is then not examined.
                    if(t.VariableName.HasValue && VariableNamePropMatcher.Specified)
                        subresult = VariableNamePropMatcher.Matcher.MatchCompound(t.VariableName.Value);
                    else if(!t.VariableName.HasValue && !VariableNamePropMatcher.Specified)
                        subresult = new MatchResult(true);
 else return MatchResult.Fail;
                    if (!subresult.Success) return subresult;
                    rslt = rslt.Combine(subresult);
                    // Same presence rule for TableElementList; both checks must pass before the
                    // combined result is returned.
                    if(t.TableElementList.HasValue && TableElementListPropMatcher.Specified)
                        subresult = TableElementListPropMatcher.Matcher.MatchCompound(t.TableElementList.Value);
                    else if(!t.TableElementList.HasValue && !TableElementListPropMatcher.Specified)
                        subresult = new MatchResult(true);
 else return MatchResult.Fail;
                    if (!subresult.Success) return subresult;
                    rslt = rslt.Combine(subresult);
                    return rslt;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var currRslt = currBs;
                if (compound is TSqlReturnsTableType) {
                    var t = (TSqlReturnsTableType)compound;
                    IEnumerable<IMatchResult> subresult;
                    // The first optional property decides whether any enumeration happens, and an
                    // unspecified, absent VariableName passes currBs through as one alternative.
                    if(t.VariableName.HasValue && VariableNamePropMatcher.Specified)
                        subresult = VariableNamePropMatcher.Matcher.MultiMatchCompound(t.VariableName.Value, currRslt, ctxt);
                    else if(!t.VariableName.HasValue && !VariableNamePropMatcher.Specified)
                        subresult = new[] { currRslt };
                    else yield break;
                    foreach (var subsubresult in subresult) {
                        currRslt = subsubresult;
                        IEnumerable<IMatchResult> subsubsubresult;
                        // For each VariableName alternative the TableElementList matcher starts
                        // from that alternative; a presence mismatch here ends the whole sequence.
                        if(t.TableElementList.HasValue && TableElementListPropMatcher.Specified)
                            subsubsubresult = TableElementListPropMatcher.Matcher.MultiMatchCompound(t.TableElementList.Value, currRslt, ctxt);
                        else if(!t.TableElementList.HasValue && !TableElementListPropMatcher.Specified)
                            subsubsubresult = new[] { currRslt };
 else break;
                        foreach(var m3 in subsubsubresult)
                        {
                            currRslt = m3;
                            yield return currRslt;
                        }
                    }
                }
            }


            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlReturnsTableType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VariableName` :");
                VariableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableElementList` :");
                TableElementListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlRevertStatement: With is an optional atom and KeyowrdEqualsExpr is an
        /// optional compound node.
        /// </summary>
        public class TSqlRevertStatementMatcher : BaseTypeMatcher
        {

            OptionMatcher WithPropMatcher;
            OptionMatcher KeyowrdEqualsExprPropMatcher;

            public TSqlRevertStatementMatcher(OptionMatcher WithPropMatcher,OptionMatcher KeyowrdEqualsExprPropMatcher) {
                this.WithPropMatcher = WithPropMatcher;
                this.KeyowrdEqualsExprPropMatcher = KeyowrdEqualsExprPropMatcher;
            }


            public override IMatchResult Match(ICompound compound) {
                if (compound is TSqlRevertStatement) {
                    var t = (TSqlRevertStatement)compound;
                    var rslt = new MatchResult(true);
                    IMatchResult subresult;
                    if(t.With.HasValue && WithPropMatcher.Specified)
                        subresult = WithPropMatcher.Matcher.MatchAtom(t.With.Value);
                    else if(!t.With.HasValue && !WithPropMatcher.Specified)
                        subresult = new MatchResult(true);
 else return MatchResult.Fail;
                    if (!subresult.Success) return subresult;
                    rslt = rslt.Combine(subresult);
                    // KeyowrdEqualsExpr uses MatchCompound while With above uses MatchAtom,
                    // following the kind of each property's value.
                    if(t.KeyowrdEqualsExpr.HasValue && KeyowrdEqualsExprPropMatcher.Specified)
                        subresult = KeyowrdEqualsExprPropMatcher.Matcher.MatchCompound(t.KeyowrdEqualsExpr.Value);
                    else if(!t.KeyowrdEqualsExpr.HasValue && !KeyowrdEqualsExprPropMatcher.Specified)
                        subresult = new MatchResult(true);
 else return MatchResult.Fail;
                    if (!subresult.Success) return subresult;
                    rslt = rslt.Combine(subresult);
                    return rslt;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var currRslt = currBs;
                if (compound is TSqlRevertStatement) {
                    var t = (TSqlRevertStatement)compound;
                    IEnumerable<IMatchResult> subresult;
                    // With goes through MultiMatchAtom. If it is present but not specified, or
                    // specified but absent, nothing is yielded.
                    if(t.With.HasValue && WithPropMatcher.Specified)
                        subresult = WithPropMatcher.Matcher.MultiMatchAtom(t.With.Value, currRslt, ctxt);
                    else if(!t.With.HasValue && !WithPropMatcher.Specified)
                        subresult = new[] { currRslt };
                    else yield break;
                    foreach (var subsubresult in subresult) {
                        currRslt = subsubresult;
                        IEnumerable<IMatchResult> subsubsubresult;
                        // KeyowrdEqualsExpr alternatives extend the With alternative just taken. A
                        // presence mismatch breaks out of the With loop and ends the sequence.
                        if(t.KeyowrdEqualsExpr.HasValue && KeyowrdEqualsExprPropMatcher.Specified)
                            subsubsubresult = KeyowrdEqualsExprPropMatcher.Matcher.MultiMatchCompound(t.KeyowrdEqualsExpr.Value, currRslt, ctxt);
                        else if(!t.KeyowrdEqualsExpr.HasValue && !KeyowrdEqualsExprPropMatcher.Specified)
                            subsubsubresult = new[] { currRslt };
 else break;
                        // Every combined alternative is yielded in turn, so the caller sees all
                        // With and KeyowrdEqualsExpr pairings in nested order.
                        foreach(var m3 in subsubsubresult)
                        {
                            currRslt = m3;
                            yield return currRslt;
                        }
                    }
                }
            }


            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlRevertStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.With` :");
                WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.KeyowrdEqualsExpr` :");
                KeyowrdEqualsExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlRollbackName on its single required TransactionName through a compound
        /// matcher.
        /// </summary>
        public class TSqlRollbackNameMatcher : BaseTypeMatcher
        {

            IMatcher TransactionNamePropMatcher;

            public TSqlRollbackNameMatcher(IMatcher TransactionNamePropMatcher) {
                this.TransactionNamePropMatcher = TransactionNamePropMatcher;
            }


            public override IMatchResult Match(ICompound compound) {
                if (compound is TSqlRollbackName) {
                    var t = (TSqlRollbackName)compound;
                    var rslt = new MatchResult(true);
                    // The result is the initial success combined with the TransactionName result,
                    // or that sub-result itself if it failed.
                    var subresult = TransactionNamePropMatcher.MatchCompound(t.TransactionName);
                    if (!subresult.Success) return subresult;
                    rslt = rslt.Combine(subresult);
                    return rslt;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var currRslt = currBs;
                if (compound is TSqlRollbackName) {
                    var t = (TSqlRollbackName)compound;
                    // One output per TransactionName alternative; a node of another type yields an
                    // empty sequence rather than a failure result.
                    foreach (var subresult in TransactionNamePropMatcher.MultiMatchCompound(t.TransactionName, currRslt, ctxt)) {
                        currRslt = subresult;
                        yield return currRslt;
                    }
                }
            }


            /// <summary>
            /// Gives "(TSqlRollbackName _: ((@`_.TransactionName` :T)))" for a sub-pattern T.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlRollbackName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TransactionName` :");
                TransactionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TSqlRoutineBodyMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Optional-property matcher for Aas; like the others here, its Specified flag must
            /// agree with whether the node's property has a value.
            /// </summary>
            OptionMatcher AasPropMatcher;
            /// <summary>
            /// Optional-property matcher for Begin.
            /// </summary>
            OptionMatcher BeginPropMatcher;
            /// <summary>
            /// Optional-property matcher for ExternalName.
            /// </summary>
            OptionMatcher ExternalNamePropMatcher;
            /// <summary>
            /// Optional-property matcher for AtomicBlock.
            /// </summary>
            OptionMatcher AtomicBlockPropMatcher;
            /// <summary>
            /// Statements is matched as a sequence of ISqlStatement items through a sequence
            /// matcher rather than as a single node.
            /// </summary>
            ISeqMatcher<ISqlStatement> StatementsPropMatcher;
            /// <summary>
            /// Optional-property matcher for End_, named with the trailing underscore as it stands.
            /// </summary>
            OptionMatcher End_PropMatcher;
        }
    }
}

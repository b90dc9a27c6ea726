using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
namespace Miberia.DB2.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
        : BaseMatcherProcessor
    {
        public partial class Db2IndexExploitationMatcher
           : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates every binding under which the node matches, starting from currBs. EXACT
            /// is matched first, then ExtensionName, then ExploitationRule, each nested inside the
            /// previous loop. Each result therefore carries the bindings of all three, and the
            /// count of results is the product of the alternatives each step yields for that path.
            /// A node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
                if (compound is Sql.Ast.Db2IndexExploitation)
                {
                    Sql.Ast.Db2IndexExploitation c = ((Sql.Ast.Db2IndexExploitation)(compound));
                    IEnumerable<IMatchResult> __enum;
                    // An optional child matches only when presence agrees with the pattern. Both
                    // present delegates to the inner matcher. Both absent passes the current
                    // binding through unchanged. Any mismatch ends the sequence.
                    if (c.EXACT.HasValue && this.EXACTPropMatcher.Specified)
                    { 
                        __enum = this.EXACTPropMatcher.Matcher.MultiMatchAtom(c.EXACT.Value, b, ctxt);
                    } 
                    else if ((c.EXACT.HasValue || this.EXACTPropMatcher.Specified))
                    { 
                        // Either the node has EXACT and the pattern does not specify it, or the
                        // pattern specifies it and the node lacks it. Either way no binding can
                        // match.
                        yield break;
                    } 
                    else 
                    {
                        __enum = MatchResult.SingleElementSequence(b);
                    }
                    foreach (var b1 in __enum)
                    {
                        // b is overwritten at each level so the inner matchers build on the
                        // bindings chosen by the outer ones. Each yielded value is the binding of
                        // the innermost step for that path.
                        b = b1;
                        foreach (var b2 in this.ExtensionNamePropMatcher.MultiMatchCompound(c.ExtensionName, b, ctxt))
                        {
                            b = b2;
                            // The leading 0 is the position in the ExploitationRule sequence where
                            // matching starts, so the whole sequence is covered.
                            foreach (var b3 in this.ExploitationRulePropMatcher.MultiMatch(0, c.ExploitationRule, b, ctxt))
                            {
                                b = b3;
                                yield return b;
                            }
                        }
                    }
                }
                yield break;
            }
            /// <summary>
            /// Writes the pattern as "(Type _: ((@`_.Prop` :inner)&amp;(...)))", with one
            /// parenthesised term per property joined by "&amp;". The terms follow the same order
            /// the match methods check them in.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2IndexExploitation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.EXACT` :");
                this.EXACTPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExtensionName` :");
                this.ExtensionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExploitationRule` :");
                this.ExploitationRulePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2InheritIsolationMatcher
           : BaseTypeMatcher
        {
            IMatcher WithWithoutPropMatcher;
            public Db2InheritIsolationMatcher(IMatcher WithWithoutPropMatcher)
            {
                this.WithWithoutPropMatcher = WithWithoutPropMatcher;
            }
            /// <summary>
            /// Single-result match. Returns the first failing child result as is, so a caller sees
            /// the failure from that child, not a generic one. On success it returns the
            /// combination of all child results.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult matchResult;
                if ((compound is Sql.Ast.Db2InheritIsolation))
                {
                    Sql.Ast.Db2InheritIsolation by = ((Sql.Ast.Db2InheritIsolation)(compound));
                    // Starts from a plain success so Combine can fold in each child result. With
                    // no children, as in Db2InheritSpecial, this success is the whole answer.
                    matchResult = new MatchResult(true);
                    IMatchResult r;
                    r = this.WithWithoutPropMatcher.MatchAtom(by.WithWithout);
                    if (!r.Success)
                    {
                        return r;
                    }
                    matchResult = matchResult.Combine(r);
                }
                else
                { 
                    matchResult = MatchResult.Fail;
                }
                return matchResult;
            }
            /// <summary>
            /// Yields one binding for each way WithWithout matches, each extending currBs. A node
            /// of another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
                if (compound is Sql.Ast.Db2InheritIsolation)
                {
                    Sql.Ast.Db2InheritIsolation by = ((Sql.Ast.Db2InheritIsolation)(compound));
                    foreach (var b1 in this.WithWithoutPropMatcher.MultiMatchAtom(by.WithWithout, b, ctxt))
                    {
                        b = b1;
                        yield return b;
                    }
                }
                yield break;
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2InheritIsolation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WithWithout` :");
                this.WithWithoutPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2InheritSpecialMatcher
           : BaseTypeMatcher
        {
            /// <summary>
            /// This node type has no children to check, so matching depends only on the node's
            /// runtime type.
            /// </summary>
            public Db2InheritSpecialMatcher()
            {
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult matchResult;
                if ((compound is Sql.Ast.Db2InheritSpecial))
                {
                    Sql.Ast.Db2InheritSpecial by = ((Sql.Ast.Db2InheritSpecial)(compound));
                    matchResult = new MatchResult(true);
                }
                else
                { 
                    matchResult = MatchResult.Fail;
                }
                return matchResult;
            }
            /// <summary>
            /// Yields currBs unchanged exactly once for a matching type, since there is nothing to
            /// bind.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
                if (compound is Sql.Ast.Db2InheritSpecial)
                {
                    Sql.Ast.Db2InheritSpecial by = ((Sql.Ast.Db2InheritSpecial)(compound));
                    yield return b;
                }
                else 
                {
                    yield break;
                }
                yield break;
            }
            /// <summary>
            /// No properties are checked, so the pattern is only the type and its placeholder, with
            /// no ": (...)" body.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2InheritSpecial _");
                builder.Append(")");
            }
        }
        public partial class Db2NullCallMatcher
           : BaseTypeMatcher
        {
            OptionMatcher NotPropMatcher;
            public Db2NullCallMatcher(OptionMatcher NotPropMatcher)
            {
                this.NotPropMatcher = NotPropMatcher;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult matchResult;
                if ((compound is Sql.Ast.Db2NullCall))
                {
                    Sql.Ast.Db2NullCall by = ((Sql.Ast.Db2NullCall)(compound));
                    matchResult = new MatchResult(true);
                    IMatchResult r;
                    // Same presence rule as the multi-match path. Both present delegates to the
                    // inner matcher. Both absent succeeds. Otherwise it fails instead of ending a
                    // sequence.
                    if (by.Not.HasValue && this.NotPropMatcher.Specified)
                    { 
                        r = this.NotPropMatcher.Matcher.MatchAtom(by.Not.Value);
                    } 
                    else if ((!by.Not.HasValue && !this.NotPropMatcher.Specified))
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
                    matchResult = matchResult.Combine(r);
                }
                else
                { 
                    matchResult = MatchResult.Fail;
                }
                return matchResult;
            }
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
                if (compound is Sql.Ast.Db2NullCall)
                {
                    Sql.Ast.Db2NullCall by = ((Sql.Ast.Db2NullCall)(compound));
                    IEnumerable<IMatchResult> __enum;
                    // Present on both sides delegates to the inner matcher. Absent on both sides
                    // passes b through. A mismatch yields no results.
                    if (by.Not.HasValue && this.NotPropMatcher.Specified)
                    { 
                        __enum = this.NotPropMatcher.Matcher.MultiMatchAtom(by.Not.Value, b, ctxt);
                    } 
                    else if ((by.Not.HasValue || this.NotPropMatcher.Specified))
                    { 
                        yield break;
                    } 
                    else 
                    {
                        __enum = MatchResult.SingleElementSequence(b);
                    }
                    foreach (var b1 in __enum)
                    {
                        b = b1;
                        yield return b;
                    }
                }
                yield break;
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2NullCall _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2ParallelClauseMatcher
           : BaseTypeMatcher
        {
            IMatcher AllowDisallowPropMatcher;
            public Db2ParallelClauseMatcher(IMatcher AllowDisallowPropMatcher)
            {
                this.AllowDisallowPropMatcher = AllowDisallowPropMatcher;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult matchResult;
                if ((compound is Sql.Ast.Db2ParallelClause))
                {
                    Sql.Ast.Db2ParallelClause by = ((Sql.Ast.Db2ParallelClause)(compound));
                    matchResult = new MatchResult(true);
                    IMatchResult r;
                    r = this.AllowDisallowPropMatcher.MatchAtom(by.AllowDisallow);
                    if (!r.Success)
                    {
                        return r;
                    }
                    matchResult = matchResult.Combine(r);
                }
                else
                { 
                    matchResult = MatchResult.Fail;
                }
                return matchResult;
            }
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
                if (compound is Sql.Ast.Db2ParallelClause)
                {
                    Sql.Ast.Db2ParallelClause by = ((Sql.Ast.Db2ParallelClause)(compound));
                    foreach (var b1 in this.AllowDisallowPropMatcher.MultiMatchAtom(by.AllowDisallow, b, ctxt))
                    {
                        b = b1;
                        yield return b;
                    }
                }
                yield break;
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ParallelClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AllowDisallow` :");
                this.AllowDisallowPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2ParameterCcsidMatcher
           : BaseTypeMatcher
        {
            IMatcher CcsidPropMatcher;
            public Db2ParameterCcsidMatcher(IMatcher CcsidPropMatcher)
            {
                this.CcsidPropMatcher = CcsidPropMatcher;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult matchResult;
                if ((compound is Sql.Ast.Db2ParameterCcsid))
                {
                    Sql.Ast.Db2ParameterCcsid by = ((Sql.Ast.Db2ParameterCcsid)(compound));
                    matchResult = new MatchResult(true);
                    IMatchResult r;
                    // Ccsid is a compound child, so it goes through MatchCompound, not MatchAtom.
                    r = this.CcsidPropMatcher.MatchCompound(by.Ccsid);
                    if (!r.Success)
                    {
                        return r;
                    }
                    matchResult = matchResult.Combine(r);
                }
                else
                { 
                    matchResult = MatchResult.Fail;
                }
                return matchResult;
            }
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
                if (compound is Sql.Ast.Db2ParameterCcsid)
                {
                    Sql.Ast.Db2ParameterCcsid by = ((Sql.Ast.Db2ParameterCcsid)(compound));
                    foreach (var b1 in this.CcsidPropMatcher.MultiMatchCompound(by.Ccsid, b, ctxt))
                    {
                        b = b1;
                        yield return b;
                    }
                }
                yield break;
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ParameterCcsid _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Ccsid` :");
                this.CcsidPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2PredicateSpecificationMatcher
           : BaseTypeMatcher
        {
            IMatcher ComparisonOperatorPropMatcher;
            ChoiceMatcher ComparisonExpressionsPropMatcher;
            ISeqMatcher<Sql.Ast.Db2DataFilterOptions> DataFilterOptionsPropMatcher;
            public Db2PredicateSpecificationMatcher(IMatcher ComparisonOperatorPropMatcher, ChoiceMatcher ComparisonExpressionsPropMatcher, ISeqMatcher<Sql.Ast.Db2DataFilterOptions> DataFilterOptionsPropMatcher)
            {
                this.ComparisonOperatorPropMatcher = ComparisonOperatorPropMatcher;
                this.ComparisonExpressionsPropMatcher = ComparisonExpressionsPropMatcher;
                this.DataFilterOptionsPropMatcher = DataFilterOptionsPropMatcher;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult matchResult;
                if ((compound is Sql.Ast.Db2PredicateSpecification))
                {
                    Sql.Ast.Db2PredicateSpecification by = ((Sql.Ast.Db2PredicateSpecification)(compound));
                    matchResult = new MatchResult(true);
                    IMatchResult r;
                    r = this.ComparisonOperatorPropMatcher.MatchAtom(by.ComparisonOperator);
                    if (!r.Success)
                    {
                        return r;
                    }
                    matchResult = matchResult.Combine(r);
                    // ComparisonExpressions holds one of two alternatives, chosen by Kind. The
                    // pattern fixes which alternative it accepts, so a differing Kind fails before
                    // any child is examined.
                    if (by.ComparisonExpressions.Kind == this.ComparisonExpressionsPropMatcher.Kind)
                    {
                        // Kind 1 is carried in Value1 and Kind 2 in Value2. Any other Kind value
                        // has no payload to match and fails.
                        if (by.ComparisonExpressions.Kind == 1)
                        { 
                            r = this.ComparisonExpressionsPropMatcher.Matcher.MatchCompound(by.ComparisonExpressions.Value1);
                        }
                        else if (by.ComparisonExpressions.Kind == 2)
                        { 
                            r = this.ComparisonExpressionsPropMatcher.Matcher.MatchCompound(by.ComparisonExpressions.Value2);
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
                    matchResult = matchResult.Combine(r);
                    // Matching of the DataFilterOptions sequence starts at index 0.
                    r = this.DataFilterOptionsPropMatcher.Match(0, by.DataFilterOptions);
                    if (!r.Success)
                    {
                        return r;
                    }
                    matchResult = matchResult.Combine(r);
                }
                else
                { 
                    matchResult = MatchResult.Fail;
                }
                return matchResult;
            }
            /// <summary>
            /// Nesting order: operator, then the chosen ComparisonExpressions alternative, then
            /// DataFilterOptions. Each inner step starts from the binding produced by the step
            /// outside it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
                if (compound is Sql.Ast.Db2PredicateSpecification)
                {
                    Sql.Ast.Db2PredicateSpecification c = ((Sql.Ast.Db2PredicateSpecification)(compound));
                    // __enum is declared inside the loop because it is rebuilt from the current b1
                    // on every outer iteration.
                    foreach (var b1 in this.ComparisonOperatorPropMatcher.MultiMatchAtom(c.ComparisonOperator, b, ctxt))
                    {
                        IEnumerable<IMatchResult> __enum;
                        b = b1;
                        if (c.ComparisonExpressions.Kind == this.ComparisonExpressionsPropMatcher.Kind)
                        {
                            if (c.ComparisonExpressions.Kind == 1)
                            { 
                                __enum = this.ComparisonExpressionsPropMatcher.Matcher.MultiMatchCompound(c.ComparisonExpressions.Value1, b, ctxt);
                            }
                            else if (c.ComparisonExpressions.Kind == 2)
                            { 
                                __enum = this.ComparisonExpressionsPropMatcher.Matcher.MultiMatchCompound(c.ComparisonExpressions.Value2, b, ctxt);
                            }
                            else
                            { 
                                // A Kind other than 1 or 2 cannot be matched, so the walk stops.
                                // The test does not depend on b1, so leaving the outer loop loses
                                // no candidate: every later b1 would stop the same way.
                                break;
                            }
                        }
                        else 
                        { 
                            // The node's alternative differs from the one the pattern expects. The
                            // test does not depend on b1, so breaking here ends the whole
                            // enumeration with nothing yielded rather than skipping a single
                            // candidate.
                            break;
                        }
                        foreach (var b2 in __enum)
                        {
                            b = b2;
                            foreach (var b3 in this.DataFilterOptionsPropMatcher.MultiMatch(0, c.DataFilterOptions, b, ctxt))
                            {
                                b = b3;
                                yield return b;
                            }
                        }
                    }
                }
                yield break;
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2PredicateSpecification _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ComparisonOperator` :");
                this.ComparisonOperatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ComparisonExpressions` :");
                this.ComparisonExpressionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataFilterOptions` :");
                this.DataFilterOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2SecuredClauseMatcher
           : BaseTypeMatcher
        {
            OptionMatcher NotPropMatcher;
            public Db2SecuredClauseMatcher(OptionMatcher NotPropMatcher)
            {
                this.NotPropMatcher = NotPropMatcher;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult matchResult;
                if ((compound is Sql.Ast.Db2SecuredClause))
                {
                    Sql.Ast.Db2SecuredClause by = ((Sql.Ast.Db2SecuredClause)(compound));
                    matchResult = new MatchResult(true);
                    IMatchResult r;
                    // Not is optional. The result succeeds only when the node and the pattern
                    // agree on whether it is present, and, if present, when the inner matcher
                    // accepts its value.
                    if (by.Not.HasValue && this.NotPropMatcher.Specified)
                    { 
                        r = this.NotPropMatcher.Matcher.MatchAtom(by.Not.Value);
                    } 
                    else if ((!by.Not.HasValue && !this.NotPropMatcher.Specified))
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
                    matchResult = matchResult.Combine(r);
                }
                else
                { 
                    matchResult = MatchResult.Fail;
                }
                return matchResult;
            }
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
                if (compound is Sql.Ast.Db2SecuredClause)
                {
                    Sql.Ast.Db2SecuredClause by = ((Sql.Ast.Db2SecuredClause)(compound));
                    IEnumerable<IMatchResult> __enum;
                    if (by.Not.HasValue && this.NotPropMatcher.Specified)
                    { 
                        __enum = this.NotPropMatcher.Matcher.MultiMatchAtom(by.Not.Value, b, ctxt);
                    } 
                    else if ((by.Not.HasValue || this.NotPropMatcher.Specified))
                    { 
                        yield break;
                    } 
                    else 
                    {
                        __enum = MatchResult.SingleElementSequence(b);
                    }
                    foreach (var b1 in __enum)
                    {
                        b = b1;
                        yield return b;
                    }
                }
                yield break;
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2SecuredClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2IsolationClauseMatcher
           : BaseTypeMatcher
        {
            IMatcher WithIsolationLevelPropMatcher;
            OptionMatcher RequestClausePropMatcher;
            public Db2IsolationClauseMatcher(IMatcher WithIsolationLevelPropMatcher, OptionMatcher RequestClausePropMatcher)
            {
                this.WithIsolationLevelPropMatcher = WithIsolationLevelPropMatcher;
                this.RequestClausePropMatcher = RequestClausePropMatcher;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult matchResult;
                if ((compound is Sql.Ast.Db2IsolationClause))
                {
                    Sql.Ast.Db2IsolationClause by = ((Sql.Ast.Db2IsolationClause)(compound));
                    matchResult = new MatchResult(true);
                    IMatchResult r;
                    r = this.WithIsolationLevelPropMatcher.MatchCompound(by.WithIsolationLevel);
                    if (!r.Success)
                    {
                        return r;
                    }
                    matchResult = matchResult.Combine(r);
                    // RequestClause is optional. Its check runs only after WithIsolationLevel has
                    // succeeded, so a failure in WithIsolationLevel is what gets reported, even
                    // when RequestClause would also fail.
                    if (by.RequestClause.HasValue && this.RequestClausePropMatcher.Specified)
                    { 
                        r = this.RequestClausePropMatcher.Matcher.MatchCompound(by.RequestClause.Value);
                    } 
                    else if ((!by.RequestClause.HasValue && !this.RequestClausePropMatcher.Specified))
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
                    matchResult = matchResult.Combine(r);
                }
                else
                { 
                    matchResult = MatchResult.Fail;
                }
                return matchResult;
            }
            /// <summary>
            /// For each binding of WithIsolationLevel, the RequestClause presence check is
            /// repeated. When both sides lack RequestClause, each of those bindings is yielded as
            /// it stands.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
                if (compound is Sql.Ast.Db2IsolationClause)
                {
                    Sql.Ast.Db2IsolationClause c = ((Sql.Ast.Db2IsolationClause)(compound));
                    foreach (var b1 in this.WithIsolationLevelPropMatcher.MultiMatchCompound(c.WithIsolationLevel, b, ctxt))
                    {
                        IEnumerable<IMatchResult> __enum;
                        b = b1;
                        if (c.RequestClause.HasValue && this.RequestClausePropMatcher.Specified)
                        { 
                            __enum = this.RequestClausePropMatcher.Matcher.MultiMatchCompound(c.RequestClause.Value, b, ctxt);
                        } 
                        else if ((!c.RequestClause.HasValue && !this.RequestClausePropMatcher.Specified))
                        { 
                            __enum = MatchResult.SingleElementSequence(b);
                        } 
                        else 
                        { 
                            // Exactly one of "node has RequestClause" and "pattern specifies
                            // RequestClause" holds, so no binding can match. The test does not
                            // depend on b1, so breaking ends the enumeration early instead of
                            // retrying for every later b1.
                            break;
                        }
                        foreach (var b2 in __enum)
                        {
                            b = b2;
                            yield return b;
                        }
                    }
                }
                yield break;
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2IsolationClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WithIsolationLevel` :");
                this.WithIsolationLevelPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RequestClause` :");
                this.RequestClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2OptimizeClauseMatcher
           : BaseTypeMatcher
        {
            IMatcher RowCountPropMatcher;
            IMatcher RowRowsPropMatcher;
            public Db2OptimizeClauseMatcher(IMatcher RowCountPropMatcher, IMatcher RowRowsPropMatcher)
            {
                this.RowCountPropMatcher = RowCountPropMatcher;
                this.RowRowsPropMatcher = RowRowsPropMatcher;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult matchResult;
                if ((compound is Sql.Ast.Db2OptimizeClause))
                {
                    Sql.Ast.Db2OptimizeClause by = ((Sql.Ast.Db2OptimizeClause)(compound));
                    matchResult = new MatchResult(true);
                    IMatchResult r;
                    // RowCount is matched as a compound and RowRows as an atom. Both must succeed,
                    // in this order, for the match to hold.
                    r = this.RowCountPropMatcher.MatchCompound(by.RowCount);
                    if (!r.Success)
                    {
                        return r;
                    }
                    matchResult = matchResult.Combine(r);
                    r = this.RowRowsPropMatcher.MatchAtom(by.RowRows);
                    if (!r.Success)
                    {
                        return r;
                    }
                    matchResult = matchResult.Combine(r);
                }
                else
                { 
                    matchResult = MatchResult.Fail;
                }
                return matchResult;
            }
            /// <summary>
            /// Yields one binding for every combination of a RowCount match followed by a RowRows
            /// match on top of it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
                if (compound is Sql.Ast.Db2OptimizeClause)
                {
                    Sql.Ast.Db2OptimizeClause c = ((Sql.Ast.Db2OptimizeClause)(compound));
                    foreach (var b1 in this.RowCountPropMatcher.MultiMatchCompound(c.RowCount, b, ctxt))
                    {
                        b = b1;
                        foreach (var b2 in this.RowRowsPropMatcher.MultiMatchAtom(c.RowRows, b, ctxt))
                        {
                            b = b2;
                            yield return b;
                        }
                    }
                }
                yield break;
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2OptimizeClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RowCount` :");
                this.RowCountPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RowRows` :");
                this.RowRowsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2ReadOnlyClauseMatcher
           : BaseTypeMatcher
        {
            IMatcher ReadFecthPropMatcher;
        }
    }
}

using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class Db2PrepareStatementMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                // Matches a Db2PrepareStatement by checking its parts in a fixed order:
                // StatementName, Output, Input, From, StatementVariable. The first failing part
                // ends the match, and each success is combined into the running result in that
                // same order.
                if (compound is Db2PrepareStatement cmpd)
                {
                    // Starts from a plain success so the first Combine has something to merge
                    // into. With no failing part, the returned value is that success combined with
                    // every part result.
                    IMatchResult candRs = new MatchResult(true);
                    IMatchResult localRs;
                    localRs = this.StatementNamePropMatcher.MatchCompound(cmpd.StatementName);
                    // Passes back the failing sub-result itself rather than MatchResult.Fail, so
                    // the caller sees the inner matcher's own failure. Later parts are not checked
                    // once one fails.
                    if (!localRs.Success) return localRs;
                    candRs = candRs.Combine(localRs);

                    // Optional part: present on the node and specified in the pattern delegates to
                    // the inner matcher, absent and unspecified matches trivially, and any
                    // mismatch between the two fails. An unspecified pattern therefore requires
                    // Output to be absent rather than ignoring it.
                    if (cmpd.Output.HasValue && this.OutputPropMatcher.Specified)
                    {
                        localRs = this.OutputPropMatcher.Matcher.MatchCompound(cmpd.Output.Value);
                    }
                    else if (!cmpd.Output.HasValue && !this.OutputPropMatcher.Specified)
                    {
                        localRs = new MatchResult(true);
                    }
                    else
                    {
                        // Returns the shared Fail result rather than a local one, because no inner
                        // matcher ran to produce a result worth passing back.
                        return MatchResult.Fail;
                    }
                    if (!localRs.Success) return localRs;
                    candRs = candRs.Combine(localRs);

                    if (cmpd.Input.HasValue && this.InputPropMatcher.Specified)
                    {
                        localRs = this.InputPropMatcher.Matcher.MatchCompound(cmpd.Input.Value);
                    }
                    else if (!cmpd.Input.HasValue && !this.InputPropMatcher.Specified)
                    {
                        localRs = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!localRs.Success) return localRs;
                    candRs = candRs.Combine(localRs);

                    if (cmpd.From.HasValue && this.FromPropMatcher.Specified)
                    {
                        // From is matched as an atom, unlike the other parts, which are compounds.
                        localRs = this.FromPropMatcher.Matcher.MatchAtom(cmpd.From.Value);
                    }
                    else if (!cmpd.From.HasValue && !this.FromPropMatcher.Specified)
                    {
                        localRs = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!localRs.Success) return localRs;
                    candRs = candRs.Combine(localRs);

                    if (cmpd.StatementVariable.HasValue && this.StatementVariablePropMatcher.Specified)
                    {
                        localRs = this.StatementVariablePropMatcher.Matcher.MatchCompound(cmpd.StatementVariable.Value);
                    }
                    else if (!cmpd.StatementVariable.HasValue && !this.StatementVariablePropMatcher.Specified)
                    {
                        localRs = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!localRs.Success) return localRs;
                    candRs = candRs.Combine(localRs);

                    return candRs;
                }
                else
                {
                    // Any node of another type fails outright, whatever its parts are.
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Lazy iterator: nothing runs until the caller enumerates it. Each part's alternatives
            /// are nested inside the previous part's, so every result is threaded through all five
            /// parts in order. For example, 2 alternatives for StatementName and 3 for Output, with
            /// single alternatives elsewhere, give 6 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localRs = currBs;
                // A node of another type yields an empty sequence, which is the multi-match form
                // of failure.
                if (compound is Db2PrepareStatement cmpd)
                {
                    var rs1 = this.StatementNamePropMatcher.MultiMatchCompound(cmpd.StatementName, localRs, ctxt);
                    foreach (var ctx1 in rs1)
                    {
                        IEnumerable<IMatchResult> rs2;
                        // localRs is reassigned to the current alternative before the next part is
                        // tried, so later parts build on this alternative's bindings and not on
                        // currBs.
                        localRs = ctx1;
                        if (cmpd.Output.HasValue && this.OutputPropMatcher.Specified)
                        {
                            rs2 = this.OutputPropMatcher.Matcher.MultiMatchCompound(cmpd.Output.Value, localRs, ctxt);
                        }
                        else if (!cmpd.Output.HasValue && !this.OutputPropMatcher.Specified)
                        {
                            // An absent part that is also unspecified passes the current result
                            // through unchanged as a one-element sequence, so the nesting still
                            // runs exactly once for it.
                            rs2 = MatchResult.SingleElementSequence(localRs);
                        }
                        else
                        {
                            // Ends the whole sequence, not just this alternative. The presence
                            // check depends only on the node and the matcher, never on ctx1, so if
                            // it fails it fails the first time it is reached, before anything has
                            // been yielded.
                            yield break;
                        }
                        foreach (var ctx2 in rs2)
                        {
                            IEnumerable<IMatchResult> rs3;
                            localRs = ctx2;
                            if (cmpd.Input.HasValue && this.InputPropMatcher.Specified)
                            {
                                rs3 = this.InputPropMatcher.Matcher.MultiMatchCompound(cmpd.Input.Value, localRs, ctxt);
                            }
                            else if (!cmpd.Input.HasValue && !this.InputPropMatcher.Specified)
                            {
                                rs3 = MatchResult.SingleElementSequence(localRs);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (var ctx3 in rs3)
                            {
                                IEnumerable<IMatchResult> rs4;
                                localRs = ctx3;
                                if (cmpd.From.HasValue && this.FromPropMatcher.Specified)
                                {
                                    rs4 = this.FromPropMatcher.Matcher.MultiMatchAtom(cmpd.From.Value, localRs, ctxt);
                                }
                                else if (!cmpd.From.HasValue && !this.FromPropMatcher.Specified)
                                {
                                    rs4 = MatchResult.SingleElementSequence(localRs);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (var ctx4 in rs4)
                                {
                                    IEnumerable<IMatchResult> rs5;
                                    localRs = ctx4;
                                    if (cmpd.StatementVariable.HasValue && this.StatementVariablePropMatcher.Specified)
                                    {
                                        rs5 = this.StatementVariablePropMatcher.Matcher.MultiMatchCompound(cmpd.StatementVariable.Value, localRs, ctxt);
                                    }
                                    else if (!cmpd.StatementVariable.HasValue && !this.StatementVariablePropMatcher.Specified)
                                    {
                                        rs5 = MatchResult.SingleElementSequence(localRs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var ctx5 in rs5)
                                    {
                                        localRs = ctx5;
                                        // Yields only after all five parts have accepted this
                                        // chain of alternatives.
                                        yield return localRs;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            /// <summary>
            /// Writes the pattern as "(Db2PrepareStatement _: ((@`_.StatementName`
            /// :…)&amp;(@`_.Output` :…)&amp;…))". The parts appear in the same order they are
            /// matched and are joined by "&amp;". Each inner matcher appends its own text in place
            /// of "…".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2PrepareStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StatementName` :");
                this.StatementNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Output` :");
                // The option matcher writes its own text here whether or not it is specified; this
                // method does not check that.
                this.OutputPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Input` :");
                this.InputPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.From` :");
                this.FromPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StatementVariable` :");
                this.StatementVariablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2AutonomusMatcher : BaseTypeMatcher
        {

            public Db2AutonomusMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                // Match returns a fresh success that carries nothing from any part.
                if (compound is Db2Autonomus cmpd)
                {
                    IMatchResult localRs = new MatchResult(true);
                    return localRs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localRs = currBs;
                // Yields the incoming result unchanged and exactly once for a Db2Autonomus node.
                // Any other type yields nothing.
                if (compound is Db2Autonomus cmpd)
                {
                    yield return localRs;
                }

            }
            /// <summary>
            /// Writes "(Db2Autonomus _)", with no part list because there are no parts.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2Autonomus _");
                builder.Append(")");
            }
        }
        public partial class Db2CommitOnReturnMatcher : BaseTypeMatcher
        {
            private IMatcher YesOrNoPropMatcher;

            public Db2CommitOnReturnMatcher(IMatcher YesOrNoPropMatcher)
            {
                this.YesOrNoPropMatcher = YesOrNoPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2CommitOnReturn cmpd)
                {
                    IMatchResult localRs = new MatchResult(true);
                    IMatchResult candRs;
                    candRs = this.YesOrNoPropMatcher.MatchAtom(cmpd.YesOrNo);
                    // Returns the inner failure itself, so the caller sees why YesOrNo did not
                    // match.
                    if (!candRs.Success) return candRs;
                    localRs = localRs.Combine(candRs);
                    return localRs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localRs = currBs;
                if (compound is Db2CommitOnReturn cmpd)
                {
                    // The results are exactly the YesOrNo matcher's alternatives, each built on
                    // currBs. An empty sequence from it means no match.
                    var rs = this.YesOrNoPropMatcher.MultiMatchAtom(cmpd.YesOrNo, localRs, ctxt);
                    foreach (var ctx in rs)
                    {
                        localRs = ctx;
                        yield return localRs;
                    }
                }

            }
            /// <summary>
            /// Writes "(Db2CommitOnReturn _: ((@`_.YesOrNo` :…)))". Note the space in ": (" and the
            /// three closing parentheses, which close the part, the part list and the node.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2CommitOnReturn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.YesOrNo` :");
                this.YesOrNoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2DataFilterMatcher : BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;

            public Db2DataFilterMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2DataFilter cmpd)
                {
                    IMatchResult localRs = new MatchResult(true);
                    IMatchResult candRs;
                    candRs = this.ExprPropMatcher.MatchCompound(cmpd.Expr);
                    if (!candRs.Success) return candRs;
                    localRs = localRs.Combine(candRs);
                    return localRs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localRs = currBs;
                if (compound is Db2DataFilter cmpd)
                {
                    // Results are the Expr matcher's alternatives built on currBs, passed through
                    // one by one.
                    var rs = this.ExprPropMatcher.MultiMatchCompound(cmpd.Expr, localRs, ctxt);
                    foreach (var ctx in rs)
                    {
                        localRs = ctx;
                        yield return localRs;
                    }
                }

            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2DataFilter _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2DispatchClauseMatcher : BaseTypeMatcher
        {
            private IMatcher DispatchClausePropMatcher;

            public Db2DispatchClauseMatcher(IMatcher DispatchClausePropMatcher)
            {
                this.DispatchClausePropMatcher = DispatchClausePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2DispatchClause cmpd)
                {
                    IMatchResult localRs = new MatchResult(true);
                    IMatchResult candRs;
                    candRs = this.DispatchClausePropMatcher.MatchCompound(cmpd.DispatchClause);
                    if (!candRs.Success) return candRs;
                    localRs = localRs.Combine(candRs);
                    return localRs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localRs = currBs;
                if (compound is Db2DispatchClause cmpd)
                {
                    var rs = this.DispatchClausePropMatcher.MultiMatchCompound(cmpd.DispatchClause, localRs, ctxt);
                    foreach (var ctx in rs)
                    {
                        localRs = ctx;
                        yield return localRs;
                    }
                }

            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2DispatchClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DispatchClause` :");
                this.DispatchClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2ExploitationRuleMatcher : BaseTypeMatcher
        {
            private IMatcher ParameterNamePropMatcher;
            private IMatcher SearchMethodNamePropMatcher;
            private IMatcher ParameterNamesPropMatcher;

            public Db2ExploitationRuleMatcher(IMatcher ParameterNamePropMatcher, IMatcher SearchMethodNamePropMatcher, IMatcher ParameterNamesPropMatcher)
            {
                this.ParameterNamePropMatcher = ParameterNamePropMatcher;
                this.SearchMethodNamePropMatcher = SearchMethodNamePropMatcher;
                this.ParameterNamesPropMatcher = ParameterNamesPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ExploitationRule cmpd)
                {
                    IMatchResult localRs = new MatchResult(true);
                    IMatchResult candRs;
                    // Parts are checked in the order ParameterName, SearchMethodName,
                    // ParameterNames, and the first failing one stops the match.
                    candRs = this.ParameterNamePropMatcher.MatchCompound(cmpd.ParameterName);
                    if (!candRs.Success) return candRs;
                    localRs = localRs.Combine(candRs);
                    candRs = this.SearchMethodNamePropMatcher.MatchCompound(cmpd.SearchMethodName);
                    if (!candRs.Success) return candRs;
                    localRs = localRs.Combine(candRs);
                    candRs = this.ParameterNamesPropMatcher.MatchCompound(cmpd.ParameterNames);
                    if (!candRs.Success) return candRs;
                    localRs = localRs.Combine(candRs);
                    return localRs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localRs = currBs;
                if (compound is Db2ExploitationRule cmpd)
                {
                    // Nested enumeration: SearchMethodName is tried once per ParameterName
                    // alternative, and ParameterNames once per pair. The number of results is the
                    // product of the alternatives at each level, for example 2 × 1 × 3 = 6.
                    var rs1 = this.ParameterNamePropMatcher.MultiMatchCompound(cmpd.ParameterName, localRs, ctxt);
                    foreach (var ctx1 in rs1)
                    {
                        localRs = ctx1;
                        var rs2 = this.SearchMethodNamePropMatcher.MultiMatchCompound(cmpd.SearchMethodName, localRs, ctxt);
                        foreach (var ctx2 in rs2)
                        {
                            localRs = ctx2;
                            var rs3 = this.ParameterNamesPropMatcher.MultiMatchCompound(cmpd.ParameterNames, localRs, ctxt);
                            foreach (var ctx3 in rs3)
                            {
                                localRs = ctx3;
                                yield return localRs;
                            }
                        }
                    }
                }

            }
            /// <summary>
            /// Part order in the text matches the order the parts are checked in Match.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ExploitationRule _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ParameterName` :");
                this.ParameterNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SearchMethodName` :");
                this.SearchMethodNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParameterNames` :");
                this.ParameterNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2ExpressionAsMatcher : BaseTypeMatcher
        {
            private IMatcher ExpressionNamePropMatcher;

            public Db2ExpressionAsMatcher(IMatcher ExpressionNamePropMatcher)
            {
                this.ExpressionNamePropMatcher = ExpressionNamePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ExpressionAs cmpd)
                {
                    IMatchResult localRs = new MatchResult(true);
                    IMatchResult candRs;
                    candRs = this.ExpressionNamePropMatcher.MatchCompound(cmpd.ExpressionName);
                    if (!candRs.Success) return candRs;
                    localRs = localRs.Combine(candRs);
                    return localRs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localRs = currBs;
                if (compound is Db2ExpressionAs cmpd)
                {
                    var rs = this.ExpressionNamePropMatcher.MultiMatchCompound(cmpd.ExpressionName, localRs, ctxt);
                    foreach (var ctx in rs)
                    {
                        localRs = ctx;
                        yield return localRs;
                    }
                }

            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ExpressionAs _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExpressionName` :");
                this.ExpressionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2ExternalActionMatcher : BaseTypeMatcher
        {
            private OptionMatcher NoPropMatcher;

            public Db2ExternalActionMatcher(OptionMatcher NoPropMatcher)
            {
                this.NoPropMatcher = NoPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ExternalAction cmpd)
                {
                    IMatchResult localRs = new MatchResult(true);
                    IMatchResult candRs;
                    // No is optional: both present delegates, both absent succeeds, and a mismatch
                    // fails. An unspecified option therefore only accepts nodes where No is
                    // absent.
                    if (cmpd.No.HasValue && this.NoPropMatcher.Specified)
                    {
                        candRs = this.NoPropMatcher.Matcher.MatchAtom(cmpd.No.Value);
                    }
                    else if (!cmpd.No.HasValue && !this.NoPropMatcher.Specified)
                    {
                        candRs = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!candRs.Success) return candRs;
                    localRs = localRs.Combine(candRs);
                    return localRs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localRs = currBs;
                if (compound is Db2ExternalAction cmpd)
                {
                    IEnumerable<IMatchResult> rs;
                    if (cmpd.No.HasValue && this.NoPropMatcher.Specified)
                    {
                        rs = this.NoPropMatcher.Matcher.MultiMatchAtom(cmpd.No.Value, localRs, ctxt);
                    }
                    else if (!cmpd.No.HasValue && !this.NoPropMatcher.Specified)
                    {
                        // With No absent and unspecified, currBs is passed through as the only
                        // result.
                        rs = MatchResult.SingleElementSequence(localRs);
                    }
                    else
                    {
                        // Stops before anything is yielded, because the presence check does not
                        // depend on any earlier alternative.
                        yield break;
                    }
                    foreach (var ctx in rs)
                    {
                        localRs = ctx;
                        yield return localRs;
                    }
                }

            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ExternalAction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.No` :");
                // The option matcher writes its own text for both the specified and unspecified
                // cases.
                this.NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2IndexExploitationMatcher : BaseTypeMatcher
        {
            private OptionMatcher EXACTPropMatcher;
            private IMatcher ExtensionNamePropMatcher;
            private ISeqMatcher<Db2ExploitationRule> ExploitationRulePropMatcher;

            public Db2IndexExploitationMatcher(OptionMatcher EXACTPropMatcher, IMatcher ExtensionNamePropMatcher, ISeqMatcher<Db2ExploitationRule> ExploitationRulePropMatcher)
            {
                this.EXACTPropMatcher = EXACTPropMatcher;
                this.ExtensionNamePropMatcher = ExtensionNamePropMatcher;
                this.ExploitationRulePropMatcher = ExploitationRulePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2IndexExploitation cmpd)
                {
                    IMatchResult localRs = new MatchResult(true);
                    IMatchResult candRs;
                    // EXACT follows the same optional rule: the node and the pattern must agree on
                    // whether it is present before its value is compared.
                    if (cmpd.EXACT.HasValue && this.EXACTPropMatcher.Specified)
                    {
                        candRs = this.EXACTPropMatcher.Matcher.MatchAtom(cmpd.EXACT.Value);
                    }
                    else if (!cmpd.EXACT.HasValue && !this.EXACTPropMatcher.Specified)
                    {
                        candRs = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!candRs.Success) return candRs;
                    localRs = localRs.Combine(candRs);
                    // ExtensionName is required and is always checked once EXACT has passed.
                    candRs = this.ExtensionNamePropMatcher.MatchCompound(cmpd.ExtensionName);
                    if (!candRs.Success) return candRs;
                    localRs = localRs.Combine(candRs);
                    // The sequence matcher is given start position 0, so matching of the rule list
                    // begins at its first element.
                    candRs = this.ExploitationRulePropMatcher.Match(0, cmpd.ExploitationRule);
                    // A failing sequence result is returned as it is, in the same way as a failing
                    // single part.
                    if (!candRs.Success) return candRs;
                    localRs = localRs.Combine(candRs);
                    return localRs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        }
    }
}

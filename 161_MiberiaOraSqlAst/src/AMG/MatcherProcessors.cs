/*
 * Matches Oracle SQL syntax-tree nodes against patterns, with one nested matcher class per node
 * type built from matchers for that node's properties. Match returns a single result: it checks
 * the properties in a fixed order, combines their results, and stops at the first failure.
 * MultiMatchCompound is a lazy generator instead. It threads a running result, bs, through each
 * property matcher in turn and yields every combination that survives all properties.
 * GenerateMatchinePattern writes the same structure as pattern text, with one parenthesised clause
 * per property, joined by & and in the same order the match methods check them.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraWithCteMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the properties in the order Lpar, Declarations, CTEs, Rpar, Statement, each
            /// loop nested inside the previous one, so the number of results multiplies. For
            /// example, 2 Lpar results times 3 Declarations results each give 6 starting points for
            /// the CTEs matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Starts from the caller's result so that whatever an enclosing pattern already
                // matched carries into every result yielded here.
                IMatchResult bs = currBs;
                // Any other node type skips the whole body, so the enumeration is empty and the
                // caller sees no match.
                if ((compound is OraWithCte))
                {
                    OraWithCte c = (OraWithCte)compound;
                    IEnumerable<IMatchResult> results_arg1;
                    // Optional property rule: if the node has a value and the pattern specifies a
                    // matcher, the matcher decides. If both are absent, the property passes
                    // unchanged. If only one side is present, the generator ends with no results.
                    if (c.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        results_arg1 = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, bs, ctxt);
                    }
                    else if (!(c.Lpar.HasValue || LparPropMatcher.Specified))
                    {
                        // A one-element list holding the current bs makes the loop below run
                        // exactly once with nothing added.
                        results_arg1 = new List<IMatchResult>() { bs };
                    }
                    else
                        yield break;
                    // Each Lpar result becomes the starting bs for the Declarations step, so later
                    // matchers see what Lpar bound.
                    foreach (var bs_1 in results_arg1)
                    {
                        IEnumerable<IMatchResult> results_arg2;
                        // bs is shared by all nesting levels and must be reassigned before each
                        // inner call. Otherwise the inner matcher would build on a stale result
                        // from a sibling branch.
                        bs = bs_1;
                        // If presence disagrees, break leaves the Lpar loop, and because nothing
                        // follows it, the enumeration ends. The check does not depend on bs, so
                        // other Lpar results would fail the same way.
                        if (c.Declarations.HasValue && DeclarationsPropMatcher.Specified)
                        {
                            // Declarations is matched as a compound node, whereas Lpar and Rpar go
                            // through MultiMatchAtom.
                            results_arg2 = DeclarationsPropMatcher.Matcher.MultiMatchCompound(c.Declarations.Value, bs, ctxt);
                        }
                        else if (!(c.Declarations.HasValue || DeclarationsPropMatcher.Specified))
                        {
                            results_arg2 = new List<IMatchResult>() { bs };
                        }
                        else
                            break;
                        foreach (var bs_2 in results_arg2)
                        {
                            IEnumerable<IMatchResult> results_arg9;
                            bs = bs_2;
                            // CTEs has no presence check: the sequence matcher is always
                            // consulted, called with 0 and the CTEs collection, and each of its
                            // results feeds the Rpar step.
                            foreach (var bs_3 in CTEsPropMatcher.MultiMatch(0, c.CTEs, bs, ctxt))
                            {
                                bs = bs_3;
                                // Reaching the yield break below ends the whole generator, but
                                // results already yielded from earlier branches remain with the
                                // caller.
                                if (c.Rpar.HasValue && RparPropMatcher.Specified)
                                {
                                    results_arg9 = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, bs, ctxt);
                                }
                                else if (!(c.Rpar.HasValue || RparPropMatcher.Specified))
                                {
                                    results_arg9 = new List<IMatchResult>() { bs };
                                }
                                else
                                    yield break;
                                foreach (var bs_4 in results_arg9)
                                {
                                    bs = bs_4;
                                    // Statement is required, with no option wrapper. Every result
                                    // yielded here has passed all five properties and is a
                                    // complete match.
                                    foreach (var bs_5 in StatementPropMatcher.MultiMatchCompound(c.Statement, bs, ctxt))
                                    {
                                        bs = bs_5;
                                        // Results are produced lazily, so a caller that stops
                                        // after the first one never runs the remaining
                                        // combinations.
                                        yield return bs;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes text of the form "(OraWithCte _: ((@`_.Lpar` :P1)&amp;(@`_.Declarations`
            /// :P2)&amp;...&amp;(@`_.Statement` :P5)))", where each Pn is appended in place by the
            /// property matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append(@"(");
                builder.Append(@"OraWithCte _");
                builder.Append(@": (");
                builder.Append(@"(");
                // The backtick-quoted path names the property of the node bound as _, and the
                // sub-pattern follows the colon.
                builder.Append(@"@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                // The & separates property clauses; every clause must hold.
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Declarations` :");
                DeclarationsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.CTEs` :");
                CTEsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Statement` :");
                StatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@")");
                // Closes first the group opened by ": (" and then the outer parenthesis from the
                // start.
                builder.Append(@")");
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraWithContextMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds no property matchers, so construction needs no arguments.
            /// </summary>
            public OraWithContextMatcher()
            {
            }
            /// <summary>
            /// Succeeds purely on node type, because there are no properties to compare.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if ((compound is OraWithContext))
                {
                    OraWithContext c = (OraWithContext)compound;
                    //trivial, leaf or interior compound with no atoms or incomplete match
                    bs = new MatchResult(true);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                // Passes the caller's result through exactly once for an OraWithContext node and
                // yields nothing for any other type.
                if ((compound is OraWithContext))
                {
                    OraWithContext c = (OraWithContext)compound;
                    //trivial, leaf or interior compound with no atoms or incomplete match
                    yield return bs;
                }
            }
            /// <summary>
            /// With no properties, the pattern is just "(OraWithContext _)" without the ": ("
            /// group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append(@"(");
                builder.Append(@"OraWithContext _");
                builder.Append(@")");
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraWriteClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matchers for the two optional properties. Each carries a Specified flag and an inner
            /// Matcher used only when Specified is true.
            /// </summary>
            OptionMatcher Option1PropMatcher;
            OptionMatcher Option2PropMatcher;
            public OraWriteClauseMatcher(OptionMatcher Option1PropMatcher, OptionMatcher Option2PropMatcher)
            {
                this.Option1PropMatcher = Option1PropMatcher;
                this.Option2PropMatcher = Option2PropMatcher;
            }
            /// <summary>
            /// Starts from a successful result and folds in Option1, then Option2. A
            /// non-OraWriteClause node returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if ((compound is OraWriteClause))
                {
                    OraWriteClause c = (OraWriteClause)compound;
                    IMatchResult bs_arg1;
                    bs = new MatchResult(true);
                    // If the node value and the pattern disagree on whether Option1 is present,
                    // the match fails at once. If both are absent, the property counts as a
                    // success.
                    if (c.Option1.HasValue && Option1PropMatcher.Specified)
                    {
                        bs_arg1 = Option1PropMatcher.Matcher.MatchAtom(c.Option1.Value);
                    }
                    else if (!(c.Option1.HasValue || Option1PropMatcher.Specified))
                    {
                        bs_arg1 = new MatchResult(true);
                    }
                    else
                        return MatchResult.Fail;
                    // A failing property result is returned as it is, not combined, so the caller
                    // receives that result rather than a merged one. Option2 is then never
                    // examined.
                    if (!bs_arg1.Success)
                    {
                        return bs_arg1;
                    }
                    else
                        bs = bs.Combine(bs_arg1);
                    if (c.Option2.HasValue && Option2PropMatcher.Specified)
                    {
                        // bs_arg1 is reused for the second property, and the same presence rule
                        // applies.
                        bs_arg1 = Option2PropMatcher.Matcher.MatchAtom(c.Option2.Value);
                    }
                    else if (!(c.Option2.HasValue || Option2PropMatcher.Specified))
                    {
                        bs_arg1 = new MatchResult(true);
                    }
                    else
                        return MatchResult.Fail;
                    if (!bs_arg1.Success)
                    {
                        return bs_arg1;
                    }
                    else
                        bs = bs.Combine(bs_arg1);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            /// <summary>
            /// Lazy form of Match. Option1 results are enumerated first, and for each of them
            /// Option2 results are enumerated from that point, so each yield carries bindings from
            /// both properties.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is OraWriteClause))
                {
                    OraWriteClause c = (OraWriteClause)compound;
                    IEnumerable<IMatchResult> results_arg1;
                    if (c.Option1.HasValue && Option1PropMatcher.Specified)
                    {
                        results_arg1 = Option1PropMatcher.Matcher.MultiMatchAtom(c.Option1.Value, bs, ctxt);
                    }
                    else if (!(c.Option1.HasValue || Option1PropMatcher.Specified))
                    {
                        results_arg1 = new List<IMatchResult>() { bs };
                    }
                    else
                        yield break;
                    foreach (var bs_1 in results_arg1)
                    {
                        IEnumerable<IMatchResult> results_arg2;
                        bs = bs_1;
                        // A presence mismatch on Option2 breaks out of the Option1 loop and ends
                        // the enumeration, because the check is the same for every Option1 result.
                        if (c.Option2.HasValue && Option2PropMatcher.Specified)
                        {
                            results_arg2 = Option2PropMatcher.Matcher.MultiMatchAtom(c.Option2.Value, bs, ctxt);
                        }
                        else if (!(c.Option2.HasValue || Option2PropMatcher.Specified))
                        {
                            results_arg2 = new List<IMatchResult>() { bs };
                        }
                        else
                            break;
                        // Each Option2 result is already the full match for this node and is
                        // yielded directly.
                        foreach (var bs_2 in results_arg2)
                        {
                            bs = bs_2;
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// For example, writes "(OraWriteClause _: ((@`_.Option1` :A)&amp;(@`_.Option2` :B)))",
            /// where A and B come from the two option matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append(@"(");
                builder.Append(@"OraWriteClause _");
                builder.Append(@": (");
                builder.Append(@"(");
                builder.Append(@"@`_.Option1` :");
                Option1PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Option2` :");
                Option2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@")");
                builder.Append(@")");
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraXmlRegularColumnDefinitionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the required ColumnDefinition compound, applied to every node without a
            /// presence check.
            /// </summary>
            IMatcher ColumnDefinitionPropMatcher;
            /// <summary>
            /// Optional matcher for ReturningSeq, which follows the same presence rule as the other
            /// option properties.
            /// </summary>
            OptionMatcher ReturningSeqPropMatcher;
            /// <summary>
            /// Sequence matcher for the Element collection of SqlXmlRegularColumnDefinitionOption
            /// items.
            /// </summary>
            ISeqMatcher<SqlXmlRegularColumnDefinitionOption> ElementPropMatcher;
            public OraXmlRegularColumnDefinitionMatcher(IMatcher ColumnDefinitionPropMatcher, OptionMatcher ReturningSeqPropMatcher, ISeqMatcher<SqlXmlRegularColumnDefinitionOption> ElementPropMatcher)
            {
                this.ColumnDefinitionPropMatcher = ColumnDefinitionPropMatcher;
                this.ReturningSeqPropMatcher = ReturningSeqPropMatcher;
                this.ElementPropMatcher = ElementPropMatcher;
            }
            /// <summary>
            /// Checks ColumnDefinition, then ReturningSeq, then Element, returning the first
            /// failing result and otherwise the combination of all three.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if ((compound is OraXmlRegularColumnDefinition))
                {
                    OraXmlRegularColumnDefinition c = (OraXmlRegularColumnDefinition)compound;
                    IMatchResult bs_arg1;
                    bs = new MatchResult(true);
                    // ColumnDefinition is matched as a compound node, because it is a nested
                    // syntax-tree node rather than an atom.
                    bs_arg1 = ColumnDefinitionPropMatcher.MatchCompound(c.ColumnDefinition);
                    if (!bs_arg1.Success)
                    {
                        return bs_arg1;
                    }
                    else
                        bs = bs.Combine(bs_arg1);
                    // ReturningSeq is a compound too, so MatchCompound is used. A presence
                    // mismatch fails immediately.
                    if (c.ReturningSeq.HasValue && ReturningSeqPropMatcher.Specified)
                    {
                        bs_arg1 = ReturningSeqPropMatcher.Matcher.MatchCompound(c.ReturningSeq.Value);
                    }
                    else if (!(c.ReturningSeq.HasValue || ReturningSeqPropMatcher.Specified))
                    {
                        bs_arg1 = new MatchResult(true);
                    }
                    else
                        return MatchResult.Fail;
                    if (!bs_arg1.Success)
                    {
                        return bs_arg1;
                    }
                    else
                        bs = bs.Combine(bs_arg1);
                    // The sequence matcher is called with 0 and the Element collection; its result
                    // is combined like the others.
                    bs_arg1 = ElementPropMatcher.Match(0, c.Element);
                    if (!bs_arg1.Success)
                    {
                        return bs_arg1;
                    }
                    else
                        bs = bs.Combine(bs_arg1);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is OraXmlRegularColumnDefinition))
                {
                    OraXmlRegularColumnDefinition c = (OraXmlRegularColumnDefinition)compound;
                    // Each ColumnDefinition result seeds the ReturningSeq step, and each of those
                    // seeds the Element step, so counts multiply: 2 times 1 times 3 gives 6
                    // yields.
                    foreach (var bs_1 in ColumnDefinitionPropMatcher.MultiMatchCompound(c.ColumnDefinition, bs, ctxt))
                    {
                        IEnumerable<IMatchResult> results_arg1;
                        bs = bs_1;
                        // A presence mismatch on ReturningSeq breaks out of the ColumnDefinition
                        // loop. Nothing follows, so the enumeration ends.
                        if (c.ReturningSeq.HasValue && ReturningSeqPropMatcher.Specified)
                        {
                            results_arg1 = ReturningSeqPropMatcher.Matcher.MultiMatchCompound(c.ReturningSeq.Value, bs, ctxt);
                        }
                        else if (!(c.ReturningSeq.HasValue || ReturningSeqPropMatcher.Specified))
                        {
                            results_arg1 = new List<IMatchResult>() { bs };
                        }
                        else
                            break;
                        foreach (var bs_2 in results_arg1)
                        {
                            bs = bs_2;
                            // The Element sequence matcher runs last, and its results are full
                            // matches for this node.
                            foreach (var bs_3 in ElementPropMatcher.MultiMatch(0, c.Element, bs, ctxt))
                            {
                                bs = bs_3;
                                yield return bs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Produces "(OraXmlRegularColumnDefinition _: ((@`_.ColumnDefinition`
            /// :...)&amp;(@`_.ReturningSeq` :...)&amp;(@`_.Element` :...)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append(@"(");
                builder.Append(@"OraXmlRegularColumnDefinition _");
                builder.Append(@": (");
                builder.Append(@"(");
                builder.Append(@"@`_.ColumnDefinition` :");
                ColumnDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.ReturningSeq` :");
                ReturningSeqPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Element` :");
                ElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@")");
                builder.Append(@")");
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraQStringLiteralExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher applied to the node's LiteralValue atom, which is always present.
            /// </summary>
            IMatcher LiteralValuePropMatcher;
            public OraQStringLiteralExprMatcher(IMatcher LiteralValuePropMatcher)
            {
                this.LiteralValuePropMatcher = LiteralValuePropMatcher;
            }
            /// <summary>
            /// The result is the LiteralValue atom match for an OraQStringLiteralExpr node, or Fail
            /// for any other node type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if ((compound is OraQStringLiteralExpr))
                {
                    OraQStringLiteralExpr c = (OraQStringLiteralExpr)compound;
                    IMatchResult bs_arg1;
                    bs = new MatchResult(true);
                    // If the atom matcher fails, its own failing result is returned. Otherwise it
                    // is combined with the initial success.
                    bs_arg1 = LiteralValuePropMatcher.MatchAtom(c.LiteralValue);
                    if (!bs_arg1.Success)
                    {
                        return bs_arg1;
                    }
                    else
                        bs = bs.Combine(bs_arg1);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            /// <summary>
            /// Yields one result per LiteralValue atom match, each built on the caller's result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is OraQStringLiteralExpr))
                {
                    OraQStringLiteralExpr c = (OraQStringLiteralExpr)compound;
                    foreach (var bs_1 in LiteralValuePropMatcher.MultiMatchAtom(c.LiteralValue, bs, ctxt))
                    {
                        bs = bs_1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Produces "(OraQStringLiteralExpr _: ((@`_.LiteralValue` :...)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append(@"(");
                builder.Append(@"OraQStringLiteralExpr _");
                builder.Append(@": (");
                builder.Append(@"(");
                builder.Append(@"@`_.LiteralValue` :");
                LiteralValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@")");
                builder.Append(@")");
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraUStringLiteralExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the LiteralValue atom of OraUStringLiteralExpr nodes.
            /// </summary>
            IMatcher LiteralValuePropMatcher;
            public OraUStringLiteralExprMatcher(IMatcher LiteralValuePropMatcher)
            {
                this.LiteralValuePropMatcher = LiteralValuePropMatcher;
            }
            /// <summary>
            /// Same shape as the Q-string matcher, but it accepts only OraUStringLiteralExpr nodes
            /// and returns Fail for any other type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if ((compound is OraUStringLiteralExpr))
                {
                    OraUStringLiteralExpr c = (OraUStringLiteralExpr)compound;
                    IMatchResult bs_arg1;
                    bs = new MatchResult(true);
                    // A failing atom result is returned unchanged, so the caller sees it directly.
                    bs_arg1 = LiteralValuePropMatcher.MatchAtom(c.LiteralValue);
                    if (!bs_arg1.Success)
                    {
                        return bs_arg1;
                    }
                    else
                        bs = bs.Combine(bs_arg1);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            /// <summary>
            /// Every yield is one LiteralValue atom match on top of the caller's result. A node of
            /// another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is OraUStringLiteralExpr))
                {
                    OraUStringLiteralExpr c = (OraUStringLiteralExpr)compound;
                    foreach (var bs_1 in LiteralValuePropMatcher.MultiMatchAtom(c.LiteralValue, bs, ctxt))
                    {
                        bs = bs_1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Produces "(OraUStringLiteralExpr _: ((@`_.LiteralValue` :...)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append(@"(");
                builder.Append(@"OraUStringLiteralExpr _");
                builder.Append(@": (");
                builder.Append(@"(");
                builder.Append(@"@`_.LiteralValue` :");
                LiteralValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@")");
                builder.Append(@")");
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraLengthUnitMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Keyword atom, which every OraLengthUnit node supplies.
            /// </summary>
            IMatcher KeywordPropMatcher;
            public OraLengthUnitMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            /// <summary>
            /// The result depends only on the Keyword atom once the node is known to be an
            /// OraLengthUnit.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if ((compound is OraLengthUnit))
                {
                    OraLengthUnit c = (OraLengthUnit)compound;
                    IMatchResult bs_arg1;
                    bs = new MatchResult(true);
                    // Keyword is matched as an atom. A failing result is returned as it is.
                    bs_arg1 = KeywordPropMatcher.MatchAtom(c.Keyword);
                    if (!bs_arg1.Success)
                    {
                        return bs_arg1;
                    }
                    else
                        bs = bs.Combine(bs_arg1);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            /// <summary>
            /// Yields one result per Keyword match, starting from the caller's result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is OraLengthUnit))
                {
                    OraLengthUnit c = (OraLengthUnit)compound;
                    foreach (var bs_1 in KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt))
                    {
                        bs = bs_1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Produces "(OraLengthUnit _: ((@`_.Keyword` :...)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append(@"(");
                builder.Append(@"OraLengthUnit _");
                builder.Append(@": (");
                builder.Append(@"(");
                builder.Append(@"@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@")");
                builder.Append(@")");
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraLongRawTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional matcher for the Raw property, stored from the constructor argument.
            /// </summary>
            OptionMatcher RawPropMatcher;
            public OraLongRawTypeMatcher(OptionMatcher RawPropMatcher)
            {
                this.RawPropMatcher = RawPropMatcher;
            }
        }
    }
}

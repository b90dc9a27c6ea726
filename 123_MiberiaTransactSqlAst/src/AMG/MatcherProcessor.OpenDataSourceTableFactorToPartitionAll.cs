/*
 * Holds type matchers for several T-SQL syntax tree node types; each one checks a compound's
 * runtime type and then matches that node's properties, in a fixed order, against child matchers
 * supplied to it. Match gives one combined result and stops at the first property that fails.
 * MultiMatchCompound passes a running result through nested enumerations and yields one result for
 * each combination of alternatives the child matchers produce. GenerateMatchinePattern writes a
 * textual pattern from the same properties in the same order. An optional property matches only
 * when its presence on the node agrees with whether its OptionMatcher is Specified.
 */
namespace Miberia.Transact.Sql.Ast.AMG {
    using System.Linq;
    using System.Text;
    using System.Runtime;
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;



    public abstract partial class MatcherProcessor
        : BaseMatcherProcessor {
        public partial class TSqlOpenDataSourceTableFactorMatcher
            : BaseTypeMatcher {
            /// <summary>
            /// Enumerates every way the four properties can match together, with each level
            /// starting from the result of the level above. The yield count is the product of the
            /// alternatives at each level: 2 ProviderName results, 1 InitString, 3 ObjectName and 1
            /// Options give 6 yields, and any level yielding nothing prunes that branch. A compound
            /// of another type yields nothing at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult cb = currBs;
                if (compound is TSqlOpenDataSourceTableFactor) {
                    var _ = (TSqlOpenDataSourceTableFactor)compound;
                    foreach (var m0 in ProviderNamePropMatcher.MultiMatchCompound(_.ProviderName, cb, ctxt)) {
                        // cb is shared by every nesting level, so it must be reset from the outer
                        // iteration variable before each inner call; otherwise the inner matchers
                        // would continue from the last result of the previous branch instead of
                        // this one.
                        cb = m0;
                        foreach (var m1 in InitStringPropMatcher.MultiMatchCompound(_.InitString, cb, ctxt)) {
                            cb = m1;
                            foreach (var m2 in ObjectNamePropMatcher.MultiMatchCompound(_.ObjectName, cb, ctxt)) {
                                cb = m2;
                                // Options is a sequence, so it is matched starting at index 0,
                                // meaning the sequence matcher considers the list from its first
                                // element.
                                foreach (var m3 in OptionsPropMatcher.MultiMatch(0, _.Options, cb, ctxt)) {
                                    cb = m3;
                                    yield return cb;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the pattern in the form "(TSqlOpenDataSourceTableFactor _:
            /// ((@`_.ProviderName` :P)&amp;(@`_.InitString` :I)&amp;(@`_.ObjectName`
            /// :O)&amp;(@`_.Options` :S)))", where P, I, O and S are the text each child matcher
            /// appends in turn; the order matches the order used when matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                {
                    builder.Append("TSqlOpenDataSourceTableFactor _");

                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.ProviderName` :");
                        ProviderNamePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        builder.Append("(");
                        builder.Append("@`_.InitString` :");
                        InitStringPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        builder.Append("(");
                        builder.Append("@`_.ObjectName` :");
                        ObjectNamePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        builder.Append("(");
                        builder.Append("@`_.Options` :");
                        OptionsPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                    }

                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OPENROWSET BULK call node by its Path, an optional Comma atom, a sequence of
        /// bulk options and a sequence of table factor options, in that order.
        /// </summary>
        public class TSqlOpenRowsetBulkFunctionCallMatcher
            : BaseTypeMatcher {
            /// <summary>
            /// Required matcher for the Path property; it receives the property value directly.
            /// </summary>
            IMatcher PathPropMatcher;
            /// <summary>
            /// Decides both whether Comma must be present (Specified) and, when it is, which
            /// matcher checks the comma atom.
            /// </summary>
            OptionMatcher CommaPropMatcher;
            /// <summary>
            /// Sequence matcher applied to the BulkOptions list from index 0.
            /// </summary>
            ISeqMatcher<SqlNameExprValue> BulkOptionsPropMatcher;
            /// <summary>
            /// Sequence matcher applied to the Options list from index 0.
            /// </summary>
            ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;
            public TSqlOpenRowsetBulkFunctionCallMatcher(IMatcher PathPropMatcher, OptionMatcher CommaPropMatcher, ISeqMatcher<SqlNameExprValue> BulkOptionsPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher) : base() {
                this.PathPropMatcher = PathPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
                this.BulkOptionsPropMatcher = BulkOptionsPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }


            /// <summary>
            /// Starts from a successful empty result and folds in each property result with
            /// Combine. At the first failure it returns that child's failing result itself rather
            /// than MatchResult.Fail, so later properties are never examined. A compound of another
            /// type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult mb, bm;
                if (compound is TSqlOpenRowsetBulkFunctionCall) {
                    var _ = (TSqlOpenRowsetBulkFunctionCall)compound;
                    mb = new MatchResult(true);
                    bm = PathPropMatcher.MatchCompound(_.Path);
                    if (!bm.Success) {
                        return bm;
                    }
                    mb = mb.Combine(bm);
                    // Comma is treated as an atom and is checked with MatchAtom, not
                    // MatchCompound. Presence has to agree: a comma present with a Specified
                    // matcher is delegated, and both absent succeeds with nothing bound. For
                    // example, a node without a comma against a Specified matcher falls through to
                    // Fail.
                    if (_.Comma.HasValue && CommaPropMatcher.Specified) {
                        bm = CommaPropMatcher.Matcher.MatchAtom(_.Comma.Value);
                    }
                    else if (!_.Comma.HasValue && !CommaPropMatcher.Specified) {
                        bm = new MatchResult(true);
                    }
                    else {
                        bm = MatchResult.Fail;
                    }
                    // The failure check sits after the if/else chain, so it handles a delegated
                    // failure and the presence mismatch in the same place.
                    if (!bm.Success) {
                        return bm;
                    }
                    mb = mb.Combine(bm);
                    bm = BulkOptionsPropMatcher.Match(0, _.BulkOptions);
                    if (!bm.Success) {
                        return bm;
                    }
                    mb = mb.Combine(bm);
                    bm = OptionsPropMatcher.Match(0, _.Options);
                    if (!bm.Success) {
                        return bm;
                    }
                    mb = mb.Combine(bm);
                }
                else {
                    mb = MatchResult.Fail;
                }
                return mb;
            }

            /// <summary>
            /// Threads cb through Path, Comma, BulkOptions and Options, nested in that order, and
            /// yields at the innermost level. Each property can multiply the number of results or
            /// cut the branch off.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult cb = currBs;
                if (compound is TSqlOpenRowsetBulkFunctionCall) {
                    var _ = (TSqlOpenRowsetBulkFunctionCall)compound;
                    foreach (IMatchResult _nBs in PathPropMatcher.MultiMatchCompound(_.Path, cb, ctxt)) {
                        cb = _nBs;
                        // Turns the optional Comma into a sequence so it fits the nesting. When
                        // both are present it yields the matcher's alternatives. When both are
                        // absent it yields a single element holding cb, so matching carries on
                        // with the state unchanged. On a mismatch it yields an empty sequence, and
                        // no later property is tried on this branch.
                        var _mw = (
                                (_.Comma.HasValue && CommaPropMatcher.Specified)
                                    ? CommaPropMatcher.Matcher.MultiMatchAtom(_.Comma.Value, cb, ctxt)
                                : !_.Comma.HasValue && !CommaPropMatcher.Specified
                                    ? MatchResult.SingleElementSequence(cb)
                                : Enumerable.Empty<IMatchResult>()
                        );
                        foreach (IMatchResult _nCb in _mw) {
                            cb = _nCb;
                            // BulkOptions and Options are both matched from index 0, each
                            // continuing from the result produced by the step before it.
                            foreach (IMatchResult _oBs in BulkOptionsPropMatcher.MultiMatch(0, _.BulkOptions, cb, ctxt)) {
                                cb = _oBs;
                                foreach (IMatchResult _oCb in OptionsPropMatcher.MultiMatch(0, _.Options, cb, ctxt)) {
                                    cb = _oCb;
                                    yield return cb;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TSqlOpenRowsetBulkFunctionCall _: (...))" with the four property patterns
            /// joined by "&amp;". The Comma section comes from the OptionMatcher's own pattern, so
            /// whether it is Specified shows up there.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                {
                    builder.Append("TSqlOpenRowsetBulkFunctionCall _");

                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.Path` :");
                        PathPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        builder.Append("(");
                        builder.Append("@`_.Comma` :");
                        CommaPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        builder.Append("(");
                        builder.Append("@`_.BulkOptions` :");
                        BulkOptionsPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        builder.Append("(");
                        builder.Append("@`_.Options` :");
                        OptionsPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                    }

                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OPTION clause node through its one property, the QueryHints sequence.
        /// </summary>
        public class TSqlOptionClauseMatcher
            : BaseTypeMatcher
        {
            ISeqMatcher<TSqlQueryHint> QueryHintsPropMatcher;
            public TSqlOptionClauseMatcher(ISeqMatcher<TSqlQueryHint> QueryHintsPropMatcher) : base() {
                this.QueryHintsPropMatcher = QueryHintsPropMatcher;
            }
            
            
            /// <summary>
            /// Succeeds only when the compound is a TSqlOptionClause and the QueryHints sequence
            /// matches from index 0. The hint matcher's failing result is returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult mb, bm;
                if (compound is TSqlOptionClause) {
                    var _ = (TSqlOptionClause)compound;
                    mb = new MatchResult(true);
                    bm = QueryHintsPropMatcher.Match(0, _.QueryHints);
                    if (!bm.Success) {
                        return bm;
                    }
                    mb = mb.Combine(bm);
                }
                else {
                    mb = MatchResult.Fail;
                }
                return mb;
            }

            /// <summary>
            /// Yields one result for each alternative the hint sequence matcher gives, starting
            /// from currBs. It yields nothing for another node type or when the hints do not match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult cb = currBs;
                if (compound is TSqlOptionClause) {
                    var _ = (TSqlOptionClause)compound;
                    foreach (IMatchResult _nBs in QueryHintsPropMatcher.MultiMatch(0, _.QueryHints, cb, ctxt)) {
                        cb = _nBs;
                        yield return cb;
                    }
                }
            }

            /// <summary>
            /// Produces "(TSqlOptionClause _: ((@`_.QueryHints` :H)))", with H appended by the hint
            /// sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                {
                    builder.Append("TSqlOptionClause _");

                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.QueryHints` :");
                        QueryHintsPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                    }

                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an ORDER BY node by its Columns sequence and two optional compounds,
        /// ResultOffset and Fetch.
        /// </summary>
        public class TSqlOrderByMatcher
            : BaseTypeMatcher {
            /// <summary>
            /// Sequence matcher for the ordered column values, applied from index 0.
            /// </summary>
            ISeqMatcher<SqlOrderByValue> ColumnsPropMatcher;
            /// <summary>
            /// Governs whether ResultOffset must be present, and supplies its matcher when it is.
            /// </summary>
            OptionMatcher ResultOffsetPropMatcher;
            /// <summary>
            /// Governs whether Fetch must be present, and supplies its matcher when it is.
            /// </summary>
            OptionMatcher FetchPropMatcher;
            public TSqlOrderByMatcher(ISeqMatcher<SqlOrderByValue> ColumnsPropMatcher, OptionMatcher ResultOffsetPropMatcher, OptionMatcher FetchPropMatcher) : base() {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
                this.ResultOffsetPropMatcher = ResultOffsetPropMatcher;
                this.FetchPropMatcher = FetchPropMatcher;
            }
            
            
            /// <summary>
            /// The columns are checked first, then the offset, then the fetch part, and evaluation
            /// stops at the first failure. Unlike Comma above, both optional parts are compounds,
            /// so they go through MatchCompound.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult mb, bm;
                if (compound is TSqlOrderBy) {
                    var _ = (TSqlOrderBy)compound;
                    mb = new MatchResult(true);
                    bm = ColumnsPropMatcher.Match(0, _.Columns);
                    if (!bm.Success) {
                        return bm;
                    }
                    mb = mb.Combine(bm);
                    // An offset on the node requires a Specified matcher, and a missing offset
                    // requires an unspecified one. Any other pairing fails the whole match.
                    if (_.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified) {
                        bm = ResultOffsetPropMatcher.Matcher.MatchCompound(_.ResultOffset.Value);
                    }
                    else if (!_.ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified) {
                        bm = new MatchResult(true);
                    }
                    else {
                        bm = MatchResult.Fail;
                    }
                    if (!bm.Success) {
                        return bm;
                    }
                    mb = mb.Combine(bm);
                    // Fetch follows the same presence rule independently of ResultOffset. So a
                    // node with an offset but no fetch needs exactly ResultOffsetPropMatcher
                    // Specified and FetchPropMatcher not Specified.
                    if (_.Fetch.HasValue && FetchPropMatcher.Specified) {
                        bm = FetchPropMatcher.Matcher.MatchCompound(_.Fetch.Value);
                    }
                    else if (!_.Fetch.HasValue && !FetchPropMatcher.Specified) {
                        bm = new MatchResult(true);
                    }
                    else {
                        bm = MatchResult.Fail;
                    }
                    if (!bm.Success) {
                        return bm;
                    }
                    mb = mb.Combine(bm);
                }
                else {
                    mb = MatchResult.Fail;
                }
                return mb;
            }

            /// <summary>
            /// Nests three levels (Columns, ResultOffset, Fetch) and yields at the innermost one.
            /// Where an optional part is absent on both sides, its level passes cb through once
            /// without changing the count.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult cb = currBs;
                if (compound is TSqlOrderBy) {
                    var _ = (TSqlOrderBy)compound;
                    foreach (IMatchResult _nBs in ColumnsPropMatcher.MultiMatch(0, _.Columns,cb, ctxt)) {
                        cb = _nBs;
                        // Wraps the optional offset as a sequence of alternatives, a single
                        // pass-through element, or an empty sequence that ends this branch,
                        // depending on whether its presence agrees with Specified.
                        var _oj = (
                                (_.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified)
                                    ? ResultOffsetPropMatcher.Matcher.MultiMatchCompound(_.ResultOffset.Value,cb, ctxt)
                                : !_.ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified
                                    ? MatchResult.SingleElementSequence(cb)
                                : Enumerable.Empty<IMatchResult>()
                        );
                        foreach (IMatchResult _okCb in _oj) {
                            cb = _okCb;
                            // Built inside the offset loop so that the fetch matcher continues
                            // from each offset result in turn, not from the column result.
                            var _pk = (
                                    (_.Fetch.HasValue && FetchPropMatcher.Specified)
                                        ? FetchPropMatcher.Matcher.MultiMatchCompound(_.Fetch.Value,cb, ctxt)
                                    : !_.Fetch.HasValue && !FetchPropMatcher.Specified
                                        ? MatchResult.SingleElementSequence(cb)
                                    : Enumerable.Empty<IMatchResult>()
                            );
                            foreach (IMatchResult _lCb in _pk) {
                                cb = _lCb;
                                yield return cb;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Emits "(TSqlOrderBy _: ((@`_.Columns` :C)&amp;(@`_.ResultOffset` :R)&amp;(@`_.Fetch`
            /// :F)))", with the parts in the same order they are matched.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                {
                    builder.Append("TSqlOrderBy _");

                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.Columns` :");
                        ColumnsPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        builder.Append("(");
                        builder.Append("@`_.ResultOffset` :");
                        ResultOffsetPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        builder.Append("(");
                        builder.Append("@`_.Fetch` :");
                        FetchPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                    }

                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OVER clause node through its OrderBy property, which is handed to a plain
        /// IMatcher with no presence check.
        /// </summary>
        public class TSqlOverClauseMatcher
            : BaseTypeMatcher {
            IMatcher OrderByPropMatcher;
            public TSqlOverClauseMatcher(IMatcher OrderByPropMatcher) : base() {
                this.OrderByPropMatcher = OrderByPropMatcher;
            }
            
            /// <summary>
            /// Combines the OrderBy result into a successful starting result, or returns the
            /// child's failing result directly. Whatever value OrderBy holds is passed to
            /// MatchCompound as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult mb, bm;
                if (compound is TSqlOverClause) {
                    var _ = (TSqlOverClause)compound;
                    mb = new MatchResult(true);
                    bm = OrderByPropMatcher.MatchCompound(_.OrderBy);
                    if (!bm.Success) {
                        return bm;
                    }
                    mb = mb.Combine(bm);
                }
                else {
                    mb = MatchResult.Fail;
                }
                return mb;
            }

            /// <summary>
            /// Yields each alternative of the OrderBy matcher, continuing from currBs. It yields
            /// nothing for a compound of another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult cb = currBs;
                if (compound is TSqlOverClause) {
                    var _ = (TSqlOverClause)compound;
                    foreach (IMatchResult _nBs in OrderByPropMatcher.MultiMatchCompound(_.OrderBy, cb, ctxt)) {
                        cb = _nBs;
                        yield return cb;
                    }
                }
            }

            /// <summary>
            /// Writes "(TSqlOverClause _: ((@`_.OrderBy` :O)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                {
                    builder.Append("TSqlOverClause _");

                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.OrderBy` :");
                        OrderByPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                    }

                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a parenthesized SELECT node by its required SetQuery and three optional
        /// compounds: OrderBy, ResultOffset and FetchFirstClause.
        /// </summary>
        public class TSqlParenthesizedSelectMatcher
            : BaseTypeMatcher {
            /// <summary>
            /// Required matcher for the inner set query, which is always checked first.
            /// </summary>
            IMatcher SetQueryPropMatcher;
            /// <summary>
            /// The three OptionMatcher fields each decide independently whether their property must
            /// be present on the node.
            /// </summary>
            OptionMatcher OrderByPropMatcher;
            OptionMatcher ResultOffsetPropMatcher;
            OptionMatcher FetchFirstClausePropMatcher;
            public TSqlParenthesizedSelectMatcher(IMatcher SetQueryPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher ResultOffsetPropMatcher, OptionMatcher FetchFirstClausePropMatcher) : base() {
                this.SetQueryPropMatcher = SetQueryPropMatcher;
                this.OrderByPropMatcher = OrderByPropMatcher;
                this.ResultOffsetPropMatcher = ResultOffsetPropMatcher;
                this.FetchFirstClausePropMatcher = FetchFirstClausePropMatcher;
            }

            /// <summary>
            /// Checks SetQuery and then the three optional parts in order, returning at the first
            /// failure. Each optional part succeeds only if its presence matches Specified, so with
            /// none of the three present, every matcher must be unspecified for the match to
            /// succeed.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult mb, bm;
                if (compound is TSqlParenthesizedSelect) {
                    var _ = (TSqlParenthesizedSelect)compound;
                    mb = new MatchResult(true);
                    bm = SetQueryPropMatcher.MatchCompound(_.SetQuery);
                    if (!bm.Success) {
                        return bm;
                    }
                    mb = mb.Combine(bm);
                    // OrderBy is present and expected, so it is delegated; both absent succeeds;
                    // any mismatch fails.
                    if (_.OrderBy.HasValue && OrderByPropMatcher.Specified) {
                        bm = OrderByPropMatcher.Matcher.MatchCompound(_.OrderBy.Value);
                    }
                    else if (!_.OrderBy.HasValue && !OrderByPropMatcher.Specified) {
                        bm = new MatchResult(true);
                    }
                    else {
                        bm = MatchResult.Fail;
                    }
                    if (!bm.Success) {
                        return bm;
                    }
                    mb = mb.Combine(bm);
                    // ResultOffset is checked on its own, whatever the OrderBy outcome was,
                    // because reaching this point already means OrderBy succeeded.
                    if (_.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified) {
                        bm = ResultOffsetPropMatcher.Matcher.MatchCompound(_.ResultOffset.Value);
                    }
                    else if (!_.ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified) {
                        bm = new MatchResult(true);
                    }
                    else {
                        bm = MatchResult.Fail;
                    }
                    if (!bm.Success) {
                        return bm;
                    }
                    mb = mb.Combine(bm);
                    // This is the last optional part; after it, the combined result holds the
                    // bindings from all four properties.
                    if (_.FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified) {
                        bm = FetchFirstClausePropMatcher.Matcher.MatchCompound(_.FetchFirstClause.Value);
                    }
                    else if (!_.FetchFirstClause.HasValue && !FetchFirstClausePropMatcher.Specified) {
                        bm = new MatchResult(true);
                    }
                    else {
                        bm = MatchResult.Fail;
                    }
                    if (!bm.Success) {
                        return bm;
                    }
                    mb = mb.Combine(bm);
                }
                else {
                    mb = MatchResult.Fail;
                }
                return mb;
            }

            /// <summary>
            /// Four nested levels in the same order as Match, yielding at the innermost one. For
            /// example, 2 SetQuery results, then OrderBy absent on both sides (a single
            /// pass-through), 1 ResultOffset result and FetchFirstClause absent on both sides give
            /// 2 yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult cb = currBs;
                if (compound is TSqlParenthesizedSelect) {
                    var _ = (TSqlParenthesizedSelect)compound;
                    foreach (IMatchResult _ojCb in SetQueryPropMatcher.MultiMatchCompound(_.SetQuery,cb, ctxt)) {
                        cb = _ojCb;
                        // Each optional part becomes a sequence of alternatives, a single element
                        // holding cb, or an empty sequence when presence and Specified disagree;
                        // the empty case ends that branch.
                        var _nBs = (
                                (_.OrderBy.HasValue && OrderByPropMatcher.Specified)
                                    ? OrderByPropMatcher.Matcher.MultiMatchCompound(_.OrderBy.Value,cb, ctxt)
                                : !_.OrderBy.HasValue && !OrderByPropMatcher.Specified
                                    ? MatchResult.SingleElementSequence(cb)
                                : Enumerable.Empty<IMatchResult>()
                        );
                        foreach (IMatchResult _nCb in _nBs) {
                            cb = _nCb;
                            // Built from the current OrderBy result, so the offset matcher sees
                            // any bindings that OrderBy added.
                            var _mw = (
                                    (_.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified)
                                        ? ResultOffsetPropMatcher.Matcher.MultiMatchCompound(_.ResultOffset.Value, cb, ctxt)
                                    : !_.ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified
                                        ? MatchResult.SingleElementSequence(cb)
                                    : Enumerable.Empty<IMatchResult>()
                            );
                            foreach (IMatchResult _qsCb in _mw) {
                                cb = _qsCb;
                                // Built from the current offset result, so the innermost yield
                                // carries the bindings from all four levels.
                                var _ao = (
                                        (_.FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified)
                                            ? FetchFirstClausePropMatcher.Matcher.MultiMatchCompound(_.FetchFirstClause.Value, cb, ctxt)
                                        : !_.FetchFirstClause.HasValue && !FetchFirstClausePropMatcher.Specified
                                            ? MatchResult.SingleElementSequence(cb)
                                        : Enumerable.Empty<IMatchResult>()
                                );
                                foreach (IMatchResult _asCb in _ao) {
                                    cb = _asCb;
                                    yield return cb;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TSqlParenthesizedSelect _: (...))" with SetQuery, OrderBy, ResultOffset and
            /// FetchFirstClause sections joined by "&amp;" in matching order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                {
                    builder.Append("TSqlParenthesizedSelect _");

                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.SetQuery` :");
                        SetQueryPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        builder.Append("(");
                        builder.Append("@`_.OrderBy` :");
                        OrderByPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        builder.Append("(");
                        builder.Append("@`_.ResultOffset` :");
                        ResultOffsetPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        builder.Append("(");
                        builder.Append("@`_.FetchFirstClause` :");
                        FetchFirstClausePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                    }

                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node that has no properties to compare, so the type check alone decides the
        /// result.
        /// </summary>
        public class TSqlPartitionAllMatcher
            : BaseTypeMatcher {
            public TSqlPartitionAllMatcher() : base() {
            }


            /// <summary>
            /// Succeeds with an empty result for a TSqlPartitionAll and gives MatchResult.Fail for
            /// anything else.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult mb;
                if (compound is TSqlPartitionAll) {
                    var _ = (TSqlPartitionAll)compound;
                    mb = new MatchResult(true);
                }
                else {
                    mb = MatchResult.Fail;
                }
                return mb;
            }

            /// <summary>
            /// Yields currBs exactly once and unchanged for a TSqlPartitionAll, adding no bindings,
            /// and yields nothing for any other type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult cb = currBs;
                if (compound is TSqlPartitionAll) {
                    var _ = (TSqlPartitionAll)compound;
                    yield return cb;
                }
                else {
                    yield break;
                }
            }

            /// <summary>
            /// There are no properties, so no ": (...)" section is written and the output is just
            /// "(TSqlPartitionAll _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                {
                    builder.Append("TSqlPartitionAll _");

                }
                builder.Append(")");
            }
        }

    }
}

/*
 * Defines structural matchers, nested in MatcherProcessor, that check whether an AST node is a
 * specific SQL node type and whether each of its properties satisfies a matcher given to the
 * constructor. Each matcher has a single-answer Match. It stops at the first failing property and
 * otherwise folds the property results together with Combine. MultiMatchCompound enumerates every
 * way the properties can match, and the bindings produced for one property become the starting
 * bindings for the next. An optional property is paired with an OptionMatcher and matches only
 * when the property's presence agrees with whether the matcher is Specified.
 * GenerateMatchinePattern writes a textual pattern that lists the properties in the same order.
 */
#pragma warning disable
namespace Miberia.AnsiSql.AST.AMG
{
    using System.Collections.Generic;
    using global::Zenletia.Common.Tools;
    using global::Zenletia.Common.Tools.Matching;
    using global::Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;
    
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches SqlArrayAgg nodes by checking Expr with a compound matcher and then the optional
        /// OrderBy with an OptionMatcher; every method keeps this order.
        /// </summary>
        public class SqlArrayAggMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to Expr as a compound; because Expr is handled first, its bindings are what
            /// the OrderBy matcher extends in MultiMatchCompound.
            /// </summary>
            private IMatcher ExprPropMatcher;
            /// <summary>
            /// Specified tells whether the pattern expects an OrderBy; the wrapped Matcher is used
            /// only when Specified is set and the node also has an OrderBy value.
            /// </summary>
            private OptionMatcher OrderByPropMatcher;
            public SqlArrayAggMatcher(IMatcher ExprPropMatcher, OptionMatcher OrderByPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.OrderByPropMatcher = OrderByPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for any other node type. Otherwise it starts from a
            /// successful result and merges in each property result. The first failing sub-result
            /// is returned unchanged, so the caller sees that specific failure, not a combined one.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r = null;
                if (compound is SqlArrayAgg)
                {
                    IMatchResult r__;
                    SqlArrayAgg c_ = ((SqlArrayAgg)(compound));
                    // The initial success is the neutral starting point that later property
                    // results are combined into.
                    r = new MatchResult(true);
                    r__ = this.ExprPropMatcher.MatchCompound( c_.Expr);
                    // A failing Expr returns right away, so OrderBy is never examined for that
                    // node.
                    if ((r__.Success == false))
                    {
                        return r__;
                    }
                    r = r.Combine(r__);
                    // Only when both a value and a Specified matcher exist is the unwrapped
                    // OrderBy value passed to the inner matcher.
                    if (((c_.OrderBy.HasValue && this.OrderByPropMatcher.Specified) 
                                == true))
                    {
                        r__ = this.OrderByPropMatcher.Matcher.MatchCompound( c_.OrderBy.Value);
                    }
                    else
                    {
                        // Absent on both sides counts as a match, and present on only one side
                        // fails. For example, a node with an OrderBy checked against an
                        // OptionMatcher whose Specified is false makes the OR true, so r__ becomes
                        // Fail.
                        if (((c_.OrderBy.HasValue 
                                    || (this.OrderByPropMatcher.Specified == true)) 
                                    == false))
                        {
                            r__ = new MatchResult(true);
                        }
                        else
                        {
                            r__ = MatchResult.Fail;
                        }
                    }
                    // The OrderBy outcome gets the same early return as Expr, which keeps the
                    // result from Combine always successful.
                    if ((r__.Success == false))
                    {
                        return r__;
                    }
                    r = r.Combine(r__);
                }
                else
                {
                    // A type mismatch is reported as the shared Fail result, with no property
                    // matchers run.
                    r = MatchResult.Fail;
                }
                return r;
            }
            /// <summary>
            /// Enumerates every consistent set of bindings. Each result for Expr becomes the
            /// starting bindings for OrderBy, and each OrderBy result is yielded. A node of another
            /// type yields an empty sequence instead of a failure value.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult _bs = currBs;
                if (compound is SqlArrayAgg)
                {
                    SqlArrayAgg cpp = ((SqlArrayAgg)(compound));
                    foreach (IMatchResult _1 in this.ExprPropMatcher.MultiMatchCompound(cpp.Expr, _bs, ctxt))
                    {
                        IEnumerable<IMatchResult> _2;
                        // _bs is reassigned at each level so the inner matcher extends the
                        // bindings chosen for Expr, not the original currBs.
                        _bs = _1;
                        if (((cpp.OrderBy.HasValue 
                                    && (this.OrderByPropMatcher.Specified == true)) 
                                    == true))
                        {
                            _2 = this.OrderByPropMatcher.Matcher.MultiMatchCompound(cpp.OrderBy.Value, _bs, ctxt);
                        }
                        else
                        {
                            // The double negation reduces to HasValue || Specified. Reached only
                            // when not both hold, it is true exactly when one side is present
                            // without the other. It does not depend on the Expr result, so break
                            // leaves the outer loop on its first pass and nothing is yielded.
                            if ((((cpp.OrderBy.HasValue 
                                        || (this.OrderByPropMatcher.Specified == true)) 
                                        == false) != true))
                            {
                                break;
                            }
                            // With OrderBy absent on both sides, the step adds no bindings, and
                            // the Expr bindings pass through as the only result.
                            _2 = MatchResult.SingleElementSequence(_bs);
                        }
                        // Each OrderBy alternative is yielded in turn, so one Expr result can
                        // produce several outputs.
                        foreach (IMatchResult _3 in _2)
                        {
                            _bs = _3;
                            yield return _bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the pattern text with the properties joined by &amp; in the order Match
            /// checks them. With sub-patterns E and O, the output is (SqlArrayAgg _: ((@`_.Expr`
            /// :E)&amp;(@`_.OrderBy` :O))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlArrayAgg _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OrderBy` :");
                // The OptionMatcher writes its own pattern, so how a missing OrderBy appears is up
                // to it.
                this.OrderByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SqlAsAllFieldColumnNameList nodes through their single compound property,
        /// ColumnNameList.
        /// </summary>
        public class SqlAsAllFieldColumnNameListMatcher : BaseTypeMatcher
        {
            private IMatcher ColumnNameListPropMatcher;
            public SqlAsAllFieldColumnNameListMatcher(IMatcher ColumnNameListPropMatcher)
            {
                this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
            }
            /// <summary>
            /// Succeeds only when the node has this type and ColumnNameList matches; a failing
            /// property result is returned as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r = null;
                if (compound is SqlAsAllFieldColumnNameList)
                {
                    IMatchResult r__;
                    SqlAsAllFieldColumnNameList c_ = ((SqlAsAllFieldColumnNameList)(compound));
                    r = new MatchResult(true);
                    r__ = this.ColumnNameListPropMatcher.MatchCompound( c_.ColumnNameList);
                    if ((r__.Success == false))
                    {
                        return r__;
                    }
                    r = r.Combine(r__);
                }
                else
                {
                    r = MatchResult.Fail;
                }
                return r;
            }
            /// <summary>
            /// Passes each binding set produced for ColumnNameList straight through; a node of
            /// another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult _bs = currBs;
                if (compound is SqlAsAllFieldColumnNameList)
                {
                    SqlAsAllFieldColumnNameList cpp = ((SqlAsAllFieldColumnNameList)(compound));
                    foreach (IMatchResult _1 in this.ColumnNameListPropMatcher.MultiMatchCompound(cpp.ColumnNameList, _bs, ctxt))
                    {
                        _bs = _1;
                        yield return _bs;
                    }
                }
            }
            /// <summary>
            /// Produces (SqlAsAllFieldColumnNameList _: ((@`_.ColumnNameList` :P))), where P is the
            /// property matcher's own pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAsAllFieldColumnNameList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnNameList` :");
                this.ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SqlAscDescDirection nodes. Direction is tested as an atom, so the atom variants
        /// MatchAtom and MultiMatchAtom are called instead of the compound ones.
        /// </summary>
        public class SqlAscDescDirectionMatcher : BaseTypeMatcher
        {
            private IMatcher DirectionPropMatcher;
            public SqlAscDescDirectionMatcher(IMatcher DirectionPropMatcher)
            {
                this.DirectionPropMatcher = DirectionPropMatcher;
            }
            /// <summary>
            /// Fails on any other type; otherwise the result depends only on whether Direction
            /// matches as an atom.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r = null;
                if (compound is SqlAscDescDirection)
                {
                    IMatchResult r__;
                    SqlAscDescDirection c_ = ((SqlAscDescDirection)(compound));
                    r = new MatchResult(true);
                    r__ = this.DirectionPropMatcher.MatchAtom(c_.Direction);
                    if ((r__.Success == false))
                    {
                        return r__;
                    }
                    r = r.Combine(r__);
                }
                else
                {
                    r = MatchResult.Fail;
                }
                return r;
            }
            /// <summary>
            /// Each binding set the atom matcher finds for Direction is yielded as is.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult _bs = currBs;
                if (compound is SqlAscDescDirection)
                {
                    SqlAscDescDirection cpp = ((SqlAscDescDirection)(compound));
                    foreach (IMatchResult _1 in this.DirectionPropMatcher.MultiMatchAtom(cpp.Direction, _bs, ctxt))
                    {
                        _bs = _1;
                        yield return _bs;
                    }
                }
            }
            /// <summary>
            /// Produces (SqlAscDescDirection _: ((@`_.Direction` :P)), with P written by the
            /// Direction matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAscDescDirection _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Direction` :");
                this.DirectionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SqlAsClause nodes: the optional atom Aas is tested first, then the compound
        /// Name.
        /// </summary>
        public class SqlAsClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// OptionMatcher for Aas; its inner matcher is used with MatchAtom only when Specified
            /// is set and Aas has a value.
            /// </summary>
            private OptionMatcher AasPropMatcher;
            private IMatcher NamePropMatcher;
            public SqlAsClauseMatcher(OptionMatcher AasPropMatcher, IMatcher NamePropMatcher)
            {
                this.AasPropMatcher = AasPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r = null;
                if (compound is SqlAsClause)
                {
                    IMatchResult r__;
                    SqlAsClause c_ = ((SqlAsClause)(compound));
                    r = new MatchResult(true);
                    // Aas follows the presence rule of every optional property here: present on
                    // both sides delegates, absent on both succeeds, and present on one side only
                    // fails.
                    if (((c_.Aas.HasValue && this.AasPropMatcher.Specified) 
                                == true))
                    {
                        r__ = this.AasPropMatcher.Matcher.MatchAtom(c_.Aas.Value);
                    }
                    else
                    {
                        if (((c_.Aas.HasValue 
                                    || (this.AasPropMatcher.Specified == true)) 
                                    == false))
                        {
                            r__ = new MatchResult(true);
                        }
                        else
                        {
                            r__ = MatchResult.Fail;
                        }
                    }
                    if ((r__.Success == false))
                    {
                        return r__;
                    }
                    r = r.Combine(r__);
                    // Name is checked only after Aas succeeded, and its result is combined on top
                    // of the Aas result.
                    r__ = this.NamePropMatcher.MatchCompound( c_.Name);
                    if ((r__.Success == false))
                    {
                        return r__;
                    }
                    r = r.Combine(r__);
                }
                else
                {
                    r = MatchResult.Fail;
                }
                return r;
            }
            /// <summary>
            /// Here the Aas presence check comes before any enumeration, so a mismatch ends the
            /// sequence with yield break before Name is tried.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult _bs = currBs;
                if (compound is SqlAsClause)
                {
                    SqlAsClause cpp = ((SqlAsClause)(compound));
                    IEnumerable<IMatchResult> _1;
                    if (((cpp.Aas.HasValue && this.AasPropMatcher.Specified) 
                                == true))
                    {
                        _1 = this.AasPropMatcher.Matcher.MultiMatchAtom(cpp.Aas.Value, _bs, ctxt);
                    }
                    else
                    {
                        // Equivalent to Aas.HasValue || Specified; since the both-present case was
                        // handled above, true here means exactly one side is present.
                        if ((((cpp.Aas.HasValue 
                                    || (this.AasPropMatcher.Specified == true)) 
                                    == false) != true))
                        {
                            yield break;
                        }
                        // When Aas is absent on both sides, it contributes the current bindings as
                        // a one-element sequence, so the Name loop still runs once.
                        _1 = MatchResult.SingleElementSequence(_bs);
                    }
                    // Each Aas binding set seeds its own enumeration of Name matches, which yields
                    // every compatible pair of choices.
                    foreach (IMatchResult _2 in _1)
                    {
                        _bs = _2;
                        foreach (IMatchResult _3 in this.NamePropMatcher.MultiMatchCompound(cpp.Name, _bs, ctxt))
                        {
                            _bs = _3;
                            yield return _bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces (SqlAsClause _: ((@`_.Aas` :A)&amp;(@`_.Name` :N))), with A from the
            /// OptionMatcher and N from the Name matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAsClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Aas` :");
                this.AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SqlAsCorrelationName nodes, where both properties are optional: Aas is tested as
        /// an atom and CorrelationName as a compound.
        /// </summary>
        public class SqlAsCorrelationNameMatcher : BaseTypeMatcher
        {
            private OptionMatcher AasPropMatcher;
            private OptionMatcher CorrelationNamePropMatcher;
            public SqlAsCorrelationNameMatcher(OptionMatcher AasPropMatcher, OptionMatcher CorrelationNamePropMatcher)
            {
                this.AasPropMatcher = AasPropMatcher;
                this.CorrelationNamePropMatcher = CorrelationNamePropMatcher;
            }
            /// <summary>
            /// Applies the presence rule twice in a row. For example, a node with Aas but no
            /// CorrelationName, checked against a pattern with both OptionMatchers Specified,
            /// passes the Aas check and then fails because CorrelationName has no value while its
            /// matcher is Specified.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r = null;
                if (compound is SqlAsCorrelationName)
                {
                    IMatchResult r__;
                    SqlAsCorrelationName c_ = ((SqlAsCorrelationName)(compound));
                    r = new MatchResult(true);
                    if (((c_.Aas.HasValue && this.AasPropMatcher.Specified) 
                                == true))
                    {
                        r__ = this.AasPropMatcher.Matcher.MatchAtom(c_.Aas.Value);
                    }
                    else
                    {
                        if (((c_.Aas.HasValue 
                                    || (this.AasPropMatcher.Specified == true)) 
                                    == false))
                        {
                            r__ = new MatchResult(true);
                        }
                        else
                        {
                            r__ = MatchResult.Fail;
                        }
                    }
                    if ((r__.Success == false))
                    {
                        return r__;
                    }
                    r = r.Combine(r__);
                    // Reached only after Aas succeeded; CorrelationName follows the same rule of
                    // both present, both absent or one-sided.
                    if (((c_.CorrelationName.HasValue && this.CorrelationNamePropMatcher.Specified) 
                                == true))
                    {
                        r__ = this.CorrelationNamePropMatcher.Matcher.MatchCompound( c_.CorrelationName.Value);
                    }
                    else
                    {
                        if (((c_.CorrelationName.HasValue 
                                    || (this.CorrelationNamePropMatcher.Specified == true)) 
                                    == false))
                        {
                            r__ = new MatchResult(true);
                        }
                        else
                        {
                            r__ = MatchResult.Fail;
                        }
                    }
                    if ((r__.Success == false))
                    {
                        return r__;
                    }
                    // Combining both optional results means an absent-on-both property adds only a
                    // neutral success.
                    r = r.Combine(r__);
                }
                else
                {
                    r = MatchResult.Fail;
                }
                return r;
            }
            /// <summary>
            /// Nests the two optional checks: every Aas result feeds the CorrelationName step, and
            /// each of its results is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult _bs = currBs;
                if (compound is SqlAsCorrelationName)
                {
                    SqlAsCorrelationName cpp = ((SqlAsCorrelationName)(compound));
                    IEnumerable<IMatchResult> _1;
                    if (((cpp.Aas.HasValue && this.AasPropMatcher.Specified) 
                                == true))
                    {
                        _1 = this.AasPropMatcher.Matcher.MultiMatchAtom(cpp.Aas.Value, _bs, ctxt);
                    }
                    else
                    {
                        // A one-sided Aas ends the sequence before anything is yielded.
                        if ((((cpp.Aas.HasValue 
                                    || (this.AasPropMatcher.Specified == true)) 
                                    == false) != true))
                        {
                            yield break;
                        }
                        // When Aas is absent on both sides, the incoming bindings pass on
                        // unchanged as a single element.
                        _1 = MatchResult.SingleElementSequence(_bs);
                    }
                    foreach (IMatchResult _2 in _1)
                    {
                        IEnumerable<IMatchResult> _3;
                        _bs = _2;
                        if (((cpp.CorrelationName.HasValue 
                                    && (this.CorrelationNamePropMatcher.Specified == true)) 
                                    == true))
                        {
                            _3 = this.CorrelationNamePropMatcher.Matcher.MultiMatchCompound(cpp.CorrelationName.Value, _bs, ctxt);
                        }
                        else
                        {
                            // A one-sided CorrelationName breaks out of the Aas loop. The test
                            // does not use the current bindings, so this happens on the first Aas
                            // result and the method yields nothing.
                            if ((((cpp.CorrelationName.HasValue 
                                        || (this.CorrelationNamePropMatcher.Specified == true)) 
                                        == false) != true))
                            {
                                break;
                            }
                            // When CorrelationName is absent on both sides, the Aas bindings are
                            // yielded once as they stand.
                            _3 = MatchResult.SingleElementSequence(_bs);
                        }
                        foreach (IMatchResult _4 in _3)
                        {
                            _bs = _4;
                            yield return _bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces (SqlAsCorrelationName _: ((@`_.Aas` :A)&amp;(@`_.CorrelationName` :C))),
            /// each part written by its OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAsCorrelationName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Aas` :");
                this.AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CorrelationName` :");
                this.CorrelationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SqlAsteriskedIdentifier nodes through the atom property Ident.
        /// </summary>
        public class SqlAsteriskedIdentifierMatcher : BaseTypeMatcher
        {
            private IMatcher IdentPropMatcher;
            public SqlAsteriskedIdentifierMatcher(IMatcher IdentPropMatcher)
            {
                this.IdentPropMatcher = IdentPropMatcher;
            }
            /// <summary>
            /// Fails for any other type; otherwise the outcome is that of matching Ident as an
            /// atom.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r = null;
                if (compound is SqlAsteriskedIdentifier)
                {
                    IMatchResult r__;
                    SqlAsteriskedIdentifier c_ = ((SqlAsteriskedIdentifier)(compound));
                    r = new MatchResult(true);
                    r__ = this.IdentPropMatcher.MatchAtom(c_.Ident);
                    if ((r__.Success == false))
                    {
                        return r__;
                    }
                    r = r.Combine(r__);
                }
                else
                {
                    r = MatchResult.Fail;
                }
                return r;
            }
            /// <summary>
            /// Yields each binding set found for Ident; other node types yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult _bs = currBs;
                if (compound is SqlAsteriskedIdentifier)
                {
                    SqlAsteriskedIdentifier cpp = ((SqlAsteriskedIdentifier)(compound));
                    foreach (IMatchResult _1 in this.IdentPropMatcher.MultiMatchAtom(cpp.Ident, _bs, ctxt))
                    {
                        _bs = _1;
                        yield return _bs;
                    }
                }
            }
            /// <summary>
            /// Produces (SqlAsteriskedIdentifier _: ((@`_.Ident` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAsteriskedIdentifier _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Ident` :");
                this.IdentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SqlAsteriskedIdentifierChain nodes: a leading compound AsteristkedIdentifier,
        /// then the PeriodAsterisked list, which a sequence matcher handles.
        /// </summary>
        public class SqlAsteriskedIdentifierChainMatcher : BaseTypeMatcher
        {
            private IMatcher AsteristkedIdentifierPropMatcher;
            /// <summary>
            /// Sequence matcher over SqlPeriodAsteriskedIdentifier elements. Match and MultiMatch
            /// both pass a start position of 0, so it sees the list from its first element.
            /// </summary>
            private ISeqMatcher<SqlPeriodAsteriskedIdentifier> PeriodAsteriskedPropMatcher;
            public SqlAsteriskedIdentifierChainMatcher(IMatcher AsteristkedIdentifierPropMatcher, ISeqMatcher<SqlPeriodAsteriskedIdentifier> PeriodAsteriskedPropMatcher)
            {
                this.AsteristkedIdentifierPropMatcher = AsteristkedIdentifierPropMatcher;
                this.PeriodAsteriskedPropMatcher = PeriodAsteriskedPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r = null;
                if (compound is SqlAsteriskedIdentifierChain)
                {
                    IMatchResult r__;
                    SqlAsteriskedIdentifierChain c_ = ((SqlAsteriskedIdentifierChain)(compound));
                    r = new MatchResult(true);
                    r__ = this.AsteristkedIdentifierPropMatcher.MatchCompound( c_.AsteristkedIdentifier);
                    if ((r__.Success == false))
                    {
                        return r__;
                    }
                    r = r.Combine(r__);
                    // The list is matched from index 0 only after the leading identifier
                    // succeeded; whether the whole list must be consumed is decided by the
                    // sequence matcher.
                    r__ = this.PeriodAsteriskedPropMatcher.Match(0, c_.PeriodAsterisked);
                    if ((r__.Success == false))
                    {
                        return r__;
                    }
                    r = r.Combine(r__);
                }
                else
                {
                    r = MatchResult.Fail;
                }
                return r;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult _bs = currBs;
                if (compound is SqlAsteriskedIdentifierChain)
                {
                    SqlAsteriskedIdentifierChain cpp = ((SqlAsteriskedIdentifierChain)(compound));
                    foreach (IMatchResult _1 in this.AsteristkedIdentifierPropMatcher.MultiMatchCompound(cpp.AsteristkedIdentifier, _bs, ctxt))
                    {
                        _bs = _1;
                        // Every binding set from the leading identifier is extended by every way
                        // the sequence matcher can match the list.
                        foreach (IMatchResult _2 in this.PeriodAsteriskedPropMatcher.MultiMatch(0, cpp.PeriodAsterisked, _bs, ctxt))
                        {
                            _bs = _2;
                            yield return _bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces (SqlAsteriskedIdentifierChain _: ((@`_.AsteristkedIdentifier`
            /// :I)&amp;(@`_.PeriodAsterisked` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAsteriskedIdentifierChain _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AsteristkedIdentifier` :");
                this.AsteristkedIdentifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PeriodAsterisked` :");
                this.PeriodAsteriskedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SqlBeginTransaction nodes: BeginStart as an atom, then TransactionModes as a
        /// sequence from position 0.
        /// </summary>
        public class SqlBeginTransactionMatcher : BaseTypeMatcher
        {
            private IMatcher BeginStartPropMatcher;
            /// <summary>
            /// Sequence matcher over SqlTransactionMode elements, applied to the whole
            /// TransactionModes list.
            /// </summary>
            private ISeqMatcher<SqlTransactionMode> TransactionModesPropMatcher;
            public SqlBeginTransactionMatcher(IMatcher BeginStartPropMatcher, ISeqMatcher<SqlTransactionMode> TransactionModesPropMatcher)
            {
                this.BeginStartPropMatcher = BeginStartPropMatcher;
                this.TransactionModesPropMatcher = TransactionModesPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r = null;
                if (compound is SqlBeginTransaction)
                {
                    IMatchResult r__;
                    SqlBeginTransaction c_ = ((SqlBeginTransaction)(compound));
                    r = new MatchResult(true);
                    r__ = this.BeginStartPropMatcher.MatchAtom(c_.BeginStart);
                    if ((r__.Success == false))
                    {
                        return r__;
                    }
                    r = r.Combine(r__);
                    // TransactionModes is matched only after BeginStart succeeded, and its result
                    // is combined into the running result.
                    r__ = this.TransactionModesPropMatcher.Match(0, c_.TransactionModes);
                    if ((r__.Success == false))
                    {
                        return r__;
                    }
                    r = r.Combine(r__);
                }
                else
                {
                    r = MatchResult.Fail;
                }
                return r;
            }
            /// <summary>
            /// Every binding set for BeginStart is extended by each way the sequence matcher
            /// matches TransactionModes from index 0.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult _bs = currBs;
                if (compound is SqlBeginTransaction)
                {
                    SqlBeginTransaction cpp = ((SqlBeginTransaction)(compound));
                    foreach (IMatchResult _1 in this.BeginStartPropMatcher.MultiMatchAtom(cpp.BeginStart, _bs, ctxt))
                    {
                        _bs = _1;
                        foreach (IMatchResult _2 in this.TransactionModesPropMatcher.MultiMatch(0, cpp.TransactionModes, _bs, ctxt))
                        {
                            _bs = _2;
                            yield return _bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces (SqlBeginTransaction _: ((@`_.BeginStart` :B)&amp;(@`_.TransactionModes`
            /// :T))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlBeginTransaction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BeginStart` :");
                this.BeginStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TransactionModes` :");
                this.TransactionModesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SqlByDefault nodes, which have no properties to check, so the node type alone
        /// decides the result.
        /// </summary>
        public class SqlByDefaultMatcher : BaseTypeMatcher
        {
            public SqlByDefaultMatcher()
            {
            }
            /// <summary>
            /// Any SqlByDefault gets a fresh MatchResult(true) with nothing combined into it; any
            /// other node gets Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r = null;
                if (compound is SqlByDefault)
                {
                    SqlByDefault c_ = ((SqlByDefault)(compound));
                    r = new MatchResult(true);
                }
                else
                {
                    r = MatchResult.Fail;
                }
                return r;
            }
            /// <summary>
            /// Yields the incoming bindings exactly once for a SqlByDefault node and yields nothing
            /// for other types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult _bs = currBs;
                if (compound is SqlByDefault)
                {
                    SqlByDefault cpp = ((SqlByDefault)(compound));
                    yield return _bs;
                }
                else
                {
                    yield break;
                }
            }
            /// <summary>
            /// The pattern has no property section, only (SqlByDefault _).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlByDefault _");
                builder.Append(")");
            }
        }
        public partial class SqlCastOperandMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// ChoiceMatcher whose Kind selects which alternative of Operand it accepts; its
            /// Matcher is applied to the value of that alternative.
            /// </summary>
            private ChoiceMatcher OperandPropMatcher;
            public SqlCastOperandMatcher(ChoiceMatcher OperandPropMatcher)
            {
                this.OperandPropMatcher = OperandPropMatcher;
            }
            /// <summary>
            /// Fails unless the node's Operand has the same Kind the ChoiceMatcher expects. When
            /// the kinds agree, Kind 1 sends Value1 to the inner matcher, Kind 2 sends Value2, and
            /// any other Kind fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r = null;
                if (compound is SqlCastOperand)
                {
                    IMatchResult r__;
                    SqlCastOperand c_ = ((SqlCastOperand)(compound));
                    r = new MatchResult(true);
                    // A Kind mismatch fails before any inner matcher runs; for example, an operand
                    // of kind 2 against a matcher of kind 1 gives Fail.
                    if ((c_.Operand.Kind == this.OperandPropMatcher.Kind))
                    {
                        // Kind is compared as an int to choose which value to unwrap.
                        if (((int)c_.Operand.Kind == 1))
                        {
                            r__ = this.OperandPropMatcher.Matcher.MatchCompound( c_.Operand.Value1);
                        }
                        else
                        {
                            if (((int)c_.Operand.Kind == 2))
                            {
                                r__ = this.OperandPropMatcher.Matcher.MatchCompound( c_.Operand.Value2);
                            }
                            else
                            {
                                r__ = MatchResult.Fail;
                            }
                        }
                    }
                    else
                    {
                        r__ = MatchResult.Fail;
                    }
                    // A failing alternative is returned as it is; a success is combined into the
                    // initial result.
                    if ((r__.Success == false))
                    {
                        return r__;
                    }
                    r = r.Combine(r__);
                }
                else
                {
                    r = MatchResult.Fail;
                }
                return r;
            }
        }
    }
}

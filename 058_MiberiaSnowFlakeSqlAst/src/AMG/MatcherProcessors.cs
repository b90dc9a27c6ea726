/*
 * Tests abstract-syntax-tree compounds against a tree of child matchers, one nested matcher class
 * per node type, with one child matcher per property of that node. Each matcher first checks the
 * runtime type of the compound. It then visits the properties in a fixed order: Match stops at the
 * first failing property and otherwise folds all property results onto a fresh success, while
 * MultiMatchCompound lazily enumerates every combination through nested loops, each property
 * starting from the result the previous one produced. Optional properties go through an
 * OptionMatcher, whose Specified flag must agree with whether the node actually has a value.
 * GenerateMatchinePattern writes the same structure as text, one parenthesised clause per
 * property, joined by &.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.Tools;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    /// <summary>
    /// Matcher Proccesor Definitions
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        
        /// <summary>
        /// Checks if SfPutMatcher is the equivalent to SfPut
        /// </summary>
        public partial class SfPutMatcher : BaseTypeMatcher
        {
            #region MultiMatchCompound
            /// <summary>
            /// Yields every combined result for an SfPut node by nesting one loop per property:
            /// File first, Stage inside each File result, then Options inside each Stage result.
            /// The output is every File, Stage and Options combination in that order. A compound of
            /// any other type yields an empty sequence rather than a failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // lastResult carries the accumulated result down the nesting, starting from
                // currBs. Each loop overwrites it with its current item before the next property
                // starts, so inner matchers always extend the result of the enclosing alternative.
                IMatchResult lastResult = currBs;
                /* 1. If the given construct is of SFPUT type */
                if (compound is SfPut SfPut)
                {
                    #region File
                    // Every result File yields becomes the starting point for the Stage matcher;
                    // if File yields nothing, the whole method yields nothing.
                    foreach (IMatchResult FileResult in FilePropMatcher.MultiMatchCompound(SfPut.File, lastResult, ctxt))
                    {
                        lastResult = FileResult;
                        #region Stage
                        foreach (IMatchResult StageResult in StagePropMatcher.MultiMatchCompound(SfPut.Stage, lastResult, ctxt))
                        {
                            lastResult = StageResult;
                            #region Options
                            // Options goes through MultiMatch with a leading 0 instead of
                            // MultiMatchCompound, unlike File and Stage; each result it yields has
                            // passed all three properties.
                            foreach (IMatchResult OptionsResult in OptionsPropMatcher.MultiMatch(0, SfPut.Options, lastResult, ctxt))
                            {
                                lastResult = OptionsResult;
                                // Because this is an iterator, no further Stage or Options
                                // alternatives are requested until the caller asks for the next
                                // item.
                                yield return lastResult;
                            }
                            #endregion
                        }
                        #endregion
                    }
                    #endregion
                }
            }
            #endregion
            
            #region GenerateMatchinePattern
            /// <summary>
            /// Writes the pattern text. With sub-patterns F, S and O from the three property
            /// matchers the output is (SfPut _: ((@`_.File` :F)&amp;(@`_.Stage`
            /// :S)&amp;(@`_.Options` :O))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Opening parenthesis of the whole pattern; the last Append in this method closes
                // it.
                builder.Append("(");
                builder.Append("SfPut _");
                builder.Append(": (");// _: is an Immutibale marker assignment (not a sub-match assignment)

                #region File
                builder.Append("(");
                builder.Append("@`_.File` :");
                FilePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                #endregion

                // The & separators appear only between property clauses, never before the first or
                // after the last.
                builder.Append("&");

                #region Stage
                builder.Append("(");
                builder.Append("@`_.Stage` :");
                StagePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                #endregion

                builder.Append("&");

                #region Options
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                #endregion

                // Closes the property section opened after the colon; the next Append closes the
                // outer parenthesis.
                builder.Append(")");
                builder.Append(")");// _: is an Immutibale marker assignment
            }
            #endregion
            
        }

        
        /// <summary>
        /// Checks if SfQueryMatcher is the equivalent to SfQuery
        /// </summary>
        public class SfQueryMatcher : BaseTypeMatcher
        {
            #region Matcher References
            #region Statement
            private IMatcher StatementPropMatcher;
            #endregion
            #endregion
            
            /// <summary>
            /// The given matcher is stored and used by Match, MultiMatchCompound and the pattern
            /// writer alike.
            /// </summary>
            public SfQueryMatcher(IMatcher StatementPropMatcher)
            {
                this.StatementPropMatcher = StatementPropMatcher;
            }
            
            #region Match
            /// <summary>
            /// Single-shot check. It returns MatchResult.Fail for a compound of another type, and
            /// the Statement matcher's own result if that fails. Otherwise it returns a fresh
            /// success combined with the Statement result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                /* 1. If the given construct is of SFQUERY type */
                if (compound is SfQuery SfQuery)
                {
                    // compoundResult is the fresh success that property results are combined onto
                    // once every property has passed.
                    IMatchResult compoundResult = new MatchResult(true);

                    #region Statement
                    IMatchResult StatementResult = StatementPropMatcher.MatchCompound(SfQuery.Statement);
                    // Returning the property's result rather than MatchResult.Fail hands the
                    // caller the property matcher's own failure object.
                    if (!StatementResult.Success) return StatementResult;
                    #endregion

                    /* * * * * * * * * *\
                    | All Props Matched |
                    \* * * * * * * * * */
                    return compoundResult.Combine(StatementResult);
                }
                // Reached only when the type test fails.
                return MatchResult.Fail;
            }
            #endregion
            
            #region MultiMatchCompound
            /// <summary>
            /// Lazy counterpart of Match: yields one result per way Statement matches, each built
            /// on currBs, and nothing when the compound is not an SfQuery.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult lastResult = currBs;
                /* 1. If the given construct is of SFQUERY type */
                if (compound is SfQuery SfQuery)
                {
                    #region Statement
                    foreach (IMatchResult StatementResult in StatementPropMatcher.MultiMatchCompound(SfQuery.Statement, lastResult, ctxt))
                    {
                        lastResult = StatementResult;
                        yield return lastResult;
                    }
                    #endregion
                }
            }
            #endregion
            
            #region GenerateMatchinePattern
            /// <summary>
            /// For sub-pattern X the output is (SfQuery _: ((@`_.Statement` :X))); with a single
            /// property, no &amp; separator is written.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfQuery _");
                builder.Append(": (");// _: is an Immutibale marker assignment (not a sub-match assignment)

                #region Statement
                builder.Append("(");
                builder.Append("@`_.Statement` :");
                StatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                #endregion

                builder.Append(")");
                builder.Append(")");// _: is an Immutibale marker assignment
            }
            #endregion
            
        }

        
        /// <summary>
        /// Checks if SfRaiseMatcher is the equivalent to SfRaise
        /// </summary>
        public class SfRaiseMatcher : BaseTypeMatcher
        {
            #region Matcher References
            #region Name
            /// <summary>
            /// Name is optional here. Specified says whether the pattern expects a Name at all, and
            /// Matcher checks the value when both sides have one.
            /// </summary>
            private OptionMatcher NamePropMatcher;
            #endregion
            #endregion
            
            public SfRaiseMatcher(OptionMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            
            #region Match
            public override IMatchResult Match(ICompound compound)
            {
                /* 1. If the given construct is of SFRAISE type */
                if (compound is SfRaise SfRaise)
                {
                    IMatchResult compoundResult = new MatchResult(true);

                    #region Name
                    IMatchResult NameResult;
                    // There are four cases. A present value with Specified true delegates to the
                    // inner matcher, and an absent value with Specified false succeeds without
                    // checking anything. A present value that is not Specified fails, as does an
                    // absent value that is. For example, a node with no Name against Specified
                    // true gives MatchResult.Fail.
                    if (SfRaise.Name.HasValue && NamePropMatcher.Specified)
                        NameResult = NamePropMatcher.Matcher.MatchCompound(SfRaise.Name.Value);
                    else if (!SfRaise.Name.HasValue && NamePropMatcher.Specified == false)
                        NameResult = new MatchResult(true);
                    else
                        NameResult = MatchResult.Fail;

                    // A failing option ends the match here with that result.
                    if (!NameResult.Success) return NameResult;
                    #endregion

                    /* * * * * * * * * *\
                    | All Props Matched |
                    \* * * * * * * * * */
                    return compoundResult.Combine(NameResult);
                }
                return MatchResult.Fail;
            }
            #endregion
            
            #region MultiMatchCompound
            /// <summary>
            /// Applies the same four-way option rule as Match. A Name absent on both sides yields
            /// currBs unchanged through SingleElementSequence, and a mismatch ends the sequence
            /// with no results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult lastResult = currBs;
                /* 1. If the given construct is of SFRAISE type */
                if (compound is SfRaise SfRaise)
                {
                    #region Name
                    IEnumerable<IMatchResult> NamePropMatch;
                    if (SfRaise.Name.HasValue && NamePropMatcher.Specified)
                        NamePropMatch = NamePropMatcher.Matcher.MultiMatchCompound(SfRaise.Name.Value, lastResult, ctxt);
                    else if (!SfRaise.Name.HasValue && NamePropMatcher.Specified == false)
                        NamePropMatch = MatchResult.SingleElementSequence(lastResult);
                    else
                        yield break;

                    // When Name is absent on both sides, this loop runs once and yields the
                    // incoming result unchanged.
                    foreach (IMatchResult NameResult in NamePropMatch)
                    {
                        lastResult = NameResult;
                        yield return lastResult;
                    }
                    #endregion
                }
            }
            #endregion
            
            #region GenerateMatchinePattern
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfRaise _");
                builder.Append(": (");// _: is an Immutibale marker assignment (not a sub-match assignment)

                #region Name
                builder.Append("(");
                builder.Append("@`_.Name` :");
                // The OptionMatcher itself writes the Name sub-pattern, not its inner Matcher, and
                // it is called whatever Specified holds.
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                #endregion

                builder.Append(")");
                builder.Append(")");// _: is an Immutibale marker assignment
            }
            #endregion
            
        }

        
        /// <summary>
        /// Checks if SfResultsetDeclarationMatcher is the equivalent to SfResultsetDeclaration
        /// </summary>
        public class SfResultsetDeclarationMatcher : BaseTypeMatcher
        {
            #region Matcher References
            #region Name
            /// <summary>
            /// Name is required and is matched through a plain IMatcher; Mode and Query below are
            /// optional and follow the OptionMatcher rule.
            /// </summary>
            private IMatcher NamePropMatcher;
            #endregion

            #region Mode
            private OptionMatcher ModePropMatcher;
            #endregion

            #region Query
            private OptionMatcher QueryPropMatcher;
            #endregion
            #endregion
            
            /// <summary>
            /// The argument order Name, Mode, Query is the order in which Match, MultiMatchCompound
            /// and the pattern text visit the properties.
            /// </summary>
            public SfResultsetDeclarationMatcher(IMatcher NamePropMatcher,OptionMatcher ModePropMatcher,OptionMatcher QueryPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ModePropMatcher = ModePropMatcher;
                this.QueryPropMatcher = QueryPropMatcher;
            }
            
            #region Match
            /// <summary>
            /// Checks Name, Mode and Query in that order, returning at the first failure. On
            /// success, the three results are combined in the same order onto a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                /* 1. If the given construct is of SFRESULTSETDECLARATION type */
                if (compound is SfResultsetDeclaration SfResultsetDeclaration)
                {
                    IMatchResult compoundResult = new MatchResult(true);

                    #region Name
                    // Name is matched unconditionally, so a failing Name stops the check before
                    // either option is looked at.
                    IMatchResult NameResult = NamePropMatcher.MatchCompound(SfResultsetDeclaration.Name);
                    if (!NameResult.Success) return NameResult;
                    #endregion

                    #region Mode
                    IMatchResult ModeResult;
                    // Example: a declaration with Mode set, checked against a Specified Mode
                    // matcher, is decided by the inner matcher. If the declaration has no Mode
                    // while Specified is true, ModeResult is MatchResult.Fail and Query is never
                    // examined.
                    if (SfResultsetDeclaration.Mode.HasValue && ModePropMatcher.Specified)
                        ModeResult = ModePropMatcher.Matcher.MatchCompound(SfResultsetDeclaration.Mode.Value);
                    else if (!SfResultsetDeclaration.Mode.HasValue && ModePropMatcher.Specified == false)
                        ModeResult = new MatchResult(true);
                    else
                        ModeResult = MatchResult.Fail;

                    if (!ModeResult.Success) return ModeResult;
                    #endregion

                    #region Query
                    IMatchResult QueryResult;
                    if (SfResultsetDeclaration.Query.HasValue && QueryPropMatcher.Specified)
                        QueryResult = QueryPropMatcher.Matcher.MatchCompound(SfResultsetDeclaration.Query.Value);
                    else if (!SfResultsetDeclaration.Query.HasValue && QueryPropMatcher.Specified == false)
                        QueryResult = new MatchResult(true);
                    else
                        QueryResult = MatchResult.Fail;

                    // Query is reached only after Name and Mode have both passed.
                    if (!QueryResult.Success) return QueryResult;
                    #endregion

                    /* * * * * * * * * *\
                    | All Props Matched |
                    \* * * * * * * * * */
                    return compoundResult.Combine(NameResult).Combine(ModeResult).Combine(QueryResult);
                }
                return MatchResult.Fail;
            }
            #endregion
            
            #region MultiMatchCompound
            /// <summary>
            /// Nests Name, then Mode, then Query, with each level extending the result yielded by
            /// the level around it. With two Name results and one Mode and one Query result per
            /// path, the method yields two results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult lastResult = currBs;
                /* 1. If the given construct is of SFRESULTSETDECLARATION type */
                if (compound is SfResultsetDeclaration SfResultsetDeclaration)
                {
                    #region Name
                    foreach (IMatchResult NameResult in NamePropMatcher.MultiMatchCompound(SfResultsetDeclaration.Name, lastResult, ctxt))
                    {
                        lastResult = NameResult;
                        #region Mode
                        IEnumerable<IMatchResult> ModePropMatch;
                        // The Mode decision depends only on the node and the matcher, not on the
                        // Name result. So if it ends the sequence with yield break, it does so on
                        // the first Name iteration, before anything has been yielded.
                        if (SfResultsetDeclaration.Mode.HasValue && ModePropMatcher.Specified)
                            ModePropMatch = ModePropMatcher.Matcher.MultiMatchCompound(SfResultsetDeclaration.Mode.Value, lastResult, ctxt);
                        else if (!SfResultsetDeclaration.Mode.HasValue && ModePropMatcher.Specified == false)
                            ModePropMatch = MatchResult.SingleElementSequence(lastResult);
                        else
                            yield break;

                        foreach (IMatchResult ModeResult in ModePropMatch)
                        {
                            lastResult = ModeResult;
                            #region Query
                            IEnumerable<IMatchResult> QueryPropMatch;
                            // As with Mode, the Query option check is fixed per node, so a
                            // mismatch stops on the first path before any result is yielded.
                            if (SfResultsetDeclaration.Query.HasValue && QueryPropMatcher.Specified)
                                QueryPropMatch = QueryPropMatcher.Matcher.MultiMatchCompound(SfResultsetDeclaration.Query.Value, lastResult, ctxt);
                            else if (!SfResultsetDeclaration.Query.HasValue && QueryPropMatcher.Specified == false)
                                QueryPropMatch = MatchResult.SingleElementSequence(lastResult);
                            else
                                yield break;

                            // Each Query result completes one path through all three properties
                            // and is yielded as a full match.
                            foreach (IMatchResult QueryResult in QueryPropMatch)
                            {
                                lastResult = QueryResult;
                                yield return lastResult;
                            }
                            #endregion
                        }
                        #endregion
                    }
                    #endregion
                }
            }
            #endregion
            
            #region GenerateMatchinePattern
            /// <summary>
            /// Produces (SfResultsetDeclaration _: ((@`_.Name` :N)&amp;(@`_.Mode`
            /// :M)&amp;(@`_.Query` :Q))), where N, M and Q are written by the three matchers in
            /// turn.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfResultsetDeclaration _");
                builder.Append(": (");// _: is an Immutibale marker assignment (not a sub-match assignment)

                #region Name
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                #endregion

                builder.Append("&");

                #region Mode
                builder.Append("(");
                builder.Append("@`_.Mode` :");
                ModePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                #endregion

                builder.Append("&");

                #region Query
                builder.Append("(");
                builder.Append("@`_.Query` :");
                QueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                #endregion

                builder.Append(")");
                builder.Append(")");// _: is an Immutibale marker assignment
            }
            #endregion
            
        }

        
        /// <summary>
        /// Checks if SfRowAccessPolicyMatcher is the equivalent to SfRowAccessPolicy
        /// </summary>
        public class SfRowAccessPolicyMatcher : BaseTypeMatcher
        {
            #region Matcher References
            #region With
            /// <summary>
            /// With is optional and is matched as an atom, not a compound, through the inner
            /// matcher's MatchAtom and MultiMatchAtom.
            /// </summary>
            private OptionMatcher WithPropMatcher;
            #endregion

            #region PolicyName
            private IMatcher PolicyNamePropMatcher;
            #endregion

            #region ColumnNames
            private IMatcher ColumnNamesPropMatcher;
            #endregion
            #endregion
            
            public SfRowAccessPolicyMatcher(OptionMatcher WithPropMatcher,IMatcher PolicyNamePropMatcher,IMatcher ColumnNamesPropMatcher)
            {
                this.WithPropMatcher = WithPropMatcher;
                this.PolicyNamePropMatcher = PolicyNamePropMatcher;
                this.ColumnNamesPropMatcher = ColumnNamesPropMatcher;
            }
            
            #region Match
            /// <summary>
            /// Checks the optional With first, then PolicyName and ColumnNames, returning the first
            /// failing result; the combined success keeps that same order.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                /* 1. If the given construct is of SFROWACCESSPOLICY type */
                if (compound is SfRowAccessPolicy SfRowAccessPolicy)
                {
                    IMatchResult compoundResult = new MatchResult(true);

                    #region With
                    IMatchResult WithResult;
                    // A With value present on the node but not Specified in the matcher fails, as
                    // does the reverse; absent on both sides counts as a match.
                    if (SfRowAccessPolicy.With.HasValue && WithPropMatcher.Specified)
                        WithResult = WithPropMatcher.Matcher.MatchAtom(SfRowAccessPolicy.With.Value);
                    else if (!SfRowAccessPolicy.With.HasValue && WithPropMatcher.Specified == false)
                        WithResult = new MatchResult(true);
                    else
                        WithResult = MatchResult.Fail;

                    if (!WithResult.Success) return WithResult;
                    #endregion

                    #region PolicyName
                    // PolicyName and ColumnNames are required compound properties and are matched
                    // unconditionally.
                    IMatchResult PolicyNameResult = PolicyNamePropMatcher.MatchCompound(SfRowAccessPolicy.PolicyName);
                    if (!PolicyNameResult.Success) return PolicyNameResult;
                    #endregion

                    #region ColumnNames
                    IMatchResult ColumnNamesResult = ColumnNamesPropMatcher.MatchCompound(SfRowAccessPolicy.ColumnNames);
                    if (!ColumnNamesResult.Success) return ColumnNamesResult;
                    #endregion

                    /* * * * * * * * * *\
                    | All Props Matched |
                    \* * * * * * * * * */
                    return compoundResult.Combine(WithResult).Combine(PolicyNameResult).Combine(ColumnNamesResult);
                }
                return MatchResult.Fail;
            }
            #endregion
            
            #region MultiMatchCompound
            /// <summary>
            /// The With option decides the outer sequence. Each With result is then extended by
            /// every PolicyName result, and each of those by every ColumnNames result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult lastResult = currBs;
                /* 1. If the given construct is of SFROWACCESSPOLICY type */
                if (compound is SfRowAccessPolicy SfRowAccessPolicy)
                {
                    #region With
                    IEnumerable<IMatchResult> WithPropMatch;
                    // This option check is the first step, so ending with yield break here simply
                    // gives an empty sequence.
                    if (SfRowAccessPolicy.With.HasValue && WithPropMatcher.Specified)
                        WithPropMatch = WithPropMatcher.Matcher.MultiMatchAtom(SfRowAccessPolicy.With.Value, lastResult, ctxt);
                    else if (!SfRowAccessPolicy.With.HasValue && WithPropMatcher.Specified == false)
                        WithPropMatch = MatchResult.SingleElementSequence(lastResult);
                    else
                        yield break;

                    foreach (IMatchResult WithResult in WithPropMatch)
                    {
                        lastResult = WithResult;
                        #region PolicyName
                        foreach (IMatchResult PolicyNameResult in PolicyNamePropMatcher.MultiMatchCompound(SfRowAccessPolicy.PolicyName, lastResult, ctxt))
                        {
                            lastResult = PolicyNameResult;
                            #region ColumnNames
                            // Innermost loop: every result here has passed all three properties.
                            foreach (IMatchResult ColumnNamesResult in ColumnNamesPropMatcher.MultiMatchCompound(SfRowAccessPolicy.ColumnNames, lastResult, ctxt))
                            {
                                lastResult = ColumnNamesResult;
                                yield return lastResult;
                            }
                            #endregion
                        }
                        #endregion
                    }
                    #endregion
                }
            }
            #endregion
            
            #region GenerateMatchinePattern
            /// <summary>
            /// Writes (SfRowAccessPolicy _: ((@`_.With` :W)&amp;(@`_.PolicyName`
            /// :P)&amp;(@`_.ColumnNames` :C))), with W from the OptionMatcher and P and C from the
            /// plain matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfRowAccessPolicy _");
                builder.Append(": (");// _: is an Immutibale marker assignment (not a sub-match assignment)

                #region With
                builder.Append("(");
                builder.Append("@`_.With` :");
                WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                #endregion

                builder.Append("&");

                #region PolicyName
                builder.Append("(");
                builder.Append("@`_.PolicyName` :");
                PolicyNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                #endregion

                builder.Append("&");

                #region ColumnNames
                builder.Append("(");
                builder.Append("@`_.ColumnNames` :");
                ColumnNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                #endregion

                builder.Append(")");
                builder.Append(")");// _: is an Immutibale marker assignment
            }
            #endregion
            
        }

        
        /// <summary>
        /// Checks if SfShowPrimaryKeysStatementMatcher is the equivalent to SfShowPrimaryKeysStatement
        /// </summary>
        public class SfShowPrimaryKeysStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Takes no child matchers; only the node's type is checked.
            /// </summary>
            public SfShowPrimaryKeysStatementMatcher()
            {
            }
            
            #region Match
            /// <summary>
            /// Succeeds for any SfShowPrimaryKeysStatement with a fresh success that has nothing
            /// combined onto it; every other compound gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                /* 1. If the given construct is of SFSHOWPRIMARYKEYSSTATEMENT type */
                if (compound is SfShowPrimaryKeysStatement SfShowPrimaryKeysStatement)
                {
                    IMatchResult compoundResult = new MatchResult(true);

                    /* * * * * * * * * *\
                    | All Props Matched |
                    \* * * * * * * * * */
                    return compoundResult;
                }
                return MatchResult.Fail;
            }
            #endregion
            
            #region MultiMatchCompound
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult lastResult = currBs;
                /* 1. If the given construct is of SFSHOWPRIMARYKEYSSTATEMENT type */
                if (compound is SfShowPrimaryKeysStatement SfShowPrimaryKeysStatement)
                {
                    // Yields the incoming result once, unchanged, because there are no properties
                    // to extend it with.
                    yield return lastResult;
                }
            }
            #endregion
            
            #region GenerateMatchinePattern
            /// <summary>
            /// The output is only (SfShowPrimaryKeysStatement _), without the property section that
            /// follows a colon in the other patterns.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfShowPrimaryKeysStatement _");
                builder.Append(")");
            }
            #endregion
            
        }

        
        /// <summary>
        /// Checks if SfShowStatementMatcher is the equivalent to SfShowStatement
        /// </summary>
        public class SfShowStatementMatcher : BaseTypeMatcher
        {
            #region Matcher References
            #region ObjectKind
            /// <summary>
            /// ObjectKind is matched as an atom rather than a compound, in both Match and
            /// MultiMatchCompound.
            /// </summary>
            private IMatcher ObjectKindPropMatcher;
            #endregion
            #endregion
            
            public SfShowStatementMatcher(IMatcher ObjectKindPropMatcher)
            {
                this.ObjectKindPropMatcher = ObjectKindPropMatcher;
            }
            
            #region Match
            /// <summary>
            /// ObjectKind is the only property, so success is a fresh success combined with its
            /// atom result, and its failure is returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                /* 1. If the given construct is of SFSHOWSTATEMENT type */
                if (compound is SfShowStatement SfShowStatement)
                {
                    IMatchResult compoundResult = new MatchResult(true);

                    #region ObjectKind
                    IMatchResult ObjectKindResult = ObjectKindPropMatcher.MatchAtom(SfShowStatement.ObjectKind);
                    if (!ObjectKindResult.Success) return ObjectKindResult;
                    #endregion

                    /* * * * * * * * * *\
                    | All Props Matched |
                    \* * * * * * * * * */
                    return compoundResult.Combine(ObjectKindResult);
                }
                return MatchResult.Fail;
            }
            #endregion
            
            #region MultiMatchCompound
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult lastResult = currBs;
                /* 1. If the given construct is of SFSHOWSTATEMENT type */
                if (compound is SfShowStatement SfShowStatement)
                {
                    #region ObjectKind
                    // Yields one result per way ObjectKind matches as an atom, each built on
                    // currBs.
                    foreach (IMatchResult ObjectKindResult in ObjectKindPropMatcher.MultiMatchAtom(SfShowStatement.ObjectKind, lastResult, ctxt))
                    {
                        lastResult = ObjectKindResult;
                        yield return lastResult;
                    }
                    #endregion
                }
            }
            #endregion
            
            #region GenerateMatchinePattern
            /// <summary>
            /// Writes (SfShowStatement _: ((@`_.ObjectKind` :K))) for sub-pattern K.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfShowStatement _");
                builder.Append(": (");// _: is an Immutibale marker assignment (not a sub-match assignment)

                #region ObjectKind
                builder.Append("(");
                builder.Append("@`_.ObjectKind` :");
                ObjectKindPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                #endregion

                builder.Append(")");
                builder.Append(")");// _: is an Immutibale marker assignment
            }
            #endregion
            
        }

        
        /// <summary>
        /// Checks if SfSpecificLanguagueMatcher is the equivalent to SfSpecificLanguague
        /// </summary>
        public class SfSpecificLanguagueMatcher : BaseTypeMatcher
        {
            #region Matcher References
            #region Keyword
            /// <summary>
            /// Keyword is an atom property, matched through MatchAtom and MultiMatchAtom.
            /// </summary>
            private IMatcher KeywordPropMatcher;
            #endregion
            #endregion
            
            public SfSpecificLanguagueMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            
            #region Match
            /// <summary>
            /// Same shape as the ObjectKind matcher: a type test, one atom check, then a combine
            /// onto a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                /* 1. If the given construct is of SFSPECIFICLANGUAGUE type */
                if (compound is SfSpecificLanguague SfSpecificLanguague)
                {
                    IMatchResult compoundResult = new MatchResult(true);

                    #region Keyword
                    IMatchResult KeywordResult = KeywordPropMatcher.MatchAtom(SfSpecificLanguague.Keyword);
                    if (!KeywordResult.Success) return KeywordResult;
                    #endregion

                    /* * * * * * * * * *\
                    | All Props Matched |
                    \* * * * * * * * * */
                    return compoundResult.Combine(KeywordResult);
                }
                return MatchResult.Fail;
            }
            #endregion
            
            #region MultiMatchCompound
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult lastResult = currBs;
                /* 1. If the given construct is of SFSPECIFICLANGUAGUE type */
                if (compound is SfSpecificLanguague SfSpecificLanguague)
                {
                    #region Keyword
                    // Each Keyword result is a complete match, because Keyword is the only
                    // property.
                    foreach (IMatchResult KeywordResult in KeywordPropMatcher.MultiMatchAtom(SfSpecificLanguague.Keyword, lastResult, ctxt))
                    {
                        lastResult = KeywordResult;
                        yield return lastResult;
                    }
                    #endregion
                }
            }
            #endregion
            
            #region GenerateMatchinePattern
            /// <summary>
            /// Gives (SfSpecificLanguague _: ((@`_.Keyword` :K))) for sub-pattern K.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfSpecificLanguague _");
                builder.Append(": (");// _: is an Immutibale marker assignment (not a sub-match assignment)

                #region Keyword
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                #endregion

                builder.Append(")");
                builder.Append(")");// _: is an Immutibale marker assignment
            }
            #endregion
            
        }

        
        /// <summary>
        /// Checks if SfStatMatcher is the equivalent to SfStat
        /// </summary>
        public class SfStatMatcher : BaseTypeMatcher
        {
            #region Matcher References
            #region Stat
            /// <summary>
            /// Stat is a required compound; Semicolon is an optional atom handled through an
            /// OptionMatcher.
            /// </summary>
            private IMatcher StatPropMatcher;
            #endregion

            #region Semicolon
            private OptionMatcher SemicolonPropMatcher;
            #endregion
            #endregion
            
            public SfStatMatcher(IMatcher StatPropMatcher,OptionMatcher SemicolonPropMatcher)
            {
                this.StatPropMatcher = StatPropMatcher;
                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }
            
            #region Match
            /// <summary>
            /// Stat is checked before Semicolon, so a node whose Stat fails returns that failure
            /// without the Semicolon being examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                /* 1. If the given construct is of SFSTAT type */
                if (compound is SfStat SfStat)
                {
                    IMatchResult compoundResult = new MatchResult(true);

                    #region Stat
                    IMatchResult StatResult = StatPropMatcher.MatchCompound(SfStat.Stat);
                    if (!StatResult.Success) return StatResult;
                    #endregion

                    #region Semicolon
                    IMatchResult SemicolonResult;
                    // Example: a node that has a Semicolon, matched against a Semicolon matcher
                    // with Specified false, fails even if Stat matched.
                    if (SfStat.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                        SemicolonResult = SemicolonPropMatcher.Matcher.MatchAtom(SfStat.Semicolon.Value);
                    else if (!SfStat.Semicolon.HasValue && SemicolonPropMatcher.Specified == false)
                        SemicolonResult = new MatchResult(true);
                    else
                        SemicolonResult = MatchResult.Fail;

                    if (!SemicolonResult.Success) return SemicolonResult;
                    #endregion

                    /* * * * * * * * * *\
                    | All Props Matched |
                    \* * * * * * * * * */
                    return compoundResult.Combine(StatResult).Combine(SemicolonResult);
                }
                return MatchResult.Fail;
            }
            #endregion
            
            #region MultiMatchCompound
            /// <summary>
            /// Each Stat result is extended by the Semicolon option. When neither side has a
            /// Semicolon, every Stat result passes through unchanged, one for one.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult lastResult = currBs;
                /* 1. If the given construct is of SFSTAT type */
                if (compound is SfStat SfStat)
                {
                    #region Stat
                    foreach (IMatchResult StatResult in StatPropMatcher.MultiMatchCompound(SfStat.Stat, lastResult, ctxt))
                    {
                        lastResult = StatResult;
                        #region Semicolon
                        IEnumerable<IMatchResult> SemicolonPropMatch;
                        // The Semicolon check depends only on the node and the matcher, so a
                        // mismatch ends the sequence during the first Stat iteration, before
                        // anything is yielded.
                        if (SfStat.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                            SemicolonPropMatch = SemicolonPropMatcher.Matcher.MultiMatchAtom(SfStat.Semicolon.Value, lastResult, ctxt);
                        else if (!SfStat.Semicolon.HasValue && SemicolonPropMatcher.Specified == false)
                            SemicolonPropMatch = MatchResult.SingleElementSequence(lastResult);
                        else
                            yield break;

                        foreach (IMatchResult SemicolonResult in SemicolonPropMatch)
                        {
                            lastResult = SemicolonResult;
                            yield return lastResult;
                        }
                        #endregion
                    }
                    #endregion
                }
            }
            #endregion
            
            #region GenerateMatchinePattern
            /// <summary>
            /// Writes (SfStat _: ((@`_.Stat` :S)&amp;(@`_.Semicolon` :M))), with M written by the
            /// OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfStat _");
                builder.Append(": (");// _: is an Immutibale marker assignment (not a sub-match assignment)

                #region Stat
                builder.Append("(");
                builder.Append("@`_.Stat` :");
                StatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                #endregion

                builder.Append("&");

                #region Semicolon
                builder.Append("(");
                builder.Append("@`_.Semicolon` :");
                SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                #endregion

                builder.Append(")");
                builder.Append(")");// _: is an Immutibale marker assignment
            }
            #endregion
            
        }

        
        /// <summary>
        /// Checks if SfSystemFunctionCallMatcher is the equivalent to SfSystemFunctionCall
        /// </summary>
        public class SfSystemFunctionCallMatcher : BaseTypeMatcher
        {
            #region Matcher References
            #region Function
            /// <summary>
            /// Function is an atom and ArgumentList a compound; both are required.
            /// </summary>
            private IMatcher FunctionPropMatcher;
            #endregion

            #region ArgumentList
            private IMatcher ArgumentListPropMatcher;
            #endregion
            #endregion
            
            public SfSystemFunctionCallMatcher(IMatcher FunctionPropMatcher,IMatcher ArgumentListPropMatcher)
            {
                this.FunctionPropMatcher = FunctionPropMatcher;
                this.ArgumentListPropMatcher = ArgumentListPropMatcher;
            }
            
            #region Match
            /// <summary>
            /// Function is checked before ArgumentList, and the success result combines them in
            /// that order onto a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                /* 1. If the given construct is of SFSYSTEMFUNCTIONCALL type */
                if (compound is SfSystemFunctionCall SfSystemFunctionCall)
                {
                    IMatchResult compoundResult = new MatchResult(true);

                    #region Function
                    IMatchResult FunctionResult = FunctionPropMatcher.MatchAtom(SfSystemFunctionCall.Function);
                    if (!FunctionResult.Success) return FunctionResult;
                    #endregion

                    #region ArgumentList
                    IMatchResult ArgumentListResult = ArgumentListPropMatcher.MatchCompound(SfSystemFunctionCall.ArgumentList);
                    if (!ArgumentListResult.Success) return ArgumentListResult;
                    #endregion

                    /* * * * * * * * * *\
                    | All Props Matched |
                    \* * * * * * * * * */
                    return compoundResult.Combine(FunctionResult).Combine(ArgumentListResult);
                }
                return MatchResult.Fail;
            }
            #endregion
            
            #region MultiMatchCompound
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult lastResult = currBs;
                /* 1. If the given construct is of SFSYSTEMFUNCTIONCALL type */
                if (compound is SfSystemFunctionCall SfSystemFunctionCall)
                {
                    #region Function
                    // The outer loop runs over Function atom matches. For each one, every
                    // ArgumentList match built on it is yielded, giving all combinations in
                    // Function-major order.
                    foreach (IMatchResult FunctionResult in FunctionPropMatcher.MultiMatchAtom(SfSystemFunctionCall.Function, lastResult, ctxt))
                    {
                        lastResult = FunctionResult;
                        #region ArgumentList
                        foreach (IMatchResult ArgumentListResult in ArgumentListPropMatcher.MultiMatchCompound(SfSystemFunctionCall.ArgumentList, lastResult, ctxt))
                        {
                            lastResult = ArgumentListResult;
                            yield return lastResult;
                        }
                        #endregion
                    }
                    #endregion
                }
            }
            #endregion
            
            #region GenerateMatchinePattern
            /// <summary>
            /// Writes (SfSystemFunctionCall _: ((@`_.Function` :F)&amp;(@`_.ArgumentList` :A))) for
            /// sub-patterns F and A.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfSystemFunctionCall _");
                builder.Append(": (");// _: is an Immutibale marker assignment (not a sub-match assignment)

                #region Function
                builder.Append("(");
                builder.Append("@`_.Function` :");
                FunctionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                #endregion

                builder.Append("&");

                #region ArgumentList
                builder.Append("(");
                builder.Append("@`_.ArgumentList` :");
                ArgumentListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                #endregion

                builder.Append(")");
                builder.Append(")");// _: is an Immutibale marker assignment
            }
            #endregion
            
        }
    }
}

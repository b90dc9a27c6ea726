/*
 * Tests SQL syntax-tree nodes against patterns, one nested matcher class per node type. Each
 * matcher checks the node's runtime type, then hands each property to a sub-matcher, in
 * declaration order. Match returns one result: it starts from success, folds in each property's
 * result, and stops at the first failure. MultiMatchCompound takes the caller's binding state,
 * threads it through the property matchers lazily, and yields every result the nested sequences
 * produce. GenerateMatchinePattern writes the same structure as pattern text. Node types without
 * properties match on type alone and pass the incoming binding through unchanged.
 */
namespace Miberia.AnsiSql.AST.AMG;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

using Zenletia.Common.Tools.Matching;

using Zenletia.Common.AST;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class SqlNotNullClauseMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Succeeds only for a SqlNotNullClause whose optional Not token agrees with
        /// NotPropMatcher. If both are present, the token itself must match; if both are absent,
        /// the match succeeds; any other pairing fails. So an unspecified matcher requires the
        /// token to be absent rather than accepting anything.
        /// </summary>
        public override IMatchResult Match (ICompound compound)
        {
            IMatchResult matchResult;
            if (compound is SqlNotNullClause sqlNotNullClause)
            {
                IMatchResult subResult;
                // Seeded with success so each property result can be folded in with Combine; the
                // final result carries whatever every sub-match contributed.
                matchResult = new MatchResult (true);
                if (sqlNotNullClause.Not.HasValue && NotPropMatcher.Specified)
                {
                    subResult = NotPropMatcher.Matcher.MatchAtom (sqlNotNullClause.Not.Value);
                }
                else if (!sqlNotNullClause.Not.HasValue && !NotPropMatcher.Specified)
                {
                    subResult = new MatchResult (true);
                }
                else
                {
                    subResult = MatchResult.Fail;
                }
                // The failing sub-result itself is returned rather than MatchResult.Fail, so the
                // caller sees whatever failure the sub-matcher reported.
                if (!subResult.Success)
                {
                    return subResult;
                }
                matchResult = matchResult.Combine (subResult);
            }
            else
            {
                // Any other node type fails here, and so does a null compound, because an
                // is-pattern test is false for null.
                matchResult = MatchResult.Fail;
            }
            return matchResult;
        }

        /// <summary>
        /// Lazy form of Match, starting from the binding state currBs. A wrong node type or an
        /// option presence mismatch yields nothing. Two absent sides yield currBs once. Otherwise
        /// every binding the Not matcher produces is yielded in turn.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // resultTmp holds the state each stage passes to the next, beginning with the caller's
            // currBs.
            var resultTmp = currBs;
            if (compound is SqlNotNullClause sqlNotNullClause)
            {
                IEnumerable<IMatchResult> subResults;
                if (sqlNotNullClause.Not.HasValue && NotPropMatcher.Specified)
                {
                    subResults = NotPropMatcher.Matcher.MultiMatchAtom (sqlNotNullClause.Not.Value, resultTmp, ctxt);
                }
                else if (!sqlNotNullClause.Not.HasValue && !NotPropMatcher.Specified)
                {
                    // Wraps the unchanged binding so the loop below handles the absent case like a
                    // one-result match.
                    subResults = MatchResult.SingleElementSequence (resultTmp);
                }
                else
                {
                    // A presence mismatch ends the sequence with no results, which is how the
                    // multi-match form reports failure.
                    yield break;
                }
                foreach (var subResult in subResults)
                {
                    // With a single property, each binding from the sub-matcher is also what the
                    // caller receives.
                    resultTmp = subResult;
                    yield return resultTmp;
                }
            }
        }
        /// <summary>
        /// For a NotPropMatcher that writes P, the text is (SqlNotNullClause _: ((@`_.Not` :P))).
        /// The three closing parentheses balance the three opened before the sub-pattern.
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append ("(");
            builder.Append ("SqlNotNullClause _");
            builder.Append (": (");
            builder.Append ("(");
            builder.Append ("@`_.Not` :");
            this.NotPropMatcher.GenerateMatchinePattern (builder);
            builder.Append (")");
            builder.Append (")");
            builder.Append (")");
        }
    }
    /// <summary>
    /// Matches a SqlNullCallClause by its choice property ReturnsNullOrCalled, whose Kind selects
    /// either Value1, matched as a compound, or Value2, matched as an atom. ExcludeFromCodeCoverage
    /// keeps the class out of coverage measurements.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SqlNullCallClauseMatcher (Zenletia.Common.Tools.Matching.ChoiceMatcher ReturnsNullOrCalledPropMatcher) : BaseTypeMatcher ()
    {
        public override IMatchResult Match (ICompound compound)
        {
            IMatchResult matchResult;
            if (compound is SqlNullCallClause sqlNullCallClause)
            {
                IMatchResult subResult;
                matchResult = new MatchResult (true);
                // The node's Kind must equal the matcher's Kind before any value is compared, so a
                // node holding one alternative never matches a pattern set up for the other.
                if (sqlNullCallClause.ReturnsNullOrCalled.Kind == ReturnsNullOrCalledPropMatcher.Kind)
                {
                    // Kind is compared as an integer: 1 routes to Value1 through MatchCompound, 2
                    // routes to Value2 through MatchAtom, and any other Kind fails even though
                    // both Kinds agreed.
                    if ((int)sqlNullCallClause.ReturnsNullOrCalled.Kind == 1)
                    {
                        subResult = ReturnsNullOrCalledPropMatcher.Matcher.MatchCompound (sqlNullCallClause.ReturnsNullOrCalled.Value1);
                    }
                    else if ((int)sqlNullCallClause.ReturnsNullOrCalled.Kind == 2)
                    {
                        subResult = ReturnsNullOrCalledPropMatcher.Matcher.MatchAtom (sqlNullCallClause.ReturnsNullOrCalled.Value2);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                }
                else
                {
                    subResult = MatchResult.Fail;
                }
                // Only one sub-match runs, so its failure is returned directly and its success is
                // the only thing combined into the seed.
                if (!subResult.Success)
                {
                    return subResult;
                }
                matchResult = matchResult.Combine (subResult);
            }
            else
            {
                matchResult = MatchResult.Fail;
            }
            return matchResult;
        }

        /// <summary>
        /// Same Kind dispatch as Match, but lazy. A Kind mismatch or an unrecognised Kind yields
        /// nothing; otherwise each binding the chosen sub-matcher builds from currBs is yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var resultTmp = currBs;
            if (compound is SqlNullCallClause sqlNullCallClause)
            {
                if (sqlNullCallClause.ReturnsNullOrCalled.Kind == ReturnsNullOrCalledPropMatcher.Kind)
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> subResults;
                    if ((int)sqlNullCallClause.ReturnsNullOrCalled.Kind == 1)
                    {
                        subResults = ReturnsNullOrCalledPropMatcher.Matcher.MultiMatchCompound (sqlNullCallClause.ReturnsNullOrCalled.Value1, resultTmp, ctxt);
                    }
                    else if ((int)sqlNullCallClause.ReturnsNullOrCalled.Kind == 2)
                    {
                        subResults = ReturnsNullOrCalledPropMatcher.Matcher.MultiMatchAtom (sqlNullCallClause.ReturnsNullOrCalled.Value2, resultTmp, ctxt);
                    }
                    else
                    {
                        // An unrecognised Kind ends the sequence empty, mirroring the failure
                        // Match returns for the same node.
                        yield break;
                    }
                    foreach (var subResult in subResults)
                    {
                        resultTmp = subResult;
                        yield return resultTmp;
                    }
                }
            }
        }
        /// <summary>
        /// Names the choice property, and ReturnsNullOrCalledPropMatcher writes its own alternative
        /// inside the parentheses, giving (SqlNullCallClause _: ((@`_.ReturnsNullOrCalled` :P))).
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append ("(");
            builder.Append ("SqlNullCallClause _");
            builder.Append (": (");
            builder.Append ("(");
            builder.Append ("@`_.ReturnsNullOrCalled` :");
            ReturnsNullOrCalledPropMatcher.GenerateMatchinePattern (builder);
            builder.Append (")");
            builder.Append (")");
            builder.Append (")");
        }
    }
    /// <summary>
    /// Matches a SqlNullsFirstLast by its single NullDirec atom. NullDirec is read directly, with
    /// no presence test as used for the optional properties elsewhere.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SqlNullsFirstLastMatcher (IMatcher NullDirecPropMatcher) : BaseTypeMatcher ()
    {
        public override IMatchResult Match (ICompound compound)
        {
            IMatchResult matchResult;
            if (compound is SqlNullsFirstLast sqlNullsFirstLast)
            {
                IMatchResult subResult;
                matchResult = new MatchResult (true);
                // NullDirec is an atom, so MatchAtom is used instead of MatchCompound.
                subResult = NullDirecPropMatcher.MatchAtom (sqlNullsFirstLast.NullDirec);
                if (!subResult.Success)
                {
                    return subResult;
                }
                matchResult = matchResult.Combine (subResult);
            }
            else
            {
                matchResult = MatchResult.Fail;
            }
            return matchResult;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var resultTmp = currBs;
            if (compound is SqlNullsFirstLast sqlNullsFirstLast)
            {
                // Every binding the NullDirec matcher yields from currBs is passed straight out;
                // if it yields none, this method yields none.
                foreach (var subResult in NullDirecPropMatcher.MultiMatchAtom (sqlNullsFirstLast.NullDirec, resultTmp, ctxt))
                {
                    resultTmp = subResult;
                    yield return resultTmp;
                }
            }
        }
        /// <summary>
        /// For a NullDirecPropMatcher that writes P, the text is (SqlNullsFirstLast _:
        /// ((@`_.NullDirec` :P))).
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append ("(");
            builder.Append ("SqlNullsFirstLast _");
            builder.Append (": (");
            builder.Append ("(");
            builder.Append ("@`_.NullDirec` :");
            NullDirecPropMatcher.GenerateMatchinePattern (builder);
            builder.Append (")");
            builder.Append (")");
            builder.Append (")");
        }
    }
    /// <summary>
    /// Type-only matcher: a SqlNullStatement has nothing compared here, so its type alone decides
    /// the match.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SqlNullStatementMatcher (): BaseTypeMatcher ()
    {
        public override IMatchResult Match (ICompound compound)
        {
            IMatchResult matchResult;
            if (compound is SqlNullStatement sqlNullStatement)
            {
                // No sub-matchers run, so this success is the final result.
                matchResult = new MatchResult (true);
            }
            else
            {
                matchResult = MatchResult.Fail;
            }
            return matchResult;
        }

        /// <summary>
        /// Yields currBs unchanged exactly once for a SqlNullStatement and nothing otherwise, so it
        /// adds no bindings.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var resultTmp = currBs;
            if (compound is SqlNullStatement sqlNullStatement)
            {
                yield return resultTmp;
            }
            else
            {
                yield break;
            }
        }
        /// <summary>
        /// With no properties, the pattern is just the type and its placeholder: (SqlNullStatement
        /// _).
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append ("(");
            builder.Append ("SqlNullStatement _");
            builder.Append (")");
        }
    }
    /// <summary>
    /// Type-only matcher for SqlNullStrictClause: any instance matches and none of its contents are
    /// read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SqlNullStrictClauseMatcher (): BaseTypeMatcher ()
    {
        public override IMatchResult Match (ICompound compound)
        {
            IMatchResult matchResult;
            if (compound is SqlNullStrictClause sqlNullStrictClause)
            {
                matchResult = new MatchResult (true);
            }
            else
            {
                matchResult = MatchResult.Fail;
            }
            return matchResult;
        }

        /// <summary>
        /// Passes currBs through once on a type match, so a pattern using this matcher neither adds
        /// nor changes bindings.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var resultTmp = currBs;
            if (compound is SqlNullStrictClause sqlNullStrictClause)
            {
                yield return resultTmp;
            }
            else
            {
                yield break;
            }
        }
        /// <summary>
        /// Writes (SqlNullStrictClause _), with no property section.
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append ("(");
            builder.Append ("SqlNullStrictClause _");
            builder.Append (")");
        }
    }
    /// <summary>
    /// Type-only matcher for SqlNullTreatment. Because the test is an is-pattern, instances of any
    /// type derived from SqlNullTreatment match too.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SqlNullTreatmentMatcher (): BaseTypeMatcher ()
    {
        public override IMatchResult Match (ICompound compound)
        {
            IMatchResult matchResult;
            if (compound is SqlNullTreatment sqlNullTreatment)
            {
                matchResult = new MatchResult (true);
            }
            else
            {
                matchResult = MatchResult.Fail;
            }
            return matchResult;
        }

        /// <summary>
        /// Gives one result, currBs, for a matching node, and an empty sequence for any other node.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var resultTmp = currBs;
            if (compound is SqlNullTreatment sqlNullTreatment)
            {
                yield return resultTmp;
            }
            else
            {
                yield break;
            }
        }
        /// <summary>
        /// Writes (SqlNullTreatment _).
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append ("(");
            builder.Append ("SqlNullTreatment _");
            builder.Append (")");
        }
    }
    /// <summary>
    /// Type-only matcher for SqlRespectNulls; the node's contents are never read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SqlRespectNullsMatcher (): BaseTypeMatcher ()
    {
        public override IMatchResult Match (ICompound compound)
        {
            IMatchResult matchResult;
            if (compound is SqlRespectNulls sqlRespectNulls)
            {
                matchResult = new MatchResult (true);
            }
            else
            {
                matchResult = MatchResult.Fail;
            }
            return matchResult;
        }

        /// <summary>
        /// Yields the caller's binding once on a type match and nothing otherwise.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var resultTmp = currBs;
            if (compound is SqlRespectNulls sqlRespectNulls)
            {
                yield return resultTmp;
            }
            else
            {
                yield break;
            }
        }
        /// <summary>
        /// Writes (SqlRespectNulls _).
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append ("(");
            builder.Append ("SqlRespectNulls _");
            builder.Append (")");
        }
    }
    /// <summary>
    /// Type-only matcher for SqlIgnoreNulls, built like the other property-less matchers in this
    /// class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SqlIgnoreNullsMatcher (): BaseTypeMatcher ()
    {
        public override IMatchResult Match (ICompound compound)
        {
            IMatchResult matchResult;
            if (compound is SqlIgnoreNulls sqlIgnoreNulls)
            {
                matchResult = new MatchResult (true);
            }
            else
            {
                matchResult = MatchResult.Fail;
            }
            return matchResult;
        }

        /// <summary>
        /// Yields currBs once for a SqlIgnoreNulls and an empty sequence for anything else.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var resultTmp = currBs;
            if (compound is SqlIgnoreNulls sqlIgnoreNulls)
            {
                yield return resultTmp;
            }
            else
            {
                yield break;
            }
        }
        /// <summary>
        /// Writes (SqlIgnoreNulls _).
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append ("(");
            builder.Append ("SqlIgnoreNulls _");
            builder.Append (")");
        }
    }
    /// <summary>
    /// Matches a SqlOfColumns on three properties in order: an optional Lpar token, the ColumnNames
    /// sequence of SqlName, and an optional Rpar token. Both parenthesis options follow the same
    /// pairing rule: present with a specified matcher is compared, absent with an unspecified one
    /// succeeds, and any other pairing fails.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SqlOfColumnsMatcher (Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlName> ColumnNamesPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher) : BaseTypeMatcher ()
    {
        public override IMatchResult Match (ICompound compound)
        {
            IMatchResult matchResult;
            if (compound is SqlOfColumns sqlOfColumns)
            {
                IMatchResult subResult;
                matchResult = new MatchResult (true);
                // Lpar is checked first, so a mismatch here returns before ColumnNames is
                // examined.
                if (sqlOfColumns.Lpar.HasValue && LparPropMatcher.Specified)
                {
                    subResult = LparPropMatcher.Matcher.MatchAtom (sqlOfColumns.Lpar.Value);
                }
                else if (!sqlOfColumns.Lpar.HasValue && !LparPropMatcher.Specified)
                {
                    subResult = new MatchResult (true);
                }
                else
                {
                    subResult = MatchResult.Fail;
                }
                if (!subResult.Success)
                {
                    return subResult;
                }
                matchResult = matchResult.Combine (subResult);
                // The sequence matcher is asked to match ColumnNames starting at position 0.
                subResult = ColumnNamesPropMatcher.Match (0, sqlOfColumns.ColumnNames);
                if (!subResult.Success)
                {
                    return subResult;
                }
                matchResult = matchResult.Combine (subResult);
                // Rpar is tested only after the column names succeed, so a failure here returns
                // the Rpar sub-result.
                if (sqlOfColumns.Rpar.HasValue && RparPropMatcher.Specified)
                {
                    subResult = RparPropMatcher.Matcher.MatchAtom (sqlOfColumns.Rpar.Value);
                }
                else if (!sqlOfColumns.Rpar.HasValue && !RparPropMatcher.Specified)
                {
                    subResult = new MatchResult (true);
                }
                else
                {
                    subResult = MatchResult.Fail;
                }
                if (!subResult.Success)
                {
                    return subResult;
                }
                matchResult = matchResult.Combine (subResult);
            }
            else
            {
                matchResult = MatchResult.Fail;
            }
            return matchResult;
        }

        /// <summary>
        /// Nests three levels: each Lpar binding, then every ColumnNames binding built on it, then
        /// every Rpar binding built on each of those; only the innermost results are yielded.
        /// Example: one Lpar binding, two ColumnNames bindings and one Rpar binding for each gives
        /// two results, in ColumnNames order.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var resultTmp = currBs;
            if (compound is SqlOfColumns sqlOfColumns)
            {
                IEnumerable<IMatchResult> subResults;
                if (sqlOfColumns.Lpar.HasValue && LparPropMatcher.Specified)
                {
                    subResults = LparPropMatcher.Matcher.MultiMatchAtom (sqlOfColumns.Lpar.Value, resultTmp, ctxt);
                }
                else if (!sqlOfColumns.Lpar.HasValue && !LparPropMatcher.Specified)
                {
                    subResults = MatchResult.SingleElementSequence (resultTmp);
                }
                else
                {
                    yield break;
                }
                foreach (var subResult in subResults)
                {
                    resultTmp = subResult;
                    // MultiMatch receives resultTmp once, when this foreach begins, so reassigning
                    // resultTmp inside the loop does not change the state the column sequence is
                    // matched from.
                    foreach (var subResult2 in ColumnNamesPropMatcher.MultiMatch (0, sqlOfColumns.ColumnNames, resultTmp, ctxt))
                    {
                        resultTmp = subResult2;
                        System.Collections.Generic.IEnumerable<IMatchResult> subResults3;
                        // The Rpar presence test depends only on the node and the matcher, not on
                        // the binding, so the same branch is taken in every iteration.
                        if (sqlOfColumns.Rpar.HasValue && RparPropMatcher.Specified)
                        {
                            subResults3 = RparPropMatcher.Matcher.MultiMatchAtom (sqlOfColumns.Rpar.Value, resultTmp, ctxt);
                        }
                        else if (!sqlOfColumns.Rpar.HasValue && !RparPropMatcher.Specified)
                        {
                            subResults3 = MatchResult.SingleElementSequence (resultTmp);
                        }
                        else
                        {
                            // yield break leaves the whole iterator, not just this loop. Because
                            // this mismatch would recur for every column binding, it stops on the
                            // first one and no result could have been produced.
                            yield break;
                        }
                        foreach (var subResult3 in subResults3)
                        {
                            resultTmp = subResult3;
                            yield return resultTmp;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Joins the three property patterns with &amp; in the order Match checks them. For
        /// sub-patterns L, C and R the text is (SqlOfColumns _: ((@`_.Lpar`
        /// :L)&amp;(@`_.ColumnNames` :C)&amp;(@`_.Rpar` :R))).
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append ("(");
            builder.Append ("SqlOfColumns _");
            builder.Append (": (");
            builder.Append ("(");
            builder.Append ("@`_.Lpar` :");
            LparPropMatcher.GenerateMatchinePattern (builder);
            builder.Append (")");
            builder.Append ("&");
            builder.Append ("(");
            builder.Append ("@`_.ColumnNames` :");
            ColumnNamesPropMatcher.GenerateMatchinePattern (builder);
            builder.Append (")");
            builder.Append ("&");
            builder.Append ("(");
            builder.Append ("@`_.Rpar` :");
            RparPropMatcher.GenerateMatchinePattern (builder);
            builder.Append (")");
            builder.Append (")");
            builder.Append (")");
        }
    }
    /// <summary>
    /// Type-only matcher for SqlOrReplace; the node matches by its type alone.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SqlOrReplaceMatcher (): BaseTypeMatcher ()
    {
        public override IMatchResult Match (ICompound compound)
        {
            IMatchResult matchResult;
            if (compound is SqlOrReplace sqlOrReplace)
            {
                matchResult = new MatchResult (true);
            }
            else
            {
                matchResult = MatchResult.Fail;
            }
            return matchResult;
        }

        /// <summary>
        /// Yields currBs once for a SqlOrReplace and nothing otherwise.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var resultTmp = currBs;
            if (compound is SqlOrReplace sqlOrReplace)
            {
                yield return resultTmp;
            }
            else
            {
                yield break;
            }
        }
        /// <summary>
        /// Writes (SqlOrReplace _).
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append ("(");
            builder.Append ("SqlOrReplace _");
            builder.Append (")");
        }
    }
    /// <summary>
    /// Matches a SqlOverrideClause by its UserSystemKeyword atom, which is read without a presence
    /// test.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SqlOverrideClauseMatcher (IMatcher UserSystemKeywordPropMatcher) : BaseTypeMatcher ()
    {
        public override IMatchResult Match (ICompound compound)
        {
            IMatchResult matchResult;
            if (compound is SqlOverrideClause sqlOverrideClause)
            {
                IMatchResult subResult;
                matchResult = new MatchResult (true);
                // The keyword is an atom, so it goes through MatchAtom, and its result alone
                // decides the match.
                subResult = UserSystemKeywordPropMatcher.MatchAtom (sqlOverrideClause.UserSystemKeyword);
                if (!subResult.Success)
                {
                    return subResult;
                }
                matchResult = matchResult.Combine (subResult);
            }
            else
            {
                matchResult = MatchResult.Fail;
            }
            return matchResult;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var resultTmp = currBs;
            if (compound is SqlOverrideClause sqlOverrideClause)
            {
                // Each binding the keyword matcher builds from currBs is yielded as it comes, so
                // this sequence is exactly that matcher's sequence.
                foreach (var subResult in UserSystemKeywordPropMatcher.MultiMatchAtom (sqlOverrideClause.UserSystemKeyword, resultTmp, ctxt))
                {
                    resultTmp = subResult;
                    yield return resultTmp;
                }
            }
        }
        /// <summary>
        /// For a UserSystemKeywordPropMatcher that writes P, the text is (SqlOverrideClause _:
        /// ((@`_.UserSystemKeyword` :P))).
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append ("(");
            builder.Append ("SqlOverrideClause _");
            builder.Append (": (");
            builder.Append ("(");
            builder.Append ("@`_.UserSystemKeyword` :");
            UserSystemKeywordPropMatcher.GenerateMatchinePattern (builder);
            builder.Append (")");
            builder.Append (")");
            builder.Append (")");
        }
    }
    [ExcludeFromCodeCoverage]
    public partial class SqlParameterDeclarationValueMatcher (Zenletia.Common.Tools.Matching.OptionMatcher ParameterModePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ColumnTypePropMatcher) : BaseTypeMatcher ()
    {
        /// <summary>
        /// Checks a SqlParameterDeclarationValue in three steps: the optional ParameterMode, the
        /// optional Name, then the required ColumnType. Both options hold compound values, so their
        /// matchers are called through MatchCompound.
        /// </summary>
        public override IMatchResult Match (ICompound compound)
        {
            IMatchResult matchResult;
            if (compound is SqlParameterDeclarationValue sqlParameterDeclarationValue)
            {
                IMatchResult subResult;
                matchResult = new MatchResult (true);
                // Example: a parameter declared without a mode, against a pattern whose
                // ParameterModePropMatcher is unspecified, takes the middle branch and succeeds.
                // The same parameter against a specified mode matcher takes the last branch and
                // fails before Name is examined.
                if (sqlParameterDeclarationValue.ParameterMode.HasValue && ParameterModePropMatcher.Specified)
                {
                    subResult = ParameterModePropMatcher.Matcher.MatchCompound (sqlParameterDeclarationValue.ParameterMode.Value);
                }
                else if (!sqlParameterDeclarationValue.ParameterMode.HasValue && !ParameterModePropMatcher.Specified)
                {
                    subResult = new MatchResult (true);
                }
                else
                {
                    subResult = MatchResult.Fail;
                }
                if (!subResult.Success)
                {
                    return subResult;
                }
                matchResult = matchResult.Combine (subResult);
                // Name uses the same presence pairing as ParameterMode and is reached only when
                // the mode check has succeeded.
                if (sqlParameterDeclarationValue.Name.HasValue && NamePropMatcher.Specified)
                {
                    subResult = NamePropMatcher.Matcher.MatchCompound (sqlParameterDeclarationValue.Name.Value);
                }
                else if (!sqlParameterDeclarationValue.Name.HasValue && !NamePropMatcher.Specified)
                {
                    subResult = new MatchResult (true);
                }
                else
                {
                    subResult = MatchResult.Fail;
                }
                if (!subResult.Success)
                {
                    return subResult;
                }
                matchResult = matchResult.Combine (subResult);
                // ColumnType is not optional, so it is matched directly. It is the last check, and
                // its success completes the combined result.
                subResult = ColumnTypePropMatcher.MatchCompound (sqlParameterDeclarationValue.ColumnType);
                if (!subResult.Success)
                {
                    return subResult;
                }
                matchResult = matchResult.Combine (subResult);
            }
            else
            {
                matchResult = MatchResult.Fail;
            }
            return matchResult;
        }

        /// <summary>
        /// Threads currBs through ParameterMode, then Name, then ColumnType, and yields one result
        /// per complete path through the three nested sequences. A presence mismatch on either
        /// option yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var resultTmp = currBs;
            if (compound is SqlParameterDeclarationValue sqlParameterDeclarationValue)
            {
                IEnumerable<IMatchResult> subResults;
                if (sqlParameterDeclarationValue.ParameterMode.HasValue && ParameterModePropMatcher.Specified)
                {
                    subResults = ParameterModePropMatcher.Matcher.MultiMatchCompound (sqlParameterDeclarationValue.ParameterMode.Value, resultTmp, ctxt);
                }
                else if (!sqlParameterDeclarationValue.ParameterMode.HasValue && !ParameterModePropMatcher.Specified)
                {
                    subResults = MatchResult.SingleElementSequence (resultTmp);
                }
                else
                {
                    // A ParameterMode presence mismatch ends the sequence before any Name or
                    // ColumnType matching starts.
                    yield break;
                }
                foreach (var subResult in subResults)
                {
                    resultTmp = subResult;
                    System.Collections.Generic.IEnumerable<IMatchResult> subResults2;
                    if (sqlParameterDeclarationValue.Name.HasValue && NamePropMatcher.Specified)
                    {
                        subResults2 = NamePropMatcher.Matcher.MultiMatchCompound (sqlParameterDeclarationValue.Name.Value, resultTmp, ctxt);
                    }
                    else if (!sqlParameterDeclarationValue.Name.HasValue && !NamePropMatcher.Specified)
                    {
                        subResults2 = MatchResult.SingleElementSequence (resultTmp);
                    }
                    else
                    {
                        // This ends the whole iterator. The Name presence test does not depend on
                        // the binding, so it would fail for every ParameterMode binding, and
                        // nothing is lost by stopping.
                        yield break;
                    }
                    foreach (var subResult2 in subResults2)
                    {
                        resultTmp = subResult2;
                        // Each Name binding seeds the ColumnType matcher, and only its results
                        // reach the caller. If ColumnType yields nothing for one binding, that
                        // path contributes no results and the loops move on.
                        foreach (var subResult3 in ColumnTypePropMatcher.MultiMatchCompound (sqlParameterDeclarationValue.ColumnType, resultTmp, ctxt))
                        {
                            resultTmp = subResult3;
                            yield return resultTmp;
                        }
                    }
                }
            }
        }
    }
}

// The matcher classes that ASTMatcherFactory creates but that no file of the first commit declares (and the
// missing halves - fields, constructor, Match, MultiMatchCompound, GenerateMatchinePattern - of partial
// matcher classes whose other half is here). Written from their callers: each takes the member matchers of
// its factory method, in order, and matches the node's members of the same names the way the generated
// matchers beside it do (generated with the AMG tool, as 056's MatcherProcessor.Restored.cs).
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>Matches SfCharacterSubstringFunctionExpr nodes: the node's type, then BaseExpr, StartExpr, CommaLengthExpr.</summary>
        public partial class SfCharacterSubstringFunctionExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// BaseExprPropMatcher and StartExprPropMatcher are plain IMatcher fields because the
            /// node's BaseExpr and StartExpr are matched unconditionally: Match applies them with
            /// MatchCompound, and MultiMatchCompound applies them with MultiMatchCompound.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher BaseExprPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher StartExprPropMatcher;
            /// <summary>
            /// CommaLengthExpr is an optional member of the node, so its matcher is an
            /// OptionMatcher. Specified says whether the pattern expects the member to be present.
            /// Matcher is the inner matcher, and it runs only when both the node value and the
            /// pattern are present.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher CommaLengthExprPropMatcher;

            /// <summary>
            /// Arguments are stored by position, in the order the node's members are later matched.
            /// The first two parameters share a type, so swapping them at a call site still
            /// compiles but applies the start pattern to BaseExpr.
            /// </summary>
            public SfCharacterSubstringFunctionExprMatcher(global::Zenletia.Common.Tools.Matching.IMatcher BaseExprPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher StartExprPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CommaLengthExprPropMatcher)
            {
                this.BaseExprPropMatcher = BaseExprPropMatcher;
                this.StartExprPropMatcher = StartExprPropMatcher;
                this.CommaLengthExprPropMatcher = CommaLengthExprPropMatcher;
            }

            /// <summary>
            /// Single-answer match: returns the first failing member result unchanged, or one
            /// success built by combining the results of BaseExpr, StartExpr and CommaLengthExpr in
            /// that order.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A node of any other type fails at once, before any member matcher runs. A null
                // compound also fails here, because a type pattern never matches null.
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfCharacterSubstringFunctionExpr typedCompound)
                    return MatchResult.Fail;
                // ret starts as a bare success so that each member result has something to be
                // combined into. For a node type with no members, this bare success is the whole
                // result.
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = BaseExprPropMatcher.MatchCompound(typedCompound.BaseExpr);
                // Returning subres instead of MatchResult.Fail hands the caller the member's own
                // failure result. Later members are not tried.
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = StartExprPropMatcher.MatchCompound(typedCompound.StartExpr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // Optional member rule, four cases. Value present and pattern Specified runs the
                // inner matcher on Value. Both absent is a plain success. Present but unspecified
                // fails, and so does absent but specified. So for a node with no CommaLengthExpr,
                // a pattern whose CommaLengthExprPropMatcher is Specified fails, while one that is
                // not Specified succeeds.
                if (typedCompound.CommaLengthExpr.HasValue && CommaLengthExprPropMatcher.Specified)
                    subres = CommaLengthExprPropMatcher.Matcher.MatchCompound(typedCompound.CommaLengthExpr.Value);
                else if (!typedCompound.CommaLengthExpr.HasValue && !CommaLengthExprPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            /// <summary>
            /// Multi-answer match: yields every way the three member matchers can succeed in turn,
            /// each stage starting from a binding set the previous stage produced. The method is an
            /// iterator, so nothing runs until the result is enumerated, not even the type check.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // For another node type the sequence is empty, which callers see as no match.
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfCharacterSubstringFunctionExpr typedCompound)
                    yield break;
                // The pipeline starts from the single binding set the caller passes in, so
                // matching this node extends currBs instead of starting from nothing.
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // Each SelectMany feeds every binding set produced so far through the next
                // member's matcher. A member with no answers for a set drops that branch. If
                // BaseExpr yields two sets and StartExpr yields one for each, results2 holds two.
                var results1 = results0.SelectMany(bs => BaseExprPropMatcher.MultiMatchCompound(typedCompound.BaseExpr, bs, ctxt));
                var results2 = results1.SelectMany(bs => StartExprPropMatcher.MultiMatchCompound(typedCompound.StartExpr, bs, ctxt));
                // The same four-case optional rule as in Match, written as nested conditionals.
                // The matched case continues with the inner matcher. The both-absent case passes
                // bs through unchanged. A mismatch yields EmptyEnumerable, which ends that branch.
                var results3 = results2.SelectMany(bs => typedCompound.CommaLengthExpr.HasValue && CommaLengthExprPropMatcher.Specified ? CommaLengthExprPropMatcher.Matcher.MultiMatchCompound(typedCompound.CommaLengthExpr.Value, bs, ctxt) : !typedCompound.CommaLengthExpr.HasValue && !CommaLengthExprPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                // Results are yielded as they are produced, so a caller that stops after the first
                // answer never computes the rest.
                foreach (var result in results3)
                    yield return result;
            }

            /// <summary>
            /// Writes this matcher as pattern text. The text is the type name with the placeholder
            /// `_`, then one parenthesised group per member, joined with `&amp;` and in the order
            /// Match uses. Each member matcher writes its own inner text into its group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // `_` stands for the matched node in the text. The member paths written below
                // refer to that same `_`, as `_.BaseExpr` and so on.
                builder.Append("SfCharacterSubstringFunctionExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BaseExpr` :");
                this.BaseExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // `&` goes only between member groups, never after the last one. Adding a member
                // therefore means adding both a separator and a group.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StartExpr` :");
                this.StartExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CommaLengthExpr` :");
                // The OptionMatcher writes its own text here whether or not it is Specified. This
                // method adds nothing of its own to mark the member optional.
                this.CommaLengthExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // This closes the group opened with ": (", and the next line closes the first "(".
                // With inner texts A, B and C the whole output is
                // (SfCharacterSubstringFunctionExpr _: ((@`_.BaseExpr` :A)&(@`_.StartExpr`
                // :B)&(@`_.CommaLengthExpr` :C))).
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SfCommaLengthExpr nodes: the node's type, then LengthExpr.</summary>
        public partial class SfCommaLengthExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The matcher for the node's single member LengthExpr, which is always matched.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher LengthExprPropMatcher;

            /// <summary>
            /// This class has a single parameter, so its argument has no ordering to get wrong.
            /// </summary>
            public SfCommaLengthExprMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LengthExprPropMatcher)
            {
                this.LengthExprPropMatcher = LengthExprPropMatcher;
            }

            /// <summary>
            /// With one member, the result is either LengthExpr's failure returned unchanged or
            /// LengthExpr's result combined into a bare success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfCommaLengthExpr typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LengthExprPropMatcher.MatchCompound(typedCompound.LengthExpr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfCommaLengthExpr typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // A single stage: each binding set the LengthExpr matcher yields from currBs
                // becomes one answer for this node.
                var results1 = results0.SelectMany(bs => LengthExprPropMatcher.MultiMatchCompound(typedCompound.LengthExpr, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            /// <summary>
            /// Output has the shape (SfCommaLengthExpr _: ((@`_.LengthExpr` :X))), where X is
            /// whatever LengthExprPropMatcher writes.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfCommaLengthExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LengthExpr` :");
                this.LengthExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SfEmptyQuery nodes: the node's type, then nothing else.</summary>
        public partial class SfEmptyQueryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// There are no member matchers, so the node type alone decides the match.
            /// </summary>
            public SfEmptyQueryMatcher()
            {
            }

            /// <summary>
            /// Success depends only on the runtime type being SfEmptyQuery. The result carries
            /// nothing from members, since there are none.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfEmptyQuery typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfEmptyQuery typedCompound)
                    yield break;
                // The only answer is currBs itself, passed through unchanged. An SfEmptyQuery
                // gives exactly one result; any other compound gives none.
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            /// <summary>
            /// With no members there is no ": (" part, so the whole output is (SfEmptyQuery _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfEmptyQuery _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SfFetch nodes: the node's type, then ResultOffset, Fetch.</summary>
        public partial class SfFetchMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// ResultOffset is optional on the node and so uses an OptionMatcher. Fetch is always
            /// matched and uses a plain IMatcher.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ResultOffsetPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher FetchPropMatcher;

            /// <summary>
            /// The parameter types differ, so the optional and required matchers cannot be swapped
            /// without a compile error.
            /// </summary>
            public SfFetchMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ResultOffsetPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FetchPropMatcher)
            {
                this.ResultOffsetPropMatcher = ResultOffsetPropMatcher;
                this.FetchPropMatcher = FetchPropMatcher;
            }

            /// <summary>
            /// Members are matched in the order ResultOffset, then Fetch. A presence mismatch on
            /// ResultOffset fails before FetchPropMatcher is ever called.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfFetch typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                // Example: a node with no ResultOffset and an unspecified ResultOffsetPropMatcher
                // passes this step with a bare success, leaving the outcome to Fetch alone.
                if (typedCompound.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified)
                    subres = ResultOffsetPropMatcher.Matcher.MatchCompound(typedCompound.ResultOffset.Value);
                else if (!typedCompound.ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // Fetch is matched only after ResultOffset has succeeded. Its result is combined
                // after the ResultOffset result.
                subres = FetchPropMatcher.MatchCompound(typedCompound.Fetch);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfFetch typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // The optional member is the first stage here. A mismatch yields no binding sets
                // at all, so the Fetch stage gets nothing to extend and FetchPropMatcher is never
                // called.
                var results1 = results0.SelectMany(bs => typedCompound.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified ? ResultOffsetPropMatcher.Matcher.MultiMatchCompound(typedCompound.ResultOffset.Value, bs, ctxt) : !typedCompound.ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => FetchPropMatcher.MultiMatchCompound(typedCompound.Fetch, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            /// <summary>
            /// Writes the ResultOffset group before the Fetch group, the same order Match and
            /// MultiMatchCompound use.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfFetch _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ResultOffset` :");
                this.ResultOffsetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Fetch` :");
                this.FetchPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SfLimit nodes: the node's type, then Count, Offset.</summary>
        public partial class SfLimitMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Count is always matched. Offset is optional, so it uses an OptionMatcher whose
            /// Specified flag must agree with the node's Offset.HasValue.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher CountPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher OffsetPropMatcher;

            public SfLimitMatcher(global::Zenletia.Common.Tools.Matching.IMatcher CountPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OffsetPropMatcher)
            {
                this.CountPropMatcher = CountPropMatcher;
                this.OffsetPropMatcher = OffsetPropMatcher;
            }

            /// <summary>
            /// Count is checked first. If Count fails, the Offset rule is never evaluated.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfLimit typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = CountPropMatcher.MatchCompound(typedCompound.Count);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // If the node has an Offset but the pattern leaves Offset unspecified, this step
                // fails even though Count matched. Presence in the node and in the pattern must
                // agree in both directions.
                if (typedCompound.Offset.HasValue && OffsetPropMatcher.Specified)
                    subres = OffsetPropMatcher.Matcher.MatchCompound(typedCompound.Offset.Value);
                else if (!typedCompound.Offset.HasValue && !OffsetPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfLimit typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => CountPropMatcher.MultiMatchCompound(typedCompound.Count, bs, ctxt));
                // Each binding set that Count yields is carried into the Offset stage. A presence
                // mismatch ends that branch with EmptyEnumerable, so the whole sequence comes out
                // empty.
                var results2 = results1.SelectMany(bs => typedCompound.Offset.HasValue && OffsetPropMatcher.Specified ? OffsetPropMatcher.Matcher.MultiMatchCompound(typedCompound.Offset.Value, bs, ctxt) : !typedCompound.Offset.HasValue && !OffsetPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            /// <summary>
            /// Output has the shape (SfLimit _: ((@`_.Count` :A)&amp;(@`_.Offset` :B))), where B is
            /// written by the OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfLimit _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Count` :");
                this.CountPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Offset` :");
                this.OffsetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SfNestedQuerySyntax nodes: the node's type, then QuerySyntax.</summary>
        public partial class SfNestedQuerySyntaxMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The matcher for the node's single member QuerySyntax, which is always matched as a
            /// compound.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher QuerySyntaxPropMatcher;

            public SfNestedQuerySyntaxMatcher(global::Zenletia.Common.Tools.Matching.IMatcher QuerySyntaxPropMatcher)
            {
                this.QuerySyntaxPropMatcher = QuerySyntaxPropMatcher;
            }

            /// <summary>
            /// The result is QuerySyntax's failure returned unchanged, or its success combined into
            /// a bare success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfNestedQuerySyntax typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = QuerySyntaxPropMatcher.MatchCompound(typedCompound.QuerySyntax);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfNestedQuerySyntax typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // Every binding set QuerySyntaxPropMatcher yields for the inner QuerySyntax is an
                // answer for the nested node.
                var results1 = results0.SelectMany(bs => QuerySyntaxPropMatcher.MultiMatchCompound(typedCompound.QuerySyntax, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            /// <summary>
            /// Output has the shape (SfNestedQuerySyntax _: ((@`_.QuerySyntax` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfNestedQuerySyntax _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.QuerySyntax` :");
                this.QuerySyntaxPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SfOffset nodes: the node's type, then RowCount.</summary>
        public partial class SfOffsetMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The matcher for the node's single member RowCount, which is always matched.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher RowCountPropMatcher;

            public SfOffsetMatcher(global::Zenletia.Common.Tools.Matching.IMatcher RowCountPropMatcher)
            {
                this.RowCountPropMatcher = RowCountPropMatcher;
            }

            /// <summary>
            /// Only an SfOffset node reaches RowCountPropMatcher. Any other type fails before it
            /// runs.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfOffset typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = RowCountPropMatcher.MatchCompound(typedCompound.RowCount);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfOffset typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // One stage: each binding set that RowCountPropMatcher yields from currBs is one
                // answer.
                var results1 = results0.SelectMany(bs => RowCountPropMatcher.MultiMatchCompound(typedCompound.RowCount, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            /// <summary>
            /// Output has the shape (SfOffset _: ((@`_.RowCount` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfOffset _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RowCount` :");
                this.RowCountPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SfPivotAnyOrderBy nodes: the node's type, then OrderBy.</summary>
        public partial class SfPivotAnyOrderByMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// OrderBy is used here as an optional member. OrderByPropMatcher's Specified and
            /// Matcher decide its stage by the same four-case rule as the other optional members in
            /// this file.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfPivotAnyOrderBy typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // If the node has OrderBy and the pattern specifies it, the inner matcher extends
                // bs. If both are absent, bs passes through. Otherwise this yields nothing.
                var results1 = results0.SelectMany(bs => typedCompound.OrderBy.HasValue && OrderByPropMatcher.Specified ? OrderByPropMatcher.Matcher.MultiMatchCompound(typedCompound.OrderBy.Value, bs, ctxt) : !typedCompound.OrderBy.HasValue && !OrderByPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            /// <summary>
            /// Output has the shape (SfPivotAnyOrderBy _: ((@`_.OrderBy` :X))), where X is written
            /// by the OrderBy option matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfPivotAnyOrderBy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OrderBy` :");
                this.OrderByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SfPivotDefaultOnNull nodes: the node's type, then Value.</summary>
        public partial class SfPivotDefaultOnNullMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The matcher for the node's single member Value, which is always matched as a
            /// compound.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;

            public SfPivotDefaultOnNullMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// A failing Value result is returned as is. Otherwise it is combined into the initial
            /// success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfPivotDefaultOnNull typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ValuePropMatcher.MatchCompound(typedCompound.Value);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfPivotDefaultOnNull typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // Each binding set ValuePropMatcher yields becomes one answer for this node.
                var results1 = results0.SelectMany(bs => ValuePropMatcher.MultiMatchCompound(typedCompound.Value, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            /// <summary>
            /// Output has the shape (SfPivotDefaultOnNull _: ((@`_.Value` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfPivotDefaultOnNull _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SfPivotInItem nodes: the node's type, then ColumnNameLiteral.</summary>
        public partial class SfPivotInItemMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// ColumnNameLiteral is matched as an atom: Match calls MatchAtom and
            /// MultiMatchCompound calls MultiMatchAtom. The other members in this file are matched
            /// as compounds, except PivotUnpivot.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher ColumnNameLiteralPropMatcher;

            public SfPivotInItemMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ColumnNameLiteralPropMatcher)
            {
                this.ColumnNameLiteralPropMatcher = ColumnNameLiteralPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfPivotInItem typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                // MatchAtom is used instead of MatchCompound. Changing the member to a compound
                // would mean switching both this call and the MultiMatchAtom call below.
                subres = ColumnNameLiteralPropMatcher.MatchAtom(typedCompound.ColumnNameLiteral);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfPivotInItem typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // The atom variant of multi-matching takes the same running bindings and context
                // as the compound one.
                var results1 = results0.SelectMany(bs => ColumnNameLiteralPropMatcher.MultiMatchAtom(typedCompound.ColumnNameLiteral, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            /// <summary>
            /// The pattern text gives no sign that the member is an atom. It looks like every other
            /// member group: (SfPivotInItem _: ((@`_.ColumnNameLiteral` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfPivotInItem _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnNameLiteral` :");
                this.ColumnNameLiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SfPivotOperation nodes: the node's type, then PivotUnpivot, AggregateFunctionList, For, WithAggregateFunctionList, DefaultOnNull, AsDerivedTableName, DerivedColumnList.</summary>
        public partial class SfPivotOperationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// PivotUnpivot is matched as an atom, not a compound.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher PivotUnpivotPropMatcher;
            /// <summary>
            /// AggregateFunctionList is matched as a whole list by a sequence matcher over
            /// SqlAggregateExpressionAs elements, rather than element by element in this class.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlAggregateExpressionAs> AggregateFunctionListPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher ForPropMatcher;
            /// <summary>
            /// These four members are optional on the node. Each OptionMatcher's Specified flag
            /// must agree with the matching member's HasValue.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher WithAggregateFunctionListPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher DefaultOnNullPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AsDerivedTableNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher DerivedColumnListPropMatcher;

            /// <summary>
            /// The seven arguments are stored by position. Two are IMatcher and four are
            /// OptionMatcher, so reordering parameters of the same type compiles but matches
            /// members against the wrong patterns.
            /// </summary>
            public SfPivotOperationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher PivotUnpivotPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlAggregateExpressionAs> AggregateFunctionListPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ForPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher WithAggregateFunctionListPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DefaultOnNullPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AsDerivedTableNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DerivedColumnListPropMatcher)
            {
                this.PivotUnpivotPropMatcher = PivotUnpivotPropMatcher;
                this.AggregateFunctionListPropMatcher = AggregateFunctionListPropMatcher;
                this.ForPropMatcher = ForPropMatcher;
                this.WithAggregateFunctionListPropMatcher = WithAggregateFunctionListPropMatcher;
                this.DefaultOnNullPropMatcher = DefaultOnNullPropMatcher;
                this.AsDerivedTableNamePropMatcher = AsDerivedTableNamePropMatcher;
                this.DerivedColumnListPropMatcher = DerivedColumnListPropMatcher;
            }

            /// <summary>
            /// The seven members are matched in declaration order. The first failing member decides
            /// the result, and no later member is tried.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfPivotOperation typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                // PivotUnpivot goes through MatchAtom, the same as ColumnNameLiteral in
                // SfPivotInItemMatcher.
                subres = PivotUnpivotPropMatcher.MatchAtom(typedCompound.PivotUnpivot);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // The sequence matcher gets start position 0 and the whole list, so matching
                // begins at the list's first element.
                subres = AggregateFunctionListPropMatcher.Match(0, typedCompound.AggregateFunctionList);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // For is always matched and comes after the list. A failing list never reaches it.
                subres = ForPropMatcher.MatchCompound(typedCompound.For);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // The four optional members below each follow the same four-case presence rule. A
                // node with WithAggregateFunctionList and DefaultOnNull but no alias or column
                // list matches only a pattern that specifies exactly those two.
                if (typedCompound.WithAggregateFunctionList.HasValue && WithAggregateFunctionListPropMatcher.Specified)
                    subres = WithAggregateFunctionListPropMatcher.Matcher.MatchCompound(typedCompound.WithAggregateFunctionList.Value);
                else if (!typedCompound.WithAggregateFunctionList.HasValue && !WithAggregateFunctionListPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // A DefaultOnNull present on the node but unspecified in the pattern fails here,
                // even when every earlier member matched.
                if (typedCompound.DefaultOnNull.HasValue && DefaultOnNullPropMatcher.Specified)
                    subres = DefaultOnNullPropMatcher.Matcher.MatchCompound(typedCompound.DefaultOnNull.Value);
                else if (!typedCompound.DefaultOnNull.HasValue && !DefaultOnNullPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // AsDerivedTableName: when it is absent on the node and unspecified in the
                // pattern, this step adds a bare success and nothing else.
                if (typedCompound.AsDerivedTableName.HasValue && AsDerivedTableNamePropMatcher.Specified)
                    subres = AsDerivedTableNamePropMatcher.Matcher.MatchCompound(typedCompound.AsDerivedTableName.Value);
                else if (!typedCompound.AsDerivedTableName.HasValue && !AsDerivedTableNamePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // DerivedColumnList is the last member checked. Reaching the return below means
                // all seven members succeeded.
                if (typedCompound.DerivedColumnList.HasValue && DerivedColumnListPropMatcher.Specified)
                    subres = DerivedColumnListPropMatcher.Matcher.MatchCompound(typedCompound.DerivedColumnList.Value);
                else if (!typedCompound.DerivedColumnList.HasValue && !DerivedColumnListPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            /// <summary>
            /// Seven stages are chained, and branches multiply. If AggregateFunctionList yields
            /// three binding sets and each later stage yields one per set, three results come out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfPivotOperation typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // The first stage runs the atom multi-matcher on PivotUnpivot from the caller's
                // bindings.
                var results1 = results0.SelectMany(bs => PivotUnpivotPropMatcher.MultiMatchAtom(typedCompound.PivotUnpivot, bs, ctxt));
                // MultiMatch also starts at position 0 on the whole list. Each binding set it
                // yields continues separately into the For stage.
                var results2 = results1.SelectMany(bs => AggregateFunctionListPropMatcher.MultiMatch(0, typedCompound.AggregateFunctionList, bs, ctxt));
                var results3 = results2.SelectMany(bs => ForPropMatcher.MultiMatchCompound(typedCompound.For, bs, ctxt));
                // From here on, four stages apply the optional rule. A presence mismatch in any of
                // them empties that branch before the later stages see it.
                var results4 = results3.SelectMany(bs => typedCompound.WithAggregateFunctionList.HasValue && WithAggregateFunctionListPropMatcher.Specified ? WithAggregateFunctionListPropMatcher.Matcher.MultiMatchCompound(typedCompound.WithAggregateFunctionList.Value, bs, ctxt) : !typedCompound.WithAggregateFunctionList.HasValue && !WithAggregateFunctionListPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results5 = results4.SelectMany(bs => typedCompound.DefaultOnNull.HasValue && DefaultOnNullPropMatcher.Specified ? DefaultOnNullPropMatcher.Matcher.MultiMatchCompound(typedCompound.DefaultOnNull.Value, bs, ctxt) : !typedCompound.DefaultOnNull.HasValue && !DefaultOnNullPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results6 = results5.SelectMany(bs => typedCompound.AsDerivedTableName.HasValue && AsDerivedTableNamePropMatcher.Specified ? AsDerivedTableNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.AsDerivedTableName.Value, bs, ctxt) : !typedCompound.AsDerivedTableName.HasValue && !AsDerivedTableNamePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results7 = results6.SelectMany(bs => typedCompound.DerivedColumnList.HasValue && DerivedColumnListPropMatcher.Specified ? DerivedColumnListPropMatcher.Matcher.MultiMatchCompound(typedCompound.DerivedColumnList.Value, bs, ctxt) : !typedCompound.DerivedColumnList.HasValue && !DerivedColumnListPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results7)
                    yield return result;
            }

            /// <summary>
            /// The seven groups are written in the same order as the stages of Match and
            /// MultiMatchCompound, joined with `&amp;`, inside (SfPivotOperation _: ( ... )).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfPivotOperation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PivotUnpivot` :");
                this.PivotUnpivotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AggregateFunctionList` :");
                // The sequence matcher writes the text for the whole list in this group.
                this.AggregateFunctionListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.For` :");
                this.ForPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithAggregateFunctionList` :");
                this.WithAggregateFunctionListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DefaultOnNull` :");
                this.DefaultOnNullPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsDerivedTableName` :");
                this.AsDerivedTableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DerivedColumnList` :");
                this.DerivedColumnListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SfQuerySyntax nodes: the node's type, then Query, Qualify, OrderBy, ResultOffset, FetchFirstClause, FetchLimit.</summary>
        public partial class SfQuerySyntaxMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Query is always matched. The other five members are optional and use OptionMatcher
            /// fields.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher QueryPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher QualifyPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher OrderByPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ResultOffsetPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher FetchFirstClausePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher FetchLimitPropMatcher;

            /// <summary>
            /// Five adjacent OptionMatcher parameters share a type, so an argument placed in the
            /// wrong slot compiles silently and attaches to the wrong member.
            /// </summary>
            public SfQuerySyntaxMatcher(global::Zenletia.Common.Tools.Matching.IMatcher QueryPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher QualifyPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OrderByPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ResultOffsetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher FetchFirstClausePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher FetchLimitPropMatcher)
            {
                this.QueryPropMatcher = QueryPropMatcher;
                this.QualifyPropMatcher = QualifyPropMatcher;
                this.OrderByPropMatcher = OrderByPropMatcher;
                this.ResultOffsetPropMatcher = ResultOffsetPropMatcher;
                this.FetchFirstClausePropMatcher = FetchFirstClausePropMatcher;
                this.FetchLimitPropMatcher = FetchLimitPropMatcher;
            }

            /// <summary>
            /// Writes six groups in the order Query, Qualify, OrderBy, ResultOffset,
            /// FetchFirstClause, FetchLimit. With inner texts A to F the output is (SfQuerySyntax
            /// _: ((@`_.Query` :A)&amp;(@`_.Qualify` :B)&amp;...&amp;(@`_.FetchLimit` :F))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfQuerySyntax _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Query` :");
                this.QueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Qualify` :");
                this.QualifyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OrderBy` :");
                this.OrderByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ResultOffset` :");
                this.ResultOffsetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FetchFirstClause` :");
                this.FetchFirstClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FetchLimit` :");
                this.FetchLimitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SfTryCastFunction nodes: the node's type, then Instring, Type.</summary>
        public partial class SfTryCastFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Instring and Type are both always matched, in that order.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher InstringPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher;

            /// <summary>
            /// The two parameters share a type, so their order at the call site decides which
            /// member each one matches.
            /// </summary>
            public SfTryCastFunctionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher InstringPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher)
            {
                this.InstringPropMatcher = InstringPropMatcher;
                this.TypePropMatcher = TypePropMatcher;
            }

            /// <summary>
            /// Instring is matched first. A failing Instring returns before TypePropMatcher runs.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfTryCastFunction typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = InstringPropMatcher.MatchCompound(typedCompound.Instring);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // Type is matched only after Instring has succeeded. Its result is combined after
                // the Instring result.
                subres = TypePropMatcher.MatchCompound(typedCompound.Type);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.SnowFlake.Sql.Ast.SfTryCastFunction typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => InstringPropMatcher.MultiMatchCompound(typedCompound.Instring, bs, ctxt));
                // Every binding set from the Instring stage is extended by the Type matcher. Only
                // sets that pass both stages are yielded.
                var results2 = results1.SelectMany(bs => TypePropMatcher.MultiMatchCompound(typedCompound.Type, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            /// <summary>
            /// Output has the shape (SfTryCastFunction _: ((@`_.Instring` :A)&amp;(@`_.Type` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfTryCastFunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Instring` :");
                this.InstringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                this.TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

    }
}

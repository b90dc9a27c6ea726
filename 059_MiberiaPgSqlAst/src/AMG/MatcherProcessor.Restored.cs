// The matcher classes that ASTMatcherFactory creates but that no file of the first commit declares (and the
// missing halves - fields, constructor, Match, MultiMatchCompound, GenerateMatchinePattern - of partial
// matcher classes whose other half is here). Written from their callers: each takes the member matchers of
// its factory method, in order, and matches the node's members of the same names the way the generated
// matchers beside it do.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>Matches PgArraySizeType nodes: the node's type, then Expression.</summary>
        public partial class PgArraySizeTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Pattern for the optional Expression member. Its Specified flag says whether the node
            /// must have an Expression, and its Matcher is consulted only when both the node and
            /// the pattern have one.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ExpressionPropMatcher;

            /// <summary>
            /// Stores the given member matcher unchanged. It is the only state this matcher holds,
            /// and Match, MultiMatchCompound and GenerateMatchinePattern all read it.
            /// </summary>
            public PgArraySizeTypeMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ExpressionPropMatcher)
            {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }

            /// <summary>
            /// Single-result match. A node that is not a PgArraySizeType fails at once. Otherwise
            /// the result starts as a bare success, and the Expression outcome is folded into it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.Pg.Sql.Ast.PgArraySizeType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                // There are four cases for the optional member. If the node has an Expression and
                // the pattern specifies one, the inner compound matcher decides. If neither has
                // one, the result is success with nothing added. Otherwise it fails: for example,
                // an array size with no Expression fails against a specified Expression pattern.
                if (typedCompound.Expression.HasValue && ExpressionPropMatcher.Specified)
                    subres = ExpressionPropMatcher.Matcher.MatchCompound(typedCompound.Expression.Value);
                else if (!typedCompound.Expression.HasValue && !ExpressionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                // On failure the sub-result itself is returned, not MatchResult.Fail, so the
                // caller receives what the inner matcher reported.
                if (!subres.Success) return subres;
                // The value returned by Combine is what is kept, so it must be assigned back to
                // ret.
                ret = ret.Combine(subres);
                return ret;
            }

            /// <summary>
            /// Backtracking form of Match. It yields every binding set that extends currBs and fits
            /// the node, and yielding nothing means no match. Because this is an iterator, even the
            /// type test runs only when the caller starts enumerating.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.Pg.Sql.Ast.PgArraySizeType typedCompound)
                    yield break;
                // The pipeline starts from a one-element sequence holding the caller's bindings,
                // so the first member is matched against exactly currBs.
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // These are the same four cases as in Match, applied lazily to each binding set.
                // Present and specified expands bs into the inner matcher's alternatives. Absent
                // and unspecified passes bs through unchanged. A mismatch maps bs to an empty
                // sequence, which prunes that branch.
                var results1 = results0.SelectMany(bs => typedCompound.Expression.HasValue && ExpressionPropMatcher.Specified ? ExpressionPropMatcher.Matcher.MultiMatchCompound(typedCompound.Expression.Value, bs, ctxt) : !typedCompound.Expression.HasValue && !ExpressionPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            /// <summary>
            /// Writes this matcher as pattern text. With inner text P the output is
            /// (PgArraySizeType _: ((@`_.Expression` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgArraySizeType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                // The option matcher appends its own text here, so the member pattern ends up
                // nested inside the parentheses opened above.
                this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
                // The three closing parentheses close, in order, the member group, the member list
                // and the outer group, so every parenthesis opened above is balanced.
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches PgArrayType nodes: the node's type, then DataType, Items.</summary>
        public partial class PgArrayTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for DataType. It is applied directly as a compound, with no presence check,
            /// unlike the option members of the other matchers here.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher;
            /// <summary>
            /// Sequence matcher over the Items list of PgArraySizeType entries. Both Match and
            /// MultiMatchCompound start it at position 0.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.Pg.Sql.Ast.PgArraySizeType> ItemsPropMatcher;

            public PgArrayTypeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.Pg.Sql.Ast.PgArraySizeType> ItemsPropMatcher)
            {
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.ItemsPropMatcher = ItemsPropMatcher;
            }

            /// <summary>
            /// Members are tried in order, DataType first. A DataType failure ends the match
            /// without Items being looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.Pg.Sql.Ast.PgArrayType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = DataTypePropMatcher.MatchCompound(typedCompound.DataType);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // Starts the sequence matcher at index 0 of Items, so the match begins with the
                // first array size entry.
                subres = ItemsPropMatcher.Match(0, typedCompound.Items);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            /// <summary>
            /// Each stage expands every binding set from the previous stage, so the output is all
            /// combinations. For example, if DataType yields 2 binding sets and Items yields 3 for
            /// each, 6 results come out. A set for which a stage yields nothing is dropped.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.Pg.Sql.Ast.PgArrayType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => DataTypePropMatcher.MultiMatchCompound(typedCompound.DataType, bs, ctxt));
                // Items is matched once for each binding set DataType produced, so bindings made
                // in DataType are visible to the Items match.
                var results2 = results1.SelectMany(bs => ItemsPropMatcher.MultiMatch(0, typedCompound.Items, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgArrayType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The & separator is written only between member groups, never after the last one.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Items` :");
                this.ItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches PgBitStringLiteralExpr nodes: the node's type, then LiteralValue.</summary>
        public partial class PgBitStringLiteralExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for LiteralValue. It is applied with the atom methods rather than the
            /// compound ones, because LiteralValue is matched as an atom and not as a node.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher LiteralValuePropMatcher;

            public PgBitStringLiteralExprMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralValuePropMatcher)
            {
                // Stores the matcher as given. This is the only member this matcher checks.
                this.LiteralValuePropMatcher = LiteralValuePropMatcher;
            }

            /// <summary>
            /// Accepts only PgBitStringLiteralExpr nodes. The whole outcome is the atom match of
            /// LiteralValue, combined with the initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.Pg.Sql.Ast.PgBitStringLiteralExpr typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LiteralValuePropMatcher.MatchAtom(typedCompound.LiteralValue);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.Pg.Sql.Ast.PgBitStringLiteralExpr typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // Each binding set the atom matcher produces for LiteralValue is passed on as is,
                // since there is no further member to chain.
                var results1 = results0.SelectMany(bs => LiteralValuePropMatcher.MultiMatchAtom(typedCompound.LiteralValue, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            /// <summary>
            /// With inner text L the output is (PgBitStringLiteralExpr _: ((@`_.LiteralValue`
            /// :L))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgBitStringLiteralExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LiteralValue` :");
                this.LiteralValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches PgBitVaryingType nodes: the node's type, then Size.</summary>
        public partial class PgBitVaryingTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional Size member. Whether the node has a Size must agree with Specified, and
            /// only then is the Matcher applied to Size.Value as a compound.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SizePropMatcher;

            public PgBitVaryingTypeMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher SizePropMatcher)
            {
                this.SizePropMatcher = SizePropMatcher;
            }

            /// <summary>
            /// Fails at once for any node that is not a PgBitVaryingType. Otherwise the outcome
            /// depends only on Size.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.Pg.Sql.Ast.PgBitVaryingType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                // For example, a bit varying type with no Size matches only a pattern whose Size
                // option is unspecified. A pattern that specifies a size never matches it.
                if (typedCompound.Size.HasValue && SizePropMatcher.Specified)
                    subres = SizePropMatcher.Matcher.MatchCompound(typedCompound.Size.Value);
                else if (!typedCompound.Size.HasValue && !SizePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.Pg.Sql.Ast.PgBitVaryingType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // This is the lazy form of the same check. A Size mismatch produces an empty
                // sequence, so no result is yielded for that binding set.
                var results1 = results0.SelectMany(bs => typedCompound.Size.HasValue && SizePropMatcher.Specified ? SizePropMatcher.Matcher.MultiMatchCompound(typedCompound.Size.Value, bs, ctxt) : !typedCompound.Size.HasValue && !SizePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            /// <summary>
            /// With inner text S the output is (PgBitVaryingType _: ((@`_.Size` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgBitVaryingType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Size` :");
                this.SizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches PgDollarStringLiteralExpr nodes: the node's type, then LiteralValue.</summary>
        public partial class PgDollarStringLiteralExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Atom matcher for LiteralValue. It works the same way as in the bit string literal
            /// matcher, but it accepts only PgDollarStringLiteralExpr nodes.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher LiteralValuePropMatcher;

            public PgDollarStringLiteralExprMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralValuePropMatcher)
            {
                this.LiteralValuePropMatcher = LiteralValuePropMatcher;
            }

            /// <summary>
            /// The type test is the only difference from the other literal matchers here. A bit
            /// string or E-string literal node fails at this point, even if its value would match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.Pg.Sql.Ast.PgDollarStringLiteralExpr typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LiteralValuePropMatcher.MatchAtom(typedCompound.LiteralValue);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.Pg.Sql.Ast.PgDollarStringLiteralExpr typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // Yields each binding set the atom matcher produces for LiteralValue, starting
                // from currBs.
                var results1 = results0.SelectMany(bs => LiteralValuePropMatcher.MultiMatchAtom(typedCompound.LiteralValue, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            /// <summary>
            /// With inner text L the output is (PgDollarStringLiteralExpr _: ((@`_.LiteralValue`
            /// :L))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgDollarStringLiteralExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LiteralValue` :");
                this.LiteralValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches PgEStringLiteralExpr nodes: the node's type, then LiteralValue.</summary>
        public partial class PgEStringLiteralExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Atom matcher for LiteralValue, restricted to PgEStringLiteralExpr nodes by the type
            /// tests below.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher LiteralValuePropMatcher;

            public PgEStringLiteralExprMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralValuePropMatcher)
            {
                this.LiteralValuePropMatcher = LiteralValuePropMatcher;
            }

            /// <summary>
            /// Only a PgEStringLiteralExpr passes the type test. Its single member LiteralValue
            /// then decides the outcome.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.Pg.Sql.Ast.PgEStringLiteralExpr typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LiteralValuePropMatcher.MatchAtom(typedCompound.LiteralValue);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.Pg.Sql.Ast.PgEStringLiteralExpr typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // Yields each binding set the atom matcher produces for LiteralValue, extending
                // currBs.
                var results1 = results0.SelectMany(bs => LiteralValuePropMatcher.MultiMatchAtom(typedCompound.LiteralValue, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            /// <summary>
            /// With inner text L the output is (PgEStringLiteralExpr _: ((@`_.LiteralValue` :L))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgEStringLiteralExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LiteralValue` :");
                this.LiteralValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches PgGeometryType nodes: the node's type, then Public, Dot, Parameters.</summary>
        public partial class PgGeometryTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Three optional members, Public, Dot and Parameters. Each has its own Specified flag
            /// and inner Matcher.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PublicPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher DotPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ParametersPropMatcher;

            /// <summary>
            /// Keeps the three option matchers in parameter order: Public, Dot, Parameters.
            /// </summary>
            public PgGeometryTypeMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PublicPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DotPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ParametersPropMatcher)
            {
                this.PublicPropMatcher = PublicPropMatcher;
                this.DotPropMatcher = DotPropMatcher;
                this.ParametersPropMatcher = ParametersPropMatcher;
            }

        }

        /// <summary>Matches PgTruncateTableStatement nodes: the node's type, then Table, Only, Lpar, Names, Rpar, Options.</summary>
        public partial class PgTruncateTableStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// There are six members in fixed order. Table, Only, Lpar and Rpar are optional atoms,
            /// while Names and Options are sequences. Each is checked in turn, and the first
            /// failure is returned at once, so later members are not examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.Pg.Sql.Ast.PgTruncateTableStatement typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                // An optional token must be present in the node exactly when its pattern is
                // specified. For example, a statement without Only fails against a pattern that
                // specifies Only, and a statement with Only fails against an unspecified Only
                // pattern.
                if (typedCompound.Table.HasValue && TablePropMatcher.Specified)
                    subres = TablePropMatcher.Matcher.MatchAtom(typedCompound.Table.Value);
                else if (!typedCompound.Table.HasValue && !TablePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Only.HasValue && OnlyPropMatcher.Specified)
                    subres = OnlyPropMatcher.Matcher.MatchAtom(typedCompound.Only.Value);
                else if (!typedCompound.Only.HasValue && !OnlyPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Lpar.HasValue && LparPropMatcher.Specified)
                    subres = LparPropMatcher.Matcher.MatchAtom(typedCompound.Lpar.Value);
                else if (!typedCompound.Lpar.HasValue && !LparPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // Names is matched from position 0, after the Lpar check and before Rpar,
                // following the member order.
                subres = NamesPropMatcher.Match(0, typedCompound.Names);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Rpar.HasValue && RparPropMatcher.Specified)
                    subres = RparPropMatcher.Matcher.MatchAtom(typedCompound.Rpar.Value);
                else if (!typedCompound.Rpar.HasValue && !RparPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // Options is the last member, also matched from position 0. Reaching the return
                // below means all six members succeeded.
                subres = OptionsPropMatcher.Match(0, typedCompound.Options);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            /// <summary>
            /// Six chained stages run in the same order as Match. A branch is dropped as soon as
            /// one stage gives it no results. Because SelectMany is lazy, later members are matched
            /// only for binding sets the earlier members actually produced.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.Pg.Sql.Ast.PgTruncateTableStatement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // Each optional token stage uses the same three-way choice as Match. The atom
                // matcher's alternatives, a pass-through, or an empty sequence on mismatch.
                var results1 = results0.SelectMany(bs => typedCompound.Table.HasValue && TablePropMatcher.Specified ? TablePropMatcher.Matcher.MultiMatchAtom(typedCompound.Table.Value, bs, ctxt) : !typedCompound.Table.HasValue && !TablePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.Only.HasValue && OnlyPropMatcher.Specified ? OnlyPropMatcher.Matcher.MultiMatchAtom(typedCompound.Only.Value, bs, ctxt) : !typedCompound.Only.HasValue && !OnlyPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.Lpar.HasValue && LparPropMatcher.Specified ? LparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Lpar.Value, bs, ctxt) : !typedCompound.Lpar.HasValue && !LparPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                // Names may turn one incoming binding set into several. Each one is carried on
                // separately through the Rpar and Options stages.
                var results4 = results3.SelectMany(bs => NamesPropMatcher.MultiMatch(0, typedCompound.Names, bs, ctxt));
                var results5 = results4.SelectMany(bs => typedCompound.Rpar.HasValue && RparPropMatcher.Specified ? RparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Rpar.Value, bs, ctxt) : !typedCompound.Rpar.HasValue && !RparPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results6 = results5.SelectMany(bs => OptionsPropMatcher.MultiMatch(0, typedCompound.Options, bs, ctxt));
                foreach (var result in results6)
                    yield return result;
            }

            /// <summary>
            /// Writes six member groups joined by &amp;, in member order: (PgTruncateTableStatement
            /// _: ((@`_.Table` :T)&amp;(@`_.Only` :O)&amp;…&amp;(@`_.Options` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgTruncateTableStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Table` :");
                this.TablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Only` :");
                this.OnlyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Names` :");
                this.NamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two parentheses close the member list and the outer group opened at the
                // start.
                builder.Append(")");
                builder.Append(")");
            }
        }

    }
}

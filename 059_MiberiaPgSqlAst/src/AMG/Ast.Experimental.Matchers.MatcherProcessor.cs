/*
 * Tests syntax tree nodes such as PgRenameValue, PgAlterViewRename and PgAnalyzeSpecification
 * against patterns built from one sub-matcher per node property. Each matcher first checks the
 * node's runtime type, then hands each property to its sub-matcher in a fixed order. Match gives
 * one combined result and stops at the first failing property. MultiMatchCompound lazily lists
 * every binding set, feeding each property's result into the next property's matcher so later
 * properties see earlier bindings. GenerateMatchinePattern writes the same pattern as text into a
 * StringBuilder, recursing into the sub-matchers in that same property order.
 */
namespace Miberia.Pg.Sql.Ast.AMG
{
    using System.Collections.Generic;

    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;


    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class PgRenameAttributeToMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lists every way a PgRenameAttributeTo node satisfies the pattern, starting from the
            /// bindings in currBs; any other node type gives an empty sequence. Results are
            /// produced lazily, so no sub-matcher runs until the caller iterates. If OldName yields
            /// 2 results, NewName yields 3 for each of them, and CascadeOrRestrict passes through,
            /// the caller sees 2 × 3 = 6 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // tempBs holds the bindings reached so far. It is reassigned at each nesting level
                // before the inner call, so the next property matcher starts from the result of
                // the one before it and not from a sibling branch.
                var tempBs = currBs;
                if (compound is PgRenameAttributeTo)
                {
                    var cc = (PgRenameAttributeTo)compound;
                    // OldName is matched first, and each of its results becomes the starting
                    // bindings for NewName.
                    foreach (var currBs0 in OldNamePropMatcher.MultiMatchCompound(cc.OldName, tempBs, ctxt))
                    {
                        tempBs = currBs0;
                        foreach (var currBs1 in NewNamePropMatcher.MultiMatchCompound(cc.NewName, tempBs, ctxt))
                        {
                            tempBs = currBs1;
                            IEnumerable<IMatchResult> halfResult;
                            // CascadeOrRestrict is nullable and its matcher is an option. A
                            // present value is matched as an atom only when the option is
                            // specified, and an absent value with an unspecified option passes the
                            // current bindings through as one result. Any disagreement, such as a
                            // value present but no option specified, ends the whole enumeration
                            // with yield break. Because this test does not depend on the loop
                            // results and comes before any yield, the sequence is then empty.
                            if (cc.CascadeOrRestrict.HasValue && CascadeOrRestrictPropMatcher.Specified)
                                halfResult = CascadeOrRestrictPropMatcher.Matcher.MultiMatchAtom(cc.CascadeOrRestrict.Value, tempBs, ctxt);
                            else if (!cc.CascadeOrRestrict.HasValue && !CascadeOrRestrictPropMatcher.Specified)
                                halfResult = MatchResult.SingleElementSequence(tempBs);
                            else
                                yield break;

                            // Each CascadeOrRestrict result is a complete binding set for the node
                            // and is handed to the caller unchanged.
                            foreach (var currBs2 in halfResult)
                            {
                                tempBs = currBs2;
                                yield return tempBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Appends the pattern text and recurses into the three property matchers in the order
            /// MultiMatchCompound visits them, joined with "&amp;". With sub-pattern texts A, B and
            /// C the output is "(PgRenameAttributeTo _: ((@`_.OldName` :A)&amp;(@`_.NewName`
            /// :B)&amp;(@`_.CascadeOrRestrict` :C)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgRenameAttributeTo _");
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
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CascadeOrRestrict` :");
                // Called without checking Specified, so the option matcher decides how an
                // unspecified option is written.
                CascadeOrRestrictPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgRenameValue node by its OldExpression and then its NewExpression, each
        /// through the sub-matcher given to the constructor.
        /// </summary>
        public class PgRenameValueMatcher : BaseTypeMatcher
        {
            private IMatcher OldExpressionPropMatcher;
            private IMatcher NewExpressionPropMatcher;

            /// <summary>
            /// Both sub-matchers are stored as given, without checks, and are reused on every call.
            /// </summary>
            public PgRenameValueMatcher(IMatcher OldExpressionPropMatcher, IMatcher NewExpressionPropMatcher)
            {
                this.OldExpressionPropMatcher = OldExpressionPropMatcher;
                this.NewExpressionPropMatcher = NewExpressionPropMatcher;
            }

            /// <summary>
            /// Returns a single result. It starts from a successful result with nothing combined
            /// yet and folds in each property result with Combine, in order. It returns the first
            /// failing property result as is, so the caller sees that sub-matcher's own failure
            /// rather than MatchResult.Fail. A node of another type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgRenameValue)
                {
                    var cc = (PgRenameValue)compound;

                    IMatchResult m1, resultBs;
                    resultBs = new MatchResult(true);
                    m1 = this.OldExpressionPropMatcher.MatchCompound(cc.OldExpression);
                    // When OldExpression fails, NewExpression is never tried.
                    if (!m1.Success) return m1;
                    resultBs = resultBs.Combine(m1);
                    m1 = this.NewExpressionPropMatcher.MatchCompound(cc.NewExpression);
                    if (!m1.Success) return m1;
                    resultBs = resultBs.Combine(m1);

                    return resultBs;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Lazy counterpart of Match. It yields one binding set for each pair of OldExpression
            /// and NewExpression results, with the second matched from the bindings the first
            /// produced. No match shows up as an empty sequence rather than a failure value.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tempBs = currBs;
                if (compound is PgRenameValue)
                {
                    var cc = (PgRenameValue)compound;

                    foreach (var currBs0 in OldExpressionPropMatcher.MultiMatchCompound(cc.OldExpression, tempBs, ctxt))
                    {
                        tempBs = currBs0;
                        foreach (var currBs1 in NewExpressionPropMatcher.MultiMatchCompound(cc.NewExpression, tempBs, ctxt))
                        {
                            tempBs = currBs1;
                            yield return tempBs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(PgRenameValue _: ((@`_.OldExpression` :P)&amp;(@`_.NewExpression` :Q)))",
            /// where P and Q are the texts the two sub-matchers append.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgRenameValue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OldExpression` :");
                OldExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NewExpression` :");
                NewExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgAlterViewAlterColumn node by its optional Column value, then its ColumnName,
        /// then its SetOrDrop part.
        /// </summary>
        public class PgAlterViewAlterColumnMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Typed as OptionMatcher because Column is nullable. Specified tells whether the
            /// pattern expects a value, and Matcher matches that value as an atom.
            /// </summary>
            private OptionMatcher ColumnPropMatcher;
            private IMatcher ColumnNamePropMatcher;
            private IMatcher SetOrDropPropMatcher;

            public PgAlterViewAlterColumnMatcher(OptionMatcher ColumnPropMatcher, IMatcher ColumnNamePropMatcher, IMatcher SetOrDropPropMatcher)
            {
                this.ColumnPropMatcher = ColumnPropMatcher;
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.SetOrDropPropMatcher = SetOrDropPropMatcher;
            }

            /// <summary>
            /// Same fold as the other single-result matchers, with an extra presence check before
            /// the first property.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAlterViewAlterColumn)
                {
                    var cc = (PgAlterViewAlterColumn)compound;

                    IMatchResult m1, resultBs;
                    resultBs = new MatchResult(true);
                    // Column is decided first. A present value with the option specified is
                    // matched, and an absent value with the option unspecified counts as success
                    // with no bindings. Either mismatch returns MatchResult.Fail at once, and
                    // ColumnName and SetOrDrop are not examined.
                    if (cc.Column.HasValue && ColumnPropMatcher.Specified)
                        m1 = ColumnPropMatcher.Matcher.MatchAtom(cc.Column.Value);
                    else if (!cc.Column.HasValue && !ColumnPropMatcher.Specified)
                        m1 = new MatchResult(true);
                    else return MatchResult.Fail;
                    // A failing Column match is returned unchanged, so the remaining properties
                    // are skipped.
                    if (!m1.Success) return m1;
                    resultBs = resultBs.Combine(m1);
                    m1 = this.ColumnNamePropMatcher.MatchCompound(cc.ColumnName);
                    if (!m1.Success) return m1;
                    resultBs = resultBs.Combine(m1);
                    // SetOrDrop is only reached after Column and ColumnName both succeeded.
                    m1 = this.SetOrDropPropMatcher.MatchCompound(cc.SetOrDrop);
                    if (!m1.Success) return m1;
                    resultBs = resultBs.Combine(m1);

                    return resultBs;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Yields every binding set over Column, ColumnName and SetOrDrop in turn. The option
            /// check runs before any loop, so a presence mismatch ends the sequence before any
            /// sub-matcher is called.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tempBs = currBs;
                if (compound is PgAlterViewAlterColumn)
                {
                    var cc = (PgAlterViewAlterColumn)compound;

                    IEnumerable<IMatchResult> halfResult0;
                    if (cc.Column.HasValue && ColumnPropMatcher.Specified)
                        halfResult0 = ColumnPropMatcher.Matcher.MultiMatchAtom(cc.Column.Value, tempBs, ctxt);
                    else if (!cc.Column.HasValue && !ColumnPropMatcher.Specified)
                        halfResult0 = MatchResult.SingleElementSequence(tempBs);
                    else
                        yield break;

                    // Each Column result, or the unchanged bindings when Column is absent, seeds
                    // the ColumnName matcher, whose results in turn seed SetOrDrop.
                    foreach (var currBs0 in halfResult0)
                    {
                        tempBs = currBs0;
                        foreach (var currBs1 in ColumnNamePropMatcher.MultiMatchCompound(cc.ColumnName, tempBs, ctxt))
                        {
                            tempBs = currBs1;
                            foreach (var currBs2 in SetOrDropPropMatcher.MultiMatchCompound(cc.SetOrDrop, tempBs, ctxt))
                            {
                                tempBs = currBs2;
                                yield return tempBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The Column section is written by the OptionMatcher itself, whether or not it is
            /// specified, followed by the ColumnName and SetOrDrop sections joined with "&amp;".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAlterViewAlterColumn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Column` :");
                ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SetOrDrop` :");
                SetOrDropPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgAlterViewAlterColumnDrop node through its single DropDefault property.
        /// </summary>
        public class PgAlterViewAlterColumnDropMatcher : BaseTypeMatcher
        {
            private IMatcher DropDefaultPropMatcher;

            public PgAlterViewAlterColumnDropMatcher(IMatcher DropDefaultPropMatcher)
            {
                this.DropDefaultPropMatcher = DropDefaultPropMatcher;
            }

            /// <summary>
            /// With one property, the result is the DropDefault match folded into a success, or
            /// that match's own failure. Other node types give MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAlterViewAlterColumnDrop)
                {
                    var cc = (PgAlterViewAlterColumnDrop)compound;

                    IMatchResult m1, resultBs;
                    resultBs = new MatchResult(true);
                    m1 = this.DropDefaultPropMatcher.MatchCompound(cc.DropDefault);
                    if (!m1.Success) return m1;
                    resultBs = resultBs.Combine(m1);

                    return resultBs;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Yields exactly the DropDefault matcher's results started from currBs. If that
            /// matcher yields nothing, or the node has another type, the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tempBs = currBs;
                if (compound is PgAlterViewAlterColumnDrop)
                {
                    var cc = (PgAlterViewAlterColumnDrop)compound;

                    foreach (var currBs0 in DropDefaultPropMatcher.MultiMatchCompound(cc.DropDefault, tempBs, ctxt))
                    {
                        tempBs = currBs0;
                        yield return tempBs;
                    }
                }
            }

            /// <summary>
            /// Produces "(PgAlterViewAlterColumnDrop _: ((@`_.DropDefault` :D)))", with D the
            /// sub-matcher's text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAlterViewAlterColumnDrop _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DropDefault` :");
                DropDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Same single-property shape as the drop matcher, applied to the SetDefault property of
        /// PgAlterViewAlterColumnSet.
        /// </summary>
        public class PgAlterViewAlterColumnSetMatcher : BaseTypeMatcher
        {
            private IMatcher SetDefaultPropMatcher;

            public PgAlterViewAlterColumnSetMatcher(IMatcher SetDefaultPropMatcher)
            {
                this.SetDefaultPropMatcher = SetDefaultPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a PgAlterViewAlterColumnSet whose SetDefault the sub-matcher
            /// accepts. A failure is passed back exactly as the sub-matcher returned it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAlterViewAlterColumnSet)
                {
                    var cc = (PgAlterViewAlterColumnSet)compound;

                    IMatchResult m1, resultBs;
                    resultBs = new MatchResult(true);
                    m1 = this.SetDefaultPropMatcher.MatchCompound(cc.SetDefault);
                    if (!m1.Success) return m1;
                    resultBs = resultBs.Combine(m1);

                    return resultBs;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Passes currBs to the SetDefault matcher and forwards each of its results, so the
            /// count of results equals that matcher's count.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tempBs = currBs;
                if (compound is PgAlterViewAlterColumnSet)
                {
                    var cc = (PgAlterViewAlterColumnSet)compound;

                    foreach (var currBs0 in SetDefaultPropMatcher.MultiMatchCompound(cc.SetDefault, tempBs, ctxt))
                    {
                        tempBs = currBs0;
                        yield return tempBs;
                    }
                }
            }

            /// <summary>
            /// Produces "(PgAlterViewAlterColumnSet _: ((@`_.SetDefault` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAlterViewAlterColumnSet _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SetDefault` :");
                SetDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgAlterViewOwnerTo node through its OwnerTo property alone.
        /// </summary>
        public class PgAlterViewOwnerToMatcher : BaseTypeMatcher
        {
            private IMatcher OwnerToPropMatcher;

            public PgAlterViewOwnerToMatcher(IMatcher OwnerToPropMatcher)
            {
                this.OwnerToPropMatcher = OwnerToPropMatcher;
            }

            /// <summary>
            /// The type test comes first, so the OwnerTo matcher is never handed a property of an
            /// unrelated node.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAlterViewOwnerTo)
                {
                    var cc = (PgAlterViewOwnerTo)compound;

                    IMatchResult m1, resultBs;
                    resultBs = new MatchResult(true);
                    m1 = this.OwnerToPropMatcher.MatchCompound(cc.OwnerTo);
                    if (!m1.Success) return m1;
                    resultBs = resultBs.Combine(m1);

                    return resultBs;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Forwards each OwnerTo result seeded with currBs, and yields nothing for other node
            /// types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tempBs = currBs;
                if (compound is PgAlterViewOwnerTo)
                {
                    var cc = (PgAlterViewOwnerTo)compound;

                    foreach (var currBs0 in OwnerToPropMatcher.MultiMatchCompound(cc.OwnerTo, tempBs, ctxt))
                    {
                        tempBs = currBs0;
                        yield return tempBs;
                    }
                }
            }

            /// <summary>
            /// Produces "(PgAlterViewOwnerTo _: ((@`_.OwnerTo` :O)))", with O from the sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAlterViewOwnerTo _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OwnerTo` :");
                OwnerToPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgAlterViewRename node through its AlterRename property. That property's own
        /// matcher, which may be any IMatcher, handles what the rename contains.
        /// </summary>
        public class PgAlterViewRenameMatcher : BaseTypeMatcher
        {
            private IMatcher AlterRenamePropMatcher;

            public PgAlterViewRenameMatcher(IMatcher AlterRenamePropMatcher)
            {
                this.AlterRenamePropMatcher = AlterRenamePropMatcher;
            }

            /// <summary>
            /// One property, so the result is either the folded AlterRename success or its
            /// unchanged failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAlterViewRename)
                {
                    var cc = (PgAlterViewRename)compound;

                    IMatchResult m1, resultBs;
                    resultBs = new MatchResult(true);
                    m1 = this.AlterRenamePropMatcher.MatchCompound(cc.AlterRename);
                    if (!m1.Success) return m1;
                    resultBs = resultBs.Combine(m1);

                    return resultBs;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Yields the AlterRename matcher's results one for one, each already carrying the
            /// bindings from currBs that it was started with.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tempBs = currBs;
                if (compound is PgAlterViewRename)
                {
                    var cc = (PgAlterViewRename)compound;

                    foreach (var currBs0 in AlterRenamePropMatcher.MultiMatchCompound(cc.AlterRename, tempBs, ctxt))
                    {
                        tempBs = currBs0;
                        yield return tempBs;
                    }
                }
            }

            /// <summary>
            /// Produces "(PgAlterViewRename _: ((@`_.AlterRename` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAlterViewRename _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AlterRename` :");
                AlterRenamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgAlterViewSetResetExpression node through its SetResetExpr property.
        /// </summary>
        public class PgAlterViewSetResetExpressionMatcher : BaseTypeMatcher
        {
            private IMatcher SetResetExprPropMatcher;

            public PgAlterViewSetResetExpressionMatcher(IMatcher SetResetExprPropMatcher)
            {
                this.SetResetExprPropMatcher = SetResetExprPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for other node types. Otherwise it returns the SetResetExpr
            /// result combined into a success, or that result itself if it failed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAlterViewSetResetExpression)
                {
                    var cc = (PgAlterViewSetResetExpression)compound;

                    IMatchResult m1, resultBs;
                    resultBs = new MatchResult(true);
                    m1 = this.SetResetExprPropMatcher.MatchCompound(cc.SetResetExpr);
                    if (!m1.Success) return m1;
                    resultBs = resultBs.Combine(m1);

                    return resultBs;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Each SetResetExpr result seeded with currBs is a full binding set for this node and
            /// is yielded as it arrives.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tempBs = currBs;
                if (compound is PgAlterViewSetResetExpression)
                {
                    var cc = (PgAlterViewSetResetExpression)compound;

                    foreach (var currBs0 in SetResetExprPropMatcher.MultiMatchCompound(cc.SetResetExpr, tempBs, ctxt))
                    {
                        tempBs = currBs0;
                        yield return tempBs;
                    }
                }
            }

            /// <summary>
            /// Produces "(PgAlterViewSetResetExpression _: ((@`_.SetResetExpr` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAlterViewSetResetExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SetResetExpr` :");
                SetResetExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgAlterViewSetSchema node through its SetSchema property.
        /// </summary>
        public class PgAlterViewSetSchemaMatcher : BaseTypeMatcher
        {
            private IMatcher SetSchemaPropMatcher;

            public PgAlterViewSetSchemaMatcher(IMatcher SetSchemaPropMatcher)
            {
                this.SetSchemaPropMatcher = SetSchemaPropMatcher;
            }

            /// <summary>
            /// A SetSchema failure short-circuits and is returned as is. Success is combined into a
            /// fresh successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAlterViewSetSchema)
                {
                    var cc = (PgAlterViewSetSchema)compound;

                    IMatchResult m1, resultBs;
                    resultBs = new MatchResult(true);
                    m1 = this.SetSchemaPropMatcher.MatchCompound(cc.SetSchema);
                    if (!m1.Success) return m1;
                    resultBs = resultBs.Combine(m1);

                    return resultBs;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Forwards the SetSchema matcher's results for this node type, and yields nothing for
            /// any other.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tempBs = currBs;
                if (compound is PgAlterViewSetSchema)
                {
                    var cc = (PgAlterViewSetSchema)compound;

                    foreach (var currBs0 in SetSchemaPropMatcher.MultiMatchCompound(cc.SetSchema, tempBs, ctxt))
                    {
                        tempBs = currBs0;
                        yield return tempBs;
                    }
                }
            }

            /// <summary>
            /// Produces "(PgAlterViewSetSchema _: ((@`_.SetSchema` :T)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAlterViewSetSchema _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SetSchema` :");
                SetSchemaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PgAnalyzeSkipLocked by type alone, since it holds no property matchers.
        /// </summary>
        public class PgAnalyzeSkipLockedMatcher : BaseTypeMatcher
        {
            public PgAnalyzeSkipLockedMatcher()
            {
            }

            /// <summary>
            /// Any PgAnalyzeSkipLocked node succeeds with a result carrying no new bindings.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAnalyzeSkipLocked)
                {
                    var cc = (PgAnalyzeSkipLocked)compound;

                    IMatchResult resultBs;
                    resultBs = new MatchResult(true);

                    return resultBs;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Yields the incoming bindings once, unchanged, for a PgAnalyzeSkipLocked node, and
            /// nothing for any other node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tempBs = currBs;
                if (compound is PgAnalyzeSkipLocked)
                {
                    var cc = (PgAnalyzeSkipLocked)compound;

                    yield return tempBs;
                }
            }

            /// <summary>
            /// With no properties, only the type part "(PgAnalyzeSkipLocked _)" is written, without
            /// the ": (...)" property list the other matchers add.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAnalyzeSkipLocked _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgAnalyzeSpecification node by its Options list, using a sequence matcher over
        /// IPgAnalyzeOption elements instead of a single-node matcher.
        /// </summary>
        public class PgAnalyzeSpecificationMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<IPgAnalyzeOption> OptionsPropMatcher;

            public PgAnalyzeSpecificationMatcher(ISeqMatcher<IPgAnalyzeOption> OptionsPropMatcher)
            {
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAnalyzeSpecification)
                {
                    var cc = (PgAnalyzeSpecification)compound;

                    IMatchResult m1, resultBs;
                    resultBs = new MatchResult(true);
                    // The sequence matcher is called with 0 and the full Options list, and its
                    // failure is returned unchanged.
                    m1 = this.OptionsPropMatcher.Match(0, cc.Options);
                    if (!m1.Success) return m1;
                    resultBs = resultBs.Combine(m1);

                    return resultBs;
                }
                else
                    return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tempBs = currBs;
                if (compound is PgAnalyzeSpecification)
                {
                    var cc = (PgAnalyzeSpecification)compound;

                    // The sequence matcher is called with 0, the list and currBs, and each binding
                    // set it yields is passed straight through.
                    foreach (var currBs0 in OptionsPropMatcher.MultiMatch(0, cc.Options, tempBs, ctxt))
                    {
                        tempBs = currBs0;
                        yield return tempBs;
                    }
                }
            }

            /// <summary>
            /// Produces "(PgAnalyzeSpecification _: ((@`_.Options` :L)))", where L is appended by
            /// the sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAnalyzeSpecification _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class PgAnalyzeStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Single-node sub-matcher for the Analyze property.
            /// </summary>
            private IMatcher AnalyzePropMatcher;
            /// <summary>
            /// Sequence matcher over the IPgAnalyzeOption elements of the analyze options.
            /// </summary>
            private ISeqMatcher<IPgAnalyzeOption> AnalyzeOptionsPropMatcher;
            /// <summary>
            /// Sequence matcher over IPgAnalyzeTableColumn elements, kept apart from the options
            /// matcher because the element types differ.
            /// </summary>
            private ISeqMatcher<IPgAnalyzeTableColumn> TableColumnPropMatcher;

            /// <summary>
            /// Stores the three sub-matchers as given, without checks.
            /// </summary>
            public PgAnalyzeStatementMatcher(IMatcher AnalyzePropMatcher, ISeqMatcher<IPgAnalyzeOption> AnalyzeOptionsPropMatcher, ISeqMatcher<IPgAnalyzeTableColumn> TableColumnPropMatcher)
            {
                this.AnalyzePropMatcher = AnalyzePropMatcher;
                this.AnalyzeOptionsPropMatcher = AnalyzeOptionsPropMatcher;
                this.TableColumnPropMatcher = TableColumnPropMatcher;
            }

        }

    }
}

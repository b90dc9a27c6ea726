using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;

using SnowFlake.Common.Script.Ast;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable CS0169

namespace Miberia.Ora.Script.Ast.AMG
{
/*[GENERATED-CODE][[*/
[ExcludeFromCodeCoverage]
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// One factory per processor instance, created with it.
    /// </summary>
    public ASTMatcherFactory Factory = new ASTMatcherFactory();

    public MatcherProcessor()
    {
        // The table has 109 slots and is indexed by the numeric value of each OrasConstants
        // member, so every constant registered here must be below 109 or construction throws
        // IndexOutOfRangeException. Slots that no line assigns stay null.
        functions = new Func<ICompound, IPrepareContext, IMatcher>[109];
        // Each slot maps a node kind to the method that prepares its matcher. Registering the same
        // constant twice keeps only the later assignment.
        functions[(int)OrasConstants.DeclarationItemStat] = this.PrepareDeclarationItemStatMatcher;
        functions[(int)OrasConstants.CreateWrappedElement] = this.PrepareCreateWrappedElementMatcher;
        functions[(int)OrasConstants.EmptyStat] = this.PrepareEmptyStatMatcher;
        functions[(int)OrasConstants.StatWithTermination] = this.PrepareStatWithTerminationMatcher;
        functions[(int)OrasConstants.Unit] = this.PrepareUnitMatcher;
        functions[(int)OrasConstants.WrappedBody] = this.PrepareWrappedBodyMatcher;
        functions[(int)OrasConstants.WrappedLineCompound] = this.PrepareWrappedLineCompoundMatcher;
        functions[(int)OrasConstants.AcceptFormatOption] = this.PrepareAcceptFormatOptionMatcher;
        functions[(int)OrasConstants.AcceptPromptClause] = this.PrepareAcceptPromptClauseMatcher;
        functions[(int)OrasConstants.DataTypeOption] = this.PrepareDataTypeOptionMatcher;
        functions[(int)OrasConstants.DefaultClause] = this.PrepareDefaultClauseMatcher;
        functions[(int)OrasConstants.HideClause] = this.PrepareHideClauseMatcher;
        functions[(int)OrasConstants.PromptOption] = this.PreparePromptOptionMatcher;
        functions[(int)OrasConstants.AttributeAliasOption] = this.PrepareAttributeAliasOptionMatcher;
        functions[(int)OrasConstants.AttributeClearOption] = this.PrepareAttributeClearOptionMatcher;
        functions[(int)OrasConstants.AttributeFormatOption] = this.PrepareAttributeFormatOptionMatcher;
        functions[(int)OrasConstants.AttributeLikeOption] = this.PrepareAttributeLikeOptionMatcher;
        functions[(int)OrasConstants.AttributeOnOffOption] = this.PrepareAttributeOnOffOptionMatcher;
        functions[(int)OrasConstants.DuplicatesAction] = this.PrepareDuplicatesActionMatcher;
        functions[(int)OrasConstants.SkipAction] = this.PrepareSkipActionMatcher;
        functions[(int)OrasConstants.ColumnAliasOption] = this.PrepareColumnAliasOptionMatcher;
        functions[(int)OrasConstants.ColumnClearOption] = this.PrepareColumnClearOptionMatcher;
        functions[(int)OrasConstants.ColumnFormatOption] = this.PrepareColumnFormatOptionMatcher;
        functions[(int)OrasConstants.ColumnLikeOption] = this.PrepareColumnLikeOptionMatcher;
        functions[(int)OrasConstants.ColumnOnOffOption] = this.PrepareColumnOnOffOptionMatcher;
        functions[(int)OrasConstants.EntmapClause] = this.PrepareEntmapClauseMatcher;
        functions[(int)OrasConstants.FoldAfterClause] = this.PrepareFoldAfterClauseMatcher;
        functions[(int)OrasConstants.FoldBeforeClause] = this.PrepareFoldBeforeClauseMatcher;
        functions[(int)OrasConstants.HeadingClause] = this.PrepareHeadingClauseMatcher;
        functions[(int)OrasConstants.JustifyClause] = this.PrepareJustifyClauseMatcher;
        functions[(int)OrasConstants.NewLineClause] = this.PrepareNewLineClauseMatcher;
        functions[(int)OrasConstants.NewValueClause] = this.PrepareNewValueClauseMatcher;
        functions[(int)OrasConstants.NullClause] = this.PrepareNullClauseMatcher;
        functions[(int)OrasConstants.OldValueClause] = this.PrepareOldValueClauseMatcher;
        functions[(int)OrasConstants.PrintOptionClause] = this.PreparePrintOptionClauseMatcher;
        functions[(int)OrasConstants.WrappedTruncatedClause] = this.PrepareWrappedTruncatedClauseMatcher;
        functions[(int)OrasConstants.ComputeFunctionOption] = this.PrepareComputeFunctionOptionMatcher;
        functions[(int)OrasConstants.ComputeLabelClause] = this.PrepareComputeLabelClauseMatcher;
        functions[(int)OrasConstants.ComputeOfOption] = this.PrepareComputeOfOptionMatcher;
        functions[(int)OrasConstants.ComputeOnOption] = this.PrepareComputeOnOptionMatcher;
        functions[(int)OrasConstants.ComputeOption] = this.PrepareComputeOptionMatcher;
        functions[(int)OrasConstants.ComputeReportClause] = this.PrepareComputeReportClauseMatcher;
        functions[(int)OrasConstants.Accept] = this.PrepareAcceptMatcher;
        functions[(int)OrasConstants.AliasClause] = this.PrepareAliasClauseMatcher;
        functions[(int)OrasConstants.Append] = this.PrepareAppendMatcher;
        functions[(int)OrasConstants.ArchiveLog] = this.PrepareArchiveLogMatcher;
        functions[(int)OrasConstants.AssignmentStatement] = this.PrepareAssignmentStatementMatcher;
        functions[(int)OrasConstants.Attribute] = this.PrepareAttributeMatcher;
        functions[(int)OrasConstants.Break] = this.PrepareBreakMatcher;
        functions[(int)OrasConstants.BreakAction] = this.PrepareBreakActionMatcher;
        functions[(int)OrasConstants.Btitle] = this.PrepareBtitleMatcher;
        functions[(int)OrasConstants.Change] = this.PrepareChangeMatcher;
        functions[(int)OrasConstants.Clear] = this.PrepareClearMatcher;
        functions[(int)OrasConstants.ClearClause] = this.PrepareClearClauseMatcher;
        functions[(int)OrasConstants.Column] = this.PrepareColumnMatcher;
        functions[(int)OrasConstants.Compute] = this.PrepareComputeMatcher;
        functions[(int)OrasConstants.ContinueClause] = this.PrepareContinueClauseMatcher;
        functions[(int)OrasConstants.Define] = this.PrepareDefineMatcher;
        functions[(int)OrasConstants.ExitClause] = this.PrepareExitClauseMatcher;
        functions[(int)OrasConstants.ExitClauseArgument] = this.PrepareExitClauseArgumentMatcher;
        functions[(int)OrasConstants.FormatClause] = this.PrepareFormatClauseMatcher;
        functions[(int)OrasConstants.Host] = this.PrepareHostMatcher;
        functions[(int)OrasConstants.LikeClause] = this.PrepareLikeClauseMatcher;
        functions[(int)OrasConstants.LiteralExpr] = this.PrepareLiteralExprMatcher;
        functions[(int)OrasConstants.OnOffClause] = this.PrepareOnOffClauseMatcher;
        functions[(int)OrasConstants.PrintSpecFormatOption] = this.PreparePrintSpecFormatOptionMatcher;
        functions[(int)OrasConstants.Prompt] = this.PreparePromptMatcher;
        functions[(int)OrasConstants.Remark] = this.PrepareRemarkMatcher;
        functions[(int)OrasConstants.Set] = this.PrepareSetMatcher;
        functions[(int)OrasConstants.SetArgument] = this.PrepareSetArgumentMatcher;
        functions[(int)OrasConstants.Show] = this.PrepareShowMatcher;
        functions[(int)OrasConstants.Spool] = this.PrepareSpoolMatcher;
        functions[(int)OrasConstants.Start] = this.PrepareStartMatcher;
        functions[(int)OrasConstants.TitleOption] = this.PrepareTitleOptionMatcher;
        functions[(int)OrasConstants.WheneverError] = this.PrepareWheneverErrorMatcher;
        functions[(int)OrasConstants.AnalyticViewOption] = this.PrepareAnalyticViewOptionMatcher;
        functions[(int)OrasConstants.AttributeDimensionOption] = this.PrepareAttributeDimensionOptionMatcher;
        functions[(int)OrasConstants.JavaClassOption] = this.PrepareJavaClassOptionMatcher;
        functions[(int)OrasConstants.PackageBodyOption] = this.PreparePackageBodyOptionMatcher;
        functions[(int)OrasConstants.ShowErrorOption] = this.PrepareShowErrorOptionMatcher;
        functions[(int)OrasConstants.ShowParameterOption] = this.PrepareShowParameterOptionMatcher;
        functions[(int)OrasConstants.ShowRecyclebinOption] = this.PrepareShowRecyclebinOptionMatcher;
        functions[(int)OrasConstants.ShowSingleOption] = this.PrepareShowSingleOptionMatcher;
        functions[(int)OrasConstants.SingleNameErrorArgument] = this.PrepareSingleNameErrorArgumentMatcher;
        functions[(int)OrasConstants.TypeBodyOption] = this.PrepareTypeBodyOptionMatcher;
    }

    /* Match functions */

    public class OrasDeclarationItemStatMatcher : BaseTypeMatcher
    {
        private IMatcher ItemDeclarationPropMatcher;

        /// <summary>
        /// The child matcher is stored as given and is used by Match, MultiMatchCompound and the
        /// pattern text alike.
        /// </summary>
        public OrasDeclarationItemStatMatcher(IMatcher ItemDeclarationPropMatcher)
        {
            this.ItemDeclarationPropMatcher = ItemDeclarationPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;

            // A type test failure is the only path to MatchResult.Fail in this method. A child
            // failure returns the child's result instead.
            if (compound is OrasDeclarationItemStat c)
            {
                // The match starts as a success with no bindings, and each member result is folded
                // into it.
                res = new MatchResult(true);

                IMatchResult resItemDeclarationProp = this.ItemDeclarationPropMatcher.MatchCompound(c.ItemDeclaration);
                if (!resItemDeclarationProp.Success)
                {
                    return resItemDeclarationProp;
                }
                res = res.Combine(resItemDeclarationProp);
            }
            else
            {
                res = MatchResult.Fail;
            }

            return res;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currB = currBs;

            // A node of another type yields an empty sequence here rather than a failed result, so
            // callers see "no alternatives" instead of a Fail value.
            if (compound is OrasDeclarationItemStat c)
            {
                // Each alternative binding of the child is passed on unchanged as one result, so
                // this yields exactly as many results as the child matcher does.
                foreach (IMatchResult m in ItemDeclarationPropMatcher.MultiMatchCompound(c.ItemDeclaration, currB, ctxt))
                {
                    currB = m;
                    yield return currB;
                }
            }
        }

        /// <summary>
        /// This writes the matcher back as pattern text. For a child that prints X, the output is
        /// "(OrasDeclarationItemStat _: ((@`_.ItemDeclaration` :X)))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OrasDeclarationItemStat _");
            builder.Append(": ("); // One member could match {declaration}* so we need parenthesis

            builder.Append("(");
            builder.Append("@`_.ItemDeclaration` :");
            this.ItemDeclarationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")"); // _
            builder.Append(")");
        }
    }
    public class OrasCreateWrappedElementMatcher : BaseTypeMatcher
    {
        private IMatcher DeclarationPropMatcher;
        private IMatcher WrappedBodyPropMatcher;

        /// <summary>
        /// The argument order is Declaration then WrappedBody. It must line up with the member
        /// order used by Match, MultiMatchCompound and the pattern text.
        /// </summary>
        public OrasCreateWrappedElementMatcher(IMatcher DeclarationPropMatcher, IMatcher WrappedBodyPropMatcher)
        {
            this.DeclarationPropMatcher = DeclarationPropMatcher;
            this.WrappedBodyPropMatcher = WrappedBodyPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;

            if (compound is OrasCreateWrappedElement c)
            {
                res = new MatchResult(true);

                // Members are checked in declaration order, and the first failing member ends the
                // match. Its own result is returned rather than MatchResult.Fail, so whatever that
                // result carries reaches the caller.
                IMatchResult resDeclarationProp = this.DeclarationPropMatcher.MatchCompound(c.Declaration);
                if (!resDeclarationProp.Success)
                {
                    return resDeclarationProp;
                }
                // Combining only after a success keeps failed child results out of the accumulated
                // bindings.
                res = res.Combine(resDeclarationProp);
                IMatchResult resWrappedBodyProp = this.WrappedBodyPropMatcher.MatchCompound(c.WrappedBody);
                if (!resWrappedBodyProp.Success)
                {
                    return resWrappedBodyProp;
                }
                res = res.Combine(resWrappedBodyProp);
            }
            else
            {
                res = MatchResult.Fail;
            }

            return res;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currB = currBs;

            if (compound is OrasCreateWrappedElement c)
            {
                // This is backtracking over both members. For every binding produced for
                // Declaration, WrappedBody is matched again starting from that binding. If
                // Declaration gives 2 alternatives and WrappedBody gives 3 for each, 6 results are
                // yielded.
                foreach (IMatchResult _m0 in DeclarationPropMatcher.MultiMatchCompound(c.Declaration, currB, ctxt))
                {
                    // currB must be reset from the outer result before the inner loop starts. The
                    // inner loop overwrites currB, and without this reset the next Declaration
                    // alternative would start from the previous WrappedBody binding.
                    currB = _m0;
                    foreach (IMatchResult m in WrappedBodyPropMatcher.MultiMatchCompound(c.WrappedBody, currB, ctxt))
                    {
                        currB = m;
                        yield return currB;
                    }
                }
            }
        }

        /// <summary>
        /// The member patterns are joined with "&amp;", so the output is "(OrasCreateWrappedElement
        /// _: ((@`_.Declaration` :D)&amp;(@`_.WrappedBody` :W)))", where D and W are what the child
        /// matchers print.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OrasCreateWrappedElement _");
            builder.Append(": ("); // One member could match {declaration}* so we need parenthesis

            builder.Append("(");
            builder.Append("@`_.Declaration` :");
            this.DeclarationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // The members are separated by "&" with no surrounding spaces. The order follows the
            // order in which Match checks them.
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.WrappedBody` :");
            this.WrappedBodyPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")"); // _
            builder.Append(")");
        }
    }
    public class OrasEmptyStatMatcher : BaseTypeMatcher
    {
        private IMatcher TerminationPropMatcher;

        /// <summary>
        /// The termination matcher is applied to an atom, so it must support MatchAtom and
        /// MultiMatchAtom.
        /// </summary>
        public OrasEmptyStatMatcher(IMatcher TerminationPropMatcher)
        {
            this.TerminationPropMatcher = TerminationPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;

            if (compound is OrasEmptyStat c)
            {
                res = new MatchResult(true);

                // Termination is an atom rather than a compound, so the atom entry points are used
                // here and in MultiMatchAtom below.
                IMatchResult resTerminationProp = this.TerminationPropMatcher.MatchAtom(c.Termination);
                if (!resTerminationProp.Success)
                {
                    return resTerminationProp;
                }
                res = res.Combine(resTerminationProp);
            }
            else
            {
                res = MatchResult.Fail;
            }

            return res;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currB = currBs;

            if (compound is OrasEmptyStat c)
            {
                foreach (IMatchResult m in TerminationPropMatcher.MultiMatchAtom(c.Termination, currB, ctxt))
                {
                    currB = m;
                    yield return currB;
                }
            }
        }

        /// <summary>
        /// This produces "(OrasEmptyStat _: ((@`_.Termination` :T)))", where T is the termination
        /// matcher's own text.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OrasEmptyStat _");
            builder.Append(": ("); // One member could match {declaration}* so we need parenthesis

            builder.Append("(");
            builder.Append("@`_.Termination` :");
            this.TerminationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")"); // _
            builder.Append(")");
        }
    }

}
/*]]*/
}

/*
 * Sets up a dispatch table from node-kind constants to matcher-preparation delegates and defines
 * matchers for three node types: declaration-item statements, wrapped creation elements and empty
 * statements. Each matcher tests the compound's runtime type, then checks its child properties in
 * a fixed order. Match stops at the first failing child and otherwise folds the child results into
 * one success. MultiMatchCompound passes the running binding result from one child into the next,
 * so later children see earlier bindings, and it yields every combination lazily.
 * GenerateMatchinePattern writes a parenthesised text pattern by nesting each child matcher's own
 * pattern.
 */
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
    /// Each processor instance creates its own factory; the field is public and writable, so
    /// callers can replace it after construction.
    /// </summary>
    public ASTMatcherFactory Factory = new ASTMatcherFactory();

    public MatcherProcessor()
    {
        // The table has 109 slots indexed by OrasConstants values, so every constant used below
        // must be in 0..108 or construction throws IndexOutOfRangeException. Slots that no line
        // below assigns stay null. If two constants share a value, the later assignment wins.
        functions = new Func<ICompound, IPrepareContext, IMatcher>[109];
        // The delegates are bound to this instance, so any override in a derived class is what
        // runs when a slot is invoked. The constructor registers 85 entries in total.
        functions[OrasConstants.DeclarationItemStat] = this.PrepareDeclarationItemStatMatcher;
        functions[OrasConstants.CreateWrappedElement] = this.PrepareCreateWrappedElementMatcher;
        functions[OrasConstants.EmptyStat] = this.PrepareEmptyStatMatcher;
        functions[OrasConstants.StatWithTermination] = this.PrepareStatWithTerminationMatcher;
        functions[OrasConstants.Unit] = this.PrepareUnitMatcher;
        functions[OrasConstants.WrappedBody] = this.PrepareWrappedBodyMatcher;
        functions[OrasConstants.WrappedLineCompound] = this.PrepareWrappedLineCompoundMatcher;
        functions[OrasConstants.AcceptFormatOption] = this.PrepareAcceptFormatOptionMatcher;
        functions[OrasConstants.AcceptPromptClause] = this.PrepareAcceptPromptClauseMatcher;
        functions[OrasConstants.DataTypeOption] = this.PrepareDataTypeOptionMatcher;
        functions[OrasConstants.DefaultClause] = this.PrepareDefaultClauseMatcher;
        functions[OrasConstants.HideClause] = this.PrepareHideClauseMatcher;
        functions[OrasConstants.PromptOption] = this.PreparePromptOptionMatcher;
        functions[OrasConstants.AttributeAliasOption] = this.PrepareAttributeAliasOptionMatcher;
        functions[OrasConstants.AttributeClearOption] = this.PrepareAttributeClearOptionMatcher;
        functions[OrasConstants.AttributeFormatOption] = this.PrepareAttributeFormatOptionMatcher;
        functions[OrasConstants.AttributeLikeOption] = this.PrepareAttributeLikeOptionMatcher;
        functions[OrasConstants.AttributeOnOffOption] = this.PrepareAttributeOnOffOptionMatcher;
        functions[OrasConstants.DuplicatesAction] = this.PrepareDuplicatesActionMatcher;
        functions[OrasConstants.SkipAction] = this.PrepareSkipActionMatcher;
        functions[OrasConstants.ColumnAliasOption] = this.PrepareColumnAliasOptionMatcher;
        functions[OrasConstants.ColumnClearOption] = this.PrepareColumnClearOptionMatcher;
        functions[OrasConstants.ColumnFormatOption] = this.PrepareColumnFormatOptionMatcher;
        functions[OrasConstants.ColumnLikeOption] = this.PrepareColumnLikeOptionMatcher;
        functions[OrasConstants.ColumnOnOffOption] = this.PrepareColumnOnOffOptionMatcher;
        functions[OrasConstants.EntmapClause] = this.PrepareEntmapClauseMatcher;
        functions[OrasConstants.FoldAfterClause] = this.PrepareFoldAfterClauseMatcher;
        functions[OrasConstants.FoldBeforeClause] = this.PrepareFoldBeforeClauseMatcher;
        functions[OrasConstants.HeadingClause] = this.PrepareHeadingClauseMatcher;
        functions[OrasConstants.JustifyClause] = this.PrepareJustifyClauseMatcher;
        functions[OrasConstants.NewLineClause] = this.PrepareNewLineClauseMatcher;
        functions[OrasConstants.NewValueClause] = this.PrepareNewValueClauseMatcher;
        functions[OrasConstants.NullClause] = this.PrepareNullClauseMatcher;
        functions[OrasConstants.OldValueClause] = this.PrepareOldValueClauseMatcher;
        functions[OrasConstants.PrintOptionClause] = this.PreparePrintOptionClauseMatcher;
        functions[OrasConstants.WrappedTruncatedClause] = this.PrepareWrappedTruncatedClauseMatcher;
        functions[OrasConstants.ComputeFunctionOption] = this.PrepareComputeFunctionOptionMatcher;
        functions[OrasConstants.ComputeLabelClause] = this.PrepareComputeLabelClauseMatcher;
        functions[OrasConstants.ComputeOfOption] = this.PrepareComputeOfOptionMatcher;
        functions[OrasConstants.ComputeOnOption] = this.PrepareComputeOnOptionMatcher;
        functions[OrasConstants.ComputeOption] = this.PrepareComputeOptionMatcher;
        functions[OrasConstants.ComputeReportClause] = this.PrepareComputeReportClauseMatcher;
        functions[OrasConstants.Accept] = this.PrepareAcceptMatcher;
        functions[OrasConstants.AliasClause] = this.PrepareAliasClauseMatcher;
        functions[OrasConstants.Append] = this.PrepareAppendMatcher;
        functions[OrasConstants.ArchiveLog] = this.PrepareArchiveLogMatcher;
        functions[OrasConstants.AssignmentStatement] = this.PrepareAssignmentStatementMatcher;
        functions[OrasConstants.Attribute] = this.PrepareAttributeMatcher;
        functions[OrasConstants.Break] = this.PrepareBreakMatcher;
        functions[OrasConstants.BreakAction] = this.PrepareBreakActionMatcher;
        functions[OrasConstants.Btitle] = this.PrepareBtitleMatcher;
        functions[OrasConstants.Change] = this.PrepareChangeMatcher;
        functions[OrasConstants.Clear] = this.PrepareClearMatcher;
        functions[OrasConstants.ClearClause] = this.PrepareClearClauseMatcher;
        functions[OrasConstants.Column] = this.PrepareColumnMatcher;
        functions[OrasConstants.Compute] = this.PrepareComputeMatcher;
        functions[OrasConstants.ContinueClause] = this.PrepareContinueClauseMatcher;
        functions[OrasConstants.Define] = this.PrepareDefineMatcher;
        functions[OrasConstants.ExitClause] = this.PrepareExitClauseMatcher;
        functions[OrasConstants.ExitClauseArgument] = this.PrepareExitClauseArgumentMatcher;
        functions[OrasConstants.FormatClause] = this.PrepareFormatClauseMatcher;
        functions[OrasConstants.Host] = this.PrepareHostMatcher;
        functions[OrasConstants.LikeClause] = this.PrepareLikeClauseMatcher;
        functions[OrasConstants.LiteralExpr] = this.PrepareLiteralExprMatcher;
        functions[OrasConstants.OnOffClause] = this.PrepareOnOffClauseMatcher;
        functions[OrasConstants.PrintSpecFormatOption] = this.PreparePrintSpecFormatOptionMatcher;
        functions[OrasConstants.Prompt] = this.PreparePromptMatcher;
        functions[OrasConstants.Remark] = this.PrepareRemarkMatcher;
        functions[OrasConstants.Set] = this.PrepareSetMatcher;
        functions[OrasConstants.SetArgument] = this.PrepareSetArgumentMatcher;
        functions[OrasConstants.Show] = this.PrepareShowMatcher;
        functions[OrasConstants.Spool] = this.PrepareSpoolMatcher;
        functions[OrasConstants.Start] = this.PrepareStartMatcher;
        functions[OrasConstants.TitleOption] = this.PrepareTitleOptionMatcher;
        functions[OrasConstants.WheneverError] = this.PrepareWheneverErrorMatcher;
        functions[OrasConstants.AnalyticViewOption] = this.PrepareAnalyticViewOptionMatcher;
        functions[OrasConstants.AttributeDimensionOption] = this.PrepareAttributeDimensionOptionMatcher;
        functions[OrasConstants.JavaClassOption] = this.PrepareJavaClassOptionMatcher;
        functions[OrasConstants.PackageBodyOption] = this.PreparePackageBodyOptionMatcher;
        functions[OrasConstants.ShowErrorOption] = this.PrepareShowErrorOptionMatcher;
        functions[OrasConstants.ShowParameterOption] = this.PrepareShowParameterOptionMatcher;
        functions[OrasConstants.ShowRecyclebinOption] = this.PrepareShowRecyclebinOptionMatcher;
        functions[OrasConstants.ShowSingleOption] = this.PrepareShowSingleOptionMatcher;
        functions[OrasConstants.SingleNameErrorArgument] = this.PrepareSingleNameErrorArgumentMatcher;
        functions[OrasConstants.TypeBodyOption] = this.PrepareTypeBodyOptionMatcher;
    }

    /* Match functions */

    public class OrasDeclarationItemStatMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Receives the ItemDeclaration child of an OrasDeclarationItemStat node; both matching
        /// modes below delegate to it.
        /// </summary>
        private IMatcher ItemDeclarationPropMatcher;

        public OrasDeclarationItemStatMatcher(IMatcher ItemDeclarationPropMatcher)
        {
            this.ItemDeclarationPropMatcher = ItemDeclarationPropMatcher;
        }

        /// <summary>
        /// Produces a single yes/no result. A node of the right type whose child matches gives a
        /// success combined with the child's result; anything else fails.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;

            // A null compound or a node of any other type fails the `is` test and falls through to
            // MatchResult.Fail.
            if (compound is OrasDeclarationItemStat c)
            {
                // Starts from an empty success so that Combine can fold the child's result into
                // it.
                res = new MatchResult(true);

                IMatchResult resItemDeclarationProp = this.ItemDeclarationPropMatcher.MatchCompound(c.ItemDeclaration);
                if (!resItemDeclarationProp.Success)
                {
                    // Returns the child's own failing result rather than MatchResult.Fail, so
                    // callers see exactly what the child matcher reported.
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

        /// <summary>
        /// Lazy iterator: nothing runs until the caller enumerates it. A node of the wrong type
        /// yields an empty sequence rather than a failure result, so callers treat "no results" as
        /// no match.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currB = currBs;

            if (compound is OrasDeclarationItemStat c)
            {
                // The incoming result is handed to the child matcher, which extends it; each
                // alternative the child produces is yielded in turn. For example, three ways to
                // match the child give three results.
                foreach (IMatchResult m in ItemDeclarationPropMatcher.MultiMatchCompound(c.ItemDeclaration, currB, ctxt))
                {
                    currB = m;
                    yield return currB;
                }
            }
        }

        /// <summary>
        /// Appends text of the form (OrasDeclarationItemStat _: ((@`_.ItemDeclaration` :child))),
        /// where child is whatever the nested matcher writes. Opening and closing parentheses must
        /// stay balanced for the pattern to nest inside a parent's pattern.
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
        /// <summary>
        /// Applied to the Declaration child; it is always checked before WrappedBodyPropMatcher.
        /// </summary>
        private IMatcher DeclarationPropMatcher;
        private IMatcher WrappedBodyPropMatcher;

        public OrasCreateWrappedElementMatcher(IMatcher DeclarationPropMatcher, IMatcher WrappedBodyPropMatcher)
        {
            this.DeclarationPropMatcher = DeclarationPropMatcher;
            this.WrappedBodyPropMatcher = WrappedBodyPropMatcher;
        }

        /// <summary>
        /// Checks Declaration first and WrappedBody second. WrappedBody is never evaluated when
        /// Declaration fails, and the returned failure is the Declaration matcher's own result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;

            if (compound is OrasCreateWrappedElement c)
            {
                res = new MatchResult(true);

                IMatchResult resDeclarationProp = this.DeclarationPropMatcher.MatchCompound(c.Declaration);
                if (!resDeclarationProp.Success)
                {
                    return resDeclarationProp;
                }
                res = res.Combine(resDeclarationProp);
                // This runs only after the Declaration result has been combined, so the final
                // success holds both children's contributions in that order.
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

        /// <summary>
        /// Yields the cross product of child alternatives. For example, 2 Declaration results and 3
        /// WrappedBody results for each give 6 yields. A node of the wrong type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currB = currBs;

            if (compound is OrasCreateWrappedElement c)
            {
                // Each Declaration result becomes the starting point for WrappedBody matching, so
                // bindings made on Declaration are visible while WrappedBody is matched.
                foreach (IMatchResult _m0 in DeclarationPropMatcher.MultiMatchCompound(c.Declaration, currB, ctxt))
                {
                    // currB is reset from the outer result on every outer step, so a value left
                    // over from the previous inner loop does not leak into the next Declaration
                    // alternative.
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
        /// Appends (OrasCreateWrappedElement _: ((@`_.Declaration` :A)&amp;(@`_.WrappedBody` :B))),
        /// with A and B written by the two child matchers in property order.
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
            // The ampersand joins the two property sub-patterns, so both must hold for the node to
            // match.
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
        /// <summary>
        /// Applied to the Termination property. That property is matched as an atom, not a
        /// compound, in both matching modes.
        /// </summary>
        private IMatcher TerminationPropMatcher;

        public OrasEmptyStatMatcher(IMatcher TerminationPropMatcher)
        {
            this.TerminationPropMatcher = TerminationPropMatcher;
        }

        /// <summary>
        /// Same shape as the other Match methods, but the single child is a token-like atom, so the
        /// check goes through MatchAtom.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;

            if (compound is OrasEmptyStat c)
            {
                res = new MatchResult(true);

                // Calling MatchCompound here would not fit, because Termination is matched through
                // the atom entry point.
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

        /// <summary>
        /// Yields one result per alternative the Termination matcher produces from the incoming
        /// result. A node of any other type yields an empty sequence.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currB = currBs;

            if (compound is OrasEmptyStat c)
            {
                // MultiMatchAtom mirrors the MatchAtom choice in Match, so the single-result and
                // multi-result modes agree on how Termination is treated.
                foreach (IMatchResult m in TerminationPropMatcher.MultiMatchAtom(c.Termination, currB, ctxt))
                {
                    currB = m;
                    yield return currB;
                }
            }
        }

        /// <summary>
        /// Appends (OrasEmptyStat _: ((@`_.Termination` :T))), with T written by the Termination
        /// matcher. The outer wrapper matches the other two matchers, so patterns for all three
        /// types nest the same way.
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

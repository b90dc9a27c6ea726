// Added: the half of DynamicSqlExprReplacer that the first commit does not hold, written from its caller
// (NewNode), the helpers of the other half that only this half uses, and the marker form that
// DynamicSqlBlockMarker's parser, DynamicSqlBlockAssembler and DynamicSqlLiteralSourceReader read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.DynamicSql.Analysis;
using Miberia.Snow.Common.DynamicSql.Tree;
using Miberia.Snow.Common.Tasks.DynamicSqlAnalysis;

namespace Miberia.Snow.Common.Delegates.DynamicSqlAnalysis
{
    public partial class DynamicSqlExprReplacer
    {
        /// <summary>
        /// The SQL an evaluated EXECUTE argument can run, one parsed branch per value it can take. Each value is
        /// printed as marked text: a variable whose value is known stands as a marker with the id of the assignment
        /// that gave it (so the converted text can be written back there), one whose value is not known as an
        /// UNRESOLVED marker around its name, and the whole as a BARE marker (the argument is that variable) or a
        /// BRANCH marker (the argument is the text itself). A branch that does not parse, or that a graft policy of
        /// the source language abandons, is left out; none at all leaves the argument as it is.
        /// <paramref name="lookedDownMemberFields"/> tells that the argument is a record's field (its value was
        /// read through the record).
        /// </summary>
        private List<ICompound> ParseBranches(IExpressionEvalResult evaluated, DynamicSqlAnalysisContext ctx, string? bareVarName, out bool lookedDownMemberFields)
        {
            lookedDownMemberFields = bareVarName?.Contains('.') == true;
            var branches = new List<ICompound>();
            var branchSqls = new List<string>();
            if (loader == null)
                return branches;

            foreach (var value in Values(evaluated))
            {
                var text = new StringBuilder();
                RenderSegments(value.Segments, text);
                if (string.IsNullOrWhiteSpace(text.ToString()))
                    continue;
                var head = bareVarName != null ? DynamicSqlBlockMarker.BareFlag + bareVarName : DynamicSqlBlockMarker.BranchFlag;
                var marked = DynamicSqlBlockMarker.OpenPrefix + head + DynamicSqlBlockMarker.CommentEnd + text + DynamicSqlBlockMarker.ClosePrefix + head + DynamicSqlBlockMarker.CommentEnd;

                var root = TryParse(marked + Environment.NewLine, ctx, branches.Count);
                string? printed = null;
                if (root != null)
                {
                    try
                    {
                        printed = CommonUtils.PrettyPrint(root, null, true, false);
                    }
                    catch (Exception)
                    {
                        printed = null;
                    }
                }

                // A branch that did not parse whole (an error node, a missing token, a marker lost on the way).
                if (printed == null || HasErrorRecoveredIf(root) || PrintedBranchHasMissingNode(printed)
                    || (bareVarName != null && !PrintedBranchHasBareWrap(printed, bareVarName)))
                {
                    if (!ShouldAbandonBranch(marked, ctx))
                        ctx.MarkDynamicSqlParsingError();
                    continue;
                }

                if (ShouldAbandonParsedBranch(marked, ctx))
                    continue;

                branchSqls.Add(marked);
                branches.Add(root);
            }

            MarkIfAllBranchesCommentOnly(branchSqls, ctx);
            return branches;
        }

        /// <summary>The values an evaluated argument can take: each arm of a conditional, the value itself when it is known.</summary>
        private static IEnumerable<IExpressionEvalResult> Values(IExpressionEvalResult evaluated)
        {
            if (evaluated.IsConditional() && evaluated.BranchResults != null)
            {
                foreach (var arm in evaluated.BranchResults)
                {
                    foreach (var value in Values(arm))
                        yield return value;
                }
            }
            else if (evaluated.IsCertain() && evaluated.Segments != null)
            {
                yield return evaluated;
            }
        }

        private static void RenderSegments(IReadOnlyList<IDynamicSqlSegment>? segments, StringBuilder text)
        {
            if (segments == null)
                return;
            foreach (var segment in segments)
            {
                switch (segment)
                {
                    case LiteralSegment literal:
                        text.Append(literal.Text);
                        break;
                    // A known value read through a variable: marked with the assignment it came from (a
                    // REPLACE over it is not replayed, so that one stands as not known).
                    case VariableRefSegment varRef when varRef is not ReplacedVariableRefSegment
                        && varRef.State.IsCertain() && varRef.State.Segments != null:
                        if (varRef.OriginAssignmentId == 0)
                        {
                            RenderSegments(varRef.State.Segments, text);
                            break;
                        }
                        text.Append(DynamicSqlBlockMarker.OpenPrefix).Append(varRef.OriginAssignmentId).Append(':').Append(varRef.VariableName).Append(DynamicSqlBlockMarker.CommentEnd);
                        RenderSegments(varRef.State.Segments, text);
                        text.Append(DynamicSqlBlockMarker.ClosePrefix).Append(varRef.OriginAssignmentId).Append(':').Append(varRef.VariableName).Append(DynamicSqlBlockMarker.CommentEnd);
                        break;
                    case VariableRefSegment varRef:
                        text.Append(DynamicSqlBlockMarker.OpenPrefix).Append(DynamicSqlBlockMarker.UnresolvedFlag).Append(varRef.VariableName).Append(DynamicSqlBlockMarker.CommentEnd)
                            .Append(varRef.VariableName)
                            .Append(DynamicSqlBlockMarker.ClosePrefix).Append(DynamicSqlBlockMarker.UnresolvedFlag).Append(varRef.VariableName).Append(DynamicSqlBlockMarker.CommentEnd);
                        break;
                }
            }
        }

        /// <summary>The branch parsed in the source language, or null when it does not parse without errors.</summary>
        private ICompound? TryParse(string text, DynamicSqlAnalysisContext ctx, int index)
        {
            var itemName = Path.GetFileNameWithoutExtension(ctx.CurrentItem?.SourceBuilder?.Name ?? "dynamic") + "_dynamic_sql_" + index;
            try
            {
                var source = loader.Load(ctx.SourceLanguage, itemName, text);
                return source?.Root != null && source.Errors is not { Count: > 0 } ? source.Root : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

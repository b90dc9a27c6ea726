/*
 * Builds, for each open select, a plan describing a JSON_TABLE whose document is a column
 * reference, plus taints that affect it. State lives on the context: JsonTableBuffers maps a
 * select body to its plan, and the top of the CurrentSelect stack receives every observation, so
 * nothing is recorded while no select is open. The Observe methods add counts, member references,
 * bare names and qualified asterisk owners to that buffer. FinalizeSelect must run after the
 * select's contents are traversed, because ResolveTaints compares everything collected against the
 * candidate's alias and columns before the plan is stamped as a decoration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    // Observers only buffer per-SELECT facts; FinalizeSelect resolves a
    // buffer into a plan and stamps it on its select.
    internal static class OraJsonTableCorrelatedPreProcess
    {
        private const string AsteriskString = "*";

        // Returns the buffer of the given select, creating it on first use.
        internal static OraJsonTableCorrelatedPlan GetOrCreateBuffer(OraPreprocessContext ctx, OraSelectBody select)
        {
            if (!ctx.JsonTableBuffers.TryGetValue(select, out var plan))
            {
                plan = new OraJsonTableCorrelatedPlan();
                ctx.JsonTableBuffers[select] = plan;
            }
            return plan;
        }

        // Flags the currently open select as containing a nested select.
        internal static void MarkEnclosingHasNested(OraPreprocessContext ctx)
        {
            // The Count check keeps Peek from running when no select is open.
            if (ctx.CurrentSelect.Count > 0)
                GetOrCreateBuffer(ctx, ctx.CurrentSelect.Peek()).HasNestedSelect = true;
        }

        internal static void ObserveJsonTable(SqlJsonTable node, OraPreprocessContext ctx)
        {
            if (ctx.CurrentSelect.Count == 0)
                return;
            var plan = GetOrCreateBuffer(ctx, ctx.CurrentSelect.Peek());
            // Every JSON_TABLE is counted, but only the first one that qualifies becomes the
            // candidate; a rejected one leaves HasCandidate false so a later table can still
            // register.
            plan.JsonTableCount++;
            if (!plan.HasCandidate)
                TryRegisterCandidate(node, plan);
        }

        internal static void ObserveMemberAccess(SqlMemberAccessExpr node, OraPreprocessContext ctx)
        {
            if (ctx.CurrentSelect.Count == 0)
                return;
            var plan = GetOrCreateBuffer(ctx, ctx.CurrentSelect.Peek());
            // Either name may be null or empty; ResolveTaints ignores entries without an owner.
            plan.MemberRefs.Add((
                OraJsonTableTransformationUtils.GetOwnerSimpleName(node),
                OraJsonTableTransformationUtils.GetMemberSimpleName(node)));
        }

        internal static void ObserveBareName(SqlSingleNameExpr node, OraPreprocessContext ctx)
        {
            if (ctx.CurrentSelect.Count == 0)
                return;
            // A null Name gives null text through the conditional access, which the next check
            // rejects.
            var name = ((Atom)node.Name)?.Text;
            // A bare * in the select list is detected later from the select's columns instead.
            if (string.IsNullOrEmpty(name) || name.Equals(AsteriskString, StringComparison.Ordinal))
                return;
            var plan = GetOrCreateBuffer(ctx, ctx.CurrentSelect.Peek());
            plan.BareNames.Add(name);
        }

        internal static void ObserveQualifiedAsterisk(SqlQualifiedAsterisk node, OraPreprocessContext ctx)
        {
            if (ctx.CurrentSelect.Count == 0)
                return;
            // Unqualified asterisks carry no owner and are ignored.
            if (string.IsNullOrEmpty(node.ReferencedTable))
                return;
            var plan = GetOrCreateBuffer(ctx, ctx.CurrentSelect.Peek());
            plan.QualifiedAsteriskOwners.Add(node.ReferencedTable);
        }

        // Removing the buffer first keeps an abandoned no-candidate buffer
        // from lingering; a candidate's plan is resolved and stamped.
        internal static void FinalizeSelect(OraSelectBody select, OraPreprocessContext ctx)
        {
            if (!ctx.JsonTableBuffers.TryGetValue(select, out var plan))
                return;
            ctx.JsonTableBuffers.Remove(select);
            if (!plan.HasCandidate)
                return;
            // Taints are computed before stamping so the decorated plan already carries its flags.
            ResolveTaints(select, plan);
            OraDecorations.SetDecorationJsonTableCorrelatedPlan(select, ctx.ItemInstance, plan);
        }

        private static void TryRegisterCandidate(SqlJsonTable node, OraJsonTableCorrelatedPlan plan)
        {
            // The outer document is either a qualified <owner>.<member> pair
            // or a bare-column name.
            var documentOperand = node.APICommonSyntax?.ContextItem?.ValueExpression;
            string owner, member;
            // For JSON_TABLE(t.doc, ...) the owner is t and the member is doc; both must be
            // non-empty.
            if (documentOperand is SqlMemberAccessExpr memberAccess)
            {
                owner = OraJsonTableTransformationUtils.GetOwnerSimpleName(memberAccess);
                member = OraJsonTableTransformationUtils.GetMemberSimpleName(memberAccess);
                if (string.IsNullOrEmpty(owner) || string.IsNullOrEmpty(member))
                    return;
            }
            else if (documentOperand is SqlSingleNameExpr bareName &&
                     (((Atom)bareName.Name)?.Text is { Length: > 0 } bareText) &&
                     !bareText.Equals(AsteriskString, StringComparison.Ordinal))
            {
                // For JSON_TABLE(doc, ...) there is no owner and doc is the member.
                owner = null;
                member = bareText;
            }
            else
            {
                // Any other operand, such as a function call or a literal, does not qualify.
                return;
            }

            var columns = OraJsonTableTransformationUtils.TryGetSupportedColumns(node);
            if (columns is null)
                return;
            var alias = OraJsonTableTransformationUtils.GetJsonTableAlias(node);
            if (string.IsNullOrEmpty(alias))
                return;

            // Every rejection happens before this point, so a rejected table leaves the plan's
            // fields untouched.
            var columnDefs = columns.TableColumnsClause.ColumnsDefinition.ToList();
            plan.Alias = alias;
            plan.DocumentOwner = owner;
            plan.DocumentMember = member;
            plan.Columns = columnDefs;
            foreach (var cd in columnDefs)
            {
                var columnName = OraJsonTableTransformationUtils.GetColumnSimpleName(cd);
                // Columns without a name are not indexed; a repeated name keeps the last
                // definition.
                if (!string.IsNullOrEmpty(columnName))
                    plan.ColumnDefsByName[columnName] = cd;
            }
            plan.HasCandidate = true;
        }

        // Record-side taints computed once the select has fully traversed.
        private static void ResolveTaints(OraSelectBody select, OraJsonTableCorrelatedPlan plan)
        {
            foreach (var col in select.Columns.OfType<SqlSingleNameExpr>())
            {
                if (col.Name.Text.Equals(AsteriskString, StringComparison.Ordinal))
                    plan.HasBareAsterisk = true;
            }

            // <alias>.<member> referencing a column the JSON_TABLE does not define.
            foreach (var (owner, member) in plan.MemberRefs)
            {
                // With alias jt defining only column a, jt.b sets the flag while jt.a does not;
                // the owner matches the alias ignoring case, and references with any other owner
                // are ignored.
                if (!string.IsNullOrEmpty(owner) &&
                    owner.Equals(plan.Alias, StringComparison.OrdinalIgnoreCase) &&
                    (string.IsNullOrEmpty(member) || !plan.ColumnDefsByName.ContainsKey(member)))
                {
                    plan.HasUnknownAliasMember = true;
                    break;
                }
            }

            foreach (var name in plan.BareNames)
            {
                // For example, a bare a in the select while the JSON_TABLE defines column a sets
                // the flag.
                if (plan.ColumnDefsByName.ContainsKey(name))
                {
                    plan.HasUnqualifiedColumnCollision = true;
                    break;
                }
            }

            foreach (var owner in plan.QualifiedAsteriskOwners)
            {
                // Only t.* with t equal to the alias, ignoring case, sets the flag.
                if (owner.Equals(plan.Alias, StringComparison.OrdinalIgnoreCase))
                {
                    plan.HasQualifiedAsterisk = true;
                    break;
                }
            }
        }
    }
}

/*
 * Translates an Oracle ALTER TABLE statement into the Snowflake tree by sorting its actions,
 * trailing items and memoptimize clauses into native actions and unsupported part kinds. Once the
 * statement text is resolved, disabled-constraint parts are looked up and turned into a drop
 * rewrite or demoted to a constraint-state change. ReplaceTopLevel then picks one outcome: keep
 * the node flagged invalid, copy it as is, emit a single DROP CONSTRAINT or DROP NOT NULL, or keep
 * only the native actions and attach one issue per unsupported family. When nothing native
 * remains, the copy is commented out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Tables;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Registered through MEF under the contract name "Ora-&gt;Snow" as an IExtensibleAstDelegate.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraAlterTableReplacer : OraTopLevelQueryReplaceAstDelegate<OraAlterTableStatement, SqlDataDefinitionLanguage>
    {
        /// <summary>
        /// Every path returns true. The checks run in a fixed order, so the invalid bail-out wins
        /// over every rewrite below it.
        /// </summary>
        protected override bool ReplaceTopLevel(OraAlterTableStatement node, OraToSnowContext ctx, out SqlDataDefinitionLanguage result)
        {
            // Source-level checks read ctx.OriginalNode when it is an ALTER TABLE and fall back to
            // the node being rewritten.
            var origin = ctx.OriginalNode as OraAlterTableStatement ?? node;
            OraDisabledConstraintLookup.RegisterDefinitions(origin, ctx);

            var parts = ClassifyParts(node, out var nativeActions);

            // The extra part has a null target, so it is never resolved. Because the kinds are
            // then non-empty, the constraint-state issue is reported. A lone disabled constraint
            // also stops being the only part, which blocks the single-drop rewrite.
            if (OraDisabledConstraintLookup.OriginAddDroppedDisabledInlineConstraint(origin))
            {
                parts.Add((OraAlterTablePartKind.ConstraintStateChange, null));
            }

            // When markers are unresolved, disabled-constraint parts keep their kind and get no
            // NOT NULL column. Such a lone part then hits the invalid branch further down.
            if (!IsComposedAtRuntime(node))
            {
                ResolveDisabledConstraintRewrites(parts, node, ctx);
            }

            var kinds = parts.Select(part => part.Kind).ToList();

            // Any kind outside the four families, a source DEFAULT ... ON NULL, or doubtful MOVE
            // PARTITION options sends back the untouched node marked as an invalid top-level
            // object.
            if (kinds.Any(kind => !HasFamilyMarker(kind))
                || DropsSourceColumnDefaultModifier(ctx)
                || HasUnseenMovePartitionOptions(node, ctx))
            {
                result = node;
                var cameoIssue = IssueName.DdlStatementNotParsedValid;
                // MultipleConstraints is one such non-family kind and gets its own issue instead
                // of the generic parse issue.
                if (kinds.Contains(OraAlterTablePartKind.MultipleConstraints))
                {
                    cameoIssue = IssueName.SpecialClauseNotSupported;
                }
                EwiProcessor.AddEwiDecoration(result, ctx, cameoIssue);
                Decorations.SetInvalidTopLevelObject(ctx.ItemInstance, result);
                return true;
            }

            // With no parts, every action was classified as native, so the whole statement is
            // copied.
            if (!kinds.Any())
            {
                result = EmitNative(node, ctx);
                return true;
            }

            // Non-null only for exactly one DisabledConstraint part with no native actions beside
            // it.
            var rewriteTarget = SingleDropRewriteTarget(parts, nativeActions);
            if (rewriteTarget != null && IsComposedAtRuntime(node))
            {
                result = node;
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.DdlStatementNotParsedValid);
                Decorations.SetInvalidTopLevelObject(ctx.ItemInstance, result);
                return true;
            }

            // Set only when the lookup resolved the constraint to a NOT NULL column, so the
            // constraint is replaced by dropping NOT NULL on that column.
            if (rewriteTarget != null && rewriteTarget.NotNullColumn != null)
            {
                result = EmitDropNotNull(node, rewriteTarget.NotNullColumn, ctx);
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.DisabledConstraintDropped);
                return true;
            }

            // The single action becomes DROP CONSTRAINT with the target's name and cascade flag.
            // The memoptimize clauses and post items are passed as empty.
            if (rewriteTarget != null)
            {
                var origAlter = node;
                var dropAction = Ora.DropConstraintClause(
                    rewriteTarget.Name,
                    cascade: rewriteTarget.Cascade,
                    keepDropIndex: null);
                var actions = Sequence.Create(new List<SqlAlterTableAction> { dropAction });
                var emptyPost = Sequence<OraPostAlterTableActionItem>.Empty;
                result = origAlter.Copy(
                    tableName: null,
                    readClause: Option<OraTableMemoptimize>.Empty,
                    writeClause: Option<OraTableMemoptimize>.Empty,
                    alterTableAction: actions,
                    items: emptyPost,
                    trackerTokenSource: ctx);
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.DisabledConstraintNotSupported);
                return true;
            }

            // Mixed statement: only the native actions are carried into the copy, and the family
            // parts are reported as issues below.
            if (nativeActions.Any())
            {
                var origAlter = node;
                var actions = Sequence.Create(nativeActions);
                var emptyPost = Sequence<OraPostAlterTableActionItem>.Empty;
                result = origAlter.Copy(
                    tableName: null,
                    readClause: Option<OraTableMemoptimize>.Empty,
                    writeClause: Option<OraTableMemoptimize>.Empty,
                    alterTableAction: actions,
                    items: emptyPost,
                    trackerTokenSource: ctx);
            }
            else
            {
                // Every part belongs to a family and nothing is native; the copy is commented out
                // below.
                result = node.Copy(
                    tableName: null,
                    readClause: null,
                    writeClause: null,
                    alterTableAction: null,
                    items: null,
                    trackerTokenSource: ctx);
            }

            // At most three issues, one per family present, whatever the number of parts in each.
            foreach (var issueName in ReportedIssues(kinds))
            {
                EwiProcessor.AddEwiDecoration(result, ctx, issueName);
            }

            if (!nativeActions.Any())
            {
                Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, result);
            }

            return true;
        }

        /// <summary>
        /// Rewrites parts in place. Parts that are not disabled constraints and parts with a null
        /// target, such as the one added for dropped inline constraints, are skipped.
        /// </summary>
        private static void ResolveDisabledConstraintRewrites(List<(OraAlterTablePartKind Kind, OraConstraintTarget Target)> parts, OraAlterTableStatement node, OraToSnowContext ctx)
        {
            for (var i = 0; i < parts.Count; i++)
            {
                var (kind, target) = parts[i];
                if (kind != OraAlterTablePartKind.DisabledConstraint || target == null)
                {
                    continue;
                }

                var rewrite = OraDisabledConstraintLookup.Resolve(node, target, ctx, out var notNullColumn);
                // DropConstraint keeps the part. DropNotNull with a column attaches that column to
                // the target. Any other result, including DropNotNull without a column, demotes
                // the part to ConstraintStateChange so no drop rewrite is attempted.
                parts[i] = rewrite switch
                {
                    OraDisabledConstraintRewrite.DropConstraint => parts[i],
                    OraDisabledConstraintRewrite.DropNotNull when notNullColumn != null => (kind, new OraConstraintTarget(target.Name, target.Cascade, notNullColumn)),
                    _ => (OraAlterTablePartKind.ConstraintStateChange, target),
                };
            }
        }

        /// <summary>
        /// Builds ALTER COLUMN &lt;column&gt; DROP NOT NULL as the only action, with the
        /// memoptimize clauses and post items passed as empty.
        /// </summary>
        private static OraAlterTableStatement EmitDropNotNull(OraAlterTableStatement node, SqlName column, OraToSnowContext ctx)
        {
            var element = Sf.AlterColumnDefinitionElement(column, Sql.DropColumnNotNullClause());
            var elements = Sequence.Create<SfAlterColumnDefinitionElement, SqlComma>(new List<SfAlterColumnDefinitionElement> { element }, null, false);
            var alterColumn = Sf.AlterColumnDefinition(Sql.AlterModifyKeyword(AlterModify.Alter), columnDefinitionElements: elements);
            var actions = Sequence.Create(new List<SqlAlterTableAction> { alterColumn });
            var emptyPost = Sequence<OraPostAlterTableActionItem>.Empty;
            return node.Copy(
                tableName: null,
                readClause: Option<OraTableMemoptimize>.Empty,
                writeClause: Option<OraTableMemoptimize>.Empty,
                alterTableAction: actions,
                items: emptyPost,
                trackerTokenSource: ctx);
        }

        /// <summary>
        /// Looks at the source tree, not the node being rewritten, for any DEFAULT clause below the
        /// statement whose ON NULL option is set.
        /// </summary>
        private static bool DropsSourceColumnDefaultModifier(OraToSnowContext ctx)
        {
            return ctx.OriginalNode is OraAlterTableStatement origin
                && origin.Descendants(includeSelf: false).OfType<OraDefaultClause>().Any(clause => clause.OnNull.HasValue);
        }

        /// <summary>
        /// True while the node still carries an unresolved marker comment, meaning its text is
        /// assembled at run time.
        /// </summary>
        private static bool IsComposedAtRuntime(OraAlterTableStatement node)
        {
            return MarkerCommentFilter.HasUnresolvedMarker(node);
        }

        /// <summary>
        /// The four kinds the replacer can report. Any other kind, including a trailing item
        /// classified as Native (items always land in parts), forces the invalid path.
        /// </summary>
        private static bool HasFamilyMarker(OraAlterTablePartKind kind)
        {
            switch (kind)
            {
                case OraAlterTablePartKind.DisabledConstraint:
                case OraAlterTablePartKind.ConstraintStateChange:
                case OraAlterTablePartKind.TriggerState:
                case OraAlterTablePartKind.PhysicalProperty:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Yields in a fixed order: constraint state, trigger state, then physical property.
        /// </summary>
        private static IEnumerable<IssueName> ReportedIssues(List<OraAlterTablePartKind> kinds)
        {
            if (kinds.Contains(OraAlterTablePartKind.DisabledConstraint) || kinds.Contains(OraAlterTablePartKind.ConstraintStateChange))
            {
                yield return IssueName.OracleConstraintStateUnimplementedFeature;
            }
            if (kinds.Contains(OraAlterTablePartKind.TriggerState))
            {
                yield return IssueName.OracleTriggerStateUnimplementedFeature;
            }
            if (kinds.Contains(OraAlterTablePartKind.PhysicalProperty))
            {
                yield return IssueName.OraclePhysicalPropertyUnimplementedFeature;
            }
        }

        /// <summary>
        /// Plain copy. It is warned only when the source statement declares a column whose
        /// collation clause is stripped.
        /// </summary>
        private SqlDataDefinitionLanguage EmitNative(OraAlterTableStatement node, OraToSnowContext ctx)
        {
            var copied = node.Copy(
                tableName: null,
                readClause: null,
                writeClause: null,
                alterTableAction: null,
                items: null,
                trackerTokenSource: ctx);
            var original = ctx.OriginalNode as OraAlterTableStatement;
            if (original != null && OraCollationClauses.DeclaresStrippedCollationColumn(original))
            {
                EwiProcessor.AddEwiDecoration(copied, ctx, IssueName.KeywordNotSupportedWithoutEffect);
            }
            return copied;
        }

        /// <summary>
        /// Example: ADD a column (Native) plus DISABLE CONSTRAINT c with a WRITE clause gives
        /// nativeActions [ADD] and parts [(DisabledConstraint, c), (PhysicalProperty, null)].
        /// </summary>
        private static List<(OraAlterTablePartKind Kind, OraConstraintTarget Target)> ClassifyParts(OraAlterTableStatement node, out List<SqlAlterTableAction> nativeActions)
        {
            var parts = new List<(OraAlterTablePartKind Kind, OraConstraintTarget Target)>();
            nativeActions = new List<SqlAlterTableAction>();

            foreach (var action in node.AlterTableAction)
            {
                var kind = OraAlterTableActionClassifier.Classify(action, out var target);
                if (kind == OraAlterTablePartKind.Native)
                {
                    nativeActions.Add(action);
                }
                else
                {
                    parts.Add((kind, target));
                }
            }

            // Trailing items are never treated as native; each one becomes a part, whatever its
            // kind.
            foreach (var item in node.Items)
            {
                var kind = OraAlterTableActionClassifier.ClassifyItem(item, out var target);
                parts.Add((kind, target));
            }

            // READ and WRITE clauses together add a single PhysicalProperty part, not one each.
            if (node.ReadClause.HasValue || node.WriteClause.HasValue)
            {
                parts.Add((OraAlterTablePartKind.PhysicalProperty, null));
            }

            return parts;
        }

        /// <summary>
        /// May still return null when the classifier gave the lone disabled constraint no target,
        /// and the caller then takes the later branches.
        /// </summary>
        private static OraConstraintTarget SingleDropRewriteTarget(List<(OraAlterTablePartKind Kind, OraConstraintTarget Target)> parts, List<SqlAlterTableAction> nativeActions)
        {
            if (nativeActions.Any() || parts.Count != 1 || parts[0].Kind != OraAlterTablePartKind.DisabledConstraint)
            {
                return null;
            }

            return parts[0].Target;
        }

        /// <summary>
        /// False when the statement has no MOVE PARTITION clause. Otherwise the answer depends on
        /// whether the statement sits inside dynamic SQL.
        /// </summary>
        private static bool HasUnseenMovePartitionOptions(OraAlterTableStatement node, OraToSnowContext ctx)
        {
            var moves = node.AlterTableAction.OfType<OraMoveTablePartitionClause>().ToList();
            if (!moves.Any())
            {
                return false;
            }

            // Outside dynamic SQL, the options count as unseen unless an enclosing terminated
            // statement exists and has its termination token.
            if (!ctx.IsInsideDynamicSqlBlock)
            {
                var enclosing = ctx.GetParents().FirstOfType<global::SnowFlake.Common.Script.Ast.IScriptStatWithTermination>(ctx);
                return enclosing == null || !enclosing.HasTerminationToken();
            }

            // Inside dynamic SQL, an option with an unresolved open marker means part of its text
            // is not yet known.
            if (moves.Any(clause => clause.Options.Any(MarkerCommentFilter.HasUnresolvedOpenMarker)))
            {
                return true;
            }

            // Also unseen when no dynamic execution encloses the statement or when that execution
            // has a parsing error.
            var parent = ctx.GetParents().FirstOfType<ISqlDynamicSqlExecution>(ctx);
            return parent == null || Decorations.HasDynamicSqlParsingError(parent, ctx.ItemInstance);
        }
    }
}

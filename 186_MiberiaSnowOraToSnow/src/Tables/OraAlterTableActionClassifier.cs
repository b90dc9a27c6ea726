/*
 * Sorts one Oracle ALTER TABLE action or trailing action item into an OraAlterTablePartKind by
 * matching on its AST node type, so a caller can decide how each part is handled. Classify covers
 * the main action. ClassifyItem covers post-action items and hands enable/disable clauses to
 * ClassifyEnableDisable, the only path that ever sets the out target. ADD COLUMN checks walk down
 * through column definitions, their options and inline constraints to literal defaults. Any
 * unrecognised node ends as NotApplicable, and no method keeps state.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Linq;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.OraToSnow.Tables
{
    /// <summary>
    /// Classifies ALTER TABLE actions without rewriting the action or creating symbol-table entities.
    /// </summary>
    internal static class OraAlterTableActionClassifier
    {
        /// <summary>
        /// Switch arms are tried top to bottom, so each guarded arm must stay above its unguarded
        /// fallback. Classify itself never sets target; it is null on every return.
        /// </summary>
        internal static OraAlterTablePartKind Classify(SqlAlterTableAction action, out OraConstraintTarget target)
        {
            target = null;

            switch (action)
            {
                case OraRenameTable:
                case OraRenameConstraint:
                case OraDropConstraintClause:
                    return OraAlterTablePartKind.Native;
                // An OraAddConstraint whose Value2 holds two or more constraints returns
                // MultipleConstraints here. With exactly one, it falls through to the next arm and
                // is Native.
                case OraAddConstraint add when add.Constraint.HasValue2 && add.Constraint.Value2.Constraints.Count > 1:
                    return OraAlterTablePartKind.MultipleConstraints;
                case OraAddConstraint add when add.Constraint.HasValue2:
                    return OraAlterTablePartKind.Native;
                // Without HasValue2, only a foreign key in Value1 is Native; any other single
                // constraint reaches NotApplicable below.
                case OraAddConstraint add when add.Constraint.Value1 is OraForeignKeyConstraint:
                    return OraAlterTablePartKind.Native;
                case OraAddConstraint:
                    return OraAlterTablePartKind.NotApplicable;
                case SfAddOutOfLineConstraint add:
                    return ClassifyAddedConstraint(add.Constraint);
                case OraModifyConstraintClause:
                    return OraAlterTablePartKind.ConstraintStateChange;
                case OraShrinkClause:
                    return OraAlterTablePartKind.PhysicalProperty;
                // Enumerable.All is true on an empty sequence, so a properties sequence with no
                // items also counts as PhysicalProperty.
                case OraAlterTablePropertiesSequence properties when properties.Properties.All(IsPhysicalProperty):
                    return OraAlterTablePartKind.PhysicalProperty;
                case OraAlterTablePropertiesSequence:
                    return OraAlterTablePartKind.NotApplicable;
                // A partition move counts as physical only if every option is an update-index
                // clause or a physical property; otherwise it falls to NotApplicable below.
                case OraMoveTablePartitionClause move when move.Options.All(IsPhysicalPartitionMoveOption):
                    return OraAlterTablePartKind.PhysicalProperty;
                case OraMoveTablePartitionClause:
                case OraMoveTableClause:
                case OraAlterTableProperties:
                case OraModifyLOBStorageClause:
                case OraAlterVarrayColProperties:
                case OraModifyCollectionRetrieval:
                    return OraAlterTablePartKind.NotApplicable;
                // Only ADD elements that pass IsPlainAddElement are Native; any other ADD element
                // is NotApplicable.
                case SqlAddTableElement add when IsPlainAddElement(add):
                    return OraAlterTablePartKind.Native;
                case SqlAddTableElement:
                    return OraAlterTablePartKind.NotApplicable;
                // An empty Items list passes All and so is classified as Native.
                case OraColumnClausesActionSequence columns when columns.Items.All(IsPlainAddColumn):
                    return OraAlterTablePartKind.Native;
                case OraColumnClausesActionSequence:
                    return OraAlterTablePartKind.NotApplicable;
                case OraRenameColumnClause:
                    return OraAlterTablePartKind.Native;
                default:
                    return OraAlterTablePartKind.NotApplicable;
            }
        }

        internal static OraAlterTablePartKind ClassifyItem(OraPostAlterTableActionItem item, out OraConstraintTarget target)
        {
            target = null;

            switch (item)
            {
                case OraPostAlterTableEnableDisableClause enableDisable:
                    return ClassifyEnableDisable(enableDisable.EnableDisable, out target);
                case OraPostAlterTableAllConstraints:
                    return OraAlterTablePartKind.ConstraintStateChange;
                // HasValue3 is checked before HasValue2, so TriggerState wins over
                // PhysicalProperty when both apply.
                case OraPostAlterTableProperty property when property.Property.HasValue3:
                    return OraAlterTablePartKind.TriggerState;
                case OraPostAlterTableProperty property when property.Property.HasValue2:
                    return OraAlterTablePartKind.PhysicalProperty;
                default:
                    return OraAlterTablePartKind.NotApplicable;
            }
        }

        internal static OraAlterTablePartKind ClassifyEnableDisable(
            OraEnableDisableClause clause,
            out OraConstraintTarget target)
        {
            target = null;

            // DisabledConstraint needs all of these: the DISABLE keyword, a HasValue2 constraint,
            // no explicit VALIDATE (NOVALIDATE or none is fine), no USING INDEX and no EXCEPTIONS
            // clause. ENABLE, or DISABLE VALIDATE, gives ConstraintStateChange with a null target.
            if (clause.EnableDisableKeyword.Kind == Miberia.AnsiSql.AST.Keyword.Disable &&
                clause.Constraint.HasValue2 &&
                !(clause.ValidateNoValidate.HasValue && clause.ValidateNoValidate.Value.Text.Equals("VALIDATE", StringComparison.OrdinalIgnoreCase)) &&
                !clause.UsingIndex.HasValue &&
                !clause.ExceptionsClause.HasValue)
            {
                // The target records the constraint's Value2 and whether CASCADE was written; for
                // example, a DISABLE with CASCADE yields a target with cascade set to true.
                target = new OraConstraintTarget(clause.Constraint.Value2, clause.Cascade.HasValue);
                return OraAlterTablePartKind.DisabledConstraint;
            }

            return OraAlterTablePartKind.ConstraintStateChange;
        }

        /// <summary>
        /// Only unique and referential out-of-line definitions are Native; any other table
        /// constraint, such as a check, is NotApplicable.
        /// </summary>
        private static OraAlterTablePartKind ClassifyAddedConstraint(SqlTableConstraintDefinition definition) =>
            definition.TableConstraint switch
            {
                SqlUniqueConstraintDefinition => OraAlterTablePartKind.Native,
                SqlReferentialConstraintDefinition => OraAlterTablePartKind.Native,
                _ => OraAlterTablePartKind.NotApplicable
            };

        /// <summary>
        /// Recursive for segment attribute clauses: one is physical only if every nested item is,
        /// and an empty one counts as physical.
        /// </summary>
        private static bool IsPhysicalProperty(SqlClause clause) =>
            clause switch
            {
                OraSegmentAttributesClause segment => segment.Items.All(IsPhysicalProperty),
                OraSegmentAttributeItem => true,
                OraTableCompression => true,
                OraCacheNoCacheClause => true,
                OraInmemoryClause => true,
                OraParallelClause => true,
                OraRowMovementClause => true,
                _ => false
            };

        /// <summary>
        /// A partition move accepts the same physical properties, plus update-index clauses.
        /// </summary>
        private static bool IsPhysicalPartitionMoveOption(SqlClause option) =>
            option is OraUpdateIndexClause || IsPhysicalProperty(option);

        /// <summary>
        /// Count &gt; 0 rejects an empty ADD, which All alone would accept. Each element must be a
        /// column wrapping a column definition that IsColumnDefinitionAcceptedByAdd allows.
        /// </summary>
        private static bool IsPlainAddElement(SqlAddTableElement action) =>
            action.Elements.Count > 0 &&
            action.Elements.All(element => element is SqlAddColumnTableElement column && column.Element is SqlColumnDefinition definition && IsColumnDefinitionAcceptedByAdd(definition));

        /// <summary>
        /// The first All checks the type, and &amp;&amp; short-circuits, so the cast in the second
        /// All only runs once every column is a SqlColumnDefinition. Column properties or
        /// out-of-line partition storage make the clause non-plain.
        /// </summary>
        private static bool IsPlainAddColumn(OraColumnClausesActionSequenceItem item) =>
            item is OraAddColumnClause add &&
            add.Columns.Count > 0 &&
            add.Columns.All(element => element is SqlColumnDefinition definition) &&
            add.Columns.All(element => IsColumnDefinitionAcceptedByAdd((SqlColumnDefinition)element)) &&
            add.Properties.Count == 0 &&
            !add.OutOfLinePartStorage.HasValue;

        /// <summary>
        /// A column with no explicit type fails. A column with no options passes, because All is
        /// true on an empty list.
        /// </summary>
        private static bool IsColumnDefinitionAcceptedByAdd(SqlColumnDefinition definition) =>
            definition.ColumnType.HasValue &&
            definition.ColumnOptions.All(IsColumnOptionAcceptedByAdd);

        /// <summary>
        /// Only constraint sequences are allowed as options, and an empty sequence is accepted.
        /// </summary>
        private static bool IsColumnOptionAcceptedByAdd(ISqlColumnDefinitionOption option) =>
            option is OraColumnConstraintSequence sequence &&
            (sequence.ColumnConstraint.Count == 0 || sequence.ColumnConstraint.All(IsInlineConstraintAcceptedByAdd));

        private static bool IsInlineConstraintAcceptedByAdd(OraColumnInlineConstraint constraint)
        {
            // Any constraint state attached to an inline constraint rules out a plain add.
            if (constraint.State.HasValue)
            {
                return false;
            }

            // NULL/NOT NULL, UNIQUE, CHECK and REFERENCES pass. DEFAULT passes only when it is
            // constant, and any other kind fails.
            return constraint.ColumnConstraint switch
            {
                SqlDefaultColumnConstraint defaultConstraint => IsConstantDefault(defaultConstraint.DefaultClause),
                SqlNullColumnConstraint => true,
                SqlUniqueColumnConstraint => true,
                SqlCheckColumnConstraint => true,
                SqlReferencesColumnConstraint => true,
                _ => false
            };
        }

        private static bool IsConstantDefault(SqlDefaultClause clause)
        {
            var expression = clause.GetExpressionValue();
            // A negation is accepted only over a bare number. DEFAULT -5 passes, but a negated
            // string, NULL or nested negation fails, because the operand must itself be a bare
            // numeric literal.
            if (expression is SqlNegate negate)
            {
                return IsBareNumber(negate.Expr);
            }

            return IsBareConstant(expression);
        }

        /// <summary>
        /// A bare literal of any listed kind passes; a literal of any other kind, or a non-literal,
        /// does not.
        /// </summary>
        private static bool IsBareConstant(SqlExpr expression) =>
            GetBareLiteralKind(expression) is LiteralKind.Null or
                LiteralKind.Integer or
                LiteralKind.Decimal or
                LiteralKind.Float or
                LiteralKind.String or
                LiteralKind.NString or
                LiteralKind.DateTime or
                LiteralKind.Double; // a binary floating-point literal (1.5d)

        private static bool IsBareNumber(SqlExpr expression) =>
            GetBareLiteralKind(expression) is LiteralKind.Integer or
                LiteralKind.Decimal or
                LiteralKind.Float or
                LiteralKind.Double; // a binary floating-point literal (1.5d)

        private static LiteralKind? GetBareLiteralKind(SqlExpr expression)
        {
            if (expression is not SqlLiteralExpr literal)
            {
                return null;
            }

            // Exact type comparison: subclasses of SqlLiteralExpr other than
            // SqlSignedNumericLiteral return null here, so they never count as bare even if their
            // Literal.Kind would match.
            if (literal.GetType() != typeof(SqlLiteralExpr) && literal.GetType() != typeof(SqlSignedNumericLiteral))
            {
                return null;
            }

            return literal.Literal.Kind;
        }
    }
}

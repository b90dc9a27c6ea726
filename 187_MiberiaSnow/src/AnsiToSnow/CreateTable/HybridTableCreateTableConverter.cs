/*
 * Decides whether a CREATE TABLE node should become a hybrid table and, if it should, rewrites it.
 * WillConvert and TryConvert first return false when there is no migration data service or the
 * mode is Standard. Otherwise they build a candidate from the table name and its key constraints,
 * ask HybridTableSelector for a decision, and then apply two further gates: an indexed column with
 * an unsupported data type, and a foreign key with DEFERRABLE, MATCH FULL or a cascading
 * referential action. Only TryConvert records assessment counters and attaches EWI decorations
 * explaining each skip. When every gate passes, ApplyHybridConversion copies the node with a
 * HYBRID table start and without clustering options, and runs the element list through NOT
 * ENFORCED removal, collation stripping, foreign key NOT NULL insertion and secondary index
 * splicing, in that order.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.AnsiToSnow.CreateTable
{
    public static class HybridTableCreateTableConverter
    {
        /// <summary>
        /// Singleton emitters used only to build the replacement CREATE HYBRID TABLE start.
        /// </summary>
        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;

        /// <summary>
        /// Runs the same gates in the same order as TryConvert, but records no counters, attaches
        /// no EWIs and builds no rewritten node.
        /// </summary>
        public static bool WillConvert(
            SqlCreateTable node,
            IMigrationDataService migrationDataService,
            IReplacerEwiProcessorContext? ctx = null)
        {
            // A null service is treated like Standard mode: hybrid conversion is off and nothing
            // else is inspected.
            if (migrationDataService == null || migrationDataService.HybridTableConversionMode == HybridTableConversionMode.Standard)
            {
                return false;
            }

            var hasPrimaryKey = HasPrimaryKey(node);
            // When ctx is given, the candidate's name comes from the original node rather than
            // from the node being converted.
            var candidate = BuildCandidate(node, hasPrimaryKey, ctx);
            var decision = new HybridTableSelector().Select(candidate, migrationDataService);

            // Short-circuit order means the data type scan and the foreign key scan run only for
            // tables the selector accepted.
            return decision.ShouldConvert
                && !TryFindUnsupportedIndexedDataType(node, out _, out _)
                && !HasIncompatibleHybridForeignKey(node);
        }

        public static bool TryConvert(
            SqlCreateTable node,
            IMigrationDataService migrationDataService,
            IEwiProcessor ewiProcessor,
            IReplacerEwiProcessorContext ctx,
            out SqlCreateTable result,
            IAssessmentSourceCalculator? sourceCalculator = null)
        {
            // The input is assigned first so that every false return hands the caller back the
            // untouched node.
            result = node;

            if (migrationDataService == null || migrationDataService.HybridTableConversionMode == HybridTableConversionMode.Standard)
            {
                return false;
            }

            // Counted once for every table that reaches selection. Each later path adds either one
            // skip or one selection, so Evaluated always equals Skipped plus Selected. For
            // example, 5 evaluated tables with 2 skipped give 3 selected.
            sourceCalculator?.Add("HybridTablesEvaluated", 1);

            var hasPrimaryKey = HasPrimaryKey(node);
            var candidate = BuildCandidate(node, hasPrimaryKey, ctx);
            var decision = new HybridTableSelector().Select(candidate, migrationDataService);

            if (!decision.ShouldConvert)
            {
                // The skip is counted before any EWI is added, and it is counted for every
                // rejection reason, not only for the ones that get a decoration.
                RecordSkip(sourceCalculator, ClassifySkipReason(decision));

                // Of all the selector's rejections, only a missing primary key produces an EWI;
                // every other reason is only counted.
                if (decision.IsMissingPrimaryKey)
                {
                    ewiProcessor.AddEwiDecoration(
                        result,
                        ctx,
                        IssueName.HybridTableMissingPrimaryKey);
                }

                return false;
            }

            if (TryFindUnsupportedIndexedDataType(node, out var unsupportedColumn, out var validation))
            {
                RecordSkip(sourceCalculator, "HybridTablesSkippedUnsupportedIndexedDataType");

                // The decoration goes on the offending column rather than on the table. The
                // validator's own issue is preferred, with the generic invalid data type issue as
                // the fallback.
                ewiProcessor.AddEwiDecoration(
                    unsupportedColumn!,
                    ctx,
                    validation!.Issue ?? IssueName.HybridTableInvalidIndexedColumnDataType);

                return false;
            }

            if (HasIncompatibleHybridForeignKey(node))
            {
                // There is no dedicated subcategory for foreign key incompatibility, so it is
                // counted under Other.
                RecordSkip(sourceCalculator, "HybridTablesSkippedOther");

                ewiProcessor.AddEwiDecoration(
                    result,
                    ctx,
                    IssueName.HybridTableForeignKeyReferentialActionNotSupported);

                return false;
            }

            sourceCalculator?.Add("HybridTablesSelected", 1);

            result = ApplyHybridConversion(node, migrationDataService, ewiProcessor, ctx, sourceCalculator);
            // Reports success only when the conversion produced a node instance different from the
            // input.
            return !ReferenceEquals(result, node);
        }

        // Maps the selector's rejection reason onto a skip subcategory so the
        // assessment can show why hybrid tables were skipped. A table is counted
        // against the first matching subcategory only.
        private static string ClassifySkipReason(HybridSelectionDecision decision)
        {
            if (decision.IsMissingPrimaryKey)
            {
                return "HybridTablesSkippedMissingPrimaryKey";
            }

            // Classification works on substrings of the selector's free-text reason. A reason that
            // contains none of the phrases below falls through to Other.
            var reason = decision.Reason;

            // An unrecognized mode is grouped with a disabled mode under the same subcategory.
            if (reason.Contains("disabled", System.StringComparison.OrdinalIgnoreCase) ||
                reason.Contains("Unrecognized", System.StringComparison.OrdinalIgnoreCase))
            {
                return "HybridTablesSkippedModeDisabled";
            }

            // Checked before the positive criteria: the exclusion is what rejected the table.
            if (reason.Contains("exclude pattern", System.StringComparison.OrdinalIgnoreCase))
            {
                return "HybridTablesSkippedExcludedByPattern";
            }

            if (reason.Contains("does not match any selection criterion", System.StringComparison.OrdinalIgnoreCase))
            {
                return "HybridTablesSkippedNoMatchingCriterion";
            }

            if (reason.Contains("analytical-table naming pattern", System.StringComparison.OrdinalIgnoreCase))
            {
                return "HybridTablesSkippedAnalyticalNamePattern";
            }

            if (reason.Contains("size exceeds", System.StringComparison.OrdinalIgnoreCase))
            {
                return "HybridTablesSkippedSizeLimitExceeded";
            }

            return "HybridTablesSkippedOther";
        }

        /// <summary>
        /// Does nothing without a calculator; otherwise it increments both the aggregate key and
        /// the given subcategory key by one.
        /// </summary>
        private static void RecordSkip(IAssessmentSourceCalculator? sourceCalculator, string skipReasonKey)
        {
            if (sourceCalculator == null)
            {
                return;
            }

            // The aggregate key keeps the total; the subcategory key adds detail.
            sourceCalculator.Add("HybridTablesSkipped", 1);
            sourceCalculator.Add(skipReasonKey, 1);
        }

        /// <summary>
        /// Collects the flags the selector needs: the table name, primary key presence, and whether
        /// any UNIQUE or FOREIGN KEY constraint exists.
        /// </summary>
        private static HybridTableCandidate BuildCandidate(SqlCreateTable node, bool hasPrimaryKey, IReplacerEwiProcessorContext? ctx = null)
        {
            // The original node's name is used only when ctx returns a CREATE TABLE original;
            // otherwise the current node's name is used.
            var tableName = (ctx?.GetOriginalNode() as SqlCreateTable)?.TableName.GetName(NameFormat.Simple)
                ?? node.TableName.GetName(NameFormat.Simple);
            var hasUnique = false;
            var hasForeignKey = false;

            // Contents that are not an element list leave both flags false.
            if (node.TableContentsSource.Value is SqlTableElementList elements)
            {
                foreach (var (constraintType, _) in elements.GetEffectiveTableConstraintsByColumn())
                {
                    // The flags are ORed, so a single occurrence at table level or column level is
                    // enough to set each one.
                    hasUnique |= constraintType == SqlConstraintType.Unique;
                    hasForeignKey |= constraintType == SqlConstraintType.ForeignKey;
                }

                foreach (var column in elements.TableElements.OfType<SqlColumnDefinition>())
                {
                    var constraints = column.GetEffectiveColumnConstraints();
                    hasUnique |= (constraints & SqlConstraintType.Unique) != 0;
                    hasForeignKey |= (constraints & SqlConstraintType.ForeignKey) != 0;
                }
            }

            return new HybridTableCandidate(
                tableName,
                hasPrimaryKey,
                hasUnique,
                hasForeignKey);
        }

        /// <summary>
        /// A table whose contents are not an element list is treated as having no primary key.
        /// </summary>
        private static bool HasPrimaryKey(SqlCreateTable node)
        {
            if (node.TableContentsSource.Value is not SqlTableElementList elements)
            {
                return false;
            }

            return elements.HasEffectivePrimaryKey();
        }

        /// <summary>
        /// Returns true on the first foreign key that blocks hybrid conversion. Table constraints
        /// are checked for a DEFERRABLE characteristic or bad reference options, and columns are
        /// checked through their options.
        /// </summary>
        private static bool HasIncompatibleHybridForeignKey(SqlCreateTable node)
        {
            if (node.TableContentsSource.Value is not SqlTableElementList elements)
            {
                return false;
            }

            foreach (var element in elements.TableElements)
            {
                if (element is SqlTableConstraintDefinition constraint)
                {
                    // Only referential table constraints are inspected here; other table
                    // constraints pass through.
                    if (constraint.TableConstraint is SqlReferentialConstraintDefinition foreignKey)
                    {
                        if (HasIncompatibleForeignKeyCharacteristics(constraint.ConstraintCharacteristics)
                            || HasIncompatibleReferenceOptions(foreignKey.ReferencesSpecification))
                        {
                            return true;
                        }
                    }
                }

                if (element is SqlColumnDefinition column && ColumnHasIncompatibleForeignKey(column))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Column-level foreign key details can take three shapes: a REFERENCES constraint, a bare
        /// references specification, or a loose characteristic or referential option. All three are
        /// checked.
        /// </summary>
        private static bool ColumnHasIncompatibleForeignKey(SqlColumnDefinition column)
        {
            foreach (var option in column.ColumnOptions)
            {
                if (option is SqlReferencesColumnConstraint references && HasIncompatibleReferenceOptions(references.ReferencesSpecification))
                {
                    return true;
                }

                if (option is SqlReferencesSpecification inlineReferences && HasIncompatibleReferenceOptions(inlineReferences))
                {
                    return true;
                }

                // A DEFERRABLE option anywhere on the column counts, whether or not it belongs to
                // a references clause.
                if (IsIncompatibleForeignKeyCharacteristic(option) || IsIncompatibleReferenceOption(option))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool HasIncompatibleForeignKeyCharacteristics(IEnumerable<ISqlConstraintCharacteristics> characteristics)
        {
            // True when any characteristic is a plain DEFERRABLE; an empty sequence yields false.
            return characteristics.Any(IsIncompatibleForeignKeyCharacteristic);
        }

        private static bool IsIncompatibleForeignKeyCharacteristic(object option)
        {
            // A DEFERRABLE foreign key (without NOT) keeps the table on the regular path.
            return option is SqlDeferrable deferrable
                && !deferrable.Not.HasValue;
        }

        private static bool HasIncompatibleReferenceOptions(SqlReferencesSpecification references)
        {
            return references.Options.Any(IsIncompatibleReferenceOption);
        }

        /// <summary>
        /// Flags MATCH FULL, and any referential action rule that uses CASCADE, SET NULL or SET
        /// DEFAULT.
        /// </summary>
        private static bool IsIncompatibleReferenceOption(object option)
        {
            // The two enum kinds are compared through their integer values because they are
            // different enum types.
            if (option is SqlMatchMatchType match && (int)match.MatchAlias.Kind == (int)MatchOption.Full)
            {
                return true;
            }

            if (option is SqlReferentialTriggeredAction triggeredAction)
            {
                // Both the first rule and the optional second rule are checked. For example, ON
                // DELETE RESTRICT ON UPDATE CASCADE is rejected because of the second rule.
                if (IsUnsupportedHybridReferentialAction(triggeredAction.ActionRule.ReferentialAction) ||
                    (triggeredAction.OptionalActionRule.HasValue && IsUnsupportedHybridReferentialAction(triggeredAction.OptionalActionRule.Value.ReferentialAction)))
                {
                    return true;
                }
            }

            // A standalone update or delete rule is checked the same way as a triggered action.
            if (option is SqlUpdateDeleteRule actionRule && IsUnsupportedHybridReferentialAction(actionRule.ReferentialAction))
            {
                return true;
            }

            return false;
        }

        // Hybrid tables do not support CASCADE, SET NULL or SET DEFAULT referential actions.
        private static bool IsUnsupportedHybridReferentialAction(SqlReferentialAction action)
        {
            // Any other action type, such as RESTRICT or NO ACTION, is accepted.
            return action is SqlReferentialActionCascade
                || action is SqlReferentialActionSetNull
                || action is SqlReferentialActionSetDefault;
        }

        // Finds the first column whose data type is not supported for the index
        // that its PRIMARY KEY, UNIQUE or FOREIGN KEY constraint requires.
        private static bool TryFindUnsupportedIndexedDataType(
            SqlCreateTable node,
            out SqlColumnDefinition? unsupportedColumn,
            out HybridColumnDataTypeValidationResult? validation)
        {
            // Both outputs stay null whenever the method returns false.
            unsupportedColumn = null;
            validation = null;

            if (node.TableContentsSource.Value is not SqlTableElementList elements)
            {
                return false;
            }

            // Columns are examined in declaration order. A column with several index kinds is
            // validated once per kind, and the first unsupported result stops the whole scan.
            foreach (var column in elements.TableElements.OfType<SqlColumnDefinition>())
            {
                var indexedKinds = GetIndexedKinds(column, elements);

                foreach (var kind in indexedKinds)
                {
                    var dataType = GetDataTypeName(column);
                    // A column with no declared type is never validated and cannot cause a skip.
                    if (string.IsNullOrEmpty(dataType))
                    {
                        continue;
                    }

                    // The column is passed by its simple name, together with the data type name
                    // and the current index kind.
                    var result = HybridTableIndexedColumnDataTypeValidator.Validate(
                        column.ColumnName.GetName(NameFormat.Simple),
                        dataType,
                        kind);

                    if (!result.IsSupported)
                    {
                        unsupportedColumn = column;
                        validation = result;
                        return true;
                    }
                }
            }

            return false;
        }

        // Only PK / UK / FK constraints require an index; they may be declared
        // column-level or table-level. CHECK is intentionally excluded.
        private static IEnumerable<HybridIndexedColumnConstraintKind> GetIndexedKinds(
            SqlColumnDefinition column,
            SqlTableElementList elements)
        {
            // The set removes duplicates. A column marked PRIMARY KEY inline and also named in a
            // table-level PRIMARY KEY yields a single PrimaryKey kind, so it is validated only
            // once for that kind.
            var kinds = new HashSet<HybridIndexedColumnConstraintKind>();
            // Inline column constraints come back as flags, so each kind is tested with a bitwise
            // AND.
            var columnConstraints = column.GetEffectiveColumnConstraints();

            if ((columnConstraints & SqlConstraintType.PrimaryKey) != 0)
            {
                kinds.Add(HybridIndexedColumnConstraintKind.PrimaryKey);
            }

            if ((columnConstraints & SqlConstraintType.Unique) != 0)
            {
                kinds.Add(HybridIndexedColumnConstraintKind.Unique);
            }

            if ((columnConstraints & SqlConstraintType.ForeignKey) != 0)
            {
                kinds.Add(HybridIndexedColumnConstraintKind.ForeignKey);
            }

            var columnName = column.ColumnName.GetName(NameFormat.Simple);
            foreach (var (constraintType, names) in elements.GetEffectiveTableConstraintsByColumn())
            {
                // Names are matched case-insensitively, so a table-level PRIMARY KEY (ID) applies
                // to a column declared as id.
                if (!names.Any(name => string.Equals(name, columnName, System.StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }

                if (constraintType == SqlConstraintType.PrimaryKey)
                {
                    kinds.Add(HybridIndexedColumnConstraintKind.PrimaryKey);
                }
                else if (constraintType == SqlConstraintType.Unique)
                {
                    kinds.Add(HybridIndexedColumnConstraintKind.Unique);
                }
                else if (constraintType == SqlConstraintType.ForeignKey)
                {
                    kinds.Add(HybridIndexedColumnConstraintKind.ForeignKey);
                }
            }

            // An empty set means the column needs no index, and the caller skips validation for
            // it.
            return kinds;
        }

        private static string? GetDataTypeName(SqlColumnDefinition column)
        {
            // Returns null when no type is declared; the caller then skips the column.
            if (!column.ColumnType.HasValue)
            {
                return null;
            }

            var dataType = column.ColumnType.Value;

            // TIMESTAMP_TZ is returned directly instead of through the formatted type name.
            if (dataType.Value == SqlType.Timestamptz)
            {
                // The validator receives the literal TIMESTAMP_TZ for this kind instead of the
                // formatted name from the NameFormat.Name path.
                return "TIMESTAMP_TZ";
            }

            return dataType.GetName(NameFormat.Name);
        }

        /// <summary>
        /// Builds the hybrid CREATE TABLE from the accepted node, and decorates the result with
        /// EWIs for every clause it dropped or changed.
        /// </summary>
        private static SqlCreateTable ApplyHybridConversion(
            SqlCreateTable node,
            IMigrationDataService migrationDataService,
            IEwiProcessor ewiProcessor,
            IReplacerEwiProcessorContext ctx,
            IAssessmentSourceCalculator? sourceCalculator)
        {
            var createStart = node.TableStart as SqlCreateTableStart;
            // The scope is read only to choose an EWI. The new table start is built without it, so
            // TEMPORARY and TRANSIENT keywords are dropped from the output.
            var scope = createStart?.TableScope.HasValue == true ? createStart.TableScope.Value : null;

            IssueName? temporaryTableIssue = null;
            if (scope is SfTransientTableScope)
            {
                temporaryTableIssue = IssueName.HybridTableTemporaryTablesNotSupported;
            }
            else if (scope is SqlTemporaryScope || scope is SfTableScope)
            {
                temporaryTableIssue = IssueName.HybridTableTemporaryScopeNotSupported;
            }

            // OR REPLACE and IF NOT EXISTS are carried into the new start when present; missing
            // ones are passed as null.
            var orReplace = createStart?.OrReplace.HasValue == true ? createStart.OrReplace.Value : null;
            var ifNotExists = createStart?.IfNotExists.HasValue == true ? createStart.IfNotExists.Value : null;

            var hybridStart = Sql.CreateTableStart(
                orReplace,
                Sf.HybridTableType(),
                ifNotExists);

            // Hybrid tables reject clustering clauses, so CLUSTER BY and ORDER BY options are removed.
            var hadClusterBy = false;
            var removedOrderBys = new List<SqlOrderBy>();
            // The same flag and the same list are shared across both option sets, so a CLUSTER BY
            // in either set raises the flag, and ORDER BY options from both are collected.
            var filteredProperties = FilterHybridIncompatibleOptions(node.PropertiesOptions, ref hadClusterBy, removedOrderBys);
            var filteredOptions = FilterHybridIncompatibleOptions(node.CreateTableOptions, ref hadClusterBy, removedOrderBys);
            ISqlTableContentsSource tableContents = node.TableContentsSource.Value;
            if (tableContents is SqlTableElementList list)
            {
                // Each step takes the previous step's list, so later handlers see the rewrites
                // made before them.
                var contentsWithoutNotEnforced = StripNotEnforced(list);
                var contentsWithIndexedCollation = StripIndexedCollations(contentsWithoutNotEnforced, ewiProcessor, ctx);
                var contentsWithForeignKeyNotNull = AddForeignKeyNotNullConstraints(contentsWithIndexedCollation, ewiProcessor, ctx);
                var spliceCount = HybridTableSecondaryIndexSplicer.TrySplice(
                    contentsWithForeignKeyNotNull,
                    migrationDataService,
                    ctx,
                    out var spliced);

                // A splice count of 3, for example, adds 3 to the generated index counter and 1 to
                // the per-table counter. A count of 0 adds nothing.
                if (spliceCount > 0)
                {
                    sourceCalculator?.Add("HybridSecondaryIndexesGenerated", spliceCount);
                    sourceCalculator?.Add("HybridTablesWithSecondaryIndexesGenerated", 1);
                }

                tableContents = spliced;
            }

            // The copy carries the new start, the filtered property and option lists, and the
            // rewritten contents. ctx is passed as a copy tracker only when it implements that
            // interface; otherwise null is passed.
            var result = node.Copy(
                hybridStart,
                null,
                filteredProperties,
                Option.New<ISqlTableContentsSource>(tableContents),
                filteredOptions,
                ctx as Zenletia.Common.Tools.ICopyTrackerTokenSource);

            // The decorations go on the new node, so they are added only after the copy has been
            // made.
            if (temporaryTableIssue.HasValue)
            {
                ewiProcessor.AddEwiDecoration(result, ctx, temporaryTableIssue.Value);
            }

            if (hadClusterBy)
            {
                ewiProcessor.AddEwiDecoration(
                    result,
                    ctx,
                    IssueName.HybridTableClusteringClauseNotApplicable);
            }

            // Carry the EWIs of the removed ORDER BY options over to the converted table.
            foreach (var orderBy in removedOrderBys)
            {
                // Decorations are looked up and set for ctx.ItemInstance, so only that item's EWIs
                // move over.
                var decorativeIssues = AssessmentDecorations.GetDecorationEwis(orderBy, ctx.ItemInstance);
                foreach (var ewi in decorativeIssues)
                {
                    AssessmentDecorations.SetDecorationEwi(result, ctx.ItemInstance, ewi);
                }
            }

            return result;
        }

        // Removes NOT ENFORCED from column options and table constraint characteristics.
        private static SqlTableElementList StripNotEnforced(SqlTableElementList elements)
        {
            // The element list is rebuilt in its original order. Untouched elements are reused as
            // they are.
            var stripped = false;
            var replacement = new List<ISqlTableElement>();

            foreach (var element in elements.TableElements)
            {
                if (element is SqlColumnDefinition column
                    && column.ColumnOptions.Any(IsNotEnforced))
                {
                    // The remaining column options keep their order; only NOT ENFORCED entries are
                    // dropped.
                    var newColumnOptions = column.ColumnOptions
                        .Where(option => !IsNotEnforced(option))
                        .ToList();

                    replacement.Add(column.Copy(
                        null,
                        default,
                        (Sequence<ISqlColumnDefinitionOption>)newColumnOptions,
                        null));
                    stripped = true;
                    continue;
                }

                if (element is SqlTableConstraintDefinition constraint
                    && constraint.ConstraintCharacteristics.Any(IsNotEnforced))
                {
                    var newCharacteristics = constraint.ConstraintCharacteristics
                        .Where(characteristic => !IsNotEnforced(characteristic))
                        .ToList();

                    replacement.Add(constraint.Copy(
                        null,
                        null,
                        (Sequence<ISqlConstraintCharacteristics>)newCharacteristics,
                        null));
                    stripped = true;
                    continue;
                }

                replacement.Add(element);
            }

            // The original list instance is returned when nothing was stripped, so callers can
            // rely on its identity.
            return stripped
                ? elements.Copy((Sequence<ISqlTableElement, SqlComma>)replacement, null)
                : elements;
        }

        /// <summary>
        /// Only NOT ENFORCED matches; a bare ENFORCED keyword, with Not absent, is kept.
        /// </summary>
        private static bool IsNotEnforced(object option)
        {
            return option is SqlEnforcedKeyword enforcement
                && enforcement.Not.HasValue;
        }

        // Adds NOT NULL to foreign key columns that need it on hybrid tables.
        private static SqlTableElementList AddForeignKeyNotNullConstraints(SqlTableElementList elements, IEwiProcessor ewiProcessor, IReplacerEwiProcessorContext ctx)
        {
            // Same rebuild pattern as StripNotEnforced: the list is copied only if at least one
            // column was rewritten.
            var added = false;
            var replacement = new List<ISqlTableElement>();

            foreach (var element in elements.TableElements)
            {
                // The handler receives the whole element list as well as the column, and returns
                // the rewritten column through its out parameter.
                if (element is SqlColumnDefinition column && HybridTableForeignKeyNotNullHandler.TryAddNotNull(column, elements, out var rewritten))
                {
                    // The EWI is attached to the rewritten column, not to the table.
                    ewiProcessor.AddEwiDecoration(
                        rewritten,
                        ctx,
                        IssueName.HybridTableForeignKeyNotNullConstraintAdded);
                    replacement.Add(rewritten);
                    added = true;
                }
                else
                {
                    replacement.Add(element);
                }
            }

            return added
                ? elements.Copy((Sequence<ISqlTableElement, SqlComma>)replacement, null)
                : elements;
        }

        // Removes collations from indexed columns, which hybrid tables do not support.
        private static SqlTableElementList StripIndexedCollations(SqlTableElementList elements, IEwiProcessor ewiProcessor, IReplacerEwiProcessorContext ctx)
        {
            // Same rebuild pattern as the other rewrites: the original list comes back unchanged
            // when no collation was removed.
            var rewrote = false;
            var replacement = new List<ISqlTableElement>();

            foreach (var element in elements.TableElements)
            {
                if (element is SqlColumnDefinition column
                    && HybridTableCollationHandler.TryRemoveCollation(column, elements, out var rewritten))
                {
                    // Each column that loses a collation gets its own EWI on the rewritten column.
                    ewiProcessor.AddEwiDecoration(
                        rewritten,
                        ctx,
                        IssueName.HybridTableIndexedColumnCollationNotSupported);
                    replacement.Add(rewritten);
                    rewrote = true;
                }
                else
                {
                    replacement.Add(element);
                }
            }

            return rewrote
                ? elements.Copy((Sequence<ISqlTableElement, SqlComma>)replacement, null)
                : elements;
        }

        /// <summary>
        /// Generic so it can filter both property options and create-table options. It always
        /// returns a new list that keeps the order of the surviving options.
        /// </summary>
        private static List<T> FilterHybridIncompatibleOptions<T>(IEnumerable<T> source, ref bool removedClusterBy, List<SqlOrderBy> removedOrderBys) where T : class
        {
            var list = new List<T>();
            foreach (var option in source)
            {
                if (option is SqlClusterBy)
                {
                    // The flag is only ever set to true, never reset, so results accumulate across
                    // the two calls.
                    removedClusterBy = true;
                    continue;
                }
                if (option is SqlOrderBy orderBy)
                {
                    // ORDER BY options are removed from the output but kept in the list so their
                    // EWIs can be moved to the converted table.
                    removedOrderBys.Add(orderBy);
                    continue;
                }
                list.Add(option);
            }
            return list;
        }
    }
}

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common.Utils;
using Miberia.AnsiSql.SymbolTable;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common.Enums;
using Miberia.Snow.T12ToSnow.PreProcess;
using Miberia.Snow.T12ToSnow.Procedure.SnowScript;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Script.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Every fact lives in a store picked by one of these numeric keys, and the node is the lookup
    /// key inside that store. Each key must stay distinct from every other key here. Two facts
    /// sharing a number would read and overwrite each other's values.
    /// </summary>
    public static class TdDecorations
    {
        /// <summary>
        /// Read back by GetDecorationStrtokColumnInSelect, which returns the member with value 4
        /// for an unmarked node rather than the enum's zero member.
        /// </summary>
        private const long StrtokColumnInSelect = 645296167123797370;

        /// <summary>
        /// Read back with -1 as the value for an unmarked node, so -1 must never be stored as a
        /// real identifier.
        /// </summary>
        private const long ParentCompoundDecoration = 645296167123796543;

        private const long InitialLabelColon = 638187446198986314;
        /// <summary>
        /// Holds a single case sensitivity stored as an int. An unmarked node reads back as the
        /// cast of -1.
        /// </summary>
        private const long CaseSpecificationKey = 638187346128956314;
        /// <summary>
        /// Holds a list of case sensitivities stored as ints, separate from the single value under
        /// CaseSpecificationKey.
        /// </summary>
        private const long CaseSpecificationsKey = 638386601080891882;
        private const long InvalidCreateTableDefinition = 638189148725303417;
        /// <summary>
        /// An unmarked node reads back as 0, so a stored length of 0 can't be told apart from no
        /// record.
        /// </summary>
        private const long LPadLengthArgument = 638197551252331450;
        private const long IsPrepareCursorNameRefToRename = 638544686542991740;
        private const long IsHexFormat = 638937267750545530;
        private const long ShouldRemoveCastFormatWithoutWarning = 638948648417083350;
        private const long ShouldAddCoalesceFunction = 638960847891113290;
        private const long ShouldTransformToNamedArgument = 638978811308968430;
        private const long IsValidPartitionExpression = 639003824477307800;
        private const long IsPartitionNameToIceberg = 639004665494576060;
        private const long PartitionByRangeNumericValues = 639013989776479290;
        /// <summary>
        /// Holds a DatetimeKeyword stored as an int. The getter treats -1 as "no keyword recorded".
        /// </summary>
        private const long PartitionByRangeIntervalKeyword = 639014002977861790;
        private const long ValidPartitionByCaseN = 639014033564448740;
        private const long ShouldAddBindingToLocalSetVariable = 639009210865149170;
        /// <summary>
        /// Holds a text cause rather than a flag. An unmarked node reads back as the empty string.
        /// </summary>
        private const long ImportStatementNotTransformedKey = 639015269971052610;
        private const long ImportStatementInfoKey = 639020491647685030;
        private const long ImportDmlNotSupported = 639027267883018180;
        private const long DateColumnFormatKey = 639031457812345670;
        private const long PeriodStringLiteralKey = 639031457812345671;
        /// <summary>
        /// Stores an int precision. Any negative value reads back as null, so 0 is a real
        /// precision.
        /// </summary>
        private const long PeriodStringLiteralPrecisionKey = 639286423120000001;
        private const long PreparePatternUsingItemsKey = 639041762543891450;
        private const long UncapturablePreparedStatementsKey = 639041762543891451;
        /// <summary>
        /// The four prepared-statement keys in this run differ only in their last digit. New keys
        /// must not reuse any of them.
        /// </summary>
        private const long PreparedCursorIdentifiersKey = 639295935000000001;
        private const long CharacterPreparedStatementsKey = 639295935000000002;
        private const long SingleFetchCursorNameKey = 639295935000000003;
        private const long ConsumedByDropIfExistsPatternKey = 639050810765432100;
        private const long ConsumedByPreExportCleanupPatternKey = 639050810765432150;
        private const long BteqFormattingNoOpPlaceholderKey = 639050810765432160;
        private const long DropStatementForIfExistsKey = 639050810765432200;
        private const long TreatErrorLevelAsErrorCodeKey = 639050810765432300;
        private const long DropIfExistsPatternCollectedCommentsKey = 639050810765432400;
        private const long MacroUnsupportedDbcViewReferenceKey = 639050810765432500;
        private const long BteqImportRepeatKey = 639050810765432600;
        private const long BteqRepeatConsumedByImportKey = 639050810765432700;
        private const long BteqNoOpRepeatKey = 639050810765432750;
        private const long BteqExportInfoKey = 639050810765432800;
        private const long BteqExportSelectConsumedKey = 639050810765432900;
        private const long BteqSeparatorConsumedByExportKey = 639050810765433000;
        private const long BteqExportNotTransformedKey = 639050810765433100;
        private const long BteqStrayTerminatorRemovableKey = 639480905000000001;
        private const long BteqOutputSettingEndsEmptySectionKey = 639050810765433200;
        private const long BteqPageBreakCommentedOutKey = 639050810765433400;
        private const long BteqFormattingCommentedOutKey = 639050810765433800;
        private const long BteqFormattingInExecutableBlockKey = 639050810765433900;
        private const long BteqMessageOutInExecutableBlockKey = 639480899000000001;
        private const long BteqNullConsumedByExportKey = 639480899000000002;
        private const long BteqDefaultsInsideSeparatorExportKey = 639480899000000003;
        private const long BteqRecordModeInsideRecordExportKey = 639480899000000004;
        private const long ShouldWrapInUpperKey = 639050810765433300;
        private const long BteqOmitConsumedByExportKey = 639050810765433700;
        private const long BteqOmitConsoleOnlyKey = 639050810765433500;
        private const long BteqOmitNotAppliedToExportKey = 639050810765433600;
        private const long BteqFootingConsoleOnlyKey = 639050810765434100;
        private const long BteqFootingNotWrittenToExportKey = 639050810765434000;
        /// <summary>
        /// An unmarked statement reads back as a count of 0, the same as a recorded 0.
        /// </summary>
        private const long EncodingArtifactCommentCountKey = 639055107654330015;
        private const long NestedCreateTriggerInCodeUnitKey = 639055107654330018;
        private const long ConditionDeclarationIsDroppableKey = 639122873041856211;
        private const long ConditionDeclarationSignalEmulationStateKey = 639122873041856212;
        // Marks a projected expression as one whose containing query
        // references it by column name.
        private const long ProjectedColumnReferencedByQueryKey = 639258030000000001;
        // Marks a projected column as one whose every reference resolves to
        // its own projection, recorded as that projection's operand.
        private const long PictureProjectionReferencesInlinedKey = 639418518421000001;
        /// <summary>
        /// Stores the operand expression itself. It is paired with
        /// PictureProjectionReferencesInlinedKey, which marks the projection.
        /// </summary>
        private const long InlinedPictureProjectionOperandKey = 639418518421000002;
        // Marks an operand expression as the rendering derived through
        // readers declaring one shared picture format.
        private const long DerivedPictureRenderedByReadersKey = 639418518421000003;
        // The declared format a reader-rendered picture column derives.
        private const long DerivedPictureReaderFormatKey = 639418518421000004;
        // Marks a projected column as read only as a number by sibling
        // functions.
        private const long ProjectedColumnReadOnlyAsNumberBySiblingsKey = 639258030000000004;
        // Marks a projected column whose every source name resolves to its
        // own projected expression.
        private const long ProjectedColumnSourceAliasSelfReadKey = 639258030000000003;
        // The output index of each named select item, keyed by alias.
        private const long NamedSelectAliasColumnIndexesKey = 639258041200000113;
        /// <summary>
        /// A flag on a compound statement. It says the block is a generated sub-block, unlike
        /// ContinueHandlerPlanKey, which holds a plan.
        /// </summary>
        private const long GeneratedContinueHandlerSubBlockKey = 638858328435229785;
        /// <summary>
        /// Holds a HashSet of names. The reader returns null, not an empty set, when nothing was
        /// recorded.
        /// </summary>
        private const long RowSourceTableNamesKey = 639299100000000001;
        // HOUR mapping: a verified text source, the request columns mapping
        // onto it, and the rows replayed for that request.
        private const long VerifiedHourTextSourceKey = 639299100000000002;
        /// <summary>
        /// The columns a request reads, stored on the request node itself, not on the root.
        /// </summary>
        private const long HourTextSourceColumnsKey = 639299100000000003;
        /// <summary>
        /// The replayed rows on the request node. HourTextSourceRowsKey holds the root-wide
        /// registry of the same rows by column name.
        /// </summary>
        private const long HourTextRowsKey = 639299100000000004;
        /// <summary>
        /// One registry per tree, kept on the root and keyed by column name with ordinal
        /// comparison.
        /// </summary>
        private const long HourTextSourceRowsKey = 639299100000000005;
        // Call sites of a text source's scalar function, and whether a call
        // was verified.
        private const long HourTextCallsKey = 639299100000000006;
        /// <summary>
        /// A per-call flag, separate from the per-source verification under
        /// VerifiedHourTextSourceKey.
        /// </summary>
        private const long VerifiedHourTextCallKey = 639299100000000007;
        private const long HasNonLiteralExceptionMessageKey = 639299100000000107;
        // Marks a projected column as one whose own query sorts by it.
        private const long ProjectedColumnSortsByQueryKey = 639258030000000002;
        /// <summary>
        /// Holds an int position. An unmarked node reads back as -1, so positions are expected to
        /// be zero or more.
        /// </summary>
        private const long EnclosingQueryBareReferencePositionKey = 639600000000000001;
        // A query's own FROM table names and the names of its sorting
        // columns.
        private const long OwnFromTableNamesKey = 639481137100000001;
        /// <summary>
        /// Companion to OwnFromTableNamesKey, recorded on the same select body.
        /// </summary>
        private const long SortingColumnNamesKey = 639481137100000002;
        /// <summary>
        /// Stores a TdContinueHandlerPlan as an int. An unmarked statement reads back as the plan
        /// with value 0.
        /// </summary>
        private const long ContinueHandlerPlanKey = 639055107654330040;
        /// <summary>
        /// Read through TryGetContinueHandlerCoverageKind, which tells "not recorded" apart from a
        /// recorded value.
        /// </summary>
        private const long ContinueHandlerCoverageKindKey = 639055107654330041;
        /// <summary>
        /// Stores TdContinueHandlerFacts as an int, combined flags included. It is read through a
        /// Try method so "unrecorded" differs from None.
        /// </summary>
        private const long ContinueHandlerFactsKey = 639055107654330042;
        private const long ContinueConditionsCoverEnclosingKey = 639055107654330044;
        private const long MixedHandlerSplitEquivalentKey = 639055107654330045;
        private const long UnboundConditionReferenceKey = 639055107654330046;
        /// <summary>
        /// Stored on the condition name, while SignaledConditionNameKey is stored on the state code
        /// expression. Together they link the two in both directions.
        /// </summary>
        private const long SignaledConditionSqlStateKey = 639055107654330047;
        private const long SignaledConditionNameKey = 639055107654330048;
        private const long ConditionDeclarationKeepsExceptionOnlyKey = 639055107654330049;
        private const long WarningContinueSplitEquivalentKey = 639055107654330050;
        private const long NoClassZeroOneTwoSignalKey = 639055107654330051;
        private const long ShouldCanonicalizeDerivedTableColumnAliasKey = 639055107654330016;
        private const long HasUnreconciledQuotedDerivedTableColumnAliasKey = 639055107654330017;
        private const long ColumnsCatalogSourceSelectItemNameKey = 639318276540001234;
        /// <summary>
        /// Read back with the empty string standing in for both "unrecorded" and a stored null.
        /// </summary>
        private const long CompoundLeaveFlagNameKey = 639264736910000000;
        private const long CompoundLeaveNeedsBreakKey = 639264746580000000;
        private const long LabeledCompoundLeaveFlagNameKey = 639264788120000000;
        private const long CompoundLeaveContainedFlagsKey = 639264813990000000;
        private const long CompoundLeaveLoopExitFlagsKey = 639264833860000000;
        /// <summary>
        /// Holds an int width. An unmarked statement reads back as 0.
        /// </summary>
        private const long LabeledCompoundEmittedWidthKey = 639264862130000000;
        private const long LabeledCompoundInsideLoopKey = 639264881470000000;
        private const long SnowScriptDmlLocalBindingKey = 639264901730000000;
        private const long SnowScriptCharacterLocalKey = 639264901730000001;
        private const long KeepsRoleCatalogNamesKey = 639318276540001235;
        private const long TablesCatalogViewDefinitionQualifierKey = 639330010000000001;
        private const long TablesCatalogViewKindLiteralKey = 639330010000000002;
        private const long TriggersVEnabledProbeKey = 639441200000000011;
        private const long TriggersVEnabledProbeIntoNameKey = 639441200000000012;
        private const long PrimaryIndexRebuildTargetsKey = 639441200000000013;
        private const long DbcIndicesVPrimaryIndexReadKey = 639441200000000014;
        private const long GetDiagnosticsFollowsRowCountingDmlKey = 639264901730000002;
        private const long CallOutArgumentDeclaredTypeKey = 639055381927460219;
        private const long CallOutArgumentDeclaredForAnyTypeKey = 639055381927460223;
        private const long HandlerConditionRethrowKey = 639452180000000000;
        private const long CharacterResultCallKey = 639330010000000003;
        private const long BareActivityCountIntoKey = 639330010000000004;
        private const long BareActivityCountIntoTargetKey = 639330010000000005;
        private const long BareActivityCountIntoObservedKey = 639330010000000006;
        /// <summary>
        /// This key and the slice key below are always written together by one setter.
        /// </summary>
        private const long HandlerCapturedSqlCodeErrorTextTargetKey = 639330010000000008;
        private const long HandlerCapturedSqlCodeErrorTextSliceKey = 639330010000000009;
        private const long CreateUserRecoveryTailKey = 639487190000000001;
        private const long AwaitingCreateUserRecoveryTailKey = 639487190000000002;
        private const long UntypedRecordFieldOperandsKey = 639487190000000003;
        private const long ValuesBindUntypedRecordFieldKey = 639487190000000004;
        private const long RecordFieldTextCaseSensitivityKey = 639487190000000005;
        private const long ErrorTableViewColumnsKey = 639520000000000001;
        private const long KeepsPartitioningConstraintsColumnNamesKey = 643798600000000001;
        // The week sources a query admits, and the operand profile of week
        // function calls.
        private const long WeekSourceProfileKey = 639700000000000001;
        private const long WeekOperandProfileKey = 639700000000000003;
        // Marks a reference that denormalizes a PERIOD column into its
        // begin/end pair.
        private const long NormalizePeriodColumnKey = 639561437975000001;
        private const long BteqRetryRemovableKey = 639480903000000001;
        private const long AnsiDateSessionCastKey = 639548000000000001;
        private const long AnsiDateSessionDeferredCastKey = 639548000000000002;
        private const long AnsiDateSessionRenderingKey = 639548000000000003;
        // Sentinel number for no recorded rendering.
        private const int NoAnsiDateSessionRendering = -1;
        /// <summary>
        /// These three keys are always written together by SetJsonShredColumns, which keeps the
        /// three lists of one call aligned by position.
        /// </summary>
        private const long JsonShredInputNamesKey = 639611000000000001;
        private const long JsonShredFieldsKey = 639611000000000002;
        private const long JsonShredReturnTypesKey = 639611000000000003;
        private const long RegexpBackslashConvertibleKey = 639318276540001251;
        private const long RegexpSiblingRewriteKey = 639318276540001252;
        private const long RegexpParenthesisLookaroundKey = 639318276540001253;
        private const long RegexpPatternVariableDefaultKey = 639318276540001254;
        private const long SecondsIntervalRewriteKindKey = 639296064000000001;
        /// <summary>
        /// The pattern, parameters and group keys are always written together by
        /// SetRegexpSubstrGplTranslation.
        /// </summary>
        private const long RegexpSubstrGplPatternKey = 639481100000000001;
        private const long RegexpSubstrGplParametersKey = 639481100000000002;
        private const long RegexpSubstrGplGroupKey = 639481100000000003;
        /// <summary>
        /// Group number for no recorded translation. A stored 0 is a real group and is returned as
        /// 0.
        /// </summary>
        private const int UnprovenRegexpSubstrGplGroup = -1;
        /// <summary>
        /// Stores an AddMonthsResultKind as an int. An unmarked node reads back as the member with
        /// value 0.
        /// </summary>
        private const long AddMonthsResultKindKey = 639330010000000007;
        // The fixed interval expansion plan recorded for a table expression.
        private const long FixedIntervalExpansionPlanKey = 639780000000000002;

        /// <summary>
        /// Records whether a text source was verified.
        /// </summary>
        public static void SetVerifiedHourTextSource(this AstSourceBuilder instance, string key, bool value)
        {
            // A null or empty key is dropped without recording. IsVerifiedHourTextSource will then
            // report false for it.
            if (string.IsNullOrEmpty(key)) return;

            // The dictionary lives on the tree root, so every node of one tree shares it. It is
            // created on first write only.
            var existing = instance.Root.GetDecoration<Dictionary<string, bool>>(instance, VerifiedHourTextSourceKey, null);
            if (existing == null)
            {
                // Ordinal comparison makes keys differ by case. GetHourTextSourceKey builds them
                // from ids and symbol keys, so the same declaration always gives the same
                // spelling.
                existing = new Dictionary<string, bool>(StringComparer.Ordinal);
                instance.Root.SetDecoration(instance, VerifiedHourTextSourceKey, existing);
            }
            // A later call for the same key overwrites the earlier verdict, so recording false
            // after true un-verifies the source.
            existing[key] = value;
        }

        /// <summary>Whether a text source was verified.</summary>
        public static bool IsVerifiedHourTextSource(this IDecorable instance, string key)
        {
            // Only an AstSourceBuilder can reach the root-wide dictionary. Any other decorable
            // reports false, never an exception.
            if (instance is not AstSourceBuilder source) return false;
            var all = source.Root.GetDecoration<Dictionary<string, bool>>(instance, VerifiedHourTextSourceKey, null);
            // Both an unknown key and a key recorded as false give false. This getter can't tell
            // them apart.
            return all != null && all.TryGetValue(key, out var value) && value;
        }

        /// <summary>The identity key of a column declaration.</summary>
        public static string GetHourTextSourceKey(this IColumnSymbol column)
        {
            // A column with no parent or no key gets the empty string. The setter ignores that
            // key, so such a column never counts as verified.
            if (column?.Parent == null || column.Key == null) return string.Empty;
            // Parent id and symbol key joined by a colon, e.g. parent Id 12 and key "C1" give
            // "12:C1".
            return $"{column.Parent.Id}:{column.Key.Key}";
        }

        /// <summary>
        /// Records the columns a request reads from a text source.
        /// </summary>
        public static void SetHourTextSourceColumns(
            this ICompound node, IDecorable instance, List<string> columns)
        {
            // Stores the caller's list itself. Changes the caller makes to it afterwards are seen
            // by later readers.
            node.SetDecoration(instance, HourTextSourceColumnsKey, columns);
        }

        public static List<string> GetHourTextSourceColumns(
            this ICompound node, IDecorable instance)
        {
            // Null when nothing was recorded on this request node.
            return node.GetDecoration<List<string>>(instance, HourTextSourceColumnsKey, null);
        }

        /// <summary>
        /// Records the rows replayed for a request and registers them under
        /// each read column name.
        /// </summary>
        public static void SetHourTextRows(
            this ICompound node, AstSourceBuilder instance, List<string> columns,
            List<Dictionary<string, string>> rows)
        {
            // The request keeps the rows first, then the same list is shared under every column
            // name in the root registry.
            node.SetDecoration(instance, HourTextRowsKey, rows);
            var registry = instance.Root
                .GetDecoration<Dictionary<string, List<Dictionary<string, string>>>>(
                    instance, HourTextSourceRowsKey, null);
            // The registry is created on the root the first time any request records rows.
            if (registry == null)
            {
                registry = new Dictionary<string, List<Dictionary<string, string>>>(
                    StringComparer.Ordinal);
                instance.Root.SetDecoration(instance, HourTextSourceRowsKey, registry);
            }
            // columns must not be null, since it is enumerated with no check.
            foreach (var column in columns)
            {
                // Empty or null names are skipped. A column already registered by an earlier
                // request now points at these rows instead: last writer wins.
                if (!string.IsNullOrEmpty(column)) registry[column] = rows;
            }
        }

        /// <summary>The rows recorded on a request root.</summary>
        public static List<Dictionary<string, string>> GetHourTextRows(
            this ICompound node, IDecorable instance)
        {
            // Null when the request node had no rows recorded.
            return node.GetDecoration<List<Dictionary<string, string>>>(instance, HourTextRowsKey, null);
        }

        /// <summary>The rows registered under a column name, if any.</summary>
        public static List<Dictionary<string, string>> GetHourTextSourceRows(
            this AstSourceBuilder instance, string key)
        {
            var registry = instance.Root
                .GetDecoration<Dictionary<string, List<Dictionary<string, string>>>>(
                    instance, HourTextSourceRowsKey, null);
            // Null when no registry exists yet or the name was never registered. The lookup is
            // ordinal and case sensitive.
            return registry != null && registry.TryGetValue(key, out var rows) ? rows : null;
        }

        /// <summary>
        /// The call sites recorded under a request root, keyed by invocation
        /// expression, created when missing.
        /// </summary>
        public static Dictionary<SqlFunctionExpr, Dictionary<SqlExpr, bool>> GetHourTextCalls(
            this ICompound node, IDecorable instance)
        {
            // The dictionary is keyed by the call expression objects themselves. With the default
            // comparer, two equal-looking calls at different places stay separate entries.
            var existing = node.GetDecoration<Dictionary<SqlFunctionExpr, Dictionary<SqlExpr, bool>>>(
                instance, HourTextCallsKey, null);
            if (existing == null)
            {
                existing = new Dictionary<SqlFunctionExpr, Dictionary<SqlExpr, bool>>();
                // Stored before it is returned, so callers add entries to the decorated dictionary
                // directly with no second save.
                node.SetDecoration(instance, HourTextCallsKey, existing);
            }
            return existing;
        }

        /// <summary>
        /// Records whether a text source's function call was verified.
        /// </summary>
        public static void SetVerifiedHourTextCall(
            this ICompound node, IDecorable instance, bool verified)
        {
            node.SetDecoration(instance, VerifiedHourTextCallKey, verified);
        }

        /// <summary>
        /// Marks a procedure body that signals an exception with a non-literal message (read by the
        /// Snowflake Scripting body replacer, which then declares CUSTOM_SQLERRM).
        /// </summary>
        public static void SetDecorationHasNonLiteralExceptionMessage(this TdProcedureBody node, IDecorable instance)
            => node.SetDecoration(instance, HasNonLiteralExceptionMessageKey, true);

        public static bool GetDecorationHasNonLiteralExceptionMessage(this TdProcedureBody node, IDecorable instance)
            => node.GetDecoration<bool>(instance, HasNonLiteralExceptionMessageKey, false);

        /// <summary>
        /// Whether a text source's function call was verified.
        /// </summary>
        public static bool IsVerifiedHourTextCall(
            this ICompound node, IDecorable instance)
        {
            // An unmarked call reads as not verified.
            return node.GetDecoration<bool>(instance, VerifiedHourTextCallKey, false);
        }

        /// <summary>
        /// Whether the cast was recorded as a date session cast.
        /// </summary>
        public static bool IsAnsiDateSessionCast(
            this SqlCast node, IDecorable instance)
        {
            // False for a cast that was never marked. Marking only ever stores true.
            return GetDecoration<bool>(node, instance, AnsiDateSessionCastKey, false);
        }

        /// <summary>
        /// Records the cast as a date session cast.
        /// </summary>
        public static void MarkAsAnsiDateSessionCast(
            this SqlCast node, IDecorable instance)
        {
            // There is no unmark. Once set, the cast stays a session cast for the rest of the
            // pass.
            node.SetDecoration(instance, AnsiDateSessionCastKey, true);
        }

        /// <summary>
        /// Whether the cast was recorded as a deferred date session cast.
        /// </summary>
        public static bool IsAnsiDateSessionDeferredCast(
            this SqlCast node, IDecorable instance)
        {
            // Tracked apart from the plain session cast mark. A cast may carry either, both or
            // neither.
            return GetDecoration<bool>(node, instance, AnsiDateSessionDeferredCastKey, false);
        }

        /// <summary>
        /// Records the cast as a deferred date session cast.
        /// </summary>
        public static void MarkAsAnsiDateSessionDeferredCast(
            this SqlCast node, IDecorable instance)
        {
            node.SetDecoration(instance, AnsiDateSessionDeferredCastKey, true);
        }

        /// <summary>
        /// The session cast rendering recorded, null when unmarked.
        /// </summary>
        public static int? GetAnsiDateSessionRendering(
            this SqlCast node, IDecorable instance)
        {
            // The sentinel default lets an unmarked cast be told apart from any real rendering
            // number.
            int rendering = node.GetDecoration<int>(
                instance, AnsiDateSessionRenderingKey, NoAnsiDateSessionRendering);
            // Only the sentinel maps to null. Every other stored int, including 0, is returned as
            // is.
            return rendering == NoAnsiDateSessionRendering ? (int?)null : rendering;
        }

        /// <summary>
        /// Records the rendering of the session cast.
        /// </summary>
        public static void SetAnsiDateSessionRendering(
            this SqlCast node, IDecorable instance, int rendering)
        {
            // Storing NoAnsiDateSessionRendering here makes the cast read as unmarked again.
            node.SetDecoration(instance, AnsiDateSessionRenderingKey, rendering);
        }

        /// <summary>
        /// Records the input names, fields and return types of a JSON_SHRED
        /// call.
        /// </summary>
        public static void SetJsonShredColumns(
            this ICompound node, IDecorable instance,
            List<SqlName> names, List<string> fields, List<SqlSimpleDataType> returnTypes)
        {
            // The three lists are stored as given, not copied. Callers must keep them the same
            // length and order so each position describes one column.
            node.SetDecoration(instance, JsonShredInputNamesKey, names);
            node.SetDecoration(instance, JsonShredFieldsKey, fields);
            node.SetDecoration(instance, JsonShredReturnTypesKey, returnTypes);
        }

        public static List<SqlName> GetJsonShredInputNames(
            this ICompound node, IDecorable instance)
        {
            // Null when unrecorded, unlike the other two getters, which return empty lists.
            return node.GetDecoration<List<SqlName>>(instance, JsonShredInputNamesKey, null);
        }

        public static List<string> GetJsonShredFields(
            this ICompound node, IDecorable instance)
        {
            // An unrecorded call yields a fresh empty list each time. Adding to it changes nothing
            // stored.
            return node.GetDecoration<List<string>>(instance, JsonShredFieldsKey, new List<string>());
        }

        public static List<SqlSimpleDataType> GetJsonShredReturnTypes(
            this ICompound node, IDecorable instance)
        {
            // Same as the fields getter: an empty, unsaved list when nothing was recorded.
            return node.GetDecoration<List<SqlSimpleDataType>>(instance, JsonShredReturnTypesKey, new List<SqlSimpleDataType>());
        }

        public static void SetSingleFetchCursorName(
            this SqlFetchStatement node, IDecorable instance, string cursorName)
        {
            // Overwrites any cursor name recorded earlier for this fetch.
            node.SetDecoration(instance, SingleFetchCursorNameKey, cursorName);
        }

        /// <summary>
        /// The cursor name recorded for a fetch, empty when none was recorded.
        /// </summary>
        public static string GetSingleFetchCursorName(
            this SqlFetchStatement node, IDecorable instance)
        {
            // The empty string, not null, means no cursor name was recorded.
            return GetDecoration<string>(node, instance, SingleFetchCursorNameKey, string.Empty);
        }

        /// <summary>
        /// Whether the unit awaits the tail of a recovered CREATE USER.
        /// </summary>
        public static bool IsAwaitingCreateUserRecoveryTail(
            this TdsUnit node, IDecorable instance)
        {
            // Kept on the unit, so it carries over from the statement that opened the recovered
            // CREATE USER to the one that closes it.
            return GetDecoration<bool>(node, instance, AwaitingCreateUserRecoveryTailKey, false);
        }

        public static void SetAwaitingCreateUserRecoveryTail(
            this TdsUnit node, IDecorable instance, bool value)
        {
            // Takes an explicit value so the flag can be cleared once the tail is found.
            node.SetDecoration(instance, AwaitingCreateUserRecoveryTailKey, value);
        }

        /// <summary>
        /// Whether the statement closes a recovered CREATE USER.
        /// </summary>
        public static bool IsCreateUserRecoveryTail(
            this TdsStatementSColon node, IDecorable instance)
        {
            // Set on the closing statement itself, unlike the waiting flag, which is set on the
            // unit.
            return GetDecoration<bool>(node, instance, CreateUserRecoveryTailKey, false);
        }

        public static void MarkAsCreateUserRecoveryTail(
            this TdsStatementSColon node, IDecorable instance)
        {
            node.SetDecoration(instance, CreateUserRecoveryTailKey, true);
        }

        /// <summary>
        /// Records which operands of a record field call are untyped.
        /// </summary>
        public static void SetUntypedRecordFieldOperands(
            this ICompound node, IDecorable instance, bool left, bool right)
        {
            // Both operands are packed into one int. Left and Right are bits that can be set
            // together.
            var operands = TdRecordFieldOperands.None;
            if (left) operands |= TdRecordFieldOperands.Left;
            if (right) operands |= TdRecordFieldOperands.Right;
            // Recording (false, false) stores 0, which reads back exactly like an unmarked node.
            node.SetDecoration(instance, UntypedRecordFieldOperandsKey, (int)operands);
        }

        /// <summary>
        /// Which operands of a record field call are untyped.
        /// </summary>
        public static (bool Left, bool Right) GetUntypedRecordFieldOperands(
            this ICompound node, IDecorable instance)
        {
            // Any stored bits beyond Left and Right are ignored by the tuple that follows.
            var operands = (TdRecordFieldOperands)GetDecoration<int>(node, instance, UntypedRecordFieldOperandsKey, 0);
            return (
                operands.HasFlag(TdRecordFieldOperands.Left),
                operands.HasFlag(TdRecordFieldOperands.Right));
        }

        /// <summary>
        /// Records the case sensitivity of a record field text operand.
        /// </summary>
        public static void SetRecordFieldTextCaseSensitivity(
            this ICompound node, IDecorable instance, CaseSensitivityEnum caseSensitivity)
        {
            // Stored as an int so the decoration store holds a plain value type.
            node.SetDecoration(instance, RecordFieldTextCaseSensitivityKey, (int)caseSensitivity);
        }

        /// <summary>
        /// The case sensitivity of a record field text operand.
        /// </summary>
        public static CaseSensitivityEnum GetRecordFieldTextCaseSensitivity(
            this ICompound node, IDecorable instance)
        {
            // An unmarked operand reads back as the cast of -1, the same sentinel
            // GetCaseSensitivity uses, not as the enum's zero member.
            return (CaseSensitivityEnum)GetDecoration<int>(
                node, instance, RecordFieldTextCaseSensitivityKey, -1);
        }

        /// <summary>
        /// Records that a value list binds an untyped record field.
        /// </summary>
        public static void MarkValuesBindUntypedRecordField(
            this SqlInsertStatement node, IDecorable instance)
        {
            // A flag on the whole INSERT, not on a single value.
            node.SetDecoration(instance, ValuesBindUntypedRecordFieldKey, true);
        }

        /// <summary>
        /// Whether a value list binds an untyped record field.
        /// </summary>
        public static bool ValuesBindUntypedRecordField(
            this SqlInsertStatement node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ValuesBindUntypedRecordFieldKey, false);
        }

        // The declared type recorded for a CALL output argument's local variable
        public static SqlSymbolType GetCallOutArgumentDeclaredType(this SqlLocalVariableDeclare node, IDecorable instance)
        {
            // Null when no type was recorded for this local.
            return GetDecoration<SqlSymbolType>(node, instance, CallOutArgumentDeclaredTypeKey, null);
        }

        public static void SetCallOutArgumentDeclaredType(this SqlLocalVariableDeclare node, IDecorable instance, SqlSymbolType parameterType)
        {
            // A later call replaces the recorded type.
            node.SetDecoration(instance, CallOutArgumentDeclaredTypeKey, parameterType);
        }

        /// <summary>
        /// Whether the local was declared for any type of a CALL output
        /// argument.
        /// </summary>
        public static bool IsCallOutArgumentDeclaredForAnyType(this SqlLocalVariableDeclare node, IDecorable instance)
        {
            // Separate from the declared type: a local can carry a recorded type, this mark, both
            // or neither.
            return GetDecoration<bool>(node, instance, CallOutArgumentDeclaredForAnyTypeKey, false);
        }

        /// <summary>
        /// Marks the local as declared for any type of a CALL output argument.
        /// </summary>
        public static void MarkCallOutArgumentDeclaredForAnyType(this SqlLocalVariableDeclare node, IDecorable instance)
        {
            node.SetDecoration(instance, CallOutArgumentDeclaredForAnyTypeKey, true);
        }

        /// <summary>
        /// Whether the handler sub-block implements a CONTINUE handler.
        /// </summary>
        public static bool IsGeneratedContinueHandlerSubBlock(
            this SqlCompoundStat node, IDecorable instance)
        {
            // False for any compound statement that was not generated for a CONTINUE handler.
            return GetDecoration<bool>(node, instance, GeneratedContinueHandlerSubBlockKey, false);
        }

        /// <summary>
        /// Records that the handler sub-block implements a CONTINUE handler.
        /// </summary>
        public static void MarkAsGeneratedContinueHandlerSubBlock(
            this SqlCompoundStat node, IDecorable instance)
        {
            node.SetDecoration(instance, GeneratedContinueHandlerSubBlockKey, true);
        }

        /// <summary>
        /// Records how a compound statement implements its CONTINUE handlers.
        /// </summary>
        public static void SetContinueHandlerPlan(
            this SqlCompoundStat node, IDecorable instance, TdContinueHandlerPlan plan)
        {
            // Stored as an int. A stored value reads back through the cast in
            // GetContinueHandlerPlan.
            node.SetDecoration(instance, ContinueHandlerPlanKey, (int)plan);
        }

        public static TdContinueHandlerPlan GetContinueHandlerPlan(
            this SqlCompoundStat node, IDecorable instance)
        {
            // The plan with value 0 is what every unmarked compound statement reports.
            return (TdContinueHandlerPlan)GetDecoration<int>(
                node, instance, ContinueHandlerPlanKey, 0);
        }

        /// <summary>
        /// Records that the compound statement's CONTINUE conditions cover
        /// its enclosing block.
        /// </summary>
        public static void SetContinueConditionsCoverEnclosing(
            this SqlCompoundStat node, IDecorable instance)
        {
            // Only true is ever stored. There is no way to clear the mark.
            node.SetDecoration(instance, ContinueConditionsCoverEnclosingKey, true);
        }

        public static bool ContinueConditionsCoverEnclosing(
            this SqlCompoundStat node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ContinueConditionsCoverEnclosingKey, false);
        }

        /// <summary>
        /// Marks a reference that denormalizes a PERIOD column into its
        /// begin/end pair.
        /// </summary>
        public static void SetNormalizePeriodColumn(this SqlExpr node, IDecorable instance)
        {
            // Set on the referencing expression, not on the column declaration.
            node.SetDecoration(instance, NormalizePeriodColumnKey, true);
        }

        /// <summary>
        /// Whether a reference denormalizes a PERIOD column into its begin/end
        /// pair.
        /// </summary>
        public static bool IsNormalizePeriodColumn(this SqlExpr node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, NormalizePeriodColumnKey, false);
        }

        public static void MarkMixedHandlerSplitEquivalent(this SqlCompoundStat node, IDecorable instance)
        {
            // These marks on compound statements only ever store true, so a false getter result
            // means "never marked".
            node.SetDecoration(instance, MixedHandlerSplitEquivalentKey, true);
        }

        public static bool IsMixedHandlerSplitEquivalent(this SqlCompoundStat node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, MixedHandlerSplitEquivalentKey, false);
        }

        public static void MarkWarningContinueSplitEquivalent(this SqlCompoundStat node, IDecorable instance)
        {
            node.SetDecoration(instance, WarningContinueSplitEquivalentKey, true);
        }

        public static bool IsWarningContinueSplitEquivalent(this SqlCompoundStat node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, WarningContinueSplitEquivalentKey, false);
        }

        public static void MarkUnboundConditionReference(this SqlSimpleName node, IDecorable instance)
        {
            // Marks the name node itself. A copy of the node does not carry the mark.
            node.SetDecoration(instance, UnboundConditionReferenceKey, true);
        }

        public static bool IsUnboundConditionReference(this SqlSimpleName node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, UnboundConditionReferenceKey, false);
        }

        public static void SetSignaledConditionSqlState(this SqlSimpleName node, IDecorable instance, string sqlState)
        {
            // Paired with SetSignaledConditionName, which records the link from the state code
            // side.
            node.SetDecoration(instance, SignaledConditionSqlStateKey, sqlState);
        }

        public static string GetSignaledConditionSqlState(this SqlSimpleName node, IDecorable instance)
        {
            // Null when no SQLSTATE was recorded for this name.
            return GetDecoration<string>(node, instance, SignaledConditionSqlStateKey, null);
        }

        public static void SetSignaledConditionName(this SqlExpr stateCode, IDecorable instance, string conditionName)
        {
            // Stored on the state code expression, so each SIGNAL's state code keeps its own name.
            stateCode.SetDecoration(instance, SignaledConditionNameKey, conditionName);
        }

        public static string GetSignaledConditionName(this SqlExpr stateCode, IDecorable instance)
        {
            // Null when no condition name was recorded.
            return GetDecoration<string>(stateCode, instance, SignaledConditionNameKey, null);
        }

        public static void MarkNoClassZeroOneTwoSignal(this SqlCompoundStat node, IDecorable instance)
        {
            // A flag on the compound statement as a whole.
            node.SetDecoration(instance, NoClassZeroOneTwoSignalKey, true);
        }

        public static bool HasNoClassZeroOneTwoSignal(this SqlCompoundStat node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, NoClassZeroOneTwoSignalKey, false);
        }

        public static void SetContinueHandlerCoverageKind(
            this ICompound node, IDecorable instance, ContinueHandlerCoverageKind kind)
        {
            node.SetDecoration(instance, ContinueHandlerCoverageKindKey, (int)kind);
        }

        public static bool TryGetContinueHandlerCoverageKind(
            this ICompound node, IDecorable instance, out ContinueHandlerCoverageKind kind)
        {
            // The out value is set to Inert even when nothing was recorded, so callers must check
            // the return value before using it.
            kind = ContinueHandlerCoverageKind.Inert;
            // Reads the store directly so an unrecorded node can be told apart from one recorded
            // as Inert. A null instance returns false.
            var decoration = instance?.GetDecoration<int>(ContinueHandlerCoverageKindKey);
            if (decoration == null || !decoration.TryGetValue(node, out var value))
            {
                return false;
            }
            // Stored as an int by SetContinueHandlerCoverageKind, so the cast restores the enum.
            kind = (ContinueHandlerCoverageKind)value;
            return true;
        }

        public static void SetContinueHandlerFacts(
            this ICompound node, IDecorable instance, TdContinueHandlerFacts facts)
        {
            // Stored as an int, combined flags included.
            node.SetDecoration(instance, ContinueHandlerFactsKey, (int)facts);
        }

        public static bool TryGetContinueHandlerFacts(
            this ICompound node, IDecorable instance, out TdContinueHandlerFacts facts)
        {
            // The out value is None whenever nothing was recorded. The bool result is what tells
            // "unrecorded" apart from a recorded None.
            facts = TdContinueHandlerFacts.None;
            var decoration = instance?.GetDecoration<int>(ContinueHandlerFactsKey);
            if (decoration == null || !decoration.TryGetValue(node, out var value))
            {
                return false;
            }
            facts = (TdContinueHandlerFacts)value;
            return true;
        }

        public static void SetDecorationConditionDeclarationIsDroppable(this TdLocalConditionDeclaration node, IDecorable instance)
        {
            // Writes straight to the store, so instance must not be null, unlike the readers,
            // which return the default for a null instance.
            instance.GetDecoration<bool>(ConditionDeclarationIsDroppableKey).Save(node, true);
        }

        public static void SetDecorationConditionDeclarationSignalEmulationState(
            this TdLocalConditionDeclaration node, IDecorable instance, string targetSqlState)
        {
            // Stores the target SQLSTATE text as given.
            node.SetDecoration(instance, ConditionDeclarationSignalEmulationStateKey, targetSqlState);
        }

        public static string GetDecorationConditionDeclarationSignalEmulationState(
            this TdLocalConditionDeclaration node, IDecorable instance)
        {
            // Null when the declaration has no signal emulation recorded.
            return GetDecoration<string>(node, instance, ConditionDeclarationSignalEmulationStateKey, null);
        }

        public static bool GetDecorationConditionDeclarationIsDroppable(this TdLocalConditionDeclaration node, IDecorable instance)
        {
            // False unless SetDecorationConditionDeclarationIsDroppable was called on this
            // declaration.
            return GetDecoration<bool>(node, instance, ConditionDeclarationIsDroppableKey, false);
        }

        /// <summary>
        /// Records that the condition declaration is kept for exception
        /// handling only.
        /// </summary>
        public static void MarkConditionDeclarationKeepsExceptionOnly(this TdLocalConditionDeclaration node, IDecorable instance)
        {
            // Only true is stored. A declaration never marked reports false.
            node.SetDecoration(instance, ConditionDeclarationKeepsExceptionOnlyKey, true);
        }

        /// <summary>
        /// Whether the condition declaration is kept for exception handling
        /// only.
        /// </summary>
        public static bool KeepsExceptionOnly(this TdLocalConditionDeclaration node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ConditionDeclarationKeepsExceptionOnlyKey, false);
        }

        public static void SetDecorationLPadLengthArgument(this SqlTrimFunction node, IDecorable instance, int lengthArgument)
        {
            // Writes straight to the store and so needs a non-null instance. A stored length of 0
            // reads the same as none.
            instance.GetDecoration<int>(LPadLengthArgument).Save(node, lengthArgument);
        }

        public static int GetDecorationLPadLengthArgument(this SqlTrimFunction node, IDecorable instance)
        {
            // 0 means no recorded length argument.
            return GetDecoration(node, instance, LPadLengthArgument, 0);
        }

        public static void SetDecorationStrtokColumnInSelect(this ICompound node, IDecorable instance, ColumnTransformations value)
        {
            // Stored as an int, so any enum value round-trips through the cast in the getter.
            instance.GetDecoration<int>(StrtokColumnInSelect).Save(node, (int)value);
        }

        public static ColumnTransformations GetDecorationStrtokColumnInSelect(this ICompound node, IDecorable instance)
        {
            // An unmarked node reads as the member with value 4. Callers see that member, never
            // the enum's default, when nothing was recorded.
            return (ColumnTransformations)GetDecoration(node, instance, StrtokColumnInSelect, 4);
        }

        public static void SetDecorationParentCompoundIdentifier(Zenletia.Common.AST.Compound node, IDecorable instance, int identifier)
        {
            // Not an extension method, so it must be called as
            // TdDecorations.SetDecorationParentCompoundIdentifier.
            instance.GetDecoration<int>(ParentCompoundDecoration).Save(node, identifier);
        }

        public static int GetDecorationParentCompoundIdentifier(Zenletia.Common.AST.Compound node, IDecorable instance)
        {
            // -1 means no parent identifier was recorded, so -1 is not usable as a real
            // identifier.
            return GetDecoration(node, instance, ParentCompoundDecoration, -1);
        }

        public static void SetDecorationRowSourceTableNames(ICompound node, IDecorable instance, HashSet<string> rowSourceTableNames)
        {
            // Stores the set itself. Later changes the caller makes to it are visible to readers.
            node.SetDecoration(instance, RowSourceTableNamesKey, rowSourceTableNames);
        }

        public static HashSet<string> GetDecorationRowSourceTableNames(ICompound node, IDecorable instance)
        {
            // Null, not an empty set, when nothing was recorded.
            return GetDecoration<HashSet<string>>(node, instance, RowSourceTableNamesKey, null);
        }

        public static void SetDecorationShouldAddCoalesceFunction(SqlExpr node, IDecorable instance, SqlExpr localVariable)
        {
            // Stores the local variable expression that the coalesce should use for this node.
            instance.GetDecoration<SqlExpr>(ShouldAddCoalesceFunction).Save(node, localVariable);
        }

        public static SqlExpr GetDecorationShouldAddCoalesceFunction(SqlExpr node, IDecorable instance)
        {
            // Null when no coalesce was requested for this node.
            return GetDecoration<SqlExpr>(node, instance, ShouldAddCoalesceFunction, null);
        }

        // The value recorded under the key on node, or the default when none
        // was recorded.
        private static T GetDecoration<T>(ICompound node, IDecorable instance, long decorationKey, T defaultValue)
        {
            // A null instance yields the default rather than throwing, so every reader built on
            // this is null-tolerant in instance.
            var decoration = instance?.GetDecoration<T>(decorationKey);
            // A node with no entry in the store falls through to the default.
            if (decoration != null && decoration.TryGetValue(node, out var value))
            {
                return value;
            }
            // The default is returned as given: a mutable default such as a new list is never
            // saved.
            return defaultValue;
        }

        public static void SetDecorationInitialLabelColon(this ICompound node, IDecorable instance)
        {
            // Only true is ever stored, so the getter's false means "never marked".
            instance.GetDecoration<bool>(InitialLabelColon).Save(node, true);
        }

        public static bool GetDecorationInitialLabelColon(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, InitialLabelColon, false);
        }

        public static void SetCaseSensitivity(this ICompound node, IDecorable instance, CaseSensitivityEnum caseSpecification)
        {
            // Stored as an int. The getter maps an unmarked node to the cast of -1.
            instance.GetDecoration<int>(CaseSpecificationKey).Save(node, (int)caseSpecification);
        }

        public static CaseSensitivityEnum GetCaseSensitivity(this ICompound node, IDecorable instance)
        {
            // The cast of -1 marks "no case sensitivity recorded". Callers must compare against
            // it, not against the enum's zero member.
            return (CaseSensitivityEnum)GetDecoration(node, instance, CaseSpecificationKey, -1);
        }

        public static void SetCaseSensitivities(this ICompound node, IDecorable instance, IEnumerable<CaseSensitivityEnum> caseSpecifications)
        {
            // The store is fetched under IEnumerable<int>, while GetCaseSensitivities reads it
            // under List<int>. The saved object is a List<int>, built by the next line.
            var decorable = instance.GetDecoration<IEnumerable<int>>(CaseSpecificationsKey);
            // ToList takes a snapshot, so later changes to the caller's sequence do not reach the
            // stored list. A null sequence throws here.
            var toSave = caseSpecifications.Select(cs => (int)cs).ToList();

            // Replaces any list recorded earlier for this node.
            decorable.Save(node, toSave);
        }

        public static List<CaseSensitivityEnum> GetCaseSensitivities(this ICompound node, IDecorable instance)
        {
            // An unrecorded node gives an empty list.
            var caseSpecifications = GetDecoration<List<int>>(node, instance, CaseSpecificationsKey, new List<int>());
            // A fresh list is returned each time. Changing it does not alter what is stored.
            return caseSpecifications.Select(cs => (CaseSensitivityEnum)cs).ToList();
        }

        public static void SetUnsupportedCreateTableOption(this ISqlCreateTableOption node, IDecorable instance)
        {
            // Only true is stored. There is no way to mark an option as supported again.
            instance.GetDecoration<bool>(InvalidCreateTableDefinition).Save(node, true);
        }

        public static bool GetUnsupportedCreateTableOption(this ISqlCreateTableOption node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, InvalidCreateTableDefinition, false);
        }

        public static void SetDecorationIsPrepareCursorNameRefToRename(SqlSimpleName node, IDecorable instance)
        {
            // Requires a non-null instance because it writes to the store directly.
            instance.GetDecoration<bool>(IsPrepareCursorNameRefToRename).Save(node, true);
        }

        public static bool GetDecorationIsPrepareCursorNameRefToRename(SqlSimpleName node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, IsPrepareCursorNameRefToRename, false);
        }

        public static void SetDecorationIsHexFormat(SqlArgumentBase node, IDecorable instance)
        {
            // Set on the argument node, not on the enclosing call.
            instance.GetDecoration<bool>(IsHexFormat).Save(node, true);
        }

        public static void SetDecorationShouldRemoveCastFormatWithoutWarning(SqlCast node, IDecorable instance)
        {
            // Marks only the cast. The getter below reads the same key.
            instance.GetDecoration<bool>(ShouldRemoveCastFormatWithoutWarning).Save(node, true);
        }

        public static bool GetDecorationShouldRemoveCastFormatWithoutWarning(SqlCast node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ShouldRemoveCastFormatWithoutWarning, false);
        }

        public static void SetDecorationShouldTransformToNamedArgument(this SqlExpr node, IDecorable instance)
        {
            // Only true is stored. Unmarked expressions keep their positional form.
            instance.GetDecoration<bool>(ShouldTransformToNamedArgument).Save(node, true);
        }

        public static bool GetDecorationShouldTransformToNamedArgument(this SqlExpr node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ShouldTransformToNamedArgument, false);
        }

        public static bool GetDecorationIsHexFormat(SqlArgumentBase node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, IsHexFormat, false);
        }

        public static void SetValidPartitionByExpression(this SqlExpr partitioning, IDecorable instance)
        {
            // The mark sits on the partitioning expression node, so a rebuilt expression must be
            // marked again.
            instance.GetDecoration<bool>(IsValidPartitionExpression).Save(partitioning, true);
        }

        public static bool IsValidPartitionByExpression(this SqlExpr partitioning, IDecorable instance)
        {
            return GetDecoration<bool>(partitioning, instance, IsValidPartitionExpression, false);
        }

        public static void SetNameIsPartitionByExprToIceberg(this SqlExpr name, IDecorable instance)
        {
            // Set on the name expression. Only true is stored.
            instance.GetDecoration<bool>(IsPartitionNameToIceberg).Save(name, true);
        }

        public static bool IsPartitionByExprToIceberg(this SqlExpr name, IDecorable instance)
        {
            return GetDecoration<bool>(name, instance, IsPartitionNameToIceberg, false);
        }

        public static void SetPartitionByNumericRangeValues(this TdRangeN rangeN, IDecorable instance, TdPartitionByRangeNumericValues values)
        {
            // Stores the values object itself. The getter returns null when none was recorded.
            instance.GetDecoration<TdPartitionByRangeNumericValues>(PartitionByRangeNumericValues).Save(rangeN, values);
        }

        public static TdPartitionByRangeNumericValues GetPartitionByNumericRangeValues(this TdRangeN rangeN, IDecorable instance)
        {
            return GetDecoration<TdPartitionByRangeNumericValues>(rangeN, instance, PartitionByRangeNumericValues, null);
        }

        public static void SetPartitionByIntervalRangekeyword(this TdRangeN rangeN, IDecorable instance, DatetimeKeyword keyword)
        {
            // Stored as an int. The getter reserves -1 for "no keyword", so no real keyword may
            // have that value.
            instance.GetDecoration<int>(PartitionByRangeIntervalKeyword).Save(rangeN, (int)keyword);
        }

        public static DatetimeKeyword? GetPartitionByIntervalRangeKeyword(this TdRangeN rangeN, IDecorable instance)
        {
            // -1 comes back only when nothing was recorded.
            var keyword = GetDecoration(rangeN, instance, PartitionByRangeIntervalKeyword, -1);

            // Any stored value other than -1 is cast back, even one outside the named keywords.
            return keyword != -1 ? (DatetimeKeyword)keyword : (DatetimeKeyword?)null;
        }

        public static void MarkAsValidPartitionByCase(this TdCaseN caseN, IDecorable instance)
        {
            // Only true is stored on the CASE_N node.
            instance.GetDecoration<bool>(ValidPartitionByCaseN).Save(caseN, true);
        }

        public static bool IsValidCaseN(this TdCaseN caseN, IDecorable instance)
        {
            return GetDecoration<bool>(caseN, instance, ValidPartitionByCaseN, false);
        }

        public static void MarkSetLocalVariableRequiresBinding(this SqlSingleNameExpr node, IDecorable instance)
        {
            // Only true is stored. Unmarked SET targets read as not needing a binding.
            instance.GetDecoration<bool>(ShouldAddBindingToLocalSetVariable).Save(node, true);
        }

        public static bool IsSetLocalVariableBindingRequired(this SqlSingleNameExpr node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ShouldAddBindingToLocalSetVariable, false);
        }

        /// <summary>
        /// Records the import statement as not transformed and its cause.
        /// </summary>
        public static void MarkImportScriptAsNotTransformed(this ICompound node, IDecorable instance, string rootCause)
        {
            // Stores the cause text. The getter's empty string means no cause was recorded.
            instance.GetDecoration<string>(ImportStatementNotTransformedKey).Save(node, rootCause);
        }

        /// <summary>
        /// Retrieves the cause of the import statement not being transformed.
        /// </summary>
        public static string GetImportScriptNotTransformedReason(this ICompound node, IDecorable instance)
        {
            // The empty string, not null, means the script was not marked as not transformed.
            return GetDecoration(node, instance, ImportStatementNotTransformedKey, string.Empty);
        }

        public static void SetImportScriptInformation(this TdsMLImport node, IDecorable instance,
            TdsImportInformation importInformation)
        {
            // Stores the information object itself. The getter returns null for an unmarked
            // import.
            instance.GetDecoration<TdsImportInformation>(ImportStatementInfoKey).Save(node, importInformation);
        }

        public static TdsImportInformation GetImportScriptInformation(this TdsMLImport node, IDecorable instance)
        {
            return GetDecoration<TdsImportInformation>(node, instance, ImportStatementInfoKey, null);
        }

        /// <summary>
        /// Records that the DML analyzer has rejected the statement.
        /// </summary>
        public static void SetImportDmlNotSupported(this ISqlTopLevelStatement node, IDecorable instance)
        {
            // Set on the top-level statement. Only true is stored.
            instance.GetDecoration<bool>(ImportDmlNotSupported).Save(node, true);
        }

        /// <summary>
        /// Indicates if the statement was rejected.
        /// </summary>
        public static bool IsImportDmlNotSupported(this ISqlTopLevelStatement node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ImportDmlNotSupported, false);
        }

        public static void SetDateColumnFormat(this ICompound node, IDecorable instance, (string format, SqlType type) formatInfo)
        {
            // The format and type pair is wrapped in a new DateColumnFormatInfo on each call,
            // replacing any earlier one.
            instance.GetDecoration<DateColumnFormatInfo>(DateColumnFormatKey).Save(node,
                new DateColumnFormatInfo(formatInfo.format, formatInfo.type));
        }

        public static DateColumnFormatInfo GetDateColumnFormat(this ICompound node, IDecorable instance)
        {
            // Null when no date column format was recorded.
            return GetDecoration<DateColumnFormatInfo>(node, instance, DateColumnFormatKey, null);
        }

        public static void MarkPeriodStringLiteral(this ICompound node, IDecorable instance)
        {
            // Only true is stored. The precision is kept apart under its own key.
            instance.GetDecoration<bool>(PeriodStringLiteralKey).Save(node, true);
        }

        public static bool IsPeriodStringLiteral(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, PeriodStringLiteralKey, false);
        }

        public static void SetPeriodLiteralPrecision(this ICompound node, IDecorable instance,
            int precision)
        {
            // A negative precision stored here reads back as null, the same as never set.
            instance.GetDecoration<int>(PeriodStringLiteralPrecisionKey).Save(node, precision);
        }

        public static int? GetPeriodLiteralPrecision(this ICompound node, IDecorable instance)
        {
            var precision = GetDecoration<int>(node, instance, PeriodStringLiteralPrecisionKey, -1);
            // 0 is a real precision. Only negative values mean "none recorded".
            return precision < 0 ? null : precision;
        }

        public static void MarkShouldWrapInUpper(this ICompound node, IDecorable instance)
        {
            // Only true is stored. Unmarked nodes are not wrapped.
            instance.GetDecoration<bool>(ShouldWrapInUpperKey).Save(node, true);
        }

        public static bool ShouldWrapInUpper(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ShouldWrapInUpperKey, false);
        }

        public static void SetDecorationPreparePatternUsingItems(
            ICompound node, IDecorable instance, Dictionary<string, List<ISqlUsingItem>> items)
        {
            // Stores the dictionary itself, keyed by prepared statement name. Writing to the store
            // needs a non-null instance.
            instance.GetDecoration<Dictionary<string, List<ISqlUsingItem>>>(
                PreparePatternUsingItemsKey)
                .Save(node, items);
        }

        public static Dictionary<string, List<ISqlUsingItem>> GetDecorationPreparePatternUsingItems(
            ICompound node, IDecorable instance)
        {
            // Null when no using items were recorded on this node.
            return GetDecoration<Dictionary<string, List<ISqlUsingItem>>>(
                node, instance, PreparePatternUsingItemsKey, null);
        }

        public static void SetDecorationUncapturablePreparedStatements(
            ICompound node, IDecorable instance, HashSet<string> names)
        {
            // Stores the set itself. Null is returned when nothing was recorded.
            node.SetDecoration(instance, UncapturablePreparedStatementsKey, names);
        }

        public static HashSet<string> GetDecorationUncapturablePreparedStatements(
            ICompound node, IDecorable instance)
        {
            return GetDecoration<HashSet<string>>(node, instance, UncapturablePreparedStatementsKey, null);
        }

        public static void SetPreparedCursorIdentifiers(
            ICompound node, IDecorable instance, HashSet<string> names)
        {
            node.SetDecoration(instance, PreparedCursorIdentifiersKey, names);
        }

        public static HashSet<string> GetPreparedCursorIdentifiers(
            ICompound node, IDecorable instance)
        {
            // Null, not an empty set, when no identifiers were recorded.
            return node.GetDecoration<HashSet<string>>(instance, PreparedCursorIdentifiersKey, null);
        }

        public static void SetCharacterPreparedStatements(
            ICompound node, IDecorable instance, HashSet<string> names)
        {
            node.SetDecoration(instance, CharacterPreparedStatementsKey, names);
        }

        public static HashSet<string> GetCharacterPreparedStatements(
            ICompound node, IDecorable instance)
        {
            // Null when no names were recorded.
            return node.GetDecoration<HashSet<string>>(instance, CharacterPreparedStatementsKey, null);
        }

        public static void MarkConsumedByDropIfExistsPattern(this ICompound node, IDecorable instance)
        {
            // Only true is stored. A consumed node stays consumed for the rest of the pass.
            instance.GetDecoration<bool>(ConsumedByDropIfExistsPatternKey).Save(node, true);
        }

        public static bool IsConsumedByDropIfExistsPattern(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ConsumedByDropIfExistsPatternKey, false);
        }

        public static void MarkConsumedByPreExportCleanupPattern(this ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(ConsumedByPreExportCleanupPatternKey).Save(node, true);
        }

        public static bool IsConsumedByPreExportCleanupPattern(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ConsumedByPreExportCleanupPatternKey, false);
        }

        /// <summary>
        /// Marks a BTEQ control node that needs a no-op placeholder.
        /// </summary>
        public static void MarkBteqFormattingNoOpPlaceholder(this ICompound node, IDecorable instance)
        {
            // Only true is stored. Unmarked control nodes need no placeholder.
            node.SetDecoration(instance, BteqFormattingNoOpPlaceholderKey, true);
        }

        public static bool NeedsBteqFormattingNoOpPlaceholder(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqFormattingNoOpPlaceholderKey, false);
        }

        public static void MarkBteqRetryRemovable(this TdsRetry node, IDecorable instance)
        {
            node.SetDecoration(instance, BteqRetryRemovableKey, true);
        }

        public static bool IsBteqRetryRemovable(this TdsRetry node, IDecorable instance)
        {
            // False for a RETRY that was never marked.
            return node.GetDecoration<bool>(instance, BteqRetryRemovableKey, false);
        }

        public static void MarkDropStatementForIfExists(this ICompound node, IDecorable instance)
        {
            // Only true is stored on the DROP statement.
            instance.GetDecoration<bool>(DropStatementForIfExistsKey).Save(node, true);
        }

        public static bool IsDropStatementForIfExists(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, DropStatementForIfExistsKey, false);
        }

        public static void MarkTreatAsErrorCode(this ICompound node, IDecorable instance)
        {
            // Only true is stored. Unmarked nodes report false.
            instance.GetDecoration<bool>(TreatErrorLevelAsErrorCodeKey).Save(node, true);
        }

        public static bool IsTreatAsErrorCode(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, TreatErrorLevelAsErrorCodeKey, false);
        }

        public static void MarkDropPatternCollectedComments(this ICompound node, IDecorable instance, List<IComment> comments)
        {
            // Stores the comment list itself, replacing any earlier list.
            instance.GetDecoration<List<IComment>>(DropIfExistsPatternCollectedCommentsKey).Save(node, comments);
        }

        public static List<IComment> GetDropPatternCollectedComments(this ICompound node, IDecorable instance)
        {
            // Null when no comments were collected for this node.
            return GetDecoration<List<IComment>>(node, instance, DropIfExistsPatternCollectedCommentsKey, null);
        }

        public static void MarkMacroUnsupportedDbcViewReference(this TdCreateMacro node, IDecorable instance, string referenceName)
        {
            // Stores the reference name. Null comes back when none was recorded.
            instance.GetDecoration<string>(MacroUnsupportedDbcViewReferenceKey).Save(node, referenceName);
        }

        public static string GetMacroUnsupportedDbcViewReference(this TdCreateMacro node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, MacroUnsupportedDbcViewReferenceKey, null);
        }

        public static void SetBteqImportRepeat(this TdsImport node, IDecorable instance, TdsRepeat repeat)
        {
            // Links the IMPORT to its REPEAT node. The getter returns null when no REPEAT was
            // linked.
            instance.GetDecoration<TdsRepeat>(BteqImportRepeatKey).Save(node, repeat);
        }

        public static TdsRepeat GetBteqImportRepeat(this TdsImport node, IDecorable instance)
        {
            return GetDecoration<TdsRepeat>(node, instance, BteqImportRepeatKey, null);
        }

        public static void MarkBteqRepeatConsumedByImport(this TdsStatementSColon node, IDecorable instance)
        {
            // Marks the REPEAT statement itself, the other side of the link recorded by
            // SetBteqImportRepeat.
            instance.GetDecoration<bool>(BteqRepeatConsumedByImportKey).Save(node, true);
        }

        public static bool IsBteqRepeatConsumedByImport(this TdsStatementSColon node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqRepeatConsumedByImportKey, false);
        }

        /// <summary>
        /// Marks a BTEQ 'REPEAT n' terminator as a no-op.
        /// </summary>
        public static void MarkBteqNoOpRepeat(
            this TdsStatementSColon node, IDecorable instance)
        {
            // Only true is stored. This mark is separate from the consumed-by-import mark.
            node.SetDecoration(instance, BteqNoOpRepeatKey, true);
        }

        public static bool IsBteqNoOpRepeat(
            this TdsStatementSColon node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqNoOpRepeatKey, false);
        }

        public static void SetBteqExportInfo(this TdsExportFile node, IDecorable instance, BteqExportInfo info)
        {
            // Stores the info object itself. The getter returns null for an unmarked export.
            instance.GetDecoration<BteqExportInfo>(BteqExportInfoKey).Save(node, info);
        }

        public static BteqExportInfo GetBteqExportInfo(this TdsExportFile node, IDecorable instance)
        {
            return GetDecoration<BteqExportInfo>(node, instance, BteqExportInfoKey, null);
        }

        public static void MarkBteqExportSelectConsumed(this TdsStatementSColon node, IDecorable instance)
        {
            // The statement marks in this run only ever store true. A false getter result means
            // "never marked".
            instance.GetDecoration<bool>(BteqExportSelectConsumedKey).Save(node, true);
        }

        public static bool IsBteqExportSelectConsumed(this TdsStatementSColon node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqExportSelectConsumedKey, false);
        }

        public static void MarkBteqSeparatorConsumedByExport(this TdsStatementSColon node, IDecorable instance)
        {
            instance.GetDecoration<bool>(BteqSeparatorConsumedByExportKey).Save(node, true);
        }

        public static bool IsBteqSeparatorConsumedByExport(this TdsStatementSColon node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqSeparatorConsumedByExportKey, false);
        }

        /// <summary>
        /// Marks a BTEQ '.DEFAULTS' found inside a SEPARATOR export section.
        /// </summary>
        public static void MarkBteqDefaultsInsideSeparatorExport(
            this TdsStatementSColon node, IDecorable instance)
        {
            node.SetDecoration(instance, BteqDefaultsInsideSeparatorExportKey, true);
        }

        public static bool IsBteqDefaultsInsideSeparatorExport(
            this TdsStatementSColon node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqDefaultsInsideSeparatorExportKey, false);
        }

        /// <summary>
        /// Marks a BTEQ '.RECORDMODE' found inside a RECORD export section.
        /// </summary>
        public static void MarkBteqRecordModeInsideRecordExport(
            this TdsStatementSColon node, IDecorable instance)
        {
            node.SetDecoration(instance, BteqRecordModeInsideRecordExportKey, true);
        }

        public static bool IsBteqRecordModeInsideRecordExport(
            this TdsStatementSColon node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqRecordModeInsideRecordExportKey, false);
        }

        public static void MarkBteqOmitConsumedByExport(this TdsStatementSColon node, IDecorable instance)
        {
            // Kept apart from the console-only and not-applied marks. One directive may carry more
            // than one of them.
            node.SetDecoration(instance, BteqOmitConsumedByExportKey, true);
        }

        public static bool IsBteqOmitConsumedByExport(this TdsStatementSColon node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqOmitConsumedByExportKey, false);
        }

        public static void MarkBteqOmitConsoleOnly(this TdsStatementSColon node, IDecorable instance)
        {
            node.SetDecoration(instance, BteqOmitConsoleOnlyKey, true);
        }

        public static bool IsBteqOmitConsoleOnly(this TdsStatementSColon node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqOmitConsoleOnlyKey, false);
        }

        /// <summary>
        /// Marks a BTEQ omit directive that could not be applied to the export.
        /// </summary>
        public static void MarkBteqOmitNotAppliedToExport(this TdsStatementSColon node, IDecorable instance)
        {
            node.SetDecoration(instance, BteqOmitNotAppliedToExportKey, true);
        }

        /// <summary>Whether the omit directive could not be applied to the export.</summary>
        public static bool IsBteqOmitNotAppliedToExport(this TdsStatementSColon node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqOmitNotAppliedToExportKey, false);
        }

        /// <summary>
        /// Marks a console-only BTEQ footing.
        /// </summary>
        public static void MarkBteqFootingConsoleOnly(this TdsStatementSColon node, IDecorable instance)
        {
            node.SetDecoration(instance, BteqFootingConsoleOnlyKey, true);
        }

        public static bool IsBteqFootingConsoleOnly(this TdsStatementSColon node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqFootingConsoleOnlyKey, false);
        }

        /// <summary>
        /// Marks a BTEQ footing that is not written to the export file.
        /// </summary>
        public static void MarkBteqFootingNotWrittenToExport(
            this TdsStatementSColon node, IDecorable instance)
        {
            node.SetDecoration(instance, BteqFootingNotWrittenToExportKey, true);
        }

        public static bool IsBteqFootingNotWrittenToExport(
            this TdsStatementSColon node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqFootingNotWrittenToExportKey, false);
        }

        public static void MarkBteqPageBreakCommentedOut(this TdsStatementSColon node, IDecorable instance)
        {
            node.SetDecoration(instance, BteqPageBreakCommentedOutKey, true);
        }

        public static bool IsBteqPageBreakCommentedOut(this TdsStatementSColon node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqPageBreakCommentedOutKey, false);
        }

        public static void MarkBteqOutputSettingEndsEmptySection(this TdsStatementSColon node, IDecorable instance)
        {
            node.SetDecoration(instance, BteqOutputSettingEndsEmptySectionKey, true);
        }

        public static bool IsBteqOutputSettingEndsEmptySection(this TdsStatementSColon node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqOutputSettingEndsEmptySectionKey, false);
        }

        public static void MarkBteqFormattingCommentedOut(this TdsStatementSColon node, IDecorable instance)
        {
            node.SetDecoration(instance, BteqFormattingCommentedOutKey, true);
        }

        public static bool IsBteqFormattingCommentedOut(this TdsStatementSColon node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqFormattingCommentedOutKey, false);
        }

        public static void MarkBteqStrayTerminatorRemovable(this TdsEmptyStat node, IDecorable instance)
        {
            // Set on the empty statement node that stands for a stray terminator.
            node.SetDecoration(instance, BteqStrayTerminatorRemovableKey, true);
        }

        public static bool IsBteqStrayTerminatorRemovable(this TdsEmptyStat node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqStrayTerminatorRemovableKey, false);
        }

        public static void MarkBteqFormattingInExecutableBlock(this TdsStatementSColon node, IDecorable instance)
        {
            node.SetDecoration(instance, BteqFormattingInExecutableBlockKey, true);
        }

        public static bool IsBteqFormattingInExecutableBlock(this TdsStatementSColon node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqFormattingInExecutableBlockKey, false);
        }

        public static void MarkBteqMessageOutInExecutableBlock(this TdsMessageOut node, IDecorable instance)
        {
            // Only true is stored on the MESSAGEOUT node.
            node.SetDecoration(instance, BteqMessageOutInExecutableBlockKey, true);
        }

        public static bool IsBteqMessageOutInExecutableBlock(this TdsMessageOut node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqMessageOutInExecutableBlockKey, false);
        }

        public static void MarkBteqNullConsumedByExport(this TdsStatementSColon node, IDecorable instance)
        {
            node.SetDecoration(instance, BteqNullConsumedByExportKey, true);
        }

        public static bool IsBteqNullConsumedByExport(this TdsStatementSColon node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BteqNullConsumedByExportKey, false);
        }

        public static void MarkExportScriptAsNotTransformed(this ICompound node, IDecorable instance, string rootCause)
        {
            // Stores the cause text. An empty string from the getter means none was recorded.
            instance.GetDecoration<string>(BteqExportNotTransformedKey).Save(node, rootCause);
        }

        public static string GetExportScriptNotTransformedReason(this ICompound node, IDecorable instance)
        {
            // The empty string, not null, means the export was not marked as not transformed.
            return GetDecoration(node, instance, BteqExportNotTransformedKey, string.Empty);
        }

        /// <summary>
        /// Records how many encoding artifact comment sequences were stripped
        /// before this statement.
        /// </summary>
        public static void SetEncodingArtifactCommentCount(this TdsStat node, IDecorable instance, int count)
        {
            // Writes to the store directly, so it needs a non-null instance. A later call replaces
            // the count.
            instance.GetDecoration<int>(EncodingArtifactCommentCountKey).Save(node, count);
        }

        /// <summary>
        /// Gets how many encoding artifact comment sequences were stripped
        /// before this statement, or 0 if none was recorded.
        /// </summary>
        public static int GetEncodingArtifactCommentCount(this TdsStat node, IDecorable instance)
        {
            // 0 covers both "nothing stripped" and "never recorded".
            return GetDecoration(node, instance, EncodingArtifactCommentCountKey, 0);
        }

        /// <summary>
        /// Records whether the query that projects a column also references it
        /// by column name.
        /// </summary>
        public static void SetProjectedColumnReferencedByQuery(this SqlExpr node, IDecorable instance, bool isReferenced)
        {
            // Takes an explicit bool, since false must be recorded to override the getter's true
            // default.
            node.SetDecoration(instance, ProjectedColumnReferencedByQueryKey, isReferenced);
        }

        /// <summary>
        /// Whether the query that projects a column also references it by name.
        /// Defaults to true for nodes that were not examined.
        /// </summary>
        public static bool IsProjectedColumnReferencedByQuery(this SqlExpr node, IDecorable instance)
        {
            // Defaults to true, so an unexamined projection is treated as referenced. Only an
            // explicit false says otherwise.
            return GetDecoration<bool>(node, instance, ProjectedColumnReferencedByQueryKey, true);
        }

        /// <summary>
        /// Records that every reference to the projected column resolves to
        /// its own projection.
        /// </summary>
        public static void SetPictureProjectionReferencesInlined(
            this SqlExpr node, IDecorable instance)
        {
            // Only true is stored. The operand is recorded separately on each reference.
            node.SetDecoration(instance, PictureProjectionReferencesInlinedKey, true);
        }

        /// <summary>
        /// Whether every reference to the column resolves to its own
        /// projection.
        /// </summary>
        public static bool ArePictureProjectionReferencesInlined(
            this SqlExpr node, IDecorable instance)
        {
            // False for projections never marked.
            return GetDecoration<bool>(
                node, instance, PictureProjectionReferencesInlinedKey, false);
        }

        /// <summary>
        /// Records the operand of the column's own projection.
        /// </summary>
        public static void SetInlinedPictureProjectionOperand(
            this SqlSingleNameExpr node, IDecorable instance, SqlExpr operand)
        {
            // Stores the operand on the referencing name, so each reference keeps its own link.
            node.SetDecoration(instance, InlinedPictureProjectionOperandKey, operand);
        }

        /// <summary>
        /// The operand recorded for the column's own projection.
        /// </summary>
        public static SqlExpr GetInlinedPictureProjectionOperand(
            this SqlSingleNameExpr node, IDecorable instance)
        {
            // Null when no operand was recorded for this reference.
            return GetDecoration<SqlExpr>(node, instance, InlinedPictureProjectionOperandKey, null);
        }

        /// <summary>
        /// Records that the column's derived rendering is produced by its
        /// readers' declared format.
        /// </summary>
        public static void SetDerivedPictureRenderedByReaders(
            this SqlExpr node, IDecorable instance)
        {
            // Only true is stored on the operand expression.
            node.SetDecoration(instance, DerivedPictureRenderedByReadersKey, true);
        }

        /// <summary>
        /// Whether the column's derived rendering is produced by its readers'
        /// declared format.
        /// </summary>
        public static bool IsDerivedPictureRenderedByReaders(
            this SqlExpr node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, DerivedPictureRenderedByReadersKey, false);
        }

        /// <summary>
        /// Records the format by which a derived column's readers render it.
        /// </summary>
        public static void SetDerivedPictureReaderFormat(
            this SqlExprName node, IDecorable instance, string format)
        {
            // Stored on the name node that reads the derived column.
            node.SetDecoration(instance, DerivedPictureReaderFormatKey, format);
        }

        /// <summary>
        /// The format by which the derived column's readers render it, empty
        /// when none was recorded.
        /// </summary>
        public static string GetDerivedPictureReaderFormat(
            this SqlExprName node, IDecorable instance)
        {
            // The null-coalesce also maps a stored null to the empty string, so callers never
            // receive null.
            return GetDecoration(node, instance, DerivedPictureReaderFormatKey, string.Empty)
                ?? string.Empty;
        }

        /// <summary>
        /// Records whether the query that projects a column also sorts by it.
        /// </summary>
        public static void SetProjectedColumnSortsByQuery(this SqlExpr node, IDecorable instance, bool sortsByColumn)
        {
            // Takes an explicit bool so that "recorded false" is distinct from "not recorded".
            node.SetDecoration(instance, ProjectedColumnSortsByQueryKey, sortsByColumn);
        }

        /// <summary>
        /// Whether the query that projects a column sorts by it. Null when
        /// nothing was recorded.
        /// </summary>
        public static bool? GetProjectedColumnSortsByQuery(this SqlExpr node, IDecorable instance)
        {
            // The nullable type makes null mean "not recorded", while false means "recorded as not
            // sorting".
            return GetDecoration<bool?>(node, instance, ProjectedColumnSortsByQueryKey, null);
        }

        /// <summary>
        /// Records the bare reference position of an expression in its
        /// enclosing query.
        /// </summary>
        public static void SetEnclosingQueryBareReferencePosition(
            this SqlExpr node, IDecorable instance, int position)
        {
            node.SetDecoration(instance, EnclosingQueryBareReferencePositionKey, position);
        }

        public static int GetEnclosingQueryBareReferencePosition(
            this SqlExpr node, IDecorable instance)
        {
            // -1 means no position was recorded. Real positions are zero or more.
            return GetDecoration<int>(node, instance, EnclosingQueryBareReferencePositionKey, -1);
        }

        /// <summary>
        /// Records whether a projection is read only as a number by sibling
        /// functions.
        /// </summary>
        public static void SetProjectedColumnReadOnlyAsNumberBySiblings(this SqlExpr node, IDecorable instance, bool readOnlyAsNumber)
        {
            // Takes an explicit bool. An unmarked projection reads as false, the same as a
            // recorded false.
            node.SetDecoration(instance, ProjectedColumnReadOnlyAsNumberBySiblingsKey, readOnlyAsNumber);
        }

        /// <summary>
        /// Whether the projection is read only as a number. Defaults to false.
        /// </summary>
        public static bool IsProjectedColumnReadOnlyAsNumberBySiblings(this SqlExpr node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ProjectedColumnReadOnlyAsNumberBySiblingsKey, false);
        }

        /// <summary>
        /// Records whether a projection's every source lookup resolves to its
        /// own projected expression.
        /// </summary>
        public static void SetProjectedColumnSourceAliasSelfRead(this SqlExpr node, IDecorable instance, TdAliasSelfRead selfRead)
        {
            // Stored as an int. An unmarked projection reads back as the member with value 0.
            node.SetDecoration(instance, ProjectedColumnSourceAliasSelfReadKey, (int)selfRead);
        }

        /// <summary>
        /// The self-read verdict of a projection's source lookups.
        /// </summary>
        public static TdAliasSelfRead GetProjectedColumnSourceAliasSelfRead(this SqlExpr node, IDecorable instance)
        {
            return (TdAliasSelfRead)GetDecoration<int>(
                node, instance, ProjectedColumnSourceAliasSelfReadKey, 0);
        }

        /// <summary>
        /// Records the output index of each named select item, keyed by alias.
        /// </summary>
        public static void SetNamedSelectAliasColumnIndexes(
            this SqlSelectBody node, IDecorable instance, Dictionary<string, int> indexes)
        {
            // Stores the dictionary itself, keyed by alias. Its comparer is whatever the caller
            // built it with.
            node.SetDecoration(instance, NamedSelectAliasColumnIndexesKey, indexes);
        }

        /// <summary>
        /// The name to output index map recorded on a select body node.
        /// </summary>
        public static Dictionary<string, int> GetNamedSelectAliasColumnIndexes(
            this SqlSelectBody node, IDecorable instance)
        {
            // Null when no indexes were recorded.
            return GetDecoration<Dictionary<string, int>>(
                node, instance, NamedSelectAliasColumnIndexesKey, null);
        }

        /// <summary>
        /// Records the body's own FROM table names.
        /// </summary>
        public static void SetOwnFromTableNames(
            this SqlSelectBody node, IDecorable instance, HashSet<string> tableNames)
        {
            // Stores the set itself. Null comes back when none was recorded.
            node.SetDecoration(instance, OwnFromTableNamesKey, tableNames);
        }

        /// <summary>
        /// The body's own FROM table names, or null when none were recorded.
        /// </summary>
        public static HashSet<string> GetOwnFromTableNames(
            this SqlSelectBody node, IDecorable instance)
        {
            return GetDecoration<HashSet<string>>(node, instance, OwnFromTableNamesKey, null);
        }

        /// <summary>
        /// Records the names of the query's sorting columns.
        /// </summary>
        public static void SetSortingColumnNames(
            this SqlSelectBody node, IDecorable instance, HashSet<string> names)
        {
            node.SetDecoration(instance, SortingColumnNamesKey, names);
        }

        /// <summary>
        /// The sorting column names recorded on a body.
        /// </summary>
        public static HashSet<string> GetSortingColumnNames(
            this SqlSelectBody node, IDecorable instance)
        {
            // Null when no sorting columns were recorded.
            return GetDecoration<HashSet<string>>(node, instance, SortingColumnNamesKey, null);
        }

        /// <summary>
        /// Records that a select list item's alias must be canonicalized for a
        /// derived table column alias list.
        /// </summary>
        public static void SetShouldCanonicalizeDerivedTableColumnAlias(this ICompound node, IDecorable instance)
        {
            // Only true is stored. There is no way to clear the mark.
            node.SetDecoration(instance, ShouldCanonicalizeDerivedTableColumnAliasKey, true);
        }

        /// <summary>
        /// Whether the select list item's alias must be canonicalized.
        /// </summary>
        public static bool ShouldCanonicalizeDerivedTableColumnAlias(this ICompound node, IDecorable instance)
        {
            return GetDecoration(node, instance, ShouldCanonicalizeDerivedTableColumnAliasKey, false);
        }

        /// <summary>
        /// Records that a derived table's alias list names an output column
        /// under a quoted casing that could not be reconciled.
        /// </summary>
        public static void SetHasUnreconciledQuotedDerivedTableColumnAlias(
            this SqlDerivedTableFactor node, IDecorable instance)
        {
            // Set on the derived table factor, not on the select item.
            node.SetDecoration(instance, HasUnreconciledQuotedDerivedTableColumnAliasKey, true);
        }

        /// <summary>
        /// Whether the derived table's alias list has an unreconciled quoted
        /// column alias.
        /// </summary>
        public static bool HasUnreconciledQuotedDerivedTableColumnAlias(
            this SqlDerivedTableFactor node, IDecorable instance)
        {
            return GetDecoration(node, instance, HasUnreconciledQuotedDerivedTableColumnAliasKey, false);
        }

        /// <summary>
        /// Records the source column name of a columns catalog select item.
        /// </summary>
        public static void SetColumnsCatalogSourceSelectItemName(this ICompound node, IDecorable instance, string sourceName)
        {
            // Replaces any source name recorded earlier.
            node.SetDecoration(instance, ColumnsCatalogSourceSelectItemNameKey, sourceName);
        }

        /// <summary>
        /// The source column name recorded on a columns catalog select item,
        /// the empty string when none was recorded.
        /// </summary>
        public static string GetColumnsCatalogSourceSelectItemName(this ICompound node, IDecorable instance)
        {
            // The empty string, not null, means no source name was recorded, unless null itself
            // was stored.
            return GetDecoration<string>(node, instance, ColumnsCatalogSourceSelectItemNameKey, string.Empty);
        }

        /// <summary>
        /// Records that the CREATE TRIGGER statement is nested in a code unit.
        /// </summary>
        public static void SetNestedInSqlCodeUnit(this SqlCreateTrigger node, IDecorable instance)
        {
            // Writes to the store directly, so it needs a non-null instance.
            instance.GetDecoration<bool>(NestedCreateTriggerInCodeUnitKey).Save(node, true);
        }

        /// <summary>
        /// Whether the CREATE TRIGGER statement is nested in a code unit.
        /// </summary>
        public static bool IsNestedInSqlCodeUnit(this SqlCreateTrigger node, IDecorable instance)
        {
            return GetDecoration(node, instance, NestedCreateTriggerInCodeUnitKey, false);
        }

        /// <summary>
        /// Records the flag a LEAVE of an enclosing compound statement sets.
        /// </summary>
        public static void SetCompoundLeaveFlagName(
            this SqlFlowInterruptionStatement node, IDecorable instance, string flagName)
        {
            // A later call replaces the flag name for this LEAVE.
            node.SetDecoration(instance, CompoundLeaveFlagNameKey, flagName);
        }

        /// <summary>
        /// The flag a LEAVE statement sets, the empty string for any other
        /// LEAVE.
        /// </summary>
        public static string GetCompoundLeaveFlagName(
            this SqlFlowInterruptionStatement node, IDecorable instance)
        {
            // The null-coalesce also maps a stored null to the empty string.
            return GetDecoration<string>(node, instance, CompoundLeaveFlagNameKey, string.Empty) ?? string.Empty;
        }

        /// <summary>
        /// Records that a LEAVE statement needs a break.
        /// </summary>
        public static void SetCompoundLeaveNeedsBreak(
            this SqlFlowInterruptionStatement node, IDecorable instance)
        {
            // Only true is stored.
            node.SetDecoration(instance, CompoundLeaveNeedsBreakKey, true);
        }

        /// <summary>
        /// Whether a LEAVE statement needs a break.
        /// </summary>
        public static bool GetCompoundLeaveNeedsBreak(
            this SqlFlowInterruptionStatement node, IDecorable instance)
        {
            return GetDecoration(node, instance, CompoundLeaveNeedsBreakKey, false);
        }

        /// <summary>
        /// Records the flag a labeled compound statement declares for its own
        /// LEAVE statements.
        /// </summary>
        public static void SetInnerCompoundLeaveFlagName(
            this SqlLabeledStat node, IDecorable instance, string flagName)
        {
            // Records the flag on the labeled statement, which the LEAVE statements inside it then
            // set.
            node.SetDecoration(instance, LabeledCompoundLeaveFlagNameKey, flagName);
        }

        /// <summary>
        /// The flag a labeled compound statement declares for its own LEAVE
        /// statements, the empty string when none was recorded.
        /// </summary>
        public static string GetInnerCompoundLeaveFlagName(
            this SqlLabeledStat node, IDecorable instance)
        {
            // The empty string covers both "unrecorded" and a stored null.
            return GetDecoration<string>(node, instance, LabeledCompoundLeaveFlagNameKey, string.Empty) ?? string.Empty;
        }

        /// <summary>
        /// Records that a labeled compound statement is inside a loop.
        /// </summary>
        public static void SetLabeledCompoundInsideLoop(
            this SqlLabeledStat node, IDecorable instance)
        {
            node.SetDecoration(instance, LabeledCompoundInsideLoopKey, true);
        }

        /// <summary>
        /// Whether a labeled compound statement is inside a loop.
        /// </summary>
        public static bool IsLabeledCompoundInsideLoop(
            this SqlLabeledStat node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, LabeledCompoundInsideLoopKey, false);
        }

        /// <summary>
        /// Records the emitted width of a labeled compound statement.
        /// </summary>
        public static void SetLabeledCompoundEmittedWidth(
            this SqlLabeledStat node, IDecorable instance, int width)
        {
            // A later call replaces the width. 0 reads the same as unrecorded.
            node.SetDecoration(instance, LabeledCompoundEmittedWidthKey, width);
        }

        /// <summary>
        /// The recorded width of a labeled compound statement, zero when none
        /// was recorded.
        /// </summary>
        public static int GetLabeledCompoundEmittedWidth(
            this SqlLabeledStat node, IDecorable instance)
        {
            return GetDecoration<int>(node, instance, LabeledCompoundEmittedWidthKey, 0);
        }

        /// <summary>
        /// Records a leave flag name as contained in the statement.
        /// </summary>
        public static void AddContainedCompoundLeaveFlag(
            this ISqlStatement node, IDecorable instance, string flagName)
        {
            // Adds to a list. A name already present, ignoring case, is not added twice.
            AddFlag(node, instance, CompoundLeaveContainedFlagsKey, flagName);
        }

        /// <summary>
        /// Whether a leave flag name is recorded as contained in the statement.
        /// </summary>
        public static bool ContainsCompoundLeaveFlag(
            this ISqlStatement node, IDecorable instance, string flagName)
        {
            // The match ignores case, e.g. "done" matches a recorded "DONE".
            return HasFlag(node, instance, CompoundLeaveContainedFlagsKey, flagName);
        }

        /// <summary>
        /// Records a leave flag name as exiting the loop.
        /// </summary>
        public static void AddLoopExitedByCompoundLeaveFlag(
            this ISqlLoopStatement node, IDecorable instance, string flagName)
        {
            // Uses the same case-insensitive list rules as the contained flags, under a separate
            // key.
            AddFlag(node, instance, CompoundLeaveLoopExitFlagsKey, flagName);
        }

        /// <summary>
        /// Whether a leave flag name is recorded as exiting the loop.
        /// </summary>
        public static bool LoopIsExitedByCompoundLeaveFlag(
            this ISqlLoopStatement node, IDecorable instance, string flagName)
        {
            return HasFlag(node, instance, CompoundLeaveLoopExitFlagsKey, flagName);
        }

        /// <summary>
        /// Records that a simple reference is the target of a local variable
        /// binding in a DML statement.
        /// </summary>
        public static void SetSnowScriptDmlLocalBinding(
            this SqlSingleNameExpr node, IDecorable instance)
        {
            // Shares one key with the qualified-name overload, so a node of either kind uses the
            // same store.
            node.SetDecoration(instance, SnowScriptDmlLocalBindingKey, true);
        }

        /// <summary>
        /// Whether a simple reference is the target of a local variable binding
        /// in a DML statement.
        /// </summary>
        public static bool IsSnowScriptDmlLocalBinding(
            this SqlSingleNameExpr node, IDecorable instance)
        {
            // False for references never marked.
            return GetDecoration(node, instance, SnowScriptDmlLocalBindingKey, false);
        }

        /// <summary>
        /// Records that a qualified reference is the target of a local variable
        /// binding in a DML statement.
        /// </summary>
        public static void SetSnowScriptDmlLocalBinding(
            this SqlQualifiedNameExpr node, IDecorable instance)
        {
            node.SetDecoration(instance, SnowScriptDmlLocalBindingKey, true);
        }

        /// <summary>
        /// Whether a qualified reference is the target of a local variable
        /// binding in a DML statement.
        /// </summary>
        public static bool IsSnowScriptDmlLocalBinding(
            this SqlQualifiedNameExpr node, IDecorable instance)
        {
            return GetDecoration(node, instance, SnowScriptDmlLocalBindingKey, false);
        }

        /// <summary>
        /// Records that a simple reference is a character local variable.
        /// </summary>
        public static void SetSnowScriptCharacterLocal(
            this SqlSingleNameExpr node, IDecorable instance)
        {
            // Only true is stored.
            node.SetDecoration(instance, SnowScriptCharacterLocalKey, true);
        }

        /// <summary>
        /// Whether a simple reference is a character local variable.
        /// </summary>
        public static bool IsSnowScriptCharacterLocal(
            this SqlSingleNameExpr node, IDecorable instance)
        {
            return GetDecoration(node, instance, SnowScriptCharacterLocalKey, false);
        }

        /// <summary>
        /// Records the catalog view definition qualifier of a select body.
        /// </summary>
        public static void SetTablesCatalogViewDefinitionQualifier(
            this SqlSelectBody node, IDecorable instance, string qualifier)
        {
            // Replaces any qualifier recorded earlier.
            node.SetDecoration(instance, TablesCatalogViewDefinitionQualifierKey, qualifier);
        }

        /// <summary>
        /// The catalog view definition qualifier, empty when none was recorded.
        /// </summary>
        public static string GetTablesCatalogViewDefinitionQualifier(
            this SqlSelectBody node, IDecorable instance)
        {
            // The empty string means no qualifier was recorded.
            return GetDecoration(
                node, instance, TablesCatalogViewDefinitionQualifierKey, string.Empty);
        }

        /// <summary>
        /// Records that a literal is a catalog view kind literal.
        /// </summary>
        public static void SetTablesCatalogViewKindLiteral(
            this SqlLiteralExpr node, IDecorable instance)
        {
            // Only true is stored on the literal.
            node.SetDecoration(instance, TablesCatalogViewKindLiteralKey, true);
        }

        /// <summary>
        /// Whether a literal is a catalog view kind literal.
        /// </summary>
        public static bool IsTablesCatalogViewKindLiteral(
            this SqlLiteralExpr node, IDecorable instance)
        {
            return GetDecoration(node, instance, TablesCatalogViewKindLiteralKey, false);
        }

        /// <summary>
        /// Records that a GET DIAGNOSTICS follows a row counting DML.
        /// </summary>
        public static void SetDecorationGetDiagnosticsFollowsRowCountingDml(
            this SqlGetDiagnosticsStatement node, IDecorable instance)
        {
            // Only true is stored on the GET DIAGNOSTICS node.
            node.SetDecoration(instance, GetDiagnosticsFollowsRowCountingDmlKey, true);
        }

        /// <summary>
        /// Whether a GET DIAGNOSTICS follows a row counting DML.
        /// </summary>
        public static bool GetDecorationGetDiagnosticsFollowsRowCountingDml(
            this SqlGetDiagnosticsStatement node, IDecorable instance)
        {
            return GetDecoration(node, instance, GetDiagnosticsFollowsRowCountingDmlKey, false);
        }

        /// <summary>
        /// Records that a RESIGNAL re-raises the handler's condition.
        /// </summary>
        public static void SetHandlerConditionRethrow(
            this SqlResignal node, IDecorable instance)
        {
            // Only true is stored on the RESIGNAL node.
            node.SetDecoration(instance, HandlerConditionRethrowKey, true);
        }

        /// <summary>
        /// Whether a RESIGNAL re-raises the handler's condition.
        /// </summary>
        public static bool IsHandlerConditionRethrow(
            this SqlResignal node, IDecorable instance)
        {
            return GetDecoration(node, instance, HandlerConditionRethrowKey, false);
        }

        /// <summary>
        /// Records whether a regexp call's backslashes are convertible.
        /// </summary>
        public static void SetRegexpBackslashConvertible(
            this SqlFunctionExpr node, IDecorable instance, bool convertible)
        {
            // Takes an explicit bool. An unmarked call reads as false, the same as a recorded
            // false.
            node.SetDecoration(instance, RegexpBackslashConvertibleKey, convertible);
        }

        /// <summary>
        /// Whether a regexp call's backslashes are convertible.
        /// </summary>
        public static bool IsRegexpBackslashConvertible(
            this SqlFunctionExpr node, IDecorable instance)
        {
            return GetDecoration(node, instance, RegexpBackslashConvertibleKey, false);
        }

        /// <summary>
        /// Records whether a regexp call's parentheses form a lookaround.
        /// </summary>
        public static void SetRegexpParenthesisLookaround(
            this SqlFunctionExpr node, IDecorable instance, bool lookaround)
        {
            // Takes an explicit bool. Unmarked reads as false.
            node.SetDecoration(instance, RegexpParenthesisLookaroundKey, lookaround);
        }

        /// <summary>
        /// Whether a regexp call's parentheses form a lookaround.
        /// </summary>
        public static bool IsRegexpParenthesisLookaround(
            this SqlFunctionExpr node, IDecorable instance)
        {
            return GetDecoration(node, instance, RegexpParenthesisLookaroundKey, false);
        }

        /// <summary>
        /// Records the default literal of a regexp call's pattern variable.
        /// </summary>
        public static void SetRegexpPatternVariableDefault(
            this SqlFunctionExpr node, IDecorable instance, string defaultLiteral)
        {
            // Replaces any default recorded earlier.
            node.SetDecoration(instance, RegexpPatternVariableDefaultKey, defaultLiteral);
        }

        /// <summary>
        /// The default literal of a regexp call's pattern variable, null when
        /// none was recorded.
        /// </summary>
        public static string GetRegexpPatternVariableDefault(
            this SqlFunctionExpr node, IDecorable instance)
        {
            // Null, not empty, when no default was recorded.
            return GetDecoration<string>(node, instance, RegexpPatternVariableDefaultKey, null);
        }

        /// <summary>
        /// Records the regexp rewrite of an expression.
        /// </summary>
        public static void SetRegexpSiblingRewrite(
            this SqlExpr node, IDecorable instance, SqlExpr rewritten)
        {
            // Stores the rewritten expression keyed by the original node.
            node.SetDecoration(instance, RegexpSiblingRewriteKey, rewritten);
        }

        /// <summary>
        /// The regexp rewrite recorded for an expression, null when none was
        /// recorded.
        /// </summary>
        public static SqlExpr GetRegexpSiblingRewrite(
            this SqlExpr node, IDecorable instance)
        {
            // Null when the expression has no recorded rewrite.
            return GetDecoration<SqlExpr>(node, instance, RegexpSiblingRewriteKey, null);
        }

        /// <summary>
        /// Copies the local binding marks of a reference to its replacement.
        /// </summary>
        public static void CopySnowScriptLocalBinding(
            this SqlSingleNameExpr source, SqlSingleNameExpr target, IDecorable instance)
        {
            // Only marks found on the source are copied. A mark already on the target is never
            // removed.
            if (source.IsSnowScriptDmlLocalBinding(instance))
            {
                target.SetSnowScriptDmlLocalBinding(instance);
            }
            // The two marks are copied one by one, so the target carries exactly the source's
            // marks plus any it had.
            if (source.IsSnowScriptCharacterLocal(instance))
            {
                target.SetSnowScriptCharacterLocal(instance);
            }
        }

        /// <summary>
        /// Marks a call as one with a character result.
        /// </summary>
        public static void SetCharacterResultCall(
            this SqlFunctionExpr node, IDecorable instance)
        {
            // Only true is stored.
            node.SetDecoration(instance, CharacterResultCallKey, true);
        }

        /// <summary>
        /// Whether the call has a character result.
        /// </summary>
        public static bool IsCharacterResultCall(this SqlFunctionExpr node, IDecorable instance)
        {
            return node.GetDecoration<bool>(instance, CharacterResultCallKey, false);
        }

        /// <summary>
        /// Records how a seconds interval expression was rewritten.
        /// </summary>
        public static void SetSecondsIntervalRewriteKind(
            this ICompound node, IDecorable instance, SecondsIntervalRewriteKind kind)
        {
            // Stored as an int. An unmarked node reads back as the member with value 0.
            node.SetDecoration(instance, SecondsIntervalRewriteKindKey, (int)kind);
        }

        /// <summary>
        /// How a seconds interval expression was rewritten, None for a null
        /// node.
        /// </summary>
        public static SecondsIntervalRewriteKind GetSecondsIntervalRewriteKind(
            this ICompound node, IDecorable instance)
        {
            // A null node returns None without touching the store.
            return node is null
                ? SecondsIntervalRewriteKind.None
                : (SecondsIntervalRewriteKind)node.GetDecoration<int>(
                    instance, SecondsIntervalRewriteKindKey, 0);
        }

        /// <summary>
        /// Records the translated pattern, parameters and capture group of a
        /// REGEXP_SUBSTR call.
        /// </summary>
        public static void SetRegexpSubstrGplTranslation(
            this SqlFunctionExpr node, IDecorable instance,
            string pattern, string parameters, int group)
        {
            // The pattern, parameters and group are stored together so a later reader sees one
            // consistent translation.
            node.SetDecoration(instance, RegexpSubstrGplPatternKey, pattern);
            node.SetDecoration(instance, RegexpSubstrGplParametersKey, parameters);
            node.SetDecoration(instance, RegexpSubstrGplGroupKey, group);
        }

        /// <summary>
        /// Returns UnprovenRegexpSubstrGplGroup (-1) when no translation was recorded. 0 is a real
        /// group.
        /// </summary>
        public static int GetRegexpSubstrGplGroup(this ICompound node, IDecorable instance)
        {
            // The sentinel default lets callers tell an unrecorded call apart from group 0.
            return node.GetDecoration(
                instance, RegexpSubstrGplGroupKey, UnprovenRegexpSubstrGplGroup);
        }

        /// <summary>
        /// The translated pattern recorded for a function call, empty when
        /// none was recorded.
        /// </summary>
        public static string GetRegexpSubstrGplPattern(
            this ICompound node, IDecorable instance)
        {
            // The null-coalesce maps a stored null pattern to the empty string as well.
            return node.GetDecoration<string>(instance, RegexpSubstrGplPatternKey, string.Empty) ?? string.Empty;
        }

        /// <summary>
        /// The translated parameters recorded for a function call, empty when
        /// none was recorded.
        /// </summary>
        public static string GetRegexpSubstrGplParameters(
            this ICompound node, IDecorable instance)
        {
            // The empty string covers both "unrecorded" and a stored null.
            return node.GetDecoration<string>(instance, RegexpSubstrGplParametersKey, string.Empty) ?? string.Empty;
        }

        /// <summary>
        /// Records the result kind of an ADD_MONTHS invocation.
        /// </summary>
        public static void SetAddMonthsResultKind(
            this SqlExpr node, IDecorable instance, AddMonthsResultKind kind)
        {
            // Stored as an int.
            node.SetDecoration(instance, AddMonthsResultKindKey, (int)kind);
        }

        public static AddMonthsResultKind GetAddMonthsResultKind(
            this SqlExpr node, IDecorable instance)
        {
            // Unmarked invocations read back as the member with value 0.
            return (AddMonthsResultKind)node.GetDecoration(
                instance, AddMonthsResultKindKey, 0);
        }

        /// <summary>
        /// Records the fixed interval expansion plan of a select body.
        /// </summary>
        public static void SetFixedIntervalExpansionPlan(
            this SqlSelectBody node, IDecorable instance, TdFixedIntervalExpansionPlan plan)
        {
            // Stores the plan object itself. The getter returns null when none was recorded.
            node.SetDecoration(instance, FixedIntervalExpansionPlanKey, plan);
        }

        public static TdFixedIntervalExpansionPlan GetFixedIntervalExpansionPlan(
            this SqlSelectBody node, IDecorable instance)
        {
            return node.GetDecoration<TdFixedIntervalExpansionPlan>(
                instance, FixedIntervalExpansionPlanKey, null);
        }

        /// <summary>
        /// Records that a call folds a bare activity count retrieval.
        /// </summary>
        public static void SetBareActivityCountInto(this ICompound node, IDecorable instance)
        {
            // Only true is stored.
            node.SetDecoration(instance, BareActivityCountIntoKey, true);
        }

        /// <summary>
        /// Whether a call folds a bare activity count retrieval.
        /// </summary>
        public static bool IsBareActivityCountInto(this ICompound node, IDecorable instance)
        {
            return node.GetDecoration<bool>(instance, BareActivityCountIntoKey, false);
        }

        /// <summary>
        /// Records the target name of a folded activity count retrieval.
        /// </summary>
        public static void SetBareActivityCountIntoTarget(
            this Miberia.T12Data.Sql.Ast.TdStat node, IDecorable instance, string targetName)
        {
            // Replaces any target name recorded earlier.
            node.SetDecoration(instance, BareActivityCountIntoTargetKey, targetName);
        }

        /// <summary>
        /// The target name of a folded activity count retrieval, or null when
        /// none was recorded.
        /// </summary>
        public static string GetBareActivityCountIntoTarget(
            this Miberia.T12Data.Sql.Ast.TdStat node, IDecorable instance)
        {
            // Null when no target was recorded.
            return node.GetDecoration<string>(instance, BareActivityCountIntoTargetKey, null);
        }

        public static void SetBareActivityCountIntoObserved(
            this Miberia.T12Data.Sql.Ast.TdStat node, IDecorable instance)
        {
            // Only true is stored. This is a separate flag from the target name.
            node.SetDecoration(instance, BareActivityCountIntoObservedKey, true);
        }

        public static bool IsBareActivityCountIntoObserved(
            this Miberia.T12Data.Sql.Ast.TdStat node, IDecorable instance)
        {
            return node.GetDecoration<bool>(instance, BareActivityCountIntoObservedKey, false);
        }

        /// <summary>
        /// Records the variable holding a handler-captured error text and the
        /// slice taken of it.
        /// </summary>
        public static void SetHandlerCapturedSqlCodeErrorTextTarget(
            this Miberia.T12Data.Sql.Ast.TdStat node, IDecorable instance,
            string targetName, string slice)
        {
            // The target and slice are stored together so readers see a matching pair.
            node.SetDecoration(instance, HandlerCapturedSqlCodeErrorTextTargetKey, targetName);
            node.SetDecoration(instance, HandlerCapturedSqlCodeErrorTextSliceKey, slice);
        }

        /// <summary>
        /// The variable holding a handler-captured error text, null when none
        /// was recorded.
        /// </summary>
        public static string GetHandlerCapturedSqlCodeErrorTextTarget(
            this Miberia.T12Data.Sql.Ast.TdStat node, IDecorable instance)
        {
            // Null when nothing was recorded. The slice getter below has the same null default.
            return node.GetDecoration<string>(instance, HandlerCapturedSqlCodeErrorTextTargetKey, null);
        }

        /// <summary>
        /// The slice taken of a handler-captured error text, null when none
        /// was recorded.
        /// </summary>
        public static string GetHandlerCapturedSqlCodeErrorTextSlice(
            this Miberia.T12Data.Sql.Ast.TdStat node, IDecorable instance)
        {
            return node.GetDecoration<string>(instance, HandlerCapturedSqlCodeErrorTextSliceKey, null);
        }

        /// <summary>
        /// Records whether the cursor keeps role catalog names.
        /// </summary>
        public static void SetKeepsRoleCatalogNames(
            this SqlCursorDeclare node, IDecorable instance, bool keepsNames)
        {
            // Takes an explicit bool. Unmarked reads as false.
            node.SetDecoration(instance, KeepsRoleCatalogNamesKey, keepsNames);
        }

        /// <summary>
        /// Whether the cursor keeps role catalog names.
        /// </summary>
        public static bool KeepsRoleCatalogNames(this SqlCursorDeclare node, IDecorable instance)
        {
            return node.GetDecoration<bool>(instance, KeepsRoleCatalogNamesKey, false);
        }

        /// <summary>
        /// Marks the select as a triggers enabled column probe, with the
        /// variable it reads into when given.
        /// </summary>
        public static void MarkTriggersVEnabledProbe(
            this SqlSelect node, IDecorable instance, string intoVariableName)
        {
            // The probe flag is always set, even when no variable is given.
            node.SetDecoration(instance, TriggersVEnabledProbeKey, true);
            // With a null name the into-name key is left untouched, so a name from an earlier call
            // stays in place.
            if (intoVariableName != null)
            {
                node.SetDecoration(instance, TriggersVEnabledProbeIntoNameKey, intoVariableName);
            }
        }

        /// <summary>
        /// Whether the select is a triggers enabled column probe.
        /// </summary>
        public static bool IsTriggersVEnabledProbe(this SqlSelect node, IDecorable instance)
        {
            return node.GetDecoration<bool>(instance, TriggersVEnabledProbeKey, false);
        }

        /// <summary>
        /// The variable the probe reads into, null when none was recorded.
        /// </summary>
        public static string GetTriggersVEnabledProbeIntoName(
            this SqlSelect node, IDecorable instance)
        {
            // Null when no into variable was ever recorded.
            return node.GetDecoration<string>(instance, TriggersVEnabledProbeIntoNameKey, null);
        }

        /// <summary>
        /// Records the primary index rebuild targets of a FOR statement.
        /// </summary>
        public static void SetPrimaryIndexRebuildTargets(
            this SqlForStatement node, IDecorable instance, List<string> targets)
        {
            // Stores the target list itself.
            node.SetDecoration(instance, PrimaryIndexRebuildTargetsKey, targets);
        }

        /// <summary>
        /// The primary index rebuild targets, null when none was recorded.
        /// </summary>
        public static List<string> GetPrimaryIndexRebuildTargets(
            this SqlForStatement node, IDecorable instance)
        {
            // Null, not an empty list, when nothing was recorded.
            return node.GetDecoration<List<string>>(instance, PrimaryIndexRebuildTargetsKey, null);
        }

        /// <summary>
        /// Records a primary index read of DBC.IndicesV.
        /// </summary>
        public static void SetDbcIndicesVPrimaryIndexRead(
            this SqlTableOrQueryFactor node, IDecorable instance)
        {
            // Only true is stored.
            node.SetDecoration(instance, DbcIndicesVPrimaryIndexReadKey, true);
        }

        /// <summary>
        /// Whether the factor is a primary index read of DBC.IndicesV.
        /// </summary>
        public static bool IsDbcIndicesVPrimaryIndexRead(
            this SqlTableOrQueryFactor node, IDecorable instance)
        {
            return node.GetDecoration<bool>(instance, DbcIndicesVPrimaryIndexReadKey, false);
        }

        /// <summary>
        /// Records the view columns of an error table.
        /// </summary>
        public static void SetErrorTableViewColumns(
            this TdCreateErrorTable node, IDecorable instance,
            List<TdErrorTableViewColumn> columns)
        {
            // Stores the column list itself.
            node.SetDecoration(instance, ErrorTableViewColumnsKey, columns);
        }

        /// <summary>
        /// The view columns of an error table, null when none was recorded.
        /// </summary>
        public static List<TdErrorTableViewColumn> GetErrorTableViewColumns(
            this TdCreateErrorTable node, IDecorable instance)
        {
            return node.GetDecoration<List<TdErrorTableViewColumn>>(
                instance, ErrorTableViewColumnsKey, null);
        }

        /// <summary>
        /// Records that the factor keeps the partitioning constraints column
        /// names.
        /// </summary>
        public static void SetKeepsPartitioningConstraintsColumnNames(
            this SqlTableOrQueryFactor node, IDecorable instance)
        {
            // Only true is stored.
            node.SetDecoration(instance, KeepsPartitioningConstraintsColumnNamesKey, true);
        }

        /// <summary>
        /// Whether the factor keeps the partitioning constraints column names.
        /// </summary>
        public static bool KeepsPartitioningConstraintsColumnNames(
            this SqlTableOrQueryFactor node, IDecorable instance)
        {
            return node.GetDecoration<bool>(
                instance, KeepsPartitioningConstraintsColumnNamesKey, false);
        }

        /// <summary>
        /// Records which week sources a query admits.
        /// </summary>
        public static void SetWeekSourceProfile(
            this ICompound node, IDecorable instance, TdWeekSourceProfile profile)
        {
            // Stores the profile object itself, replacing any earlier one.
            node.SetDecoration(instance, WeekSourceProfileKey, profile);
        }

        /// <summary>
        /// The week source profile recorded for a query, null when none was.
        /// </summary>
        public static TdWeekSourceProfile GetWeekSourceProfile(
            this ICompound node, IDecorable instance)
        {
            // Null when no profile was recorded.
            return node.GetDecoration<TdWeekSourceProfile>(instance, WeekSourceProfileKey, null);
        }

        /// <summary>
        /// Records the operand profile of a week function call.
        /// </summary>
        public static void SetWeekOperandProfile(this SqlFunctionExpr node, IDecorable instance,
            TdWeekOperandProfile profile)
        {
            // Stores the profile object on the call node.
            node.SetDecoration(instance, WeekOperandProfileKey, profile);
        }

        /// <summary>
        /// The operand profile recorded for a week function call, null when
        /// none was recorded.
        /// </summary>
        public static TdWeekOperandProfile GetWeekOperandProfile(this SqlFunctionExpr node,
            IDecorable instance)
        {
            // Null when no operand profile was recorded.
            return node.GetDecoration<TdWeekOperandProfile>(
                instance, WeekOperandProfileKey, null);
        }

        // Adds flagName to the flag names recorded in the key on node, keeping the
        // existing flags, unless a name of the same spelling is already recorded.
        private static void AddFlag(ICompound node, IDecorable instance,
            long key, string flagName)
        {
            // The current list is read only so that it can be copied. It is never changed in
            // place.
            var existing = GetDecoration<List<string>>(node, instance, key, null);

            // Duplicates are detected ignoring case, so recording "Done" then "DONE" keeps only
            // "Done".
            if (existing is not null && HasFlag(node, instance, key, flagName))
            {
                return;
            }

            // A new list is built and saved each time, so a list a caller fetched earlier never
            // changes under them.
            var recorded = existing is null
                ? new List<string> { flagName }
                : new List<string>(existing) { flagName };
            // Writes to the store directly, so instance must not be null here.
            instance.GetDecoration<List<string>>(key).Save(node, recorded);
        }

        // Whether a name of the same spelling is recorded in the key on node.
        private static bool HasFlag(ICompound node, IDecorable instance,
            long key, string flagName)
        {
            // Null means no names were recorded under the key, which gives false.
            var flags = GetDecoration<List<string>>(node, instance, key, null);
            if (flags is null) return false;

            foreach (var recorded in flags)
            {
                // Case-insensitive ordinal match, the same rule AddFlag uses to skip duplicates.
                if (recorded.Equals(flagName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}

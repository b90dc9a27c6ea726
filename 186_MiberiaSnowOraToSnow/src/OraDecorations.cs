/*
 * Attaches analysis results to syntax-tree nodes during conversion and reads them back in later
 * steps. Each setter fetches a decoration table from the IDecorable instance by one of the long
 * keys below and saves a value with the node as lookup key. Its paired getter reads the same key
 * with the same type argument. Most getters go through the private GetDecoration helper near the
 * end, which returns a caller-chosen default when the instance, the table or the node is null, or
 * when nothing was saved. A read made before the matching write therefore yields false, 0, null or
 * string.Empty rather than failing. Flag enums are stored as int and cast back, lists and sets are
 * created on first add and extended afterwards, and the same instance must be passed to the write
 * and to the later read, since the tables are obtained from it.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using Miberia.Ora.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Static so that most members can be called as extensions on a node; the members without a
    /// this parameter are called as OraDecorations.Name(node, instance). The class keeps no state
    /// of its own; every value lives in the tables of the instance passed in.
    /// </summary>
    public static class OraDecorations
    {
        /// <summary>
        /// Each constant selects one decoration table from the instance. A getter and its setter
        /// must pass the same key and the same type argument: DbmsSqlProtocolFactsKey, for example,
        /// is written and read as int, so reading it as the flags enum would fetch a different
        /// table and see no value.
        /// </summary>
        private const long SelectWithBuiltInViewKey = 637889004891973382L;
        private const long UnsupportedBuiltInViewKey = 639249500000000001L;
        private const long BuiltInViewEnclosingSchemaKey = 639601234567890001L;
        private const long DbmsSqlRewriteKey = 639801234567890021L;
        private const long DbmsSqlPipelineScopeKey = 639801234567890022L;
        private const long HasKeepDenseRankSubqueryKey = 639909216000000001L;
        private const long PackageOwnerLookupReferenceKey = 639998040134090001L;
        private const long DataDictionaryAnchorAdmittedKey = 639998040134090201L;
        private const long StaticDropTableNamesKey = 639801234567890011L;
        private const long DropTableIfBindKey = 639801234567890012L;
        private const long CursorForLoopNamesDeclaredSinceCursorKey = 639298336514431192L;
        private const long CursorForLoopCursorDeclarationKey = 639298336514431193L;
        private const long OuterJoinExprKey = 637352341034300303L;
        private const long TableJoinRefKey = 637357646731331739L;
        private const long WarningKey = 637365831443383947L;
        private const long SupportedKey = 637365895159396068L;
        private const long RoutineNestedTopBlockKey = 640012233445500001L;
        private const long ParentPackageNameKey = 637768013414678016L;
        private const long SequenceCurrvalUsageKey = 639412233445566773L;
        private const long ProcedureCallCaptureStatementKey = 639491183000000001L;
        private const long UsingClauseBindDeclarationsKey = 639491183000000002L;
        private const long ProcedureCallCapturesKey = 639491183000000008L;
        private const long HasNonBindableSelectIntoTargetKey = 639491183000000004L;
        private const long UnresolvedPackageStateSelectIntoTargetKey = 639491183000000006L;
        private const long UnresolvedPackageStateReferenceKey = 639491183000000007L;
        private const long ResolvedPackageQualifierKey = 639491183000000009L;
        private const long HoistedNestedProcedureLocalsKey = 639412233445566781L;
        private const long CursorIsOpenUsageKey = 639412233445566800L;
        private const long CursorIsOpenDeclareFlagsKey = 639412233445566801L;
        private const long CursorIsOpenFlagKey = 639412233445566802L;
        private const long CursorIsOpenNoOpGuardKey = 639412233445566803L;
        private const long ExceptionContextCallArgumentKey = 639412233445566804L;
        private const long LoopVariableCallArgumentKey = 639412233445566840L;
        private const long UnsupportedCursorLoopRecordCallKey = 639412233445566841L;
        private const long CursorLoopRecordHoistableKey = 639412233445566842L;

        /// <summary>
        /// Keys from here on are used mostly by the non-extension members further down, which take
        /// the node as an ordinary first argument.
        /// </summary>
        private const long ShouldAvoidTransformToNull = 427520858241791690L;
        private const long TableNamesUsedKey = 637727409462672094L;
        private const long OuterJoinedTable = 637727409600033144L;
        private const long IsOuterJoinKey = 637738714663279417L;
        private const long ColumnUnknownTableExpressionKey = 637750996655575189L;
        private const long InvalidBetweenOuterJoin = 637758787159377543L;
        private const long ExceptionInitInformationKey = 637792470252689415L;
        private const long SubstitutedExceptionCodeKey = 638900000000000082L;
        private const long StatementErrorHandlerCodeKey = 638900000000000091L;
        private const long StatementErrorDeclarationKey = 638900000000000092L;
        private const long NoDataFoundRowCheckKey = 641300000000000001L;
        private const long NoDataFoundDeclarationKey = 641300000000000002L;
        private const long NoDataFoundHandlerFactsKey = 641300000000000003L;
        private const long NoDataFoundShadowedKey = 641300000000000004L;
        private const long RuntimeMessageVariableKey = 638900000000000093L;
        private const long ParentPackageKey = 637596348550042238L;
        private const long PackagesUsedKey = 637596350444662580L;
        private const long CustomTypeUsageKindWithinExpression = 637861230354324869L;
        private const long AvoidMemberAccessTransformationKey = 637922837521639971L;
        private const long OutputArgumentKey = 637222331521939971L;

        /// <summary>
        /// Used with a Sequence of SqlLabelTagged; the setter takes an ISqlStatement and casts it
        /// to ICompound before saving.
        /// </summary>
        private const long StatementLabelsNodes = 638013476394831911L;
        private const long ShouldAnalyzeColumnsAliasesKey = 128014576303731911L;
        private const long CursorColumnsToObjectConstructKey = 638053175945323029L;

        /// <summary>
        /// The record field names and the record flags of a cursor definition are kept under
        /// separate keys because one is a list of strings and the other is stored as int.
        /// </summary>
        private const long CursorFetchRecordFieldNamesKey = 639700000000000101L;
        private const long CursorFetchRecordFlagsKey = 639700000000000102L;
        private const long ForAllPatternKey = 638066116149415029L;
        // The collector's summary (on the loop) and the replacer's pattern (on the statement) are values of two types,
        // so each has its own key: a decoration table holds values of one type.
        private const long ForAllPatternSummaryKey = 639700000000000103L;

        /// <summary>
        /// The handler, statement and placeholder keys below hold a bool, a bool and an int
        /// respectively, each in its own table.
        /// </summary>
        private const long ForAllErrorLoggingHandlerKey = 639187200000000002L;
        private const long ForAllErrorLoggingStatementKey = 639187200000000003L;
        private const long ForAllErrorLoggingPlaceholderKey = 639187200000000004L;
        private const long InvalidForAllKey = 638085292546107285L;
        private const long MergeTableFactorKey = 638085292546107285L;
        private const long HasCursorVariableBeenUsedKey = 638101638912490964L;
        private const long ShouldCursorDeclarationBeRenamedKey = 638101639219437210L;
        private const long ReusedRefCursorOpenPlannedKey = 639998040134090101L;
        private const long ReusedRefCursorBranchOpenKey = 639998040134090102L;
        private const long ReusedRefCursorEmitNameKey = 639998040134090103L;
        private const long ReusedRefCursorMergedOpenKey = 639998040134090104L;
        private const long RefCursorCallCaptureKey = 639998040134090105L;
        private const long RefCursorCallCaptureOpenKey = 639998040134090106L;
        private const long RefCursorTableReturnKey = 639998040134090107L;
        private const long RefCursorCallCaptureDeclinedKey = 639998040134090108L;
        private const long UsingIndexColumnConstraintKey = 638320324401292180L;
        private const long IsRoutineWithNestedRoutinesKey = 638574271509173430L;
        private const long HasUnconvertedNestedRoutinesKey = 639412233445566806L;
        private const long LiftedNestedFunctionKey = 639412233445568001L;
        private const long NestedFunctionLiftOwnerKey = 639412233445568002L;
        private const long LiftedNestedFunctionCapturedLocalsKey = 639412233445568003L;
        private const long LiftedNestedFunctionDroppedLocalsKey = 639412233445568004L;
        private const long ParentRoutineTypeKey = 638575786889535480L;
        private const long AssignmentRewriteKey = 639512233445567001L;
        private const long AssociativeWriteLhsKey = 639512233445567003L;
        private const long DeclaredPlTypeNamesKey = 639512233445567004L;

        private const long UnambiguousFunctionScalarRecordTypeKey = 639512233445567005L;
        private const long FunctionScalarRecordTypeReferenceKey = 639512233445567006L;

        private const long UnambiguousFunctionScalarRecordTypeReferenceKey = 639512233445567007L;

        private const long AmbiguousFunctionScalarRecordMemberKey = 639512233445567008L;
        private const long AmbiguousFunctionScalarRecordAssignmentDiagnosticKey = 639512233445567009L;
        private const long AlterTypeAttributeSnapshotKey = 639112025900000020L;
        private const long AlterTypeAttributeHasMembersKey = 639112025900000021L;
        private const long AlterTypeCollectionElementTypeKey = 639112025900000022L;
        private const long PairableAutonomousTransactionKey = 638902400000000161L;

        /// <summary>
        /// Keys for row-id rewriting: a plan object under the first, strings and a bool under the
        /// others further down.
        /// </summary>
        private const long RowIdToPrimaryKeyRewriteKey = 639412233445566910L;
        private const long RowIdLocatorTargetTableKey = 639412233445566920L;
        private const long InsertContainsConvertedXmlTypeKey = 639906399184400002L;
        private const long XmlTypeMemberCallKey = 639906399184400003L;

        private const long ExtractValueXmlTypeSourceKey = 639906399184400004L;
        private const long GroupByCubeCallKey = 641312000000000001L;
        private const long SelfQualifiedRoutineLocalKey = 639906399184400007L;
        private const long SelfQualifiedRangeVariableKey = 639906399184400008L;

        private const long InsertContainsUserDefinedFunctionKey = 639906399184400009L;

        private const long RowIdInsertCaptureVariableKey = 639412233445566921L;
        private const long RowIdCursorLocatorAliasKey = 639412233445566922L;

        private const long RowIdInjectLocatorKey = 639412233445566923L;
        private const long BulkCollectIntoTargetsKey = 638985000000000001L;

        private const long BulkCollectHasRowIdProjectionKey = 639184725603918275L;
        private const long RecordFieldsFromAssignmentsKey = 638999123456789012L;

        /// <summary>
        /// Each fact about a level name expression has its own bool key, so a single
        /// SqlSingleNameExpr can carry several of these marks at once and each is tested
        /// separately.
        /// </summary>
        private const long LevelInsideRowCollapsingAggregateKey = 638880000111222333L;
        private const long LevelOutsideProjectionKey = 638880000111222334L;
        private const long LevelInsideWindowedExpressionKey = 638880000111222335L;

        private const long RowGeneratorRewritableKey = 638880000111222336L;

        private const long LevelInsidePriorlessRowGeneratorKey = 638880000111222337L;
        private const long LevelInsideRewritableRowGeneratorKey = 638880000111222338L;
        private const long HierarchicalLevelPseudocolumnKey = 638880000111222339L;

        private const long RowGeneratorCarriesSourceKey = 638880000111222340L;
        private const long LevelSteppedInRowGeneratorKey = 638880000111222341L;
        private const long CommaListSplitKey = 638880000111222342L;
        private const long RowGeneratorRejoinsSourceKey = 638880000111222344L;
        private const long LevelStepParenthesizedKey = 638880000111222345L;

        private const long CommaListSplitPlanKey = 638880000111222343L;

        private const long JsonTableCorrelatedPlanKey = 638901234567890123L;

        private const long LabelReferencedAsQualifierKey = 639100000000000001L;
        private const long LabelQualifierStripTargetKey = 639100000000000002L;
        private const long LoopIndexRenameToKey = 639100000000000003L;

        private const long GotoLoopTailContinueKey = 639100000000000004L;

        private const long VariableNameUsed = 638320324401292181L;
        private const long ShouldDisableNotNullConstraint = 638969208346593820L;
        private const long IsConstraintDisabled = 638971934744262560L;
        private const long ShouldSetNotNullConstraint = 638972120758150170L;
        private const long InsertColumnTargetDecfloatType = 638980324401292185L;

        private const long CountExistenceTypeProofKey = 639906399184400005L;
        private const long CountExistenceFunctionKey = 639906399184400006L;

        /// <summary>
        /// The protocol facts are stored as int, the fetch cursor as string and the table names as
        /// List of string, each in its own table.
        /// </summary>
        private const long DbmsSqlProtocolFactsKey = 639262613692800000L;
        private const long DbmsSqlFetchCursorKey = 639262613692800001L;
        private const long DbmsSqlTableNamesKey = 639262613692800002L;
        private const long IntervalSecondsVariableKey = 639912025900004101L;
        private const long IntervalSecondsTimestampAdditionKey = 639912025900004102L;
        private const long IntervalSecondsLeadingPrecisionKey = 639912025900004103L;
        private const long IntervalSecondsFractionalPrecisionKey = 639912025900004104L;
        private const long IntervalSecondsTextInValuesKey = 639912025900004105L;
        private const long QualifiedToIntervalLiteralKey = 6384266279010000001L;
        private const long LiftedCursorLoopFirstRowsKey = 643100000000000002L;
        private const long PivotMultiAggregateGroupingColumnsKey = 639610000000000001L;
        private const long PivotMultiAggregateOutputAliasesKey = 639610000000000002L;
        private const long PivotMultiAggregateCountStarFlagsKey = 639610000000000003L;
        /// <summary>
        /// Package type hoisting facts: an object, two encoded strings and a bool, each read with
        /// its own default.
        /// </summary>
        private const long PackageTypeHoistFactsKey = 639612025900000031L;
        private const long PackageTypeStoreDomainsKey = 639612025900000032L;
        private const long PackageTypeReturnEmptyToNullKey = 639612025900000033L;
        private const long PackageTypeReadDomainKey = 639612025900000034L;
        private const long WhenOthersCountLiftDecisionKey = 639688431237000001L;
        private const long IntervalTextDateDifferenceKey = 639300937476409984L;
        private const long DateShiftIntervalSignKey = 639300937476410075L;
        private const long FractionalDayColumnDefaultKey = 639411261145223001L;

        /// <summary>
        /// Stores the flag set as its int value. A zero set is not written at all, so it never
        /// creates an entry, and a zero passed after a non-zero set leaves the earlier facts in
        /// place instead of clearing them.
        /// </summary>
        public static void SetDbmsSqlProtocolFacts(this ICompound node, IDecorable instance, OraDbmsSqlProtocolFacts facts)
        {
            if (facts != 0)
            {
                instance.GetDecoration<int>(DbmsSqlProtocolFactsKey).Save(node, (int)facts);
            }
        }

        /// <summary>
        /// Reads the int written by SetDbmsSqlProtocolFacts and casts it back; with no instance, no
        /// node or no entry the default 0 comes back as the empty flag set, which callers cannot
        /// tell apart from an explicit empty set because zero is never stored.
        /// </summary>
        public static OraDbmsSqlProtocolFacts GetDbmsSqlProtocolFacts(this ICompound node, IDecorable instance)
        {
            return (OraDbmsSqlProtocolFacts)GetDecoration<int>(node, instance, DbmsSqlProtocolFactsKey, 0);
        }

        /// <summary>
        /// Null or empty names are skipped, so an entry only ever holds a real cursor name, and a
        /// later empty call keeps the name saved earlier.
        /// </summary>
        public static void SetDbmsSqlFetchCursor(this ICompound node, IDecorable instance, string cursorName)
        {
            if (!string.IsNullOrEmpty(cursorName))
            {
                instance.GetDecoration<string>(DbmsSqlFetchCursorKey).Save(node, cursorName);
            }
        }

        /// <summary>
        /// Returns string.Empty rather than null when nothing was saved, so callers should test
        /// with string.IsNullOrEmpty; since the setter never stores empty text, empty always means
        /// no fetch cursor was recorded.
        /// </summary>
        public static string GetDbmsSqlFetchCursor(this ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, DbmsSqlFetchCursorKey, string.Empty);
        }

        /// <summary>
        /// The names are copied into a new list by ToList at call time, so later changes to the
        /// caller's collection are not seen; a null sequence makes ToList throw
        /// ArgumentNullException before anything is saved.
        /// </summary>
        public static void SetDbmsSqlTableNames(this SqlFromClause node, IDecorable instance, IEnumerable<string> names)
        {
            DecorationUtils.SetDecoration<List<string>>(node, instance, DbmsSqlTableNamesKey, names.ToList());
        }

        /// <summary>
        /// Never returns null: with no entry a fresh empty list is built on each call, so items
        /// added to that result are not stored anywhere and a later call again sees an empty list.
        /// </summary>
        public static IReadOnlyList<string> GetDbmsSqlTableNames(this SqlFromClause node, IDecorable instance)
        {
            return GetDecoration<List<string>>(node, instance, DbmsSqlTableNamesKey, null) ?? new List<string>();
        }

        /// <summary>
        /// Only interval literals can be marked, but the getter below accepts any ICompound, so a
        /// caller can probe any node and every node of another type reads false.
        /// </summary>
        public static void SetDecorationQualifiedToIntervalLiteral(this SqlIntervalLiteral node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, QualifiedToIntervalLiteralKey, true);
        }

        /// <summary>
        /// Goes through DecorationUtils with false as default, the same default the private helper
        /// would give.
        /// </summary>
        public static bool GetDecorationQualifiedToIntervalLiteral(this ICompound node, IDecorable instance)
        {
            return DecorationUtils.GetDecoration<bool>(node, instance, QualifiedToIntervalLiteralKey, false);
        }

        /// <summary>
        /// The lift object is saved as given through DecorationUtils; the getter below returns null
        /// for a node that was never given one, so callers must check for null before using its
        /// members.
        /// </summary>
        public static void SetLiftedCursorLoopFirstRows(this ICompound node, IDecorable instance, OraCursorLoopFirstRowsLift lift)
        {
            DecorationUtils.SetDecoration<OraCursorLoopFirstRowsLift>(node, instance, LiftedCursorLoopFirstRowsKey, lift);
        }

        public static OraCursorLoopFirstRowsLift GetLiftedCursorLoopFirstRows(this ICompound node, IDecorable instance)
        {
            return DecorationUtils.GetDecoration<OraCursorLoopFirstRowsLift>(node, instance, LiftedCursorLoopFirstRowsKey, null);
        }

        /// <summary>
        /// A marker on a PL/SQL block: only true is ever written, so reading false means either
        /// that the block was never marked or that no instance was supplied.
        /// </summary>
        public static void SetRoutineNestedTopBlock(this OraPlSqlBlock node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, RoutineNestedTopBlockKey, true);
        }

        public static bool IsRoutineNestedTopBlock(this OraPlSqlBlock node, IDecorable instance)
        {
            return DecorationUtils.GetDecoration<bool>(node, instance, RoutineNestedTopBlockKey, false);
        }

        /// <summary>
        /// Sets a bool flag that is independent of the one written by SetCountExistenceTypeProof; a
        /// node may carry either, both or neither, and each getter reports only its own key.
        /// </summary>
        public static void SetCountExistenceFunction(this ICompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, CountExistenceFunctionKey, true);
        }

        public static bool HasCountExistenceFunction(this ICompound node, IDecorable instance)
        {
            return DecorationUtils.GetDecoration<bool>(node, instance, CountExistenceFunctionKey, false);
        }

        /// <summary>
        /// Restricted to SqlSelect on both sides, so the setter and getter cannot be applied to
        /// other node kinds by mistake.
        /// </summary>
        public static void SetHasKeepDenseRankSubquery(this SqlSelect node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, HasKeepDenseRankSubqueryKey, true);
        }

        public static bool HasKeepDenseRankSubquery(this SqlSelect node, IDecorable instance)
        {
            return DecorationUtils.GetDecoration<bool>(node, instance, HasKeepDenseRankSubqueryKey, false);
        }

        /// <summary>
        /// The proof flag is read with false as default, so an unmarked node is treated as having
        /// no type proof.
        /// </summary>
        public static void SetCountExistenceTypeProof(this ICompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, CountExistenceTypeProofKey, true);
        }

        public static bool HasCountExistenceTypeProof(this ICompound node, IDecorable instance)
        {
            return DecorationUtils.GetDecoration<bool>(node, instance, CountExistenceTypeProofKey, false);
        }

        /// <summary>
        /// Writes through instance.GetDecoration directly, so the instance must not be null here,
        /// whereas the getter below falls back to false when it is.
        /// </summary>
        public static void MarkExtractValueXmlTypeSource(this SqlFunctionExpr node, IDecorable instance)
        {
            instance.GetDecoration<bool>(ExtractValueXmlTypeSourceKey).Save(node, true);
        }

        public static bool HasExtractValueXmlTypeSource(this SqlFunctionExpr node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ExtractValueXmlTypeSourceKey, false);
        }

        /// <summary>
        /// Same pattern as the extract-value mark: the setter needs an instance, the getter returns
        /// false for unmarked function calls or a missing instance.
        /// </summary>
        public static void MarkXmlTypeMemberCall(this SqlFunctionExpr node, IDecorable instance)
        {
            instance.GetDecoration<bool>(XmlTypeMemberCallKey).Save(node, true);
        }

        public static bool IsXmlTypeMemberCall(this SqlFunctionExpr node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, XmlTypeMemberCallKey, false);
        }

        /// <summary>
        /// Uses DecorationUtils for the write but the private helper for the read; both use
        /// GroupByCubeCallKey as a bool table, so the value written here is the one read back.
        /// </summary>
        public static void MarkGroupByCubeCall(this SqlFunctionExpr node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, GroupByCubeCallKey, true);
        }

        public static bool IsGroupByCubeCall(this SqlFunctionExpr node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, GroupByCubeCallKey, false);
        }

        /// <summary>
        /// Marks a name expression; the getter accepts any ICompound so a visitor can ask about
        /// nodes without first checking their type, and anything unmarked reads false.
        /// </summary>
        public static void SetDecorationSelfQualifiedRoutineLocal(this SqlExprName node, IDecorable instance)
        {
            instance.GetDecoration<bool>(SelfQualifiedRoutineLocalKey).Save(node, true);
        }

        public static bool GetDecorationSelfQualifiedRoutineLocal(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, SelfQualifiedRoutineLocalKey, false);
        }

        /// <summary>
        /// Kept under its own key so that a name can be marked as a self-qualified range variable
        /// independently of being a self-qualified routine local.
        /// </summary>
        public static void SetDecorationSelfQualifiedRangeVariable(this SqlExprName node, IDecorable instance)
        {
            instance.GetDecoration<bool>(SelfQualifiedRangeVariableKey).Save(node, true);
        }

        public static bool GetDecorationSelfQualifiedRangeVariable(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, SelfQualifiedRangeVariableKey, false);
        }

        /// <summary>
        /// Marks a VALUES constructor of an insert; the matching getter is named
        /// ContainsConvertedXmlType and reads false for constructors never marked.
        /// </summary>
        public static void MarkInsertContainsConvertedXmlType(this SqlInsertValuesConstructor node, IDecorable instance)
        {
            instance.GetDecoration<bool>(InsertContainsConvertedXmlTypeKey).Save(node, true);
        }

        public static bool ContainsConvertedXmlType(this SqlInsertValuesConstructor node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, InsertContainsConvertedXmlTypeKey, false);
        }

        /// <summary>
        /// A separate flag from the XML type mark above, stored under its own key, so one
        /// constructor can carry both.
        /// </summary>
        public static void MarkInsertContainsUserDefinedFunction(this SqlInsertValuesConstructor node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, InsertContainsUserDefinedFunctionKey, true);
        }

        public static bool ContainsUserDefinedFunction(this SqlInsertValuesConstructor node, IDecorable instance)
        {
            return DecorationUtils.GetDecoration<bool>(node, instance, InsertContainsUserDefinedFunctionKey, false);
        }

        /// <summary>
        /// The grouping columns, output aliases and count-star flags are each saved under their own
        /// key; any of them can be present without the others, and each getter returns null
        /// independently when its list was never saved.
        /// </summary>
        public static void SetPivotMultiAggregateGroupingColumns(this SqlPivotUnpivotTableReference node, IDecorable instance, List<string> columns)
        {
            instance.GetDecoration<List<string>>(PivotMultiAggregateGroupingColumnsKey).Save(node, columns);
        }

        /// <summary>
        /// Returns null rather than an empty list when nothing was saved, so callers must tell "no
        /// plan" from "plan with no columns".
        /// </summary>
        public static List<string> GetPivotMultiAggregateGroupingColumns(this SqlPivotUnpivotTableReference node, IDecorable instance)
        {
            return GetDecoration<List<string>>(node, instance, PivotMultiAggregateGroupingColumnsKey, null);
        }

        public static void SetPivotMultiAggregateOutputAliases(this SqlPivotUnpivotTableReference node, IDecorable instance, List<string> aliases)
        {
            instance.GetDecoration<List<string>>(PivotMultiAggregateOutputAliasesKey).Save(node, aliases);
        }

        public static List<string> GetPivotMultiAggregateOutputAliases(this SqlPivotUnpivotTableReference node, IDecorable instance)
        {
            return GetDecoration<List<string>>(node, instance, PivotMultiAggregateOutputAliasesKey, null);
        }

        /// <summary>
        /// A list of bools, read back as null when absent; its length is whatever the caller saved,
        /// and nothing here checks it against the other two pivot lists.
        /// </summary>
        public static void SetPivotMultiAggregateCountStarFlags(this SqlPivotUnpivotTableReference node, IDecorable instance, List<bool> flags)
        {
            instance.GetDecoration<List<bool>>(PivotMultiAggregateCountStarFlagsKey).Save(node, flags);
        }

        public static List<bool> GetPivotMultiAggregateCountStarFlags(this SqlPivotUnpivotTableReference node, IDecorable instance)
        {
            return GetDecoration<List<bool>>(node, instance, PivotMultiAggregateCountStarFlagsKey, null);
        }

        /// <summary>
        /// Only true is ever written; the getter returns false both for unmarked nodes and for a
        /// null instance.
        /// </summary>
        public static void SetIsPairableAutonomousTransaction(this ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(PairableAutonomousTransactionKey).Save(node, true);
        }

        public static bool GetIsPairableAutonomousTransaction(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, PairableAutonomousTransactionKey, false);
        }

        /// <summary>
        /// Marks a label node whose name is used as a qualifier; the strip target below is stored
        /// separately as a string.
        /// </summary>
        public static void SetDecorationLabelReferencedAsQualifier(this ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(LabelReferencedAsQualifierKey).Save(node, true);
        }

        public static bool GetDecorationLabelReferencedAsQualifier(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, LabelReferencedAsQualifierKey, false);
        }

        /// <summary>
        /// Saves the target text as given, including null; the getter returns null both for a saved
        /// null and for no entry.
        /// </summary>
        public static void SetLabelQualifierStripTarget(this ICompound node, IDecorable instance, string target)
        {
            instance.GetDecoration<string>(LabelQualifierStripTargetKey).Save(node, target);
        }

        public static string GetLabelQualifierStripTarget(this ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, LabelQualifierStripTargetKey, null);
        }

        /// <summary>
        /// The new loop index name is read back as null when none was set, so callers can test for
        /// null to decide whether to rename.
        /// </summary>
        public static void SetLoopIndexRenameTo(this ICompound node, IDecorable instance, string newName)
        {
            instance.GetDecoration<string>(LoopIndexRenameToKey).Save(node, newName);
        }

        public static string GetLoopIndexRenameTo(this ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, LoopIndexRenameToKey, null);
        }

        /// <summary>
        /// Restricted to SqlGoto on both sides; only true is written.
        /// </summary>
        public static void SetGotoLoopTailContinue(this SqlGoto node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, GotoLoopTailContinueKey, true);
        }

        public static bool GetGotoLoopTailContinue(this SqlGoto node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, GotoLoopTailContinueKey, false);
        }

        /// <summary>
        /// Marks a variable declaration; the timestamp addition mark and the VALUES mark below are
        /// separate tables on other node types.
        /// </summary>
        public static void MarkIntervalSecondsVariable(this OraPlVariableDeclaration node, IDecorable instance)
        {
            instance.GetDecoration<bool>(IntervalSecondsVariableKey).Save(node, true);
        }

        public static bool IsIntervalSecondsVariable(this OraPlVariableDeclaration node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, IntervalSecondsVariableKey, false);
        }

        public static void MarkIntervalSecondsTimestampAddition(this SqlBinaryOperation node, IDecorable instance)
        {
            instance.GetDecoration<bool>(IntervalSecondsTimestampAdditionKey).Save(node, true);
        }

        public static bool IsIntervalSecondsTimestampAddition(this SqlBinaryOperation node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, IntervalSecondsTimestampAdditionKey, false);
        }

        public static void MarkIntervalSecondsTextInValues(this SqlInsertValuesConstructor node, IDecorable instance)
        {
            instance.GetDecoration<bool>(IntervalSecondsTextInValuesKey).Save(node, true);
        }

        public static bool IsIntervalSecondsTextInValues(this SqlInsertValuesConstructor node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, IntervalSecondsTextInValuesKey, false);
        }

        /// <summary>
        /// Writes both precisions on every call, to two separate int tables; nothing checks their
        /// range, and a zero stored for either one makes the Try getter below report failure.
        /// </summary>
        public static void SetIntervalSecondsPrecision(this ICompound node, IDecorable instance, int leadingPrecision, int fractionalPrecision)
        {
            instance.GetDecoration<int>(IntervalSecondsLeadingPrecisionKey).Save(node, leadingPrecision);
            instance.GetDecoration<int>(IntervalSecondsFractionalPrecisionKey).Save(node, fractionalPrecision);
        }

        /// <summary>
        /// Reads each precision with 0 as default and succeeds only when both are positive.
        /// Example: after SetIntervalSecondsPrecision(node, i, 2, 6) this returns true with 2 and
        /// 6; for an unmarked node both outs are 0 and it returns false; after a call with 9 and 0
        /// it returns false even though an entry exists, with leading set to 9.
        /// </summary>
        public static bool TryGetIntervalSecondsPrecision(this ICompound node, IDecorable instance, out int leadingPrecision, out int fractionalPrecision)
        {
            leadingPrecision = GetDecoration<int>(node, instance, IntervalSecondsLeadingPrecisionKey, 0);
            fractionalPrecision = GetDecoration<int>(node, instance, IntervalSecondsFractionalPrecisionKey, 0);
            return leadingPrecision > 0 && fractionalPrecision > 0;
        }

        /// <summary>
        /// Keeps one case-insensitive set of column names per insert statement. The first call
        /// creates the set with OrdinalIgnoreCase and saves it; later calls add to the set already
        /// stored, and duplicates differing only in case collapse to one entry.
        /// </summary>
        public static void MarkInsertColumnAsDecfloat(this SqlInsertStatement node, IDecorable instance, string columnName)
        {
            WritableDecoration<HashSet<string>> decoration = instance.GetDecoration<HashSet<string>>(InsertColumnTargetDecfloatType);
            HashSet<string> columns = decoration.TryGetValue(node, out HashSet<string> existing)
                ? existing
                : new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // The add happens before the save so that a newly created set is stored already
            // containing its first name.
            columns.Add(columnName);
            decoration.Save(node, columns);
        }

        public static bool IsInsertColumnDecfloat(this SqlInsertStatement node, IDecorable instance, string columnName)
        {
            // Example: after MarkInsertColumnAsDecfloat(stmt, i, "Amount"), asking for "AMOUNT"
            // returns true because of the ignore-case comparer; with no set saved the
            // null-conditional call yields null and the result is false.
            return GetDecoration<HashSet<string>>(node, instance, InsertColumnTargetDecfloatType, null)?.Contains(columnName) ?? false;
        }

        /// <summary>
        /// Each level mark on a SqlSingleNameExpr writes true to its own key; the getters are
        /// independent, so a name can be inside a windowed expression and outside the projection at
        /// once.
        /// </summary>
        public static void MarkLevelInsideRowCollapsingAggregate(this SqlSingleNameExpr node, IDecorable instance)
        {
            instance.GetDecoration<bool>(LevelInsideRowCollapsingAggregateKey).Save(node, true);
        }

        public static bool IsLevelInsideRowCollapsingAggregate(this SqlSingleNameExpr node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, LevelInsideRowCollapsingAggregateKey, false);
        }

        public static void MarkLevelOutsideProjection(this SqlSingleNameExpr node, IDecorable instance)
        {
            instance.GetDecoration<bool>(LevelOutsideProjectionKey).Save(node, true);
        }

        public static bool IsLevelOutsideProjection(this SqlSingleNameExpr node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, LevelOutsideProjectionKey, false);
        }

        public static void MarkLevelInsideWindowedExpression(this SqlSingleNameExpr node, IDecorable instance)
        {
            instance.GetDecoration<bool>(LevelInsideWindowedExpressionKey).Save(node, true);
        }

        public static bool IsLevelInsideWindowedExpression(this SqlSingleNameExpr node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, LevelInsideWindowedExpressionKey, false);
        }

        /// <summary>
        /// Internal, like the other row generator marks, and set on a select body; the getter
        /// accepts any ICompound and reads false for other nodes.
        /// </summary>
        internal static void MarkRewritableRowGenerator(this OraSelectBody node, IDecorable instance)
        {
            instance.GetDecoration<bool>(RowGeneratorRewritableKey).Save(node, true);
        }

        internal static bool IsRewritableRowGenerator(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, RowGeneratorRewritableKey, false);
        }

        /// <summary>
        /// Independent of the rewritable mark, so a select body can be rewritable without carrying
        /// its source; callers check each flag separately.
        /// </summary>
        internal static void MarkRowGeneratorCarriesSource(this OraSelectBody node, IDecorable instance)
        {
            instance.GetDecoration<bool>(RowGeneratorCarriesSourceKey).Save(node, true);
        }

        internal static bool RowGeneratorCarriesSource(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, RowGeneratorCarriesSourceKey, false);
        }

        internal static void MarkRowGeneratorRejoinsSource(this OraSelectBody node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, RowGeneratorRejoinsSourceKey, true);
        }

        internal static bool RowGeneratorRejoinsSource(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, RowGeneratorRejoinsSourceKey, false);
        }

        /// <summary>
        /// The bool flag and the plan below are separate tables: marking a comma-list split does
        /// not store a plan, and storing a plan does not set the flag, so code that needs both must
        /// write both.
        /// </summary>
        internal static void MarkCommaListSplit(this OraSelectBody node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, CommaListSplitKey, true);
        }

        internal static bool IsCommaListSplit(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, CommaListSplitKey, false);
        }

        internal static void MarkCommaListSplitPlan(this OraSelectBody node, IDecorable instance, OraCommaListSplitPlan plan)
        {
            DecorationUtils.SetDecoration<OraCommaListSplitPlan>(node, instance, CommaListSplitPlanKey, plan);
        }

        /// <summary>
        /// Returns null when no plan was saved for the node, even if the node was flagged with
        /// MarkCommaListSplit.
        /// </summary>
        internal static OraCommaListSplitPlan GetCommaListSplitPlan(this ICompound node, IDecorable instance)
        {
            return GetDecoration<OraCommaListSplitPlan>(node, instance, CommaListSplitPlanKey, null);
        }

        /// <summary>
        /// These two step marks use separate keys; a parenthesized step is recorded with its own
        /// flag and is not implied by the stepped flag.
        /// </summary>
        public static void MarkLevelSteppedInRowGenerator(this SqlSingleNameExpr node, IDecorable instance)
        {
            instance.GetDecoration<bool>(LevelSteppedInRowGeneratorKey).Save(node, true);
        }

        public static bool IsLevelSteppedInRowGenerator(this SqlSingleNameExpr node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, LevelSteppedInRowGeneratorKey, false);
        }

        public static void MarkLevelStepParenthesized(this SqlSingleNameExpr node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, LevelStepParenthesizedKey, true);
        }

        public static bool IsLevelStepParenthesized(this SqlSingleNameExpr node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, LevelStepParenthesizedKey, false);
        }

        /// <summary>
        /// Marks a level name in a row generator with no PRIOR condition; kept apart from the
        /// rewritable-generator mark so the two facts can be set in either order.
        /// </summary>
        public static void MarkLevelInsidePriorlessRowGenerator(this SqlSingleNameExpr node, IDecorable instance)
        {
            instance.GetDecoration<bool>(LevelInsidePriorlessRowGeneratorKey).Save(node, true);
        }

        public static bool IsLevelInsidePriorlessRowGenerator(this SqlSingleNameExpr node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, LevelInsidePriorlessRowGeneratorKey, false);
        }

        public static void MarkLevelInsideRewritableRowGenerator(this SqlSingleNameExpr node, IDecorable instance)
        {
            instance.GetDecoration<bool>(LevelInsideRewritableRowGeneratorKey).Save(node, true);
        }

        public static bool IsLevelInsideRewritableRowGenerator(this SqlSingleNameExpr node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, LevelInsideRewritableRowGeneratorKey, false);
        }

        /// <summary>
        /// Read by IsHierarchicalLevelPseudocolumn with false as default, so a plain column named
        /// the same way stays unmarked.
        /// </summary>
        public static void MarkHierarchicalLevelPseudocolumn(this SqlSingleNameExpr node, IDecorable instance)
        {
            instance.GetDecoration<bool>(HierarchicalLevelPseudocolumnKey).Save(node, true);
        }

        public static bool IsHierarchicalLevelPseudocolumn(this SqlSingleNameExpr node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, HierarchicalLevelPseudocolumnKey, false);
        }

        /// <summary>
        /// Saves the rewrite object through DecorationUtils; the getter returns null for nodes
        /// without one.
        /// </summary>
        public static void SetDbmsSqlRewrite(this ICompound node, IDecorable instance, OraDbmsSqlRewrite rewrite)
        {
            DecorationUtils.SetDecoration<OraDbmsSqlRewrite>(node, instance, DbmsSqlRewriteKey, rewrite);
        }

        public static OraDbmsSqlRewrite GetDbmsSqlRewrite(this ICompound node, IDecorable instance)
        {
            return GetDecoration<OraDbmsSqlRewrite>(node, instance, DbmsSqlRewriteKey, null);
        }

        /// <summary>
        /// A bool scope marker, independent of any rewrite object stored under DbmsSqlRewriteKey.
        /// </summary>
        public static void MarkDbmsSqlPipelineScope(this ICompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, DbmsSqlPipelineScopeKey, true);
        }

        public static bool IsDbmsSqlPipelineScope(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, DbmsSqlPipelineScopeKey, false);
        }

        /// <summary>
        /// Needs a non-null instance because it calls instance.GetDecoration directly; the getter
        /// returns null for a node with no rewrite.
        /// </summary>
        public static void SetAssignmentRewrite(this ICompound node, IDecorable instance, OraAssignmentRewrite rewrite)
        {
            instance.GetDecoration<OraAssignmentRewrite>(AssignmentRewriteKey).Save(node, rewrite);
        }

        public static OraAssignmentRewrite GetAssignmentRewrite(this ICompound node, IDecorable instance)
        {
            return GetDecoration<OraAssignmentRewrite>(node, instance, AssignmentRewriteKey, null);
        }

        /// <summary>
        /// Marks the left side of an assignment; only true is written and unmarked nodes read
        /// false.
        /// </summary>
        public static void MarkAssociativeWriteLhs(this ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(AssociativeWriteLhsKey).Save(node, true);
        }

        public static bool IsAssociativeWriteLhs(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, AssociativeWriteLhsKey, false);
        }

        /// <summary>
        /// Null or empty names are ignored. Otherwise the stored set is fetched, or a new
        /// case-insensitive set is built as the default, the name is added, and the set is saved
        /// again so the first call also creates the entry.
        /// </summary>
        public static void AddDeclaredPlTypeName(this ICompound node, IDecorable instance, string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return;
            }

            // The default set is allocated on every call even when an entry exists; only on the
            // first call is it the one that ends up stored.
            HashSet<string> typeNames = GetDecoration<HashSet<string>>(node, instance, DeclaredPlTypeNamesKey, new HashSet<string>(StringComparer.OrdinalIgnoreCase));
            typeNames.Add(typeName);
            instance.GetDecoration<HashSet<string>>(DeclaredPlTypeNamesKey).Save(node, typeNames);
        }

        /// <summary>
        /// Example: after AddDeclaredPlTypeName(n, i, "T_Rec"), asking for "t_rec" returns true;
        /// asking with null or "" returns false without a lookup, and a node with no set returns
        /// false.
        /// </summary>
        public static bool HasDeclaredPlTypeName(this ICompound node, IDecorable instance, string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return false;
            }

            HashSet<string> typeNames = GetDecoration<HashSet<string>>(node, instance, DeclaredPlTypeNamesKey, null);
            return typeNames != null && typeNames.Contains(typeName);
        }

        /// <summary>
        /// The targets object is saved as given; GetBulkCollectIntoTargets returns null when none
        /// was saved, so callers must check before reading it.
        /// </summary>
        public static void SetBulkCollectIntoTargets(this ICompound node, IDecorable instance, IBulkCollectIntoTargets targets)
        {
            instance.GetDecoration<IBulkCollectIntoTargets>(BulkCollectIntoTargetsKey).Save(node, targets);
        }

        public static IBulkCollectIntoTargets GetBulkCollectIntoTargets(this ICompound node, IDecorable instance)
        {
            return GetDecoration<IBulkCollectIntoTargets>(node, instance, BulkCollectIntoTargetsKey, null);
        }

        /// <summary>
        /// A SqlSelect flag whose getter reads false for selects never marked.
        /// </summary>
        public static void SetBulkCollectHasRowIdProjection(this SqlSelect node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, BulkCollectHasRowIdProjectionKey, true);
        }

        public static bool BulkCollectHasRowIdProjection(this SqlSelect node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, BulkCollectHasRowIdProjectionKey, false);
        }

        /// <summary>
        /// Saves the field name list as passed; the getter returns null rather than an empty list
        /// when nothing was stored.
        /// </summary>
        public static void SetDecorationRecordFieldsFromAssignments(this ICompound node, IDecorable instance, List<string> fields)
        {
            instance.GetDecoration<List<string>>(RecordFieldsFromAssignmentsKey).Save(node, fields);
        }

        public static List<string> GetDecorationRecordFieldsFromAssignments(this ICompound node, IDecorable instance)
        {
            return GetDecoration<List<string>>(node, instance, RecordFieldsFromAssignmentsKey, null);
        }

        /// <summary>
        /// Marks a record type definition itself; the two reference marks below are set on other
        /// nodes and read separately.
        /// </summary>
        public static void SetUnambiguousFunctionScalarRecordType(this OraPlRecordTypeDefinition node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, UnambiguousFunctionScalarRecordTypeKey, true);
        }

        public static bool IsUnambiguousFunctionScalarRecordType(this OraPlRecordTypeDefinition node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, UnambiguousFunctionScalarRecordTypeKey, false);
        }

        /// <summary>
        /// The general reference mark and the unambiguous reference mark use separate keys, so
        /// setting one does not imply the other.
        /// </summary>
        public static void SetFunctionScalarRecordTypeReference(this ICompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, FunctionScalarRecordTypeReferenceKey, true);
        }

        public static bool IsFunctionScalarRecordTypeReference(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, FunctionScalarRecordTypeReferenceKey, false);
        }

        public static void SetUnambiguousFunctionScalarRecordTypeReference(this ICompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, UnambiguousFunctionScalarRecordTypeReferenceKey, true);
        }

        public static bool IsUnambiguousFunctionScalarRecordTypeReference(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, UnambiguousFunctionScalarRecordTypeReferenceKey, false);
        }

        /// <summary>
        /// The ambiguous member mark and the assignment diagnostic mark are separate flags; a node
        /// can have one without the other.
        /// </summary>
        public static void SetAmbiguousFunctionScalarRecordMember(this ICompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, AmbiguousFunctionScalarRecordMemberKey, true);
        }

        public static bool IsAmbiguousFunctionScalarRecordMember(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, AmbiguousFunctionScalarRecordMemberKey, false);
        }

        public static void SetAmbiguousFunctionScalarRecordAssignmentDiagnostic(this ICompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, AmbiguousFunctionScalarRecordAssignmentDiagnosticKey, true);
        }

        public static bool HasAmbiguousFunctionScalarRecordAssignmentDiagnostic(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, AmbiguousFunctionScalarRecordAssignmentDiagnosticKey, false);
        }

        /// <summary>
        /// Always returns true once the name is saved, so the call can be used inside a boolean
        /// expression; the variable name comes before the instance in its parameters, unlike most
        /// setters here.
        /// </summary>
        public static bool SetVariableName(this ICompound node, string variableName, IDecorable instance)
        {
            instance.GetDecoration<string>(VariableNameUsed).Save(node, variableName);
            return true;
        }

        public static string GetVariableName(this ICompound node, IDecorable instance)
        {
            // Returns string.Empty when nothing was saved or when the instance or node is null.
            return GetDecoration<string>(node, instance, VariableNameUsed, string.Empty);
        }

        /// <summary>
        /// Marks an ISqlCompound routine; the unconverted-nested-routines flag below is a separate
        /// key and is not set by this call.
        /// </summary>
        public static void SetIsRoutineWithNestedRoutines(this ISqlCompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(IsRoutineWithNestedRoutinesKey).Save(node, true);
        }

        public static bool IsRoutineWithNestedRoutines(this ISqlCompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, IsRoutineWithNestedRoutinesKey, false);
        }

        public static void SetHasUnconvertedNestedRoutines(this ISqlCompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, HasUnconvertedNestedRoutinesKey, true);
        }

        public static bool HasUnconvertedNestedRoutines(this ISqlCompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, HasUnconvertedNestedRoutinesKey, false);
        }

        /// <summary>
        /// The lifted-function mark and the lift-owner mark are independent flags and are read back
        /// separately.
        /// </summary>
        public static void SetIsLiftedNestedFunction(this ISqlCompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, LiftedNestedFunctionKey, true);
        }

        public static bool IsLiftedNestedFunction(this ISqlCompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, LiftedNestedFunctionKey, false);
        }

        public static void SetIsNestedFunctionLiftOwner(this ISqlCompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, NestedFunctionLiftOwnerKey, true);
        }

        public static bool IsNestedFunctionLiftOwner(this ISqlCompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, NestedFunctionLiftOwnerKey, false);
        }

        /// <summary>
        /// Dropped locals are kept as a HashSet and captured locals as a List under separate keys;
        /// each getter returns null when its own value was never saved.
        /// </summary>
        public static void SetLiftedNestedFunctionDroppedLocals(this ISqlCompound node, IDecorable instance, HashSet<string> droppedLocals)
        {
            instance.GetDecoration<HashSet<string>>(LiftedNestedFunctionDroppedLocalsKey).Save(node, droppedLocals);
        }

        public static HashSet<string> GetLiftedNestedFunctionDroppedLocals(this ISqlCompound node, IDecorable instance)
        {
            return GetDecoration<HashSet<string>>(node, instance, LiftedNestedFunctionDroppedLocalsKey, null);
        }

        public static void SetLiftedNestedFunctionCapturedLocals(this ISqlCompound node, IDecorable instance, List<string> capturedLocals)
        {
            DecorationUtils.SetDecoration<List<string>>(node, instance, LiftedNestedFunctionCapturedLocalsKey, capturedLocals);
        }

        public static List<string> GetLiftedNestedFunctionCapturedLocals(this ISqlCompound node, IDecorable instance)
        {
            return GetDecoration<List<string>>(node, instance, LiftedNestedFunctionCapturedLocalsKey, null);
        }

        /// <summary>
        /// Takes the routine type text before the instance; the getter returns null for
        /// declarations never given one.
        /// </summary>
        public static void SetParentRoutineType(this ISqlDeclarationItem node, string parentRoutineType, IDecorable instance)
        {
            instance.GetDecoration<string>(ParentRoutineTypeKey).Save(node, parentRoutineType);
        }

        public static string GetParentRoutineType(this ISqlDeclarationItem node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, ParentRoutineTypeKey, null);
        }

        /// <summary>
        /// Only true is written; HasCursorVariableBeenUsed reads false until this has been called
        /// for the node with the same instance.
        /// </summary>
        public static void MarkCursorVariableAsUsed(this ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(HasCursorVariableBeenUsedKey).Save(node, true);
        }

        public static bool HasCursorVariableBeenUsed(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, HasCursorVariableBeenUsedKey, false);
        }

        /// <summary>
        /// The setter and getter have different names but read and write the same key,
        /// ShouldCursorDeclarationBeRenamedKey.
        /// </summary>
        public static void SetShouldCursorDeclarationBeRenamed(this ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(ShouldCursorDeclarationBeRenamedKey).Save(node, true);
        }

        public static bool ShouldNewCursorDeclarationBeRenamed(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ShouldCursorDeclarationBeRenamedKey, false);
        }

        /// <summary>
        /// The planned-open and branch-open marks are separate bool flags, and the emit name and
        /// merged-open name below are separate string tables; each getter reads only its own key.
        /// </summary>
        public static void MarkReusedRefCursorOpenPlanned(this ICompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, ReusedRefCursorOpenPlannedKey, true);
        }

        public static bool IsReusedRefCursorOpenPlanned(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ReusedRefCursorOpenPlannedKey, false);
        }

        public static void MarkReusedRefCursorBranchOpen(this ICompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, ReusedRefCursorBranchOpenKey, true);
        }

        public static bool IsReusedRefCursorBranchOpen(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ReusedRefCursorBranchOpenKey, false);
        }

        public static void SetReusedRefCursorEmitName(this ICompound node, IDecorable instance, string emitName)
        {
            DecorationUtils.SetDecoration<string>(node, instance, ReusedRefCursorEmitNameKey, emitName);
        }

        /// <summary>
        /// Returns null, not string.Empty, when no emit name was saved.
        /// </summary>
        public static string GetReusedRefCursorEmitName(this ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, ReusedRefCursorEmitNameKey, null);
        }

        public static void SetReusedRefCursorMergedOpen(this ICompound node, IDecorable instance, string cursorName)
        {
            DecorationUtils.SetDecoration<string>(node, instance, ReusedRefCursorMergedOpenKey, cursorName);
        }

        public static string GetReusedRefCursorMergedOpen(this ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, ReusedRefCursorMergedOpenKey, null);
        }

        /// <summary>
        /// The capture mark and the declined mark use separate keys, so a node can carry both;
        /// callers decide which one wins.
        /// </summary>
        public static void MarkRefCursorCallCapture(this ICompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, RefCursorCallCaptureKey, true);
        }

        public static bool IsRefCursorCallCapture(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, RefCursorCallCaptureKey, false);
        }

        public static void MarkRefCursorCallCaptureDeclined(this ICompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, RefCursorCallCaptureDeclinedKey, true);
        }

        public static bool IsRefCursorCallCaptureDeclined(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, RefCursorCallCaptureDeclinedKey, false);
        }

        /// <summary>
        /// Stores the cursor name for a captured call; null comes back when none was set.
        /// </summary>
        public static void SetRefCursorCallCaptureOpen(this ICompound node, IDecorable instance, string cursorName)
        {
            DecorationUtils.SetDecoration<string>(node, instance, RefCursorCallCaptureOpenKey, cursorName);
        }

        public static string GetRefCursorCallCaptureOpen(this ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, RefCursorCallCaptureOpenKey, null);
        }

        /// <summary>
        /// A bool flag read back with false as default.
        /// </summary>
        public static void MarkRefCursorTableReturn(this ICompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, RefCursorTableReturnKey, true);
        }

        public static bool IsRefCursorTableReturn(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, RefCursorTableReturnKey, false);
        }

        /// <summary>
        /// Always returns true after saving, so it can sit inside a boolean expression;
        /// ShouldBeReplacedWithCursorDeclaration reads the same key.
        /// </summary>
        public static bool MarkAsMergeReplaceableTableFactor(this ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(MergeTableFactorKey).Save(node, true);
            return true;
        }

        public static bool ShouldBeReplacedWithCursorDeclaration(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, MergeTableFactorKey, false);
        }

        /// <summary>
        /// The summary is stored on its own key because its type differs from ForAllPattern;
        /// GetForAllPatternSummary returns null when none was saved.
        /// </summary>
        public static void SetForAllPatternSummary(this ICompound node, IDecorable instance, ForAllPatternSummary patternSummary)
        {
            instance.GetDecoration<ForAllPatternSummary>(ForAllPatternSummaryKey).Save(node, patternSummary);
        }

        public static ForAllPatternSummary GetForAllPatternSummary(this ICompound node, IDecorable instance)
        {
            return GetDecoration<ForAllPatternSummary>(node, instance, ForAllPatternSummaryKey, null);
        }

        public static void MarkForAllAsInvalid(this ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(InvalidForAllKey).Save(node, true);
        }

        /// <summary>
        /// The CursorUsages value is stored as int and cast back by the getter, which yields
        /// (CursorUsages)0 for nodes never set.
        /// </summary>
        public static void SetDecorationCursorColumnsToObjectConstruct(this ICompound node, IDecorable instance, CursorUsages cursorUsage)
        {
            instance.GetDecoration<int>(CursorColumnsToObjectConstructKey).Save(node, (int)cursorUsage);
        }

        public static CursorUsages GetDecorationCursorColumnsToObjectConstruct(this ICompound node, IDecorable instance)
        {
            return (CursorUsages)GetDecoration<int>(node, instance, CursorColumnsToObjectConstructKey, 0);
        }

        /// <summary>
        /// Field names are saved as a List but handed back as IReadOnlyList; null means no names
        /// were recorded for the cursor definition.
        /// </summary>
        public static void SetCursorFetchRecordFieldNames(this OraPlCursorDefinition node, IDecorable instance, List<string> fieldNames)
        {
            DecorationUtils.SetDecoration<List<string>>(node, instance, CursorFetchRecordFieldNamesKey, fieldNames);
        }

        public static IReadOnlyList<string> GetCursorFetchRecordFieldNames(this OraPlCursorDefinition node, IDecorable instance)
        {
            return GetDecoration<List<string>>(node, instance, CursorFetchRecordFieldNamesKey, null);
        }

        /// <summary>
        /// Flags are stored as int; a node with no entry reads back as
        /// (OraCursorFetchRecordFlags)0.
        /// </summary>
        public static void SetCursorFetchRecordFlags(this OraPlCursorDefinition node, IDecorable instance, OraCursorFetchRecordFlags flags)
        {
            DecorationUtils.SetDecoration<int>(node, instance, CursorFetchRecordFlagsKey, (int)flags);
        }

        public static OraCursorFetchRecordFlags GetCursorFetchRecordFlags(this OraPlCursorDefinition node, IDecorable instance)
        {
            return (OraCursorFetchRecordFlags)GetDecoration<int>(node, instance, CursorFetchRecordFlagsKey, 0);
        }

        /// <summary>
        /// The statement is cast to ICompound for the save, so a statement type that does not
        /// implement ICompound throws InvalidCastException here.
        /// </summary>
        public static void SetDecorationStatementLabelsNodes(this ISqlStatement node, IDecorable instance, Sequence<SqlLabelTagged> labels)
        {
            instance.GetDecoration<Sequence<SqlLabelTagged>>(StatementLabelsNodes).Save((ICompound)node, labels);
        }

        /// <summary>
        /// Returns null when the instance is null or no label sequence was saved for the node.
        /// </summary>
        public static Sequence<SqlLabelTagged> GetDecorationStatementLabelsNodes(this ICompound node, IDecorable instance)
        {
            if (instance == null)
            {
                return null;
            }

            return GetDecoration<Sequence<SqlLabelTagged>>(node, instance, StatementLabelsNodes, null);
        }

        public static bool GetDecorationAvoidMemberAccessTransformation(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, AvoidMemberAccessTransformationKey, false);
        }

        public static void SetDecorationAvoidMemberAccessTransformation(this ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(AvoidMemberAccessTransformationKey).Save(node, true);
        }

        /// <summary>
        /// Stored as int? so that a node with no entry reads null, which callers can tell apart
        /// from a saved kind of 0.
        /// </summary>
        public static void SetDecorationCustomTypeKindWithinExpression(this ICompound node, IDecorable instance, int customTypeKind)
        {
            instance.GetDecoration<int?>(CustomTypeUsageKindWithinExpression).Save(node, customTypeKind);
        }

        public static int? GetDecorationCustomTypeKindWithinExpression(this ICompound node, IDecorable instance)
        {
            return GetDecoration<int?>(node, instance, CustomTypeUsageKindWithinExpression, null);
        }

        /// <summary>
        /// Does nothing when the instance is null, so callers without decoration support can still
        /// call it.
        /// </summary>
        public static void SetOuterJoinExprDecoration(ICompound node, IDecorable instance, JoinTablesData tablesData)
        {
            if (instance != null)
            {
                instance.GetDecoration<JoinTablesData>(OuterJoinExprKey).Save(node, tablesData);
            }
        }

        /// <summary>
        /// Silently skips the write on a null instance; the getter below returns false in that
        /// case.
        /// </summary>
        public static void SetTableJoinRefDecoration(ICompound node, IDecorable instance)
        {
            if (instance != null)
            {
                instance.GetDecoration<bool>(TableJoinRefKey).Save(node, true);
            }
        }

        public static bool GetTableJoinRefDecoration(ICompound node, IDecorable instance)
        {
            if (instance == null)
            {
                return false;
            }

            return GetDecoration<bool>(node, instance, TableJoinRefKey, false);
        }

        /// <summary>
        /// The getter takes an OraSelectBody while the setter accepts any ICompound, so join data
        /// saved on other node types cannot be read back through this method.
        /// </summary>
        public static JoinTablesData GetOuterJoinExprDecoration(OraSelectBody selectBody, IDecorable instance)
        {
            return GetDecoration<JoinTablesData>(selectBody, instance, OuterJoinExprKey, null);
        }

        /// <summary>
        /// Internal; a null instance makes the write a no-op, and the getter then returns null.
        /// </summary>
        internal static void SetDecorationJsonTableCorrelatedPlan(OraSelectBody node, IDecorable instance, OraJsonTableCorrelatedPlan plan)
        {
            if (instance != null)
            {
                instance.GetDecoration<OraJsonTableCorrelatedPlan>(JsonTableCorrelatedPlanKey).Save(node, plan);
            }
        }

        internal static OraJsonTableCorrelatedPlan GetDecorationJsonTableCorrelatedPlan(OraSelectBody node, IDecorable instance)
        {
            return GetDecoration<OraJsonTableCorrelatedPlan>(node, instance, JsonTableCorrelatedPlanKey, null);
        }

        /// <summary>
        /// Calls instance.GetDecoration directly, so the instance must not be null; this class has
        /// no matching getter.
        /// </summary>
        public static void SetDecorationWarning(ICompound node, IDecorable instance, string warning)
        {
            instance.GetDecoration<string>(WarningKey).Save(node, warning);
        }

        /// <summary>
        /// Saves the view or table text on a select body; the getter accepts any ICompound and
        /// returns string.Empty when nothing was saved.
        /// </summary>
        public static void SetDecorationUsedBuiltInViewOrTable(this SqlSelectBody node, IDecorable instance, string value)
        {
            instance.GetDecoration<string>(SelectWithBuiltInViewKey).Save(node, value);
        }

        public static string GetDecorationUsedBuiltInViewOrTable(this ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, SelectWithBuiltInViewKey, string.Empty);
        }

        /// <summary>
        /// A separate string table from the used-view entry above, so a select body can record a
        /// used view and an unsupported view independently.
        /// </summary>
        public static void SetDecorationUnsupportedBuiltInViewOrTable(this SqlSelectBody node, IDecorable instance, string value)
        {
            instance.GetDecoration<string>(UnsupportedBuiltInViewKey).Save(node, value);
        }

        public static string GetDecorationUnsupportedBuiltInViewOrTable(this ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, UnsupportedBuiltInViewKey, string.Empty);
        }

        /// <summary>
        /// The enclosing schema is read back as string.Empty, not null, when it was never set.
        /// </summary>
        public static void SetBuiltInViewEnclosingSchema(this SqlSelectBody node, IDecorable instance, string value)
        {
            instance.GetDecoration<string>(BuiltInViewEnclosingSchemaKey).Save(node, value);
        }

        public static string GetBuiltInViewEnclosingSchema(this ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, BuiltInViewEnclosingSchemaKey, string.Empty);
        }

        /// <summary>
        /// Restricted to package bodies on both sides; only true is written.
        /// </summary>
        public static void MarkPackageOwnerLookupReference(this OraCreatePackageBody node, IDecorable instance)
        {
            instance.GetDecoration<bool>(PackageOwnerLookupReferenceKey).Save(node, true);
        }

        public static bool HasPackageOwnerLookupReference(this OraCreatePackageBody node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, PackageOwnerLookupReferenceKey, false);
        }

        /// <summary>
        /// Marks a type attribute access; the getter takes the same node type and reads false when
        /// unmarked.
        /// </summary>
        public static void MarkDataDictionaryAnchorAdmitted(this OraPlTypeAttributeAccess node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, DataDictionaryAnchorAdmittedKey, true);
        }

        public static bool IsDataDictionaryAnchorAdmitted(this OraPlTypeAttributeAccess node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, DataDictionaryAnchorAdmittedKey, false);
        }

        /// <summary>
        /// Copies the names with ToList before saving; a null list makes ToList throw
        /// ArgumentNullException. Unlike GetDbmsSqlTableNames, the getter returns null, not an
        /// empty list, when nothing was saved.
        /// </summary>
        public static void SetStaticDropTableNames(this OraPlCursorForLoop node, IDecorable instance, IReadOnlyList<string> tableNames)
        {
            instance.GetDecoration<List<string>>(StaticDropTableNamesKey).Save(node, tableNames.ToList());
        }

        public static IReadOnlyList<string> GetStaticDropTableNames(this OraPlCursorForLoop node, IDecorable instance)
        {
            return GetDecoration<List<string>>(node, instance, StaticDropTableNamesKey, null);
        }

        /// <summary>
        /// Stored as int? so an unset site reads null and a site of 0 stays distinguishable from no
        /// entry.
        /// </summary>
        public static void SetCursorDeclarationSite(this OraPlCursorForLoop node, IDecorable instance, int declarationSite)
        {
            DecorationUtils.SetDecoration<int?>(node, instance, CursorForLoopCursorDeclarationKey, declarationSite);
        }

        public static int? GetCursorDeclarationSite(this OraPlCursorForLoop node, IDecorable instance)
        {
            return DecorationUtils.GetDecoration<int?>(node, instance, CursorForLoopCursorDeclarationKey, null);
        }

        /// <summary>
        /// The set is saved as passed through DecorationUtils; the getter returns null when none
        /// was saved.
        /// </summary>
        public static void SetNamesDeclaredSinceCursor(this OraPlCursorForLoop node, IDecorable instance, HashSet<string> names)
        {
            DecorationUtils.SetDecoration<HashSet<string>>(node, instance, CursorForLoopNamesDeclaredSinceCursorKey, names);
        }

        public static HashSet<string> GetNamesDeclaredSinceCursor(this OraPlCursorForLoop node, IDecorable instance)
        {
            return DecorationUtils.GetDecoration<HashSet<string>>(node, instance, CursorForLoopNamesDeclaredSinceCursorKey, null);
        }

        /// <summary>
        /// The table variable name is read back as string.Empty when the statement has none.
        /// </summary>
        public static void SetDropTableIfBind(this OraStat node, IDecorable instance, string tableVariable)
        {
            instance.GetDecoration<string>(DropTableIfBindKey).Save(node, tableVariable);
        }

        public static string GetDropTableIfBind(this OraStat node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, DropTableIfBindKey, string.Empty);
        }

        /// <summary>
        /// Takes an explicit bool, so false can be stored, but the getter also returns false for no
        /// entry or a null instance, so a stored false and an absent entry look the same.
        /// </summary>
        public static void SetDecorationSupported(ICompound node, IDecorable instance, bool supported)
        {
            instance.GetDecoration<bool>(SupportedKey).Save(node, supported);
        }

        public static bool GetDecorationSupported(ICompound node, IDecorable instance)
        {
            if (instance == null)
            {
                return false;
            }

            return GetDecoration<bool>(node, instance, SupportedKey, false);
        }

        /// <summary>
        /// Kept apart from SetDecorationParentPackage further down: the two use different keys, so
        /// a name saved through one is not seen by the other's getter.
        /// </summary>
        public static void SetParentPackageName(ICompound node, IDecorable instance, string packageName)
        {
            instance.GetDecoration<string>(ParentPackageNameKey).Save(node, packageName);
        }

        public static string GetParentPackageName(ICompound node, IDecorable instance)
        {
            if (instance == null)
            {
                return string.Empty;
            }

            return GetDecoration<string>(node, instance, ParentPackageNameKey, string.Empty);
        }

        /// <summary>
        /// Stores an explicit bool; as with the supported flag, a stored false cannot be told apart
        /// from no entry.
        /// </summary>
        public static void SetAvoidConvertToNull(ICompound node, IDecorable instance, bool value)
        {
            instance.GetDecoration<bool>(ShouldAvoidTransformToNull).Save(node, value);
        }

        public static bool GetAvoidConvertToNull(ICompound node, IDecorable instance)
        {
            if (instance == null)
            {
                return false;
            }

            return GetDecoration<bool>(node, instance, ShouldAvoidTransformToNull, false);
        }

        /// <summary>
        /// The set is saved as given; the getter returns null when the instance is null or nothing
        /// was saved.
        /// </summary>
        public static void SetTableNamesUsed(ICompound node, IDecorable instance, HashSet<string> value)
        {
            instance.GetDecoration<HashSet<string>>(TableNamesUsedKey).Save(node, value);
        }

        public static HashSet<string> GetTableNamesUsed(ICompound node, IDecorable instance)
        {
            if (instance != null)
            {
                return GetDecoration<HashSet<string>>(node, instance, TableNamesUsedKey, null);
            }

            return null;
        }

        /// <summary>
        /// Note the setter name SetOutJoinedTable; it writes the key that GetOuterJoinedTable
        /// reads, which returns string.Empty when absent.
        /// </summary>
        public static void SetOutJoinedTable(ICompound node, IDecorable instance, string tableName)
        {
            instance.GetDecoration<string>(OuterJoinedTable).Save(node, tableName);
        }

        public static string GetOuterJoinedTable(ICompound node, IDecorable instance)
        {
            if (instance != null)
            {
                return GetDecoration<string>(node, instance, OuterJoinedTable, string.Empty);
            }

            return string.Empty;
        }

        /// <summary>
        /// The three join flags here are separate bool tables; each getter guards the instance
        /// before the lookup and returns false when it is null.
        /// </summary>
        public static void SetIsOuterJoin(ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(IsOuterJoinKey).Save(node, true);
        }

        public static bool GetIsOuterJoin(ICompound node, IDecorable instance)
        {
            return instance != null && GetDecoration<bool>(node, instance, IsOuterJoinKey, false);
        }

        public static void SetHasColumnUnknownExpressionColumn(ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(ColumnUnknownTableExpressionKey).Save(node, true);
        }

        public static bool GetHasColumnUnknownExpressionColumn(ICompound node, IDecorable instance)
        {
            return instance != null && GetDecoration<bool>(node, instance, ColumnUnknownTableExpressionKey, false);
        }

        public static void SetInvalidBetweenOuterJoin(ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(InvalidBetweenOuterJoin).Save(node, true);
        }

        public static bool GetInvalidBetweenOuterJoin(ICompound node, IDecorable instance)
        {
            return instance != null && GetDecoration<bool>(node, instance, InvalidBetweenOuterJoin, false);
        }

        /// <summary>
        /// Saves a usage object per node; the getter returns null when none was saved, so a caller
        /// must null-check before reading it.
        /// </summary>
        public static void SetSequenceCurrvalUsage(ICompound node, IDecorable instance, OraSequenceCurrvalScopeUsage usage)
        {
            instance.GetDecoration<OraSequenceCurrvalScopeUsage>(SequenceCurrvalUsageKey).Save(node, usage);
        }

        public static OraSequenceCurrvalScopeUsage GetSequenceCurrvalUsage(ICompound node, IDecorable instance)
        {
            return GetDecoration<OraSequenceCurrvalScopeUsage>(node, instance, SequenceCurrvalUsageKey, null);
        }

        /// <summary>
        /// The is-open usage object has its own key and type, separate from the sequence CURRVAL
        /// usage above.
        /// </summary>
        public static void SetCursorIsOpenUsage(ICompound node, IDecorable instance, OraCursorIsOpenScopeUsage usage)
        {
            instance.GetDecoration<OraCursorIsOpenScopeUsage>(CursorIsOpenUsageKey).Save(node, usage);
        }

        public static OraCursorIsOpenScopeUsage GetCursorIsOpenUsage(ICompound node, IDecorable instance)
        {
            return GetDecoration<OraCursorIsOpenScopeUsage>(node, instance, CursorIsOpenUsageKey, null);
        }

        /// <summary>
        /// The list of hoisted local names is saved through DecorationUtils and read back as null
        /// when absent.
        /// </summary>
        public static void SetHoistedNestedProcedureLocals(this ICompound node, IDecorable instance, List<string> localNames)
        {
            DecorationUtils.SetDecoration<List<string>>(node, instance, HoistedNestedProcedureLocalsKey, localNames);
        }

        public static List<string> GetHoistedNestedProcedureLocals(this ICompound node, IDecorable instance)
        {
            return GetDecoration<List<string>>(node, instance, HoistedNestedProcedureLocalsKey, null);
        }

        /// <summary>
        /// A list of flag names per node, while SetCursorIsOpenFlag below stores a single flag
        /// name; the two are separate tables and setting one does not fill the other.
        /// </summary>
        public static void SetCursorIsOpenDeclareFlags(this ICompound node, IDecorable instance, List<string> flagNames)
        {
            instance.GetDecoration<List<string>>(CursorIsOpenDeclareFlagsKey).Save(node, flagNames);
        }

        public static List<string> GetCursorIsOpenDeclareFlags(this ICompound node, IDecorable instance)
        {
            return GetDecoration<List<string>>(node, instance, CursorIsOpenDeclareFlagsKey, null);
        }

        public static void SetCursorIsOpenFlag(this ICompound node, IDecorable instance, string flagName)
        {
            instance.GetDecoration<string>(CursorIsOpenFlagKey).Save(node, flagName);
        }

        public static string GetCursorIsOpenFlag(this ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, CursorIsOpenFlagKey, null);
        }

        /// <summary>
        /// Three independent call-argument marks follow; each only ever stores true and reads false
        /// when unmarked.
        /// </summary>
        public static void SetExceptionContextCallArgument(this ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(ExceptionContextCallArgumentKey).Save(node, true);
        }

        public static bool GetExceptionContextCallArgument(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ExceptionContextCallArgumentKey, false);
        }

        public static void SetLoopVariableCallArgument(this ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(LoopVariableCallArgumentKey).Save(node, true);
        }

        public static bool GetLoopVariableCallArgument(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, LoopVariableCallArgumentKey, false);
        }

        public static void SetUnsupportedCursorLoopRecordCall(this ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(UnsupportedCursorLoopRecordCallKey).Save(node, true);
        }

        public static bool GetUnsupportedCursorLoopRecordCall(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, UnsupportedCursorLoopRecordCallKey, false);
        }

        /// <summary>
        /// Stores an explicit bool so that false is a real answer; read it with
        /// TryGetCursorLoopRecordHoistable to tell false from absent.
        /// </summary>
        public static void SetCursorLoopRecordHoistable(this ICompound node, IDecorable instance, bool hoistable)
        {
            instance.GetDecoration<bool>(CursorLoopRecordHoistableKey).Save(node, hoistable);
        }

        /// <summary>
        /// Returns true only when an entry exists, with hoistable set to the stored value. Example:
        /// after SetCursorLoopRecordHoistable(n, i, false) it returns true with hoistable false;
        /// for an unset node it returns false and hoistable stays false.
        /// </summary>
        public static bool TryGetCursorLoopRecordHoistable(this ICompound node, IDecorable instance, out bool hoistable)
        {
            hoistable = false;
            WritableDecoration<bool> decoration = instance.GetDecoration<bool>(CursorLoopRecordHoistableKey);
            return decoration != null && decoration.TryGetValue(node, out hoistable);
        }

        /// <summary>
        /// Only true is written; the getter reads false for nodes without the guard.
        /// </summary>
        public static void SetCursorIsOpenNoOpGuard(this ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(CursorIsOpenNoOpGuardKey).Save(node, true);
        }

        public static bool GetCursorIsOpenNoOpGuard(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, CursorIsOpenNoOpGuardKey, false);
        }

        /// <summary>
        /// Uses ParentPackageKey, not ParentPackageNameKey, so it is a different table from
        /// SetParentPackageName; the getter here returns string.Empty when nothing was saved.
        /// </summary>
        public static void SetDecorationParentPackage(ICompound node, IDecorable instance, string packageName)
        {
            instance.GetDecoration<string>(ParentPackageKey).Save(node, packageName);
        }

        public static string GetDecorationParentPackage(ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, ParentPackageKey, string.Empty);
        }

        /// <summary>
        /// Saves the given set under PackagesUsedKey; AddElementToDecorationOfPackagesUsed then
        /// adds to this same stored set.
        /// </summary>
        public static void SetDecorationPackagesUsed(ICompound node, IDecorable instance, HashSet<string> decorations)
        {
            instance.GetDecoration<HashSet<string>>(PackagesUsedKey).Save(node, decorations);
        }

        /// <summary>
        /// Fetches the stored set or a new one as default, adds the name and saves again so the
        /// first call creates the entry. A set built here uses the default comparer, which is
        /// case-sensitive: "PKG_A" and "pkg_a" become two entries unless a set with another
        /// comparer was saved earlier.
        /// </summary>
        public static void AddElementToDecorationOfPackagesUsed(ICompound node, IDecorable instance, string packageName)
        {
            HashSet<string> packages = GetDecoration<HashSet<string>>(node, instance, PackagesUsedKey, new HashSet<string>());
            packages.Add(packageName);
            instance.GetDecoration<HashSet<string>>(PackagesUsedKey).Save(node, packages);
        }

        /// <summary>
        /// Returns null when no set was saved; the add method above never leaves a node without a
        /// set once called.
        /// </summary>
        public static HashSet<string> GetDecorationPackagesUsed(ICompound node, IDecorable instance)
        {
            return GetDecoration<HashSet<string>>(node, instance, PackagesUsedKey, null);
        }

        /// <summary>
        /// The code is stored as int; the getter returns 0 for a null instance or no entry, so a
        /// saved 0 looks the same as no substitution.
        /// </summary>
        public static void SetSubstitutedExceptionCode(ICompound node, IDecorable instance, int value)
        {
            instance.GetDecoration<int>(SubstitutedExceptionCodeKey).Save(node, value);
        }

        public static int GetSubstitutedExceptionCode(ICompound node, IDecorable instance)
        {
            if (instance != null)
            {
                return GetDecoration<int>(node, instance, SubstitutedExceptionCodeKey, 0);
            }

            return 0;
        }

        /// <summary>
        /// The variable name is read back as null when none was saved.
        /// </summary>
        public static void SetRuntimeMessageVariable(this ICompound node, IDecorable instance, string variableName)
        {
            instance.GetDecoration<string>(RuntimeMessageVariableKey).Save(node, variableName);
        }

        public static string GetRuntimeMessageVariable(this ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, RuntimeMessageVariableKey, null);
        }

        /// <summary>
        /// The handler code getter returns 0 when the instance is null or nothing was saved.
        /// </summary>
        public static void SetStatementErrorHandlerCode(ICompound node, IDecorable instance, int value)
        {
            instance.GetDecoration<int>(StatementErrorHandlerCodeKey).Save(node, value);
        }

        public static int GetStatementErrorHandlerCode(ICompound node, IDecorable instance)
        {
            if (instance != null)
            {
                return GetDecoration<int>(node, instance, StatementErrorHandlerCodeKey, 0);
            }

            return 0;
        }

        /// <summary>
        /// Takes an explicit bool; the getter returns false for a null instance, no entry or a
        /// stored false.
        /// </summary>
        public static void SetStatementErrorDeclaration(ICompound node, IDecorable instance, bool value)
        {
            instance.GetDecoration<bool>(StatementErrorDeclarationKey).Save(node, value);
        }

        public static bool GetStatementErrorDeclaration(ICompound node, IDecorable instance)
        {
            return instance != null && GetDecoration<bool>(node, instance, StatementErrorDeclarationKey, false);
        }

        /// <summary>
        /// The row-check, declaration and shadowed marks are separate bool keys, and the handler
        /// facts are stored as int; each getter reads only its own entry.
        /// </summary>
        public static void SetNoDataFoundRowCheck(this ICompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, NoDataFoundRowCheckKey, true);
        }

        public static bool GetNoDataFoundRowCheck(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, NoDataFoundRowCheckKey, false);
        }

        public static void SetNoDataFoundDeclaration(this ICompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, NoDataFoundDeclarationKey, true);
        }

        public static bool GetNoDataFoundDeclaration(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, NoDataFoundDeclarationKey, false);
        }

        /// <summary>
        /// Facts are cast to int for storage and cast back in the getter, where a missing entry
        /// reads as (OraNoDataFoundHandlerFacts)0.
        /// </summary>
        public static void SetNoDataFoundHandlerFacts(this ICompound node, IDecorable instance, OraNoDataFoundHandlerFacts facts)
        {
            DecorationUtils.SetDecoration<int>(node, instance, NoDataFoundHandlerFactsKey, (int)facts);
        }

        public static OraNoDataFoundHandlerFacts GetNoDataFoundHandlerFacts(this ICompound node, IDecorable instance)
        {
            return (OraNoDataFoundHandlerFacts)GetDecoration<int>(node, instance, NoDataFoundHandlerFactsKey, 0);
        }

        public static void SetNoDataFoundShadowed(this ICompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, NoDataFoundShadowedKey, true);
        }

        public static bool GetNoDataFoundShadowed(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, NoDataFoundShadowedKey, false);
        }

        /// <summary>
        /// Saves the name-to-code map as given; the getter returns null when the instance is null
        /// or nothing was saved.
        /// </summary>
        public static void SetExceptionInitInformation(ICompound node, IDecorable instance, Dictionary<string, int> value)
        {
            instance.GetDecoration<Dictionary<string, int>>(ExceptionInitInformationKey).Save(node, value);
        }

        public static Dictionary<string, int> GetExceptionInitInformation(ICompound node, IDecorable instance)
        {
            if (instance != null)
            {
                return GetDecoration<Dictionary<string, int>>(node, instance, ExceptionInitInformationKey, null);
            }

            return null;
        }

        /// <summary>
        /// Takes an explicit bool; the getter returns false for a null instance, no entry or a
        /// stored false.
        /// </summary>
        public static void SetOutputArgumentDecoration(ICompound node, IDecorable instance, bool value)
        {
            instance.GetDecoration<bool>(OutputArgumentKey).Save(node, value);
        }

        public static bool GetOutputArgumentDecoration(ICompound node, IDecorable instance)
        {
            return instance != null && GetDecoration<bool>(node, instance, OutputArgumentKey, false);
        }

        /// <summary>
        /// Only reads ShouldAnalyzeColumnsAliasesKey, with false as default, so any node that was
        /// never given a value under that key is reported as not needing alias analysis.
        /// </summary>
        public static bool ShouldAnalyzeColumnsAliases(ICompound node, IDecorable instance)
        {
            return instance != null && GetDecoration<bool>(node, instance, ShouldAnalyzeColumnsAliasesKey, false);
        }

        /// <summary>
        /// Restricted to OraConstraintStateUsingIndex on both sides; only true is written.
        /// </summary>
        public static void SetIsUsingIndexColumnConstraint(this OraConstraintStateUsingIndex node, IDecorable instance)
        {
            instance.GetDecoration<bool>(UsingIndexColumnConstraintKey).Save(node, true);
        }

        public static bool IsUsingIndexColumnConstraint(this OraConstraintStateUsingIndex node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, UsingIndexColumnConstraintKey, false);
        }

        /// <summary>
        /// Stores the pattern on the statement; it is a different type from ForAllPatternSummary
        /// and so uses its own key.
        /// </summary>
        public static void SetForAllPattern(this ICompound node, IDecorable instance, ForAllPattern value)
        {
            instance.GetDecoration<ForAllPattern>(ForAllPatternKey).Save(node, value);
        }

        public static ForAllPattern GetForAllPattern(this ICompound node, IDecorable instance)
        {
            return GetDecoration<ForAllPattern>(node, instance, ForAllPatternKey, null);
        }

        /// <summary>
        /// Marks an exception handler section; the statement mark and the placeholder index below
        /// are separate keys on other nodes.
        /// </summary>
        public static void MarkForAllErrorLoggingHandler(this SqlExceptionHandlerSection node, IDecorable instance)
        {
            instance.GetDecoration<bool>(ForAllErrorLoggingHandlerKey).Save(node, true);
        }

        public static bool IsForAllErrorLoggingHandler(this SqlExceptionHandlerSection node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ForAllErrorLoggingHandlerKey, false);
        }

        public static void MarkForAllErrorLoggingStatement(this ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(ForAllErrorLoggingStatementKey).Save(node, true);
        }

        public static bool IsForAllErrorLoggingStatement(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, ForAllErrorLoggingStatementKey, false);
        }

        /// <summary>
        /// The placeholder index is stored as int and read back as 0 when absent, so an index of 0
        /// cannot be told apart from no placeholder.
        /// </summary>
        public static void SetForAllErrorLoggingPlaceholder(this ICompound node, IDecorable instance, int index)
        {
            instance.GetDecoration<int>(ForAllErrorLoggingPlaceholderKey).Save(node, index);
        }

        public static int GetForAllErrorLoggingPlaceholder(this ICompound node, IDecorable instance)
        {
            return GetDecoration<int>(node, instance, ForAllErrorLoggingPlaceholderKey, 0);
        }

        /// <summary>
        /// Stores a set of constraint names on an ALTER TABLE statement; CREATE TABLE has its own
        /// key just below, and each getter returns null when nothing was saved.
        /// </summary>
        public static void SetAlterNotNullConstraints(this OraAlterTableStatement node, IDecorable instance, HashSet<SqlName> constraintNames)
        {
            instance.GetDecoration<HashSet<SqlName>>(ShouldSetNotNullConstraint).Save(node, constraintNames);
        }

        public static HashSet<SqlName> GetAlterNotNullConstraints(this OraAlterTableStatement node, IDecorable instance)
        {
            return GetDecoration<HashSet<SqlName>>(node, instance, ShouldSetNotNullConstraint, null);
        }

        public static void SetShouldDisableNotNullConstraint(this SqlCreateTable node, IDecorable instance, HashSet<SqlName> constraintNames)
        {
            instance.GetDecoration<HashSet<SqlName>>(ShouldDisableNotNullConstraint).Save(node, constraintNames);
        }

        public static HashSet<SqlName> GetShouldDisableNotNullConstraint(this SqlCreateTable node, IDecorable instance)
        {
            return GetDecoration<HashSet<SqlName>>(node, instance, ShouldDisableNotNullConstraint, null);
        }

        /// <summary>
        /// Takes the concrete Compound type rather than the ICompound interface, on both the setter
        /// and the getter.
        /// </summary>
        public static void MarkConstraintAsDisabled(this Compound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(IsConstraintDisabled).Save(node, true);
        }

        public static bool GetIsConstraintDisabled(this Compound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, IsConstraintDisabled, false);
        }

        /// <summary>
        /// Holds a single captured statement per node, while AddProcedureCallCapture below builds a
        /// list under another key.
        /// </summary>
        public static void SetProcedureCallCaptureStatement(this ICompound node, IDecorable instance, SqlStat capture)
        {
            instance.GetDecoration<SqlStat>(ProcedureCallCaptureStatementKey).Save(node, capture);
        }

        public static SqlStat GetProcedureCallCaptureStatement(this ICompound node, IDecorable instance)
        {
            return GetDecoration<SqlStat>(node, instance, ProcedureCallCaptureStatementKey, null);
        }

        /// <summary>
        /// Restricted to OraPlBody on both sides; only true is written.
        /// </summary>
        public static void SetHasNonBindableSelectIntoTarget(this OraPlBody node, IDecorable instance)
        {
            instance.GetDecoration<bool>(HasNonBindableSelectIntoTargetKey).Save(node, true);
        }

        public static bool HasNonBindableSelectIntoTarget(this OraPlBody node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, HasNonBindableSelectIntoTargetKey, false);
        }

        /// <summary>
        /// The two unresolved package state marks are separate bool keys; the resolved qualifier
        /// below is a string that reads as string.Empty when unset.
        /// </summary>
        public static void SetUnresolvedPackageStateSelectIntoTarget(this ICompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, UnresolvedPackageStateSelectIntoTargetKey, true);
        }

        public static bool IsUnresolvedPackageStateSelectIntoTarget(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, UnresolvedPackageStateSelectIntoTargetKey, false);
        }

        public static void SetUnresolvedPackageStateReference(this ICompound node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, UnresolvedPackageStateReferenceKey, true);
        }

        public static bool IsUnresolvedPackageStateReference(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, UnresolvedPackageStateReferenceKey, false);
        }

        public static void SetResolvedPackageQualifier(this ICompound node, IDecorable instance, string packageName)
        {
            DecorationUtils.SetDecoration<string>(node, instance, ResolvedPackageQualifierKey, packageName);
        }

        public static string GetResolvedPackageQualifier(this ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, ResolvedPackageQualifierKey, string.Empty);
        }

        /// <summary>
        /// Appends to the node's list, creating it on the first call and saving it again so the new
        /// list is stored. Order of calls is kept and duplicates are not filtered.
        /// </summary>
        public static void AddUsingClauseBindDeclaration(this ICompound node, IDecorable instance, SqlStat declaration)
        {
            List<SqlStat> declarations = GetUsingClauseBindDeclarations(node, instance) ?? new List<SqlStat>();
            declarations.Add(declaration);
            instance.GetDecoration<List<SqlStat>>(UsingClauseBindDeclarationsKey).Save(node, declarations);
        }

        public static List<SqlStat> GetUsingClauseBindDeclarations(this ICompound node, IDecorable instance)
        {
            return GetDecoration<List<SqlStat>>(node, instance, UsingClauseBindDeclarationsKey, null);
        }

        /// <summary>
        /// Same append pattern as the bind declarations but written through DecorationUtils; the
        /// list keeps every statement added, in call order.
        /// </summary>
        public static void AddProcedureCallCapture(this ICompound node, IDecorable instance, ISqlStatement statement)
        {
            List<ISqlStatement> captures = GetProcedureCallCaptures(node, instance) ?? new List<ISqlStatement>();
            captures.Add(statement);
            DecorationUtils.SetDecoration<List<ISqlStatement>>(node, instance, ProcedureCallCapturesKey, captures);
        }

        public static List<ISqlStatement> GetProcedureCallCaptures(this ICompound node, IDecorable instance)
        {
            return GetDecoration<List<ISqlStatement>>(node, instance, ProcedureCallCapturesKey, null);
        }

        /// <summary>
        /// Saves the rewrite plan object; the getter returns null when the node has none.
        /// </summary>
        public static void SetRowIdToPrimaryKeyRewrite(this ICompound node, IDecorable instance, OraRowIdPrimaryKeyRewritePlan plan)
        {
            instance.GetDecoration<OraRowIdPrimaryKeyRewritePlan>(RowIdToPrimaryKeyRewriteKey).Save(node, plan);
        }

        public static OraRowIdPrimaryKeyRewritePlan GetRowIdToPrimaryKeyRewrite(this ICompound node, IDecorable instance)
        {
            return GetDecoration<OraRowIdPrimaryKeyRewritePlan>(node, instance, RowIdToPrimaryKeyRewriteKey, null);
        }

        /// <summary>
        /// The target table, locator alias and insert capture variable are separate string tables,
        /// each read back as null when unset.
        /// </summary>
        public static void SetRowIdLocatorTargetTable(this ICompound node, IDecorable instance, string tableName)
        {
            instance.GetDecoration<string>(RowIdLocatorTargetTableKey).Save(node, tableName);
        }

        public static string GetRowIdLocatorTargetTable(this ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, RowIdLocatorTargetTableKey, null);
        }

        public static void SetRowIdCursorLocatorAlias(this ICompound node, IDecorable instance, string locatorAlias)
        {
            instance.GetDecoration<string>(RowIdCursorLocatorAliasKey).Save(node, locatorAlias);
        }

        public static string GetRowIdCursorLocatorAlias(this ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, RowIdCursorLocatorAliasKey, null);
        }

        public static void SetRowIdInsertCaptureVariable(this ICompound node, IDecorable instance, string variableName)
        {
            instance.GetDecoration<string>(RowIdInsertCaptureVariableKey).Save(node, variableName);
        }

        public static string GetRowIdInsertCaptureVariable(this ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, RowIdInsertCaptureVariableKey, null);
        }

        /// <summary>
        /// Takes an explicit bool, and the getter cannot tell a stored false from no entry.
        /// </summary>
        public static void SetRowIdInjectLocator(this ICompound node, IDecorable instance, bool inject)
        {
            instance.GetDecoration<bool>(RowIdInjectLocatorKey).Save(node, inject);
        }

        public static bool GetRowIdInjectLocator(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, RowIdInjectLocatorKey, false);
        }

        /// <summary>
        /// Stores the attribute list as given; the getter returns null when nothing was saved.
        /// </summary>
        public static void SetAlterTypeAttributeSnapshot(this ICompound node, IDecorable instance, List<SqlColumnDefinition> attributes)
        {
            instance.GetDecoration<List<SqlColumnDefinition>>(AlterTypeAttributeSnapshotKey).Save(node, attributes);
        }

        public static List<SqlColumnDefinition> GetAlterTypeAttributeSnapshot(this ICompound node, IDecorable instance)
        {
            return GetDecoration<List<SqlColumnDefinition>>(node, instance, AlterTypeAttributeSnapshotKey, null);
        }

        public static void SetAlterTypeAttributeHasMembers(this ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(AlterTypeAttributeHasMembersKey).Save(node, true);
        }

        public static bool GetAlterTypeAttributeHasMembers(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, AlterTypeAttributeHasMembersKey, false);
        }

        /// <summary>
        /// The element type is saved through DecorationUtils and read back as null when absent.
        /// </summary>
        public static void SetAlterTypeCollectionElementType(this ICompound node, IDecorable instance, SqlDataType elementType)
        {
            DecorationUtils.SetDecoration<SqlDataType>(node, instance, AlterTypeCollectionElementTypeKey, elementType);
        }

        public static SqlDataType GetAlterTypeCollectionElementType(this ICompound node, IDecorable instance)
        {
            return GetDecoration<SqlDataType>(node, instance, AlterTypeCollectionElementTypeKey, null);
        }

        /// <summary>
        /// Shared lookup for most getters. It returns defaultValue when the instance is null, when
        /// the instance yields no table for the key, when the node is null, or when the table has
        /// no value for the node. Otherwise it returns the stored value, even when that value is
        /// itself null, 0 or false.
        /// </summary>
        private static T GetDecoration<T>(ICompound node, IDecorable instance, long decorationKey, T defaultValue)
        {
            WritableDecoration<T> decoration = instance != null ? instance.GetDecoration<T>(decorationKey) : null;
            // The table is cast to Decoration<T> to reach TryGetValue; the node null check comes
            // before that call so a null node never reaches the lookup.
            if (decoration != null && node != null && ((Decoration<T>)decoration).TryGetValue(node, out T value))
            {
                return value;
            }

            return defaultValue;
        }

        /// <summary>
        /// Saves the hoist facts object; the getter returns null when none was saved.
        /// </summary>
        public static void SetPackageTypeHoistFacts(this ICompound node, IDecorable instance, OraPackageTypeHoistFacts facts)
        {
            instance.GetDecoration<OraPackageTypeHoistFacts>(PackageTypeHoistFactsKey).Save(node, facts);
        }

        public static OraPackageTypeHoistFacts GetPackageTypeHoistFacts(this ICompound node, IDecorable instance)
        {
            return GetDecoration<OraPackageTypeHoistFacts>(node, instance, PackageTypeHoistFactsKey, null);
        }

        /// <summary>
        /// The domain text is stored and returned as given, with null as the default when absent;
        /// this class does not interpret its contents.
        /// </summary>
        public static void SetPackageTypeStoreDomains(this ICompound node, IDecorable instance, string encodedDomains)
        {
            instance.GetDecoration<string>(PackageTypeStoreDomainsKey).Save(node, encodedDomains);
        }

        public static string GetPackageTypeStoreDomains(this ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, PackageTypeStoreDomainsKey, null);
        }

        /// <summary>
        /// Only true is written; the getter reads false for nodes without the mark.
        /// </summary>
        public static void SetPackageTypeReturnEmptyToNull(this ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(PackageTypeReturnEmptyToNullKey).Save(node, true);
        }

        public static bool GetPackageTypeReturnEmptyToNull(this ICompound node, IDecorable instance)
        {
            return GetDecoration<bool>(node, instance, PackageTypeReturnEmptyToNullKey, false);
        }

        public static void SetPackageTypeReadDomain(this ICompound node, IDecorable instance, string encodedDomain)
        {
            instance.GetDecoration<string>(PackageTypeReadDomainKey).Save(node, encodedDomain);
        }

        public static string GetPackageTypeReadDomain(this ICompound node, IDecorable instance)
        {
            return GetDecoration<string>(node, instance, PackageTypeReadDomainKey, null);
        }

        /// <summary>
        /// Stored as bool? so the getter has three outcomes: null when no decision was recorded,
        /// true when admitted, false when rejected.
        /// </summary>
        public static void SetWhenOthersCountLiftDecision(this ICompound node, IDecorable instance, bool admitted)
        {
            DecorationUtils.SetDecoration<bool?>(node, instance, WhenOthersCountLiftDecisionKey, admitted);
        }

        public static bool? GetWhenOthersCountLiftDecision(this ICompound node, IDecorable instance)
        {
            return DecorationUtils.GetDecoration<bool?>(node, instance, WhenOthersCountLiftDecisionKey, null);
        }

        /// <summary>
        /// Marks a binary operation; the getter accepts any ICompound and reads false for other
        /// nodes or unmarked ones.
        /// </summary>
        public static void SetDecorationIntervalTextDateDifference(this SqlBinaryOperation node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, IntervalTextDateDifferenceKey, true);
        }

        public static bool GetDecorationIntervalTextDateDifference(this ICompound node, IDecorable instance)
        {
            return DecorationUtils.GetDecoration<bool>(node, instance, IntervalTextDateDifferenceKey, false);
        }

        /// <summary>
        /// The sign is stored as int, for example -1 or 1; an unset node reads 0, so 0 means no
        /// sign only as long as callers never save 0.
        /// </summary>
        public static void SetDecorationDateShiftIntervalSign(this SqlFunctionExpr node, IDecorable instance, int sign)
        {
            DecorationUtils.SetDecoration<int>(node, instance, DateShiftIntervalSignKey, sign);
        }

        public static int GetDecorationDateShiftIntervalSign(this ICompound node, IDecorable instance)
        {
            return DecorationUtils.GetDecoration<int>(node, instance, DateShiftIntervalSignKey, 0);
        }

        /// <summary>
        /// Marks a default clause; the getter accepts any ICompound and reads false when unmarked.
        /// </summary>
        public static void SetDecorationFractionalDayColumnDefault(this OraDefaultClause node, IDecorable instance)
        {
            DecorationUtils.SetDecoration<bool>(node, instance, FractionalDayColumnDefaultKey, true);
        }

        public static bool GetDecorationFractionalDayColumnDefault(this ICompound node, IDecorable instance)
        {
            return DecorationUtils.GetDecoration<bool>(node, instance, FractionalDayColumnDefaultKey, false);
        }
    }
}

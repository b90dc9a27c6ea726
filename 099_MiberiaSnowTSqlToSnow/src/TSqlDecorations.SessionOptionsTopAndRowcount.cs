/*
 * Attaches analysis results to syntax-tree nodes and reads them back, so one translation pass can
 * mark a node and a later pass can act on the mark. Every value is kept under a per-purpose
 * decoration key on the IDecorable instance passed in. Setters either call
 * instance.GetDecoration<T>(key).Save(node, value) or node.SetDecoration(instance, key, value).
 * Getters pass a fallback that is returned when the node was never marked, so a setter must run
 * before its getter for the mark to be seen. Enums are stored as int or int?, and a -1 sentinel
 * stands for a recorded but empty type.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Constants;
using Miberia.Snow.TSqlToSnow.DateLiterals;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    public static partial class TSqlDecorations
    {
        /// <summary>
        /// Only true is ever saved, so this can mark a select body but cannot clear the mark.
        /// </summary>
        internal static void SetHoistForXmlListaggSeparator(
            TSqlSelectBody node,
            IDecorable instance)
        {
            instance.GetDecoration<bool>(HoistForXmlListaggSeparatorKey).Save(node, true);
        }

        /// <summary>
        /// Accepts any ICompound rather than only TSqlSelectBody, so callers may ask about any
        /// node; an unmarked node reads as false.
        /// </summary>
        internal static bool GetHoistForXmlListaggSeparator(
            ICompound node,
            IDecorable instance)
        {
            return GetDecoration(node, instance, HoistForXmlListaggSeparatorKey, false);
        }

        /// <summary>
        /// Marks a plain select body; the reader below takes any ICompound, so lookups on other
        /// node kinds simply read false.
        /// </summary>
        internal static void SetForXmlExplicitUniversalTable(
            SqlSelectBody node,
            IDecorable instance)
        {
            node.SetDecoration(instance, ForXmlExplicitUniversalTableKey, true);
        }

        internal static bool GetForXmlExplicitUniversalTable(
            ICompound node,
            IDecorable instance)
        {
            // A null node returns false before the instance is touched, so callers can pass a node
            // that may be absent.
            if (node is null)
            {
                return false;
            }

            return GetDecoration(node, instance, ForXmlExplicitUniversalTableKey, false);
        }

        /// <summary>
        /// Marks the set operation itself, while SetForXmlExplicitSetOperationArm marks the select
        /// bodies under it; the two flags use separate keys.
        /// </summary>
        internal static void SetForXmlExplicitSetOperation(
            SqlSetOperation node,
            IDecorable instance)
        {
            node.SetDecoration(instance, ForXmlExplicitSetOperationKey, true);
        }

        internal static bool GetForXmlExplicitSetOperation(
            ICompound node,
            IDecorable instance)
        {
            // Same null short-circuit as the universal-table reader: a missing node reads as
            // unmarked.
            if (node is null)
            {
                return false;
            }

            return GetDecoration(node, instance, ForXmlExplicitSetOperationKey, false);
        }

        /// <summary>
        /// Each marked arm is a select body, which lets a pass tell an arm of the set operation
        /// apart from a stand-alone select.
        /// </summary>
        internal static void SetForXmlExplicitSetOperationArm(
            SqlSelectBody node,
            IDecorable instance)
        {
            node.SetDecoration(instance, ForXmlExplicitSetOperationArmKey, true);
        }

        internal static bool GetForXmlExplicitSetOperationArm(
            ICompound node,
            IDecorable instance)
        {
            // Null yields false here too, so callers need not check the node first.
            if (node is null)
            {
                return false;
            }

            return GetDecoration(node, instance, ForXmlExplicitSetOperationArmKey, false);
        }

        public static void SetColumnsWithClusterBy(
            this SqlCreateTable node,
            List<string> columnNames,
            IDecorable instance)
        {
            // Stores the list passed in under the table node; a later call for the same node with
            // another list takes its place in the store.
            instance.GetDecoration<List<string>>(ColumnsWithClusterBy).Save(node, columnNames);
        }

        public static List<string> GetColumnsWithClusterBy(
            this SqlCreateTable node,
            IDecorable instance)
        {
            // A new empty list is built on every call as the fallback, so callers always get a
            // non-null list even when no clustering columns were recorded.
            return GetDecoration(node, instance, ColumnsWithClusterBy, new List<string>());
        }

        public static string GetDatetimeType(
            this SqlDefaultOption node,
            IDecorable instance)
        {
            // Returns null when no datetime type was recorded for this default option.
            return GetDecoration<string>(node, instance, DatetimeTypeKey, null);
        }

        public static void AddDatetimeType(
            this SqlDefaultOption node,
            string type,
            IDecorable instance)
        {
            instance.GetDecoration<string>(DatetimeTypeKey).Save(node, type);
        }

        /// <summary>
        /// A null result is ambiguous: AddDatetimePrecision accepts null, so a stored null and a
        /// missing entry both read as null.
        /// </summary>
        public static int? GetDatetimePrecision(
            this SqlDefaultOption node,
            IDecorable instance)
        {
            return GetDecoration(node, instance, DatetimePrecisionKey, default(int?));
        }
        public static void AddDatetimePrecision(
            this SqlDefaultOption node,
            int? precision,
            IDecorable instance)
        {
            instance.GetDecoration<int?>(DatetimePrecisionKey).Save(node, precision);
        }

        public static SqlType? GetDefaultConstraintColumnType(
            this TSqlDefaultConstraintDefinition node,
            IDecorable instance)
        {
            // The column type is kept as int?, so a missing entry comes back as null and is not
            // confused with any enum value.
            var decoration = node.GetDecoration(instance, DefaultConstraintColumnTypeKey, default(int?));

            // Casts the stored int back to SqlType; for example, a value saved by
            // AddDefaultConstraintColumnType returns as that same SqlType, and an unmarked node
            // returns null.
            return decoration.HasValue ? (SqlType)decoration.Value : null;
        }
        public static void AddDefaultConstraintColumnType(
            this TSqlDefaultConstraintDefinition node,
            SqlType columnType,
            IDecorable instance)
        {
            // The enum is widened to int? to match the storage type the reader above asks for.
            node.SetDecoration<int?>(instance, DefaultConstraintColumnTypeKey, (int)columnType);
        }

        public static void SetInsertIntoValuesQueries(
            this TSqlInsertIntoValues node,
            IDecorable instance)
        {
            // Only a true flag is saved; an unmarked INSERT ... VALUES node reads as false from
            // IsInsertIntoValuesQueries.
            instance.GetDecoration<bool>(InsertIntoValuesWithQueriesKey).Save(node, true);
        }

        public static bool IsInsertIntoValuesQueries(
            this TSqlInsertIntoValues node,
            IDecorable instance)
        {
            return GetDecoration(node, instance, InsertIntoValuesWithQueriesKey, false);
        }

        public static void SetTableValueConstructorHoldsSubquery(
            this ICompound node,
            IDecorable instance)
        {
            // Works on any ICompound, so the mark can sit on whichever node holds the table value
            // constructor.
            node.SetDecoration(instance, TableValueConstructorHoldsSubqueryKey, true);
        }

        public static bool TableValueConstructorHoldsSubquery(
            this ICompound node,
            IDecorable instance)
        {
            // Unmarked nodes read as false through the fallback.
            return GetDecoration(node, instance, TableValueConstructorHoldsSubqueryKey, false);
        }

        public static void SetXmlImplicitConversionTarget(
            this SqlExpr node,
            IDecorable instance)
        {
            // Marks an expression that is the target of an implicit XML conversion; the reader
            // below returns false for unmarked expressions.
            node.SetDecoration(instance, XmlImplicitConversionTargetKey, true);
        }

        public static bool IsXmlImplicitConversionTarget(
            this SqlExpr node,
            IDecorable instance)
        {
            return GetDecoration(node, instance, XmlImplicitConversionTargetKey, false);
        }

        public static void SetIsInsideExplicitTransaction(
            this SqlRollback node,
            IDecorable instance)
        {
            // Written through the instance's store; IsInsideExplicitTransaction reads the same
            // key, so either write style is seen by the reader.
            instance.GetDecoration<bool>(InsideExplicitTransaction).Save(node, true);
        }

        public static bool IsInsideExplicitTransaction(
            this SqlRollback node,
            IDecorable instance)
        {
            // A rollback that was never marked reads as false.
            return GetDecoration(node, instance, InsideExplicitTransaction, false);
        }

        public static void SetIsAfterProcedureBodyBeginTransaction(
            this SqlRollback node,
            IDecorable instance)
        {
            // Kept separate from the explicit-transaction mark, so a rollback can carry both
            // flags, one of them, or neither.
            node.SetDecoration(instance, AfterProcedureBodyBeginTransactionKey, true);
        }

        public static bool IsAfterProcedureBodyBeginTransaction(
            this SqlRollback node,
            IDecorable instance)
        {
            return GetDecoration(node, instance, AfterProcedureBodyBeginTransactionKey, false);
        }

        public static void SetIsInsideTryCatchHandler(
            this ICompound node,
            IDecorable instance)
        {
            // Any ICompound can carry this mark, so statements and expressions inside a handler
            // can be flagged alike.
            node.SetDecoration(instance, InsideTryCatchHandlerKey, true);
        }

        public static bool IsInsideTryCatchHandler(
            this ICompound node,
            IDecorable instance)
        {
            return GetDecoration(node, instance, InsideTryCatchHandlerKey, false);
        }

        public static void SetErrorSeverityScope(
            this SqlFunctionExpr node,
            IDecorable instance,
            TSqlErrorSeverityScope scope)
        {
            // The scope enum is stored as its int value.
            node.SetDecoration(instance, ErrorSeverityScopeKey, (int)scope);
        }

        public static TSqlErrorSeverityScope GetErrorSeverityScope(
            this SqlFunctionExpr node,
            IDecorable instance)
        {
            // The fallback is 0, so an unmarked function call reads as whichever
            // TSqlErrorSeverityScope member has the value 0.
            return (TSqlErrorSeverityScope)GetDecoration(node, instance, ErrorSeverityScopeKey, 0);
        }

        public static void SetNullSafeEquality(
            this SqlComparisonOperation node,
            IDecorable instance)
        {
            // Marks a comparison for null-safe equality; the reader returns false for unmarked
            // comparisons.
            node.SetDecoration(instance, NullSafeEqualityKey, true);
        }

        public static bool IsNullSafeEquality(
            this SqlComparisonOperation node,
            IDecorable instance)
        {
            return GetDecoration(node, instance, NullSafeEqualityKey, false);
        }

        public static void SetDateformatSession(
            this SqlExpr node,
            IDecorable instance,
            TSqlDateformatSession session)
        {
            // The session enum is stored as int; the reader casts it back.
            node.SetDecoration(instance, DateformatSessionKey, (int)session);
        }

        public static TSqlDateformatSession GetDateformatSession(
            this SqlExpr node,
            IDecorable instance)
        {
            // As with the error severity scope, an unmarked expression reads as the enum member
            // whose value is 0.
            return (TSqlDateformatSession)GetDecoration(node, instance, DateformatSessionKey, 0);
        }

        public static void SetDateformatSessionTracked(
            this ICompound root,
            IDecorable instance)
        {
            // Set on a root node, separate from the per-expression session value, so a pass can
            // tell whether dateformat tracking ran at all.
            root.SetDecoration(instance, DateformatSessionTrackedKey, true);
        }

        public static bool IsDateformatSessionTracked(
            this ICompound root,
            IDecorable instance)
        {
            // False until SetDateformatSessionTracked has run on this root.
            return GetDecoration(root, instance, DateformatSessionTrackedKey, false);
        }

        public static void SetQuotedIdentifierOffString(
            this TSqlSingleNameExpr node,
            IDecorable instance)
        {
            // Flags a single-name expression as a string under the quoted-identifier-off option;
            // unmarked names read false.
            node.SetDecoration(instance, QuotedIdentifierOffStringKey, true);
        }

        public static bool IsQuotedIdentifierOffString(
            this TSqlSingleNameExpr node,
            IDecorable instance)
        {
            return GetDecoration(node, instance, QuotedIdentifierOffStringKey, false);
        }

        public static void SetConcatNullYieldsNullOffPlus(
            this SqlPlus node,
            IDecorable instance)
        {
            // Flags a plus operation under the concat-null-yields-null-off option; the reader
            // returns false otherwise.
            node.SetDecoration(instance, ConcatNullYieldsNullOffPlusKey, true);
        }

        public static bool IsConcatNullYieldsNullOffPlus(
            this SqlPlus node,
            IDecorable instance)
        {
            return GetDecoration(node, instance, ConcatNullYieldsNullOffPlusKey, false);
        }

        public static void SetArithabortAnsiWarningsOffDiv(
            this SqlDiv node,
            IDecorable instance)
        {
            // Flags a division under the arithabort and ansi-warnings off options; it uses a
            // different key from the integer-division mark below.
            node.SetDecoration(instance, ArithabortAnsiWarningsOffDivKey, true);
        }

        public static bool IsArithabortAnsiWarningsOffDiv(
            this SqlDiv node,
            IDecorable instance)
        {
            return GetDecoration(node, instance, ArithabortAnsiWarningsOffDivKey, false);
        }

        public static void SetTableFunctionIntegerDivision(
            this SqlDiv node,
            IDecorable instance,
            bool isIntegerDivision)
        {
            // Unlike most flags here, both true and false are stored, because the reader must tell
            // a recorded false from no record.
            node.SetDecoration(instance, TableFunctionIntegerDivisionKey, isIntegerDivision);
        }

        public static bool? GetTableFunctionIntegerDivision(
            this SqlDiv node,
            IDecorable instance)
        {
            // Reads the store directly with TryGetValue instead of using a fallback, and the is {
            // } pattern skips a missing store; for example, after
            // SetTableFunctionIntegerDivision(false) this returns false, while on an untouched
            // node it returns null.
            if (instance.GetDecoration<bool>(TableFunctionIntegerDivisionKey)
                is { } decoration && decoration.TryGetValue(node, out var value))
            {
                return value;
            }

            return null;
        }

        public static void SetTableFunctionSourceType(
            this SqlExpr node,
            IDecorable instance,
            SqlType? type)
        {
            // A null type is saved as -1, so a recorded unknown type differs from a node that was
            // never recorded.
            node.SetDecoration(instance, TableFunctionSourceTypeKey, type is { } value ? (int)value : -1);
        }

        public static bool TryGetTableFunctionSourceType(
            this SqlExpr node,
            IDecorable instance,
            out SqlType? type)
        {
            // Assigned first so the out value is set on every return path, including the early
            // false return.
            type = null;

            // No store, or no entry for this node, means nothing was recorded, so the method
            // returns false with type null.
            if (instance.GetDecoration<int>(TableFunctionSourceTypeKey)
                is not { } decoration || !decoration.TryGetValue(node, out var value))
            {
                return false;
            }

            // The -1 sentinel maps back to a null type while still returning true; for example,
            // SetTableFunctionSourceType(null) later yields true with type null, and an untouched
            // node yields false.
            if (value != -1)
            {
                type = (SqlType)value;
            }

            return true;
        }

        public static void SetTableFunctionScopePath(
            this SqlExpr node,
            IDecorable instance,
            string? path)
        {
            // Null may be stored, and it reads back the same as a node that was never set.
            node.SetDecoration(instance, TableFunctionScopePathKey, path);
        }

        public static string? GetTableFunctionScopePath(
            this SqlExpr node,
            IDecorable instance)
        {
            // Both a stored null and a missing entry return null, so this reader cannot tell them
            // apart.
            return node.GetDecoration(instance, TableFunctionScopePathKey, (string?)null);
        }

        public static void SetOutputCursorParameterNames(
            this ISqlStatement node,
            List<OutputCursorParameter> cursorNames,
            IDecorable instance)
        {
            // The setter and the getter GetOutputCursorNames share OutputCursorNamesKey even
            // though their names differ.
            instance.GetDecoration<List<OutputCursorParameter>>(OutputCursorNamesKey).Save(node, cursorNames);
        }
        public static List<OutputCursorParameter> GetOutputCursorNames(
            this ISqlStatement node,
            IDecorable instance)
        {
            // As with the clustering columns, each call builds a new empty list as the fallback,
            // so the result is never null.
            return GetDecoration(node, instance, OutputCursorNamesKey, new List<OutputCursorParameter>());
        }

        public static void SetCursorVariablesUsedAsOutputParameters(
            this TSqlRoutineBody node,
            IDictionary<string, List<TSqlExecuteBody>> cursorVariables,
            IDecorable instance)
        {
            // Stores the caller's dictionary as given, so lookups on it use whatever key comparer
            // that dictionary was built with.
            node.SetDecoration(instance, OutputCursorVariablesKey, cursorVariables);
        }

        public static IDictionary<string, List<TSqlExecuteBody>> GetCursorVariablesUsedAsOutputParameters(
            this TSqlRoutineBody node,
            IDecorable instance)
        {
            // The fallback dictionary compares variable names with OrdinalIgnoreCase, so on a
            // routine body with nothing stored, lookups ignore case.
            return GetDecoration<IDictionary<string, List<TSqlExecuteBody>>>(node, instance, OutputCursorVariablesKey, new Dictionary<string, List<TSqlExecuteBody>>(System.StringComparer.OrdinalIgnoreCase));
        }

        public static void SetComputedColumnType(this SqlExpr node, SqlDataType type, IDecorable instance)
        {
            instance.GetDecoration<SqlDataType>(ComputedColumnType).Save(node, type);
        }

        public static SqlDataType GetComputedColumnType(this SqlExpr node, IDecorable instance)
        {
            // Returns null when no computed column type was recorded for the expression.
            return GetDecoration<SqlDataType>(node, instance, ComputedColumnType, null);
        }

        public static void SetAlterAddUnsupportedComputedColumnReason(
            this SqlTableElement node,
            UnsupportedComputedColumnReason reason,
            IDecorable instance)
        {
            // The reason enum is stored as int? so that absence can come back as null.
            node.SetDecoration<int?>(instance, AlterAddUnsupportedComputedColumnReasonKey, (int)reason);
        }

        public static UnsupportedComputedColumnReason? GetAlterAddUnsupportedComputedColumnReason(
            this SqlTableElement node,
            IDecorable instance)
        {
            // A stored int is cast back to the reason enum; a missing entry gives null instead of
            // the enum member with value 0.
            return node.GetDecoration(instance, AlterAddUnsupportedComputedColumnReasonKey, default(int?))
                is { } reason
                    ? (UnsupportedComputedColumnReason)reason
                    : null;
        }

        public static void SetShouldMoveTopToLimit(this TSqlSelectBody node, IDecorable instance)
        {
            // Marks a select whose TOP is to become a LIMIT; the getter reads false for unmarked
            // selects.
            instance.GetDecoration<bool>(ShouldMoveTopToLimit).Save(node, true);
        }
        public static bool GetShouldMoveTopToLimit(this TSqlSelectBody node, IDecorable instance)
        {
            return GetDecoration(node, instance, ShouldMoveTopToLimit, false);
        }

        public static void SetShouldMoveNonConstantTopToQualify(
            this TSqlSelectBody node,
            IDecorable instance)
        {
            // A separate mark from the LIMIT one, for a TOP whose count is not a constant; both
            // marks can be read on the same node.
            node.SetDecoration(instance, ShouldMoveNonConstantTopToQualify, true);
        }

        public static bool GetShouldMoveNonConstantTopToQualify(
            this TSqlSelectBody node,
            IDecorable instance)
        {
            return GetDecoration(node, instance, ShouldMoveNonConstantTopToQualify, false);
        }

        public static void SetRowcountLimit(
            this TSqlSelectBody node,
            SqlExpr limit,
            IDecorable instance)
        {
            // Select bodies and set operations share RowcountLimitKey; entries are told apart only
            // by the node they are saved under.
            instance.GetDecoration<SqlExpr>(RowcountLimitKey).Save(node, limit);
        }
        public static SqlExpr GetRowcountLimit(this TSqlSelectBody node, IDecorable instance)
        {
            // Returns null when no rowcount limit was recorded for this select.
            return GetDecoration(node, instance, RowcountLimitKey, default(SqlExpr));
        }

        public static void SetRowcountSnapshotVariable(
            this TSqlSimpleSetStatement node,
            string name,
            IDecorable instance)
        {
            // Records a variable name on a SET statement; the getter returns null when none was
            // stored.
            node.SetDecoration(instance, RowcountSnapshotVariableKey, name);
        }

        public static string GetRowcountSnapshotVariable(
            this TSqlSimpleSetStatement node,
            IDecorable instance)
        {
            return GetDecoration(node, instance, RowcountSnapshotVariableKey, default(string));
        }

        public static void SetRowcountRowCounter(
            this ICompound node,
            string name,
            IDecorable instance)
        {
            // Any ICompound can carry a row-counter name, so the mark is not tied to a single
            // statement kind.
            node.SetDecoration(instance, RowcountRowCounterKey, name);
        }

        public static string GetRowcountRowCounter(
            this ICompound node,
            IDecorable instance)
        {
            // Null means no row-counter name was recorded for this node.
            return GetDecoration(node, instance, RowcountRowCounterKey, default(string));
        }

        public static void SetRowcountLimit(
            this SqlSetOperation node,
            SqlExpr limit,
            IDecorable instance)
        {
            // Uses the same key as the select-body overload, so a limit recorded on a set
            // operation is read back only through that set operation node.
            node.SetDecoration(instance, RowcountLimitKey, limit);
        }
        public static SqlExpr GetRowcountLimit(this SqlSetOperation node, IDecorable instance)
        {
            // Null when no limit was stored for the set operation.
            return GetDecoration(node, instance, RowcountLimitKey, default(SqlExpr));
        }

        public static void SetDmlTopKeyColumns(
            this TSqlDelete node,
            IDecorable instance,
            List<string> keyColumns)
        {
            // DELETE and UPDATE nodes share DmlTopKeyColumnsKey, each entry kept under its own
            // node.
            instance.GetDecoration<List<string>>(DmlTopKeyColumnsKey).Save(node, keyColumns);
        }

        public static List<string> GetDmlTopKeyColumns(
            this TSqlDelete node,
            IDecorable instance)
        {
            // Unlike the clustering-column reader, the fallback here is null, so callers must
            // check for null before using the list.
            return GetDecoration(node, instance, DmlTopKeyColumnsKey, default(List<string>));
        }

        public static void SetDmlTopKeyColumns(
            this TSqlUpdateStatement node,
            IDecorable instance,
            List<string> keyColumns)
        {
            // Same key and storage as the DELETE overload, applied to an UPDATE node.
            instance.GetDecoration<List<string>>(DmlTopKeyColumnsKey).Save(node, keyColumns);
        }

        public static List<string> GetDmlTopKeyColumns(
            this TSqlUpdateStatement node,
            IDecorable instance)
        {
            // Also returns null when nothing was recorded for the UPDATE.
            return GetDecoration(node, instance, DmlTopKeyColumnsKey, default(List<string>));
        }

        public static void SetDmlTopRowIdentityInferred(
            this TSqlDelete node,
            IDecorable instance)
        {
            // Only true is saved; the getter returns false for a DELETE that was never marked.
            instance.GetDecoration<bool>(DmlTopRowIdentityInferredKey).Save(node, true);
        }

        public static bool GetDmlTopRowIdentityInferred(
            this TSqlDelete node,
            IDecorable instance)
        {
            return GetDecoration(node, instance, DmlTopRowIdentityInferredKey, false);
        }

        public static void SetDmlTopRowIdentityInferred(
            this TSqlUpdateStatement node,
            IDecorable instance)
        {
            // Same flag and key as the DELETE overload, kept per UPDATE node.
            instance.GetDecoration<bool>(DmlTopRowIdentityInferredKey).Save(node, true);
        }

        public static bool GetDmlTopRowIdentityInferred(
            this TSqlUpdateStatement node,
            IDecorable instance)
        {
            return GetDecoration(node, instance, DmlTopRowIdentityInferredKey, false);
        }

        public static void SetDmlOutputUnitAdmitsCapture(
            this SqlDataManipulationLanguage node,
            IDecorable instance)
        {
            node.SetDecoration(instance, DmlOutputUnitAdmitsCaptureKey, true);
        }

        public static bool GetDmlOutputUnitAdmitsCapture(
            this SqlDataManipulationLanguage node,
            IDecorable instance)
        {
            // An unmarked DML node reads as false through the fallback.
            return node.GetDecoration(instance, DmlOutputUnitAdmitsCaptureKey, false);
        }

        public static void SetDmlOutputUnitCaptureSensitive(
            this Compound unit,
            IDecorable instance,
            bool sensitive)
        {
            // Stored as bool? so the reader can return null for a unit that was never classified,
            // distinct from a recorded false.
            unit.SetDecoration<bool?>(instance, DmlOutputUnitCaptureSensitiveKey, sensitive);
        }

        public static bool? GetDmlOutputUnitCaptureSensitive(
            this Compound unit,
            IDecorable instance)
        {
            // Three outcomes: true, false, or null when no value was set for this unit.
            return unit.GetDecoration(instance, DmlOutputUnitCaptureSensitiveKey, default(bool?));
        }

        public static void SetDmlOutputSourceProfile(
            this TSqlUpdateStatement node,
            IDecorable instance,
            DmlOutputSourceProfile facts)
        {
            // The profile is saved as given under the UPDATE node.
            node.SetDecoration(instance, DmlOutputSourceProfileKey, facts);
        }

        public static DmlOutputSourceProfile GetDmlOutputSourceProfile(
            this TSqlUpdateStatement node,
            IDecorable instance)
        {
            // Returns the type's default value when no profile was recorded.
            return node.GetDecoration(instance, DmlOutputSourceProfileKey, default(DmlOutputSourceProfile));
        }

        public static void SetDmlOutputKeyColumns(
            this TSqlUpdateStatement node,
            IDecorable instance,
            List<string> keyColumns,
            List<string> nullableKeyColumns)
        {
            // Both key lists are written in one call under separate keys, so a single call records
            // the full and the nullable key columns together.
            node.SetDecoration(instance, DmlOutputKeyColumnsKey, keyColumns);
            node.SetDecoration(instance, DmlOutputNullableKeyColumnsKey, nullableKeyColumns);
        }
    }
}

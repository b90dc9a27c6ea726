/*
 * Builds T-SQL syntax tree nodes for generated-always column data and values, ALTER TABLE actions,
 * BACKUP DATABASE, bitwise XOR and IS expressions, and BULK INSERT with its options. Each public
 * method takes the node's variable parts and creates the fixed keyword, operator and punctuator
 * tokens itself. It then hands everything in source order to an internal Create method that only
 * calls the node's constructor. Before that hand-off, optional arguments are normalised: null
 * sequences become empty sequences, and nullable nodes are wrapped with Option.New. Nullable bool
 * flags choose between a token and an empty Option, and a null flag falls back to a per-flag
 * default field on the class. ANSI keywords come from SqlEmit.Instance, T-SQL keywords and
 * operators come from this class's Instance, and the one comments argument is passed to every
 * token built in a call.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlEmit : Emit
    {

/// <summary>
/// Internal factory with no public wrapper in this file: the caller supplies every token, including
/// the three keyword objects, so nothing is defaulted and the arguments reach the constructor
/// unchanged and in the same order.
/// </summary>
[ExcludeFromCodeCoverage]
        internal TSqlGeneratedAlwaysColumnData CreateGeneratedAlwaysColumnData(SqlName columnName, SqlDataType dataType, SqlKeyword generated, SqlKeyword always, SqlKeyword aas, TSqlGeneratedAlwaysKindKeyword generatedAlwaysAssKeyword, SqlStartEndKeyword startEndKeyword)
        {
            return new TSqlGeneratedAlwaysColumnData(columnName, dataType, generated, always, aas, generatedAlwaysAssKeyword, startEndKeyword);
        }
/// <summary>
/// Always emits a DEFAULT keyword before the constant expression, while WITH and VALUES are each
/// optional. A null flag defers to generatedAlwaysColumnValuesWithDefaultValue or
/// generatedAlwaysColumnValuesValuesDefaultValue, and an explicit true or false overrides that
/// default. For example, with: true and values: false yields DEFAULT, the expression, WITH, and an
/// empty Option in the VALUES slot.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlGeneratedAlwaysColumnValues GeneratedAlwaysColumnValues(SqlExpr constantExpression, bool? with = default, bool? values = default, Comments comments = default)
        {
            // Each ternary produces either a keyword or an empty Option, which fills the matching
            // Option<SqlKeyword> slot of CreateGeneratedAlwaysColumnValues.
            return CreateGeneratedAlwaysColumnValues(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments), constantExpression, (with is null ? generatedAlwaysColumnValuesWithDefaultValue : with.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments) : Option<SqlKeyword>.Empty, (values is null ? generatedAlwaysColumnValuesValuesDefaultValue : values.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments) : Option<SqlKeyword>.Empty);
        }
/// <summary>
/// Arguments are forwarded in source order: DEFAULT, the expression, then the optional WITH and
/// VALUES.
/// </summary>
[ExcludeFromCodeCoverage]
        internal TSqlGeneratedAlwaysColumnValues CreateGeneratedAlwaysColumnValues(SqlKeyword @default, SqlExpr constantExpression, Option<SqlKeyword> @with, Option<SqlKeyword> values)
        {
            return new TSqlGeneratedAlwaysColumnValues(@default, constantExpression, @with, values);
        }
/// <summary>
/// A null names argument becomes Sequence&lt;SqlName, SqlComma&gt;.Empty, so CreateNameSequence
/// does not receive null from this path.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlNameSequence NameSequence(Sequence<SqlName, SqlComma> names = null)
        {
            return CreateNameSequence(names is null ? Sequence<SqlName, SqlComma>.Empty : names);
        }
[ExcludeFromCodeCoverage]
        internal TSqlNameSequence CreateNameSequence(Sequence<SqlName, SqlComma> names)
        {
            // An empty sequence takes the constructor overload that receives a location by
            // reference, here a default LocationInfo; a non-empty sequence uses the one-argument
            // overload.
            if (names.IsEmpty && names.IsEmpty)
            {
                // Held in a local because the overload takes it by ref, and a ref argument must be
                // a variable.
                LocationInfo location = default;
                return new TSqlNameSequence(names, ref location);
            }
            return new TSqlNameSequence(names);
        }
/// <summary>
/// Builds PARTITION followed by the partition number expression, which is stored as given with no
/// range check here.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlPartitionAlterTableClause PartitionAlterTableClause(SqlExpr partitionNumber, Comments comments = default)
        {
            return CreatePartitionAlterTableClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments), partitionNumber);
        }
[ExcludeFromCodeCoverage]
        internal TSqlPartitionAlterTableClause CreatePartitionAlterTableClause(SqlKeyword partition, SqlExpr partitionNumber)
        {
            return new TSqlPartitionAlterTableClause(partition, partitionNumber);
        }
/// <summary>
/// Both the partition and the WITH index option default to null and are wrapped with Option.New.
/// REBUILD comes from the T-SQL keyword set via Instance, not from SqlEmit.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlRebuildAlterCompound RebuildAlterCompound(TSqlIndexPartition partition = null, TSqlWithIndexOption @with = null, Comments comments = default)
        {
            return CreateRebuildAlterCompound(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Rebuild, comments), Option.New(partition), Option.New(@with));
        }
[ExcludeFromCodeCoverage]
        internal TSqlRebuildAlterCompound CreateRebuildAlterCompound(TSqlKeyword rebuild, Option<TSqlIndexPartition> partition, Option<TSqlWithIndexOption> @with)
        {
            return new TSqlRebuildAlterCompound(rebuild, partition, @with);
        }
/// <summary>
/// With no argument, this method substitutes Instance.RebuildAlterCompound(), which is built with
/// no partition or WITH option. Because this method has no comments parameter, that default
/// compound's REBUILD keyword is built with default comments.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlRebuildAlterTableAction RebuildAlterTableAction(TSqlRebuildAlterCompound rebuildAlterAction = null)
        {
            return CreateRebuildAlterTableAction(rebuildAlterAction ?? Instance.RebuildAlterCompound());
        }
[ExcludeFromCodeCoverage]
        internal TSqlRebuildAlterTableAction CreateRebuildAlterTableAction(TSqlRebuildAlterCompound rebuildAlterAction)
        {
            return new TSqlRebuildAlterTableAction(rebuildAlterAction);
        }
/// <summary>
/// Wraps the table option in SET ( ... ), and the same comments value goes to SET and to both
/// parentheses.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlSetAlterTableAction SetAlterTableAction(TSqlTableOption alterOption, Comments comments = default)
        {
            return CreateSetAlterTableAction(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), alterOption, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
[ExcludeFromCodeCoverage]
        internal TSqlSetAlterTableAction CreateSetAlterTableAction(SqlKeyword @set, SqlPunctuator lpar, TSqlTableOption alterOption, SqlPunctuator rpar)
        {
            return new TSqlSetAlterTableAction(@set, lpar, alterOption, rpar);
        }
/// <summary>
/// Tokens are ordered SWITCH, optional source partition, TO, target name, optional target partition
/// and optional low-priority wait, matching the parameter order of CreateSwitchAlterTableAction.
/// The source partition sits between SWITCH and TO even though it is the second parameter here.
/// SWITCH is a T-SQL keyword from Instance, while TO is an ANSI keyword from SqlEmit.Instance.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlSwitchAlterTableAction SwitchAlterTableAction(SqlName targetName, TSqlPartitionAlterTableClause sourcePartitionClause = null, TSqlPartitionAlterTableClause targetPartitionClause = null, TSqlWithLowPriorityLockWait withLowPriority = null, Comments comments = default)
        {
            return CreateSwitchAlterTableAction(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Switch, comments), Option.New(sourcePartitionClause), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments), targetName, Option.New(targetPartitionClause), Option.New(withLowPriority));
        }
[ExcludeFromCodeCoverage]
        internal TSqlSwitchAlterTableAction CreateSwitchAlterTableAction(TSqlKeyword @switch, Option<TSqlPartitionAlterTableClause> sourcePartitionClause, SqlKeyword to, SqlName targetName, Option<TSqlPartitionAlterTableClause> targetPartitionClause, Option<TSqlWithLowPriorityLockWait> withLowPriority)
        {
            return new TSqlSwitchAlterTableAction(@switch, sourcePartitionClause, to, targetName, targetPartitionClause, withLowPriority);
        }
/// <summary>
/// Produces LOCK_ESCALATION = method: the T-SQL keyword, the ANSI equals operator, then the
/// caller's method keyword. That keyword is stored as given and is not passed the comments.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlTableOptionLockEscalation TableOptionLockEscalation(TSqlLockEscalationMethodKeyword lockEscalationMethodKeyword, Comments comments = default)
        {
            return CreateTableOptionLockEscalation(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Lock_Escalation, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equals, comments), lockEscalationMethodKeyword);
        }
[ExcludeFromCodeCoverage]
        internal TSqlTableOptionLockEscalation CreateTableOptionLockEscalation(TSqlKeyword lock_Escalation, SqlOperator equals, TSqlLockEscalationMethodKeyword lockEscalationMethodKeyword)
        {
            return new TSqlTableOptionLockEscalation(lock_Escalation, equals, lockEscalationMethodKeyword);
        }
/// <summary>
/// Builds WAIT_AT_LOW_PRIORITY ( maxDuration , abortAfterWait ) with both inner parts required. The
/// separating comma is created here rather than taken from a sequence.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlWaitAtLowPriority WaitAtLowPriority(TSqlMaxDurationOption maxDuration, SqlNameExprValue abortAfterWait, Comments comments = default)
        {
            return CreateWaitAtLowPriority(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Wait_At_Low_Priority, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), maxDuration, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), abortAfterWait, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
[ExcludeFromCodeCoverage]
        internal TSqlWaitAtLowPriority CreateWaitAtLowPriority(TSqlKeyword wait_At_Low_Priority, SqlPunctuator lpar, TSqlMaxDurationOption maxDuration, SqlPunctuator comma, SqlNameExprValue abortAfterWait, SqlPunctuator rpar)
        {
            return new TSqlWaitAtLowPriority(wait_At_Low_Priority, lpar, maxDuration, comma, abortAfterWait, rpar);
        }
/// <summary>
/// Prefixes the caller's CHECK or NOCHECK keyword object with WITH, using that keyword as it is.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlWithCheckNoCheck WithCheckNoCheck(TSqlCheckNoCheckKeyword checkNoCheck, Comments comments = default)
        {
            return CreateWithCheckNoCheck(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), checkNoCheck);
        }
[ExcludeFromCodeCoverage]
        internal TSqlWithCheckNoCheck CreateWithCheckNoCheck(SqlKeyword @with, TSqlCheckNoCheckKeyword checkNoCheck)
        {
            return new TSqlWithCheckNoCheck(@with, checkNoCheck);
        }
/// <summary>
/// Fills the optional last part of SwitchAlterTableAction by wrapping an already built
/// WaitAtLowPriority in WITH ( ... ).
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlWithLowPriorityLockWait WithLowPriorityLockWait(TSqlWaitAtLowPriority waitAtLowPriority, Comments comments = default)
        {
            return CreateWithLowPriorityLockWait(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), waitAtLowPriority, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
[ExcludeFromCodeCoverage]
        internal TSqlWithLowPriorityLockWait CreateWithLowPriorityLockWait(SqlKeyword @with, SqlPunctuator lpar, TSqlWaitAtLowPriority waitAtLowPriority, SqlPunctuator rpar)
        {
            return new TSqlWithLowPriorityLockWait(@with, lpar, waitAtLowPriority, rpar);
        }
/// <summary>
/// Builds WITH ( TRACK_COLUMNS_UPDATED = ON or OFF ). Unlike most inputs, onOff is not stored
/// directly: SqlEmit.Instance.OnOffKeyword turns it into a SqlOnOffKeyword with the same comments.
/// That is why CreateWithTrackColumnsClause takes a SqlOnOffKeyword rather than an OnOffKeyword.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlWithTrackColumnsClause WithTrackColumnsClause(OnOffKeyword onOff, Comments comments = default)
        {
            return CreateWithTrackColumnsClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Track_Columns_Updated, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equals, comments), SqlEmit.Instance.OnOffKeyword(onOff, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
[ExcludeFromCodeCoverage]
        internal TSqlWithTrackColumnsClause CreateWithTrackColumnsClause(SqlKeyword @with, SqlPunctuator lpar, TSqlKeyword track_Columns_Updated, SqlOperator equals, SqlOnOffKeyword onOff, SqlPunctuator rpar)
        {
            return new TSqlWithTrackColumnsClause(@with, lpar, track_Columns_Updated, equals, onOff, rpar);
        }
/// <summary>
/// Takes no node arguments, and both WITH and VALUES are always created.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlWithValues WithValues(Comments comments = default)
        {
            return CreateWithValues(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments));
        }
[ExcludeFromCodeCoverage]
        internal TSqlWithValues CreateWithValues(SqlKeyword @with, SqlKeyword values)
        {
            return new TSqlWithValues(@with, values);
        }
/// <summary>
/// Only the database keyword and name are required. READ_WRITE_FILEGROUPS and the comma after it
/// are separate flags with separate default fields, so either can be emitted without the other. For
/// example, read_Write_Filegroups: true and comma: false gives the keyword with no comma, whatever
/// the file group list holds. Null sequences become empty sequences, and nullable nodes go through
/// Option.New.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlBackupDatabase BackupDatabase(TSqlDatabaseLogKeyword database, SqlName databaseName, bool? read_Write_Filegroups = default, bool? comma = default, Sequence<TSqlFileOrFilegroups, SqlComma> fileOrFilegroups = null, TSqlToBackupDevice toBackupDevice = null, Sequence<TSqlMirrorToClause, SqlComma> mirrorToClause = null, TSqlBackupWithClause backupWithClause = null, Comments comments = default)
        {
            return CreateBackupDatabase(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Backup, comments), database, databaseName, (read_Write_Filegroups is null ? backupDatabaseRead_Write_FilegroupsDefaultValue : read_Write_Filegroups.Value) ? Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Read_Write_Filegroups, comments) : Option<TSqlKeyword>.Empty, (comma is null ? backupDatabaseCommaDefaultValue : comma.Value) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty, fileOrFilegroups is null ? Sequence<TSqlFileOrFilegroups, SqlComma>.Empty : fileOrFilegroups, Option.New(toBackupDevice), mirrorToClause is null ? Sequence<TSqlMirrorToClause, SqlComma>.Empty : mirrorToClause, Option.New(backupWithClause));
        }
[ExcludeFromCodeCoverage]
        internal TSqlBackupDatabase CreateBackupDatabase(SqlKeyword backup, TSqlDatabaseLogKeyword database, SqlName databaseName, Option<TSqlKeyword> read_Write_Filegroups, Option<SqlPunctuator> comma, Sequence<TSqlFileOrFilegroups, SqlComma> fileOrFilegroups, Option<TSqlToBackupDevice> toBackupDevice, Sequence<TSqlMirrorToClause, SqlComma> mirrorToClause, Option<TSqlBackupWithClause> backupWithClause)
        {
            return new TSqlBackupDatabase(backup, database, databaseName, read_Write_Filegroups, comma, fileOrFilegroups, toBackupDevice, mirrorToClause, backupWithClause);
        }
/// <summary>
/// Takes a choice between a TSqlWithRestoreOption and a TSqlWithDifferential. No tokens are built
/// and no comments are accepted, so the choice is stored unchanged.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlBackupWithClause BackupWithClause(Choice<TSqlWithRestoreOption, TSqlWithDifferential> withBackupOption)
        {
            return CreateBackupWithClause(withBackupOption);
        }
[ExcludeFromCodeCoverage]
        internal TSqlBackupWithClause CreateBackupWithClause(Choice<TSqlWithRestoreOption, TSqlWithDifferential> withBackupOption)
        {
            return new TSqlBackupWithClause(withBackupOption);
        }
/// <summary>
/// A null device falls back to Instance.ToBackupDevice(), a TO keyword with an empty device list.
/// The comments reach MIRROR but not that default TO.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlMirrorToClause MirrorToClause(TSqlToBackupDevice toBackupDevice = null, Comments comments = default)
        {
            return CreateMirrorToClause(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Mirror, comments), toBackupDevice ?? Instance.ToBackupDevice());
        }
[ExcludeFromCodeCoverage]
        internal TSqlMirrorToClause CreateMirrorToClause(TSqlKeyword mirror, TSqlToBackupDevice toBackupDevice)
        {
            return new TSqlMirrorToClause(mirror, toBackupDevice);
        }
/// <summary>
/// The TO keyword is always emitted, even when the device list is null and is replaced by an empty
/// sequence.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlToBackupDevice ToBackupDevice(Sequence<SqlExpr, SqlComma> backupDevice = null, Comments comments = default)
        {
            return CreateToBackupDevice(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments), backupDevice is null ? Sequence<SqlExpr, SqlComma>.Empty : backupDevice);
        }
[ExcludeFromCodeCoverage]
        internal TSqlToBackupDevice CreateToBackupDevice(SqlKeyword to, Sequence<SqlExpr, SqlComma> backupDevice)
        {
            return new TSqlToBackupDevice(to, backupDevice);
        }
/// <summary>
/// Fixed two-token node WITH DIFFERENTIAL, one of the two alternatives that BackupWithClause
/// accepts.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlWithDifferential WithDifferential(Comments comments = default)
        {
            return CreateWithDifferential(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Differential, comments));
        }
[ExcludeFromCodeCoverage]
        internal TSqlWithDifferential CreateWithDifferential(SqlKeyword @with, TSqlKeyword differential)
        {
            return new TSqlWithDifferential(@with, differential);
        }
/// <summary>
/// Operands keep their order: left, the T-SQL XOR operator, then right. The comments are passed
/// only to the operator token.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlBitwiseExclusiveOr BitwiseExclusiveOr(SqlExpr left, SqlExpr right, Comments comments = default)
        {
            return CreateBitwiseExclusiveOr(left, Instance.Operator(Miberia.Transact.Sql.Ast.Operator.BitwiseExclusiveOr, comments), right);
        }
[ExcludeFromCodeCoverage]
        internal TSqlBitwiseExclusiveOr CreateBitwiseExclusiveOr(SqlExpr left, TSqlOperator bitwiseExclusiveOr, SqlExpr right)
        {
            return new TSqlBitwiseExclusiveOr(left, bitwiseExclusiveOr, right);
        }
/// <summary>
/// Token order in the node is left, IS, optional NOT, then right. A null not defers to
/// isNotDefaultValue. For example, not: true gives left IS NOT right, and not: false leaves the NOT
/// slot empty.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlIs Is(SqlExpr left, SqlExpr right, bool? not = default, Comments comments = default)
        {
            return CreateIs(left, Instance.Operator(Miberia.Transact.Sql.Ast.Operator.Is, comments), (not is null ? isNotDefaultValue : not.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments) : Option<SqlKeyword>.Empty, right);
        }
[ExcludeFromCodeCoverage]
        internal TSqlIs CreateIs(SqlExpr left, TSqlOperator @is, Option<SqlKeyword> @not, SqlExpr right)
        {
            return new TSqlIs(left, @is, @not, right);
        }
/// <summary>
/// Builds BULK INSERT objectName FROM dataFile with an optional WITH block. BULK is a T-SQL
/// keyword, INSERT and FROM are ANSI keywords, and the data file must be a literal expression.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlBulkInsert BulkInsert(SqlName objectName, SqlLiteralExpr dataFile, TSqlBulkWith @with = null, Comments comments = default)
        {
            return CreateBulkInsert(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Bulk, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Insert, comments), objectName, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments), dataFile, Option.New(@with));
        }
[ExcludeFromCodeCoverage]
        internal TSqlBulkInsert CreateBulkInsert(TSqlKeyword bulk, SqlKeyword insert, SqlName objectName, SqlKeyword from, SqlLiteralExpr dataFile, Option<TSqlBulkWith> with)
        {
            return new TSqlBulkInsert(bulk, insert, objectName, from, dataFile, with);
        }
/// <summary>
/// A null option list becomes empty, so the result still holds WITH and both parentheses around no
/// options.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlBulkWith BulkWith(Sequence<TSqlBulkOption, SqlComma> options = null, Comments comments = default)
        {
            return CreateBulkWith(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), options is null ? Sequence<TSqlBulkOption, SqlComma>.Empty : options, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
[ExcludeFromCodeCoverage]
        internal TSqlBulkWith CreateBulkWith(SqlKeyword @with, SqlPunctuator lpar, Sequence<TSqlBulkOption, SqlComma> options, SqlPunctuator rpar)
        {
            return new TSqlBulkWith(@with, lpar, options, rpar);
        }
/// <summary>
/// Wraps a name and expression value as a bulk option without adding any tokens.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlNameExprBulkOption NameExprBulkOption(SqlNameExprValue value)
        {
            return CreateNameExprBulkOption(value);
        }
[ExcludeFromCodeCoverage]
        internal TSqlNameExprBulkOption CreateNameExprBulkOption(SqlNameExprValue value)
        {
            return new TSqlNameExprBulkOption(value);
        }
/// <summary>
/// Builds ORDER ( column, ... ). As with BulkWith, a null column list becomes an empty sequence
/// inside the parentheses.
/// </summary>
[ExcludeFromCodeCoverage]
        public TSqlOrderBulkOption OrderBulkOption(Sequence<SqlColumnNameElement, SqlComma> options = null, Comments comments = default)
        {
            return CreateOrderBulkOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Order, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), options is null ? Sequence<SqlColumnNameElement, SqlComma>.Empty : options, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
[ExcludeFromCodeCoverage]
        internal TSqlOrderBulkOption CreateOrderBulkOption(SqlKeyword order, SqlPunctuator lpar, Sequence<SqlColumnNameElement, SqlComma> options, SqlPunctuator rpar)
        {
            return new TSqlOrderBulkOption(order, lpar, options, rpar);
        }

    }
}

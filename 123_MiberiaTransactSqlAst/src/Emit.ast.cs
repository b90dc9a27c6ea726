/*
 * Builds T-SQL syntax tree nodes for insertion targets, variable and scoped names, legacy and
 * negated comparisons, and the clauses of RESTORE statements. Each region pairs a public method
 * with an internal Create method. The public method creates the fixed keyword, operator and
 * punctuator tokens, attaches the caller's comments and wraps nullable arguments with Option.New
 * or swaps a null list for an empty Sequence. The Create method only hands the finished parts to
 * the node constructor. T-SQL tokens come from Instance and ANSI tokens from SqlEmit.Instance, and
 * where a bool? flag is null, a class-level default field decides whether an optional token is
 * emitted.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlEmit : Emit
    {

        #region InsertIntoValues
        /// <summary>
        /// Only the internal Create method exists in this region. The VALUES keyword and the
        /// comma-separated row list arrive already built and go straight into the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlInsertIntoValues CreateInsertIntoValues(SqlKeyword values, Sequence<SqlExpr, SqlComma> rowList) => new TSqlInsertIntoValues(values, rowList);
        #endregion InsertIntoValues

        #region InsertionTargetVariable
        /// <summary>
        /// Adds no tokens of its own: the expression naming the variable is forwarded unchanged to
        /// the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlInsertionTargetVariable InsertionTargetVariable(SqlExpr atNameExpr) => CreateInsertionTargetVariable(atNameExpr);
        [ExcludeFromCodeCoverage]
        internal TSqlInsertionTargetVariable CreateInsertionTargetVariable(SqlExpr atNameExpr) => new TSqlInsertionTargetVariable(atNameExpr);
        #endregion InsertionTargetVariable

        #region AtName
        /// <summary>
        /// A null dot falls back to atNameDotDefaultValue. If the resulting flag is true, a Dot
        /// operator carrying the comments is created; otherwise the dot slot is empty. rightName is
        /// wrapped with Option.New whatever the dot flag is, so the node can hold a right-hand name
        /// even when no dot is emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAtName AtName(SqlIdent name, bool? dot = null, SqlName rightName = null, Comments comments = null) => CreateAtName(name, (dot ?? atNameDotDefaultValue) ? SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Dot, comments) : Option<SqlOperator>.Empty, Option.New(rightName));
        /// <summary>
        /// Takes the dot and right name already wrapped, so presence is settled by the caller. The
        /// node stores the identifier, dot and right name in that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAtName CreateAtName(SqlIdent name, Option<SqlOperator> dot, Option<SqlName> rightName) => new TSqlAtName(name, dot, rightName);
        #endregion AtName

        #region AtDotSimpleName
        /// <summary>
        /// The Dot operator is created first and passed ahead of the identifier, matching their
        /// textual order, as in ".name".
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDotSimpleName DotSimpleName(SqlIdent name, Comments comments = null) => CreateDotSimpleName(SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Dot, comments), name);
        [ExcludeFromCodeCoverage]
        internal TSqlDotSimpleName CreateDotSimpleName(SqlOperator dot, SqlIdent name) => new TSqlDotSimpleName(dot, name);
        #endregion AtDotSimpleName

        #region AtSysName
        /// <summary>
        /// Same shape as DotSimpleName, but a DoubleColon operator leads the identifier, as in
        /// "::name".
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSysName SysName(SqlIdent name, Comments comments = null) => CreateSysName(SqlEmit.Instance.Operator(AnsiSql.AST.Operator.DoubleColon, comments), name);
        [ExcludeFromCodeCoverage]
        internal TSqlSysName CreateSysName(SqlOperator doubleColon, SqlIdent name) => new TSqlSysName(doubleColon, name);
        #endregion AtSysName

        #region LegacyNotGt
        /// <summary>
        /// Builds the two-token form of not-greater-than: a T-SQL NotSymbol operator followed by an
        /// ANSI GreaterThan operator. Both tokens receive the same comments object.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlLegacyNotGt LegacyNotGt(SqlExpr left, SqlExpr right, Comments comments = null) => CreateLegacyNotGt(left, Instance.Operator(Transact.Sql.Ast.Operator.NotSymbol, comments), SqlEmit.Instance.Operator(AnsiSql.AST.Operator.GreaterThan, comments), right);
        /// <summary>
        /// The two operator tokens stay separate nodes between the left and right operands rather
        /// than being merged into one token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlLegacyNotGt CreateLegacyNotGt(SqlExpr left, TSqlOperator notSymbol, SqlOperator greaterThan, SqlExpr right) => new TSqlLegacyNotGt(left, notSymbol, greaterThan, right);
        #endregion LegacyNotGt

        #region LegacyNotLt
        /// <summary>
        /// Mirror of LegacyNotGt, with LessThan from the ANSI operators as the second token after
        /// NotSymbol.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlLegacyNotLt LegacyNotLt(SqlExpr left, SqlExpr right, Comments comments = null) => CreateLegacyNotLt(left, Instance.Operator(Transact.Sql.Ast.Operator.NotSymbol, comments), SqlEmit.Instance.Operator(AnsiSql.AST.Operator.LessThan, comments), right);
        [ExcludeFromCodeCoverage]
        internal TSqlLegacyNotLt CreateLegacyNotLt(SqlExpr left, TSqlOperator notSymbol, SqlOperator lessThan, SqlExpr right) => new TSqlLegacyNotLt(left, notSymbol, lessThan, right);
        #endregion LegacyNotLt

        #region NotGreaterThan
        /// <summary>
        /// Unlike LegacyNotGt, a single T-SQL NotGreaterThan operator token sits between the two
        /// operands.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlNotGreaterThan NotGreaterThan(SqlExpr left, SqlExpr right, Comments comments = null) => CreateNotGreaterThan(left, Instance.Operator(Transact.Sql.Ast.Operator.NotGreaterThan, comments), right);
        [ExcludeFromCodeCoverage]
        internal TSqlNotGreaterThan CreateNotGreaterThan(SqlExpr left, TSqlOperator notGreaterThan, SqlExpr right) => new TSqlNotGreaterThan(left, notGreaterThan, right);
        #endregion NotGreaterThan

        #region NotLessThan
        /// <summary>
        /// Single-token counterpart of LegacyNotLt, using the T-SQL NotLessThan operator between
        /// the operands.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlNotLessThan NotLessThan(SqlExpr left, SqlExpr right, Comments comments = null) => CreateNotLessThan(left, Instance.Operator(Transact.Sql.Ast.Operator.NotLessThan, comments), right);
        [ExcludeFromCodeCoverage]
        internal TSqlNotLessThan CreateNotLessThan(SqlExpr left, TSqlOperator notLessThan, SqlExpr right) => new TSqlNotLessThan(left, notLessThan, right);
        #endregion NotLessThan

        #region ScopeResolution
        /// <summary>
        /// Joins two expressions with the ScopeResolution operator, which is taken from the T-SQL
        /// Instance rather than from SqlEmit.Instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlScopeResolution ScopeResolution(SqlExpr left, SqlExpr right, Comments comments = null) => CreateScopeResolution(left, Instance.Operator(Transact.Sql.Ast.Operator.ScopeResolution, comments), right);
        [ExcludeFromCodeCoverage]
        internal TSqlScopeResolution CreateScopeResolution(SqlExpr left, TSqlOperator scopeResolution, SqlExpr right) => new TSqlScopeResolution(left, scopeResolution, right);
        #endregion ScopeResolution

        #region FileFilegroupOption
        /// <summary>
        /// The Equal operator is always emitted and placed between the file or filegroup keyword
        /// and the expression, giving keyword = expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlFileFilegroupOption FileFilegroupOption(TSqlFileFilegroupKeyword fileFilegroup, SqlExpr expression, Comments comments = null) => CreateFileFilegroupOption(fileFilegroup, SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Equal, comments), expression); 
        [ExcludeFromCodeCoverage]
        internal TSqlFileFilegroupOption CreateFileFilegroupOption(TSqlFileFilegroupKeyword fileFilegroup, SqlOperator equal, SqlExpr expression) => new TSqlFileFilegroupOption(fileFilegroup, equal, expression); 

        #endregion  FileFilegroupOption
        #region FileOrFilegroups
        /// <summary>
        /// The caller decides, through the Choice value, between a bare restore option keyword and
        /// a full file/filegroup option. No tokens are added here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlFileOrFilegroups FileOrFilegroups(Choice<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption>  fileOrFileGroup) => CreateFileOrFilegroups(fileOrFileGroup); 
        [ExcludeFromCodeCoverage]
        internal TSqlFileOrFilegroups CreateFileOrFilegroups(Choice<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption>  fileOrFileGroup) => new TSqlFileOrFilegroups(fileOrFileGroup); 

        #endregion  FileOrFilegroups
        #region FilePasswordRestoreOption
        /// <summary>
        /// Equal is always emitted between the FILE or PASSWORD keyword and the value. The trailing
        /// recovery option is optional and wrapped with Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlFilePasswordRestoreOption FilePasswordRestoreOption(TSqlFilePasswordKeyword fileOrPasswordKeyword, SqlExpr value, TSqlRestoreRecoveryOption recoveryOption = null, Comments comments = null) => CreateFilePasswordRestoreOption(fileOrPasswordKeyword, SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Equal, comments), value, Option.New(recoveryOption)); 
        [ExcludeFromCodeCoverage]
        internal TSqlFilePasswordRestoreOption CreateFilePasswordRestoreOption(TSqlFilePasswordKeyword fileOrPasswordKeyword, SqlOperator equal, SqlExpr value, Option<TSqlRestoreRecoveryOption>  recoveryOption) => new TSqlFilePasswordRestoreOption(fileOrPasswordKeyword, equal, value, recoveryOption); 

        #endregion  FilePasswordRestoreOption
        #region FilestreamWithOption
        /// <summary>
        /// Emits FILESTREAM followed by a parenthesised directory name. The keyword and both
        /// parentheses take the same comments object, and the recovery option stays optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlFilestreamWithOption FilestreamWithOption(TSqlKeywordEqualsExpr directoryName, TSqlRestoreRecoveryOption recoveryOption = null, Comments comments = null) => CreateFilestreamWithOption(Instance.Keyword(Transact.Sql.Ast.Keyword.Filestream, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), directoryName, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments), Option.New(recoveryOption)); 
        [ExcludeFromCodeCoverage]
        internal TSqlFilestreamWithOption CreateFilestreamWithOption(TSqlKeyword filestream, SqlPunctuator lpar, TSqlKeywordEqualsExpr directoryName, SqlPunctuator rpar, Option<TSqlRestoreRecoveryOption>  recoveryOption) => new TSqlFilestreamWithOption(filestream, lpar, directoryName, rpar, recoveryOption); 

        #endregion  FilestreamWithOption
        #region FromBackupDevice
        /// <summary>
        /// FROM is always emitted. Equal is emitted only when equal is true, or when equal is null
        /// and fromBackupDeviceEqualDefaultValue is true, independent of whether a device option
        /// keyword is supplied. expr is the first parameter here but becomes the last part of the
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlFromBackupDevice FromBackupDevice(SqlExpr expr, TSqlBackupDeviceOptionKeyword backupDeviceOption = null, bool? equal = null, Comments comments = null) => CreateFromBackupDevice(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.From, comments), Option.New(backupDeviceOption), (equal ?? fromBackupDeviceEqualDefaultValue) ? SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Equal, comments) : Option<SqlOperator>.Empty, expr); 
        /// <summary>
        /// Parts arrive in textual order: FROM, optional device keyword, optional Equal, then the
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlFromBackupDevice CreateFromBackupDevice(SqlKeyword from, Option<TSqlBackupDeviceOptionKeyword> backupDeviceOption, Option<SqlOperator> equal, SqlExpr expr) => new TSqlFromBackupDevice(from, backupDeviceOption, equal, expr); 

        #endregion  FromBackupDevice
        #region MoveTo
        /// <summary>
        /// Builds MOVE source TO target. MOVE comes from the T-SQL keywords and TO from the ANSI
        /// keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlMoveTo MoveTo(SqlExpr source, SqlExpr target, Comments comments = null) => CreateMoveTo(Instance.Keyword(Transact.Sql.Ast.Keyword.Move, comments), source, SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.To, comments), target); 
        [ExcludeFromCodeCoverage]
        internal TSqlMoveTo CreateMoveTo(TSqlKeyword move, SqlExpr source, SqlKeyword to, SqlExpr target) => new TSqlMoveTo(move, source, to, target); 

        #endregion  MoveTo
        #region MoveToSequence
        /// <summary>
        /// A null list becomes the empty Sequence, so CreateMoveToSequence never receives null for
        /// the moves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlMoveToSequence MoveToSequence(Sequence<TSqlMoveTo, SqlComma> moveTo = null, TSqlRestoreRecoveryOption recoveryOption = null) => CreateMoveToSequence(moveTo ?? Sequence<TSqlMoveTo, SqlComma>.Empty, Option.New(recoveryOption)); 
        /// <summary>
        /// Chooses between two node constructors, depending on whether any move or recovery option
        /// was supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlMoveToSequence CreateMoveToSequence(Sequence<TSqlMoveTo, SqlComma> moveTo, Option<TSqlRestoreRecoveryOption>  recoveryOption) 
        {
            // True only when the move list is empty and no recovery option is present, for example
            // after MoveToSequence() with no arguments.
            if (moveTo.IsEmpty && moveTo.IsEmpty && !recoveryOption.HasValue)
            {
                // A new default LocationInfo is created for the empty node and passed by reference
                // to the constructor overload that accepts it.
                LocationInfo locationInfo = new LocationInfo();
                return new TSqlMoveToSequence(moveTo, recoveryOption, ref locationInfo);
            }

            // With at least one move or a recovery option present, the constructor without a
            // LocationInfo argument is used.
            return new TSqlMoveToSequence(moveTo, recoveryOption); 
        }
        #endregion  MoveToSequence

        #region PointInTimeWithOption
        /// <summary>
        /// AFTER is emitted when after is true, or when after is null and
        /// pointInTimeWithOptionAfterDefaultValue is true. The date-time expression is wrapped
        /// separately, so AFTER and the expression can each be present without the other.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlPointInTimeWithOption PointInTimeWithOption(TSqlKeywordEqualsExpr pointInTime, bool? after = null, SqlExpr dateTimeExpression = null, TSqlRestoreRecoveryOption recoveryOption = null, Comments comments = null) => CreatePointInTimeWithOption(pointInTime, (after ?? pointInTimeWithOptionAfterDefaultValue) ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.After, comments) : Option<SqlKeyword>.Empty, Option.New(dateTimeExpression), Option.New(recoveryOption)); 
        [ExcludeFromCodeCoverage]
        internal TSqlPointInTimeWithOption CreatePointInTimeWithOption(TSqlKeywordEqualsExpr pointInTime, Option<SqlKeyword> after, Option<SqlExpr> dateTimeExpression, Option<TSqlRestoreRecoveryOption>  recoveryOption) => new TSqlPointInTimeWithOption(pointInTime, after, dateTimeExpression, recoveryOption); 

        #endregion  PointInTimeWithOption
        #region RecoveryOptionKeyword
        /// <summary>
        /// Pairs a RECOVERY or NORECOVERY keyword node with an optional following recovery option.
        /// No extra tokens are created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRecoveryOptionKeyword RecoveryOptionKeyword(TSqlRecoveryNorecoveryKeyword recoveryKeyword, TSqlRestoreRecoveryOption recoveryOption = null) => CreateRecoveryOptionKeyword(recoveryKeyword, Option.New(recoveryOption)); 
        [ExcludeFromCodeCoverage]
        internal TSqlRecoveryOptionKeyword CreateRecoveryOptionKeyword(TSqlRecoveryNorecoveryKeyword recoveryKeyword, Option<TSqlRestoreRecoveryOption>  recoveryOption) => new TSqlRecoveryOptionKeyword(recoveryKeyword, recoveryOption); 

        #endregion  RecoveryOptionKeyword
        #region RestoreBody
        /// <summary>
        /// Both parts are optional. A call with no arguments passes null for the FROM device and
        /// the WITH options, which is the body RestoreVerifyOnly falls back to.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRestoreBody RestoreBody(TSqlFromBackupDevice fromBackupDevice = null, TSqlWithRestoreOption withRestoreOption = null) => CreateRestoreBody(Option.New(fromBackupDevice), Option.New(withRestoreOption)); 
        /// <summary>
        /// Uses the same empty-node check as CreateMoveToSequence, applied to the two optional
        /// clauses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRestoreBody CreateRestoreBody(Option<TSqlFromBackupDevice> fromBackupDevice, Option<TSqlWithRestoreOption>  withRestoreOption) 
        {
            // The empty case arises when neither a FROM backup device nor WITH restore options are
            // present.
            if (!fromBackupDevice.HasValue && !withRestoreOption.HasValue)
            {
                // The empty body gets a freshly created default LocationInfo passed by reference.
                LocationInfo locationInfo = new LocationInfo();
                return new TSqlRestoreBody(fromBackupDevice, withRestoreOption, ref locationInfo);
            }

            // With at least one clause present, the constructor without a LocationInfo argument
            // builds the body.
            return new TSqlRestoreBody(fromBackupDevice, withRestoreOption); 
        }
        #endregion  RestoreBody

        #region RestoreDatabaseBase
        /// <summary>
        /// Emits RESTORE from the T-SQL keywords and DATABASE from the ANSI keywords ahead of the
        /// database name. The body that follows is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRestoreDatabaseBase RestoreDatabaseBase(SqlName databaseName, TSqlRestoreBody restoreDatabaseBody = null, Comments comments = null) => CreateRestoreDatabaseBase(Instance.Keyword(Transact.Sql.Ast.Keyword.Restore, comments), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Database, comments), databaseName, Option.New(restoreDatabaseBody)); 
        [ExcludeFromCodeCoverage]
        internal TSqlRestoreDatabaseBase CreateRestoreDatabaseBase(TSqlKeyword restore, SqlKeyword database, SqlName databaseName, Option<TSqlRestoreBody>  restoreDatabaseBody) => new TSqlRestoreDatabaseBase(restore, database, databaseName, restoreDatabaseBody); 

        #endregion  RestoreDatabaseBase
        #region RestoreDatabasePages
        /// <summary>
        /// Extends the RestoreDatabaseBase shape with an optional PAGES assignment and a
        /// comma-separated file/filegroup list. A null list is replaced by the empty Sequence
        /// before reaching the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRestoreDatabasePages RestoreDatabasePages(SqlName databaseName, TSqlKeywordEqualsExpr pages = null, Sequence<TSqlFileOrFilegroups, SqlComma> fileOrFilegroups = null, TSqlRestoreBody restoreDatabaseBody = null, Comments comments = null) => CreateRestoreDatabasePages(Instance.Keyword(Transact.Sql.Ast.Keyword.Restore, comments), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Database, comments), databaseName, Option.New(pages), fileOrFilegroups ?? Sequence<TSqlFileOrFilegroups, SqlComma>.Empty, Option.New(restoreDatabaseBody)); 
        [ExcludeFromCodeCoverage]
        internal TSqlRestoreDatabasePages CreateRestoreDatabasePages(TSqlKeyword restore, SqlKeyword database, SqlName databaseName, Option<TSqlKeywordEqualsExpr>  pages, Sequence<TSqlFileOrFilegroups, SqlComma> fileOrFilegroups, Option<TSqlRestoreBody>  restoreDatabaseBody) => new TSqlRestoreDatabasePages(restore, database, databaseName, pages, fileOrFilegroups, restoreDatabaseBody); 

        #endregion  RestoreDatabasePages
        #region RestoreOption
        /// <summary>
        /// Wraps only an optional recovery option; no keyword or operator tokens are created here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRestoreOption RestoreOption(TSqlRestoreRecoveryOption recoveryOption = null) => CreateRestoreOption(Option.New(recoveryOption)); 
        [ExcludeFromCodeCoverage]
        internal TSqlRestoreOption CreateRestoreOption(Option<TSqlRestoreRecoveryOption>  recoveryOption) 
        {
            // When no recovery option is present, the node is built through the LocationInfo
            // overload, as in the other empty cases.
            if (!recoveryOption.HasValue)
            {
                LocationInfo locationInfo = new LocationInfo();
                return new TSqlRestoreOption(recoveryOption, ref locationInfo);
            }

            // A present recovery option uses the plain single-argument constructor.
            return new TSqlRestoreOption(recoveryOption); 
        }
        #endregion  RestoreOption
        #region RestoreOptionKeyword
        /// <summary>
        /// Pairs a restore database option keyword node with an optional recovery option that
        /// follows it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRestoreOptionKeyword RestoreOptionKeyword(TSqlRestoreDatabaseOptionKeyword optionKeyword, TSqlRestoreRecoveryOption recoveryOption = null) => CreateRestoreOptionKeyword(optionKeyword, Option.New(recoveryOption)); 
        [ExcludeFromCodeCoverage]
        internal TSqlRestoreOptionKeyword CreateRestoreOptionKeyword(TSqlRestoreDatabaseOptionKeyword optionKeyword, Option<TSqlRestoreRecoveryOption>  recoveryOption) => new TSqlRestoreOptionKeyword(optionKeyword, recoveryOption); 
        #endregion  RestoreOptionKeyword
        #region RestoreOptionKeywordEquals
        /// <summary>
        /// Pairs an already built keyword = expression node with an optional following recovery
        /// option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRestoreOptionKeywordEquals RestoreOptionKeywordEquals(TSqlKeywordEqualsExpr keywordEquals, TSqlRestoreRecoveryOption recoveryOption = null) => CreateRestoreOptionKeywordEquals(keywordEquals, Option.New(recoveryOption)); 
        [ExcludeFromCodeCoverage]
        internal TSqlRestoreOptionKeywordEquals CreateRestoreOptionKeywordEquals(TSqlKeywordEqualsExpr keywordEquals, Option<TSqlRestoreRecoveryOption>  recoveryOption) => new TSqlRestoreOptionKeywordEquals(keywordEquals, recoveryOption); 
        #endregion RestoreOptionKeywordEquals

        #region RestoreOptionStats
        /// <summary>
        /// STATS is always emitted. Equal depends on equal, or on
        /// restoreOptionStatsEqualDefaultValue when equal is null. The percentage is wrapped
        /// separately, so Equal and the percentage can each be absent independently of the other.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRestoreOptionStats RestoreOptionStats(bool? equal = null, SqlExpr percentage = null, TSqlRestoreRecoveryOption recoveryOption = null, Comments comments = null) => CreateRestoreOptionStats(Instance.Keyword(Transact.Sql.Ast.Keyword.Stats, comments), (equal ?? restoreOptionStatsEqualDefaultValue) ? SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Equal, comments) : Option<SqlOperator>.Empty, Option.New(percentage), Option.New(recoveryOption)); 
        [ExcludeFromCodeCoverage]
        internal TSqlRestoreOptionStats CreateRestoreOptionStats(TSqlKeyword stats, Option<SqlOperator> equal, Option<SqlExpr> percentage, Option<TSqlRestoreRecoveryOption> recoveryOption) => new TSqlRestoreOptionStats(stats, equal, percentage, recoveryOption); 
        #endregion RestoreOptionStats

        #region RestoreVerifyOnly
        /// <summary>
        /// Emits RESTORE and VERIFYONLY, both from the T-SQL keywords. A null body is replaced by
        /// RestoreBody() with no arguments, so the node always holds a body object.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRestoreVerifyOnly RestoreVerifyOnly(TSqlRestoreBody restoreBody = null,Comments comments = null) => CreateRestoreVerifyOnly(Instance.Keyword(Transact.Sql.Ast.Keyword.Restore, comments), Instance.Keyword(Transact.Sql.Ast.Keyword.Verifyonly, comments), restoreBody ?? Instance.RestoreBody()); 
        [ExcludeFromCodeCoverage]
        internal TSqlRestoreVerifyOnly CreateRestoreVerifyOnly(TSqlKeyword restore, TSqlKeyword verifyonly, TSqlRestoreBody restoreBody) => new TSqlRestoreVerifyOnly(restore, verifyonly, restoreBody); 
        #endregion RestoreVerifyOnly

        #region ServiceBrokerWithOption
        /// <summary>
        /// The keyword is the first parameter here, but the recovery option is passed first to the
        /// Create method and to the node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlServiceBrokerWithOption ServiceBrokerWithOption(TSqlServiceBrokerKeyword serviceBrokerKeyword, TSqlRestoreRecoveryOption recoveryOption = null) => CreateServiceBrokerWithOption(Option.New(recoveryOption), serviceBrokerKeyword); 
        [ExcludeFromCodeCoverage]
        internal TSqlServiceBrokerWithOption CreateServiceBrokerWithOption(Option<TSqlRestoreRecoveryOption> recoveryOption, TSqlServiceBrokerKeyword serviceBrokerKeyword) => new TSqlServiceBrokerWithOption(recoveryOption, serviceBrokerKeyword); 
        #endregion ServiceBrokerWithOption

        #region StandByClause
        /// <summary>
        /// STANDBY and Equal are always emitted before the value, giving STANDBY = value, followed
        /// by the optional recovery option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlStandByClause StandByClause(SqlExpr value,TSqlRestoreRecoveryOption recoveryOption = null, Comments comments = null) => CreateStandByClause(Instance.Keyword(Transact.Sql.Ast.Keyword.Standby, comments), SqlEmit .Instance.Operator(AnsiSql.AST.Operator.Equal, comments), value, Option.New(recoveryOption)); 
        /// <summary>
        /// Parts arrive in textual order: STANDBY, Equal, value, then the optional recovery option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlStandByClause CreateStandByClause(TSqlKeyword standby, SqlOperator equal, SqlExpr value, Option<TSqlRestoreRecoveryOption> recoveryOption) => new TSqlStandByClause(standby, equal, value, recoveryOption); 
        #endregion StandByClause
    }
}

/*
 * Builds syntax-tree nodes for database-level option clauses, with one public and one internal
 * method per node type. Each public method creates the node's fixed tokens, such as its option
 * keyword, the Equal operator and any parentheses, through the shared TSqlEmit.Instance and
 * SqlEmit.Instance. It hands the same comments value to every token it creates, wraps optional
 * children with Option.New, and passes the results to the matching internal Create method. Each
 * Create method only calls the node's constructor with its arguments in the same order, so a
 * caller that already holds tokens can build the node directly. Tokens come from Instance rather
 * than this, so the object the call is made on doesn't affect them.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlEmit : Emit
    {
        /// <summary>
        /// C# evaluates arguments left to right, so the tokens are created in the order
        /// Accelerated_Database_Recovery keyword, Equal, on/off token. The optional
        /// persistentVersion is passed to Option.New whether or not the caller supplied one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAcceleratedRecovery AcceleratedRecovery(OnOffKeyword onOff, TSqlPersistentVersion persistentVersion = default(TSqlPersistentVersion), Comments comments = default(Comments))
        {
            return this.CreateAcceleratedRecovery(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Accelerated_Database_Recovery, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), SqlEmit.Instance.OnOffKeyword(onOff, comments), Option.New<TSqlPersistentVersion>(persistentVersion));
        }
        /// <summary>
        /// Stores the parts unchanged and in the given order, and creates or checks nothing, so a
        /// caller using it directly must supply the keyword and the Equal operator itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAcceleratedRecovery CreateAcceleratedRecovery(TSqlKeyword accelerated_Database_Recovery, SqlOperator equal, SqlOnOffKeyword onOff, Option<TSqlPersistentVersion> persistentVersion)
            => new TSqlAcceleratedRecovery(accelerated_Database_Recovery, equal, onOff, persistentVersion);

        /// <summary>
        /// Same shape as AcceleratedRecovery without the optional tail: the Auto_Cleanup keyword,
        /// Equal, and an on/off token built from the caller's enum value, all three sharing the
        /// comments argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAutoCleanup AutoCleanup(OnOffKeyword keyword, Comments comments = default(Comments))
        {
            return this.CreateAutoCleanup(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Auto_Cleanup, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), SqlEmit.Instance.OnOffKeyword(keyword, comments));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlAutoCleanup CreateAutoCleanup(TSqlKeyword auto_Cleanup, SqlOperator equal, SqlOnOffKeyword keyword)
            => new TSqlAutoCleanup(auto_Cleanup, equal, keyword);

        /// <summary>
        /// Unlike AutoCleanup, no Equal operator is created. The node holds the
        /// Auto_Create_Statistics keyword, the on/off token and the optional incremental clause,
        /// which a caller can build with IncrementalOnOff.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAutoCreateStatistics AutoCreateStatistics(OnOffKeyword onOff, TSqlIncrementalOnOff incremental = default(TSqlIncrementalOnOff), Comments comments = default(Comments))
        {
            return this.CreateAutoCreateStatistics(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Auto_Create_Statistics, comments), SqlEmit.Instance.OnOffKeyword(onOff, comments), Option.New<TSqlIncrementalOnOff>(incremental));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlAutoCreateStatistics CreateAutoCreateStatistics(TSqlKeyword auto_Create_Statistics, SqlOnOffKeyword onOff, Option<TSqlIncrementalOnOff> incremental)
            => new TSqlAutoCreateStatistics(auto_Create_Statistics, onOff, incremental);

        /// <summary>
        /// The token order is Automatic_Tuning, Lpar, Force_Last_Good_Plan, Equal, the caller's
        /// value, Rpar. The value is a choice between a plain keyword and an on/off keyword, and
        /// because the caller builds it, the comments argument never reaches it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAutomaticTuning AutomaticTuning(Choice<SqlKeyword, SqlOnOffKeyword> keywordValue, Comments comments = default(Comments))
        {
            return this.CreateAutomaticTuning(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Automatic_Tuning, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Force_Last_Good_Plan, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), keywordValue, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlAutomaticTuning CreateAutomaticTuning(TSqlKeyword automatic_Tuning, SqlPunctuator lpar, TSqlKeyword force_Last_Good_Plan, SqlOperator equal, Choice<SqlKeyword, SqlOnOffKeyword> keywordValue, SqlPunctuator rpar)
            => new TSqlAutomaticTuning(automatic_Tuning, lpar, force_Last_Good_Plan, equal, keywordValue, rpar);

        /// <summary>
        /// Only the Change_Retention keyword and the Equal operator are created here and receive
        /// the comments. The period literal and its unit keyword arrive already built and are
        /// stored as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlChangeRetention ChangeRetention(SqlLiteralExpr retentionPeriod, TSqlRetentionPeriodKeyword keyword, Comments comments = default(Comments))
        {
            return this.CreateChangeRetention(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Change_Retention, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), retentionPeriod, keyword);
        }
        [ExcludeFromCodeCoverage]
        internal TSqlChangeRetention CreateChangeRetention(TSqlKeyword change_Retention, SqlOperator equal, SqlLiteralExpr retentionPeriod, TSqlRetentionPeriodKeyword keyword)
            => new TSqlChangeRetention(change_Retention, equal, retentionPeriod, keyword);

        /// <summary>
        /// The keyword comes from SqlEmit and the ANSI Keyword enum, not the T-SQL one. The node
        /// adds nothing between the keyword and the value, so any Equal sign must be part of the
        /// value itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlChangeTracking ChangeTracking(ITSqlChangeTrackingOption value, Comments comments = default(Comments))
        {
            return this.CreateChangeTracking(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Change_Tracking, comments), value);
        }
        [ExcludeFromCodeCoverage]
        internal TSqlChangeTracking CreateChangeTracking(SqlKeyword change_Tracking, ITSqlChangeTrackingOption value)
            => new TSqlChangeTracking(change_Tracking, value);

        /// <summary>
        /// No keyword is created here. The node begins with the Equal operator and the on/off
        /// token, followed by the optional option list passed through Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlChangeTrackingOnOff ChangeTrackingOnOff(OnOffKeyword keyword, TSqlChangeTrackingOptionList optionList = default(TSqlChangeTrackingOptionList), Comments comments = default(Comments))
        {
            return this.CreateChangeTrackingOnOff(SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), SqlEmit.Instance.OnOffKeyword(keyword, comments), Option.New<TSqlChangeTrackingOptionList>(optionList));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlChangeTrackingOnOff CreateChangeTrackingOnOff(SqlOperator equal, SqlOnOffKeyword keyword, Option<TSqlChangeTrackingOptionList> optionList)
            => new TSqlChangeTrackingOnOff(equal, keyword, optionList);

        /// <summary>
        /// A null sequence, which is also the default, is replaced by Sequence.Empty, so the Create
        /// method never receives null when called from here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlChangeTrackingOptionList ChangeTrackingOptionList(Sequence<ITSqlChangeTrackingOptionList, SqlComma> optionList = default(Sequence<ITSqlChangeTrackingOptionList, SqlComma>))
        {
            return this.CreateChangeTrackingOptionList(optionList == null ? Sequence<ITSqlChangeTrackingOptionList, SqlComma>.Empty : optionList);
        }
        [ExcludeFromCodeCoverage]
        internal TSqlChangeTrackingOptionList CreateChangeTrackingOptionList(Sequence<ITSqlChangeTrackingOptionList, SqlComma> optionList)
        {
            // An empty sequence goes to the constructor overload that takes a LocationInfo by
            // reference, given a default value here; a non-empty sequence goes to the overload
            // without one.
            if (optionList.IsEmpty && optionList.IsEmpty)
            {
                LocationInfo e = default(LocationInfo);
                return new TSqlChangeTrackingOptionList(optionList, ref e);
            }
            return new TSqlChangeTrackingOptionList(optionList);
        }

        /// <summary>
        /// Builds seven parts in order: Cleanup_Policy, Equal, Lpar, Stale_Query_Threshold_Days, a
        /// second Equal, the caller's number, Rpar. The two Equal operators come from separate
        /// calls and fill separate constructor slots, equal and equal2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCleanupPolicy CleanupPolicy(SqlLiteralExpr numberValue, Comments comments = default(Comments))
        {
            return this.CreateCleanupPolicy(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Cleanup_Policy, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Stale_Query_Threshold_Days, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), numberValue, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlCleanupPolicy CreateCleanupPolicy(TSqlKeyword cleanup_Policy, SqlOperator equal, SqlPunctuator lpar, TSqlKeyword stale_Query_Threshold_Days, SqlOperator equal2, SqlLiteralExpr numberValue, SqlPunctuator rpar)
            => new TSqlCleanupPolicy(cleanup_Policy, equal, lpar, stale_Query_Threshold_Days, equal2, numberValue, rpar);

        /// <summary>
        /// The Compatibility_Level keyword and Equal take the comments. The level literal is stored
        /// as the caller gave it, with no range check here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCompatibilityLevelOption CompatibilityLevelOption(SqlLiteralExpr optionValue, Comments comments = default(Comments))
        {
            return this.CreateCompatibilityLevelOption(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Compatibility_Level, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), optionValue);
        }
        [ExcludeFromCodeCoverage]
        internal TSqlCompatibilityLevelOption CreateCompatibilityLevelOption(TSqlKeyword compatibility_Level, SqlOperator equal, SqlLiteralExpr optionValue)
            => new TSqlCompatibilityLevelOption(compatibility_Level, equal, optionValue);

        /// <summary>
        /// The Containment keyword and Equal are created here; the none/partial keyword is built by
        /// the caller and stored unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlContainment Containment(TSqlNonePartialKeyword keyword, Comments comments = default(Comments))
        {
            return this.CreateContainment(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Containment, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), keyword);
        }
        [ExcludeFromCodeCoverage]
        internal TSqlContainment CreateContainment(TSqlKeyword containment, SqlOperator equal, TSqlNonePartialKeyword keyword)
            => new TSqlContainment(containment, equal, keyword);

        /// <summary>
        /// No Equal operator: the node is the Cursor_Default keyword followed directly by the
        /// caller's scope-option keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCursorDefault CursorDefault(SqlScopeOptionKeyword keyword, Comments comments = default(Comments))
        {
            return this.CreateCursorDefault(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Cursor_Default, comments), keyword);
        }
        [ExcludeFromCodeCoverage]
        internal TSqlCursorDefault CreateCursorDefault(TSqlKeyword cursor_Default, SqlScopeOptionKeyword keyword)
            => new TSqlCursorDefault(cursor_Default, keyword);

        /// <summary>
        /// The option keyword itself comes from the caller, so only the Equal operator created here
        /// receives the comments. The value is either a literal or a name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDefaultLanguageOption DefaultLanguageOption(TSqlDefaultLanguageKeyword keyword, Choice<SqlLiteralExpr, SqlName> value, Comments comments = default(Comments))
        {
            return this.CreateDefaultLanguageOption(keyword, SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), value);
        }
        [ExcludeFromCodeCoverage]
        internal TSqlDefaultLanguageOption CreateDefaultLanguageOption(TSqlDefaultLanguageKeyword keyword, SqlOperator equal, Choice<SqlLiteralExpr, SqlName> value)
            => new TSqlDefaultLanguageOption(keyword, equal, value);

        /// <summary>
        /// The Delayed_Durability keyword and Equal are created here, followed by the caller's
        /// durability keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDelayedDurability DelayedDurability(TSqlDelayedDurabilityKeyword keyword, Comments comments = default(Comments))
        {
            return this.CreateDelayedDurability(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Delayed_Durability, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), keyword);
        }
        [ExcludeFromCodeCoverage]
        internal TSqlDelayedDurability CreateDelayedDurability(TSqlKeyword delayed_Durability, SqlOperator equal, TSqlDelayedDurabilityKeyword keyword)
            => new TSqlDelayedDurability(delayed_Durability, equal, keyword);

        /// <summary>
        /// The Directory_name keyword and Equal are created here; the directory name is stored as
        /// the SqlName given, without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDirectoryNameOption DirectoryNameOption(SqlName directoryName, Comments comments = default(Comments))
        {
            return this.CreateDirectoryNameOption(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Directory_name, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), directoryName);
        }
        [ExcludeFromCodeCoverage]
        internal TSqlDirectoryNameOption CreateDirectoryNameOption(TSqlKeyword directory_name, SqlOperator equal, SqlName directoryName)
            => new TSqlDirectoryNameOption(directory_name, equal, directoryName);

        /// <summary>
        /// The keyword created is Federated_Service_Account, although the method and node names are
        /// shorter. It is followed by Equal and the on/off token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlFederatedService FederatedService(OnOffKeyword onOff, Comments comments = default(Comments))
        {
            return this.CreateFederatedService(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Federated_Service_Account, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), SqlEmit.Instance.OnOffKeyword(onOff, comments));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlFederatedService CreateFederatedService(TSqlKeyword federated_Service_Account, SqlOperator equal, SqlOnOffKeyword onOff)
            => new TSqlFederatedService(federated_Service_Account, equal, onOff);

        /// <summary>
        /// No Equal operator: the Filestream keyword is followed by the caller's option value
        /// enclosed in Lpar and Rpar, both created here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlFileStreamOption FileStreamOption(ITSqlFilestreamOption optionValue, Comments comments = default(Comments))
        {
            return this.CreateFileStreamOption(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Filestream, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), optionValue, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlFileStreamOption CreateFileStreamOption(TSqlKeyword filestream, SqlPunctuator lpar, ITSqlFilestreamOption optionValue, SqlPunctuator rpar)
            => new TSqlFileStreamOption(filestream, lpar, optionValue, rpar);

        /// <summary>
        /// The whole clause is parenthesized: Lpar, Incremental, Equal, the on/off token, Rpar.
        /// This is the node type AutoCreateStatistics accepts as its optional incremental part.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlIncrementalOnOff IncrementalOnOff(OnOffKeyword onOff, Comments comments = default(Comments))
        {
            return this.CreateIncrementalOnOff(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Incremental, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), SqlEmit.Instance.OnOffKeyword(onOff, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlIncrementalOnOff CreateIncrementalOnOff(SqlPunctuator lpar, TSqlKeyword incremental, SqlOperator equal, SqlOnOffKeyword onOff, SqlPunctuator rpar)
            => new TSqlIncrementalOnOff(lpar, incremental, equal, onOff, rpar);

        /// <summary>
        /// A generic keyword-equals-number form. The keyword is a SqlName from the caller rather
        /// than an enum keyword, so only the Equal token gets the comments, and the literal's value
        /// isn't checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlKeywordEqualNumber KeywordEqualNumber(SqlName keyword, SqlLiteralExpr numberValue, Comments comments = default(Comments))
        {
            return this.CreateKeywordEqualNumber(keyword, SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), numberValue);
        }
        [ExcludeFromCodeCoverage]
        internal TSqlKeywordEqualNumber CreateKeywordEqualNumber(SqlName keyword, SqlOperator equal, SqlLiteralExpr numberValue)
            => new TSqlKeywordEqualNumber(keyword, equal, numberValue);

        /// <summary>
        /// Takes no values: all five tokens, Lpar, Mode, Equal, Copy_only and Rpar, are fixed, and
        /// the comments argument is the only input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlModeCopyOnly ModeCopyOnly(Comments comments = default(Comments))
        {
            return this.CreateModeCopyOnly(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Mode, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Copy_only, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlModeCopyOnly CreateModeCopyOnly(SqlPunctuator lpar, TSqlKeyword mode, SqlOperator equal, TSqlKeyword copy_only, SqlPunctuator rpar)
            => new TSqlModeCopyOnly(lpar, mode, equal, copy_only, rpar);

        /// <summary>
        /// Creates the Non_Transacted_Access keyword and Equal, followed by the caller's
        /// access-level keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlNonTransactedAccess NonTransactedAccess(TSqlNonTransactedAccessKeyword keyword, Comments comments = default(Comments))
        {
            return this.CreateNonTransactedAccess(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Non_Transacted_Access, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), keyword);
        }
        [ExcludeFromCodeCoverage]
        internal TSqlNonTransactedAccess CreateNonTransactedAccess(TSqlKeyword non_Transacted_Access, SqlOperator equal, TSqlNonTransactedAccessKeyword keyword)
            => new TSqlNonTransactedAccess(non_Transacted_Access, equal, keyword);

        /// <summary>
        /// No Equal operator: the Parameterization keyword is followed directly by the caller's
        /// simple/forced keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlParameterizationOption ParameterizationOption(TSqlSimpleForcedKeyword keyword, Comments comments = default(Comments))
        {
            return this.CreateParameterizationOption(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Parameterization, comments), keyword);
        }
        [ExcludeFromCodeCoverage]
        internal TSqlParameterizationOption CreateParameterizationOption(TSqlKeyword parameterization, TSqlSimpleForcedKeyword keyword)
            => new TSqlParameterizationOption(parameterization, keyword);

    }
}

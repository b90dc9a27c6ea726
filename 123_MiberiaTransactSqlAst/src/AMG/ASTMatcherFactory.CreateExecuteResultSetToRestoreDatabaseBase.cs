/*
 * Builds matcher objects for T-SQL syntax-tree node kinds. Each method constructs one nested
 * matcher type of MatcherProcessor from child matchers the caller has already built. No method
 * keeps state or caches anything: every call runs new and returns the result as IMatcher, so
 * callers compose matchers bottom-up, creating the child matchers first and passing them in.
 * Arguments are forwarded in the order they are declared, with no checks or defaults here, so any
 * validation, including of null, is left to the constructors. Because every method is virtual, a
 * subclass can override one to substitute a different matcher for a single node kind while the
 * rest are built as before.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG;

public partial class ASTMatcherFactory
{
    /// <summary>
    /// The middle parameter is typed ISeqMatcher&lt;TSqlResultSetsDefinitionItem&gt;, so only a
    /// sequence matcher over that element type compiles here. The two OptionMatcher arguments
    /// around it share a type and rely on position alone.
    /// </summary>
    public virtual IMatcher CreateTSqlExecuteResultSetOptionMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<TSqlResultSetsDefinitionItem> ResultSetsItemsPropMatcher, OptionMatcher RparPropMatcher)
    {
        // The concrete matcher type is hidden behind IMatcher. The result can therefore be passed
        // straight into any other factory parameter typed IMatcher.
        return new MatcherProcessor.TSqlExecuteResultSetOptionMatcher(LparPropMatcher, ResultSetsItemsPropMatcher, RparPropMatcher);
    }
    /// <summary>
    /// Six arguments pass through positionally. ReturnStatusNamePropMatcher and AssignPropMatcher
    /// are both OptionMatcher, so swapping them would still compile but bind the wrong child. The
    /// order must follow the constructor.
    /// </summary>
    public virtual IMatcher CreateTSqlExecuteSpExecSqlBodyMatcher(OptionMatcher ReturnStatusNamePropMatcher, OptionMatcher AssignPropMatcher, IMatcher ModuleNamePropMatcher, ISeqMatcher<TSqlExecuteArg> ParametersPropMatcher, OptionMatcher WithClausePropMatcher, ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher)
    {
        return new MatcherProcessor.TSqlExecuteSpExecSqlBodyMatcher(ReturnStatusNamePropMatcher, AssignPropMatcher, ModuleNamePropMatcher, ParametersPropMatcher, WithClausePropMatcher, ExecuteOptionsPropMatcher);
    }
    public virtual IMatcher CreateTSqlExecuteStringBodyMatcher(ISeqMatcher<TSqlExecuteArg> ArgumentPropMatcher, OptionMatcher AasPropMatcher, OptionMatcher LoginOrUserPropMatcher, ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher)
    {
        // ArgumentPropMatcher and ExecuteOptionsPropMatcher are both sequence matchers but over
        // different element types (TSqlExecuteArg versus SqlExecuteBodyOption), so mixing them up
        // fails to compile. The two OptionMatcher arguments between them have no such protection.
        return new MatcherProcessor.TSqlExecuteStringBodyMatcher(ArgumentPropMatcher, AasPropMatcher, LoginOrUserPropMatcher, ExecuteOptionsPropMatcher);
    }
    public virtual IMatcher CreateTSqlModuleNameMatcher(IMatcher NamePropMatcher, OptionMatcher SemicolonPropMatcher, OptionMatcher NumberPropMatcher)
    {
        // NamePropMatcher is a plain IMatcher. SemicolonPropMatcher and NumberPropMatcher share
        // the OptionMatcher type, so only their position tells the constructor which is which.
        return new MatcherProcessor.TSqlModuleNameMatcher(NamePropMatcher, SemicolonPropMatcher, NumberPropMatcher);
    }
    public virtual IMatcher CreateTSqlNoRevertMatcher()
    {
        // Takes no child matchers, yet each call still allocates a new instance. Two results are
        // never the same object even though they are built alike.
        return new MatcherProcessor.TSqlNoRevertMatcher();
    }
    public virtual IMatcher CreateTSqlResultSetsDefinitionColumnMatcher(OptionMatcher AasPropMatcher, ISeqMatcher<SqlColumnDefinition> ColumnPropMatcher)
    {
        // The column argument is a sequence matcher over SqlColumnDefinition, not a single
        // IMatcher. A caller must wrap even one column matcher in an ISeqMatcher before calling.
        return new MatcherProcessor.TSqlResultSetsDefinitionColumnMatcher(AasPropMatcher, ColumnPropMatcher);
    }
    public virtual IMatcher CreateTSqlResultSetsDefinitionForXmlMatcher(OptionMatcher AasPropMatcher)
    {
        // This factory, CreateTSqlResultSetsNoneMatcher and CreateTSqlResultSetsUndefinedMatcher
        // all take a single OptionMatcher, so the compiler cannot tell them apart at a call site.
        // Choosing the method is what selects the node kind.
        return new MatcherProcessor.TSqlResultSetsDefinitionForXmlMatcher(AasPropMatcher);
    }
    public virtual IMatcher CreateTSqlResultSetsDefinitionObjectMatcher(OptionMatcher AasPropMatcher, IMatcher NamePropMatcher)
    {
        // Has the same parameter list, OptionMatcher then IMatcher, as
        // CreateTSqlResultSetsDefinitionTypeMatcher. Calling the wrong one compiles and silently
        // yields the other node kind.
        return new MatcherProcessor.TSqlResultSetsDefinitionObjectMatcher(AasPropMatcher, NamePropMatcher);
    }
    public virtual IMatcher CreateTSqlResultSetsDefinitionTypeMatcher(OptionMatcher AasPropMatcher, IMatcher NamePropMatcher)
    {
        return new MatcherProcessor.TSqlResultSetsDefinitionTypeMatcher(AasPropMatcher, NamePropMatcher);
    }
    public virtual IMatcher CreateTSqlResultSetsNoneMatcher(OptionMatcher AasPropMatcher)
    {
        return new MatcherProcessor.TSqlResultSetsNoneMatcher(AasPropMatcher);
    }
    public virtual IMatcher CreateTSqlResultSetsUndefinedMatcher(OptionMatcher AasPropMatcher)
    {
        return new MatcherProcessor.TSqlResultSetsUndefinedMatcher(AasPropMatcher);
    }
    public virtual IMatcher CreateTSqlWithExecuteClauseMatcher(ISeqMatcher<TSqlExecuteWithOption> ExecuteOptionPropMatcher)
    {
        // The only argument is a sequence matcher whose element type is TSqlExecuteWithOption.
        // Sequences built for the other execute option type, SqlExecuteBodyOption, are rejected by
        // the compiler.
        return new MatcherProcessor.TSqlWithExecuteClauseMatcher(ExecuteOptionPropMatcher);
    }
    // Exprs
    public virtual IMatcher CreateTSqlAtNameExprMatcher(IMatcher NamePropMatcher)
    {
        // The section comments above group the factories only for reading. Nothing in the class
        // depends on that grouping or on the order of the methods.
        return new MatcherProcessor.TSqlAtNameExprMatcher(NamePropMatcher);
    }
    public virtual IMatcher CreateTSqlContainsAllColumnsMatcher()
    {
        // Parameterless like the other no-argument factories here. The resulting matcher's
        // behaviour is fixed entirely by its type, with nothing supplied by the caller.
        return new MatcherProcessor.TSqlContainsAllColumnsMatcher();
    }
    public virtual IMatcher CreateTSqlContainsColumnMatcher(IMatcher ColumnPropMatcher)
    {
        return new MatcherProcessor.TSqlContainsColumnMatcher(ColumnPropMatcher);
    }
    public virtual IMatcher CreateTSqlContainsColumnListMatcher(ISeqMatcher<SqlName> ColumnsPropMatcher)
    {
        // Unlike CreateTSqlContainsColumnMatcher, which takes one IMatcher, this one takes a
        // sequence over SqlName. The two are distinguished by argument type as well as by name.
        return new MatcherProcessor.TSqlContainsColumnListMatcher(ColumnsPropMatcher);
    }
    public virtual IMatcher CreateTSqlContainsLanguageMatcher(IMatcher TermPropMatcher)
    {
        return new MatcherProcessor.TSqlContainsLanguageMatcher(TermPropMatcher);
    }
    public virtual IMatcher CreateTSqlContainsPredicateMatcher(IMatcher ColumnsPropMatcher, IMatcher SearchConditionPropMatcher, OptionMatcher LanguagePropMatcher)
    {
        // The two required children come first as IMatcher and the optional-typed
        // LanguagePropMatcher comes last. The forwarding keeps exactly that order.
        return new MatcherProcessor.TSqlContainsPredicateMatcher(ColumnsPropMatcher, SearchConditionPropMatcher, LanguagePropMatcher);
    }
    public virtual IMatcher CreateTSqlContainsPropertyMatcher(IMatcher ColumnPropMatcher, IMatcher PropertyNamePropMatcher)
    {
        return new MatcherProcessor.TSqlContainsPropertyMatcher(ColumnPropMatcher, PropertyNamePropMatcher);
    }
    public virtual IMatcher CreateTSqlDotSingleNameExprMatcher(IMatcher NamePropMatcher)
    {
        return new MatcherProcessor.TSqlDotSingleNameExprMatcher(NamePropMatcher);
    }
    public virtual IMatcher CreateTSqlExprAliasMatcher(IMatcher AliasPropMatcher, IMatcher ExprPropMatcher)
    {
        return new MatcherProcessor.TSqlExprAliasMatcher(AliasPropMatcher, ExprPropMatcher);
    }
    public virtual IMatcher CreateTSqlQualifiedNameExprMatcher(IMatcher LeftPropMatcher, IMatcher DotPropMatcher, IMatcher RightPropMatcher)
    {
        // All three parameters are IMatcher, including the one for the dot. Left, dot and right
        // must be passed in that order, because a transposition still compiles.
        return new MatcherProcessor.TSqlQualifiedNameExprMatcher(LeftPropMatcher, DotPropMatcher, RightPropMatcher);
    }
    public virtual IMatcher CreateTSqlSingleNameExprMatcher(IMatcher NamePropMatcher)
    {
        return new MatcherProcessor.TSqlSingleNameExprMatcher(NamePropMatcher);
    }
    // Froms
    public virtual IMatcher CreateTSqlDmlTableFactorMatcher(IMatcher DmlTableFactorSourcePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
    {
        // The options sequence is typed over the interface ISqlTableFactorOption rather than a
        // concrete class. The source matcher is a plain IMatcher.
        return new MatcherProcessor.TSqlDmlTableFactorMatcher(DmlTableFactorSourcePropMatcher, OptionsPropMatcher);
    }
    public virtual IMatcher CreateTSqlDmlTableFactorSourceMatcher(IMatcher DmlPropMatcher)
    {
        return new MatcherProcessor.TSqlDmlTableFactorSourceMatcher(DmlPropMatcher);
    }
    public virtual IMatcher CreateTSqlTableSampleClauseMatcher(OptionMatcher SampleMethodPropMatcher, IMatcher SampleNumberPropMatcher, OptionMatcher UnitPropMatcher, OptionMatcher RepeatableClausePropMatcher)
    {
        // Of the four arguments only SampleNumberPropMatcher, second in the list, is a plain
        // IMatcher. The other three are OptionMatcher and are told apart only by position.
        return new MatcherProcessor.TSqlTableSampleClauseMatcher(SampleMethodPropMatcher, SampleNumberPropMatcher, UnitPropMatcher, RepeatableClausePropMatcher);
    }
    //ConnectSqlPermission
    public virtual IMatcher CreateTSqlConnectSqlPermissionMatcher()
    {
        // Like the take-ownership, view-change-tracking and view-definition permission factories
        // below, this builds a matcher with no children. A fresh object is returned every time.
        return new MatcherProcessor.TSqlConnectSqlPermissionMatcher();
    }
    //DenyStatement
    public virtual IMatcher CreateTSqlDenyStatementMatcher(IMatcher PrivilegesPropMatcher, IMatcher FromToPropMatcher, ISeqMatcher<ISqlDataControlRole> RolePropMatcher, ISeqMatcher<ISqlDataControlStatementOption> OptionsPropMatcher)
    {
        // Role and option sequences have different element types, ISqlDataControlRole and
        // ISqlDataControlStatementOption, so they cannot be swapped. PrivilegesPropMatcher and
        // FromToPropMatcher are both IMatcher and can be.
        return new MatcherProcessor.TSqlDenyStatementMatcher(PrivilegesPropMatcher, FromToPropMatcher, RolePropMatcher, OptionsPropMatcher);
    }
    //ObjectNamePrivilege
    public virtual IMatcher CreateTSqlObjectNamePrivilegesMatcher(OptionMatcher ObjectPropMatcher, OptionMatcher DoubleColonPropMatcher, IMatcher ObjectNamePropMatcher)
    {
        // ObjectPropMatcher and DoubleColonPropMatcher are both OptionMatcher and come first.
        // ObjectNamePropMatcher, the sole IMatcher, comes last, matching the constructor's order.
        return new MatcherProcessor.TSqlObjectNamePrivilegesMatcher(ObjectPropMatcher, DoubleColonPropMatcher, ObjectNamePropMatcher);
    }
    //PermissionValue
    public virtual IMatcher CreateTSqlPermissionValueMatcher(IMatcher KeywordPropMatcher, OptionMatcher NameListPropMatcher)
    {
        return new MatcherProcessor.TSqlPermissionValueMatcher(KeywordPropMatcher, NameListPropMatcher);
    }
    //SinglePermissionKeyword
    public virtual IMatcher CreateTSqlSinglePermissionKeywordMatcher(IMatcher KeywordPropMatcher)
    {
        return new MatcherProcessor.TSqlSinglePermissionKeywordMatcher(KeywordPropMatcher);
    }
    //TakeOwnerShipPermission
    public virtual IMatcher CreateTSqlTakeOwnerShipPermissionMatcher()
    {
        return new MatcherProcessor.TSqlTakeOwnerShipPermissionMatcher();
    }
    //ViewChangeTrackingPermission
    public virtual IMatcher CreateTSqlViewChangeTrackingPermissionMatcher()
    {
        return new MatcherProcessor.TSqlViewChangeTrackingPermissionMatcher();
    }
    //ViewDefinitionPermission
    public virtual IMatcher CreateTSqlViewDefinitionPermissionMatcher()
    {
        return new MatcherProcessor.TSqlViewDefinitionPermissionMatcher();
    }
    //TSqlForceSeekHint
    public virtual IMatcher CreateTSqlForceSeekHintMatcher(OptionMatcher ExprPropMatcher)
    {
        return new MatcherProcessor.TSqlForceSeekHintMatcher(ExprPropMatcher);
    }
    //TSqlIndexHint
    public virtual IMatcher CreateTSqlIndexHintMatcher(OptionMatcher EqualPropMatcher, IMatcher ExprPropMatcher)
    {
        // EqualPropMatcher is typed OptionMatcher and ExprPropMatcher plain IMatcher. Only the
        // first can receive an OptionMatcher-typed value without depending on how the two types
        // relate.
        return new MatcherProcessor.TSqlIndexHintMatcher(EqualPropMatcher, ExprPropMatcher);
    }
    //TSqlNameExprTableHint
    public virtual IMatcher CreateTSqlNameExprTableHintMatcher(IMatcher ValuePropMatcher)
    {
        return new MatcherProcessor.TSqlNameExprTableHintMatcher(ValuePropMatcher);
    }
    //TSqlNoExpandHint
    public virtual IMatcher CreateTSqlNoExpandHintMatcher(OptionMatcher NoExpandValuePropMatcher)
    {
        return new MatcherProcessor.TSqlNoExpandHintMatcher(NoExpandValuePropMatcher);
    }
    //TSqlNoExpandValue
    public virtual IMatcher CreateTSqlNoExpandValueMatcher(OptionMatcher CommaPropMatcher, IMatcher IndexHintPropMatcher)
    {
        // CommaPropMatcher precedes IndexHintPropMatcher here. Callers must supply them in that
        // order even though the index hint is the required-typed one.
        return new MatcherProcessor.TSqlNoExpandValueMatcher(CommaPropMatcher, IndexHintPropMatcher);
    }
    //TSqlStandAloneTableHint
    public virtual IMatcher CreateTSqlStandAloneTableHintMatcher(IMatcher HintPropMatcher)
    {
        return new MatcherProcessor.TSqlStandAloneTableHintMatcher(HintPropMatcher);
    }
    //TSqlGroupHint
    public virtual IMatcher CreateTSqlGroupHintMatcher(IMatcher KeywordPropMatcher)
    {
        return new MatcherProcessor.TSqlGroupHintMatcher(KeywordPropMatcher);
    }
    //TSqlNameExprQueryHint
    public virtual IMatcher CreateTSqlNameExprQueryHintMatcher(IMatcher ValuePropMatcher)
    {
        return new MatcherProcessor.TSqlNameExprQueryHintMatcher(ValuePropMatcher);
    }
    //TSqlOptimizeForQueryHint
    public virtual IMatcher CreateTSqlOptimizeForQueryHintMatcher(IMatcher UnknownPropMatcher)
    {
        return new MatcherProcessor.TSqlOptimizeForQueryHintMatcher(UnknownPropMatcher);
    }
    //TSqlOptimizeForUnknown
    public virtual IMatcher CreateTSqlOptimizeForUnknownMatcher()
    {
        // Returns a childless matcher. CreateTSqlOptimizeForQueryHintMatcher above takes such a
        // matcher through its UnknownPropMatcher parameter, typed IMatcher, so this result fits
        // there without conversion.
        return new MatcherProcessor.TSqlOptimizeForUnknownMatcher();
    }
    //TSqlOptimizeForVariable
    public virtual IMatcher CreateTSqlOptimizeForVariableMatcher(ISeqMatcher<TSqlOptimizeForVariableItem> VariableItemPropMatcher)
    {
        // Takes a sequence over TSqlOptimizeForVariableItem. Its element matchers would come from
        // CreateTSqlOptimizeForVariableItemMatcher just below.
        return new MatcherProcessor.TSqlOptimizeForVariableMatcher(VariableItemPropMatcher);
    }
    //TSqlOptimizeForVariableItem
    public virtual IMatcher CreateTSqlOptimizeForVariableItemMatcher(IMatcher VariablePropMatcher, OptionMatcher EqualPropMatcher, ChoiceMatcher ValuePropMatcher)
    {
        // ValuePropMatcher must be a ChoiceMatcher. A value whose static type is IMatcher, as
        // every factory here returns, cannot be passed without an explicit conversion.
        return new MatcherProcessor.TSqlOptimizeForVariableItemMatcher(VariablePropMatcher, EqualPropMatcher, ValuePropMatcher);
    }
    //TSqlTableQueryHint
    public virtual IMatcher CreateTSqlTableQueryHintMatcher(IMatcher ExposedObjectNamePropMatcher, OptionMatcher CommaPropMatcher, ISeqMatcher<TSqlTableHint> TableHintSequencePropMatcher)
    {
        // The hint sequence is typed over TSqlTableHint. The exposed object name is a plain
        // IMatcher and the comma an OptionMatcher sitting between them.
        return new MatcherProcessor.TSqlTableQueryHintMatcher(ExposedObjectNamePropMatcher, CommaPropMatcher, TableHintSequencePropMatcher);
    }
    //TSqlUnionJoinHint
    public virtual IMatcher CreateTSqlUnionJoinHintMatcher(IMatcher FirstKeywordPropMatcher, IMatcher SecondKeywordPropMatcher)
    {
        // FirstKeywordPropMatcher and SecondKeywordPropMatcher are both IMatcher. Their order
        // carries the meaning and is not checked by the compiler.
        return new MatcherProcessor.TSqlUnionJoinHintMatcher(FirstKeywordPropMatcher, SecondKeywordPropMatcher);
    }
    //TSqlUseHintName
    public virtual IMatcher CreateTSqlUseHintNameMatcher(IMatcher ExprPropMatcher)
    {
        return new MatcherProcessor.TSqlUseHintNameMatcher(ExprPropMatcher);
    }
    //TSqlUsePlanN
    public virtual IMatcher CreateTSqlUsePlanNMatcher(IMatcher NLiteralExprPropMatcher)
    {
        return new MatcherProcessor.TSqlUsePlanNMatcher(NLiteralExprPropMatcher);
    }
    //TSqlQueryHintOption
    public virtual IMatcher CreateTSqlQueryHintOptionMatcher(IMatcher HintOperationPropMatcher, IMatcher HintActionPropMatcher)
    {
        return new MatcherProcessor.TSqlQueryHintOptionMatcher(HintOperationPropMatcher, HintActionPropMatcher);
    }
    //TSqlInsertBodyStatement
    public virtual IMatcher CreateTSqlInsertBodyStatementMatcher(OptionMatcher TopPropMatcher, OptionMatcher OutputClausePropMatcher, IMatcher IntoBodyPropMatcher)
    {
        // TopPropMatcher and OutputClausePropMatcher share the OptionMatcher type.
        // IntoBodyPropMatcher, last, is the only plain IMatcher argument.
        return new MatcherProcessor.TSqlInsertBodyStatementMatcher(TopPropMatcher, OutputClausePropMatcher, IntoBodyPropMatcher);
    }
    //TSqlInsertIntoBodyStatement
    public virtual IMatcher CreateTSqlInsertIntoBodyStatementMatcher(OptionMatcher IntoPropMatcher, IMatcher InsertionTargetPropMatcher, OptionMatcher WithTableHintPropMatcher, OptionMatcher ColumnListPropMatcher, OptionMatcher OutputClausePropMatcher, OptionMatcher DefaultValuesPropMatcher, OptionMatcher InsertBodyPropMatcher)
    {
        // Seven arguments, six of them OptionMatcher, with only InsertionTargetPropMatcher as
        // IMatcher in second place. This is the call where a transposed argument is easiest to
        // miss, so it must mirror the constructor exactly.
        return new MatcherProcessor.TSqlInsertIntoBodyStatementMatcher(IntoPropMatcher, InsertionTargetPropMatcher, WithTableHintPropMatcher, ColumnListPropMatcher, OutputClausePropMatcher, DefaultValuesPropMatcher, InsertBodyPropMatcher);
    }
    // TSqlInsertIntoExecute
    public virtual IMatcher CreateTSqlInsertIntoExecuteMatcher(IMatcher ExecutePropMatcher)
    {
        return new MatcherProcessor.TSqlInsertIntoExecuteMatcher(ExecutePropMatcher);
    }
    // TSqlInsertIntoValues
    public virtual IMatcher CreateTSqlInsertIntoValuesMatcher(ISeqMatcher<SqlExpr> RowListPropMatcher)
    {
        // The row list is a sequence matcher over SqlExpr, so each row is matched as an expression
        // element of that sequence.
        return new MatcherProcessor.TSqlInsertIntoValuesMatcher(RowListPropMatcher);
    }
    // TSqlInsertionTargetVariable
    public virtual IMatcher CreateTSqlInsertionTargetVariableMatcher(IMatcher AtNameExprPropMatcher)
    {
        // Takes one IMatcher for the at-name expression. A matcher from
        // CreateTSqlAtNameExprMatcher, returned as IMatcher, fits it directly.
        return new MatcherProcessor.TSqlInsertionTargetVariableMatcher(AtNameExprPropMatcher);
    }
    //TSqlAtName
    public virtual IMatcher CreateTSqlAtNameMatcher(IMatcher NamePropMatcher, OptionMatcher DotPropMatcher, OptionMatcher RightNamePropMatcher)
    {
        // NamePropMatcher is required-typed while DotPropMatcher and RightNamePropMatcher are
        // OptionMatcher. The two trailing arguments rely on order alone.
        return new MatcherProcessor.TSqlAtNameMatcher(NamePropMatcher, DotPropMatcher, RightNamePropMatcher);
    }
    //TSqlDotSimpleName
    public virtual IMatcher CreateTSqlDotSimpleNameMatcher(IMatcher NamePropMatcher)
    {
        return new MatcherProcessor.TSqlDotSimpleNameMatcher(NamePropMatcher);
    }
    //TSqlSysName
    public virtual IMatcher CreateTSqlSysNameMatcher(IMatcher NamePropMatcher)
    {
        return new MatcherProcessor.TSqlSysNameMatcher(NamePropMatcher);
    }
    //TSqlLegacyNotGt
    public virtual IMatcher CreateTSqlLegacyNotGtMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        // This and the next four factories share the signature (IMatcher, IMatcher). Both the
        // choice of method and the left-then-right order are unchecked by the compiler.
        return new MatcherProcessor.TSqlLegacyNotGtMatcher(LeftPropMatcher, RightPropMatcher);
    }
    //TSqlLegacyNotLt
    public virtual IMatcher CreateTSqlLegacyNotLtMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new MatcherProcessor.TSqlLegacyNotLtMatcher(LeftPropMatcher, RightPropMatcher);
    }
    //TSqlNotGreaterThan
    public virtual IMatcher CreateTSqlNotGreaterThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new MatcherProcessor.TSqlNotGreaterThanMatcher(LeftPropMatcher, RightPropMatcher);
    }
    //TSqlNotLessThan
    public virtual IMatcher CreateTSqlNotLessThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new MatcherProcessor.TSqlNotLessThanMatcher(LeftPropMatcher, RightPropMatcher);
    }
    //TSqlScopeResolution
    public virtual IMatcher CreateTSqlScopeResolutionMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        // Same two-argument shape as the comparison factories just above. Left is passed before
        // right, as for the others.
        return new MatcherProcessor.TSqlScopeResolutionMatcher(LeftPropMatcher, RightPropMatcher);
    }
    //TSqlFileFilegroupOption
    public virtual IMatcher CreateTSqlFileFilegroupOptionMatcher(IMatcher FileFilegroupPropMatcher, IMatcher ExpressionPropMatcher)
    {
        return new MatcherProcessor.TSqlFileFilegroupOptionMatcher(FileFilegroupPropMatcher, ExpressionPropMatcher);
    }
    //TSqlFileOrFilegroups
    public virtual IMatcher CreateTSqlFileOrFilegroupsMatcher(ChoiceMatcher FileOrFileGroupPropMatcher)
    {
        // Like the optimize-for item factory, this takes a ChoiceMatcher. That is its only
        // argument, so the result is built entirely from that choice.
        return new MatcherProcessor.TSqlFileOrFilegroupsMatcher(FileOrFileGroupPropMatcher);
    }
    //TSqlFilePasswordRestoreOption
    public virtual IMatcher CreateTSqlFilePasswordRestoreOptionMatcher(IMatcher FileOrPasswordKeywordPropMatcher, IMatcher ValuePropMatcher, OptionMatcher RecoveryOptionPropMatcher)
    {
        // RecoveryOptionPropMatcher, an OptionMatcher, comes last. The same parameter name also
        // ends the filestream, move-to-sequence and point-in-time factories below.
        return new MatcherProcessor.TSqlFilePasswordRestoreOptionMatcher(FileOrPasswordKeywordPropMatcher, ValuePropMatcher, RecoveryOptionPropMatcher);
    }
    //TSqlFilestreamWithOption
    public virtual IMatcher CreateTSqlFilestreamWithOptionMatcher(IMatcher DirectoryNamePropMatcher, OptionMatcher RecoveryOptionPropMatcher)
    {
        return new MatcherProcessor.TSqlFilestreamWithOptionMatcher(DirectoryNamePropMatcher, RecoveryOptionPropMatcher);
    }
    //TSqlFromBackupDevice
    public virtual IMatcher CreateTSqlFromBackupDeviceMatcher(OptionMatcher BackupDeviceOptionPropMatcher, OptionMatcher EqualPropMatcher, IMatcher ExprPropMatcher)
    {
        // BackupDeviceOptionPropMatcher and EqualPropMatcher are both OptionMatcher ahead of the
        // required-typed ExprPropMatcher, so the first two depend on position.
        return new MatcherProcessor.TSqlFromBackupDeviceMatcher(BackupDeviceOptionPropMatcher, EqualPropMatcher, ExprPropMatcher);
    }
    //TSqlMoveTo
    public virtual IMatcher CreateTSqlMoveToMatcher(IMatcher SourcePropMatcher, IMatcher TargetPropMatcher)
    {
        // Source then target, both IMatcher. Passing them the other way round compiles and builds
        // the reversed move.
        return new MatcherProcessor.TSqlMoveToMatcher(SourcePropMatcher, TargetPropMatcher);
    }
    //TSqlMoveToSequence
    public virtual IMatcher CreateTSqlMoveToSequenceMatcher(ISeqMatcher<TSqlMoveTo> MoveToPropMatcher, OptionMatcher RecoveryOptionPropMatcher)
    {
        // The sequence is typed over TSqlMoveTo. Its elements would be matched by matchers built
        // with CreateTSqlMoveToMatcher.
        return new MatcherProcessor.TSqlMoveToSequenceMatcher(MoveToPropMatcher, RecoveryOptionPropMatcher);
    }
    //TSqlPointInTimeWithOption
    public virtual IMatcher CreateTSqlPointInTimeWithOptionMatcher(IMatcher PointInTimePropMatcher, OptionMatcher AfterPropMatcher, OptionMatcher DateTimeExpressionPropMatcher, OptionMatcher RecoveryOptionPropMatcher)
    {
        // PointInTimePropMatcher is the only plain IMatcher. The three OptionMatcher arguments
        // after it are told apart only by position.
        return new MatcherProcessor.TSqlPointInTimeWithOptionMatcher(PointInTimePropMatcher, AfterPropMatcher, DateTimeExpressionPropMatcher, RecoveryOptionPropMatcher);
    }
    //TSqlRecoveryOptionKeyword
    public virtual IMatcher CreateTSqlRecoveryOptionKeywordMatcher(IMatcher RecoveryKeywordPropMatcher, OptionMatcher RecoveryOptionPropMatcher)
    {
        return new MatcherProcessor.TSqlRecoveryOptionKeywordMatcher(RecoveryKeywordPropMatcher, RecoveryOptionPropMatcher);
    }
    //TSqlRestoreBody
    public virtual IMatcher CreateTSqlRestoreBodyMatcher(OptionMatcher FromBackupDevicePropMatcher, OptionMatcher WithRestoreOptionPropMatcher)
    {
        // Both arguments are OptionMatcher, so from-device and with-option must be passed in this
        // order.
        return new MatcherProcessor.TSqlRestoreBodyMatcher(FromBackupDevicePropMatcher, WithRestoreOptionPropMatcher);
    }
    //TSqlRestoreDatabaseBase
    public virtual IMatcher CreateTSqlRestoreDatabaseBaseMatcher(IMatcher DatabaseNamePropMatcher, OptionMatcher RestoreDatabaseBodyPropMatcher)
    {
        // DatabaseNamePropMatcher is required-typed and RestoreDatabaseBodyPropMatcher
        // optional-typed. The body matcher would typically wrap one from
        // CreateTSqlRestoreBodyMatcher.
        return new MatcherProcessor.TSqlRestoreDatabaseBaseMatcher(DatabaseNamePropMatcher, RestoreDatabaseBodyPropMatcher);
    }
}

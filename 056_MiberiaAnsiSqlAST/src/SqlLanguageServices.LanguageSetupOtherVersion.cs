/*
 * Builds the SQL language table as one LanguageSetup value. The table has three parts: a jagged
 * array of integer sets over SqlTaggedConstants kinds, an array of compound names, and a
 * dictionary from each name to its index. __setDefinitions starts with one single-constant row for
 * each compound, in the same order as __sqlCompoundNames. Single-constant rows for keyword,
 * punctuation and token kinds follow, and after them come rows that list several kinds together.
 * __sqlCompoundMap maps each name back to its position in the names array, so the two must be
 * edited together. The method writes the result into the caller's out variable and returns a ref
 * to that same variable.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    /// <summary>
    /// Holds the SQL table builder below. Nothing is kept in a field, so every call of the builder
    /// allocates fresh arrays and a fresh dictionary, and callers that want one shared table must
    /// keep the result themselves.
    /// </summary>
    public class SqlLanguageServices
        : LanguageServices
    {
        /// <summary>
        /// Coverage tools are told to skip this method; it is table data with no branches, so a
        /// line count adds nothing. The method is private (no access modifier) and static. Its out
        /// parameter is marked UnscopedRef, which lifts the implicit scoping C# puts on out
        /// parameters and lets the method return that parameter by ref. The returned ref and the
        /// caller's variable are therefore one storage location, and assigning through either
        /// changes both.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static ref LanguageSetup CreateLanguageSetup([System.Diagnostics.CodeAnalysis.UnscopedRef] out LanguageSetup setup)
        {
            // Array.Empty<int>() gives a cached zero-length array, and this one instance fills
            // every empty row in __setDefinitions. Those rows are therefore the same object and
            // compare equal by reference. They also have no elements, so nothing can be written
            // into them. An empty row still takes up a position, so it shifts the index of every
            // row after it.
            int[] empty_array = System.Array.Empty<int>();
            // Rows are found by position, so inserting, removing or reordering a row moves every
            // row after it to a new index. For example, row 0 is {AlterRoutineStatement}; it lines
            // up with __sqlCompoundNames[0] and with map value 0. The leading single-constant rows
            // end with the keyword and token kinds, from ActionKeyword through TypeAliasKeyword,
            // and none of those kinds has an entry in the names array or the map. The grouped rows
            // come after them and are broken up by several empty_array rows. Some groups appear
            // more than once, such as {GrantStatement, RevokeStatement} and the three parameter
            // modes, and each copy has its own position.
            int[][] __setDefinitions = new int[][]
            {
                new int[] { SqlTaggedConstants.AlterRoutineStatement },
                new int[] { SqlTaggedConstants.AlterSequenceStatement },
                new int[] { SqlTaggedConstants.AddColumnTableElement },
                new int[] { SqlTaggedConstants.AddColumnScopeClause },
                new int[] { SqlTaggedConstants.AlterColumnDataTypeClause },
                new int[] { SqlTaggedConstants.AlterDropColumnDefaultClause },
                new int[] { SqlTaggedConstants.AlterIdentityColumnSpecification1 },
                new int[] { SqlTaggedConstants.AlterIdentityColumnSpecification2 },
                new int[] { SqlTaggedConstants.AlterTableDropColumnDefaultClause },
                new int[] { SqlTaggedConstants.DropColumnNotNullClause },
                new int[] { SqlTaggedConstants.DropColumnScopeClause },
                new int[] { SqlTaggedConstants.DropGenerationExpressionClause },
                new int[] { SqlTaggedConstants.DropIdentityPropertyClause },
                new int[] { SqlTaggedConstants.SetColumnDefaultClause },
                new int[] { SqlTaggedConstants.SetColumnNotNullClause },
                new int[] { SqlTaggedConstants.TableSetColumnDefaultClause },
                new int[] { SqlTaggedConstants.DropColumnDefinition },
                new int[] { SqlTaggedConstants.DropSystemVersioningClause },
                new int[] { SqlTaggedConstants.DropTableConstraintDefinition },
                new int[] { SqlTaggedConstants.DropTablePeriodDefinition },
                new int[] { SqlTaggedConstants.AddSystemTimePeriodColumnList },
                new int[] { SqlTaggedConstants.AddSystemVersioningClause },
                new int[] { SqlTaggedConstants.AddTableElement },
                new int[] { SqlTaggedConstants.AlterColumnDefinition },
                new int[] { SqlTaggedConstants.AlterRename },
                new int[] { SqlTaggedConstants.AlterTableAttachPartition },
                new int[] { SqlTaggedConstants.AlterTableConstraintDefinition },
                new int[] { SqlTaggedConstants.AlterTableDetachPartition },
                new int[] { SqlTaggedConstants.AlterTableRename },
                new int[] { SqlTaggedConstants.DropTableAction },
                new int[] { SqlTaggedConstants.OwnerTo },
                new int[] { SqlTaggedConstants.AddAttributeElement },
                new int[] { SqlTaggedConstants.DropAttributeElement },
                new int[] { SqlTaggedConstants.AlterTypeStatement },
                new int[] { SqlTaggedConstants.AlterIndex },
                new int[] { SqlTaggedConstants.AlterSynonym },
                new int[] { SqlTaggedConstants.AlterTableStatement },
                new int[] { SqlTaggedConstants.AlterViewStatement },
                new int[] { SqlTaggedConstants.DatetimeFieldKeyword },
                new int[] { SqlTaggedConstants.TimeZoneHour },
                new int[] { SqlTaggedConstants.TimeZoneMinute },
                new int[] { SqlTaggedConstants.CommentClause },
                new int[] { SqlTaggedConstants.AndNoChain },
                new int[] { SqlTaggedConstants.Commit },
                new int[] { SqlTaggedConstants.Call },
                new int[] { SqlTaggedConstants.ReturnStatement },
                new int[] { SqlTaggedConstants.AscOrDescIndexColumnItem },
                new int[] { SqlTaggedConstants.CreateIndex },
                new int[] { SqlTaggedConstants.IndexElement },
                new int[] { SqlTaggedConstants.IndexOption },
                new int[] { SqlTaggedConstants.TableIndexDefinition },
                new int[] { SqlTaggedConstants.Cache },
                new int[] { SqlTaggedConstants.Cycle },
                new int[] { SqlTaggedConstants.MaxValueSequence },
                new int[] { SqlTaggedConstants.MinValueSequence },
                new int[] { SqlTaggedConstants.NoCache },
                new int[] { SqlTaggedConstants.NoCacheNoSpaces },
                new int[] { SqlTaggedConstants.NoCycleNoSpaces },
                new int[] { SqlTaggedConstants.NoMaxValue },
                new int[] { SqlTaggedConstants.NoMaxValueNoSpaces },
                new int[] { SqlTaggedConstants.NoMinValue },
                new int[] { SqlTaggedConstants.NoMinValueNoSpaces },
                new int[] { SqlTaggedConstants.NoOrderNoSpaces },
                new int[] { SqlTaggedConstants.Order },
                new int[] { SqlTaggedConstants.SequenceGeneratorIncrement },
                new int[] { SqlTaggedConstants.SequenceGeneratorIncrementByOption },
                new int[] { SqlTaggedConstants.SequenceGeneratorMaxValue },
                new int[] { SqlTaggedConstants.SequenceGeneratorMinValue },
                new int[] { SqlTaggedConstants.AlwaysOrDefault },
                new int[] { SqlTaggedConstants.CommonSequenceGeneratorOptions },
                new int[] { SqlTaggedConstants.GeneratedAsIdentity },
                new int[] { SqlTaggedConstants.GeneratedAsRow },
                new int[] { SqlTaggedConstants.GeneratedClause },
                new int[] { SqlTaggedConstants.SequenceGeneratorRenameOption },
                new int[] { SqlTaggedConstants.SequenceGeneratorSetSchemaOption },
                new int[] { SqlTaggedConstants.SequenceGeneratorStartValue },
                new int[] { SqlTaggedConstants.SequenceGeneratorStartWithOption },
                new int[] { SqlTaggedConstants.CheckColumnConstraint },
                new int[] { SqlTaggedConstants.ColumnConstraint },
                new int[] { SqlTaggedConstants.ConstraintNameDefinition },
                new int[] { SqlTaggedConstants.DefaultColumnConstraint },
                new int[] { SqlTaggedConstants.IdentityColumnOption },
                new int[] { SqlTaggedConstants.NullColumnConstraint },
                new int[] { SqlTaggedConstants.ReferencesColumnConstraint },
                new int[] { SqlTaggedConstants.UniqueColumnConstraint },
                new int[] { SqlTaggedConstants.CreateExternalTable },
                new int[] { SqlTaggedConstants.CreateExternalTableStart },
                new int[] { SqlTaggedConstants.AsSubqueryClause },
                new int[] { SqlTaggedConstants.Cluster },
                new int[] { SqlTaggedConstants.ClusterBy },
                new int[] { SqlTaggedConstants.ColumnDefinition },
                new int[] { SqlTaggedConstants.CreateTable },
                new int[] { SqlTaggedConstants.CreateTableOnCommit },
                new int[] { SqlTaggedConstants.CreateTableStart },
                new int[] { SqlTaggedConstants.DeclareTableStart },
                new int[] { SqlTaggedConstants.LikeClauseColumnDefaultOption },
                new int[] { SqlTaggedConstants.LikeClauseGenerationOption },
                new int[] { SqlTaggedConstants.LikeClauseIdentityOption },
                new int[] { SqlTaggedConstants.PartitionBy },
                new int[] { SqlTaggedConstants.TableElementList },
                new int[] { SqlTaggedConstants.TableLikeClause },
                new int[] { SqlTaggedConstants.TablePeriodDefinition },
                new int[] { SqlTaggedConstants.TemporaryScope },
                new int[] { SqlTaggedConstants.WithSystemVersioning },
                new int[] { SqlTaggedConstants.CreateType },
                new int[] { SqlTaggedConstants.CreateTypeBody },
                new int[] { SqlTaggedConstants.CreateTypeDefinition },
                new int[] { SqlTaggedConstants.CreateTypeElement },
                new int[] { SqlTaggedConstants.CreateTypeElementList },
                new int[] { SqlTaggedConstants.CreateTypeOption },
                new int[] { SqlTaggedConstants.CreateTypeOptionList },
                new int[] { SqlTaggedConstants.CreateTypePredefinedDefinition },
                new int[] { SqlTaggedConstants.CreateTypeStart },
                new int[] { SqlTaggedConstants.CreateTypeSubtypeClause },
                new int[] { SqlTaggedConstants.ViewQueryExpression },
                new int[] { SqlTaggedConstants.CursorDeclare },
                new int[] { SqlTaggedConstants.WithHold },
                new int[] { SqlTaggedConstants.WithoutHold },
                new int[] { SqlTaggedConstants.CursorMoveStatement },
                new int[] { SqlTaggedConstants.CursorProperties },
                new int[] { SqlTaggedConstants.WithReturn },
                new int[] { SqlTaggedConstants.WithoutReturn },
                new int[] { SqlTaggedConstants.CursorScrollability },
                new int[] { SqlTaggedConstants.SensitiveCursor },
                new int[] { SqlTaggedConstants.InsensitiveCursor },
                new int[] { SqlTaggedConstants.AsensitiveCursor },
                new int[] { SqlTaggedConstants.CursorSetQueryOrName },
                new int[] { SqlTaggedConstants.OpenStatement },
                new int[] { SqlTaggedConstants.ActionKeywordValue },
                new int[] { SqlTaggedConstants.ActionPrivileges },
                new int[] { SqlTaggedConstants.ActionSelectMethodList },
                new int[] { SqlTaggedConstants.AdminOptionFor },
                new int[] { SqlTaggedConstants.AllPrivileges },
                new int[] { SqlTaggedConstants.AllSchemaPrivileges },
                new int[] { SqlTaggedConstants.CharacterSetPrivileges },
                new int[] { SqlTaggedConstants.DataTypeList },
                new int[] { SqlTaggedConstants.GrantedByDefaultOption },
                new int[] { SqlTaggedConstants.GrantedByGrantor },
                new int[] { SqlTaggedConstants.GrantOptionFor },
                new int[] { SqlTaggedConstants.GrantStatement },
                new int[] { SqlTaggedConstants.ObjectPrivilege },
                new int[] { SqlTaggedConstants.PrivilegedObject },
                new int[] { SqlTaggedConstants.PrivilegedObjectNames },
                new int[] { SqlTaggedConstants.Privileges },
                new int[] { SqlTaggedConstants.PublicRole },
                new int[] { SqlTaggedConstants.RevokeOperationOption },
                new int[] { SqlTaggedConstants.RevokeStatement },
                new int[] { SqlTaggedConstants.RoleName },
                new int[] { SqlTaggedConstants.RolePrivileges },
                new int[] { SqlTaggedConstants.RoutineDesignator },
                new int[] { SqlTaggedConstants.RoutinePrivileges },
                new int[] { SqlTaggedConstants.RoutineType },
                new int[] { SqlTaggedConstants.TablePrivileges },
                new int[] { SqlTaggedConstants.WithGrantOption },
                new int[] { SqlTaggedConstants.WithHierarchyOption },
                new int[] { SqlTaggedConstants.DateTimeValueFunction },
                new int[] { SqlTaggedConstants.DateTimeValueOption },
                new int[] { SqlTaggedConstants.AssignDefault },
                new int[] { SqlTaggedConstants.AssignEqual },
                new int[] { SqlTaggedConstants.DeclarationItemCommaList },
                new int[] { SqlTaggedConstants.DeclarationItemList },
                new int[] { SqlTaggedConstants.DeclarationItemWithSemiColon },
                new int[] { SqlTaggedConstants.DeclareStatement },
                new int[] { SqlTaggedConstants.LocalVariableAssignExpression },
                new int[] { SqlTaggedConstants.LocalVariableDeclare },
                new int[] { SqlTaggedConstants.AdvancedFunctionValueOption },
                new int[] { SqlTaggedConstants.DefaultAdvancedFunction },
                new int[] { SqlTaggedConstants.DefaultClause },
                new int[] { SqlTaggedConstants.DefaultOptionDateTimeValueFunction },
                new int[] { SqlTaggedConstants.DefaultOptionExpression },
                new int[] { SqlTaggedConstants.CreateFunction },
                new int[] { SqlTaggedConstants.CreateFunctionStart },
                new int[] { SqlTaggedConstants.CreateMaterializedView },
                new int[] { SqlTaggedConstants.CreateMethod },
                new int[] { SqlTaggedConstants.CreateProcedure },
                new int[] { SqlTaggedConstants.CreateProcedureStart },
                new int[] { SqlTaggedConstants.CreateView },
                new int[] { SqlTaggedConstants.CreateViewStart },
                new int[] { SqlTaggedConstants.DispatchClause },
                new int[] { SqlTaggedConstants.MaterializedOption },
                new int[] { SqlTaggedConstants.ParameterList },
                new int[] { SqlTaggedConstants.RightClause },
                new int[] { SqlTaggedConstants.SecurityClause },
                new int[] { SqlTaggedConstants.SecurityInvoker },
                new int[] { SqlTaggedConstants.SecurityDefiner },
                new int[] { SqlTaggedConstants.SequenceGeneratorDefinition },
                new int[] { SqlTaggedConstants.DummyDdlStart },
                new int[] { SqlTaggedConstants.DeleteStatement },
                new int[] { SqlTaggedConstants.ConditionInformation },
                new int[] { SqlTaggedConstants.ConditionName },
                new int[] { SqlTaggedConstants.ConditionSqlState },
                new int[] { SqlTaggedConstants.GetDiagnosticsException },
                new int[] { SqlTaggedConstants.GetDiagnosticsStatement },
                new int[] { SqlTaggedConstants.InformationItem },
                new int[] { SqlTaggedConstants.Resignal },
                new int[] { SqlTaggedConstants.Signal },
                new int[] { SqlTaggedConstants.SignalConditionInformationItem },
                new int[] { SqlTaggedConstants.SignalSet },
                new int[] { SqlTaggedConstants.DeallocatePrepared },
                new int[] { SqlTaggedConstants.PrepareStatement },
                new int[] { SqlTaggedConstants.Execute },
                new int[] { SqlTaggedConstants.ExecuteBodyArgumentList },
                new int[] { SqlTaggedConstants.ExecuteBodyDescriptor },
                new int[] { SqlTaggedConstants.ExecuteBodyExpr },
                new int[] { SqlTaggedConstants.ExecuteBodyInto },
                new int[] { SqlTaggedConstants.ExecuteBodyName },
                new int[] { SqlTaggedConstants.ExecuteBodyUsing },
                new int[] { SqlTaggedConstants.ExecuteImmediate },
                new int[] { SqlTaggedConstants.ExecuteStart },
                new int[] { SqlTaggedConstants.ExplicitRowValueConstructorList },
                new int[] { SqlTaggedConstants.RowValueConstructorElement },
                new int[] { SqlTaggedConstants.ArrayExpression },
                new int[] { SqlTaggedConstants.AsExpressionColumnOption },
                new int[] { SqlTaggedConstants.AsLiteral },
                new int[] { SqlTaggedConstants.CaseElse },
                new int[] { SqlTaggedConstants.CaseExpr },
                new int[] { SqlTaggedConstants.CaseWhen },
                new int[] { SqlTaggedConstants.CastSpecification },
                new int[] { SqlTaggedConstants.CharacterSubstringFunctionExpr },
                new int[] { SqlTaggedConstants.DimsExpr },
                new int[] { SqlTaggedConstants.DollarExpression },
                new int[] { SqlTaggedConstants.ExplicitCast },
                new int[] { SqlTaggedConstants.ExplicitLiteralCast },
                new int[] { SqlTaggedConstants.ExprAlias },
                new int[] { SqlTaggedConstants.ExprAsLiteral },
                new int[] { SqlTaggedConstants.ExprByQuery },
                new int[] { SqlTaggedConstants.ExprCollate },
                new int[] { SqlTaggedConstants.ExprOuterJoin },
                new int[] { SqlTaggedConstants.ExprS },
                new int[] { SqlTaggedConstants.GeneralSetFunction },
                new int[] { SqlTaggedConstants.GeneralSetFunctionAnsi },
                new int[] { SqlTaggedConstants.IsTrueFalsePredicate },
                new int[] { SqlTaggedConstants.MemberAccessExpr },
                new int[] { SqlTaggedConstants.MultiSetExpression },
                new int[] { SqlTaggedConstants.NameReplacementExpr },
                new int[] { SqlTaggedConstants.NewExpr },
                new int[] { SqlTaggedConstants.NextValueExpr },
                new int[] { SqlTaggedConstants.NLiteralExpr },
                new int[] { SqlTaggedConstants.OnOffExpr },
                new int[] { SqlTaggedConstants.ExprOut },
                new int[] { SqlTaggedConstants.OverExpression },
                new int[] { SqlTaggedConstants.OverlayFunction },
                new int[] { SqlTaggedConstants.OverlayUsingExpression },
                new int[] { SqlTaggedConstants.ParenthesizedExpr },
                new int[] { SqlTaggedConstants.PositionExpression },
                new int[] { SqlTaggedConstants.QualifiedNameExpr },
                new int[] { SqlTaggedConstants.RowValueExpressionLiteral },
                new int[] { SqlTaggedConstants.SingleNameExpr },
                new int[] { SqlTaggedConstants.TreatExpr },
                new int[] { SqlTaggedConstants.TrimFunction },
                new int[] { SqlTaggedConstants.TrimOperands },
                new int[] { SqlTaggedConstants.TrimOperandsSpec },
                new int[] { SqlTaggedConstants.LeadingTrimSpecification },
                new int[] { SqlTaggedConstants.TrailingTrimSpecification },
                new int[] { SqlTaggedConstants.BothTrimSpecification },
                new int[] { SqlTaggedConstants.UnnestFunction },
                new int[] { SqlTaggedConstants.UsingExpression },
                new int[] { SqlTaggedConstants.ValueExpressionInterval },
                new int[] { SqlTaggedConstants.CursorFetchOrientation },
                new int[] { SqlTaggedConstants.FetchAll },
                new int[] { SqlTaggedConstants.FetchFirst },
                new int[] { SqlTaggedConstants.FetchLast },
                new int[] { SqlTaggedConstants.FetchName },
                new int[] { SqlTaggedConstants.FetchNext },
                new int[] { SqlTaggedConstants.FetchPrior },
                new int[] { SqlTaggedConstants.FetchReference },
                new int[] { SqlTaggedConstants.FetchStatement },
                new int[] { SqlTaggedConstants.FetchStatementInto },
                new int[] { SqlTaggedConstants.ForKeywordPeriodAs },
                new int[] { SqlTaggedConstants.ForKeywordPeriodBetween },
                new int[] { SqlTaggedConstants.ForKeywordPeriodFrom },
                new int[] { SqlTaggedConstants.FromClause },
                new int[] { SqlTaggedConstants.CollectionDerivedTableFactor },
                new int[] { SqlTaggedConstants.CrossJoin },
                new int[] { SqlTaggedConstants.CrossOuterApplyClause },
                new int[] { SqlTaggedConstants.DataChangeDeltaTable },
                new int[] { SqlTaggedConstants.DataChangeFactor },
                new int[] { SqlTaggedConstants.DataDeleteStatement },
                new int[] { SqlTaggedConstants.DataInsertStatement },
                new int[] { SqlTaggedConstants.DataMergeStatement },
                new int[] { SqlTaggedConstants.DataUpdateStatement },
                new int[] { SqlTaggedConstants.DerivedTableFactor },
                new int[] { SqlTaggedConstants.FromValues },
                new int[] { SqlTaggedConstants.Inner },
                new int[] { SqlTaggedConstants.JoinColumnReferenceList },
                new int[] { SqlTaggedConstants.JoinedTable },
                new int[] { SqlTaggedConstants.JoinTypeOuter },
                new int[] { SqlTaggedConstants.LateralTableFactor },
                new int[] { SqlTaggedConstants.NamedColumnsJoin },
                new int[] { SqlTaggedConstants.NaturalQualifiedJoin },
                new int[] { SqlTaggedConstants.OnCondition },
                new int[] { SqlTaggedConstants.OnlyOuterSpec },
                new int[] { SqlTaggedConstants.OnlyOuterSpecFactor },
                new int[] { SqlTaggedConstants.ParenthesizedJoinedTable },
                new int[] { SqlTaggedConstants.PartitionedJoinTable },
                new int[] { SqlTaggedConstants.TableFunctionFactor },
                new int[] { SqlTaggedConstants.TableOrQueryFactor },
                new int[] { SqlTaggedConstants.TableOrQueryFactorExpression },
                new int[] { SqlTaggedConstants.XmlTableFactor },
                new int[] { SqlTaggedConstants.AsNamePostArgument },
                new int[] { SqlTaggedConstants.ForExprPostArgument },
                new int[] { SqlTaggedConstants.FromExprPostArgument },
                new int[] { SqlTaggedConstants.CompositeArgument },
                new int[] { SqlTaggedConstants.CompositeFunction },
                new int[] { SqlTaggedConstants.FunctionExpr },
                new int[] { SqlTaggedConstants.XmlQuery },
                new int[] { SqlTaggedConstants.XmlColumnForOrdinality },
                new int[] { SqlTaggedConstants.XmlColumns },
                new int[] { SqlTaggedConstants.XmlPassingClause },
                new int[] { SqlTaggedConstants.XmlPassingClauseExpr },
                new int[] { SqlTaggedConstants.XmlRegularColumnDefinition },
                new int[] { SqlTaggedConstants.XmlRegularColumnDefinitionDefault },
                new int[] { SqlTaggedConstants.XmlRegularColumnsDefinitionPath },
                new int[] { SqlTaggedConstants.XmlTableFunction },
                new int[] { SqlTaggedConstants.AlterExternalProcedureGrant },
                new int[] { SqlTaggedConstants.AlterFunctionGrant },
                new int[] { SqlTaggedConstants.AlterProcedureGrant },
                new int[] { SqlTaggedConstants.CreateAuthorizationGrant },
                new int[] { SqlTaggedConstants.CreateExternalProcedureGrant },
                new int[] { SqlTaggedConstants.CreateFunctionGrant },
                new int[] { SqlTaggedConstants.CreateProcedureGrant },
                new int[] { SqlTaggedConstants.CreateProfileGrant },
                new int[] { SqlTaggedConstants.CreateRoleGrant },
                new int[] { SqlTaggedConstants.CreateTableGrant },
                new int[] { SqlTaggedConstants.CreateTriggerGrant },
                new int[] { SqlTaggedConstants.CreateUserGrant },
                new int[] { SqlTaggedConstants.CreateViewGrant },
                new int[] { SqlTaggedConstants.DeleteGrant },
                new int[] { SqlTaggedConstants.DropAuthorizationGrant },
                new int[] { SqlTaggedConstants.DropFunctionGrant },
                new int[] { SqlTaggedConstants.DropGrant },
                new int[] { SqlTaggedConstants.DropProcedureGrant },
                new int[] { SqlTaggedConstants.DropProfileGrant },
                new int[] { SqlTaggedConstants.DropRoleGrant },
                new int[] { SqlTaggedConstants.DropTableGrant },
                new int[] { SqlTaggedConstants.DropTriggerGrant },
                new int[] { SqlTaggedConstants.DropUserGrant },
                new int[] { SqlTaggedConstants.DropViewGrant },
                new int[] { SqlTaggedConstants.ExecuteFunctionGrant },
                new int[] { SqlTaggedConstants.ExecuteGrant },
                new int[] { SqlTaggedConstants.ExecuteProcedureGrant },
                new int[] { SqlTaggedConstants.GrantedNames },
                new int[] { SqlTaggedConstants.GrantedPrivilege },
                new int[] { SqlTaggedConstants.GrantGrant },
                new int[] { SqlTaggedConstants.IndexGrant },
                new int[] { SqlTaggedConstants.InsertGrant },
                new int[] { SqlTaggedConstants.TruncateGrant },
                new int[] { SqlTaggedConstants.ProcedureGrant },
                new int[] { SqlTaggedConstants.ReferencesGrant },
                new int[] { SqlTaggedConstants.SelectGrant },
                new int[] { SqlTaggedConstants.TableGrant },
                new int[] { SqlTaggedConstants.TriggerGrant },
                new int[] { SqlTaggedConstants.UpdateGrant },
                new int[] { SqlTaggedConstants.UserGrant },
                new int[] { SqlTaggedConstants.ViewGrant },
                new int[] { SqlTaggedConstants.EmptyGroupingSet },
                new int[] { SqlTaggedConstants.GroupingExpr },
                new int[] { SqlTaggedConstants.GroupingSets },
                new int[] { SqlTaggedConstants.ConnectBy },
                new int[] { SqlTaggedConstants.HierarchicalQueryClause },
                new int[] { SqlTaggedConstants.StartWith },
                new int[] { SqlTaggedConstants.BaseIf },
                new int[] { SqlTaggedConstants.Else },
                new int[] { SqlTaggedConstants.ElseIf },
                new int[] { SqlTaggedConstants.ElseIfStartDefinition },
                new int[] { SqlTaggedConstants.ElsIfStartDefinition },
                new int[] { SqlTaggedConstants.IfStatement },
                new int[] { SqlTaggedConstants.InsertColumnList },
                new int[] { SqlTaggedConstants.InsertIntoBody },
                new int[] { SqlTaggedConstants.InsertionTargetName },
                new int[] { SqlTaggedConstants.InsertStartKeyword },
                new int[] { SqlTaggedConstants.InsertStatement },
                new int[] { SqlTaggedConstants.InsertValuesConstructor },
                new int[] { SqlTaggedConstants.InsertValuesDefaultValues },
                new int[] { SqlTaggedConstants.InsertValuesSubQuery },
                new int[] { SqlTaggedConstants.JsonColumnWrapperBehavior },
                new int[] { SqlTaggedConstants.JsonQuotesBehavior },
                new int[] { SqlTaggedConstants.JsonTableFormattedColumnDefinition },
                new int[] { SqlTaggedConstants.JsonTableNestedColumns },
                new int[] { SqlTaggedConstants.JsonTableOrdinalityColumnDefinition },
                new int[] { SqlTaggedConstants.JsonTableRegularColumnDefinition },
                new int[] { SqlTaggedConstants.WithConditionalUnconditionalArray },
                new int[] { SqlTaggedConstants.WithoutArray },
                new int[] { SqlTaggedConstants.DefaultExprBehavior },
                new int[] { SqlTaggedConstants.EmptyArrayBehavior },
                new int[] { SqlTaggedConstants.EmptyBehavior },
                new int[] { SqlTaggedConstants.EmptyObjectBehavior },
                new int[] { SqlTaggedConstants.ErrorBehavior },
                new int[] { SqlTaggedConstants.JsonAPICommonSyntax },
                new int[] { SqlTaggedConstants.JsonArgument },
                new int[] { SqlTaggedConstants.JsonInputClause },
                new int[] { SqlTaggedConstants.JsonPassingClause },
                new int[] { SqlTaggedConstants.JsonTable },
                new int[] { SqlTaggedConstants.JsonTableBehavior },
                new int[] { SqlTaggedConstants.JsonTableColumnsClause },
                new int[] { SqlTaggedConstants.JsonTableColumnsValue },
                new int[] { SqlTaggedConstants.JsonValueExpression },
                new int[] { SqlTaggedConstants.NullBehavior },
                new int[] { SqlTaggedConstants.EndLabeledStat },
                new int[] { SqlTaggedConstants.LabeledStat },
                new int[] { SqlTaggedConstants.BaseLabel },
                new int[] { SqlTaggedConstants.LabelNameColon },
                new int[] { SqlTaggedConstants.LabelTagged },
                new int[] { SqlTaggedConstants.ListaggFunction },
                new int[] { SqlTaggedConstants.ListaggOverflowClause },
                new int[] { SqlTaggedConstants.ListaggOverflowTruncate },
                new int[] { SqlTaggedConstants.WithOrWithoutCount },
                new int[] { SqlTaggedConstants.DateLiteral },
                new int[] { SqlTaggedConstants.IntervalLiteral },
                new int[] { SqlTaggedConstants.LiteralExpr },
                new int[] { SqlTaggedConstants.PlusOperator },
                new int[] { SqlTaggedConstants.MinusOperator },
                new int[] { SqlTaggedConstants.SignedNumericLiteral },
                new int[] { SqlTaggedConstants.TimeLiteral },
                new int[] { SqlTaggedConstants.TimestampLiteral },
                new int[] { SqlTaggedConstants.UnicodeCharacterStringLiteral },
                new int[] { SqlTaggedConstants.ForceDropTableOption },
                new int[] { SqlTaggedConstants.PurgeDropTableOption },
                new int[] { SqlTaggedConstants.CascadeDropBehavior },
                new int[] { SqlTaggedConstants.DropFunction },
                new int[] { SqlTaggedConstants.DropIndex },
                new int[] { SqlTaggedConstants.DropMaterializedView },
                new int[] { SqlTaggedConstants.DropProcedure },
                new int[] { SqlTaggedConstants.DropProcedureStart },
                new int[] { SqlTaggedConstants.DropSequenceStatement },
                new int[] { SqlTaggedConstants.DropTableStatement },
                new int[] { SqlTaggedConstants.DropTrigger },
                new int[] { SqlTaggedConstants.DropViewStatement },
                new int[] { SqlTaggedConstants.IndexOnObject },
                new int[] { SqlTaggedConstants.RestrictDropBehavior },
                new int[] { SqlTaggedConstants.IsolationLevelReadCommitted },
                new int[] { SqlTaggedConstants.IsolationLevelReadUncommitted },
                new int[] { SqlTaggedConstants.IsolationLevelRepeatableRead },
                new int[] { SqlTaggedConstants.IsolationLevelSerializable },
                new int[] { SqlTaggedConstants.SessionTransactionCharacteristics },
                new int[] { SqlTaggedConstants.SetSession },
                new int[] { SqlTaggedConstants.SetSessionCharacteristics },
                new int[] { SqlTaggedConstants.TransactionModeAccessReadOnly },
                new int[] { SqlTaggedConstants.TransactionModeAccessReadWrite },
                new int[] { SqlTaggedConstants.TransactionModeDiagnosticsSize },
                new int[] { SqlTaggedConstants.TransactionModeIsolationLevel },
                new int[] { SqlTaggedConstants.ByTargetSource },
                new int[] { SqlTaggedConstants.MergeDeleteSpecification },
                new int[] { SqlTaggedConstants.MergeInsertDefaultValuesBody },
                new int[] { SqlTaggedConstants.MergeInsertSpecification },
                new int[] { SqlTaggedConstants.MergeInsertValuesBody },
                new int[] { SqlTaggedConstants.MergeStatement },
                new int[] { SqlTaggedConstants.MergeTargetName },
                new int[] { SqlTaggedConstants.MergeTargetQuery },
                new int[] { SqlTaggedConstants.MergeUpdateSpecification },
                new int[] { SqlTaggedConstants.MergeUsingTableReference },
                new int[] { SqlTaggedConstants.MergeWhenMatchedClause },
                new int[] { SqlTaggedConstants.OutputClause },
                new int[] { SqlTaggedConstants.DotName },
                new int[] { SqlTaggedConstants.NameReplacement },
                new int[] { SqlTaggedConstants.ReferencedName },
                new int[] { SqlTaggedConstants.SimpleName },
                new int[] { SqlTaggedConstants.Concatenation },
                new int[] { SqlTaggedConstants.Deference },
                new int[] { SqlTaggedConstants.Div },
                new int[] { SqlTaggedConstants.LogicalAnd },
                new int[] { SqlTaggedConstants.LogicalOr },
                new int[] { SqlTaggedConstants.LShift },
                new int[] { SqlTaggedConstants.Minus },
                new int[] { SqlTaggedConstants.Mult },
                new int[] { SqlTaggedConstants.Plus },
                new int[] { SqlTaggedConstants.RShift },
                new int[] { SqlTaggedConstants.And },
                new int[] { SqlTaggedConstants.Or },
                new int[] { SqlTaggedConstants.Different },
                new int[] { SqlTaggedConstants.Eql },
                new int[] { SqlTaggedConstants.Gt },
                new int[] { SqlTaggedConstants.GtEq },
                new int[] { SqlTaggedConstants.LegacyDifferent },
                new int[] { SqlTaggedConstants.LegacyGtEq },
                new int[] { SqlTaggedConstants.LegacyLtEq },
                new int[] { SqlTaggedConstants.LegacyNotEq },
                new int[] { SqlTaggedConstants.Lt },
                new int[] { SqlTaggedConstants.LtEq },
                new int[] { SqlTaggedConstants.NotEq },
                new int[] { SqlTaggedConstants.BitwiseNot },
                new int[] { SqlTaggedConstants.Exists },
                new int[] { SqlTaggedConstants.Negate },
                new int[] { SqlTaggedConstants.Not },
                new int[] { SqlTaggedConstants.Positive },
                new int[] { SqlTaggedConstants.Prior },
                new int[] { SqlTaggedConstants.BetweenPredicate },
                new int[] { SqlTaggedConstants.BetweenPredicatePart2 },
                new int[] { SqlTaggedConstants.DistinctExpression },
                new int[] { SqlTaggedConstants.EscapeSpecifier },
                new int[] { SqlTaggedConstants.ExistsPredicate },
                new int[] { SqlTaggedConstants.ILikeExpression },
                new int[] { SqlTaggedConstants.InPredicate },
                new int[] { SqlTaggedConstants.LikeExpression },
                new int[] { SqlTaggedConstants.LikeRegexExpression },
                new int[] { SqlTaggedConstants.MatchExpression },
                new int[] { SqlTaggedConstants.MemberExpression },
                new int[] { SqlTaggedConstants.MultisetExcept },
                new int[] { SqlTaggedConstants.MultisetIntersect },
                new int[] { SqlTaggedConstants.MultisetUnion },
                new int[] { SqlTaggedConstants.NormalizedExpression },
                new int[] { SqlTaggedConstants.NullPredicate },
                new int[] { SqlTaggedConstants.NullPredicateIsNotNull },
                new int[] { SqlTaggedConstants.OverlapsExpression },
                new int[] { SqlTaggedConstants.PeriodContainsExpression },
                new int[] { SqlTaggedConstants.PeriodEqualsExpression },
                new int[] { SqlTaggedConstants.PeriodImPrecedesExpression },
                new int[] { SqlTaggedConstants.PeriodImSucceedsExpression },
                new int[] { SqlTaggedConstants.PeriodPrecedesExpression },
                new int[] { SqlTaggedConstants.PeriodSucceedsExpression },
                new int[] { SqlTaggedConstants.RegexFlag },
                new int[] { SqlTaggedConstants.Rlike },
                new int[] { SqlTaggedConstants.SetExpression },
                new int[] { SqlTaggedConstants.SimilarExpression },
                new int[] { SqlTaggedConstants.SubmultisetExpression },
                new int[] { SqlTaggedConstants.TypeExpression },
                new int[] { SqlTaggedConstants.TypeList },
                new int[] { SqlTaggedConstants.TypeListItem },
                new int[] { SqlTaggedConstants.UniquePredicate },
                new int[] { SqlTaggedConstants.ConditionHandlerValue },
                new int[] { SqlTaggedConstants.ContinueOrExitWithHandler },
                new int[] { SqlTaggedConstants.ErrorStateCondition },
                new int[] { SqlTaggedConstants.ExceptionHandler },
                new int[] { SqlTaggedConstants.ExceptionHandlerSection },
                new int[] { SqlTaggedConstants.ExceptionNotFound },
                new int[] { SqlTaggedConstants.ExceptionOrSequence },
                new int[] { SqlTaggedConstants.OrException },
                new int[] { SqlTaggedConstants.ScalarSubqueryUnionScalarSubquery },
                new int[] { SqlTaggedConstants.Raise },
                new int[] { SqlTaggedConstants.AbsoluteReference },
                new int[] { SqlTaggedConstants.RelativeReference },
                new int[] { SqlTaggedConstants.RowValueConstructorPredicandBooleanPredicand },
                new int[] { SqlTaggedConstants.RowValueConstructorPredicandExplicitRowValueConstructor },
                new int[] { SqlTaggedConstants.RowValueConstructorPredicandValueExpression },
                new int[] { SqlTaggedConstants.RowValuePredicandName },
                new int[] { SqlTaggedConstants.RowValueExpressionSpecialCase },
                new int[] { SqlTaggedConstants.RowValuePredicandSpecialCase },
                new int[] { SqlTaggedConstants.RowValueSpecialCase },
                new int[] { SqlTaggedConstants.Except },
                new int[] { SqlTaggedConstants.Intersect },
                new int[] { SqlTaggedConstants.MinusSet },
                new int[] { SqlTaggedConstants.Union },
                new int[] { SqlTaggedConstants.LimitClause },
                new int[] { SqlTaggedConstants.NestedQuery },
                new int[] { SqlTaggedConstants.OffsetWithinLimitClause },
                new int[] { SqlTaggedConstants.OrderBy },
                new int[] { SqlTaggedConstants.OrderDirection },
                new int[] { SqlTaggedConstants.Qualify },
                new int[] { SqlTaggedConstants.Select },
                new int[] { SqlTaggedConstants.SelectBody },
                new int[] { SqlTaggedConstants.SelectExpr },
                new int[] { SqlTaggedConstants.SetQuantifierAll },
                new int[] { SqlTaggedConstants.SetQuantifierDistinct },
                new int[] { SqlTaggedConstants.SubQuery },
                new int[] { SqlTaggedConstants.WhereClause },
                new int[] { SqlTaggedConstants.AllFieldsReference },
                new int[] { SqlTaggedConstants.AlterSequenceGeneratorRestartOption },
                new int[] { SqlTaggedConstants.Argument },
                new int[] { SqlTaggedConstants.ArgumentList },
                new int[] { SqlTaggedConstants.ArrayAccess },
                new int[] { SqlTaggedConstants.ArrayAgg },
                new int[] { SqlTaggedConstants.AsAllFieldColumnNameList },
                new int[] { SqlTaggedConstants.AscDescDirection },
                new int[] { SqlTaggedConstants.AsClause },
                new int[] { SqlTaggedConstants.AsCorrelationName },
                new int[] { SqlTaggedConstants.AsteriskedIdentifier },
                new int[] { SqlTaggedConstants.AsteriskedIdentifierChain },
                new int[] { SqlTaggedConstants.BeginTransaction },
                new int[] { SqlTaggedConstants.ByDefault },
                new int[] { SqlTaggedConstants.CastOperand },
                new int[] { SqlTaggedConstants.CastTargetDomainName },
                new int[] { SqlTaggedConstants.CastTargetExpr },
                new int[] { SqlTaggedConstants.CastTargetType },
                new int[] { SqlTaggedConstants.CharacterSet },
                new int[] { SqlTaggedConstants.CheckBody },
                new int[] { SqlTaggedConstants.CloseStatement },
                new int[] { SqlTaggedConstants.CloseStatementName },
                new int[] { SqlTaggedConstants.Collate },
                new int[] { SqlTaggedConstants.ColumnNameDataType },
                new int[] { SqlTaggedConstants.ColumnNameList },
                new int[] { SqlTaggedConstants.CommonTableExpression },
                new int[] { SqlTaggedConstants.CompilationUnit },
                new int[] { SqlTaggedConstants.Connect },
                new int[] { SqlTaggedConstants.ConnectToAlias },
                new int[] { SqlTaggedConstants.ConnectToServer },
                new int[] { SqlTaggedConstants.ConnectToUser },
                new int[] { SqlTaggedConstants.ContainsOrNoSQL },
                new int[] { SqlTaggedConstants.CreateDatabase },
                new int[] { SqlTaggedConstants.CreateRole },
                new int[] { SqlTaggedConstants.CreateSchema },
                new int[] { SqlTaggedConstants.CurrentOf },
                new int[] { SqlTaggedConstants.CycleClause },
                new int[] { SqlTaggedConstants.DataTypeAttribute },
                new int[] { SqlTaggedConstants.DefaultKeywordExpr },
                new int[] { SqlTaggedConstants.Deferrable },
                new int[] { SqlTaggedConstants.DeleteCommitAction },
                new int[] { SqlTaggedConstants.Describe },
                new int[] { SqlTaggedConstants.Descriptor },
                new int[] { SqlTaggedConstants.DeterministicCharacteristic },
                new int[] { SqlTaggedConstants.DirectInvocation },
                new int[] { SqlTaggedConstants.Disconnect },
                new int[] { SqlTaggedConstants.DisconnectObject },
                new int[] { SqlTaggedConstants.DynamicParameterSpecification },
                new int[] { SqlTaggedConstants.DynamicResultSetRoutineCharacteristic },
                new int[] { SqlTaggedConstants.EmptyArray },
                new int[] { SqlTaggedConstants.EmptyMultiset },
                new int[] { SqlTaggedConstants.EmptySpecification },
                new int[] { SqlTaggedConstants.EmptyStat },
                new int[] { SqlTaggedConstants.EndTransaction },
                new int[] { SqlTaggedConstants.ExtendedStatementName },
                new int[] { SqlTaggedConstants.FetchFirstClause },
                new int[] { SqlTaggedConstants.FetchFirstQuantity },
                new int[] { SqlTaggedConstants.FilterClause },
                new int[] { SqlTaggedConstants.FlowInterruptionStatement },
                new int[] { SqlTaggedConstants.ForUpdate },
                new int[] { SqlTaggedConstants.Goto },
                new int[] { SqlTaggedConstants.GroupBy },
                new int[] { SqlTaggedConstants.GroupByWithStrategy },
                new int[] { SqlTaggedConstants.HavingClause },
                new int[] { SqlTaggedConstants.HostParameterName },
                new int[] { SqlTaggedConstants.IdentifierPeriodAsterisk },
                new int[] { SqlTaggedConstants.IdentityColumnRestartOption },
                new int[] { SqlTaggedConstants.IfNotExists },
                new int[] { SqlTaggedConstants.ImplicitlyTypedValueSpecification },
                new int[] { SqlTaggedConstants.IncludeExcludeNulls },
                new int[] { SqlTaggedConstants.IntervalFractionalPrecision },
                new int[] { SqlTaggedConstants.IntervalQualifier },
                new int[] { SqlTaggedConstants.Into },
                new int[] { SqlTaggedConstants.InValueList },
                new int[] { SqlTaggedConstants.LanguageClause },
                new int[] { SqlTaggedConstants.SpecificLanguage },
                new int[] { SqlTaggedConstants.Lb },
                new int[] { SqlTaggedConstants.LbT },
                new int[] { SqlTaggedConstants.LengthUnit },
                new int[] { SqlTaggedConstants.LocatorIndication },
                new int[] { SqlTaggedConstants.LockUpdate },
                new int[] { SqlTaggedConstants.ModifiesOrReadsSQL },
                new int[] { SqlTaggedConstants.NamedArgument },
                new int[] { SqlTaggedConstants.NameExprValue },
                new int[] { SqlTaggedConstants.NameList },
                new int[] { SqlTaggedConstants.NotKeyword },
                new int[] { SqlTaggedConstants.NotNullClause },
                new int[] { SqlTaggedConstants.NullCallClause },
                new int[] { SqlTaggedConstants.NullsFirstLast },
                new int[] { SqlTaggedConstants.NullStatement },
                new int[] { SqlTaggedConstants.NullStrictClause },
                new int[] { SqlTaggedConstants.NullTreatment },
                new int[] { SqlTaggedConstants.RespectNulls },
                new int[] { SqlTaggedConstants.IgnoreNulls },
                new int[] { SqlTaggedConstants.OfColumns },
                new int[] { SqlTaggedConstants.OrReplace },
                new int[] { SqlTaggedConstants.OverrideClause },
                new int[] { SqlTaggedConstants.ParameterDeclarationValue },
                new int[] { SqlTaggedConstants.InParameterMode },
                new int[] { SqlTaggedConstants.OutParameterMode },
                new int[] { SqlTaggedConstants.InOutParameterMode },
                new int[] { SqlTaggedConstants.ParameterStyleClause },
                new int[] { SqlTaggedConstants.ParameterStyleKeyword },
                new int[] { SqlTaggedConstants.ParenthesizedClauseSequence },
                new int[] { SqlTaggedConstants.ParenthesizedNameList },
                new int[] { SqlTaggedConstants.PeriodAsteriskedIdentifier },
                new int[] { SqlTaggedConstants.PeriodSystemTime },
                new int[] { SqlTaggedConstants.PeriodIdentifier },
                new int[] { SqlTaggedConstants.AggregateExpressionAs },
                new int[] { SqlTaggedConstants.AliasedAggregateFunction },
                new int[] { SqlTaggedConstants.PivotForClause },
                new int[] { SqlTaggedConstants.PivotInClause },
                new int[] { SqlTaggedConstants.PivotInItem },
                new int[] { SqlTaggedConstants.PivotInItemSequence },
                new int[] { SqlTaggedConstants.PivotNameColumnList },
                new int[] { SqlTaggedConstants.PivotOperation },
                new int[] { SqlTaggedConstants.PivotSingleColumn },
                new int[] { SqlTaggedConstants.PivotUnpivotTableReference },
                new int[] { SqlTaggedConstants.UnpivotOperation },
                new int[] { SqlTaggedConstants.WithAggregateFunctionList },
                new int[] { SqlTaggedConstants.PreserveCommitAction },
                new int[] { SqlTaggedConstants.PrimaryKey },
                new int[] { SqlTaggedConstants.QualifiedAsterisk },
                new int[] { SqlTaggedConstants.QualifiedExpression },
                new int[] { SqlTaggedConstants.Rb },
                new int[] { SqlTaggedConstants.Rbt },
                new int[] { SqlTaggedConstants.ReadOnly },
                new int[] { SqlTaggedConstants.Recursive },
                new int[] { SqlTaggedConstants.RecursiveSearchOrder },
                new int[] { SqlTaggedConstants.SearchOderName },
                new int[] { SqlTaggedConstants.RepeatableClause },
                new int[] { SqlTaggedConstants.RestrictOption },
                new int[] { SqlTaggedConstants.ResultOffsetClause },
                new int[] { SqlTaggedConstants.ReturnBehaviorClause },
                new int[] { SqlTaggedConstants.ReturningContent },
                new int[] { SqlTaggedConstants.ReturnsClause },
                new int[] { SqlTaggedConstants.ReturnsDataType },
                new int[] { SqlTaggedConstants.ReturnsNull },
                new int[] { SqlTaggedConstants.Rollback },
                new int[] { SqlTaggedConstants.RoutineBodyDefinition },
                new int[] { SqlTaggedConstants.RoutineBodyDollarQuote },
                new int[] { SqlTaggedConstants.RoutineBodyLiteral },
                new int[] { SqlTaggedConstants.RoutineBodyStartAs },
                new int[] { SqlTaggedConstants.RoutineInvocation },
                new int[] { SqlTaggedConstants.RoutineSpec },
                new int[] { SqlTaggedConstants.SavepointClause },
                new int[] { SqlTaggedConstants.SavepointLevelIndication },
                new int[] { SqlTaggedConstants.SavepointStatement },
                new int[] { SqlTaggedConstants.SchemaCharacterPath },
                new int[] { SqlTaggedConstants.SchemaCharacterSetSpecification },
                new int[] { SqlTaggedConstants.SchemaNameAuthorizationClause },
                new int[] { SqlTaggedConstants.SchemaNameClause },
                new int[] { SqlTaggedConstants.SchemaPathCharacter },
                new int[] { SqlTaggedConstants.SchemaPathSpecification },
                new int[] { SqlTaggedConstants.SearchClause },
                new int[] { SqlTaggedConstants.SearchCondition },
                new int[] { SqlTaggedConstants.SequenceGeneratorDataTypeOption },
                new int[] { SqlTaggedConstants.SetBasicSequenceGeneratorOption },
                new int[] { SqlTaggedConstants.SetFunction },
                new int[] { SqlTaggedConstants.SetIdentityColumnGenerationClause },
                new int[] { SqlTaggedConstants.SetOperation },
                new int[] { SqlTaggedConstants.SetOperationPart },
                new int[] { SqlTaggedConstants.SimpleValueSpecificationHostParameterName },
                new int[] { SqlTaggedConstants.SimpleValueSpecificationKeyword },
                new int[] { SqlTaggedConstants.SimpleValueSpecificationLiteral },
                new int[] { SqlTaggedConstants.SimpleValueSpecificationName },
                new int[] { SqlTaggedConstants.SingleDateTimeField },
                new int[] { SqlTaggedConstants.SpecificName },
                new int[] { SqlTaggedConstants.StatementName },
                new int[] { SqlTaggedConstants.StatementVariable },
                new int[] { SqlTaggedConstants.StatementWithTermination },
                new int[] { SqlTaggedConstants.TableSampleClause },
                new int[] { SqlTaggedConstants.TableValuedFunctionCall },
                new int[] { SqlTaggedConstants.TemporaryStartOption },
                new int[] { SqlTaggedConstants.ToConnectionTarget },
                new int[] { SqlTaggedConstants.TruncateTableStatement },
                new int[] { SqlTaggedConstants.UnboundedFollowing },
                new int[] { SqlTaggedConstants.UnboundedPreceding },
                new int[] { SqlTaggedConstants.UnicodeEscapeSpecifier },
                new int[] { SqlTaggedConstants.Unique },
                new int[] { SqlTaggedConstants.UpdatabilityClause },
                new int[] { SqlTaggedConstants.UpdateOfColumnName },
                new int[] { SqlTaggedConstants.Using },
                new int[] { SqlTaggedConstants.UsingItem },
                new int[] { SqlTaggedConstants.ViewWith },
                new int[] { SqlTaggedConstants.WithCte },
                new int[] { SqlTaggedConstants.WithinGroup },
                new int[] { SqlTaggedConstants.WithOrdinality },
                new int[] { SqlTaggedConstants.WithOrWithoutData },
                new int[] { SqlTaggedConstants.WithoutOverlapSpecification },
                new int[] { SqlTaggedConstants.WithTies },
                new int[] { SqlTaggedConstants.XmlNamespacesDeclaration },
                new int[] { SqlTaggedConstants.XmlNamespacesDeclarationDefault },
                new int[] { SqlTaggedConstants.XmlNamespacesDeclarationLiteralAs },
                new int[] { SqlTaggedConstants.XmlNamespacesDeclarationNoDefault },
                new int[] { SqlTaggedConstants.ByExpr },
                new int[] { SqlTaggedConstants.CursorCall },
                new int[] { SqlTaggedConstants.ForDoLoopBody },
                new int[] { SqlTaggedConstants.ForQueryBody },
                new int[] { SqlTaggedConstants.ForRangeBody },
                new int[] { SqlTaggedConstants.ForStatement },
                new int[] { SqlTaggedConstants.CaseElseStatement },
                new int[] { SqlTaggedConstants.CaseStatement },
                new int[] { SqlTaggedConstants.CaseWhenStatement },
                new int[] { SqlTaggedConstants.CompoundStat },
                new int[] { SqlTaggedConstants.Loop },
                new int[] { SqlTaggedConstants.LoopBody },
                new int[] { SqlTaggedConstants.Repeat },
                new int[] { SqlTaggedConstants.RepeatBody },
                new int[] { SqlTaggedConstants.While },
                new int[] { SqlTaggedConstants.WhileBeginEndBody },
                new int[] { SqlTaggedConstants.WhileDoBody },
                new int[] { SqlTaggedConstants.CreateSynonym },
                new int[] { SqlTaggedConstants.DropSynonym },
                new int[] { SqlTaggedConstants.SynonymObjectName },
                new int[] { SqlTaggedConstants.ReferentialActionCascade },
                new int[] { SqlTaggedConstants.ReferentialActionNoAction },
                new int[] { SqlTaggedConstants.ReferentialActionRestrict },
                new int[] { SqlTaggedConstants.ReferentialActionSetDefault },
                new int[] { SqlTaggedConstants.ReferentialActionSetNull },
                new int[] { SqlTaggedConstants.MatchMatchType },
                new int[] { SqlTaggedConstants.ReferencedTableAndColumns },
                new int[] { SqlTaggedConstants.ReferencePeriodSpecification },
                new int[] { SqlTaggedConstants.ReferencesSpecification },
                new int[] { SqlTaggedConstants.ReferentialConstraintDefinition },
                new int[] { SqlTaggedConstants.ReferentialTriggeredAction },
                new int[] { SqlTaggedConstants.UpdateDeleteRule },
                new int[] { SqlTaggedConstants.CheckConstraintDefinition },
                new int[] { SqlTaggedConstants.ColumnNameElement },
                new int[] { SqlTaggedConstants.EnforcedKeyword },
                new int[] { SqlTaggedConstants.InitiallyDeferredImmediate },
                new int[] { SqlTaggedConstants.TableConstraintDefinition },
                new int[] { SqlTaggedConstants.UniqueConstraintDefinition },
                new int[] { SqlTaggedConstants.AfterActionTime },
                new int[] { SqlTaggedConstants.BeforeActionTime },
                new int[] { SqlTaggedConstants.InsteadOfActionTime },
                new int[] { SqlTaggedConstants.BeginAtomicTriggeredStatement },
                new int[] { SqlTaggedConstants.CreateTrigger },
                new int[] { SqlTaggedConstants.CreateTriggerStart },
                new int[] { SqlTaggedConstants.ForEachTriggeredAction },
                new int[] { SqlTaggedConstants.ProcedureTriggeredStatement },
                new int[] { SqlTaggedConstants.TriggeredAction },
                new int[] { SqlTaggedConstants.TriggeredWhen },
                new int[] { SqlTaggedConstants.TriggerEventsList },
                new int[] { SqlTaggedConstants.TriggerOnNameClause },
                new int[] { SqlTaggedConstants.TriggerReferencing },
                new int[] { SqlTaggedConstants.RowTransitionVariable },
                new int[] { SqlTaggedConstants.TableTransition },
                new int[] { SqlTaggedConstants.DeleteTriggerEvent },
                new int[] { SqlTaggedConstants.InsertTriggerEvent },
                new int[] { SqlTaggedConstants.UpdateTriggerEvent },
                new int[] { SqlTaggedConstants.ArrayType },
                new int[] { SqlTaggedConstants.AtTimeZone },
                new int[] { SqlTaggedConstants.CharacterVaryingType },
                new int[] { SqlTaggedConstants.DataTypeSize },
                new int[] { SqlTaggedConstants.Date },
                new int[] { SqlTaggedConstants.DateTimeDataType },
                new int[] { SqlTaggedConstants.DateTimeFactor },
                new int[] { SqlTaggedConstants.DateTimeType },
                new int[] { SqlTaggedConstants.DoublePrecisionType },
                new int[] { SqlTaggedConstants.IntervalTimeZoneSpecifier },
                new int[] { SqlTaggedConstants.IntervalType },
                new int[] { SqlTaggedConstants.LargeObjectType },
                new int[] { SqlTaggedConstants.LiteralPrecision },
                new int[] { SqlTaggedConstants.LocalTimeZoneSpecifier },
                new int[] { SqlTaggedConstants.LongType },
                new int[] { SqlTaggedConstants.MaxArgument },
                new int[] { SqlTaggedConstants.NationalCharacterLargeObjectType },
                new int[] { SqlTaggedConstants.NationalCharCharacterType },
                new int[] { SqlTaggedConstants.SimpleDataType },
                new int[] { SqlTaggedConstants.StructBody },
                new int[] { SqlTaggedConstants.StructDefinition },
                new int[] { SqlTaggedConstants.StructLiteralExpr },
                new int[] { SqlTaggedConstants.StructType },
                new int[] { SqlTaggedConstants.TableType },
                new int[] { SqlTaggedConstants.TableTypeColumnDefinition },
                new int[] { SqlTaggedConstants.Time },
                new int[] { SqlTaggedConstants.Timestamp },
                new int[] { SqlTaggedConstants.TimestampLTZ },
                new int[] { SqlTaggedConstants.TimestampNTZ },
                new int[] { SqlTaggedConstants.TimestamptzType },
                new int[] { SqlTaggedConstants.TimetzType },
                new int[] { SqlTaggedConstants.TimeZone },
                new int[] { SqlTaggedConstants.UnsignedDataType },
                new int[] { SqlTaggedConstants.UserDefinedType },
                new int[] { SqlTaggedConstants.VariantType },
                new int[] { SqlTaggedConstants.WithWithoutTimeZone },
                new int[] { SqlTaggedConstants.UpdateKeywordStart },
                new int[] { SqlTaggedConstants.UpdateSetClause },
                new int[] { SqlTaggedConstants.UpdateSetExprElement },
                new int[] { SqlTaggedConstants.UpdateStatement },
                new int[] { SqlTaggedConstants.UpdateTarget },
                new int[] { SqlTaggedConstants.UpdateTargetName },
                new int[] { SqlTaggedConstants.UpdateFromOption },
                new int[] { SqlTaggedConstants.UpdateWhereOption },
                new int[] { SqlTaggedConstants.ParenthesizedBooleanValueExpression },
                new int[] { SqlTaggedConstants.WindowCurrentRow },
                new int[] { SqlTaggedConstants.WindowDefinition },
                new int[] { SqlTaggedConstants.WindowFrameBetween },
                new int[] { SqlTaggedConstants.WindowFrameClause },
                new int[] { SqlTaggedConstants.WindowFrameExclusion },
                new int[] { SqlTaggedConstants.WindowFrameExcludeCurrentRow },
                new int[] { SqlTaggedConstants.WindowFrameExcludeGroup },
                new int[] { SqlTaggedConstants.WindowFrameExcludeTies },
                new int[] { SqlTaggedConstants.WindowFrameExcludeNoOthers },
                new int[] { SqlTaggedConstants.WindowFrameExtent },
                new int[] { SqlTaggedConstants.WindowFrameFollowing },
                new int[] { SqlTaggedConstants.WindowFramePreceding },
                new int[] { SqlTaggedConstants.RowsUnit },
                new int[] { SqlTaggedConstants.GroupsUnit },
                new int[] { SqlTaggedConstants.RangeUnit },
                new int[] { SqlTaggedConstants.WindowFunctionExpr },
                new int[] { SqlTaggedConstants.WindowNameOrSpecification },
                new int[] { SqlTaggedConstants.WindowPartitionClause },
                new int[] { SqlTaggedConstants.WindowPartitionColumnReference },
                new int[] { SqlTaggedConstants.WindowClause },
                new int[] { SqlTaggedConstants.WindowSpecification },
                new int[] { SqlTaggedConstants.ActionKeyword },
                new int[] { SqlTaggedConstants.AlterActionKeyword },
                new int[] { SqlTaggedConstants.AlterModifyKeyword },
                new int[] { SqlTaggedConstants.AlterRenameElementKeyword },
                new int[] { SqlTaggedConstants.AndKeyword },
                new int[] { SqlTaggedConstants.AndOrKeyword },
                new int[] { SqlTaggedConstants.AssignOperator },
                new int[] { SqlTaggedConstants.BeginStartKeyword },
                new int[] { SqlTaggedConstants.BernoulliSystemKeyword },
                new int[] { SqlTaggedConstants.CascadeRestrictKeyword },
                new int[] { SqlTaggedConstants.CharCharacterKeyword },
                new int[] { SqlTaggedConstants.ColumnKeyword },
                new int[] { SqlTaggedConstants.ComputationalOperationKeyword },
                new int[] { SqlTaggedConstants.ConditionalUnconditionalKeyword },
                new int[] { SqlTaggedConstants.ConditionHandlerKeyword },
                new int[] { SqlTaggedConstants.ConditionHandlerValueKeyword },
                new int[] { SqlTaggedConstants.ContinueRestartKeyword },
                new int[] { SqlTaggedConstants.CrossOuterKeyword },
                new int[] { SqlTaggedConstants.DateTimeKeyword },
                new int[] { SqlTaggedConstants.DeclareOrExceptionKeyword },
                new int[] { SqlTaggedConstants.DeferredImmediateKeyword },
                new int[] { SqlTaggedConstants.DeletePreserveKeyword },
                new int[] { SqlTaggedConstants.DepthBreadthKeyword },
                new int[] { SqlTaggedConstants.EmptyErrorKeyword },
                new int[] { SqlTaggedConstants.EnabledDisabledKeyword },
                new int[] { SqlTaggedConstants.EnableDisableKeyword },
                new int[] { SqlTaggedConstants.ErrorStateOptionsKeyword },
                new int[] { SqlTaggedConstants.ExecuteExecKeyword },
                new int[] { SqlTaggedConstants.FinalInstantiableKeyword },
                new int[] { SqlTaggedConstants.FirstNextKeyword },
                new int[] { SqlTaggedConstants.FlowInterruptionAction },
                new int[] { SqlTaggedConstants.FromOrInKeyword },
                new int[] { SqlTaggedConstants.FromToKeyword },
                new int[] { SqlTaggedConstants.IncludeExcludeKeyword },
                new int[] { SqlTaggedConstants.IncludingOrExcludingKeyword },
                new int[] { SqlTaggedConstants.InstanceStaticConstructorKeyword },
                new int[] { SqlTaggedConstants.KeepOmitKeyword },
                new int[] { SqlTaggedConstants.Keyword },
                new int[] { SqlTaggedConstants.LanguageNameKeyword },
                new int[] { SqlTaggedConstants.LocalGlobalKeyword },
                new int[] { SqlTaggedConstants.LongAliasKeyword },
                new int[] { SqlTaggedConstants.MinMaxValueKeyword },
                new int[] { SqlTaggedConstants.ModifiesOrReadsKeyword },
                new int[] { SqlTaggedConstants.NewOldKeyword },
                new int[] { SqlTaggedConstants.NoOrContainsKeyword },
                new int[] { SqlTaggedConstants.ObjectNameKeyword },
                new int[] { SqlTaggedConstants.OctetsCharactersKeyword },
                new int[] { SqlTaggedConstants.OnlyOuterKeyword },
                new int[] { SqlTaggedConstants.OnOffKeyword },
                new int[] { SqlTaggedConstants.OuterJoinTypeKeyword },
                new int[] { SqlTaggedConstants.ParameterStyle },
                new int[] { SqlTaggedConstants.PivotUnpivotKeyword },
                new int[] { SqlTaggedConstants.RefValueKeyword },
                new int[] { SqlTaggedConstants.RelyNorelyKeyword },
                new int[] { SqlTaggedConstants.ReturnBehaviorKeyword },
                new int[] { SqlTaggedConstants.RollUpCubeKeyword },
                new int[] { SqlTaggedConstants.RoutineKeyword },
                new int[] { SqlTaggedConstants.RowRowsKeyword },
                new int[] { SqlTaggedConstants.RowStatementKeyword },
                new int[] { SqlTaggedConstants.StartEndKeyword },
                new int[] { SqlTaggedConstants.SystemBusinessTimeKeyword },
                new int[] { SqlTaggedConstants.TargetSourceKeyword },
                new int[] { SqlTaggedConstants.TempOrTemporaryKeyword },
                new int[] { SqlTaggedConstants.TrueFalseKeyword },
                new int[] { SqlTaggedConstants.UpdateDeleteKeyword },
                new int[] { SqlTaggedConstants.UserSystemKeyword },
                new int[] { SqlTaggedConstants.WorkTransactionKeyword },
                new int[] { SqlTaggedConstants.DateTimeValueFunctionKeyword },
                new int[] { SqlTaggedConstants.DefaultOptionAdvancedFunctionKeyword },
                new int[] { SqlTaggedConstants.DiagnosticsExceptionKeyword },
                new int[] { SqlTaggedConstants.SimpleExpression },
                new int[] { SqlTaggedConstants.AsymmetricSymmetricKeyword },
                new int[] { SqlTaggedConstants.ResultOption },
                new int[] { SqlTaggedConstants.Ident },
                new int[] { SqlTaggedConstants.IdentMultipleLines },
                new int[] { SqlTaggedConstants.QuantifierAlias },
                new int[] { SqlTaggedConstants.Operator },
                new int[] { SqlTaggedConstants.AllOrDistinctAlias },
                new int[] { SqlTaggedConstants.MatchAlias },
                new int[] { SqlTaggedConstants.NormalForm },
                new int[] { SqlTaggedConstants.ByQueryKeyword },
                new int[] { SqlTaggedConstants.Comma },
                new int[] { SqlTaggedConstants.DescriptorKeyword },
                new int[] { SqlTaggedConstants.DirectionKeyword },
                new int[] { SqlTaggedConstants.Dot },
                new int[] { SqlTaggedConstants.DoubleDot },
                new int[] { SqlTaggedConstants.Literal },
                new int[] { SqlTaggedConstants.NlString },
                new int[] { SqlTaggedConstants.NullDirection },
                new int[] { SqlTaggedConstants.Punctuator },
                new int[] { SqlTaggedConstants.ScopeOptionKeyword },
                new int[] { SqlTaggedConstants.SemiColon },
                new int[] { SqlTaggedConstants.ViewWithLevel },
                new int[] { SqlTaggedConstants.Whitespace },
                new int[] { SqlTaggedConstants.WithOrWithoutKeyword },
                new int[] { SqlTaggedConstants.AsInKeyword },
                new int[] { SqlTaggedConstants.OrPunctuator },
                new int[] { SqlTaggedConstants.NLiteral },
                new int[] { SqlTaggedConstants.TypeAliasKeyword },
                empty_array,
                new int[] { SqlTaggedConstants.AddColumnTableElement },
                new int[]
                {
                    SqlTaggedConstants.AddColumnScopeClause, SqlTaggedConstants.AlterColumnDataTypeClause, SqlTaggedConstants.AlterIdentityColumnSpecification1,
                    SqlTaggedConstants.AlterIdentityColumnSpecification2, SqlTaggedConstants.AlterTableDropColumnDefaultClause, SqlTaggedConstants.DropColumnNotNullClause,
                    SqlTaggedConstants.DropColumnScopeClause, SqlTaggedConstants.DropGenerationExpressionClause, SqlTaggedConstants.DropIdentityPropertyClause,
                    SqlTaggedConstants.SetColumnNotNullClause, SqlTaggedConstants.TableSetColumnDefaultClause
                },
                new int[] { SqlTaggedConstants.AlterIdentityColumnSpecification1, SqlTaggedConstants.AlterIdentityColumnSpecification2 },
                new int[]
                {
                    SqlTaggedConstants.DropColumnDefinition, SqlTaggedConstants.DropSystemVersioningClause, SqlTaggedConstants.DropTableConstraintDefinition,
                    SqlTaggedConstants.DropTablePeriodDefinition
                },
                new int[]
                {
                    SqlTaggedConstants.AddSystemVersioningClause, SqlTaggedConstants.AddTableElement, SqlTaggedConstants.AlterColumnDefinition, SqlTaggedConstants.AlterTableAttachPartition,
                    SqlTaggedConstants.AlterTableConstraintDefinition, SqlTaggedConstants.AlterTableDetachPartition, SqlTaggedConstants.AlterTableRename, SqlTaggedConstants.DropTableAction,
                    SqlTaggedConstants.OwnerTo
                },
                new int[]
                {
                    SqlTaggedConstants.AlterRoutineStatement, SqlTaggedConstants.AlterSequenceStatement, SqlTaggedConstants.AlterTypeStatement, SqlTaggedConstants.AlterIndex,
                    SqlTaggedConstants.AlterSynonym, SqlTaggedConstants.AlterTableStatement, SqlTaggedConstants.AlterViewStatement
                },
                new int[] { SqlTaggedConstants.TimeZoneHour, SqlTaggedConstants.TimeZoneMinute },
                new int[]
                {
                    SqlTaggedConstants.DatetimeFieldKeyword, SqlTaggedConstants.TimeZoneHour,
                    SqlTaggedConstants.TimeZoneMinute
                },
                new int[] { SqlTaggedConstants.TimeZoneHour, SqlTaggedConstants.TimeZoneMinute },
                new int[] { SqlTaggedConstants.TypeAliasKeyword },
                new int[] { SqlTaggedConstants.IndexOption },
                new int[] { SqlTaggedConstants.TableIndexDefinition },
                new int[]
                {
                    SqlTaggedConstants.Cache, SqlTaggedConstants.Cycle, SqlTaggedConstants.MaxValueSequence, SqlTaggedConstants.MinValueSequence, SqlTaggedConstants.NoCache, SqlTaggedConstants.NoCacheNoSpaces, SqlTaggedConstants.NoCycleNoSpaces,
                    SqlTaggedConstants.NoMaxValue, SqlTaggedConstants.NoMaxValueNoSpaces, SqlTaggedConstants.NoMinValue, SqlTaggedConstants.NoMinValueNoSpaces, SqlTaggedConstants.NoOrderNoSpaces, SqlTaggedConstants.Order, SqlTaggedConstants.SequenceGeneratorIncrementByOption,
                },
                new int[] { SqlTaggedConstants.Cache, SqlTaggedConstants.NoCache, SqlTaggedConstants.NoCacheNoSpaces },
                new int[] { SqlTaggedConstants.NoOrderNoSpaces, SqlTaggedConstants.Order },
                new int[] { SqlTaggedConstants.Cycle, SqlTaggedConstants.NoCycleNoSpaces },
                new int[] { SqlTaggedConstants.MaxValueSequence, SqlTaggedConstants.NoMaxValue, SqlTaggedConstants.NoMaxValueNoSpaces },
                new int[] { SqlTaggedConstants.MinValueSequence, SqlTaggedConstants.NoMinValue, SqlTaggedConstants.NoMinValueNoSpaces },
                new int[] { SqlTaggedConstants.GeneratedAsIdentity, SqlTaggedConstants.GeneratedAsRow },
                new int[] { SqlTaggedConstants.Cluster },
                empty_array,
                new int[]
                {
                    SqlTaggedConstants.CreateTableStart, SqlTaggedConstants.CreateExternalTableStart, SqlTaggedConstants.DeclareTableStart
                },
                new int[] { SqlTaggedConstants.AsSubqueryClause, SqlTaggedConstants.TableElementList },
                new int[] { SqlTaggedConstants.ColumnDefinition, SqlTaggedConstants.TablePeriodDefinition, SqlTaggedConstants.TableConstraintDefinition },
                new int[]
                {
                    SqlTaggedConstants.LikeClauseColumnDefaultOption, SqlTaggedConstants.LikeClauseGenerationOption,
                    SqlTaggedConstants.LikeClauseIdentityOption
                },
                new int[] { SqlTaggedConstants.TemporaryScope },
                new int[] { SqlTaggedConstants.CreateTypeBody },
                new int[] { SqlTaggedConstants.CreateTypeOption },
                empty_array,
                new int[] { SqlTaggedConstants.CreateTypeElementList, SqlTaggedConstants.CreateTypePredefinedDefinition },
                new int[] { SqlTaggedConstants.ViewWith },
                new int[] { SqlTaggedConstants.ViewQueryExpression },
                new int[] { SqlTaggedConstants.WithHold, SqlTaggedConstants.WithoutHold },
                new int[]
                {
                    SqlTaggedConstants.WithHold, SqlTaggedConstants.WithoutHold, SqlTaggedConstants.WithReturn,
                    SqlTaggedConstants.WithoutReturn
                },
                new int[] { SqlTaggedConstants.WithReturn, SqlTaggedConstants.WithoutReturn },
                new int[] { SqlTaggedConstants.SensitiveCursor, SqlTaggedConstants.InsensitiveCursor, SqlTaggedConstants.AsensitiveCursor },
                new int[] { SqlTaggedConstants.TablePrivileges },
                new int[] { SqlTaggedConstants.GrantStatement, SqlTaggedConstants.RevokeStatement },
                new int[] { SqlTaggedConstants.GrantedByDefaultOption },
                empty_array,
                new int[] { SqlTaggedConstants.DateTimeValueOption },
                new int[] { SqlTaggedConstants.DeclarationItemCommaList, SqlTaggedConstants.DeclarationItemList },
                new int[] { SqlTaggedConstants.AdvancedFunctionValueOption },
                new int[]
                {
                    SqlTaggedConstants.DefaultAdvancedFunction, SqlTaggedConstants.DefaultOptionDateTimeValueFunction,
                    SqlTaggedConstants.DefaultOptionExpression
                },
                new int[]
                {
                    SqlTaggedConstants.AlterRoutineStatement, SqlTaggedConstants.AlterSequenceStatement, SqlTaggedConstants.AlterTypeStatement, SqlTaggedConstants.AlterIndex,
                    SqlTaggedConstants.AlterSynonym, SqlTaggedConstants.AlterTableStatement, SqlTaggedConstants.AlterViewStatement, SqlTaggedConstants.CreateIndex,
                    SqlTaggedConstants.CreateTable, SqlTaggedConstants.CreateExternalTable, SqlTaggedConstants.CreateType, SqlTaggedConstants.CreateFunction,
                    SqlTaggedConstants.CreateView, SqlTaggedConstants.CreateMaterializedView, SqlTaggedConstants.CreateMethod, SqlTaggedConstants.CreateProcedure,
                    SqlTaggedConstants.SequenceGeneratorDefinition, SqlTaggedConstants.DropFunction, SqlTaggedConstants.DropIndex, SqlTaggedConstants.DropMaterializedView,
                    SqlTaggedConstants.DropProcedure, SqlTaggedConstants.DropSequenceStatement, SqlTaggedConstants.DropTableStatement, SqlTaggedConstants.DropTrigger,
                    SqlTaggedConstants.DropViewStatement, SqlTaggedConstants.CreateDatabase, SqlTaggedConstants.CreateRole, SqlTaggedConstants.CreateSchema,
                    SqlTaggedConstants.CreateSynonym, SqlTaggedConstants.DropSynonym, SqlTaggedConstants.CreateTrigger
                },
                new int[] { SqlTaggedConstants.CreateFunctionStart },
                new int[] { SqlTaggedConstants.CreateProcedureStart, SqlTaggedConstants.DropProcedureStart },
                new int[] { SqlTaggedConstants.SecurityInvoker, SqlTaggedConstants.SecurityDefiner },
                new int[]
                {
                    SqlTaggedConstants.MaterializedOption, SqlTaggedConstants.DummyDdlStart, SqlTaggedConstants.IfNotExists, SqlTaggedConstants.OrReplace, SqlTaggedConstants.Recursive,
                    SqlTaggedConstants.TemporaryStartOption
                },
                new int[] { SqlTaggedConstants.CreateViewStart },
                new int[] { SqlTaggedConstants.DeleteStatement },
                new int[] { SqlTaggedConstants.ConditionName, SqlTaggedConstants.ConditionSqlState },
                new int[] { SqlTaggedConstants.ConditionInformation, SqlTaggedConstants.GetDiagnosticsException, SqlTaggedConstants.InformationItem },
                new int[] { SqlTaggedConstants.ExecuteBodyExpr, SqlTaggedConstants.ExecuteBodyName },
                new int[]
                {
                    SqlTaggedConstants.ExecuteBodyArgumentList, SqlTaggedConstants.ExecuteBodyDescriptor, SqlTaggedConstants.ExecuteBodyInto,
                    SqlTaggedConstants.ExecuteBodyUsing
                },
                new int[] { SqlTaggedConstants.ExplicitRowValueConstructorList },
                new int[]
                {
                    SqlTaggedConstants.CastSpecification, SqlTaggedConstants.ExplicitCast, SqlTaggedConstants.ExplicitLiteralCast
                },
                new int[]
                {
                    SqlTaggedConstants.ArrayExpression, SqlTaggedConstants.CaseExpr, SqlTaggedConstants.CastSpecification, SqlTaggedConstants.CharacterSubstringFunctionExpr,
                    SqlTaggedConstants.DollarExpression, SqlTaggedConstants.ExplicitCast, SqlTaggedConstants.ExplicitLiteralCast, SqlTaggedConstants.ExprAlias,
                    SqlTaggedConstants.ExprAsLiteral, SqlTaggedConstants.ExprByQuery, SqlTaggedConstants.ExprCollate, SqlTaggedConstants.ExprOuterJoin,
                    SqlTaggedConstants.ExprS, SqlTaggedConstants.GeneralSetFunction, SqlTaggedConstants.GeneralSetFunctionAnsi, SqlTaggedConstants.IsTrueFalsePredicate,
                    SqlTaggedConstants.MemberAccessExpr, SqlTaggedConstants.MultiSetExpression, SqlTaggedConstants.NameReplacementExpr, SqlTaggedConstants.NewExpr,
                    SqlTaggedConstants.NextValueExpr, SqlTaggedConstants.NLiteralExpr, SqlTaggedConstants.OnOffExpr, SqlTaggedConstants.ExprOut,
                    SqlTaggedConstants.OverlayFunction, SqlTaggedConstants.ParenthesizedExpr, SqlTaggedConstants.PositionExpression, SqlTaggedConstants.QualifiedNameExpr,
                    SqlTaggedConstants.SingleNameExpr, SqlTaggedConstants.TreatExpr, SqlTaggedConstants.TrimFunction, SqlTaggedConstants.UnnestFunction,
                    SqlTaggedConstants.ValueExpressionInterval, SqlTaggedConstants.CompositeArgument, SqlTaggedConstants.FunctionExpr, SqlTaggedConstants.CompositeFunction,
                    SqlTaggedConstants.XmlQuery, SqlTaggedConstants.XmlTableFunction, SqlTaggedConstants.JsonValueExpression, SqlTaggedConstants.ListaggFunction,
                    SqlTaggedConstants.LiteralExpr, SqlTaggedConstants.DateLiteral, SqlTaggedConstants.IntervalLiteral, SqlTaggedConstants.SignedNumericLiteral,
                    SqlTaggedConstants.TimeLiteral, SqlTaggedConstants.TimestampLiteral, SqlTaggedConstants.UnicodeCharacterStringLiteral, SqlTaggedConstants.Concatenation,
                    SqlTaggedConstants.Deference, SqlTaggedConstants.Div, SqlTaggedConstants.LogicalAnd, SqlTaggedConstants.LogicalOr,
                    SqlTaggedConstants.LShift, SqlTaggedConstants.Minus, SqlTaggedConstants.Mult, SqlTaggedConstants.Plus,
                    SqlTaggedConstants.RShift, SqlTaggedConstants.And, SqlTaggedConstants.Or, SqlTaggedConstants.Different,
                    SqlTaggedConstants.Eql, SqlTaggedConstants.Gt, SqlTaggedConstants.GtEq, SqlTaggedConstants.LegacyDifferent,
                    SqlTaggedConstants.LegacyGtEq, SqlTaggedConstants.LtEq, SqlTaggedConstants.LegacyLtEq, SqlTaggedConstants.NotEq,
                    SqlTaggedConstants.LegacyNotEq, SqlTaggedConstants.Lt, SqlTaggedConstants.BitwiseNot, SqlTaggedConstants.Exists,
                    SqlTaggedConstants.Negate, SqlTaggedConstants.Not, SqlTaggedConstants.Positive, SqlTaggedConstants.Prior,
                    SqlTaggedConstants.BetweenPredicate, SqlTaggedConstants.DistinctExpression, SqlTaggedConstants.ExistsPredicate, SqlTaggedConstants.ILikeExpression,
                    SqlTaggedConstants.InPredicate, SqlTaggedConstants.LikeExpression, SqlTaggedConstants.LikeRegexExpression, SqlTaggedConstants.MatchExpression,
                    SqlTaggedConstants.MemberExpression, SqlTaggedConstants.MultisetExcept, SqlTaggedConstants.MultisetIntersect, SqlTaggedConstants.MultisetUnion,
                    SqlTaggedConstants.NormalizedExpression, SqlTaggedConstants.NullPredicate, SqlTaggedConstants.OverlapsExpression, SqlTaggedConstants.PeriodContainsExpression,
                    SqlTaggedConstants.PeriodEqualsExpression, SqlTaggedConstants.PeriodImPrecedesExpression, SqlTaggedConstants.PeriodImSucceedsExpression, SqlTaggedConstants.PeriodPrecedesExpression,
                    SqlTaggedConstants.PeriodSucceedsExpression, SqlTaggedConstants.Rlike, SqlTaggedConstants.SetExpression, SqlTaggedConstants.SimilarExpression,
                    SqlTaggedConstants.SubmultisetExpression, SqlTaggedConstants.TypeExpression, SqlTaggedConstants.UniquePredicate, SqlTaggedConstants.SelectExpr,
                    SqlTaggedConstants.SubQuery, SqlTaggedConstants.Argument, SqlTaggedConstants.ArrayAccess, SqlTaggedConstants.ArrayAgg,
                    SqlTaggedConstants.CurrentOf, SqlTaggedConstants.DefaultKeywordExpr, SqlTaggedConstants.DirectInvocation, SqlTaggedConstants.DynamicParameterSpecification,
                    SqlTaggedConstants.HostParameterName, SqlTaggedConstants.NamedArgument, SqlTaggedConstants.QualifiedAsterisk, SqlTaggedConstants.QualifiedExpression,
                    SqlTaggedConstants.SetFunction, SqlTaggedConstants.DateTimeFactor, SqlTaggedConstants.StructLiteralExpr, SqlTaggedConstants.ParenthesizedBooleanValueExpression,
                    SqlTaggedConstants.WindowFunctionExpr, SqlTaggedConstants.WindowNameOrSpecification, SqlTaggedConstants.WindowPartitionClause, SqlTaggedConstants.WindowPartitionColumnReference,
                    SqlTaggedConstants.WindowSpecification
                },
                new int[] { SqlTaggedConstants.ExprAlias, SqlTaggedConstants.ExprAsLiteral },
                new int[]
                {
                    SqlTaggedConstants.MemberAccessExpr, SqlTaggedConstants.NameReplacementExpr, SqlTaggedConstants.QualifiedNameExpr, SqlTaggedConstants.SingleNameExpr
                },
                new int[] { SqlTaggedConstants.RowValueExpressionLiteral, SqlTaggedConstants.ScalarSubqueryUnionScalarSubquery, SqlTaggedConstants.RowValueExpressionSpecialCase },
                new int[] { SqlTaggedConstants.CharacterSubstringFunctionExpr, SqlTaggedConstants.OverlayFunction, SqlTaggedConstants.TrimFunction },
                new int[] { SqlTaggedConstants.LeadingTrimSpecification, SqlTaggedConstants.TrailingTrimSpecification, SqlTaggedConstants.BothTrimSpecification },
                new int[]
                {
                    SqlTaggedConstants.FetchAll, SqlTaggedConstants.FetchFirst, SqlTaggedConstants.FetchLast, SqlTaggedConstants.FetchNext,
                    SqlTaggedConstants.FetchPrior, SqlTaggedConstants.FetchReference
                },
                new int[] { SqlTaggedConstants.FetchStatementInto },
                new int[] { SqlTaggedConstants.FetchName },
                new int[] { SqlTaggedConstants.ForKeywordPeriodAs, SqlTaggedConstants.ForKeywordPeriodBetween, SqlTaggedConstants.ForKeywordPeriodFrom },
                new int[]
                {
                    SqlTaggedConstants.CollectionDerivedTableFactor, SqlTaggedConstants.DataChangeFactor, SqlTaggedConstants.DerivedTableFactor,
                    SqlTaggedConstants.FromValues, SqlTaggedConstants.JoinedTable, SqlTaggedConstants.LateralTableFactor,
                    SqlTaggedConstants.OnlyOuterSpecFactor, SqlTaggedConstants.ParenthesizedJoinedTable, SqlTaggedConstants.TableFunctionFactor, SqlTaggedConstants.TableOrQueryFactor,
                    SqlTaggedConstants.TableOrQueryFactorExpression, SqlTaggedConstants.XmlTableFactor, SqlTaggedConstants.JsonTable, SqlTaggedConstants.PivotUnpivotTableReference,
                    SqlTaggedConstants.TableValuedFunctionCall
                },
                new int[] { SqlTaggedConstants.DataDeleteStatement, SqlTaggedConstants.DataInsertStatement, SqlTaggedConstants.DataMergeStatement, SqlTaggedConstants.DataUpdateStatement, },
                new int[] { SqlTaggedConstants.CrossJoin, SqlTaggedConstants.CrossOuterApplyClause, SqlTaggedConstants.NaturalQualifiedJoin },
                new int[] { SqlTaggedConstants.NamedColumnsJoin, SqlTaggedConstants.OnCondition },
                new int[] { SqlTaggedConstants.Inner, SqlTaggedConstants.JoinTypeOuter },
                new int[]
                {
                    SqlTaggedConstants.CollectionDerivedTableFactor, SqlTaggedConstants.DataChangeFactor, SqlTaggedConstants.DerivedTableFactor,
                    SqlTaggedConstants.FromValues, SqlTaggedConstants.LateralTableFactor, SqlTaggedConstants.OnlyOuterSpecFactor,
                    SqlTaggedConstants.ParenthesizedJoinedTable, SqlTaggedConstants.TableFunctionFactor, SqlTaggedConstants.TableOrQueryFactor, SqlTaggedConstants.TableOrQueryFactorExpression,
                    SqlTaggedConstants.XmlTableFactor, SqlTaggedConstants.JsonTable, SqlTaggedConstants.TableValuedFunctionCall
                },
                new int[] { SqlTaggedConstants.TableOrQueryFactor, SqlTaggedConstants.TableOrQueryFactorExpression },
                new int[]
                {
                    SqlTaggedConstants.CollectionDerivedTableFactor, SqlTaggedConstants.DataChangeFactor, SqlTaggedConstants.DerivedTableFactor,
                    SqlTaggedConstants.FromValues, SqlTaggedConstants.JoinedTable, SqlTaggedConstants.LateralTableFactor,
                    SqlTaggedConstants.OnlyOuterSpecFactor, SqlTaggedConstants.ParenthesizedJoinedTable, SqlTaggedConstants.TableFunctionFactor, SqlTaggedConstants.TableOrQueryFactor,
                    SqlTaggedConstants.TableOrQueryFactorExpression, SqlTaggedConstants.XmlTableFactor, SqlTaggedConstants.JsonTable, SqlTaggedConstants.PivotUnpivotTableReference,
                    SqlTaggedConstants.TableValuedFunctionCall
                },
                new int[] { SqlTaggedConstants.XmlColumnForOrdinality, SqlTaggedConstants.XmlRegularColumnDefinition },
                new int[] { SqlTaggedConstants.XmlRegularColumnDefinitionDefault, SqlTaggedConstants.XmlRegularColumnsDefinitionPath },
                new int[] { SqlTaggedConstants.XmlColumns, SqlTaggedConstants.XmlPassingClause },
                new int[] { SqlTaggedConstants.EmptyGroupingSet, SqlTaggedConstants.GroupingExpr, SqlTaggedConstants.GroupingSets },
                new int[] { SqlTaggedConstants.ConnectBy, SqlTaggedConstants.StartWith },
                new int[] { SqlTaggedConstants.InsertValuesConstructor, SqlTaggedConstants.InsertValuesDefaultValues, SqlTaggedConstants.InsertValuesSubQuery },
                new int[] { SqlTaggedConstants.InsertionTargetName },
                new int[] { SqlTaggedConstants.InsertIntoBody },
                new int[] { SqlTaggedConstants.InsertStartKeyword },
                new int[]
                {
                    SqlTaggedConstants.JsonTableFormattedColumnDefinition, SqlTaggedConstants.JsonTableNestedColumns, SqlTaggedConstants.JsonTableOrdinalityColumnDefinition,
                    SqlTaggedConstants.JsonTableRegularColumnDefinition
                },
                new int[] { SqlTaggedConstants.WithConditionalUnconditionalArray, SqlTaggedConstants.WithoutArray },
                new int[]
                {
                    SqlTaggedConstants.DefaultExprBehavior, SqlTaggedConstants.EmptyArrayBehavior, SqlTaggedConstants.EmptyBehavior, SqlTaggedConstants.EmptyObjectBehavior,
                    SqlTaggedConstants.ErrorBehavior, SqlTaggedConstants.NullBehavior
                },
                new int[] { SqlTaggedConstants.JsonTableColumnsValue },
                new int[] { SqlTaggedConstants.EndLabeledStat, SqlTaggedConstants.LabeledStat },
                new int[] { SqlTaggedConstants.PlusOperator, SqlTaggedConstants.MinusOperator },
                new int[] { SqlTaggedConstants.CascadeDropBehavior, SqlTaggedConstants.RestrictDropBehavior },
                new int[]
                {
                    SqlTaggedConstants.DropFunction, SqlTaggedConstants.DropIndex, SqlTaggedConstants.DropMaterializedView, SqlTaggedConstants.DropProcedure,
                    SqlTaggedConstants.DropSequenceStatement, SqlTaggedConstants.DropTableStatement, SqlTaggedConstants.DropViewStatement
                },
                new int[]
                {
                    SqlTaggedConstants.IsolationLevelReadCommitted, SqlTaggedConstants.IsolationLevelReadUncommitted, SqlTaggedConstants.IsolationLevelRepeatableRead,
                    SqlTaggedConstants.IsolationLevelSerializable
                },
                new int[] { SqlTaggedConstants.SessionTransactionCharacteristics },
                new int[] { SqlTaggedConstants.SetSession },
                new int[]
                {
                    SqlTaggedConstants.TransactionModeAccessReadOnly, SqlTaggedConstants.TransactionModeAccessReadWrite, SqlTaggedConstants.TransactionModeDiagnosticsSize,
                    SqlTaggedConstants.TransactionModeIsolationLevel
                },
                new int[]
                {
                    SqlTaggedConstants.TransactionModeAccessReadOnly, SqlTaggedConstants.TransactionModeAccessReadWrite
                },
                new int[]
                {
                    SqlTaggedConstants.MergeInsertDefaultValuesBody, SqlTaggedConstants.MergeInsertValuesBody
                },
                new int[]
                {
                    SqlTaggedConstants.MergeDeleteSpecification, SqlTaggedConstants.MergeInsertSpecification, SqlTaggedConstants.MergeUpdateSpecification
                },
                new int[]
                {
                    SqlTaggedConstants.MergeTargetName, SqlTaggedConstants.MergeTargetQuery
                },
                new int[]
                {
                    SqlTaggedConstants.MergeUsingTableReference
                },
                new int[]
                {
                    SqlTaggedConstants.DotName, SqlTaggedConstants.NameReplacement, SqlTaggedConstants.ReferencedName, SqlTaggedConstants.SimpleName
                },
                new int[]
                {
                    SqlTaggedConstants.QualifiedNameExpr
                },
                new int[]
                {
                    SqlTaggedConstants.Concatenation, SqlTaggedConstants.Deference, SqlTaggedConstants.Div, SqlTaggedConstants.LogicalAnd,
                    SqlTaggedConstants.LogicalOr, SqlTaggedConstants.LShift, SqlTaggedConstants.Minus, SqlTaggedConstants.Mult,
                    SqlTaggedConstants.Plus, SqlTaggedConstants.RShift, SqlTaggedConstants.DistinctExpression, SqlTaggedConstants.ILikeExpression,
                    SqlTaggedConstants.LikeExpression, SqlTaggedConstants.LikeRegexExpression, SqlTaggedConstants.MatchExpression, SqlTaggedConstants.MemberExpression,
                    SqlTaggedConstants.MultisetExcept, SqlTaggedConstants.MultisetIntersect, SqlTaggedConstants.MultisetUnion, SqlTaggedConstants.OverlapsExpression,
                    SqlTaggedConstants.PeriodContainsExpression, SqlTaggedConstants.PeriodEqualsExpression, SqlTaggedConstants.PeriodImPrecedesExpression, SqlTaggedConstants.PeriodImSucceedsExpression,
                    SqlTaggedConstants.PeriodPrecedesExpression, SqlTaggedConstants.PeriodSucceedsExpression, SqlTaggedConstants.Rlike, SqlTaggedConstants.SimilarExpression,
                    SqlTaggedConstants.SubmultisetExpression
                },
                new int[] { SqlTaggedConstants.And, SqlTaggedConstants.Or },
                new int[]
                {
                    SqlTaggedConstants.Different, SqlTaggedConstants.Eql, SqlTaggedConstants.Gt, SqlTaggedConstants.GtEq,
                    SqlTaggedConstants.LegacyDifferent, SqlTaggedConstants.LegacyGtEq, SqlTaggedConstants.LtEq, SqlTaggedConstants.LegacyLtEq,
                    SqlTaggedConstants.NotEq, SqlTaggedConstants.LegacyNotEq, SqlTaggedConstants.Lt
                },
                new int[]
                {
                    SqlTaggedConstants.And, SqlTaggedConstants.Or, SqlTaggedConstants.Different, SqlTaggedConstants.Eql,
                    SqlTaggedConstants.Gt, SqlTaggedConstants.GtEq, SqlTaggedConstants.LegacyDifferent, SqlTaggedConstants.LegacyGtEq,
                    SqlTaggedConstants.LtEq, SqlTaggedConstants.LegacyLtEq, SqlTaggedConstants.NotEq, SqlTaggedConstants.LegacyNotEq,
                    SqlTaggedConstants.Lt
                },
                new int[]
                {
                    SqlTaggedConstants.Concatenation, SqlTaggedConstants.Deference, SqlTaggedConstants.Div, SqlTaggedConstants.LogicalAnd,
                    SqlTaggedConstants.LogicalOr, SqlTaggedConstants.LShift, SqlTaggedConstants.Minus, SqlTaggedConstants.Mult,
                    SqlTaggedConstants.Plus, SqlTaggedConstants.RShift, SqlTaggedConstants.And, SqlTaggedConstants.Or,
                    SqlTaggedConstants.Different, SqlTaggedConstants.Eql, SqlTaggedConstants.Gt, SqlTaggedConstants.GtEq,
                    SqlTaggedConstants.LegacyDifferent, SqlTaggedConstants.LegacyGtEq, SqlTaggedConstants.LtEq, SqlTaggedConstants.LegacyLtEq,
                    SqlTaggedConstants.NotEq, SqlTaggedConstants.LegacyNotEq, SqlTaggedConstants.Lt, SqlTaggedConstants.DistinctExpression,
                    SqlTaggedConstants.ILikeExpression, SqlTaggedConstants.LikeExpression, SqlTaggedConstants.LikeRegexExpression, SqlTaggedConstants.MatchExpression,
                    SqlTaggedConstants.MemberExpression, SqlTaggedConstants.MultisetExcept, SqlTaggedConstants.MultisetIntersect, SqlTaggedConstants.MultisetUnion,
                    SqlTaggedConstants.OverlapsExpression, SqlTaggedConstants.PeriodContainsExpression, SqlTaggedConstants.PeriodEqualsExpression, SqlTaggedConstants.PeriodImPrecedesExpression,
                    SqlTaggedConstants.PeriodImSucceedsExpression, SqlTaggedConstants.PeriodPrecedesExpression, SqlTaggedConstants.PeriodSucceedsExpression, SqlTaggedConstants.Rlike,
                    SqlTaggedConstants.SimilarExpression, SqlTaggedConstants.SubmultisetExpression
                },
                new int[]
                {
                    SqlTaggedConstants.BitwiseNot, SqlTaggedConstants.Exists, SqlTaggedConstants.Negate, SqlTaggedConstants.Not,
                    SqlTaggedConstants.Positive, SqlTaggedConstants.Prior
                },
                new int[] { SqlTaggedConstants.NullPredicateIsNotNull },
                new int[]
                {
                    SqlTaggedConstants.PeriodContainsExpression, SqlTaggedConstants.PeriodEqualsExpression, SqlTaggedConstants.PeriodImPrecedesExpression, SqlTaggedConstants.PeriodImSucceedsExpression,
                    SqlTaggedConstants.PeriodPrecedesExpression, SqlTaggedConstants.PeriodSucceedsExpression
                },
                empty_array,
                new int[]
                {
                    SqlTaggedConstants.IsTrueFalsePredicate, SqlTaggedConstants.BetweenPredicate, SqlTaggedConstants.ExistsPredicate, SqlTaggedConstants.InPredicate,
                    SqlTaggedConstants.NormalizedExpression, SqlTaggedConstants.NullPredicate, SqlTaggedConstants.SetExpression, SqlTaggedConstants.TypeExpression
                },
                new int[]
                {
                    SqlTaggedConstants.ConditionHandlerValue, SqlTaggedConstants.ExceptionNotFound, SqlTaggedConstants.ExceptionOrSequence,
                },
                new int[] { SqlTaggedConstants.AbsoluteReference, SqlTaggedConstants.RelativeReference },
                new int[]
                {
                    SqlTaggedConstants.RowValueConstructorPredicandBooleanPredicand, SqlTaggedConstants.RowValueConstructorPredicandExplicitRowValueConstructor,
                    SqlTaggedConstants.RowValueConstructorPredicandValueExpression,
                },
                new int[]
                {
                    SqlTaggedConstants.RowValueConstructorPredicandBooleanPredicand, SqlTaggedConstants.RowValueConstructorPredicandExplicitRowValueConstructor,
                    SqlTaggedConstants.RowValueConstructorPredicandValueExpression, SqlTaggedConstants.RowValuePredicandName, SqlTaggedConstants.RowValuePredicandSpecialCase, SqlTaggedConstants.RowValueSpecialCase
                },
                new int[] { SqlTaggedConstants.OrderDirection },
                new int[]
                {
                    SqlTaggedConstants.FromClause, SqlTaggedConstants.HierarchicalQueryClause, SqlTaggedConstants.LimitClause, SqlTaggedConstants.OrderBy,
                    SqlTaggedConstants.Qualify, SqlTaggedConstants.WhereClause, SqlTaggedConstants.AsClause, SqlTaggedConstants.FetchFirstClause,
                    SqlTaggedConstants.ForUpdate, SqlTaggedConstants.GroupBy, SqlTaggedConstants.HavingClause, SqlTaggedConstants.Into,
                    SqlTaggedConstants.ResultOffsetClause, SqlTaggedConstants.Using, SqlTaggedConstants.WindowClause
                },
                new int[] { SqlTaggedConstants.SetQuantifierAll, SqlTaggedConstants.SetQuantifierDistinct },
                new int[] { SqlTaggedConstants.NestedQuery, SqlTaggedConstants.Select, SqlTaggedConstants.SetOperation },
                new int[] { SqlTaggedConstants.AlterSequenceGeneratorRestartOption, SqlTaggedConstants.SetBasicSequenceGeneratorOption },
                new int[] { SqlTaggedConstants.CompositeArgument, SqlTaggedConstants.Argument, SqlTaggedConstants.NamedArgument },
                new int[]
                {
                    SqlTaggedConstants.Keyword, SqlTaggedConstants.ActionKeyword, SqlTaggedConstants.AlterActionKeyword, SqlTaggedConstants.AlterModifyKeyword,
                    SqlTaggedConstants.AlterRenameElementKeyword, SqlTaggedConstants.AndKeyword, SqlTaggedConstants.AndOrKeyword, SqlTaggedConstants.Operator,
                    SqlTaggedConstants.AssignOperator, SqlTaggedConstants.BeginStartKeyword, SqlTaggedConstants.BernoulliSystemKeyword, SqlTaggedConstants.CascadeRestrictKeyword,
                    SqlTaggedConstants.CharCharacterKeyword, SqlTaggedConstants.ColumnKeyword, SqlTaggedConstants.ComputationalOperationKeyword, SqlTaggedConstants.ConditionalUnconditionalKeyword,
                    SqlTaggedConstants.ConditionHandlerKeyword, SqlTaggedConstants.ConditionHandlerValueKeyword, SqlTaggedConstants.ContinueRestartKeyword, SqlTaggedConstants.CrossOuterKeyword,
                    SqlTaggedConstants.DateTimeKeyword, SqlTaggedConstants.DeclareOrExceptionKeyword, SqlTaggedConstants.DeferredImmediateKeyword, SqlTaggedConstants.DeletePreserveKeyword,
                    SqlTaggedConstants.DepthBreadthKeyword, SqlTaggedConstants.EmptyErrorKeyword, SqlTaggedConstants.EnabledDisabledKeyword, SqlTaggedConstants.EnableDisableKeyword,
                    SqlTaggedConstants.ErrorStateOptionsKeyword, SqlTaggedConstants.ExecuteExecKeyword, SqlTaggedConstants.FinalInstantiableKeyword, SqlTaggedConstants.FirstNextKeyword,
                    SqlTaggedConstants.FlowInterruptionAction, SqlTaggedConstants.FromOrInKeyword, SqlTaggedConstants.FromToKeyword, SqlTaggedConstants.IncludeExcludeKeyword,
                    SqlTaggedConstants.IncludingOrExcludingKeyword, SqlTaggedConstants.InstanceStaticConstructorKeyword, SqlTaggedConstants.KeepOmitKeyword, SqlTaggedConstants.LanguageNameKeyword,
                    SqlTaggedConstants.LocalGlobalKeyword, SqlTaggedConstants.LongAliasKeyword, SqlTaggedConstants.MinMaxValueKeyword, SqlTaggedConstants.ModifiesOrReadsKeyword,
                    SqlTaggedConstants.NewOldKeyword, SqlTaggedConstants.NoOrContainsKeyword, SqlTaggedConstants.ObjectNameKeyword, SqlTaggedConstants.OctetsCharactersKeyword,
                    SqlTaggedConstants.OnlyOuterKeyword, SqlTaggedConstants.OnOffKeyword, SqlTaggedConstants.OuterJoinTypeKeyword, SqlTaggedConstants.ParameterStyle,
                    SqlTaggedConstants.PivotUnpivotKeyword, SqlTaggedConstants.RefValueKeyword, SqlTaggedConstants.RelyNorelyKeyword, SqlTaggedConstants.ReturnBehaviorKeyword,
                    SqlTaggedConstants.RollUpCubeKeyword, SqlTaggedConstants.RoutineKeyword, SqlTaggedConstants.RowRowsKeyword, SqlTaggedConstants.RowStatementKeyword,
                    SqlTaggedConstants.StartEndKeyword, SqlTaggedConstants.SystemBusinessTimeKeyword, SqlTaggedConstants.TargetSourceKeyword, SqlTaggedConstants.TempOrTemporaryKeyword,
                    SqlTaggedConstants.TrueFalseKeyword, SqlTaggedConstants.UpdateDeleteKeyword, SqlTaggedConstants.UserSystemKeyword, SqlTaggedConstants.WorkTransactionKeyword,
                    SqlTaggedConstants.DateTimeValueFunctionKeyword, SqlTaggedConstants.DefaultOptionAdvancedFunctionKeyword, SqlTaggedConstants.DiagnosticsExceptionKeyword,
                    SqlTaggedConstants.SimpleExpression, SqlTaggedConstants.AsymmetricSymmetricKeyword, SqlTaggedConstants.ResultOption, SqlTaggedConstants.Ident,
                    SqlTaggedConstants.IdentMultipleLines, SqlTaggedConstants.QuantifierAlias, SqlTaggedConstants.AllOrDistinctAlias, SqlTaggedConstants.MatchAlias,
                    SqlTaggedConstants.NormalForm, SqlTaggedConstants.ByQueryKeyword, SqlTaggedConstants.Punctuator, SqlTaggedConstants.Comma,
                    SqlTaggedConstants.DescriptorKeyword, SqlTaggedConstants.DirectionKeyword, SqlTaggedConstants.Dot, SqlTaggedConstants.DoubleDot,
                    SqlTaggedConstants.Literal, SqlTaggedConstants.NlString, SqlTaggedConstants.NullDirection, SqlTaggedConstants.ScopeOptionKeyword,
                    SqlTaggedConstants.SemiColon, SqlTaggedConstants.ViewWithLevel, SqlTaggedConstants.WithOrWithoutKeyword, SqlTaggedConstants.AsInKeyword,
                    SqlTaggedConstants.OrPunctuator, SqlTaggedConstants.NLiteral, SqlTaggedConstants.TypeAliasKeyword
                },
                new int[] { SqlTaggedConstants.InParameterMode, SqlTaggedConstants.OutParameterMode, SqlTaggedConstants.InOutParameterMode },
                new int[] { SqlTaggedConstants.CaseElse, SqlTaggedConstants.CaseWhen },
                new int[] { SqlTaggedConstants.CastTargetDomainName, SqlTaggedConstants.CastTargetExpr, SqlTaggedConstants.CastTargetType },
                empty_array,
                new int[] { SqlTaggedConstants.CloseStatementName },
                new int[]
                {
                    SqlTaggedConstants.AlterRoutineStatement, SqlTaggedConstants.AlterSequenceStatement, SqlTaggedConstants.AddColumnTableElement,
                    SqlTaggedConstants.AddColumnScopeClause, SqlTaggedConstants.AlterColumnDataTypeClause, SqlTaggedConstants.AlterDropColumnDefaultClause,
                    SqlTaggedConstants.AlterIdentityColumnSpecification1, SqlTaggedConstants.AlterIdentityColumnSpecification2, SqlTaggedConstants.AlterTableDropColumnDefaultClause,
                    SqlTaggedConstants.DropColumnNotNullClause, SqlTaggedConstants.DropColumnScopeClause, SqlTaggedConstants.DropGenerationExpressionClause,
                    SqlTaggedConstants.DropIdentityPropertyClause, SqlTaggedConstants.SetColumnDefaultClause, SqlTaggedConstants.SetColumnNotNullClause, SqlTaggedConstants.TableSetColumnDefaultClause,
                    SqlTaggedConstants.DropColumnDefinition, SqlTaggedConstants.DropSystemVersioningClause, SqlTaggedConstants.DropTableConstraintDefinition, SqlTaggedConstants.DropTablePeriodDefinition,
                    SqlTaggedConstants.AddSystemTimePeriodColumnList, SqlTaggedConstants.AddSystemVersioningClause, SqlTaggedConstants.AddTableElement, SqlTaggedConstants.AlterColumnDefinition,
                    SqlTaggedConstants.AlterRename, SqlTaggedConstants.AlterTableAttachPartition, SqlTaggedConstants.AlterTableConstraintDefinition, SqlTaggedConstants.AlterTableDetachPartition,
                    SqlTaggedConstants.AlterTableRename, SqlTaggedConstants.DropTableAction, SqlTaggedConstants.OwnerTo, SqlTaggedConstants.AddAttributeElement,
                    SqlTaggedConstants.DropAttributeElement, SqlTaggedConstants.AlterTypeStatement, SqlTaggedConstants.AlterIndex, SqlTaggedConstants.AlterSynonym,
                    SqlTaggedConstants.AlterTableStatement, SqlTaggedConstants.AlterViewStatement, SqlTaggedConstants.DatetimeFieldKeyword, SqlTaggedConstants.TimeZoneHour,
                    SqlTaggedConstants.TimeZoneMinute, SqlTaggedConstants.CommentClause, SqlTaggedConstants.AndNoChain, SqlTaggedConstants.Commit,
                    SqlTaggedConstants.Call, SqlTaggedConstants.ReturnStatement, SqlTaggedConstants.ColumnNameElement, SqlTaggedConstants.AscOrDescIndexColumnItem,
                    SqlTaggedConstants.CreateIndex, SqlTaggedConstants.IndexElement, SqlTaggedConstants.IndexOption, SqlTaggedConstants.TableIndexDefinition,
                    SqlTaggedConstants.Cache, SqlTaggedConstants.Cycle, SqlTaggedConstants.MaxValueSequence, SqlTaggedConstants.MinValueSequence,
                    SqlTaggedConstants.NoCache, SqlTaggedConstants.NoCacheNoSpaces, SqlTaggedConstants.NoCycleNoSpaces, SqlTaggedConstants.NoMaxValue,
                    SqlTaggedConstants.NoMaxValueNoSpaces, SqlTaggedConstants.NoMinValue, SqlTaggedConstants.NoMinValueNoSpaces, SqlTaggedConstants.NoOrderNoSpaces,
                    SqlTaggedConstants.Order, SqlTaggedConstants.SequenceGeneratorIncrement, SqlTaggedConstants.SequenceGeneratorIncrementByOption, SqlTaggedConstants.SequenceGeneratorMaxValue,
                    SqlTaggedConstants.SequenceGeneratorMinValue, SqlTaggedConstants.AlwaysOrDefault, SqlTaggedConstants.CommonSequenceGeneratorOptions, SqlTaggedConstants.GeneratedAsIdentity,
                    SqlTaggedConstants.GeneratedAsRow, SqlTaggedConstants.GeneratedClause, SqlTaggedConstants.SequenceGeneratorRenameOption, SqlTaggedConstants.SequenceGeneratorSetSchemaOption,
                    SqlTaggedConstants.SequenceGeneratorStartValue, SqlTaggedConstants.SequenceGeneratorStartWithOption, SqlTaggedConstants.ColumnConstraint, SqlTaggedConstants.CheckColumnConstraint,
                    SqlTaggedConstants.ConstraintNameDefinition, SqlTaggedConstants.DefaultColumnConstraint, SqlTaggedConstants.IdentityColumnOption, SqlTaggedConstants.NullColumnConstraint,
                    SqlTaggedConstants.ReferencesColumnConstraint, SqlTaggedConstants.UniqueColumnConstraint, SqlTaggedConstants.CreateTable, SqlTaggedConstants.CreateExternalTable,
                    SqlTaggedConstants.CreateTableStart, SqlTaggedConstants.CreateExternalTableStart, SqlTaggedConstants.AsSubqueryClause, SqlTaggedConstants.Cluster,
                    SqlTaggedConstants.ClusterBy, SqlTaggedConstants.ColumnDefinition, SqlTaggedConstants.CreateTableOnCommit, SqlTaggedConstants.DeclareTableStart,
                    SqlTaggedConstants.LikeClauseColumnDefaultOption, SqlTaggedConstants.LikeClauseGenerationOption, SqlTaggedConstants.LikeClauseIdentityOption,
                    SqlTaggedConstants.PartitionBy, SqlTaggedConstants.TableElementList, SqlTaggedConstants.TableLikeClause, SqlTaggedConstants.TablePeriodDefinition,
                    SqlTaggedConstants.TemporaryScope, SqlTaggedConstants.WithSystemVersioning, SqlTaggedConstants.CreateType, SqlTaggedConstants.CreateTypeBody,
                    SqlTaggedConstants.CreateTypeDefinition, SqlTaggedConstants.CreateTypeElement, SqlTaggedConstants.CreateTypeElementList, SqlTaggedConstants.CreateTypeOption,
                    SqlTaggedConstants.CreateTypeOptionList, SqlTaggedConstants.CreateTypePredefinedDefinition, SqlTaggedConstants.CreateTypeStart, SqlTaggedConstants.CreateTypeSubtypeClause,
                    SqlTaggedConstants.ViewQueryExpression, SqlTaggedConstants.CursorDeclare, SqlTaggedConstants.WithHold, SqlTaggedConstants.WithoutHold,
                    SqlTaggedConstants.CursorMoveStatement, SqlTaggedConstants.CursorProperties, SqlTaggedConstants.WithReturn, SqlTaggedConstants.WithoutReturn,
                    SqlTaggedConstants.CursorScrollability, SqlTaggedConstants.SensitiveCursor, SqlTaggedConstants.InsensitiveCursor, SqlTaggedConstants.AsensitiveCursor,
                    SqlTaggedConstants.CursorSetQueryOrName, SqlTaggedConstants.OpenStatement, SqlTaggedConstants.ActionKeywordValue, SqlTaggedConstants.ActionPrivileges,
                    SqlTaggedConstants.ActionSelectMethodList, SqlTaggedConstants.AdminOptionFor, SqlTaggedConstants.AllPrivileges, SqlTaggedConstants.AllSchemaPrivileges,
                    SqlTaggedConstants.CharacterSetPrivileges, SqlTaggedConstants.DataTypeList, SqlTaggedConstants.GrantedByDefaultOption, SqlTaggedConstants.GrantedByGrantor,
                    SqlTaggedConstants.GrantOptionFor, SqlTaggedConstants.GrantStatement, SqlTaggedConstants.ObjectPrivilege, SqlTaggedConstants.PrivilegedObject,
                    SqlTaggedConstants.PrivilegedObjectNames, SqlTaggedConstants.Privileges, SqlTaggedConstants.PublicRole, SqlTaggedConstants.RevokeOperationOption,
                    SqlTaggedConstants.RevokeStatement, SqlTaggedConstants.RoleName, SqlTaggedConstants.RolePrivileges, SqlTaggedConstants.RoutineDesignator,
                    SqlTaggedConstants.RoutinePrivileges, SqlTaggedConstants.RoutineType, SqlTaggedConstants.TablePrivileges, SqlTaggedConstants.WithGrantOption,
                    SqlTaggedConstants.WithHierarchyOption, SqlTaggedConstants.DateTimeValueFunction, SqlTaggedConstants.DateTimeValueOption, SqlTaggedConstants.AssignDefault,
                    SqlTaggedConstants.AssignEqual, SqlTaggedConstants.DeclarationItemCommaList, SqlTaggedConstants.DeclarationItemList, SqlTaggedConstants.DeclarationItemWithSemiColon,
                    SqlTaggedConstants.DeclareStatement, SqlTaggedConstants.LocalVariableAssignExpression, SqlTaggedConstants.LocalVariableDeclare, SqlTaggedConstants.AdvancedFunctionValueOption,
                    SqlTaggedConstants.DefaultAdvancedFunction, SqlTaggedConstants.DefaultClause, SqlTaggedConstants.DefaultOptionDateTimeValueFunction, SqlTaggedConstants.DefaultOptionExpression,
                    SqlTaggedConstants.CreateFunction, SqlTaggedConstants.CreateFunctionStart, SqlTaggedConstants.CreateView, SqlTaggedConstants.CreateMaterializedView,
                    SqlTaggedConstants.CreateMethod, SqlTaggedConstants.CreateProcedure, SqlTaggedConstants.CreateProcedureStart, SqlTaggedConstants.CreateViewStart,
                    SqlTaggedConstants.DispatchClause, SqlTaggedConstants.MaterializedOption, SqlTaggedConstants.ParameterList, SqlTaggedConstants.RightClause,
                    SqlTaggedConstants.SecurityClause, SqlTaggedConstants.SecurityInvoker, SqlTaggedConstants.SecurityDefiner, SqlTaggedConstants.SequenceGeneratorDefinition,
                    SqlTaggedConstants.DummyDdlStart, SqlTaggedConstants.DeleteStatement, SqlTaggedConstants.ConditionInformation, SqlTaggedConstants.ConditionName,
                    SqlTaggedConstants.ConditionSqlState, SqlTaggedConstants.GetDiagnosticsException, SqlTaggedConstants.GetDiagnosticsStatement, SqlTaggedConstants.InformationItem,
                    SqlTaggedConstants.Resignal, SqlTaggedConstants.Signal, SqlTaggedConstants.SignalConditionInformationItem, SqlTaggedConstants.SignalSet,
                    SqlTaggedConstants.DeallocatePrepared, SqlTaggedConstants.PrepareStatement, SqlTaggedConstants.Execute, SqlTaggedConstants.ExecuteBodyArgumentList,
                    SqlTaggedConstants.ExecuteBodyDescriptor, SqlTaggedConstants.ExecuteBodyExpr, SqlTaggedConstants.ExecuteBodyInto, SqlTaggedConstants.ExecuteBodyName,
                    SqlTaggedConstants.ExecuteBodyUsing, SqlTaggedConstants.ExecuteStart, SqlTaggedConstants.ExecuteImmediate, SqlTaggedConstants.ExplicitRowValueConstructorList,
                    SqlTaggedConstants.RowValueConstructorElement, SqlTaggedConstants.ArrayExpression, SqlTaggedConstants.AsExpressionColumnOption, SqlTaggedConstants.AsLiteral,
                    SqlTaggedConstants.CaseElse, SqlTaggedConstants.CaseExpr, SqlTaggedConstants.CaseWhen, SqlTaggedConstants.CastSpecification,
                    SqlTaggedConstants.CharacterSubstringFunctionExpr, SqlTaggedConstants.DimsExpr, SqlTaggedConstants.DollarExpression, SqlTaggedConstants.ExplicitCast,
                    SqlTaggedConstants.ExplicitLiteralCast, SqlTaggedConstants.ExprAlias, SqlTaggedConstants.ExprAsLiteral, SqlTaggedConstants.ExprByQuery,
                    SqlTaggedConstants.ExprCollate, SqlTaggedConstants.ExprOuterJoin, SqlTaggedConstants.ExprS, SqlTaggedConstants.GeneralSetFunction,
                    SqlTaggedConstants.GeneralSetFunctionAnsi, SqlTaggedConstants.IsTrueFalsePredicate, SqlTaggedConstants.MemberAccessExpr, SqlTaggedConstants.MultiSetExpression,
                    SqlTaggedConstants.NameReplacementExpr, SqlTaggedConstants.NewExpr, SqlTaggedConstants.NextValueExpr, SqlTaggedConstants.NLiteralExpr,
                    SqlTaggedConstants.OnOffExpr, SqlTaggedConstants.ExprOut, SqlTaggedConstants.OverExpression, SqlTaggedConstants.OverlayFunction,
                    SqlTaggedConstants.OverlayUsingExpression, SqlTaggedConstants.ParenthesizedExpr, SqlTaggedConstants.PositionExpression, SqlTaggedConstants.QualifiedNameExpr,
                    SqlTaggedConstants.RowValueExpressionLiteral, SqlTaggedConstants.SingleNameExpr, SqlTaggedConstants.TreatExpr, SqlTaggedConstants.TrimFunction,
                    SqlTaggedConstants.TrimOperands, SqlTaggedConstants.TrimOperandsSpec, SqlTaggedConstants.LeadingTrimSpecification, SqlTaggedConstants.TrailingTrimSpecification,
                    SqlTaggedConstants.BothTrimSpecification, SqlTaggedConstants.UnnestFunction, SqlTaggedConstants.UsingExpression, SqlTaggedConstants.ValueExpressionInterval,
                    SqlTaggedConstants.CursorFetchOrientation, SqlTaggedConstants.FetchAll, SqlTaggedConstants.FetchFirst, SqlTaggedConstants.FetchLast,
                    SqlTaggedConstants.FetchName, SqlTaggedConstants.FetchNext, SqlTaggedConstants.FetchPrior, SqlTaggedConstants.FetchReference,
                    SqlTaggedConstants.FetchStatement, SqlTaggedConstants.FetchStatementInto, SqlTaggedConstants.ForKeywordPeriodAs, SqlTaggedConstants.ForKeywordPeriodBetween,
                    SqlTaggedConstants.ForKeywordPeriodFrom, SqlTaggedConstants.FromClause, SqlTaggedConstants.CollectionDerivedTableFactor, SqlTaggedConstants.CrossJoin,
                    SqlTaggedConstants.CrossOuterApplyClause, SqlTaggedConstants.DataChangeDeltaTable, SqlTaggedConstants.DataChangeFactor, SqlTaggedConstants.DataDeleteStatement,
                    SqlTaggedConstants.DataInsertStatement, SqlTaggedConstants.DataMergeStatement, SqlTaggedConstants.DataUpdateStatement, SqlTaggedConstants.DerivedTableFactor,
                    SqlTaggedConstants.FromValues, SqlTaggedConstants.Inner, SqlTaggedConstants.JoinColumnReferenceList, SqlTaggedConstants.JoinedTable,
                    SqlTaggedConstants.JoinTypeOuter, SqlTaggedConstants.LateralTableFactor, SqlTaggedConstants.NamedColumnsJoin, SqlTaggedConstants.NaturalQualifiedJoin,
                    SqlTaggedConstants.OnCondition, SqlTaggedConstants.OnlyOuterSpec, SqlTaggedConstants.OnlyOuterSpecFactor, SqlTaggedConstants.ParenthesizedJoinedTable,
                    SqlTaggedConstants.PartitionedJoinTable, SqlTaggedConstants.TableFunctionFactor, SqlTaggedConstants.TableOrQueryFactor, SqlTaggedConstants.TableOrQueryFactorExpression,
                    SqlTaggedConstants.XmlTableFactor, SqlTaggedConstants.AsNamePostArgument, SqlTaggedConstants.ForExprPostArgument, SqlTaggedConstants.FromExprPostArgument,
                    SqlTaggedConstants.CompositeArgument, SqlTaggedConstants.FunctionExpr, SqlTaggedConstants.CompositeFunction, SqlTaggedConstants.XmlQuery,
                    SqlTaggedConstants.XmlColumnForOrdinality, SqlTaggedConstants.XmlColumns, SqlTaggedConstants.XmlPassingClause, SqlTaggedConstants.XmlPassingClauseExpr,
                    SqlTaggedConstants.XmlRegularColumnDefinition, SqlTaggedConstants.XmlRegularColumnDefinitionDefault, SqlTaggedConstants.XmlRegularColumnsDefinitionPath, SqlTaggedConstants.XmlTableFunction,
                    SqlTaggedConstants.AlterExternalProcedureGrant, SqlTaggedConstants.AlterFunctionGrant, SqlTaggedConstants.AlterProcedureGrant, SqlTaggedConstants.CreateAuthorizationGrant,
                    SqlTaggedConstants.CreateExternalProcedureGrant, SqlTaggedConstants.CreateFunctionGrant, SqlTaggedConstants.CreateProcedureGrant, SqlTaggedConstants.CreateProfileGrant,
                    SqlTaggedConstants.CreateRoleGrant, SqlTaggedConstants.CreateTableGrant, SqlTaggedConstants.CreateTriggerGrant, SqlTaggedConstants.CreateUserGrant,
                    SqlTaggedConstants.CreateViewGrant, SqlTaggedConstants.DeleteGrant, SqlTaggedConstants.DropAuthorizationGrant, SqlTaggedConstants.DropFunctionGrant,
                    SqlTaggedConstants.DropGrant, SqlTaggedConstants.DropProcedureGrant, SqlTaggedConstants.DropProfileGrant, SqlTaggedConstants.DropRoleGrant,
                    SqlTaggedConstants.DropTableGrant, SqlTaggedConstants.DropTriggerGrant, SqlTaggedConstants.DropUserGrant, SqlTaggedConstants.DropViewGrant,
                    SqlTaggedConstants.ExecuteFunctionGrant, SqlTaggedConstants.ExecuteGrant, SqlTaggedConstants.ExecuteProcedureGrant, SqlTaggedConstants.GrantedNames,
                    SqlTaggedConstants.GrantedPrivilege, SqlTaggedConstants.GrantGrant, SqlTaggedConstants.IndexGrant, SqlTaggedConstants.InsertGrant,
                    SqlTaggedConstants.TruncateGrant, SqlTaggedConstants.ProcedureGrant, SqlTaggedConstants.ReferencesGrant, SqlTaggedConstants.SelectGrant,
                    SqlTaggedConstants.TableGrant, SqlTaggedConstants.TriggerGrant, SqlTaggedConstants.UpdateGrant, SqlTaggedConstants.UserGrant,
                    SqlTaggedConstants.ViewGrant, SqlTaggedConstants.EmptyGroupingSet, SqlTaggedConstants.GroupingExpr, SqlTaggedConstants.GroupingSets,
                    SqlTaggedConstants.ConnectBy, SqlTaggedConstants.HierarchicalQueryClause, SqlTaggedConstants.StartWith, SqlTaggedConstants.BaseIf,
                    SqlTaggedConstants.Else, SqlTaggedConstants.ElseIf, SqlTaggedConstants.ElseIfStartDefinition, SqlTaggedConstants.ElsIfStartDefinition,
                    SqlTaggedConstants.IfStatement, SqlTaggedConstants.InsertColumnList, SqlTaggedConstants.InsertIntoBody, SqlTaggedConstants.InsertionTargetName,
                    SqlTaggedConstants.InsertStartKeyword, SqlTaggedConstants.InsertStatement, SqlTaggedConstants.InsertValuesConstructor, SqlTaggedConstants.InsertValuesDefaultValues,
                    SqlTaggedConstants.InsertValuesSubQuery, SqlTaggedConstants.JsonColumnWrapperBehavior, SqlTaggedConstants.JsonQuotesBehavior, SqlTaggedConstants.JsonTableFormattedColumnDefinition,
                    SqlTaggedConstants.JsonTableNestedColumns, SqlTaggedConstants.JsonTableOrdinalityColumnDefinition, SqlTaggedConstants.JsonTableRegularColumnDefinition, SqlTaggedConstants.WithConditionalUnconditionalArray,
                    SqlTaggedConstants.WithoutArray, SqlTaggedConstants.DefaultExprBehavior, SqlTaggedConstants.EmptyArrayBehavior, SqlTaggedConstants.EmptyBehavior,
                    SqlTaggedConstants.EmptyObjectBehavior, SqlTaggedConstants.ErrorBehavior, SqlTaggedConstants.JsonAPICommonSyntax, SqlTaggedConstants.JsonArgument,
                    SqlTaggedConstants.JsonInputClause, SqlTaggedConstants.JsonPassingClause, SqlTaggedConstants.JsonTable, SqlTaggedConstants.JsonTableBehavior,
                    SqlTaggedConstants.JsonTableColumnsClause, SqlTaggedConstants.JsonTableColumnsValue, SqlTaggedConstants.JsonValueExpression, SqlTaggedConstants.NullBehavior,
                    SqlTaggedConstants.EndLabeledStat, SqlTaggedConstants.LabeledStat, SqlTaggedConstants.BaseLabel, SqlTaggedConstants.LabelNameColon,
                    SqlTaggedConstants.LabelTagged, SqlTaggedConstants.ListaggFunction, SqlTaggedConstants.ListaggOverflowClause, SqlTaggedConstants.ListaggOverflowTruncate,
                    SqlTaggedConstants.WithOrWithoutCount, SqlTaggedConstants.LiteralExpr, SqlTaggedConstants.DateLiteral, SqlTaggedConstants.IntervalLiteral,
                    SqlTaggedConstants.PlusOperator, SqlTaggedConstants.MinusOperator, SqlTaggedConstants.SignedNumericLiteral, SqlTaggedConstants.TimeLiteral,
                    SqlTaggedConstants.TimestampLiteral, SqlTaggedConstants.UnicodeCharacterStringLiteral, SqlTaggedConstants.ForceDropTableOption, SqlTaggedConstants.PurgeDropTableOption,
                    SqlTaggedConstants.CascadeDropBehavior, SqlTaggedConstants.DropFunction, SqlTaggedConstants.DropIndex, SqlTaggedConstants.DropMaterializedView,
                    SqlTaggedConstants.DropProcedure, SqlTaggedConstants.DropProcedureStart, SqlTaggedConstants.DropSequenceStatement, SqlTaggedConstants.DropTableStatement,
                    SqlTaggedConstants.DropTrigger, SqlTaggedConstants.DropViewStatement, SqlTaggedConstants.IndexOnObject, SqlTaggedConstants.RestrictDropBehavior,
                    SqlTaggedConstants.IsolationLevelReadCommitted, SqlTaggedConstants.IsolationLevelReadUncommitted, SqlTaggedConstants.IsolationLevelRepeatableRead, SqlTaggedConstants.IsolationLevelSerializable,
                    SqlTaggedConstants.SessionTransactionCharacteristics, SqlTaggedConstants.SetSession, SqlTaggedConstants.SetSessionCharacteristics, SqlTaggedConstants.TransactionModeAccessReadOnly,
                    SqlTaggedConstants.TransactionModeAccessReadWrite, SqlTaggedConstants.TransactionModeDiagnosticsSize, SqlTaggedConstants.TransactionModeIsolationLevel, SqlTaggedConstants.ByTargetSource,
                    SqlTaggedConstants.MergeDeleteSpecification, SqlTaggedConstants.MergeInsertDefaultValuesBody, SqlTaggedConstants.MergeInsertSpecification, SqlTaggedConstants.MergeInsertValuesBody,
                    SqlTaggedConstants.MergeStatement, SqlTaggedConstants.MergeTargetName, SqlTaggedConstants.MergeTargetQuery, SqlTaggedConstants.MergeUpdateSpecification,
                    SqlTaggedConstants.MergeUsingTableReference, SqlTaggedConstants.MergeWhenMatchedClause, SqlTaggedConstants.OutputClause, SqlTaggedConstants.DotName,
                    SqlTaggedConstants.NameReplacement, SqlTaggedConstants.ReferencedName, SqlTaggedConstants.SimpleName, SqlTaggedConstants.Concatenation,
                    SqlTaggedConstants.Deference, SqlTaggedConstants.Div, SqlTaggedConstants.LogicalAnd, SqlTaggedConstants.LogicalOr,
                    SqlTaggedConstants.LShift, SqlTaggedConstants.Minus, SqlTaggedConstants.Mult, SqlTaggedConstants.Plus,
                    SqlTaggedConstants.RShift, SqlTaggedConstants.And, SqlTaggedConstants.Or, SqlTaggedConstants.Different,
                    SqlTaggedConstants.Eql, SqlTaggedConstants.Gt, SqlTaggedConstants.GtEq, SqlTaggedConstants.LegacyDifferent,
                    SqlTaggedConstants.LegacyGtEq, SqlTaggedConstants.LtEq, SqlTaggedConstants.LegacyLtEq, SqlTaggedConstants.NotEq,
                    SqlTaggedConstants.LegacyNotEq, SqlTaggedConstants.Lt, SqlTaggedConstants.BitwiseNot, SqlTaggedConstants.Exists,
                    SqlTaggedConstants.Negate, SqlTaggedConstants.Not, SqlTaggedConstants.Positive, SqlTaggedConstants.Prior,
                    SqlTaggedConstants.BetweenPredicate, SqlTaggedConstants.BetweenPredicatePart2, SqlTaggedConstants.DistinctExpression, SqlTaggedConstants.EscapeSpecifier,
                    SqlTaggedConstants.ExistsPredicate, SqlTaggedConstants.ILikeExpression, SqlTaggedConstants.InPredicate, SqlTaggedConstants.LikeExpression,
                    SqlTaggedConstants.LikeRegexExpression, SqlTaggedConstants.MatchExpression, SqlTaggedConstants.MemberExpression, SqlTaggedConstants.MultisetExcept,
                    SqlTaggedConstants.MultisetIntersect, SqlTaggedConstants.MultisetUnion, SqlTaggedConstants.NormalizedExpression, SqlTaggedConstants.NullPredicate,
                    SqlTaggedConstants.NullPredicateIsNotNull, SqlTaggedConstants.OverlapsExpression, SqlTaggedConstants.PeriodContainsExpression, SqlTaggedConstants.PeriodEqualsExpression,
                    SqlTaggedConstants.PeriodImPrecedesExpression, SqlTaggedConstants.PeriodImSucceedsExpression, SqlTaggedConstants.PeriodPrecedesExpression, SqlTaggedConstants.PeriodSucceedsExpression,
                    SqlTaggedConstants.RegexFlag, SqlTaggedConstants.Rlike, SqlTaggedConstants.SetExpression, SqlTaggedConstants.SimilarExpression,
                    SqlTaggedConstants.SubmultisetExpression, SqlTaggedConstants.TypeExpression, SqlTaggedConstants.TypeList, SqlTaggedConstants.TypeListItem,
                    SqlTaggedConstants.UniquePredicate, SqlTaggedConstants.ConditionHandlerValue, SqlTaggedConstants.ContinueOrExitWithHandler, SqlTaggedConstants.ErrorStateCondition,
                    SqlTaggedConstants.ExceptionHandler, SqlTaggedConstants.ExceptionHandlerSection, SqlTaggedConstants.ExceptionNotFound, SqlTaggedConstants.ExceptionOrSequence,
                    SqlTaggedConstants.OrException, SqlTaggedConstants.ScalarSubqueryUnionScalarSubquery, SqlTaggedConstants.Raise, SqlTaggedConstants.AbsoluteReference,
                    SqlTaggedConstants.RelativeReference, SqlTaggedConstants.RowValueConstructorPredicandBooleanPredicand, SqlTaggedConstants.RowValueConstructorPredicandExplicitRowValueConstructor, SqlTaggedConstants.RowValueConstructorPredicandValueExpression,
                    SqlTaggedConstants.RowValuePredicandName, SqlTaggedConstants.RowValueExpressionSpecialCase, SqlTaggedConstants.RowValuePredicandSpecialCase, SqlTaggedConstants.RowValueSpecialCase,
                    SqlTaggedConstants.Except, SqlTaggedConstants.Intersect, SqlTaggedConstants.MinusSet, SqlTaggedConstants.Union,
                    SqlTaggedConstants.LimitClause, SqlTaggedConstants.NestedQuery, SqlTaggedConstants.OffsetWithinLimitClause, SqlTaggedConstants.OrderBy,
                    SqlTaggedConstants.OrderDirection, SqlTaggedConstants.Qualify, SqlTaggedConstants.Select, SqlTaggedConstants.SelectBody,
                    SqlTaggedConstants.SelectExpr, SqlTaggedConstants.SetQuantifierAll, SqlTaggedConstants.SetQuantifierDistinct, SqlTaggedConstants.SubQuery,
                    SqlTaggedConstants.WhereClause, SqlTaggedConstants.AllFieldsReference, SqlTaggedConstants.AlterSequenceGeneratorRestartOption, SqlTaggedConstants.Argument,
                    SqlTaggedConstants.ArgumentList, SqlTaggedConstants.ArrayAccess, SqlTaggedConstants.ArrayAgg, SqlTaggedConstants.AsAllFieldColumnNameList,
                    SqlTaggedConstants.AscDescDirection, SqlTaggedConstants.AsClause, SqlTaggedConstants.AsCorrelationName, SqlTaggedConstants.AsteriskedIdentifier,
                    SqlTaggedConstants.AsteriskedIdentifierChain, SqlTaggedConstants.BeginTransaction, SqlTaggedConstants.ByDefault, SqlTaggedConstants.CastOperand,
                    SqlTaggedConstants.CastTargetDomainName, SqlTaggedConstants.CastTargetExpr, SqlTaggedConstants.CastTargetType, SqlTaggedConstants.CharacterSet,
                    SqlTaggedConstants.CheckBody, SqlTaggedConstants.CloseStatement, SqlTaggedConstants.CloseStatementName, SqlTaggedConstants.Collate,
                    SqlTaggedConstants.ColumnNameDataType, SqlTaggedConstants.ColumnNameList, SqlTaggedConstants.CommonTableExpression, SqlTaggedConstants.CompilationUnit,
                    SqlTaggedConstants.Connect, SqlTaggedConstants.ConnectToAlias, SqlTaggedConstants.ConnectToServer, SqlTaggedConstants.ConnectToUser,
                    SqlTaggedConstants.ContainsOrNoSQL, SqlTaggedConstants.CreateDatabase, SqlTaggedConstants.CreateRole, SqlTaggedConstants.CreateSchema,
                    SqlTaggedConstants.CurrentOf, SqlTaggedConstants.CycleClause, SqlTaggedConstants.DataTypeAttribute, SqlTaggedConstants.DefaultKeywordExpr,
                    SqlTaggedConstants.Deferrable, SqlTaggedConstants.DeleteCommitAction, SqlTaggedConstants.Describe, SqlTaggedConstants.Descriptor,
                    SqlTaggedConstants.DeterministicCharacteristic, SqlTaggedConstants.DirectInvocation, SqlTaggedConstants.Disconnect, SqlTaggedConstants.DisconnectObject,
                    SqlTaggedConstants.DynamicParameterSpecification, SqlTaggedConstants.DynamicResultSetRoutineCharacteristic, SqlTaggedConstants.EmptyArray, SqlTaggedConstants.EmptyMultiset,
                    SqlTaggedConstants.EmptySpecification, SqlTaggedConstants.EmptyStat, SqlTaggedConstants.EndTransaction, SqlTaggedConstants.ExtendedStatementName,
                    SqlTaggedConstants.FetchFirstClause, SqlTaggedConstants.FetchFirstQuantity, SqlTaggedConstants.FilterClause, SqlTaggedConstants.FlowInterruptionStatement,
                    SqlTaggedConstants.ForUpdate, SqlTaggedConstants.Goto, SqlTaggedConstants.GroupBy, SqlTaggedConstants.GroupByWithStrategy,
                    SqlTaggedConstants.HavingClause, SqlTaggedConstants.HostParameterName, SqlTaggedConstants.IdentifierPeriodAsterisk, SqlTaggedConstants.IdentityColumnRestartOption,
                    SqlTaggedConstants.IfNotExists, SqlTaggedConstants.ImplicitlyTypedValueSpecification, SqlTaggedConstants.IncludeExcludeNulls, SqlTaggedConstants.IntervalFractionalPrecision,
                    SqlTaggedConstants.IntervalQualifier, SqlTaggedConstants.Into, SqlTaggedConstants.InValueList, SqlTaggedConstants.LanguageClause,
                    SqlTaggedConstants.SpecificLanguage, SqlTaggedConstants.Lb, SqlTaggedConstants.LbT, SqlTaggedConstants.LengthUnit,
                    SqlTaggedConstants.LocatorIndication, SqlTaggedConstants.LockUpdate, SqlTaggedConstants.ModifiesOrReadsSQL, SqlTaggedConstants.NamedArgument,
                    SqlTaggedConstants.NameExprValue, SqlTaggedConstants.NameList, SqlTaggedConstants.NotKeyword, SqlTaggedConstants.NotNullClause,
                    SqlTaggedConstants.NullCallClause, SqlTaggedConstants.NullsFirstLast, SqlTaggedConstants.NullStatement, SqlTaggedConstants.NullStrictClause,
                    SqlTaggedConstants.NullTreatment, SqlTaggedConstants.RespectNulls, SqlTaggedConstants.IgnoreNulls, SqlTaggedConstants.OfColumns,
                    SqlTaggedConstants.OrReplace, SqlTaggedConstants.OverrideClause, SqlTaggedConstants.ParameterDeclarationValue, SqlTaggedConstants.InParameterMode,
                    SqlTaggedConstants.OutParameterMode, SqlTaggedConstants.InOutParameterMode, SqlTaggedConstants.ParameterStyleClause, SqlTaggedConstants.ParameterStyleKeyword,
                    SqlTaggedConstants.ParenthesizedClauseSequence, SqlTaggedConstants.ParenthesizedNameList, SqlTaggedConstants.PeriodAsteriskedIdentifier, SqlTaggedConstants.PeriodSystemTime,
                    SqlTaggedConstants.PeriodIdentifier, SqlTaggedConstants.AggregateExpressionAs, SqlTaggedConstants.AliasedAggregateFunction, SqlTaggedConstants.PivotForClause,
                    SqlTaggedConstants.PivotInClause, SqlTaggedConstants.PivotInItem, SqlTaggedConstants.PivotInItemSequence, SqlTaggedConstants.PivotNameColumnList,
                    SqlTaggedConstants.PivotOperation, SqlTaggedConstants.PivotSingleColumn, SqlTaggedConstants.PivotUnpivotTableReference, SqlTaggedConstants.UnpivotOperation,
                    SqlTaggedConstants.WithAggregateFunctionList, SqlTaggedConstants.PreserveCommitAction, SqlTaggedConstants.PrimaryKey, SqlTaggedConstants.QualifiedAsterisk,
                    SqlTaggedConstants.QualifiedExpression, SqlTaggedConstants.Rb, SqlTaggedConstants.Rbt, SqlTaggedConstants.ReadOnly,
                    SqlTaggedConstants.Recursive, SqlTaggedConstants.RecursiveSearchOrder, SqlTaggedConstants.SearchOderName, SqlTaggedConstants.RepeatableClause,
                    SqlTaggedConstants.RestrictOption, SqlTaggedConstants.ResultOffsetClause, SqlTaggedConstants.ReturnBehaviorClause, SqlTaggedConstants.ReturningContent,
                    SqlTaggedConstants.ReturnsClause, SqlTaggedConstants.ReturnsDataType, SqlTaggedConstants.ReturnsNull, SqlTaggedConstants.Rollback,
                    SqlTaggedConstants.RoutineBodyDefinition, SqlTaggedConstants.RoutineBodyDollarQuote, SqlTaggedConstants.RoutineBodyLiteral, SqlTaggedConstants.RoutineBodyStartAs,
                    SqlTaggedConstants.RoutineInvocation, SqlTaggedConstants.RoutineSpec, SqlTaggedConstants.SavepointClause, SqlTaggedConstants.SavepointLevelIndication,
                    SqlTaggedConstants.SavepointStatement, SqlTaggedConstants.SchemaCharacterPath, SqlTaggedConstants.SchemaCharacterSetSpecification, SqlTaggedConstants.SchemaNameClause,
                    SqlTaggedConstants.SchemaNameAuthorizationClause, SqlTaggedConstants.SchemaPathCharacter, SqlTaggedConstants.SchemaPathSpecification, SqlTaggedConstants.SearchClause,
                    SqlTaggedConstants.SearchCondition, SqlTaggedConstants.SequenceGeneratorDataTypeOption, SqlTaggedConstants.SetBasicSequenceGeneratorOption, SqlTaggedConstants.SetFunction,
                    SqlTaggedConstants.SetIdentityColumnGenerationClause, SqlTaggedConstants.SetOperation, SqlTaggedConstants.SetOperationPart, SqlTaggedConstants.SimpleValueSpecificationHostParameterName,
                    SqlTaggedConstants.SimpleValueSpecificationKeyword, SqlTaggedConstants.SimpleValueSpecificationLiteral, SqlTaggedConstants.SimpleValueSpecificationName, SqlTaggedConstants.SingleDateTimeField,
                    SqlTaggedConstants.SpecificName, SqlTaggedConstants.StatementName, SqlTaggedConstants.StatementVariable, SqlTaggedConstants.StatementWithTermination,
                    SqlTaggedConstants.TableSampleClause, SqlTaggedConstants.TableValuedFunctionCall, SqlTaggedConstants.TemporaryStartOption, SqlTaggedConstants.ToConnectionTarget,
                    SqlTaggedConstants.TruncateTableStatement, SqlTaggedConstants.UnboundedFollowing, SqlTaggedConstants.UnboundedPreceding, SqlTaggedConstants.UnicodeEscapeSpecifier,
                    SqlTaggedConstants.Unique, SqlTaggedConstants.UpdatabilityClause, SqlTaggedConstants.UpdateOfColumnName, SqlTaggedConstants.Using,
                    SqlTaggedConstants.UsingItem, SqlTaggedConstants.ViewWith, SqlTaggedConstants.WithCte, SqlTaggedConstants.WithinGroup,
                    SqlTaggedConstants.WithOrdinality, SqlTaggedConstants.WithOrWithoutData, SqlTaggedConstants.WithoutOverlapSpecification, SqlTaggedConstants.WithTies,
                    SqlTaggedConstants.XmlNamespacesDeclaration, SqlTaggedConstants.XmlNamespacesDeclarationDefault, SqlTaggedConstants.XmlNamespacesDeclarationLiteralAs, SqlTaggedConstants.XmlNamespacesDeclarationNoDefault,
                    SqlTaggedConstants.ByExpr, SqlTaggedConstants.CursorCall, SqlTaggedConstants.ForDoLoopBody, SqlTaggedConstants.ForQueryBody,
                    SqlTaggedConstants.ForRangeBody, SqlTaggedConstants.ForStatement, SqlTaggedConstants.CaseElseStatement, SqlTaggedConstants.CaseStatement,
                    SqlTaggedConstants.CaseWhenStatement, SqlTaggedConstants.CompoundStat, SqlTaggedConstants.Loop, SqlTaggedConstants.LoopBody,
                    SqlTaggedConstants.Repeat, SqlTaggedConstants.RepeatBody, SqlTaggedConstants.While, SqlTaggedConstants.WhileBeginEndBody,
                    SqlTaggedConstants.WhileDoBody, SqlTaggedConstants.CreateSynonym, SqlTaggedConstants.DropSynonym, SqlTaggedConstants.SynonymObjectName,
                    SqlTaggedConstants.ReferentialActionCascade, SqlTaggedConstants.ReferentialActionNoAction, SqlTaggedConstants.ReferentialActionRestrict, SqlTaggedConstants.ReferentialActionSetDefault,
                    SqlTaggedConstants.ReferentialActionSetNull, SqlTaggedConstants.MatchMatchType, SqlTaggedConstants.ReferencedTableAndColumns, SqlTaggedConstants.ReferencePeriodSpecification,
                    SqlTaggedConstants.ReferencesSpecification, SqlTaggedConstants.ReferentialConstraintDefinition, SqlTaggedConstants.ReferentialTriggeredAction, SqlTaggedConstants.UpdateDeleteRule,
                    SqlTaggedConstants.CheckConstraintDefinition, SqlTaggedConstants.EnforcedKeyword, SqlTaggedConstants.InitiallyDeferredImmediate, SqlTaggedConstants.TableConstraintDefinition,
                    SqlTaggedConstants.UniqueConstraintDefinition, SqlTaggedConstants.AfterActionTime, SqlTaggedConstants.BeforeActionTime, SqlTaggedConstants.InsteadOfActionTime,
                    SqlTaggedConstants.BeginAtomicTriggeredStatement, SqlTaggedConstants.CreateTrigger, SqlTaggedConstants.CreateTriggerStart, SqlTaggedConstants.ForEachTriggeredAction,
                    SqlTaggedConstants.ProcedureTriggeredStatement, SqlTaggedConstants.TriggeredAction, SqlTaggedConstants.TriggeredWhen, SqlTaggedConstants.TriggerEventsList,
                    SqlTaggedConstants.TriggerOnNameClause, SqlTaggedConstants.TriggerReferencing, SqlTaggedConstants.RowTransitionVariable, SqlTaggedConstants.TableTransition,
                    SqlTaggedConstants.DeleteTriggerEvent, SqlTaggedConstants.InsertTriggerEvent, SqlTaggedConstants.UpdateTriggerEvent, SqlTaggedConstants.ArrayType,
                    SqlTaggedConstants.AtTimeZone, SqlTaggedConstants.CharacterVaryingType, SqlTaggedConstants.DataTypeSize, SqlTaggedConstants.Date,
                    SqlTaggedConstants.DateTimeDataType, SqlTaggedConstants.DateTimeFactor, SqlTaggedConstants.DateTimeType, SqlTaggedConstants.DoublePrecisionType,
                    SqlTaggedConstants.IntervalTimeZoneSpecifier, SqlTaggedConstants.IntervalType, SqlTaggedConstants.LargeObjectType, SqlTaggedConstants.LiteralPrecision,
                    SqlTaggedConstants.LocalTimeZoneSpecifier, SqlTaggedConstants.LongType, SqlTaggedConstants.MaxArgument, SqlTaggedConstants.NationalCharacterLargeObjectType,
                    SqlTaggedConstants.NationalCharCharacterType, SqlTaggedConstants.SimpleDataType, SqlTaggedConstants.StructBody, SqlTaggedConstants.StructDefinition,
                    SqlTaggedConstants.StructLiteralExpr, SqlTaggedConstants.StructType, SqlTaggedConstants.TableType, SqlTaggedConstants.TableTypeColumnDefinition,
                    SqlTaggedConstants.Time, SqlTaggedConstants.Timestamp, SqlTaggedConstants.TimestampLTZ, SqlTaggedConstants.TimestampNTZ,
                    SqlTaggedConstants.TimestamptzType, SqlTaggedConstants.TimetzType, SqlTaggedConstants.TimeZone, SqlTaggedConstants.UnsignedDataType,
                    SqlTaggedConstants.UserDefinedType, SqlTaggedConstants.VariantType, SqlTaggedConstants.WithWithoutTimeZone, SqlTaggedConstants.UpdateKeywordStart,
                    SqlTaggedConstants.UpdateSetClause, SqlTaggedConstants.UpdateSetExprElement, SqlTaggedConstants.UpdateStatement, SqlTaggedConstants.UpdateTarget,
                    SqlTaggedConstants.UpdateTargetName, SqlTaggedConstants.UpdateFromOption, SqlTaggedConstants.UpdateWhereOption, SqlTaggedConstants.ParenthesizedBooleanValueExpression,
                    SqlTaggedConstants.WindowCurrentRow, SqlTaggedConstants.WindowDefinition, SqlTaggedConstants.WindowFrameBetween, SqlTaggedConstants.WindowFrameClause,
                    SqlTaggedConstants.WindowFrameExclusion, SqlTaggedConstants.WindowFrameExcludeCurrentRow, SqlTaggedConstants.WindowFrameExcludeGroup, SqlTaggedConstants.WindowFrameExcludeTies,
                    SqlTaggedConstants.WindowFrameExcludeNoOthers, SqlTaggedConstants.WindowFrameExtent, SqlTaggedConstants.WindowFrameFollowing, SqlTaggedConstants.WindowFramePreceding,
                    SqlTaggedConstants.RowsUnit, SqlTaggedConstants.GroupsUnit, SqlTaggedConstants.RangeUnit, SqlTaggedConstants.WindowFunctionExpr,
                    SqlTaggedConstants.WindowNameOrSpecification, SqlTaggedConstants.WindowPartitionClause, SqlTaggedConstants.WindowPartitionColumnReference, SqlTaggedConstants.WindowClause,
                    SqlTaggedConstants.WindowSpecification
                },
                new int[] { SqlTaggedConstants.GrantStatement, SqlTaggedConstants.RevokeStatement },
                new int[] { SqlTaggedConstants.WithOrWithoutData },
                new int[]
                {
                    SqlTaggedConstants.Call, SqlTaggedConstants.DeleteStatement, SqlTaggedConstants.Execute, SqlTaggedConstants.InsertStatement,
                    SqlTaggedConstants.MergeStatement, SqlTaggedConstants.NestedQuery, SqlTaggedConstants.Select, SqlTaggedConstants.SetOperation,
                    SqlTaggedConstants.TruncateTableStatement, SqlTaggedConstants.WithCte, SqlTaggedConstants.UpdateStatement
                },
                new int[] { SqlTaggedConstants.AscDescDirection },
                new int[] { SqlTaggedConstants.InValueList },
                new int[] { SqlTaggedConstants.SpecificLanguage },
                new int[] { SqlTaggedConstants.Lb, SqlTaggedConstants.LbT },
                new int[] { SqlTaggedConstants.LengthUnit },
                new int[] { SqlTaggedConstants.LockUpdate },
                new int[] { SqlTaggedConstants.NotKeyword },
                new int[] { SqlTaggedConstants.NullCallClause, SqlTaggedConstants.NullStrictClause },
                new int[] { SqlTaggedConstants.ParameterDeclarationValue },
                new int[] { SqlTaggedConstants.InParameterMode, SqlTaggedConstants.OutParameterMode, SqlTaggedConstants.InOutParameterMode, },
                new int[] { SqlTaggedConstants.PeriodSystemTime, SqlTaggedConstants.PeriodIdentifier },
                new int[] { SqlTaggedConstants.PivotOperation, SqlTaggedConstants.UnpivotOperation },
                new int[]
                {
                    SqlTaggedConstants.Call, SqlTaggedConstants.Execute, SqlTaggedConstants.NestedQuery, SqlTaggedConstants.Select,
                    SqlTaggedConstants.SetOperation, SqlTaggedConstants.WithCte
                },
                new int[] { SqlTaggedConstants.Rb, SqlTaggedConstants.Rbt },
                new int[] { SqlTaggedConstants.ReturningContent },
                new int[] { SqlTaggedConstants.ReturnsDataType },
                new int[] { SqlTaggedConstants.RoutineBodyDefinition, SqlTaggedConstants.RoutineSpec },
                new int[] { SqlTaggedConstants.RoutineBodyDollarQuote, SqlTaggedConstants.RoutineBodyLiteral },
                new int[] { SqlTaggedConstants.RoutineBodyStartAs },
                new int[] { SqlTaggedConstants.SchemaCharacterPath, SqlTaggedConstants.SchemaPathCharacter },
                new int[] { SqlTaggedConstants.Except, SqlTaggedConstants.Intersect, SqlTaggedConstants.MinusSet, SqlTaggedConstants.Union },
                new int[]
                {
                    SqlTaggedConstants.SimpleValueSpecificationHostParameterName, SqlTaggedConstants.SimpleValueSpecificationKeyword,
                    SqlTaggedConstants.SimpleValueSpecificationLiteral, SqlTaggedConstants.SimpleValueSpecificationName
                },
                new int[] { SqlTaggedConstants.ContainsOrNoSQL, SqlTaggedConstants.ModifiesOrReadsSQL },
                new int[]
                {
                    SqlTaggedConstants.AlterRoutineStatement, SqlTaggedConstants.AlterSequenceStatement, SqlTaggedConstants.AlterTypeStatement, SqlTaggedConstants.AlterIndex,
                    SqlTaggedConstants.AlterSynonym, SqlTaggedConstants.AlterTableStatement, SqlTaggedConstants.AlterViewStatement, SqlTaggedConstants.Commit,
                    SqlTaggedConstants.Call, SqlTaggedConstants.ReturnStatement, SqlTaggedConstants.CreateIndex, SqlTaggedConstants.CreateTable,
                    SqlTaggedConstants.CreateExternalTable, SqlTaggedConstants.CreateType, SqlTaggedConstants.CursorDeclare, SqlTaggedConstants.CursorMoveStatement,
                    SqlTaggedConstants.OpenStatement, SqlTaggedConstants.GrantStatement, SqlTaggedConstants.RevokeStatement, SqlTaggedConstants.DeclareStatement,
                    SqlTaggedConstants.CreateFunction, SqlTaggedConstants.CreateView, SqlTaggedConstants.CreateMaterializedView, SqlTaggedConstants.CreateMethod,
                    SqlTaggedConstants.CreateProcedure, SqlTaggedConstants.SequenceGeneratorDefinition, SqlTaggedConstants.DeleteStatement, SqlTaggedConstants.GetDiagnosticsStatement,
                    SqlTaggedConstants.Resignal, SqlTaggedConstants.Signal, SqlTaggedConstants.DeallocatePrepared, SqlTaggedConstants.PrepareStatement,
                    SqlTaggedConstants.Execute, SqlTaggedConstants.FetchStatement, SqlTaggedConstants.BaseIf, SqlTaggedConstants.IfStatement,
                    SqlTaggedConstants.InsertStatement, SqlTaggedConstants.EndLabeledStat, SqlTaggedConstants.LabeledStat, SqlTaggedConstants.DropFunction,
                    SqlTaggedConstants.DropIndex, SqlTaggedConstants.DropMaterializedView, SqlTaggedConstants.DropProcedure, SqlTaggedConstants.DropSequenceStatement,
                    SqlTaggedConstants.DropTableStatement, SqlTaggedConstants.DropTrigger, SqlTaggedConstants.DropViewStatement, SqlTaggedConstants.SetSessionCharacteristics,
                    SqlTaggedConstants.MergeStatement, SqlTaggedConstants.ExceptionHandlerSection, SqlTaggedConstants.Raise, SqlTaggedConstants.NestedQuery,
                    SqlTaggedConstants.Select, SqlTaggedConstants.BeginTransaction, SqlTaggedConstants.CloseStatement, SqlTaggedConstants.Connect,
                    SqlTaggedConstants.CreateDatabase, SqlTaggedConstants.CreateRole, SqlTaggedConstants.CreateSchema, SqlTaggedConstants.Describe,
                    SqlTaggedConstants.Disconnect, SqlTaggedConstants.EmptyStat, SqlTaggedConstants.EndTransaction, SqlTaggedConstants.FlowInterruptionStatement,
                    SqlTaggedConstants.Goto, SqlTaggedConstants.NullStatement, SqlTaggedConstants.Rollback, SqlTaggedConstants.SavepointStatement,
                    SqlTaggedConstants.SetOperation, SqlTaggedConstants.StatementWithTermination, SqlTaggedConstants.TruncateTableStatement, SqlTaggedConstants.WithCte,
                    SqlTaggedConstants.ForStatement, SqlTaggedConstants.CaseStatement, SqlTaggedConstants.CompoundStat, SqlTaggedConstants.Loop,
                    SqlTaggedConstants.Repeat, SqlTaggedConstants.While, SqlTaggedConstants.CreateSynonym, SqlTaggedConstants.DropSynonym,
                    SqlTaggedConstants.CreateTrigger, SqlTaggedConstants.UpdateStatement
                },
                new int[] { SqlTaggedConstants.ParameterStyleKeyword },
                new int[] { SqlTaggedConstants.BeginTransaction, SqlTaggedConstants.EndTransaction },
                new int[]
                {
                    SqlTaggedConstants.Commit, SqlTaggedConstants.SetSessionCharacteristics, SqlTaggedConstants.Rollback, SqlTaggedConstants.SavepointStatement
                },
                new int[] { SqlTaggedConstants.DataTypeAttribute },
                new int[] { SqlTaggedConstants.PrimaryKey, SqlTaggedConstants.Unique },
                new int[] { SqlTaggedConstants.ColumnNameList },
                new int[] { SqlTaggedConstants.CommonTableExpression },
                new int[]
                {
                    SqlTaggedConstants.XmlNamespacesDeclarationDefault, SqlTaggedConstants.XmlNamespacesDeclarationLiteralAs, SqlTaggedConstants.XmlNamespacesDeclarationNoDefault
                },
                new int[] { SqlTaggedConstants.ForQueryBody, SqlTaggedConstants.ForRangeBody },
                new int[]
                {
                    SqlTaggedConstants.ForDoLoopBody, SqlTaggedConstants.LoopBody, SqlTaggedConstants.RepeatBody, SqlTaggedConstants.WhileBeginEndBody,
                    SqlTaggedConstants.WhileDoBody
                },
                new int[]
                {
                    SqlTaggedConstants.ReferentialActionCascade, SqlTaggedConstants.ReferentialActionNoAction, SqlTaggedConstants.ReferentialActionRestrict, SqlTaggedConstants.ReferentialActionSetDefault,
                    SqlTaggedConstants.ReferentialActionSetNull
                },
                new int[]
                {
                    SqlTaggedConstants.ReferentialConstraintDefinition, SqlTaggedConstants.CheckConstraintDefinition, SqlTaggedConstants.UniqueConstraintDefinition
                },
                new int[]
                {
                    SqlTaggedConstants.AfterActionTime, SqlTaggedConstants.BeforeActionTime, SqlTaggedConstants.InsteadOfActionTime
                },
                new int[] { SqlTaggedConstants.TriggerOnNameClause },
                new int[] { SqlTaggedConstants.RowTransitionVariable, SqlTaggedConstants.TableTransition },
                new int[] { SqlTaggedConstants.BeginAtomicTriggeredStatement, SqlTaggedConstants.ProcedureTriggeredStatement },
                new int[] { SqlTaggedConstants.DeleteTriggerEvent, SqlTaggedConstants.InsertTriggerEvent, SqlTaggedConstants.UpdateTriggerEvent },
                new int[] { SqlTaggedConstants.CreateTriggerStart },
                new int[]
                {
                    SqlTaggedConstants.ArrayType, SqlTaggedConstants.CharacterVaryingType, SqlTaggedConstants.DateTimeType, SqlTaggedConstants.DoublePrecisionType,
                    SqlTaggedConstants.IntervalType, SqlTaggedConstants.LargeObjectType, SqlTaggedConstants.LongType, SqlTaggedConstants.NationalCharacterLargeObjectType,
                    SqlTaggedConstants.NationalCharCharacterType, SqlTaggedConstants.SimpleDataType, SqlTaggedConstants.StructType, SqlTaggedConstants.TableType,
                    SqlTaggedConstants.UnsignedDataType, SqlTaggedConstants.UserDefinedType, SqlTaggedConstants.VariantType
                },
                new int[] { SqlTaggedConstants.LiteralPrecision, SqlTaggedConstants.MaxArgument },
                new int[]
                {
                    SqlTaggedConstants.Date, SqlTaggedConstants.DateTimeDataType, SqlTaggedConstants.Time, SqlTaggedConstants.Timestamp, SqlTaggedConstants.TimestampLTZ,
                    SqlTaggedConstants.TimestampNTZ, SqlTaggedConstants.TimestamptzType, SqlTaggedConstants.TimetzType
                },
                new int[] { SqlTaggedConstants.TableTypeColumnDefinition },
                new int[] { SqlTaggedConstants.TimestampLTZ, SqlTaggedConstants.TimestampNTZ },
                new int[] { SqlTaggedConstants.TimeZone },
                new int[] { SqlTaggedConstants.IntervalTimeZoneSpecifier, SqlTaggedConstants.LocalTimeZoneSpecifier },
                new int[] { SqlTaggedConstants.UpdateSetExprElement },
                new int[] { SqlTaggedConstants.UpdateKeywordStart },
                new int[] { SqlTaggedConstants.UpdateFromOption, SqlTaggedConstants.UpdateWhereOption },
                new int[]
                {
                    SqlTaggedConstants.UnboundedFollowing, SqlTaggedConstants.UnboundedPreceding, SqlTaggedConstants.WindowCurrentRow, SqlTaggedConstants.WindowFrameFollowing,
                    SqlTaggedConstants.WindowFramePreceding
                },
                new int[] { SqlTaggedConstants.UnboundedPreceding, SqlTaggedConstants.WindowCurrentRow, SqlTaggedConstants.WindowFramePreceding },
                new int[] { SqlTaggedConstants.RowsUnit, SqlTaggedConstants.GroupsUnit, SqlTaggedConstants.RangeUnit }
            };
            // Left null, and nothing in this method fills it. The setup below is built with no
            // descendants table, so whatever reads DescendantsInfo gets null from this builder.
            int[] __descendantsInfo = null;

            // Index i of this array is the name that __sqlCompoundMap maps to i, and the order
            // matches the leading single-constant rows of __setDefinitions. Each string is spelled
            // exactly like the SqlTaggedConstants member used in that row, with case kept. The
            // keyword and token kinds at the end of the single-constant block, from ActionKeyword
            // to TypeAliasKeyword, have no name here. So the array stops at WindowSpecification,
            // index 871.
            string[] __sqlCompoundNames = new string[]
            {
                "AlterRoutineStatement", "AlterSequenceStatement", "AddColumnTableElement", "AddColumnScopeClause", "AlterColumnDataTypeClause", "AlterDropColumnDefaultClause", "AlterIdentityColumnSpecification1",
                "AlterIdentityColumnSpecification2", "AlterTableDropColumnDefaultClause", "DropColumnNotNullClause", "DropColumnScopeClause", "DropGenerationExpressionClause", "DropIdentityPropertyClause", "SetColumnDefaultClause",
                "SetColumnNotNullClause", "TableSetColumnDefaultClause", "DropColumnDefinition", "DropSystemVersioningClause", "DropTableConstraintDefinition", "DropTablePeriodDefinition", "AddSystemTimePeriodColumnList",
                "AddSystemVersioningClause", "AddTableElement", "AlterColumnDefinition", "AlterRename", "AlterTableAttachPartition", "AlterTableConstraintDefinition", "AlterTableDetachPartition", "AlterTableRename",
                "DropTableAction", "OwnerTo", "AddAttributeElement", "DropAttributeElement", "AlterTypeStatement", "AlterIndex", "AlterSynonym", "AlterTableStatement",
                "AlterViewStatement", "DatetimeFieldKeyword", "TimeZoneHour", "TimeZoneMinute", "CommentClause", "AndNoChain", "Commit", "Call",
                "ReturnStatement", "AscOrDescIndexColumnItem", "CreateIndex", "IndexElement", "IndexOption", "TableIndexDefinition", "Cache", "Cycle",
                "MaxValueSequence", "MinValueSequence", "NoCache", "NoCacheNoSpaces", "NoCycleNoSpaces", "NoMaxValue", "NoMaxValueNoSpaces", "NoMinValue",
                "NoMinValueNoSpaces", "NoOrderNoSpaces", "Order", "SequenceGeneratorIncrement", "SequenceGeneratorIncrementByOption", "SequenceGeneratorMaxValue", "SequenceGeneratorMinValue", "AlwaysOrDefault",
                "CommonSequenceGeneratorOptions", "GeneratedAsIdentity", "GeneratedAsRow", "GeneratedClause", "SequenceGeneratorRenameOption", "SequenceGeneratorSetSchemaOption", "SequenceGeneratorStartValue", "SequenceGeneratorStartWithOption",
                "CheckColumnConstraint", "ColumnConstraint", "ConstraintNameDefinition", "DefaultColumnConstraint", "IdentityColumnOption", "NullColumnConstraint", "ReferencesColumnConstraint", "UniqueColumnConstraint",
                "CreateExternalTable", "CreateExternalTableStart", "AsSubqueryClause", "Cluster", "ClusterBy", "ColumnDefinition", "CreateTable", "CreateTableOnCommit",
                "CreateTableStart", "DeclareTableStart", "LikeClauseColumnDefaultOption", "LikeClauseGenerationOption", "LikeClauseIdentityOption", "PartitionBy", "TableElementList", "TableLikeClause",
                "TablePeriodDefinition", "TemporaryScope", "WithSystemVersioning", "CreateType", "CreateTypeBody", "CreateTypeDefinition", "CreateTypeElement", "CreateTypeElementList",
                "CreateTypeOption", "CreateTypeOptionList", "CreateTypePredefinedDefinition", "CreateTypeStart", "CreateTypeSubtypeClause", "ViewQueryExpression", "CursorDeclare", "WithHold",
                "WithoutHold", "CursorMoveStatement", "CursorProperties", "WithReturn", "WithoutReturn", "CursorScrollability", "SensitiveCursor", "InsensitiveCursor",
                "AsensitiveCursor", "CursorSetQueryOrName", "OpenStatement", "ActionKeywordValue", "ActionPrivileges", "ActionSelectMethodList", "AdminOptionFor", "AllPrivileges",
                "AllSchemaPrivileges", "CharacterSetPrivileges", "DataTypeList", "GrantedByDefaultOption", "GrantedByGrantor", "GrantOptionFor", "GrantStatement", "ObjectPrivilege",
                "PrivilegedObject", "PrivilegedObjectNames", "Privileges", "PublicRole", "RevokeOperationOption", "RevokeStatement", "RoleName", "RolePrivileges",
                "RoutineDesignator", "RoutinePrivileges", "RoutineType", "TablePrivileges", "WithGrantOption", "WithHierarchyOption", "DateTimeValueFunction", "DateTimeValueOption",
                "AssignDefault", "AssignEqual", "DeclarationItemCommaList", "DeclarationItemList", "DeclarationItemWithSemiColon", "DeclareStatement", "LocalVariableAssignExpression", "LocalVariableDeclare",
                "AdvancedFunctionValueOption", "DefaultAdvancedFunction", "DefaultClause", "DefaultOptionDateTimeValueFunction", "DefaultOptionExpression", "CreateFunction", "CreateFunctionStart", "CreateMaterializedView",
                "CreateMethod", "CreateProcedure", "CreateProcedureStart", "CreateView", "CreateViewStart", "DispatchClause", "MaterializedOption", "ParameterList",
                "RightClause", "SecurityClause", "SecurityInvoker", "SecurityDefiner", "SequenceGeneratorDefinition", "DummyDdlStart", "DeleteStatement", "ConditionInformation",
                "ConditionName", "ConditionSqlState", "GetDiagnosticsException", "GetDiagnosticsStatement", "InformationItem", "Resignal", "Signal", "SignalConditionInformationItem",
                "SignalSet", "DeallocatePrepared", "PrepareStatement", "Execute", "ExecuteBodyArgumentList", "ExecuteBodyDescriptor", "ExecuteBodyExpr", "ExecuteBodyInto",
                "ExecuteBodyName", "ExecuteBodyUsing", "ExecuteImmediate", "ExecuteStart", "ExplicitRowValueConstructorList", "RowValueConstructorElement", "ArrayExpression", "AsExpressionColumnOption",
                "AsLiteral", "CaseElse", "CaseExpr", "CaseWhen", "CastSpecification", "CharacterSubstringFunctionExpr", "DimsExpr", "DollarExpression",
                "ExplicitCast", "ExplicitLiteralCast", "ExprAlias", "ExprAsLiteral", "ExprByQuery", "ExprCollate", "ExprOuterJoin", "ExprS",
                "GeneralSetFunction", "GeneralSetFunctionAnsi", "IsTrueFalsePredicate", "MemberAccessExpr", "MultiSetExpression", "NameReplacementExpr", "NewExpr", "NextValueExpr",
                "NLiteralExpr", "OnOffExpr", "ExprOut", "OverExpression", "OverlayFunction", "OverlayUsingExpression", "ParenthesizedExpr", "PositionExpression",
                "QualifiedNameExpr", "RowValueExpressionLiteral", "SingleNameExpr", "TreatExpr", "TrimFunction", "TrimOperands", "TrimOperandsSpec", "LeadingTrimSpecification",
                "TrailingTrimSpecification", "BothTrimSpecification", "UnnestFunction", "UsingExpression", "ValueExpressionInterval", "CursorFetchOrientation", "FetchAll", "FetchFirst",
                "FetchLast", "FetchName", "FetchNext", "FetchPrior", "FetchReference", "FetchStatement", "FetchStatementInto", "ForKeywordPeriodAs",
                "ForKeywordPeriodBetween", "ForKeywordPeriodFrom", "FromClause", "CollectionDerivedTableFactor", "CrossJoin", "CrossOuterApplyClause", "DataChangeDeltaTable", "DataChangeFactor",
                "DataDeleteStatement", "DataInsertStatement", "DataMergeStatement", "DataUpdateStatement", "DerivedTableFactor", "FromValues", "Inner", "JoinColumnReferenceList",
                "JoinedTable", "JoinTypeOuter", "LateralTableFactor", "NamedColumnsJoin", "NaturalQualifiedJoin", "OnCondition", "OnlyOuterSpec", "OnlyOuterSpecFactor",
                "ParenthesizedJoinedTable", "PartitionedJoinTable", "TableFunctionFactor", "TableOrQueryFactor", "TableOrQueryFactorExpression", "XmlTableFactor", "AsNamePostArgument", "ForExprPostArgument",
                "FromExprPostArgument", "CompositeArgument", "CompositeFunction", "FunctionExpr", "XmlQuery", "XmlColumnForOrdinality", "XmlColumns", "XmlPassingClause",
                "XmlPassingClauseExpr", "XmlRegularColumnDefinition", "XmlRegularColumnDefinitionDefault", "XmlRegularColumnsDefinitionPath", "XmlTableFunction", "AlterExternalProcedureGrant", "AlterFunctionGrant", "AlterProcedureGrant",
                "CreateAuthorizationGrant", "CreateExternalProcedureGrant", "CreateFunctionGrant", "CreateProcedureGrant", "CreateProfileGrant", "CreateRoleGrant", "CreateTableGrant", "CreateTriggerGrant",
                "CreateUserGrant", "CreateViewGrant", "DeleteGrant", "DropAuthorizationGrant", "DropFunctionGrant", "DropGrant", "DropProcedureGrant", "DropProfileGrant",
                "DropRoleGrant", "DropTableGrant", "DropTriggerGrant", "DropUserGrant", "DropViewGrant", "ExecuteFunctionGrant", "ExecuteGrant", "ExecuteProcedureGrant",
                "GrantedNames", "GrantedPrivilege", "GrantGrant", "IndexGrant", "InsertGrant", "TruncateGrant", "ProcedureGrant", "ReferencesGrant",
                "SelectGrant", "TableGrant", "TriggerGrant", "UpdateGrant", "UserGrant", "ViewGrant", "EmptyGroupingSet", "GroupingExpr",
                "GroupingSets", "ConnectBy", "HierarchicalQueryClause", "StartWith", "BaseIf", "Else", "ElseIf", "ElseIfStartDefinition",
                "ElsIfStartDefinition", "IfStatement", "InsertColumnList", "InsertIntoBody", "InsertionTargetName", "InsertStartKeyword", "InsertStatement", "InsertValuesConstructor",
                "InsertValuesDefaultValues", "InsertValuesSubQuery", "JsonColumnWrapperBehavior", "JsonQuotesBehavior", "JsonTableFormattedColumnDefinition", "JsonTableNestedColumns", "JsonTableOrdinalityColumnDefinition", "JsonTableRegularColumnDefinition",
                "WithConditionalUnconditionalArray", "WithoutArray", "DefaultExprBehavior", "EmptyArrayBehavior", "EmptyBehavior", "EmptyObjectBehavior", "ErrorBehavior", "JsonAPICommonSyntax",
                "JsonArgument", "JsonInputClause", "JsonPassingClause", "JsonTable", "JsonTableBehavior", "JsonTableColumnsClause", "JsonTableColumnsValue", "JsonValueExpression",
                "NullBehavior", "EndLabeledStat", "LabeledStat", "BaseLabel", "LabelNameColon", "LabelTagged", "ListaggFunction", "ListaggOverflowClause",
                "ListaggOverflowTruncate", "WithOrWithoutCount", "DateLiteral", "IntervalLiteral", "LiteralExpr", "PlusOperator", "MinusOperator", "SignedNumericLiteral",
                "TimeLiteral", "TimestampLiteral", "UnicodeCharacterStringLiteral", "ForceDropTableOption", "PurgeDropTableOption", "CascadeDropBehavior", "DropFunction", "DropIndex",
                "DropMaterializedView", "DropProcedure", "DropProcedureStart", "DropSequenceStatement", "DropTableStatement", "DropTrigger", "DropViewStatement", "IndexOnObject",
                "RestrictDropBehavior", "IsolationLevelReadCommitted", "IsolationLevelReadUncommitted", "IsolationLevelRepeatableRead", "IsolationLevelSerializable", "SessionTransactionCharacteristics", "SetSession", "SetSessionCharacteristics",
                "TransactionModeAccessReadOnly", "TransactionModeAccessReadWrite", "TransactionModeDiagnosticsSize", "TransactionModeIsolationLevel", "ByTargetSource", "MergeDeleteSpecification", "MergeInsertDefaultValuesBody", "MergeInsertSpecification",
                "MergeInsertValuesBody", "MergeStatement", "MergeTargetName", "MergeTargetQuery", "MergeUpdateSpecification", "MergeUsingTableReference", "MergeWhenMatchedClause", "OutputClause",
                "DotName", "NameReplacement", "ReferencedName", "SimpleName", "Concatenation", "Deference", "Div", "LogicalAnd",
                "LogicalOr", "LShift", "Minus", "Mult", "Plus", "RShift", "And", "Or",
                "Different", "Eql", "Gt", "GtEq", "LegacyDifferent", "LegacyGtEq", "LegacyLtEq", "LegacyNotEq",
                "Lt", "LtEq", "NotEq", "BitwiseNot", "Exists", "Negate", "Not", "Positive",
                "Prior", "BetweenPredicate", "BetweenPredicatePart2", "DistinctExpression", "EscapeSpecifier", "ExistsPredicate", "ILikeExpression", "InPredicate",
                "LikeExpression", "LikeRegexExpression", "MatchExpression", "MemberExpression", "MultisetExcept", "MultisetIntersect", "MultisetUnion", "NormalizedExpression",
                "NullPredicate", "NullPredicateIsNotNull", "OverlapsExpression", "PeriodContainsExpression", "PeriodEqualsExpression", "PeriodImPrecedesExpression", "PeriodImSucceedsExpression", "PeriodPrecedesExpression",
                "PeriodSucceedsExpression", "RegexFlag", "Rlike", "SetExpression", "SimilarExpression", "SubmultisetExpression", "TypeExpression", "TypeList",
                "TypeListItem", "UniquePredicate", "ConditionHandlerValue", "ContinueOrExitWithHandler", "ErrorStateCondition", "ExceptionHandler", "ExceptionHandlerSection", "ExceptionNotFound",
                "ExceptionOrSequence", "OrException", "ScalarSubqueryUnionScalarSubquery", "Raise", "AbsoluteReference", "RelativeReference", "RowValueConstructorPredicandBooleanPredicand", "RowValueConstructorPredicandExplicitRowValueConstructor",
                "RowValueConstructorPredicandValueExpression", "RowValuePredicandName", "RowValueExpressionSpecialCase", "RowValuePredicandSpecialCase", "RowValueSpecialCase", "Except", "Intersect", "MinusSet",
                "Union", "LimitClause", "NestedQuery", "OffsetWithinLimitClause", "OrderBy", "OrderDirection", "Qualify", "Select",
                "SelectBody", "SelectExpr", "SetQuantifierAll", "SetQuantifierDistinct", "SubQuery", "WhereClause", "AllFieldsReference", "AlterSequenceGeneratorRestartOption",
                "Argument", "ArgumentList", "ArrayAccess", "ArrayAgg", "AsAllFieldColumnNameList", "AscDescDirection", "AsClause", "AsCorrelationName",
                "AsteriskedIdentifier", "AsteriskedIdentifierChain", "BeginTransaction", "ByDefault", "CastOperand", "CastTargetDomainName", "CastTargetExpr", "CastTargetType",
                "CharacterSet", "CheckBody", "CloseStatement", "CloseStatementName", "Collate", "ColumnNameDataType", "ColumnNameList", "CommonTableExpression",
                "CompilationUnit", "Connect", "ConnectToAlias", "ConnectToServer", "ConnectToUser", "ContainsOrNoSQL", "CreateDatabase", "CreateRole",
                "CreateSchema", "CurrentOf", "CycleClause", "DataTypeAttribute", "DefaultKeywordExpr", "Deferrable", "DeleteCommitAction", "Describe",
                "Descriptor", "DeterministicCharacteristic", "DirectInvocation", "Disconnect", "DisconnectObject", "DynamicParameterSpecification", "DynamicResultSetRoutineCharacteristic", "EmptyArray",
                "EmptyMultiset", "EmptySpecification", "EmptyStat", "EndTransaction", "ExtendedStatementName", "FetchFirstClause", "FetchFirstQuantity", "FilterClause",
                "FlowInterruptionStatement", "ForUpdate", "Goto", "GroupBy", "GroupByWithStrategy", "HavingClause", "HostParameterName", "IdentifierPeriodAsterisk",
                "IdentityColumnRestartOption", "IfNotExists", "ImplicitlyTypedValueSpecification", "IncludeExcludeNulls", "IntervalFractionalPrecision", "IntervalQualifier", "Into", "InValueList",
                "LanguageClause", "SpecificLanguage", "Lb", "LbT", "LengthUnit", "LocatorIndication", "LockUpdate", "ModifiesOrReadsSQL",
                "NamedArgument", "NameExprValue", "NameList", "NotKeyword", "NotNullClause", "NullCallClause", "NullsFirstLast", "NullStatement",
                "NullStrictClause", "NullTreatment", "RespectNulls", "IgnoreNulls", "OfColumns", "OrReplace", "OverrideClause", "ParameterDeclarationValue",
                "InParameterMode", "OutParameterMode", "InOutParameterMode", "ParameterStyleClause", "ParameterStyleKeyword", "ParenthesizedClauseSequence", "ParenthesizedNameList", "PeriodAsteriskedIdentifier",
                "PeriodSystemTime", "PeriodIdentifier", "AggregateExpressionAs", "AliasedAggregateFunction", "PivotForClause", "PivotInClause", "PivotInItem", "PivotInItemSequence",
                "PivotNameColumnList", "PivotOperation", "PivotSingleColumn", "PivotUnpivotTableReference", "UnpivotOperation", "WithAggregateFunctionList", "PreserveCommitAction", "PrimaryKey",
                "QualifiedAsterisk", "QualifiedExpression", "Rb", "Rbt", "ReadOnly", "Recursive", "RecursiveSearchOrder", "SearchOderName",
                "RepeatableClause", "RestrictOption", "ResultOffsetClause", "ReturnBehaviorClause", "ReturningContent", "ReturnsClause", "ReturnsDataType", "ReturnsNull",
                "Rollback", "RoutineBodyDefinition", "RoutineBodyDollarQuote", "RoutineBodyLiteral", "RoutineBodyStartAs", "RoutineInvocation", "RoutineSpec", "SavepointClause",
                "SavepointLevelIndication", "SavepointStatement", "SchemaCharacterPath", "SchemaCharacterSetSpecification", "SchemaNameAuthorizationClause", "SchemaNameClause", "SchemaPathCharacter", "SchemaPathSpecification",
                "SearchClause", "SearchCondition", "SequenceGeneratorDataTypeOption", "SetBasicSequenceGeneratorOption", "SetFunction", "SetIdentityColumnGenerationClause", "SetOperation", "SetOperationPart",
                "SimpleValueSpecificationHostParameterName", "SimpleValueSpecificationKeyword", "SimpleValueSpecificationLiteral", "SimpleValueSpecificationName", "SingleDateTimeField", "SpecificName", "StatementName", "StatementVariable",
                "StatementWithTermination", "TableSampleClause", "TableValuedFunctionCall", "TemporaryStartOption", "ToConnectionTarget", "TruncateTableStatement", "UnboundedFollowing", "UnboundedPreceding",
                "UnicodeEscapeSpecifier", "Unique", "UpdatabilityClause", "UpdateOfColumnName", "Using", "UsingItem", "ViewWith", "WithCte",
                "WithinGroup", "WithOrdinality", "WithOrWithoutData", "WithoutOverlapSpecification", "WithTies", "XmlNamespacesDeclaration", "XmlNamespacesDeclarationDefault", "XmlNamespacesDeclarationLiteralAs",
                "XmlNamespacesDeclarationNoDefault", "ByExpr", "CursorCall", "ForDoLoopBody", "ForQueryBody", "ForRangeBody", "ForStatement", "CaseElseStatement",
                "CaseStatement", "CaseWhenStatement", "CompoundStat", "Loop", "LoopBody", "Repeat", "RepeatBody", "While",
                "WhileBeginEndBody", "WhileDoBody", "CreateSynonym", "DropSynonym", "SynonymObjectName", "ReferentialActionCascade", "ReferentialActionNoAction", "ReferentialActionRestrict",
                "ReferentialActionSetDefault", "ReferentialActionSetNull", "MatchMatchType", "ReferencedTableAndColumns", "ReferencePeriodSpecification", "ReferencesSpecification", "ReferentialConstraintDefinition", "ReferentialTriggeredAction",
                "UpdateDeleteRule", "CheckConstraintDefinition", "ColumnNameElement", "EnforcedKeyword", "InitiallyDeferredImmediate", "TableConstraintDefinition", "UniqueConstraintDefinition", "AfterActionTime",
                "BeforeActionTime", "InsteadOfActionTime", "BeginAtomicTriggeredStatement", "CreateTrigger", "CreateTriggerStart", "ForEachTriggeredAction", "ProcedureTriggeredStatement", "TriggeredAction",
                "TriggeredWhen", "TriggerEventsList", "TriggerOnNameClause", "TriggerReferencing", "RowTransitionVariable", "TableTransition", "DeleteTriggerEvent", "InsertTriggerEvent",
                "UpdateTriggerEvent", "ArrayType", "AtTimeZone", "CharacterVaryingType", "DataTypeSize", "Date", "DateTimeDataType", "DateTimeFactor",
                "DateTimeType", "DoublePrecisionType", "IntervalTimeZoneSpecifier", "IntervalType", "LargeObjectType", "LiteralPrecision", "LocalTimeZoneSpecifier", "LongType",
                "MaxArgument", "NationalCharacterLargeObjectType", "NationalCharCharacterType", "SimpleDataType", "StructBody", "StructDefinition", "StructLiteralExpr", "StructType",
                "TableType", "TableTypeColumnDefinition", "Time", "Timestamp", "TimestampLTZ", "TimestampNTZ", "TimestamptzType", "TimetzType",
                "TimeZone", "UnsignedDataType", "UserDefinedType", "VariantType", "WithWithoutTimeZone", "UpdateKeywordStart", "UpdateSetClause", "UpdateSetExprElement",
                "UpdateStatement", "UpdateTarget", "UpdateTargetName", "UpdateFromOption", "UpdateWhereOption", "ParenthesizedBooleanValueExpression", "WindowCurrentRow", "WindowDefinition",
                "WindowFrameBetween", "WindowFrameClause", "WindowFrameExclusion", "WindowFrameExcludeCurrentRow", "WindowFrameExcludeGroup", "WindowFrameExcludeTies", "WindowFrameExcludeNoOthers", "WindowFrameExtent",
                "WindowFrameFollowing", "WindowFramePreceding", "RowsUnit", "GroupsUnit", "RangeUnit", "WindowFunctionExpr", "WindowNameOrSpecification", "WindowPartitionClause",
                "WindowPartitionColumnReference", "WindowClause", "WindowSpecification"
            };

            // new() here takes its type from the declaration and uses the default string comparer,
            // which is ordinal and case-sensitive. "Date" and "date" are different keys, and a
            // lookup of "select" will not find "Select". Dictionary.Add throws ArgumentException
            // when a key is already present, so a name added twice makes this method throw every
            // time it runs. Each value below must equal that name's index in __sqlCompoundNames.
            System.Collections.Generic.Dictionary<string, int> __sqlCompoundMap = new ();
            // Index 0 matches __sqlCompoundNames[0] and row 0 of __setDefinitions.
            // AlterRoutineStatement also appears in the seven-member row of alter statements, in
            // the long row of DDL statement kinds, in the long row of statement kinds, and in the
            // row that lists nearly every compound.
            __sqlCompoundMap.Add("AlterRoutineStatement", 0);
            __sqlCompoundMap.Add("AlterSequenceStatement", 1);
            // Index 2. Besides its own leading row, AddColumnTableElement has a grouped row to
            // itself: the row right after the first empty_array, which sits just past
            // TypeAliasKeyword.
            __sqlCompoundMap.Add("AddColumnTableElement", 2);
            // Index 3. AddColumnScopeClause is the first entry of the eleven-member grouped row of
            // column alteration clauses, which runs from AddColumnScopeClause to
            // TableSetColumnDefaultClause. AlterIdentityColumnSpecification1 and 2 are in that row
            // too.
            __sqlCompoundMap.Add("AddColumnScopeClause", 3);
            __sqlCompoundMap.Add("AlterColumnDataTypeClause", 4);
            // Index 5. AlterDropColumnDefaultClause is not in the eleven-member column clause row;
            // the similar-looking AlterTableDropColumnDefaultClause at index 8 is. Keep the two
            // apart when changing either row.
            __sqlCompoundMap.Add("AlterDropColumnDefaultClause", 5);
            // Index 6. AlterIdentityColumnSpecification1 and AlterIdentityColumnSpecification2
            // (index 7) have a two-member grouped row of their own, and both also belong to the
            // eleven-member column clause row.
            __sqlCompoundMap.Add("AlterIdentityColumnSpecification1", 6);
            __sqlCompoundMap.Add("AlterIdentityColumnSpecification2", 7);
            __sqlCompoundMap.Add("AlterTableDropColumnDefaultClause", 8);
            __sqlCompoundMap.Add("DropColumnNotNullClause", 9);
            __sqlCompoundMap.Add("DropColumnScopeClause", 10);
            __sqlCompoundMap.Add("DropGenerationExpressionClause", 11);
            __sqlCompoundMap.Add("DropIdentityPropertyClause", 12);
            // Index 13. SetColumnDefaultClause is a different name from
            // TableSetColumnDefaultClause at index 15. TableSetColumnDefaultClause is in the
            // eleven-member column clause row and SetColumnDefaultClause is not; outside its own
            // row, SetColumnDefaultClause appears in the nearly-all-compounds row.
            __sqlCompoundMap.Add("SetColumnDefaultClause", 13);
            __sqlCompoundMap.Add("SetColumnNotNullClause", 14);
            __sqlCompoundMap.Add("TableSetColumnDefaultClause", 15);
            // Index 16. DropColumnDefinition heads the four-member grouped row with
            // DropSystemVersioningClause, DropTableConstraintDefinition and
            // DropTablePeriodDefinition, indices 16 to 19. That row is the one right after the
            // AlterIdentityColumnSpecification pair.
            __sqlCompoundMap.Add("DropColumnDefinition", 16);
            __sqlCompoundMap.Add("DropSystemVersioningClause", 17);
            __sqlCompoundMap.Add("DropTableConstraintDefinition", 18);
            __sqlCompoundMap.Add("DropTablePeriodDefinition", 19);
            // Index 20. AddSystemTimePeriodColumnList is not in the four-member drop row or the
            // nine-member row that follows it. Outside its own leading row, it appears in the
            // nearly-all-compounds row.
            __sqlCompoundMap.Add("AddSystemTimePeriodColumnList", 20);
            // Index 21. AddSystemVersioningClause starts the nine-member grouped row. The other
            // members are AddTableElement, AlterColumnDefinition, AlterTableAttachPartition,
            // AlterTableConstraintDefinition, AlterTableDetachPartition, AlterTableRename,
            // DropTableAction and OwnerTo.
            __sqlCompoundMap.Add("AddSystemVersioningClause", 21);
            __sqlCompoundMap.Add("AddTableElement", 22);
            __sqlCompoundMap.Add("AlterColumnDefinition", 23);
            // Index 24. AlterRename and AlterTableRename (index 28) are separate kinds.
            // AlterTableRename is in the nine-member grouped row and AlterRename is not.
            __sqlCompoundMap.Add("AlterRename", 24);
            __sqlCompoundMap.Add("AlterTableAttachPartition", 25);
            __sqlCompoundMap.Add("AlterTableConstraintDefinition", 26);
            __sqlCompoundMap.Add("AlterTableDetachPartition", 27);
            __sqlCompoundMap.Add("AlterTableRename", 28);
            __sqlCompoundMap.Add("DropTableAction", 29);
            // Index 30. OwnerTo is the last member of the nine-member grouped row. The next
            // compound, AddAttributeElement at index 31, starts the part of the list that
            // AlterTypeStatement uses.
            __sqlCompoundMap.Add("OwnerTo", 30);
            // Index 31. AddAttributeElement and DropAttributeElement (index 32) are not in any of
            // the alter-table grouped rows. Outside their own leading rows, they appear in the
            // nearly-all-compounds row.
            __sqlCompoundMap.Add("AddAttributeElement", 31);
            __sqlCompoundMap.Add("DropAttributeElement", 32);
            // Index 33. AlterTypeStatement is the third entry of the seven alter statements row,
            // after AlterRoutineStatement and AlterSequenceStatement. The order inside a row
            // differs from the order of this map, so a row's layout tells nothing about indices.
            __sqlCompoundMap.Add("AlterTypeStatement", 33);
            __sqlCompoundMap.Add("AlterIndex", 34);
            __sqlCompoundMap.Add("AlterSynonym", 35);
            // Index 36. AlterTableStatement is in the seven alter statements row, the DDL
            // statement row, the long statement row and the nearly-all-compounds row. Renaming it
            // means changing this key, the names array entry and every row that uses the constant.
            __sqlCompoundMap.Add("AlterTableStatement", 36);
            __sqlCompoundMap.Add("AlterViewStatement", 37);
            // Index 38. DatetimeFieldKeyword is a compound, not one of the keyword kinds in the
            // trailing single-constant block, despite its name ending in Keyword. It appears in
            // the grouped row {DatetimeFieldKeyword, TimeZoneHour, TimeZoneMinute}.
            __sqlCompoundMap.Add("DatetimeFieldKeyword", 38);
            // Index 39. TimeZoneHour and TimeZoneMinute (index 40) make up the row {TimeZoneHour,
            // TimeZoneMinute}. That row occurs twice, once before and once after the three-member
            // row that adds DatetimeFieldKeyword, so the pair fills two separate positions.
            __sqlCompoundMap.Add("TimeZoneHour", 39);
            __sqlCompoundMap.Add("TimeZoneMinute", 40);
            // Index 41. CommentClause has no grouped row of its own. Outside its leading row, it
            // appears in the nearly-all-compounds row.
            __sqlCompoundMap.Add("CommentClause", 41);
            __sqlCompoundMap.Add("AndNoChain", 42);
            // Index 43. Commit appears in the long statement row and in the four-member row
            // {Commit, SetSessionCharacteristics, Rollback, SavepointStatement}, which comes right
            // after {BeginTransaction, EndTransaction}.
            __sqlCompoundMap.Add("Commit", 43);
            // Index 44. Call appears in three statement-style rows: the eleven-member row that
            // starts with Call, the six-member row {Call, Execute, NestedQuery, Select,
            // SetOperation, WithCte}, and the long statement row.
            __sqlCompoundMap.Add("Call", 44);
            // Index 45. ReturnStatement is in the long statement row, where it sits right after
            // Call. It is not in either of the shorter rows that start with Call.
            __sqlCompoundMap.Add("ReturnStatement", 45);
            __sqlCompoundMap.Add("AscOrDescIndexColumnItem", 46);
            // Index 47. CreateIndex is in the DDL statement row and the long statement row.
            // IndexOption (49) and TableIndexDefinition (50) each have a one-member grouped row of
            // their own in the tail, placed after the TypeAliasKeyword row.
            __sqlCompoundMap.Add("CreateIndex", 47);
            __sqlCompoundMap.Add("IndexElement", 48);
            // Index 49. The grouped row {IndexOption} sits between {TypeAliasKeyword} and
            // {TableIndexDefinition}. These one-member grouped rows are separate from the leading
            // rows that hold the same constants.
            __sqlCompoundMap.Add("IndexOption", 49);
            // Index 50. Right after the grouped row {TableIndexDefinition} comes the
            // fourteen-member row of sequence options that starts with Cache.
            __sqlCompoundMap.Add("TableIndexDefinition", 50);
            // Index 51. Cache is in the fourteen-member sequence option row and in the row {Cache,
            // NoCache, NoCacheNoSpaces}. The rows {NoOrderNoSpaces, Order} and {Cycle,
            // NoCycleNoSpaces} follow that row.
            __sqlCompoundMap.Add("Cache", 51);
            // Index 52. Cycle is paired with NoCycleNoSpaces in a two-member row. No name called
            // NoCycle exists in this map; NoCycleNoSpaces stands alone.
            __sqlCompoundMap.Add("Cycle", 52);
            // Index 53. MaxValueSequence is in the row {MaxValueSequence, NoMaxValue,
            // NoMaxValueNoSpaces}. MinValueSequence (54) has the matching row {MinValueSequence,
            // NoMinValue, NoMinValueNoSpaces}, which comes right after it.
            __sqlCompoundMap.Add("MaxValueSequence", 53);
            __sqlCompoundMap.Add("MinValueSequence", 54);
            // Index 55. NoCache and NoCacheNoSpaces (56) are separate kinds with separate indices,
            // and both are in the fourteen-member row and the cache row.
            __sqlCompoundMap.Add("NoCache", 55);
            __sqlCompoundMap.Add("NoCacheNoSpaces", 56);
            __sqlCompoundMap.Add("NoCycleNoSpaces", 57);
            __sqlCompoundMap.Add("NoMaxValue", 58);
            __sqlCompoundMap.Add("NoMaxValueNoSpaces", 59);
            __sqlCompoundMap.Add("NoMinValue", 60);
            __sqlCompoundMap.Add("NoMinValueNoSpaces", 61);
            // Index 62. NoOrderNoSpaces is paired with Order (63) in a two-member row. No NoOrder
            // name is in this map.
            __sqlCompoundMap.Add("NoOrderNoSpaces", 62);
            // Index 63. Order here is a sequence option. It is not OrderBy (545) or OrderDirection
            // (546), which are separate keys that appear in other rows.
            __sqlCompoundMap.Add("Order", 63);
            // Index 64. SequenceGeneratorIncrement is not in the fourteen-member sequence option
            // row; SequenceGeneratorIncrementByOption at index 65 is. Outside its own leading row,
            // it appears in the nearly-all-compounds row.
            __sqlCompoundMap.Add("SequenceGeneratorIncrement", 64);
            // Index 65. SequenceGeneratorIncrementByOption is the last entry of the
            // fourteen-member sequence option row, written with a trailing comma, which C# allows
            // in an array initializer and which adds no element.
            __sqlCompoundMap.Add("SequenceGeneratorIncrementByOption", 65);
            __sqlCompoundMap.Add("SequenceGeneratorMaxValue", 66);
            __sqlCompoundMap.Add("SequenceGeneratorMinValue", 67);
            __sqlCompoundMap.Add("AlwaysOrDefault", 68);
            __sqlCompoundMap.Add("CommonSequenceGeneratorOptions", 69);
            // Index 70. GeneratedAsIdentity and GeneratedAsRow (71) make up a two-member row. That
            // row is followed by {Cluster} and then by an empty_array row.
            __sqlCompoundMap.Add("GeneratedAsIdentity", 70);
            __sqlCompoundMap.Add("GeneratedAsRow", 71);
            __sqlCompoundMap.Add("GeneratedClause", 72);
            __sqlCompoundMap.Add("SequenceGeneratorRenameOption", 73);
            __sqlCompoundMap.Add("SequenceGeneratorSetSchemaOption", 74);
            __sqlCompoundMap.Add("SequenceGeneratorStartValue", 75);
            __sqlCompoundMap.Add("SequenceGeneratorStartWithOption", 76);
            __sqlCompoundMap.Add("CheckColumnConstraint", 77);
            __sqlCompoundMap.Add("ColumnConstraint", 78);
            __sqlCompoundMap.Add("ConstraintNameDefinition", 79);
            __sqlCompoundMap.Add("DefaultColumnConstraint", 80);
            __sqlCompoundMap.Add("IdentityColumnOption", 81);
            __sqlCompoundMap.Add("NullColumnConstraint", 82);
            __sqlCompoundMap.Add("ReferencesColumnConstraint", 83);
            __sqlCompoundMap.Add("UniqueColumnConstraint", 84);
            __sqlCompoundMap.Add("CreateExternalTable", 85);
            __sqlCompoundMap.Add("CreateExternalTableStart", 86);
            // Index 87. AsSubqueryClause is paired with TableElementList (99) in the row
            // {AsSubqueryClause, TableElementList}, which comes right after the three table-start
            // kinds.
            __sqlCompoundMap.Add("AsSubqueryClause", 87);
            // Index 88. Cluster has the one-member grouped row {Cluster}. ClusterBy at index 89 is
            // a separate kind and has no grouped row besides the nearly-all-compounds row.
            __sqlCompoundMap.Add("Cluster", 88);
            __sqlCompoundMap.Add("ClusterBy", 89);
            // Index 90. ColumnDefinition is in the row {ColumnDefinition, TablePeriodDefinition,
            // TableConstraintDefinition}, which mixes indices 90, 101 and 786.
            __sqlCompoundMap.Add("ColumnDefinition", 90);
            // Index 91. CreateTable is in the DDL statement row, the long statement row and the
            // nearly-all-compounds row. CreateExternalTable at index 85 appears in the same three
            // rows.
            __sqlCompoundMap.Add("CreateTable", 91);
            __sqlCompoundMap.Add("CreateTableOnCommit", 92);
            // Index 93. CreateTableStart is in the row {CreateTableStart,
            // CreateExternalTableStart, DeclareTableStart}, which draws on indices 93, 86 and 94.
            // That row follows the second empty_array row.
            __sqlCompoundMap.Add("CreateTableStart", 93);
            __sqlCompoundMap.Add("DeclareTableStart", 94);
            // Index 95. The three LikeClause options, indices 95 to 97, make up a three-member
            // row. TableLikeClause at index 100 is not in it.
            __sqlCompoundMap.Add("LikeClauseColumnDefaultOption", 95);
            __sqlCompoundMap.Add("LikeClauseGenerationOption", 96);
            __sqlCompoundMap.Add("LikeClauseIdentityOption", 97);
            __sqlCompoundMap.Add("PartitionBy", 98);
            __sqlCompoundMap.Add("TableElementList", 99);
            __sqlCompoundMap.Add("TableLikeClause", 100);
            __sqlCompoundMap.Add("TablePeriodDefinition", 101);
            // Index 102. TemporaryScope has a one-member grouped row. TemporaryStartOption (728)
            // is a different kind that belongs to the six-member DDL start option row.
            __sqlCompoundMap.Add("TemporaryScope", 102);
            __sqlCompoundMap.Add("WithSystemVersioning", 103);
            // Index 104. CreateType is in the DDL statement row and the nearly-all-compounds row.
            // The grouped rows {CreateTypeBody} and {CreateTypeOption} follow {TemporaryScope}.
            __sqlCompoundMap.Add("CreateType", 104);
            // Index 105. After {CreateTypeBody} and {CreateTypeOption} comes the third empty_array
            // row, then {CreateTypeElementList, CreateTypePredefinedDefinition}.
            __sqlCompoundMap.Add("CreateTypeBody", 105);
            __sqlCompoundMap.Add("CreateTypeDefinition", 106);
            __sqlCompoundMap.Add("CreateTypeElement", 107);
            // Index 108. CreateTypeElementList is paired with CreateTypePredefinedDefinition (111)
            // in a two-member row. CreateTypeElement (107) is not in that row.
            __sqlCompoundMap.Add("CreateTypeElementList", 108);
            __sqlCompoundMap.Add("CreateTypeOption", 109);
            __sqlCompoundMap.Add("CreateTypeOptionList", 110);
            __sqlCompoundMap.Add("CreateTypePredefinedDefinition", 111);
            __sqlCompoundMap.Add("CreateTypeStart", 112);
            __sqlCompoundMap.Add("CreateTypeSubtypeClause", 113);
            // Index 114. ViewQueryExpression has a one-member grouped row. It comes right after
            // {ViewWith}, whose compound ViewWith has index 739.
            __sqlCompoundMap.Add("ViewQueryExpression", 114);
            // Index 115. CursorDeclare is in the long statement row. The cursor option rows that
            // follow the view rows use WithHold, WithReturn and the sensitivity kinds.
            __sqlCompoundMap.Add("CursorDeclare", 115);
            // Index 116. WithHold and WithoutHold (117) make up a two-member row and are also in
            // the four-member row that adds WithReturn and WithoutReturn.
            __sqlCompoundMap.Add("WithHold", 116);
            __sqlCompoundMap.Add("WithoutHold", 117);
            __sqlCompoundMap.Add("CursorMoveStatement", 118);
            __sqlCompoundMap.Add("CursorProperties", 119);
            // Index 120. WithReturn and WithoutReturn (121) are in the four-member hold/return row
            // and also in their own two-member row right after it.
            __sqlCompoundMap.Add("WithReturn", 120);
            __sqlCompoundMap.Add("WithoutReturn", 121);
            __sqlCompoundMap.Add("CursorScrollability", 122);
            // Index 123. SensitiveCursor, InsensitiveCursor and AsensitiveCursor (123 to 125) make
            // up a three-member row, in this order, right after the return pair.
            __sqlCompoundMap.Add("SensitiveCursor", 123);
            __sqlCompoundMap.Add("InsensitiveCursor", 124);
            __sqlCompoundMap.Add("AsensitiveCursor", 125);
            __sqlCompoundMap.Add("CursorSetQueryOrName", 126);
            __sqlCompoundMap.Add("OpenStatement", 127);
            __sqlCompoundMap.Add("ActionKeywordValue", 128);
            __sqlCompoundMap.Add("ActionPrivileges", 129);
            __sqlCompoundMap.Add("ActionSelectMethodList", 130);
            __sqlCompoundMap.Add("AdminOptionFor", 131);
            __sqlCompoundMap.Add("AllPrivileges", 132);
            __sqlCompoundMap.Add("AllSchemaPrivileges", 133);
            __sqlCompoundMap.Add("CharacterSetPrivileges", 134);
            __sqlCompoundMap.Add("DataTypeList", 135);
            // Index 136. GrantedByDefaultOption has a one-member grouped row. After it comes the
            // fourth empty_array row, then {DateTimeValueOption}.
            __sqlCompoundMap.Add("GrantedByDefaultOption", 136);
            __sqlCompoundMap.Add("GrantedByGrantor", 137);
            __sqlCompoundMap.Add("GrantOptionFor", 138);
            // Index 139. GrantStatement and RevokeStatement (146) make up the row {GrantStatement,
            // RevokeStatement}, which appears twice. The second copy follows the
            // nearly-all-compounds row. Both are also in the long statement row.
            __sqlCompoundMap.Add("GrantStatement", 139);
            __sqlCompoundMap.Add("ObjectPrivilege", 140);
            __sqlCompoundMap.Add("PrivilegedObject", 141);
            __sqlCompoundMap.Add("PrivilegedObjectNames", 142);
            __sqlCompoundMap.Add("Privileges", 143);
            __sqlCompoundMap.Add("PublicRole", 144);
            __sqlCompoundMap.Add("RevokeOperationOption", 145);
            __sqlCompoundMap.Add("RevokeStatement", 146);
            __sqlCompoundMap.Add("RoleName", 147);
            __sqlCompoundMap.Add("RolePrivileges", 148);
            __sqlCompoundMap.Add("RoutineDesignator", 149);
            __sqlCompoundMap.Add("RoutinePrivileges", 150);
            __sqlCompoundMap.Add("RoutineType", 151);
            // Index 152. TablePrivileges has a one-member grouped row, placed right after the
            // sensitivity row and before the first grant/revoke pair.
            __sqlCompoundMap.Add("TablePrivileges", 152);
            __sqlCompoundMap.Add("WithGrantOption", 153);
            __sqlCompoundMap.Add("WithHierarchyOption", 154);
            __sqlCompoundMap.Add("DateTimeValueFunction", 155);
            // Index 156. DateTimeValueOption has a one-member grouped row. DateTimeValueFunction
            // (155) has no grouped row besides the nearly-all-compounds row.
            __sqlCompoundMap.Add("DateTimeValueOption", 156);
            __sqlCompoundMap.Add("AssignDefault", 157);
            __sqlCompoundMap.Add("AssignEqual", 158);
            // Index 159. DeclarationItemCommaList and DeclarationItemList (160) make up a
            // two-member row. DeclarationItemWithSemiColon (161) is not in it.
            __sqlCompoundMap.Add("DeclarationItemCommaList", 159);
            __sqlCompoundMap.Add("DeclarationItemList", 160);
            __sqlCompoundMap.Add("DeclarationItemWithSemiColon", 161);
            // Index 162. DeclareStatement is in the long statement row. DeclareTableStart (94) is
            // a separate kind that belongs to the table-start row.
            __sqlCompoundMap.Add("DeclareStatement", 162);
            __sqlCompoundMap.Add("LocalVariableAssignExpression", 163);
            __sqlCompoundMap.Add("LocalVariableDeclare", 164);
            // Index 165. AdvancedFunctionValueOption has a one-member grouped row. After it comes
            // {DefaultAdvancedFunction, DefaultOptionDateTimeValueFunction,
            // DefaultOptionExpression}.
            __sqlCompoundMap.Add("AdvancedFunctionValueOption", 165);
            // Index 166. DefaultAdvancedFunction, DefaultOptionDateTimeValueFunction (168) and
            // DefaultOptionExpression (169) make up a three-member row. DefaultClause (167) is not
            // in it.
            __sqlCompoundMap.Add("DefaultAdvancedFunction", 166);
            __sqlCompoundMap.Add("DefaultClause", 167);
            __sqlCompoundMap.Add("DefaultOptionDateTimeValueFunction", 168);
            __sqlCompoundMap.Add("DefaultOptionExpression", 169);
            // Index 170. CreateFunction is in the DDL statement row and the long statement row.
            // The grouped row {CreateFunctionStart} follows the DDL statement row directly.
            __sqlCompoundMap.Add("CreateFunction", 170);
            // Index 171. CreateFunctionStart has a one-member grouped row. CreateProcedureStart
            // (175) has no row of its own; it is paired with DropProcedureStart (423).
            __sqlCompoundMap.Add("CreateFunctionStart", 171);
            __sqlCompoundMap.Add("CreateMaterializedView", 172);
            __sqlCompoundMap.Add("CreateMethod", 173);
            __sqlCompoundMap.Add("CreateProcedure", 174);
            // Index 175. CreateProcedureStart and DropProcedureStart make up a two-member row that
            // sits between {CreateFunctionStart} and {SecurityInvoker, SecurityDefiner}.
            __sqlCompoundMap.Add("CreateProcedureStart", 175);
            __sqlCompoundMap.Add("CreateView", 176);
            // Index 177. CreateViewStart has a one-member grouped row. It follows the six-member
            // DDL start option row and comes before {DeleteStatement}.
            __sqlCompoundMap.Add("CreateViewStart", 177);
            __sqlCompoundMap.Add("DispatchClause", 178);
            // Index 179. MaterializedOption heads the six-member row {MaterializedOption,
            // DummyDdlStart, IfNotExists, OrReplace, Recursive, TemporaryStartOption}, which mixes
            // indices 179, 186, 622, 650, 682 and 728.
            __sqlCompoundMap.Add("MaterializedOption", 179);
            __sqlCompoundMap.Add("ParameterList", 180);
            __sqlCompoundMap.Add("RightClause", 181);
            __sqlCompoundMap.Add("SecurityClause", 182);
            // Index 183. SecurityInvoker and SecurityDefiner (184) make up a two-member row.
            // SecurityClause (182) is not in it.
            __sqlCompoundMap.Add("SecurityInvoker", 183);
            __sqlCompoundMap.Add("SecurityDefiner", 184);
            __sqlCompoundMap.Add("SequenceGeneratorDefinition", 185);
            // Index 186. DummyDdlStart is in the six-member DDL start option row. Outside that
            // row, it appears in the nearly-all-compounds row.
            __sqlCompoundMap.Add("DummyDdlStart", 186);
            // Index 187. DeleteStatement has a one-member grouped row and is also in the
            // eleven-member row that starts with Call and in the long statement row. It is not in
            // the DDL statement row.
            __sqlCompoundMap.Add("DeleteStatement", 187);
            // Index 188. ConditionInformation is in the row {ConditionInformation,
            // GetDiagnosticsException, InformationItem}, which comes right after {ConditionName,
            // ConditionSqlState}.
            __sqlCompoundMap.Add("ConditionInformation", 188);
            // Index 189. ConditionName and ConditionSqlState (190) make up a two-member row.
            // ConditionHandlerValue (519) is a separate kind with its own group further on.
            __sqlCompoundMap.Add("ConditionName", 189);
            __sqlCompoundMap.Add("ConditionSqlState", 190);
            __sqlCompoundMap.Add("GetDiagnosticsException", 191);
            __sqlCompoundMap.Add("GetDiagnosticsStatement", 192);
            __sqlCompoundMap.Add("InformationItem", 193);
            __sqlCompoundMap.Add("Resignal", 194);
            __sqlCompoundMap.Add("Signal", 195);
            __sqlCompoundMap.Add("SignalConditionInformationItem", 196);
            __sqlCompoundMap.Add("SignalSet", 197);
            __sqlCompoundMap.Add("DeallocatePrepared", 198);
            __sqlCompoundMap.Add("PrepareStatement", 199);
            // Index 200. Execute is in the eleven-member and six-member rows that start with Call
            // and in the long statement row. ExecuteImmediate (207) and ExecuteStart (208) are not
            // in those rows.
            __sqlCompoundMap.Add("Execute", 200);
            // Index 201. ExecuteBodyArgumentList, ExecuteBodyDescriptor, ExecuteBodyInto and
            // ExecuteBodyUsing make up a four-member row. The row before it is {ExecuteBodyExpr,
            // ExecuteBodyName}.
            __sqlCompoundMap.Add("ExecuteBodyArgumentList", 201);
            __sqlCompoundMap.Add("ExecuteBodyDescriptor", 202);
            // Index 203. ExecuteBodyExpr is paired with ExecuteBodyName (205) in the two-member
            // row that comes before the four-member execute body row.
            __sqlCompoundMap.Add("ExecuteBodyExpr", 203);
            __sqlCompoundMap.Add("ExecuteBodyInto", 204);
            __sqlCompoundMap.Add("ExecuteBodyName", 205);
            __sqlCompoundMap.Add("ExecuteBodyUsing", 206);
            __sqlCompoundMap.Add("ExecuteImmediate", 207);
            __sqlCompoundMap.Add("ExecuteStart", 208);
            // Index 209. ExplicitRowValueConstructorList has a one-member grouped row, placed
            // right before the three cast kinds.
            __sqlCompoundMap.Add("ExplicitRowValueConstructorList", 209);
            __sqlCompoundMap.Add("RowValueConstructorElement", 210);
            __sqlCompoundMap.Add("ArrayExpression", 211);
            __sqlCompoundMap.Add("AsExpressionColumnOption", 212);
            __sqlCompoundMap.Add("AsLiteral", 213);
            // Index 214. CaseElse and CaseWhen (216) make up the row {CaseElse, CaseWhen}, which
            // follows the parameter mode row. CaseExpr (215) is in the expression row instead.
            __sqlCompoundMap.Add("CaseElse", 214);
            __sqlCompoundMap.Add("CaseExpr", 215);
            __sqlCompoundMap.Add("CaseWhen", 216);
            // Index 217. CastSpecification, ExplicitCast (221) and ExplicitLiteralCast (222) make
            // up a three-member row, and all three are also in the expression row that follows it.
            __sqlCompoundMap.Add("CastSpecification", 217);
            // Index 218. CharacterSubstringFunctionExpr is in the expression row and in
            // {CharacterSubstringFunctionExpr, OverlayFunction, TrimFunction}, whose members have
            // indices 218, 241 and 249.
            __sqlCompoundMap.Add("CharacterSubstringFunctionExpr", 218);
            __sqlCompoundMap.Add("DimsExpr", 219);
            __sqlCompoundMap.Add("DollarExpression", 220);
            __sqlCompoundMap.Add("ExplicitCast", 221);
            __sqlCompoundMap.Add("ExplicitLiteralCast", 222);
            // Index 223. ExprAlias and ExprAsLiteral (224) make up the two-member row right after
            // the expression row, and both belong to that expression row as well.
            __sqlCompoundMap.Add("ExprAlias", 223);
            __sqlCompoundMap.Add("ExprAsLiteral", 224);
            __sqlCompoundMap.Add("ExprByQuery", 225);
            __sqlCompoundMap.Add("ExprCollate", 226);
            __sqlCompoundMap.Add("ExprOuterJoin", 227);
            __sqlCompoundMap.Add("ExprS", 228);
            __sqlCompoundMap.Add("GeneralSetFunction", 229);
            __sqlCompoundMap.Add("GeneralSetFunctionAnsi", 230);
            __sqlCompoundMap.Add("IsTrueFalsePredicate", 231);
            // Index 232. MemberAccessExpr is in {MemberAccessExpr, NameReplacementExpr,
            // QualifiedNameExpr, SingleNameExpr}, whose members have indices 232, 234, 245 and
            // 247.
            __sqlCompoundMap.Add("MemberAccessExpr", 232);
            __sqlCompoundMap.Add("MultiSetExpression", 233);
            __sqlCompoundMap.Add("NameReplacementExpr", 234);
            __sqlCompoundMap.Add("NewExpr", 235);
            __sqlCompoundMap.Add("NextValueExpr", 236);
            __sqlCompoundMap.Add("NLiteralExpr", 237);
            __sqlCompoundMap.Add("OnOffExpr", 238);
            __sqlCompoundMap.Add("ExprOut", 239);
            __sqlCompoundMap.Add("OverExpression", 240);
            __sqlCompoundMap.Add("OverlayFunction", 241);
            __sqlCompoundMap.Add("OverlayUsingExpression", 242);
            __sqlCompoundMap.Add("ParenthesizedExpr", 243);
            __sqlCompoundMap.Add("PositionExpression", 244);
            // Index 245. QualifiedNameExpr is in the expression row and the four-member name
            // expression row. It also has a one-member grouped row, placed right after the
            // {DotName, NameReplacement, ReferencedName, SimpleName} row.
            __sqlCompoundMap.Add("QualifiedNameExpr", 245);
            // Index 246. RowValueExpressionLiteral is in {RowValueExpressionLiteral,
            // ScalarSubqueryUnionScalarSubquery, RowValueExpressionSpecialCase}, which uses
            // indices 246, 527 and 535.
            __sqlCompoundMap.Add("RowValueExpressionLiteral", 246);
            __sqlCompoundMap.Add("SingleNameExpr", 247);
            __sqlCompoundMap.Add("TreatExpr", 248);
            __sqlCompoundMap.Add("TrimFunction", 249);
            __sqlCompoundMap.Add("TrimOperands", 250);
            __sqlCompoundMap.Add("TrimOperandsSpec", 251);
            // Index 252. LeadingTrimSpecification, TrailingTrimSpecification and
            // BothTrimSpecification (252 to 254) make up a three-member row in the same order.
            // TrimOperands and TrimOperandsSpec are not in it.
            __sqlCompoundMap.Add("LeadingTrimSpecification", 252);
            __sqlCompoundMap.Add("TrailingTrimSpecification", 253);
            __sqlCompoundMap.Add("BothTrimSpecification", 254);
            __sqlCompoundMap.Add("UnnestFunction", 255);
            __sqlCompoundMap.Add("UsingExpression", 256);
            __sqlCompoundMap.Add("ValueExpressionInterval", 257);
            __sqlCompoundMap.Add("CursorFetchOrientation", 258);
            // Index 259. FetchAll is in the six-member row {FetchAll, FetchFirst, FetchLast,
            // FetchNext, FetchPrior, FetchReference}. FetchName (262) is left out of that row and
            // has one of its own.
            __sqlCompoundMap.Add("FetchAll", 259);
            __sqlCompoundMap.Add("FetchFirst", 260);
            __sqlCompoundMap.Add("FetchLast", 261);
            // Index 262. FetchName has a one-member grouped row. It comes right after
            // {FetchStatementInto}, not next to the other fetch orientations.
            __sqlCompoundMap.Add("FetchName", 262);
            __sqlCompoundMap.Add("FetchNext", 263);
            __sqlCompoundMap.Add("FetchPrior", 264);
            __sqlCompoundMap.Add("FetchReference", 265);
            __sqlCompoundMap.Add("FetchStatement", 266);
            // Index 267. FetchStatementInto has a one-member grouped row. FetchStatement (266) is
            // in the long statement row.
            __sqlCompoundMap.Add("FetchStatementInto", 267);
            // Index 268. The three ForKeywordPeriod kinds, indices 268 to 270, make up a
            // three-member row placed before the first table reference row.
            __sqlCompoundMap.Add("ForKeywordPeriodAs", 268);
            __sqlCompoundMap.Add("ForKeywordPeriodBetween", 269);
            __sqlCompoundMap.Add("ForKeywordPeriodFrom", 270);
            // Index 271. FromClause is the first entry of the fifteen-member select clause row,
            // which also holds WhereClause, GroupBy, HavingClause, OrderBy, Into and Using.
            __sqlCompoundMap.Add("FromClause", 271);
            // Index 272. CollectionDerivedTableFactor heads three table reference rows: two
            // identical fifteen-member rows and one thirteen-member row. The shorter row leaves
            // out JoinedTable and PivotUnpivotTableReference.
            __sqlCompoundMap.Add("CollectionDerivedTableFactor", 272);
            // Index 273. CrossJoin is in {CrossJoin, CrossOuterApplyClause, NaturalQualifiedJoin},
            // which comes right after the four data change statements.
            __sqlCompoundMap.Add("CrossJoin", 273);
            __sqlCompoundMap.Add("CrossOuterApplyClause", 274);
            __sqlCompoundMap.Add("DataChangeDeltaTable", 275);
            __sqlCompoundMap.Add("DataChangeFactor", 276);
            // Index 277. The four Data statements, indices 277 to 280, make up a row written with
            // a trailing comma that adds no element. DataChangeFactor (276) is in the table
            // reference rows instead.
            __sqlCompoundMap.Add("DataDeleteStatement", 277);
            __sqlCompoundMap.Add("DataInsertStatement", 278);
            __sqlCompoundMap.Add("DataMergeStatement", 279);
            __sqlCompoundMap.Add("DataUpdateStatement", 280);
            __sqlCompoundMap.Add("DerivedTableFactor", 281);
            __sqlCompoundMap.Add("FromValues", 282);
            // Index 283. Inner and JoinTypeOuter (286) make up the two-member row that sits
            // between the join condition pair and the thirteen-member table factor row.
            __sqlCompoundMap.Add("Inner", 283);
            __sqlCompoundMap.Add("JoinColumnReferenceList", 284);
            // Index 285. JoinedTable is in both fifteen-member table reference rows but not in the
            // thirteen-member one between them, so the rows are not interchangeable.
            __sqlCompoundMap.Add("JoinedTable", 285);
            __sqlCompoundMap.Add("JoinTypeOuter", 286);
            __sqlCompoundMap.Add("LateralTableFactor", 287);
            // Index 288. NamedColumnsJoin is paired with OnCondition (290).
            // JoinColumnReferenceList (284) is not in that row.
            __sqlCompoundMap.Add("NamedColumnsJoin", 288);
            __sqlCompoundMap.Add("NaturalQualifiedJoin", 289);
            __sqlCompoundMap.Add("OnCondition", 290);
            __sqlCompoundMap.Add("OnlyOuterSpec", 291);
            __sqlCompoundMap.Add("OnlyOuterSpecFactor", 292);
            __sqlCompoundMap.Add("ParenthesizedJoinedTable", 293);
            __sqlCompoundMap.Add("PartitionedJoinTable", 294);
            __sqlCompoundMap.Add("TableFunctionFactor", 295);
            // Index 296. TableOrQueryFactor and TableOrQueryFactorExpression (297) make up a
            // two-member row, and both are in all three larger table reference rows.
            __sqlCompoundMap.Add("TableOrQueryFactor", 296);
            __sqlCompoundMap.Add("TableOrQueryFactorExpression", 297);
            __sqlCompoundMap.Add("XmlTableFactor", 298);
            __sqlCompoundMap.Add("AsNamePostArgument", 299);
            __sqlCompoundMap.Add("ForExprPostArgument", 300);
            __sqlCompoundMap.Add("FromExprPostArgument", 301);
            __sqlCompoundMap.Add("CompositeArgument", 302);
            __sqlCompoundMap.Add("CompositeFunction", 303);
            __sqlCompoundMap.Add("FunctionExpr", 304);
            __sqlCompoundMap.Add("XmlQuery", 305);
            // Index 306. XmlColumnForOrdinality is paired with XmlRegularColumnDefinition (310).
            // The next row is {XmlRegularColumnDefinitionDefault,
            // XmlRegularColumnsDefinitionPath}.
            __sqlCompoundMap.Add("XmlColumnForOrdinality", 306);
            // Index 307. XmlColumns and XmlPassingClause (308) make up the third XML row.
            // XmlPassingClauseExpr (309) is not in it.
            __sqlCompoundMap.Add("XmlColumns", 307);
            __sqlCompoundMap.Add("XmlPassingClause", 308);
            __sqlCompoundMap.Add("XmlPassingClauseExpr", 309);
            __sqlCompoundMap.Add("XmlRegularColumnDefinition", 310);
            // Index 311. Note the spelling: XmlRegularColumnsDefinitionPath (312) has "Columns"
            // and XmlRegularColumnDefinitionDefault does not. The key must match the
            // SqlTaggedConstants member exactly.
            __sqlCompoundMap.Add("XmlRegularColumnDefinitionDefault", 311);
            __sqlCompoundMap.Add("XmlRegularColumnsDefinitionPath", 312);
            __sqlCompoundMap.Add("XmlTableFunction", 313);
            // Index 314. AlterExternalProcedureGrant starts the run of grant kinds, indices 314 to
            // 354. No shorter grouped row lists any of them; they appear in their own leading rows
            // and in the nearly-all-compounds row.
            __sqlCompoundMap.Add("AlterExternalProcedureGrant", 314);
            __sqlCompoundMap.Add("AlterFunctionGrant", 315);
            __sqlCompoundMap.Add("AlterProcedureGrant", 316);
            __sqlCompoundMap.Add("CreateAuthorizationGrant", 317);
            __sqlCompoundMap.Add("CreateExternalProcedureGrant", 318);
            __sqlCompoundMap.Add("CreateFunctionGrant", 319);
            __sqlCompoundMap.Add("CreateProcedureGrant", 320);
            __sqlCompoundMap.Add("CreateProfileGrant", 321);
            __sqlCompoundMap.Add("CreateRoleGrant", 322);
            __sqlCompoundMap.Add("CreateTableGrant", 323);
            __sqlCompoundMap.Add("CreateTriggerGrant", 324);
            __sqlCompoundMap.Add("CreateUserGrant", 325);
            __sqlCompoundMap.Add("CreateViewGrant", 326);
            __sqlCompoundMap.Add("DeleteGrant", 327);
            __sqlCompoundMap.Add("DropAuthorizationGrant", 328);
            __sqlCompoundMap.Add("DropFunctionGrant", 329);
            __sqlCompoundMap.Add("DropGrant", 330);
            __sqlCompoundMap.Add("DropProcedureGrant", 331);
            __sqlCompoundMap.Add("DropProfileGrant", 332);
            __sqlCompoundMap.Add("DropRoleGrant", 333);
            __sqlCompoundMap.Add("DropTableGrant", 334);
            __sqlCompoundMap.Add("DropTriggerGrant", 335);
            __sqlCompoundMap.Add("DropUserGrant", 336);
            __sqlCompoundMap.Add("DropViewGrant", 337);
            __sqlCompoundMap.Add("ExecuteFunctionGrant", 338);
            __sqlCompoundMap.Add("ExecuteGrant", 339);
            __sqlCompoundMap.Add("ExecuteProcedureGrant", 340);
            __sqlCompoundMap.Add("GrantedNames", 341);
            __sqlCompoundMap.Add("GrantedPrivilege", 342);
            __sqlCompoundMap.Add("GrantGrant", 343);
            __sqlCompoundMap.Add("IndexGrant", 344);
            __sqlCompoundMap.Add("InsertGrant", 345);
            __sqlCompoundMap.Add("TruncateGrant", 346);
            __sqlCompoundMap.Add("ProcedureGrant", 347);
            __sqlCompoundMap.Add("ReferencesGrant", 348);
            __sqlCompoundMap.Add("SelectGrant", 349);
            __sqlCompoundMap.Add("TableGrant", 350);
            __sqlCompoundMap.Add("TriggerGrant", 351);
            __sqlCompoundMap.Add("UpdateGrant", 352);
            __sqlCompoundMap.Add("UserGrant", 353);
            __sqlCompoundMap.Add("ViewGrant", 354);
            // Index 355. EmptyGroupingSet, GroupingExpr and GroupingSets (355 to 357) make up a
            // three-member row that follows the three XML rows.
            __sqlCompoundMap.Add("EmptyGroupingSet", 355);
            __sqlCompoundMap.Add("GroupingExpr", 356);
            __sqlCompoundMap.Add("GroupingSets", 357);
            // Index 358. ConnectBy is paired with StartWith (360). HierarchicalQueryClause (359)
            // goes in the select clause row instead.
            __sqlCompoundMap.Add("ConnectBy", 358);
            __sqlCompoundMap.Add("HierarchicalQueryClause", 359);
            __sqlCompoundMap.Add("StartWith", 360);
            // Index 361. BaseIf and IfStatement (366) are both in the long statement row. Else,
            // ElseIf and the two start definitions have no grouped rows of their own.
            __sqlCompoundMap.Add("BaseIf", 361);
            __sqlCompoundMap.Add("Else", 362);
            __sqlCompoundMap.Add("ElseIf", 363);
            __sqlCompoundMap.Add("ElseIfStartDefinition", 364);
            __sqlCompoundMap.Add("ElsIfStartDefinition", 365);
            __sqlCompoundMap.Add("IfStatement", 366);
            __sqlCompoundMap.Add("InsertColumnList", 367);
            __sqlCompoundMap.Add("InsertIntoBody", 368);
            // Index 369. InsertionTargetName, InsertIntoBody (368) and InsertStartKeyword (370)
            // each get a one-member grouped row, in that order, right after the insert values row.
            __sqlCompoundMap.Add("InsertionTargetName", 369);
            __sqlCompoundMap.Add("InsertStartKeyword", 370);
            __sqlCompoundMap.Add("InsertStatement", 371);
            // Index 372. InsertValuesConstructor, InsertValuesDefaultValues and
            // InsertValuesSubQuery (372 to 374) make up a three-member row. InsertStatement (371)
            // is in the statement-style rows.
            __sqlCompoundMap.Add("InsertValuesConstructor", 372);
            __sqlCompoundMap.Add("InsertValuesDefaultValues", 373);
            __sqlCompoundMap.Add("InsertValuesSubQuery", 374);
            __sqlCompoundMap.Add("JsonColumnWrapperBehavior", 375);
            __sqlCompoundMap.Add("JsonQuotesBehavior", 376);
            // Index 377. The four JsonTable column definitions, indices 377 to 380, make up one
            // row. JsonTableColumnsValue (395) has a separate one-member grouped row.
            __sqlCompoundMap.Add("JsonTableFormattedColumnDefinition", 377);
            __sqlCompoundMap.Add("JsonTableNestedColumns", 378);
            __sqlCompoundMap.Add("JsonTableOrdinalityColumnDefinition", 379);
            __sqlCompoundMap.Add("JsonTableRegularColumnDefinition", 380);
            // Index 381. WithConditionalUnconditionalArray is paired with WithoutArray (382). The
            // six behavior kinds come in the next row.
            __sqlCompoundMap.Add("WithConditionalUnconditionalArray", 381);
            __sqlCompoundMap.Add("WithoutArray", 382);
            // Index 383. DefaultExprBehavior, EmptyArrayBehavior, EmptyBehavior,
            // EmptyObjectBehavior, ErrorBehavior and NullBehavior (397) make up a six-member row.
            // JsonTableBehavior (393) is not in it.
            __sqlCompoundMap.Add("DefaultExprBehavior", 383);
            __sqlCompoundMap.Add("EmptyArrayBehavior", 384);
            __sqlCompoundMap.Add("EmptyBehavior", 385);
            __sqlCompoundMap.Add("EmptyObjectBehavior", 386);
            __sqlCompoundMap.Add("ErrorBehavior", 387);
            __sqlCompoundMap.Add("JsonAPICommonSyntax", 388);
            __sqlCompoundMap.Add("JsonArgument", 389);
            __sqlCompoundMap.Add("JsonInputClause", 390);
            __sqlCompoundMap.Add("JsonPassingClause", 391);
            // Index 392. JsonTable is in all three table reference rows, and JsonValueExpression
            // (396) is in the expression row. They are two distinct keys with different group
            // membership.
            __sqlCompoundMap.Add("JsonTable", 392);
            __sqlCompoundMap.Add("JsonTableBehavior", 393);
            __sqlCompoundMap.Add("JsonTableColumnsClause", 394);
            // Index 395. JsonTableColumnsValue has a one-member grouped row placed before the
            // labeled statement pair.
            __sqlCompoundMap.Add("JsonTableColumnsValue", 395);
            __sqlCompoundMap.Add("JsonValueExpression", 396);
            __sqlCompoundMap.Add("NullBehavior", 397);
            // Index 398. EndLabeledStat and LabeledStat (399) make up a two-member row and are
            // both in the long statement row.
            __sqlCompoundMap.Add("EndLabeledStat", 398);
            __sqlCompoundMap.Add("LabeledStat", 399);
            __sqlCompoundMap.Add("BaseLabel", 400);
            __sqlCompoundMap.Add("LabelNameColon", 401);
            __sqlCompoundMap.Add("LabelTagged", 402);
            // Index 403. ListaggFunction is in the expression row. The other Listagg kinds,
            // indices 404 and 405, have no grouped row besides the nearly-all-compounds row.
            __sqlCompoundMap.Add("ListaggFunction", 403);
            __sqlCompoundMap.Add("ListaggOverflowClause", 404);
            __sqlCompoundMap.Add("ListaggOverflowTruncate", 405);
            __sqlCompoundMap.Add("WithOrWithoutCount", 406);
            __sqlCompoundMap.Add("DateLiteral", 407);
            __sqlCompoundMap.Add("IntervalLiteral", 408);
            __sqlCompoundMap.Add("LiteralExpr", 409);
            // Index 410. PlusOperator and MinusOperator (411) make up {PlusOperator,
            // MinusOperator}. These are separate from Plus (465) and Minus (463), which belong to
            // the binary operator rows.
            __sqlCompoundMap.Add("PlusOperator", 410);
            __sqlCompoundMap.Add("MinusOperator", 411);
            __sqlCompoundMap.Add("SignedNumericLiteral", 412);
            __sqlCompoundMap.Add("TimeLiteral", 413);
            __sqlCompoundMap.Add("TimestampLiteral", 414);
            __sqlCompoundMap.Add("UnicodeCharacterStringLiteral", 415);
            __sqlCompoundMap.Add("ForceDropTableOption", 416);
            __sqlCompoundMap.Add("PurgeDropTableOption", 417);
            // Index 418. CascadeDropBehavior is paired with RestrictDropBehavior (429), across the
            // drop statement indices between them.
            __sqlCompoundMap.Add("CascadeDropBehavior", 418);
            // Index 419. DropFunction is in the seven-member drop row {DropFunction, DropIndex,
            // DropMaterializedView, DropProcedure, DropSequenceStatement, DropTableStatement,
            // DropViewStatement} and in the DDL and long statement rows.
            __sqlCompoundMap.Add("DropFunction", 419);
            __sqlCompoundMap.Add("DropIndex", 420);
            __sqlCompoundMap.Add("DropMaterializedView", 421);
            __sqlCompoundMap.Add("DropProcedure", 422);
            __sqlCompoundMap.Add("DropProcedureStart", 423);
            __sqlCompoundMap.Add("DropSequenceStatement", 424);
            __sqlCompoundMap.Add("DropTableStatement", 425);
            // Index 426. DropTrigger is not in the seven-member drop row, though it is in the DDL
            // statement row and the long statement row. DropSynonym (768) is handled the same way.
            __sqlCompoundMap.Add("DropTrigger", 426);
            __sqlCompoundMap.Add("DropViewStatement", 427);
            __sqlCompoundMap.Add("IndexOnObject", 428);
            __sqlCompoundMap.Add("RestrictDropBehavior", 429);
            // Index 430. The four IsolationLevel kinds, indices 430 to 433, make up one row.
            // TransactionModeIsolationLevel (440) belongs to the transaction mode row instead.
            __sqlCompoundMap.Add("IsolationLevelReadCommitted", 430);
            __sqlCompoundMap.Add("IsolationLevelReadUncommitted", 431);
            __sqlCompoundMap.Add("IsolationLevelRepeatableRead", 432);
            __sqlCompoundMap.Add("IsolationLevelSerializable", 433);
            // Index 434. SessionTransactionCharacteristics and SetSession (435) each have a
            // one-member grouped row. SetSessionCharacteristics (436) is in the long statement row
            // and the commit row.
            __sqlCompoundMap.Add("SessionTransactionCharacteristics", 434);
            __sqlCompoundMap.Add("SetSession", 435);
            __sqlCompoundMap.Add("SetSessionCharacteristics", 436);
            // Index 437. TransactionModeAccessReadOnly and ReadWrite (438) are in the four-member
            // transaction mode row and also in their own two-member row right after it.
            __sqlCompoundMap.Add("TransactionModeAccessReadOnly", 437);
            __sqlCompoundMap.Add("TransactionModeAccessReadWrite", 438);
            __sqlCompoundMap.Add("TransactionModeDiagnosticsSize", 439);
            __sqlCompoundMap.Add("TransactionModeIsolationLevel", 440);
            __sqlCompoundMap.Add("ByTargetSource", 441);
            // Index 442. MergeDeleteSpecification, MergeInsertSpecification and
            // MergeUpdateSpecification (442, 444, 449) make up a three-member row that follows the
            // merge insert body pair.
            __sqlCompoundMap.Add("MergeDeleteSpecification", 442);
            // Index 443. MergeInsertDefaultValuesBody is paired with MergeInsertValuesBody (445),
            // leaving out MergeInsertSpecification at 444 between them.
            __sqlCompoundMap.Add("MergeInsertDefaultValuesBody", 443);
            __sqlCompoundMap.Add("MergeInsertSpecification", 444);
            __sqlCompoundMap.Add("MergeInsertValuesBody", 445);
            __sqlCompoundMap.Add("MergeStatement", 446);
            // Index 447. MergeTargetName and MergeTargetQuery (448) make up a two-member row.
            // MergeUsingTableReference (450) has a one-member grouped row after it.
            __sqlCompoundMap.Add("MergeTargetName", 447);
            __sqlCompoundMap.Add("MergeTargetQuery", 448);
            __sqlCompoundMap.Add("MergeUpdateSpecification", 449);
            // Index 450. MergeUsingTableReference has a one-member grouped row. MergeStatement
            // (446) is in the statement-style rows.
            __sqlCompoundMap.Add("MergeUsingTableReference", 450);
            __sqlCompoundMap.Add("MergeWhenMatchedClause", 451);
            __sqlCompoundMap.Add("OutputClause", 452);
            // Index 453. DotName, NameReplacement, ReferencedName and SimpleName (453 to 456) make
            // up a row, followed by the one-member row {QualifiedNameExpr}.
            __sqlCompoundMap.Add("DotName", 453);
            __sqlCompoundMap.Add("NameReplacement", 454);
            __sqlCompoundMap.Add("ReferencedName", 455);
            __sqlCompoundMap.Add("SimpleName", 456);
            // Index 457. Concatenation starts the twenty-nine-member binary operator row, which
            // excludes And, Or and the comparisons. It is also in the larger row that adds those
            // back.
            __sqlCompoundMap.Add("Concatenation", 457);
            __sqlCompoundMap.Add("Deference", 458);
            __sqlCompoundMap.Add("Div", 459);
            __sqlCompoundMap.Add("LogicalAnd", 460);
            __sqlCompoundMap.Add("LogicalOr", 461);
            __sqlCompoundMap.Add("LShift", 462);
            // Index 463. Minus is an arithmetic operator, distinct from MinusSet (540) and
            // MinusOperator (411). Each key has its own index and its own rows.
            __sqlCompoundMap.Add("Minus", 463);
            __sqlCompoundMap.Add("Mult", 464);
            __sqlCompoundMap.Add("Plus", 465);
            __sqlCompoundMap.Add("RShift", 466);
            // Index 467. And and Or (468) make up {And, Or}. They are also in the thirteen-member
            // logic-and-comparison row and the full binary row, but not in the twenty-nine-member
            // row.
            __sqlCompoundMap.Add("And", 467);
            __sqlCompoundMap.Add("Or", 468);
            // Index 469. Different heads the eleven comparisons, which include LegacyDifferent,
            // LegacyGtEq, LegacyLtEq and LegacyNotEq. That group also sits inside the
            // thirteen-member row and the full binary row.
            __sqlCompoundMap.Add("Different", 469);
            __sqlCompoundMap.Add("Eql", 470);
            __sqlCompoundMap.Add("Gt", 471);
            __sqlCompoundMap.Add("GtEq", 472);
            __sqlCompoundMap.Add("LegacyDifferent", 473);
            __sqlCompoundMap.Add("LegacyGtEq", 474);
            __sqlCompoundMap.Add("LegacyLtEq", 475);
            __sqlCompoundMap.Add("LegacyNotEq", 476);
            __sqlCompoundMap.Add("Lt", 477);
            __sqlCompoundMap.Add("LtEq", 478);
            __sqlCompoundMap.Add("NotEq", 479);
            // Index 480. BitwiseNot, Exists, Negate, Not, Positive and Prior (480 to 485) make up
            // the six-member unary row, in index order.
            __sqlCompoundMap.Add("BitwiseNot", 480);
            __sqlCompoundMap.Add("Exists", 481);
            __sqlCompoundMap.Add("Negate", 482);
            __sqlCompoundMap.Add("Not", 483);
            __sqlCompoundMap.Add("Positive", 484);
            __sqlCompoundMap.Add("Prior", 485);
            // Index 486. BetweenPredicate is in the expression row and the eight-member predicate
            // row. BetweenPredicatePart2 (487) is not in either.
            __sqlCompoundMap.Add("BetweenPredicate", 486);
            // Index 487. BetweenPredicatePart2 appears in its own leading row and in the
            // nearly-all-compounds row. EscapeSpecifier (489) has the same placement.
            __sqlCompoundMap.Add("BetweenPredicatePart2", 487);
            __sqlCompoundMap.Add("DistinctExpression", 488);
            __sqlCompoundMap.Add("EscapeSpecifier", 489);
            __sqlCompoundMap.Add("ExistsPredicate", 490);
            __sqlCompoundMap.Add("ILikeExpression", 491);
            __sqlCompoundMap.Add("InPredicate", 492);
            __sqlCompoundMap.Add("LikeExpression", 493);
            __sqlCompoundMap.Add("LikeRegexExpression", 494);
            __sqlCompoundMap.Add("MatchExpression", 495);
            __sqlCompoundMap.Add("MemberExpression", 496);
            __sqlCompoundMap.Add("MultisetExcept", 497);
            __sqlCompoundMap.Add("MultisetIntersect", 498);
            __sqlCompoundMap.Add("MultisetUnion", 499);
            __sqlCompoundMap.Add("NormalizedExpression", 500);
            __sqlCompoundMap.Add("NullPredicate", 501);
            // Index 502. NullPredicateIsNotNull has a one-member grouped row and is not in the
            // expression row. NullPredicate (501) is in the expression row and the predicate row.
            __sqlCompoundMap.Add("NullPredicateIsNotNull", 502);
            __sqlCompoundMap.Add("OverlapsExpression", 503);
            // Index 504. The six Period expressions, indices 504 to 509, make up one row, and each
            // is also in the expression row and both binary operator rows that list period kinds.
            __sqlCompoundMap.Add("PeriodContainsExpression", 504);
            __sqlCompoundMap.Add("PeriodEqualsExpression", 505);
            __sqlCompoundMap.Add("PeriodImPrecedesExpression", 506);
            __sqlCompoundMap.Add("PeriodImSucceedsExpression", 507);
            __sqlCompoundMap.Add("PeriodPrecedesExpression", 508);
            __sqlCompoundMap.Add("PeriodSucceedsExpression", 509);
            __sqlCompoundMap.Add("RegexFlag", 510);
            __sqlCompoundMap.Add("Rlike", 511);
            __sqlCompoundMap.Add("SetExpression", 512);
            __sqlCompoundMap.Add("SimilarExpression", 513);
            __sqlCompoundMap.Add("SubmultisetExpression", 514);
            __sqlCompoundMap.Add("TypeExpression", 515);
            __sqlCompoundMap.Add("TypeList", 516);
            __sqlCompoundMap.Add("TypeListItem", 517);
            __sqlCompoundMap.Add("UniquePredicate", 518);
            // Index 519. ConditionHandlerValue heads {ConditionHandlerValue, ExceptionNotFound,
            // ExceptionOrSequence}, written with a trailing comma that adds no element.
            __sqlCompoundMap.Add("ConditionHandlerValue", 519);
            __sqlCompoundMap.Add("ContinueOrExitWithHandler", 520);
            __sqlCompoundMap.Add("ErrorStateCondition", 521);
            __sqlCompoundMap.Add("ExceptionHandler", 522);
            __sqlCompoundMap.Add("ExceptionHandlerSection", 523);
            __sqlCompoundMap.Add("ExceptionNotFound", 524);
            __sqlCompoundMap.Add("ExceptionOrSequence", 525);
            __sqlCompoundMap.Add("OrException", 526);
            // Index 527. ScalarSubqueryUnionScalarSubquery is in the row-value expression row with
            // RowValueExpressionLiteral, but not in the expression row.
            __sqlCompoundMap.Add("ScalarSubqueryUnionScalarSubquery", 527);
            __sqlCompoundMap.Add("Raise", 528);
            // Index 529. AbsoluteReference and RelativeReference (530) make up a two-member row
            // placed before the RowValueConstructorPredicand rows.
            __sqlCompoundMap.Add("AbsoluteReference", 529);
            __sqlCompoundMap.Add("RelativeReference", 530);
            // Index 531. The three RowValueConstructorPredicand kinds, indices 531 to 533, make up
            // one row. The next row repeats them and adds RowValuePredicandName,
            // RowValuePredicandSpecialCase and RowValueSpecialCase.
            __sqlCompoundMap.Add("RowValueConstructorPredicandBooleanPredicand", 531);
            __sqlCompoundMap.Add("RowValueConstructorPredicandExplicitRowValueConstructor", 532);
            __sqlCompoundMap.Add("RowValueConstructorPredicandValueExpression", 533);
            __sqlCompoundMap.Add("RowValuePredicandName", 534);
            __sqlCompoundMap.Add("RowValueExpressionSpecialCase", 535);
            __sqlCompoundMap.Add("RowValuePredicandSpecialCase", 536);
            __sqlCompoundMap.Add("RowValueSpecialCase", 537);
            // Index 538. Except, Intersect, MinusSet and Union (538 to 541) make up one row, in
            // index order, placed after the schema path pair.
            __sqlCompoundMap.Add("Except", 538);
            __sqlCompoundMap.Add("Intersect", 539);
            // Index 540. MinusSet is the set-operator kind and is listed with Except, Intersect
            // and Union. It does not collide with the arithmetic Minus key.
            __sqlCompoundMap.Add("MinusSet", 540);
            __sqlCompoundMap.Add("Union", 541);
            __sqlCompoundMap.Add("LimitClause", 542);
            __sqlCompoundMap.Add("NestedQuery", 543);
            __sqlCompoundMap.Add("OffsetWithinLimitClause", 544);
            __sqlCompoundMap.Add("OrderBy", 545);
            // Index 546. OrderDirection has a one-member grouped row just before the select clause
            // row. AscDescDirection (562) has its own one-member row elsewhere.
            __sqlCompoundMap.Add("OrderDirection", 546);
            __sqlCompoundMap.Add("Qualify", 547);
            // Index 548. Select is in {NestedQuery, Select, SetOperation}, in both rows that start
            // with Call, in the long statement row and in the expression row.
            __sqlCompoundMap.Add("Select", 548);
            __sqlCompoundMap.Add("SelectBody", 549);
            __sqlCompoundMap.Add("SelectExpr", 550);
            // Index 551. SetQuantifierAll and SetQuantifierDistinct (552) make up a two-member row
            // placed right after the select clause row.
            __sqlCompoundMap.Add("SetQuantifierAll", 551);
            __sqlCompoundMap.Add("SetQuantifierDistinct", 552);
            __sqlCompoundMap.Add("SubQuery", 553);
            __sqlCompoundMap.Add("WhereClause", 554);
            __sqlCompoundMap.Add("AllFieldsReference", 555);
            // Index 556. AlterSequenceGeneratorRestartOption is paired with
            // SetBasicSequenceGeneratorOption (712) in a two-member row.
            __sqlCompoundMap.Add("AlterSequenceGeneratorRestartOption", 556);
            // Index 557. Argument, CompositeArgument (302) and NamedArgument (637) make up a
            // three-member row that comes just before the keyword and token row.
            __sqlCompoundMap.Add("Argument", 557);
            __sqlCompoundMap.Add("ArgumentList", 558);
            __sqlCompoundMap.Add("ArrayAccess", 559);
            __sqlCompoundMap.Add("ArrayAgg", 560);
            __sqlCompoundMap.Add("AsAllFieldColumnNameList", 561);
            // Index 562. AscDescDirection has a one-member grouped row placed right after the
            // eleven-member row that starts with Call.
            __sqlCompoundMap.Add("AscDescDirection", 562);
            __sqlCompoundMap.Add("AsClause", 563);
            __sqlCompoundMap.Add("AsCorrelationName", 564);
            __sqlCompoundMap.Add("AsteriskedIdentifier", 565);
            __sqlCompoundMap.Add("AsteriskedIdentifierChain", 566);
            // Index 567. BeginTransaction and EndTransaction (608) make up a two-member row. Both
            // are in the long statement row.
            __sqlCompoundMap.Add("BeginTransaction", 567);
            __sqlCompoundMap.Add("ByDefault", 568);
            __sqlCompoundMap.Add("CastOperand", 569);
            // Index 570. CastTargetDomainName, CastTargetExpr and CastTargetType (570 to 572) make
            // up a row. The fifth empty_array row follows it. CastOperand (569) is not in it.
            __sqlCompoundMap.Add("CastTargetDomainName", 570);
            __sqlCompoundMap.Add("CastTargetExpr", 571);
            __sqlCompoundMap.Add("CastTargetType", 572);
            __sqlCompoundMap.Add("CharacterSet", 573);
            __sqlCompoundMap.Add("CheckBody", 574);
            __sqlCompoundMap.Add("CloseStatement", 575);
            // Index 576. CloseStatementName has a one-member grouped row that comes right before
            // the nearly-all-compounds row.
            __sqlCompoundMap.Add("CloseStatementName", 576);
            __sqlCompoundMap.Add("Collate", 577);
            __sqlCompoundMap.Add("ColumnNameDataType", 578);
            // Index 579. ColumnNameList has a one-member grouped row placed right after
            // {PrimaryKey, Unique}.
            __sqlCompoundMap.Add("ColumnNameList", 579);
            // Index 580. CommonTableExpression has a one-member grouped row. WithCte (740) is in
            // the statement-style rows instead.
            __sqlCompoundMap.Add("CommonTableExpression", 580);
            // Index 581. CompilationUnit has no grouped row besides the nearly-all-compounds row.
            __sqlCompoundMap.Add("CompilationUnit", 581);
            __sqlCompoundMap.Add("Connect", 582);
            __sqlCompoundMap.Add("ConnectToAlias", 583);
            __sqlCompoundMap.Add("ConnectToServer", 584);
            __sqlCompoundMap.Add("ConnectToUser", 585);
            // Index 586. ContainsOrNoSQL is paired with ModifiesOrReadsSQL (636) in the row just
            // before the long statement row.
            __sqlCompoundMap.Add("ContainsOrNoSQL", 586);
            __sqlCompoundMap.Add("CreateDatabase", 587);
            __sqlCompoundMap.Add("CreateRole", 588);
            __sqlCompoundMap.Add("CreateSchema", 589);
            __sqlCompoundMap.Add("CurrentOf", 590);
            __sqlCompoundMap.Add("CycleClause", 591);
            // Index 592. DataTypeAttribute has a one-member grouped row, placed right after the
            // commit row.
            __sqlCompoundMap.Add("DataTypeAttribute", 592);
            __sqlCompoundMap.Add("DefaultKeywordExpr", 593);
            __sqlCompoundMap.Add("Deferrable", 594);
            __sqlCompoundMap.Add("DeleteCommitAction", 595);
            __sqlCompoundMap.Add("Describe", 596);
            __sqlCompoundMap.Add("Descriptor", 597);
            __sqlCompoundMap.Add("DeterministicCharacteristic", 598);
            __sqlCompoundMap.Add("DirectInvocation", 599);
            __sqlCompoundMap.Add("Disconnect", 600);
            __sqlCompoundMap.Add("DisconnectObject", 601);
            __sqlCompoundMap.Add("DynamicParameterSpecification", 602);
            __sqlCompoundMap.Add("DynamicResultSetRoutineCharacteristic", 603);
            __sqlCompoundMap.Add("EmptyArray", 604);
            __sqlCompoundMap.Add("EmptyMultiset", 605);
            __sqlCompoundMap.Add("EmptySpecification", 606);
            __sqlCompoundMap.Add("EmptyStat", 607);
            __sqlCompoundMap.Add("EndTransaction", 608);
            __sqlCompoundMap.Add("ExtendedStatementName", 609);
            __sqlCompoundMap.Add("FetchFirstClause", 610);
            __sqlCompoundMap.Add("FetchFirstQuantity", 611);
            __sqlCompoundMap.Add("FilterClause", 612);
            __sqlCompoundMap.Add("FlowInterruptionStatement", 613);
            __sqlCompoundMap.Add("ForUpdate", 614);
            __sqlCompoundMap.Add("Goto", 615);
            __sqlCompoundMap.Add("GroupBy", 616);
            __sqlCompoundMap.Add("GroupByWithStrategy", 617);
            __sqlCompoundMap.Add("HavingClause", 618);
            __sqlCompoundMap.Add("HostParameterName", 619);
            __sqlCompoundMap.Add("IdentifierPeriodAsterisk", 620);
            __sqlCompoundMap.Add("IdentityColumnRestartOption", 621);
            __sqlCompoundMap.Add("IfNotExists", 622);
            __sqlCompoundMap.Add("ImplicitlyTypedValueSpecification", 623);
            __sqlCompoundMap.Add("IncludeExcludeNulls", 624);
            __sqlCompoundMap.Add("IntervalFractionalPrecision", 625);
            __sqlCompoundMap.Add("IntervalQualifier", 626);
            __sqlCompoundMap.Add("Into", 627);
            // Index 628. InValueList has a one-member grouped row. It sits between
            // {AscDescDirection} and {SpecificLanguage}.
            __sqlCompoundMap.Add("InValueList", 628);
            __sqlCompoundMap.Add("LanguageClause", 629);
            // Index 630. SpecificLanguage has a one-member grouped row, but LanguageClause (629)
            // does not.
            __sqlCompoundMap.Add("SpecificLanguage", 630);
            // Index 631. Lb and LbT (632) make up {Lb, LbT}. Rb and Rbt (679, 680) have a matching
            // pair row; note that "LbT" and "Rbt" differ in the case of the final letter.
            __sqlCompoundMap.Add("Lb", 631);
            __sqlCompoundMap.Add("LbT", 632);
            // Index 633. LengthUnit, LockUpdate (635) and NotKeyword (640) each get a one-member
            // grouped row, one after another in the tail.
            __sqlCompoundMap.Add("LengthUnit", 633);
            __sqlCompoundMap.Add("LocatorIndication", 634);
            __sqlCompoundMap.Add("LockUpdate", 635);
            __sqlCompoundMap.Add("ModifiesOrReadsSQL", 636);
            __sqlCompoundMap.Add("NamedArgument", 637);
            __sqlCompoundMap.Add("NameExprValue", 638);
            __sqlCompoundMap.Add("NameList", 639);
            // Index 640. NotKeyword is a compound with a grouped row of its own. It is distinct
            // from Not (483), the unary operator, and from the keyword kinds in the trailing
            // single-constant block.
            __sqlCompoundMap.Add("NotKeyword", 640);
            __sqlCompoundMap.Add("NotNullClause", 641);
            // Index 642. NullCallClause is paired with NullStrictClause (645). The row comes right
            // before {ParameterDeclarationValue}.
            __sqlCompoundMap.Add("NullCallClause", 642);
            __sqlCompoundMap.Add("NullsFirstLast", 643);
            __sqlCompoundMap.Add("NullStatement", 644);
            __sqlCompoundMap.Add("NullStrictClause", 645);
            __sqlCompoundMap.Add("NullTreatment", 646);
            __sqlCompoundMap.Add("RespectNulls", 647);
            __sqlCompoundMap.Add("IgnoreNulls", 648);
            __sqlCompoundMap.Add("OfColumns", 649);
            __sqlCompoundMap.Add("OrReplace", 650);
            __sqlCompoundMap.Add("OverrideClause", 651);
            // Index 652. ParameterDeclarationValue has a one-member grouped row, and then the
            // parameter mode row appears for its second time.
            __sqlCompoundMap.Add("ParameterDeclarationValue", 652);
            // Index 653. InParameterMode, OutParameterMode and InOutParameterMode (653 to 655)
            // make up a row that appears twice. The second copy is written with a trailing comma
            // that adds no element.
            __sqlCompoundMap.Add("InParameterMode", 653);
            __sqlCompoundMap.Add("OutParameterMode", 654);
            __sqlCompoundMap.Add("InOutParameterMode", 655);
            __sqlCompoundMap.Add("ParameterStyleClause", 656);
            // Index 657. ParameterStyleKeyword has a one-member grouped row right after the long
            // statement row. ParameterStyle, a separate kind, is in the keyword and token row.
            __sqlCompoundMap.Add("ParameterStyleKeyword", 657);
            __sqlCompoundMap.Add("ParenthesizedClauseSequence", 658);
            __sqlCompoundMap.Add("ParenthesizedNameList", 659);
            __sqlCompoundMap.Add("PeriodAsteriskedIdentifier", 660);
            // Index 661. PeriodSystemTime and PeriodIdentifier (662) make up a two-member row.
            // PeriodAsteriskedIdentifier (660) is not in it.
            __sqlCompoundMap.Add("PeriodSystemTime", 661);
            __sqlCompoundMap.Add("PeriodIdentifier", 662);
            __sqlCompoundMap.Add("AggregateExpressionAs", 663);
            __sqlCompoundMap.Add("AliasedAggregateFunction", 664);
            __sqlCompoundMap.Add("PivotForClause", 665);
            __sqlCompoundMap.Add("PivotInClause", 666);
            __sqlCompoundMap.Add("PivotInItem", 667);
            __sqlCompoundMap.Add("PivotInItemSequence", 668);
            __sqlCompoundMap.Add("PivotNameColumnList", 669);
            // Index 670. PivotOperation is paired with UnpivotOperation (673).
            // PivotUnpivotTableReference (672) is in the table reference rows instead.
            __sqlCompoundMap.Add("PivotOperation", 670);
            __sqlCompoundMap.Add("PivotSingleColumn", 671);
            __sqlCompoundMap.Add("PivotUnpivotTableReference", 672);
            __sqlCompoundMap.Add("UnpivotOperation", 673);
            __sqlCompoundMap.Add("WithAggregateFunctionList", 674);
            __sqlCompoundMap.Add("PreserveCommitAction", 675);
            // Index 676. PrimaryKey and Unique (734) make up {PrimaryKey, Unique}. The other
            // Unique-named kinds, such as UniqueColumnConstraint, UniqueConstraintDefinition and
            // UniquePredicate, are separate keys.
            __sqlCompoundMap.Add("PrimaryKey", 676);
            __sqlCompoundMap.Add("QualifiedAsterisk", 677);
            __sqlCompoundMap.Add("QualifiedExpression", 678);
            // Index 679. Rb and Rbt (680) make up the two-member row placed right after the
            // six-member Call row.
            __sqlCompoundMap.Add("Rb", 679);
            __sqlCompoundMap.Add("Rbt", 680);
            __sqlCompoundMap.Add("ReadOnly", 681);
            __sqlCompoundMap.Add("Recursive", 682);
            __sqlCompoundMap.Add("RecursiveSearchOrder", 683);
            __sqlCompoundMap.Add("SearchOderName", 684);
            __sqlCompoundMap.Add("RepeatableClause", 685);
            __sqlCompoundMap.Add("RestrictOption", 686);
            __sqlCompoundMap.Add("ResultOffsetClause", 687);
            __sqlCompoundMap.Add("ReturnBehaviorClause", 688);
            // Index 689. ReturningContent and ReturnsDataType (691) each have a one-member grouped
            // row, back to back. ReturnsClause (690) has none.
            __sqlCompoundMap.Add("ReturningContent", 689);
            __sqlCompoundMap.Add("ReturnsClause", 690);
            __sqlCompoundMap.Add("ReturnsDataType", 691);
            __sqlCompoundMap.Add("ReturnsNull", 692);
            // Index 693. Rollback is in the commit row and the long statement row.
            __sqlCompoundMap.Add("Rollback", 693);
            // Index 694. RoutineBodyDefinition is paired with RoutineSpec (699). The next row is
            // {RoutineBodyDollarQuote, RoutineBodyLiteral}.
            __sqlCompoundMap.Add("RoutineBodyDefinition", 694);
            // Index 695. RoutineBodyDollarQuote and RoutineBodyLiteral (696) make up a two-member
            // row, followed by {RoutineBodyStartAs}.
            __sqlCompoundMap.Add("RoutineBodyDollarQuote", 695);
            __sqlCompoundMap.Add("RoutineBodyLiteral", 696);
            // Index 697. RoutineBodyStartAs has a one-member grouped row. After it comes the
            // schema path pair.
            __sqlCompoundMap.Add("RoutineBodyStartAs", 697);
            __sqlCompoundMap.Add("RoutineInvocation", 698);
            __sqlCompoundMap.Add("RoutineSpec", 699);
            __sqlCompoundMap.Add("SavepointClause", 700);
            __sqlCompoundMap.Add("SavepointLevelIndication", 701);
            __sqlCompoundMap.Add("SavepointStatement", 702);
            // Index 703. SchemaCharacterPath is paired with SchemaPathCharacter (707); the two
            // names use the same words in a different order.
            __sqlCompoundMap.Add("SchemaCharacterPath", 703);
            __sqlCompoundMap.Add("SchemaCharacterSetSpecification", 704);
            __sqlCompoundMap.Add("SchemaNameAuthorizationClause", 705);
            __sqlCompoundMap.Add("SchemaNameClause", 706);
            __sqlCompoundMap.Add("SchemaPathCharacter", 707);
            __sqlCompoundMap.Add("SchemaPathSpecification", 708);
            __sqlCompoundMap.Add("SearchClause", 709);
            __sqlCompoundMap.Add("SearchCondition", 710);
            __sqlCompoundMap.Add("SequenceGeneratorDataTypeOption", 711);
            __sqlCompoundMap.Add("SetBasicSequenceGeneratorOption", 712);
            __sqlCompoundMap.Add("SetFunction", 713);
            __sqlCompoundMap.Add("SetIdentityColumnGenerationClause", 714);
            // Index 715. SetOperation is in {NestedQuery, Select, SetOperation}, in both rows that
            // start with Call and in the long statement row. SetOperationPart (716) is not.
            __sqlCompoundMap.Add("SetOperation", 715);
            __sqlCompoundMap.Add("SetOperationPart", 716);
            // Index 717. The four SimpleValueSpecification kinds, indices 717 to 720, make up one
            // row, in index order.
            __sqlCompoundMap.Add("SimpleValueSpecificationHostParameterName", 717);
            __sqlCompoundMap.Add("SimpleValueSpecificationKeyword", 718);
            __sqlCompoundMap.Add("SimpleValueSpecificationLiteral", 719);
            __sqlCompoundMap.Add("SimpleValueSpecificationName", 720);
            __sqlCompoundMap.Add("SingleDateTimeField", 721);
            __sqlCompoundMap.Add("SpecificName", 722);
            __sqlCompoundMap.Add("StatementName", 723);
            __sqlCompoundMap.Add("StatementVariable", 724);
            __sqlCompoundMap.Add("StatementWithTermination", 725);
            __sqlCompoundMap.Add("TableSampleClause", 726);
            __sqlCompoundMap.Add("TableValuedFunctionCall", 727);
            __sqlCompoundMap.Add("TemporaryStartOption", 728);
            __sqlCompoundMap.Add("ToConnectionTarget", 729);
            // Index 730. TruncateTableStatement is in the eleven-member row that starts with Call
            // and in the long statement row, but not in the six-member Call row.
            __sqlCompoundMap.Add("TruncateTableStatement", 730);
            // Index 731. UnboundedFollowing is in the five-member window frame bound row but not
            // in the three-member row that follows it.
            __sqlCompoundMap.Add("UnboundedFollowing", 731);
            // Index 732. UnboundedPreceding is in both frame bound rows: the five-member one and
            // {UnboundedPreceding, WindowCurrentRow, WindowFramePreceding}.
            __sqlCompoundMap.Add("UnboundedPreceding", 732);
            __sqlCompoundMap.Add("UnicodeEscapeSpecifier", 733);
            __sqlCompoundMap.Add("Unique", 734);
            __sqlCompoundMap.Add("UpdatabilityClause", 735);
            __sqlCompoundMap.Add("UpdateOfColumnName", 736);
            __sqlCompoundMap.Add("Using", 737);
            __sqlCompoundMap.Add("UsingItem", 738);
            __sqlCompoundMap.Add("ViewWith", 739);
            // Index 740. WithCte is in the eleven-member and six-member Call rows and in the long
            // statement row.
            __sqlCompoundMap.Add("WithCte", 740);
            __sqlCompoundMap.Add("WithinGroup", 741);
            __sqlCompoundMap.Add("WithOrdinality", 742);
            // Index 743. WithOrWithoutData has a one-member grouped row that comes right after the
            // second grant/revoke pair.
            __sqlCompoundMap.Add("WithOrWithoutData", 743);
            __sqlCompoundMap.Add("WithoutOverlapSpecification", 744);
            __sqlCompoundMap.Add("WithTies", 745);
            // Index 746. XmlNamespacesDeclaration is not in the three-member row of its variants,
            // indices 747 to 749.
            __sqlCompoundMap.Add("XmlNamespacesDeclaration", 746);
            // Index 747. XmlNamespacesDeclarationDefault, LiteralAs and NoDefault make up a
            // three-member row placed before the FOR body pair.
            __sqlCompoundMap.Add("XmlNamespacesDeclarationDefault", 747);
            __sqlCompoundMap.Add("XmlNamespacesDeclarationLiteralAs", 748);
            __sqlCompoundMap.Add("XmlNamespacesDeclarationNoDefault", 749);
            __sqlCompoundMap.Add("ByExpr", 750);
            __sqlCompoundMap.Add("CursorCall", 751);
            // Index 752. ForDoLoopBody, LoopBody (761), RepeatBody (763), WhileBeginEndBody (765)
            // and WhileDoBody (766) make up the five-member body row.
            __sqlCompoundMap.Add("ForDoLoopBody", 752);
            // Index 753. ForQueryBody and ForRangeBody (754) make up a two-member row.
            // ForStatement (755) is in the long statement row.
            __sqlCompoundMap.Add("ForQueryBody", 753);
            __sqlCompoundMap.Add("ForRangeBody", 754);
            __sqlCompoundMap.Add("ForStatement", 755);
            __sqlCompoundMap.Add("CaseElseStatement", 756);
            __sqlCompoundMap.Add("CaseStatement", 757);
            __sqlCompoundMap.Add("CaseWhenStatement", 758);
            __sqlCompoundMap.Add("CompoundStat", 759);
            __sqlCompoundMap.Add("Loop", 760);
            __sqlCompoundMap.Add("LoopBody", 761);
            __sqlCompoundMap.Add("Repeat", 762);
            __sqlCompoundMap.Add("RepeatBody", 763);
            __sqlCompoundMap.Add("While", 764);
            __sqlCompoundMap.Add("WhileBeginEndBody", 765);
            __sqlCompoundMap.Add("WhileDoBody", 766);
            __sqlCompoundMap.Add("CreateSynonym", 767);
            __sqlCompoundMap.Add("DropSynonym", 768);
            __sqlCompoundMap.Add("SynonymObjectName", 769);
            // Index 770. The five ReferentialAction kinds, indices 770 to 774, make up one row, in
            // index order.
            __sqlCompoundMap.Add("ReferentialActionCascade", 770);
            __sqlCompoundMap.Add("ReferentialActionNoAction", 771);
            __sqlCompoundMap.Add("ReferentialActionRestrict", 772);
            __sqlCompoundMap.Add("ReferentialActionSetDefault", 773);
            __sqlCompoundMap.Add("ReferentialActionSetNull", 774);
            __sqlCompoundMap.Add("MatchMatchType", 775);
            __sqlCompoundMap.Add("ReferencedTableAndColumns", 776);
            __sqlCompoundMap.Add("ReferencePeriodSpecification", 777);
            __sqlCompoundMap.Add("ReferencesSpecification", 778);
            // Index 779. ReferentialConstraintDefinition is in {ReferentialConstraintDefinition,
            // CheckConstraintDefinition, UniqueConstraintDefinition}, whose members have indices
            // 779, 782 and 787.
            __sqlCompoundMap.Add("ReferentialConstraintDefinition", 779);
            __sqlCompoundMap.Add("ReferentialTriggeredAction", 780);
            __sqlCompoundMap.Add("UpdateDeleteRule", 781);
            __sqlCompoundMap.Add("CheckConstraintDefinition", 782);
            __sqlCompoundMap.Add("ColumnNameElement", 783);
            __sqlCompoundMap.Add("EnforcedKeyword", 784);
            __sqlCompoundMap.Add("InitiallyDeferredImmediate", 785);
            // Index 786. TableConstraintDefinition is in the column definition row, not in the
            // three-member constraint definition row.
            __sqlCompoundMap.Add("TableConstraintDefinition", 786);
            __sqlCompoundMap.Add("UniqueConstraintDefinition", 787);
            // Index 788. AfterActionTime, BeforeActionTime and InsteadOfActionTime (788 to 790)
            // make up a row, followed by {TriggerOnNameClause}.
            __sqlCompoundMap.Add("AfterActionTime", 788);
            __sqlCompoundMap.Add("BeforeActionTime", 789);
            __sqlCompoundMap.Add("InsteadOfActionTime", 790);
            // Index 791. BeginAtomicTriggeredStatement is paired with ProcedureTriggeredStatement
            // (795). The trigger event row follows.
            __sqlCompoundMap.Add("BeginAtomicTriggeredStatement", 791);
            __sqlCompoundMap.Add("CreateTrigger", 792);
            // Index 793. CreateTriggerStart has a one-member grouped row just before the data type
            // row. CreateTrigger (792) is in the DDL and long statement rows.
            __sqlCompoundMap.Add("CreateTriggerStart", 793);
            __sqlCompoundMap.Add("ForEachTriggeredAction", 794);
            __sqlCompoundMap.Add("ProcedureTriggeredStatement", 795);
            __sqlCompoundMap.Add("TriggeredAction", 796);
            __sqlCompoundMap.Add("TriggeredWhen", 797);
            __sqlCompoundMap.Add("TriggerEventsList", 798);
            // Index 799. TriggerOnNameClause has a one-member grouped row that follows the action
            // time row.
            __sqlCompoundMap.Add("TriggerOnNameClause", 799);
            __sqlCompoundMap.Add("TriggerReferencing", 800);
            // Index 801. RowTransitionVariable is paired with TableTransition (802), after
            // {TriggerOnNameClause}.
            __sqlCompoundMap.Add("RowTransitionVariable", 801);
            __sqlCompoundMap.Add("TableTransition", 802);
            // Index 803. DeleteTriggerEvent, InsertTriggerEvent and UpdateTriggerEvent (803 to
            // 805) make up a row.
            __sqlCompoundMap.Add("DeleteTriggerEvent", 803);
            __sqlCompoundMap.Add("InsertTriggerEvent", 804);
            __sqlCompoundMap.Add("UpdateTriggerEvent", 805);
            // Index 806. ArrayType starts the fifteen-member data type row, which ends with
            // UnsignedDataType, UserDefinedType and VariantType.
            __sqlCompoundMap.Add("ArrayType", 806);
            __sqlCompoundMap.Add("AtTimeZone", 807);
            __sqlCompoundMap.Add("CharacterVaryingType", 808);
            __sqlCompoundMap.Add("DataTypeSize", 809);
            // Index 810. Date, DateTimeDataType, Time, Timestamp, TimestampLTZ, TimestampNTZ,
            // TimestamptzType and TimetzType make up an eight-member row.
            __sqlCompoundMap.Add("Date", 810);
            __sqlCompoundMap.Add("DateTimeDataType", 811);
            __sqlCompoundMap.Add("DateTimeFactor", 812);
            __sqlCompoundMap.Add("DateTimeType", 813);
            __sqlCompoundMap.Add("DoublePrecisionType", 814);
            // Index 815. IntervalTimeZoneSpecifier is paired with LocalTimeZoneSpecifier (819).
            // The row follows {TimeZone}.
            __sqlCompoundMap.Add("IntervalTimeZoneSpecifier", 815);
            __sqlCompoundMap.Add("IntervalType", 816);
            __sqlCompoundMap.Add("LargeObjectType", 817);
            // Index 818. LiteralPrecision and MaxArgument (821) make up a two-member row that
            // follows the data type row.
            __sqlCompoundMap.Add("LiteralPrecision", 818);
            __sqlCompoundMap.Add("LocalTimeZoneSpecifier", 819);
            __sqlCompoundMap.Add("LongType", 820);
            __sqlCompoundMap.Add("MaxArgument", 821);
            __sqlCompoundMap.Add("NationalCharacterLargeObjectType", 822);
            __sqlCompoundMap.Add("NationalCharCharacterType", 823);
            __sqlCompoundMap.Add("SimpleDataType", 824);
            __sqlCompoundMap.Add("StructBody", 825);
            __sqlCompoundMap.Add("StructDefinition", 826);
            __sqlCompoundMap.Add("StructLiteralExpr", 827);
            __sqlCompoundMap.Add("StructType", 828);
            __sqlCompoundMap.Add("TableType", 829);
            // Index 830. TableTypeColumnDefinition has a one-member grouped row between the date
            // and time row and the LTZ/NTZ pair.
            __sqlCompoundMap.Add("TableTypeColumnDefinition", 830);
            __sqlCompoundMap.Add("Time", 831);
            __sqlCompoundMap.Add("Timestamp", 832);
            // Index 833. TimestampLTZ and TimestampNTZ (834) are in the eight-member date and time
            // row and again in their own two-member row.
            __sqlCompoundMap.Add("TimestampLTZ", 833);
            __sqlCompoundMap.Add("TimestampNTZ", 834);
            __sqlCompoundMap.Add("TimestamptzType", 835);
            __sqlCompoundMap.Add("TimetzType", 836);
            // Index 837. TimeZone has a one-member grouped row. It is distinct from TimeZoneHour,
            // TimeZoneMinute and AtTimeZone.
            __sqlCompoundMap.Add("TimeZone", 837);
            __sqlCompoundMap.Add("UnsignedDataType", 838);
            __sqlCompoundMap.Add("UserDefinedType", 839);
            __sqlCompoundMap.Add("VariantType", 840);
            __sqlCompoundMap.Add("WithWithoutTimeZone", 841);
            // Index 842. UpdateKeywordStart has a one-member grouped row, placed right after
            // {UpdateSetExprElement}.
            __sqlCompoundMap.Add("UpdateKeywordStart", 842);
            __sqlCompoundMap.Add("UpdateSetClause", 843);
            // Index 844. UpdateSetExprElement has a one-member grouped row; UpdateSetClause (843)
            // has none.
            __sqlCompoundMap.Add("UpdateSetExprElement", 844);
            __sqlCompoundMap.Add("UpdateStatement", 845);
            __sqlCompoundMap.Add("UpdateTarget", 846);
            __sqlCompoundMap.Add("UpdateTargetName", 847);
            // Index 848. UpdateFromOption is paired with UpdateWhereOption (849), right before the
            // window frame bound rows.
            __sqlCompoundMap.Add("UpdateFromOption", 848);
            __sqlCompoundMap.Add("UpdateWhereOption", 849);
            __sqlCompoundMap.Add("ParenthesizedBooleanValueExpression", 850);
            // Index 851. WindowCurrentRow is in both frame bound rows, along with
            // WindowFramePreceding (862).
            __sqlCompoundMap.Add("WindowCurrentRow", 851);
            __sqlCompoundMap.Add("WindowDefinition", 852);
            __sqlCompoundMap.Add("WindowFrameBetween", 853);
            __sqlCompoundMap.Add("WindowFrameClause", 854);
            __sqlCompoundMap.Add("WindowFrameExclusion", 855);
            __sqlCompoundMap.Add("WindowFrameExcludeCurrentRow", 856);
            __sqlCompoundMap.Add("WindowFrameExcludeGroup", 857);
            __sqlCompoundMap.Add("WindowFrameExcludeTies", 858);
            __sqlCompoundMap.Add("WindowFrameExcludeNoOthers", 859);
            __sqlCompoundMap.Add("WindowFrameExtent", 860);
            __sqlCompoundMap.Add("WindowFrameFollowing", 861);
            __sqlCompoundMap.Add("WindowFramePreceding", 862);
            // Index 863. RowsUnit, GroupsUnit and RangeUnit (863 to 865) make up the last row of
            // __setDefinitions.
            __sqlCompoundMap.Add("RowsUnit", 863);
            __sqlCompoundMap.Add("GroupsUnit", 864);
            __sqlCompoundMap.Add("RangeUnit", 865);
            __sqlCompoundMap.Add("WindowFunctionExpr", 866);
            __sqlCompoundMap.Add("WindowNameOrSpecification", 867);
            __sqlCompoundMap.Add("WindowPartitionClause", 868);
            __sqlCompoundMap.Add("WindowPartitionColumnReference", 869);
            __sqlCompoundMap.Add("WindowClause", 870);
            // The last index, 871, matches the last entry of __sqlCompoundNames. A new compound
            // must be appended to the names array, given the next index here and given a matching
            // single-constant row.
            __sqlCompoundMap.Add("WindowSpecification", 871);

            // Assigning the out parameter is needed before return, since C# requires every out
            // parameter to be set on every path. Parent is set to null and Extent to 0, and the
            // arrays and map built above are handed over. Prefix is the literal "Sql".
            setup = new LanguageSetup()
            {
                Parent = null,
                Extent = 0,
                LastNodeType = 970,
                CompoundSets = __setDefinitions,
                DescendantsInfo = __descendantsInfo,
                CompoundNames = __sqlCompoundNames,
                CompoundMap = __sqlCompoundMap,
                Prefix = "Sql"
            };

            // UnscopedRef allows this ref return of an out parameter. The caller receives a ref to
            // its own variable, the one that was just assigned.
            return ref setup;
        }
    }
}

/*
 * Builds matcher objects for the nodes of a SQL syntax tree. Each public method takes the matchers
 * for a node's parts, passes them unchanged and in the same order to the constructor of a nested
 * type of MatcherProcessor, and returns the new object typed only as IMatcher. The class has no
 * fields, so calls share no state and may come in any order. Composite matchers are built
 * bottom-up: the part matchers are created first and then handed to the method for the enclosing
 * node. Every method is virtual, so a subclass can change how one node's matcher is made and
 * inherit the rest.
 */
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.BQ.Sql.Ast.AMG
{
    /// <summary>
    /// ExcludeFromCodeCoverage makes coverage tools skip this class, so its one-line pass-through
    /// methods do not affect coverage figures; removing the attribute changes measurement only, not
    /// behavior.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ASTMatcherFactory
    {
        /// <summary>
        /// Keyword and replica name are both plain IMatcher, so swapping them still compiles but
        /// hands the constructor the keyword matcher in the name slot; only argument position tells
        /// them apart.
        /// </summary>
        public virtual IMatcher CreateBQAddOrDropReplicaMatcher(IMatcher KeywordPropMatcher, IMatcher ReplicaNamePropMatcher, OptionMatcher OptionsPropMatcher)
        {
            return new MatcherProcessor.BQAddOrDropReplicaMatcher(KeywordPropMatcher, ReplicaNamePropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// The optional IfExists part comes first; schema name and action share the IMatcher type,
        /// so their relative order must match the constructor's declaration.
        /// </summary>
        public virtual IMatcher CreateBQAlterSchemaMatcher(OptionMatcher IfExistsPropMatcher, IMatcher SchemaNamePropMatcher, IMatcher ActionPropMatcher)
        {
            return new MatcherProcessor.BQAlterSchemaMatcher(IfExistsPropMatcher, SchemaNamePropMatcher, ActionPropMatcher);
        }

        /// <summary>
        /// This is the only slot in the factory typed ChoiceMatcher, so the caller must build a
        /// ChoiceMatcher here rather than pass an arbitrary IMatcher.
        /// </summary>
        public virtual IMatcher CreateBQSetAlterSchemaMatcher(ChoiceMatcher PropertyPropMatcher)
        {
            return new MatcherProcessor.BQSetAlterSchemaMatcher(PropertyPropMatcher);
        }

        /// <summary>
        /// Order is Column, IfNotExists, Lpar, Elements, Rpar: four OptionMatcher slots with the
        /// SqlAddColumnElement sequence matcher in the middle. The two parenthesis matchers sit on
        /// either side of it, as declared.
        /// </summary>
        public virtual IMatcher CreateBQAddTableElementMatcher(OptionMatcher ColumnPropMatcher, OptionMatcher IfNotExistsPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlAddColumnElement> ElementsPropMatcher, OptionMatcher RparPropMatcher)
        {
            return new MatcherProcessor.BQAddTableElementMatcher(ColumnPropMatcher, IfNotExistsPropMatcher, LparPropMatcher, ElementsPropMatcher, RparPropMatcher);
        }

        public virtual IMatcher CreateBQAlterTableDropColumnMatcher(OptionMatcher IfNotExistsPropMatcher, IMatcher ColumnNamePropMatcher)
        {
            return new MatcherProcessor.BQAlterTableDropColumnMatcher(IfNotExistsPropMatcher, ColumnNamePropMatcher);
        }

        public virtual IMatcher CreateBQAlterTableDropConstraintMatcher(OptionMatcher IfNotExistsPropMatcher, IMatcher ConstraintNamePropMatcher)
        {
            return new MatcherProcessor.BQAlterTableDropConstraintMatcher(IfNotExistsPropMatcher, ConstraintNamePropMatcher);
        }

        /// <summary>
        /// Takes only the optional IfNotExists matcher, whereas the column and constraint variants
        /// above each add one IMatcher for the name; the resulting matcher has no name slot to
        /// fill.
        /// </summary>
        public virtual IMatcher CreateBQAlterTableDropPrimaryKeyMatcher(OptionMatcher IfNotExistsPropMatcher)
        {
            return new MatcherProcessor.BQAlterTableDropPrimaryKeyMatcher(IfNotExistsPropMatcher);
        }

        public virtual IMatcher CreateBQAlterTableSetDefaultCollateMatcher(IMatcher DefaultCollatePropMatcher)
        {
            return new MatcherProcessor.BQAlterTableSetDefaultCollateMatcher(DefaultCollatePropMatcher);
        }

        /// <summary>
        /// The set-options wrappers for table, column and view, and the plain one further down,
        /// each take a single IMatcher. They still construct distinct nested types, so results
        /// built from the same argument differ in concrete type.
        /// </summary>
        public virtual IMatcher CreateBQAlterTableSetOptionsMatcher(IMatcher SetOptionsPropMatcher)
        {
            return new MatcherProcessor.BQAlterTableSetOptionsMatcher(SetOptionsPropMatcher);
        }

        /// <summary>
        /// Both sequence slots are typed by element, SqlName for the table name and
        /// SqlAlterTableAction for the actions. A caller must build sequence matchers of exactly
        /// those element types.
        /// </summary>
        public virtual IMatcher CreateBQAlterTableStatementMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlName> TableNamePropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlAlterTableAction> AlterTableActionPropMatcher)
        {
            return new MatcherProcessor.BQAlterTableStatementMatcher(IfExistsPropMatcher, TableNamePropMatcher, AlterTableActionPropMatcher);
        }

        /// <summary>
        /// Five slots: AlterModify first, then two optional parts, then column name and action,
        /// both plain IMatcher, so those last two are distinguished only by position.
        /// </summary>
        public virtual IMatcher CreateBQAlterColumnDefinitionMatcher(IMatcher AlterModifyPropMatcher, OptionMatcher ColumnPropMatcher, OptionMatcher IfExistsPropMatcher, IMatcher ColumnNamePropMatcher, IMatcher AlterColumnActionPropMatcher)
        {
            return new MatcherProcessor.BQAlterColumnDefinitionMatcher(AlterModifyPropMatcher, ColumnPropMatcher, IfExistsPropMatcher, ColumnNamePropMatcher, AlterColumnActionPropMatcher);
        }

        public virtual IMatcher CreateBQAlterColumnSetOptionsMatcher(IMatcher SetOptionsPropMatcher)
        {
            return new MatcherProcessor.BQAlterColumnSetOptionsMatcher(SetOptionsPropMatcher);
        }

        public virtual IMatcher CreateBQAlterRenameMatcher(OptionMatcher ColumnPropMatcher, OptionMatcher IfExistsPropMatcher, OptionMatcher SourceColumnNamePropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlName> TargetColumnNamePropMatcher)
        {
            // The source name arrives as an OptionMatcher while the target is a SqlName sequence
            // matcher; the two ends of the rename are declared asymmetrically and are forwarded as
            // declared.
            return new MatcherProcessor.BQAlterRenameMatcher(ColumnPropMatcher, IfExistsPropMatcher, SourceColumnNamePropMatcher, TargetColumnNamePropMatcher);
        }

        public virtual IMatcher CreateBQSetOptionsMatcher(IMatcher OptionsPropMatcher)
        {
            return new MatcherProcessor.BQSetOptionsMatcher(OptionsPropMatcher);
        }

        public virtual IMatcher CreateBQCastWithFormatMatcher(IMatcher CastOperandPropMatcher, IMatcher TargetPropMatcher, IMatcher FormatStringPropMatcher)
        {
            // Shares the operand-then-target order with the safe-cast method below, adding the
            // format-string matcher as a third slot.
            return new MatcherProcessor.BQCastWithFormatMatcher(CastOperandPropMatcher, TargetPropMatcher, FormatStringPropMatcher);
        }

        /// <summary>
        /// The SqlLiteralExpr sequence matcher sits between the optional opening and closing
        /// parenthesis matchers, in that order.
        /// </summary>
        public virtual IMatcher CreateBQCollateMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlLiteralExpr> LiteralPropMatcher, OptionMatcher RparPropMatcher)
        {
            return new MatcherProcessor.BQCollateMatcher(LparPropMatcher, LiteralPropMatcher, RparPropMatcher);
        }

        public virtual IMatcher CreateBQColumnDefinitionListMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlColumnDefinition> ColumnsDefinitionPropMatcher)
        {
            // The column-definition list, the returns-table and the table-type methods all take a
            // sequence matcher of SqlColumnDefinition, yet each returns a different concrete
            // matcher type.
            return new MatcherProcessor.BQColumnDefinitionListMatcher(ColumnsDefinitionPropMatcher);
        }

        public virtual IMatcher CreateBQConstraintNameDefinitionMatcher(OptionMatcher IfExistsPropMatcher, IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.BQConstraintNameDefinitionMatcher(IfExistsPropMatcher, NamePropMatcher);
        }

        public virtual IMatcher CreateBQDefaultCollateMatcher(IMatcher CollatePropMatcher)
        {
            return new MatcherProcessor.BQDefaultCollateMatcher(CollatePropMatcher);
        }

        public virtual IMatcher CreateBQExceptionConditionMatcher()
        {
            // No part matchers are taken, and a fresh instance comes back on every call, so a
            // caller that wants one shared instance has to keep the result itself.
            return new MatcherProcessor.BQExceptionConditionMatcher();
        }

        public virtual IMatcher CreateBQOptionsMatcher(ISeqMatcher<Miberia.AnsiSql.AST.ISqlDdlOption> OptionsListPropMatcher)
        {
            return new MatcherProcessor.BQOptionsMatcher(OptionsListPropMatcher);
        }

        public virtual IMatcher CreateBQPythonLanguageMatcher()
        {
            return new MatcherProcessor.BQPythonLanguageMatcher();
        }

        public virtual IMatcher CreateBQSafeCastMatcher(IMatcher CastOperandPropMatcher, IMatcher TargetPropMatcher)
        {
            return new MatcherProcessor.BQSafeCastMatcher(CastOperandPropMatcher, TargetPropMatcher);
        }

        public virtual IMatcher CreateBQSetLocalVariableMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlName> VariableNamePropMatcher, OptionMatcher RparPropMatcher, OptionMatcher AssignExpressionPropMatcher)
        {
            // Three optional slots plus a SqlName sequence matcher; the assignment expression
            // comes last, after the closing parenthesis matcher.
            return new MatcherProcessor.BQSetLocalVariableMatcher(LparPropMatcher, VariableNamePropMatcher, RparPropMatcher, AssignExpressionPropMatcher);
        }

        public virtual IMatcher CreateBQSpecificLanguageMatcher()
        {
            return new MatcherProcessor.BQSpecificLanguageMatcher();
        }

        public virtual IMatcher CreateBQStatMatcher(IMatcher StatPropMatcher)
        {
            return new MatcherProcessor.BQStatMatcher(StatPropMatcher);
        }

        public virtual IMatcher CreateBQSystemVariableNameMatcher(IMatcher NamePropMatcher, OptionMatcher DotPropMatcher, OptionMatcher RightPropMatcher)
        {
            // The name is required as an IMatcher, and the dot and right-hand parts follow as two
            // OptionMatcher slots.
            return new MatcherProcessor.BQSystemVariableNameMatcher(NamePropMatcher, DotPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateBQAggregateParameterDeclarationMatcher(OptionMatcher ParameterModePropMatcher, OptionMatcher NamePropMatcher, IMatcher ColumnTypePropMatcher)
        {
            // Parameter mode and name are OptionMatcher slots, while the column type is a required
            // IMatcher placed last.
            return new MatcherProcessor.BQAggregateParameterDeclarationMatcher(ParameterModePropMatcher, NamePropMatcher, ColumnTypePropMatcher);
        }

        public virtual IMatcher CreateBQAggregateStartOptionMatcher()
        {
            return new MatcherProcessor.BQAggregateStartOptionMatcher();
        }

        public virtual IMatcher CreateBQConnectionClauseMatcher(IMatcher PathPropMatcher)
        {
            return new MatcherProcessor.BQConnectionClauseMatcher(PathPropMatcher);
        }

        /// <summary>
        /// Eight slots in a fixed order. Specs (fifth) and Options (eighth) have the same type,
        /// ISeqMatcher of ISqlRoutineCharacteristic, so exchanging them compiles but puts each
        /// matcher in the other's slot.
        /// </summary>
        public virtual IMatcher CreateBQCreateFunctionMatcher(IMatcher FunctionStartPropMatcher, IMatcher SchemaQualifiedRoutineNamePropMatcher, OptionMatcher ParameterListPropMatcher, OptionMatcher ReturnsClausePropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> SpecsPropMatcher, OptionMatcher DispathClausePropMatcher, OptionMatcher BodyPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> OptionsPropMatcher)
        {
            return new MatcherProcessor.BQCreateFunctionMatcher(FunctionStartPropMatcher, SchemaQualifiedRoutineNamePropMatcher, ParameterListPropMatcher, ReturnsClausePropMatcher, SpecsPropMatcher, DispathClausePropMatcher, BodyPropMatcher, OptionsPropMatcher);
        }

        public virtual IMatcher CreateBQRemoteFunctionMatcher(IMatcher PathPropMatcher)
        {
            return new MatcherProcessor.BQRemoteFunctionMatcher(PathPropMatcher);
        }

        public virtual IMatcher CreateBQReturnsTableMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlColumnDefinition> ColumnDeclarationPropMatcher)
        {
            return new MatcherProcessor.BQReturnsTableMatcher(ColumnDeclarationPropMatcher);
        }

        public virtual IMatcher CreateBQRoutineBodyExprMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ExprPropMatcher)
        {
            return new MatcherProcessor.BQRoutineBodyExprMatcher(ExprPropMatcher);
        }

        public virtual IMatcher CreateBQTableStartOptionMatcher()
        {
            return new MatcherProcessor.BQTableStartOptionMatcher();
        }

        public virtual IMatcher CreateBQMaterializedViewClusterByMatcher(IMatcher MaterializedViewClusterByPropMatcher)
        {
            return new MatcherProcessor.BQMaterializedViewClusterByMatcher(MaterializedViewClusterByPropMatcher);
        }

        public virtual IMatcher CreateBQMaterializedViewPartitionByMatcher(IMatcher MaterializedViewPartitionByPropMatcher)
        {
            return new MatcherProcessor.BQMaterializedViewPartitionByMatcher(MaterializedViewPartitionByPropMatcher);
        }

        public virtual IMatcher CreateBQSnapshotTableScopeMatcher()
        {
            return new MatcherProcessor.BQSnapshotTableScopeMatcher();
        }

        public virtual IMatcher CreateBQTableCloneClauseMatcher(IMatcher SourceTablePropMatcher, OptionMatcher ForSystemTimePropMatcher)
        {
            // The clone clause adds an optional ForSystemTime matcher after the source table; the
            // copy clause below takes the source table alone.
            return new MatcherProcessor.BQTableCloneClauseMatcher(SourceTablePropMatcher, ForSystemTimePropMatcher);
        }

        public virtual IMatcher CreateBQTableCopyClauseMatcher(IMatcher SourceTablePropMatcher)
        {
            return new MatcherProcessor.BQTableCopyClauseMatcher(SourceTablePropMatcher);
        }

        public virtual IMatcher CreateBQWithConnectionTableOptionMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.BQWithConnectionTableOptionMatcher(NamePropMatcher);
        }

        public virtual IMatcher CreateBQWithPartitionColumnsTableOptionMatcher(OptionMatcher ColumnsDefinitionPropMatcher)
        {
            // The columns definition is accepted only as an OptionMatcher here, unlike the
            // column-definition list method, which takes a sequence matcher.
            return new MatcherProcessor.BQWithPartitionColumnsTableOptionMatcher(ColumnsDefinitionPropMatcher);
        }

        public virtual IMatcher CreateBQDatePartitionMatcher(IMatcher DatePartitionBodyPropMatcher)
        {
            return new MatcherProcessor.BQDatePartitionMatcher(DatePartitionBodyPropMatcher);
        }

        public virtual IMatcher CreateBQPartitionByMatcher(IMatcher PartitionExpressionPropMatcher)
        {
            return new MatcherProcessor.BQPartitionByMatcher(PartitionExpressionPropMatcher);
        }

        public virtual IMatcher CreateBQPartitionColumnMatcher(IMatcher ColumnNamePropMatcher)
        {
            return new MatcherProcessor.BQPartitionColumnMatcher(ColumnNamePropMatcher);
        }

        public virtual IMatcher CreateBQPartitionDateMatcher()
        {
            return new MatcherProcessor.BQPartitionDateMatcher();
        }

        public virtual IMatcher CreateBQPartitionTimeMatcher()
        {
            return new MatcherProcessor.BQPartitionTimeMatcher();
        }

        public virtual IMatcher CreateBQRangeBucketPartitionMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.BQRangeBucketPartitionMatcher(ExprPropMatcher);
        }

        public virtual IMatcher CreateBQTruncPartitionMatcher(IMatcher TruncKeywordPropMatcher, IMatcher ColumnOrPartitionTimePropMatcher, IMatcher TimeKeywordPropMatcher)
        {
            // All three slots are IMatcher, so the order truncation keyword,
            // column-or-partition-time, time keyword is kept only by position.
            return new MatcherProcessor.BQTruncPartitionMatcher(TruncKeywordPropMatcher, ColumnOrPartitionTimePropMatcher, TimeKeywordPropMatcher);
        }

        public virtual IMatcher CreateBQAnyTypeMatcher()
        {
            return new MatcherProcessor.BQAnyTypeMatcher();
        }

        public virtual IMatcher CreateBQRangeTypeMatcher(IMatcher DataTypePropMatcher)
        {
            return new MatcherProcessor.BQRangeTypeMatcher(DataTypePropMatcher);
        }

        public virtual IMatcher CreateBQTableTypeMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlColumnDefinition> ColumnDeclarationPropMatcher)
        {
            return new MatcherProcessor.BQTableTypeMatcher(ColumnDeclarationPropMatcher);
        }

        public virtual IMatcher CreateBQDropTableFunctionMatcher(OptionMatcher IfExistsPropMatcher, IMatcher FunctionNamePropMatcher)
        {
            return new MatcherProcessor.BQDropTableFunctionMatcher(IfExistsPropMatcher, FunctionNamePropMatcher);
        }

        public virtual IMatcher CreateBQArrayLiteralExprMatcher(OptionMatcher ArrayDefinitionPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ExpressionsPropMatcher)
        {
            // The optional array definition comes before the SqlExpr sequence matcher for the
            // element expressions.
            return new MatcherProcessor.BQArrayLiteralExprMatcher(ArrayDefinitionPropMatcher, ExpressionsPropMatcher);
        }

        public virtual IMatcher CreateBQBitStringLiteralExprMatcher(IMatcher LiteralValuePropMatcher)
        {
            return new MatcherProcessor.BQBitStringLiteralExprMatcher(LiteralValuePropMatcher);
        }

        public virtual IMatcher CreateBQBytesLiteralExprMatcher(IMatcher LiteralValuePropMatcher)
        {
            return new MatcherProcessor.BQBytesLiteralExprMatcher(LiteralValuePropMatcher);
        }

        public virtual IMatcher CreateBQCollateExprMatcher(IMatcher CollatePropMatcher)
        {
            return new MatcherProcessor.BQCollateExprMatcher(CollatePropMatcher);
        }

        public virtual IMatcher CreateBQDatetimeLiteralMatcher(IMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.BQDatetimeLiteralMatcher(LiteralPropMatcher);
        }

        public virtual IMatcher CreateBQIntervalExprMatcher(OptionMatcher SignPropMatcher, IMatcher ExprPropMatcher)
        {
            // The sign is optional and placed before the required expression matcher.
            return new MatcherProcessor.BQIntervalExprMatcher(SignPropMatcher, ExprPropMatcher);
        }

        public virtual IMatcher CreateBQLiteralDataTypeExpressionMatcher(IMatcher DataTypePropMatcher, IMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.BQLiteralDataTypeExpressionMatcher(DataTypePropMatcher, LiteralPropMatcher);
        }

        public virtual IMatcher CreateBQMultipleQuotesLiteralExprMatcher(IMatcher LiteralValuePropMatcher)
        {
            return new MatcherProcessor.BQMultipleQuotesLiteralExprMatcher(LiteralValuePropMatcher);
        }

        public virtual IMatcher CreateBQNamedParameterMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.BQNamedParameterMatcher(NamePropMatcher);
        }

        public virtual IMatcher CreateBQRawBytesLiteralExprMatcher(IMatcher LiteralValuePropMatcher)
        {
            return new MatcherProcessor.BQRawBytesLiteralExprMatcher(LiteralValuePropMatcher);
        }

        public virtual IMatcher CreateBQRawStringLiteralExprMatcher(IMatcher LiteralValuePropMatcher)
        {
            return new MatcherProcessor.BQRawStringLiteralExprMatcher(LiteralValuePropMatcher);
        }

        public virtual IMatcher CreateBQExceptReplaceNameExprMatcher(IMatcher ExceptReplacePropMatcher)
        {
            return new MatcherProcessor.BQExceptReplaceNameExprMatcher(ExceptReplacePropMatcher);
        }

        public virtual IMatcher CreateBQExceptReplaceOperatorMatcher(IMatcher QualifiedExprPropMatcher, IMatcher ExceptReplaceFunctionPropMatcher)
        {
            // The qualified expression matcher goes first and the except/replace function matcher
            // second; both are IMatcher, so their order is not type-checked.
            return new MatcherProcessor.BQExceptReplaceOperatorMatcher(QualifiedExprPropMatcher, ExceptReplaceFunctionPropMatcher);
        }

        public virtual IMatcher CreateBQPercentMatcher(IMatcher NumberPropMatcher)
        {
            return new MatcherProcessor.BQPercentMatcher(NumberPropMatcher);
        }

        public virtual IMatcher CreateBQStructBodyMatcher(OptionMatcher FieldNamePropMatcher, OptionMatcher ColonPropMatcher, IMatcher DataTypePropMatcher, OptionMatcher NotNullPropMatcher, OptionMatcher OptionsPropMatcher, OptionMatcher CommentPropMatcher)
        {
            // Six slots, of which only DataType is a plain IMatcher; field name, colon, not-null,
            // options and comment are all OptionMatcher.
            return new MatcherProcessor.BQStructBodyMatcher(FieldNamePropMatcher, ColonPropMatcher, DataTypePropMatcher, NotNullPropMatcher, OptionsPropMatcher, CommentPropMatcher);
        }

        public virtual IMatcher CreateBQHavingMaxMinMatcher(IMatcher MaxOrMinPropMatcher, IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.BQHavingMaxMinMatcher(MaxOrMinPropMatcher, ExprPropMatcher);
        }

        public virtual IMatcher CreateBQWithOffsetMatcher(OptionMatcher AasPropMatcher)
        {
            // Takes a single OptionMatcher, named AasPropMatcher, and forwards it unchanged.
            return new MatcherProcessor.BQWithOffsetMatcher(AasPropMatcher);
        }

        public virtual IMatcher CreateBQMergeInsertRowBodyMatcher()
        {
            return new MatcherProcessor.BQMergeInsertRowBodyMatcher();
        }

        public virtual IMatcher CreateBQLogicalXorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            // Left and right operands are forwarded in that order; both are IMatcher.
            return new MatcherProcessor.BQLogicalXorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateBQPivotingForMatcher(IMatcher ColumnNamePropMatcher)
        {
            return new MatcherProcessor.BQPivotingForMatcher(ColumnNamePropMatcher);
        }

        public virtual IMatcher CreateBQPivotingInMatcher(IMatcher ColumnsWithAliasPropMatcher)
        {
            return new MatcherProcessor.BQPivotingInMatcher(ColumnsWithAliasPropMatcher);
        }

        public virtual IMatcher CreateBQPivotUnpivotClauseMatcher(IMatcher PivotUnpivotPropMatcher, OptionMatcher ExclusionClausePropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> AggregateFunctionListPropMatcher, IMatcher ForPropMatcher, IMatcher InPropMatcher, OptionMatcher AliasPropMatcher)
        {
            // Six slots: the pivot/unpivot keyword, an optional exclusion clause, the SqlExpr
            // sequence of aggregate functions, the FOR and IN matchers, then an optional alias
            // last.
            return new MatcherProcessor.BQPivotUnpivotClauseMatcher(PivotUnpivotPropMatcher, ExclusionClausePropMatcher, AggregateFunctionListPropMatcher, ForPropMatcher, InPropMatcher, AliasPropMatcher);
        }

        public virtual IMatcher CreateBQPivotUnpivotTableReferenceMatcher(IMatcher TableReferencePropMatcher, IMatcher PivotUnpivotClausePropMatcher)
        {
            // The table reference is first and the pivot/unpivot clause second, so matchers made
            // by the previous method go into the second slot.
            return new MatcherProcessor.BQPivotUnpivotTableReferenceMatcher(TableReferencePropMatcher, PivotUnpivotClausePropMatcher);
        }

        public virtual IMatcher CreateBQLikeQuantifiedMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, IMatcher AliasPropMatcher, IMatcher RightPropMatcher, OptionMatcher EscapeSpecifierPropMatcher)
        {
            // Five slots, with NOT and the escape specifier optional; left, alias and right are
            // IMatcher, so they depend on position.
            return new MatcherProcessor.BQLikeQuantifiedMatcher(LeftPropMatcher, NotPropMatcher, AliasPropMatcher, RightPropMatcher, EscapeSpecifierPropMatcher);
        }

        public virtual IMatcher CreateBQPredicateMatcher(IMatcher PredicativePropMatcher, OptionMatcher NotPropMatcher, IMatcher PredicatePropMatcher)
        {
            return new MatcherProcessor.BQPredicateMatcher(PredicativePropMatcher, NotPropMatcher, PredicatePropMatcher);
        }

        /// <summary>
        /// Start options are a SqlStartOption sequence matcher, followed by the optional
        /// IfNotExists matcher.
        /// </summary>
        public virtual IMatcher CreateBQCreateProcedureStartMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlStartOption> StartOptionsPropMatcher, OptionMatcher IfNotExistsPropMatcher)
        {
            return new MatcherProcessor.BQCreateProcedureStartMatcher(StartOptionsPropMatcher, IfNotExistsPropMatcher);
        }

        public virtual IMatcher CreateBQRoutineBodyMatcher(IMatcher RoutineBodyPropMatcher)
        {
            return new MatcherProcessor.BQRoutineBodyMatcher(RoutineBodyPropMatcher);
        }

        public virtual IMatcher CreateBQAsStructValueMatcher(IMatcher StructValuePropMatcher)
        {
            return new MatcherProcessor.BQAsStructValueMatcher(StructValuePropMatcher);
        }

        public virtual IMatcher CreateBQWithDifferentialPrivacyClauseMatcher(IMatcher OptionsListPropMatcher)
        {
            return new MatcherProcessor.BQWithDifferentialPrivacyClauseMatcher(OptionsListPropMatcher);
        }

        public virtual IMatcher CreateBQAlterMaterializedViewStatementMatcher(OptionMatcher IfExistsPropMatcher, IMatcher ViewNamePropMatcher, IMatcher AlterViewOptionPropMatcher)
        {
            // IfExists is optional; the view name and the alter option are IMatcher slots kept in
            // that order.
            return new MatcherProcessor.BQAlterMaterializedViewStatementMatcher(IfExistsPropMatcher, ViewNamePropMatcher, AlterViewOptionPropMatcher);
        }

        public virtual IMatcher CreateBQAlterViewSetOptionMatcher(IMatcher OptionsPropMatcher)
        {
            return new MatcherProcessor.BQAlterViewSetOptionMatcher(OptionsPropMatcher);
        }

        public virtual IMatcher CreateBQNameOptionMatcher(IMatcher NamePropMatcher, IMatcher ViewOptionsPropMatcher)
        {
            // The name comes first and the view options second, both IMatcher and passed through
            // unchanged.
            return new MatcherProcessor.BQNameOptionMatcher(NamePropMatcher, ViewOptionsPropMatcher);
        }

    }
}

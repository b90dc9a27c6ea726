using Zenletia.Common.AST;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Emits elements.
    /// </summary>
    public partial class SqlEmit : Emit
    {
        /// <summary>
        /// Each flag decides whether an optional keyword is emitted when the caller passes null for
        /// the matching bool? parameter. All start false, so an omitted argument leaves the keyword
        /// out unless a flag is changed before the factory runs.
        /// </summary>
        private bool alterColumnDataTypeClauseSetDefaultValue = false;
        private bool alterColumnDataTypeClauseDataDefaultValue = false;
        private bool dropColumnDefinitionColumnDefaultValue = false;
        private bool addSystemTimePeriodColumnListColumnDefaultValue = false;
        private bool addTableElementColumnDefaultValue = false;
        private bool addTableElementLparDefaultValue = false;
        private bool addTableElementRparDefaultValue = false;
        private bool alterColumnDefinitionColumnDefaultValue = false;
        private bool commentOnOnDefaultValue = false;
        private bool andNoChainNoDefaultValue = false;
        private bool tableIndexDefinitionLparDefaultValue = false;
        private bool tableIndexDefinitionRparDefaultValue = false;
        private bool cycleNoDefaultValue = false;
        private bool orderNoDefaultValue = false;
        private bool sequenceGeneratorIncrementByOptionByDefaultValue = false;
        private bool sequenceGeneratorStartWithOptionWithDefaultValue = false;
        private bool asSubqueryClauseAasDefaultValue = false;
        private bool clusterByLparDefaultValue = false;
        private bool clusterByRparDefaultValue = false;
        private bool createTypeOptionNotDefaultValue = false;
        private bool cursorDeclareDeclareDefaultValue = false;
        private bool cursorDeclareForDefaultValue = false;
        private bool cursorScrollabilityNoDefaultValue = false;
        private bool allPrivilegesPrivilegesDefaultValue = false;
        private bool routineDesignatorSpecificDefaultValue = false;
        private bool routineDesignatorForDefaultValue = false;
        private bool declareStatementDeclareDefaultValue = false;
        private bool createMaterializedViewAasDefaultValue = false;
        private bool createViewAasDefaultValue = false;
        private bool parameterListLparDefaultValue = false;
        private bool parameterListRparDefaultValue = false;
        private bool getDiagnosticsStatementCurrentDefaultValue = false;
        private bool deallocatePreparedPrepareDefaultValue = false;
        private bool prepareStatementFromDefaultValue = false;
        private bool arrayExpressionArrayDefaultValue = false;
        private bool asLiteralAasDefaultValue = false;
        private bool characterSubstringFunctionExprForDefaultValue = false;
        private bool isTrueFalsePredicateNotDefaultValue = false;
        private bool positionExpressionUsingDefaultValue = false;
        private bool trimOperandsSpecFromDefaultValue = false;
        private bool fromClauseFromDefaultValue = false;
        private bool joinTypeOuterOuterDefaultValue = false;
        private bool lateralTableFactorLateralDefaultValue = false;
        private bool naturalQualifiedJoinNaturalDefaultValue = false;
        private bool xmlPassingClauseByDefaultValue = false;
        private bool xmlTableFunctionCommaDefaultValue = false;
        private bool grantedNamesLparDefaultValue = false;
        private bool grantedNamesRparDefaultValue = false;
        private bool elseIfThenDefaultValue = false;
        private bool insertIntoBodyIntoDefaultValue = false;
        private bool insertValuesConstructorLparDefaultValue = false;
        private bool insertValuesConstructorRparDefaultValue = false;
        private bool jsonQuotesBehaviorOnDefaultValue = false;
        private bool jsonQuotesBehaviorScalarDefaultValue = false;
        private bool jsonQuotesBehaviorStringDefaultValue = false;
        private bool jsonTableFormattedColumnDefinitionPathDefaultValue = false;
        private bool jsonTableNestedColumnsPathDefaultValue = false;
        private bool jsonTableRegularColumnDefinitionPathDefaultValue = false;
        private bool withConditionalUnconditionalArrayArrayDefaultValue = false;
        private bool withoutArrayArrayDefaultValue = false;
        private bool jsonAPICommonSyntaxCommaDefaultValue = false;
        private bool listaggFunctionCommaDefaultValue = false;
        private bool indexOnObjectOnDefaultValue = false;
        private bool mergeInsertValuesBodyValuesDefaultValue = false;
        private bool mergeStatementIntoDefaultValue = false;
        private bool mergeWhenMatchedClauseAndDefaultValue = false;
        private bool outputClauseIntoDefaultValue = false;
        private bool matchExpressionUniqueDefaultValue = false;
        private bool typeListItemOnlyDefaultValue = false;
        private bool continueOrExitWithHandlerHandlerDefaultValue = false;
        private bool errorStateConditionSqlStateDefaultValue = false;
        private bool exceptionHandlerWhenDefaultValue = false;
        private bool exceptionHandlerThenDefaultValue = false;
        private bool exceptionHandlerSectionForDefaultValue = false;
        private bool subQueryLparDefaultValue = false;
        private bool subQueryRparDefaultValue = false;
        private bool alterSequenceGeneratorRestartOptionWithDefaultValue = false;
        private bool argumentColonDefaultValue = false;
        private bool asClauseAasDefaultValue = false;
        private bool asCorrelationNameAasDefaultValue = false;
        private bool commonTableExpressionRecursiveDefaultValue = false;
        private bool commonTableExpressionAasDefaultValue = false;
        private bool cycleClauseToDefaultValue = false;
        private bool cycleClauseDefaultDefaultValue = false;
        private bool cycleClauseUsingDefaultValue = false;
        private bool descriptorSqlDefaultValue = false;
        private bool deterministicCharacteristicNotDefaultValue = false;
        private bool dynamicResultSetRoutineCharacteristicDynamicDefaultValue = false;
        private bool fetchFirstQuantityPercentDefaultValue = false;
        private bool flowInterruptionStatementWhenDefaultValue = false;
        private bool forUpdateOfDefaultValue = false;
        private bool ifNotExistsNotDefaultValue = false;
        private bool intervalQualifierToDefaultValue = false;
        private bool nameExprValueEqualDefaultValue = false;
        private bool notNullClauseNotDefaultValue = false;
        private bool ofColumnsLparDefaultValue = false;
        private bool ofColumnsRparDefaultValue = false;
        private bool savepointClauseSavepointDefaultValue = false;
        private bool statementWithTerminationSemicolonDefaultValue = false;
        private bool truncateTableStatementTableDefaultValue = false;
        private bool updateOfColumnNameOfDefaultValue = false;
        private bool usingLparDefaultValue = false;
        private bool usingRparDefaultValue = false;
        private bool withCteLparDefaultValue = false;
        private bool withCteRparDefaultValue = false;
        private bool withinGroupWithinDefaultValue = false;
        private bool withinGroupGroupDefaultValue = false;
        private bool withOrWithoutDataNoDefaultValue = false;
        private bool forDoLoopBodyEnd_DefaultValue = false;
        private bool forQueryBodyQueryDefaultValue = false;
        private bool forQueryBodyLparDefaultValue = false;
        private bool forQueryBodyRparDefaultValue = false;
        private bool forRangeBodyReverseDefaultValue = false;
        private bool caseStatementCase2DefaultValue = false;
        private bool loopBodyEnd_DefaultValue = false;
        private bool repeatBodyEnd_DefaultValue = false;
        private bool whileBeginEndBodyBeginDefaultValue = false;
        private bool whileBeginEndBodyEnd_DefaultValue = false;
        private bool whileDoBodyEnd_DefaultValue = false;
        private bool referencedTableAndColumnsLparDefaultValue = false;
        private bool referencedTableAndColumnsCommaDefaultValue = false;
        private bool referencedTableAndColumnsRparDefaultValue = false;
        private bool referentialConstraintDefinitionCommaDefaultValue = false;
        private bool uniqueConstraintDefinitionLparDefaultValue = false;
        private bool uniqueConstraintDefinitionRparDefaultValue = false;
        private bool rowTransitionVariableRowDefaultValue = false;
        private bool dataTypeSizeCommaDefaultValue = false;
        private bool nationalCharCharacterTypeVaryingDefaultValue = false;
        private bool structBodyColonDefaultValue = false;
        private bool windowPartitionClauseLparDefaultValue = false;
        private bool windowPartitionClauseRparDefaultValue = false;

        /// <summary>
        /// Collects the select-body clauses in the order given.
        /// </summary>
        public Sequence<SqlSelectBodyClause> SelectBodySequence(params SqlSelectBodyClause[] parts)
        {
            // Null entries are skipped so callers can pass absent optional clauses inline. Passing
            // only nulls, or nothing, yields an empty sequence.
            List<SqlSelectBodyClause> _parts = new List<SqlSelectBodyClause>();
            foreach (var part in parts)
            {
                if (part != null)
                    _parts.Add(part);
            }

            return Sequence.Create(_parts);
        }

        /// <summary>
        /// Wraps an identifier as a one-part simple name, then as a referenced name.
        /// </summary>
        public SqlReferencedName ReferencedName(SqlIdent name)
        {
            // The simple name must be built first because the referenced name is created from it.
            var simpleName = CreateSimpleName(name);
            var referencedName = CreateReferencedName(simpleName);

            return referencedName;
        }

        /// <summary>
        /// Builds a multi-line identifier flagged as raw. Its metadata comes from the SQL language
        /// services and the given comments.
        /// </summary>
        public SqlIdentMultipleLines IdentMultipleLinesRaw(string value, Comments comments = default)
        {
            // Starts from default metadata that CreateEmitMetadata fills in through the reference.
            EmitMetadata emitMetadata = default;
            return new SqlIdentMultipleLines(value, CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref emitMetadata), true);
        }

        public SqlArgumentList ArgumentList(SqlPunctuator lpar, Sequence<SqlArgumentBase, SqlComma> arguments, SqlPunctuator rpar)
        {
            return CreateArgumentList(
              lpar, 
              arguments, 
              rpar);
        }

        /// <summary>
        /// Builds the positional parameter marker written as a question mark.
        /// </summary>
        public SqlDynamicParameterSpecification DynamicParameterSpecification()
        {
            return new SqlDynamicParameterSpecification((SqlPunctuator)AST.Punctuator.QuestionMark);
        }

        /// <summary>
        /// The operand is wrapped as optional. The same node type can hold the form with an operand
        /// and the form where each WHEN carries its own condition.
        /// </summary>
        public SqlCaseExpr CaseExpr(SqlKeyword caseKeyword, SqlExpr expression, Sequence<SqlCaseOption> options, SqlKeyword endKeyword)
        {
            return CreateCaseExpr(
                caseKeyword,
                Option.New(expression),
                options,
                endKeyword);
        }

        /// <summary>
        /// All keywords, including the closing IF after END, are supplied by the caller and passed
        /// through unchanged.
        /// </summary>
        public SqlIfStatement IfStatement(
            SqlKeyword ifKeyword,
            SqlExpr conditionalExpression,
            SqlKeyword thenKeyword,
            Sequence<ISqlStatement> statements,
            Sequence<SqlElseIf> elseIf,
            Option<SqlElse> @else,
            SqlKeyword endKeyword,
            SqlKeyword closingIfKeyword)
        {
            return CreateIfStatement(
                ifKeyword,
                conditionalExpression,
                thenKeyword,
                statements,
                elseIf,
                @else,
                endKeyword,
                closingIfKeyword);
        }

        public SqlCaseWhen CaseWhen(SqlKeyword whenKeyword, SqlExpr condition, SqlKeyword thenKeyword, SqlExpr expression)
        {
            return CreateCaseWhen(
                whenKeyword,
                condition,
                thenKeyword,
                expression);
        }

        public SqlColumnNameList ColumnNameList(
            SqlPunctuator leftParenthesis,
            Sequence<SqlName, SqlComma> columnNames,
            SqlPunctuator rightParenthesis)
        {
            return CreateColumnNameList(
                leftParenthesis,
                columnNames,
                rightParenthesis);
        }

        /// <summary>
        /// Create an SqlAlterRoutineStatement instance.
        /// </summary>
        /// <param name="routineDesignator">Corresponds to the <see cref="SqlAlterRoutineStatement.RoutineDesignator"/> value.</param>
        /// <param name="options">Corresponds to the <see cref="SqlAlterRoutineStatement.Options"/> value.</param>
        /// <param name="comments">Any comments.</param>
        /// <returns>A new instance of the <see cref="SqlAlterRoutineStatement"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlAlterRoutineStatement AlterRoutineStatement(SqlRoutineDesignator routineDesignator, Sequence<ISqlRoutineCharacteristic> options = null, Comments comments = default)
        {
            // The comments are attached to the ALTER keyword. A null options argument becomes an
            // empty sequence, so the node never holds a null list.
            return CreateAlterRoutineStatement(
              Keyword(AST.Keyword.Alter, comments),
              routineDesignator,
              options == null ? Sequence<ISqlRoutineCharacteristic>.Empty : options);
        }
        
        /// <summary>
        /// Create an SqlAlterRoutineStatement from non-default values.
        /// </summary>
        /// <param name="alter">Corresponds to the <see cref="SqlAlterRoutineStatement.Alter"/> value.</param>
        /// <param name="routineDesignator">Corresponds to the <see cref="SqlAlterRoutineStatement.RoutineDesignator"/> value.</param>
        /// <param name="options">Corresponds to the <see cref="SqlAlterRoutineStatement.Options"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlAlterRoutineStatement"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlAlterRoutineStatement CreateAlterRoutineStatement(SqlKeyword alter, SqlRoutineDesignator routineDesignator, Sequence<ISqlRoutineCharacteristic> options)
        {
            return new SqlAlterRoutineStatement(alter, routineDesignator, options);
        }

        /// <summary>
        /// Create an SqlAlterSequenceStatement instance.
        /// </summary>
        /// <param name="sequenceName">Corresponds to the <see cref="SqlAlterSequenceStatement.SequenceName"/> value.</param>
        /// <param name="ifExists">Corresponds to the <see cref="SqlAlterSequenceStatement.IfExists"/> value.</param>
        /// <param name="options">Corresponds to the <see cref="SqlAlterSequenceStatement.Options"/> value.</param>
        /// <param name="comments">Any comments.</param>
        /// <returns>A new instance of the <see cref="SqlAlterSequenceStatement"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlAlterSequenceStatement AlterSequenceStatement(SqlName sequenceName, SqlIfNotExists ifExists = null, Sequence<ISqlCommonSequenceGeneratorOption> options = null, Comments comments = default)
        {
            // The same comments object is given to both ALTER and SEQUENCE. A null ifExists
            // becomes an empty Option, and null options become an empty sequence.
            return CreateAlterSequenceStatement(
              Keyword(AST.Keyword.Alter, comments),
              Keyword(AST.Keyword.Sequence_, comments),
              Option.New(ifExists),
              sequenceName,
              options == null ? Sequence<ISqlCommonSequenceGeneratorOption>.Empty : options);
        }
        
        /// <summary>
        /// Create an SqlAlterSequenceStatement from non-default values.
        /// </summary>
        /// <param name="alter">Corresponds to the <see cref="SqlAlterSequenceStatement.Alter"/> value.</param>
        /// <param name="sequence_">Corresponds to the <see cref="SqlAlterSequenceStatement.Sequence_"/> value.</param>
        /// <param name="ifExists">Corresponds to the <see cref="SqlAlterSequenceStatement.IfExists"/> value.</param>
        /// <param name="sequenceName">Corresponds to the <see cref="SqlAlterSequenceStatement.SequenceName"/> value.</param>
        /// <param name="options">Corresponds to the <see cref="SqlAlterSequenceStatement.Options"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlAlterSequenceStatement"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlAlterSequenceStatement CreateAlterSequenceStatement(SqlKeyword alter, SqlKeyword sequence_, Option<SqlIfNotExists> ifExists, SqlName sequenceName, Sequence<ISqlCommonSequenceGeneratorOption> options)
        {
            return new SqlAlterSequenceStatement(alter, sequence_, ifExists, sequenceName, options);
        }

        /// <summary>
        /// Create an SqlAddColumnTableElement instance.
        /// </summary>
        /// <param name="element">Corresponds to the <see cref="SqlAddColumnTableElement.Element"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlAddColumnTableElement"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlAddColumnTableElement AddColumnTableElement(SqlTableElement element)
        {
            return CreateAddColumnTableElement(
              element);
        }
        
        /// <summary>
        /// Create an SqlAddColumnTableElement from non-default values.
        /// </summary>
        /// <param name="element">Corresponds to the <see cref="SqlAddColumnTableElement.Element"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlAddColumnTableElement"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlAddColumnTableElement CreateAddColumnTableElement(SqlTableElement element)
        {
            return new SqlAddColumnTableElement(element);
        }

        /// <summary>
        /// Create an SqlAddColumnScopeClause instance.
        /// </summary>
        /// <param name="tableName">Corresponds to the <see cref="SqlAddColumnScopeClause.TableName"/> value.</param>
        /// <param name="comments">Any comments.</param>
        /// <returns>A new instance of the <see cref="SqlAddColumnScopeClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlAddColumnScopeClause AddColumnScopeClause(SqlName tableName, Comments comments = default)
        {
            // The comments are attached to both ADD and SCOPE. The table name is required.
            return CreateAddColumnScopeClause(
              Keyword(AST.Keyword.Add, comments),
              Keyword(AST.Keyword.Scope, comments),
              tableName);
        }
        
        /// <summary>
        /// Create an SqlAddColumnScopeClause from non-default values.
        /// </summary>
        /// <param name="add">Corresponds to the <see cref="SqlAddColumnScopeClause.Add"/> value.</param>
        /// <param name="scope">Corresponds to the <see cref="SqlAddColumnScopeClause.Scope"/> value.</param>
        /// <param name="tableName">Corresponds to the <see cref="SqlAddColumnScopeClause.TableName"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlAddColumnScopeClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlAddColumnScopeClause CreateAddColumnScopeClause(SqlKeyword add, SqlKeyword scope, SqlName tableName)
        {
            return new SqlAddColumnScopeClause(add, scope, tableName);
        }

        /// <summary>
        /// Create an SqlAlterColumnDataTypeClause instance.
        /// </summary>
        /// <param name="dataType">Corresponds to the <see cref="SqlAlterColumnDataTypeClause.DataType"/> value.</param>
        /// <param name="set">Corresponds to the <see cref="SqlAlterColumnDataTypeClause.Set"/> value.</param>
        /// <param name="data">Corresponds to the <see cref="SqlAlterColumnDataTypeClause.Data"/> value.</param>
        /// <param name="comments">Any comments.</param>
        /// <returns>A new instance of the <see cref="SqlAlterColumnDataTypeClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlAlterColumnDataTypeClause AlterColumnDataTypeClause(
            SqlDataType dataType,
            bool? set = null, bool? data = null, Comments comments = default)
        {
            // A null set or data argument falls back to its flag, so by default the clause reads
            // just TYPE followed by the data type. With set: true and data: true it reads SET DATA
            // TYPE. TYPE is always emitted.
            return CreateAlterColumnDataTypeClause(
              (set == null ? alterColumnDataTypeClauseSetDefaultValue : set .Value) ? Keyword(AST.Keyword.Set, comments) : Option<SqlKeyword>.Empty,
              (data == null ? alterColumnDataTypeClauseDataDefaultValue : data .Value) ? Keyword(AST.Keyword.Data, comments) : Option<SqlKeyword>.Empty,
              Keyword(AST.Keyword.Type, comments),
              dataType);
        }
        
        /// <summary>
        /// Create an SqlAlterColumnDataTypeClause from non-default values.
        /// </summary>
        /// <param name="set">Corresponds to the <see cref="SqlAlterColumnDataTypeClause.Set"/> value.</param>
        /// <param name="data">Corresponds to the <see cref="SqlAlterColumnDataTypeClause.Data"/> value.</param>
        /// <param name="type">Corresponds to the <see cref="SqlAlterColumnDataTypeClause.Type"/> value.</param>
        /// <param name="dataType">Corresponds to the <see cref="SqlAlterColumnDataTypeClause.DataType"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlAlterColumnDataTypeClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlAlterColumnDataTypeClause CreateAlterColumnDataTypeClause(Option<SqlKeyword> set, Option<SqlKeyword> data, SqlKeyword type, SqlDataType dataType)
        {
            return new SqlAlterColumnDataTypeClause(set, data, type, dataType);
        }

        /// <summary>
        /// Create an SqlAlterDropColumnDefaultClause instance.
        /// </summary>
        /// <param name="comments">Any comments.</param>
        /// <returns>A new instance of the <see cref="SqlAlterDropColumnDefaultClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlAlterDropColumnDefaultClause AlterDropColumnDefaultClause(Comments comments = default)
        {
            // A fixed DROP DEFAULT pair. The comments are attached to both keywords.
            return CreateAlterDropColumnDefaultClause(
              Keyword(AST.Keyword.Drop, comments),
              Keyword(AST.Keyword.Default, comments));
        }
        
        /// <summary>
        /// Create an SqlAlterDropColumnDefaultClause from non-default values.
        /// </summary>
        /// <param name="drop">Corresponds to the <see cref="SqlAlterDropColumnDefaultClause.Drop"/> value.</param>
        /// <param name="default">Corresponds to the <see cref="SqlAlterDropColumnDefaultClause.Default"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlAlterDropColumnDefaultClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlAlterDropColumnDefaultClause CreateAlterDropColumnDefaultClause(SqlKeyword drop, SqlKeyword @default)
        {
            return new SqlAlterDropColumnDefaultClause(drop, @default);
        }

        /// <summary>
        /// Create an SqlAlterIdentityColumnSpecification1 instance.
        /// </summary>
        /// <param name="setIdentity">Corresponds to the <see cref="SqlAlterIdentityColumnSpecification1.SetIdentity"/> value.</param>
        /// <param name="columnOption">Corresponds to the <see cref="SqlAlterIdentityColumnSpecification1.ColumnOption"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlAlterIdentityColumnSpecification1"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlAlterIdentityColumnSpecification1 AlterIdentityColumnSpecification1(SqlSetIdentityColumnGenerationClause setIdentity, Sequence<SqlAlterIdentityColumnOption> columnOption = null)
        {
            // A null option list becomes an empty sequence. The set-identity clause is required.
            return CreateAlterIdentityColumnSpecification1(
              setIdentity, 
              columnOption == null ? Sequence<SqlAlterIdentityColumnOption>.Empty : columnOption);
        }
        
        /// <summary>
        /// Create an SqlAlterIdentityColumnSpecification1 from non-default values.
        /// </summary>
        /// <param name="setIdentity">Corresponds to the <see cref="SqlAlterIdentityColumnSpecification1.SetIdentity"/> value.</param>
        /// <param name="columnOption">Corresponds to the <see cref="SqlAlterIdentityColumnSpecification1.ColumnOption"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlAlterIdentityColumnSpecification1"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlAlterIdentityColumnSpecification1 CreateAlterIdentityColumnSpecification1(SqlSetIdentityColumnGenerationClause setIdentity, Sequence<SqlAlterIdentityColumnOption> columnOption)
        {
            return new SqlAlterIdentityColumnSpecification1(setIdentity, columnOption);
        }

        /// <summary>
        /// Create an SqlAlterIdentityColumnSpecification2 instance.
        /// </summary>
        /// <param name="alterIdentity">Corresponds to the <see cref="SqlAlterIdentityColumnSpecification2.AlterIdentity"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlAlterIdentityColumnSpecification2"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlAlterIdentityColumnSpecification2 AlterIdentityColumnSpecification2(Sequence<SqlAlterIdentityColumnOption> alterIdentity = null)
        {
            // A null argument becomes an empty sequence, which
            // CreateAlterIdentityColumnSpecification2 treats as its empty case.
            return CreateAlterIdentityColumnSpecification2(
              alterIdentity == null ? Sequence<SqlAlterIdentityColumnOption>.Empty : alterIdentity);
        }
        
        /// <summary>
        /// Create an SqlAlterIdentityColumnSpecification2 from non-default values.
        /// </summary>
        /// <param name="alterIdentity">Corresponds to the <see cref="SqlAlterIdentityColumnSpecification2.AlterIdentity"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlAlterIdentityColumnSpecification2"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlAlterIdentityColumnSpecification2 CreateAlterIdentityColumnSpecification2(Sequence<SqlAlterIdentityColumnOption> alterIdentity)
        {
            // An empty option list has no tokens to take a position from, so this overload is
            // given a default LocationInfo by reference. The other overload is used when at least
            // one option exists.
            if (alterIdentity.IsEmpty)
            {
                LocationInfo locationInfo = default;
                return new SqlAlterIdentityColumnSpecification2(alterIdentity, ref locationInfo);
            }

            return new SqlAlterIdentityColumnSpecification2(alterIdentity);
        }

        /// <summary>
        /// Create an SqlAlterTableDropColumnDefaultClause instance.
        /// </summary>
        /// <param name="dropDefault">Corresponds to the <see cref="SqlAlterTableDropColumnDefaultClause.DropDefault"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlAlterTableDropColumnDefaultClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlAlterTableDropColumnDefaultClause AlterTableDropColumnDefaultClause(SqlAlterDropColumnDefaultClause dropDefault = null)
        {
            // A null argument is replaced by a fresh DROP DEFAULT clause built without comments.
            return CreateAlterTableDropColumnDefaultClause(
              dropDefault ?? AlterDropColumnDefaultClause());
        }
        
        /// <summary>
        /// Create an SqlAlterTableDropColumnDefaultClause from non-default values.
        /// </summary>
        /// <param name="dropDefault">Corresponds to the <see cref="SqlAlterTableDropColumnDefaultClause.DropDefault"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlAlterTableDropColumnDefaultClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlAlterTableDropColumnDefaultClause CreateAlterTableDropColumnDefaultClause(SqlAlterDropColumnDefaultClause dropDefault)
        {
            return new SqlAlterTableDropColumnDefaultClause(dropDefault);
        }

        /// <summary>
        /// Create an SqlDropColumnNotNullClause instance.
        /// </summary>
        /// <param name="comments">Any comments.</param>
        /// <returns>A new instance of the <see cref="SqlDropColumnNotNullClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlDropColumnNotNullClause DropColumnNotNullClause(Comments comments = default)
        {
            // Emits DROP NOT NULL. The comments are attached to all three keywords.
            return CreateDropColumnNotNullClause(
              Keyword(AST.Keyword.Drop, comments),
              Keyword(AST.Keyword.Not, comments),
              Keyword(AST.Keyword.Null, comments));
        }
        
        /// <summary>
        /// Create an SqlDropColumnNotNullClause from non-default values.
        /// </summary>
        /// <param name="drop">Corresponds to the <see cref="SqlDropColumnNotNullClause.Drop"/> value.</param>
        /// <param name="not">Corresponds to the <see cref="SqlDropColumnNotNullClause.Not"/> value.</param>
        /// <param name="null">Corresponds to the <see cref="SqlDropColumnNotNullClause.Null"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlDropColumnNotNullClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlDropColumnNotNullClause CreateDropColumnNotNullClause(SqlKeyword drop, SqlKeyword @not, SqlKeyword @null)
        {
            return new SqlDropColumnNotNullClause(drop, @not, @null);
        }

        /// <summary>
        /// Create an SqlDropColumnScopeClause instance.
        /// </summary>
        /// <param name="dropBehavior">Corresponds to the <see cref="SqlDropColumnScopeClause.DropBehavior"/> value.</param>
        /// <param name="comments">Any comments.</param>
        /// <returns>A new instance of the <see cref="SqlDropColumnScopeClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlDropColumnScopeClause DropColumnScopeClause(SqlDropBehavior dropBehavior, Comments comments = default)
        {
            // DROP and SCOPE are fixed. The drop behavior is required here, unlike the optional
            // drop behavior in the definition forms.
            return CreateDropColumnScopeClause(
              Keyword(AST.Keyword.Drop, comments),
              Keyword(AST.Keyword.Scope, comments),
              dropBehavior);
        }
        
        /// <summary>
        /// Create an SqlDropColumnScopeClause from non-default values.
        /// </summary>
        /// <param name="drop">Corresponds to the <see cref="SqlDropColumnScopeClause.Drop"/> value.</param>
        /// <param name="scope">Corresponds to the <see cref="SqlDropColumnScopeClause.Scope"/> value.</param>
        /// <param name="dropBehavior">Corresponds to the <see cref="SqlDropColumnScopeClause.DropBehavior"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlDropColumnScopeClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlDropColumnScopeClause CreateDropColumnScopeClause(SqlKeyword drop, SqlKeyword scope, SqlDropBehavior dropBehavior)
        {
            return new SqlDropColumnScopeClause(drop, scope, dropBehavior);
        }

        /// <summary>
        /// Create an SqlDropGenerationExpressionClause instance.
        /// </summary>
        /// <param name="comments">Any comments.</param>
        /// <returns>A new instance of the <see cref="SqlDropGenerationExpressionClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlDropGenerationExpressionClause DropGenerationExpressionClause(Comments comments = default)
        {
            // Emits DROP EXPRESSION. The comments are attached to both keywords.
            return CreateDropGenerationExpressionClause(
              Keyword(AST.Keyword.Drop, comments),
              Keyword(AST.Keyword.Expression, comments));
        }
        
        /// <summary>
        /// Create an SqlDropGenerationExpressionClause from non-default values.
        /// </summary>
        /// <param name="drop">Corresponds to the <see cref="SqlDropGenerationExpressionClause.Drop"/> value.</param>
        /// <param name="expression">Corresponds to the <see cref="SqlDropGenerationExpressionClause.Expression"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlDropGenerationExpressionClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlDropGenerationExpressionClause CreateDropGenerationExpressionClause(SqlKeyword drop, SqlKeyword expression)
        {
            return new SqlDropGenerationExpressionClause(drop, expression);
        }

        /// <summary>
        /// Create an SqlDropIdentityPropertyClause instance.
        /// </summary>
        /// <param name="comments">Any comments.</param>
        /// <returns>A new instance of the <see cref="SqlDropIdentityPropertyClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlDropIdentityPropertyClause DropIdentityPropertyClause(Comments comments = default)
        {
            // Emits DROP IDENTITY. The comments are attached to both keywords.
            return CreateDropIdentityPropertyClause(
              Keyword(AST.Keyword.Drop, comments),
              Keyword(AST.Keyword.Identity, comments));
        }
        
        /// <summary>
        /// Create an SqlDropIdentityPropertyClause from non-default values.
        /// </summary>
        /// <param name="drop">Corresponds to the <see cref="SqlDropIdentityPropertyClause.Drop"/> value.</param>
        /// <param name="identity">Corresponds to the <see cref="SqlDropIdentityPropertyClause.Identity"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlDropIdentityPropertyClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlDropIdentityPropertyClause CreateDropIdentityPropertyClause(SqlKeyword drop, SqlKeyword identity)
        {
            return new SqlDropIdentityPropertyClause(drop, identity);
        }

        /// <summary>
        /// Create an SqlSetColumnDefaultClause instance.
        /// </summary>
        /// <param name="defaultClause">Corresponds to the <see cref="SqlSetColumnDefaultClause.DefaultClause"/> value.</param>
        /// <param name="comments">Any comments.</param>
        /// <returns>A new instance of the <see cref="SqlSetColumnDefaultClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlSetColumnDefaultClause SetColumnDefaultClause(SqlDefaultClause defaultClause = null, Comments comments = default)
        {
            // SET is always emitted. A null defaultClause is replaced by DefaultClause() called
            // with no arguments, so the given comments reach only SET.
            return CreateSetColumnDefaultClause(
              Keyword(AST.Keyword.Set, comments),
              defaultClause ?? DefaultClause());
        }
        
        /// <summary>
        /// Create an SqlSetColumnDefaultClause from non-default values.
        /// </summary>
        /// <param name="set">Corresponds to the <see cref="SqlSetColumnDefaultClause.Set"/> value.</param>
        /// <param name="defaultClause">Corresponds to the <see cref="SqlSetColumnDefaultClause.DefaultClause"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlSetColumnDefaultClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlSetColumnDefaultClause CreateSetColumnDefaultClause(SqlKeyword set, SqlDefaultClause defaultClause)
        {
            return new SqlSetColumnDefaultClause(set, defaultClause);
        }

        /// <summary>
        /// Create an SqlSetColumnNotNullClause instance.
        /// </summary>
        /// <param name="comments">Any comments.</param>
        /// <returns>A new instance of the <see cref="SqlSetColumnNotNullClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlSetColumnNotNullClause SetColumnNotNullClause(Comments comments = default)
        {
            // Emits SET NOT NULL. The comments are attached to all three keywords.
            return CreateSetColumnNotNullClause(
              Keyword(AST.Keyword.Set, comments),
              Keyword(AST.Keyword.Not, comments),
              Keyword(AST.Keyword.Null, comments));
        }
        
        /// <summary>
        /// Create an SqlSetColumnNotNullClause from non-default values.
        /// </summary>
        /// <param name="set">Corresponds to the <see cref="SqlSetColumnNotNullClause.Set"/> value.</param>
        /// <param name="not">Corresponds to the <see cref="SqlSetColumnNotNullClause.Not"/> value.</param>
        /// <param name="null">Corresponds to the <see cref="SqlSetColumnNotNullClause.Null"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlSetColumnNotNullClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlSetColumnNotNullClause CreateSetColumnNotNullClause(SqlKeyword set, SqlKeyword @not, SqlKeyword @null)
        {
            return new SqlSetColumnNotNullClause(set, @not, @null);
        }

        /// <summary>
        /// Create an SqlTableSetColumnDefaultClause instance.
        /// </summary>
        /// <param name="defaultClause">Corresponds to the <see cref="SqlTableSetColumnDefaultClause.DefaultClause"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlTableSetColumnDefaultClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlTableSetColumnDefaultClause TableSetColumnDefaultClause(SqlSetColumnDefaultClause defaultClause = null)
        {
            // A null argument is replaced by SetColumnDefaultClause() with no arguments, which in
            // turn builds a default DefaultClause. No comments are attached along that path.
            return CreateTableSetColumnDefaultClause(
              defaultClause ?? SetColumnDefaultClause());
        }
        
        /// <summary>
        /// Create an SqlTableSetColumnDefaultClause from non-default values.
        /// </summary>
        /// <param name="defaultClause">Corresponds to the <see cref="SqlTableSetColumnDefaultClause.DefaultClause"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlTableSetColumnDefaultClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlTableSetColumnDefaultClause CreateTableSetColumnDefaultClause(SqlSetColumnDefaultClause defaultClause)
        {
            return new SqlTableSetColumnDefaultClause(defaultClause);
        }

        /// <summary>
        /// Create an SqlDropColumnDefinition instance.
        /// </summary>
        /// <param name="column">Corresponds to the <see cref="SqlDropColumnDefinition.Column"/> value.</param>
        /// <param name="ifExists">Corresponds to the <see cref="SqlDropColumnDefinition.IfExists"/> value.</param>
        /// <param name="columnName">Corresponds to the <see cref="SqlDropColumnDefinition.ColumnName"/> value.</param>
        /// <param name="dropBehavior">Corresponds to the <see cref="SqlDropColumnDefinition.DropBehavior"/> value.</param>
        /// <param name="comments">Any comments.</param>
        /// <returns>A new instance of the <see cref="SqlDropColumnDefinition"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlDropColumnDefinition DropColumnDefinition(bool? column = null, SqlIfNotExists ifExists = null, Sequence<SqlName, SqlComma> columnName = null, SqlDropBehavior dropBehavior = null, Comments comments = default)
        {
            // A null column argument falls back to dropColumnDefinitionColumnDefaultValue. With
            // that flag false, the COLUMN keyword is left out. A null name list becomes an empty
            // sequence, and a null ifExists or dropBehavior becomes an empty Option. So a call
            // with no arguments takes the all-absent path in CreateDropColumnDefinition.
            return CreateDropColumnDefinition(
              (column == null ? dropColumnDefinitionColumnDefaultValue : column .Value) ? Keyword(AST.Keyword.Column, comments) : Option<SqlKeyword>.Empty,
              Option.New(ifExists),
              columnName == null ? Sequence<SqlName, SqlComma>.Empty : columnName,
              Option.New(dropBehavior));
        }
        
        /// <summary>
        /// Create an SqlDropColumnDefinition from non-default values.
        /// </summary>
        /// <param name="column">Corresponds to the <see cref="SqlDropColumnDefinition.Column"/> value.</param>
        /// <param name="ifExists">Corresponds to the <see cref="SqlDropColumnDefinition.IfExists"/> value.</param>
        /// <param name="columnName">Corresponds to the <see cref="SqlDropColumnDefinition.ColumnName"/> value.</param>
        /// <param name="dropBehavior">Corresponds to the <see cref="SqlDropColumnDefinition.DropBehavior"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlDropColumnDefinition"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlDropColumnDefinition CreateDropColumnDefinition(Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> columnName, Option<SqlDropBehavior> dropBehavior)
        {
            // This branch is taken only when every part is absent: no COLUMN keyword, no IF
            // EXISTS, no names and no drop behavior. The node then has no tokens of its own and
            // gets a default LocationInfo by reference, like the empty case of
            // AlterIdentityColumnSpecification2.
            if (!column.HasValue && !ifExists.HasValue && columnName.IsEmpty && columnName.IsEmpty && !dropBehavior.HasValue)
            {
                LocationInfo locationInfo = default;
                return new SqlDropColumnDefinition(column, ifExists, columnName, dropBehavior, ref locationInfo);
            }

            return new SqlDropColumnDefinition(column, ifExists, columnName, dropBehavior);
        }

        /// <summary>
        /// Create an SqlDropSystemVersioningClause instance.
        /// </summary>
        /// <param name="dropBehavior">Corresponds to the <see cref="SqlDropSystemVersioningClause.DropBehavior"/> value.</param>
        /// <param name="comments">Any comments.</param>
        /// <returns>A new instance of the <see cref="SqlDropSystemVersioningClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlDropSystemVersioningClause DropSystemVersioningClause(SqlDropBehavior dropBehavior, Comments comments = default)
        {
            // Only SYSTEM and VERSIONING are emitted here, and the drop behavior is required.
            return CreateDropSystemVersioningClause(
              Keyword(AST.Keyword.System, comments),
              Keyword(AST.Keyword.Versioning, comments),
              dropBehavior);
        }
        
        /// <summary>
        /// Create an SqlDropSystemVersioningClause from non-default values.
        /// </summary>
        /// <param name="system">Corresponds to the <see cref="SqlDropSystemVersioningClause.System"/> value.</param>
        /// <param name="versioning">Corresponds to the <see cref="SqlDropSystemVersioningClause.Versioning"/> value.</param>
        /// <param name="dropBehavior">Corresponds to the <see cref="SqlDropSystemVersioningClause.DropBehavior"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlDropSystemVersioningClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlDropSystemVersioningClause CreateDropSystemVersioningClause(SqlKeyword system, SqlKeyword versioning, SqlDropBehavior dropBehavior)
        {
            return new SqlDropSystemVersioningClause(system, versioning, dropBehavior);
        }

        /// <summary>
        /// Create an SqlDropTableConstraintDefinition instance.
        /// </summary>
        /// <param name="constraintName">Corresponds to the <see cref="SqlDropTableConstraintDefinition.ConstraintName"/> value.</param>
        /// <param name="dropBehavior">Corresponds to the <see cref="SqlDropTableConstraintDefinition.DropBehavior"/> value.</param>
        /// <param name="comments">Any comments.</param>
        /// <returns>A new instance of the <see cref="SqlDropTableConstraintDefinition"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlDropTableConstraintDefinition DropTableConstraintDefinition(Sequence<SqlName, SqlComma> constraintName = null, SqlDropBehavior dropBehavior = null, Comments comments = default)
        {
            // CONSTRAINT is always emitted. A null name list becomes an empty sequence, and a null
            // dropBehavior becomes an empty Option.
            return CreateDropTableConstraintDefinition(
              Keyword(AST.Keyword.Constraint, comments),
              constraintName == null ? Sequence<SqlName, SqlComma>.Empty : constraintName,
              Option.New(dropBehavior));
        }
        
        /// <summary>
        /// Create an SqlDropTableConstraintDefinition from non-default values.
        /// </summary>
        /// <param name="constraint">Corresponds to the <see cref="SqlDropTableConstraintDefinition.Constraint"/> value.</param>
        /// <param name="constraintName">Corresponds to the <see cref="SqlDropTableConstraintDefinition.ConstraintName"/> value.</param>
        /// <param name="dropBehavior">Corresponds to the <see cref="SqlDropTableConstraintDefinition.DropBehavior"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlDropTableConstraintDefinition"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlDropTableConstraintDefinition CreateDropTableConstraintDefinition(SqlKeyword constraint, Sequence<SqlName, SqlComma> constraintName, Option<SqlDropBehavior> dropBehavior)
        {
            return new SqlDropTableConstraintDefinition(constraint, constraintName, dropBehavior);
        }

        /// <summary>
        /// Create an SqlDropTablePeriodDefinition instance.
        /// </summary>
        /// <param name="periodSpecification">Corresponds to the <see cref="SqlDropTablePeriodDefinition.PeriodSpecification"/> value.</param>
        /// <param name="dropBehavior">Corresponds to the <see cref="SqlDropTablePeriodDefinition.DropBehavior"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlDropTablePeriodDefinition"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlDropTablePeriodDefinition DropTablePeriodDefinition(SqlPeriodSpecification periodSpecification, SqlDropBehavior dropBehavior = null)
        {
            // The period specification is required. A missing drop behavior becomes an empty
            // Option.
            return CreateDropTablePeriodDefinition(
              periodSpecification, 
              Option.New(dropBehavior));
        }
        
        /// <summary>
        /// Create an SqlDropTablePeriodDefinition from non-default values.
        /// </summary>
        /// <param name="periodSpecification">Corresponds to the <see cref="SqlDropTablePeriodDefinition.PeriodSpecification"/> value.</param>
        /// <param name="dropBehavior">Corresponds to the <see cref="SqlDropTablePeriodDefinition.DropBehavior"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlDropTablePeriodDefinition"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlDropTablePeriodDefinition CreateDropTablePeriodDefinition(SqlPeriodSpecification periodSpecification, Option<SqlDropBehavior> dropBehavior)
        {
            return new SqlDropTablePeriodDefinition(periodSpecification, dropBehavior);
        }

        /// <summary>
        /// Create an SqlAddSystemTimePeriodColumnList instance.
        /// </summary>
        /// <param name="columnDefinition">Corresponds to the <see cref="SqlAddSystemTimePeriodColumnList.ColumnDefinition"/> value.</param>
        /// <param name="column">Corresponds to the <see cref="SqlAddSystemTimePeriodColumnList.Column"/> value.</param>
        /// <param name="comments">Any comments.</param>
        /// <returns>A new instance of the <see cref="SqlAddSystemTimePeriodColumnList"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlAddSystemTimePeriodColumnList AddSystemTimePeriodColumnList(SqlColumnDefinition columnDefinition, bool? column = null, Comments comments = default)
        {
            // ADD is always emitted. COLUMN appears only when column is true, or when column is
            // null and addSystemTimePeriodColumnListColumnDefaultValue is true.
            return CreateAddSystemTimePeriodColumnList(
              Keyword(AST.Keyword.Add, comments),
              (column == null ? addSystemTimePeriodColumnListColumnDefaultValue : column .Value) ? Keyword(AST.Keyword.Column, comments) : Option<SqlKeyword>.Empty,
              columnDefinition);
        }
        
        /// <summary>
        /// Create an SqlAddSystemTimePeriodColumnList from non-default values.
        /// </summary>
        /// <param name="add">Corresponds to the <see cref="SqlAddSystemTimePeriodColumnList.Add"/> value.</param>
        /// <param name="column">Corresponds to the <see cref="SqlAddSystemTimePeriodColumnList.Column"/> value.</param>
        /// <param name="columnDefinition">Corresponds to the <see cref="SqlAddSystemTimePeriodColumnList.ColumnDefinition"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlAddSystemTimePeriodColumnList"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlAddSystemTimePeriodColumnList CreateAddSystemTimePeriodColumnList(SqlKeyword add, Option<SqlKeyword> column, SqlColumnDefinition columnDefinition)
        {
            return new SqlAddSystemTimePeriodColumnList(add, column, columnDefinition);
        }

        /// <summary>
        /// Create an SqlAddSystemVersioningClause instance.
        /// </summary>
        /// <param name="comments">Any comments.</param>
        /// <returns>A new instance of the <see cref="SqlAddSystemVersioningClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        public SqlAddSystemVersioningClause AddSystemVersioningClause(Comments comments = default)
        {
            // Emits ADD SYSTEM VERSIONING. The comments are attached to all three keywords.
            return CreateAddSystemVersioningClause(
              Keyword(AST.Keyword.Add, comments),
              Keyword(AST.Keyword.System, comments),
              Keyword(AST.Keyword.Versioning, comments));
        }
        
        /// <summary>
        /// Create an SqlAddSystemVersioningClause from non-default values.
        /// </summary>
        /// <param name="add">Corresponds to the <see cref="SqlAddSystemVersioningClause.Add"/> value.</param>
        /// <param name="system">Corresponds to the <see cref="SqlAddSystemVersioningClause.System"/> value.</param>
        /// <param name="versioning">Corresponds to the <see cref="SqlAddSystemVersioningClause.Versioning"/> value.</param>
        /// <returns>A new instance of the <see cref="SqlAddSystemVersioningClause"/> class.</returns>
        [ExcludeFromCodeCoverage]
        internal SqlAddSystemVersioningClause CreateAddSystemVersioningClause(SqlKeyword add, SqlKeyword system, SqlKeyword versioning)
        {
            return new SqlAddSystemVersioningClause(add, system, versioning);
        }
    }
}

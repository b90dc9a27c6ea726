/*
 * Builds PostgreSQL syntax tree nodes through paired factory methods. Each public method takes the
 * parts that vary and makes the fixed tokens itself: keywords and punctuators come from
 * SqlEmit.Instance, or from Instance for PostgreSQL-only keywords such as AGGREGATE. Optional
 * child nodes are wrapped with Option.New, and a null sequence becomes its Empty value. The
 * matching internal Create method then hands every finished part, unchanged and in the same order,
 * to the node constructor. The boolean fields below supply the fallback for any nullable bool flag
 * a caller leaves out, which decides whether an optional keyword or punctuator is emitted.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast;

public partial class PgEmit : Zenletia.Common.AST.Emit
{
    #region default values

    /// <summary>
    /// Each DefaultValue field is the fallback for one nullable bool flag. A factory reads it only
    /// when the caller passes no value for that flag. Every field starts false, so an omitted flag
    /// leaves its token out unless the field is changed first. This field backs the column flag of
    /// AddTableElement.
    /// </summary>
    private bool addTableElementColumnDefaultValue = false;
    /// <summary>
    /// The left and right parenthesis fallbacks for AddTableElement are separate fields and are
    /// read separately. Nothing here forces them to agree, so one can be true while the other is
    /// false.
    /// </summary>
    private bool addTableElementLparDefaultValue = false;
    private bool addTableElementRparDefaultValue = false;
    /// <summary>
    /// Fallbacks for the optional SET and DATA keywords in AlterColumnDataTypeClause. Each is read
    /// on its own, so with both false the clause starts directly with TYPE.
    /// </summary>
    private bool alterColumnDataTypeClauseSetDefaultValue = false;
    private bool alterColumnDataTypeClauseDataDefaultValue = false;
    /// <summary>
    /// Fallback for the trailing comma flag of AlterTableActionElement. While it is false, an
    /// element built without a comma argument has an empty comma option.
    /// </summary>
    private bool alterTableActionElementCommaDefaultValue = false;
    /// <summary>
    /// The remaining fields follow the same naming: node name, then the optional token, then
    /// DefaultValue. Each one starts false.
    /// </summary>
    private bool alterTableForceRowLevelNoDefaultValue = false;
    private bool alterTableInheritTableNoDefaultValue = false;
    private bool alterTableStatementOnlyDefaultValue = false;
    private bool alterTableStatementPointerDefaultValue = false;
    private bool dependsOnExtensionNoDefaultValue = false;
    private bool alterViewAlterColumnColumnDefaultValue = false;
    private bool commentOnConstraintDomainDefaultValue = false;
    private bool commentOnForeignWrapperDefaultValue = false;
    private bool commentOnLanguageProceduralDefaultValue = false;
    private bool copyWithDelimiterAasDefaultValue = false;
    private bool copyWithEscapeAasDefaultValue = false;
    private bool copyWithNullAasDefaultValue = false;
    private bool copyWithQuoteAasDefaultValue = false;
    private bool copyDelimitersOptionUsingDefaultValue = false;
    private bool copyWithClauseOptionWithDefaultValue = false;
    private bool copyStatementBinaryDefaultValue = false;
    private bool aggregateExpressionOptionEqualDefaultValue = false;
    private bool aggregateFinalFuncModifyOptionEqualDefaultValue = false;
    private bool aggregateNameOptionEqualDefaultValue = false;
    private bool aggregateOptionEqualDefaultValue = false;
    private bool aggregateParallelOptionEqualDefaultValue = false;
    private bool aggregateTypeOptionEqualDefaultValue = false;
    private bool encodingAttributeEqualDefaultValue = false;
    private bool ownerAttributeEqualDefaultValue = false;
    private bool leakproofClauseNotDefaultValue = false;
    private bool createIndexConcurrentlyDefaultValue = false;
    private bool createIndexOnlyDefaultValue = false;
    private bool nullsDistinctOptionNotDefaultValue = false;
    private bool tableIndexDefinitionLparDefaultValue = false;
    private bool tableIndexDefinitionRparDefaultValue = false;
    private bool columnConstraintDeferrableNotDefaultValue = false;
    private bool asSubqueryTableContentAasDefaultValue = false;
    private bool uniqueConstraintDefinitionLparDefaultValue = false;
    private bool uniqueConstraintDefinitionRparDefaultValue = false;
    private bool cursorDeclareDeclareDefaultValue = false;
    private bool cursorDeclareForDefaultValue = false;
    private bool cursorDeclareIsDefaultValue = false;
    private bool allPrivilegesPrivilegesDefaultValue = false;
    private bool deallocatePreparedPrepareDefaultValue = false;
    private bool deallocatePreparedAllDefaultValue = false;
    private bool prepareStatementFromDefaultValue = false;
    private bool prepareStatementAasDefaultValue = false;
    private bool isDistinctFromNotDefaultValue = false;
    private bool tableOrQueryFactorOnlyDefaultValue = false;
    private bool tableOrQueryFactorMultiplyDefaultValue = false;
    private bool lockTableTableDefaultValue = false;
    private bool lockTableOnlyDefaultValue = false;
    private bool lockTableNowaitDefaultValue = false;
    private bool commonTableExpressionRecursiveDefaultValue = false;
    private bool commonTableExpressionAasDefaultValue = false;
    private bool createDatabaseWithDefaultValue = false;
    private bool dropIndexConcurrentlyDefaultValue = false;
    private bool forLockingClauseOfDefaultValue = false;
    private bool forRangeBodyReverseDefaultValue = false;
    private bool insertIntoBodyIntoDefaultValue = false;
    private bool localVariableDeclareConstantDefaultValue = false;
    private bool materializedStatementNotDefaultValue = false;
    private bool onlyTableClauseOnlyDefaultValue = false;
    private bool onlyTableClauseMultiplyDefaultValue = false;
    private bool refreshMaterializedViewConcurrentlyDefaultValue = false;
    private bool returnsDataTypeSetOfDefaultValue = false;
    private bool rowsFromStatementLateralDefaultValue = false;
    private bool statSemicolonDefaultValue = false;
    private bool betweenPredicatePart2SymmetricDefaultValue = false;
    private bool likePredicateNotDefaultValue = false;
    private bool predicateNotDefaultValue = false;
    private bool compoundStatAtomicDefaultValue = false;
    private bool externalSecurityClauseExternalDefaultValue = false;
    private bool returnExecuteCommandUsingDefaultValue = false;
    private bool inRoleRoleOptionInDefaultValue = false;
    private bool passwordRoleOptionEncryptedDefaultValue = false;
    private bool withRoleOptionWithDefaultValue = false;
    private bool intoClauseTableDefaultValue = false;
    private bool nameWithAsteriskMultiplyDefaultValue = false;
    private bool truncateTableStatementTableDefaultValue = false;
    private bool truncateTableStatementOnlyDefaultValue = false;
    private bool truncateTableStatementLparDefaultValue = false;
    private bool truncateTableStatementRparDefaultValue = false;
    private bool geometryTypePublicDefaultValue = false;
    private bool geometryTypeDotDefaultValue = false;
    private bool updateTargetNameMultiplyDefaultValue = false;
    private bool updateTargetOnlyOnlyDefaultValue = false;

    #endregion

    /// <summary>
    /// The same comments value is attached to all four tokens this method creates (ALTER,
    /// AGGREGATE, and both parentheses). The parentheses are always emitted, so the signature is
    /// always parenthesised even when it is empty. ALTER comes from the shared SQL emitter, while
    /// AGGREGATE uses this class's own keyword set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterAggregate AlterAggregate(
        Miberia.AnsiSql.AST.SqlName name,
        PgAggregateSignature aggregateSignature,
        Miberia.AnsiSql.AST.ISqlAlterStatementAction alterStatementAction,
        Zenletia.Common.AST.Comments comments = default)
    {
        // Only the tokens are made here. name, aggregateSignature and alterStatementAction go
        // through untouched, so callers must build them beforehand.
        return CreateAlterAggregate(
            alter: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
            aggregate: Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Aggregate, comments),
            name: name,
            lpar: Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
            aggregateSignature: aggregateSignature,
            rpar: Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
            alterStatementAction: alterStatementAction
        );
    }


    /// <summary>
    /// Applies no defaults and does no wrapping or null replacement. Callers must pass tokens that
    /// are already built. The public overload above is the usual way in, because it makes the
    /// keywords and parentheses for the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterAggregate CreateAlterAggregate(
        Miberia.AnsiSql.AST.SqlKeyword alter,
        PgKeyword aggregate,
        Miberia.AnsiSql.AST.SqlName name,
        Miberia.AnsiSql.AST.SqlPunctuator lpar,
        PgAggregateSignature aggregateSignature,
        Miberia.AnsiSql.AST.SqlPunctuator rpar,
        Miberia.AnsiSql.AST.ISqlAlterStatementAction alterStatementAction)
    {
        return new PgAlterAggregate(
            alter: alter,
            aggregate: aggregate,
            name: name,
            lpar: lpar,
            aggregateSignature: aggregateSignature,
            rpar: rpar,
            alterStatementAction: alterStatementAction
        );
    }


    /// <summary>
    /// ALTER, MATERIALIZED and VIEW are always emitted, and the comments value is attached to each
    /// of them. ifExists is handed to Option.New as given. A null action sequence is swapped for
    /// the Empty sequence, so the node never holds a null list. For example, passing only a name
    /// gives the three keywords, that name, and an empty action sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterMaterializedView AlterMaterializedView(
        Miberia.AnsiSql.AST.SqlName name,
        Miberia.AnsiSql.AST.SqlIfNotExists ifExists = default,
        Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlAlterStatementAction> alterStatementAction = null,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateAlterMaterializedView(
            alter: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
            materialized: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Materialized, comments),
            view: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments),
            ifExists: Zenletia.Common.AST.Option.New(ifExists),
            name: name,
            alterStatementAction: alterStatementAction == null ? Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlAlterStatementAction>.Empty : alterStatementAction
        );
    }


    /// <summary>
    /// Takes the ifExists part already wrapped as an Option and the action sequence already
    /// non-null. Use this when the caller controls both.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterMaterializedView CreateAlterMaterializedView(
        Miberia.AnsiSql.AST.SqlKeyword alter,
        Miberia.AnsiSql.AST.SqlKeyword materialized,
        Miberia.AnsiSql.AST.SqlKeyword view,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists,
        Miberia.AnsiSql.AST.SqlName name,
        Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlAlterStatementAction> alterStatementAction)
    {
        return new PgAlterMaterializedView(
            alter: alter,
            materialized: materialized,
            view: view,
            ifExists: ifExists,
            name: name,
            alterStatementAction: alterStatementAction
        );
    }


    /// <summary>
    /// Six keywords are always created here: ALTER, MATERIALIZED, VIEW, ALL, IN and TABLESPACE,
    /// each carrying the same comments. The caller cannot leave any of them out. ifExists and owned
    /// are both wrapped with Option.New, and a null action sequence becomes Empty, as in
    /// AlterMaterializedView.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterViewTablespaceStatement AlterViewTablespaceStatement(
        Miberia.AnsiSql.AST.SqlName name,
        Miberia.AnsiSql.AST.SqlIfNotExists ifExists = default,
        PgOwnedByName owned = null,
        Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlAlterStatementAction> alterStatementAction = null,
        Zenletia.Common.AST.Comments comments = default)
    {
        // The @in argument uses a verbatim identifier because in is a C# keyword. It is still an
        // ordinary keyword token for the node.
        return CreateAlterViewTablespaceStatement(
            alter: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
            materialized: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Materialized, comments),
            view: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments),
            all: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments),
            @in: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments),
            tablespace: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Tablespace, comments),
            ifExists: Zenletia.Common.AST.Option.New(ifExists),
            name: name,
            owned: Zenletia.Common.AST.Option.New(owned),
            alterStatementAction: alterStatementAction == null ? Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlAlterStatementAction>.Empty : alterStatementAction
        );
    }


    /// <summary>
    /// The parameter order mirrors the constructor: the six keyword tokens, then ifExists, name,
    /// owned and the actions. The named arguments keep the mapping correct if that order changes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterViewTablespaceStatement CreateAlterViewTablespaceStatement(
        Miberia.AnsiSql.AST.SqlKeyword alter,
        Miberia.AnsiSql.AST.SqlKeyword materialized,
        Miberia.AnsiSql.AST.SqlKeyword view,
        Miberia.AnsiSql.AST.SqlKeyword all,
        Miberia.AnsiSql.AST.SqlKeyword @in,
        Miberia.AnsiSql.AST.SqlKeyword tablespace,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists,
        Miberia.AnsiSql.AST.SqlName name,
        Zenletia.Common.AST.Option<PgOwnedByName> owned,
        Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlAlterStatementAction> alterStatementAction)
    {
        return new PgAlterViewTablespaceStatement(
            alter: alter,
            materialized: materialized,
            view: view,
            all: all,
            @in: @in,
            tablespace: tablespace,
            ifExists: ifExists,
            name: name,
            owned: owned,
            alterStatementAction: alterStatementAction
        );
    }


    /// <summary>
    /// Creates only the ALTER keyword. The rest of the statement head comes from routineDesignator,
    /// which the caller supplies. A null parameterList is replaced by the result of
    /// SqlEmit.Instance.ParameterList() called with no arguments, and null options become the Empty
    /// sequence, so neither reaches the node as null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterRoutineStatement AlterRoutineStatement(
        Miberia.AnsiSql.AST.SqlRoutineDesignator routineDesignator,
        Miberia.AnsiSql.AST.SqlParameterList parameterList = null,
        Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> options = null,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateAlterRoutineStatement(
            alter: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
            routineDesignator: routineDesignator,
            parameterList: parameterList == null ? Miberia.AnsiSql.AST.SqlEmit.Instance.ParameterList() : parameterList,
            options: options == null ? Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic>.Empty : options
        );
    }


    /// <summary>
    /// Expects a non-null parameter list and options sequence. The public overload is where null is
    /// turned into those values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterRoutineStatement CreateAlterRoutineStatement(
        Miberia.AnsiSql.AST.SqlKeyword alter,
        Miberia.AnsiSql.AST.SqlRoutineDesignator routineDesignator,
        Miberia.AnsiSql.AST.SqlParameterList parameterList,
        Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> options)
    {
        return new PgAlterRoutineStatement(
            alter: alter,
            routineDesignator: routineDesignator,
            parameterList: parameterList,
            options: options
        );
    }


    /// <summary>
    /// ALTER and SCHEMA are always emitted with the given comments. schemaName and the single
    /// action are required and pass through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterSchemaStatement AlterSchemaStatement(
        Miberia.AnsiSql.AST.SqlName schemaName,
        Miberia.AnsiSql.AST.ISqlAlterStatementAction action,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateAlterSchemaStatement(
            alter: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
            schema: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Schema, comments),
            schemaName: schemaName,
            action: action
        );
    }


    [ExcludeFromCodeCoverage]
    internal PgAlterSchemaStatement CreateAlterSchemaStatement(
        Miberia.AnsiSql.AST.SqlKeyword alter,
        Miberia.AnsiSql.AST.SqlKeyword schema,
        Miberia.AnsiSql.AST.SqlName schemaName,
        Miberia.AnsiSql.AST.ISqlAlterStatementAction action)
    {
        return new PgAlterSchemaStatement(
            alter: alter,
            schema: schema,
            schemaName: schemaName,
            action: action
        );
    }


    /// <summary>
    /// Creates no tokens, so it takes no comments parameter. Only notValid is optional, and it is
    /// wrapped with Option.New before reaching the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAddColumnTableConstraint AddColumnTableConstraint(
        Miberia.AnsiSql.AST.SqlTableConstraintDefinition tableConstraint,
        PgNotValid notValid = default)
    {
        return CreateAddColumnTableConstraint(
            tableConstraint: tableConstraint,
            notValid: Zenletia.Common.AST.Option.New(notValid)
        );
    }


    /// <summary>
    /// notValid arrives already wrapped, so callers pass an Option and not a bare PgNotValid.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAddColumnTableConstraint CreateAddColumnTableConstraint(
        Miberia.AnsiSql.AST.SqlTableConstraintDefinition tableConstraint,
        Zenletia.Common.AST.Option<PgNotValid> notValid)
    {
        return new PgAddColumnTableConstraint(
            tableConstraint: tableConstraint,
            notValid: notValid
        );
    }


    /// <summary>
    /// Only the ADD keyword is created, and it carries the comments. constraintName is wrapped with
    /// Option.New, and a null characteristics sequence becomes Empty. constraintValue and
    /// usingIndex are required. Note that the optional constraintName is placed before
    /// constraintValue in the node even though it comes later in this parameter list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAddTableConstraintUsingIndex AddTableConstraintUsingIndex(
        Miberia.AnsiSql.AST.SqlUniqueSpecification constraintValue,
        PgUsingIndex usingIndex,
        Miberia.AnsiSql.AST.SqlConstraintNameDefinition constraintName = default,
        Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> characteristics = null,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateAddTableConstraintUsingIndex(
            add: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments),
            constraintName: Zenletia.Common.AST.Option.New(constraintName),
            constraintValue: constraintValue,
            usingIndex: usingIndex,
            characteristics: characteristics == null ? Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlConstraintCharacteristics>.Empty : characteristics
        );
    }


    /// <summary>
    /// Builds the node in the emitted order: ADD, the optional name, the constraint value, the
    /// using-index part, then the characteristics.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAddTableConstraintUsingIndex CreateAddTableConstraintUsingIndex(
        Miberia.AnsiSql.AST.SqlKeyword add,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> constraintName,
        Miberia.AnsiSql.AST.SqlUniqueSpecification constraintValue,
        PgUsingIndex usingIndex,
        Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> characteristics)
    {
        return new PgAddTableConstraintUsingIndex(
            add: add,
            constraintName: constraintName,
            constraintValue: constraintValue,
            usingIndex: usingIndex,
            characteristics: characteristics
        );
    }


    /// <summary>
    /// Each flag resolves the same way. A null flag takes the matching DefaultValue field, and true
    /// or false is used as given. A true result puts the token in an Option, and a false result
    /// gives the Empty option. For example, column omitted reads addTableElementColumnDefaultValue,
    /// which is false, so no COLUMN keyword is emitted, while column: true emits it whatever the
    /// field holds. The lpar and rpar flags are resolved independently.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAddTableElement AddTableElement(
        System.Nullable<bool> column = default,
        Miberia.AnsiSql.AST.SqlIfNotExists ifExists = default,
        System.Nullable<bool> lpar = default,
        Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlAddColumnElement, Miberia.AnsiSql.AST.SqlComma> elements = null,
        System.Nullable<bool> rpar = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        // The ADD keyword is always created. The other tokens exist only when their flag resolves
        // to true, and every token that is created carries the same comments.
        return CreateAddTableElement(
            add: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments),
            column: ((!column.HasValue ? this.addTableElementColumnDefaultValue : column.Value) ? Zenletia.Common.AST.Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments)) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty),
            ifExists: Zenletia.Common.AST.Option.New(ifExists),
            lpar: ((!lpar.HasValue ? this.addTableElementLparDefaultValue : lpar.Value) ? Zenletia.Common.AST.Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments)) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty),
            elements: elements == null ? Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlAddColumnElement, Miberia.AnsiSql.AST.SqlComma>.Empty : elements,
            rpar: ((!rpar.HasValue ? this.addTableElementRparDefaultValue : rpar.Value) ? Zenletia.Common.AST.Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty)
        );
    }


    /// <summary>
    /// Receives each optional token as an Option already resolved by the flag logic above. No field
    /// is read here, so the DefaultValue settings have no effect through this path.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAddTableElement CreateAddTableElement(
        Miberia.AnsiSql.AST.SqlKeyword add,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> column,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar,
        Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlAddColumnElement, Miberia.AnsiSql.AST.SqlComma> elements,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar)
    {
        return new PgAddTableElement(
            add: add,
            column: column,
            ifExists: ifExists,
            lpar: lpar,
            elements: elements,
            rpar: rpar
        );
    }


    /// <summary>
    /// Creates the ADD keyword and attaches the comments to it. The generated clause is supplied
    /// whole by the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterColumnAddGenerated AlterColumnAddGenerated(
        Miberia.AnsiSql.AST.SqlGeneratedClause generated,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateAlterColumnAddGenerated(
            add: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments),
            generated: generated
        );
    }


    [ExcludeFromCodeCoverage]
    internal PgAlterColumnAddGenerated CreateAlterColumnAddGenerated(
        Miberia.AnsiSql.AST.SqlKeyword add,
        Miberia.AnsiSql.AST.SqlGeneratedClause generated)
    {
        return new PgAlterColumnAddGenerated(
            add: add,
            generated: generated
        );
    }


    [ExcludeFromCodeCoverage]
    public PgAlterColumnDataTypeClause AlterColumnDataTypeClause(
        Miberia.AnsiSql.AST.SqlDataType dataType,
        System.Nullable<bool> set = default,
        System.Nullable<bool> data = default,
        Miberia.AnsiSql.AST.SqlCollate collate = default,
        Miberia.AnsiSql.AST.SqlUsing @using = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        // The arguments follow the token order of the clause, so SET and DATA come before TYPE
        // even though dataType is the first parameter of the public method.
        return CreateAlterColumnDataTypeClause(
            set: ((!set.HasValue ? this.alterColumnDataTypeClauseSetDefaultValue : set.Value) ? Zenletia.Common.AST.Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments)) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty),
            data: ((!data.HasValue ? this.alterColumnDataTypeClauseDataDefaultValue : data.Value) ? Zenletia.Common.AST.Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Data, comments)) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty),
            type: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments),
            dataType: dataType,
            collate: Zenletia.Common.AST.Option.New(collate),
            @using: Zenletia.Common.AST.Option.New(@using)
        );
    }


    /// <summary>
    /// Takes set and data as Options already resolved, and TYPE as a built keyword, so the caller
    /// decides every token's presence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterColumnDataTypeClause CreateAlterColumnDataTypeClause(
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> set,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> data,
        Miberia.AnsiSql.AST.SqlKeyword type,
        Miberia.AnsiSql.AST.SqlDataType dataType,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlCollate> collate,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlUsing> @using)
    {
        return new PgAlterColumnDataTypeClause(
            set: set,
            data: data,
            type: type,
            dataType: dataType,
            collate: collate,
            @using: @using
        );
    }


    /// <summary>
    /// Creates only the SET keyword with the comments. The compression node supplies everything
    /// after SET.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterColumnSetCompression AlterColumnSetCompression(
        PgColumnCompression compression,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateAlterColumnSetCompression(
            set: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
            compression: compression
        );
    }


    [ExcludeFromCodeCoverage]
    internal PgAlterColumnSetCompression CreateAlterColumnSetCompression(
        Miberia.AnsiSql.AST.SqlKeyword set,
        PgColumnCompression compression)
    {
        return new PgAlterColumnSetCompression(
            set: set,
            compression: compression
        );
    }


    /// <summary>
    /// Creates no tokens, so it has no comments parameter. It wraps the given set/reset expression
    /// in a node that holds it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterColumnSetResetAttribute AlterColumnSetResetAttribute(
        PgSetResetExpression nodeValue)
    {
        return CreateAlterColumnSetResetAttribute(
            nodeValue: nodeValue
        );
    }


    /// <summary>
    /// Passes nodeValue straight to the constructor, just like the public overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterColumnSetResetAttribute CreateAlterColumnSetResetAttribute(
        PgSetResetExpression nodeValue)
    {
        return new PgAlterColumnSetResetAttribute(
            nodeValue: nodeValue
        );
    }


    /// <summary>
    /// Creates SET and STATISTICS with the same comments. The statistics value is the caller's
    /// expression, passed through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterColumnSetStatistics AlterColumnSetStatistics(
        Miberia.AnsiSql.AST.SqlExpr exprValue,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateAlterColumnSetStatistics(
            set: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
            statistics: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Statistics, comments),
            exprValue: exprValue
        );
    }


    [ExcludeFromCodeCoverage]
    internal PgAlterColumnSetStatistics CreateAlterColumnSetStatistics(
        Miberia.AnsiSql.AST.SqlKeyword set,
        Miberia.AnsiSql.AST.SqlKeyword statistics,
        Miberia.AnsiSql.AST.SqlExpr exprValue)
    {
        return new PgAlterColumnSetStatistics(
            set: set,
            statistics: statistics,
            exprValue: exprValue
        );
    }


    /// <summary>
    /// Creates only the SET keyword with the comments. The storage node carries the rest of the
    /// clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterColumnSetStorage AlterColumnSetStorage(
        PgColumnStorage storage,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateAlterColumnSetStorage(
            set: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
            storage: storage
        );
    }


    [ExcludeFromCodeCoverage]
    internal PgAlterColumnSetStorage CreateAlterColumnSetStorage(
        Miberia.AnsiSql.AST.SqlKeyword set,
        PgColumnStorage storage)
    {
        return new PgAlterColumnSetStorage(
            set: set,
            storage: storage
        );
    }


    [ExcludeFromCodeCoverage]
    public PgAlterTableAccessMethod AlterTableAccessMethod(
        PgCommentOnAccess access,
        PgWithClause @with = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateAlterTableAccessMethod(
            set: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
            access: access,
            @with: (@with == null) ? Instance.WithClause() : @with
        );
    }


    /// <summary>
    /// Expects a non-null with clause. The public overload is what substitutes one when the caller
    /// passes null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterTableAccessMethod CreateAlterTableAccessMethod(
        Miberia.AnsiSql.AST.SqlKeyword set,
        PgCommentOnAccess access,
        PgWithClause @with)
    {
        return new PgAlterTableAccessMethod(
            set: set,
            access: access,
            @with: @with
        );
    }


    /// <summary>
    /// The trailing comma follows the usual flag rule. When omitted it uses
    /// alterTableActionElementCommaDefaultValue, which starts false, so no comma is added. Passing
    /// comma: true puts a COMMA punctuator carrying the comments into the option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterTableActionElement AlterTableActionElement(
        Miberia.AnsiSql.AST.SqlAlterTableAction action,
        System.Nullable<bool> comma = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateAlterTableActionElement(
            action: action,
            comma: ((!comma.HasValue ? this.alterTableActionElementCommaDefaultValue : comma.Value) ? Zenletia.Common.AST.Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments)) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty)
        );
    }


    /// <summary>
    /// comma arrives already resolved as an Option, so no DefaultValue field is consulted on this
    /// path.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterTableActionElement CreateAlterTableActionElement(
        Miberia.AnsiSql.AST.SqlAlterTableAction action,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> comma)
    {
        return new PgAlterTableActionElement(
            action: action,
            comma: comma
        );
    }


    /// <summary>
    /// Creates ATTACH and PARTITION with the comments. partitionName is wrapped with Option.New,
    /// and value is required.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterTableAttachPartition AlterTableAttachPartition(
        PgForValuesOrDefault value,
        Miberia.AnsiSql.AST.SqlName partitionName = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateAlterTableAttachPartition(
            attach: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Attach, comments),
            partition: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
            partitionName: Zenletia.Common.AST.Option.New(partitionName),
            value: value
        );
    }


    /// <summary>
    /// The keyword tokens come first in the parameter list, matching their order in the node:
    /// ATTACH, PARTITION, the optional name, then the value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterTableAttachPartition CreateAlterTableAttachPartition(
        Miberia.AnsiSql.AST.SqlKeyword attach,
        Miberia.AnsiSql.AST.SqlKeyword partition,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> partitionName,
        PgForValuesOrDefault value)
    {
        return new PgAlterTableAttachPartition(
            attach: attach,
            partition: partition,
            partitionName: partitionName,
            value: value
        );
    }


    /// <summary>
    /// Creates CLUSTER and ON, both carrying the comments, and requires the index name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterTableClusterOnIndex AlterTableClusterOnIndex(
        Miberia.AnsiSql.AST.SqlName indexName,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateAlterTableClusterOnIndex(
            cluster: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cluster, comments),
            on: Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
            indexName: indexName
        );
    }


    /// <summary>
    /// Passes the two keyword tokens and the index name unchanged to the node constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterTableClusterOnIndex CreateAlterTableClusterOnIndex(
        Miberia.AnsiSql.AST.SqlKeyword cluster,
        Miberia.AnsiSql.AST.SqlKeyword on,
        Miberia.AnsiSql.AST.SqlName indexName)
    {
        return new PgAlterTableClusterOnIndex(
            cluster: cluster,
            on: on,
            indexName: indexName
        );
    }
}

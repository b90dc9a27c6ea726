/*
 * Builds Snowflake SQL syntax-tree nodes for streams, sequences, sequence options, clustering,
 * table alteration, time travel, column options and related clauses. Most nodes have a public
 * builder paired with an internal Create method. The public builder makes the fixed keyword and
 * punctuator tokens, using SqlEmit.Instance for shared ANSI keywords and SfEmit.Instance for
 * dialect keywords. It turns null arguments into Option or empty Sequence values and hands
 * everything to the Create method, which only calls the node constructor with the arguments in the
 * same order. A nullable bool flag chooses whether an optional token is emitted, and when the flag
 * is null the matching DefaultValue field of the class decides.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.SnowFlake.Sql.Ast;

public partial class SfEmit : Emit
{
	/// <summary>
	/// Takes both tokens ready-made, so the caller decides whether EXTERNAL is present by passing a
	/// filled or empty Option.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfCreateStreamSourceTable CreateCreateStreamSourceTable(Option<SqlKeyword> external, SqlKeyword table)
		=> new SfCreateStreamSourceTable(external, table);

    /// <summary>
    /// Creates the CREATE and SEQUENCE keywords itself and passes the same comments value to each
    /// token it creates, including WITH when emitted. Passing false for with leaves WITH out
    /// whatever createSequenceWithDefaultValue holds, and null defers to that field. A null options
    /// argument becomes an empty sequence rather than reaching the node as null. The start option
    /// is forwarded as the second constructor argument, ahead of the SEQUENCE keyword, matching the
    /// parameter order of CreateCreateSequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfCreateSequence CreateSequence(
        SqlName sequenceGeneratorName, 
        SqlStartOption? startOption = null, 
        SqlIfNotExists? ifNotExists = null, 
        bool? @with = null, 
        Sequence<ISqlCommonSequenceGeneratorOption>? options = null, 
        SfCommentClause? commentClause = null,
        Comments comments = default)
		=> CreateCreateSequence(
            SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), 
            Option.New(startOption), 
            SqlEmit.Instance.Keyword(AnsiKeyword.Sequence_, comments), 
            Option.New(ifNotExists), 
            sequenceGeneratorName, 
            (@with ?? createSequenceWithDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.With, comments) : Option<SqlKeyword>.Empty, 
            options is null ? Sequence<ISqlCommonSequenceGeneratorOption>.Empty : options, 
            Option.New(commentClause));

    /// <summary>
    /// Builds the node directly from already-made parts, so a caller can supply its own tokens. The
    /// argument order must match the SfCreateSequence constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfCreateSequence CreateCreateSequence(
        SqlKeyword create, 
        Option<SqlStartOption> startOption, 
        SqlKeyword sequence_, 
        Option<SqlIfNotExists> ifNotExists, 
        SqlName sequenceGeneratorName, 
        Option<SqlKeyword> with,
        Sequence<ISqlCommonSequenceGeneratorOption> options,
        Option<SfCommentClause> commentClause)
        => new SfCreateSequence(
            create,
            startOption,
            sequence_,
            ifNotExists,
            sequenceGeneratorName,
            with,
            options,
            commentClause);

    /// <summary>
    /// INCREMENT is always emitted, while BY and the assignment operator are each optional. For
    /// example, by: true with assign: false yields INCREMENT BY followed by the increment, and null
    /// for either flag falls back to its DefaultValue field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfSequenceGeneratorIncrementByOption SequenceGeneratorIncrementByOption(
        SqlSequenceGeneratorIncrement generatorIncrement, 
        bool? by = null, 
        bool? assign = null, 
        Comments comments = default)
        => CreateSequenceGeneratorIncrementByOption(
            SqlEmit.Instance.Keyword(AnsiKeyword.Increment, comments), 
            (@by ?? sequenceGeneratorIncrementByOptionByDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.By, comments) : Option<SqlKeyword>.Empty, 
            (@assign ?? sequenceGeneratorIncrementByOptionAssignDefaultValue) ? SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments) : Option<SqlOperator>.Empty, 
            generatorIncrement);

    /// <summary>
    /// Keeps the INCREMENT keyword, optional BY, optional assignment operator and increment value
    /// as separate children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfSequenceGeneratorIncrementByOption CreateSequenceGeneratorIncrementByOption(
        SqlKeyword increment, 
        Option<SqlKeyword> by, 
        Option<SqlOperator> assign, 
        SqlSequenceGeneratorIncrement generatorIncrement)
        => new SfSequenceGeneratorIncrementByOption(
            increment,
            by,
            assign,
            generatorIncrement);

    /// <summary>
    /// Works like SequenceGeneratorIncrementByOption but starts with the AnsiKeyword.Startt keyword
    /// and an optional WITH. Passing both flags as false leaves only the start keyword and the
    /// value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfSequenceGeneratorStartWithOption SequenceGeneratorStartWithOption(
        SqlSequenceGeneratorStartValue generatorValue, 
        bool? with = null, 
        bool? assign = null, 
        Comments comments = default)
        => CreateSequenceGeneratorStartWithOption(
            SqlEmit.Instance.Keyword(AnsiKeyword.Startt, comments), 
            (@with ?? sequenceGeneratorStartWithOptionWithDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.With, comments) : Option<SqlKeyword>.Empty, 
            (@assign ?? sequenceGeneratorStartWithOptionAssignDefaultValue) ? SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments) : Option<SqlOperator>.Empty, 
            generatorValue);

    /// <summary>
    /// Builds the start option node from the AnsiKeyword.Startt token, the optional WITH and
    /// assignment tokens, and the start value, in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfSequenceGeneratorStartWithOption CreateSequenceGeneratorStartWithOption(
        SqlKeyword startt, 
        Option<SqlKeyword> with, 
        Option<SqlOperator> assign, 
        SqlSequenceGeneratorStartValue generatorValue)
        => new SfSequenceGeneratorStartWithOption(
            startt,
            with,
            assign,
            generatorValue);

    /// <summary>
    /// The caller supplies the cluster start, and BY is always created here. The parentheses are
    /// governed by two independent flags, so lpar: true with rpar: false is accepted and yields an
    /// unbalanced pair. A null element list becomes an empty comma-separated sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfClusterBy ClusterBy(
        SqlClusterStart cluster, 
        bool? lpar = null, 
        Sequence<SqlExpr, SqlComma>? elementList = null, 
        bool? rpar = null, 
        Comments comments = default)
        => CreateClusterBy(
            cluster, 
            SqlEmit.Instance.Keyword(AnsiKeyword.By, comments), 
            (@lpar ?? clusterByLparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, 
            elementList is null ? Sequence<SqlExpr, SqlComma>.Empty : elementList, 
            (@rpar ?? clusterByRparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);

    /// <summary>
    /// Builds the CLUSTER BY node in source order: cluster start, BY, optional parentheses and the
    /// comma-separated elements.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfClusterBy CreateClusterBy(
        SqlClusterStart cluster, 
        SqlKeyword by, 
        Option<SqlPunctuator> lpar, 
        Sequence<SqlExpr, SqlComma> elementList,
        Option<SqlPunctuator> rpar)
        => new SfClusterBy(
            cluster,
            by,
            lpar,
            elementList,
            rpar);

    /// <summary>
    /// Emits ADD and COLUMN in front of the supplied column definition, and both keywords share one
    /// comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAddColumnDefinition AddColumnDefinition(
        SqlColumnDefinition columnDefinition, 
        Comments comments = default)
        => CreateAddColumnDefinition(
            SqlEmit.Instance.Keyword(AnsiKeyword.Add, comments), 
            SqlEmit.Instance.Keyword(AnsiKeyword.Column, comments), 
            columnDefinition);

    /// <summary>
    /// Takes the ADD and COLUMN keyword tokens ready-made, ahead of the column definition.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfAddColumnDefinition CreateAddColumnDefinition(SqlKeyword add, SqlKeyword column, SqlColumnDefinition columnDefinition)
        => new SfAddColumnDefinition(add, column, columnDefinition);

    /// <summary>
    /// Only ADD is created here, and the constraint definition follows it as is.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAddOutOfLineConstraint AddOutOfLineConstraint(SqlTableConstraintDefinition constraint, Comments comments = default)
        => CreateAddOutOfLineConstraint(SqlEmit.Instance.Keyword(AnsiKeyword.Add, comments), constraint);

    /// <summary>
    /// Pairs the ADD token with the table constraint definition.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfAddOutOfLineConstraint CreateAddOutOfLineConstraint(SqlKeyword add, SqlTableConstraintDefinition constraint)
        => new SfAddOutOfLineConstraint(add, constraint);

    /// <summary>
    /// The alter/modify keyword comes from the caller. The parentheses are optional and set
    /// independently. A null element list becomes an empty sequence, so the node can hold no
    /// elements.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAlterColumnDefinition AlterColumnDefinition(SqlAlterModifyKeyword alterModify, bool? lpar = null, Sequence<SfAlterColumnDefinitionElement, SqlComma>? columnDefinitionElements = null, bool? rpar = null, Comments comments = default)
        => CreateAlterColumnDefinition(
            alterModify, 
            (@lpar ?? alterColumnDefinitionLparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, 
            columnDefinitionElements is null ? Sequence<SfAlterColumnDefinitionElement, SqlComma>.Empty : columnDefinitionElements, 
            (@rpar ?? alterColumnDefinitionRparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);

    /// <summary>
    /// Builds the alter column node from the alter/modify keyword, optional parentheses and the
    /// comma-separated elements.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfAlterColumnDefinition CreateAlterColumnDefinition(
        SqlAlterModifyKeyword alterModify, 
        Option<SqlPunctuator> lpar, 
        Sequence<SfAlterColumnDefinitionElement, SqlComma> columnDefinitionElements,
        Option<SqlPunctuator> rpar)
        => new SfAlterColumnDefinition(
            alterModify,
            lpar,
            columnDefinitionElements,
            rpar);

    /// <summary>
    /// COLUMN before the name is optional, and null for the flag defers to
    /// alterColumnDefinitionElementColumnDefaultValue.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAlterColumnDefinitionElement AlterColumnDefinitionElement(SqlName columnName, SqlAlterColumnAction alterColumnAction, bool? column = null, Comments comments = default)
        => CreateAlterColumnDefinitionElement((@column ?? alterColumnDefinitionElementColumnDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.Column, comments) : Option<SqlKeyword>.Empty, columnName, alterColumnAction);

    /// <summary>
    /// The optional COLUMN keyword comes first, then the column name and the action.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfAlterColumnDefinitionElement CreateAlterColumnDefinitionElement(Option<SqlKeyword> column, SqlName columnName, SqlAlterColumnAction alterColumnAction)
        => new SfAlterColumnDefinitionElement(
            column,
            columnName,
            alterColumnAction);

	/// <summary>
	/// Emits only DROP, and a null column list becomes an empty sequence.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfAlterTableDropColumn AlterTableDropColumn(Sequence<SqlName, SqlComma>? columns = null, Comments comments = default)
		=> CreateAlterTableDropColumn(
			SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments),
            columns is null ? Sequence<SqlName, SqlComma>.Empty : columns);

    /// <summary>
    /// Pairs DROP with the comma-separated column names.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfAlterTableDropColumn CreateAlterTableDropColumn(SqlKeyword drop, Sequence<SqlName, SqlComma> columns)
        => new SfAlterTableDropColumn(
            drop,
            columns);

    /// <summary>
    /// Creates ALTER, TABLE, RENAME and TO, with the same comments value attached to each. A null
    /// table name or action list becomes an empty sequence. The node order is ALTER TABLE, optional
    /// if-exists clause, table name, actions, RENAME TO and new name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAlterTableRename AlterTableRename(SqlName newTableName, SqlIfNotExists? ifExists = null, Sequence<SqlName, SqlComma>? tableName = null, Sequence<SqlAlterTableAction>? alterTableAction = null, Comments comments = default)
        => CreateAlterTableRename(
			SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments),
            SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments),
            Option.New(ifExists),
			tableName is null ? Sequence<SqlName, SqlComma>.Empty : tableName,
            alterTableAction is null ? Sequence<SqlAlterTableAction>.Empty : alterTableAction,
            SqlEmit.Instance.Keyword(AnsiKeyword.Rename, comments),
            SqlEmit.Instance.Keyword(AnsiKeyword.To, comments),
            newTableName);

    /// <summary>
    /// Builds the rename node in statement order from the eight parts listed in its parameters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfAlterTableRename CreateAlterTableRename(SqlKeyword alter, SqlKeyword table, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> tableName, Sequence<SqlAlterTableAction> alterTableAction, SqlKeyword rename, SqlKeyword to, SqlName newTableName)
        => new SfAlterTableRename(
            alter,
            table,
            ifExists,
            tableName,
            alterTableAction,
            rename,
            to,
            newTableName);

    /// <summary>
    /// Same prefix as AlterTableRename but without the RENAME TO part, so an ALTER TABLE statement
    /// can carry only the action list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAlterTableStatement AlterTableStatement(SqlIfNotExists? ifExists = null, Sequence<SqlName, SqlComma>? tableName = null, Sequence<SqlAlterTableAction>? alterTableAction = null, Comments comments = default)
        => CreateAlterTableStatement(
			SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments),
            SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments),
            Option.New(ifExists),
            tableName is null ? Sequence<SqlName, SqlComma>.Empty : tableName,
            alterTableAction is null ? Sequence<SqlAlterTableAction>.Empty : alterTableAction);

    /// <summary>
    /// Builds the statement node from ALTER, TABLE, the optional if-exists clause, the table name
    /// and the actions.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfAlterTableStatement CreateAlterTableStatement(SqlKeyword alter, SqlKeyword table, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> tableName, Sequence<SqlAlterTableAction> alterTableAction)
        => new SfAlterTableStatement(
			alter,
            table,
            ifExists,
            tableName,
            alterTableAction);

    /// <summary>
    /// SWAP is a dialect keyword and comes from SfEmit.Instance, while WITH comes from
    /// SqlEmit.Instance. Both receive the same comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAlterTableSwapAction AlterTableSwapAction(SqlName otherTableName, Comments comments = default)
        => CreateAlterTableSwapAction(SfEmit.Instance.Keyword(Ast.Keyword.Swap, comments), SqlEmit.Instance.Keyword(AnsiKeyword.With, comments), otherTableName);

    /// <summary>
    /// The keyword types differ: swap is an SfKeyword and with is a SqlKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfAlterTableSwapAction CreateAlterTableSwapAction(SfKeyword swap, SqlKeyword with, SqlName otherTableName)
        => new SfAlterTableSwapAction(swap, with, otherTableName);

    /// <summary>
    /// Unlike ClusterBy, both parentheses are always created here, so the time-travel option is
    /// always enclosed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAtBeforeTimeTravel AtBeforeTimeTravel(
        SfAtBeforeKeyword keyword,
        SfTimeTravelOption timeTravelOption,
        Comments comments = default)
        => CreateAtBeforeTimeTravel(
            keyword,
            SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
            timeTravelOption,
            SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));

    /// <summary>
    /// The parentheses arrive as required tokens rather than Options, so this node cannot represent
    /// an unparenthesized option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfAtBeforeTimeTravel CreateAtBeforeTimeTravel(
        SfAtBeforeKeyword keyword,
        SqlPunctuator lpar,
        SfTimeTravelOption timeTravelOption,
        SqlPunctuator rpar)
        => new SfAtBeforeTimeTravel(
            keyword,
            lpar,
            timeTravelOption,
            rpar);

    /// <summary>
    /// AUTOINCREMENT is a dialect keyword from SfEmit.Instance, and the parenthesized expression
    /// and order option are wrapped with Option.New. IdentityColumnOption has the same shape but
    /// uses the ANSI IDENTITY keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAutoincrementColumnOption AutoincrementColumnOption(
        SqlParenthesizedExpr? expr = null,
        SqlOrderIdentityOption? orderOption = null,
        Comments comments = default)
        => CreateAutoincrementColumnOption(
            SfEmit.Instance.Keyword(Ast.Keyword.Autoincrement, comments),
            Option.New(expr),
            Option.New(orderOption));

    /// <summary>
    /// Builds the autoincrement node from the keyword and the two optional parts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfAutoincrementColumnOption CreateAutoincrementColumnOption(
        SfKeyword autoincrement,
        Option<SqlParenthesizedExpr> expr,
        Option<SqlOrderIdentityOption> orderOption)
        => new SfAutoincrementColumnOption(
            autoincrement,
            expr,
            orderOption);

    #region Sfef_CloneTableSource

    /// <summary>
    /// Creates no tokens and passes the clone statement through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfCloneTableSource CloneTableSource(
        SfCloneStatement cloneStatement)
        => CreateCloneTableSource(cloneStatement);

    /// <summary>
    /// Wraps the clone statement as a table source node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfCloneTableSource CreateCloneTableSource(
        SfCloneStatement cloneStatement)
        => new SfCloneTableSource(cloneStatement);

    #endregion // ~ Sfef_CloneTableSource

    #region Sfef_CollateClause

    /// <summary>
    /// COLLATE is created through SfEmit.Instance, and the collation must be a literal expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfCollateClause CollateClause(SqlLiteralExpr collateExpr, Comments comments = default)
        => CreateCollateClause(SfEmit.Instance.Keyword(Ast.Keyword.Collate, comments), collateExpr);

    /// <summary>
    /// Pairs the COLLATE keyword with the literal collation expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfCollateClause CreateCollateClause(SfKeyword collate, SqlLiteralExpr collateExpr)
        => new SfCollateClause(collate, collateExpr);

    #endregion // ~ Sfef_CollateClause

    #region Sfef_ColumnDefinitionAsValue

    /// <summary>
    /// The AnsiKeyword.Aas token is placed between the column type and the value, and it is the
    /// only token created here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfColumnDefinitionAsValue ColumnDefinitionAsValue(SqlName columnName, SqlDataType columnType, SqlExpr value, Comments comments = default)
        => CreateColumnDefinitionAsValue(columnName, columnType, SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments), value);

    /// <summary>
    /// Keeps the order name, type, AnsiKeyword.Aas token and value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfColumnDefinitionAsValue CreateColumnDefinitionAsValue(SqlName columnName, SqlDataType columnType, SqlKeyword aas, SqlExpr value)
        => new SfColumnDefinitionAsValue(columnName, columnType, aas, value);

    #endregion // ~ Sfef_ColumnDefinitionAsValue

    #region Sfef_CreateTableLikeClause

    /// <summary>
    /// Creates no tokens and wraps the shared LIKE clause in a Snowflake node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfCreateTableLikeClause CreateTableLikeClause(SqlTableLikeClause like)
        => CreateCreateTableLikeClause(like);

    /// <summary>
    /// Builds the node directly from the LIKE clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfCreateTableLikeClause CreateCreateTableLikeClause(SqlTableLikeClause like)
        => new SfCreateTableLikeClause(like);

    #endregion // ~ Sfef_CreateTableLikeClause

    #region Sfef_DescribeTable

    /// <summary>
    /// Emits DESCRIBE and TABLE, both carrying the same comments, in front of the name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfDescribeTable DescribeTable(SqlName name, Comments comments = default)
        => CreateDescribeTable(SqlEmit.Instance.Keyword(AnsiKeyword.Describe, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments), name);

    /// <summary>
    /// Builds the describe node from DESCRIBE, TABLE and the name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfDescribeTable CreateDescribeTable(SqlKeyword describe, SqlKeyword table, SqlName name)
        => new SfDescribeTable(describe, table, name);
    #endregion // ~ Sfef_DescribeTable

    #region Sfef_EnableDisableConstraintOption

    /// <summary>
    /// The enable/disable keyword comes from the caller and is passed through as is.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfEnableDisableConstraintOption EnableDisableConstraintOption(SqlEnableDisableKeyword enableDisable)
        => CreateEnableDisableConstraintOption(enableDisable);

    /// <summary>
    /// Wraps the supplied keyword in the constraint option node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfEnableDisableConstraintOption CreateEnableDisableConstraintOption(SqlEnableDisableKeyword enableDisable)
        => new SfEnableDisableConstraintOption(enableDisable);

    #endregion // ~ Sfef_EnableDisableConstraintOption

    #region Sfef_HybridTableType

    /// <summary>
    /// The node consists only of the HYBRID dialect keyword, which is the only place the comments
    /// value ends up.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfHybridTableType HybridTableType(Comments comments = default)
        => CreateHybridTableType(SfEmit.Instance.Keyword(Ast.Keyword.Hybrid, comments));

    /// <summary>
    /// Uses a target-typed new, so the constructor called is that of the declared return type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfHybridTableType CreateHybridTableType(SfKeyword hybrid)
        => new(hybrid);

    #endregion // ~ Sfef_HybridTableType

    #region Sfef_IdentityColumnOption

    /// <summary>
    /// Emits the ANSI IDENTITY keyword, and the expression and order option are optional. The shape
    /// matches AutoincrementColumnOption apart from the keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfIdentityColumnOption IdentityColumnOption(
        SqlParenthesizedExpr? expr = null,
        SqlOrderIdentityOption? orderOption = null,
        Comments comments = default)
        => CreateIdentityColumnOption(
            SqlEmit.Instance.Keyword(AnsiKeyword.Identity, comments),
            Option.New(expr),
            Option.New(orderOption));

    /// <summary>
    /// Builds the identity option node from the keyword, the optional expression and the optional
    /// order option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfIdentityColumnOption CreateIdentityColumnOption(
        SqlKeyword identity,
        Option<SqlParenthesizedExpr> expr,
        Option<SqlOrderIdentityOption> orderOption)
        => new SfIdentityColumnOption(
            identity,
            expr,
            orderOption);

    #endregion // ~ Sfef_IdentityColumnOption
}

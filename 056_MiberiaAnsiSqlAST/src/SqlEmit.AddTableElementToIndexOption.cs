/*
 * Builds syntax-tree nodes for SQL ALTER, COMMENT, COMMIT, CALL, RETURN and CREATE INDEX
 * constructs as part of the partial SqlEmit factory. Each public method makes its fixed keyword
 * and punctuator tokens through Instance, turns optional arguments into present or empty children,
 * and passes the full ordered child list to a matching internal Create method, which just calls
 * the node constructor. The single Comments value given to a public method goes to every token
 * that method creates, not only the first. The internal Create methods take tokens that are
 * already built, so callers using them bypass all of this defaulting.
 */
namespace Miberia.AnsiSql.AST;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

public partial class SqlEmit : Emit
{
    /// <summary>
    /// Produces ADD [COLUMN] [(] elements [)]. Each bool? decides whether its optional token is
    /// made; null falls back to the matching addTableElement…DefaultValue field, and false yields
    /// an empty Option. For example, column: true with lpar and rpar left null gives ADD COLUMN
    /// followed by whatever the two default fields choose. The parentheses are chosen
    /// independently, so nothing here keeps lpar and rpar in step. A null elements argument becomes
    /// an empty sequence rather than a null child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAddTableElement AddTableElement(bool? column = null, bool? lpar = null, Sequence<SqlAddColumnElement, SqlComma>? elements = null, bool? rpar = null, Comments comments = default)
        => CreateAddTableElement(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments),
            (column ?? addTableElementColumnDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments) : Option<SqlKeyword>.Empty,
            (lpar ?? addTableElementLparDefaultValue) ? Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty,
            elements ?? Sequence<SqlAddColumnElement, SqlComma>.Empty,
            (rpar ?? addTableElementRparDefaultValue) ? Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty
        );

    /// <summary>
    /// Builds the node from ready-made parts with no defaulting or validation; the constructor
    /// receives the arguments in token order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlAddTableElement CreateAddTableElement(SqlKeyword add, Option<SqlKeyword> column, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar)
        => new(add, column, lpar, elements, rpar);

    /// <summary>
    /// Only the optional COLUMN keyword is created here, so comments reach the tree only when that
    /// keyword is present. With column: false, or with a null column whose default field is false,
    /// the comments argument is discarded. The alterModify keyword, the column name and the action
    /// are passed in by the caller unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAlterColumnDefinition AlterColumnDefinition(SqlAlterModifyKeyword alterModify, SqlName columnName, SqlAlterColumnAction alterColumnAction, bool? column = null, Comments comments = default)
        => CreateAlterColumnDefinition(
            alterModify,
            (column ?? alterColumnDefinitionColumnDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments) : Option<SqlKeyword>.Empty,
            columnName,
            alterColumnAction
        );

    [ExcludeFromCodeCoverage]
    internal SqlAlterColumnDefinition CreateAlterColumnDefinition(SqlAlterModifyKeyword alterModify, Option<SqlKeyword> column, SqlName columnName, SqlAlterColumnAction alterColumnAction)
        => new(alterModify, column, columnName, alterColumnAction);

    /// <summary>
    /// Produces RENAME [element keyword] [source name] TO targets. RENAME and TO are always created
    /// and both carry the comments. The column and source name are wrapped with Option.New rather
    /// than tested here, and a null target list becomes an empty sequence. So a call with no
    /// arguments still yields a RENAME … TO node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAlterRename AlterRename(SqlAlterRenameElementKeyword? column = null, SqlName? sourceColumnName = null, Sequence<SqlName, SqlComma>? targetColumnName = null, Comments comments = default)
        => CreateAlterRename(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rename, comments),
            Option.New(column),
            Option.New(sourceColumnName),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments),
            targetColumnName ?? Sequence<SqlName, SqlComma>.Empty
        );

    [ExcludeFromCodeCoverage]
    internal SqlAlterRename CreateAlterRename(SqlKeyword rename, Option<SqlAlterRenameElementKeyword> column, Option<SqlName> sourceColumnName, SqlKeyword to, Sequence<SqlName, SqlComma> targetColumnName)
        => new(rename, column, sourceColumnName, to, targetColumnName);

    /// <summary>
    /// ATTACH and PARTITION are always emitted; only the partition name is optional and is wrapped
    /// with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAlterTableAttachPartition AlterTableAttachPartition(SqlName? partitionName = null, Comments comments = default)
        => CreateAlterTableAttachPartition(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Attach, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
            Option.New(partitionName)
        );

    [ExcludeFromCodeCoverage]
    internal SqlAlterTableAttachPartition CreateAlterTableAttachPartition(SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName)
        => new(attach, partition, partitionName);

    /// <summary>
    /// Prepends the ALTER keyword to a required constraint name. A null characteristics list
    /// becomes an empty sequence, which has no separator type, unlike the comma-separated lists
    /// elsewhere in this class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAlterTableConstraintDefinition AlterTableConstraintDefinition(SqlConstraintNameDefinition constraintName, Sequence<ISqlConstraintCharacteristics>? characteristics = null, Comments comments = default)
        => CreateAlterTableConstraintDefinition(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
            constraintName,
            characteristics ?? Sequence<ISqlConstraintCharacteristics>.Empty
        );

    [ExcludeFromCodeCoverage]
    internal SqlAlterTableConstraintDefinition CreateAlterTableConstraintDefinition(SqlKeyword alter, SqlConstraintNameDefinition constraintName, Sequence<ISqlConstraintCharacteristics> characteristics)
        => new(alter, constraintName, characteristics);

    /// <summary>
    /// Unlike the attach form, the partition name is required here, so the node always holds DETACH
    /// PARTITION followed by a name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAlterTableDetachPartition AlterTableDetachPartition(SqlName partitionName, Comments comments = default)
        => CreateAlterTableDetachPartition(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Detach, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
            partitionName
        );

    [ExcludeFromCodeCoverage]
    internal SqlAlterTableDetachPartition CreateAlterTableDetachPartition(SqlKeyword detach, SqlKeyword partition, SqlName partitionName)
        => new(detach, partition, partitionName);

    /// <summary>
    /// Takes no comments argument. When alterRename is null it calls AlterRename() with every
    /// parameter at its default, so the result is a bare RENAME TO with no source and an empty
    /// target list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAlterTableRename AlterTableRename(SqlAlterRename? alterRename = null)
        => CreateAlterTableRename(
            alterRename ?? Instance.AlterRename()
        );

    [ExcludeFromCodeCoverage]
    internal SqlAlterTableRename CreateAlterTableRename(SqlAlterRename alterRename)
        => new(alterRename);

    /// <summary>
    /// A null list of drop elements becomes an empty comma-separated sequence, so DropTableAction()
    /// alone gives a lone DROP keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlDropTableAction DropTableAction(Sequence<SqlDropTableElement, SqlComma>? columnName = null, Comments comments = default)
        => CreateDropTableAction(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
            columnName ?? Sequence<SqlDropTableElement, SqlComma>.Empty
        );

    /// <summary>
    /// Stores the DROP keyword and the drop-element list exactly as given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlDropTableAction CreateDropTableAction(SqlKeyword drop, Sequence<SqlDropTableElement, SqlComma> columnName)
        => new(drop, columnName);


    /// <summary>
    /// Produces OWNER TO followed by the new owner name; both keywords carry the same comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlOwnerTo OwnerTo(SqlName newOwnerName, Comments comments = default)
        => CreateOwnerTo(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Owner, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments),
            newOwnerName
        );

    [ExcludeFromCodeCoverage]
    internal SqlOwnerTo CreateOwnerTo(SqlKeyword owner, SqlKeyword to, SqlName newOwnerName)
        => new(owner, to, newOwnerName);

    /// <summary>
    /// Child order is ADD ATTRIBUTE name type [default] [collate] [cascade/restrict]. The
    /// cascadeOrRestrict argument is a nullable value, not a token. Only when it has a value is
    /// Instance.CascadeRestrictKeyword called to turn it into a token carrying the comments; null
    /// goes straight to an empty Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAddAttributeElement AddAttributeElement(SqlName name, SqlDataType type, SqlDefaultClause? @default = null, SqlCollate? collate = null, CascadeRestrictKeyword? cascadeOrRestrict = null, Comments comments = default)
        => CreateAddAttributeElement(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Attribute, comments),
            name,
            type,
            Option.New(@default),
            Option.New(collate),
            cascadeOrRestrict is null ? Option<SqlCascadeRestrictKeyword>.Empty : Instance.CascadeRestrictKeyword(cascadeOrRestrict.Value, comments)
        );

    /// <summary>
    /// Receives the optional parts already wrapped, so an empty Option here means that clause is
    /// left out of the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlAddAttributeElement CreateAddAttributeElement(SqlKeyword add, SqlKeyword attribute, SqlName name, SqlDataType type, Option<SqlDefaultClause> @default, Option<SqlCollate> collate, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
        => new(add, attribute, name, type, @default, collate, cascadeOrRestrict);

    /// <summary>
    /// The parameter is named ifNotExists, and its node is placed after DROP ATTRIBUTE and before
    /// the name. Cascade or restrict is resolved the same way as in AddAttributeElement: a token
    /// only when the nullable holds a value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlDropAttributeElement DropAttributeElement(SqlName name, SqlIfNotExists? ifNotExists = null, CascadeRestrictKeyword? cascadeOrRestrict = null, Comments comments = default)
        => CreateDropAttributeElement(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Attribute, comments),
            Option.New(ifNotExists),
            name,
            cascadeOrRestrict is null ? Option<SqlCascadeRestrictKeyword>.Empty : Instance.CascadeRestrictKeyword(cascadeOrRestrict.Value, comments)
        );

    [ExcludeFromCodeCoverage]
    internal SqlDropAttributeElement CreateDropAttributeElement(SqlKeyword drop, SqlKeyword attribute, Option<SqlIfNotExists> ifNotExists, SqlName name, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
        => new(drop, attribute, ifNotExists, name, cascadeOrRestrict);

    /// <summary>
    /// Produces ALTER TYPE name followed by a comma-separated list of actions. A null list becomes
    /// empty, so the node can hold no actions at all.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAlterTypeStatement AlterTypeStatement(SqlName name, Sequence<ISqlAlterStatementAction, SqlComma>? alterTypeActions = null, Comments comments = default)
        => CreateAlterTypeStatement(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments),
            name,
            alterTypeActions ?? Sequence<ISqlAlterStatementAction, SqlComma>.Empty
        );

    [ExcludeFromCodeCoverage]
    internal SqlAlterTypeStatement CreateAlterTypeStatement(SqlKeyword alter, SqlKeyword type, SqlName name, Sequence<ISqlAlterStatementAction, SqlComma> alterTypeActions)
        => new(alter, type, name, alterTypeActions);

    /// <summary>
    /// The action is required and comes first among the parameters, yet it is stored last, after
    /// ALTER INDEX and the optional index name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAlterIndex AlterIndex(ISqlAlterStatementAction action, SqlName? indexName = null, Comments comments = default)
        => CreateAlterIndex(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments),
            Option.New(indexName),
            action
        );

    [ExcludeFromCodeCoverage]
    internal SqlAlterIndex CreateAlterIndex(SqlKeyword alter, SqlKeyword index, Option<SqlName> indexName, ISqlAlterStatementAction action)
        => new(alter, index, indexName, action);

    /// <summary>
    /// Both the synonym name and the action are required; only the two keywords are built here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAlterSynonym AlterSynonym(SqlName synonymName, ISqlAlterStatementAction action, Comments comments = default)
        => CreateAlterSynonym(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Synonym, comments),
            synonymName,
            action
        );

    [ExcludeFromCodeCoverage]
    internal SqlAlterSynonym CreateAlterSynonym(SqlKeyword alter, SqlKeyword synonym, SqlName synonymName, ISqlAlterStatementAction action)
        => new(alter, synonym, synonymName, action);


    /// <summary>
    /// Both lists may be null and then become empty sequences. Table names are comma-separated,
    /// while the actions are a plain sequence with no separator tokens. AlterTableStatement() with
    /// no arguments therefore yields only ALTER TABLE.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAlterTableStatement AlterTableStatement(Sequence<SqlName, SqlComma>? tableName = null, Sequence<SqlAlterTableAction>? alterTableAction = null, Comments comments = default)
        => CreateAlterTableStatement(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments),
            tableName ?? Sequence<SqlName, SqlComma>.Empty,
            alterTableAction ?? Sequence<SqlAlterTableAction>.Empty
        );

    [ExcludeFromCodeCoverage]
    internal SqlAlterTableStatement CreateAlterTableStatement(SqlKeyword alter, SqlKeyword table, Sequence<SqlName, SqlComma> tableName, Sequence<SqlAlterTableAction> alterTableAction)
        => new(alter, table, tableName, alterTableAction);

    /// <summary>
    /// The optional ifExists node, of type SqlIfNotExists, sits between ALTER VIEW and the view
    /// name; the view name and the view option are both required.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAlterViewStatement AlterViewStatement(SqlName viewName, ISqlAlterViewOption alterViewOption, SqlIfNotExists? ifExists = null, Comments comments = default)
        => CreateAlterViewStatement(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments),
            Option.New(ifExists),
            viewName,
            alterViewOption
        );

    [ExcludeFromCodeCoverage]
    internal SqlAlterViewStatement CreateAlterViewStatement(SqlKeyword alter, SqlKeyword view, Option<SqlIfNotExists> ifExists, SqlName viewName, ISqlAlterViewOption alterViewOption)
        => new(alter, view, ifExists, viewName, alterViewOption);

    /// <summary>
    /// Wraps an existing date-time keyword node without creating any tokens, so there is no
    /// comments parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlDatetimeFieldKeyword DatetimeFieldKeyword(SqlDateTimeKeyword keyword)
        => CreateDatetimeFieldKeyword(
            keyword
        );

    [ExcludeFromCodeCoverage]
    internal SqlDatetimeFieldKeyword CreateDatetimeFieldKeyword(SqlDateTimeKeyword keyword)
        => new(keyword);

    /// <summary>
    /// Produces a node holding only the Timezone_Hour keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlTimeZoneHour TimeZoneHour(Comments comments = default)
        => CreateTimeZoneHour(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Timezone_Hour, comments)
        );

    [ExcludeFromCodeCoverage]
    internal SqlTimeZoneHour CreateTimeZoneHour(SqlKeyword timezone_Hour)
        => new(timezone_Hour);

    /// <summary>
    /// Same shape as TimeZoneHour, using the Timezone_Minute keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlTimeZoneMinute TimeZoneMinute(Comments comments = default)
        => CreateTimeZoneMinute(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Timezone_Minute, comments)
        );

    [ExcludeFromCodeCoverage]
    internal SqlTimeZoneMinute CreateTimeZoneMinute(SqlKeyword timezone_Minute)
        => new(timezone_Minute);

    /// <summary>
    /// Takes no comments because it creates no tokens. The AS or IS keyword is optional, and the
    /// literal is required and placed after it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAsIsComment AsIsComment(SqlLiteralExpr comment, SqlAsIsKeyword? asOrIs = null)
        => CreateAsIsComment(
            Option.New(asOrIs),
            comment
        );

    [ExcludeFromCodeCoverage]
    internal SqlAsIsComment CreateAsIsComment(Option<SqlAsIsKeyword> asOrIs, SqlLiteralExpr comment)
        => new(asOrIs, comment);

    /// <summary>
    /// Produces COMMENT followed by a required literal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlCommentClause CommentClause(SqlLiteralExpr literal, Comments comments = default)
        => CreateCommentClause(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Comment, comments),
            literal
        );

    [ExcludeFromCodeCoverage]
    internal SqlCommentClause CreateCommentClause(SqlKeyword comment, SqlLiteralExpr literal)
        => new(comment, literal);

    /// <summary>
    /// Produces COMMENT [ON] [object type] [AS/IS text]. ON follows the commentOnOnDefaultValue
    /// field when on is null. The object type and comment text default to null and are wrapped with
    /// Option.New, so COMMENT can be built with every optional part left out.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlCommentOn CommentOn(bool? on = null, ISqlCommentType commentedObjectType = null, SqlAsIsComment asIsComment = null, Comments comments = default)
        => CreateCommentOn(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Comment, comments),
            (on ?? commentOnOnDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments) : Option<SqlKeyword>.Empty,
            Option.New(commentedObjectType),
            Option.New(asIsComment)
        );

    [ExcludeFromCodeCoverage]
    internal SqlCommentOn CreateCommentOn(SqlKeyword comment, Option<SqlKeyword> on, Option<ISqlCommentType> commentedObjectType, Option<SqlAsIsComment> asIsComment)
        => new(comment, on, commentedObjectType, asIsComment);

    /// <summary>
    /// Produces MATERIALIZED VIEW followed by the object name, for use as the commented object.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlCommentOnMaterializedView CommentOnMaterializedView(SqlName objectName, Comments comments = default)
        => CreateCommentOnMaterializedView(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Materialized, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments),
            objectName
        );

    [ExcludeFromCodeCoverage]
    internal SqlCommentOnMaterializedView CreateCommentOnMaterializedView(SqlKeyword materialized, SqlKeyword view, SqlName objectName)
        => new(materialized, view, objectName);

    /// <summary>
    /// The routine keyword and object name are required; the parameter list is optional and no
    /// tokens are made here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlCommentOnRoutineArgType CommentOnRoutineArgType(SqlRoutineKeyword keyword, SqlName objectName, SqlParameterList? parameterList = null)
        => CreateCommentOnRoutineArgType(
            keyword,
            objectName,
            Option.New(parameterList)
        );

    [ExcludeFromCodeCoverage]
    internal SqlCommentOnRoutineArgType CreateCommentOnRoutineArgType(SqlRoutineKeyword keyword, SqlName objectName, Option<SqlParameterList> parameterList)
        => new (keyword, objectName, parameterList);

    /// <summary>
    /// AND and CHAIN are always emitted. NO is inserted between them when no is true, or when no is
    /// null and andNoChainNoDefaultValue is true. For example, no: true gives AND NO CHAIN and no:
    /// false gives AND CHAIN.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAndNoChain AndNoChain(bool? no = null, Comments comments = default)
        => CreateAndNoChain(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.And, comments),
            (no ?? andNoChainNoDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments) : Option<SqlKeyword>.Empty,
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Chain, comments)
        );

    [ExcludeFromCodeCoverage]
    internal SqlAndNoChain CreateAndNoChain(SqlKeyword and, Option<SqlKeyword> no, SqlKeyword chain)
     => new(and, no, chain);

    /// <summary>
    /// Produces COMMIT [WORK/TRANSACTION] [AND [NO] CHAIN]. Both optional parts are nodes built
    /// beforehand, such as by AndNoChain, and are wrapped with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlCommit Commit(SqlWorkTransactionKeyword? workTransaction = null, SqlAndNoChain? andChain = null, Comments comments = default)
        => CreateCommit(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Commit, comments),
            Option.New(workTransaction),
            Option.New(andChain)
        );

    [ExcludeFromCodeCoverage]
    internal SqlCommit CreateCommit(SqlKeyword commit, Option<SqlWorkTransactionKeyword> workTransaction, Option<SqlAndNoChain> andChain)
        => new(commit, workTransaction, andChain);

    /// <summary>
    /// Produces CALL followed by the required routine invocation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlCall Call(SqlRoutineInvocation routineInvocation, Comments comments = default)
        => CreateCall(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Call, comments),
            routineInvocation
        );

    [ExcludeFromCodeCoverage]
    internal SqlCall CreateCall(SqlKeyword call, SqlRoutineInvocation routineInvocation)
        => new(call, routineInvocation);

    /// <summary>
    /// The return value defaults to null and is wrapped with Option.New, so a bare RETURN can be
    /// built.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlReturnStatement ReturnStatement(ISqlReturnValue returnValue = null, Comments comments = default)
        => CreateReturnStatement(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Return, comments),
            Option.New(returnValue)
        );

    [ExcludeFromCodeCoverage]
    internal SqlReturnStatement CreateReturnStatement(SqlKeyword @return, Option<ISqlReturnValue> returnValue)
        => new(@return, returnValue);

    /// <summary>
    /// Pairs a column name with an optional ASC or DESC direction node. No tokens are created, so
    /// there is no comments parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAscOrDescIndexColumnItem AscOrDescIndexColumnItem(SqlName columnName, SqlDirectionKeyword? direction = null)
        => CreateAscOrDescIndexColumnItem(
            columnName,
            Option.New(direction)
        );

    [ExcludeFromCodeCoverage]
    internal SqlAscOrDescIndexColumnItem CreateAscOrDescIndexColumnItem(SqlName columnName, Option<SqlDirectionKeyword> direction)
        => new(columnName, direction);

    /// <summary>
    /// Parameter order differs from child order: the stored sequence is CREATE [properties] INDEX
    /// [name] ON definition options. CREATE, INDEX and ON are always created and share the
    /// comments. A null option list becomes an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlCreateIndex CreateIndex(SqlIndexDefinition indexDefinition, SqlCreateIndexProperties? properties = null, SqlName? indexName = null, Sequence<ISqlCreateIndexOption>? indexOption = null, Comments comments = default)
        => CreateCreateIndex(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments),
            Option.New(properties),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments),
            Option.New(indexName),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
            indexDefinition,
            indexOption ?? Sequence<ISqlCreateIndexOption>.Empty
        );

    [ExcludeFromCodeCoverage]
    internal SqlCreateIndex CreateCreateIndex(SqlKeyword create, Option<SqlCreateIndexProperties> properties, SqlKeyword index, Option<SqlName> indexName, SqlKeyword on, SqlIndexDefinition indexDefinition, Sequence<ISqlCreateIndexOption> indexOption)
        => new(create, properties, index, indexName, on, indexDefinition, indexOption);

    /// <summary>
    /// Both parts are optional. A null value is wrapped with Option.New, and a null option list
    /// becomes an empty sequence before CreateIndexElement chooses a constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlIndexElement IndexElement(SqlExpr? value = null, Sequence<ISqlIndexElementOption>? optionList = null)
        => CreateIndexElement(
            Option.New(value),
            optionList ?? Sequence<ISqlIndexElementOption>.Empty
        );

    /// <summary>
    /// Chooses between two constructors depending on whether the element has any content.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlIndexElement CreateIndexElement(Option<SqlExpr> value, Sequence<ISqlIndexElementOption> optionList)
    {
        // Only an element with no value and no options takes this branch; any present value or any
        // option goes to the plain constructor below.
        if (!value.HasValue && optionList.IsEmpty)
        {
            // The empty element is given a default LocationInfo, passed by reference to the
            // constructor overload that takes a location.
            var location = default(LocationInfo);
            return new(value, optionList, ref location);
        }
        // Used whenever either part is present, so the location is not supplied here.
        return new(value, optionList);
    }

    /// <summary>
    /// Produces an option node that holds only the UNIQUE keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlIndexOption IndexOption(Comments comments = default)
        => CreateIndexOption(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Unique, comments)
        );

    /// <summary>
    /// Stores the single keyword it is given; it does not check that the keyword is UNIQUE.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlIndexOption CreateIndexOption(SqlKeyword unique)
        => new(unique);

}

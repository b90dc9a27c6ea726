/*
 * Builds dialect syntax-tree nodes for statistics collection, table, index and zone alteration,
 * CASE_N, casts, literals and several small keyword or operator nodes, as one part of the partial
 * TdEmit factory. Each public method creates the node's fixed keyword, operator and punctuator
 * tokens from its enum values, picking up ANSI tokens through SqlEmit.Instance and dialect tokens
 * through this class's Instance. It then hands them, with the caller's child nodes, to an internal
 * Create method of the same name, which only calls the node constructor. The same comments value
 * is passed to every token a method creates. Optional parts become Option values, and null
 * sequences become empty ones.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using AnsiOperator = Miberia.AnsiSql.AST.Operator;
using AnsiPunctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.T12Data.Sql.Ast;

public partial class TdEmit : Emit
{
    /// <summary>
    /// Takes an already-built ADD keyword and literal, with no comments handling of its own.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAddConstant CreateAddConstant(SqlKeyword add, SqlLiteralExpr constant)
    {
        return new TdAddConstant(add, constant);
    }

    [ExcludeFromCodeCoverage]
    public TdAllBut AllBut(Comments comments = default)
    {
        // ALL is an ANSI keyword, so it comes from SqlEmit, while BUT is a dialect keyword and
        // comes from this emitter; both tokens carry the same comments.
        return CreateAllBut(
            all: SqlEmit.Instance.Keyword(AnsiKeyword.All, comments),
            but: Instance.Keyword(Ast.Keyword.But, comments)
        );
    }

    /// <summary>
    /// Receives finished tokens and only constructs the node, so callers that already hold tokens
    /// can build it without creating new ones.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAllBut CreateAllBut(SqlKeyword all, TdKeyword but)
    {
        return new TdAllBut(all, but);
    }

    /// <summary>
    /// Yields ALTER HASH INDEX, the index name, a comma and then the map option, in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAlterHashIndex AlterHashIndex(
        SqlName indexName,
        TdMapOption mapOption,
        Comments comments = default
    )
    {
        // The comma token is always emitted between the index name and the map option, so a
        // separator is present even when the map option is short.
        return CreateAlterHashIndex(
            alter: SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments),
            hash: SqlEmit.Instance.Keyword(AnsiKeyword.Hash, comments),
            index: SqlEmit.Instance.Keyword(AnsiKeyword.Index, comments),
            indexName: indexName,
            comma: SqlEmit.Instance.Punctuator(AnsiPunctuator.Comma, comments),
            mapOption: mapOption
        );
    }

    /// <summary>
    /// Argument order must match the TdAlterHashIndex constructor: alter, hash, index, indexName,
    /// comma, mapOption.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAlterHashIndex CreateAlterHashIndex(
        SqlKeyword alter,
        SqlKeyword hash,
        SqlKeyword index,
        SqlName indexName,
        SqlPunctuator comma,
        TdMapOption mapOption
    )
    {
        return new TdAlterHashIndex(alter, hash, index, indexName, comma, mapOption);
    }

    /// <summary>
    /// Mirrors AlterHashIndex but uses the JOIN keyword in place of HASH; the token layout is
    /// otherwise identical.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAlterJoinIndex AlterJoinIndex(
        SqlName name,
        TdMapOption mapOption,
        Comments comments = default
    )
    {
        // As with the hash index, a comma punctuator always sits between the index name and the
        // map option.
        return CreateAlterJoinIndex(
            alter: SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments),
            join: SqlEmit.Instance.Keyword(AnsiKeyword.Join, comments),
            index: SqlEmit.Instance.Keyword(AnsiKeyword.Index, comments),
            name: name,
            comma: SqlEmit.Instance.Punctuator(AnsiPunctuator.Comma, comments),
            mapOption: mapOption
        );
    }

    /// <summary>
    /// Passes its six tokens straight through in source order to the TdAlterJoinIndex constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAlterJoinIndex CreateAlterJoinIndex(
        SqlKeyword alter,
        SqlKeyword join,
        SqlKeyword index,
        SqlName name,
        SqlPunctuator comma,
        TdMapOption mapOption
    )
    {
        return new TdAlterJoinIndex(alter, join, index, name, comma, mapOption);
    }

    /// <summary>
    /// Emits ALTER TABLE, the table name, a comma and the map option; unlike the index variants
    /// there is no INDEX keyword, so the node has five parts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAlterTableMapColocation AlterTableMapColocation(
        SqlName name,
        TdMapOption mapOption,
        Comments comments = default
    )
    {
        return CreateAlterTableMapColocation(
            alter: SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments),
            table: SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments),
            name: name,
            comma: SqlEmit.Instance.Punctuator(AnsiPunctuator.Comma, comments),
            mapOption: mapOption
        );
    }

    /// <summary>
    /// Constructs the node from prebuilt parts with no defaults applied.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAlterTableMapColocation CreateAlterTableMapColocation(
        SqlKeyword alter,
        SqlKeyword table,
        SqlName name,
        SqlPunctuator comma,
        TdMapOption mapOption
    )
    {
        return new TdAlterTableMapColocation(alter, table, name, comma, mapOption);
    }

    /// <summary>
    /// Builds ALTER TABLE name TO CURRENT with an optional WITH keyword and an optional value that
    /// follows it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAlterTableToCurrent AlterTableToCurrent(
        SqlName name,
        bool? with = null,
        TdAlterTableToCurrentWithValue withValue = null,
        Comments comments = default
    )
    {
        // When with is null, alterTableToCurrentWithDefaultValue decides whether the WITH keyword
        // is emitted; passing true or false overrides it. The keyword and the withValue node are
        // chosen independently, so a caller can emit one without the other.
        return CreateAlterTableToCurrent(
            alter: SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments),
            table: SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments),
            name: name,
            to: SqlEmit.Instance.Keyword(AnsiKeyword.To, comments),
            current: SqlEmit.Instance.Keyword(AnsiKeyword.Current, comments),
            with: (with ?? alterTableToCurrentWithDefaultValue)
                ? SqlEmit.Instance.Keyword(AnsiKeyword.With, comments)
                : Option<SqlKeyword>.Empty,
            withValue: Option.New(withValue)
        );
    }

    /// <summary>
    /// The with and withValue arguments are already Option values here; no nullable-to-default
    /// handling happens in this method.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAlterTableToCurrent CreateAlterTableToCurrent(
        SqlKeyword alter,
        SqlKeyword table,
        SqlName name,
        SqlKeyword to,
        SqlKeyword current,
        Option<SqlKeyword> with,
        Option<TdAlterTableToCurrentWithValue> withValue
    )
    {
        return new TdAlterTableToCurrent(alter, table, name, to, current, with, withValue);
    }

    /// <summary>
    /// Only a single DELETE keyword makes up this node, and it carries the caller's comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAlterTableWithDelete AlterTableWithDelete(Comments comments = default)
    {
        return CreateAlterTableWithDelete(delete: SqlEmit.Instance.Keyword(AnsiKeyword.Delete, comments)
        );
    }

    [ExcludeFromCodeCoverage]
    internal TdAlterTableWithDelete CreateAlterTableWithDelete(SqlKeyword delete)
    {
        return new TdAlterTableWithDelete(delete);
    }

    /// <summary>
    /// Builds INSERT, an optional INTO and the save table name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAlterTableWithInsert AlterTableWithInsert(
        SqlName saveTableName,
        bool? into = null,
        Comments comments = default
    )
    {
        // A null into falls back to alterTableWithInsertIntoDefaultValue; only a true result
        // creates the INTO token, otherwise Option<SqlKeyword>.Empty is stored.
        return CreateAlterTableWithInsert(
            insert: SqlEmit.Instance.Keyword(AnsiKeyword.Insert, comments),
            into: (into ?? alterTableWithInsertIntoDefaultValue)
                ? SqlEmit.Instance.Keyword(AnsiKeyword.Into, comments)
                : Option<SqlKeyword>.Empty,
            saveTableName: saveTableName
        );
    }

    /// <summary>
    /// Stores insert, the optional into and the table name in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAlterTableWithInsert CreateAlterTableWithInsert(
        SqlKeyword insert,
        Option<SqlKeyword> into,
        SqlName saveTableName
    )
    {
        return new TdAlterTableWithInsert(insert, into, saveTableName);
    }

    /// <summary>
    /// Builds ALTER ZONE name with an optional action; a null alterAction is the default and is
    /// wrapped with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAlterZone AlterZone(
        SqlName name,
        TdAlterZoneAction alterAction = null,
        Comments comments = default
    )
    {
        return CreateAlterZone(
            alter: SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments),
            zone: SqlEmit.Instance.Keyword(AnsiKeyword.Zone, comments),
            name: name,
            alterAction: Option.New(alterAction)
        );
    }

    /// <summary>
    /// Accepts the action already wrapped in an Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAlterZone CreateAlterZone(
        SqlKeyword alter,
        SqlKeyword zone,
        SqlName name,
        Option<TdAlterZoneAction> alterAction
    )
    {
        return new TdAlterZone(alter, zone, name, alterAction);
    }

    /// <summary>
    /// The action enum value is turned into a token through SqlEmit.AlterActionKeyword, not through
    /// a plain keyword lookup.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAlterZoneAction AlterZoneAction(
        AlterActionKeyword action,
        TdZoneRoot zoneRoot,
        Comments comments = default
    )
    {
        return CreateAlterZoneAction(
            action: SqlEmit.Instance.AlterActionKeyword(action, comments),
            zoneRoot: zoneRoot
        );
    }

    /// <summary>
    /// Pairs the action token with the zone root without checking them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAlterZoneAction CreateAlterZoneAction(
        SqlAlterActionKeyword action,
        TdZoneRoot zoneRoot
    )
    {
        return new TdAlterZoneAction(action, zoneRoot);
    }

    /// <summary>
    /// Builds an alias clause: optional AS, the name and an optional column name list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAsClause AsClause(
        SqlName name,
        bool? aas = null,
        SqlColumnNameList columnNameList = null,
        Comments comments = default
    )
    {
        // The AS keyword follows asClauseAasDefaultValue when aas is null; for example
        // AsClause(name) with that default false yields only the name and an empty keyword Option.
        return CreateAsClause(
            aas: (aas ?? asClauseAasDefaultValue)
                ? SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments)
                : Option<SqlKeyword>.Empty,
            name: name,
            columnNameList: Option.New(columnNameList)
        );
    }

    /// <summary>
    /// Keeps the optional AS first, then the name, then the optional column list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAsClause CreateAsClause(
        Option<SqlKeyword> aas,
        SqlName name,
        Option<SqlColumnNameList> columnNameList
    )
    {
        return new TdAsClause(aas, name, columnNameList);
    }

    /// <summary>
    /// Unlike AsClause, the AS keyword here is always emitted; only the data type attribute is
    /// optional.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAsDataType AsDataType(
        SqlDataType dataType,
        TdDataTypeAttribute dataTypeAttribute = null,
        Comments comments = default
    )
    {
        return CreateAsDataType(
            aas: SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments),
            dataType: dataType,
            dataTypeAttribute: Option.New(dataTypeAttribute)
        );
    }

    /// <summary>
    /// Constructs the node from the mandatory AS keyword, the type and the optional attribute.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAsDataType CreateAsDataType(
        SqlKeyword aas,
        SqlDataType dataType,
        Option<TdDataTypeAttribute> dataTypeAttribute
    )
    {
        return new TdAsDataType(aas, dataType, dataTypeAttribute);
    }

    /// <summary>
    /// The caller picks either a deferred-by-name node or a bare keyword through the Choice; this
    /// method adds only the leading AS.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAsDeferredLocator AsDeferredLocator(
        Choice<TdDeferredByName, SqlKeyword> deferredOrLocator,
        Comments comments = default
    )
    {
        return CreateAsDeferredLocator(
            aas: SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments),
            deferredOrLocator: deferredOrLocator
        );
    }

    /// <summary>
    /// Passes the choice through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAsDeferredLocator CreateAsDeferredLocator(
        SqlKeyword aas,
        Choice<TdDeferredByName, SqlKeyword> deferredOrLocator
    )
    {
        return new TdAsDeferredLocator(aas, deferredOrLocator);
    }

    /// <summary>
    /// Builds SET left = right, taking the equals sign from the ANSI operator set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAssignmentStat AssignmentStat(SqlName left, SqlExpr right, Comments comments = default)
    {
        return CreateAssignmentStat(
            set: SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments),
            left: left,
            equal: SqlEmit.Instance.Operator(AnsiOperator.Equal, comments),
            right: right
        );
    }

    /// <summary>
    /// Order is set, left, equal, right, matching the written statement.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAssignmentStat CreateAssignmentStat(
        SqlKeyword set,
        SqlName left,
        SqlOperator equal,
        SqlExpr right
    )
    {
        return new TdAssignmentStat(set, left, equal, right);
    }

    /// <summary>
    /// The assign token is built from AnsiOperator.BitwiseNot and placed before the number literal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAssignNumber AssignNumber(SqlLiteral number, Comments comments = default)
    {
        return CreateAssignNumber(
            assign: SqlEmit.Instance.Operator(AnsiOperator.BitwiseNot, comments),
            number: number
        );
    }

    /// <summary>
    /// Combines the operator token and the literal with no validation of the literal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAssignNumber CreateAssignNumber(SqlOperator assign, SqlLiteral number)
    {
        return new TdAssignNumber(assign, number);
    }

    /// <summary>
    /// Prefixes the identifier expression with an ANSI At punctuator.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAtNameExpr AtNameExpr(SqlExpr identifier, Comments comments = default)
    {
        return CreateAtNameExpr(
            at: SqlEmit.Instance.Punctuator(AnsiPunctuator.At, comments),
            identifier: identifier
        );
    }

    /// <summary>
    /// Builds the node from the punctuator and the expression in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAtNameExpr CreateAtNameExpr(SqlPunctuator at, SqlExpr identifier)
    {
        return new TdAtNameExpr(at, identifier);
    }

    /// <summary>
    /// Builds an optional NO followed by AUTO COMPRESS; AUTO and COMPRESS are dialect keywords, so
    /// they come from this emitter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAutoCompress AutoCompress(bool? no = null, Comments comments = default)
    {
        // A null no falls back to autoCompressNoDefaultValue, and only true adds the NO token.
        return CreateAutoCompress(
            no: (no ?? autoCompressNoDefaultValue)
                ? SqlEmit.Instance.Keyword(AnsiKeyword.No, comments)
                : Option<SqlKeyword>.Empty,
            auto: Instance.Keyword(Ast.Keyword.Auto, comments),
            compress: Instance.Keyword(Ast.Keyword.Compress, comments)
        );
    }

    [ExcludeFromCodeCoverage]
    internal TdAutoCompress CreateAutoCompress(
        Option<SqlKeyword> no,
        TdKeyword auto,
        TdKeyword compress
    )
    {
        return new TdAutoCompress(no, auto, compress);
    }

    /// <summary>
    /// Wraps statements between BEGIN REQUEST and END REQUEST; a null statements argument yields an
    /// empty body.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdBeginEndRequest BeginEndRequest(
        Sequence<ISqlStatement> statements = null,
        Comments comments = default
    )
    {
        // REQUEST is created twice so the opening and closing keywords are separate tokens, each
        // given the same comments.
        return CreateBeginEndRequest(
            begin: SqlEmit.Instance.Keyword(AnsiKeyword.Begin, comments),
            request: Instance.Keyword(Ast.Keyword.Request, comments),
            statements: statements ?? Sequence<ISqlStatement>.Empty,
            end_: SqlEmit.Instance.Keyword(AnsiKeyword.End_, comments),
            request2: Instance.Keyword(Ast.Keyword.Request, comments)
        );
    }

    /// <summary>
    /// Constructor order places the statements between the two keyword pairs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdBeginEndRequest CreateBeginEndRequest(
        SqlKeyword begin,
        TdKeyword request,
        Sequence<ISqlStatement> statements,
        SqlKeyword end_,
        TdKeyword request2
    )
    {
        return new TdBeginEndRequest(begin, request, statements, end_, request2);
    }

    /// <summary>
    /// Creates a node holding only the dialect BT keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdBT BT(Comments comments = default)
    {
        return CreateBT(bt: Instance.Keyword(Ast.Keyword.Bt, comments));
    }

    [ExcludeFromCodeCoverage]
    internal TdBT CreateBT(TdKeyword bt)
    {
        return new TdBT(bt);
    }

    /// <summary>
    /// Builds BY followed by the index columns; a null indexColumns is replaced by a fresh node
    /// from MultipleColumns() with its own defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdByMultipleColumns ByMultipleColumns(
        TdMultipleColumns indexColumns = null,
        Comments comments = default
    )
    {
        return CreateByMultipleColumns(
            by: SqlEmit.Instance.Keyword(AnsiKeyword.By, comments),
            indexColumns: indexColumns ?? Instance.MultipleColumns()
        );
    }

    /// <summary>
    /// Stores the BY keyword and the column node without further defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdByMultipleColumns CreateByMultipleColumns(
        SqlKeyword by,
        TdMultipleColumns indexColumns
    )
    {
        return new TdByMultipleColumns(by, indexColumns);
    }

    /// <summary>
    /// Builds CASE_N ( expressions [no-case/unknown] ); a null expression sequence becomes an empty
    /// comma-separated sequence, so CaseN() still yields CASE_N ( ).
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCaseN CaseN(
        Sequence<SqlExpr, SqlComma> conditionalExpressions = default,
        TdNoCaseUnknown noCaseUnknown = null,
        Comments comments = default
    )
    {
        // The parentheses are ANSI punctuators while CASE_N is a dialect keyword, so the two
        // emitters are mixed in one node.
        return CreateCaseN(
            case_N: Instance.Keyword(Ast.Keyword.Case_N, comments),
            lpar: SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments),
            conditionalExpressions: conditionalExpressions ?? Sequence<SqlExpr, SqlComma>.Empty,
            noCaseUnknown: Option.New(noCaseUnknown),
            rpar: SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments)
        );
    }

    /// <summary>
    /// Keeps the token order of the written form: keyword, left paren, expressions, optional
    /// clause, right paren.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCaseN CreateCaseN(
        TdKeyword case_N,
        SqlPunctuator lpar,
        Sequence<SqlExpr, SqlComma> conditionalExpressions,
        Option<TdNoCaseUnknown> noCaseUnknown,
        SqlPunctuator rpar
    )
    {
        return new TdCaseN(case_N, lpar, conditionalExpressions, noCaseUnknown, rpar);
    }

    /// <summary>
    /// Takes no comments argument because it creates no tokens; it only defaults the attribute list
    /// to an empty sequence when null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCastTargetType CastTargetType(
        SqlDataType typeTarget,
        Sequence<ISqlColumnDefinitionOption> columnAttributes = default
    )
    {
        return CreateCastTargetType(
            typeTarget: typeTarget,
            columnAttributes: columnAttributes ?? Sequence<ISqlColumnDefinitionOption>.Empty
        );
    }

    /// <summary>
    /// Combines the target type with its column attributes as given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCastTargetType CreateCastTargetType(
        SqlDataType typeTarget,
        Sequence<ISqlColumnDefinitionOption> columnAttributes
    )
    {
        return new TdCastTargetType(typeTarget, columnAttributes);
    }

    /// <summary>
    /// A null characterSet leaves the prefix empty; otherwise the nullable enum is unwrapped by a
    /// cast and turned into a dialect character set keyword carrying the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCharacterStringLiteral CharacterStringLiteral(
        SqlLiteral literal,
        CharacterSetKeyword? characterSet = null,
        Comments comments = default
    )
    {
        return CreateCharacterStringLiteral(
            characterSet: characterSet == null
                ? Option<TdCharacterSetKeyword>.Empty
                : Instance.CharacterSetKeyword((CharacterSetKeyword)characterSet, comments),
            literal: literal
        );
    }

    /// <summary>
    /// The optional character set comes before the literal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCharacterStringLiteral CreateCharacterStringLiteral(
        Option<TdCharacterSetKeyword> characterSet,
        SqlLiteral literal
    )
    {
        return new TdCharacterStringLiteral(characterSet, literal);
    }

    /// <summary>
    /// Wraps the dialect circumflex operator token as its own node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCircumflexOperator CircumflexOperator(Comments comments = default)
    {
        return CreateCircumflexOperator(
            circumflex: Instance.Operator(Ast.Operator.Circumflex, comments)
        );
    }

    [ExcludeFromCodeCoverage]
    internal TdCircumflexOperator CreateCircumflexOperator(TdOperator circumflex)
    {
        return new TdCircumflexOperator(circumflex);
    }

    /// <summary>
    /// Creates a node holding only the dialect CM keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCM CM(Comments comments = default)
    {
        return CreateCM(cm: Instance.Keyword(Ast.Keyword.Cm, comments));
    }

    [ExcludeFromCodeCoverage]
    internal TdCM CreateCM(TdKeyword cm)
    {
        return new TdCM(cm);
    }

    /// <summary>
    /// Builds COLLECT [SUMMARY] statistics [USING] items ON target items [FROM]; two separate item
    /// sequences sit either side of the ON target.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCollect Collect(
        TdStatisticsStat statistics,
        TdTemporary collectOnTemporary,
        bool? summary = null,
        TdCollectUsing collectUsing = null,
        Sequence<TdCollectExpr, SqlComma> collectStat = default,
        Sequence<TdCollectExpr, SqlComma> collectStat2 = default,
        TdCollectFromOption fromOption = null,
        Comments comments = default
    )
    {
        // SUMMARY follows collectSummaryDefaultValue when summary is null. Each null item sequence
        // becomes an empty one, and the ON keyword is always emitted even when both sequences are
        // empty.
        return CreateCollect(
            collect: SqlEmit.Instance.Keyword(AnsiKeyword.Collect, comments),
            summary: (summary ?? collectSummaryDefaultValue)
                ? Instance.Keyword(Ast.Keyword.Summary, comments)
                : Option<TdKeyword>.Empty,
            statistics: statistics,
            collectUsing: Option.New(collectUsing),
            collectStat: collectStat ?? Sequence<TdCollectExpr, SqlComma>.Empty,
            on: SqlEmit.Instance.Keyword(AnsiKeyword.On, comments),
            collectOnTemporary: collectOnTemporary,
            collectStat2: collectStat2 ?? Sequence<TdCollectExpr, SqlComma>.Empty,
            fromOption: Option.New(fromOption)
        );
    }

    /// <summary>
    /// Nine arguments must arrive in constructor order; swapping collectStat and collectStat2 would
    /// move items across the ON keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCollect CreateCollect(
        SqlKeyword collect,
        Option<TdKeyword> summary,
        TdStatisticsStat statistics,
        Option<TdCollectUsing> collectUsing,
        Sequence<TdCollectExpr, SqlComma> collectStat,
        SqlKeyword on,
        TdTemporary collectOnTemporary,
        Sequence<TdCollectExpr, SqlComma> collectStat2,
        Option<TdCollectFromOption> fromOption
    )
    {
        return new TdCollect(
            collect,
            summary,
            statistics,
            collectUsing,
            collectStat,
            on,
            collectOnTemporary,
            collectStat2,
            fromOption
        );
    }

    /// <summary>
    /// Prefixes the column options with the ANSI COLUMN keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCollectColumn CollectColumn(
        TdCollectColumnOptions columnOptions,
        Comments comments = default
    )
    {
        return CreateCollectColumn(
            column: SqlEmit.Instance.Keyword(AnsiKeyword.Column, comments),
            columnOptions: columnOptions
        );
    }

    /// <summary>
    /// Stores the COLUMN keyword and options as given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCollectColumn CreateCollectColumn(
        SqlKeyword column,
        TdCollectColumnOptions columnOptions
    )
    {
        return new TdCollectColumn(column, columnOptions);
    }

    /// <summary>
    /// Builds an optional AS before the statistics name; a null aas defers to
    /// collectColumnAsStatisticsAasDefaultValue.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCollectColumnAsStatistics CollectColumnAsStatistics(
        SqlName statiticsName,
        bool? aas = null,
        Comments comments = default
    )
    {
        return CreateCollectColumnAsStatistics(
            aas: (aas ?? collectColumnAsStatisticsAasDefaultValue)
                ? SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments)
                : Option<SqlKeyword>.Empty,
            statiticsName: statiticsName
        );
    }

    /// <summary>
    /// Takes the optional AS already wrapped and places it before the name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCollectColumnAsStatistics CreateCollectColumnAsStatistics(
        Option<SqlKeyword> aas,
        SqlName statiticsName
    )
    {
        return new TdCollectColumnAsStatistics(aas, statiticsName);
    }
}

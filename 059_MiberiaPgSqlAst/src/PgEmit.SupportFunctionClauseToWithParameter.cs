/*
 * Builds PostgreSQL syntax-tree nodes for DDL pieces such as index creation, column constraints,
 * table options and routine clauses. Each node has a public builder and an internal Create method.
 * The public builder makes the keyword and punctuator tokens itself, wraps nullable parts with
 * Option.New, swaps a null sequence for an Empty sequence, and resolves each nullable flag against
 * a class-level default field. The internal Create method only passes the finished parts to the
 * node's constructor, in the order they appear in the SQL text. Pg-only keywords come from
 * Instance.Keyword as PgKeyword, while ANSI keywords come from SqlEmit.Instance as SqlKeyword.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using ExcludeFromCodeCoverageAttribute = System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute;

namespace Miberia.Pg.Sql.Ast;

public partial class PgEmit
    : Emit
{
    /// <summary>
    /// Internal only and takes tokens that are already built; no public builder for it appears
    /// alongside. The caller must supply the rows keyword and the signed numeric literal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgRowsClause CreateRowsClause(
        SqlKeyword rows, 
        SqlSignedNumericLiteral resultRows)
        =>
        new (
            rows, 
            resultRows);

    /// <summary>
    /// Makes the SUPPORT keyword from the Pg keyword set and attaches the optional comments to it.
    /// The name is passed through unchanged as the support function.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgSupportFunctionClause SupportFunctionClause(
        SqlName functioName,
        Comments? comments = null)
        =>
        CreateSupportFunctionClause(
            Instance.Keyword(Ast.Keyword.Support, comments), 
            functioName);

    /// <summary>
    /// Takes the keyword as PgKeyword, not SqlKeyword, because SUPPORT comes from the Pg keyword
    /// set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgSupportFunctionClause CreateSupportFunctionClause(
        PgKeyword support, 
        SqlName functioName)
        =>
        new (
            support, 
            functioName);

    /// <summary>
    /// The WINDOW keyword comes from the ANSI keyword set, so this clause holds an SqlKeyword even
    /// though the node type is Pg-specific.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgWindowRoutineClause WindowRoutineClause(
        Comments? comments = null)
        =>
        CreateWindowRoutineClause(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Window, comments));

    /// <summary>
    /// Wraps the single keyword token; the node has no other parts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgWindowRoutineClause CreateWindowRoutineClause(
        SqlKeyword window)
        =>
        new (
            window);

    /// <summary>
    /// The same comments object is handed to both the CREATE and GROUP keywords. The role option
    /// stays optional through Option.New, so a group can be built from just a name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgCreateGroup CreateGroup(
        SqlName name,
        PgWithRoleOption? withRoleOption = null,
        Comments? comments = null)
        =>
        CreateCreateGroup(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Group, comments),
            name,
            Option.New(withRoleOption));

    /// <summary>
    /// Argument order follows the text CREATE GROUP name followed by the role option, and the
    /// constructor receives the parts in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgCreateGroup CreateCreateGroup(
        SqlKeyword create,
        SqlKeyword group,
        SqlName name,
        Option<PgWithRoleOption> withRoleOption)
        =>
        new (
            create, 
            group, 
            name, 
            withRoleOption);

    /// <summary>
    /// Each flag is three-valued. For example, concurrently true always adds CONCURRENTLY. False
    /// leaves it out as Option&lt;PgKeyword&gt;.Empty. Null falls back to
    /// createIndexConcurrentlyDefaultValue. The only flag works the same way with
    /// createIndexOnlyDefaultValue and the ANSI ONLY keyword. CREATE, INDEX and ON are always made,
    /// and every generated token shares the same comments. A null option sequence becomes an empty
    /// sequence, so the node never holds a null list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgCreateIndex CreateIndex(
        SqlIndexDefinition indexDefinition,
        SqlCreateIndexProperties? properties = null,
        bool? concurrently = null,
        SqlIfNotExists? ifNotExists = null,
        SqlName? indexName = null,
        bool? only = null,
        Sequence<ISqlCreateIndexOption?>? indexOption = null,
        Comments? comments = null)
        =>
        CreateCreateIndex(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments),
            Option.New(properties),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments),
            (concurrently ?? createIndexConcurrentlyDefaultValue) 
                ? Instance.Keyword(Ast.Keyword.Concurrently, comments) 
                : Option<PgKeyword>.Empty,
            Option.New(ifNotExists),
            Option.New(indexName),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
            (only ?? createIndexOnlyDefaultValue) 
                ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Only, comments) 
                : Option<SqlKeyword>.Empty,
            indexDefinition,
            indexOption ?? Sequence<ISqlCreateIndexOption?>.Empty);

    /// <summary>
    /// Parameter order mirrors token order: CREATE, properties, INDEX, CONCURRENTLY, IF NOT EXISTS,
    /// name, ON, ONLY, definition, options. Reordering these arguments would reorder the node's
    /// parts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgCreateIndex CreateCreateIndex(
        SqlKeyword create,
        Option<SqlCreateIndexProperties> properties,
        SqlKeyword index,
        Option<PgKeyword> concurrently,
        Option<SqlIfNotExists> ifNotExists,
        Option<SqlName> indexName,
        SqlKeyword on,
        Option<SqlKeyword> only,
        SqlIndexDefinition indexDefinition,
        Sequence<ISqlCreateIndexOption?> indexOption)
        =>
        new (
            create, 
            properties,
            index,
            concurrently,
            ifNotExists,
            indexName,
            on,
            only,
            indexDefinition,
            indexOption);

    /// <summary>
    /// NULLS and DISTINCT are always made. NOT goes between them only when not, or
    /// nullsDistinctOptionNotDefaultValue if not is null, is true, so false yields NULLS DISTINCT
    /// and true yields NULLS NOT DISTINCT.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgNullsDistinctOption NullsDistinctOption(
        bool? not = null,
        Comments? comments = null)
        =>
        CreateNullsDistinctOption(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Nulls, comments),
            (not ?? nullsDistinctOptionNotDefaultValue)
                ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments)
                : Option<SqlKeyword>.Empty,
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Distinct, comments));

    /// <summary>
    /// The optional NOT sits in the middle position, so callers must pass an Option, using Empty
    /// when the negation is absent.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgNullsDistinctOption CreateNullsDistinctOption(
        SqlKeyword nulls,
        Option<SqlKeyword> not,
        SqlKeyword distinct)
        =>
        new (
            nulls, 
            not,
            distinct);

    /// <summary>
    /// No keyword is made here, which is why this builder takes no comments parameter. Only the
    /// name and the optional argument list are kept.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgOpClass OpClass(
        SqlName name,
        SqlArgumentList? arguments = null)
        =>
        CreateOpClass(
            name,
            Option.New(arguments));

    /// <summary>
    /// Arguments arrive already wrapped as an Option, so this method passes them on without
    /// resolving anything.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgOpClass CreateOpClass(
        SqlName name,
        Option<SqlArgumentList> arguments)
        =>
        new (
            name, 
            arguments);

    /// <summary>
    /// The parentheses are optional tokens, each controlled by its own flag and its own default
    /// field. Each is resolved separately, so one bracket can be present without the other if the
    /// caller asks for it. A null element list becomes an empty sequence, and the optional USING
    /// clause is wrapped with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgTableIndexDefinition TableIndexDefinition(
        SqlName tableName,
        PgUsing? @using = null,
        bool? lpar = null,
        Sequence<SqlIndexElement, SqlComma>? elementList = null,
        bool? rpar = null,
        Comments? comments = null)
        =>
        CreateTableIndexDefinition(
            tableName, 
            Option.New(@using),
            (lpar ?? tableIndexDefinitionLparDefaultValue)
                ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments)
                : Option<SqlPunctuator>.Empty,
            elementList ?? Sequence<SqlIndexElement, SqlComma>.Empty,
            (rpar ?? tableIndexDefinitionRparDefaultValue)
                ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
                : Option<SqlPunctuator>.Empty);

    /// <summary>
    /// Order here is table name, USING, left parenthesis, elements, right parenthesis. Both
    /// parentheses are Option&lt;SqlPunctuator&gt;, so the node allows either bracket to be
    /// missing.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgTableIndexDefinition CreateTableIndexDefinition(
        SqlName tableName,
        Option<PgUsing> @using,
        Option<SqlPunctuator> lpar,
        Sequence<SqlIndexElement, SqlComma> elementList,
        Option<SqlPunctuator> rpar)
        =>
        new (
            tableName, 
            @using, 
            lpar, 
            elementList, 
            rpar);

    /// <summary>
    /// UNLOGGED is taken from the Pg logged/unlogged keyword set, not the general keyword set, and
    /// gets the optional comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgUnloggedStartOption UnloggedStartOption(
        Comments? comments = null)
        =>
        CreateUnloggedStartOption(
            Instance.LoggedUnloggedKeyword(Ast.LoggedUnloggedKeyword.Unlogged, comments));

    /// <summary>
    /// Expects a PgLoggedUnloggedKeyword, so a plain PgKeyword or SqlKeyword cannot be passed here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgUnloggedStartOption CreateUnloggedStartOption(
        PgLoggedUnloggedKeyword unlogged)
        =>
        new (
            unlogged);

    /// <summary>
    /// Every input is optional. The CHECK keyword is always made, so calling this with no arguments
    /// still gives a node containing just CHECK. The name definition goes before CHECK, and the NO
    /// INHERIT option goes after the body.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgCheckColumnConstraint CheckColumnConstraint(
        SqlConstraintNameDefinition? nameDefinition = null, 
        SqlCheckBody? body = null, 
        PgNoInheritOption? noInherit = null, 
        Comments? comments = null)
        =>
        CreateCheckColumnConstraint(
            Option.New(nameDefinition),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Check, comments),
            Option.New(body),
            Option.New(noInherit));

    /// <summary>
    /// Nothing is validated here. The constructor receives the optional name, the keyword, the
    /// optional body and the optional NO INHERIT option exactly as given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgCheckColumnConstraint CreateCheckColumnConstraint(
        Option<SqlConstraintNameDefinition> nameDefinition, 
        SqlKeyword check, 
        Option<SqlCheckBody> body, 
        Option<PgNoInheritOption> noInherit)
        =>
        new (
            nameDefinition, 
            check, 
            body, 
            noInherit);

    /// <summary>
    /// DEFERRABLE is always made. NOT goes before it only when not is true, or when not is null and
    /// columnConstraintDeferrableNotDefaultValue is true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgColumnConstraintDeferrable ColumnConstraintDeferrable(
        bool? not = null,
        Comments? comments = null)
        =>
        CreateColumnConstraintDeferrable(
            (not ?? columnConstraintDeferrableNotDefaultValue)
                ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments)
                : Option<SqlKeyword>.Empty,
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Deferrable, comments));

    /// <summary>
    /// The optional NOT comes first so that the node reads NOT DEFERRABLE when both parts are
    /// present.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgColumnConstraintDeferrable CreateColumnConstraintDeferrable(
        Option<SqlKeyword> not, 
        SqlKeyword deferrable)
        =>
        new (
            not, 
            deferrable);

    /// <summary>
    /// No keyword is made and no comments are accepted. The optional name definition goes before
    /// the generated clause supplied by the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgColumnConstraintGenerated ColumnConstraintGenerated(
        SqlGeneratedClause generatedClause,
        SqlConstraintNameDefinition? nameDefinition = null)
        =>
        CreateColumnConstraintGenerated(
            Option.New(nameDefinition), 
            generatedClause);

    /// <summary>
    /// Passes the optional name and the generated clause to the constructor in text order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgColumnConstraintGenerated CreateColumnConstraintGenerated(
        Option<SqlConstraintNameDefinition> nameDefinition, 
        SqlGeneratedClause generatedClause)
        =>
        new (
            nameDefinition, 
            generatedClause);

    /// <summary>
    /// Makes the ANSI INITIALLY keyword with the comments. The DEFERRED or IMMEDIATE keyword must
    /// come from the caller, already built.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgColumnConstraintInitially ColumnConstraintInitially(
        PgDeferredOrImmediateKeyword deferrableOrImmediate,
        Comments? comments = null)
        =>
        CreateColumnConstraintInitially(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Initially, comments),
            deferrableOrImmediate);

    /// <summary>
    /// The second part is typed as PgDeferredOrImmediateKeyword, so only that keyword set fits
    /// here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgColumnConstraintInitially CreateColumnConstraintInitially(
        SqlKeyword initially,
        PgDeferredOrImmediateKeyword deferrableOrImmediate)
        =>
        new (
            initially, 
            deferrableOrImmediate);

    /// <summary>
    /// The expression is required by the node. When expr is null, it is replaced with the result of
    /// SqlEmit.Instance.ParenthesizedExpr(null) instead of being left out. The keyword passed
    /// through the aas parameter is built from Keyword.Aas, and STORED comes from the Pg keyword
    /// set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgGeneratedAsStored GeneratedAsStored(
        SqlParenthesizedExpr? expr = null,
        Comments? comments = null)
        =>
        CreateGeneratedAsStored(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments),
            expr ?? SqlEmit.Instance.ParenthesizedExpr(null),
            Instance.Keyword(Ast.Keyword.Stored, comments));

    /// <summary>
    /// All three parts are required here, unlike the public builder, which fills in the expression
    /// itself.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgGeneratedAsStored CreateGeneratedAsStored(
        SqlKeyword aas,
        SqlParenthesizedExpr expr,
        PgKeyword stored)
        =>
        new (
            aas, 
            expr,
            stored);

    /// <summary>
    /// NO is an ANSI keyword and INHERIT a Pg keyword. Both are made with the same comments, so a
    /// call always yields the two-token phrase.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgNoInheritOption NoInheritOption(
        Comments? comments = null)
        =>
        CreateNoInheritOption(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments),
            Instance.Keyword(Ast.Keyword.Inherit, comments));

    /// <summary>
    /// The mixed token types match where each keyword is defined: SqlKeyword for NO and PgKeyword
    /// for INHERIT.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgNoInheritOption CreateNoInheritOption(
        SqlKeyword no, 
        PgKeyword inherit)
        =>
        new (
            no, 
            inherit);

    /// <summary>
    /// The unique specification is required. The name definition and the index parameters are
    /// optional and are wrapped with Option.New, placed before and after it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgUniqueColumnConstraint UniqueColumnConstraint(
        SqlUniqueSpecification unique,
        SqlConstraintNameDefinition? nameDefinition = null,
        PgIndexParameters? indexParameter = null)
        =>
        CreateUniqueColumnConstraint(
            Option.New(nameDefinition),
            unique,
            Option.New(indexParameter));

    /// <summary>
    /// Constructor order is name definition, unique specification, index parameters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgUniqueColumnConstraint CreateUniqueColumnConstraint(
        Option<SqlConstraintNameDefinition> nameDefinition, 
        SqlUniqueSpecification unique, 
        Option<PgIndexParameters> indexParameter)
        =>
        new (
            nameDefinition,
            unique, 
            indexParameter);

    /// <summary>
    /// Makes only the ANSI DROP keyword, so the node holds a single token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgDropCommitAction DropCommitAction(
        Comments? comments = null)
        =>
        CreateDropCommitAction(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments));

    /// <summary>
    /// Wraps the given DROP keyword as the node's only part.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgDropCommitAction CreateDropCommitAction(
        SqlKeyword drop)
        =>
        new (
            drop);

    /// <summary>
    /// Unlike the table index definition, both parentheses are always made here. A null or empty
    /// name list therefore still gives INHERITS followed by a pair of parentheses with nothing
    /// between them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgInherits Inherits(
        Sequence<SqlName, SqlComma>? tableNames = null,
        Comments? comments = null)
        =>
        CreateInherits(
            Instance.Keyword(Ast.Keyword.Inherits, comments),
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar,comments),
            tableNames ?? Sequence<SqlName, SqlComma>.Empty,
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar,comments));

    /// <summary>
    /// Takes the parentheses as plain SqlPunctuator, not Option, because this node always contains
    /// both.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgInherits CreateInherits(
        PgKeyword inherits, 
        SqlPunctuator lpar,
        Sequence<SqlName, SqlComma> tableNames,
        SqlPunctuator rpar)
        =>
        new (
            inherits, 
            lpar, 
            tableNames, 
            rpar);

    /// <summary>
    /// PARTITION, BY and both parentheses are always made with the same comments. The caller
    /// supplies the range, list or hash keyword, and a null element list becomes an empty sequence
    /// between the parentheses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgPartitionBy PartitionBy(
        PgRangeOrListOrHashKeyword byOption,
        Sequence<ISqlPartitionByElement, SqlComma>? elements = null,
        Comments? comments = null)
        =>
        CreatePartitionBy(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
            byOption,
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
            elements ?? Sequence<ISqlPartitionByElement, SqlComma>.Empty,
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));

    /// <summary>
    /// Part order is PARTITION, BY, strategy keyword, left parenthesis, elements, right
    /// parenthesis.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgPartitionBy CreatePartitionBy(
        SqlKeyword partition,
        SqlKeyword by, 
        PgRangeOrListOrHashKeyword byOption,
        SqlPunctuator lpar, 
        Sequence<ISqlPartitionByElement, SqlComma> elements,
        SqlPunctuator rpar)
        =>
        new (
            partition, 
            by, 
            byOption, 
            lpar, 
            elements, 
            rpar);

    /// <summary>
    /// The expression is required. The collation and the operator class name are optional and are
    /// wrapped with Option.New; this builder makes no tokens of its own.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgPartitionByElement PartitionByElement(
        SqlExpr expr,
        SqlCollate? collate = null,
        SqlName? opClass = null)
        =>
        CreatePartitionByElement(
            expr, 
            Option.New(collate), 
            Option.New(opClass));

    /// <summary>
    /// Passes the expression, collation and operator class to the constructor in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgPartitionByElement CreatePartitionByElement(
        SqlExpr expr,
        Option<SqlCollate> collate,
        Option<SqlName> opClass)
        =>
        new (
            expr, 
            collate, 
            opClass);

    /// <summary>
    /// Pairs the TABLESPACE keyword with the given name. The result is also the input that
    /// UsingParameter expects.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgTableSpace TableSpace(
        SqlName tablespaceName,
        Comments? comments = null)
        =>
        CreateTableSpace(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Tablespace, comments),
            tablespaceName);

    /// <summary>
    /// Both parts are required, so a tablespace node always holds the keyword and a name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgTableSpace CreateTableSpace(
        SqlKeyword tablespace,
        SqlName tablespaceName)
        =>
        new (
            tablespace,
            tablespaceName);

    /// <summary>
    /// Makes the ANSI USING keyword followed by the access method name. This node is what
    /// TableIndexDefinition accepts as its optional USING part.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgUsing Using(
        SqlName method, 
        Comments? comments = null)
        => 
        CreateUsing(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), 
            method);

    /// <summary>
    /// Wraps the keyword and the method name in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgUsing CreateUsing(
        SqlKeyword @using,
        SqlName method)
        =>
        new (
            @using, 
            method);

    /// <summary>
    /// WITH and both parentheses are always made. With no storage parameters the list is empty,
    /// which is the form WithParameter builds when it gets no clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgWithClause WithClause(
        Sequence<SqlNameExprValue, SqlComma>? storageParameters = null,
        Comments? comments = null)
        =>
        CreateWithClause(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar,comments),
            storageParameters ?? Sequence<SqlNameExprValue, SqlComma>.Empty,
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar,comments));

    /// <summary>
    /// Parts go in text order: WITH, left parenthesis, parameters, right parenthesis.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgWithClause CreateWithClause(
        SqlKeyword with,
        SqlPunctuator lpar,
        Sequence<SqlNameExprValue, SqlComma> storageParameters,
        SqlPunctuator rpar)
        =>
        new (
            with,
            lpar,
            storageParameters,
            rpar);

    /// <summary>
    /// Combines the ANSI WITHOUT keyword with the Pg OIDS keyword. The comments go on both.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgWithOutClause WithOutClause(
        Comments? comments = null)
        =>
        CreateWithOutClause(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Without, comments),
            Instance.Keyword(Ast.Keyword.Oids, comments));

    /// <summary>
    /// Token types follow their sources: SqlKeyword for WITHOUT and PgKeyword for OIDS.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgWithOutClause CreateWithOutClause(
        SqlKeyword without,
        PgKeyword oids)
        =>
        new (
            without, 
            oids);

    /// <summary>
    /// INCLUDE comes from the Pg keyword set. The parentheses are always made, and a null column
    /// list becomes an empty sequence between them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgIncludeParameter IncludeParameter(
        Sequence<SqlName, SqlComma>? columnName = null,
        Comments? comments = null)
        =>
        CreateIncludeParameter(
            Instance.Keyword(Ast.Keyword.Include, comments), 
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
            columnName ?? Sequence<SqlName, SqlComma>.Empty,
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));

    /// <summary>
    /// Parentheses are required parts here, matching the public builder, which always makes them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgIncludeParameter CreateIncludeParameter(
        PgKeyword include, 
        SqlPunctuator lpar,
        Sequence<SqlName, SqlComma> columnName, 
        SqlPunctuator rpar)
        =>
        new (
            include, 
            lpar, 
            columnName, 
            rpar);

    /// <summary>
    /// Makes USING and INDEX as two separate ANSI keywords, followed by a tablespace clause the
    /// caller has already built, for example with TableSpace.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgUsingParameter UsingParameter(
        PgTableSpace tableSpaceClause,
        Comments? comments = null)
        =>
        CreateUsingParameter(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments),
            tableSpaceClause);

    /// <summary>
    /// Order is USING, INDEX, then the tablespace clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgUsingParameter CreateUsingParameter(
        SqlKeyword @using,
        SqlKeyword index,
        PgTableSpace tableSpaceClause)
        =>
        new (
            @using,
            index,
            tableSpaceClause);

    /// <summary>
    /// When with is null, a default clause is built through Instance.WithClause() with no
    /// arguments, so the result is WITH followed by parentheses around an empty parameter list and
    /// no comments. The node therefore never lacks its clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public
    PgWithParameter WithParameter(
        PgWithClause? with = null)
        =>
        CreateWithParameter(
            with ?? Instance.WithClause());

    /// <summary>
    /// Requires an already built WITH clause, because defaults are applied only in the public
    /// builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    PgWithParameter CreateWithParameter(
        PgWithClause with)
        =>
        new (
            with);
}

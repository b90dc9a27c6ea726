/*
 * Builds immutable syntax-tree nodes for table, type and cursor declarations, each through a pair
 * of methods. The public method takes caller-friendly arguments such as nullable flags, nullable
 * sequences and enum values. It turns them into keyword and punctuator tokens through Instance,
 * wraps optional parts in Option and replaces null sequences with Sequence.Empty. It then hands
 * the pieces to an internal Create method that only forwards them to the node constructor. Within
 * one public call, the same Comments value goes to every token that call creates, and a null
 * boolean flag falls back to a per-flag default field of the class.
 */
using System;
using Zenletia.Common.AST;
using System.Collections.Immutable;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using CanBeNull = JetBrains.Annotations.CanBeNullAttribute;
using ItemNotNull = JetBrains.Annotations.ItemNotNullAttribute;
using Pure = JetBrains.Annotations.PureAttribute;
using System.Diagnostics.CodeAnalysis;
#nullable enable

namespace Miberia.AnsiSql.AST
{  
    public partial class SqlEmit : Emit
    {
/// <summary>
/// Produces the AS-subquery clause. The column list and the data-filling option are wrapped as
/// optional parts, and the Aas keyword, carrying the supplied comments, is emitted only when the
/// resolved flag is true.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlAsSubqueryClause AsSubqueryClause([NotNull] SqlSubQuery tableSubquery, [CanBeNull] SqlColumnNameList columnNameList = default, bool? aas = default, SqlDataFillingOption withOrWithoutData = default, Comments comments = default)
{
    // A null aas leaves the choice to the class default field; an explicit true or false always
    // overrides that default.
    bool noEmpty_aas = aas ?? asSubqueryClauseAasDefaultValue;
    // The argument order differs from the public signature: the column list comes first, then the
    // keyword, the subquery and the filling option, matching the constructor's layout.
    return CreateAsSubqueryClause(Option.New(columnNameList), noEmpty_aas ? Instance.Keyword(AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, tableSubquery, Option.New(withOrWithoutData));
}

/// <summary>
/// Does no defaulting of its own, so every Option and the subquery must already be in final form
/// when a caller reaches this method directly.
/// </summary>
[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlAsSubqueryClause CreateAsSubqueryClause(Option<SqlColumnNameList> columnNameList, Option<SqlKeyword> aas, [NotNull] SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData)
{
    return new SqlAsSubqueryClause(columnNameList, aas, tableSubquery, withOrWithoutData);
}
/// <summary>
/// Builds a node holding the single Cluster keyword, and the comments are attached to that keyword.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlCluster Cluster(Comments comments = default)
{
    return CreateCluster(Instance.Keyword(AST.Keyword.Cluster, comments));
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlCluster CreateCluster([NotNull] SqlKeyword cluster)
{
    return new SqlCluster(cluster);
}
/// <summary>
/// Builds CLUSTER ... BY with an optional parenthesised expression list. The By keyword is always
/// emitted, while each parenthesis depends on its own flag.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlClusterBy ClusterBy([NotNull] SqlClusterStart cluster, bool? lpar = default, [CanBeNull] Sequence<SqlExpr, SqlComma> elementList = default, bool? rpar = default, Comments comments = default)
{
    // Each parenthesis flag is resolved against its own default field, so a caller who overrides
    // one flag still gets the default for the other.
    bool noEmpty_lpar = lpar ?? clusterByLparDefaultValue;
    bool noEmpty_rpar = rpar ?? clusterByRparDefaultValue;
    // A null element list becomes Sequence.Empty, so the node never holds a null list. The same
    // comments object is attached to By and to each parenthesis that gets created.
    return CreateClusterBy(cluster, Instance.Keyword(AST.Keyword.By, comments), noEmpty_lpar ? Instance.Punctuator(AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, elementList ?? Sequence<SqlExpr, SqlComma>.Empty, noEmpty_rpar ? Instance.Punctuator(AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlClusterBy CreateClusterBy([NotNull] SqlClusterStart cluster, [NotNull] SqlKeyword by, Option<SqlPunctuator> lpar, [NotNull] Sequence<SqlExpr, SqlComma> elementList, Option<SqlPunctuator> rpar)
{
    return new SqlClusterBy(cluster, by, lpar, elementList, rpar);
}
/// <summary>
/// Creates no keyword tokens, so it takes no Comments parameter. The column type is optional, and a
/// null option list becomes empty.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlColumnDefinition ColumnDefinition([NotNull] SqlName columnName, [CanBeNull] SqlDataType columnType = default, [CanBeNull] Sequence<ISqlColumnDefinitionOption> columnOptions = default)
{
    return CreateColumnDefinition(columnName, Option.New(columnType), columnOptions ?? Sequence<ISqlColumnDefinitionOption>.Empty);
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlColumnDefinition CreateColumnDefinition([NotNull] SqlName columnName, Option<SqlDataType> columnType, [NotNull] Sequence<ISqlColumnDefinitionOption> columnOptions)
{
    return new SqlColumnDefinition(columnName, columnType, columnOptions);
}
/// <summary>
/// Assembles a CREATE TABLE node from a prebuilt start and a table name. Null property and option
/// sequences become empty, and the contents source is held as an optional part.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlCreateTable CreateTable([NotNull] ISqlCreateTableStart tableStart, [NotNull] SqlName tableName, [CanBeNull] Sequence<ISqlCreateTableProperty> propertiesOptions = default, [CanBeNull] ISqlTableContentsSource tableContentsSource = default, [CanBeNull] Sequence<ISqlCreateTableOption> createTableOptions = default)
{
    return CreateCreateTable(tableStart, tableName, propertiesOptions ?? Sequence<ISqlCreateTableProperty>.Empty, Option.New(tableContentsSource), createTableOptions ?? Sequence<ISqlCreateTableOption>.Empty);
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlCreateTable CreateCreateTable([NotNull] ISqlCreateTableStart tableStart, [NotNull] SqlName tableName, [NotNull] Sequence<ISqlCreateTableProperty> propertiesOptions, Option<ISqlTableContentsSource> tableContentsSource, [NotNull] Sequence<ISqlCreateTableOption> createTableOptions)
{
    return new SqlCreateTable(tableStart, tableName, propertiesOptions, tableContentsSource, createTableOptions);
}
/// <summary>
/// Emits the On and Commit keywords followed by the supplied commit action, and both keywords share
/// the same comments.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlCreateTableOnCommit CreateTableOnCommit([NotNull] ISqlCommitAction commitAction, Comments comments = default)
{
    return CreateCreateTableOnCommit(Instance.Keyword(AST.Keyword.On, comments), Instance.Keyword(AST.Keyword.Commit, comments), commitAction);
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlCreateTableOnCommit CreateCreateTableOnCommit([NotNull] SqlKeyword on, [NotNull] SqlKeyword commit, [NotNull] ISqlCommitAction commitAction)
{
    return new SqlCreateTableOnCommit(on, commit, commitAction);
}
/// <summary>
/// Builds the CREATE ... TABLE prefix. Its parts are passed in this order: Create, orReplace,
/// tableScope, Table, ifNotExists. Each of the three modifiers is wrapped as an optional part.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlCreateTableStart CreateTableStart(SqlOrReplace orReplace = default, SqlTableScope tableScope = default, SqlIfNotExists ifNotExists = default, Comments comments = default)
{
    return CreateCreateTableStart(Instance.Keyword(AST.Keyword.Create, comments), Option.New(orReplace), Option.New(tableScope), Instance.Keyword(AST.Keyword.Table, comments), Option.New(ifNotExists));
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlCreateTableStart CreateCreateTableStart([NotNull] SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlTableScope> tableScope, [NotNull] SqlKeyword table, Option<SqlIfNotExists> ifNotExists)
{
    return new SqlCreateTableStart(create, orReplace, tableScope, table, ifNotExists);
}
/// <summary>
/// Has the same layout as CreateTableStart, except that the leading keyword is Declare instead of
/// Create.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlDeclareTableStart DeclareTableStart(SqlOrReplace orReplace = default, SqlTableScope tableScope = default, SqlIfNotExists ifNotExists = default, Comments comments = default)
{
    return CreateDeclareTableStart(Instance.Keyword(AST.Keyword.Declare, comments), Option.New(orReplace), Option.New(tableScope), Instance.Keyword(AST.Keyword.Table, comments), Option.New(ifNotExists));
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlDeclareTableStart CreateDeclareTableStart([NotNull] SqlKeyword declare, Option<SqlOrReplace> orReplace, Option<SqlTableScope> tableScope, [NotNull] SqlKeyword table, Option<SqlIfNotExists> ifNotExists)
{
    return new SqlDeclareTableStart(declare, orReplace, tableScope, table, ifNotExists);
}
/// <summary>
/// Both parentheses are always created here, so with the column list omitted the node still holds
/// both punctuators around Sequence.Empty.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlIncludeColumns IncludeColumns(Sequence<SqlColumnNameElement, SqlComma> columnList = default, Comments comments = default)
{
    return CreateIncludeColumns(Instance.Keyword(AST.Keyword.Include, comments), Instance.Punctuator(AST.Punctuator.Lpar, comments), columnList ?? Sequence<SqlColumnNameElement, SqlComma>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments));
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlIncludeColumns CreateIncludeColumns([NotNull] SqlKeyword include, [NotNull] SqlPunctuator lpar, [NotNull] Sequence<SqlColumnNameElement, SqlComma> columnList, [NotNull] SqlPunctuator rpar)
{
    return new SqlIncludeColumns(include, lpar, columnList, rpar);
}
/// <summary>
/// The caller supplies the including/excluding keyword, and it is followed by a fixed Defaults
/// keyword that carries the comments.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlLikeClauseColumnDefaultOption LikeClauseColumnDefaultOption([NotNull] SqlIncludingOrExcludingKeyword keyword, Comments comments = default)
{
    return CreateLikeClauseColumnDefaultOption(keyword, Instance.Keyword(AST.Keyword.Defaults, comments));
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlLikeClauseColumnDefaultOption CreateLikeClauseColumnDefaultOption([NotNull] SqlIncludingOrExcludingKeyword keyword, [NotNull] SqlKeyword defaults)
{
    return new SqlLikeClauseColumnDefaultOption(keyword, defaults);
}
/// <summary>
/// Same shape as the default option, but the fixed keyword is Generated.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlLikeClauseGenerationOption LikeClauseGenerationOption([NotNull] SqlIncludingOrExcludingKeyword keyword, Comments comments = default)
{
    return CreateLikeClauseGenerationOption(keyword, Instance.Keyword(AST.Keyword.Generated, comments));
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlLikeClauseGenerationOption CreateLikeClauseGenerationOption([NotNull] SqlIncludingOrExcludingKeyword keyword, [NotNull] SqlKeyword generated)
{
    return new SqlLikeClauseGenerationOption(keyword, generated);
}
/// <summary>
/// Same shape again, with the fixed keyword Identity.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlLikeClauseIdentityOption LikeClauseIdentityOption([NotNull] SqlIncludingOrExcludingKeyword keyword, Comments comments = default)
{
    return CreateLikeClauseIdentityOption(keyword, Instance.Keyword(AST.Keyword.Identity, comments));
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlLikeClauseIdentityOption CreateLikeClauseIdentityOption([NotNull] SqlIncludingOrExcludingKeyword keyword, [NotNull] SqlKeyword identity)
{
    return new SqlLikeClauseIdentityOption(keyword, identity);
}
/// <summary>
/// Always creates both parentheses, unlike ClusterBy, where they are optional. A null element list
/// becomes empty, and the comments go to all four created tokens.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlPartitionBy PartitionBy(Sequence<ISqlPartitionByElement, SqlComma> elements = default, Comments comments = default)
{
    return CreatePartitionBy(Instance.Keyword(AST.Keyword.Partition, comments), Instance.Keyword(AST.Keyword.By, comments), Instance.Punctuator(AST.Punctuator.Lpar, comments), elements ?? Sequence<ISqlPartitionByElement, SqlComma>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments));
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlPartitionBy CreatePartitionBy([NotNull] SqlKeyword partition, [NotNull] SqlKeyword by, [NotNull] SqlPunctuator lpar, [NotNull] Sequence<ISqlPartitionByElement, SqlComma> elements, [NotNull] SqlPunctuator rpar)
{
    return new SqlPartitionBy(partition, by, lpar, elements, rpar);
}
/// <summary>
/// Builds INDEX, then the name, then parenthesised columns, then an optional include-columns part.
/// The parentheses are always created, and a null column list becomes empty.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlSecondaryIndex SecondaryIndex([NotNull] SqlName indexName, Sequence<SqlColumnNameElement, SqlComma> columnList = default, SqlIncludeColumns includeColumns = default, Comments comments = default)
{
    return CreateSecondaryIndex(Instance.Keyword(AST.Keyword.Index, comments), indexName, Instance.Punctuator(AST.Punctuator.Lpar, comments), columnList ?? Sequence<SqlColumnNameElement, SqlComma>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments), Option.New(includeColumns));
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlSecondaryIndex CreateSecondaryIndex([NotNull] SqlKeyword index, [NotNull] SqlName indexName, [NotNull] SqlPunctuator lpar, [NotNull] Sequence<SqlColumnNameElement, SqlComma> columnList, [NotNull] SqlPunctuator rpar, Option<SqlIncludeColumns> includeColumns)
{
    return new SqlSecondaryIndex(index, indexName, lpar, columnList, rpar, includeColumns);
}
/// <summary>
/// Creates only the two parentheses around the comma-separated elements, so those punctuators are
/// the only places the comments land.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlTableElementList TableElementList(Sequence<ISqlTableElement, SqlComma> tableElements = default, Comments comments = default)
{
    return CreateTableElementList(Instance.Punctuator(AST.Punctuator.Lpar, comments), tableElements ?? Sequence<ISqlTableElement, SqlComma>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments));
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlTableElementList CreateTableElementList([NotNull] SqlPunctuator lpar, [NotNull] Sequence<ISqlTableElement, SqlComma> tableElements, [NotNull] SqlPunctuator rpar)
{
    return new SqlTableElementList(lpar, tableElements, rpar);
}
/// <summary>
/// The Like keyword comes first, then the source table name and any options; a null options
/// sequence becomes empty.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlTableLikeClause TableLikeClause([NotNull] SqlName sourceTable, Sequence<SqlTableLikeClauseOption> likeClauseOptions = default, Comments comments = default)
{
    return CreateTableLikeClause(Instance.Keyword(AST.Keyword.Like, comments), sourceTable, likeClauseOptions ?? Sequence<SqlTableLikeClauseOption>.Empty);
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlTableLikeClause CreateTableLikeClause([NotNull] SqlKeyword like, [NotNull] SqlName sourceTable, [NotNull] Sequence<SqlTableLikeClauseOption> likeClauseOptions)
{
    return new SqlTableLikeClause(like, sourceTable, likeClauseOptions);
}
/// <summary>
/// The period specification is required and the begin/end arguments are optional. A null
/// column-list sequence becomes empty, and no tokens are created here, so there is no Comments
/// parameter.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlTablePeriodDefinition TablePeriodDefinition([NotNull] SqlPeriodSpecification periodSpecification, SqlArgumentList periodBeginEnd = default, [CanBeNull] Sequence<SqlAddSystemTimePeriodColumnList> periodColumnList = default)
{
    return CreateTablePeriodDefinition(periodSpecification, Option.New(periodBeginEnd), periodColumnList ?? Sequence<SqlAddSystemTimePeriodColumnList>.Empty);
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlTablePeriodDefinition CreateTablePeriodDefinition([NotNull] SqlPeriodSpecification periodSpecification, Option<SqlArgumentList> periodBeginEnd, [NotNull] Sequence<SqlAddSystemTimePeriodColumnList> periodColumnList)
{
    return new SqlTablePeriodDefinition(periodSpecification, periodBeginEnd, periodColumnList);
}
/// <summary>
/// Both keywords arrive as enum values that Instance maps to tokens. The local/global token is
/// created only when the nullable enum has a value, and it is then converted to an Option.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlTemporaryScope TemporaryScope([NotNull] TempOrTemporaryKeyword temporaryKeyword, LocalGlobalKeyword? keyword = default, Comments comments = default)
{
    // The local/global part is passed first to the internal method, even though it is the second
    // parameter of the public method.
    return CreateTemporaryScope(keyword.HasValue ? (Option<SqlLocalGlobalKeyword>)Instance.LocalGlobalKeyword(keyword.Value, comments) : Option<SqlLocalGlobalKeyword>.Empty, Instance.TempOrTemporaryKeyword(temporaryKeyword, comments));
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlTemporaryScope CreateTemporaryScope(Option<SqlLocalGlobalKeyword> keyword, [NotNull] SqlTempOrTemporaryKeyword temporaryKeyword)
{
    return new SqlTemporaryScope(keyword, temporaryKeyword);
}
/// <summary>
/// Builds the fixed three-keyword sequence With, System, Versioning, and all three carry the same
/// comments.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlWithSystemVersioning WithSystemVersioning(Comments comments = default)
{
    return CreateWithSystemVersioning(Instance.Keyword(AST.Keyword.With, comments), Instance.Keyword(AST.Keyword.System, comments), Instance.Keyword(AST.Keyword.Versioning, comments));
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlWithSystemVersioning CreateWithSystemVersioning([NotNull] SqlKeyword with, [NotNull] SqlKeyword system, [NotNull] SqlKeyword versioning)
{
    return new SqlWithSystemVersioning(with, system, versioning);
}
/// <summary>
/// The start and the name are required, and a null body is wrapped as an optional part.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlCreateType CreateType([NotNull] SqlCreateTypeStart typeStart, [NotNull] SqlName typeName, [CanBeNull] SqlCreateTypeBaseBody createTypeBody = default)
{
    return CreateCreateType(typeStart, typeName, Option.New(createTypeBody));
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlCreateType CreateCreateType([NotNull] SqlCreateTypeStart typeStart, [NotNull] SqlName typeName, Option<SqlCreateTypeBaseBody> createTypeBody)
{
    return new SqlCreateType(typeStart, typeName, createTypeBody);
}
/// <summary>
/// All three parts are optional and only wrapped here; CreateCreateTypeBody decides which
/// constructor overload is used.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlCreateTypeBody CreateTypeBody(SqlCreateTypeSubtypeClause subtypeClause = default, SqlCreateTypeDefinition typeDefinition = default, SqlCreateTypeOptionList optionList = default)
{
    return CreateCreateTypeBody(Option.New(subtypeClause), Option.New(typeDefinition), Option.New(optionList));
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlCreateTypeBody CreateCreateTypeBody(Option<SqlCreateTypeSubtypeClause> subtypeClause, Option<SqlCreateTypeDefinition> typeDefinition, Option<SqlCreateTypeOptionList> optionList)
{
    // If none of the three parts is present, the overload that takes a LocationInfo by reference
    // is used with a default-initialized location. If at least one part exists, the plain
    // three-argument overload is called instead.
    if (!subtypeClause.HasValue && !typeDefinition.HasValue && !optionList.HasValue)
    {
        // A ref argument needs a variable, so this local holds default(LocationInfo) for the call
        // below.
        LocationInfo location_Instance = default;
        return new SqlCreateTypeBody(subtypeClause, typeDefinition, optionList, ref location_Instance);
    }
    return new SqlCreateTypeBody(subtypeClause, typeDefinition, optionList);
}
/// <summary>
/// Always emits the Aas keyword before the definition body, whereas AsSubqueryClause makes that
/// keyword optional.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlCreateTypeDefinition CreateTypeDefinition([NotNull] SqlCreateTypeDefinitionBody definitionBody, Comments comments = default)
{
    return CreateCreateTypeDefinition(Instance.Keyword(AST.Keyword.Aas, comments), definitionBody);
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlCreateTypeDefinition CreateCreateTypeDefinition([NotNull] SqlKeyword aas, [NotNull] SqlCreateTypeDefinitionBody definitionBody)
{
    return new SqlCreateTypeDefinition(aas, definitionBody);
}
/// <summary>
/// Takes either a table element or a custom type element, as a Choice, and passes it through
/// unchanged.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlCreateTypeElement CreateTypeElement([NotNull] Choice<SqlTableElement, SqlCreateTypeCustomElement> typeElement)
{
    return CreateCreateTypeElement(typeElement);
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlCreateTypeElement CreateCreateTypeElement([NotNull] Choice<SqlTableElement, SqlCreateTypeCustomElement> typeElement)
{
    return new SqlCreateTypeElement(typeElement);
}
/// <summary>
/// Always creates the parentheses around the element list, and a null list becomes empty.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlCreateTypeElementList CreateTypeElementList(Sequence<SqlCreateTypeElement, SqlComma> elements = default, Comments comments = default)
{
    return CreateCreateTypeElementList(Instance.Punctuator(AST.Punctuator.Lpar, comments), elements ?? Sequence<SqlCreateTypeElement, SqlComma>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments));
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlCreateTypeElementList CreateCreateTypeElementList([NotNull] SqlPunctuator lpar, [NotNull] Sequence<SqlCreateTypeElement, SqlComma> elements, [NotNull] SqlPunctuator rpar)
{
    return new SqlCreateTypeElementList(lpar, elements, rpar);
}
/// <summary>
/// The optional Not keyword comes before the final/instantiable keyword. A null not flag falls back
/// to the class default, and both tokens share the comments.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlCreateTypeOption CreateTypeOption([NotNull] FinalInstantiableKeyword typeOption, bool? not = default, Comments comments = default)
{
    bool noEmpty_not = not ?? createTypeOptionNotDefaultValue;
    return CreateCreateTypeOption(noEmpty_not ? Instance.Keyword(AST.Keyword.Not, comments) : Option<SqlKeyword>.Empty, Instance.FinalInstantiableKeyword(typeOption, comments));
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlCreateTypeOption CreateCreateTypeOption(Option<SqlKeyword> not, [NotNull] SqlFinalInstantiableKeyword typeOption)
{
    return new SqlCreateTypeOption(not, typeOption);
}
/// <summary>
/// A null options argument becomes Sequence.Empty before the emptiness check in
/// CreateCreateTypeOptionList.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlCreateTypeOptionList CreateTypeOptionList([CanBeNull] Sequence<SqlCreateTypeBaseOption> options = default)
{
    return CreateCreateTypeOptionList(options ?? Sequence<SqlCreateTypeBaseOption>.Empty);
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlCreateTypeOptionList CreateCreateTypeOptionList([NotNull] Sequence<SqlCreateTypeBaseOption> options)
{
    // An empty option list goes to the overload that takes a default LocationInfo by reference. A
    // non-empty list uses the single-argument constructor.
    if (options.IsEmpty)
    {
        LocationInfo location_Instance = default;
        return new SqlCreateTypeOptionList(options, ref location_Instance);
    }
    return new SqlCreateTypeOptionList(options);
}
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlCreateTypePredefinedDefinition CreateTypePredefinedDefinition([NotNull] SqlDataType type)
{
    return CreateCreateTypePredefinedDefinition(type);
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlCreateTypePredefinedDefinition CreateCreateTypePredefinedDefinition([NotNull] SqlDataType type)
{
    return new SqlCreateTypePredefinedDefinition(type);
}
/// <summary>
/// The trailing token is the Type member of the type-or-domain keyword, produced by a dedicated
/// Instance method rather than by Keyword. A null start-options sequence becomes empty.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlCreateTypeStart CreateTypeStart([CanBeNull] Sequence<SqlStartOption> startOptions = default, Comments comments = default)
{
    return CreateCreateTypeStart(Instance.Keyword(AST.Keyword.Create, comments), startOptions ?? Sequence<SqlStartOption>.Empty, Instance.TypeOrDomainKeyword(AST.TypeOrDomainKeyword.Type, comments));
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlCreateTypeStart CreateCreateTypeStart([NotNull] SqlKeyword create, [NotNull] Sequence<SqlStartOption> startOptions, [NotNull] SqlTypeOrDomainKeyword type)
{
    return new SqlCreateTypeStart(create, startOptions, type);
}
/// <summary>
/// Emits the Under keyword followed by the supertype name.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlCreateTypeSubtypeClause CreateTypeSubtypeClause([NotNull] SqlName superType, Comments comments = default)
{
    return CreateCreateTypeSubtypeClause(Instance.Keyword(AST.Keyword.Under, comments), superType);
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlCreateTypeSubtypeClause CreateCreateTypeSubtypeClause([NotNull] SqlKeyword under, [NotNull] SqlName superType)
{
    return new SqlCreateTypeSubtypeClause(under, superType);
}
/// <summary>
/// Wraps the query expression unchanged and adds no tokens.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlViewQueryExpression ViewQueryExpression([NotNull] ISqlQuery queryExpression)
{
    return CreateViewQueryExpression(queryExpression);
}

[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlViewQueryExpression CreateViewQueryExpression([NotNull] ISqlQuery queryExpression)
{
    return new SqlViewQueryExpression(queryExpression);
}
/// <summary>
/// Declare and For are both optional keywords, each controlled by a nullable flag that falls back
/// to its own default field. The properties, the query-or-name part and the updatability clause are
/// wrapped as options.
/// </summary>
[ExcludeFromCodeCoverage]
[ItemNotNull]
public SqlCursorDeclare CursorDeclare([NotNull] SqlName cursorName, bool? declare = default, SqlCursorProperties cursorProperties = default, bool? @for = default, SqlCursorSetQueryOrName setQueryOrName = default, SqlUpdatabilityClause updatabilityClause = default, Comments comments = default)
{
    bool noEmpty_declare = declare ?? cursorDeclareDeclareDefaultValue;
    // The parameter is written @for because for is a reserved word in C#; the @ is not part of the
    // parameter name.
    bool noEmpty_for = @for ?? cursorDeclareForDefaultValue;
    // In the constructor order, Declare comes before the cursor name and For comes before the
    // query-or-name part, so each keyword sits in front of the part it introduces.
    return CreateCursorDeclare(noEmpty_declare ? Instance.Keyword(AST.Keyword.Declare, comments) : Option<SqlKeyword>.Empty, cursorName, Option.New(cursorProperties), noEmpty_for ? Instance.Keyword(AST.Keyword.For, comments) : Option<SqlKeyword>.Empty, Option.New(setQueryOrName), Option.New(updatabilityClause));
}

/// <summary>
/// Only forwards its arguments. A caller that skips the public builder must supply the Option
/// values itself, including Empty for absent keywords.
/// </summary>
[ExcludeFromCodeCoverage]
[Pure]
[NotNull]
[ItemNotNull]
internal SqlCursorDeclare CreateCursorDeclare(Option<SqlKeyword> declare, [NotNull] SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlKeyword> @for, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause)
{
    return new SqlCursorDeclare(declare, cursorName, cursorProperties, @for, setQueryOrName, updatabilityClause);
}

    }
}

namespace Miberia.Snow.T12ToSnow;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using global::SnowFlake.Common.Script.Ast;

/// <summary>
/// Handles TERADATA queries that read the system catalog view <c>DBC.INDICESV</c> restricted to primary indices
/// (<c>IndexType IN ('P', 'Q')</c> or an equality against one of those codes). Snowflake has no equivalent view, so
/// the marked table factor is replaced by an empty relation with the view's columns
/// (see <see cref="BuildEmptyRelation"/>).
/// </summary>
public static class TdDbcIndicesVPrimaryIndexRead
{
    /// <summary>
    /// The database holding the TERADATA system catalog view (<c>DBC.INDICESV</c>).
    /// </summary>
    private const string DbcDatabaseName = "DBC";

    /// <summary>
    /// The unqualified name of the TERADATA system catalog view (<c>DBC.INDICESV</c>).
    /// </summary>
    private const string IndicesVName = "INDICESV";

    /// <summary>
    /// The column holding the index type code.
    /// </summary>
    private const string IndexTypeField = "IndexType";

    /// <summary>
    /// The column holding the uniqueness flag.
    /// </summary>
    private const string UniqueFlagField = "UniqueFlag";

    /// <summary>
    /// Shared SQL emitter used to build the empty-relation replacement node.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Reportable text of the <c>LEFT</c> join type, matched against <see cref="SqlJoinType.GetJoinTypeName"/>
    /// ignoring case.
    /// </summary>
    private const string LeftJoinType = "left";

    /// <summary>
    /// Maximum length of the <c>VARCHAR</c> name columns in the emulated <c>DBC.INDICESV</c> relation.
    /// </summary>
    private const int NameLength = 128;

    /// <summary>
    /// Length of the single-character flag columns (<c>IndexType</c>, <c>UniqueFlag</c>, ...) in the emulated relation.
    /// </summary>
    private const int FlagLength = 1;

    /// <summary>
    /// Timestamp precision of the emulated relation's timestamp columns.
    /// </summary>
    private const int TimestampPrecision = 0;

    /// <summary>
    /// Primary-index type codes of <c>INDICESV.IndexType</c>.
    /// </summary>
    private static readonly ImmutableHashSet<string> PrimaryIndexTypes =
        ImmutableHashSet.Create(StringComparer.OrdinalIgnoreCase, "P", "Q");

    /// <summary>
    /// The emulated <c>DBC.INDICESV</c> relation's columns, each with the type its <c>NULL</c> value is cast to.
    /// </summary>
    private static readonly ImmutableArray<(string Name, Func<SqlDataType> CreateType)> Projection =
        new (string Name, Func<SqlDataType> CreateType)[]
        {
            ("DatabaseName", Varchar(NameLength)),
            ("TableName", Varchar(NameLength)),
            ("IndexNumber", Simple(SqlTypeAlias.Smallint)),
            (IndexTypeField, Character(FlagLength)),
            (UniqueFlagField, Character(FlagLength)),
            ("IndexName", Varchar(NameLength)),
            ("ColumnName", Varchar(NameLength)),
            ("ColumnPosition", Simple(SqlTypeAlias.Smallint)),
            ("CreatorName", Varchar(NameLength)),
            ("CreateTimeStamp", Timestamp()),
            ("LastAlterName", Varchar(NameLength)),
            ("LastAlterTimeStamp", Timestamp()),
            ("IndexMode", Character(FlagLength)),
            ("AccessCount", Simple(SqlTypeAlias.Integer)),
            ("LastAccessTimeStamp", Timestamp()),
            ("UniqueOrPK", Character(FlagLength)),
            ("VTConstraintType", Character(FlagLength)),
            ("TTConstraintType", Character(FlagLength)),
            ("SystemDefinedJI", Character(FlagLength)),
            ("IndexDatabaseName", Varchar(NameLength)),
            ("LDIType", Character(FlagLength)),
            ("RowSizeFormat", Varchar(FlagLength)),
            ("TimeZero", Simple(SqlTypeAlias.Decimal)),
            ("TimeBucketUnit", Simple(SqlTypeAlias.Character)),
            ("TimeBucketValue", Simple(SqlTypeAlias.Smallint)),
            ("TSFlags", Sized(SqlTypeAlias.Binary, 1)),
        }.ToImmutableArray();

    /// <summary>
    /// The projection columns that <c>T12ReservedWordsMapping.DbcWordsDictionary</c> maps to a different name, so the
    /// emulated relation exposes them under that alias.
    /// </summary>
    private static readonly ImmutableHashSet<string> RenamedColumns =
        Projection.Select(projection => projection.Name)
            .Where(column => T12ReservedWordsMapping.DbcWordsDictionary.TryGetValue(column, out var alias)
                && !alias.Equals(column, StringComparison.OrdinalIgnoreCase))
            .ToImmutableHashSet(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Every projection column name, exempted by <see cref="IsOtherCatalogColumn"/>.
    /// </summary>
    private static readonly ImmutableHashSet<string> ProjectedColumns =
        Projection.Select(projection => projection.Name).ToImmutableHashSet(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Marks every <c>DBC.INDICESV</c> table factor of a query specification that is restricted to primary indices,
    /// either by the <c>WHERE</c> clause or by the <c>ON</c> condition of its join, so it is replaced by an empty
    /// relation during generation (<see cref="BuildEmptyRelation"/>).
    /// </summary>
    /// <param name="node">The query specification body being exited.</param>
    /// <param name="parents">The chain of enclosing nodes.</param>
    /// <param name="instance">The generator instance the decoration is stored in.</param>
    public static void Admit(
        SqlSelectBody node,
        ArrayList<Compound>.Array parents,
        IDecorable instance)
    {
        // A body without a FROM clause, or with an empty table list, has nothing to mark.
        Sequence<SqlFromElement, SqlComma> from = node.FromClause?.Tables;
        if (from == null || from.Count <= 0)
        {
            return;
        }

        var candidates = new List<(SqlTableOrQueryFactor Factor, SqlExpr JoinCondition)>();
        foreach (var element in from)
        {
            CollectCandidates(element, candidates);
        }

        // Outside a query statement, a select list exposing a renamed column vetoes the swap.
        if (candidates.Count == 0 || (!IsStatementQuery(node, parents) && node.Columns.Any(ExposesRenamedColumn))
            || !TryGetNestedQualifiers(node, out var nestedQualifiers) || ReferencesOuterCatalogColumn(node))
        {
            return;
        }

        // Unqualified IndexType references are accepted only when the FROM clause holds one plain
        // table factor; with a join or several comma-separated elements, a bare IndexType could
        // belong to another relation.
        var isSingleSource = from.Count == 1 && from.First is SqlTableOrQueryFactor;

        var conjuncts = Conjuncts(node.WhereClause?.Condition);

        foreach (var (factor, joinCondition) in candidates)
        {
            var qualifier = SourceQualifier(factor);
            // A qualifier that a nested select body also uses could be rebound there, so swapping
            // the factor could change what the inner reference means. A dotted qualifier, such as
            // an unaliased DBC.INDICESV, cannot be matched by the single-name owner test in
            // IsIndexTypeColumn, so it is skipped as well.
            if (nestedQualifiers.Contains(qualifier) || qualifier.Contains('.'))
            {
                continue;
            }

            // A WHERE conjunct may use a bare IndexType only for a single source. An ON conjunct
            // must always qualify it with this factor's qualifier, because the ON clause spans
            // both join operands.
            if (conjuncts.Any(conjunct => RestrictsToPrimaryIndex(conjunct, qualifier, isSingleSource))
                || Conjuncts(joinCondition).Any(conjunct => RestrictsToPrimaryIndex(conjunct, qualifier, allowUnqualified: false)))
            {
                TdDecorations.SetDbcIndicesVPrimaryIndexRead(factor, instance);
            }
        }
    }

    /// <summary>
    /// Determines whether a name refers to <c>DBC.INDICESV</c>.
    /// </summary>
    /// <param name="name">The table name.</param>
    /// <returns>True when the name is a two-part <c>DBC.INDICESV</c> reference.</returns>
    public static bool IsDbcIndicesV(ISqlName name)
    {
        var (databaseName, objectName) = NamingUtils.SplitNameIntoDatabaseAndObjectName(name);
        // Single-part names have no database part and are rejected. So is any object name that
        // still contains a dot, such as a three-part name, so only an exact DBC.INDICESV matches.
        if (string.IsNullOrEmpty(databaseName) || string.IsNullOrEmpty(objectName) || objectName.Contains('.'))
        {
            return false;
        }

        databaseName = CommonUtils.StripIdentifierDelimiters(databaseName);
        objectName = CommonUtils.StripIdentifierDelimiters(objectName);
        return databaseName.Equals(DbcDatabaseName, StringComparison.OrdinalIgnoreCase)
            && objectName.Equals(IndicesVName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Builds the replacement for a marked factor: a derived table selecting a typed <c>NULL</c> for every emulated
    /// column with a <c>WHERE FALSE</c> clause, keeping the factor's correlation name or, without one, its object name.
    /// </summary>
    /// <param name="node">The marked table factor.</param>
    /// <returns>The empty derived table factor.</returns>
    public static SqlDerivedTableFactor BuildEmptyRelation(SqlTableOrQueryFactor node)
    {
        // Every column is a typed NULL, so the derived table has fixed column types even though
        // WHERE FALSE yields no rows.
        var columns = Projection.Select(BuildNullColumn).ToList();
        var selectBody = Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(columns, null, false),
            Sql.SelectBodySequence(new SqlSelectBodyClause[]
            {
                Sql.WhereClause(Sql.LiteralExpr(Sql.Literal(LiteralValue.False, default)), default),
            }));
        var subQuery = Sql.SubQuery(Sql.Select(selectBody, null, null, null, default), true, true, default);

        // An explicit correlation name is reused. Otherwise the last part of the table name
        // becomes the alias, so DBC.INDICESV becomes INDICESV and qualified references such as
        // INDICESV.IndexType still bind.
        var correlation = node.GetOption<SqlAsCorrelationName>()
            ?? Sql.AsCorrelationName(
                false,
                Sql.SimpleName((SqlIdent)CommonUtils.StripIdentifierDelimiters(node.TableOrQuery.Names.Last())),
                default);

        return Sql.DerivedTableFactor(
            subQuery,
            TableFactorOptionEmitter.CreateSequence(new ISqlTableFactorOption[] { correlation }));
    }

    /// <summary>
    /// Builds one column of the empty relation: a <c>NULL</c> cast to the column's type, aliased with the column's
    /// mapped name.
    /// </summary>
    private static SqlExpr BuildNullColumn((string Name, Func<SqlDataType> CreateType) projection)
    {
        var cast = Sql.CastSpecification(
            Sql.CastOperand(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null, default))),
            Sql.CastTargetType(projection.CreateType()),
            default);
        // The alias follows the reserved-word mapping, so the column keeps the name the rest of
        // the converted script uses for it. Unmapped columns keep their own name.
        var alias = CollectionExtensions.GetValueOrDefault(
            T12ReservedWordsMapping.DbcWordsDictionary, projection.Name, projection.Name);
        return Sql.ExprAlias(cast, Sql.AsClause(Sql.SimpleName((SqlIdent)alias), true, default));
    }

    /// <summary>
    /// The <c>VARCHAR(n)</c> columns of the emulated relation.
    /// </summary>
    /// <param name="length">The column length.</param>
    /// <returns>A function building the column's <c>SqlDataType</c> on demand.</returns>
    private static Func<SqlDataType> Varchar(int length) => Sized(SqlTypeAlias.Varchar, length);

    /// <summary>
    /// The <c>CHAR(n)</c> columns of the emulated relation.
    /// </summary>
    /// <param name="length">The column length.</param>
    /// <returns>A function building the column's <c>SqlDataType</c> on demand.</returns>
    private static Func<SqlDataType> Character(int length) => Sized(SqlTypeAlias.Char, length);

    /// <summary>
    /// A parameterised-length type-alias column of the emulated relation.
    /// </summary>
    /// <param name="typeAlias">The type alias, built via <c>Sql.TypeAliasKeyword</c>.</param>
    /// <param name="length">The type length.</param>
    /// <returns>A function building the column's <c>SqlDataType</c> on demand.</returns>
    private static Func<SqlDataType> Sized(SqlTypeAlias typeAlias, int length) =>
        () => Sql.SimpleDataType(Sql.TypeAliasKeyword(typeAlias), Sql.DataTypeSize(Sql.LiteralPrecision(length)));

    /// <summary>
    /// An unsized built-in type-alias column of the emulated relation.
    /// </summary>
    /// <param name="typeAlias">The type alias, built via <c>Sql.TypeAliasKeyword</c>.</param>
    /// <returns>A function building the column's <c>SqlDataType</c> on demand.</returns>
    private static Func<SqlDataType> Simple(SqlTypeAlias typeAlias) =>
        () => Sql.SimpleDataType(Sql.TypeAliasKeyword(typeAlias), null);

    /// <summary>
    /// The second-precision <c>TIMESTAMP_NTZ</c> shared by the emulated relation's timestamp columns.
    /// </summary>
    /// <returns>A function building the column's <c>SqlDataType</c> on demand.</returns>
    private static Func<SqlDataType> Timestamp() =>
        () => Sql.DateTimeType(
            Sql.TimestampNTZ(Sql.DataTypeSize(Sql.LiteralPrecision(TimestampPrecision))));

    /// <summary>
    /// Walks a <c>FROM</c> element and records every <c>DBC.INDICESV</c> reference, looking through the join and
    /// parenthesised containers.
    /// </summary>
    /// <remarks>Walks iteratively, so long join chains do not recurse.</remarks>
    private static void CollectCandidates(SqlFromElement element, List<(SqlTableOrQueryFactor Factor, SqlExpr JoinCondition)> candidates)
    {
        var pending = new Stack<SqlFromElement>();
        pending.Push(element);

        while (pending.Count > 0)
        {
            switch (pending.Pop())
            {
                case SqlJoinedTable joined:
                    pending.Push(joined.TableReference);

                    // Only the right-hand operand of a join carries that join's ON condition. The
                    // left operand is pushed back and revisited, so a chain A JOIN B JOIN C
                    // records C and then B with their own ON conditions.
                    if (joined.Join?.TableReference2 is { HasValue: true } secondaryReference)
                    {
                        switch (secondaryReference.Value)
                        {
                            // An INDICESV factor on the right side is recorded with its ON
                            // condition. That condition is null for right, full, natural or USING
                            // joins, so only the WHERE clause can restrict such a factor.
                            case SqlTableOrQueryFactor factor when IsIndicesVFactor(factor):
                                candidates.Add((factor, RestrictingOnCondition(joined.Join)));
                                break;
                            default:
                                pending.Push(secondaryReference.Value);
                                break;
                        }
                    }

                    break;
                case SqlParenthesizedJoinedTable parenthesised:
                    pending.Push(parenthesised.Element);
                    break;
                // A top-level or left-most factor has no ON condition of its own, so only the
                // WHERE clause can restrict it.
                case SqlTableOrQueryFactor factor when IsIndicesVFactor(factor):
                    candidates.Add((factor, null));
                    break;
            }
        }
    }

    /// <summary>
    /// Determines whether a query specification is the body of a query statement that directly belongs to a
    /// terminated script statement.
    /// </summary>
    /// <param name="node">The query specification body being exited.</param>
    /// <param name="parents">The chain of enclosing nodes, optionally starting with the node itself.</param>
    /// <returns>True when the enclosing <c>SqlSelect</c> of the body sits directly in a script statement.</returns>
    private static bool IsStatementQuery(SqlSelectBody node, ArrayList<Compound>.Array parents)
    {
        var position = 0;
        // The parent chain may or may not start with the body itself. Skipping it keeps the
        // SqlSelect and script-statement checks at fixed offsets: with the body at index 0, the
        // select is at 1 and the statement at 2.
        if (parents.Count > 0 && ReferenceEquals(parents[0], node))
        {
            position = 1;
        }

        if (parents.Count > position + 1
            && parents[position] is SqlSelect statementQuery
            && ReferenceEquals(statementQuery.SelectBody, node))
        {
            return parents[position + 1] is IScriptStatWithTermination;
        }

        return false;
    }

    /// <summary>
    /// Determines whether a select-list column exposes a renamed emulated column: a <c>*</c> column does, an aliased
    /// column does not, and any other column does when it names one of <see cref="RenamedColumns"/>.
    /// </summary>
    private static bool ExposesRenamedColumn(SqlExpr column) =>
        column is not SqlExprAliasBase
        && (column is ISqlSelectAllColumns { HasAsterisk: true }
            || column.DescendentCompounds(includeSelf: true).OfType<SqlSingleNameExpr>().Any(IsRenamedColumn));

    /// <summary>
    /// Determines whether a table factor reads the TERADATA <c>DBC.INDICESV</c> view.
    /// </summary>
    private static bool IsIndicesVFactor(SqlTableOrQueryFactor factor) =>
        !factor.IsError && factor.TableOrQuery is not null && IsDbcIndicesV(factor.TableOrQuery);

    /// <summary>
    /// Extracts the restricting <c>ON</c> condition of an inner or <c>LEFT</c> join. Right and full outer joins keep
    /// every row of the operand they null-extend, so a predicate on that operand is not a valid restriction.
    /// </summary>
    private static SqlExpr RestrictingOnCondition(SqlJoinElement join) =>
        join is SqlNaturalQualifiedJoin
            {
                // NATURAL joins have no ON condition to inspect, so they never restrict the
                // factor.
                Natural.HasValue: false,
                Specification: { HasValue: true, Value: SqlOnCondition onCondition },
            } natural
        && (natural.Type is not { HasValue: true } type || type.Value is SqlInner
            || type.Value is SqlJoinTypeOuter { } outer
            && outer.GetJoinTypeName().Equals(LeftJoinType, StringComparison.OrdinalIgnoreCase))
            ? onCondition.Condition
            : null;

    /// <summary>
    /// Gathers the qualifiers used by qualified names inside the select bodies nested in the one being examined.
    /// </summary>
    /// <param name="nestedQualifiers">The qualifiers, case-insensitive.</param>
    /// <returns>False when the body references the <c>UniqueFlag</c> column by a bare name, uses a
    /// <c>DBC.INDICESV.column</c> reference, or a nested body names a renamed column unqualified.</returns>
    private static bool TryGetNestedQualifiers(SqlSelectBody node, out HashSet<string> nestedQualifiers)
    {
        nestedQualifiers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var nested in node.DescendentCompounds(includeSelf: true))
        {
            switch (nested)
            {
                // This scans the whole subtree, including nested bodies, so a bare UniqueFlag
                // anywhere vetoes marking.
                case SqlSingleNameExpr single
                when CommonUtils.StripIdentifierDelimiters(single.Name.Text).Equals(UniqueFlagField, StringComparison.OrdinalIgnoreCase):
                    return false;
                case SqlQualifiedNameExpr qualified when IsQualifiedByCatalogName(qualified):
                    return false;
                case SqlSelectBody nestedBody
                when !ReferenceEquals(nestedBody, node):
                    var qualifiedParts = new HashSet<SqlExprName>(ReferenceEqualityComparer.Instance);
                    foreach (var qualified in nestedBody.DescendentCompounds(includeSelf: true).OfType<SqlQualifiedNameExpr>())
                    {
                        nestedQualifiers.Add(CommonUtils.StripIdentifierDelimiters(qualified.Left.GetName(NameFormat.SimpleQualified)));
                        qualifiedParts.Add(qualified.Left);
                        qualifiedParts.Add(qualified.Right);
                    }

                    if (nestedBody.DescendentCompounds(includeSelf: true).OfType<SqlSingleNameExpr>()
                        .Any(single => !qualifiedParts.Contains(single) && IsRenamedColumn(single)))
                    {
                        return false;
                    }

                    break;
            }
        }

        return true;
    }

    /// <summary>
    /// Determines whether the body, or any select body nested in it, references a TERADATA catalog column that its
    /// own table factors do not bind: a bare catalog column name outside the projection, or a qualified catalog
    /// column whose qualifier names none of the body's own factors.
    /// </summary>
    private static bool ReferencesOuterCatalogColumn(SqlSelectBody node)
    {
        var bodies = new Stack<SqlSelectBody>();
        bodies.Push(node);
        while (bodies.Count > 0)
        {
            var boundQualifiers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var tableNames = new HashSet<Compound>(ReferenceEqualityComparer.Instance);
            var qualifierReferences = new List<SqlQualifiedNameExpr>();

            // Only the direct children of the body are seeded. The body itself is never pushed, so
            // it cannot re-enter through the nested-body case.
            var pending = new Stack<Compound>(bodies.Pop().Children());
            while (pending.Count > 0)
            {
                var current = pending.Pop();
                switch (current)
                {
                    // The nested body is not descended into here. It is popped later with fresh
                    // bound-qualifier and table-name sets, so its references bind only to its own
                    // factors.
                    case SqlSelectBody nestedBody:
                        // A nested body is checked against its own factors.
                        bodies.Push(nestedBody);
                        continue;
                    case SqlTableOrQueryFactor nestedFactor when nestedFactor.TableOrQuery != null:
                        boundQualifiers.Add(SourceQualifier(nestedFactor));
                        // Table name nodes are remembered by reference, so a single-part table
                        // name such as "IndexName" is not taken for a catalog column reference
                        // below.
                        tableNames.Add(nestedFactor.TableOrQuery);
                        break;
                    case SqlTableFactor nestedFactor:
                        if (nestedFactor.HasOptionType<SqlAsCorrelationName>())
                        {
                            boundQualifiers.Add(CorrelationName(nestedFactor));
                        }

                        break;
                    // Qualified references are only collected here, not descended into. Their
                    // qualifiers are judged after the walk, once every factor of the body,
                    // including later ones, is known.
                    case SqlQualifiedNameExpr { Right: SqlSingleNameExpr column } referenced:
                        if (T12ReservedWordsMapping.DictionariesContainsKey(CommonUtils.StripIdentifierDelimiters(column.Name.Text)))
                        {
                            qualifierReferences.Add(referenced);
                        }

                        continue;
                    // The table-name check relies on the factor being visited before its own name
                    // child, which the child push order ensures.
                    case SqlSingleNameExpr name when !tableNames.Contains(name) && IsOtherCatalogColumn(name):
                        return true;
                }

                foreach (var child in current.Children())
                {
                    pending.Push(child);
                }
            }

            // A qualified catalog column whose qualifier names none of this body's factors is
            // treated as an outer correlation.
            if (qualifierReferences.Any(reference =>
                !tableNames.Contains(reference) && !IsBoundQualifier(reference.Left, boundQualifiers)))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Whether a qualified name's qualifier is a single name bound by the body's own table factors.
    /// </summary>
    private static bool IsBoundQualifier(SqlExprName qualifier, HashSet<string> boundQualifiers) =>
        qualifier is SqlSingleNameExpr single
        && boundQualifiers.Contains(CommonUtils.StripIdentifierDelimiters(single.Name.Text));

    /// <summary>
    /// Whether a bare name is a column of TERADATA's system catalog that the emulated relation does not project.
    /// </summary>
    private static bool IsOtherCatalogColumn(SqlSingleNameExpr name)
    {
        var text = CommonUtils.StripIdentifierDelimiters(name.Name.Text);
        // Catalog columns that the empty relation projects are exempt, because the replacement
        // still binds them.
        return T12ReservedWordsMapping.DictionariesContainsKey(text) && !ProjectedColumns.Contains(text);
    }

    /// <summary>
    /// Determines whether a bare name refers to one of the emulated relation's renamed columns (see
    /// <see cref="RenamedColumns"/>).
    /// </summary>
    private static bool IsRenamedColumn(SqlSingleNameExpr name) =>
        RenamedColumns.Contains(CommonUtils.StripIdentifierDelimiters(name.Name.Text));

    /// <summary>
    /// Determines whether a qualified name is a <c>DBC.INDICESV.Column</c> reference.
    /// </summary>
    private static bool IsQualifiedByCatalogName(SqlQualifiedNameExpr name) =>
        name.Left is SqlQualifiedNameExpr { Right: SqlSingleNameExpr { } objectName } lefthand
        && IsNamed(objectName, IndicesVName)
        && lefthand.Left switch
        {
            SqlSingleNameExpr single => IsNamed(single, DbcDatabaseName),
            SqlQualifiedNameExpr { Right: SqlSingleNameExpr { } single } => IsNamed(single, DbcDatabaseName),
            _ => false,
        };

    /// <summary>
    /// Determines whether a single name matches the expected text ignoring case and identifier delimiters.
    /// </summary>
    private static bool IsNamed(SqlSingleNameExpr name, string expected) =>
        CommonUtils.StripIdentifierDelimiters(name.Name.Text).Equals(expected, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Determines the qualifier — correlation name when present, otherwise the relation name — that column references
    /// use to point at the factor.
    /// </summary>
    private static string SourceQualifier(SqlTableOrQueryFactor factor) =>
        factor.HasOptionType<SqlAsCorrelationName>()
            ? CorrelationName(factor)
            : CommonUtils.StripIdentifierDelimiters(
                factor.TableOrQuery.GetName(NameFormat.SimpleQualified));

    /// <summary>
    /// Extracts the correlation name from a factor carrying an <c>AS name</c> alias.
    /// </summary>
    private static string CorrelationName(SqlTableFactor factor) =>
        CommonUtils.StripIdentifierDelimiters(
            factor.GetOption<SqlAsCorrelationName>().CorrelationName.Value.GetName(NameFormat.SimpleQualified));

    /// <summary>
    /// Determines whether a conjunct pins the relation to primary indices by comparing its <c>IndexType</c> against a
    /// primary-index value: an equality or a non-negated parenthesised <c>IN</c> list.
    /// </summary>
    /// <param name="allowUnqualified">Unqualified <c>IndexType</c> references are only unambiguous when the WHERE
    /// clause ranges over exactly one relation.</param>
    private static bool RestrictsToPrimaryIndex(SqlExpr conjunct, string qualifier, bool allowUnqualified)
    {
        switch (Unwrap(conjunct))
        {
            // The equality may be written either way round, as IndexType = 'P' or 'Q' = IndexType.
            case SqlEql equality:
                return IsIndexTypeColumn(equality.Left, qualifier, allowUnqualified) && IsPrimaryIndexTypeLiteral(equality.Right)
                    || IsIndexTypeColumn(equality.Right, qualifier, allowUnqualified) && IsPrimaryIndexTypeLiteral(equality.Left);
            // Only a non-negated, non-empty IN list whose every item is a primary-index literal
            // qualifies. IN ('P','X') or NOT IN ('P') would let other index types through.
            case SqlInPredicate { Not.HasValue: false, InPredicateValue: SqlParenthesizedExpr { Expr.Count: > 0 } list } inPredicate:
                return IsIndexTypeColumn(inPredicate.RowValuePredicand, qualifier, allowUnqualified)
                    && list.Expr.All(IsPrimaryIndexTypeLiteral);
            default:
                return false;
        }
    }

    /// <summary>
    /// Determines whether an expression refers to the <c>IndexType</c> column — unqualified, or qualified by the source
    /// relation. A qualifier naming any other relation means the reference belongs to another factor.
    /// </summary>
    private static bool IsIndexTypeColumn(SqlExpr expr, string qualifier, bool allowUnqualified) =>
        Unwrap(expr) switch
        {
            SqlSingleNameExpr single => allowUnqualified && IsIndexTypeName(single),
            SqlQualifiedNameExpr { Left: SqlSingleNameExpr { } owner, Right: SqlSingleNameExpr { } name } =>
                CommonUtils.StripIdentifierDelimiters(owner.Name.Text).Equals(qualifier, StringComparison.OrdinalIgnoreCase)
                && IsIndexTypeName(name),
            _ => false,
        };

    /// <summary>
    /// Determines whether a single name is the <c>IndexType</c> column.
    /// </summary>
    private static bool IsIndexTypeName(SqlSingleNameExpr name) =>
        CommonUtils.StripIdentifierDelimiters(name.Name.Text).Equals(IndexTypeField, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Determines whether an expression is a quoted string literal spelling a primary-index type. Trailing padding is
    /// trimmed before the comparison.
    /// </summary>
    private static bool IsPrimaryIndexTypeLiteral(SqlExpr expr) =>
        Unwrap(expr) is SqlLiteralExpr
            {
                Literal.Kind: LiteralKind.String
                    or LiteralKind.NlString
                    or LiteralKind.UnicodeString
                    or LiteralKind.XString,
            } literal
        && PrimaryIndexTypes.Contains(LiteralEmitterUtils.RemoveQuotes(literal.Literal.Text).TrimEnd());

    /// <summary>
    /// Splits an <c>AND</c> tree of the restriction condition into its conjuncts.
    /// </summary>
    private static List<SqlExpr> Conjuncts(SqlExpr condition)
    {
        var conjuncts = new List<SqlExpr>();
        if (condition == null)
        {
            return conjuncts;
        }

        var pending = new Stack<SqlExpr>();
        pending.Push(condition);
        while (pending.Count > 0)
        {
            // Parentheses are removed before the AND test, so ((a AND b)) still splits into a and
            // b.
            var expr = Unwrap(pending.Pop());
            if (expr is SqlAnd conjunction)
            {
                // Pushing Right before Left keeps the conjuncts in source order. A null condition
                // yields an empty list, so RestrictsToPrimaryIndex never runs on it.
                pending.Push(conjunction.Right);
                pending.Push(conjunction.Left);
            }
            else
            {
                conjuncts.Add(expr);
            }
        }

        return conjuncts;
    }

    /// <summary>
    /// Removes redundant single-operand parentheses around a condition or operand.
    /// </summary>
    private static SqlExpr Unwrap(SqlExpr expr)
    {
        while (expr is SqlParenthesizedExpr
            {
                // Only a single-item parenthesised expression is unwrapped. Row constructors and
                // lists with several items are left as they are.
                Expr: { Count: 1 } one,
            }
            && one.First is { } single)
        {
            expr = single;
        }

        return expr;
    }
}

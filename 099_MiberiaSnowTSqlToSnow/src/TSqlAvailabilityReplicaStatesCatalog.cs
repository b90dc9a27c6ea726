/*
 * Finds references to sys.dm_hadr_availability_replica_states in the syntax tree and builds
 * replacements that keep the view's columns but return no rows. A reference counts only if three
 * things hold: the written name carries an explicit sys schema, the name resolves to a symbol the
 * catalog mapper reports as a builtin view or table, and that symbol's schema is sys and its
 * object name matches ViewName, both compared case-insensitively. Projection lists the view's
 * columns in order, each with a deferred type builder. BuildEmptyRelation turns Projection into a
 * derived table of typed NULLs filtered by WHERE FALSE. BuildEmptyProjection rewrites an existing
 * select list the same way, looking each type up by source column name.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlAvailabilityReplicaStatesCatalog
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private const string SourceSchemaName = "sys";
    private const string ViewName = "dm_hadr_availability_replica_states";
    /// <summary>
    /// A name needs at least a schema and an object segment, because HasExplicitSysSchema reads the
    /// second-to-last segment.
    /// </summary>
    private const int QualifiedNameMinimumSegmentCount = 2;
    /// <summary>
    /// Identifier columns are typed as VARCHAR of this length instead of a native GUID type.
    /// </summary>
    private const int GuidLength = 36;
    private const int DescriptionLength = 60;
    private const int NameLength = 128;
    private const int ErrorDescriptionLength = 1024;
    private const int DatetimeFractionalSecondPrecision = 3;

    /// <summary>
    /// The order here is the column order of the empty relation. Each entry holds a builder rather
    /// than a built type, so a type node is created at each use instead of once.
    /// </summary>
    public static readonly ImmutableArray<(string Name, Func<SqlDataType> BuildType)> Projection = [
        ("replica_id", Varchar(GuidLength)),
        ("group_id", Varchar(GuidLength)),
        ("is_local", Boolean()),
        ("role", TSqlEmptyRelation.Integer()),
        ("role_desc", Varchar(DescriptionLength)),
        ("operational_state", TSqlEmptyRelation.Integer()),
        ("operational_state_desc", Varchar(DescriptionLength)),
        ("connected_state", TSqlEmptyRelation.Integer()),
        ("connected_state_desc", Varchar(DescriptionLength)),
        ("recovery_health", TSqlEmptyRelation.Integer()),
        ("recovery_health_desc", Varchar(DescriptionLength)),
        ("synchronization_health", TSqlEmptyRelation.Integer()),
        ("synchronization_health_desc", Varchar(DescriptionLength)),
        ("last_connect_error_number", TSqlEmptyRelation.Integer()),
        ("last_connect_error_description", Varchar(ErrorDescriptionLength)),
        ("last_connect_error_timestamp", Datetime()),
        ("write_lease_remaining_ticks", TSqlEmptyRelation.BigInt()),
        ("current_configuration_commit_start_time_utc", Datetime()),
        ("is_internal", Boolean()),
    ];

    /// <summary>
    /// This is the case-insensitive column-to-type lookup used by BuildProjectedNull.
    /// ToImmutableDictionary throws on duplicate keys, so Projection names must stay distinct when
    /// case is ignored.
    /// </summary>
    private static readonly ImmutableDictionary<string, Func<SqlDataType>> TypesByColumn =
        Projection.ToImmutableDictionary(pair => pair.Name, pair => pair.BuildType, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The null-forgiving access is sound because TryGetBuiltinSysSymbol returns true only after
    /// assigning a resolved, non-null symbol.
    /// </summary>
    public static bool IsAvailabilityReplicaStatesCatalog(
        SqlTableOrQueryFactor node,
        IAnsiSymbolResolver symbolResolver,
        ISystemCatalogMapper systemCatalogMapper)
    {
        return TryGetBuiltinSysSymbol(node, symbolResolver, systemCatalogMapper, out var symbol) &&
               ViewName.Equals(symbol!.ObjectName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Checks every table or query factor under the FROM clause, joined ones included. A SELECT
    /// without FROM gives false.
    /// </summary>
    public static bool ContainsAvailabilityReplicaStates(
        SqlSelectBody selectBody,
        IAnsiSymbolResolver symbolResolver,
        ISystemCatalogMapper systemCatalogMapper)
    {
        return TableFactors(selectBody).Any(tableFactor =>
            IsAvailabilityReplicaStatesCatalog(tableFactor, symbolResolver, systemCatalogMapper));
    }

    /// <summary>
    /// Counts as a join only when there are at least two factors, every factor resolves to a
    /// builtin sys object, and at least one is this view. Joining the view to a user table such as
    /// dbo.T returns false at that factor, and so does a lone factor.
    /// </summary>
    public static bool IsJoinQuery(
        SqlSelectBody selectBody,
        IAnsiSymbolResolver symbolResolver,
        ISystemCatalogMapper systemCatalogMapper)
    {
        var tableFactors = TableFactors(selectBody).ToList();
        if (tableFactors.Count <= 1)
        {
            return false;
        }

        var containsCatalog = false;
        foreach (var tableFactor in tableFactors)
        {
            if (!TryGetBuiltinSysSymbol(tableFactor, symbolResolver, systemCatalogMapper, out var symbol) || symbol == null)
            {
                return false;
            }

            if (ViewName.Equals(symbol.ObjectName, StringComparison.OrdinalIgnoreCase))
            {
                containsCatalog = true;
            }
        }

        return containsCatalog;
    }

    /// <summary>
    /// Accepts only a bare IF with no ELSE IF or ELSE. Its then-body must be non-empty and consist
    /// only of SELECTs that read the view. The Count check matters because All on an empty list
    /// would be true.
    /// </summary>
    public static bool ThenBodyIsOnlyAvailabilityReplicaStates(
        SqlBaseIf node,
        IAnsiSymbolResolver symbolResolver,
        ISystemCatalogMapper systemCatalogMapper)
    {
        if (node.ElseIf.Count > 0 || node.Else.HasValue)
        {
            return false;
        }

        var statements = ThenStatements(node).ToList();
        return statements.Count > 0 && statements.All(statement =>
            StatementReferencesCatalog(statement, symbolResolver, systemCatalogMapper));
    }

    /// <summary>
    /// Produces (SELECT CAST(NULL AS type) AS column, ... WHERE FALSE) with every Projection column
    /// in order and no FROM. It is aliased with the original correlation name, so outer column
    /// references still bind.
    /// </summary>
    public static SqlDerivedTableFactor BuildEmptyRelation(SqlTableOrQueryFactor node)
    {
        var output = Projection
            .Select(BuildNullColumn)
            .ToList();

        var selectBody = Sql.SelectBody(
            null,
            Sequence.Create(output, (SqlComma)null, false),
            Sql.SelectBodySequence(BuildNoRowsFilter()));
        var subQuery = Sql.SubQuery(Sql.Select(selectBody), true, true);

        return Sql.DerivedTableFactor(
            subQuery,
            TableFactorOptionEmitter.CreateSequence(ResolveCorrelationName(node)));
    }

    /// <summary>
    /// Each original select-list item becomes a typed NULL. The new clause list carries only WHERE
    /// FALSE and, when present, the original ORDER BY.
    /// </summary>
    public static SqlSelectBody BuildEmptyProjection(SqlSelectBody selectBody)
    {
        var output = selectBody.Columns
            .Select(BuildProjectedNull)
            .ToList();

        var clauses = new List<SqlSelectBodyClause>
        {
            BuildNoRowsFilter(),
        };

        if (selectBody.OrderByClause != null)
        {
            clauses.Add(selectBody.OrderByClause);
        }

        return selectBody.Copy(
            null,
            Sequence.Create(output, (SqlComma)null, false),
            Sql.SelectBodySequence(clauses.ToArray()),
            null);
    }

    /// <summary>
    /// The constant-false filter yields zero rows while the select list still fixes column names
    /// and types.
    /// </summary>
    public static SqlWhereClause BuildNoRowsFilter()
    {
        return Sql.WhereClause(Sql.LiteralExpr(Sql.Literal(LiteralValue.False)));
    }

    /// <summary>
    /// An absent FROM gives an empty sequence rather than null, so callers can enumerate it
    /// directly.
    /// </summary>
    private static IEnumerable<SqlTableOrQueryFactor> TableFactors(SqlSelectBody selectBody)
    {
        var fromClause = selectBody.FromClause;
        return fromClause == null
            ? []
            : fromClause.DescendentCompounds().OfType<SqlTableOrQueryFactor>();
    }

    /// <summary>
    /// A then-body that is a single wrapped compound statement is unwrapped one level, so its inner
    /// statements are checked one by one. Any other body is used as is.
    /// </summary>
    private static IEnumerable<ISqlStatement> ThenStatements(SqlBaseIf node)
    {
        if (node.Statements.Count == 1 &&
            node.Statements[0] is TSqlStat { Stat: SqlCompoundStat compound })
        {
            return compound.Statements;
        }

        return node.Statements;
    }

    private static bool StatementReferencesCatalog(
        ISqlStatement statement,
        IAnsiSymbolResolver symbolResolver,
        ISystemCatalogMapper systemCatalogMapper)
    {
        // A SELECT may arrive wrapped in TSqlStat or bare. Any other statement kind yields null
        // and therefore false.
        SqlSelect? select = statement switch
        {
            TSqlStat { Stat: SqlSelect tSqlSelect } => tSqlSelect,
            SqlSelect sqlSelect => sqlSelect,
            _ => null,
        };

        return select != null && ContainsAvailabilityReplicaStates(
            select.SelectBody, symbolResolver, systemCatalogMapper);
    }

    /// <summary>
    /// The checks run in order: explicit sys prefix in the written name, a non-empty unquoted name,
    /// symbol lookup, the mapper's builtin test, and finally a sys schema on the resolved symbol.
    /// An unqualified view name fails at the first step even if it would resolve.
    /// </summary>
    private static bool TryGetBuiltinSysSymbol(
        SqlTableOrQueryFactor node,
        IAnsiSymbolResolver symbolResolver,
        ISystemCatalogMapper systemCatalogMapper,
        out IDdlSymbol? symbol)
    {
        symbol = null;
        if (!HasExplicitSysSchema(node.TableOrQuery))
        {
            return false;
        }

        var name = node.TableOrQuery.GetName(NameFormat.UnQuotedFullWithProhibitedCharacterReplacement);
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        var resolvedSymbol = symbolResolver.GetSymbol<IDdlSymbol>(name);
        if (!systemCatalogMapper.IsBuiltinViewOrTable(resolvedSymbol) ||
            resolvedSymbol == null ||
            !SourceSchemaName.Equals(resolvedSymbol.SchemaName, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        symbol = resolvedSymbol;
        return true;
    }

    /// <summary>
    /// For example, [master].[sys].[dm_hadr_availability_replica_states] yields names[^2] = [sys],
    /// stripped to sys, so the result is true. dbo.x, or any single-segment name, gives false.
    /// </summary>
    private static bool HasExplicitSysSchema(ISqlName tableOrQuery)
    {
        var names = tableOrQuery.Names.ToList();
        if (names.Count < QualifiedNameMinimumSegmentCount)
        {
            return false;
        }

        return SourceSchemaName.Equals(
            CommonUtils.StripIdentifierDelimiters(names[^2]),
            StringComparison.OrdinalIgnoreCase);
    }

    private static SqlAsCorrelationName ResolveCorrelationName(SqlTableOrQueryFactor node)
    {
        // An existing AS alias is returned unchanged, so references qualified by it still match.
        var explicitOption = node.GetOption<SqlAsCorrelationName>();
        if (explicitOption != null)
        {
            return explicitOption;
        }

        // Preserve source behavior: `FROM sys.dm_hadr_availability_replica_states`
        // becomes `FROM (...) AS dm_hadr_availability_replica_states`.
        var correlationName = CommonUtils.StripIdentifierDelimiters(node.TableOrQuery.Names.Last());
        return Sql.AsCorrelationName(true, Sql.SimpleName(correlationName));
    }

    /// <summary>
    /// For example, r.role_desc AS d gives output d and source role_desc, producing CAST(NULL AS
    /// VARCHAR(60)) AS d. A column not in Projection falls back to VARCHAR(128). When no output
    /// name can be derived, a bare typed NULL is emitted without an alias.
    /// </summary>
    private static SqlExpr BuildProjectedNull(SqlExpr column)
    {
        var outputName = OutputName(column);
        var sourceName = SourceColumnName(column);
        var buildType = TypesByColumn.GetValueOrDefault(sourceName, Varchar(NameLength));

        return string.IsNullOrEmpty(outputName)
            ? BuildTypedNull(buildType)
            : BuildNullColumn((outputName, buildType));
    }

    /// <summary>
    /// A non-empty alias wins. An empty alias falls back to the aliased expression's source name.
    /// </summary>
    private static string OutputName(SqlExpr column)
    {
        if (column is SqlExprAliasBase alias)
        {
            var aliasName = CommonUtils.StripIdentifierDelimiters(alias.GetAliasName());

            return string.IsNullOrEmpty(aliasName)
                ? SourceColumnName(alias.Expr)
                : aliasName;
        }

        return SourceColumnName(column);
    }

    private static string SourceColumnName(SqlExpr expression)
    {
        return expression switch
        {
            SqlExprAliasBase alias => SourceColumnName(alias.Expr),
            TSqlLocalVariableAssignExpression assignment => SourceColumnName(assignment.Expression),
            TSqlQualifiedNameExpr qualified => CommonUtils.StripIdentifierDelimiters(qualified.Right.GetName(NameFormat.UnQuotedFullWithProhibitedCharacterReplacement)),
            TSqlSingleNameExpr single => CommonUtils.StripIdentifierDelimiters(single.GetName(NameFormat.UnQuotedFullWithProhibitedCharacterReplacement)),
            SqlQualifiedNameExpr qualified => CommonUtils.StripIdentifierDelimiters(qualified.Right.GetName(NameFormat.UnQuotedFullWithProhibitedCharacterReplacement)),
            _ => expression.TryGetName(NameFormat.UnQuotedFullWithProhibitedCharacterReplacement, out var name)
                ? CommonUtils.StripIdentifierDelimiters(name!)
                : string.Empty,
        };
    }

    private static SqlExpr BuildNullColumn((string Name, Func<SqlDataType> BuildType) projection)
    {
        return Sql.ExprAlias(
            BuildTypedNull(projection.BuildType),
            Sql.AsClause(Sql.SimpleName(projection.Name), true));
    }

    /// <summary>
    /// Casting NULL gives each column a declared type instead of an untyped NULL. The type builder
    /// is invoked here, once per column built.
    /// </summary>
    private static SqlExpr BuildTypedNull(Func<SqlDataType> buildType)
    {
        return Sql.CastSpecification(
            Sql.CastOperand(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))),
            Sql.CastTargetType(buildType()));
    }

    private static Func<SqlDataType> Varchar(int length)
    {
        return () => Sql.SimpleDataType(
            Sql.TypeAliasKeyword(SqlTypeAlias.Varchar),
            Sql.DataTypeSize(Sql.LiteralPrecision((SqlLiteral)length)));
    }

    private static Func<SqlDataType> Boolean()
    {
        return () => Sql.SimpleDataType(
            Sql.TypeAliasKeyword(SqlTypeAlias.Boolean),
            null);
    }

    /// <summary>
    /// This is a TimestampNTZ type with 3 fractional-second digits.
    /// </summary>
    private static Func<SqlDataType> Datetime()
    {
        return () => Sql.DateTimeType(
            Sql.TimestampNTZ(Sql.DataTypeSize(
                Sql.LiteralPrecision((SqlLiteral)DatetimeFractionalSecondPrecision))));
    }
}

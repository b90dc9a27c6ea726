using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using OraPackageTypeDomain = Miberia.Snow.OraToSnow.OraPackages.TypeHoisting.OraPackageTypeDomain;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Centralizes the Oracle-to-Snowflake transformation policy of standalone UDFs.
/// </summary>
public partial class OraUdfTransformationService {
    /// <summary>
    /// Detects — strict shape, or nothing — the scalar <c>SELECT COUNT(...)</c> lifting
    /// candidate: exactly two statements — one pure select-into of a plain <c>COUNT</c>
    /// query, one returning the selected variable whose declared return type deploys in
    /// Snowflake — an <c>EXCEPTION</c> section holding a single <c>WHEN OTHERS</c> handler
    /// whose only statement returns a constant of the same category, no parameter shadowed
    /// by a query column and no query that can raise.
    /// </summary>
    private static bool IsLiftableWhenOthersCount(ICompound node, OraPreprocessContext ctx) {
        // Each check runs only when the earlier ones pass, so the resolver reads and the raise
        // proof happen only for the strict shape. A parameter named like any column the query can
        // reach would be ambiguous inside the query, so it disqualifies.
        if (!TryMatchWhenOthersCountShape(node, out var selectInto, out var handlerConstant, out var intoDomain) ||
            !TryBuildParameterCategories(node, out var parameters) ||
            !TryReadCountQueryTables(
                selectInto,
                GetRoutineOwner(node, ctx),
                ctx,
                out var queryTables,
                out var queryColumns) ||
            parameters.Keys.Any(queryColumns.Contains) ||
            PackageSqlFunctionWouldBindUnqualifiedTablesInItsOwnSchema(node, selectInto, ctx))
            return false;

        // This runs last because its scope needs the tables and parameter categories gathered
        // above.
        return CountQueryCannotRaise(selectInto, new CountQueryScope(queryTables, parameters));
    }

    /// <summary>
    /// The shape, independent of everything else: a body with two statements — a pure
    /// <c>SELECT COUNT(...)</c> select-into of the returned variable, and a return of that
    /// variable — and an exception section holding exactly one <c>WHEN OTHERS</c> handler
    /// whose only statement returns a constant.
    /// </summary>
    private static bool TryMatchWhenOthersCountShape(
        ICompound node,
        [NotNullWhen(true)] out SqlSelect? selectInto,
        [NotNullWhen(true)] out SqlExpr? handlerConstant,
        [NotNullWhen(true)] out OraPackageTypeDomain? intoDomain) {
        // Every false return leaves all three outputs null.
        selectInto = null;
        handlerConstant = null;
        intoDomain = null;

        var plBody = GetFunctionBody(node);
        // The into variable must be the returned name, unqualified. Its name is checked against
        // Snowflake's reserved words with surrounding double quotes removed.
        if (plBody is not { Stats.Count: 2 } ||
            !TryGetWhenOthersConstant(plBody, out var handlerValue) ||
            ExtractSqlStat(plBody.Stats.First) is not SqlSelect { SelectBody.IntoClause: not OraPlBulkCollectIntoClause } into ||
            !IsScalarSelectInto(into, out var intoVariable) ||
            ExtractSqlStat(plBody.Stats[1]) is not SqlReturnStatement { ReturnValue.Value: SqlExpr returnedValue } ||
            Unparenthesize(returnedValue) is not ISqlName returnedName ||
            !IsUnqualifiedVariableReference(returnedName) ||
            !DeclaredNameMatches(returnedName, intoVariable) ||
            SnowflakeReservedKeywords.Instance.IsReservedKeyword(intoVariable.Trim('"')) ||
            !TryGetSoleLocalDomain(node, intoVariable, out var domain))
            return false;

        // TryGetSoleLocalDomain admits only integral-number or text-class domains, so anything not
        // textual is taken as numeric.
        var category = domain.IsTextual
            ? OraLiftedValueCategory.Character
            : OraLiftedValueCategory.Numeric;
        // The declared return type, the projection and the handler constant must all share the
        // variable's category, so the lifted value keeps one type on both paths.
        if (GetDeclaredReturnCategory(node) != category ||
            !LiftedCountReturnTypeDeploys(node) ||
            !TryCategorizeCountProjection(into.SelectBody.Columns.First, out var projectionCategory) ||
            projectionCategory != category ||
            !HandlerConstantBelongsTo(handlerValue, category))
            return false;

        selectInto = into;
        handlerConstant = handlerValue;
        intoDomain = domain;
        return true;
    }

    /// <summary>
    /// The declared return type must be one of the types known to deploy in Snowflake.
    /// </summary>
    private static bool LiftedCountReturnTypeDeploys(ICompound node) {
        // A function with no declared return type yields null here and is rejected.
        var name = GetDeclaredReturnType(node)?.GetTypeName()?.Trim();
        return name != null && LiftedCountReturnTypes.Contains(name);
    }

    /// <summary>
    /// The exception section must hold exactly one <c>WHEN OTHERS</c> handler whose only
    /// statement returns a constant.
    /// </summary>
    private static bool TryGetWhenOthersConstant(
        OraPlBody plBody,
        [NotNullWhen(true)] out SqlExpr? handlerConstant) {
        handlerConstant = null;

        // The section must have exactly one handler, and that handler exactly one condition,
        // OTHERS.
        if (plBody.ExceptionHandlerClause is not { HasValue: true } clause ||
            clause.Value.ExceptionHandlers is not { Count: 1 } handlers ||
            !IsOthersHandler(handlers.First))
            return false;

        return TryGetSingleReturnConstant(handlers.First.Statements, out handlerConstant);
    }

    /// <summary>
    /// OTHERS is matched case-insensitively. A handler listing several conditions is rejected even
    /// if one of them is OTHERS.
    /// </summary>
    private static bool IsOthersHandler(SqlExceptionHandler handler) =>
        handler.Condition.Count == 1 &&
        handler.Condition.First is SqlConditionHandlerValue condition &&
        condition.GetConditionType().Equals("OTHERS", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The function declare section must be empty apart from the single declaration whose
    /// name is the into variable: one whole-number or text-class variable, either with no
    /// initializer or initialized <c>NULL</c>. A second declaration, a referencing type
    /// attribute, any other variable type, a non-null initializer or a <c>NOT NULL</c>
    /// constraint disqualifies.
    /// </summary>
    private static bool TryGetSoleLocalDomain(
        ICompound node,
        string intoVariable,
        [NotNullWhen(true)] out OraPackageTypeDomain? domain) {
        domain = null;

        // The declare section must hold one item declaring one name, with no NOT NULL constraint
        // and no referencing type attribute.
        if (GetDeclareSection(node) is not { DeclareSection.Value: SqlDeclareStatement { Value.Value: SqlDeclarationItemList { List: { Count: 1 } list } } } ||
            list.First.Item is not OraPlVariableDeclaration
            {
                VariablesNames.Names.Count: 1,
                NotNull.HasValue: false,
                DataType.Value: SqlDataTypeAttribute dataType and not OraPlDataTypeAttributeRef { Ref.HasValue: true },
                AssignExpression: var assignment
            } declaration ||
            !DeclaredNameMatches(declaration.VariablesNames.Names.First, intoVariable) ||
            !IsAbsentOrNullInitializer(assignment))
            return false;

        var classified = OraPackageTypeDomain.ClassifyScalarSubtype(dataType, false)!;

        // The domain is assigned inside the accepted arm, so any other kind returns false with the
        // domain still null.
        return classified.Kind switch {
            OraPackageTypeDomainKind.IntegralNumber or OraPackageTypeDomainKind.Varchar2Byte or OraPackageTypeDomainKind.Varchar2Char => (domain = classified) is not null,
            _ => false
        };
    }

    /// <summary>
    /// An absent initializer or one that folds to the <c>NULL</c> literal.
    /// </summary>
    private static bool IsAbsentOrNullInitializer(Option<SqlLocalVariableAssignExpression> assignment) =>
        !assignment.HasValue ||
        (assignment.Value.Value is SqlExpr value && ExpressionUtils.IsNullExpression(value));

    /// <summary>
    /// The projection must itself carry the category it is meant to set. Only two wrappers
    /// are accepted: <c>TRIM(expr)</c> with no trim specification, and only together with
    /// <c>TO_CHAR(expr)</c> with a single argument, which makes the projection character
    /// typed. Any other wrapper or expression is not proven.
    /// </summary>
    private static bool TryCategorizeCountProjection(SqlExpr projection, out OraLiftedValueCategory category) {
        category = OraLiftedValueCategory.Unknown;

        // An alias is ignored, so COUNT(*) AS n is judged as COUNT(*).
        var expr = projection is SqlExprAliasBase aliased ? aliased.Expr : projection;

        expr = Unparenthesize(expr);
        var hasTrim = false;
        // Only a TRIM with no specification is peeled, and only when it is outermost.
        if (expr is SqlTrimFunction { Operands: { Specification.HasValue: false } operands }) {
            hasTrim = true;
            expr = Unparenthesize(operands.Source);
        }

        var hasToChar = false;
        if (TryGetCallArguments(expr, "TO_CHAR", 1, out var toCharArguments)) {
            hasToChar = true;
            expr = Unparenthesize(toCharArguments[0]);
        }

        // Since && binds before ||, this rejects a TRIM without TO_CHAR or an unsupported core.
        // For example, COUNT(*) is Numeric, TO_CHAR(COUNT(*)) and TRIM(TO_CHAR(COUNT(*))) are
        // Character, and TRIM(COUNT(*)) is rejected.
        if (hasTrim && !hasToChar || !IsSupportedCountProjection(expr))
            return false;

        category = OraLiftedValueCategory.Numeric;
        if (hasToChar)
            category = OraLiftedValueCategory.Character;
        return true;
    }

    /// <summary>
    /// The constant must be the <c>NULL</c> literal, or belong to the same category as the
    /// set variant (a negated numeric literal counts as numeric), so that the return value
    /// type does not change.
    /// </summary>
    private static bool HandlerConstantBelongsTo(SqlExpr constant, OraLiftedValueCategory category) {
        switch (constant) {
            // A negation is accepted only around a numeric literal in the numeric category, so a
            // negated NULL or text literal falls through to false.
            case SqlNegate { Expr: SqlLiteralExpr literal } when category == OraLiftedValueCategory.Numeric:
                return CategorizeLiteralKind(literal.Literal.Kind) == OraLiftedValueCategory.Numeric;

            case SqlLiteralExpr literal:
                var valueCategory = CategorizeLiteralKind(literal.Literal.Kind);
                // A NULL literal fits either category.
                return valueCategory is OraLiftedValueCategory.Null || valueCategory == category;

            default:
                return false;
        }
    }

    /// <summary>
    /// A call <c>name(arg₁, …)</c> of the named function with exactly the given
    /// arity and no post-functions, whose arguments are all plain expressions.
    /// </summary>
    private static bool TryGetCallArguments(
        SqlExpr? expr,
        string functionName,
        int arity,
        [NotNullWhen(true)] out List<SqlExpr>? arguments) {
        arguments = null;

        // The name is compared case-insensitively in its original form. A call with post-functions
        // or any other argument count is not a match.
        if (expr is not SqlFunctionExpr { ArgumentList.Arguments: { Count: var count } argumentList } function ||
            function is SqlCompositeFunction { PostFunctions.Count: > 0 } ||
            !function.GetFunctionName(NameFormat.Original).Equals(functionName, StringComparison.OrdinalIgnoreCase) ||
            count != arity)
            return false;

        var collected = new List<SqlExpr>();

        // Any argument that is not a plain expression fails the whole match and leaves arguments
        // null.
        foreach (var argument in argumentList)
            if (argument is not SqlArgument { Expr: SqlExpr value })
                return false;
            else
                collected.Add(value);

        arguments = collected;
        return true;
    }

    /// <summary>
    /// Every declared parameter categorized for use as a comparison bind; a parameter mode
    /// this reader does not accept bails.
    /// </summary>
    private static bool TryBuildParameterCategories(
        ICompound node,
        [NotNullWhen(true)] out Dictionary<string, OraLiftedValueCategory>? parameters) {
        parameters = null;
        // Names are normalized before insertion, so ordinal comparison here and in the column set
        // is what makes the parameter-column clash check line up.
        var map = new Dictionary<string, OraLiftedValueCategory>(StringComparer.Ordinal);

        // A node without a signature contributes no parameters and still succeeds with an empty
        // map.
        foreach (var parameter in (node as ISqlNodeWithSignatureDefinition)?.StatementParameters
                     .OfType<SqlParameterDeclaration>() ?? []) {
            var mode = parameter.GetParameterMode();
            // An OUT parameter, or any mode other than IN and IN OUT, disqualifies the function.
            if (mode is not (ParameterModeKind.In or ParameterModeKind.InOut))
                return false;

            var name = NormalizeVariableName(parameter.GetParameterName());
            // An empty name is skipped. A repeated name keeps the last category.
            if (!string.IsNullOrEmpty(name))
                map[name] = CategorizeComparableTypeName(parameter.GetParameterType()?.GetTypeName());
        }

        parameters = map;
        return true;
    }

    /// <summary>
    /// Reads the schema of every table in the query through the symbol resolver; a table it
    /// cannot resolve, a table factor with options other than a correlation name, or a
    /// relation without columns bails. Returns the categorized columns per relation (keyed
    /// by alias when present) and the normalized names of every column the query can reach.
    /// </summary>
    private static bool TryReadCountQueryTables(
        SqlSelect select,
        string? owner,
        OraPreprocessContext ctx,
        [NotNullWhen(true)] out Dictionary<string, Dictionary<string, OraLiftedValueCategory>>? tables,
        [NotNullWhen(true)] out HashSet<string>? columns) {
        tables = null;
        columns = null;

        if (ctx.SymbolResolver == null)
            return false;

        var map = new Dictionary<string, Dictionary<string, OraLiftedValueCategory>>(StringComparer.Ordinal);
        var references = new HashSet<string>(StringComparer.Ordinal);

        // Every single-table reference under the select is read, not just those in the top FROM.
        foreach (var reference in select.DescendentCompounds(false).OfType<ISqlSingleTableReference>()) {
            if (reference is not SqlTableFactor { Options: var factorOptions } tableFactor ||
                factorOptions.Any(option => option is not SqlAsCorrelationName) ||
                ResolveCountQueryTable(reference.GetBaseTableName().GetName(NameFormat.Serialized), owner, ctx.SymbolResolver) is not { } tableSymbol)
                return false;

            var relationColumns = new Dictionary<string, OraLiftedValueCategory>(StringComparer.Ordinal);
            foreach (var column in tableSymbol.Symbols.OfType<IColumnSymbol>()) {
                var name = NormalizeVariableName(column.Name);
                // The reachable-column set is the union across all relations, since any of them
                // can supply an unqualified name.
                relationColumns[name] = CategorizeComparableTypeName(column.Type?.Name);
                references.Add(name);
            }

            // The key is the alias when one is present. A repeated key, such as the same table
            // twice without aliases, bails, as does a table with no columns.
            var relationName = NormalizeReadName(reference.GetBaseTableName());
            if (tableFactor.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value is { } alias)
                relationName = NormalizeReadName(alias);
            if (relationColumns.Count == 0 || !map.TryAdd(relationName, relationColumns))
                return false;
        }

        // A query referencing no table cannot be proven and bails.
        if (map.Count == 0)
            return false;

        tables = map;
        columns = references;
        return true;
    }

    /// <summary>
    /// A package function whose query references a table that cannot be resolved, or that
    /// resolves without a schema, would bind that table differently once lifted.
    /// </summary>
    private static bool PackageSqlFunctionWouldBindUnqualifiedTablesInItsOwnSchema(
        ICompound node,
        SqlSelect selectInto,
        OraPreprocessContext ctx) {
        // Only package functions are checked here. A standalone CREATE FUNCTION always passes this
        // test.
        if (node is not OraPlFunctionDefinition || ctx.SymbolResolver == null)
            return false;

        var owner = GetRoutineOwner(node, ctx);
        foreach (var reference in selectInto.DescendentCompounds(false).OfType<ISqlSingleTableReference>()) {
            if (ResolveCountQueryTable(reference.GetBaseTableName().GetName(NameFormat.Serialized), owner, ctx.SymbolResolver) is not { } table)
                return true;

            // A table that resolves but carries no schema name also counts as binding differently.
            if (string.IsNullOrEmpty(table.SchemaName))
                return true;
        }

        return false;
    }

    private static string? GetRoutineOwner(ICompound node, OraPreprocessContext ctx) {
        // The last segment is dropped. For example, "HR.GET_COUNT" gives owner "HR", while a name
        // with no dot, or only a leading one, gives null.
        var name = node is OraPlFunctionDefinition
            ? OraExtensions.GetImplicitHierarchyName(ctx)
            : node is SqlCreateFunction create ? create.SchemaQualifiedRoutineName.GetName(NameFormat.Serialized) : null;
        if (name is null)
            return null;

        var lastSeparator = name.LastIndexOf('.');
        return lastSeparator > 0 ? name[..lastSeparator] : null;
    }

    /// <summary>
    /// An unqualified table is first looked up in the routine owner's schema, then as
    /// written.
    /// </summary>
    private static ITableSymbol? ResolveCountQueryTable(
        string tableName,
        string? owner,
        IAnsiSymbolResolver symbolResolver) {
        // With owner "HR", table "EMP" is tried as "HR.EMP" before "EMP". A dotted name is looked
        // up only as written.
        if (owner is not null && !tableName.Contains('.') &&
            symbolResolver.GetSymbol<ISqlQualifiedSymbol>($"{owner}.{tableName}") is ITableSymbol ownerQualified)
            return ownerQualified;

        return symbolResolver.GetSymbol<ISqlQualifiedSymbol>(tableName) as ITableSymbol;
    }

    /// <summary>
    /// The read side of the proof: the select and every derived query under it are simple —
    /// no unsupported existence clauses, no ORDER BY, no start options, a FROM clause, and
    /// derived queries projecting only <c>*</c>. Every clause is FROM (plain table references
    /// or plain derived queries, walked the same way), WHERE (whose condition cannot raise,
    /// see <see cref="ConditionCannotRaise"/>) or the INTO of the outer select.
    /// </summary>
    private static bool CountQueryCannotRaise(SqlSelect selectInto, CountQueryScope scope) {
        // Derived queries are pushed and checked by the same rules. Any single failure rejects the
        // whole query, so traversal order does not matter.
        var pending = new Stack<SqlSelect>();
        pending.Push(selectInto);

        while (pending.TryPop(out var select)) {
            var body = select.SelectBody;
            // Only the outer select may carry INTO and project something other than *. Derived
            // queries must project exactly *.
            bool isIntoSelect = ReferenceEquals(select, selectInto);
            if (HasUnsupportedCountExistenceClauses(select) ||
                select.OrderBy.HasValue ||
                body.StartOptions.Count > 0 ||
                !(isIntoSelect || ProjectsEveryColumn(body)))
                return false;

            var sawFrom = false;
            foreach (var clause in body.SelectBodyClauses) {
                switch (clause) {
                    // An INTO inside a derived query falls through to the default case and
                    // rejects.
                    case SqlInto when isIntoSelect:
                        break;

                    case SqlFromClause from:
                        sawFrom = true;
                        // Plain table references were already resolved and read in
                        // TryReadCountQueryTables, so they need no check here.
                        foreach (var fromElement in from.Tables)
                            if (fromElement is ISqlSingleTableReference)
                                continue;
                            else if (TryGetPlainDerivedQuery(fromElement, out var derivedSelect))
                                pending.Push(derivedSelect);
                            else
                                return false;
                        break;

                    // A WHERE whose condition may raise, and any other clause kind, falls through
                    // to the default case and rejects.
                    case SqlWhereClause where
                        when ConditionCannotRaise(where.Condition, scope):
                        break;

                    default:
                        return false;
                }
            }
            // A select without FROM is rejected.
            if (!sawFrom)
                return false;
        }

        return true;
    }

    private static bool TryGetPlainDerivedQuery(
        SqlFromElement element,
        [NotNullWhen(true)] out SqlSelect? derived) {
        derived = null;
        // A lateral factor with its lateral flag set, a subquery with a restriction clause, or any
        // option other than a correlation name is not plain.
        if (element is not SqlDerivedTableFactor {
                DerivedTable: SqlSubQuery { QueryExpression: SqlSelect selected },
                Options: var factorOptions
            } tableFactor ||
            tableFactor is SqlLateralTableFactor { Lateral: { HasValue: true } } ||
            tableFactor is OraLateralSubquery { RestrictionClause.HasValue: true } ||
            factorOptions.Any(option => option is not SqlAsCorrelationName))
            return false;

        derived = selected;
        return true;
    }

    /// <summary>
    /// This must be exactly one column whose serialized name is "*", compared ordinally.
    /// </summary>
    private static bool ProjectsEveryColumn(SqlSelectBody body) =>
        body.Columns is { Count: 1 } &&
        body.Columns.First is ISqlName { } projection &&
        projection.GetName(NameFormat.Serialized).Equals("*", StringComparison.Ordinal);
}

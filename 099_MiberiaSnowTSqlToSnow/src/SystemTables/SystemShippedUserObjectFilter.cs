/*
 * Decides whether a `sys.tables` filter of the form `is_ms_shipped = 0` or
 * `OBJECTPROPERTY(object_id, 'IsMSShipped') = 0` may be rewritten, and builds the replacement that
 * compares `TABLE_SCHEMA` against `INFORMATION_SCHEMA`. IsAdmittedOperand and IsAdmittedCall start
 * from the visited node, find the equality that directly holds it among the context's parents, and
 * pass that equality to TryAdmit. TryAdmit needs a zero integer on one side and a position that is
 * only ANDed into the WHERE clause. It then needs an operand whose source is shown to be the
 * built-in `sys.tables` by the symbol resolver, the catalog mapper and the source and reroute
 * scope helpers. BuildExclusion takes the column that TryAdmit returned.
 */
using System;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Constants;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables
{
    /// <summary>
    /// Recognises the SQL Server user-object predicates <c>is_ms_shipped = 0</c> and
    /// <c>OBJECTPROPERTY(object_id, 'IsMSShipped') = 0</c> over <c>sys.tables</c> and builds the
    /// equivalent exclusion of the <c>INFORMATION_SCHEMA</c> schema.
    /// </summary>
    public static class SystemShippedUserObjectFilter
    {
        static readonly SqlEmit Sql = SqlEmit.Instance;
        static TSqlEmit TSql => TSqlEmit.Instance;

        const string TableSchemaColumn = "TABLE_SCHEMA";
        /// <summary>
        /// Reroute origin that the nearest select must carry for the shortcut in
        /// IsUserTableKindRerouteColumn; it is compared case-insensitively.
        /// </summary>
        const string SystemCatalogUserObjectsCatalogKey = "SYS.OBJECTS";
        const string CatalogSchema = "INFORMATION_SCHEMA";
        const string SystemShippedProperty = "IsMSShipped";
        /// <summary>
        /// OBJECTPROPERTY must have exactly this many arguments: the id and the property literal.
        /// </summary>
        const int ObjectPropertyArgumentCount = 2;
        /// <summary>
        /// Upper bound on the name parts of a FROM entry written without a database, so
        /// `sys.tables` (2 parts) passes and `master.sys.tables` (3) fails;
        /// IsWrittenWithoutDatabase also uses it as a Take count.
        /// </summary>
        const int MaxNamePartsWithoutDatabase = 2;

        /// <summary>Admits either the flag column itself or the id argument of a shipped-property call</summary>
        public static bool IsAdmittedOperand(
            SqlExpr column,
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper)
        {
            // Flag form: the column must be a direct side of the nearest enclosing equality, as in
            // `t.is_ms_shipped = 0` or `0 = is_ms_shipped`.
            var equality = FindEqualityWithOperand(column, ctx);
            if (equality != null)
            {
                return TryAdmit(equality, ctx, mapper, out _);
            }

            // Call form: the nearest enclosing function call must be a two-argument OBJECTPROPERTY
            // whose id argument is this very node, by reference, so `object_id` is accepted only
            // as the first argument of the call.
            var functionCall = ctx.GetParents().FirstOfType<SqlFunctionExpr>(ctx);
            if (functionCall != null
                && TryReadShippedPropertyCall(functionCall, out var functionId)
                && ReferenceEquals(functionId, column))
            {
                // The call, not the column, must then be a side of the nearest equality above the
                // visited column.
                var functionEquality = FindEqualityWithOperand(functionCall, ctx);
                if (functionEquality != null)
                {
                    return TryAdmit(functionEquality, ctx, mapper, out _);
                }
            }

            return false;
        }

        /// <summary>Admits a shipped-property call that is compared to the user-object flag</summary>
        public static bool IsAdmittedCall(
            SqlFunctionExpr call,
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper)
        {
            // Same test as the call form of IsAdmittedOperand, entered from the call node itself.
            var equality = FindEqualityWithOperand(call, ctx);
            return equality != null && TryAdmit(equality, ctx, mapper, out _);
        }

        /// <summary>Admits the full predicate and recovers the compared catalog column</summary>
        public static bool TryAdmit(
            SqlEql equality,
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            out SqlExpr column)
        {
            column = null;
            SqlExpr operand = null;
            // The zero may sit on either side; the right side is tested first, so for `0 = 0` the
            // left zero becomes the operand and later fails the column checks.
            if (IsUserObjectFlag(equality.Right))
            {
                operand = equality.Left;
            }
            else if (IsUserObjectFlag(equality.Left))
            {
                operand = equality.Right;
            }

            // Without a zero literal there is nothing to rewrite, and an equality that is not a
            // plain WHERE conjunct is rejected as well.
            if (operand == null
                || !IsPositiveWhereConjunct(equality, ctx))
            {
                return false;
            }

            // The call form checks its id argument as `object_id` and also requires the sys.tables
            // FROM entry to be written without a database part.
            if (TryReadShippedPropertyCall(operand, out var functionId))
            {
                return TryAdmitColumn(
                    functionId,
                    "object_id",
                    requireCurrentDatabase: true,
                    ctx,
                    mapper,
                    out column);
            }

            // The flag form checks the operand as `is_ms_shipped` and may also pass through the
            // sys.objects reroute shortcut.
            return TryAdmitColumn(
                operand,
                "is_ms_shipped",
                requireCurrentDatabase: false,
                ctx,
                mapper,
                out column);
        }

        /// <summary>The exclusion keeps the column's qualifier and replaces its name with TABLE_SCHEMA</summary>
        public static SqlExpr BuildExclusion(SqlExpr column, TSqlToSnowContext ctx)
        {
            // A bare operand yields a bare TABLE_SCHEMA; for `t.is_ms_shipped` the qualified copy
            // gives `t.TABLE_SCHEMA`, which is then compared against the literal
            // INFORMATION_SCHEMA.
            SqlExpr schemaReference = TSql.SingleNameExpr(Sql.Ident(TableSchemaColumn));
            if (column is TSqlQualifiedNameExpr qualified)
            {
                schemaReference = qualified.Copy(
                    null,
                    null,
                    TSql.SingleNameExpr(Sql.Ident(TableSchemaColumn)),
                    ctx);
            }

            return Sql.Different(schemaReference, Sql.LiteralExpr(CatalogSchema));
        }

        static SqlEql FindEqualityWithOperand(SqlExpr operand, TSqlToSnowContext ctx)
        {
            // Only the nearest equality ancestor is examined, and the operand must be one of its
            // two sides by reference; in `(is_ms_shipped + 0) = 0` the column is not a direct
            // side, so null is returned.
            var equality = ctx.GetParents().FirstOfType<SqlEql>(ctx);
            return equality != null
                && (ReferenceEquals(equality.Left, operand) || ReferenceEquals(equality.Right, operand))
                    ? equality
                    : null;
        }

        static bool TryAdmitColumn(
            SqlExpr operand,
            string expectedColumn,
            bool requireCurrentDatabase,
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            out SqlExpr column)
        {
            column = null;
            if (operand == null || !IsSystemShippedColumn(operand, expectedColumn, requireCurrentDatabase, ctx, mapper))
            {
                return false;
            }
            column = operand;
            return true;
        }

        /// <summary>
        /// Recognises only the exact Transact <c>OBJECTPROPERTY(id, 'IsMSShipped')</c> form and
        /// returns its id argument.
        /// </summary>
        static bool TryReadShippedPropertyCall(SqlExpr operand, out SqlExpr id)
        {
            id = null;
            // The function name is matched case-insensitively, so `objectproperty` is accepted.
            if (operand is not SqlFunctionExpr call
                || !call.CompareFunctionName("OBJECTPROPERTY", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            var arguments = call.ArgumentList?.Arguments;
            // A missing argument list, any count other than two, a property that is not a literal
            // (a variable, say) or a property text other than IsMSShipped rejects the call; the
            // unquoted text is compared case-insensitively.
            if (arguments == null
                || arguments.Count != ObjectPropertyArgumentCount
                || FunctionArgumentUtils.GetExpression(arguments[1]) is not ISqlLiteral property
                || !SystemShippedProperty.Equals(
                    property.GetLiteral(LiteralFormat.Unquoted),
                    StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // A null id expression also counts as a failed read.
            id = FunctionArgumentUtils.GetExpression(arguments[0]);
            return id != null;
        }

        /// <summary>
        /// Rewrites only conjuncts of the enclosing WHERE clause.
        /// </summary>
        static bool IsPositiveWhereConjunct(SqlEql equality, TSqlToSnowContext ctx)
        {
            // The walk goes outward: ancestors are skipped until the equality itself is passed,
            // then AND nodes and single-expression parentheses are stepped through, and the first
            // other ancestor decides.
            var ancestors = ctx.GetParents();
            // If the equality is not among the ancestors, the walk judges from the nearest
            // ancestor on.
            var beneathEquality = !ancestors.Any(equality, (SqlEql target, Compound parent) =>
                ReferenceEquals(parent, target));

            foreach (var ancestor in ancestors)
            {
                if (!beneathEquality)
                {
                    beneathEquality = ReferenceEquals(ancestor, equality);
                    continue;
                }
                // Under AND the equality stays an independent filter, so `WHERE x = 1 AND
                // is_ms_shipped = 0` passes.
                if (ancestor is SqlAnd)
                {
                    continue;
                }
                if (ancestor is SqlParenthesizedExpr parentheses)
                {
                    // Parentheses around one expression are transparent; parentheses holding
                    // several expressions reject.
                    if (parentheses.Expr.Count == 1)
                    {
                        continue;
                    }
                    return false;
                }
                // The first ancestor that is neither AND nor parentheses must be the WHERE clause;
                // any other node, such as an OR, rejects.
                return ancestor is SqlWhereClause;
            }

            return false;
        }

        /// <summary>
        /// Admits only integer literals equal to zero.
        /// </summary>
        static bool IsUserObjectFlag(SqlExpr operand)
            => operand is SqlLiteralExpr literal
                && long.TryParse(literal.Literal.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value)
                && value == 0;

        static bool IsSystemShippedColumn(
            SqlExpr operand,
            string expectedColumn,
            bool requireCurrentDatabase,
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper)
        {
            string fullName;
            string alias;
            string columnName;
            // Only a bare name or `alias.column` with a single-name qualifier is considered; any
            // other shape falls to default and is rejected.
            switch (operand)
            {
                case TSqlQualifiedNameExpr qualifiedName when qualifiedName.Left is TSqlSingleNameExpr sourceName:
                    fullName = qualifiedName.GetName();
                    alias = sourceName.GetName();
                    columnName = qualifiedName.Right.GetName();
                    break;
                case TSqlSingleNameExpr singleName:
                    fullName = singleName.GetName();
                    alias = string.Empty;
                    columnName = fullName;
                    break;
                default:
                    return false;
            }

            // Delimiters are stripped before the case-insensitive match, so `[IS_MS_SHIPPED]`
            // matches is_ms_shipped.
            if (!CommonUtils.StripIdentifierDelimiters(columnName).Equals(expectedColumn, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Only the flag form may be admitted through the sys.objects reroute, and that path
            // skips every source check below.
            if (!requireCurrentDatabase && IsUserTableKindRerouteColumn(fullName, alias, ctx))
            {
                return true;
            }

            if (!IsSysTablesSource(fullName, alias, columnName, ctx, mapper))
            {
                return false;
            }

            // The ownership witness must refer to the exact source bound by the predicate reference.
            if (SystemColumnSourceScope.ResolveBinding(
                    ctx,
                    mapper,
                    alias,
                    columnName,
                    out var selectBody)
                    != SystemColumnSourceScope.SystemColumnBinding.BuiltinSystemSource
                || selectBody == null
                || SystemColumnRerouteScope.Classify(fullName, ctx, out _) != RerouteScope.ResolvesHere
                || (requireCurrentDatabase && !IsWrittenWithoutDatabase(selectBody, alias)))
            {
                // The reference fails here when the binding is not a built-in system source, has
                // no select body or does not resolve in this scope, or when the call form names a
                // database in its FROM entry.
                return false;
            }

            // An aliased reference is already proven by the source check above. A bare name
            // additionally needs `sys.tables` as the sole relation of its own select.
            if (!string.IsNullOrEmpty(alias))
            {
                return true;
            }

            // For a bare name, the nearest select must be the same body the binding found, with a
            // single mapped built-in source and a single FROM relation that resolves to
            // sys.tables.
            return ReferenceEquals(ctx.GetParents().FirstOfType<SqlSelectBody>(ctx), selectBody)
                && SystemColumnSourceScope.TryGetSoleMappedBuiltinSource(selectBody, ctx, mapper, out _)
                && IsSoleRelationSysTables(selectBody, ctx);
        }

        static bool IsUserTableKindRerouteColumn(string fullName, string alias, TSqlToSnowContext ctx)
        {
            // The shortcut needs the name to resolve here with SYS.TABLES as its claimed source,
            // and the nearest select to carry SYS.OBJECTS as its reroute origin.
            if (SystemColumnRerouteScope.Classify(fullName, ctx, out var claimedSource) != RerouteScope.ResolvesHere
                || !"SYS.TABLES".Equals(claimedSource, StringComparison.OrdinalIgnoreCase)
                || ctx.GetParents().FirstOfType<SqlSelectBody>(ctx) is not { } selectBody
                || !SystemCatalogUserObjectsCatalogKey.Equals(
                    TSqlDecorations.GetSystemCatalogRerouteOrigin(selectBody, ctx.ItemInstance),
                    StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(alias))
            {
                if (TSqlSystemObjectKindIdentityOperand.IsDelimitedIdentifier(alias))
                {
                    // `[sys].[tables]` is one identifier naming an object named `sys.tables`.
                    return false;
                }

                // An alias must equal the recorded replacement alias after delimiter stripping; a
                // select with no recorded alias rejects.
                var replacementAlias = TSqlDecorations.GetSystemCatalogRerouteSourceAlias(
                    selectBody,
                    ctx.ItemInstance);
                return !string.IsNullOrEmpty(replacementAlias)
                    && CommonUtils.StripIdentifierDelimiters(alias).Equals(replacementAlias, StringComparison.OrdinalIgnoreCase);
            }

            // A bare name needs exactly one FROM element, and it must be a table or query factor.
            var fromClause = selectBody.FromClause?.Tables;
            return fromClause is { Count: 1 } && fromClause[0] is SqlTableOrQueryFactor;
        }

        static bool IsWrittenWithoutDatabase(SqlSelectBody selectBody, string alias)
        {
            // With an alias, the direct named factor matching it is checked, and no match rejects
            // through the null case. Without an alias, taking two factors is enough to tell one
            // from several, and only a lone factor is checked.
            var sources = SystemColumnSourceScope.DirectFromNamedFactors(selectBody);
            return !string.IsNullOrEmpty(alias)
                ? HasNoDatabasePart(sources.FirstOrDefault(
                    factor => SystemCatalogSourceAlias.Matches(factor, alias)))
                : sources.Take(MaxNamePartsWithoutDatabase).ToList() is [var factor]
                && HasNoDatabasePart(factor);
        }

        /// <summary>
        /// A null or unnamed source rejects; `dbo.t` has two parts and passes.
        /// </summary>
        static bool HasNoDatabasePart(SqlTableOrQueryFactor source)
            => source?.GetName() is { } name && name.Names.Count() <= MaxNamePartsWithoutDatabase;

        /// <summary>
        /// Checks that the select has exactly one relation and that it resolves to `sys.tables`.
        /// </summary>
        static bool IsSoleRelationSysTables(SqlSelectBody selectBody, TSqlToSnowContext ctx)
        {
            // A join, several relations or an element that is not a table factor rejects.
            if (selectBody.FromClause?.Tables is not { Count: 1 }
                || selectBody.FromClause.Tables[0] is not SqlTableOrQueryFactor source)
            {
                return false;
            }

            // The factor's name is resolved as a DDL symbol; an unnamed or unresolved factor
            // rejects.
            var name = source.GetName()?.GetName();
            if (!string.IsNullOrEmpty(name)
                && ctx.SymbolResolver.GetSymbol<AnsiSql.SymbolTable.Interfaces.IDdlSymbol>(name)
                    is { } symbol)
            {
                return IsSysTables(symbol);
            }

            return false;
        }

        static bool IsSysTablesSource(
            string fullName,
            string alias,
            string columnName,
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper)
        {
            // A resolved column must belong to the built-in `sys.tables`; otherwise an alias or the
            // declaring built-in source of the column must map back to it.
            var column = ctx.SymbolResolver.GetSymbol<AnsiSql.SymbolTable.Interfaces.IColumnSymbol>(fullName);
            // Once a column symbol resolves, its parent alone decides, and the alias and
            // declaring-source paths below are not consulted.
            if (column != null)
            {
                return column.Parent is AnsiSql.SymbolTable.Interfaces.IDdlSymbol table
                    && mapper.IsBuiltinViewOrTable(table)
                    && IsSysTables(table);
            }

            if (!string.IsNullOrEmpty(alias))
            {
                // The alias must map to a built-in source whose full name resolves to a DDL symbol
                // naming sys.tables.
                return SystemColumnSourceScope.TryGetMappedBuiltinSourceForAlias(
                        ctx,
                        mapper,
                        alias,
                        out var fullNameSource)
                    && ctx.SymbolResolver.GetSymbol<AnsiSql.SymbolTable.Interfaces.IDdlSymbol>(fullNameSource)
                        is { } mappedTable
                    && IsSysTables(mappedTable);
            }

            // An unqualified, unresolved name relies on the built-in source that declares a column
            // of that name.
            return SystemColumnSourceScope.TryGetDeclaringBuiltinSource(
                    ctx,
                    mapper,
                    columnName,
                    out var declaringSource)
                && declaringSource != null
                && IsSysTables(declaringSource);
        }

        /// <summary>
        /// Schema and object names are joined with a dot and compared case-insensitively, so
        /// `sys.Tables` matches.
        /// </summary>
        static bool IsSysTables(AnsiSql.SymbolTable.Interfaces.IDdlSymbol symbol)
            => $"{symbol.SchemaName}.{symbol.ObjectName}".Equals(
                "SYS.TABLES",
                StringComparison.OrdinalIgnoreCase);
    }
}

/*
 * Decides whether a T-SQL comparison between SCHEMA_ID('literal') and the schema_id column of a
 * sys catalog object can be rewritten, and builds the replacement: a scalar subquery that selects
 * SCHEMA_NAME from INFORMATION_SCHEMA.SCHEMATA for the upper-cased, right-trimmed literal.
 * Recognizing one comparison means resolving the column through the context's symbol resolver and
 * the injected catalog mapper, and rejecting schema names the engine creates itself.
 * ConvertsOwnWhereComparisons walks the context's parents to the enclosing WHERE and the outermost
 * expression or query of the statement. It checks that shape recursively against a narrow set of
 * admitted clauses, projections and filters. Negated forms are accepted through
 * TryGetNegatedSchemaColumn only when that WHERE-level answer is yes, and they are still
 * recognized after the literal side has been replaced by the lookup subquery.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables
{
    /// <summary>
    /// Converts SCHEMA_ID('name') comparisons against the schema_id column of an admitted sys catalog object
    /// into comparisons against a schema-name lookup over INFORMATION_SCHEMA.SCHEMATA. The comparisons of a
    /// query's own WHERE condition convert only when every one of them is recognized and the surrounding
    /// query shape is admitted; otherwise none of them converts.
    /// </summary>
    [Export(typeof(ITSqlSchemaIdLiteralComparison))]
    public class TSqlSchemaIdLiteralComparison : ITSqlSchemaIdLiteralComparison
    {
        public const string InformationSchema = "INFORMATION_SCHEMA";

        private const string SchemaIdColumn = "schema_id";
        private const string ObjectsObjectName = "objects";
        private const string SchemasObjectName = "schemas";
        private const string TablesObjectName = "tables";
        private const string SchemataView = "SCHEMATA";
        private const string SchemaNameColumn = "SCHEMA_NAME";
        /// <summary>
        /// Correlation name of the SCHEMATA lookup; the FROM alias and both qualified SCHEMA_NAME
        /// references built by AliasedSchemaName must use this same value.
        /// </summary>
        private const string LookupAlias = "s";

        /// <summary>
        /// Matched with the identifier comparer against the object name after the sys schema check.
        /// sys.objects is not listed, so it only qualifies when a kind reroute replaces its name
        /// with the claimed catalog key.
        /// </summary>
        private static readonly HashSet<string> AdmittedCatalogObjects = new HashSet<string>(TSqlSystemTablesUtilities.IdentifierComparer)
        {
            "tables",
            "views",
            "procedures",
            "schemas",
        };

        // Schemas the engine creates in every database; a SCHEMA_ID lookup of one of them is not converted.
        private static readonly HashSet<string> EngineCreatedSchemas = new HashSet<string>(TSqlSystemTablesUtilities.IdentifierComparer)
        {
            "sys",
            "guest",
            "INFORMATION_SCHEMA",
            "db_owner",
            "db_accessadmin",
            "db_securityadmin",
            "db_ddladmin",
            "db_backupoperator",
            "db_datareader",
            "db_datawriter",
            "db_denydatareader",
            "db_denydatawriter",
            "public",
        };

        // Catalog columns whose literal comparisons may stand beside a converted SCHEMA_ID comparison.
        private static readonly HashSet<string> AttributeColumns = new HashSet<string>(TSqlSystemTablesUtilities.IdentifierComparer)
        {
            "type",
            "is_ms_shipped",
        };

        /// <summary>
        /// How a query's SELECT list is consumed, which decides which projections are admitted:
        /// Ignored under EXISTS (projection not checked), Rows for a query returning rows, Value
        /// for a scalar subquery or variable assignment.
        /// </summary>
        private enum ProjectionUse
        {
            Ignored,
            Rows,
            Value,
        }

        /// <summary>
        /// Used to test for built-in catalog objects, to find their mappings and mapped columns,
        /// and to recognize rerouted catalog names in folded equalities.
        /// </summary>
        private readonly ISystemCatalogMapper mapper;

        [ImportingConstructor]
        public TSqlSchemaIdLiteralComparison(ISystemCatalogMapper mapper)
        {
            this.mapper = mapper;
        }

        private static SqlEmit Sql => SqlEmit.Instance;

        /// <summary>
        /// Succeeds only for T-SQL or Azure Synapse sources, for =, &lt;&gt; or != without an
        /// ANY/ALL quantifier, and when the call is SCHEMA_ID over a single quoted literal naming a
        /// schema the engine does not create. literalBody stays empty on every false return.
        /// </summary>
        public bool TryReadComparedSchemaName(SqlFunctionExpr call, IAst comparison, TSqlToSnowContext ctx, out string literalBody)
        {
            literalBody = string.Empty;
            if (!IsSqlServerFamily(ctx) ||
                comparison is not (SqlEql or SqlDifferent or SqlNotEq) ||
                comparison is not SqlComparisonOperation { Alias.HasValue: false } op ||
                !TryReadSchemaLiteral(call, out var body))
            {
                return false;
            }

            SqlExpr? operand = null;
            // The call must be the very node held as an operand; a SCHEMA_ID nested deeper inside
            // an operand leaves operand null and the comparison is rejected.
            if (ReferenceEquals(op.Right, call))
            {
                operand = op.Left;
            }
            else if (ReferenceEquals(op.Left, call))
            {
                operand = op.Right;
            }

            // The other operand must resolve to the schema_id column of an admitted sys catalog
            // object; objectName is then used only to single out sys.schemas.
            if (operand is null || !TryGetAdmittedCatalogObject(operand, ctx, out var objectName))
            {
                return false;
            }

            // A negated comparison over sys.schemas is not converted.
            if (IsSysSchemasCatalog(objectName) && IsNegatedSchemaIdComparison(comparison, ctx))
            {
                return false;
            }

            literalBody = body;
            return true;
        }

        /// <summary>
        /// Reads the literal with none of the source-language, operator or column checks of
        /// TryReadComparedSchemaName.
        /// </summary>
        public bool TryReadSchemaName(SqlFunctionExpr call, out string literalBody)
        {
            return TryReadSchemaLiteral(call, out literalBody);
        }

        /// <summary>
        /// Returns true when the active query's own WHERE condition holds a recognized SCHEMA_ID comparison
        /// and its scope is admitted. The result is cached on the WHERE clause.
        /// </summary>
        public bool ConvertsOwnWhereComparisons(TSqlToSnowContext ctx)
        {
            if (!IsSqlServerFamily(ctx))
            {
                return false;
            }

            if (!TryGetOwnWhere(ctx, out var where, out var scope))
            {
                return false;
            }

            // The decision is stored per WHERE clause and item instance, so every comparison and
            // negation check inside the same WHERE gets the answer computed by the first call.
            if (TSqlDecorations.TryGetConvertsSchemaIdComparisons(where, ctx.ItemInstance, out var cached))
            {
                return cached;
            }

            // recognized receives the operand compared against the first recognized SCHEMA_ID
            // call; the scope is checked only when such a comparison exists.
            var converts = TryGetRecognizedSchemaColumn(where.Condition, ctx, out var recognized) && IsAdmittedScope(scope, ctx);
            TSqlDecorations.SetConvertsSchemaIdComparisons(where, converts, ctx.ItemInstance);

            // A converting comparison over sys.tables records the qualifier of its schema_id column.
            if (converts &&
                recognized is not null &&
                TryGetAdmittedCatalogObject(recognized, ctx, out var catalogObjectName) &&
                IsSysTablesCatalog(catalogObjectName) &&
                string.IsNullOrEmpty(Snow.Common.Decorations.GetSystemCatalogRetainedKindLabel(where, ctx.ItemInstance)))
            {
                TSqlDecorations.SetSchemaIdTablesBaseTableFilterQualifier(where, GetQualifier(recognized), ctx.ItemInstance);
            }

            return converts;
        }

        /// <summary>
        /// True when the condition holds a recognized SCHEMA_ID comparison.
        /// </summary>
        private bool HasRecognizedComparison(SqlExpr condition, TSqlToSnowContext ctx)
        {
            return TryGetRecognizedSchemaColumn(condition, ctx, out _);
        }

        /// <summary>
        /// Finds the first recognized SCHEMA_ID comparison in the condition and returns the operand it is
        /// compared against.
        /// </summary>
        private bool TryGetRecognizedSchemaColumn(
            SqlExpr condition,
            TSqlToSnowContext ctx,
            [NotNullWhen(true)] out SqlExpr? schemaColumn)
        {
            // Searches left before right and returns at the first match. Comparisons inside other
            // expression kinds, such as function arguments, are not searched.
            switch (condition)
            {
                case SqlBooleanOperation boolean:
                    return TryGetRecognizedSchemaColumn(boolean.Left, ctx, out schemaColumn) ||
                        TryGetRecognizedSchemaColumn(boolean.Right, ctx, out schemaColumn);
                case SqlNot not:
                    return TryGetRecognizedSchemaColumn(not.Expr, ctx, out schemaColumn);
                case SqlParenthesizedExpr parenthesized:
                    foreach (var item in parenthesized.Expr)
                    {
                        if (TryGetRecognizedSchemaColumn(item, ctx, out schemaColumn))
                        {
                            return true;
                        }
                    }

                    // Parentheses with no recognized item fall through to the failing result
                    // below.
                    break;
                case SqlComparisonOperation comparison:
                    return TryGetSourceSchemaIdOperand(comparison, ctx, out schemaColumn);
            }

            schemaColumn = null;
            return false;
        }

        /// <summary>
        /// For literalBody dbo this builds a scalar subquery selecting s.SCHEMA_NAME from
        /// INFORMATION_SCHEMA.SCHEMATA aliased s, filtered by s.SCHEMA_NAME equal to the literal
        /// 'dbo' with upper-casing and right-trimming applied. The body is wrapped in quotes as it
        /// stands, so it must already be in literal spelling.
        /// </summary>
        public SqlExpr BuildSchemaNameLookup(string literalBody)
        {
            var schemaName = Sql.LiteralExpr(Sql.Literal('\'' + literalBody + '\'', LiteralKind.String));
            // Only the literal side is upper-cased and right-trimmed; the SCHEMA_NAME column is
            // compared unchanged.
            var filter = Sql.Eql(AliasedSchemaName(), CaseSensitivityUtils.ApplyUpperAndRtrim(schemaName));
            List<ISqlTableFactorOption> options = [Sql.AsCorrelationName(false, Sql.SimpleName(LookupAlias))];
            var factor = Sql.TableOrQueryFactor(
                Sql.DotName(Sql.SimpleName(InformationSchema), Sql.SimpleName(SchemataView)),
                options);
            List<SqlFromElement> tables = [factor];
            // The select list and the filter each get a separately built qualified name rather
            // than sharing one node.
            List<SqlExpr> columns = [AliasedSchemaName()];
            List<SqlSelectBodyClause> clauses =
            [
                Sql.FromClause(true, tables),
                Sql.WhereClause(filter),
            ];

            return Sql.SubQuery(Sql.Select(Sql.SelectBody(null, columns, clauses)), true, true);
        }

        /// <summary>
        /// True when the expression is the negated comparison of this shape; on success schemaColumn holds the
        /// expression the literal is compared against.
        /// </summary>
        public bool TryGetNegatedSchemaColumn(SqlExpr node, TSqlToSnowContext ctx, [NotNullWhen(true)] out SqlExpr? schemaColumn)
        {
            schemaColumn = null;
            // <> and != are taken as they are. NOT is accepted only over an equality, after
            // removing single-item parentheses, so NOT ((x = y)) qualifies.
            var comparison = node switch
            {
                SqlDifferent or SqlNotEq => node as SqlComparisonOperation,
                SqlNot not => UnwrapParentheses(not.Expr) as SqlEql,
                _ => null,
            };

            // A node already decorated as an information-schema-excluding negation is rejected.
            // The WHERE-level decision is computed from the context's position, not from node, so
            // the context must sit inside the same WHERE.
            if (comparison is null ||
                TSqlDecorations.HasSchemaIdNegationExcludingInformationSchema(node, ctx.ItemInstance) ||
                !ConvertsOwnWhereComparisons(ctx) ||
                !TryGetComparedSchemaColumn(comparison, ctx, out schemaColumn))
            {
                return false;
            }

            // A negated comparison over sys.schemas itself is left intact.
            return !TryGetAdmittedCatalogObject(schemaColumn, ctx, out var objectName) || !IsSysSchemasCatalog(objectName);
        }

        /// <summary>
        /// Accepts the original form, with a SCHEMA_ID call on one side, and the rewritten form,
        /// where one side is a subquery and the other is any plain or qualified name. The rewritten
        /// form does not check that the name is a schema_id column.
        /// </summary>
        private bool TryGetComparedSchemaColumn(SqlComparisonOperation comparison, TSqlToSnowContext ctx, [NotNullWhen(true)] out SqlExpr? schemaColumn)
        {
            if (TryGetSourceSchemaIdOperand(comparison, ctx, out schemaColumn))
            {
                return true;
            }

            if (IsSchemaNameLookup(comparison.Right) &&
                IsSchemaNameOperand(comparison.Left))
            {
                schemaColumn = comparison.Left;
                return true;
            }

            if (IsSchemaNameLookup(comparison.Left) &&
                IsSchemaNameOperand(comparison.Right))
            {
                schemaColumn = comparison.Right;
                return true;
            }

            return false;
        }

        private static bool IsSchemaNameOperand(SqlExpr operand)
        {
            operand = UnwrapParentheses(operand);
            return operand is TSqlSingleNameExpr or TSqlQualifiedNameExpr or SqlExprName;
        }

        private static bool IsSchemaNameLookup(SqlExpr operand)
        {
            return UnwrapParentheses(operand) is SqlSubQuery;
        }

        /// <summary>
        /// Peels only parentheses holding exactly one item, so ((x)) becomes x, while a
        /// parenthesized list of two or more items is returned unchanged.
        /// </summary>
        private static SqlExpr UnwrapParentheses(SqlExpr expr)
        {
            while (expr is SqlParenthesizedExpr parenthesized && parenthesized.Expr.Count == 1)
            {
                expr = parenthesized.Expr[0];
            }

            return expr;
        }

        private static SqlExpr AliasedSchemaName()
        {
            return Sql.QualifiedNameExpr(Sql.SingleNameExpr(LookupAlias), Sql.SingleNameExpr(SchemaNameColumn));
        }

        private bool IsRecognizedComparison(SqlComparisonOperation comparison, TSqlToSnowContext ctx)
        {
            return TryGetSourceSchemaIdOperand(comparison, ctx, out _);
        }

        /// <summary>
        /// The right operand is tried first, so when both sides are qualifying SCHEMA_ID calls, the
        /// left side is reported as the compared column.
        /// </summary>
        private bool TryGetSourceSchemaIdOperand(
            SqlComparisonOperation comparison,
            TSqlToSnowContext ctx,
            [NotNullWhen(true)] out SqlExpr? schemaColumn)
        {
            schemaColumn = null;
            if (comparison.Right is SqlFunctionExpr call && TryReadComparedSchemaName(call, comparison, ctx, out _))
            {
                schemaColumn = comparison.Left;
                return true;
            }

            if (comparison.Left is SqlFunctionExpr otherCall && TryReadComparedSchemaName(otherCall, comparison, ctx, out _))
            {
                schemaColumn = comparison.Right;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the first WHERE clause above the current node and the outermost expression or query above it
        /// within the same statement.
        /// </summary>
        private static bool TryGetOwnWhere(
            TSqlToSnowContext ctx,
            [NotNullWhen(true)] out SqlWhereClause? @where,
            [NotNullWhen(true)] out IAst? scope)
        {
            // Parents are visited from the nearest outward. Before the WHERE is found, reaching a
            // select body means the node lies in some other part of a query. After it is found,
            // scope is overwritten at each expression or query, so it ends as the outermost one
            // below the statement.
            @where = null;
            scope = null;
            foreach (var parent in ctx.GetParents())
            {
                if (@where is null)
                {
                    // A select body reached before any WHERE means the node is not in a WHERE condition.
                    if (parent is SqlSelectBody)
                    {
                        return false;
                    }

                    @where = parent as SqlWhereClause;
                }
                else if (parent is SqlExpr or ISqlQuery)
                {
                    scope = parent;
                }
                else if (parent is SqlStat)
                {
                    break;
                }
            }

            // If the walk ends without reaching a statement, the last expression or query seen is
            // kept as the scope.
            return @where is not null && scope is not null;
        }

        private bool IsAdmittedScope(IAst scope, TSqlToSnowContext ctx)
        {
            // The subquery arm must come before the general expression and query arms, because a
            // subquery is matched as a scalar value there rather than as a condition or as a row
            // source.
            return scope switch
            {
                SqlSubQuery subQuery => IsAdmittedQuery(subQuery, ProjectionUse.Value, ctx),
                SqlExpr when scope is SqlExpr expr => IsAdmittedCondition(expr, ctx),
                ISqlQuery query => IsAdmittedQuery(query, ProjectionUse.Rows, ctx),
                _ => false,
            };
        }

        // Admits boolean combinations, negations and parentheses over admitted conditions, EXISTS over an
        // admitted subquery, and unquantified comparisons between literals and admitted scalar subqueries.
        private bool IsAdmittedCondition(SqlExpr condition, TSqlToSnowContext ctx)
        {
            switch (condition)
            {
                case SqlBooleanOperation boolean:
                    return IsAdmittedCondition(boolean.Left, ctx) && IsAdmittedCondition(boolean.Right, ctx);
                case SqlNot not:
                    return IsAdmittedCondition(not.Expr, ctx);
                case SqlParenthesizedExpr parenthesized:
                    // Empty parentheses are rejected explicitly because All would be true for an
                    // empty list.
                    return parenthesized.Expr.Any() && parenthesized.Expr.All(inner => IsAdmittedCondition(inner, ctx));
                case SqlExists { Expr: SqlSubQuery subQuery }:
                    return IsAdmittedQuery(subQuery, ProjectionUse.Ignored, ctx);
                case SqlExistsPredicate exists:
                    return IsAdmittedQuery(exists.TableSubQuery, ProjectionUse.Ignored, ctx);
                case SqlComparisonOperation { Alias.HasValue: false } comparison:
                    // No ANY/ALL quantifier.
                    return IsAdmittedComparisonOperand(comparison.Left, ctx) && IsAdmittedComparisonOperand(comparison.Right, ctx);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Column references are not admitted as comparison operands here, only literals and
        /// admitted scalar subqueries.
        /// </summary>
        private bool IsAdmittedComparisonOperand(SqlExpr operand, TSqlToSnowContext ctx)
        {
            return IsLiteral(operand) ||
                operand is SqlSubQuery subQuery && IsAdmittedQuery(subQuery, ProjectionUse.Value, ctx);
        }

        /// <summary>
        /// A subquery is unwrapped to its query expression with the same projection use. Anything
        /// other than a plain SELECT with no start options, such as a set operation, is rejected.
        /// </summary>
        private bool IsAdmittedQuery(ISqlQuery query, ProjectionUse use, TSqlToSnowContext ctx)
        {
            if (query is SqlSubQuery subQuery)
            {
                return IsAdmittedQuery(subQuery.QueryExpression, use, ctx);
            }

            if (query is not SqlSelect { SelectBody: { StartOptions.Count: 0 } body })
            {
                return false;
            }

            // A SELECT without a FROM clause passes the clause check, so its admission depends
            // only on its projections. The projection check is skipped under EXISTS.
            return body.SelectBodyClauses.All(clause => IsAdmittedClause(clause, ctx)) &&
                (use == ProjectionUse.Ignored || body.Columns.All(column => IsAdmittedProjection(column, use, ctx)));
        }

        // Only a FROM with a single table factor and an admitted WHERE are accepted; any other clause is not.
        private bool IsAdmittedClause(SqlSelectBodyClause clause, TSqlToSnowContext ctx)
        {
            switch (clause)
            {
                case SqlFromClause from:
                    // Exactly one table factor; joins and comma lists are rejected. Which table
                    // the factor names is not checked here.
                    return from.Tables.Count == 1 && from.Tables[0] is SqlTableOrQueryFactor;
                case SqlWhereClause where:
                    // Folded by-name equalities are allowed only when this same WHERE holds a
                    // recognized SCHEMA_ID comparison; otherwise only recognized and attribute
                    // comparisons pass.
                    return IsAdmittedFilter(where.Condition, HasRecognizedComparison(where.Condition, ctx), ctx);
                default:
                    return false;
            }
        }

        /// <summary>
        /// A WHERE condition made of boolean operations, negations and parentheses over recognized SCHEMA_ID
        /// comparisons and attribute comparisons; when the condition holds a recognized comparison, folded
        /// by-name equalities are admitted too.
        /// </summary>
        private bool IsAdmittedFilter(SqlExpr condition, bool foldsNames, TSqlToSnowContext ctx)
        {
            // When the folded-name guard fails for an equality, matching falls through to the
            // general comparison arm, so t.type = 'U' is still admitted as an attribute
            // comparison.
            return condition switch
            {
                SqlBooleanOperation boolean => IsAdmittedFilter(boolean.Left, foldsNames, ctx) && IsAdmittedFilter(boolean.Right, foldsNames, ctx),
                SqlNot not => IsAdmittedFilter(not.Expr, foldsNames, ctx),
                SqlParenthesizedExpr parenthesized => parenthesized.Expr.Any() && parenthesized.Expr.All(inner => IsAdmittedFilter(inner, foldsNames, ctx)),
                SqlEql equality when foldsNames && IsFoldedNameEquality(equality, ctx) => true,
                SqlComparisonOperation comparison => IsRecognizedComparison(comparison, ctx) || IsAttributeComparison(comparison),
                _ => false,
            };
        }

        /// <summary>
        /// An equality between an unpadded string literal and a rerouted catalog name, in either operand order.
        /// </summary>
        private bool IsFoldedNameEquality(SqlEql equality, TSqlToSnowContext ctx)
        {
            // && binds tighter than ||, so each line is one complete operand order: literal on the
            // right and name on the left, or the reverse.
            return IsUnpaddedStringLiteral(equality.Right) && TSqlReroutedCatalogNameOperand.IsReroutedCatalogName(equality.Left, ctx, mapper) ||
                IsUnpaddedStringLiteral(equality.Left) && TSqlReroutedCatalogNameOperand.IsReroutedCatalogName(equality.Right, ctx, mapper);
        }

        private static bool IsUnpaddedStringLiteral(SqlExpr operand)
        {
            // A literal whose body ends in a space, such as 'dbo ', is not folded.
            return TSqlObjectNameStaticName.TryGetQuotedLiteral(operand, out var body) && !body.EndsWith(' ');
        }

        // The accepted attribute filter: an attribute column against a literal, either operand order.
        private static bool IsAttributeComparison(SqlComparisonOperation comparison)
        {
            // No ANY/ALL quantifier.
            return !comparison.Alias.HasValue &&
                ((IsAttributeColumn(comparison.Left) && IsLiteral(comparison.Right)) ||
                (IsLiteral(comparison.Left) && IsAttributeColumn(comparison.Right)));
        }

        // A variable reference is not an attribute column.
        private static bool IsAttributeColumn(SqlExpr operand)
        {
            // The simple column name is matched with the identifier comparer, so both t.type and
            // type qualify.
            return operand is not TSqlAtNameExpr && AttributeColumns.Contains(TSqlSystemObjectKindPredicate.GetSimpleColumnName(operand));
        }

        /// <summary>
        /// A SELECT list item that is admitted: an aliased or assigned admitted item, COUNT over a column or
        /// asterisk, an admitted scalar subquery, a literal, or - when the query produces rows - a column
        /// reference or asterisk.
        /// </summary>
        private bool IsAdmittedProjection(SqlExpr column, ProjectionUse use, TSqlToSnowContext ctx)
        {
            // An assignment to a local variable forces Value use on its expression. The only
            // function admitted is COUNT. Outside Value use a bare column is accepted, so SELECT
            // name FROM sys.tables is admitted as a row query but rejected as a scalar subquery.
            switch (column)
            {
                case SqlExprAliasBase alias:
                    return IsAdmittedProjection(alias.Expr, use, ctx);
                case TSqlLocalVariableAssignExpression assignment:
                    return IsAdmittedProjection(assignment.Expression, ProjectionUse.Value, ctx);
                case SqlFunctionExpr call:
                    return IsRowCount(call);
                case SqlSubQuery subQuery:
                    return IsAdmittedQuery(subQuery, ProjectionUse.Value, ctx);
                default:
                    if (IsLiteral(column))
                    {
                        return true;
                    }

                    return use == ProjectionUse.Rows && IsColumnOrAsterisk(column);
            }
        }

        /// <summary>
        /// COUNT over a single column reference or asterisk.
        /// </summary>
        private static bool IsRowCount(SqlFunctionExpr call)
        {
            // The name is compared case-insensitively. Exactly one argument is required, it must
            // have no colon, and it must be a column reference or an asterisk.
            return FunctionArgumentUtils.CompareFunctionName(call, "COUNT", StringComparison.OrdinalIgnoreCase) &&
                call.ArgumentList.Arguments.Count == 1 &&
                call.ArgumentList.Arguments[0] is SqlArgument { Colon.HasValue: false, Expr: { } arg } &&
                IsColumnOrAsterisk(arg);
        }

        private static bool IsColumnOrAsterisk(SqlExpr expr)
        {
            // Variable references are names too, so they are excluded explicitly.
            return expr is (SqlExprName and not TSqlAtNameExpr) or ISqlSelectAllColumns;
        }

        private static bool IsLiteral(SqlExpr expr)
        {
            // Literal expressions of kind Any are not counted as literals.
            return TSqlSystemCatalogNameCaseFold.IsStringLiteral(expr) ||
                expr is SqlLiteralExpr { Literal.Kind: not LiteralKind.Any };
        }

        /// <summary>
        /// Reads the schema name a single quoted-literal argument of SCHEMA_ID holds, with backslashes
        /// encoded. A schema the engine creates in every database is not read.
        /// </summary>
        private static bool TryReadSchemaLiteral(SqlFunctionExpr call, out string snowflakeBody)
        {
            snowflakeBody = string.Empty;
            // The function name is compared with quotes removed and case ignored, and the single
            // argument must be a quoted literal.
            if (call.ArgumentList.Arguments.Count != 1 ||
                !FunctionArgumentUtils.GetFunctionName(call, NameFormat.RemoveQuotes).Equals("SCHEMA_ID", StringComparison.OrdinalIgnoreCase) ||
                !TSqlObjectNameStaticName.TryGetQuotedLiteral(FunctionArgumentUtils.GetArgumentAt<SqlArgument>(call, 0)?.Expr, out var sqlServerBody))
            {
                return false;
            }

            var encodedBody = TSqlBackslashLiteralSpelling.EncodeBackslashes(sqlServerBody);
            // For the engine-schema test, doubled quotes are collapsed and trailing spaces
            // trimmed, so SCHEMA_ID('sys  ') is rejected. The returned body keeps its doubled
            // quotes and trailing spaces for re-quoting, and the trimming happens in the lookup
            // filter.
            if (EngineCreatedSchemas.Contains(encodedBody.Replace("''", "'", StringComparison.Ordinal).TrimEnd(' ')))
            {
                return false;
            }

            snowflakeBody = encodedBody;
            return true;
        }

        private bool TryGetAdmittedCatalogObject(SqlExpr operand, TSqlToSnowContext ctx, out string objectName)
        {
            objectName = string.Empty;
            // The column's simple name must be schema_id, its canonical name must resolve to a
            // column symbol whose parent is a DDL object, and the mapper must report that object
            // as a built-in view or table.
            if (!TSqlSystemTablesUtilities.IdentifierComparer.Equals(TSqlSystemObjectKindPredicate.GetSimpleColumnName(operand), SchemaIdColumn) ||
                !operand.TryGetName(NameFormat.Canonical, out var columnName) ||
                ctx.SymbolResolver.GetSymbol<IColumnSymbol>(columnName) is not ISymbolWithParent { Parent: IDdlSymbol catalogObject } ||
                !mapper.IsBuiltinViewOrTable(catalogObject))
            {
                return false;
            }

            var schemaName = catalogObject.SchemaName;
            // objectName is assigned before the remaining checks, so a false result can still
            // leave a name in it; callers read it only on success.
            objectName = catalogObject.ObjectName;
            var catalogKey = schemaName + "." + objectName;
            var claimedKey = TSqlSystemObjectKindReroute.GetClaimedCatalogKey(ctx);
            // Under a kind reroute the column must come from sys.objects, and the claimed two-part
            // key then stands in for the schema, the object name and the key used for column
            // mapping.
            if (TSqlSystemObjectKindColumns.IsKindReroute(claimedKey))
            {
                if (!IsSysCatalogObject(schemaName, objectName, ObjectsObjectName) ||
                    !TSqlSystemTablesUtilities.IdentifierComparer.TrySplitTwoPart(claimedKey, out schemaName, out objectName))
                {
                    return false;
                }

                catalogKey = claimedKey;
            }
            else if (!mapper.TryGetMapping(catalogObject, out var mapping) ||
                mapping is null ||
                !SystemColumnSourceScope.QueriesMappedCatalogSource(ctx, mapper, mapping.TargetObject, GetQualifier(operand)))
            {
                return false;
            }

            // For t.schema_id over sys.tables the key is "sys.tables". It passes when the schema
            // is sys, tables is admitted, and schema_id maps to exactly one column.
            return TSqlSystemTablesUtilities.IdentifierComparer.Equals(schemaName, "sys") &&
                AdmittedCatalogObjects.Contains(objectName) &&
                mapper.TryToMapColumn(catalogKey, SchemaIdColumn, out var mappedColumns) &&
                mappedColumns.Count == 1;
        }

        private static bool IsNegatedSchemaIdComparison(IAst comparison, TSqlToSnowContext ctx)
        {
            // <> and != count as negated without looking at parents.
            if (comparison is SqlDifferent or SqlNotEq)
            {
                return true;
            }

            var passedComparison = false;
            // An equality counts as negated when, among the context's parents, the first
            // non-parenthesis ancestor above the comparison is NOT, as in NOT ((x =
            // SCHEMA_ID('a'))). If the comparison is not among the parents, the result is false.
            foreach (var parent in ctx.GetParents())
            {
                if (!passedComparison)
                {
                    passedComparison = ReferenceEquals(parent, comparison);
                }
                else if (parent is not SqlParenthesizedExpr)
                {
                    return parent is SqlNot;
                }
            }

            return false;
        }

        private static bool IsSysSchemasCatalog(string objectName)
        {
            return TSqlSystemTablesUtilities.IdentifierComparer.Equals(objectName, SchemasObjectName);
        }

        private static bool IsSysTablesCatalog(string objectName)
        {
            return TSqlSystemTablesUtilities.IdentifierComparer.Equals(objectName, TablesObjectName);
        }

        private static bool IsSqlServerFamily(TSqlToSnowContext ctx)
        {
            // Source language names are matched case-insensitively.
            return string.Equals(ctx.SourceLanguage, "Transact", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(ctx.SourceLanguage, "AzureSynapse", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsSysCatalogObject(string schemaName, string objectName, string catalogObjectName)
        {
            return TSqlSystemTablesUtilities.IdentifierComparer.Equals(schemaName, "sys") &&
                TSqlSystemTablesUtilities.IdentifierComparer.Equals(objectName, catalogObjectName);
        }

        private static string GetQualifier(SqlExpr operand)
        {
            // Returns the canonical left part of a qualified name, for example "t" for
            // t.schema_id, and an empty string for any other operand.
            return operand is TSqlQualifiedNameExpr qualified
                ? qualified.Left.GetName(NameFormat.Canonical)
                : string.Empty;
        }
    }
}

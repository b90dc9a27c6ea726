/*
 * Lowers a reference to a table-valued parameter into a Snowflake derived table that selects from
 * TABLE(FLATTEN(INPUT => parameter)) aliased f, with one column per field of the parameter's
 * user-defined table type, read as CAST(GET(f.VALUE, 'field') AS mapped type). IsLowerable and
 * TryBuildRowSource run the same three checks in the same short-circuit order: field resolution,
 * parameter spelling, then return contract. For the same inputs, a caller can ask first and build
 * later and get a consistent answer. Field types go through the injected T-SQL-to-Snowflake data
 * type mapper, via AstType. A null row source means the reference cannot be lowered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    [Export(typeof(ITSqlTableValuedParameterFlattenBuilder))]
    public class TSqlTableValuedParameterFlattenBuilder : ITSqlTableValuedParameterFlattenBuilder
    {
        /// <summary>
        /// Shared by the TABLE call's correlation name and the qualifier in every projection's
        /// f.VALUE, so the two always agree.
        /// </summary>
        private const string FlattenAlias = "f";
        /// <summary>
        /// VALUE is the FLATTEN output column read by GET, and INPUT is the named argument that
        /// receives the parameter reference.
        /// </summary>
        private const string FlattenValueColumn = "VALUE";
        private const string FlattenInput = "INPUT";

        /// <summary>
        /// Decides whether each field type can be mapped (ShouldBeTransformed) and produces the
        /// Snowflake type used in each column's CAST.
        /// </summary>
        private readonly ISqlDataTypeMapper dataTypeMapper;

        [ImportingConstructor]
        public TSqlTableValuedParameterFlattenBuilder(
            [Import("TSql->Snow", typeof(ISqlDataTypeMapper))] ISqlDataTypeMapper dataTypeMapper)
        {
            this.dataTypeMapper = dataTypeMapper;
        }

        private static SqlEmit Sql => SqlEmit.Instance;

        private static TSqlEmit TSql => TSqlEmit.Instance;

        /// <summary>The mapper takes an AST type: a field's symbol type as the simple data type of its kind (the alias
        /// and the type enums share the keyword ordinals).</summary>
        internal static IType AstType(SqlSymbolType type) => type == null ? null : Sql.SimpleDataType(Sql.TypeAliasKeyword((SqlTypeAlias)type.Value),
            type.Size is { HasPrecision: true } s ? Sql.DataTypeSize(Sql.LiteralPrecision((int)s.Precision), s.HasScale, s.HasScale ? Sql.LiteralPrecision((int)s.Scale) : null) : null);

        /// <summary>
        /// Runs the same checks as TryBuildRowSource, in the same order, so true here means the
        /// build does not bail out on them.
        /// </summary>
        public bool IsLowerable(string typeName, TSqlToSnowContext ctx)
        {
            return TryResolveColumns(typeName, ctx, out _)
                && TryResolveParameterSpelling(ctx, out _)
                && HasStatedReturnContract(ctx);
        }

        public SqlTableFactor TryBuildRowSource(
            string typeName,
            string parameterName,
            Sequence<ISqlTableFactorOption> options,
            TSqlToSnowContext ctx)
        {
            // The spelling check also yields isPlainSqlBody, which picks the parameter's form
            // below; any failed check aborts the whole build.
            if (!TryResolveColumns(typeName, ctx, out var columns)
                || !TryResolveParameterSpelling(ctx, out var isPlainSqlBody)
                || !HasStatedReturnContract(ctx))
            {
                return null;
            }

            SqlExpr parameterReference = BuildParameterReference(parameterName, isPlainSqlBody);

            var projections = new List<SqlExpr>();
            // Projection order follows the table type's declared field order, so the derived
            // table's columns keep that order.
            foreach (var column in columns)
            {
                projections.Add(BuildColumnProjection(column.Key, column.Value));
            }

            // The named INPUT argument is wrapped in TABLE(...) below with alias f, giving one row
            // per flattened element.
            SqlFunctionExpr flatten = Sql.FunctionExpr(
                Sql.SingleNameExpr("FLATTEN"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.NamedArgument(Sql.SimpleName(FlattenInput), parameterReference),
                }));

            var tableOptions = new List<ISqlTableFactorOption>
            {
                Sql.AsCorrelationName(null, Sql.SimpleName(FlattenAlias)),
            };

            SqlTableValuedFunctionCall tableCall = Sql.TableValuedFunctionCall(
                Sql.SimpleName("TABLE"),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(flatten) }),
                tableOptions);

            SqlFromClause from = Sql.FromClause(true, new List<SqlFromElement> { tableCall });

            SqlSelectBody selectBody = Sql.SelectBody(
                null,
                projections,
                new List<SqlSelectBodyClause> { from });
            // No WHERE, GROUP BY or other clause is added, so every flattened element yields a
            // row.
            SqlSelect select = Sql.Select(selectBody, null, null, null);

            // The caller's options attach to the outer derived table, while the inner TABLE call
            // carries only its f correlation name.
            return Sql.DerivedTableFactor(Sql.SubQuery(select, true, true), options);
        }

        /// <summary>
        /// With no function pattern, this succeeds with isPlainSqlBody false, so the host-parameter
        /// form is used. Inline and table function patterns always use the bare name. Any other
        /// pattern uses the bare name only inside a table-valued function or under a declared
        /// RETURNS TABLE body, and fails otherwise.
        /// </summary>
        private static bool TryResolveParameterSpelling(TSqlToSnowContext ctx, out bool isPlainSqlBody)
        {
            isPlainSqlBody = false;
            if (ctx.FunctionPattern == null)
            {
                return true;
            }

            switch (ctx.FunctionPattern.Pattern)
            {
                case FunctionTargetTransformation.ToSqlInlineFunction:
                case FunctionTargetTransformation.ToSqlTableFunction:
                    break;
                default:
                    if (!ctx.IsInTableValuedFunction && !EmitsDeclaredTableValuedBody(ctx))
                    {
                        return false;
                    }
                    break;
            }

            isPlainSqlBody = true;
            return true;
        }

        /// <summary>
        /// Only an enclosing inline table-valued function needs a check. Its resolved return
        /// columns must be non-empty, and ctx.FunctionColumns must hold every position from 1 to
        /// their count. For example, three return columns need keys 1, 2 and 3, and a missing key 2
        /// fails. Keys past the count are not examined.
        /// </summary>
        private static bool HasStatedReturnContract(TSqlToSnowContext ctx)
        {
            if (!ctx.IsInTableValuedFunction || EmitsDeclaredTableValuedBody(ctx))
            {
                return true;
            }

            // With no enclosing CREATE FUNCTION, or no resolvable return columns, the contract
            // counts as unstated.
            SqlCreateFunction createFunction = ctx.GetParents().FirstOfType<SqlCreateFunction>(ctx);
            if (createFunction == null)
            {
                return false;
            }

            IEnumerable<IColumnSymbol> returnColumns =
                ctx.SymbolResolver?.GetSymbol<IInlineTableValuedFunction>(createFunction)?.Columns;
            if (returnColumns == null)
            {
                return false;
            }

            int columnCount = returnColumns.Count();
            if (columnCount == 0 || ctx.FunctionColumns == null)
            {
                return false;
            }

            for (int position = 1; position <= columnCount; position++)
            {
                if (!ctx.FunctionColumns.ContainsKey(position))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True only when the nearest enclosing CREATE FUNCTION has a RETURNS clause whose type is
        /// a T-SQL table type with an element list present.
        /// </summary>
        private static bool EmitsDeclaredTableValuedBody(TSqlToSnowContext ctx)
        {
            SqlCreateFunction createFunction = ctx.GetParents().FirstOfType<SqlCreateFunction>(ctx);
            if (createFunction == null || !createFunction.ReturnsClause.HasValue)
            {
                return false;
            }

            return createFunction.ReturnsClause.Value.ReturnsType is TSqlReturnsTableType tableType
                && tableType.TableElementList.HasValue;
        }

        /// <summary>
        /// Inside a plain SQL function body the parameter is referenced by its bare name. Otherwise
        /// it becomes a host parameter built from the T-SQL @-name expression.
        /// </summary>
        private static SqlExpr BuildParameterReference(string parameterName, bool isPlainSqlBody)
        {
            if (isPlainSqlBody)
            {
                return Sql.SingleNameExpr(parameterName);
            }

            return Sql.HostParameterName(TSql.AtNameExpr(parameterName));
        }

        /// <summary>
        /// The GET key and the output alias are derived from the same column name in different
        /// ways. The key is the undelimited name as a string literal, and the alias goes through
        /// CommonUtils.ToSnowflakeIdentifier.
        /// </summary>
        private static SqlExpr BuildColumnProjection(string columnName, SqlDataType mappedType)
        {
            SqlQualifiedNameExpr flattenValue = Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(FlattenAlias),
                Sql.SingleNameExpr(FlattenValueColumn));

            var getArguments = new List<SqlArgumentBase>
            {
                Sql.Argument(flattenValue),
            };
            // GET looks up a key by string literal, so the identifier's delimiters are removed
            // before it becomes the literal.
            getArguments.Add(Sql.Argument(Sql.LiteralExpr(Sql.Literal(TSqlIdentifierName.Undelimit(columnName)))));

            SqlFunctionExpr getValue = Sql.FunctionExpr(
                Sql.SingleNameExpr("GET"),
                Sql.ArgumentList(getArguments));

            SqlCastSpecification cast = Sql.CastSpecification(
                Sql.CastOperand(getValue),
                Sql.CastTargetType(mappedType));

            return Sql.ExprAlias(
                cast,
                Sql.AsClause(
                    Sql.SimpleName(CommonUtils.ToSnowflakeIdentifier(columnName, null, false, true, null)),
                    true));
        }

        /// <summary>
        /// On any failure, columns is left empty and false is returned. A blank type name or
        /// missing symbol resolver fails at once, and an unknown type name fails in
        /// TryResolveFields because its Kind is null.
        /// </summary>
        private bool TryResolveColumns(
            string typeName,
            TSqlToSnowContext ctx,
            out IReadOnlyList<KeyValuePair<string, SqlDataType>> columns)
        {
            columns = Array.Empty<KeyValuePair<string, SqlDataType>>();
            if (string.IsNullOrWhiteSpace(typeName) || ctx.SymbolResolver == null)
            {
                return false;
            }

            ISqlCustomTypeSymbol customType = ctx.SymbolResolver.GetSymbol<ISqlCustomTypeSymbol>(typeName);
            if (!TryResolveFields(customType?.Kind, out var fields))
            {
                return false;
            }

            var resolved = new List<KeyValuePair<string, SqlDataType>>();
            foreach (TypedFieldInfo field in fields)
            {
                // Each field's symbol type is converted to an AST type before mapping, because the
                // mapper takes AST types.
                resolved.Add(new KeyValuePair<string, SqlDataType>(
                    field.ItemName,
                    dataTypeMapper.Transform(AstType(field.SymbolType), ctx, false)));
            }

            columns = resolved;
            return true;
        }

        /// <summary>
        /// One null field, unnamed field or unmappable type rejects the whole type rather than
        /// being skipped, so a built row source never drops a column.
        /// </summary>
        private bool TryResolveFields(ISqlSymbolType symbolType, out IReadOnlyList<TypedFieldInfo> fields)
        {
            fields = Array.Empty<TypedFieldInfo>();
            if (!(symbolType is SqlTableTypeSymbolType tableType)
                || tableType.Contents == null
                || tableType.Contents.Count == 0)
            {
                return false;
            }

            var resolved = new List<TypedFieldInfo>();
            foreach (TypedFieldInfo field in tableType.Contents)
            {
                if (field == null
                    || string.IsNullOrWhiteSpace(field.ItemName)
                    || !dataTypeMapper.ShouldBeTransformed(AstType(field.SymbolType)))
                {
                    return false;
                }

                resolved.Add(field);
            }

            fields = resolved;
            return true;
        }
    }
}

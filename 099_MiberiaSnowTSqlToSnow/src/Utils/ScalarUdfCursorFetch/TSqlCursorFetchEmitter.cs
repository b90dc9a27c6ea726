namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCursorFetch
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.SymbolTable.Extensions;
    using Miberia.Snow.Assessment;
    using Miberia.Snow.Common;
    using Miberia.Snow.Issues;
    using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;
    using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;
    using Miberia.Transact.Sql.Ast;
    using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
    using System;
    using System.Globalization;

    // Emits a cursor-fetch UDF as a single scalar SELECT. The fetch loop
    //   while @@FETCH_STATUS = 0 begin fetch next from c into <params> end
    // translates to one projection: the query's output column, optionally wrapped in
    // NVL(., default). When no such program is found, a SELECT NULL decorated with an
    // EWI is returned.
    public static class TSqlCursorFetchEmitter
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>
        /// Falls back to SELECT NULL with a ParsingError EWI when there is no return type, no
        /// located program, or a conversion that returns null.
        /// </summary>
        public static SqlSelect Emit(TSqlRoutineBody body, FunctionPatternInfo pattern, IEwiProcessor ewiProcessor, TSqlFunctionToSqlContext ctx)
        {
            var returnType = pattern.CursorFetchReturnType;
            if (returnType is not null)
            {
                var program = TSqlCursorFetchReader.Locate(body, pattern.CursorFetchParameterTypes, returnType);
                if (program is not null)
                {
                    var scalar = Emit(program, ctx);
                    if (scalar is not null)
                    {
                        return scalar;
                    }
                }
            }

            SqlSelect emitted = Sql.Select(
                Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null, default)))), null, null, null, default);
            ewiProcessor.AddEwiDecoration(emitted, body, ctx, IssueName.ParsingError);
            return emitted;
        }

        // The emitted body selects one scalar computed in the cursor scope.
        public static SqlSelect Emit(TSqlCursorFetchProgram program, TSqlFunctionToSqlContext ctx)
        {
            // Parameter writes are handed to the scope so references to fetched parameters convert
            // through it.
            var parameterScope = new TSqlCursorFetchScope(
                program.ParameterWrites,
                program.ParameterWrites.Count,
                ctx);

            // The query converts through the shared conditional converter.
            if (ConvertInCursorScope(program, parameterScope, ctx) is not SqlSelect selectAst ||
                selectAst.SelectBody is not { Columns.Count: 1 } body ||
                Projected(body.Columns.First) is not { } produced)
            {
                return null;
            }

            var value = TSqlIfConversionEmitter.CastTo(produced, program.VariableType, ctx);
            // NVL supplies the default when the query finds no row or a null value, with both
            // sides cast to the variable type so the types agree.
            if (program.DefaultValue is { } defaultValue)
            {
                value = TSqlIfConversionEmitter.Call(
                    "NVL",
                    value,
                    TSqlIfConversionEmitter.CastTo(Convert(defaultValue, null, ctx), program.VariableType, ctx));
            }

            // Cast to the RETURNS type when it differs from the variable's declared type.
            if (!TSqlDataTypeSizeUtils.DeclaresTheSameType(program.VariableType, program.ReturnType))
            {
                value = TSqlIfConversionEmitter.CastTo(value, program.ReturnType, ctx);
            }

            // The original start options and clauses are kept; only the projection is replaced
            // with the computed value.
            return Sql.Select(
                Sql.SelectBody(body.StartOptions, Sequence.Create<SqlExpr, SqlComma>(value), body.SelectBodyClauses), null, null, null, default);
        }

        public static SqlExpr Convert(ICompound node, ITSqlFoldScope scope, TSqlFunctionToSqlContext ctx)
        {
            // Delegate to the shared conditional converter.
            return TSqlIfConversionEmitter.Convert(node, scope, ctx);
        }

        // A value stored into a string parameter of declared length is cut to that length
        // with LEFT; otherwise the value is kept atomic.
        public static SqlExpr StoreIntoParameter(SqlExpr value, SqlDataType type)
        {
            // For a declared length of 10 the result is LEFT(value, 10), so the stored value is
            // cut the way the string parameter would cut it.
            return TSqlIfConversionReader.StringLength(type) is long length
                ? TSqlIfConversionEmitter.Call(
                    "LEFT", value, Sql.LiteralExpr(Sql.Literal(length.ToString(CultureInfo.InvariantCulture), LiteralKind.UnsignedInteger)))
                : TSqlIfConversionEmitter.Atomic(value);
        }

        private static IAst ConvertInCursorScope(TSqlCursorFetchProgram program, ITSqlFoldScope scope, TSqlFunctionToSqlContext ctx)
        {
            // Symbol lookups inside the cursor query need the cursor's scope open during
            // conversion.
            int opened = OpenScope(program.Declaration, ctx);
            try
            {
                return TSqlIfConversionEmitter.ConvertNode(program.Query, scope, ctx);
            }
            finally
            {
                // Close exactly the scopes opened above.
                for (var i = 0; i < opened; i++)
                {
                    ctx.SymbolResolver?.CloseScope();
                }
            }
        }

        // Reopens the cursor scope, parents first, while converting and returns how many
        // scopes were opened.
        private static int OpenScope(ICompound node, TSqlFunctionToSqlContext ctx)
        {
            // Returns 0 when there is no resolver or the node defines no scope, so the caller
            // closes nothing.
            if (ctx.SymbolResolver is not { } resolver ||
                !node.IsScope(ctx.ItemInstance) ||
                node.GetScopeKey(ctx.ItemInstance) is not { } key)
            {
                return 0;
            }

            var opened = 0;
            // Each parent key is opened before pruning to the child, which opens scopes outermost
            // first; only successful opens are counted.
            while (key is Miberia.Common.SymbolTable.Interfaces.IQualifiedSymbolKey qualified)
            {
                if (resolver.OpenScope(qualified.ParentKey))
                {
                    opened++;
                }

                key = qualified.PruneParent();
            }

            if (resolver.OpenScope(key))
            {
                opened++;
            }

            return opened;
        }

        private static SqlExpr Projected(SqlExpr column)
        {
            // An alias is dropped so the bare expression can be cast and wrapped.
            return column is SqlExprAlias { Expr: { } expression } ? expression : column;
        }
    }
}

/*
 * Builds the list of parameter data types that go into Snowflake DROP FUNCTION and DROP PROCEDURE
 * signatures for T-SQL objects. Both public methods look up any overload of the object by its bare
 * name through the context's symbol resolver and collect its parameter symbols. Each parameter
 * then goes through ResolveDropDataType, which prints string types as STRING and sends every other
 * type to the injected T-SQL to Snowflake mapper. Procedure parameters are also reordered into
 * Snowflake emission order, while function parameters keep their declaration order.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Resuelve los tipos de cada uno de los parametros tanto para functions como para procedures
    /// </summary>
    [Export(typeof(ITSqlDropSignatureResolver))]
    public class TSqlDropSignatureResolver : ITSqlDropSignatureResolver
    {
        /// <summary>
        /// Mapper imported under the "TSql-&gt;Snow" contract name and used for every parameter
        /// type that is not a string type.
        /// </summary>
        private readonly ISqlDataTypeMapper DataTypeMapper;

        [ImportingConstructor]
        public TSqlDropSignatureResolver([Import("TSql->Snow", typeof(ISqlDataTypeMapper))] ISqlDataTypeMapper dataTypeMapper)
        {
            DataTypeMapper = dataTypeMapper;
        }

        /// <summary>
        /// Obtains procedure parameter types in Snowflake parameter emission order.
        /// </summary>
        public List<SqlDataType> GetProcedureParametersType(SqlName procedureName, TSqlToSnowContext ctx)
        {
            var result = new List<SqlDataType>();
            // Only the name part is looked up, so a schema-qualified name matches a procedure with
            // the same bare name, and GetAnyOverload picks one overload when several exist.
            var procedureSymbol = ctx.SymbolResolver.GetAnyOverload<IProcedureSymbol>(procedureName.GetName(NameFormat.NameOnly));

            if (procedureSymbol == null)
            {
                // An unknown procedure gives an empty list, so the DROP is printed with no
                // parameter types.
                return result;
            }

            var parameters = procedureSymbol.GetParameters(ctx.SymbolResolver.KeyFactory);

            // When the resolver returns no parameters, they are gathered directly from the
            // procedure's child symbols, in the order those symbols are enumerated.
            if (parameters == null || parameters.Count == 0)
            {
                parameters = [];
                foreach (var symbol in procedureSymbol.Symbols)
                {
                    if (symbol is ParameterSymbol parameter)
                    {
                        parameters.Add(parameter);
                    }
                }
            }

            var kinds = new List<SnowflakeParameterKind>();
            foreach (var parameter in parameters)
            {
                var kind = TSqlEmittedParameter.Classify(parameter);
                // If any single parameter cannot be classified, the whole signature is dropped and
                // an empty list is returned instead of a partial one.
                if (kind == null)
                {
                    return [];
                }

                kinds.Add(kind.Value);
            }

            // EmissionOrder yields indexes into parameters, so for two parameters returned as 1,
            // 0, the second parameter's type is listed first and the signature follows emission
            // order rather than declaration order.
            foreach (var index in SnowflakeParameterOrder.EmissionOrder(kinds))
            {
                var column = parameters[index];
                // Both the symbol type and its AST type are passed: the first decides the STRING
                // case, and the second feeds the mapper.
                result.Add(ResolveDropDataType(column.Type, TSqlTableValuedParameterFlattenBuilder.AstType(column.Type), ctx));
            }

            return result;
        }

        /// <summary>
        /// Obtiene los tipos de parametros de las funciones y los retorna como una lista
        /// </summary>
        public List<SqlDataType> GetFunctionParametersType(SqlName functionName, TSqlToSnowContext ctx)
        {
            var result = new List<SqlDataType>();
            // Functions have no classification or reordering step, and a function that is not
            // found yields an empty list through the null-conditional fallback.
            var symbols = ctx.SymbolResolver.GetAnyOverload<IFunctionSymbol>(functionName.GetName(NameFormat.NameOnly))?.Symbols ?? Enumerable.Empty<ISymbol>();
            foreach (var parameterSymbol in symbols)
            {
                if (parameterSymbol is ParameterSymbol col)
                {
                    result.Add(ResolveDropDataType(col.Type, TSqlTableValuedParameterFlattenBuilder.AstType(col.Type), ctx));
                }
            }
            return result;
        }

        /// <summary>
        /// Selects the data type printed in a DROP signature. String types are
        /// emitted as STRING; all other types go through the data type mapper.
        /// </summary>
        private SqlDataType ResolveDropDataType(
            SqlSymbolType col,
            IType type,
            TSqlToSnowContext ctx)
        {
            // A null symbol type skips the string check and falls through to the mapper. For
            // example, NVARCHAR(50) and TEXT both print as STRING without any length, while INT is
            // mapped.
            if (col != null && IsStringType(col.Value))
            {
                return SfEmit.Instance.StringType();
            }

            return DataTypeMapper.Transform(type, ctx, true);
        }

        private static bool IsStringType(SqlType sqlType)
        {
            // Only the character and text types listed here collapse to STRING; every other
            // SqlType goes to the mapper.
            return sqlType switch
            {
                SqlType.Char or
                SqlType.NChar or
                SqlType.Varchar or
                SqlType.NVarchar or
                SqlType.String or
                SqlType.Text or
                SqlType.NText => true,
                _ => false,
            };
        }
    }
}

using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCursorFetch
{
    /// <summary>
    /// A cursor-fetch UDF compiled into its value program together with the types the routine
    /// needs to keep: the value's RETURNS type and the variables it stores into.
    /// </summary>
    public sealed class TSqlCursorFetchProgram
    {
        /// <summary>
        /// Holds the located cursor, its SELECT, the fetched variable's type, an optional default,
        /// the parameter writes and the routine's RETURNS type.
        /// </summary>
        public TSqlCursorFetchProgram(
            SqlCursorDeclare declaration,
            SqlSelect query,
            SqlDataType variableType,
            SqlExpr defaultValue,
            IReadOnlyList<(string Name, SqlExpr Value, SqlDataType Type)> parameterWrites,
            SqlDataType returnType)
        {
            Declaration = declaration;
            Query = query;
            VariableType = variableType;
            // May be null, in which case no NVL wrapper is emitted.
            DefaultValue = defaultValue;
            ParameterWrites = parameterWrites;
            ReturnType = returnType;
        }

        public SqlCursorDeclare Declaration { get; }

        public SqlSelect Query { get; }

        /// <summary>
        /// Compared with ReturnType, and an extra cast is added only when the two types differ.
        /// </summary>
        public SqlDataType VariableType { get; }

        public SqlExpr DefaultValue { get; }

        public IReadOnlyList<(string Name, SqlExpr Value, SqlDataType Type)> ParameterWrites { get; }

        public SqlDataType ReturnType { get; }
    }
}

/*
 * Holds two string constants and a case-insensitive test of whether a type name belongs to a fixed
 * set of numeric type names.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    public static class TSqlApplyIntegerType
    {
        public const string EmptyLiteral = "''";
        public const string NullFunctionName = "ISNULL";

        /// <summary>
        /// OrdinalIgnoreCase lets "int" and "Int64" match. Names outside the list, such as BIGINT
        /// or DECIMAL, make IsANumericType return false.
        /// </summary>
        static readonly HashSet<string> IntTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "INT", "INTEGER", "NUMERIC", "DOUBLE PRECISION", "INT16", "INT32", "INT64"
        };

        public static bool IsANumericType(string variableName)
        {
            return IntTypes.Contains(variableName);
        }
    }
}

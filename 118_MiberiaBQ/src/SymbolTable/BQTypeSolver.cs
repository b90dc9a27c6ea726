/*
 * Resolves the SQL types of BigQuery expressions by adding BigQuery cases to the ANSI type solver.
 * It handles array literals, typed literals, double-quoted names, JSON_QUERY calls and integer
 * literal text. One shared instance is built with the BigQuery type analyzer and mappings, and it
 * uses the BigQuery symbol key factory. GetTypeSafe and GetFunctionExprType check for the BigQuery
 * forms first and hand every other expression to the base solver.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.BQ.Sql.Ast;
using System;

namespace Miberia.BQ.SymbolTable
{
  public partial class BQTypeSolver : AnsiTypeSolver
    {
        /// <summary>
        /// The instance is created when the class is first used, and the private constructor keeps
        /// it the only one.
        /// </summary>
        private static BQTypeSolver instance = new BQTypeSolver();
        private BQTypeSolver() : base(BQTypeAnalyzer.Instance, new BQMappings())
        {
        }

        public static BQTypeSolver Instance
        {
            get { return instance; }
        }

        public override SqlSymbolKeyFactory KeyFactory
        {
            get { return BqSymbolKeyFactory.Instance; }
        }

        /// <summary>
        /// Cases are tried in order, so array and typed literals are matched before the quoted-name
        /// check. Anything unmatched goes to the ANSI rules.
        /// </summary>
        public override SqlSymbolType GetTypeSafe(SqlExpr expr, LazySymbolSolverRecursionContext recursionContext, Func<Miberia.Common.SymbolTable.Interfaces.ISymbolKey, Miberia.Common.SymbolTable.Interfaces.ISymbol> getSymbol = null, bool forceOriginalType = false)
        {
            switch(expr)
            {
                case BQArrayLiteralExpr array:
                    return GetArrayLiteralType(array, getSymbol);
                case BQLiteralDataTypeExpression literalDataTypeExpression:
                    return GetLiteralDataTypeExpressionType(literalDataTypeExpression);
                // A single name written in double quotes, such as "abc", is typed as STRING
                // instead of being resolved as a name.
                case SqlSingleNameExpr nameExpr when nameExpr.GetName(NameFormat.Simple).StartsWith("\""):
                    return SqlPredefinedTypes.String;
                default:
                    return base.GetTypeSafe(expr, recursionContext, getSymbol, forceOriginalType);
            }
        }

        protected override SqlSymbolType GetFunctionExprType(SqlFunctionExpr expr, Func<Miberia.Common.SymbolTable.Interfaces.ISymbolKey, Miberia.Common.SymbolTable.Interfaces.ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            if (IsJsonQueryFunction(expr))
            {
                return GetJsonQueryType(expr, getSymbol, recursionContext, forceOriginalType);
            }
            return base.GetFunctionExprType(expr, getSymbol, recursionContext, forceOriginalType);
        }

        /// <summary>
        /// Text that parses as a 64-bit integer, after stripping single quotes, is typed INT64;
        /// anything else, including larger integers or decimals, becomes approximate numeric.
        /// </summary>
        protected override SqlSymbolType GetNumericTypeFromLiteralString(string text)
        {
            // Quotes are trimmed from both ends first, so '42' gives INT64. 9223372036854775808
            // overflows Int64 and falls to approximate numeric.
            if (!Int64.TryParse(text.Trim('\''), out _))
            {
                return SqlPredefinedTypes.AproxNumeric;
            }
            return BQPredefinedTypes.Int64;
        }

        private SqlSymbolType GetArrayLiteralType(BQArrayLiteralExpr array, Func<Miberia.Common.SymbolTable.Interfaces.ISymbolKey, Miberia.Common.SymbolTable.Interfaces.ISymbol> getSymbol)
        {
            // Only the first element sets the element type, so elements after it never change the
            // array's type. The recursion context is not passed on here.
            return new SqlArraySymbolType(GetType(array.Expressions.First, getSymbol));
        }

        /// <summary>
        /// A literal written after its type name (NUMERIC '1.5', JSON '{}', DATE '2024-01-01') has the
        /// type it names; the type keywords share their numbers with the type kinds.
        /// </summary>
        private SqlSymbolType GetLiteralDataTypeExpressionType(BQLiteralDataTypeExpression expr)
        {
            return new SqlSymbolType((SqlType)(int)expr.DataType.Kind, expr.DataType.GetTypeName());
        }

        private bool IsJsonQueryFunction(SqlFunctionExpr expr)
        {
            // The simple name is compared without regard to case, so json_query and JSON_QUERY are
            // both caught.
            return expr.GetName().GetName(NameFormat.Simple).Equals("JSON_QUERY", StringComparison.OrdinalIgnoreCase);
        }

        private SqlSymbolType GetJsonQueryType(SqlFunctionExpr expr, Func<Miberia.Common.SymbolTable.Interfaces.ISymbolKey, Miberia.Common.SymbolTable.Interfaces.ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            // The result of JSON_QUERY takes the type of its first argument, resolved with the
            // same recursion context and flag.
            return GetType(expr.ArgumentList.Arguments.First, getSymbol, recursionContext, forceOriginalType);
        }
    }
}

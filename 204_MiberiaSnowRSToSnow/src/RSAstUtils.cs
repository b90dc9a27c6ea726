/*
 * Small helpers for the RS-to-Snow conversion. They pull the expression out of a possibly nested
 * function argument, recognize VARBYTE casts and VARBYTE-typed expressions, and check whether a
 * transaction statement carries the WORK keyword.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Issues;
using SnowFlake.Common.Script.Ast;
using System;
using Miberia.RS.SymbolTable;
using Miberia.Snow.Common;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.RSToSnow
{
    public static class RSSubstringUtils
    {
        /// <summary>
        /// Unwraps composite arguments recursively until a plain argument yields its expression; an
        /// empty composite, a null argument or any other argument kind gives null.
        /// </summary>
        public static SqlExpr? GetValueExpression(SqlArgumentBase? argument) =>
         argument switch
         {
             SqlCompositeArgument c when c.Argument.HasValue => GetValueExpression(c.Argument.Value),
             SqlArgument c => c.Expr,
             _ => null
         };

        /// <summary>
        /// True only for an explicit cast to a simple data type aliased by the Varbyte keyword; a
        /// null expression or any other cast shape gives false.
        /// </summary>
        public static bool IsVarbyteCast(SqlExpr? expression) =>
            expression is SqlExplicitCast { DataType: SqlSimpleDataType { TypeAlias.Kind: Keyword.Varbyte } };

        /// <summary>
        /// Asks the type solver for the expression's type, resolving symbols through the context's
        /// resolver, and is true when the solved value is Varbyte.
        /// </summary>
        public static bool IsVarbyteTyped(SqlExpr expression, RSToSnowContext context) =>
            RSTypeSolver.Instance.GetType(expression, key => context.SymbolResolver.GetSymbol(key)) is
            {
                Value: SqlType.Varbyte
            };

    }
    public static class RSTransactionControlStatExtensions
    {
        /// <summary>
        /// False when the option is empty; otherwise compares the keyword's kind with Work.
        /// </summary>
        public static bool HasTransactionKeyword(this Option<SqlWorkTransactionKeyword> Keyword) =>
            Keyword.HasValue && Keyword.Value.Kind.Equals(Miberia.AnsiSql.AST.Keyword.Work);
    }

}

/*
 * Both operand types are resolved through PgTypeSolver, which looks up symbols with the context's
 * symbol resolver. The division is rewritten only when both type names fall in a fixed set of
 * integer type names.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Constants;
using Miberia.Snow.Common;
using Miberia.Pg.Script.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;
using System;
using Miberia.Pg.SymbolTable;
using System.Collections.Generic;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Wraps division of two integer-typed operands in TRUNC, e.g. 7 / 2 becomes TRUNC(7 / 2), so
    /// the result is the whole-number quotient truncated toward zero.
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgIntDivisionReplacer : SingleReplaceAstDelegate<SqlDiv, SqlFunctionExpr, PgToSnowContext>
    {
        /// <summary>
        /// Type names are matched without regard to case, so "int" and "Integer" both count.
        /// </summary>
        private static readonly HashSet<string> IntTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "INT", "INTEGER", "SMALLINT", "BIGINT", "EXACTNUMERIC"
        };

        protected override bool IsApplicable(SqlDiv node, PgToSnowContext context)
        {
            // The lambda lets the solver look up column and variable symbols by key.
            SqlSymbolType leftType = PgTypeSolver.Instance.GetType(node.Left, key => context.SymbolResolver.GetSymbol(key), forceOriginalType: true);
            SqlSymbolType rightType = PgTypeSolver.Instance.GetType(node.Right, key => context.SymbolResolver.GetSymbol(key), forceOriginalType: true);
            // A type that cannot be resolved leaves the division unchanged. A mixed case such as
            // INTEGER / NUMERIC is also left alone because NUMERIC is not in the set.
            return leftType is not null && rightType is not null && IntTypes.Contains(leftType.Name) && IntTypes.Contains(rightType.Name);
        }

        /// <summary>
        /// The original division node becomes the single argument of the TRUNC call.
        /// </summary>
        protected override SqlFunctionExpr NewNode(SqlDiv node, PgToSnowContext ctx)
            => Sql.FunctionExpr(Sql.SingleNameExpr("TRUNC"), Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(node) }));
    }
}

/*
 * Rewrites single-argument TRUNC calls whose argument resolves to a date or time type into
 * DATE(TRUNC(arg, 'day')). Every other TRUNC call is returned unchanged. The argument type comes
 * from PgTypeSolver, which looks up symbols through the context's symbol resolver.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Pg.SymbolTable;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class PgTruncFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, PgToSnowContext>
    {
        /// <summary>
        /// A resolved type outside this set leaves the call unchanged.
        /// </summary>
        private static HashSet<SqlType> DateTypes { get; } = new HashSet<SqlType>
        {
            SqlType.Datetime,
            SqlType.Timestamp,
            SqlType.Date,      
            SqlType.Time, SqlType.SmallDateTime,
        };

        protected override object SelectionKey => "TRUNC";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
        {
            SqlFunctionExpr functionExp = node; 

            Sequence<SqlArgumentBase, SqlComma> args = node.ArgumentList.Arguments;
            // For example, TRUNC(ts) with ts resolved as Timestamp becomes DATE(TRUNC(ts, 'day')).
            // TRUNC(x, 2) has two arguments and is skipped.
            if(args.Count==1 && IsDateType(node, ctx))
            {
                List<SqlArgumentBase> argList = new List<SqlArgumentBase>() { args[0], Sql.Argument(Sql.LiteralExpr((SqlLiteral)"day")) };
                List<SqlArgumentBase> newArgList = new List<SqlArgumentBase>();
                // The inner call is a copy of the original node given the two-item argument list,
                // and it then becomes the single argument of DATE.
                newArgList.Add(Sql.Argument(node.Copy(null, Sql.ArgumentList(argList), null)));
                functionExp = Sql.FunctionExpr(Sql.SingleNameExpr("DATE"), Sql.ArgumentList(newArgList));
            }

            return functionExp;

        }

        private static bool IsDateType(SqlFunctionExpr node, PgToSnowContext context)
        {
            // Returns false when there is no usable first argument, so the type solver is never
            // called with null.
            if(GetArgumentExpr(node) is null) return false;

            SqlSymbolType? exprType = PgTypeSolver.Instance.GetType(GetArgumentExpr(node), key => context.SymbolResolver.GetSymbol(key, null), null, false);
            // A type that cannot be resolved comes back null and counts as not a date type.
            return exprType is {} && DateTypes.Contains(exprType.Value);
        }

        private static SqlExpr? GetArgumentExpr(SqlFunctionExpr node)
        {
            // The cast yields null when the first argument is some other kind of SqlArgumentBase.
            SqlArgument? arg0 = node.ArgumentList.Arguments.First as SqlArgument;

            if(arg0 is null) return null;
            return arg0.Expr;
        }
    }
}

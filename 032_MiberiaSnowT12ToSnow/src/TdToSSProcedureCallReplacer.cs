/*
 * Rewrites a call statement during T12-to-Snow translation. IsApplicable accepts only statements
 * that wrap a SqlCall. BeforeChildren resolves the called procedure's symbol and stores its
 * parameter list, and whether it was found, in the local context. NewNodes then records the
 * routine name and returns a single replacement statement, built one way for live calls and
 * another way for calls marked as commented. The local context carries this data between the steps
 * and holds the list that NewNodes returns as an array.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdToSSProcedureCallReplacer : TdMultiReplaceAstDelegate<T12Data.Sql.Ast.TdStat, AnsiSql.AST.SqlStat, T12ToSnowReplacerContext, TdProcedureCallLocalContext>
    {
        /// <summary>
        /// Imported with AllowDefault, so this can be null when no IOutParameterHelper export
        /// exists.
        /// </summary>
        internal readonly IOutParameterHelper OutParameterHelper;
        [ImportingConstructor]
        public TdToSSProcedureCallReplacer(
            [Import(AllowDefault = true)] IOutParameterHelper outParameterHelper
            )
        {
            OutParameterHelper = outParameterHelper;
        }

        protected override void BeforeChildren(T12Data.Sql.Ast.TdStat node, T12ToSnowReplacerContext ctx, ref TdProcedureCallLocalContext localCtx)
        {
            // The direct cast assumes the statement is a SqlCall, as IsApplicable requires; any
            // other statement type would throw InvalidCastException here.
            var callProcedure = (SqlCall)node.Stat;
            InitializeLocalContext(callProcedure, ctx, ref localCtx);
            // Local context is filled before the base call, so whatever the base step and child
            // processing do already sees the resolved parameters.
            base.BeforeChildren(node, ctx, ref localCtx);
        }

        protected override bool IsApplicable(T12Data.Sql.Ast.TdStat node, T12ToSnowReplacerContext context, out TdProcedureCallLocalContext localContext)
        {
            // A fresh local context is created for each candidate node, so procedure data never
            // leaks between calls.
            localContext = new TdProcedureCallLocalContext();
            return node.Stat is SqlCall;
        }

        protected override AnsiSql.AST.SqlStat[] NewNodes(T12Data.Sql.Ast.TdStat node, T12ToSnowReplacerContext ctx, ref TdProcedureCallLocalContext localCtx)
        {
            SqlCall nodeStat;

            if (node.Stat is SqlCall sqlCallStat)
            {
                nodeStat = sqlCallStat;
            }
            else
            {
                // A non-call statement becomes one statement with its terminator dropped rather
                // than a rewritten call.
                return new[]
                {
                    TdCommentedStatementUtils.DropTerminator(node, ctx)
                };
            }

            localCtx.CalledProcedureName = nodeStat.RoutineInvocation.RoutineName;

            // A new list per node; NewNodes copies it to an array, so the result always holds
            // exactly one statement.
            localCtx.ResultSqlStatementList = new List<AnsiSql.AST.SqlStat>();

            var newExec = Td.Stat(node.Stat, true);
            // Whether the statement counts as commented is checked against the current item
            // instance, so the same node can take different paths for different items.
            if (!node.Stat.IsCommented(ctx.ItemInstance))
            {
                localCtx.ResultSqlStatementList.Add(newExec);
            } else {
                localCtx.ResultSqlStatementList.Add(Sf.Stat(node.Stat));
            }

            return localCtx.ResultSqlStatementList.ToArray();

        }

        private void InitializeLocalContext(
            SqlCall callProcedure, 
            T12ToSnowReplacerContext ctx,
            ref TdProcedureCallLocalContext localCtx)
        {
            // isKnown reports whether the procedure's parameters could be resolved. When they
            // could not, the symbols may be incomplete.
            // The call's routine name is looked up as TdToJsTransformationUtilities does (the resolver's
            // name lookup, any overload); SymbolUtils.GetProcedureParameterSymbols takes a named element.
            var procedure = ctx.SymbolResolver.GetSymbol<IProcedureSymbol>(callProcedure.RoutineInvocation.RoutineName, true);
            // An unresolved procedure yields an empty list, so ParameterSymbols is never null
            // afterwards; IsProcedureKnown tells an empty list from a missing procedure.
            localCtx.ParameterSymbols = procedure?.GetParameters(ctx.SymbolResolver.KeyFactory) ?? new List<IParameterSymbol>();
            localCtx.IsProcedureKnown = procedure is not null;
        }
    }
}

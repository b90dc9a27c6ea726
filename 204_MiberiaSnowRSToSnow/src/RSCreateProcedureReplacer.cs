/*
 * Extends the PostgreSQL procedure conversion for RS source. It skips procedures marked as holding
 * a parenthesized CTAS. When the body contains a converted outer join, it rebuilds the resulting
 * Snowflake procedure without the parameters whose names are in the context's write-only OUT set.
 * BeforeChildren fills that set from the argument symbols whose mode is Out, ReplaceTopLevel reads
 * it, and ExitNode replaces it with an empty set so the names do not carry over to the next
 * procedure.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using Miberia.SnowFlake.Sql.Ast;

using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.Composition;
namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSCreateProcedureReplacer : PgCreateProcedureReplacer
    {
        /// <summary>
        /// A procedure holding a parenthesized CTAS is RSParenthesizedCtasProcedureReplacer's, which runs this
        /// translation itself; converting it twice wrote its COMMENT twice.
        /// </summary>
        protected override bool IsApplicable(SqlCreateProcedure node, PgToSnowContext context)
            => !RSDecorations.IsParenthesizedCtasProcedure(node, context.ItemInstance) && base.IsApplicable(node, context);

        protected override bool ReplaceTopLevel(SqlCreateProcedure node, PgToSnowContext ctx, out SqlCreateProcedure result)
        {
            if (!base.ReplaceTopLevel(node, ctx, out result))
            {
                return false;
            }

            if (Decorations.ContainsConvertedOuterJoin(node.RoutineBody, ctx.ItemInstance)
                && result is SfCreateProcedure sfCreateProcedure
                && sfCreateProcedure.ParameterList.Value is { } parameterList)
            {
                // The set ignores case, so an OUT parameter declared as p_total still matches a
                // name read as P_TOTAL and is removed.
                var parameters = parameterList.ParametersDeclarionList
                    .Where(parameter => !ctx.ProcedureWriteOnlyOutParameterNames.Contains(parameter.GetParameterName()))
                    .ToList();

                // Every other part of the converted procedure is reused as is; only the parameter
                // list is replaced by the filtered one.
                result = Sf.CreateProcedure(
                    sfCreateProcedure.ProcedureStart,
                    sfCreateProcedure.SchemaQualifiedRoutineName,
                    sfCreateProcedure.ReturnsClause,
                    sfCreateProcedure.RoutineBody,
                    Sql.ParameterList(true, parameters, true),
                    sfCreateProcedure.RoutineCharacteristics);
            }

            return true;
        }

        protected override void BeforeChildren(SqlCreateProcedure node, PgToSnowContext ctx)
        {
            base.BeforeChildren(node, ctx);
            ctx.ProcedureWriteOnlyOutParameterNames = ctx.ArgumentSymbols
                .Where(symbol => symbol.Mode == ParameterModeKind.Out)
                .Select(symbol => symbol.Name)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
        }

        protected override void ExitNode(SqlCreateProcedure node, PgToSnowContext ctx)
        {
            // Reset to an empty set rather than null, so any later lookup simply finds no names
            // and filters nothing.
            ctx.ProcedureWriteOnlyOutParameterNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            base.ExitNode(node, ctx);
        }
    }
}

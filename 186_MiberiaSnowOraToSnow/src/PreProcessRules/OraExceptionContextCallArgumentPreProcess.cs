/*
 * Marks procedure-call arguments inside exception handlers that read the current error state.
 * These are arguments that mention SQLERRM, SQLCODE or SQLSTATE, or a name
 * OraDbmsUtilityFormatErrorBuilder recognises. Each match gets a decoration keyed by
 * ctx.ItemInstance. It acts only when the context migrates to Snow Scripting and the call has a
 * parameter list.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.BuiltInPackages;
using SqlName = Miberia.AnsiSql.AST.SqlName;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraExceptionContextCallArgumentPreProcess : BaseSearchAstDelegate<OraPlProcedureCall, OraPreprocessContext>
    {
        protected override void EnterNodeLogic(OraPlProcedureCall node, OraPreprocessContext ctx)
        {
            // A missing parameter list fails the pattern and is skipped. The parent check passes
            // when any ancestor is a SqlExceptionHandler, so calls outside handlers are left
            // alone.
            if (ctx.ShouldMigrateToSnowScript && node.ParameterList.Value?.Arguments is { } arguments &&
                ctx.GetParents().HasOfType<SqlExceptionHandler>(ctx))
            {
                foreach (var argument in arguments.Where(ReadsExceptionContext))
                {
                    OraDecorations.SetExceptionContextCallArgument(argument, ctx.ItemInstance);
                }
            }

            base.EnterNodeLogic(node, ctx);
        }

        private static bool ReadsExceptionContext(SqlArgumentBase argument)
        {
            // Any identifier anywhere inside the argument counts. For example, an argument
            // 'failed: ' || SQLERRM is marked as a whole.
            return argument.Descendants().OfType<SqlIdent>().Any(identifier => IsExceptionContextName(identifier.Text));
        }

        private static bool IsExceptionContextName(string text)
        {
            // Quotes are stripped first so that a quoted "SQLCODE" compares on the bare name.
            // Every comparison below ignores case.
            var name = NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(text);

            return name.Equals("SQLERRM", StringComparison.OrdinalIgnoreCase) ||
                   name.Equals("SQLCODE", StringComparison.OrdinalIgnoreCase) ||
                   name.Equals("SQLSTATE", StringComparison.OrdinalIgnoreCase) ||
                   OraDbmsUtilityFormatErrorBuilder.IsFormatErrorMember(name);
        }
    }
}

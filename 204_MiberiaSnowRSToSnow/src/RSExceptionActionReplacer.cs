/*
 * Maps a continue-or-exit handler node to the generic condition-handler node. The same mapping is
 * exported to the GP, Nz, Pg and RS pipelines.
 */
namespace Miberia.Snow.RSToSnow
{
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.RS.Sql.Ast;
    using Miberia.Snow.Common;
    using System;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Replaces the CONTINUE_HANDLER or EXIT_HANDLER option of RSContinueOrExitHandler with the corresponding SqlConditionHandlerKeyword
    /// </summary>
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSExceptionActionReplacer : SingleReplaceAstDelegate<RSContinueOrExitHandler, ISqlExceptionActionHandler, RSToSnowContext>
    {

        protected override ISqlExceptionActionHandler NewNode(RSContinueOrExitHandler node, RSToSnowContext ctx)
        {
            // The option name is compared without regard to case. Any name other than
            // CONTINUE_HANDLER, including an unexpected one, maps to Exit.
            if (node.GetOptionName().Equals("CONTINUE_HANDLER", StringComparison.OrdinalIgnoreCase))
            {
                return Sql.ContinueOrExitWithHandler(ConditionHandler.Continue);
            }
            else
            {
                return Sql.ContinueOrExitWithHandler(ConditionHandler.Exit);
            }
        }
    }
}

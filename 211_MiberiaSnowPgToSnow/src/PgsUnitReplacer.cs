/*
 * A scope delegate for PostgreSQL script units, exported only for Pg to Snow. It returns the unit
 * unchanged and reports success.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Pg.Script.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
   [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
   public class PgsUnitReplacer : ScopeReplaceAstDelegate<PgsUnit, PgsUnit, PgToSnowContext>
   {
      protected override bool ReplaceScope(PgsUnit node, PgToSnowContext ctx, out PgsUnit result)
      {
         result = node;
         return true;
      }
   }
}

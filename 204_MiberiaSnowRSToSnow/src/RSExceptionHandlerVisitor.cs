/*
 * Any exception handler, inside a procedure or not, sets HasExceptionHandler on the shared
 * context; no IsApplicable override adds a filter here.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class RSExceptionHandlerVisitor : BaseSearchAstDelegate<SqlExceptionHandler, RSToSnowPreProcessContext>
    {
        protected override void EnterNodeLogic(SqlExceptionHandler node, RSToSnowPreProcessContext ctx)
            => ctx.HasExceptionHandler = true;
    }
}

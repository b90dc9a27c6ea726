/*
 * Exports an ITdSqlExprHandler that applies the shared seconds-interval rewrite only to nodes
 * stamped with the Text kind.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Interfaces;
using Miberia.Snow.T12ToSnow.Utilities;
using System.ComponentModel.Composition;


namespace Miberia.Snow.T12ToSnow
{
    [Export(typeof(ITdSqlExprHandler))]
    public class TdSecondsIntervalTextCastExprHandler : TdSecondsIntervalExprHandlerBase
    {
        protected override SecondsIntervalRewriteKind Kind => SecondsIntervalRewriteKind.Text;
    }
}

/*
 * Turns a T-SQL TRY/CATCH into a JavaScript try statement. The try body receives the TRY
 * statements, and a catch clause bound to an identifier receives the CATCH statements; the built
 * statement is then added to the target slot.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlTryCatchTransformer : TSqlBaseTransformer<TSqlTryCatchStatement, TSqlToJSContext>
{
    protected override void Transform(TSqlTryCatchStatement node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        var builder = new JSTry.Builder(null);
        node.TryStatement.SetTarget(builder.GetBodyBuilder().StatsBuilder, ctx);

        var catchBuilder = builder.GetCatchBuilder();
        // The caught exception is bound to the identifier `error`, which the catch body's
        // generated code can refer to.
        catchBuilder.Ident = JSEmit.Instance.Ident("error");
        var catchBuilderBodyBuilder = catchBuilder.GetBodyBuilder().StatsBuilder;
        node.CatchStatement.SetTarget(catchBuilderBodyBuilder, ctx);

        TargetUtils.AddWithBuilder<JSTry, JSTry.Builder>(target, builder);
    }
}

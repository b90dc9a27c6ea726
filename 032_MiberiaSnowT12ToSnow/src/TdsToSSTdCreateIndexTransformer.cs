/*
 * Replaces each Teradata CREATE INDEX with a SQL null statement in the Snow output, so the index
 * definition is not carried over; the delegate runs at high priority.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSTdCreateIndexTransformer : TdBaseTransformAstDelegate<TdCreateIndex, T12ScriptsToSnowTransformerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override void Transform(TdCreateIndex node, Zenletia.Common.AST.IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
    {
        SqlNullStatement nullStatement = Sql.NullStatement();
        TargetUtils.Add(target, nullStatement);
    }
}

/*
 * Sends every ROLLBACK node bound for JavaScript to the shared TSqlSingleRollback, which does all
 * of the work.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlRollbackTransactionTransformer : TSqlBaseTransformer<SqlRollback, TSqlToJSContext>
{
    private readonly TSqlSingleRollback RollbackTransformer;

    /// <summary>
    /// AllowDefault lets composition build this class even when no TSqlSingleRollback export is
    /// found.
    /// </summary>
    [ImportingConstructor]
    public TSqlRollbackTransactionTransformer(
        [Import(AllowDefault = true)]
        TSqlSingleRollback rollbackTransformer)
    {
        RollbackTransformer = rollbackTransformer;
    }

    protected override void Transform(SqlRollback node, IBuilderSlot target, TSqlToJSContext ctx)
        => RollbackTransformer.Transform(node, target, ctx);
}

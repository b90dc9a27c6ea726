/*
 * Replacement step registered for several source-dialect-to-Snowflake pipelines that turns OUT and
 * INOUT parameter modes inside procedures into one out-parameter mode node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class SqlParameterModeReplacer : SingleReplaceAstDelegate<SqlBaseParameterMode, SqlParameterMode, ToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override SqlParameterMode? NewNode(SqlBaseParameterMode node, ToSnowContext ctx)
    {
        // A null result means no new node: IN modes, and any mode when the context is not a
        // procedure, are skipped. OUT and INOUT both map to the same out mode.
        if (node.Mode is not ParameterModeKind.Out and not ParameterModeKind.InOut || !ctx.IsProcedure)
        {
            return null;
        }

        return Sql.OutParameterMode();
    }
} 

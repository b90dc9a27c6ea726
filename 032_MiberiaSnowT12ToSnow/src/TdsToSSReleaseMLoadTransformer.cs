/*
 * Comments out a MultiLoad RELEASE MLOAD command with an EWI and emits, as its replacement, a
 * status-reset assignment built by TdsStatusObjectHelper.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSReleaseMLoadTransformer : TdBaseCommentOutEwiTransformer<TdsMLReleaseMLoad>
{
    protected override string[] EwiArguments => [
        "SNOWFLAKE HAS NO MULTILOAD LOCKS. THE STATUS IS SET TO SUCCESS."
    ];

    /// <summary>
    /// The node itself is ignored; the assignment is built from the context alone.
    /// </summary>
    protected override ICompound CreateReplacement(TdsMLReleaseMLoad node, T12ScriptsToSnowTransformerContext ctx)
        => TdsStatusObjectHelper.BuildStatusResetAssignment(ctx);
}

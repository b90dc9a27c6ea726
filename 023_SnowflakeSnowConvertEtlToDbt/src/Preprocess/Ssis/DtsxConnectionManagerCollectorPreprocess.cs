/*
 * Fills the connection manager lookup with each manager's DTSID GUID and object name, keyed by the
 * parent file path. DtsxExecutePackageObjectDataPreprocess later resolves task connection GUIDs
 * through the same lookup. This delegate runs at High priority, the same level as that one.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Preprocess.Ssis;

using SnowConvert.EtlToDbt.Preprocess.Context;
using SnowConvert.EtlToDbt.Preprocess.Delegates;
using SnowConvert.EtlToDbt.Services.Interfaces;
using Dtsx.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;

[Export("SsisPreprocess", typeof(IExtensibleAstDelegate))]
public class DtsxConnectionManagerCollectorPreprocess
    : EtlPreprocessDelegate<DtsxExecutableConnectionManager, SsisPreprocessContext>
{
    private readonly ISsisPreprocessConnectionManagerLookup ConnectionManagerLookup;
    protected override PriorityLevel SCPriority => PriorityLevel.High;

    [ImportingConstructor]
    public DtsxConnectionManagerCollectorPreprocess(
        ISsisPreprocessConnectionManagerLookup connectionManagerLookup
    )
    {
        ArgumentNullException.ThrowIfNull(connectionManagerLookup);
        ConnectionManagerLookup = connectionManagerLookup;
    }

    protected override void Visit(DtsxExecutableConnectionManager node, SsisPreprocessContext ctx)
    {
        string? guid = node.DTSID.Value?.AsString();
        // ObjectName is optional, so an absent one becomes null instead of being read.
        string? name = node.ObjectName.HasValue ? node.ObjectName.Value?.Value.AsString() : null;
        
        // Entries missing either value, or holding only whitespace, are not registered.
        if (string.IsNullOrWhiteSpace(guid) || string.IsNullOrWhiteSpace(name))
        {
            return;
        }

        ConnectionManagerLookup.Register(ctx.ParentFilePath, guid, name);
    }
}

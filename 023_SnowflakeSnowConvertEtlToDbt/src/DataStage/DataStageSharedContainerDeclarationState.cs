using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Per-workspace ownership marks for shared-container declaration models.
/// </summary>
public sealed class DataStageSharedContainerDeclarationState
{
    private readonly object syncRoot = new();
    private readonly HashSet<string> declared = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Claims one specific declaration via first-wins.
    /// </summary>
    /// <remarks>
    /// <see langword="true"/> makes that call the declaration's owner and
    /// permits the declaration model write.
    /// <see langword="false"/> means another job already owns it; the caller
    /// must elide. The declaration is keyed by owning project identity (or the source
    /// identity when there is no project) and container name, so same-project jobs share
    /// one declaration without leaking ownership across projects.
    /// </remarks>
    public bool TryClaim(string projectId, string sourceIdentity, string containerName)
    {
        // Without a project, the source identity stands in so unrelated files never share one
        // declaration.
        var projectKey = "project:" + projectId;
        if (string.Equals(projectId, "NO_PROJECT", StringComparison.Ordinal))
        {
            projectKey = "file:" + sourceIdentity;
        }

        var name = containerName;
        // A null or empty container name falls back to one placeholder key, so all unnamed
        // containers in a project share a single owner.
        if (string.IsNullOrEmpty(name))
        {
            name = "NO_NAME";
        }

        // The lock makes the first-wins claim atomic when several jobs convert in parallel; the
        // set compares case-insensitively.
        lock (syncRoot)
        {
            return declared.Add(projectKey + "|" + name);
        }
    }
}

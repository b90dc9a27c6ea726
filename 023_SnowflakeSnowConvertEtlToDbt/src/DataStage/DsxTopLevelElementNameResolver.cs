namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Builds the fully-qualified TopLevelElement names published for jobs, shared containers
/// and routines so every parser and converter derives them from one place.
/// </summary>
public static class DsxTopLevelElementNameResolver
{
    /// <summary>
    /// Combines a project id with a record's Identifier property under the rule "use
    /// Identifier as is when present, fall back to <c>NO_NAME</c> when missing". Names
    /// have the form <c>{projectId}.{Identifier}</c>.
    /// </summary>
    public static string Resolve(string projectId, string? identifier)
    {
        // Both null and empty Identifiers map to NO_NAME, so two unnamed records in one project
        // produce the same name, for example "P1.NO_NAME".
        var safeIdentifier = string.IsNullOrEmpty(identifier) ? "NO_NAME" : identifier;
        return $"{projectId}.{safeIdentifier}";
    }

    /// <summary>
    /// A record Identifier property can be either a bare name or a repository
    /// path such as <c>Folder\SharedContainer1</c>; the latter is collapsed to
    /// its basename before the name is built.
    /// </summary>
    public static string ResolveFromRepositoryPath(string projectId, string? identifier)
    {
        // An empty identifier skips the path split and goes straight to the NO_NAME fallback.
        if (string.IsNullOrEmpty(identifier))
        {
            return Resolve(projectId, identifier);
        }

        // Only backslash is treated as a separator. "Folder\Sub\SC1" becomes "SC1", and a trailing
        // backslash leaves an empty basename, which then becomes NO_NAME.
        int separator = identifier.LastIndexOf('\\');
        string basename = separator >= 0 ? identifier.Substring(separator + 1) : identifier;
        return Resolve(projectId, basename);
    }
}

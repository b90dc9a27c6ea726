using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Shared resolution helpers for folder shortcut lookups.
/// </summary>
public static class InfPcShortcutResolver
{
    public const string ObjectTypeTarget = "TARGET";
    public const string ObjectTypeSource = "SOURCE";
    public const string ObjectTypeMapping = "MAPPING";
    public const string ObjectTypeMapplet = "MAPPLET";
    public const string ObjectTypeTransformation = "TRANSFORMATION";

    // Resolves the declared definition name behind a shortcut plus the matching shortcut.
    // When the shortcut's declared name differs from its local alias, the declared name must
    // be authoritative for XML lookup; the alias is only a fallback when no shortcut exists.
    public static (string Definition, InfPcShortcut Shortcut) Resolve(
        InfPcFolder folder,
        string name,
        Func<InfPcShortcut, bool>? filter = null)
    {
        // The first case-insensitive alias match wins; duplicate aliases that pass the filter are
        // never examined.
        var shortcut = folder.Shortcuts
            .FirstOrDefault(s => s.Name.GetName().Equals(name, StringComparison.OrdinalIgnoreCase)
                                 && (filter == null || filter(s)));
        // The declared referenced name replaces the alias whenever a shortcut matched; with no
        // match the caller's name is returned unchanged and Shortcut is null.
        string definition = shortcut?.RefObjectName.GetName() ?? name;
        return (definition, shortcut);
    }

    // Resolves the parent folder key and definition name behind a Session-task mapping
    // reference. The parent folder follows the shortcut's declared folder; when no shortcut
    // exists, the containing folder is used.
    public static (string FolderKey, string Definition) ResolveMappingOrigin(InfPcFolder folder, string mappingName)
    {
        var (definition, shortcut) = Resolve(folder, mappingName, IsMappingShortcut);
        // The shortcut's declared folder is used even when it differs from the folder holding the
        // shortcut.
        string declaringFolderKey = shortcut != null ? shortcut.FolderName.GetName() : folder.Name.GetName();
        return (declaringFolderKey, definition);
    }

    public static (string FolderKey, string Definition) ResolveMappletOrigin(InfPcFolder folder, string mappletName)
    {
        var (definition, shortcut) = Resolve(folder, mappletName, IsMappletShortcut);
        string declaringFolderKey = shortcut != null ? shortcut.FolderName.GetName() : folder.Name.GetName();
        return (declaringFolderKey, definition);
    }

    /// <summary>
    /// A shortcut with no object type is treated as not matching rather than throwing.
    /// </summary>
    public static bool IsTargetShortcut(InfPcShortcut shortcut)
        => shortcut.ObjectType.GetName()?.Equals(ObjectTypeTarget, StringComparison.OrdinalIgnoreCase) ?? false;

    public static bool IsSourceShortcut(InfPcShortcut shortcut)
        => shortcut.ObjectType.GetName()?.Equals(ObjectTypeSource, StringComparison.OrdinalIgnoreCase) ?? false;

    public static bool IsMappingShortcut(InfPcShortcut shortcut)
        => shortcut.ObjectType.GetName()?.Equals(ObjectTypeMapping, StringComparison.OrdinalIgnoreCase) ?? false;

    public static bool IsMappletShortcut(InfPcShortcut shortcut)
        => shortcut.ObjectType.GetName()?.Equals(ObjectTypeMapplet, StringComparison.OrdinalIgnoreCase) ?? false;

    public static bool IsTransformationShortcut(InfPcShortcut shortcut)
        => shortcut.ObjectType.GetName()?.Equals(ObjectTypeTransformation, StringComparison.OrdinalIgnoreCase) ?? false;

    public static bool IsTargetOrSourceShortcut(InfPcShortcut shortcut)
        => IsTargetShortcut(shortcut) || IsSourceShortcut(shortcut);
}

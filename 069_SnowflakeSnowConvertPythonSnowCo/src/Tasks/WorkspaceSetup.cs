using Miberia.Common.Tasks;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

/// <summary>
/// Configuration class for the Snowpark Migration Accelerator Python project workspaces.
/// Defines the relationship between input source files and Python file types.
/// </summary>
public static class WorkspaceSetup
{
    /// <summary>
    /// Workspace relation identifier for Python source files.
    /// Used to associate .py files with this workspace type in the SMA workflow.
    /// </summary>
    public static readonly WorkspaceRelation PythonFiles = ("PythonFiles", ".py");

    /// <summary>
    /// Defines the Python project workspace configuration.
    /// Establishes the relationship between .py source files and Python conversion processing.
    /// </summary>
    public static readonly Miberia.Common.Tasks.Workspace.Setup PythonWorkspace = new([PythonFiles]);
}

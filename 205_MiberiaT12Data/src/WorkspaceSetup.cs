using Miberia.Common.Tasks;

namespace Miberia.T12Data;

/// <summary>
/// Workspace definitions for the Miberia.T12Data tasks.
/// </summary>
public static class WorkspaceSetup
{
    /// <summary>
    /// The extension list is separated by semicolons, and each entry keeps its leading dot.
    /// </summary>
    public static readonly WorkspaceRelation SqlFiles =
        ("SqlFiles", ".sql;.dml;.ddl;.hql");

    public static readonly WorkspaceRelation ScriptFiles =
        ("ScriptFiles", ".bteq;.btq;.fload;.fl;.mload;.ml;.mld;.tpump;.tp;.tpt");

    public static readonly Workspace.Setup T12Workspace = new([SqlFiles, ScriptFiles]);

    /// <summary>
    /// SQL file relation that also accepts JSON ingestion specs.
    /// </summary>
    public static readonly WorkspaceRelation DruidSqlFiles =
        ("SqlFiles", ".sql;.dml;.ddl;.hql;.json");

    /// <summary>
    /// Reuses the name "SqlFiles" so this relation takes the place of the plain SQL group. The only
    /// change is that .json files also count as SQL files.
    /// </summary>
    public static readonly Workspace.Setup DruidWorkspace = new([DruidSqlFiles, ScriptFiles]);
}

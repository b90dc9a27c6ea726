/*
 * Builds Oracle privilege-grant syntax nodes for DEBUG CONNECT SESSION, DELETE ANY and a run of
 * DROP privileges, each as a fixed sequence of keyword tokens. Each public method creates its
 * keywords in written order, taking shared ANSI words from SqlEmit.Instance.Keyword and
 * Oracle-only words from Instance.Keyword. It then hands them to an internal Create method, which
 * forwards them unchanged, in the same order, to the node constructor. The single Comments
 * argument is passed to every keyword call in that method. The two cube grants also take a
 * nullable flag that, together with a per-grant default field, decides whether an optional
 * DIMENSION keyword is included.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Ora.Sql.Ast;

public partial class OraEmit : Emit {

    /// <summary>
    /// All three keywords here are SqlKeyword, so the compiler cannot catch two swapped arguments;
    /// the argument order must match the constructor's DEBUG, CONNECT, SESSION slots.
    /// ExcludeFromCodeCoverage keeps coverage tools from counting this member.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDebugConnectSessionGrant DebugConnectSessionGrant(Comments comments = default) => CreateDebugConnectSessionGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Debug, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Connect, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Session, comments));
    /// <summary>
    /// Being internal, this lets code in the same assembly pass keyword tokens built elsewhere,
    /// each with its own comments, instead of the one shared Comments value the public method
    /// spreads over every word.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraDebugConnectSessionGrant CreateDebugConnectSessionGrant(SqlKeyword debug, SqlKeyword connect, SqlKeyword session) => new(debug, connect, session);

    /// <summary>
    /// Has the same three-keyword shape as DropAnyTableGrant, but only the first keyword differs,
    /// and it yields its own node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDeleteAnyTableGrant DeleteAnyTableGrant(Comments comments = default) => CreateDeleteAnyTableGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Delete, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments));
    [ExcludeFromCodeCoverage]
    internal OraDeleteAnyTableGrant CreateDeleteAnyTableGrant(SqlKeyword delete, SqlKeyword any, SqlKeyword table) => new(delete, any, table);

    /// <summary>
    /// A null dimension falls back to deleteCubeGrantDimensionDefaultValue; an explicit value
    /// always wins. For example, DeleteCubeGrant() follows the default field. DeleteCubeGrant(true)
    /// adds an Oracle DIMENSION keyword. DeleteCubeGrant(false) passes
    /// Option&lt;OraKeyword&gt;.Empty whatever the default is.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDeleteCubeGrant DeleteCubeGrant(bool? dimension = default, Comments comments = default) => CreateDeleteCubeGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Delete, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Cube, comments), (!dimension.HasValue ? deleteCubeGrantDimensionDefaultValue : dimension.Value) ? Instance.Keyword(Ast.Keyword.Dimension, comments) : Option<OraKeyword>.Empty);
    /// <summary>
    /// An empty dimension option means the node has no DIMENSION token. A present option carries
    /// the Oracle keyword built with the same comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraDeleteCubeGrant CreateDeleteCubeGrant(SqlKeyword delete, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension) => new(delete, any, cube, dimension);

    /// <summary>
    /// MEASURE and FOLDER are typed OraKeyword in the Create signature, so they must come from
    /// Instance.Keyword. A SqlKeyword in those slots would not compile, which fixes which emitter
    /// each word uses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDeleteMeasureFolderGrant DeleteMeasureFolderGrant(Comments comments = default) => CreateDeleteMeasureFolderGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Delete, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), Instance.Keyword(Ast.Keyword.Measure, comments), Instance.Keyword(Ast.Keyword.Folder, comments));
    [ExcludeFromCodeCoverage]
    internal OraDeleteMeasureFolderGrant CreateDeleteMeasureFolderGrant(SqlKeyword delete, SqlKeyword any, OraKeyword measure, OraKeyword folder) => new(delete, any, measure, folder);

    /// <summary>
    /// Mixes emitters in one node: ANALYTIC is an Oracle keyword, while DROP, ANY and VIEW come
    /// from the ANSI set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropAnalyticViewGrant DropAnalyticViewGrant(Comments comments = default) => CreateDropAnalyticViewGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), Instance.Keyword(Ast.Keyword.Analytic, comments), SqlEmit.Instance.Keyword(AnsiKeyword.View, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropAnalyticViewGrant CreateDropAnalyticViewGrant(SqlKeyword drop, SqlKeyword any, OraKeyword analytic, SqlKeyword view) => new(drop, any, analytic, view);

    /// <summary>
    /// The third slot is an Oracle keyword (CONTEXT), unlike the ANSI object words used by the
    /// index, table or view grants.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropAnyContextGrant DropAnyContextGrant(Comments comments = default) => CreateDropAnyContextGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), Instance.Keyword(Ast.Keyword.Context, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropAnyContextGrant CreateDropAnyContextGrant(SqlKeyword drop, SqlKeyword any, OraKeyword context) => new(drop, any, context);

    /// <summary>
    /// Same DROP ANY shape as the context grant, with DIRECTORY as the Oracle-side third keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropAnyDirectoryGrant DropAnyDirectoryGrant(Comments comments = default) => CreateDropAnyDirectoryGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), Instance.Keyword(Ast.Keyword.Directory, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropAnyDirectoryGrant CreateDropAnyDirectoryGrant(SqlKeyword drop, SqlKeyword any, OraKeyword directory) => new(drop, any, directory);

    /// <summary>
    /// EDITION is taken from the Oracle keyword set; the first two keywords are ANSI.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropAnyEditionGrant DropAnyEditionGrant(Comments comments = default) => CreateDropAnyEditionGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), Instance.Keyword(Ast.Keyword.Edition, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropAnyEditionGrant CreateDropAnyEditionGrant(SqlKeyword drop, SqlKeyword any, OraKeyword edition) => new(drop, any, edition);

    /// <summary>
    /// INDEX comes from the ANSI set. The distinct Oracle INDEXTYPE keyword is used by
    /// DropIndexTypeGrant.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropAnyIndexGrant DropAnyIndexGrant(Comments comments = default) => CreateDropAnyIndexGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Index, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropAnyIndexGrant CreateDropAnyIndexGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword index) => new(drop, any, index);

    /// <summary>
    /// All three keywords are ANSI SqlKeyword tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropAnyProcedureGrant DropAnyProcedureGrant(Comments comments = default) => CreateDropAnyProcedureGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Procedure, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropAnyProcedureGrant CreateDropAnyProcedureGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword procedure) => new(drop, any, procedure);

    /// <summary>
    /// ROLE is an ANSI keyword here, so every slot is a SqlKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropAnyRoleGrant DropAnyRoleGrant(Comments comments = default) => CreateDropAnyRoleGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Role, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropAnyRoleGrant CreateDropAnyRoleGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword role) => new(drop, any, role);

    /// <summary>
    /// Shares the ANY TABLE tail with DeleteAnyTableGrant; only the leading verb differs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropAnyTableGrant DropAnyTableGrant(Comments comments = default) => CreateDropAnyTableGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropAnyTableGrant CreateDropAnyTableGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword table) => new(drop, any, table);

    /// <summary>
    /// TRIGGER is taken from the ANSI set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropAnyTriggerGrant DropAnyTriggerGrant(Comments comments = default) => CreateDropAnyTriggerGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Trigger, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropAnyTriggerGrant CreateDropAnyTriggerGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword trigger) => new(drop, any, trigger);

    /// <summary>
    /// Plain VIEW grant, separate from the materialized and analytic view grants below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropAnyViewGrant DropAnyViewGrant(Comments comments = default) => CreateDropAnyViewGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), SqlEmit.Instance.Keyword(AnsiKeyword.View, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropAnyViewGrant CreateDropAnyViewGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword view) => new(drop, any, view);

    /// <summary>
    /// DIMENSION is always present here, unlike the optional one in the cube grants, and the Create
    /// signature takes it as a plain OraKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropAttributeDimensionGrant DropAttributeDimensionGrant(Comments comments = default) => CreateDropAttributeDimensionGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Attribute, comments), Instance.Keyword(Ast.Keyword.Dimension, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropAttributeDimensionGrant CreateDropAttributeDimensionGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword attribute, OraKeyword dimension) => new(drop, any, attribute, dimension);

    /// <summary>
    /// CLUSTER comes from the ANSI keyword set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropClusterGrant DropClusterGrant(Comments comments = default) => CreateDropClusterGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Cluster, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropClusterGrant CreateDropClusterGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword cluster) => new(drop, any, cluster);

    /// <summary>
    /// The only grant in this group with five keywords; PROCESS alone is Oracle-specific. The
    /// argument order must follow DROP, ANY, CUBE, BUILD, PROCESS.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropCubeBuildProcessGrant DropCubeBuildProcessGrant(Comments comments = default) => CreateDropCubeBuildProcessGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Cube, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Build, comments), Instance.Keyword(Ast.Keyword.Process, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropCubeBuildProcessGrant CreateDropCubeBuildProcessGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword cube, SqlKeyword build, OraKeyword process) => new(drop, any, cube, build, process);

    /// <summary>
    /// Uses its own default field, dropCubeGrantDimensionDefaultValue, so changing the delete-cube
    /// default does not change this one. For example, DropCubeGrant(null) follows this field, while
    /// DropCubeGrant(false) always omits DIMENSION.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropCubeGrant DropCubeGrant(bool? dimension = default, Comments comments = default) => CreateDropCubeGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Cube, comments), (!dimension.HasValue ? dropCubeGrantDimensionDefaultValue : dimension.Value) ? Instance.Keyword(Ast.Keyword.Dimension, comments) : Option<OraKeyword>.Empty);
    /// <summary>
    /// Takes the already-resolved option, so the null-and-default logic happens only in the public
    /// method.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraDropCubeGrant CreateDropCubeGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension) => new(drop, any, cube, dimension);

    [ExcludeFromCodeCoverage]
    public OraDropDatabaseLinkGrant DropDatabaseLinkGrant(Comments comments = default) => CreateDropDatabaseLinkGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Public, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Database, comments), Instance.Keyword(Ast.Keyword.Link, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropDatabaseLinkGrant CreateDropDatabaseLinkGrant(SqlKeyword drop, SqlKeyword @public, SqlKeyword database, OraKeyword link) => new(drop, @public, database, link);

    /// <summary>
    /// DIMENSION is the Oracle keyword and is always present in the third slot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropDimensionGrant DropDimensionGrant(Comments comments = default) => CreateDropDimensionGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), Instance.Keyword(Ast.Keyword.Dimension, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropDimensionGrant CreateDropDimensionGrant(SqlKeyword drop, SqlKeyword any, OraKeyword dimension) => new(drop, any, dimension);

    /// <summary>
    /// HIERARCHY is resolved through the ANSI keyword set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropHierarchyGrant DropHierarchyGrant(Comments comments = default) => CreateDropHierarchyGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Hierarchy, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropHierarchyGrant CreateDropHierarchyGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword hierarchy) => new(drop, any, hierarchy);

    /// <summary>
    /// INDEXTYPE is one Oracle keyword, not the INDEX and TYPE pair.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropIndexTypeGrant DropIndexTypeGrant(Comments comments = default) => CreateDropIndexTypeGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), Instance.Keyword(Ast.Keyword.Indextype, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropIndexTypeGrant CreateDropIndexTypeGrant(SqlKeyword drop, SqlKeyword any, OraKeyword indextype) => new(drop, any, indextype);

    /// <summary>
    /// LIBRARY comes from the Oracle set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropLibraryGrant DropLibraryGrant(Comments comments = default) => CreateDropLibraryGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), Instance.Keyword(Ast.Keyword.Library, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropLibraryGrant CreateDropLibraryGrant(SqlKeyword drop, SqlKeyword any, OraKeyword library) => new(drop, any, library);

    /// <summary>
    /// Has no ANY keyword: LOCKDOWN, an Oracle keyword, fills the second slot and PROFILE the
    /// third.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropLockdownProfileGrant DropLockdownProfileGrant(Comments comments = default) => CreateDropLockdownProfileGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), Instance.Keyword(Ast.Keyword.Lockdown, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Profile, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropLockdownProfileGrant CreateDropLockdownProfileGrant(SqlKeyword drop, OraKeyword lockdown, SqlKeyword profile) => new(drop, lockdown, profile);

    /// <summary>
    /// All four keywords, including MATERIALIZED, come from the ANSI set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropMaterializedViewGrant DropMaterializedViewGrant(Comments comments = default) => CreateDropMaterializedViewGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Materialized, comments), SqlEmit.Instance.Keyword(AnsiKeyword.View, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropMaterializedViewGrant CreateDropMaterializedViewGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword materialized, SqlKeyword view) => new(drop, any, materialized, view);

    /// <summary>
    /// Mirrors DeleteMeasureFolderGrant, with DROP in place of DELETE; MEASURE and FOLDER are again
    /// Oracle keywords.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropMeasureFolderGrant DropMeasureFolderGrant(Comments comments = default) => CreateDropMeasureFolderGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), Instance.Keyword(Ast.Keyword.Measure, comments), Instance.Keyword(Ast.Keyword.Folder, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropMeasureFolderGrant CreateDropMeasureFolderGrant(SqlKeyword drop, SqlKeyword any, OraKeyword measure, OraKeyword folder) => new(drop, any, measure, folder);

    /// <summary>
    /// Both MINING and MODEL are Oracle keywords after the ANSI DROP ANY.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropMiningModelGrant DropMiningModelGrant(Comments comments = default) => CreateDropMiningModelGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), Instance.Keyword(Ast.Keyword.Mining, comments), Instance.Keyword(Ast.Keyword.Model, comments));
    [ExcludeFromCodeCoverage]
    internal OraDropMiningModelGrant CreateDropMiningModelGrant(SqlKeyword drop, SqlKeyword any, OraKeyword mining, OraKeyword model) => new(drop, any, mining, model);

    /// <summary>
    /// Builds DROP, ANY and the Oracle OPERATOR keyword in order and hands them to
    /// CreateDropOperatorGrant, like the other grants.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropOperatorGrant DropOperatorGrant(Comments comments = default) => CreateDropOperatorGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), Instance.Keyword(Ast.Keyword.Operator, comments));
}

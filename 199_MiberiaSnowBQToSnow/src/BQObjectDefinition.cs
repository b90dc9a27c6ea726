/*
 * Describes which BigQuery AST nodes the assessment treats as top-level objects and top-level
 * queries, keyed by node type name, and gives BQsUnit as the root node type. It is exported under
 * the "BigQuery" contract, which the setup and the validator import.
 */
using System;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.BQ.Script.Ast;
using Miberia.BQ.Script.Parser;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow;

[Export("BigQuery", typeof(IObjectDefinition))]
public class BQObjectDefinition : ObjectDefinition
{
    public override string SourceLanguage => LanguageName.BigQuery;
    public override HashSet<string> RootType => [nameof(BQsUnit)];

    /// <summary>
    /// A node name is top level if it is a key of the object table below or is in the
    /// ContextDependantTopLevelObjects set; the query table is not consulted here.
    /// </summary>
    public override bool IsTopLevelObject(string nodeName) => TopLevelObjectTypeNames.ContainsKey(nodeName) ||
                                                              ContextDependantTopLevelObjects.Contains(nodeName);

    #region TopLevelObjectTypeNames

    /// <summary>
    /// Both SqlCreateFunction and the BigQuery-specific BQCreateFunction map to Function, so either
    /// node kind is reported as a function.
    /// </summary>
    public override Dictionary<string, TopLevelType> TopLevelObjectTypeNames { get; } = new()
    {
        {nameof(Miberia.AnsiSql.AST.SqlCreateTable), TopLevelType.Table},
        {nameof(Miberia.AnsiSql.AST.SqlCreateView), TopLevelType.View},
        {nameof(Miberia.AnsiSql.AST.SqlCreateProcedure), TopLevelType.Procedure},
        {nameof(Miberia.AnsiSql.AST.SqlCreateFunction), TopLevelType.Function},
        {nameof(Miberia.AnsiSql.AST.SqlCreateSchema), TopLevelType.Schema},
        {nameof(Miberia.AnsiSql.AST.SqlCreateMaterializedView), TopLevelType.MaterializedView},
        {nameof(Miberia.AnsiSql.AST.SqlCreateExternalTable), TopLevelType.ExternalTable},
        {nameof(Miberia.BQ.Sql.Ast.BQCreateFunction), TopLevelType.Function},
    };

    #endregion

    #region TopLevelQueryTypeNames

    /// <summary>
    /// SqlSetOperation also maps to Select, so a query combined with UNION or a similar operator is
    /// counted together with plain selects.
    /// </summary>
    public override Dictionary<string, TopLevelType> TopLevelQueryTypeNames { get; } = new()
    {
        {nameof(Miberia.AnsiSql.AST.SqlInsertStatement), TopLevelType.Insert},
        {nameof(Miberia.AnsiSql.AST.SqlDeleteStatement), TopLevelType.Delete},
        {nameof(Miberia.AnsiSql.AST.SqlUpdateStatement), TopLevelType.Update},
        {nameof(Miberia.AnsiSql.AST.SqlSelect), TopLevelType.Select},
        {nameof(Miberia.AnsiSql.AST.SqlSetOperation), TopLevelType.Select}
    };

    #endregion

    #region SupportedTopLevelCodeUnitNodes
    // Just add a node when it should be allowed in both Top Level
    // or Code Units validation sections
    public override HashSet<string> SupportedTopLevelCodeUnitNodes { get; } =
    [
    ];
    #endregion

    #region UnsupportedTopLevelCodeUnitNodes
    /// <summary>
    /// Like the supported set above, this set is empty, so this definition adds no node-specific
    /// entries to code-unit validation.
    /// </summary>
    public override HashSet<string> UnsupportedTopLevelCodeUnitNodes { get; } = [];
    #endregion
}

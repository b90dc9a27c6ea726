using System;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Delegate to handle pruning of TSqlsUse statements.
/// </summary>
[Export(typeof(ITSqlsStatHandler))]
public class TSqlsUseDatabaseReplacer : TSqlsStatHandler
{
    /// <summary>
    /// The migration data service to use database name.
    /// </summary>
    private readonly IMigrationDataService conversionService;

    /// <summary>
    /// Initializes a new instance of the <see cref="TSqlsUseDatabaseReplacer"/> class.
    /// </summary>
    /// <param name="conversionService">The conversion service to use.</param>
    [ImportingConstructor]
    public TSqlsUseDatabaseReplacer(IMigrationDataService conversionService)
    {
        this.conversionService = conversionService;
    }

    /// <summary>Gets the priority of the SC to SSC conversion </summary>
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    /// <summary>
    /// Determines if the replacer is applicable to the given node.
    /// </summary>
    /// <param name="node">Node to replace</param>
    /// <param name="context">The replace context</param>
    /// <returns>True if the replacer is applicable, false otherwise.</returns>
    public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context) =>
        node.Statement is TSqlUseStatement && conversionService.DisableUseDatabaseGeneration;

    /// <summary>
    /// Replaces the given node.
    /// </summary>
    /// <param name="node">Node to replace</param>
    /// <param name="ctx">The replace context</param>
    /// <param name="result">The node resulting.</param>
    /// <returns>True if the replacement was succesful, false otherwise.</returns>
    public override bool ReplaceNode(TSqlsStat node, TSqlToSnowContext ctx, out ITSqlsStatement[] result)
    {
        result = [];
        return true;
    }
}

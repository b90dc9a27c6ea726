#nullable disable

namespace Miberia.Snow.AnsiToSnow.PreProcess;

using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;

/// <summary>
/// Pre-process delegate that detects exception handling blocks within compound statements.
/// Identifies <see cref="SqlCompoundStat"/> statements that contain <see cref="SqlExceptionHandlerSection"/> 
/// elements and marks them with appropriate decorations for later processing by Replacer delegates.
/// </summary>
[Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
/// <summary>
/// Initializes a new instance of the <see cref="SqlExceptionHandlerPreProcess"/> class.
/// </summary>
public class SqlExceptionHandlerPreProcess() : BaseSearchAstDelegate<SqlCompoundStat, PreProcessContext>
{
    /// <summary>
    /// Determines whether the specified <see cref="SqlCompoundStat"/> node is applicable for pre-processing.
    /// Checks if any statement within the compound statement contains exception handling logic.
    /// </summary>
    /// <param name="node">The compound statement node to check for exception handling statements.</param>
    /// <param name="ctx">The pre-process context containing transformation metadata.</param>
    /// <returns>True if the compound statement contains exception handling logic; otherwise, false.</returns>
    protected override bool IsApplicable(SqlCompoundStat node, PreProcessContext ctx)
    {
        // Unwrapping each item through SqlStatementUtils.GetStatement lets a handler section that
        // sits inside a wrapper node still count; one such section anywhere in the list is enough
        // to apply.
        return node.Statements.Any(item => SqlStatementUtils.GetStatement(item) is SqlExceptionHandlerSection);
    }

    /// <summary>
    /// Processes the <see cref="SqlCompoundStat"/> node by marking it with decorations to indicate
    /// the presence of exception handling logic that requires special processing in the Replace phase.
    /// </summary>
    /// <param name="node">The compound statement node containing exception handling logic.</param>
    /// <param name="ctx">The pre-process context where decorations will be applied.</param>
    protected override void EnterNodeLogic(SqlCompoundStat node, PreProcessContext ctx)
    {
        // Only a decoration is recorded here and the tree is left unchanged, so the Replace phase
        // depends on this mark running first to see that the compound statement carries an
        // exception handler.
        Decorations.MarkAsCompoundStatWithExceptionHandler(node, ctx.ItemInstance);
    }
}

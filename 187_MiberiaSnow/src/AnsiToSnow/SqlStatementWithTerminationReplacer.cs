/*
 * Connects terminated plain SQL statements to the shared termination base class. The base does all
 * the work of recording status, attaching comment issues, commenting out and registering code
 * units. This class only tells the base where the inner statement lives.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// Converts SQL statements.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class SqlStatementWithTerminationReplacer
    : SqlWithTerminationReplacer<ISqlStatementWithTermination>
{
    /// <summary>
    /// Creates a new instance.
    /// </summary>
    [ImportingConstructor]
    public SqlStatementWithTerminationReplacer(
        [Import("Unit", AllowDefault = true)]
        ISqlCodeUnitStateHandler? codeUnitStateHandler,
        [Import(AllowDefault = false)]
        IEwiInformationService ewiInformationService)
        : base(codeUnitStateHandler, ewiInformationService)
    {
    }

    /// <inheritdoc/>
    protected override ICompound GetStatement(ISqlStatementWithTermination node)
    {
        // The base reads the removal and comment-issue flags from this inner statement, not from
        // the wrapper.
        return node.GetStatement();
    }
}

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Preprocess delegate that runs the forward-only cursor analysis over the
/// statements of each T-SQL routine body.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlRoutineBodyForwardOnlyCursorPreprocess
    : BaseSearchAstDelegate<TSqlRoutineBody, TSqlPreProcessContext>
{
    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Contract")]
    protected override void Visit(TSqlRoutineBody node, TSqlPreProcessContext ctx)
    {
        // The statements are copied into a list typed as ICompound, the element type the analysis
        // takes.
        var statements = node.Statements.ToList<ICompound>();
        // The routine body forms a single statement set, so its cursors are matched only against
        // statements of the same body.
        TSqlForwardOnlyCursorAnalysis.Analyze([statements], ctx);
    }
}

using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Records FETCH INTO variable writes and, when the cursor's SELECT projection is known, binds each target variable
/// to the column in the same position of the projection.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedFetchFlowCollector : TestbedMiningCollectorBase<SqlFetchStatement>
{
    private const string FetchSource = "fetch";

    [ImportingConstructor]
    public TestbedFetchFlowCollector(ITestbedMiningStore store, IMigrationDataService migrationDataService)
        : base(store, migrationDataService) { }

    protected sealed override void EnterNodeLogic(SqlFetchStatement node,
                                                  PreConversionAssessmentContext ctx)
    {
        if (!ctx.IsMineableObjectScope) return;
        // Only FETCH ... INTO forms write variables; other fetch actions are ignored.
        if (!node.Action.HasValue || node.Action.Value is not SqlFetchStatementInto into) return;

        var targetVariables = into.Into.Arguments.ToList();
        // Writes are recorded even when the cursor's projection is unknown and no bindings follow.
        foreach (var argument in targetVariables)
            RecordVariableWrite(ctx, GetTargetName(argument));

        // The cursor's SELECT projection supplies the columns the targets are bound to.
        if ((node.FetchTarget as SqlFetchName)?.Name?.GetName(NameFormat.SimpleQualified) is not { Length: > 0 } cursor) return;
        // Null when the cursor's SELECT was not captured under this name; the writes above still
        // stand.
        var projection = ctx.GetCursorProjections(cursor);
        if (projection == null) return;

        var record = GetObjectRecord(ctx);
        // Positional: FETCH INTO position i paired with projection position i.
        int positions = System.Math.Min(targetVariables.Count, projection.Count);
        for (int i = 0; i < positions; i++)
        {
            string? variable = GetTargetName(targetVariables[i]);
            var column = projection[i];
            // A skipped position does not shift later pairs, since pairing stays by index.
            if (string.IsNullOrEmpty(variable) || column == null) continue;
            var type = MiningResolution.ClassifyType(column.Type, ctx.Mappings);
            record.VariableBindings.Add(new VariableBindingRecord(
                variable, MiningResolution.GetQualifiedDeclaringTableName(column),
                MiningResolution.GetDeclaringColumnName(column, ctx.SymbolResolver), column.Type?.ToString(),
                FetchSource, type.Category, type.Precision, type.Scale));
        }
    }
}

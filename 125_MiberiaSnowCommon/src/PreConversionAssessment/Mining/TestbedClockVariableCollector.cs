/*
 * Watches variable assignments in mineable object scopes and adds each assigned name to the object
 * record's clock variables when its value is the run date. All assigned values are classified in
 * one call, and each name is paired with the operand at the same position.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Collects user-variable bindings whose assigned value is the run date. Once registered, reads of those variables
/// resolve like the direct run-date leaf.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedClockVariableCollector : TestbedMiningCollectorBase<ISqlVariableAssignment>
{
    private readonly IValueExpressionClassifier classifier;

    [ImportingConstructor]
    public TestbedClockVariableCollector(
        ITestbedMiningStore store, IMigrationDataService migrationDataService,
        IValueExpressionClassifier classifier)
        : base(store, migrationDataService)
    {
        this.classifier = classifier;
    }

    protected sealed override void EnterNodeLogic(ISqlVariableAssignment node,
                                           PreConversionAssessmentContext ctx)
    {
        if (!ctx.IsMineableObjectScope) return;

        List<ISqlName> names = node.GetAssignedVariableNames().ToList();
        List<SqlExpr> values = node.GetAssignedValues().ToList();
        // Names and values are paired by index, so an assignment with no names or with differing
        // counts is skipped whole; two names with one value record nothing.
        if (names.Count == 0 || names.Count != values.Count) return;

        // One batched snapshot for all assigned values.
        IReadOnlyList<ValueNode> operands = classifier.BuildOperands(values, ctx);
        for (int i = 0; i < names.Count; i++)
        {
            string? name = names[i]?.GetName(NameFormat.SimpleQualified);
            if (string.IsNullOrEmpty(name)) continue;
            if (!RunDateRecognizer.IsRunDate(ctx.Mappings, operands[i])) continue;
            // Adds the name in normalized form; the object record is fetched only after a name
            // passes both checks.
            GetObjectRecord(ctx).ClockVariables.Add(MiningResolution.NormalizeVariableName(name));
        }
    }
}

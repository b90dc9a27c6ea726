/*
 * Tracks variable assignments in two phases: entering a node opens an assigned-value scope on the
 * context, and leaving it closes that scope and records what was written. Nothing is recorded when
 * EndAssignedValueScope returns no value. Otherwise every target gets a write entry, and a
 * single-target assignment can also add a literal-write row and a parameter-flow row, each with a
 * sequence number drawn from the object record.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedVariableAssignmentFlowCollector : TestbedMiningCollectorBase<ISqlVariableAssignment>
{
    private readonly IValueExpressionClassifier classifier;
    private readonly ITestbedLiteralText literalText;

    [ImportingConstructor]
    public TestbedVariableAssignmentFlowCollector(
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        IValueExpressionClassifier classifier,
        ITestbedLiteralText literalText) : base(store, migrationDataService)
    {
        this.classifier = classifier;
        this.literalText = literalText;
    }

    protected sealed override void EnterNodeLogic(
        ISqlVariableAssignment node,
        PreConversionAssessmentContext ctx)
    {
        // ExitNode calls EndAssignedValueScope whether or not this opened a scope, and records
        // only when that call returns a value.
        if (ctx.IsMineableObjectScope)
        {
            ctx.BeginAssignedValueScope(node);
        }
    }

    protected sealed override void ExitNode(
        ISqlVariableAssignment node,
        PreConversionAssessmentContext ctx)
    {
        // The returned flag marks whether the value is an ordinary value assignment and is passed
        // on to ClassifyAssigned.
        var ordinary = ctx.EndAssignedValueScope(node);
        if (ordinary is not { } isOrdinaryValueAssignment)
        {
            return;
        }

        var variables = node.GetAssignedVariableNames().ToList();
        var firstAssignedValue = node.GetAssignedValues().FirstOrDefault();
        // Writes are recorded for every target, null names included, as long as at least one value
        // exists.
        if (firstAssignedValue is not null)
        {
            foreach (var assigned in variables)
            {
                RecordVariableWrite(ctx, assigned?.GetName());
            }
        }

        // Literal and flow rows need exactly one target and a value.
        if (variables.Count != 1 || firstAssignedValue == null)
        {
            return;
        }

        // A literal written to the variable is recorded before its flow from parameters.
        RecordLiteralWrite(node, variables[0], firstAssignedValue, ctx);

        if (variables[0]?.GetName() is not { Length: > 0 } variable)
        {
            return;
        }

        // A flow row needs a classified value with at least one dependency; a value with no
        // dependencies adds nothing.
        var classified = classifier.ClassifyAssigned(firstAssignedValue, isOrdinaryValueAssignment, ctx);
        if (classified?.Value == null || !classified.DependsOn.Any())
        {
            return;
        }

        var record = GetObjectRecord(ctx);
        // A sequence number is drawn only when a row is added, so rows skipped above use none.
        record.VariableParameterFlows.Add(new VariableParameterFlowRecord(
            variable,
            classified.Kind,
            classified.Value,
            classified.DependsOn,
            MiningResolution.RenderValue(firstAssignedValue, ctx),
            record.NextVariableParameterFlowSequence()));
    }

    // The literal written to a variable, next to the type the statement declares for it.
    private void RecordLiteralWrite(
        ISqlVariableAssignment node,
        ISqlName? variable,
        SqlExpr value,
        PreConversionAssessmentContext ctx)
    {
        // Needs a literal, its text from ITestbedLiteralText, and a non-empty full variable name.
        if (!classifier.IsLiteral(value)
            || literalText.Of(value) is not { } literal
            || variable?.GetName(NameFormat.Fullname) is not { Length: > 0 } variableName)
        {
            return;
        }

        string? declaredType = null;
        // A DECLARE with a data type supplies the printed type; an untyped string literal falls
        // back to VARCHAR, and any other literal gets no type.
        if (node is SqlLocalVariableDeclare { DataType.HasValue: true } declaration)
        {
            declaredType = NodePrinter.PrettyPrint(declaration.DataType.Value, null, ctx.CurrentFileLocator)?.Trim();
        }
        else if (MiningResolution.StringLiteralText(value.GetExpr()) != null)
        {
            // A string literal assigned with no declared type is recorded as VARCHAR.
            declaredType = "VARCHAR";
        }

        var record = GetObjectRecord(ctx);
        // The name is normalized before storage, and the position pairs the next statement
        // sequence with the control-flow arms around the node.
        record.VariableLiteralWrites.Add(new VariableLiteralWriteRecord(
            MiningResolution.NormalizeVariableName(variableName),
            literal,
            declaredType,
            new StatementPosition(record.NextStatementSequence(), ctx.ControlFlowArmsOf(node))));
    }
}

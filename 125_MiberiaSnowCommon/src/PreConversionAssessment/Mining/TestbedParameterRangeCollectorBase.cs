using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// The ranges a routine's parameters may take, inverted from the value expressions a boundary
/// node supplies, on the ordinary I/O traversal.
/// </summary>
public abstract class TestbedParameterRangeCollectorBase<TNode>
    (
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        IValueExpressionClassifier classifier
    ) : TestbedMiningCollectorBase<TNode>(store, migrationDataService)
    where TNode : class, ISqlCompound
{
    /// <summary>
    /// Sealed so every derived boundary shares one traversal; subclasses vary only the values read,
    /// the target written and whether the value is returned.
    /// </summary>
    protected sealed override void EnterNodeLogic(
        TNode node,
        PreConversionAssessmentContext ctx)
    {
        // Outside a mineable object there is no object record to write into, so nothing is
        // collected.
        if (!ctx.IsMineableObjectScope)
        {
            return;
        }
        foreach (var value in ReadValues(node))
        {
            // A value that is not a SqlExpr arrives as null from the readers' cast and is skipped
            // rather than classified.
            if (value == null)
            {
                continue;
            }
            var operands = classifier.BuildOperands([value], ctx);
            // Only the first operand is used below, so an expression that yields no operands has
            // nothing to invert and is skipped.
            if (operands.Count == 0)
            {
                continue;
            }
            var source = MiningResolution.RenderValue(value, ctx);
            var record = GetObjectRecord(ctx);
        
            // The same domain resolver feeds the inversion here and the joint reach below, so both
            // see identical declared domains.
            foreach (var range in ParameterRangeInversion.Invert(
                operands[0],
                source,
                ctx.Mappings,
                name => ResolveDeclaredDomain(name, ctx)))
            {
                record.ParameterRanges.Add(range);
            }
            // A boundary that writes a name records the flow of the range into it.
            // Declarations write no target.
            var target = ReadTarget(node);
            // Null or empty means this boundary writes no name, so no flow is recorded.
            if (!string.IsNullOrEmpty(target))
            {
                record.VariableRangeFlows.Add(new VariableRangeFlowRecord(
                    target,
                    ParameterRangeInversion.NamesRead(operands[0]),
                    ParameterRangeInversion.CountedUnit(operands[0])));
            }

            // Only the returning subclass records a returned value; the names read double as the
            // parameters the joint reach is taken over.
            if (IsReturned)
            {
                var parameters = ParameterRangeInversion.NamesRead(operands[0]);
                record.ReturnedValues.Add(new ReturnedValueRecord(
                    source,
                    parameters,
                    ParameterRangeInversion.CountedUnit(operands[0]),
                    ParameterRangeInversion.JointReach(
                        operands[0],
                        parameters,
                        name => ResolveDeclaredDomain(name, ctx))));
            }
        }
    }

    /// <summary>
    /// The declared domain of a parameter, through the canonical representable set and its
    /// size facets: the one resolution the inversion and the cross-product are both given.
    /// </summary>
    private static (string Type, string Interval)? ResolveDeclaredDomain(
        string name,
        PreConversionAssessmentContext ctx)
    {
        // Tries the name as written first, then its normalized form, so either spelling in the
        // expression resolves to the declared parameter.
        var type = ctx.SymbolResolver?.GetSymbol<IParameterSymbol>(name)?.Type
            ?? ctx.SymbolResolver?.GetSymbol<IParameterSymbol>(
                MiningResolution.NormalizeVariableName(name))?.Type;
        // An unresolved name has no declared domain; the inversion then gets null for it.
        if (type == null)
        {
            return null;
        }
        var (size, scale) = TestbedTypeClassifier.ResolveFacets(type.GetSize(), type, ctx.Mappings);
        return ctx.Mappings.RepresentableDomain(type.Value, size, scale);
    }

    private readonly IValueExpressionClassifier classifier = classifier;

    /// <summary>
    /// The value expressions this node supplies; the return statement is the returned one, a
    /// parameter default is the assigned one.
    /// </summary>
    protected abstract IEnumerable<SqlExpr> ReadValues(TNode node);

    /// <summary>
    /// Whether this boundary hands its value back out: the value then bounds the range the
    /// caller receives, and the receipt is recorded beside the parameter range.
    /// </summary>
    protected virtual bool IsReturned => false;

    /// <summary>
    /// The name this boundary writes, when it writes one: the return has none, an assignment
    /// names its target, a declaration default needs none.
    /// </summary>
    protected virtual string? ReadTarget(TNode node) => null;
}

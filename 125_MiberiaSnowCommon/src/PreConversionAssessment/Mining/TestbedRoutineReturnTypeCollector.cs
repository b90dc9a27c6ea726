using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Mines every routine's RETURNS type (a scalar function) and its parameter types. Each
/// parameter type is printed and canonicalised to the shared neutral model; the return type
/// is resolved to its representable domain and precision and canonicalised the same way.
/// A type with no neutral domain leaves the facet absent.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public sealed class TestbedRoutineReturnTypeCollector(ITestbedMiningStore store)
    : BaseSearchAstDelegate<SqlCreateFunction, PreConversionAssessmentContext>
{
    protected override void EnterNodeLogic(SqlCreateFunction node, PreConversionAssessmentContext ctx)
    {
        // A routine with no code-unit id has no record to attach facts to, so nothing is mined for
        // it.
        var objectId = node.GetCodeUnitId(ctx.ItemInstance);
        if (string.IsNullOrEmpty(objectId))
        {
            return;
        }

        var record = store.GetOrAdd(objectId);
        // A parameter whose type cannot be read or has no neutral domain stays in the list as a
        // null entry, so positions still line up with the declaration order.
        record.ParameterTypes = node.StatementParameters?
            .OfType<SqlParameterDeclaration>()
            .Select(parameter =>
            {
                var parameterType = parameter.GetParameterType();
                if (parameterType is null)
                {
                    return null;
                }

                var valueType = MiningResolution.Print(parameterType, ctx);
                // A type with no neutral domain leaves its operand untyped so a consumer
                // resolves the placeholder per site instead of misreading it.
                var neutral = TestbedTargetType.Neutral(valueType, ctx.Mappings)?.Canonical;
                return neutral is null
                    ? null
                    : ValueNode.TypeRef(valueType).WithCanonical(neutral);
            })
            .ToList();

        // Parameter types are stored before this point, so a routine whose return type does not
        // resolve still keeps them.
        var scalarFunction = ctx.SymbolResolver?.GetSymbol<IScalarFunction>(node);
        var returnType = scalarFunction?.Type;
        if (returnType is null)
        {
            return;
        }

        // Precision and scale are resolved first because the representable domain depends on them,
        // not only on the type name.
        var (precision, scale) = TestbedTypeClassifier.ResolveFacets(
            returnType.GetSize(), returnType, ctx.Mappings);
        var representable = ctx.Mappings.RepresentableDomain(returnType.Value, precision, scale);
        // Each facet may be null on its own: an unrepresentable type still records its printed
        // name and, where one exists, its neutral canonical form.
        record.ReturnType = new RoutineReturnTypeRecord(
            returnType.ToString(),
            representable?.Minimum,
            representable?.Maximum,
            TestbedTargetType.Neutral(returnType.ToString(), ctx.Mappings)?.Canonical);
    }
}

/*
 * For each routine node entered, builds a record for every declared parameter and assigns the list
 * to the routine's mining record, replacing whatever list it held. Each parameter's type is
 * resolved through the symbol resolver and classified into a category and precision/scale facets.
 * Mode and default are read only from SqlParameterDeclaration parameters; other parameter kinds
 * get neither.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Written from its callers (TestbedProcedureParameterCollector, TestbedFunctionParameterCollector): records each
/// declared parameter of a routine - name, printed type, facets, type category, mode, default and kind - on the
/// routine's mining record, in declaration order.
/// </summary>
public abstract class TestbedRoutineParameterCollector<TNode> : TestbedMiningCollectorBase<TNode>
    where TNode : class, IAst
{
    private readonly TestbedParameterClassifier classifier;

    protected TestbedRoutineParameterCollector(ITestbedMiningStore store, TestbedParameterClassifier classifier,
        IMigrationDataService migrationDataService) : base(store, migrationDataService)
        => this.classifier = classifier;

    protected override void EnterNodeLogic(TNode node, PreConversionAssessmentContext ctx)
    {
        // Node types other than these two yield null, which becomes an empty parameter list below.
        IEnumerable<ITypedParameter>? declared = node switch
        {
            SqlCreateFunction function => function.StatementParameters,
            ISqlNodeWithSignatureDefinition routine => routine.StatementParameters,
            _ => null,
        };
        GetObjectRecord(ctx).Parameters = (declared ?? []).Select(parameter => Build(parameter, ctx)).ToList();
    }

    private TestbedParameter Build(ITypedParameter parameter, PreConversionAssessmentContext ctx)
    {
        var type = ctx.SymbolResolver.KeyFactory.TypeAnalyzer.CreateType(parameter.GetParameterType());
        var category = TestbedTypeClassifier.Classify(type, ctx.Mappings);
        var (precision, scale) = TestbedTypeClassifier.ResolveFacets(type?.GetSize(), type, ctx.Mappings);
        var declaration = parameter as SqlParameterDeclaration;
        // Only Out and InOut give a direction; In, no mode, or a parameter that is not a
        // declaration gives null.
        string? direction = declaration?.GetParameterMode() switch
        {
            ParameterModeKind.Out => "OUT",
            ParameterModeKind.InOut => "INOUT",
            _ => null,
        };
        var name = parameter.GetParameterName();
        // Prefixes are trimmed before quotes, so ":\"amt\"" becomes "\"amt\"", then "amt", then
        // "AMT".
        var normalized = name.TrimStart('@', ':').Trim('"').ToUpperInvariant();
        var defaultValue = declaration?.GetDefaultValue() as ICompound;
        // The printed type prefers the parameter's own type node when it is an ICompound, then the
        // analyzed type's name, then an empty string.
        return new TestbedParameter(
            name,
            parameter.GetParameterType() is ICompound typeNode ? MiningResolution.Print(typeNode, ctx) : type?.Name ?? string.Empty,
            classifier.Classify(normalized, isTableValued: false, direction),
            Default: defaultValue is null ? null : MiningResolution.Print(defaultValue, ctx),
            Direction: direction,
            Precision: precision,
            Scale: scale,
            IsInteger: category.IsInteger,
            IsNumber: category.IsNumber,
            IsString: category.IsString,
            IsDate: category.IsDate,
            IsBoolean: category.IsBoolean,
            IsBinary: category.IsBinary);
    }
}

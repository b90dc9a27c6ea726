using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>The built-in scalar functions the testbed knows how to evaluate.</summary>
internal static class ScalarFunctionCatalog
{
    /// <summary>The functions that fold when all their arguments are literals.</summary>
    public static IReadOnlyList<IScalarFunction> Default { get; } =
    [
        new CastFunction(),
        new SideFunction(),
        new TrimFunction(),
        new SubstringFunction(),
        new CoalesceFunction(),
        new ConcatFunction(),
        new ConcatWsFunction(),
        new ReplaceFunction(),
        new EomonthFunction(),
        new YearFunction(),
        new DateAddFunction()
    ];

    /// <summary>
    /// The functions whose typed results the engine derives.
    /// </summary>
    public static IReadOnlyList<ITypedScalarFunction> Derivation { get; } =
    [
        new ArithmeticFunctions(),
        new ComparisonOperators(),
        new LogicOperators(),
        new ConditionalFunctions(),
        new ConversionFunctions(),
        new DateFunctions(),
        new TextFunctions()
    ];
}

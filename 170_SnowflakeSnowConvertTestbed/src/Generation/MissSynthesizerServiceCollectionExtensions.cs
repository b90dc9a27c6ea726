using Microsoft.Extensions.DependencyInjection;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Registers the testbed generator's miss synthesizers.
/// </summary>
public static class MissSynthesizerServiceCollectionExtensions
{
    /// <summary>
    /// Registers the testbed's miss synthesizers, keyed by the CLR type of the values they
    /// synthesize, and the resolver that picks one of them.
    /// </summary>
    public static IServiceCollection AddTestbedMissSynthesizers(this IServiceCollection services)
    {
        // Each synthesizer is keyed by the CLR type of the values it produces, so a lookup must
        // use that exact type; int and long are separate keys, and a type with no registration has
        // no synthesizer.
        services.AddKeyedSingleton<IMissSynthesizer, NumericMissSynthesizer<long>>(typeof(long));
        services.AddKeyedSingleton<IMissSynthesizer, NumericMissSynthesizer<int>>(typeof(int));
        services.AddKeyedSingleton<IMissSynthesizer, NumericMissSynthesizer<double>>(typeof(double));
        services.AddKeyedSingleton<IMissSynthesizer, NumericMissSynthesizer<decimal>>(typeof(decimal));
        services.AddKeyedSingleton<IMissSynthesizer, DateMissSynthesizer>(typeof(DateOnly));
        services.AddKeyedSingleton<IMissSynthesizer, DateTimeMissSynthesizer>(typeof(DateTime));
        services.AddKeyedSingleton<IMissSynthesizer, StringMissSynthesizer>(typeof(string));
        services.AddKeyedSingleton<IMissSynthesizer, BoolMissSynthesizer>(typeof(bool));
        // The resolver is handed the service provider itself so it can look up the keyed
        // synthesizers when asked, instead of having every synthesizer built up front.
        services.AddSingleton<IMissSynthesizerResolver>(sp => new KeyedMissSynthesizerResolver(sp));

        return services;
    }
}

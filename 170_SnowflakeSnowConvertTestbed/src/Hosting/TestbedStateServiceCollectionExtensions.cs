using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testbed.Coordination;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.Generation.InvertibleOperations;
using Snowflake.SnowConvert.Testbed.Init;
using Snowflake.SnowConvert.Testbed.Spec;
using Snowflake.SnowConvert.Testbed.Spec.Validation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Hosting;

/// <summary>
/// DI registration for the testbed's state store and the services built on it.
/// Consumers resolve <see cref="IStateStore"/> from their own
/// <see cref="System.IServiceProvider"/>.
/// </summary>
public static class TestbedStateServiceCollectionExtensions
{
    public static IServiceCollection AddTestbedState(this IServiceCollection services)
    {
        // TryAdd keeps a state store that is already registered, so calling this more than once,
        // or after a custom store, does not replace it.
        services.TryAddSingleton<IStateStore>(sp => new TestbedStateStore(
            logger: sp.GetService<IScaiLogger>()));

        // The inspection readers resolve the shared state store from DI.
        services.AddSingleton<BranchInspector>(sp => new BranchInspector(
            fileSystem: null, store: sp.GetRequiredService<IStateStore>()));
        // Each reader gets the one shared store, so they all see the same state.
        services.AddSingleton<IUnsolvedConstraintLister>(sp => new UnsolvedConstraintLister(
            fileSystem: null, store: sp.GetRequiredService<IStateStore>()));
        services.AddSingleton<IEnrichmentApplier>(sp => new EnrichmentApplier(
            fileSystem: null, store: sp.GetRequiredService<IStateStore>()));
        services.AddSingleton<ITestbedValidator>(sp => new TestbedValidator(
            fileSystem: null, store: sp.GetRequiredService<IStateStore>()));

        return services;
    }

    /// <summary>
    /// Registers the testbed: the state store, the init builders, the
    /// synthesizers, exec dialects, invertible operations, enrichment passes,
    /// the initializer, the compiler, the generator, and the run-date re-pinner.
    ///
    /// Optional milliseconds bound the state file's process-lifetime
    /// first-open lease wait.
    /// </summary>
    public static IServiceCollection AddTestbed(
        this IServiceCollection services, string? lockWaitMilliseconds = null)
    {
        // the process deadline must land before AddTestbedState's first
        // resolution.
        FileLease.StartProcessDeadline(FileLease.ParseWait(lockWaitMilliseconds));
        // Must come after StartProcessDeadline, because the lease wait has to be fixed before the
        // store is first resolved.
        AddTestbedState(services);

        // These registrations provide the services resolved below through GetRequiredService;
        // resolution is deferred, so registration order among them does not matter, but each must
        // be present.
        services.AddTestbedStateBuilders();
        services.AddTestbedMissSynthesizers();
        services.AddTestbedExecDialects();
        services.AddTestbedInvertibleOperations();

        services.AddTestbedEnrichmentPasses();
        services.AddTestbedInitializer();

        // The temporal coordinator is passed as null. Logging is optional, which is why GetService
        // is used instead of GetRequiredService.
        services.AddSingleton<TestbedCompiler>(sp => new TestbedCompiler(
            fileSystem: null,
            coordinator: new ConstraintCoordinator(),
            edgeSources: [new FkEdgeSource(), new SharedConstraintEdgeSource(sp.GetService<IScaiLogger>())],
            store: sp.GetRequiredService<IStateStore>(),
            temporalCoordinator: null,
            logger: sp.GetService<IScaiLogger>(),
            enrichmentPasses: sp.GetRequiredService<ITableEnrichmentPassRegistry>().Passes));

        // Resolves the singleton compiler, so the generator and any direct consumer share one
        // compiler instance.
        services.AddSingleton<TestbedGenerator>(sp => new TestbedGenerator(
            fileSystem: null,
            generator: sp.GetRequiredService<IValueGenerator>(),
            synthesizerResolver: sp.GetRequiredService<IMissSynthesizerResolver>(),
            dialectResolver: sp.GetRequiredService<IExecStatementDialectResolver>(),
            store: sp.GetRequiredService<IStateStore>(),
            logger: sp.GetService<IScaiLogger>(),
            compiler: sp.GetRequiredService<TestbedCompiler>()));

        // Built on the singleton generator, so re-pinning reuses the same generator and store.
        services.AddSingleton<RunDateRepinner>(sp => new RunDateRepinner(
            generator: sp.GetRequiredService<TestbedGenerator>(),
            fileSystem: null,
            store: sp.GetRequiredService<IStateStore>()));

        return services;
    }

    /// <summary>
    /// Registers the testbed's Init-phase orchestration - the initializer over
    /// the artifact reader, builder registry, and state store.
    /// </summary>
    public static IServiceCollection AddTestbedInitializer(this IServiceCollection services)
    {
        // Needs an artifact reader and builder registry to be registered; resolution throws if
        // either one is missing.
        services.AddSingleton<TestbedInitializer>(sp => new TestbedInitializer(
            reader: sp.GetRequiredService<ITestbedArtifactReader>(),
            builders: sp.GetRequiredService<IObjectStateBuilderRegistry>(),
            store: sp.GetRequiredService<IStateStore>()));


        return services;
    }
}

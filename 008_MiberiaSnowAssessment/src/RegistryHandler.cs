/*
 * Runs the registry workflow by executing, in ascending Order, every imported strategy that
 * reports itself applicable.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment;

[Export(typeof(IRegistryHandler))]
public class RegistryHandler : IRegistryHandler
{
    private readonly IMigrationDataService migrationDataService;
    private readonly IEnumerable<IRegistryStrategy> strategies;

    [ImportingConstructor]
    public RegistryHandler(
        IMigrationDataService migrationDataService,
        [ImportMany] IEnumerable<IRegistryStrategy> strategies)
    {
        this.migrationDataService = migrationDataService;
        this.strategies = strategies;
    }

    public void ExecuteRegistryWorkflow()
    {
        // The whole workflow is skipped when the registry is disabled or the project path is null
        // or empty.
        if (migrationDataService.DisableRegistry || string.IsNullOrEmpty(migrationDataService.ProjectPath))
        {
            return;
        }

        // OrderBy is stable, so strategies with equal Order run in their enumeration order.
        foreach (var strategy in strategies.OrderBy(s => s.Order))
        {
            if (strategy.IsApplicable())
            {
                strategy.Execute();
            }
        }
    }
}

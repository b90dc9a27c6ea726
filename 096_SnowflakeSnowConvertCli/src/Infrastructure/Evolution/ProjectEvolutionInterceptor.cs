using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Evolution;

public class ProjectEvolutionInterceptor : ICommandInterceptor
{
    private readonly IProjectService _projectService;
    private readonly IEnumerable<IProjectEvolutionStep> _steps;
    private readonly ILogger<ProjectEvolutionInterceptor> _logger;

    public ProjectEvolutionInterceptor(
        IProjectService projectService,
        IEnumerable<IProjectEvolutionStep> steps,
        ILogger<ProjectEvolutionInterceptor> logger)
    {
        _projectService = projectService;
        _steps = steps;
        _logger = logger;
    }

    public void Intercept(CommandContext context, CommandSettings settings)
    {
        // Commands run outside a project skip evolution entirely.
        var projectRoot = _projectService.FindProjectRoot(null);
        if (projectRoot == null)
            return;

        var evolutionContext = new ProjectEvolutionContext(projectRoot);

        // IsApplicable is evaluated lazily, right before each step's Apply. A step therefore sees
        // the changes made by earlier steps.
        foreach (var step in _steps.OrderBy(s => s.Order).Where(s => s.IsApplicable(evolutionContext)))
        {
            var result = step.Apply(evolutionContext);
            // A failing step is only logged. It does not stop later steps or the command itself.
            if (!result.Ok)
                _logger.LogWarning("Project evolution step {Step} failed: {Error}", step.GetType().Name, result.Error?.Message);
        }
    }
}

/*
 * Runs the AI step after migration by asking the context builder which mode applies. When only
 * skill output is wanted, it just builds the Output_AI folder. When AI transformation is enabled,
 * it hands the builder to CoCoCliApi and blocks until that finishes. Nothing happens when no file
 * was queued for fixing.
 */
using System.Threading.Tasks;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Common.AI;

[Export(typeof(IAiTransformationTask))]
public class AiTransformationTask : IAiTransformationTask
{
    private readonly IAiContextBuilder aiContextBuilder;
    private readonly ILogger logger;
    private readonly string logsPath;

    [ImportingConstructor]
    public AiTransformationTask(
        IAiContextBuilder aiContextBuilder,
        ILogger logger,
        [Import("LogsPath", AllowDefault = true)] string logsPath = null
    )
    {
        this.aiContextBuilder = aiContextBuilder;
        this.logger = logger;
        // logsPath is an optional import and stays null when no LogsPath export exists.
        this.logsPath = logsPath;
    }

    public void TryTransformWithAi()
    {
        var shouldExecuteAiTransformation = aiContextBuilder.ShouldExecuteAiTransformation();
        var shouldOutputSkills = aiContextBuilder.ShouldOutputSkills();

        if (!shouldExecuteAiTransformation && !shouldOutputSkills)
        {
            return;
        }

        if (shouldOutputSkills && !shouldExecuteAiTransformation)
        {
            aiContextBuilder.Build();
            logger?.LogHighlight("AI SKILLS OUTPUT: Generated skills and EWI fix files in Output_AI/Skills");
            return;
        }

        var cortexCliApi = new CoCoCliApi(aiContextBuilder, null, null, null, true, logsPath);
        logger?.LogHighlight($"STEP AI TRANSFORMATION: STARTED");
        // Task.Run moves the async call off the caller's context before blocking on it; a false
        // result is logged as critical, not thrown.
        var result = Task.Run(()=>cortexCliApi.ExecuteAsync()).GetAwaiter().GetResult();
        logger?.LogHighlight($"STEP AI TRANSFORMATION: FINISHED");
        if (!result)
        {
            logger?.LogCritical("AI transformation using cortex failed");
        }
    }
}

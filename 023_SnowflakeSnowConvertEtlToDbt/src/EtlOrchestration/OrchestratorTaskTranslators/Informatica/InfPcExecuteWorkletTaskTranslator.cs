/*
 * Turns an execute-worklet task into a single CALL of the referenced worklet's procedure in schema
 * "public", and copies the issues recorded for that worklet onto this task's assessment entry.
 * CreateTaskSqlStatement builds the procedure name from the folder and worklet names. It then
 * picks the call arguments based on two things: whether the orchestration is being generated as a
 * stored procedure, and whether the workflow has a parameter file.
 * RegisterInitialAssessmentDetails first runs the shared registration, which also records
 * successors, and then looks up the worklet's issues in the registry.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica;

[Export(
    "InfPcToDbtAndSnowflakeScripting",
    typeof(IOrchestratorTaskTranslator)
)]
public class InfPcExecuteWorkletTaskTranslator : InfPcTaskToSfTaskTranslator<InfPcExecuteWorkletTask>
{
    /// <summary>
    /// Holds issues recorded per worklet; only read when registering this task's assessment
    /// details.
    /// </summary>
    private readonly IWorkletIssueRegistry workletIssueRegistry;

    [ImportingConstructor]
    public InfPcExecuteWorkletTaskTranslator(
        IIssueCommentGenerator issueCommentGenerator,
        [Import("InfPcToDbtAndSnowflakeScripting")]
        ISfCreateTaskEmitter sfCreateTaskEmitter,
        ITaskVariableWrapperService variableWrapperService,
        IWorkletIssueRegistry workletIssueRegistry
    ) : base(
        issueCommentGenerator,
        sfCreateTaskEmitter,
        variableWrapperService
    )
    {
        this.workletIssueRegistry = workletIssueRegistry;
    }

    protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(
        InfPcExecuteWorkletTask task,
        IOrchestratorTaskTranslationContext context
    )
    {
        // Folder and worklet are joined before DDL formatting, e.g. folder "F1" and worklet "W"
        // give "F1_W", which is then formatted into the procedure name.
        var executeWorkletName = task.FolderName + "_" + task.ReferencedWorkletName;
        var workletInvokedCall = Sql.DotName(
            Sql.SimpleName("public"),
            Sql.SimpleName(
                InfPcNameUtilities.GetFormattedFullNameForDdl(executeWorkletName)
            )
        );
        // The cast below needs the orchestration context; a null context throws here rather than
        // failing later in the cast.
        System.ArgumentNullException.ThrowIfNull(
            context.OrchestrationContext);
        var infPcContext = (InfPcOrchestrationConversionContext)context.OrchestrationContext;
        var isGeneratingStoredProcedure = infPcContext.IsGeneratingStoredProcedure;
        // The task's scope variable is always the first call argument, whichever branch below is
        // taken.
        var taskScopeVariableName = InfPcNameUtilities.GetScopeVariableName(task.Name, isGeneratingStoredProcedure);
        var workletSProcCallArguments = (Sql.Argument(Sql.HostParameterName(
            Sql.SingleNameExpr(
                taskScopeVariableName)))
        );
        SqlArgument[] parameters;
        // In stored-procedure mode all three arguments are host variables: the scope, the
        // ancestors variable named after the task, and p_paramfile_path.
        if (isGeneratingStoredProcedure)
        {
            var ancestorsVariableName = InfPcNameUtilities.GetAncestorsVariableName(task.Name);
            parameters = [workletSProcCallArguments,
                Sql.Argument(
                    Sql.HostParameterName(
                        Sql.SingleNameExpr(
                            ancestorsVariableName)
                    )
                ),
                Sql.Argument(
                    Sql.HostParameterName(
                        Sql.SingleNameExpr(
                            "p_paramfile_path")
                    )
                )
            ];
        }
        else
        {
            // Outside stored-procedure mode, no ancestors variable exists, so a literal array
            // holding only the orchestrator name is passed, e.g. ARRAY_CONSTRUCT('WF') for
            // orchestrator "WF".
            var ancestorsArray = Sql.FunctionExpr(
                Sql.SingleNameExpr("ARRAY_CONSTRUCT"),
                Sql.ArgumentList(new[] {
                    Sql.Argument(
                        Sql.LiteralExpr(
                            Sql.Literal(
                                infPcContext.OrchestratorName
                            )
                        )
                    )
                })
            );
            var ancestorsArrayArgument = Sql.Argument(ancestorsArray);
            // The paramfile_path argument is added only when the workflow has a parameter file;
            // otherwise the call takes just two arguments.
            if (infPcContext.HasWorkflowParameterFile)
            {
                parameters = [
                    workletSProcCallArguments,
                    ancestorsArrayArgument,
                    Sql.Argument(
                        Sql.HostParameterName(
                            Sql.SingleNameExpr("paramfile_path")
                        )
                    ),
                ];
            }
            else
            {
                parameters = [
                    workletSProcCallArguments,
                    ancestorsArrayArgument
                ];
            }
        }
        return [
            Sf.Stat(
                Sql.Call(
                    Sql.RoutineInvocation(
                        workletInvokedCall,
                        Sql.ArgumentList(
                            parameters
                        )
                    )
                ),
                true
            )
        ];
    }

    protected override void RegisterInitialAssessmentDetails(InfPcExecuteWorkletTask task, IOrchestratorTaskTranslationContext context)
    {
        base.RegisterInitialAssessmentDetails(task, context);

        // Unlike the call name, the key formats the folder and worklet names separately and does
        // not join them.
        var workletKey = new WorkletKey(
            InfPcNameUtilities.GetFormattedFullNameForDdl(task.FolderName),
            InfPcNameUtilities.GetFormattedFullNameForDdl(task.ReferencedWorkletName)
        );
        var workletIssues = this.workletIssueRegistry.GetWorkletIssues(workletKey);
        // Each registry entry becomes one issue under this task's full name; a worklet with no
        // entries adds nothing.
        foreach (var (issueName, issueArgs) in workletIssues)
        {
            context.OrchestratorAssessmentBuilder.RegisterEwi(
                task.FullName,
                issueName,
                issueArgs);
        }
    }
}

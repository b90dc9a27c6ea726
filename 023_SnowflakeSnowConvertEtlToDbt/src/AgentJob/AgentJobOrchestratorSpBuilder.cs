using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.AgentJob;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Snowflake.SnowConvert.EtlToDbt.AgentJob;

/// <summary>
///     Builds the statements that form the body of an Agent Job orchestrator stored procedure.
///
///     Generates:
///     - CALL public."{call_target}"() for each step with a resolvable call target
///     - WHILE loops with IF/RAISE and SYSTEM$WAIT for retry logic
///     - BEGIN/EXCEPTION/END blocks for error handling steps
///     - Execution variables: step_N_done, retry_count_N
///     - Final RETURN with FAILURE:/SUCCESS semantics
/// </summary>
[Export(typeof(AgentJobOrchestratorSpBuilder))]
public class AgentJobOrchestratorSpBuilder
{
  private readonly IIssueCommentGenerator issueCommentGenerator;

  [ImportingConstructor]
  public AgentJobOrchestratorSpBuilder(IIssueCommentGenerator issueCommentGenerator)
  {
    this.issueCommentGenerator = issueCommentGenerator;
  }

  private static SqlEmit Sql => SqlEmit.Instance;
  private static SfEmit Sf => SfEmit.Instance;

  /// <summary>
  ///     Builds the full list of statements for the orchestrator SP body.
  /// </summary>
  public IReadOnlyList<ISqlStatement> BuildBodyStatements(AgentJobDefinition job)
  {
    // Steps are emitted in StepId order, not dictionary order, so the generated body runs them in
    // the job's numeric sequence.
    var orderedSteps = job.Steps.Values
      .OrderBy(s => s.StepId)
      .ToList();

    // A job with no steps still yields a valid body that returns 'NO_STEPS', with no notification
    // call.
    if (orderedSteps.Count == 0)
    {
      return new List<ISqlStatement> { CreateReturnStatement("NO_STEPS") };
    }

    // One GoToStep on-fail action anywhere switches the whole job to the BEGIN/EXCEPTION layout;
    // otherwise every step runs in sequence with no handler.
    var hasErrorHandlers = orderedSteps.Any(s => s.OnFailAction == AgentJobStepAction.GoToStep);
    var notifyOnSuccess = job.NotifyLevelEmail is AgentJobNotifyLevel.OnSuccess or AgentJobNotifyLevel.Always;

    if (hasErrorHandlers)
    {
      return BuildWithExceptionHandling(orderedSteps, job, notifyOnSuccess);
    }

    return BuildSequential(orderedSteps, job, notifyOnSuccess);
  }

  /// <summary>
  ///     Builds the body for jobs without error-handling steps.
  ///     All steps run sequentially.
  /// </summary>
  private List<ISqlStatement> BuildSequential(
    IReadOnlyList<AgentJobStepDefinition> steps,
    AgentJobDefinition job,
    bool notifyOnSuccess)
  {
    var statements = new List<ISqlStatement>();

    foreach (var step in steps)
    {
      statements.AddRange(BuildStepStatements(step));
    }

    if (notifyOnSuccess)
    {
      statements.Add(CreateSuccessNotificationCall(job));
    }

    statements.Add(CreateReturnStatement("SUCCESS"));

    return statements;
  }

  /// <summary>
  ///     Builds the body for jobs with error-handling steps using BEGIN/EXCEPTION/END.
  /// </summary>
  /// <remarks>
  ///     Steps that are targets of GoTo On_fail actions are moved into the EXCEPTION block.
  ///     The remaining steps are placed in the BEGIN block.
  /// </remarks>
  private List<ISqlStatement> BuildWithExceptionHandling(
    IReadOnlyList<AgentJobStepDefinition> steps,
    AgentJobDefinition job,
    bool notifyOnSuccess)
  {
    // Several steps can point at the same handler, so the targets are de-duplicated; a handler
    // step is then emitted once in the EXCEPTION block and never in the main sequence.
    var errorHandlerStepIds = steps
      .Where(s => s.OnFailAction == AgentJobStepAction.GoToStep)
      .Select(s => s.OnFailStepId)
      .Distinct()
      .ToHashSet();

    // Both filters keep the StepId order of the input, so handler steps run in step order too, not
    // in the order they were referenced.
    var sequentialSteps = steps.Where(s => !errorHandlerStepIds.Contains(s.StepId));
    var errorSteps = steps.Where(s => errorHandlerStepIds.Contains(s.StepId));

    var tryStatements = new List<ISqlStatement>();
    foreach (var step in sequentialSteps)
    {
      tryStatements.AddRange(BuildStepStatements(step));
    }

    if (notifyOnSuccess)
    {
      tryStatements.Add(CreateSuccessNotificationCall(job));
    }

    // The success RETURN sits inside the BEGIN block, so the EXCEPTION block is only reached on a
    // failure and always ends in its own FAILURE return.
    tryStatements.Add(CreateReturnStatement("SUCCESS"));

    var exceptionStatements = new List<ISqlStatement>();
    foreach (var step in errorSteps)
    {
      exceptionStatements.AddRange(BuildStepStatements(step));
    }

    // The returned text is 'FAILURE: ' followed by the variable err, so the procedure result says
    // failure whatever the handler steps did.
    exceptionStatements.Add(CreateReturnConcatStatement("FAILURE: ", "err"));

    var exceptionHandler = Sql.ExceptionHandler(
      when: true,
      condition: Sequence.Create<SqlExceptionCondition, SqlComma>(Sf.ExceptionOther()),
      then: true,
      statements: exceptionStatements.ToArray()
    );

    var exceptionSection = Sql.ExceptionHandlerSection(
      declareOrException: DeclareOrExceptionKeyword.Exception,
      exceptionActionHandler: null,
      @for: false,
      exceptionHandlers: new[] { exceptionHandler }
    );

    var bodyStat = Sf.Stat(Sf.CompoundStat(null, tryStatements.ToArray(), exceptionSection));

    return new List<ISqlStatement> { bodyStat };
  }

  /// <summary>
  ///     Builds statements for a single step, handling retry logic if configured.
  /// </summary>
  private IEnumerable<ISqlStatement> BuildStepStatements(AgentJobStepDefinition step)
  {
    var callTarget = AgentJobOrchestrationGenerator.ResolveStepCallTarget(step);

    // Retry wrapping needs a call target; a step with retries but no resolvable target still
    // becomes a placeholder.
    if (step.RetryAttempts > 0 && callTarget != null)
    {
      return BuildRetryStatements(step, callTarget);
    }

    if (callTarget != null)
    {
      return new[] { CreateCallStatement(callTarget) };
    }

    // Steps whose subsystem has no call target become a commented SELECT 1, so the body stays
    // valid SQL and the step is still visible.
    return new[] { CreateUnsupportedSubsystemComment(step) };
  }

  /// <summary>
  ///     Generates the retry loop pattern:
  ///     LET retry_count_N := 0;
  ///     LET step_N_done := FALSE;
  ///     WHILE (retry_count_N &lt;= max_retries AND NOT step_N_done) DO
  ///       BEGIN
  ///         CALL public."model_name"();
  ///         step_N_done := TRUE;
  ///       EXCEPTION
  ///         WHEN OTHER THEN
  ///           retry_count_N := retry_count_N + 1;
  ///           IF (retry_count_N &gt; max_retries) THEN RAISE; END IF;
  ///           SYSTEM$WAIT(retry_interval * 60, 'SECONDS');
  ///       END;
  ///     END WHILE;
  /// </summary>
  private static IEnumerable<ISqlStatement> BuildRetryStatements(
    AgentJobStepDefinition step,
    string callTarget)
  {
    // Variable names carry the StepId, so each retried step gets its own counter and flag even
    // when several share one procedure body.
    var retryVarName = $"retry_count_{step.StepId}";
    var doneVarName = $"step_{step.StepId}_done";

    var letRetryCount = CreateLetIntStatement(retryVarName, 0);
    var letDoneFlag = CreateLetBooleanStatement(doneVarName, false);

    var callStat = CreateCallStatement(callTarget);

    var setDoneFlag = CreateAssignmentStatement(
      doneVarName,
      Sql.LiteralExpr("TRUE"));

    var incrementRetry = CreateAssignmentStatement(
      retryVarName,
      Sql.Plus(
        Sql.HostParameterName(Sql.SingleNameExpr(Sql.Ident(retryVarName))),
        Sql.LiteralExpr(1)));

    // Once the retries are exhausted, re-raise the error
    var reRaiseError = Sql.StatementWithTermination(Sql.Raise());

    // The loop allows RetryAttempts + 1 calls in total: with RetryAttempts = 3 the counter reaches
    // 4 on the fourth failure, 4 > 3 is true, and the error is re-raised out of the loop.
    var throwOnExceeded = Sql.StatementWithTermination(Sql.IfStatement(
      Sql.Gt(Sql.HostParameterName(Sql.SingleNameExpr(Sql.Ident(retryVarName))), Sql.LiteralExpr(step.RetryAttempts)),
      new ISqlStatement[] { reRaiseError }));

    // The increment must come before the check; reversed, one extra failed call would be swallowed
    // before the error is raised.
    var retryHandlerStatements = new List<ISqlStatement>
    {
      incrementRetry,
      throwOnExceeded,
    };

    // A zero or negative interval adds no wait, so retries follow one another at once.
    if (step.RetryInterval > 0)
    {
      var waitStat = Sql.FunctionExpr(
        Sql.SingleNameExpr(Sql.Ident("SYSTEM$WAIT")),
        Sql.ArgumentList(
          Sql.Argument(Sql.LiteralExpr(step.RetryInterval * 60)),
          Sql.Argument(Sql.LiteralExpr("SECONDS"))
        )
      );
      retryHandlerStatements.Add(Sql.StatementWithTermination(waitStat));
    }

    var exceptionHandler = Sql.ExceptionHandler(
      when: true,
      condition: Sequence.Create<SqlExceptionCondition, SqlComma>(Sf.ExceptionOther()),
      then: true,
      statements: retryHandlerStatements.ToArray()
    );

    var exceptionSection = Sql.ExceptionHandlerSection(
      declareOrException: DeclareOrExceptionKeyword.Exception,
      exceptionActionHandler: null,
      @for: false,
      exceptionHandlers: new[] { exceptionHandler }
    );

    var loopBody = Sf.Stat(
      Sf.CompoundStat(
        null,
        new[] { callStat, setDoneFlag },
        exceptionSection
      )
    );

    // The done flag ends the loop after the first successful call; the counter bound ends it if
    // the re-raise is not reached.
    var condition = Sql.ParenthesizedBooleanValueExpression(
      Sql.And(
        Sql.LtEq(
          Sql.HostParameterName(Sql.SingleNameExpr(Sql.Ident(retryVarName))),
          Sql.LiteralExpr(step.RetryAttempts)),
        Sql.Not(
          Sql.HostParameterName(Sql.SingleNameExpr(Sql.Ident(doneVarName))))
      )
    );

    var whileLoop = Sql.While(
      condition,
      Sql.LoopBody(new ISqlStatement[] { loopBody })
    );

    return new ISqlStatement[]
    {
      letRetryCount,
      letDoneFlag,
      Sql.StatementWithTermination(whileLoop)
    };
  }

  /// <summary>
  ///     Creates a CALL statement for a dbt model or stored procedure.
  /// </summary>
  private static ISqlStatement CreateCallStatement(string procedureName)
  {
    // Every call target is qualified with the public schema; the target name is used as one
    // identifier.
    var qualifiedName = Sql.DotName(
      Sql.SimpleName(Sql.Ident("public")),
      Sql.SimpleName(Sql.Ident(procedureName)));

    var routineInvocation = Sql.RoutineInvocation(
      qualifiedName,
      Sql.ArgumentList());

    var callStat = Sql.Call(routineInvocation);

    return Sql.StatementWithTermination(callStat);
  }

  /// <summary>
  ///     Creates a RETURN 'value' statement.
  /// </summary>
  private static ISqlStatement CreateReturnStatement(string value)
  {
    return Sql.StatementWithTermination(Sql.ReturnStatement(Sql.LiteralExpr(value)));
  }

  /// <summary>
  ///     Creates a RETURN 'prefix' || variableName statement using string concatenation.
  /// </summary>
  private static ISqlStatement CreateReturnConcatStatement(string prefix, string variableName)
  {
    var concatExpr = Sql.Concatenation(
      Sql.LiteralExpr(prefix),
      Sql.HostParameterName(Sql.SingleNameExpr(Sql.Ident(variableName)))
    );

    return Sql.StatementWithTermination(Sql.ReturnStatement(concatExpr));
  }

  /// <summary>
  ///     Creates a LET var_name := initialValue statement (INT type).
  /// </summary>
  private static ISqlStatement CreateLetIntStatement(string name, int initialValue)
  {
    var declaration = Sql.LocalVariableDeclare(
      Sql.NameList(new SqlName[] { Sql.SimpleName(Sql.Ident(name)) }),
      Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.INT, default))),
      Sql.LocalVariableAssignExpression(
        Sql.AssignEqual(Sql.AssignOperator(AssignOperators.ColonAssign, default)),
        Sql.LiteralExpr(initialValue)
      )
    );

    return Sql.StatementWithTermination(Sf.InlineDeclaration(declaration));
  }

  /// <summary>
  ///     Creates a LET var_name := TRUE/FALSE statement (BOOLEAN type).
  /// </summary>
  private static ISqlStatement CreateLetBooleanStatement(string name, bool initialValue)
  {
    var declaration = Sql.LocalVariableDeclare(
      Sql.NameList(new SqlName[] { Sql.SimpleName(Sql.Ident(name)) }),
      Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.BOOLEAN, default))),
      Sql.LocalVariableAssignExpression(
        Sql.AssignEqual(Sql.AssignOperator(AssignOperators.ColonAssign, default)),
        Sql.LiteralExpr(initialValue ? "TRUE" : "FALSE")
      )
    );

    return Sql.StatementWithTermination(Sf.InlineDeclaration(declaration));
  }

  /// <summary>
  ///     Creates variable := expression.
  /// </summary>
  private static ISqlStatement CreateAssignmentStatement(string variableName, SqlExpr value)
  {
    var assignStat = Sf.AssignStat(
      Sql.SimpleName(Sql.Ident(variableName)),
      value
    );

    return Sql.StatementWithTermination(assignStat);
  }

  /// <summary>
  ///     Creates a commented SELECT statement indicating an unsupported subsystem step.
  /// </summary>
  private ISqlStatement CreateUnsupportedSubsystemComment(AgentJobStepDefinition step)
  {
    var selectStat = Sql.Select(Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(Sql.LiteralExpr(1)), null));

    var sfStat = issueCommentGenerator.AddIssueCommentToSqlNode(
      Sf.Stat(selectStat),
      (IssueName.UnsupportedJobStepSubsytem, new object[] { step.StepName, step.Subsystem }));

    // A null, empty or whitespace-only command adds no extra comment lines beyond the issue
    // comment.
    if (!string.IsNullOrWhiteSpace(step.Command))
    {
      // Splitting on '\n' and trimming a trailing '\r' from each line handles both LF and CRLF
      // commands, with each line becoming its own comment.
      var commandLines = step.Command.Split('\n');
      sfStat = sfStat.ApplyToComments(c =>
      {
        c.Add(Sql.LineComment("-- Original command (" + step.Subsystem + "):"));

        foreach (var line in commandLines)
        {
          c.Add(Sql.LineComment("--   " + line.TrimEnd('\r')));
        }
      });
    }

    return sfStat;
  }

  /// <summary>
  ///     Creates a notification call for job completion:
  ///     CALL SYSTEM$SEND_SNOWFLAKE_NOTIFICATION(
  ///       SNOWFLAKE.NOTIFICATION.TEXT_PLAIN('Agent Job ''{job_name}'' completed successfully'),
  ///       SNOWFLAKE.NOTIFICATION.EMAIL_INTEGRATION_CONFIG(
  ///         'etl_notification_integration',
  ///         'Agent Job ''{job_name}'' completed successfully',
  ///         ARRAY_CONSTRUCT('{operator}')
  ///       )
  ///     );
  /// </summary>
  private static ISqlStatement CreateSuccessNotificationCall(AgentJobDefinition job)
  {
    // With no operator name, a literal placeholder goes into the recipient array so the generated
    // call still has a recipient argument.
    var operatorEmailAddress = !string.IsNullOrWhiteSpace(job.NotifyEmailOperatorName)
      ? job.NotifyEmailOperatorName
      : "<OPERATOR_EMAIL_ADDRESS>";

    // Single quotes in the job name are doubled so the name stays inside the SQL string literal;
    // O'Brien becomes O''Brien.
    var escapedJobName = job.JobName.Replace("'", "''");
    var notificationMessage = $"Agent Job '{escapedJobName}' completed successfully";

    // The recipient array holds one entry, the operator name or placeholder, as given.
    var buildArr = Sql.FunctionExpr(
      Sql.SingleNameExpr(Sql.Ident("ARRAY_CONSTRUCT")),
      Sql.ArgumentList(Sql.Argument(Sql.LiteralExpr(operatorEmailAddress)))
    );

    var pipeToCall = Sql.RoutineInvocation(
      Sql.SimpleName(Sql.Ident("SYSTEM$SEND_SNOWFLAKE_NOTIFICATION")),
      Sql.ArgumentList(
        Sql.Argument(Sql.FunctionExpr(
          Sql.SingleNameExpr(Sql.Ident("SNOWFLAKE.NOTIFICATION.TEXT_PLAIN")),
          Sql.ArgumentList(Sql.Argument(Sql.LiteralExpr(notificationMessage)))
        )),
        Sql.Argument(Sql.FunctionExpr(
          Sql.SingleNameExpr(Sql.Ident("SNOWFLAKE.NOTIFICATION.EMAIL_INTEGRATION_CONFIG")),
          Sql.ArgumentList(
            Sql.Argument(Sql.LiteralExpr("etl_notification_integration")),
            Sql.Argument(Sql.LiteralExpr(notificationMessage)),
            Sql.Argument(buildArr)
          )
        ))
      )
    );

    var callStat = Sql.Call(pipeToCall);

    return Sql.StatementWithTermination(callStat);
  }
}

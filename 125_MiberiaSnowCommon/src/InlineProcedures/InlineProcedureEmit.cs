/*
 * Rewrites a Snowflake CREATE PROCEDURE into its inline form in three independent steps. It adds
 * an inline start option, removes any EXECUTE AS characteristic, and marks the first top-level
 * compound block of a double-dollar body as atomic. Each step returns its input unchanged when
 * that shape does not apply. The three results are then combined into one copy of the procedure,
 * with the same tracker token source passed to every copy.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

using static Miberia.AnsiSql.AST.SqlEmit;
using static Miberia.SnowFlake.Sql.Ast.SfEmit;


namespace Miberia.Snow.Common.InlineProcedures;


public static class InlineProcedureEmit
{
  private static SfEmit Sf => SfEmit.Instance;
  private static SqlEmit Sql => SqlEmit.Instance;


  public static SfCreateProcedure MakeInline(SfCreateProcedure procedure, ICopyTrackerTokenSource trackerTokenSource)
  {
    SqlProcedureStart start = AddInlineOption(procedure.ProcedureStart);
    Sequence<ISqlRoutineCharacteristic> characteristics = DropExecuteAsClause(procedure.RoutineCharacteristics);
    SqlRoutineBody routineBody = MakeOuterBlockAtomic(procedure.RoutineBody, trackerTokenSource);

    return procedure.Copy(
      procedureStart: start,
      routineCharacteristics: characteristics,
      routineBody: routineBody,
      trackerTokenSource: trackerTokenSource);
  }

  private static SqlProcedureStart AddInlineOption(SqlProcedureStart start)
  {
    // Only CREATE starts carry start options; any other start passes through as is.
    if (start is not SqlCreateProcedureStart createStart)
    {
      return start;
    }

    // Skipping when an inline option is already present keeps a second MakeInline call from adding
    // a duplicate option.
    if (createStart.StartOptions.Any(static option => option is SfInlineOption))
    {
      return start;
    }

    var startOptions = createStart.StartOptions.ToList();
    startOptions.Add(Sf.InlineOption());

    return Sql.CreateProcedureStart(Sequence.Create(startOptions));
  }

  private static Sequence<ISqlRoutineCharacteristic> DropExecuteAsClause(Sequence<ISqlRoutineCharacteristic> characteristics)
    => Sequence.Create(characteristics.Where(static characteristic => characteristic is not SfExecuteAsClause).ToList());

  private static SqlRoutineBody MakeOuterBlockAtomic(SqlRoutineBody routineBody, ICopyTrackerTokenSource trackerTokenSource)
  {
    // Any body other than a Snowflake double-dollar body is returned unchanged.
    if (routineBody is not SfRoutineBody sfRoutineBody
        || sfRoutineBody.RoutineBody.Value is not SfDoubleDollarSignBody body)
    {
      return routineBody;
    }

    var statements = body.Stats.ToList();
    // Only the first matching statement is made atomic; later compound blocks stay as they are.
    int blockIndex = statements.FindIndex(IsOuterCompound);

    if (blockIndex < 0)
    {
      return routineBody;
    }

    statements[blockIndex] = MakeStatementAtomic(statements[blockIndex], trackerTokenSource);

    SfDoubleDollarSignBody newBody = body.Copy(Sequence.Create(statements), trackerTokenSource);

    return sfRoutineBody.Copy(newBody, trackerTokenSource);
  }

  /// <summary>
  /// A compound block may appear either bare or wrapped in a statement node, and both forms match.
  /// </summary>
  private static bool IsOuterCompound(ISqlStatement statement)
    => statement is SfCompoundStat || (statement is SfStat stat && stat.Stat is SfCompoundStat);

  private static ISqlStatement MakeStatementAtomic(ISqlStatement statement, ICopyTrackerTokenSource trackerTokenSource)
  {
    if (statement is SfCompoundStat compoundStatement)
    {
      return compoundStatement.Copy(atomic: true, trackerTokenSource: trackerTokenSource);
    }

    if (statement is SfStat { Stat: SfCompoundStat innerBlock } sfStat)
    {
      SfCompoundStat atomicBlock = innerBlock.Copy(atomic: true, trackerTokenSource: trackerTokenSource);
      // The rebuilt wrapper keeps whether the original statement ended with a semicolon.
      return Sf.Stat(atomicBlock, semicolon: sfStat.Semicolon.HasValue);
    }

    return statement;
  }
}

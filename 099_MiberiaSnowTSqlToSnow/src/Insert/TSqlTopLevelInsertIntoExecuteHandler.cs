using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Insert;

/// <summary>
/// Handles top-level INSERT INTO ... EXECUTE statements in TSQL.
/// When converting to Snowflake with BatchToAnonymousBlock=true, outside of a procedural block,
/// the statement is converted into:
/// 1. CALL procedure() - to execute the procedure and materialize its result set
/// 2. INSERT INTO target SELECT * FROM TABLE(RESULT_SCAN(LAST_QUERY_ID()))
///
/// Example TSQL input:
///   INSERT INTO @Target EXEC dbo.usp_GetRows @code
///
/// Example Snowflake output:
///   CALL dbo.usp_GetRows(:CODE);
///   INSERT INTO T_TARGET SELECT * FROM TABLE(RESULT_SCAN(LAST_QUERY_ID()));
/// </summary>
[Export(typeof(ITSqlsStatHandler))]
public class TSqlTopLevelInsertIntoExecuteHandler : TSqlsStatHandler
{
    private readonly ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider;

    [ImportingConstructor]
    public TSqlTopLevelInsertIntoExecuteHandler(ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider)
    {
        this.procedureVariableTransformationProvider = procedureVariableTransformationProvider;
    }

    public override PriorityLevel SCPriority => PriorityLevel.HIGHEST;

    /// <summary>
    /// Only applies when batches become anonymous blocks and the statement is not already inside a
    /// procedural block; dynamic SQL inserts are left to their own handler.
    /// </summary>
    public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
    {
        if (!context.BatchToAnonymousBlock || context.IsEmbeddedInProceduralBlock
            || TSqlDynamicSqlInsertExecuteHandler.CanHandle(node, context))
        {
            return false;
        }
        // Matches only INSERT INTO whose body is an EXECUTE of a procedure, not a VALUES or SELECT
        // source.
        if (node.Statement is SqlInsertStatement insertStatement
            && insertStatement.Body is TSqlInsertBodyStatement bodyStat
            && bodyStat.IntoBody is TSqlInsertIntoBodyStatement intoBody
            && intoBody.InsertBody.Value is TSqlInsertIntoExecute)
        {
            return true;
        }
        return false;
    }

    protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext context)
    {
        if (node.Statement is not SqlInsertStatement insertStatement)
        {
            // Returning null leaves the statement unreplaced when it is not an INSERT.
            return null;
        }

        if (!TSqlInsertIntoExecuteStatReplacer.TryExtractInsertExecute(
            insertStatement,
            out var bodyStat,
            out var intoBody,
            out var insertIntoExecute))
        {
            // Extraction can still fail on shapes IsApplicable accepted, in which case nothing is
            // replaced.
            return null;
        }

        var newStat = TSqlInsertIntoExecuteStatReplacer.GetTransformedCallOrExec(insertIntoExecute, context, procedureVariableTransformationProvider);
        var queryInsert = TSqlInsertIntoExecuteStatReplacer.BuildInsertWithResultScan(
                insertStatement,
                bodyStat,
                intoBody,
                context
            );

        // The CALL must run immediately before the INSERT, because RESULT_SCAN(LAST_QUERY_ID())
        // reads the result of the previous query; anything placed between them would change what
        // is inserted.
        return
        [
            TSqls.Stat(newStat, TSqls.StatementTermination(StatementTerminationEnum.Semicolon)),
            TSqls.Stat(queryInsert, TSqls.StatementTermination(StatementTerminationEnum.Semicolon)),
        ];
    }
}

using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// MEF export for the translator host; applies to OleDbCommandTransformation elements.
/// </summary>
[Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class OleDbCommandToSnowflakeTranslator : SsisBaseSnowflakeElementTranslator
{
    public override string TypeNameToApplyTo => typeof(OleDbCommandTransformation).FullName!;

    /// <summary>
    /// Builds the Snowflake stored-procedure invocation for rows flowing by. The procedure
    /// is invoked with no parameters (<c>CALL ProcName()</c>) when the transformation has
    /// no named input columns; otherwise each input column is bound to a local variable
    /// per row → <c>CALL ProcName(:arg_0, :arg_1)</c>. No DML — purely procedural.
    /// The block built by <see cref="OleDbExecuteCallBuilder"/> is emitted as a standalone
    /// EXECUTE IMMEDIATE statement.
    /// </summary>
    public override SnowflakeTranslationResult Translate(Transformation transformation, ISsisSnowflakeScriptContext context)
    {
        // Only Execute-type commands with a procedure name are translated; anything else is a
        // stub.
        if (transformation is not OleDbCommandTransformation oleDb
            || oleDb.CommandType != OleDbCommandType.Execute
            || string.IsNullOrWhiteSpace(oleDb.ProcedureName))
            return UnsupportedStub(transformation, context);

        var upstreamCteName = context.GetUpstreamCteName(transformation);
        if (string.IsNullOrEmpty(upstreamCteName))
            return UnsupportedStub(transformation, context);

        // Pass-through CTE preserves the upstream stream for downstream stitching.
        var cteName = context.GenerateCteName(transformation);
        // Falls back to SELECT * when the step declares no input columns.
        IEnumerable<SqlExpr> source = transformation.InputColumns.Count > 0
            ? CreateColumnExpressions(transformation.InputColumns)
            : [Sql.SingleNameExpr("*")];

        var selectQuery = CreateSimpleSelect(source, CreateCteReference(upstreamCteName));
        var cte = CreateCte(cteName, selectQuery);

        // The cursor reads from this pass-through CTE's name, so the CTE must be materialised
        // where the call block runs.
        var callBlock = BuildCallBlock(oleDb, cteName);

        // The block is passed as a string literal to EXECUTE IMMEDIATE, so the procedure and
        // column names are spliced in verbatim.
        var callStatement = Sql.StatementWithTermination(
            Sql.Execute(
                Sql.ExecuteImmediate(),
                Sql.ExecuteBodyExpr(Sql.LiteralExpr(Sql.Literal(callBlock)), null)),
            true);

        // Positional arguments: the CTE, its name as output reference, and the call as an extra
        // statement.
        return new SnowflakeTranslationResult(
            cte,
            null,
            false,
            null,
            null,
            cteName,
            null,
            new ISqlStatement[] { callStatement },
            true,
            null);
    }

    private static string BuildCallBlock(OleDbCommandTransformation oleDb, string tableName)
    {
        // Blank column names are dropped, so an all-blank input list yields the parameterless
        // CALL.
        var columnNames = oleDb.InputColumns
            .Select(column => column.Name)
            .Where(name => !string.IsNullOrWhiteSpace(name))
            .ToList();

        return OleDbExecuteCallBuilder.Build(oleDb.ProcedureName ?? string.Empty, columnNames, tableName);
    }
}

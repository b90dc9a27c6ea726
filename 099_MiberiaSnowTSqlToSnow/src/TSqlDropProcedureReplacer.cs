/*
 * Turns a top-level T-SQL DROP PROCEDURE, which can name several procedures, into one
 * semicolon-terminated Snowflake DROP PROCEDURE for each name. For every name it asks the
 * signature resolver for the parameter types, and it asks the routine name provider for the target
 * name. Statements inside procedural blocks are left to other handling.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

[Export(typeof(ITSqlsStatHandler))]
public class TSqlDropProcedureReplacer : TSqlsStatHandler
{
    private readonly ITSqlDropSignatureResolver DropSignatureResolver;

    [ImportingConstructor]
    public TSqlDropProcedureReplacer(ITSqlDropSignatureResolver dropSignatureResolver)
    {
        DropSignatureResolver = dropSignatureResolver;
    }

    /// <summary>
    /// Drops embedded in a procedural block are not taken by this handler.
    /// </summary>
    public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        => !context.IsEmbeddedInProceduralBlock
           && node.Statement is SqlDropProcedure;

    public override bool ReplaceNode(TSqlsStat node, TSqlToSnowContext ctx, out ITSqlsStatement[] result)
    {
        // The result is set first, so a false return always comes with an empty array.
        result = System.Array.Empty<ITSqlsStatement>();
        if (node.Statement is not SqlDropProcedure dropProcedure)
            return false;

        var statements = new System.Collections.Generic.List<ITSqlsStatement>();
        foreach (SqlName procedureName in dropProcedure.ProcedureNames)
        {
            // The resolved parameter types become the argument list of the Snowflake drop.
            var argumentsOptional = DropSignatureResolver.GetProcedureParametersType(procedureName, ctx);
            SqlName nameVal = TSqlNameProvider.ForRoutineName(ctx, procedureName).GetNewName(procedureName, false);
            SqlDropProcedureStart procedureBase = Sql.DropProcedureStart();
            SqlIfNotExists ifExists = Sql.IfNotExists(false);

            // Each output statement names exactly one procedure, so DROP PROCEDURE a, b gives two
            // statements, in source order.
            statements.Add(TSqls.Stat(Sf.DropProcedure(
                procedureBase,
                ifExists,
                Sequence.Create<SqlName, SqlComma>(new System.Collections.Generic.List<SqlName> { nameVal }, null, false),
                argumentsOptional),
                TSqls.StatementTermination(StatementTerminationEnum.Semicolon)));
        }

        result = statements.ToArray();
        return true;
    }
}

/*
 * Emits CREATE PROCEDURE statements in three forms: one built with a task translation context, a
 * main procedure that can add an inherited-variables parameter, and a reusable package procedure.
 * The reusable form is built from several body statements with explicit parameters and an optional
 * returns clause.
 */
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

public interface ISfCreateProcedureEmitter
{
    ISqlStatement EmitCreateProcedureStatement(
        string procedureName,
        ISqlStatement bodyStatement,
        IOrchestratorTaskTranslationContext context);

    ISqlStatement EmitMainProcedureStatement(
        string procedureName,
        ISqlStatement bodyStatement,
        bool includeInheritedVarsParameter = false);

    ISqlStatement EmitReusablePackageProcedureStatement(
        string procedureName,
        IReadOnlyList<ISqlStatement> bodyStatements,
        IReadOnlyList<SqlParameterDeclaration> parameters,
        SqlReturnsClause? returnsClause = null);
}

/*
 * Builds the Snowflake SQL statements that set up, read back and write back SSIS package variables
 * in the dbt orchestration, using a control table whose rows are keyed by a run-prefixed scope.
 * GetVariablesSetup picks one of two statement sequences. When generating a stored procedure, it
 * rewrites the scope's rows in the control table, stages run values, applies the parent handoff
 * and inherited variables, and then declares one local per variable. Otherwise it binds config and
 * scope names, clears the scope and initializes variables from config. The let, reassignment and
 * update builders all skip SSIS system variables, so the local names they emit line up with the
 * rows that were inserted.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using static Miberia.AnsiSql.AST.SqlEmit;
using static Miberia.SnowFlake.Sql.Ast.SfEmit;
using static Snowflake.SnowConvert.EtlToDbt.Variables.VariableCodeGenerationHelper;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Variables;

/// <summary>
/// Variables converter for SSIS -> DBT orchestration conversions.
/// </summary>
[Export("SsisToDbt", typeof(IEtlOrchestratorVariablesConverter<SsisOrchestrationConversionContext>))]
public class SsisEtlOrchestratorVariablesConverter : IEtlOrchestratorVariablesConverter<SsisOrchestrationConversionContext>
{
    /// <summary>
    /// Shorthand accessors for the shared ANSI SQL and Snowflake node emitters that every builder
    /// below uses.
    /// </summary>
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    public IEnumerable<ISqlStatement> GetVariablesSetup(SsisOrchestrationConversionContext context)
    {
        var variableDefinitions = context.AllDefinitions;

        // With no definitions, only run-value staging is emitted, with the scope cleared first. If
        // no run values were read either, the result is empty.
        if (variableDefinitions.Count == 0)
        {
            return CreateRunValueStatements(context, clearScope: true);
        }

        // The first definition's scope is taken as the scope of the whole file, and the other
        // definitions are not checked against it.
        var currentFileScopeName = variableDefinitions.First().Scope;

        // In the procedure path the let statements are added last, after the upsert, staging,
        // handoff and inheritance calls, so the locals are read from the control table only after
        // those calls have run.
        if (context.IsGeneratingStoredProcedure)
        {
            var statements = new List<ISqlStatement>
            {
                CreateSetRunContextCall()
            };

            // OrchestratorName is passed as scopeNameForFile, so it is used only for definitions
            // whose own Scope is blank.
            statements.AddRange(GetVariablesTableUpsertStatements(variableDefinitions, context.OrchestratorName));
            statements.AddRange(CreateRunValueStatements(context, clearScope: false));
            // The scope is passed here as a string literal. The non-procedure path passes it as
            // the host parameter bound by its scope let statement.
            statements.Add(CreateApplyParentVariableHandoffCall(Sql.LiteralExpr(Sql.Literal(currentFileScopeName))));
            statements.Add(CreateApplyInheritedVariablesCall(currentFileScopeName));
            // OrchestratorName, not the scope taken from the definitions, is the
            // currentFileScopeName handed to the control-table lookup.
            statements.AddRange(GetVariablesLetStatements(variableDefinitions, context.OrchestratorName));

            return statements;
        }

        // Non-procedure path: bind the package config and the scope, clear that scope, then
        // initialize variables from the package config, in that order.
        var setupStatements = new List<ISqlStatement>
        {
            CreateConfigLetStatement("package", "config"),
            CreateScopeLetStatement(currentFileScopeName, "scope"),
            CreateClearVariablesCall("scope"),
            CreateInitVariablesFromConfigCall("config", "scope"),
        };

        // Project variables need a second config. Its binding is inserted at index 1 and its
        // initialization is appended, giving [config, project_config, scope, clear, init(config),
        // init(project_config)], so project values are applied after package values.
        var hasProjectVariables = context.AllDefinitions.Any(definition => definition.Namespace == "Project");
        if (hasProjectVariables)
        {
            setupStatements.Insert(1, CreateConfigLetStatement("project", "project_config"));
            setupStatements.Add(CreateInitVariablesFromConfigCall("project_config", "scope"));
        }

        // The handoff follows initialization. Run-value staging passes clearScope false because
        // the ClearVariables call above has already cleared the scope.
        setupStatements.Add(CreateApplyParentVariableHandoffCall(Sql.HostParameterName(Sql.SingleNameExpr("scope"))));

        setupStatements.AddRange(CreateRunValueStatements(context, clearScope: false));

        return setupStatements;
    }

    /// <summary>
    /// Each non-system variable becomes an inline declaration named by its ConstantReference and
    /// typed through SsisToSnowflakeTypeMapper. Its initial value comes from the control-table
    /// lookup built by CallToRetrieveVariableFromControlTable.
    /// </summary>
    public IEnumerable<ISqlStatement> GetVariablesLetStatements(IEnumerable<EtlVariableDefinition> variableDefinitions, string currentFileScopeName)
    {
        return variableDefinitions
            .Where(v => !SsisSystemVariableMapper.IsSystemVariable(v))
            .Select(variable =>
            {
                var fromControlTableCall = CallToRetrieveVariableFromControlTable(variable, SsisToSnowflakeTypeMapper.Instance, currentFileScopeName, true);
                var variableAssignment = Sql.LocalVariableAssignExpression(
                    Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                    fromControlTableCall);
                var dataTypeAttribute = Sql.DataTypeAttribute(SsisToSnowflakeTypeMapper.Instance.GetSqlDataTypeFromSfType(variable.DataType));
                var declaration = Sf.InlineDeclaration(
                    Sql.LocalVariableDeclare(
                        Sql.NameList(new[] { Sql.SimpleName(variable.ConstantReference) }),
                        dataTypeAttribute,
                        variableAssignment));

                return Sql.StatementWithTermination(declaration, true);
            });
    }

    /// <summary>
    /// Builds the same lookup as GetVariablesLetStatements but emits it without a data type
    /// attribute. The names and filtering must match the let statements for these statements to
    /// target the same locals.
    /// </summary>
    public IEnumerable<ISqlStatement> GetVariablesReassignmentStatements(IEnumerable<EtlVariableDefinition> variableDefinitions, string currentFileScopeName)
    {
        return variableDefinitions
            .Where(v => !SsisSystemVariableMapper.IsSystemVariable(v))
            .Select(variable =>
            {
                var fromControlTableCall = CallToRetrieveVariableFromControlTable(variable, SsisToSnowflakeTypeMapper.Instance, currentFileScopeName, true);
                var variableAssignment = Sql.LocalVariableAssignExpression(
                    Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                    fromControlTableCall);
                var reassignment = Sql.LocalVariableDeclare(
                    Sql.NameList(new[] { Sql.SimpleName(variable.ConstantReference) }),
                    null,
                    variableAssignment);

                return Sql.StatementWithTermination(reassignment, true);
            });
    }

    /// <summary>
    /// Emits an update call for every writable, non-system variable.
    /// </summary>
    public IEnumerable<ISqlStatement> GetVariablesUpdateStatements(IEnumerable<EtlVariableDefinition> variableDefinitions)
    {
        // Each update call uses the variable's own Scope, not a file-level scope.
        return variableDefinitions
            .Where(v => !v.IsReadOnly)
            .Where(v => !SsisSystemVariableMapper.IsSystemVariable(v))
            .Select<EtlVariableDefinition, ISqlStatement>(variable => CreateUpdateControlVariableCall(variable.ConstantReference, variable.Scope));
    }

    /// <summary>
    /// Delete-then-insert on the control table. The delete uses the first variable's scope, so
    /// callers must pass a non-empty list; GetVariablesSetup guarantees this through its Count
    /// check. The delete is emitted even when every variable is a system variable.
    /// </summary>
    private IEnumerable<ISqlStatement> GetVariablesTableUpsertStatements(IReadOnlyList<EtlVariableDefinition> variables, string scopeNameForFile)
    {
        var statements = new List<ISqlStatement>();

        var deleteStatement = CreateDeleteByScope(variables.First().Scope);
        statements.Add(deleteStatement);

        var variablesToInsert = variables
            .Where(v => !SsisSystemVariableMapper.IsSystemVariable(v))
            .ToList();

        // When nothing is left after filtering, no insert is emitted, which avoids building a
        // UNION ALL with no branches.
        if (variablesToInsert.Count > 0)
        {
            var insertStatement = CreateBulkInsertStatement(variablesToInsert, scopeNameForFile);
            statements.Add(insertStatement);
        }

        return statements;
    }

    /// <summary>
    /// Emits a call that passes the scope literal plus p_inherited_vars as a host parameter, so the
    /// surrounding generated code has to supply that name.
    /// </summary>
    private ISqlStatement CreateApplyInheritedVariablesCall(string scope)
    {
        const string procName = "public.ApplyInheritedVariables";

        return Sql.StatementWithTermination(
            Sql.Call(
                Sql.RoutineInvocation(Sql.SimpleName(procName),
                    Sql.ArgumentList(
                        Sql.Argument(Sql.LiteralExpr(Sql.Literal(scope))),
                        Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr("p_inherited_vars")))))),
            true);
    }

    /// <summary>
    /// Builds the call to <c>public.ApplyParentVariableHandoff</c> with the given scope argument.
    /// </summary>
    private ISqlStatement CreateApplyParentVariableHandoffCall(SqlExpr scopeArgument)
    {
        const string procName = "public.ApplyParentVariableHandoff";

        return Sql.StatementWithTermination(
            Sql.Call(
                Sql.RoutineInvocation(Sql.SimpleName(procName),
                    Sql.ArgumentList(
                        Sql.Argument(scopeArgument)))),
            true);
    }

    /// <summary>
    /// Returns nothing when no run values were read. Otherwise it emits an optional ClearVariables
    /// on context.VariableScope, followed by the staging calls for each run value read.
    /// </summary>
    private static IEnumerable<ISqlStatement> CreateRunValueStatements(
        SsisOrchestrationConversionContext context,
        bool clearScope)
    {
        if (context.RunValuesRead.Count == 0)
        {
            return [];
        }

        var statements = new List<ISqlStatement>();
        if (clearScope)
        {
            statements.Add(Sql.StatementWithTermination(
                Sql.Call(
                    Sql.RoutineInvocation(
                        Sql.SimpleName("public.ClearVariables"),
                        Sql.ArgumentList(
                            Sql.Argument(Sql.LiteralExpr(Sql.Literal(context.VariableScope)))))),
                true));
        }

        statements.AddRange(Snowflake.SnowConvert.EtlToDbt.Utils.SsisSystemVariableMapper.CreateRunValueStagingCalls(context.VariableScope, context.RunValuesRead));
        return statements;
    }

    /// <summary>
    /// Inserts every variable in one statement: one SELECT per variable is combined by
    /// BuildUnionAllQuery. The seven expressions from CreateSelectForVariable are matched by
    /// position to ControlTableColumnNames, so the two orders must agree.
    /// </summary>
    private ISqlStatement CreateBulkInsertStatement(List<EtlVariableDefinition> variables, string scopeNameForFile)
    {
        var tableFullName = GetControlTableName();
        var tableName = Sql.InsertionTargetName(tableFullName);
        var columnList = Sql.InsertColumnList(Sequence.Create<SqlExpr, SqlComma>(
            ControlTableColumnNames.Select(col => Sql.SingleNameExpr(col)).ToArray()));

        var unionQuery = BuildUnionAllQuery(variables, v => CreateSelectForVariable(v, scopeNameForFile));
        var insertValuesQuery = Sql.InsertValuesSubQuery(unionQuery, columnList, null, null);
        var insertIntoBody = Sql.InsertIntoBody(tableName, true, insertValuesQuery);

        return Sql.StatementWithTermination(
            Sql.InsertStatement(
                Sql.InsertStartKeyword(),
                insertIntoBody),
            true);
    }

    private SqlSelect CreateSelectForVariable(EtlVariableDefinition variable, string scopeNameForFile)
    {
        // The typed value is wrapped by WrapWithToVariant, which puts every row's value into one
        // variant form so that variables of different types share the value column across the
        // union.
        var valueExpr = WrapWithToVariant(CreateValueExpression(variable.Value, variable.DataType));

        var scopeName = variable.Scope;
        // A null, empty or whitespace-only scope falls back to scopeNameForFile. For example, a
        // scope of "  " becomes the orchestrator name in the procedure path.
        if (string.IsNullOrWhiteSpace(scopeName))
        {
            scopeName = scopeNameForFile;
        }

        // The flags are written as lowercase text from bool.ToString(), "true" or "false", and
        // each row is stamped with CURRENT_TIMESTAMP.
        var expressions = new SqlExpr[]
        {
            Sql.LiteralExpr(Sql.Literal(variable.ConstantReference)),
            valueExpr,
            Sql.LiteralExpr(Sql.Literal(variable.DataType)),
            BuildPrefixedScopeExpression(scopeName),
            Sql.LiteralExpr(variable.IsParameter.ToString().ToLowerInvariant()),
            Sql.LiteralExpr(variable.IsPersistent.ToString().ToLowerInvariant()),
            Sql.FunctionExpr(
                Sql.SingleNameExpr("CURRENT_TIMESTAMP"),
                Sql.ArgumentList())
        };

        var selectBody = Sql.SelectBody(
            startOptions: null,
            columns: Sequence.Create<SqlExpr, SqlComma>(expressions),
            selectBodyClauses: Sequence.Create<SqlSelectBodyClause>());

        return Sql.Select(selectBody);
    }

    /// <summary>
    /// Deletes the rows whose variable_scope equals the prefixed scope. Because the inserts use the
    /// same prefix expression, this removes rows written under the current run prefix for that
    /// scope.
    /// </summary>
    private ISqlStatement CreateDeleteByScope(string scope)
    {
        var tableName = GetControlTableName();
        var tableRef = Sql.TableOrQueryFactor(tableName);
        var fromClause = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(tableRef));

        var scopeComparison = Sql.Eql(
            Sql.SingleNameExpr("variable_scope"),
            BuildPrefixedScopeExpression(scope));

        var deleteStatement = Sf.Delete(fromClause, null, Sql.WhereClause(scopeComparison));

        return Sql.StatementWithTermination(deleteStatement, true);
    }

    /// <summary>
    /// Prefixes a scope literal with the result of <c>public.GetRunScopePrefix()</c>,
    /// so scopes written into and deleted from the control table carry the run prefix.
    /// </summary>
    private static SqlExpr BuildPrefixedScopeExpression(string scope)
    {
        var prefixCall = Sql.FunctionExpr(
            Sql.SingleNameExpr("public.GetRunScopePrefix"),
            Sql.ArgumentList());

        // The prefix comes first. If GetRunScopePrefix returned 'r1_', scope 'Pkg' would be
        // compared and stored as 'r1_Pkg'.
        return Sql.Concatenation(prefixCall, Sql.LiteralExpr(Sql.Literal(scope)));
    }
}

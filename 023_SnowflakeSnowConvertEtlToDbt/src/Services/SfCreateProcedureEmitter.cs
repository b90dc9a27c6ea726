using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services
{
    /// <summary>
    /// Emits CREATE OR REPLACE PROCEDURE statements for orchestration tasks.
    /// This class handles the generation of Snowflake stored procedures that wrap
    /// the task-specific logic (SQL, Truncate Table, Script Task, etc.).
    /// </summary>
    [Export(typeof(ISfCreateProcedureEmitter))]
    public class SfCreateProcedureEmitter : ISfCreateProcedureEmitter
    {
        /// <summary>
        /// Supplies the tag characteristic added to every emitted procedure; it may return null, in
        /// which case no tag is emitted.
        /// </summary>
        private readonly IObjectTaggingProvider objectTaggingProvider;

        /// <summary>
        /// MEF builds this export and injects the tagging provider through this constructor.
        /// </summary>
        [ImportingConstructor]
        public SfCreateProcedureEmitter(IObjectTaggingProvider objectTaggingProvider)
        {
            this.objectTaggingProvider = objectTaggingProvider;
        }

        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;

        /// <summary>
        /// Emits a CREATE OR REPLACE PROCEDURE statement for a control flow task.
        /// ALL control flow tasks generate procedures with this structure:
        /// - Signature: create or replace procedure public.[TASK_NAME]()
        /// - EXECUTE AS CALLER
        /// - AS $$
        ///       [Task-specific content]
        /// $$;
        /// 
        /// Task types create different content:
        /// - SQL Task: Contains EXECUTE IMMEDIATE statements and returns 'SUCCESS'
        /// - Truncate Table: Contains DELETE FROM statement and returns 'SUCCESS'
        /// </summary>
        /// <param name="procedureName">The name of the procedure (e.g., TASK_SQL_TASK, TASK_TRUNCATE_TABLE)</param>
        /// <param name="bodyStatement">The body statement that will be placed inside the $$ delimiters</param>
        /// <param name="context">Task translation context containing connection and comments</param>
        /// <returns>Complete CREATE PROCEDURE statement with Snowflake characteristics and DoubleDollarBody</returns>
        public ISqlStatement EmitCreateProcedureStatement(
            string procedureName,
            ISqlStatement bodyStatement,
            IOrchestratorTaskTranslationContext context)
        {
            // Create return statement that always returns 'SUCCESS'
            var returnLiteral = Sql.LiteralExpr("SUCCESS");
            // Every task procedure ends with RETURN 'SUCCESS', which matches the default VARCHAR
            // returns clause set in CreateProcedureInternal.
            var returnStatement = Sql.ReturnStatement(returnLiteral);
            // The return is terminated separately so it stays a distinct statement after the body
            // inside the $$ block.
            var returnStatementWithTermination = Sql.StatementWithTermination(returnStatement, true);
            
            // Combine body statement with return statement
            var bodyStatements = new List<ISqlStatement> 
            { 
                bodyStatement,
                returnStatementWithTermination
            };
            
            // Create parameter list (empty)
            var parameterList = Sql.ParameterList(true, null, true);
            
            // Use shared method to create the procedure
            return CreateProcedureInternal(procedureName, bodyStatements, parameterList);
        }
        
        /// <summary>
        /// Emits the main procedure statement that orchestrates all tasks in a package.
        /// Only generated when a package has execution plans.
        /// 
        /// Structure: create or replace procedure public.TASK_MAIN(p_inherited_vars VARCHAR default null)
        /// 
        /// When includeInheritedVarsParameter is false, the parameter list is empty.
        /// </summary>
        /// <param name="procedureName">The name of the main procedure (e.g., TASK_MAIN)</param>
        /// <param name="bodyStatement">The body containing task execution calls (CallTaskStatements)</param>
        /// <param name="includeInheritedVarsParameter">If true, includes p_inherited_vars VARCHAR default null parameter. If false, empty parameter list.</param>
        /// <returns>Complete main CREATE PROCEDURE statement</returns>
        public ISqlStatement EmitMainProcedureStatement(
            string procedureName,
            ISqlStatement bodyStatement,
            bool includeInheritedVarsParameter = false)
        {
            // Main procedure doesn't return anything, just executes tasks
            var bodyStatements = new List<ISqlStatement> { bodyStatement };
            
            // Without a return statement the main body still gets the default RETURNS VARCHAR
            // clause, because no returns clause is passed here.
            SqlParameterList parameterList;
            if (includeInheritedVarsParameter)
            {
                // Main procedure with parameter: (p_inherited_vars VARCHAR default null)
                parameterList = CreateParameterListWithInheritedVars();
            }
            else
            {
                // Empty parameter list: ()
                parameterList = Sql.ParameterList(true, null, true);
            }
            
            // No returns clause is passed, so the main procedure also falls back to RETURNS
            // VARCHAR.
            return CreateProcedureInternal(procedureName, bodyStatements, parameterList);
        }

        /// <summary>
        /// Wraps a reusable package's statements; the caller may supply its own parameters and
        /// returns clause, otherwise the same defaults as other procedures apply.
        /// </summary>
        public ISqlStatement EmitReusablePackageProcedureStatement(
            string procedureName,
            IReadOnlyList<ISqlStatement> bodyStatements,
            IReadOnlyList<SqlParameterDeclaration> parameters,
            SqlReturnsClause returnsClause = null)
        {
            // An empty parameter list is passed as null rather than as an empty list, matching the
            // other emitters and producing "()".
            var parameterList = parameters.Count == 0
                ? Sql.ParameterList(true, null, true)
                : Sql.ParameterList(true, parameters.ToList(), true);

            // Both lists are copied into new lists, so later changes by the caller do not reach
            // the built procedure.
            return CreateProcedureInternal(
                procedureName,
                bodyStatements.ToList(),
                parameterList,
                returnsClause);
        }
        
        /// <summary>
        /// Internal method that creates the procedure statement structure.
        /// Both main and task procedures share the same structural elements:
        /// - create or replace procedure public.[NAME]([PARAMETERS])
        /// - LANGUAGE SQL
        /// - EXECUTE AS CALLER
        /// - AS $$ [body] $$;
        /// </summary>
        private ISqlStatement CreateProcedureInternal(
            string procedureName,
            List<ISqlStatement> bodyStatements,
            SqlParameterList parameterList,
            SqlReturnsClause returnsClause = null)
        {
            // Create schema-qualified name: public.PROCEDURE_NAME
            var schemaName = Sql.DotName(Sql.SimpleName("public"), Sql.SimpleName(procedureName));
            
            // Build Snowflake-specific characteristics
            var objectTag = objectTaggingProvider.GetObjectTagComment(
                new ReadOnlyDictionary<string, IList<string>>(new Dictionary<string, IList<string>>()));
            // Characteristics are emitted in list order: LANGUAGE SQL first, then the optional
            // tag, then EXECUTE AS CALLER.
            var characteristics = new List<ISqlRoutineCharacteristic>
            {
                Sql.LanguageClause(Sf.SpecificLanguague(Sf.LanguagueNameKeyword(Miberia.SnowFlake.Sql.Ast.LanguageName.SQL, default))),
            };

            // A null tag is skipped so the sequence holds no null characteristic.
            if (objectTag is not null)
            {
                 // The tag request is built from an empty dictionary, so every procedure asks for
                 // the same tag with no extra attributes.
                 characteristics.Add(objectTag);
            }

            characteristics.Add(
                Sf.ExecuteAsClause(Sf.Caller())
            );
            
            // Create the double dollar body with provided statements
            var routineBody = Sf.DoubleDollarSignBody(bodyStatements);
            // The statements sit inside a $$-delimited body, so their own semicolons do not end
            // the CREATE statement.
            var body = Sf.RoutineBody(routineBody);
            
            // Create the procedure statement with Snowflake dialect
            var orReplaceStartOptions = new List<SqlStartOption> { Sql.OrReplace() };

            // CREATE OR REPLACE lets the output be rerun over existing procedures; the name is
            // always in the public schema.
            var procedureStatement = new SfCreateProcedure.Builder()
            {
                ProcedureStart = Sql.CreateProcedureStart(orReplaceStartOptions.ToSeq()),
                SchemaQualifiedRoutineName = schemaName,
                ReturnsClause = returnsClause ?? Sql.ReturnsClause(
                    Sql.ReturnsDataType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR, default(Comments)))
                )),
                RoutineBody = body,
                ParameterList = parameterList,
                RoutineCharacteristics = Sequence.Create(characteristics)
            }.Build();
            
            // Wrap in statement with termination (adds semicolon after the procedure)
            return Sql.StatementWithTermination(procedureStatement, true);
        }
        
        /// <summary>
        /// Creates a parameter list with a single p_inherited_vars parameter.
        /// 
        /// Structure: (p_inherited_vars VARCHAR default null)
        /// 
        /// This is used for the main procedure to accept variables inherited from a parent package.
        /// The parameter is of type VARCHAR with a default value of null.
        /// </summary>
        /// <returns>SqlParameterList with p_inherited_vars parameter</returns>
        private static SqlParameterList CreateParameterListWithInheritedVars()
        {
            // Create parameter name
            var paramName = Sql.SimpleName("p_inherited_vars");
            
            // Create data type: VARCHAR
            var dataType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR, default(Comments)));
            
            // Create default value: default null
            var defaultValue = Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
            // The null default lets callers omit the argument when invoking the main procedure.
            var defaultClause = Sql.DefaultClause(Sql.DefaultOptionExpression(defaultValue));
            
            // Create parameter declaration with default value
            var parameter = Sf.ParameterDeclaration(dataType, paramName, defaultClause: defaultClause);
            
            // Create parameter list with single parameter
            var parameters = new List<SqlParameterDeclaration> { parameter };
            
            // The true flags are the same ones used for every other list here, so all procedures
            // print their parentheses the same way.
            return Sql.ParameterList(true, parameters, true);
        }
    }
}

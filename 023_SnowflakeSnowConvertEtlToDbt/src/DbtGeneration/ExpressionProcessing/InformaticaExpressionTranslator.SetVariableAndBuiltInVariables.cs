using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Constants;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfExpr.AST;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing
{
    public partial class InformaticaExpressionTranslator
    {
        /// <summary>
        /// v_calculated_amount10 = SETVARIABLE($v_taxable_amount10, 1) => $v_taxable_amount10
        /// </summary>
        private SqlExpr TranslateSetVariablePassthroughFunction(InfExprCall call, TranslationContext ctx)
        {
            if (call.Args.Count != 2)
            {
                // Null signals an arity mismatch to the caller; no EWI is attached here. The same
                // holds for the other arity checks in this file.
                return null;
            }

            // Only the value argument is kept. The variable being assigned is dropped, so the
            // expression evaluates to the new value, with no assignment in the output.
            return Translate(call.Args[1], ctx);
        }

        /// <summary>
        /// Translates SETCOUNTVARIABLE($$variableName) function (Aggregator transformation).
        ///
        /// The function returns a per-row counter, so we approximate it with ROW_NUMBER() OVER (ORDER BY 1).
        /// </summary>
        private SqlExpr TranslateSetCountVariableFunction(InfExprCall call, TranslationContext ctx)
        {
            if (call.Args.Count != 1)
            {
                return null;
            }

            // This emits ROW_NUMBER() OVER (ORDER BY 1). The constant ordering means the numbering
            // follows whatever order the rows arrive in, so it is not deterministic across runs.
            var rowNumberFunction = SqlEmit.Instance.FunctionExpr(SqlEmit.Instance.SingleNameExpr("ROW_NUMBER"));
            // The order-by value is the constant literal "1".
            var constantOrderBy = SqlEmit.Instance.OrderDirection(
                SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(1)));
            var orderBy = SqlEmit.Instance.OrderBy(new SqlOrderByValue[] { constantOrderBy });
            var windowSpec = SqlEmit.Instance.WindowSpecification(
                orderByClause: orderBy);
            var window = SqlEmit.Instance.WindowNameOrSpecification(windowSpec);
            return SqlEmit.Instance.WindowFunctionExpr(rowNumberFunction, window);
        }

        private SqlExpr TranslateSetVariableFunction(InfExprCall call, TranslationContext ctx, string snowflakeFunctionName)
        {
            if (call.Args.Count != 2)
            {
                return null;
            }

            // Both arguments are translated before the call is built. A variable reference that
            // cannot be resolved in the first argument therefore throws before any function
            // expression exists.
            var variableAccessExpr = Translate(call.Args[0], ctx);
            var newVariableValueExpr = Translate(call.Args[1], ctx);

            // The Snowflake function name is supplied by the caller, so one helper serves every
            // SETVARIABLE-style function that takes two arguments.
            var functionName = SqlEmit.Instance.SingleNameExpr(snowflakeFunctionName);
            var argumentList = SqlEmit.Instance.ArgumentList(
                SqlEmit.Instance.Argument(variableAccessExpr),
                SqlEmit.Instance.Argument(newVariableValueExpr));
            return SqlEmit.Instance.FunctionExpr(functionName, argumentList);
        }

        private SqlExpr TranslateId(TranslationContext ctx, InfExprIdAccess id)
        {
            var idName = id.Id.Text;

            // Check if it's a built-in Informatica variable
            if (InfPcBuiltInVariables.All.Contains(idName))
            {
                return TranslateBuiltInVariable(ctx, idName);
            }

            // Check if it's a built-in constant
            if (builtinConstants.TryGetValue(idName, out var constantExpr))
            {
                return constantExpr;
            }

            var qualification = ctx.GetQualification(idName);
            // GetQualification returns the name unchanged when the identifier has no qualifier.
            // Any other result means the identifier belongs to a known source, so it is emitted as
            // qualification.resolvedName.
            if (qualification != idName)
            {
                var resolvedName = ctx.GetResolvedIdName(idName);
                return SqlEmit.Instance.MemberAccessExpr(
                    SqlEmit.Instance.SingleNameExpr(qualification),
                    SqlEmit.Instance.SimpleName(resolvedName));
            }

            // Not a variable or constant, treat as column reference
            return SqlEmit.Instance.SingleNameExpr(idName);
        }

        protected virtual SqlExpr TranslateVariableAccess(InfExprVarRefAccess varRef, TranslationContext ctx)
        {
            var varName = varRef.VarRef.Text;

            // System built-ins (`$PMSessionName`, `$PMWorkflowName`, `$PMWorkflowRunId`,
            // `$PMMappingName`, `$SYSDATE`, …) are NOT mapping variables. They must never
            // round-trip through the mapping-variable lookup — they either:
            //   * resolve through `TranslateBuiltInVariable` when listed in `InfPcBuiltInVariables.All`, OR
            //   * surface as an identifier with an EWI.
            // Check the built-in predicate FIRST.
            if (InfPcNameUtilities.IsBuiltInVariable(varName))
            {
                // Translate known built-ins to their Snowflake equivalents
                var cleanName = InfPcNameUtilities.StripVariablePrefix(varName);
                if (InfPcBuiltInVariables.All.Contains(cleanName))
                {
                    // The prefix is already stripped here, so the switch below sees bare names
                    // such as "PMSessionName".
                    return TranslateBuiltInVariable(ctx, cleanName);
                }
                // Unknown built-in: wrap as identifier + EWI. Never attempt variable lookup.
                return CreateBuiltInVariableWithEwi(ctx, varName);
            }

            // User-defined variable: strip prefix (`$` or `$$`) to obtain the bare name and
            // resolve it through the mapping-variable symbol table.
            var variableName = InfPcNameUtilities.StripVariablePrefix(varName);
            var variableRef = ctx.FindVariableReference(variableName);

            if (variableRef == null)
            {
                // A user-defined variable that is missing from the symbol table is a hard failure
                // rather than an EWI. This aborts translation of the whole enclosing expression.
                throw new InvalidOperationException($"Variable '{variableName}' not found in mapping variables.");
            }

            if (ctx.IsControlFlowContext)
            {
                // In control flow contexts (ex: `unit_task.sql`), emit a `:<constant_ref>` host parameter
                // binding instead of a DBT variable reference.
                return SqlEmit.Instance.HostParameterName(SqlEmit.Instance.SingleNameExpr(variableRef.ReferencedVariable.ConstantReference));
            }
            else
            {
                // In other contexts, use standard DBT variable reference
                return DbtUtils.CreateDbtVariableReference(variableRef);
            }
        }

        private SqlExpr TranslateTaskPropertyAccess(InfExprTaskPropertyAccess taskProp, TranslationContext ctx)
        {
            var taskName = InfPcNameUtilities.StripVariablePrefix(taskProp.TaskRef.Text);
            var propertyName = taskProp.PropertyName.Text;

            // `<DecisionTaskName>.Condition` lowers to `CAST(SYSTEM$GET_PREDECESSOR_RETURN_VALUE('<DdlName>') AS BOOLEAN)`,
            // referencing the DDL name resolved for the Decision node. Any other task property has no
            // Snowflake equivalent and surfaces a dedicated EWI.
            if (string.Equals(propertyName, DecisionConditionPropertyName, StringComparison.OrdinalIgnoreCase)
                && ctx.DecisionDdlNameResolver != null)
            {
                var ddlName = ctx.DecisionDdlNameResolver(taskName);
                if (ddlName != null)
                {
                    var functionName = SqlEmit.Instance.SingleNameExpr("SYSTEM$GET_PREDECESSOR_RETURN_VALUE");
                    var literalArg = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(ddlName));
                    var argumentList = SqlEmit.Instance.ArgumentList(SqlEmit.Instance.Argument(literalArg));
                    var predecessorCall = SqlEmit.Instance.FunctionExpr(functionName, argumentList);
                    // SYSTEM$GET_PREDECESSOR_RETURN_VALUE returns VARCHAR. Cast it to BOOLEAN so the
                    // predicate surfaces as a boolean wherever it's consumed.
                    return SqlEmit.Instance.ExplicitCast(predecessorCall, SqlEmit.Instance.SimpleDataType(SqlEmit.Instance.TypeAliasKeyword(SqlTypeAlias.Boolean)));
                }
            }

            // Not wired: report the specific variable for which the source context could not be
            // resolved. Annotate as an expression component (not a task).
            throw new UnsupportedTaskPropertyException($"{taskProp.TaskRef.Text}.{propertyName}", IssueName.UnhandledIdentifierExpression);
        }

        /// <summary>
        /// Rewrites `$PM<INSTANCE>@TableName` into a string literal containing the
        /// resolved instance name. Bindings are sourced from <see cref="TranslationContext.InstanceTableNames"/>,
        /// keyed by the text following the `$PM` prefix (e.g. "TargetName_xx" for `$PMTargetName_xx`).
        ///
        /// Fallback when no binding is present: emit a placeholder identifier
        /// + EWI 695 so the issue surfaces to the user instead of silently producing `''`.
        /// </summary>
        private SqlExpr TranslateInstanceTableNameAccess(InfExprInstanceTableNameAccess node, TranslationContext ctx)
        {
            var varName = node.VarRef.Text;       // "$PMTargetName" / "$PMYYY@TableName"
            var propName = node.TableName.Text;   // "TableName"

            // Expected varName: "$PMTargetName_xx"
            // But could also be for example: "$PMFFYYY@TableName"
            if (string.Equals(propName, InstanceTableNameProperty, StringComparison.OrdinalIgnoreCase)
                && varName.StartsWith(InstanceTableNameBuiltInPrefix, StringComparison.OrdinalIgnoreCase)
                && ctx.InstanceTableNames != null)
            {
                // Get "TargetName_xx" or "YYY"
                var remainder = varName.Substring(InstanceTableNameBuiltInPrefix.Length);
                // If `remainder` is "TargetName_xx", it will return the Target instance with the name "xx"
                // If `remainder` is just "YYY", it won't find an instance with that name, so it will continue to the EWI
                if (ctx.InstanceTableNames.TryGetValue(remainder, out var resolvedInstanceName)
                    && !string.IsNullOrEmpty(resolvedInstanceName))
                {
                    // Quotes are doubled before wrapping, so a resolved name such as O'Brien emits
                    // the literal 'O''Brien' and the string literal stays well-formed. An empty
                    // resolved name counts as unbound and falls through to the placeholder and
                    // EWI, so '' is never emitted.
                    return SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal($"'{resolvedInstanceName.Replace("'", "''")}'", LiteralKind.String));
                }
            }

            // Fallback: emit a placeholder identifier so the surrounding expression still
            // parses. EWI 695 surfaces unresolved instance bindings to the user.
            return CreateBuiltInVariableWithEwi(ctx, $"{varName}@{propName}");
        }

        private SqlExpr CreateBuiltInVariableWithEwi(TranslationContext ctx, string variableName)
        {
            var builtInExpr = SqlEmit.Instance.SingleNameExpr(variableName);
            // The EWI carries the same name that appears in the identifier, so the warning points
            // at the exact text the user will see.
            return ctx.AddEwiToExpression(builtInExpr, IssueName.InformaticaBuiltinVariableNotMapped, variableName);
        }

        /// <summary>
        /// Translates Informatica built-in variables to Snowflake equivalents.
        /// </summary>
        private SqlExpr TranslateBuiltInVariable(TranslationContext ctx, string variableName)
        {
            // The name is compared case-insensitively, so "sysdate" and "SYSDATE" map the same
            // way. The default branch receives the original casing.
            return variableName.ToUpperInvariant() switch
            {
                // Session / workflow / mapping names and run id
                "PMSESSIONNAME" => CreatePMSessionNameTranslation(ctx),
                "PMWORKFLOWNAME" => CreatePMWorkflowNameTranslation(ctx),
                "PMWORKFLOWRUNID" => CreatePMWorkflowRunIdTranslation(ctx, variableName),
                "PMMAPPINGNAME" => CreatePMMappingNameTranslation(ctx, variableName),
                // Informatica system built-ins both resolve to CURRENT_TIMESTAMP in Snowflake.
                "SYSDATE" => CreateZeroArgFunctionCall("CURRENT_TIMESTAMP"),
                "SYSTIMESTAMP" => CreateZeroArgFunctionCall("CURRENT_TIMESTAMP"),

                // Session / workflow start times
                "SESSSTARTTIME" => CreateSessStartTimeTranslation(ctx),
                "WORKFLOWSTARTTIME" => CreateWorkflowStartTimeTranslation(ctx),

                // Repository builtins
                "PMREPOSITORYUSERNAME" => TranslatePMRepositoryUserName(ctx),
                "PMFOLDERNAME" => CreatePMFolderNameTranslation(ctx),
                "PMREPOSITORYSERVICENAME" => TranslatePMRepositoryServiceName(ctx),

                // Unknown built-ins: wrap as identifier (NEVER as variable access) and emit EWI
                _ => CreateBuiltInVariableWithEwi(ctx, variableName),
            };
        }

        /// <summary>
        /// Translates PMMappingName to a string literal when the mapping name is known, or wraps with an EWI
        /// </summary>
        private SqlExpr CreatePMMappingNameTranslation(TranslationContext ctx, string variableName)
        {
            if (string.IsNullOrEmpty(ctx.MappingName))
            {
                return CreateBuiltInVariableWithEwi(ctx, variableName);
            }

            // As in the folder and instance-name paths, quotes in the mapping name are
            // doubled here.
            return SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal($"'{ctx.MappingName.Replace("'", "''")}'", LiteralKind.String));
        }

        /// <summary>
        /// Translates PMWorkflowName based on context:
        /// - Control flow: uses the orchestrator name as a string literal when available,
        ///   falls back to the host parameter :PMWORKFLOWNAME when missing
        /// - Data flow: CAST(__dbt_quoted_var__('PMWORKFLOWNAME') AS VARCHAR)
        /// </summary>
        private SqlExpr CreatePMWorkflowNameTranslation(TranslationContext ctx)
        {
            if (ctx.IsControlFlowContext)
            {
                // Without an orchestrator name, the value is left for the runtime to bind as
                // ":PMWORKFLOWNAME".
                if (string.IsNullOrEmpty(ctx.OrchestratorName))
                {
                    return CreateBuiltInHostParameter("PMWORKFLOWNAME");
                }

                // Embed the actual workflow name (e.g. "wkf_def_sample_json").
                return SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal($"'{ctx.OrchestratorName.Replace("'", "''")}'", LiteralKind.String));
            }

            return CreateVarcharBuiltInVariableTranslation("PMWORKFLOWNAME");
        }

        /// <summary>
        /// Translates PMWorkflowRunId based on context:
        /// - Control flow: uses host parameter :PMWORKFLOWRUNID + EWI 1076
        /// - Data flow: uses identifier $PMWorkflowRunId + EWI 695
        /// </summary>
        private SqlExpr CreatePMWorkflowRunIdTranslation(TranslationContext ctx, string variableName)
        {
            if (ctx.IsControlFlowContext)
            {
                var workflowRunIdExpr = CreateBuiltInHostParameter("PMWORKFLOWRUNID");
                // The host parameter is emitted, but with an EWI, because nothing in this code
                // guarantees a run-id binding.
                return ctx.AddEwiToExpression(workflowRunIdExpr, IssueName.InformaticaWorkflowRunIdIsNotMapped);
            }
            else
            {
                // The variable reaches this method without its prefix, so "$" is added back and
                // the identifier reads "$PMWorkflowRunId".
                return CreateBuiltInVariableWithEwi(ctx, $"${variableName}");
            }
        }

        /// <summary>
        /// Translates PMSessionName based on context:
        /// - Control flow: host parameter :PMSESSIONNAME when the mapping name is known and the orchestrator name is not
        /// - Control flow: identifier + EWI 695 otherwise
        /// - Data flow: CAST(__dbt_quoted_var__('PMSESSIONNAME') AS VARCHAR)
        /// </summary>
        private SqlExpr CreatePMSessionNameTranslation(TranslationContext ctx)
        {
            if (ctx.IsControlFlowContext)
            {
                var hasMappingName = !string.IsNullOrEmpty(ctx.MappingName);
                var hasOrchestratorName = !string.IsNullOrEmpty(ctx.OrchestratorName);
                // The host parameter is used only when the mapping name is known and the
                // orchestrator name is absent. Every other combination, including both names being
                // present, goes to the identifier plus EWI.
                if (hasMappingName && !hasOrchestratorName)
                {
                    return CreateBuiltInHostParameter("PMSESSIONNAME");
                }
                return CreateBuiltInVariableWithEwi(ctx, "PMSESSIONNAME");
            }
            else
            {
                return CreateVarcharBuiltInVariableTranslation("PMSESSIONNAME");
            }
        }

        /// <summary>
        /// Helper method to create a zero-argument function call expression (e.g., CURRENT_TIMESTAMP).
        /// </summary>
        private SqlExpr CreateZeroArgFunctionCall(string functionName)
        {
            var functionNameExpr = SqlEmit.Instance.SingleNameExpr(functionName);
            var emptyArgList = SqlEmit.Instance.ArgumentList();
            return SqlEmit.Instance.FunctionExpr(functionNameExpr, emptyArgList);
        }

        /// <summary>
        /// Translates SYSTIMESTAMP(precision?) to Snowflake CURRENT_TIMESTAMP.
        /// The optional precision argument (0-9, the Informatica fractional-second precision)
        /// has no Snowflake equivalent and is ignored. A precision argument
        /// surfaces an EWI so the degradation is visible.
        /// </summary>
        private SqlExpr TranslateSystimestampFunction(InfExprCall call, TranslationContext ctx)
        {
            var translated = CreateZeroArgFunctionCall("CURRENT_TIMESTAMP");
            // Any argument at all triggers the EWI, even though the precision itself is dropped. A
            // literal such as '3' is reported as 3, with its quotes trimmed.
            if (call.Args.Count > 0)
            {
                var precisionText = call.Args[0] is InfExprLiteralExpr literal
                    ? literal.Value.Text.Trim('\'')
                    : call.Args[0].ToString() ?? "UNKNOWN";
                return ctx.AddEwiToExpression(translated, IssueName.UnsupportedSystimestampPrecision,
                    precisionText);
            }
            return translated;
        }

        /// <summary>
        /// Translates SESSSTARTTIME based on context:
        /// - Control flow: `:SESSSTARTTIME` host parameter.
        /// - Otherwise: CAST(__dbt_quoted_var__('SESSSTARTTIME') AS DateTime).
        /// </summary>
        private SqlExpr CreateSessStartTimeTranslation(TranslationContext ctx)
        {
            if (ctx.IsControlFlowContext)
            {
                // Start times are bound as host parameters in control flow. In data flow they come
                // from the dbt macro cast to a timestamp type.
                return CreateBuiltInHostParameter("SESSSTARTTIME");
            }

            return CreateTimestampBuiltInVariableTranslation("SESSSTARTTIME");
        }

        /// <summary>
        /// Builds a `:<VARIABLE_NAME>` host parameter expression. Used by control-flow
        /// templates.
        /// </summary>
        private static SqlExpr CreateBuiltInHostParameter(string variableName)
        {
            var name = SqlEmit.Instance.SingleNameExpr(variableName);
            return SqlEmit.Instance.HostParameterName(name);
        }

        /// <summary>
        /// Translates WORKFLOWSTARTTIME to an identifier + EWI 695 in control flow contexts,
        /// but to a DateTime CAST of the quoted var macro otherwise
        /// </summary>
        private SqlExpr CreateWorkflowStartTimeTranslation(TranslationContext ctx)
        {
            if (ctx.IsControlFlowContext)
            {
                // Control flow has no binding for the workflow start time, so it surfaces as
                // unmapped here even though data flow resolves it.
                return CreateBuiltInVariableWithEwi(ctx, "WORKFLOWSTARTTIME");
            }

            return CreateTimestampBuiltInVariableTranslation("WORKFLOWSTARTTIME");
        }

        /// <summary>
        /// Creates a DateTime conversion for built-in variables inside a quoted var macro.
        /// Generates: CAST(__dbt_quoted_var__('variable_name') AS DateTime)
        /// </summary>
        private static SqlExpr CreateTimestampBuiltInVariableTranslation(string variableName)
        {

            var quotedVarMacro = SqlEmit.Instance.SingleNameExpr("__dbt_quoted_var__");
            var literalArg = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(variableName));
            var argList = SqlEmit.Instance.ArgumentList(SqlEmit.Instance.Argument(literalArg));
            var funcExpr = SqlEmit.Instance.FunctionExpr(quotedVarMacro, argList);

            // The macro yields text, and the cast makes the value usable as a timestamp wherever
            // it is consumed.
            return SqlEmit.Instance.ExplicitCast(funcExpr, SqlEmit.Instance.SimpleDataType(SqlEmit.Instance.TypeAliasKeyword(SqlTypeAlias.Timestamp_Ntz)));
        }

        /// <summary>
        /// Creates a VARCHAR conversion for built-in variables inside a quoted var macro.
        /// Generates: CAST(__dbt_quoted_var__('variable_name') AS VARCHAR)
        /// </summary>
        private static SqlExpr CreateVarcharBuiltInVariableTranslation(string variableName)
        {

            var quotedVarMacro = SqlEmit.Instance.SingleNameExpr("__dbt_quoted_var__");
            var literalArg = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(variableName));
            var argList = SqlEmit.Instance.ArgumentList(SqlEmit.Instance.Argument(literalArg));
            var funcExpr = SqlEmit.Instance.FunctionExpr(quotedVarMacro, argList);

            return SqlEmit.Instance.ExplicitCast(funcExpr, SqlEmit.Instance.SimpleDataType(SqlEmit.Instance.TypeAliasKeyword(SqlTypeAlias.Varchar)));
        }

        /// <summary>
        /// Translates $PMRepUserName to CURRENT_USER() + EWI 767
        /// </summary>
        private SqlExpr TranslatePMRepositoryUserName(TranslationContext ctx)
        {
            var expr = CreateZeroArgFunctionCall("CURRENT_USER");
            // CURRENT_USER is only an approximation of the repository user, so it is always
            // flagged.
            return ctx.AddEwiToExpression(expr, IssueName.InformaticaPmRepUserNameIsNotMapped);

        }

        /// <summary>
        /// Translates PMFolderName based on context:
        /// - Control flow: Folder name if available, host parameter :PMFOLDERNAME otherwise
        /// - Other: quoted var macro + EWI 1125
        /// </summary>
        private SqlExpr CreatePMFolderNameTranslation(TranslationContext ctx)
        {

            if (ctx.IsControlFlowContext)
            {
                if (string.IsNullOrEmpty(ctx.FolderName))
                {
                    return CreateBuiltInHostParameter("PMFOLDERNAME");
                }

                // Quotes are doubled for the same reason as in instance-name literals: a folder
                // name containing an apostrophe must not end the literal early.
                return BuildStringLiteralExpr($"'{ctx.FolderName.Replace("'", "''")}'");
            }
            else
            {
                var varcharExpr = CreateVarcharBuiltInVariableTranslation("PMFOLDERNAME");
                // In data flow the folder name still comes through the macro, but the EWI flags
                // that no value is mapped for it.
                return ctx.AddEwiToExpression(varcharExpr, IssueName.InformaticaPmFolderNameIsNotMapped);

            }
        }

        /// <summary>
        /// Translates PMRepositoryServiceName to CURRENT_ACCOUNT_NAME() + EWI 1126
        /// </summary>
        private SqlExpr TranslatePMRepositoryServiceName(TranslationContext ctx)
        {
            var expr = CreateZeroArgFunctionCall("CURRENT_ACCOUNT_NAME");
            // CURRENT_ACCOUNT_NAME is only an approximation of the repository service name, so it
            // is always flagged.
            return ctx.AddEwiToExpression(expr, IssueName.InformaticaPmRepositoryServiceNameIsNotMapped);
        }
    }
}

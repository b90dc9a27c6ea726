/*
 * Decides which kind of Snowflake object each user-defined Oracle function becomes, and emits that
 * object or the statements that stand in for calls to it. TryCategorizeAsTableFunction and
 * CategorizeUserDefinedFunction record a FunctionTargetTransformation under a normalized key in
 * the preprocess context's dictionary. ProjectionReturnsProcedureCall,
 * UpdateFunctionCategoryAssessment and TransformUserDefinedFunction later read that same
 * dictionary. When a call site targets a function turned into a procedure, the temp helpers build
 * a variable declaration and a statement that stores the CALL result in it, and return a host
 * parameter that reads the temp in place of the call. Temp names are numbered from the count of
 * statements already pending in StatsToBeAddedToPlBody, so a name has to be computed before its
 * declaration is appended.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using LanguageName = Miberia.SnowFlake.Sql.Ast.LanguageName;

namespace Miberia.Snow.OraToSnow;

public partial class OraUdfTransformationService
{
    /// <summary>
    /// True when the projection, or any function call inside it, invokes a user-defined
    /// function that was categorized to be transformed into a procedure.
    /// </summary>
    private static bool ProjectionReturnsProcedureCall(SqlExpr projection, OraPreprocessContext ctx)
    {
        // Collects the function calls found under the projection; the projection itself is added
        // below so that a projection which is itself a call is also checked.
        var calls = projection.DescendentCompounds()
            .OfType<SqlFunctionExpr>()
            .ToList();
        if (projection is SqlFunctionExpr direct)
        {
            calls.Add(direct);
        }

        return calls.Any(call =>
        {
            // A call whose name cannot be resolved is skipped; a name is matched in Pascal format,
            // and only a registered ToSsProcedure target counts, so SQL, JavaScript or table
            // function targets give false.
            var name = call.GetName();
            return name is not null &&
                   UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
                       ctx.UserDefinedFunctionTargetTransformation,
                       name.GetName(NameFormat.Pascal),
                       out var transformation) &&
                   transformation == FunctionTargetTransformation.ToSsProcedure;
        });
    }

    /// <summary>
    /// Wraps a CALL of the function's qualified node name, with the given arguments, as a subquery
    /// expression so the call can stand where a value is expected; unlike the temp helpers below it
    /// declares nothing and leaves the context untouched.
    /// </summary>
    public static SqlExpr BuildProcedureCallSubQuery(SqlFunctionExpr transformedFunctionExpr, SqlArgumentList argumentList)
    {
        var routineInvocation = Sql.RoutineInvocation(
            routineName: SqlAstUtils.BuildQualifiedName(transformedFunctionExpr.GetNodeName()),
            argumentList: argumentList);

        var call = Sql.Call(routineInvocation);

        return Sql.SubQuery(call, true, true);
    }

    /// <summary>
    /// Describes a procedure-transformed call as an out-of-line script capture: the
    /// declaration and the <c>SET :tmp = (CALL &lt;proc&gt;(...))</c> capture statement are appended to
    /// <see cref="OraToSnowContext.StatsToBeAddedToPlBody"/>, and the returned host parameter
    /// stands in for the call.
    /// </summary>
    public static SqlHostParameterName CaptureProcedureCallIntoTemp(
        SqlFunctionExpr transformedFunctionExpr,
        SqlArgumentList argumentList,
        ScalarFunction? referencedFunction,
        OraToSnowContext ctx)
    {
        // The name must be reserved BEFORE the declaration is added: counting
        // StatsToBeAddedToPlBody afterwards would count this very declaration
        // and mint a name that collides with the NEXT capture's declaration.
        var tempName = GetProcedureCallTempName(transformedFunctionExpr, ctx);
        // Builds the declaration, the SET capture and the host parameter under the reserved name;
        // the two statements are appended in this order so the variable is declared before it is
        // assigned.
        var hostParameter = BuildProcedureCallTemp(
            transformedFunctionExpr, argumentList, referencedFunction, tempName, out var declaration, out var capture);

        ctx.StatsToBeAddedToPlBody.Add(declaration);
        ctx.StatsToBeAddedToPlBody.Add(capture);

        return hostParameter;
    }

    /// <summary>
    /// Names the temp for the next script capture WITHOUT mutating the context.
    /// </summary>
    public static string GetProcedureCallTempName(
        SqlFunctionExpr functionExpr,
        OraToSnowContext ctx)
    {
        // Takes the canonical name with identifier delimiters stripped, falling back to the node
        // name when the call has no name, so a quoted function name still gives a bare temp
        // prefix.
        var originalName = CommonUtils.StripIdentifierDelimiters(functionExpr.GetName()?.GetName(NameFormat.Canonical) ?? functionExpr.GetNodeName());
        // Integer division by two counts declaration and capture pairs already pending,
        // ProcedureCallCaptureCount is added on top, and the final one makes numbering start at 1;
        // for example, FOO with 4 pending statements and a capture count of 1 gives FOO_TEMP_4.
        return $"{originalName}_TEMP_{ctx.StatsToBeAddedToPlBody.Count / 2 + ctx.ProcedureCallCaptureCount + 1}";
    }

    /// <summary>
    /// Declares a procedure-call temp in the statements pending for the PL body and hands the
    /// capture statement back to the caller, which must place it where the temp is set.
    /// </summary>
    public static SqlHostParameterName DeclareProcedureCallTemp(
        SqlFunctionExpr transformedFunctionExpr,
        SqlArgumentList argumentList,
        ScalarFunction? referencedFunction,
        OraToSnowContext ctx,
        out SqlStat capture)
    {
        // Builds the same delimiter-free prefix as GetProcedureCallTempName but with a different
        // suffix scheme.
        var originalName = CommonUtils.StripIdentifierDelimiters(transformedFunctionExpr.GetName()?.GetName(NameFormat.Canonical) ?? transformedFunctionExpr.GetNodeName());
        // Numbered by the full pending count plus one, not by pairs, because only the declaration
        // is appended here; for example, FOO with 3 pending statements becomes FOO_PACKAGE_TEMP_4.
        var tempName = $"{originalName}_PACKAGE_TEMP_{ctx.StatsToBeAddedToPlBody.Count + 1}";

        var hostParameter = BuildProcedureCallTemp(
            transformedFunctionExpr,
            argumentList,
            referencedFunction,
            tempName,
            out var declaration,
            out capture);

        // Only the declaration is queued; the capture is returned through the out parameter, and
        // until the caller places it the temp is declared but never set.
        ctx.StatsToBeAddedToPlBody.Add(declaration);

        return hostParameter;
    }

    /// <summary>
    /// Builds, under the given <paramref name="tempName"/>, a declaration of the temp and a
    /// <c>SET &lt;tempName&gt; = (CALL &lt;proc&gt;(...))</c> capture statement, and returns the host
    /// parameter that reads the temp.
    /// </summary>
    public static SqlHostParameterName BuildProcedureCallTemp(
        SqlFunctionExpr transformedFunctionExpr,
        SqlArgumentList argumentList,
        ScalarFunction? referencedFunction,
        string tempName,
        out ISqlStatement declaration,
        out SqlStat capture)
    {
        var invocation = BuildProcedureInvocation(transformedFunctionExpr, argumentList);
        // The CALL is wrapped as a subquery so it can serve as the right-hand side of the
        // assignment built below.
        var invocationSubQuery = Sql.SubQuery(Sql.Call(invocation), true, true);

        // Declared with the referenced function's return type, or VARIANT when that type is
        // unknown.
        declaration = BuildProcedureCallTempDeclaration(referencedFunction, tempName);
        // The assignment target is a simple name while the returned value is a host parameter with
        // the same name, so the body sets the variable and the rewritten expression reads it.
        capture = Sf.AssignStat(Sql.SimpleName(tempName), invocationSubQuery);

        return Sql.HostParameterName(Sql.SingleNameExpr(tempName));
    }

    /// <summary>
    /// Builds the declaration of a procedure-call temp and a <c>CALL</c> of the
    /// procedure-transformed function that stores its result into that temp.
    /// </summary>
    public static SqlHostParameterName BuildProcedureCallIntoTemp(
        SqlFunctionExpr transformedFunctionExpr,
        SqlArgumentList argumentList,
        ScalarFunction? referencedFunction,
        string tempName,
        out ISqlStatement declaration,
        out ISqlStatement capture)
    {
        // The declaration is built exactly as in BuildProcedureCallTemp; only the capture
        // statement differs.
        declaration = BuildProcedureCallTempDeclaration(referencedFunction, tempName);

        var hostParameter = Sql.HostParameterName(Sql.SingleNameExpr(tempName));
        // Instead of assigning a subquery, the CALL itself receives the host parameter as its
        // expression list, so the procedure result is written straight into the temp.
        capture = Sf.Call(BuildProcedureInvocation(transformedFunctionExpr, argumentList), Sequence.Create<SqlExpr, SqlComma>(hostParameter));

        return Sql.HostParameterName(Sql.SingleNameExpr(tempName));
    }

    /// <summary>
    /// Turns the node name of the transformed call into a qualified routine name and pairs it with
    /// the given arguments unchanged; both temp builders use it, so they invoke the same procedure
    /// name.
    /// </summary>
    private static SqlRoutineInvocation BuildProcedureInvocation(SqlFunctionExpr transformedFunctionExpr, SqlArgumentList argumentList)
    {
        return Sql.RoutineInvocation(
            routineName: SqlAstUtils.BuildQualifiedName(transformedFunctionExpr.GetNodeName()),
            argumentList: argumentList);
    }

    /// <summary>
    /// Declares a procedure-call temp with the type of the referenced function, or
    /// <c>VARIANT</c> when that type is unknown.
    /// </summary>
    private static ISqlStatement BuildProcedureCallTempDeclaration(ScalarFunction? referencedFunction, string tempName)
    {
        // When a function and its type are both present, the type value goes through the Oracle
        // type cast mapping; otherwise VARIANT is used so the declaration can still be emitted.
        var tempType = referencedFunction?.Type is { } functionType
            ? OraDataTypesConversionUtils.GetOraTypeCast(functionType.Value)
            : Sql.VariantType();

        // Produces an inline declaration of a single local variable named tempName, typed through
        // a data type attribute.
        return Sf.InlineDeclaration(
            declaration: Sql.LocalVariableDeclare(
                variablesNames: Sql.NameList(Sequence.Create<SqlName, SqlComma>(
                    Sql.SimpleName(tempName))),
                dataType: Sql.DataTypeAttribute(dataType: tempType)));
    }

    /// <summary>
    /// Chooses the return type in priority order: a ref cursor returned as a table, then external
    /// program calls, then the declared type; each later rule applies only when the earlier ones
    /// did not match.
    /// </summary>
    private SqlReturnsType GetReturnsType(ICompound node, OraToSnowContext ctx)
    {
        // A function that returns a ref cursor as a table is declared with a table return type.
        if (ctx.OriginalNode is ICompound oraCompound &&
            OraDecorations.IsRefCursorTableReturn(oraCompound, ctx.ItemInstance))
        {
            return Sql.ReturnsDataType(Sql.TableType(Sql.TableTypeColumnDefinition()));
        }

        // A function with external program calls returns a string.
        if (HasExternalProgramCalls(node))
        {
            return Sql.ReturnsDataType(Sf.StringType());
        }

        // A Snowflake CREATE FUNCTION keeps its own returns type, an Oracle PL definition uses its
        // heading's type when one resolves, and anything else, including an unresolved Oracle
        // type, becomes VARIANT.
        return node switch
        {
            SqlCreateFunction fn => fn.ReturnsClause.Value.ReturnsType,
            OraPlFunctionDefinition definition when TryGetDeclaredReturnDataType(definition.GetHeading().ReturnClause.ReturnsType, ctx, out var dataType) => Sql.ReturnsDataType(dataType),
            _ => Sql.ReturnsDataType(Sql.VariantType()),
        };
    }

    private bool TryGetDeclaredReturnDataType(
        SqlReturnsType returnsType,
        OraToSnowContext ctx,
        [NotNullWhen(true)] out SqlDataType? dataType)
    {
        dataType = null;

        // The hoisting check comes first because a returns data type holding a user-defined type
        // would otherwise be taken as it stands by the next branch.
        if (returnsType is SqlReturnsDataType { DataType: SqlUserDefinedType udtDataType } &&
            OraPackages.TypeHoisting.OraPackageScalarSubtypeAnalyzer.TryGetHoistedUdtSqlDataType(
                udtDataType,
                ctx.GetImplicitHierarchyName(),
                ctx,
                proceduralIdentifierConverter,
                out var hoistedDataType,
                out _))
        {
            dataType = hoistedDataType;
            return true;
        }

        if (returnsType is SqlReturnsDataType sqlReturnType)
        {
            dataType = sqlReturnType.DataType;
            return true;
        }

        // From here only an Oracle return type attribute can still resolve; any other returns type
        // has no declared type to use.
        if (returnsType is not OraPlReturnTypeAttribute returnTypeAttribute)
        {
            return false;
        }

        // A hoisted user-defined type is preferred over the attribute's raw data type.
        if (TryGetHoistedReturnDataType(returnTypeAttribute, ctx, out dataType))
        {
            return true;
        }

        // An attribute whose Type is not a data type attribute, or whose data type is null, gives
        // false, and the caller then falls back to VARIANT.
        if (returnTypeAttribute.Type is SqlDataTypeAttribute dataTypeAttribute &&
            dataTypeAttribute.DataType is not null)
        {
            dataType = dataTypeAttribute.DataType;
            return true;
        }

        return false;
    }

    private bool TryGetHoistedReturnDataType(
        OraPlReturnTypeAttribute returnTypeAttribute,
        OraToSnowContext ctx,
        [NotNullWhen(true)] out SqlDataType? dataType)
    {
        dataType = null;

        if (!TryGetReturnUserDefinedType(returnTypeAttribute, out var udt))
        {
            return false;
        }

        return OraPackages.TypeHoisting.OraPackageScalarSubtypeAnalyzer.TryGetHoistedUdtSqlDataType(
            udt,
            ctx.GetImplicitHierarchyName(),
            ctx,
            proceduralIdentifierConverter,
            out dataType,
            out _);
    }

    private static bool TryGetReturnUserDefinedType(
        OraPlReturnTypeAttribute returnTypeAttribute,
        [NotNullWhen(true)] out SqlUserDefinedType? udt)
    {
        udt = null;

        switch (returnTypeAttribute.Type)
        {
            // Both a type reference attribute and a plain data type attribute can carry a
            // user-defined type; any other attribute shape has nothing to hoist.
            case OraPlDataTypeAttributeRef { DataType: SqlUserDefinedType refUdt }:
                udt = refUdt;
                return true;
            case SqlDataTypeAttribute { DataType: SqlUserDefinedType udtDataType }:
                udt = udtDataType;
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Transforms Oracle table functions.
    /// </summary>
    public static bool TryCategorizeAsTableFunction(
        ICompound node,
        string key,
        OraPreprocessContext ctx)
    {
        // Without a symbol resolver no pipelined match is attempted, and the function is left for
        // the other categorization rules.
        if (ctx.SymbolResolver is not null &&
            OraPipelinedTableFunctionAnalyzer.TryMatch(node, node, ctx.SymbolResolver, out _))
        {
            // Written through the indexer, so an earlier entry for the same normalized key is
            // replaced.
            ctx.UserDefinedFunctionTargetTransformation[UdfToProcedureHelper.NormalizeFunctionKey(key)] =
                FunctionTargetTransformation.ToSqlTableFunction;
            return true;
        }

        return false;
    }

    public static void CategorizeUserDefinedFunction(
        ICompound node,
        string key,
        OraPreprocessContext ctx)
    {
        FunctionTargetTransformation target;
        var functionBody = GetFunctionBody(node);
        // SELECT INTO assignments whose targets cannot be bound block the first two SQL function
        // rules but none of the later ones.
        var unsupportedSelectIntoAssignments = functionBody is not null &&
                                               HasNonBindableSelectIntoTarget(functionBody, ctx.ItemInstance);
        // Rules are tried in order and the first match decides; every matched rule yields
        // SQLFunction, and only the last branch chooses between JavaScript and procedure.
        if (!unsupportedSelectIntoAssignments &&
            (OraDecorations.HasCountExistenceFunction(node, ctx.ItemInstance) ||
                (functionBody is not null && HasOnlyOneSelectInto(node, functionBody))))
        {
            target = FunctionTargetTransformation.SQLFunction;
        }
        else if (!unsupportedSelectIntoAssignments &&
                 TryFoldSelectIntoBody(
                     node,
                     out var foldedSelects,
                     out _,
                     out _,
                     out _))
        {
            target = FunctionTargetTransformation.SQLFunction;
            // Only the first folded select is checked for needing an aggregate to stay callable
            // from a query; when it does, a decoration is set on the node.
            if (foldedSelects.Count > 0 &&
                RequiresAggregateToStayCallableFromQuery(
                    foldedSelects[0],
                    ctx))
            {
                Decorations.SetDecorationLiftedFunctionQueryRequiresAggregateFunction(
                    node,
                    ctx.ItemInstance);
            }
        }
        else if (TryMatchNoDataFoundLookup(node, ctx, out var lookupSelect, out _))
        {
            target = FunctionTargetTransformation.SQLFunction;
            if (RequiresAggregateToStayCallableFromQuery(lookupSelect, ctx))
            {
                Decorations.SetDecorationLiftedFunctionQueryRequiresAggregateFunction(
                    node,
                    ctx.ItemInstance);
            }
        }
        else if (TryMatchWhenOthersCountLift(node, ctx))
        {
            target = FunctionTargetTransformation.SQLFunction;
        }
        else if (OraCursorLoopFirstRowsLifter.TryMatch(node, out var cursorLoopFirstRows) &&
                 OraCursorLoopFirstRowsLifter.ReadsResolvedTextColumns(node, cursorLoopFirstRows, ctx.SymbolResolver) &&
                 !CallsUserDefinedFunction(cursorLoopFirstRows.CursorQuery, ctx))
        {
            target = FunctionTargetTransformation.SQLFunction;
            OraDecorations.SetLiftedCursorLoopFirstRows(node, ctx.ItemInstance, cursorLoopFirstRows.Lift);
        }
        else if (node is SqlCreateFunction && functionBody is not null && HasOnlyOneBareSelect(functionBody))
        {
            target = FunctionTargetTransformation.SQLFunction;
        }
        else
        {
            // JavaScript is chosen only when the context allows it and the function has no
            // pipelined clause; otherwise the function becomes a procedure.
            target = CanCategorizeAsJsFunction(node, ctx)
                ? FunctionTargetTransformation.ToJsFunction
                : FunctionTargetTransformation.ToSsProcedure;
        }

        // The key is normalized the same way TryCategorizeAsTableFunction does before it is
        // written, so both write to the same entries.
        key = UdfToProcedureHelper.NormalizeFunctionKey(key);
        RegisterFunctionCategorization(key, target, ctx);
    }

    private static void RegisterFunctionCategorization(
        string key,
        FunctionTargetTransformation targetTransformation,
        OraPreprocessContext ctx)
    {
        // SQLFunction overwrites any earlier entry unless that entry is a procedure; for example,
        // an existing ToJsFunction entry is replaced by SQLFunction, but an existing ToSsProcedure
        // entry stays.
        if (targetTransformation == FunctionTargetTransformation.SQLFunction &&
            !IsRegisteredAsProcedure(key, ctx))
        {
            ctx.UserDefinedFunctionTargetTransformation[key] = targetTransformation;
            return;
        }

        // A key that is already registered falls back to a procedure.
        if (!ctx.UserDefinedFunctionTargetTransformation.TryAdd(key, targetTransformation))
        {
            // Any other target is only added when the key is new; if the key already exists the
            // entry becomes ToSsProcedure, so an earlier SQLFunction followed by ToJsFunction ends
            // up as a procedure.
            ctx.UserDefinedFunctionTargetTransformation[key] = FunctionTargetTransformation.ToSsProcedure;
        }
    }

    private static bool CanCategorizeAsJsFunction(ICompound node, OraPreprocessContext ctx)
    {
        return ctx.CanBeTransformedToJsFunction &&
               !OraPipelinedTableFunctionAnalyzer.HasPipelinedClause(node);
    }

    private static bool IsRegisteredAsProcedure(string key, OraPreprocessContext ctx)
    {
        return UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
                   ctx.UserDefinedFunctionTargetTransformation,
                   key,
                   out var existingTransformation) &&
               existingTransformation == FunctionTargetTransformation.ToSsProcedure;
    }

    /// <summary>
    /// Counts the function under the category that matches its target transformation
    /// after the function body assessment has been processed.
    /// </summary>
    /// <param name="key">Dictionary node key to search in the context dictionary.</param>
    /// <param name="ctx">Pre-conversion assessment context.</param>
    public void UpdateFunctionCategoryAssessment(string key, OraPreConversionAssessmentContext ctx)
    {
        // Adds exactly one count per call: a recognized target adds to its category and returns,
        // while an unregistered key or a target such as ToSqlTableFunction or ToSsProcedure falls
        // through to the procedures count.
        if (UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
                ctx.UserDefinedFunctionTargetTransformation,
                key,
                out var targetTransformation))
        {
            if (targetTransformation == FunctionTargetTransformation.ToSsFunction)
            {
                sourceCalculator.Add("FunctionsTransformedToSnowScript", 1);
                return;
            }

            if (targetTransformation is FunctionTargetTransformation.SQLFunction or FunctionTargetTransformation.ToSqlInlineFunction)
            {
                sourceCalculator.Add("FunctionsTransformedToSQLFunctions", 1);
                return;
            }

            if (targetTransformation == FunctionTargetTransformation.ToJsFunction)
            {
                sourceCalculator.Add("FunctionsTransformedToJavascriptFunctions", 1);
                return;
            }
        }

        sourceCalculator.Add("FunctionsTransformedToProcedures", 1);
    }

    public SqlDataDefinitionLanguage TransformUserDefinedFunction(ICompound node, SqlName functionName, SqlName originalFunctionName, string key, OraToSnowContext ctx)
    {
        // A null original name falls back to the new name, so the procedural body below receives
        // the same name twice.
        originalFunctionName ??= functionName;

        SqlReturnsType returnsType = GetReturnsType(node, ctx);
        Option<SqlParameterList> parameterList = GetParametersList(node);

        // The lookup result decides the dispatch below; when it fails, none of the specialized
        // branches run and a procedure is emitted.
        var hasFunctionTransformation = UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
            ctx.UserDefinedFunctionTargetTransformation,
            key,
            out var transformationType);
        var commentClause = objectTaggingProvider.GetObjectTagComment(ctx);
        var shouldMigrateToSnowScript = ctx.ShouldMigrateToSnowScript;
        // SnowScript migration selects SQL, otherwise JavaScript; this language is used for both
        // the SnowScript function and the procedure.
        var functionLanguage = shouldMigrateToSnowScript
            ? LanguageName.SQL
            : LanguageName.Javascript;

        if (hasFunctionTransformation)
        {
            // Table function and SnowScript function targets return directly and skip the
            // procedure path.
            if (transformationType is FunctionTargetTransformation.ToSqlTableFunction)
                return TransformNodeToSqlTableFunction(node, functionName, parameterList, commentClause, ctx);

            if (transformationType is FunctionTargetTransformation.ToSsFunction)
            {
                return TransformNodeToSsFunction(node, functionName, returnsType, parameterList, commentClause, ctx, functionLanguage);
            }

            if (transformationType == FunctionTargetTransformation.SQLFunction)
            {
                var sqlFunction = TransformNodeToSqlFunction(node, functionName, returnsType, parameterList.Value, commentClause, ctx);

                // A null result falls through the remaining checks to the procedure path, so the
                // function is emitted as a procedure instead.
                if (sqlFunction is not null)
                {
                    return sqlFunction;
                }
            }

            if (transformationType == FunctionTargetTransformation.ToJsFunction)
                return TransformNodeToJsFunction(node, ctx, functionName, originalFunctionName, returnsType, parameterList.Value, commentClause);
        }

        SqlRoutineBody? body = null;

        // The routine body is reused as it stands only under SnowScript migration for SQL function
        // fallbacks and procedures; every other case builds a procedural body using the
        // Pascal-format names.
        if (shouldMigrateToSnowScript &&
            transformationType is FunctionTargetTransformation.SQLFunction or FunctionTargetTransformation.ToSsProcedure)
        {
            body = GetRoutineBody(node);
        }
        else
        {
            body = OraProceduralTransformationUtils.GetProceduralBody(
                node,
                functionName.GetName(NameFormat.Pascal),
                originalFunctionName.GetName(NameFormat.Pascal),
                ctx,
                out _,
                true);
        }

        var procedure = OraProceduralTransformationUtils.EmitSfProcedure(
            functionName,
            parameterList.Value,
            returnsType,
            body,
            ctx,
            commentClause,
            functionLanguage);

        // The EWI is attached only when a function definition start is found; the original node is
        // cast to ISqlFunctionDefinition, so it has to be one at this point.
        var functionDefinitionStart = GetFunctionDefinitionStart(ctx);
        if (functionDefinitionStart is not null)
        {
            UdfToProcedureHelper.AddUdfTransformedToProcedureEwi(
                ewiProcessor,
                procedure,
                (ISqlFunctionDefinition)ctx.OriginalNode,
                functionDefinitionStart,
                ctx);
        }

        return procedure;
    }

    /// <summary>
    /// Emits the function as a <c>CREATE OR REPLACE FUNCTION</c> with the given language,
    /// the optional comment clause and the routine body of the node.
    /// </summary>
    private static SqlCreateFunction TransformNodeToSsFunction(
        ICompound node,
        SqlName functionName,
        SqlReturnsType returnsType,
        Option<SqlParameterList> parameterList,
        SfCommentClause? commentClause,
        OraToSnowContext ctx,
        LanguageName language)
    {
        // The node's routine body becomes the function body without change.
        var routineBody = GetRoutineBody(node);

        var sfEmit = SfEmit.Instance;
        var sql = SqlEmit.Instance;

        SqlLanguageClause languageClause = sql.LanguageClause(
            sfEmit.SpecificLanguague(sfEmit.LanguagueNameKeyword(
                language)));

        // Characteristics are emitted with the language clause first and the comment clause after
        // it when one is given.
        var characteristics = new List<ISqlRoutineCharacteristic> { languageClause };

        if (commentClause is not null)
        {
            characteristics.Add(commentClause);
        }

        // OR REPLACE is the only start option, and no dispatch clause is set.
        var transform = sql.CreateFunction(
            functionStart: sql.CreateFunctionStart(Sequence.Create<SqlStartOption>(sql.OrReplace())),
            schemaQualifiedRoutineName: functionName,
            parameterList: parameterList.Value,
            returnsClause: sql.ReturnsClause(returnsType),
            specs: characteristics.ToSeq(),
            dispathClause: null,
            body: routineBody);

        // Decorations of the routine body are copied onto the created function before it is
        // returned.
        ctx.CurrentItem.SourceBuilder.CopyDecorations(transform, routineBody);
        return transform;
    }
}

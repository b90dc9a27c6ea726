/*
 * Builds Snowflake CREATE FUNCTION and CREATE PROCEDURE nodes from T-SQL routine definitions. A
 * function body becomes either a Snowflake scripting block or a JavaScript program, and a
 * procedure body always goes through the JavaScript path. For each body, a child context copies
 * the parent context's shared services, a top-down transformer picked by a contract string fills a
 * Target, and that Target's builder yields the new body. When no body comes back, a single-space
 * string body is emitted with a BodyCouldNotBeTranspiled or ProcedureBodyCouldNotBeTranspiled
 * issue naming the routine and its start line. Header, parameter-list and AS/BEGIN/END comments
 * are moved onto the generated nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Tools.Transform;
using LanguageName = Miberia.SnowFlake.Sql.Ast.LanguageName;

namespace Miberia.Snow.TSqlToSnow.Utils;

public static class TSqlRoutineEmitter
{
    /// <summary>
    /// Shared emitter singletons used to build every node below.
    /// </summary>
    private static readonly SfEmit Sf = SfEmit.Instance;
    private static readonly SqlEmit SqlEmit = Miberia.AnsiSql.AST.SqlEmit.Instance;
    private static readonly TSqlEmit TSqlEmit = Miberia.Transact.Sql.Ast.TSqlEmit.Instance;

    /// <summary>
    /// Picks the body translation by target language. JavaScript uses the JavaScript transformer,
    /// and any other language gets a scripting body. Either way, the result goes to EmitFunction,
    /// so the signature and returns clause come from node unchanged.
    /// </summary>
    public static SqlDataDefinitionLanguage GetCreateFunction(SqlCreateFunction node, TSqlToSnowContext ctx,
        LanguageName language, SfCommentClause comment = null)
    {
        var funcName = node.SchemaQualifiedRoutineName.GetName();
        var startLine = ctx.LocationService.GetNodeStartLine(node, ctx.CurrentFileLocator);
        SqlRoutineBody body = null;
        // Non-JavaScript languages take the scripting path, whose statements are wrapped in a
        // $$-delimited block.
        if (language != LanguageName.Javascript)
        {
            var textBody = GetTextBodyForFunction(node, ctx, "TSql->Snow");
            if (textBody != null)
            {
                var scriptBody = Sf.DoubleDollarSignBody(textBody.Statements);
                body = Sf.RoutineBody(scriptBody);

                // Decorations attached to the transformed body, such as issue comments, are
                // carried onto the new routine body so they are not lost in the rewrap.
                ctx.CurrentItem.SourceBuilder.CopyDecorations(body, textBody);
            }
        }
        else
        {
            var jsProgram = GetJSTextBodyForProcedure(node, ctx, funcName, "TSql->Javascript");
            // A null program falls through to the string-body fallback below.
            body = jsProgram != null ? Sf.ProcedureJsBody(jsProgram) : null;
        }

        SqlDataDefinitionLanguage result;
        if (body != null)
        {
            result = EmitFunction(node, language, body, comment: comment);
        }
        else
        {
            // The fallback body is a single space. The issue above it names the function and its
            // source start line, so the output still contains a CREATE FUNCTION that points at the
            // untranslated code.
            var asStringBody = Sf.AsStringBody(" ");
            ctx.EwiProcessor.AddEwiDecoration(asStringBody, ctx, IssueName.BodyCouldNotBeTranspiled, CommentPos.Above,
                args: [funcName, startLine.ToString()]);
            result = EmitFunction(node, language, asStringBody, comment: comment);
        }

        return result;
    }

    /// <summary>
    /// Translates a procedure body to JavaScript and emits it through EmitProcedureCaller. That
    /// call reads ctx.ProcedureExecutedAsOwner for the EXECUTE AS clause, and the flag is then
    /// cleared so it does not carry over to the next procedure.
    /// </summary>
    public static SfCreateProcedure GetCreateProcedure(SqlDataDefinitionLanguage node, SqlName routineName,
        SqlParameterList parameterlist, TSqlToSnowContext ctx,
        Dictionary<CommentPos, List<IComment>> headerComments, SfCommentClause comment)
    {
        var funcName = routineName.GetName();
        var startLine = ctx.LocationService.GetNodeStartLine(node, ctx.CurrentFileLocator);
        var jsbody = GetJSTextBodyForProcedure(node, ctx, funcName, "TSql->Javascript");
        // The parameter list is rebuilt from the original declarations. When parameterlist is
        // null, a null declaration list is passed.
        var jsparameterList =
            SqlEmit.ParameterList(parametersDeclarionList: parameterlist?.ParametersDeclarionList);

        if (parameterlist != null)
        {
            // Comments are cut from the original parameter list (passed by ref) and re-attached to
            // the rebuilt list, so each comment ends up in one place.
            var movedComments =
                CommentUtils.CutNodeComments(ref parameterlist, EmbeddedCommentsBehavior.None);
            jsparameterList = jsparameterList.AddOriginalComments(movedComments);
        }

        var procedures = EmitProcedureCaller(jsbody, routineName, startLine, jsparameterList, ctx, headerComments,
            comment);

        ctx.ProcedureExecutedAsOwner = false;

        return procedures;
    }

    /// <summary>
    /// Runs the function-to-SQL transformer chosen by contract over node. Any exception is caught
    /// and turned into a not-generated body, so callers get a body object rather than an exception.
    /// </summary>
    public static TSqlRoutineBody GetTextBodyForFunction(SqlCreateFunction node, TSqlToSnowContext ctx, string contract)
    {
        try
        {
            var transformer =
                ctx.TransformationVisitors
                    .GetTopDownTransformer<TSqlFunctionToSqlContext>(
                        contract);

            // The child context is built from ctx with ctx.FunctionPattern, and Init binds it to
            // the target that the transformer fills.
            var subctx = CreateFunctionToSqlContext(node, ctx, ctx.FunctionPattern);
            var target = new Target<TSqlRoutineBody>();
            subctx.Init(target);
            transformer.Execute(node, subctx, ctx);

            node.SetShouldIgnoreRemovedNodes(ctx.ItemInstance);

            return GetFunctionRoutineBody(node, target, subctx, ctx);
        }
        catch
        {
            return BuildNotGeneratedBody(node, ctx);
        }
    }

    /// <summary>
    /// Copies the parent context's shared services into a fresh function context. Two values are
    /// computed here rather than copied: the CTE names and the declared parameter types.
    /// </summary>
    public static TSqlFunctionToSqlContext CreateFunctionToSqlContext(SqlCreateFunction node, TSqlToSnowContext ctx,
        FunctionPatternInfo functionPattern)
    {
        var originalNode = node;
        // Declared parameter types are read from ctx.OriginalNode when it is a SqlCreateFunction,
        // and otherwise from node itself.
        if (ctx.OriginalNode is SqlCreateFunction original)
        {
            originalNode = original;
        }
        var subContext = new TSqlFunctionToSqlContext(ctx.EwiManager, ctx.LocationService, ctx.ExceptionHandler)
        {
            AssessmentState = ctx.AssessmentState,
            Logger = ctx.Logger,
            CustomDatabaseName = ctx.CustomDatabaseName,
            CustomSchemaName = ctx.CustomSchemaName,
            SourceLanguage = ctx.SourceLanguage,
            SourceCteNames = node.DescendentCompounds(false).OfType<SqlCommonTableExpression>().Select(cte => cte.QueryName.GetName(NameFormat.DefaultOriginal).Trim('"')).ToHashSet(StringComparer.OrdinalIgnoreCase),
            ItemInstance = ctx.ItemInstance,
            SymbolResolver = ctx.SymbolResolver,
            UdfManager = ctx.UdfManager,
            FunctionDependenciesGraph = ctx.FunctionDependenciesGraph,
            FunctionFoldAdmissions = ctx.FunctionFoldAdmissions,
            FunctionCallCycles = ctx.FunctionCallCycles,
            CodeUnitInformationHierarchy = ctx.CodeUnitInformationHierarchy,
            UseScopeHandler = ctx.UseScopeHandler,
            CurrentFileLocator = ctx.CurrentFileLocator,
            CodeModelWriter = ctx.CodeModelWriter,
            FunctionPattern = functionPattern,
            TransformationVisitors = ctx.TransformationVisitors,
            AssessmentSetup = ctx.AssessmentSetup,
            TopLevelsInformation = ctx.TopLevelsInformation,
            EnclosingFunctionName = node.SchemaQualifiedRoutineName,
            DeclaredParameterTypes = TSqlDeclaredParameterTypeReader.Read(originalNode),
        };
        // SourceCteNames holds every CTE name found in node with surrounding double quotes
        // trimmed, compared case-insensitively. For example, a CTE written as "Totals" is stored
        // as Totals and also matches totals.
        return subContext;
    }

    /// <summary>
    /// Runs the T-SQL-to-JavaScript transformer over node and returns the built program. It returns
    /// null when the transformer throws or when no builder was produced.
    /// </summary>
    public static JSProgram GetJSTextBodyForProcedure(SqlCompound node, TSqlToSnowContext ctx, string procedureName,
        string contract)
    {
        try
        {
            var transformer =
                ctx.TransformationVisitors
                    .GetTopDownTransformer<TSqlToJSContext>(
                        contract);

            // Unlike the function path, this context also carries the bulk-insert manager, name
            // generator, visited output tables, embedded code start line and the UDF target
            // transformation from ctx.
            var subctx = new TSqlToJSContext(ctx.EwiManager, ctx.ParsingErrorMessageCustomizer, ctx.ExceptionHandler,
                ctx.LocationService)
            {
                AssessmentState = ctx.AssessmentState,
                CustomDatabaseName = ctx.CustomDatabaseName,
                CustomSchemaName = ctx.CustomSchemaName,
                ItemInstance = ctx.ItemInstance,
                ParentFileName = ctx.ParentFileName,
                RoutineName = procedureName,
                SymbolResolver = ctx.SymbolResolver,
                TransformationVisitors = ctx.TransformationVisitors,
                UdfManager = ctx.UdfManager,
                CodeUnitInformationHierarchy = ctx.CodeUnitInformationHierarchy,
                CodeModelWriter = ctx.CodeModelWriter,
                Logger = ctx.Logger,
                CurrentFileLocator = ctx.CurrentFileLocator,
                BulkInsertManager = ctx.BulkInsertManager,
                NameGenerator = ctx.NameGenerator,
                VisitedOutputTables = ctx.VisitedOutputTables,
                FunctionDependenciesGraph = ctx.FunctionDependenciesGraph,
                FunctionFoldAdmissions = ctx.FunctionFoldAdmissions,
                AssessmentSetup = ctx.AssessmentSetup,
                EmbeddedCodeStartLine = ctx.EmbeddedCodeStartLine,
                TopLevelsInformation = ctx.TopLevelsInformation,
                UserDefinedFunctionTargetTransformation = ctx.UserDefinedFunctionTargetTransformation,
            };
            var target = new Target<JSProgram>();
            subctx.Init(target);

            // Here SetShouldIgnoreRemovedNodes runs before the transformer executes, whereas the
            // function path calls it after.
            node.SetShouldIgnoreRemovedNodes(ctx.ItemInstance);
            transformer.Execute(node, subctx, ctx);
            return GetJsProgram(target);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Collects comments from the AS, BEGIN and optional END tokens of the function body, keyed by
    /// position. node.Body must be a TSqlRoutineBody, because the cast throws otherwise.
    /// </summary>
    public static Dictionary<CommentPos, List<IComment>> AddCommentsToFunction(SqlCreateFunction node,
        IBuilderSlot target)
    {
        var body = (TSqlRoutineBody)node.Body;
        var comments = new Dictionary<CommentPos, List<IComment>>();
        // AS and BEGIN comments include embedded comments, while END comments are taken without
        // them.
        var aasComments = body.Aas.Value.CopyNodeComments(EmbeddedCommentsBehavior.All);
        var beginComments = body.Begin.Value.CopyNodeComments(EmbeddedCommentsBehavior.All);
        MergeComments(ref comments, aasComments);
        MergeComments(ref comments, beginComments);

        // END comments are merged only when the body has an END token.
        if (body.End_.HasValue)
        {
            var endComments = body.GetEnd().CopyNodeComments(EmbeddedCommentsBehavior.None);
            MergeComments(ref comments, endComments);
        }

        return comments;
    }

    /// <summary>
    /// Merges comment lists by position. A list for an existing key is extended in place, while a
    /// new key takes the incoming list object itself. For example, if AS gives Above:[a] and BEGIN
    /// gives Above:[b], the AS list becomes [a, b].
    /// </summary>
    public static void MergeComments(ref Dictionary<CommentPos, List<IComment>> mergedComments,
        Dictionary<CommentPos, List<IComment>> comments)
    {
        // A null source dictionary leaves mergedComments unchanged.
        if (comments is null)
        {
            return;
        }

        foreach (var comment in comments)
        {
            if (mergedComments.TryGetValue(comment.Key, out var currentCommentList))
            {
                currentCommentList.AddRange(comment.Value);
            }
            else
            {
                mergedComments.Add(comment.Key, comment.Value);
            }
        }
    }

    /// <summary>
    /// Assembles the CREATE OR REPLACE PROCEDURE. The language and return type follow
    /// ctx.ShouldMigrateToSnowScript, and the EXECUTE AS mode and SECURE option follow context
    /// flags.
    /// </summary>
    public static SfCreateProcedure EmitProcedure(SqlName routineName, SqlParameterList sqlParameterList,
        TSqlToSnowContext ctx, SqlRoutineBody body,
        Dictionary<CommentPos, List<IComment>> headerComments, SfCommentClause comment)
    {
        SqlRoutineBody procedureBody = body;
        var provider = TSqlNameProvider.ForRoutineName(ctx, routineName);
        var routine_characteristics = new List<ISqlRoutineCharacteristic>();

        // Without scripting migration, the procedure is JavaScript returning a string type.
        var language = LanguageName.Javascript;

        SqlDataType dataType = Sf.StringType();
        if (ctx.ShouldMigrateToSnowScript)
        {
            language = LanguageName.SQL;
            if (ctx.ResultSetToReturnDeclaration?.Count > 0)
            {
                // Scripting procedures that return result sets return a table when there is
                // exactly one set and an array when there are several; example: 1 gives TABLE(), 3
                // gives array.
                dataType = ctx.ResultSetToReturnDeclaration.Count == 1
                    ? SqlEmit.SimpleDataType(TSqlEmit.TypeAliasKeyword(TSqlTypeAlias.Table),
                        SqlEmit.DataTypeSize())
                    : Sf.ArrayType();
            }
            else
            {
                // Scripting procedures with no declared result sets return a string type.
                dataType = SqlEmit.SimpleDataType(SqlEmit.TypeAliasKeyword(SqlTypeAlias.String), null);
            }
        }

        // ctx.ProcedureExecutedAsOwner selects EXECUTE AS OWNER; otherwise the procedure uses
        // EXECUTE AS CALLER.
        var asOwner = ctx.ProcedureExecutedAsOwner
            ? Sf.ExecuteAsClause(Sf.Owner())
            : Sf.ExecuteAsClause(Sf.Caller());

        // Characteristics are added in this order: language clause, then the optional comment
        // clause, then the EXECUTE AS clause.
        routine_characteristics.Add(SqlEmit.LanguageClause(Sf.SpecificLanguague(Sf.LanguagueNameKeyword(language))));
        if (comment != null)
        {
            routine_characteristics.Add(comment);
        }
        routine_characteristics.Add(asOwner);
        // Header comments are attached only for scripting and JavaScript bodies. Any other body
        // type, such as the string fallback, is used as given without them.
        if (body is SfRoutineBody sfBody)
        {
            procedureBody = AddHeaderCommentsToProcedureBody(sfBody, headerComments);
        }
        else if(body is SfProcedureJsBody jsBody)
        {
            procedureBody = AddHeaderCommentsToProcedureBody(jsBody.ProcedureBody, headerComments);
        }
        
        var startOptions = new List<SqlStartOption>
        {
            SqlEmit.Instance.OrReplace()
        };
        // Encrypted source procedures are emitted with the SECURE option.
        if (ctx.ProcedureExecutedWithEncryption)
        {
            startOptions.Add(SfEmit.Instance.Secure());
        }

        // The name comes from the routine name provider. A null body becomes a "// Empty body"
        // string body, and a missing parameter list becomes an empty list.
        var procedure =
            Sf.CreateProcedure(
                procedureStart: SqlEmit.CreateProcedureStart(startOptions.ToSeq()),
                schemaQualifiedRoutineName: provider.GetNewName(routineName),
                returnsClause: SqlEmit.ReturnsClause(SqlEmit.ReturnsDataType(dataType)),
                routineBody: procedureBody ?? Sf.AsStringBody("// Empty body"),
                parameterList: sqlParameterList?.Copy(true, rpar: true,
                                trackerTokenSource: ctx) //It has to come from a different source tree to the original node
                            ?? SqlEmit.ParameterList(true, null, true),
                routineCharacteristics: Sequence.Create(routine_characteristics)
            );

        return procedure;
    }

    /// <summary>
    /// Attaches the flattened header comments to the first statement of a scripting body. The body
    /// is returned unchanged when it has no statements or there are no header comments.
    /// </summary>
    private static SqlRoutineBody AddHeaderCommentsToProcedureBody(SfRoutineBody body,
        Dictionary<CommentPos, List<IComment>> headerComments)
    {
        if (body.RoutineBody is not { HasValue2: true, Value2.Stats.IsEmpty: false } ||
            headerComments is null)
        {
            return body;
        }

        // The statements are copied into a list so that the first one can be replaced with its
        // commented version.
        var instructions = body.RoutineBody.Value2.Stats.ToList();

        var headerCommentsFlat = NodeCommentsUtils.GetFlatComments(headerComments);

        ISqlStatement firstInstruction = instructions[0];
        NodeCommentsUtils.AddOriginalComments(ref firstInstruction, headerCommentsFlat);
        instructions[0] = firstInstruction;

        // The $$ block is rebuilt from the updated statements and keeps the old block's own
        // comments. PreserveComments then carries over the outer body's comments.
        var newBody = Sf.RoutineBody(
            Sf
                .DoubleDollarSignBody(instructions)
                .AddOriginalComments(body.RoutineBody.Value2.CopyNodeComments(EmbeddedCommentsBehavior.All))
        );

        return CommentUtils.PreserveComments(body, newBody);
    }

    /// <summary>
    /// For JavaScript, the header comments go on the program node itself, which is then wrapped in
    /// a new procedure JS body.
    /// </summary>
    private static SqlRoutineBody AddHeaderCommentsToProcedureBody(JSProgram body, 
        Dictionary<CommentPos, List<IComment>> headerComments)
    {
        body = body.AddOriginalComments(headerComments);
        return Sf.ProcedureJsBody(body);
    }

    /// <summary>
    /// Emits the procedure with the JavaScript program as its body. When jsprogram is null, it
    /// falls back to a single-space string body flagged with ProcedureBodyCouldNotBeTranspiled,
    /// naming the routine and the line passed in.
    /// </summary>
    public static SfCreateProcedure EmitProcedureCaller(JSProgram jsprogram, SqlName routineName, int line,
        SqlParameterList sqlParameterList, TSqlToSnowContext ctx,
        Dictionary<CommentPos, List<IComment>> headerComments, SfCommentClause comment)
    {
        SfCreateProcedure procedure;
        if (jsprogram != null)
        {
            procedure = EmitProcedure(routineName, sqlParameterList, ctx,
                Sf.ProcedureJsBody(jsprogram), headerComments, comment);
        }
        else
        {
            var asStringBody = Sf.AsStringBody(" ");
            ctx.EwiProcessor.AddEwiDecoration(asStringBody, ctx, IssueName.ProcedureBodyCouldNotBeTranspiled,
                CommentPos.Above, args: [routineName.GetName(), line.ToString()]);
            procedure = EmitProcedure(routineName, sqlParameterList, ctx, asStringBody, headerComments, comment);
        }

        return procedure;
    }

    /// <summary>
    /// Emisión function
    /// </summary>
    public static SfCreateFunction EmitFunction(SqlCreateFunction node, LanguageName language,
        SqlRoutineBody program = null, string codeText = "// Empty body", SfCommentClause comment = null)
    {
        // The only characteristic is the language clause. The parameter list is rebuilt from the
        // node's declarations, and the returns clause is reused as is.
        IList<ISqlRoutineCharacteristic> procedure_characteristics = new List<ISqlRoutineCharacteristic>();
        procedure_characteristics.Add(SqlEmit.LanguageClause(Sf.SpecificLanguague(Sf.LanguagueNameKeyword(language))));
        return Sf.CreateFunction(
            SqlEmit.CreateFunctionStart(new SqlStartOption[] { SqlEmit.Instance.OrReplace() }),
            node.SchemaQualifiedRoutineName,
            SqlEmit.ParameterList(true, node.ParameterList.Value?.ParametersDeclarionList, true),
            node.ReturnsClause.Value,
            Sequence.Create(procedure_characteristics),
            body: program != null ? program : 
                          Sf.AsStringBody(codeText),
            commentClause: comment);
    }

    /// <summary>
    /// Turns a finished transformation into a body. A failed transformation gives the not-generated
    /// body, a missing builder gives null, and otherwise the builder's result is returned.
    /// </summary>
    private static TSqlRoutineBody GetFunctionRoutineBody(ICompound node,
        Target<TSqlRoutineBody> target,
        TSqlFunctionToSqlContext subContext,
        ToSnowContext parentContext
    )
    {
        TSqlRoutineBody result = null;
        if (subContext.FailedTransformation)
        {
            return BuildNotGeneratedBody(node, parentContext);
        }

        var builder = target.Builder;
        if (builder != null)
        {
            result = builder.Build();
        }

        return result;
    }

    /// <summary>
    /// Returns the built program, or null when the transformer set no builder.
    /// </summary>
    private static JSProgram GetJsProgram(Target<JSProgram> target)
    {
        JSProgram result = null;
        var builder = target.Builder;
        if (builder != null)
        {
            result = builder.Build();
        }

        return result;
    }

    /// <summary>
    /// Builds an empty T-SQL routine body. An issue is attached only when the context's original
    /// node is a SqlCreateFunction. The name and body come from that original, but the reported
    /// line is the start line of node.
    /// </summary>
    private static TSqlRoutineBody BuildNotGeneratedBody(ICompound node, ToSnowContext ctx)
    {
        var result = TSqlEmit.Instance.RoutineBody();
        if (ctx.OriginalNode is SqlCreateFunction originalNode)
        {
            var body = originalNode.Body.Value;
            var name = originalNode.SchemaQualifiedRoutineName.GetName();
            var line = ctx.LocationService.GetNodeStartLine(node, ctx.CurrentFileLocator);
            ctx.EwiProcessor.AddEwiDecoration(result, body, ctx, IssueName.BodyCouldNotBeTranspiled,
                CommentPos.Above, args: [name, line.ToString()]);
        }

        return result;
    }
}

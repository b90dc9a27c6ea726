/*
 * Prepares shared state for converting procedure and macro definitions, and emits the resulting
 * Snowflake procedure. Before children are visited, InitTopLevelDependencies puts procedure flags,
 * fresh out-parameter and cursor records, the dynamic result set count and the parameter symbols
 * on the replacer context. AfterChildren clears part of that state afterwards.
 * GetJsBodyForProcedure copies the replacer context into a JavaScript transformer context, runs
 * the "T12->Javascript" transformer over the body and builds the program, adding closing return
 * statements. EmitProcedure wraps a body as CREATE OR REPLACE PROCEDURE, choosing the language and
 * return type from the flags gathered meanwhile.
 */
namespace Miberia.Snow.T12ToSnow
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Transform;
    using Zenletia.JavaScript.AST;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using Miberia.SnowFlake.Sql.Ast;
    using Miberia.T12Data.Sql.Ast;

    /// <summary>
    /// Base Create Procedure Replacer.
    /// </summary>
    /// <typeparam name="TDelegator">Type of delegator</typeparam>
    /// <typeparam name="TResult">Type of result</typeparam>
    public abstract class TdBaseProcedureReplaceAstDelegate<TDelegator, TResult> : TdBaseTopLevelReplaceAstDelegate<TDelegator, TResult>
        where TDelegator : SqlDataDefinitionLanguage, ISqlNodeWithSignatureDefinition
        where TResult : SqlCreateProcedure
    {
        protected const string EmptyBodyExceptionString = "// Empty body due to an exception.";

        /// <summary>
        /// Imported with AllowDefault, so it is null when the container has no IOutParameterHelper
        /// export.
        /// </summary>
        internal readonly IOutParameterHelper OutParameterHelper;
        private readonly TdOutParameterTransformer OutParameterTransformer;
        public override bool PreserveInnerComments => false;

        /// <summary>
        /// Initializes a new instance of the <see cref="TdBaseProcedureReplaceAstDelegate{TDelegator,TResult}"/> class.
        /// </summary>
        /// <param name="outParameterHelper"> Process parameters with the option OUT or INOUT</param>
        [ImportingConstructor]
        protected TdBaseProcedureReplaceAstDelegate([Import(AllowDefault = true)] IOutParameterHelper outParameterHelper, TdOutParameterTransformer outParameterTransformer)
        {
            OutParameterHelper = outParameterHelper;
            OutParameterTransformer = outParameterTransformer;
        }

        /// <summary>
        /// Performs actions after having visited the node's children.
        /// </summary>
        /// <param name="node">The node that was visited</param>
        /// <param name="ctx">The transformation context.</param>
        protected override void AfterChildren(TDelegator node, T12ToSnowReplacerContext ctx)
        {
            // Undoes the procedure-only state set in InitTopLevelDependencies so a following
            // top-level statement is not treated as part of this procedure. OutParameterInfo and
            // CursorsWithReturnInformation are left as they are and replaced on the next init.
            ctx.IsProcedure = false;
            ctx.BindedVariablesForOpenCursor.Clear();
            ctx.ArgumentSymbols = null;

            base.AfterChildren(node, ctx);
        }

        protected override void InitTopLevelDependencies(
            TDelegator node,
            T12ToSnowReplacerContext ctx)
        {
            base.InitTopLevelDependencies(node, ctx);

            // Opens the scope that EndQueryLevelCollationScope closes in
            // AddQueryLevelCollationWarning.
            ctx.BeginQueryLevelCollationScope();
            ctx.IsProcedure = true;
            // A fresh OutParameterInfo per procedure keeps the out-parameter count and the
            // return-statement flag from carrying over from an earlier procedure.
            ctx.OutParameterInfo = new OutParameterInfo();
            ctx.OutParameterInfo.OutParameterCount = 0;
            ctx.OutParameterInfo.ProcedureHasReturnStatement = false;
            ctx.CursorsWithReturnInformation = new CursorsWithReturnInformation();
            // This is -1 when the node declares no parseable dynamic result set count, and
            // GetReturnType compares it against 1.
            ctx.NumberOfDynamicResultSets = this.GetNumberOfDynamicResultSets(node);

            // Nodes that are not named elements get an empty symbol set rather than null;
            // AfterChildren sets it back to null.
            ctx.ArgumentSymbols = node is ISqlNamedElement named ? SymbolUtils.GetProcedureParameterSymbols(
                ctx,
                named,
                out _) : new();
        }

        protected JSProgram BuildProcedureJsBody(Target<JSProgram> target, SqlCompound node, T12ToJsTransformerContext context, Transformer<T12ToJsTransformerContext> transformer, T12ToSnowReplacerContext ctx)
        {
            TransformStatementsInsideNode(node, context, transformer, target, ctx);

            var builder = target.Builder;

            // Yields null when the transformer context left no builder on the target.
            return builder == null ? null : builder.Build();
        }

        protected void CheckReturnStatementMacro(T12ToJsTransformerContext context, Target<JSProgram> target)
        {
            // A macro only gets a return when the transformation counted at least one dynamic
            // result and the target builder is a JSProgram builder. Otherwise the program is left
            // untouched.
            if (context.DynamicResults <= 0 || !(target.Builder is JSProgram.Builder builder))
            {
                return;
            }

            var jsEmit = JSEmit.Instance;

            // Appended after all transformed statements, so it becomes the last element of the
            // program.
            var jsReturn = jsEmit.Return(jsEmit.SingleAccess("tablelist"));
            builder.ElementsBuilder.Add(jsReturn);
        }

        /// <summary>
        /// Without script migration the procedure is emitted as JavaScript returning a string; with script
        /// migration it is emitted as SQL (Snowflake Scripting) and the return type comes from GetReturnType.
        /// </summary>
        protected virtual SfCreateProcedure EmitProcedure(SqlName procedureName, SqlRoutineBody routineBody, SqlParameterList parameterList, T12ToSnowReplacerContext context)
        {
            // Characteristics are added in order: the language, then any object-tag options, then
            // EXECUTE AS CALLER.
            var routineCharacteristics = new List<ISqlRoutineCharacteristic>();

            var language = Miberia.SnowFlake.Sql.Ast.LanguageName.Javascript;
            SqlDataType returnType = Sf.StringType();

            if (context.ShouldMigrateToSnowScript)
            {
                language = Miberia.SnowFlake.Sql.Ast.LanguageName.SQL;
                returnType = this.GetReturnType(context);
            }

            routineCharacteristics.Add(Sql.LanguageClause(Sf.SpecificLanguague(Sf
                .LanguagueNameKeyword(language))));

            //Process ObjectTags comments as DDL Options.
            ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(routineCharacteristics, context);

            routineCharacteristics.Add(Sf.ExecuteAsClause(Sf.Caller()));

            return Sf.CreateProcedure(
                Sql.CreateProcedureStart(new SqlStartOption[] { Sql.OrReplace() }),
                procedureName,
                Sql.ReturnsClause(Sql.ReturnsDataType(returnType)),
                routineBody,
                parameterList,
                routineCharacteristics);
        }

        protected JSProgram GetJsBodyForProcedure(SqlCompound node, T12ToSnowReplacerContext ctx, string procedureName)
        {
            var transformationVisitors = ctx.TransformationVisitors;

            // The context built below copies file, naming, symbol and assessment settings from the
            // replacer context. This lets the JavaScript output resolve names and report issues
            // the same way as the surrounding code.
            var transform = transformationVisitors.GetTopDownTransformer<T12ToJsTransformerContext>("T12->Javascript");
            var context = new T12ToJsTransformerContext(
                EwiProcessor,
                ctx.ParsingErrorMessageCustomizer,
                LocationService,
                exceptionHandler: ctx.ExceptionHandler)
            {
                CurrentTopObjectDetailsItem = ctx.CurrentTopObjectDetailsItem,
                CustomDatabaseName = ctx.CustomDatabaseName,
                CustomSchemaName = ctx.CustomSchemaName,
                ItemInstance = ctx.ItemInstance,
                ParentFileName = ctx.ParentFileName,
                ProcedureName = procedureName,
                SymbolResolver = ctx.SymbolResolver,
                TransformationVisitors = ctx.TransformationVisitors,
                CastTransformationObject = ctx.CastTransformationObject,
                IsScript = ctx.IsScript,
                UdfManager = ctx.UdfManager,
                CodeModelWriter = ctx.CodeModelWriter,
                OverrideInstanceAsFailed = ctx.OverrideInstanceAsFailed,
                PeriodDataTypeShouldBeSplitted = ctx.PeriodDataTypeShouldBeSplitted,
                CurrentFileLanguage = ctx.CurrentFileLanguage,
                CurrentFileLocator = ctx.CurrentFileLocator,
                EmbeddedCodeStartLine = ctx.EmbeddedCodeStartLine,
                CodeUnitInformationHierarchy = ctx.CodeUnitInformationHierarchy,
                CurrentFileType = ctx.CurrentFileType,
                TopLevelsInformation = ctx.TopLevelsInformation,
                AssessmentSetup = ctx.AssessmentSetup,
                UserDefinedFunctionTargetTransformation = ctx.UserDefinedFunctionTargetTransformation
            };

            var target = new Target<JSProgram>();
            // The context is bound to the target before transforming so the transformer writes
            // into target.Builder, which BuildProcedureJsBody then reads.
            context.Init(target);

            return BuildProcedureJsBody(target, node, context, transform, ctx);
        }

        protected void TransformStatementsInsideNode(SqlCompound node, T12ToJsTransformerContext context, Transformer<T12ToJsTransformerContext> transformer, Target<JSProgram> target, T12ToSnowReplacerContext parentContext)
        {
            if (node is SqlCreateProcedure createProcedureNode)
            {
                // Local variables and the return string are prepared before the transformer runs
                // so body statements can use them. The return statement is built afterwards, so it
                // lands after the transformed statements.
                LocalVariablesUtilities.AddLocalVarsToContext(createProcedureNode, context);

                var returnString = this.OutParameterTransformer.CheckReturnStatement(context, parentContext);

                Decorations.SetShouldIgnoreRemovedNodes(node, parentContext.ItemInstance);
                transformer.Execute(node, context, parentContext);

                this.OutParameterTransformer.BuildReturnStatement(target, context, returnString);
            }
            else if (node is TdCreateMacro)
            {
                // Macros get no local-variable or out-parameter handling, only a possible closing
                // return. Any other compound type leaves the target unchanged.
                transformer.Execute(node, context, parentContext);

                this.CheckReturnStatementMacro(context, target);
            }
        }

        private Location GetNodeLocation(SqlCompound node, T12ToJsTransformerContext context)
        {
            var location = new Location();

            if (node is SqlCreateProcedure createProcedureNode)
            {
                createProcedureNode.GetStart().GetLocation(context.CurrentFileLocator, ref location);
            }
            else if (node is TdCreateMacro tdCreateMacroNode)
            {
                tdCreateMacroNode.GetStart().GetLocation(context.CurrentFileLocator, ref location);
            }

            return location;
        }

        private int GetNumberOfDynamicResultSets(TDelegator node)
        {
            // Returns -1 for non-procedure nodes, for procedures without a dynamic result set
            // characteristic, and when the count text is not an integer. Only the first such
            // characteristic is read; for example, text "2" gives 2.
            if (node is not SqlCreateProcedure procedureNode)
            {
                return -1;
            }

            foreach (var child in procedureNode.RoutineCharacteristics)
            {
                if (child is SqlDynamicResultSetRoutineCharacteristic dynamicResultSetRoutineCharacteristic)
                {
                    return int.TryParse(dynamicResultSetRoutineCharacteristic.MaximumReturnedResultSet.Text, out var result) ? result : -1;
                }
            }

            return -1;
        }

        private SqlDataType GetReturnType(T12ToSnowReplacerContext ctx)
        {
            // The default is VARIANT. Exactly one returnable macro statement, or returnable
            // cursors with a count of 1, gives TABLE; more than one of either gives ARRAY.
            // Example: 0 macro statements, multiple returnable cursors and a count of 3 fail the
            // first test (count is not 1) and pass the second, giving ARRAY. With a count of -1
            // the result stays VARIANT.
            SqlDataType result = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Variant));

            if (ctx.MacroReturnableStatsCount == 1 || (ctx.CursorsWithReturnInformation.HasReturnableCursors && ctx.NumberOfDynamicResultSets == 1))
            {
                result = Sql.TableType(Sql.TableTypeColumnDefinition(null));
            }
            else if (ctx.MacroReturnableStatsCount > 1 || (ctx.CursorsWithReturnInformation.HasMultipleReturnableCursors && ctx.NumberOfDynamicResultSets > 1))
            {
                result = Sf.ArrayType();
            }

            return result;
        }
    }
}

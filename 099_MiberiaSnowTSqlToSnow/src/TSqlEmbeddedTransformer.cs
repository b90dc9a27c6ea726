/*
 * Transforms T-SQL held in strings by parsing it with the T-SQL script parser and running the
 * "TSql->Snow" replacer under a child context copied from the outer one. Parse keeps the root only
 * when parsing reported no errors. CreateContext reads that stored root, so it sees the latest
 * error-free parse or null. CreateContext also records facts about the parsed string on the item
 * instance and decides whether the string gets a scripting footing, which then changes how
 * EscapeTransformedCode quotes the output. TryTransformDataType and TransformAlterTableDefault
 * apply the same replacer directly to single nodes.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Zenletia.Parsers.Coco.Buffers;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Script.Parser;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.TSqlToSnow.DynamicSql;
using Miberia.Snow.TSqlToSnow.PreProcessRules;

namespace Miberia.Snow.TSqlToSnow
{
    public class TSqlEmbeddedTransformer<TContext> : EmbeddedTransformer<TContext, TSqlToSnowContext>
        where TContext : SearchState, ITSqlToSnowContext, ILocationContext
    {
        /// <summary>
        /// State shared between Parse and CreateContext. The root is null after a failed parse, and
        /// the footing flag is overwritten on every CreateContext call.
        /// </summary>
        private IAst lastParsedRoot;
        private bool lastStringHasScriptingFooting;

        public TSqlEmbeddedTransformer(TContext ctx, IAst source = null) : base(ctx, source) { }

        protected override string ReplaceContract => "TSql->Snow";

        protected override TSqlToSnowContext CreateContext(IDynamicSqlEwiInformation dynamicCollector = null)
        {
            // Passing null as the third constructor argument and copying the listed settings makes
            // the child context inherit the outer one's services and options.
            var ctx = new TSqlToSnowContext(Context.EwiManager, Context.LocationService, null)
            {
                AssessmentState = Context.AssessmentState,
                CodeModelWriter = Context.CodeModelWriter,
                CustomSchemaName = Context.CustomSchemaName,
                CustomDatabaseName = Context.CustomDatabaseName,
                SymbolResolver = Context.SymbolResolver,
                ParentFileName = Context.ParentFileName,
                TransformationVisitors = Context.TransformationVisitors,
                IsEmbeddedInProceduralBlock = true,
                ItemInstance = Context.ItemInstance,
                UdfManager = Context.UdfManager,
                CommentIfMissingDependencies = Context.CommentIfMissingDependencies,
                CodeUnitInformationHierarchy = Context.CodeUnitInformationHierarchy,
                FunctionDependenciesGraph = Context.FunctionDependenciesGraph,
                FunctionFoldAdmissions = Context.FunctionFoldAdmissions,
                NameGenerator = Context.NameGenerator,
                EmbeddedCodeStartLine = EmbeddedCodeStartLine + Context.EmbeddedCodeStartLine,
                DynamicCollector = dynamicCollector,
                ShouldMigrateToSnowScript = Context.ShouldMigrateToSnowScript,
            };
            // These properties come only from outer contexts of the matching types; otherwise the
            // child gets false or null.
            ctx.IsInsideProcedure = Context is ToSnowContext toSnowCtx && toSnowCtx.IsInsideProcedure;
            ctx.IsStringForExecuteStatement = Context.IsStringForExecuteStatement;
            ctx.IsOnlyExecutedString = (Context as TSqlToSnowContext)?.IsOnlyExecutedString;
            ctx.ExecutedStringParameters = (Context as TSqlToSnowContext)?.ExecutedStringParameters;
            ctx.UserDefinedFunctionTargetTransformation = Context.UserDefinedFunctionTargetTransformation;
            ctx.CopyTracker = Context as ICopyTrackerTokenSource;

            TSqlDynamicSqlDropIndexRecognizer.RecordSourceFacts(lastParsedRoot, ctx.ItemInstance);
            // Per-batch recorders visit the root itself when it is a batch, or every batch beneath
            // it.
            foreach (var batch in ParsedStringBatches(lastParsedRoot))
            {
                TSqlStatementVariableParameterCollector.RecordOnBatch(batch, ctx.ItemInstance);
                TSqlDeclareInitializerPlacement.MarkBatch(batch, ctx.ItemInstance);
            }
            TSqlJsonModifyNewValuePreprocess.RecordSourceFacts(lastParsedRoot, ctx.ItemInstance);
            TSqlUpdateStatementPreprocess.RecordSourceFacts(lastParsedRoot, ctx.ItemInstance);
            TSqlSystemObjectsModifyDateReadPreprocess.RecordSourceFacts(
                lastParsedRoot, ctx.ItemInstance, ctx.SymbolResolver);
            TSqlDynamicSqlRuntimeFragmentRecognizer.RecordSourceFacts(lastParsedRoot, ctx.ItemInstance);

            var toSnow = Context as TSqlToSnowContext;
            // Embedded cursor declarations are attributed to the outer context's original node
            // when that node is a compound, and to Source otherwise.
            ICompound cursorDeclarationOwner = null;
            if (toSnow?.GetOriginalNode() is ICompound originalNode)
                cursorDeclarationOwner = originalNode;
            else if (Source is ICompound source)
                cursorDeclarationOwner = source;
            TSqlDynamicCursorDeclarationRecognizer.RecordEmbeddedDeclaration(
                lastParsedRoot,
                cursorDeclarationOwner,
                ctx.ItemInstance);

            // The footing needs an execute-string context, a successful grant and framed
            // fragments. Short-circuiting means the grant is never attempted for strings that are
            // not for EXECUTE.
            lastStringHasScriptingFooting = ctx.IsStringForExecuteStatement
                && TSqlEmbeddedDynamicSqlPreparer.TryGrantScriptingFooting(
                    lastParsedRoot,
                    ctx,
                    toSnow,
                    out bool framedFragments)
                && framedFragments;
            // With a footing, the source string node is marked as a dynamic SQL scripting block
            // for the outer item.
            if (lastStringHasScriptingFooting && Source is ICompound stringSource)
                stringSource.SetDynamicSqlScriptingBlock(Context.ItemInstance);

            return ctx;
        }

        /// <summary>
        /// Literal diagnostics are delivered inline unless the outer context is a ToSnowContext
        /// inside a dynamic SQL block.
        /// </summary>
        public override bool DeliversLiteralDiagnosticsInline =>
            Context is not ToSnowContext { IsInsideDynamicSqlBlock: true };

        protected override string EscapeTransformedCode(string transformedCode)
        {
            if (lastStringHasScriptingFooting)
                // The code stays inside a string literal: double any
                // embedded quote.
                return transformedCode.Replace("'", "''");
            return base.EscapeTransformedCode(transformedCode);
        }

        protected override string CompleteTransformedCode(
            IAst root,
            string transformedCode,
            TSqlToSnowContext context)
        {
            // Only when the whole string was commented out is a SELECT NULL line appended after
            // trimming trailing whitespace; otherwise the text is returned unchanged.
            if (!TSqlDynamicSqlDropIndexRecognizer.IsCommentedOutWholeString(root, context))
                return transformedCode;
            return transformedCode.TrimEnd() + "\nSELECT NULL";
        }

        public SqlDataType TryTransformDataType(SqlDataType node, TSqlToSnowContext ctx)
        {
            var dataTypeReplacer = transformationVisitors.GetReplacer<TSqlToSnowContext>(ReplaceContract);
            // CreateContext builds a fresh child context and reruns the fact recorders on the last
            // parsed root. The result is null if the replacer produces something other than a data
            // type.
            var context = this.CreateContext();
            IAst root = node;
            dataTypeReplacer.Execute(ref root, context, ctx);

            return root as SqlDataType;
        }

        public List<TSqlDefaultConstraintDefinition> TransformAlterTableDefault(
            TSqlDefaultConstraintDefinition node,
            string alterTableTarget,
            TSqlToSnowContext ctx)
        {
            var replacer = transformationVisitors.GetReplacer<TSqlToSnowContext>(ReplaceContract);
            var context = CreateContext();
            // These flags are set before Execute so the replacer sees the ALTER TABLE target. The
            // result is the child context's collected default values.
            context.IsInsideAlterTable = true;
            context.AlterTableTarget = alterTableTarget;
            context.CopyTracker = ctx;

            IAst root = node;
            replacer.Execute(ref root, context, ctx);

            return context.DefaultConstraintValues;
        }

        protected override AstSource Parse(string code, string fileName)
        {
            var parser = new TSqlScriptParser(ParsingErrorMessageCustomizer)
            {
                DropNestedCommentCloses = true,
            };
            var result = parser.Parse(fileName, new StringBuffer(code));

            // Clearing first means a failed parse cannot leave an earlier string's root in place.
            lastParsedRoot = null;
            if (result != null && result.Errors.IsDefaultOrEmpty)
                lastParsedRoot = result.Root;

            return result;
        }

        private static IEnumerable<TSqlsBatch> ParsedStringBatches(IAst root)
        {
            if (root is TSqlsBatch directBatch)
                return new[] { directBatch };

            return root is ICompound compound
                ? compound.Descendants().OfType<TSqlsBatch>()
                : System.Array.Empty<TSqlsBatch>();
        }
    }
}

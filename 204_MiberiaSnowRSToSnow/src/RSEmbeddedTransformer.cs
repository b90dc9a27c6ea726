/*
 * Runs RS code found embedded inside an outer procedural block through the RS->Snow replacements:
 * the code is parsed with the RS parser, and a fresh RSToSnowContext is built for it from the
 * outer context. The new context takes over the outer context's services, naming settings and
 * assessment state, is flagged as embedded in a procedural block, and offsets its start line.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.RS.Sql.Parser;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

public class RSEmbeddedTransformer<TContext> : EmbeddedTransformer<TContext, RSToSnowContext>
    where TContext : Zenletia.Common.Tools.SearchState, IRSToSnowContext, ILocationContext
{
    public RSEmbeddedTransformer(TContext ctx, IAst? source = null) : base(ctx, source)
    {

    }

    protected override string ReplaceContract => "RS->Snow";
    protected override RSToSnowContext CreateContext(IDynamicSqlEwiInformation? dynamicCollector = null)
        => new RSToSnowContext(Context.EwiManager, Context.LocationService, null)
        {
            CustomSchemaName = Context.CustomSchemaName,
            CustomDatabaseName = Context.CustomDatabaseName,
            SymbolResolver = Context.SymbolResolver,
            TransformationVisitors = Context.TransformationVisitors,
            IsEmbeddedInProceduralBlock = true,
            CommentIfMissingDependencies = Context.CommentIfMissingDependencies,
            ItemInstance = Context.ItemInstance,
            EmbeddedCodeStartLine = Context.EmbeddedCodeStartLine + EmbeddedCodeStartLine,
            CodeUnitInformationHierarchy = Context.CodeUnitInformationHierarchy,
            CodeModelWriter = Context.CodeModelWriter,
            CurrentFileLocator = Context.CurrentFileLocator,
            DynamicCollector = dynamicCollector,
            ContextSource = ((AstSourceBuilder)Context.ItemInstance).Origin,
            AssessmentState = Context.AssessmentState,
            UserDefinedFunctionTargetTransformation = Context.UserDefinedFunctionTargetTransformation,
            UdfManager = Context.UdfManager,
        };

    protected override AstSource Parse(string code, string fileName)
        => new RSParser(ParsingErrorMessageCustomizer, false).Parse(fileName, new StringBuffer(code));
}

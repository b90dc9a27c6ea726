/*
 * Parses and transforms code that sits inside an Oracle procedural unit, using a child
 * OraToSnowContext built from the outer context. Settings and shared services are copied across.
 * Per-statement state is created fresh, so the embedded run does not share it with the outer one.
 * Parsing uses a new Oracle parser for each call.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco.Buffers;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;

namespace Miberia.Snow.OraToSnow;

public class OraEmbeddedTransformer<TContext> : EmbeddedTransformer<TContext, OraToSnowContext>
    where TContext : SearchState, IOraToSnowContext, ILocationContext
{
    public OraEmbeddedTransformer (TContext ctx, IAst? source = null) : base (ctx, source)
    {
    }

    /// <summary>
    /// This string matches the contract under which the Oracle replacers in this document are
    /// exported.
    /// </summary>
    protected override string ReplaceContract => "Ora->Snow";

    /// <summary>
    /// Two flags are always forced to true for embedded code: placeholder replacement and the
    /// embedded-in-procedural-block marker. CurrentSelect, ShouldNlssortBeConverted and
    /// ProceduralContext are new instances. EmbeddedCodeStartLine adds the outer and inner offsets,
    /// so an outer 10 and an inner 5 give 15. ItemInstance must be a RepositoryItemBuilder whose
    /// Origin is an IAstSource, or the casts throw.
    /// </summary>
    protected override OraToSnowContext CreateContext(IDynamicSqlEwiInformation? dynamicCollector = null)
    {
        var newCtx = new OraToSnowContext(Context.EwiManager, Context.LocationService, Context.ExceptionHandler)
        {
            AssessmentState = Context.AssessmentState,
            CustomSchemaName = Context.CustomSchemaName,
            CustomDatabaseName = Context.CustomDatabaseName,
            CodeModelWriter = Context.CodeModelWriter,
            TransformationVisitors = Context.TransformationVisitors,
            ReplaceOraPlPlaceHolderExpr = true,
            IsEmbeddedInProceduralBlock = true,
            ItemInstance = Context.ItemInstance,
            SymbolResolver = Context.SymbolResolver,
            CurrentSelect = new (),
            ShouldNlssortBeConverted = new (),
            Logger = Context.Logger,
            ContextSource = (IAstSource)((RepositoryItemBuilder)Context.ItemInstance).Origin,
            CommentIfMissingDependencies = Context.CommentIfMissingDependencies,
            UdfManager = Context.UdfManager,
            UserDefinedFunctionTargetTransformation = Context.UserDefinedFunctionTargetTransformation,
            ProcedureOrFunctionName = Context.ProcedureOrFunctionName,
            CurrentPackageName = Context.CurrentPackageName,
            ShouldTransformSynonyms = Context.ShouldTransformSynonyms,
            ShouldMigrateToSnowScript = Context.ShouldMigrateToSnowScript,
            EmbeddedCodeStartLine = Context.EmbeddedCodeStartLine + EmbeddedCodeStartLine,
            CodeUnitInformationHierarchy = Context.CodeUnitInformationHierarchy,
            ProceduralContext = new ProceduralContext(),
            AssessmentSetup = GetAssessmentSetup(Context),
        };
        return newCtx;
    }

    protected override AstSource Parse(string code, string fileName)
    {
        // A new parser is created on each call, and fileName is passed straight through to it.
        var parser = new OraParser(ParsingErrorMessageCustomizer, false);

        return parser.Parse(fileName, new StringBuffer(code));
    }

    /// <summary>
    /// Only these two context types carry an AssessmentSetup. Any other TContext yields null.
    /// </summary>
    private AssessmentSetup? GetAssessmentSetup(TContext context) =>
        context switch
        {
            OraToSnowContext oraToSnowContext => oraToSnowContext.AssessmentSetup,
            OraToJsContext oraToJsContext => oraToJsContext.AssessmentSetup,
            _ => null,
        };
}

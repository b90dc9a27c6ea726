/*
 * Supplies the Teradata pieces that the generic embedded transformer needs: the replace contract
 * string, a replacer context built from the enclosing context, and a Teradata parser for the
 * embedded text. The embedded code is parsed and then rewritten under the same options as the code
 * around it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment.Teradata;
using Miberia.T12Data.Sql.Parser;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Transformer specific to the T12 dialect (Teradata). It provides the replacer context, the
/// parser and the replace contract used when transforming embedded T12 code.
/// </summary>
/// <typeparam name="TContext">The context type. It must implement the Teradata context interface
/// so that Teradata statement definitions are available to the replacer.</typeparam>
public class TdEmbeddedTransformer<TContext> : EmbeddedTransformer<TContext, T12ToSnowReplacerContext>
    where TContext : SearchState, ITdToSnowContext, ILocationContext
{
    public TdEmbeddedTransformer(TContext ctx, IAst? source = null)
        : base(ctx, source) { }

    protected override string ReplaceContract => "T12->SqlSnow";

    /// <summary>
    /// Copies the enclosing context's settings so that embedded code is converted with the same
    /// options. Each call creates a new DynamicStore, so nested contexts never share one. The line
    /// offsets add up: an outer start of 10 plus an embedded offset of 5 gives 15. ItemInstance
    /// must be an AstSourceBuilder, or the cast for ContextSource throws.
    /// </summary>
    protected override T12ToSnowReplacerContext CreateContext(IDynamicSqlEwiInformation? dynamicCollector = null)
    {
        return new T12ToSnowReplacerContext(Context.EwiManager, Context.LocationService, null)
        {
            CustomSchemaName = Context.CustomSchemaName,
            PeriodDataTypeShouldBeSplitted = Context.PeriodDataTypeShouldBeSplitted,
            UsePeriodDatatype = Context.UsePeriodDatatype,
            CustomDatabaseName = Context.CustomDatabaseName,
            SymbolResolver = Context.SymbolResolver,
            ParentFileName = Context.ParentFileName,
            TransformationVisitors = Context.TransformationVisitors,
            CastTransformationObject = Context.CastTransformationObject,
            IsEmbeddedInProceduralBlock = true,
            Store = new DynamicStore(),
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
            UdfManager = Context.UdfManager
        };
    }

    protected override AstSource? Parse(string code, string fileName)
    {
        // The parser reports syntax errors through ParsingErrorMessageCustomizer.
        var parser = new TdParser(ParsingErrorMessageCustomizer, false);
        // The code is wrapped in an in-memory buffer. Parsing runs to the end because
        // CancellationToken.None is passed, and the result may be null.
        return parser.Parse(fileName, new StringBuffer(code), CancellationToken.None);
    }
}

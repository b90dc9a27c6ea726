/*
 * Turns a flow holding a fan-out sequence generator and at least two ordered targets into one
 * script: the sequence DDL, then for each target in order its Source Qualifier temp table (built
 * the first time that Source Qualifier is met) followed by the target's INSERT. Each INSERT reads
 * the shared temp table and swaps references to the generator's NEXTVAL port for a reference to
 * the sequence object's NEXTVAL. The injected compositor supplies both the Source Qualifier
 * translation and the Expression CTE. If any target cannot be resolved or rendered, the emit step
 * returns null rather than a partial script.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Exported under the same contract name that the script translator imports as a collection of
/// pipelines, so it is one of the candidates tried in turn.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcScriptingPipeline))]
public class InfPcSequenceFanOutScriptingPipeline : IInfPcScriptingPipeline
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private readonly IInfPcScriptingCompositor compositor;

    [ImportingConstructor]
    public InfPcSequenceFanOutScriptingPipeline(
        [Import("InfPcToDbtAndSnowflakeScripting")] IInfPcScriptingCompositor compositor)
    {
        // A missing compositor fails at construction instead of at the first composition.
        ArgumentNullException.ThrowIfNull(compositor);
        this.compositor = compositor;
    }

    /// <summary>
    /// The translator sorts pipelines by this value in ascending order, so pipelines with a lower
    /// Order are offered the flow first.
    /// </summary>
    public int Order => 100;

    public InfPcScriptingPipelineResult? TryCompose(
        IReadOnlyList<Transformation> transformations,
        IEtlIrToSnowflakeContext context)
    {
        // Only InfPC contexts carry the ordered target names and port resolution used below; any
        // other context declines, letting the translator try the next pipeline.
        if (context is not IInfPcEtlIrToSnowflakeContext infPcContext)
        {
            return null;
        }

        var targetOrder = infPcContext.OrderedTargetInstanceNames;
        // A null list or fewer than two target names means there is nothing to fan out to, so this
        // pipeline declines.
        if (targetOrder is not { Count: >= 2 })
        {
            return null;
        }

        // Only the first generator flagged as fan-out is used; it alone defines the sequence and
        // its NEXTVAL port.
        var baseSeqGen = transformations
            .OfType<InfPcSequenceGeneratorTransformation>()
            .FirstOrDefault(candidate => candidate.IsFanOut);

        return baseSeqGen is null
            ? null
            : InfPcScriptingPipelineSupport.CreatePipelineResult(
            EmitSequenceFanOutPipeline(transformations, baseSeqGen, infPcContext),
            Array.Empty<ISnowflakeEtlOrchestrationUnit>());
    }

    /// <summary>
    /// Emits the sequence fan-out pipeline: one declare-once fan-out sequence, one Source Qualifier
    /// temp-table build per distinct arm Source Qualifier, and one INSERT per target in the ordered
    /// target list. The NEXTVAL-port references in an arm's projections are substituted with
    /// sequence qualified NEXTVAL expressions. Returns <c>null</c> when any arm cannot be produced.
    /// </summary>
    private List<ISqlStatement>? EmitSequenceFanOutPipeline(
        IReadOnlyList<Transformation> nodes,
        InfPcSequenceGeneratorTransformation baseSeqGen,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // With no Source Qualifier anywhere in the flow, no temp table can feed the arms.
        if (nodes.OfType<SourceQualifier>().FirstOrDefault() is null)
        {
            return null;
        }

        var allTargets = nodes.OfType<TargetTransformation>().ToList();
        var orderedTargets = new List<TargetTransformation>();
        // The context's order sets the order of the INSERTs: for names ["T_B", "T_A"], T_B's
        // insert is emitted first. Names are matched without regard to case, the first matching
        // target wins, and any name with no target aborts the whole pipeline.
        foreach (var targetInstanceName in context.OrderedTargetInstanceNames)
        {
            var target = allTargets.FirstOrDefault(
                t => string.Equals(t.Name, targetInstanceName, StringComparison.OrdinalIgnoreCase));
            if (target is null)
            {
                return null;
            }

            orderedTargets.Add(target);
        }

        // A stage-unload target anywhere among the ordered targets aborts the pipeline, so no
        // script is produced for such flows.
        if (orderedTargets.Any(InfPcScriptingPipelineSupport.IsStageUnloadTarget))
        {
            return null;
        }

        // The base name goes into the DDL, while the derived object name is the one the NEXTVAL
        // references in every arm are qualified with.
        var sequenceName = InfPcSequenceGeneratorToSnowflakeTranslator.FanOutSequenceBaseName(baseSeqGen);
        var sequenceObjectName = InfPcSequenceGeneratorToSnowflakeTranslator.FanOutSequenceObjectName(sequenceName);

        // Every arm must resolve to a Source Qualifier; arms sharing one reuse its temp table.
        var armSourceQualifiers = new List<SourceQualifier>();
        // All arm Source Qualifiers are resolved before any SQL is built, and this list stays
        // index-aligned with orderedTargets for the loop below.
        foreach (var target in orderedTargets)
        {
            var armSourceQualifier = InfPcSequenceArmAnalyzer.FindArmSourceQualifier(target, context);
            if (armSourceQualifier is null)
            {
                return null;
            }

            armSourceQualifiers.Add(armSourceQualifier);
        }

        var statements = new List<ISqlStatement>();
        // The index is taken before adding so the marker wrapping covers only the statements this
        // node added.
        var sequenceStatementStart = statements.Count;
        // The sequence starts at the generator's current value, steps by its increment and
        // replaces any existing object of the same name.
        statements.Add(InfPcSequenceGeneratorToSnowflakeTranslator.BuildFanOutSequenceDdl(
            sequenceName,
            baseSeqGen.CurrentValue,
            baseSeqGen.IncrementBy,
            orReplace: true));
        InfPcScriptingPipelineSupport.WrapNodeStatementsWithMarkers(
            baseSeqGen,
            context,
            statements,
            sequenceStatementStart);

        // The CurrVal port is reported as not reproduced. The out values are read only while the
        // returned flag is true.
        var sequenceAssessmentAvailable = InfPcSequenceGeneratorToSnowflakeTranslator.TryRegisterFanOutBaseInstanceAssessment(
            baseSeqGen,
            context,
            currValReproduced: false,
            out var sequenceUnitId,
            out var sequenceAssessments);

        // Each Source Qualifier's temp table is emitted once. For example, if arms 1 and 3 share
        // SQ_A, SQ_A's table is emitted just before arm 1's insert, and arm 3 reuses its name
        // without emitting it again.
        var sharedTempTableByArm = new Dictionary<SourceQualifier, string>();
        for (var i = 0; i < orderedTargets.Count; i++)
        {
            var target = orderedTargets[i];
            var armSourceQualifier = armSourceQualifiers[i];

            if (!sharedTempTableByArm.TryGetValue(armSourceQualifier, out var sharedTempTableName))
            {
                // A Source Qualifier translation without a temp-table statement leaves the arm
                // with nothing to read from, so the pipeline aborts.
                var sourceQualifierResult = compositor.Translate(armSourceQualifier, context);
                if (sourceQualifierResult.TempTableStatement is null)
                {
                    return null;
                }

                // The table name comes from the naming convention applied to the Source
                // Qualifier's name, not from the translation result, so every arm sharing that
                // Source Qualifier references the same name.
                sharedTempTableName = InfPcInlineNamingConventions.TempTableForSourceQualifier(armSourceQualifier.Name);
                sharedTempTableByArm.Add(armSourceQualifier, sharedTempTableName);

                var tempTableStatementStart = statements.Count;
                statements.Add(sourceQualifierResult.TempTableStatement);
                InfPcScriptingPipelineSupport.WrapNodeStatementsWithMarkers(
                    armSourceQualifier,
                    context,
                    statements,
                    tempTableStatementStart);
            }

            // A target fed through an Expression takes the CTE-based route. Otherwise the insert
            // projects the temp-table columns directly and applies any filters on the path.
            var armExpression = InfPcSequenceArmAnalyzer.TryFindComputedArmExpression(target, context);
            ISqlStatement? insertStatement;
            if (armExpression is not null)
            {
                insertStatement = BuildFanOutComputedArmInsert(
                    target,
                    armExpression,
                    sequenceObjectName,
                    baseSeqGen.NextValPortName,
                    sharedTempTableName,
                    context);
            }
            else
            {
                insertStatement = InfPcSequenceArmSqlBuilder.BuildFanOutTargetInsert(
                    target,
                    sequenceObjectName,
                    baseSeqGen.NextValPortName,
                    sharedTempTableName,
                    context);
            }

            // One arm that cannot be built discards every statement gathered so far.
            if (insertStatement is null)
            {
                return null;
            }

            // Attach the sequence assessment to the first arm insert only.
            if (sequenceAssessmentAvailable)
            {
                // The generator's assessment issues are stacked onto the first insert that
                // succeeds. Clearing the flag keeps later arms from repeating them.
                insertStatement = context.AddStackedIssuesToElementForId(
                    insertStatement,
                    sequenceUnitId!,
                    sequenceAssessments!);
                sequenceAssessmentAvailable = false;
            }

            var insertStatementStart = statements.Count;
            statements.Add(insertStatement);
            InfPcScriptingPipelineSupport.WrapNodeStatementsWithMarkers(target, context, statements, insertStatementStart);
        }

        return statements;
    }

    /// <summary>
    /// Builds an arm insert for a target fed by an Expression: every target column is projected as
    /// <c>sd.&lt;source field&gt;</c> from an Expression CTE built over the Source Qualifier temp
    /// table, whose source data substitutes the sequence's NEXTVAL port with a sequence qualified
    /// NEXTVAL expression. Returns <c>null</c> when the arm cannot be rendered this way.
    /// </summary>
    private ISqlStatement? BuildFanOutComputedArmInsert(
        TargetTransformation target,
        ExpressionTransformation expr,
        string sequenceName,
        string nextValPortName,
        string tempTableName,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // Expressions that are not simply renderable are rejected before any work is done.
        if (!InfPcSequenceArmAnalyzer.IsSimplyRenderableExpressionArm(expr))
        {
            return null;
        }

        // Unlike the direct route, this shape has no WHERE clause, so a filter on the path would
        // be silently lost; the arm is refused instead.
        if (InfPcSequenceArmAnalyzer.CollectFiltersOnPath(target, context).Any())
        {
            // Filters on the path are not supported for this arm shape.
            return null;
        }

        var targetColumns = new List<string>();
        var projectionExpressions = new List<SqlExpr>();
        var sqInputFields = new List<string>();
        // Source fields are deduplicated without regard to case: "ID" and "id" are added once,
        // keeping the first spelling.
        var sqInputIdentityKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var usesExpressionOutputs = false;

        foreach (var column in target.OrderedTargetColumns)
        {
            var incomingEdge = InfPcScriptingPortResolver.FindIncomingEdgeForColumn(context, target, column.Name);
            if (incomingEdge is null)
            {
                continue;
            }

            var resolvedSourceField = InfPcScriptingPortResolver.ResolveIncomingSourceField(
                incomingEdge,
                column.Name);

            // Columns with no incoming link are left out entirely. Every linked column is read as
            // sd.<sanitized source field> from the Expression CTE.
            targetColumns.Add(column.Name);
            projectionExpressions.Add(
                InfPcSequenceArmSqlBuilder.BuildSdQualifiedProjection(resolvedSourceField, column.Name));

            // Columns coming from the Expression are already outputs of its CTE. Columns coming
            // from elsewhere must be carried through the source data as extra Source Qualifier
            // inputs.
            if (ReferenceEquals(incomingEdge.From?.Element, expr))
            {
                usesExpressionOutputs = true;
                continue;
            }

            if (sqInputIdentityKeys.Add(resolvedSourceField))
            {
                sqInputFields.Add(resolvedSourceField);
            }
        }

        // If no column comes from the Expression, this shape is not used and null is returned.
        if (!usesExpressionOutputs)
        {
            return null;
        }

        var sqInputExprs = sqInputFields
            .Select(field => (SqlExpr)Sql.SingleNameExpr(Sql.IdentMultipleLines(field)))
            .ToList();
        // When no extra inputs are needed, null is passed instead of an empty list.
        IEnumerable<SqlExpr>? requiredSqInputs = sqInputExprs.Count > 0 ? sqInputExprs : null;

        // For each Expression input, the override decides whether the input becomes the sequence's
        // NEXTVAL reference or keeps its default projection.
        var sourceDataCte = EtlSourceDataCteBuilder.BuildSourceDataCte(
            context,
            expr,
            tempTableName,
            additionalCols: requiredSqInputs,
            inputColumnProjectionOverride: column => BuildNextValProjectionOverride(
                column,
                expr,
                sequenceName,
                nextValPortName,
                context));

        var expressionCteName = InfPcInlineNamingConventions.CteName(expr.Name);
        // The extra Source Qualifier fields are passed along so the Expression CTE still exposes
        // them to the sd projection.
        var expressionCte = compositor.BuildExpressionCteOverSourceData(
            expr,
            context,
            sourceDataCte,
            sqInputFields,
            expressionCteName);
        if (expressionCte is null)
        {
            return null;
        }

        var targetTableName = TargetTranslatorBase.BuildQualifiedTargetName(target.Database,
            target.SchemaName,
            target.TableName ?? target.Name);
        // The insert selects from the Expression CTE under the sd alias, and that CTE is injected
        // into the insert's source query.
        return InfPcTargetSqlHelper.InjectCtesIntoInsertSource(
            TargetTranslatorBase.BuildInsert(
                targetTableName,
                targetColumns,
                projectionExpressions,
                expressionCteName,
                InfPcSequenceArmSqlBuilder.SourceDataAlias,
                whereClause: null),
            new[] { expressionCte });
    }

    /// <summary>
    /// Replaces an Expression input fed by the sequence's NEXTVAL port with a sequence qualified
    /// NEXTVAL expression; returns <c>null</c> for every other input.
    /// </summary>
    private static SqlExpr? BuildNextValProjectionOverride(
        Column input,
        ExpressionTransformation expr,
        string sequenceName,
        string nextValPortName,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // With no incoming edge the input name is kept, but the check below then fails, so the
        // input keeps its default projection.
        var incomingEdge = InfPcScriptingPortResolver.FindIncomingEdgeForColumn(context, expr, input.Name);
        var resolvedSourceField = input.Name;
        if (incomingEdge is not null)
        {
            resolvedSourceField = InfPcScriptingPortResolver.ResolveIncomingSourceField(incomingEdge, input.Name);
        }

        // Only an input linked from a fan-out sequence generator through the NEXTVAL port, compared
        // without regard to case, is replaced. Every other input keeps its default projection.
        if (incomingEdge?.From?.Element is InfPcSequenceGeneratorTransformation { IsFanOut: true }
            && string.Equals(resolvedSourceField, nextValPortName, StringComparison.OrdinalIgnoreCase))
        {
            // The result is <sequence object>.<NEXTVAL port>, with no alias; the surrounding
            // source-data projection supplies the column name.
            return Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(Sql.Ident(sequenceName)),
                Sql.SingleNameExpr(Sql.Ident(nextValPortName)));
        }

        return null;
    }
}

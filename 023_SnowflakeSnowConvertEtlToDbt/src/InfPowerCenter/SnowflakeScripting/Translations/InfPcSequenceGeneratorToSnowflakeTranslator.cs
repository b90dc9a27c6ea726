using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
using Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Snowflake Scripting translator for the Sequence Generator transformation.
///
/// <para>
/// <b>Fan-out</b> generators reference one shared <c>{DB}.{Schema}.{Name}_seq</c> sequence object,
/// created once with <c>CREATE OR REPLACE SEQUENCE ... START = &lt;CurrentValue&gt; INCREMENT = &lt;IncrementBy&gt;</c>,
/// and project <c>{Name}_seq.NEXTVAL</c> on top of the sibling data source.
/// </para>
///
/// <para>
/// <b>Single-consumer</b> generators number the rows of their sibling data source with
/// <c>&lt;Current&gt; + (ROW_NUMBER() OVER (ORDER BY &lt;order keys&gt;) - 1) * &lt;Increment&gt;</c> when the
/// order keys are available (or a file row number carries the order); otherwise they create a
/// sequence object through <c>EXECUTE IMMEDIATE</c> and reference its <c>NEXTVAL</c>.
/// </para>
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcSequenceGeneratorToSnowflakeTranslator : InfPcSequenceGeneratorTranslatorBase, IEtlIrElementToSnowflakeSqlTranslator
{
    internal const string FallbackDatabase = "YOUR_DB";
    internal const string FallbackSchema = "YOUR_SCHEMA";
    internal const string SequenceObjectSuffix = "_seq";

    private static SfEmit Sf => SfEmit.Instance;

    protected override ITranslationResult[] Translate(
        InfPcSequenceGeneratorTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // Only the Snowflake Scripting overload below is supported.
        throw new NotSupportedException(
            $"{nameof(InfPcSequenceGeneratorToSnowflakeTranslator)} is a Snowflake Scripting translator; invoke it through the IEtlIrToSnowflakeContext overload.");
    }

    public SnowflakeTranslationResult Translate(
        Transformation transformation,
        IEtlIrToSnowflakeContext context)
    {
        if (transformation is not InfPcSequenceGeneratorTransformation seqGen)
        {
            throw new InvalidOperationException(
                $"{nameof(InfPcSequenceGeneratorToSnowflakeTranslator)} received " +
                $"{transformation?.GetType().Name ?? "null"}; dispatch by TypeNameToApplyTo should prevent this.");
        }

        if (context is not IInfPcEtlIrToSnowflakeContext infPcContext)
        {
            throw new InvalidOperationException(
                $"{nameof(InfPcSequenceGeneratorToSnowflakeTranslator)} requires an " +
                $"{nameof(IInfPcEtlIrToSnowflakeContext)}; got {context?.GetType().Name ?? "null"}.");
        }

        // Fan-out generators share one sequence object across all of their consumers.
        if (seqGen.IsFanOut)
        {
            return TranslateFanOut(seqGen, infPcContext);
        }

        // Only the sibling node is needed here; the second tuple element is ignored.
        var (siblingSource, _) = FindSiblingSource(seqGen, infPcContext.DagPipeline);

        if (siblingSource is null)
        {
            throw new InvalidOperationException(
                $"Sequence Generator '{seqGen.Name}' has no sibling data source; cannot build inline SQL.");
        }

        // When the row order is known (order keys present on the sibling, or a file row number),
        // the sequence values are computed with ROW_NUMBER() instead of a sequence object.
        if (TryBuildPinnedOrderCte(seqGen, siblingSource, infPcContext) is {} pinned)
        {
            return SnowflakeTranslationResult.FromCte(pinned);
        }

        // Otherwise a sequence object is created at runtime and its NEXTVAL is projected.
        string runtimeSequenceName = FanOutSequenceObjectName(FanOutSequenceBaseName(seqGen));
        // Only a resetting, non-reusable generator recreates the object on every run so numbering
        // restarts at CurrentValue; in every other case an existing object is kept and its
        // numbering continues across runs.
        string createSql = seqGen.Reset && !seqGen.IsReusable
            ? "CREATE OR REPLACE SEQUENCE"
            : "CREATE SEQUENCE IF NOT EXISTS";
        var initializationStatement = InfPcTranslationHelpers.BuildExecuteImmediate(
            $"{createSql} {runtimeSequenceName} " +
            $"START = {seqGen.CurrentValue} INCREMENT = {seqGen.IncrementBy}");

        // The object name is the same fully qualified name the fan-out path uses, so a runtime
        // object and a fan-out object for the same base name refer to one sequence.
        var nextValue = NextValReference(seqGen, runtimeSequenceName);
        var nextValueCte = BuildNextValCte(seqGen, nextValue, siblingSource, infPcContext);
        // Native-sequence issues are attached to the translated element.
        var issues = ComputeNativeSequenceIssues(seqGen, infPcContext, currValReproduced: false);
        nextValueCte = infPcContext.AddStackedIssuesToElementForId(nextValueCte, seqGen.Id, issues);
        return new SnowflakeTranslationResult(
            nextValueCte,
            null,
            PreHookStatements: new[] { initializationStatement });
    }

    /// <summary>
    /// Builds the CTE that selects every column of the sibling data source plus
    /// <paramref name="nextValue"/> aliased as the generator's <c>NEXTVAL</c> port. The sibling CTE
    /// name comes from the context, falling back to the inline naming convention.
    /// </summary>
    private static SqlCommonTableExpression BuildNextValCte(
        InfPcSequenceGeneratorTransformation seqGen,
        SqlExpr nextValue,
        Transformation sibling,
        IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        // A sibling not yet registered in the context falls back to the inline naming convention,
        // which must produce the same name the sibling's own CTE uses.
        string siblingCteName = infPcContext.GetCteName(sibling.Id)
            ?? InfPcInlineNamingConventions.CteName(sibling.Name);

        // The value is aliased to the generator's NEXTVAL port name so downstream consumers bind
        // to it by that name.
        var selectColumnsExpr = Sql.ExprAlias(
            nextValue,
            Sql.AsClause(Sql.SimpleName(seqGen.NextValPortName), true));
        var projectionStar = Sql.SingleNameExpr("*");

        var innerSelectBody = Sql.SelectBody(
            columns: new Sequence<SqlExpr, SqlComma>(projectionStar, selectColumnsExpr),
            selectBodyClauses: new SqlSelectBodyClause[]
            {
                Sql.FromClause(
                    true,
                    new Sequence<SqlFromElement, SqlComma>(
                        Sql.TableOrQueryFactor(
                            Sql.SimpleName(siblingCteName)))),
            });

        var innerSelect = Sql.Select(innerSelectBody);

        string innerSelectName = infPcContext.GenerateCteName(seqGen);
        return Sql.CommonTableExpression(Sql.SimpleName(innerSelectName), innerSelect, null, null, true);
    }

    /// <summary>The <c>{sequenceObject}.NEXTVAL</c> qualified reference.</summary>
    private static SqlExpr NextValReference(InfPcSequenceGeneratorTransformation seqGen, string sequenceName)
    {
        return Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(sequenceName),
            Sql.SingleNameExpr(seqGen.NextValPortName));
    }

    /// <summary>
    /// Whether <paramref name="node"/> is a file row-number carrier for some sequence generator in
    /// this pipeline.
    /// </summary>
    internal static bool CarriesFileRowNumber(
        Transformation node, IInfPcEtlIrToSnowflakeContext context)
    {
        return context.DagPipeline.Nodes.Any(dagNode =>
            dagNode.Element is InfPcSequenceGeneratorTransformation carrierSeqGen &&
            ResolveFileRowNumberCarriers(carrierSeqGen, context).Contains(node));
    }

    /// <summary>
    /// Resolves the generator's <c>FileRowOrderPath</c> to pipeline nodes, each token matching
    /// exactly one node by name (case-insensitive). The first node must be a source qualifier
    /// reading a direct flat file without SQL override or dynamic binding and with a staged read;
    /// every later node must be a plain, non-reusable expression transformation without update
    /// strategy, local variables or stored procedure calls, and the last node must be the
    /// generator's data source. Any other shape yields no carriers.
    /// </summary>
    private static IReadOnlyList<Transformation> ResolveFileRowNumberCarriers(
        InfPcSequenceGeneratorTransformation seqGen, IInfPcEtlIrToSnowflakeContext context)
    {
        // Mapplet bodies and generators without a file-order path never pin order to a file row
        // number, so the caller falls back to order keys or a runtime sequence object.
        if (seqGen.FileRowOrderPath.Count == 0 || context.IsInMappletBody)
        {
            return Array.Empty<Transformation>();
        }

        var carriers = new List<Transformation>();
        foreach (string name in seqGen.FileRowOrderPath)
        {
            var matches = context.DagPipeline.Nodes
                .Where(dagNode => string.Equals(
                    dagNode.Element?.Name, name, StringComparison.OrdinalIgnoreCase))
                .ToList();
            // A path token that matches no node, or more than one node, makes the path ambiguous,
            // so the whole chain is rejected rather than partially resolved.
            if (matches.Count != 1)
            {
                return Array.Empty<Transformation>();
            }

            carriers.Add(matches[0].Element);
        }

        // The chain must start at a source qualifier that reads a direct flat file as-is; an
        // indirect list file, a SQL override or dynamic binding means the physical line order is
        // not the order the rows arrive in.
        if (carriers[0] is not SourceQualifier { FlatFileSource: { } source } sourceQualifier ||
            source.IsIndirectListFile ||
            !string.IsNullOrEmpty(sourceQualifier.SqlQuery) ||
            sourceQualifier.InfPcSession().NeedsDynamicBinding)
        {
            return Array.Empty<Transformation>();
        }

        var plan = InfPcFlatFileReadPlan.For(source, context.MappingName, context.FolderName, true);
        // Without a staged read there is no file row number to order by. A fixed-width sliced read
        // is only accepted when its source is line-sequential, because the && binds tighter than
        // the ||.
        if (plan is null || !plan.HasStageRead || plan.Kind == InfPcFlatFileReadKind.FixedWidthSliced
            && plan.Source is { IsLineSequential: false })
        {
            return Array.Empty<Transformation>();
        }

        // Every bridge after the source qualifier must forward the rows unchanged.
        for (int index = 1; index < carriers.Count; index++)
        {
            // The exact type check excludes subclasses of ExpressionTransformation, and local
            // variables or ":SP." stored procedure calls can depend on row state, so any of these
            // breaks the guarantee that rows pass through in file order.
            if (carriers[index] is not ExpressionTransformation expression ||
                expression.IsReusable ||
                expression.CarriedUpdateStrategy != null ||
                expression.GetType() != typeof(ExpressionTransformation) ||
                expression.OutputColumns.OfType<ColumnExpression>().Any(column =>
                    column.IsLocal || column.Expression.Contains(":SP.", StringComparison.OrdinalIgnoreCase)))
            {
                return Array.Empty<Transformation>();
            }
        }

        var (dataSource, _) = FindSiblingSource(seqGen, context.DagPipeline);
        // The last carrier has to be the very node the generator numbers, otherwise the file row
        // number would describe a different row stream than the one receiving sequence values.
        if (!ReferenceEquals(dataSource, carriers[carriers.Count - 1]))
        {
            return Array.Empty<Transformation>();
        }

        return carriers;
    }

    /// <summary>
    /// Builds the <c>&lt;Current&gt; + (ROW_NUMBER() OVER (ORDER BY &lt;keys&gt;) - 1) * &lt;Increment&gt;</c>
    /// CTE over the sibling data source. The keys are the file row number when the generator has
    /// file row-number carriers, otherwise the generator's order keys, which must all be columns
    /// of the sibling; returns <c>null</c> when no order can be established.
    /// </summary>
    private static SqlCommonTableExpression TryBuildPinnedOrderCte(
        InfPcSequenceGeneratorTransformation seqGen,
        Transformation sibling,
        IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        IReadOnlyList<OrderSpecifier> orderKeys = seqGen.OrderSpecifiers;
        // A file row number takes priority over the generator's own order keys and replaces them
        // entirely with an ascending "__file_row_number" key.
        if (ResolveFileRowNumberCarriers(seqGen, infPcContext).Count > 0)
        {
            orderKeys = [new OrderSpecifier("__file_row_number", OrderDirection.Ascending, false, false)];
        }
        else
        {
            IEnumerable<Column> siblingColumnList;
            if (sibling is SourceQualifier sourceQualifier)
            {
                // Source qualifiers expose only their connected output columns, so a key on an
                // unconnected port counts as missing.
                siblingColumnList = InfPcSourceQualifierTranslatorBase.GetConnectedOutputColumns(
                    sourceQualifier, infPcContext.DagPipeline, false);
            }
            else
            {
                siblingColumnList = sibling.Columns.Concat<Column>(sibling.OutputColumns);
            }

            var siblingColumns = siblingColumnList
                .Select(column => column.Name)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
            // An empty key list or any key missing from the sibling (compared case-insensitively)
            // means no deterministic order can be built, and null sends the caller to the
            // sequence-object path.
            if (orderKeys.Count == 0 || !orderKeys.All(key => siblingColumns.Contains(key.ColumnName)))
            {
                return null;
            }
        }

        var orderByValues = orderKeys.Select(key =>
        {
            // A key without a direction is treated as the enum default, and the nulls placement is
            // derived from that same direction.
            OrderDirection direction = key.Direction.GetValueOrDefault();
            Direction keyword = direction == OrderDirection.Descending ? Direction.Desc : Direction.Asc;
            SqlExpr columnExpr = Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(key.ColumnName, true));
            if (key.CaseInsensitive)
            {
                // Case-insensitive keys get a collation so the ORDER BY matches the legacy
                // comparison; each such key also raises a CaseInsensitiveSortOrder issue below.
                columnExpr = CaseSensitivityUtils.ApplyCollate(columnExpr, false);
            }

            return SqlEmit.Instance.OrderDirection(
                columnExpr,
                SqlEmit.Instance.AscDescDirection(keyword),
                InfPcSorterTranslatorBase.GetNullsDirection(direction, key.NullTreatedLow));
        }).ToArray();

        var rowNumber = Sql.CompositeFunction(
            Sql.SingleNameExpr(RowNumberFunctionName),
            Sql.ArgumentList(null),
            new ISqlPostFunction[]
            {
                Sql.OverExpression(
                    Sql.WindowNameOrSpecification(
                        Sql.WindowSpecification(null, null, Sql.OrderBy(orderByValues), null))),
            });

        // ROW_NUMBER starts at 1, so subtracting 1 makes the first row receive exactly
        // CurrentValue. With Current 100 and Increment 5, rows 1, 2, 3 get 100, 105, 110.
        var zeroBasedRowNumber = new SqlExpr[]
        {
            Sql.Minus(rowNumber, Sql.LiteralExpr(Sql.Literal(1))),
        };
        // Both values are emitted as LONG literals from their invariant-free ToString, so the
        // arithmetic runs in the warehouse, not in C#.
        var sequenceValue = Sql.Plus(
            Sql.LiteralExpr(Sql.Literal(seqGen.CurrentValue.ToString(), LiteralKind.Long)),
            Sql.Mult(
                Sql.ParenthesizedExpr(zeroBasedRowNumber),
                Sql.LiteralExpr(Sql.Literal(seqGen.IncrementBy.ToString(), LiteralKind.Long))));

        var issues = orderKeys
            .Where(key => key.CaseInsensitive)
            .Select(key => (IssueName.CaseInsensitiveSortOrder, new object[] { key.ColumnName }))
            .ToList();
        return infPcContext.AddStackedIssuesToElementForId(
            BuildNextValCte(seqGen, sequenceValue, sibling, infPcContext),
            seqGen.Id,
            issues);
    }

    /// <summary>
    /// Fan-out translation: reserves and creates the shared sequence object once, and projects its
    /// <c>NEXTVAL</c> on top of the sibling data source when there is one.
    /// </summary>
    private SnowflakeTranslationResult TranslateFanOut(
        InfPcSequenceGeneratorTransformation seqGen,
        IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        string runtimeSequenceName = FanOutSequenceObjectName(FanOutSequenceBaseName(seqGen));
        // The reservation makes the DDL appear only for the first consumer translated under this
        // name; later consumers get no pre-statement and reference the already created object.
        var initializationStatement = infPcContext.TryReserveFanOutSequence(runtimeSequenceName)
            ? BuildFanOutSequenceDdl(
                FanOutSequenceBaseName(seqGen),
                seqGen.CurrentValue,
                seqGen.IncrementBy)
            : null;

        var (siblingSource, _) = FindSiblingSource(seqGen, infPcContext.DagPipeline);
        // A fan-out generator with no data source still registers its assessment so the report
        // lists it, and emits only the DDL, if this call reserved it.
        if (siblingSource is null)
        {
            RegisterFanOutBaseInstanceAssessment(seqGen, infPcContext, currValReproduced: false);
            return new SnowflakeTranslationResult(
                Cte: null,
                FinalStatement: null,
                PreHookStatements: initializationStatement is null
                    ? null
                    : new ISqlStatement[] { initializationStatement });
        }

        // The fan-out base instance owns the native-sequence issues.
        var nextValueCte = AttachFanOutBaseInstanceAssessment(
            BuildNextValCte(seqGen, NextValReference(seqGen, runtimeSequenceName), siblingSource, infPcContext),
            seqGen,
            infPcContext,
            currValReproduced: false);

        return new SnowflakeTranslationResult(
            Cte: nextValueCte,
            FinalStatement: null,
            PreHookStatements: initializationStatement is null
                ? null
                : new ISqlStatement[] { initializationStatement });
    }

    internal static bool TryRegisterFanOutBaseInstanceAssessment(
        InfPcSequenceGeneratorTransformation seqGen,
        IInfPcEtlIrToSnowflakeContext context,
        bool currValReproduced,
        out string baseInstanceId,
        out IReadOnlyList<(IssueName Issue, object[] Args)> issues)
    {
        var fanOutBaseName = InfPcSeqGenFanOutExpander.BaseName(seqGen.Name);
        baseInstanceId = InfPcNameUtilities.FormatTransformationId(
            context.FolderName,
            context.MappingName,
            fanOutBaseName,
            "Sequence");
        context.AssessmentReportsServiceForContainer.RegisterSubtype(
            baseInstanceId,
            "Sequence");
        context.AssessmentReportsServiceForContainer.RegisterStatus(
            baseInstanceId,
            EtlReplatformStatus.Ready);

        issues = ComputeNativeSequenceIssues(seqGen, context, currValReproduced);

        // The prefix keeps this token from colliding with a sequence object name in the same
        // reservation set, so assessment registration and DDL emission are deduplicated
        // independently.
        string identityToken =
            "__seq_assessment__" + baseInstanceId;
        // Subtype and status are registered on every call, but only the first caller for a base
        // instance learns that it owns the issues.
        return context.TryReserveFanOutSequence(identityToken);
    }

    internal static T AttachFanOutBaseInstanceAssessment<T>(
        T compound,
        InfPcSequenceGeneratorTransformation seqGen,
        IInfPcEtlIrToSnowflakeContext context,
        bool currValReproduced)
        where T : class, ICompound
    {
        if (!TryRegisterFanOutBaseInstanceAssessment(
                seqGen,
                context,
                currValReproduced,
                out var baseInstanceId,
                out var issues))
        {
            // Later consumers of the same base instance return the compound untouched so issues
            // are not stacked more than once.
            return compound;
        }

        // Issues are attached only the first time the base instance is registered.
        return context.AddStackedIssuesToElementForId(compound, baseInstanceId, issues);
    }

    internal static void RegisterFanOutBaseInstanceAssessment(
        InfPcSequenceGeneratorTransformation seqGen,
        IInfPcEtlIrToSnowflakeContext context,
        bool currValReproduced)
    {
        TryRegisterFanOutBaseInstanceAssessment(
            seqGen,
            context,
            currValReproduced,
            out _,
            out _);
    }

    /// <summary>
    /// The <c>_seq</c>-suffixed sequence object name every fan-out consumer references, e.g.
    /// <c>YOUR_DB.YOUR_SCHEMA.DATE13_INSTANCE_seq</c>. Shared between the DDL and each
    /// <c>{Name}_seq.NEXTVAL</c> reference so they agree on the object.
    /// </summary>
    internal static string FanOutSequenceObjectName(string baseName)
    {
        // The database and schema are fixed fallback names, so every fan-out object lands in the
        // same placeholder location until the generated code is adjusted.
        return $"{FallbackDatabase}.{FallbackSchema}.{EtlNameUtilities.SanitizeIdentifier(baseName)}{SequenceObjectSuffix}";
    }

    internal static string FanOutSequenceBaseName(InfPcSequenceGeneratorTransformation seqGen)
    {
        var definitionName = InfPcSeqGenFanOutExpander.BaseName(
            InfPcSharedObjectNaming.ResolveDefinitionName(
                seqGen.DeclaringDefinitionName, seqGen.Name));
        // Generators declared in a folder get a folder-qualified name so same-named shared
        // definitions from different folders do not map to one sequence object.
        return string.IsNullOrWhiteSpace(seqGen.DeclaringFolderName)
            ? definitionName
            : InfPcSharedObjectNaming.BuildName(seqGen.DeclaringFolderName, definitionName);
    }

    /// <summary>
    /// Builds the fan-out object's <c>CREATE OR REPLACE SEQUENCE &lt;db&gt;.&lt;schema&gt;.&lt;name&gt;_seq START =
    /// Current INCREMENT = Increment</c> DDL, or <c>CREATE SEQUENCE IF NOT EXISTS</c> when
    /// <paramref name="orReplace"/> is false.
    /// </summary>
    internal static SfCreateSequence BuildFanOutSequenceDdl(
        string baseName,
        long currentValue,
        long incrementBy,
        bool orReplace = true)
    {
        // These must match the prefix built in FanOutSequenceObjectName, or the DDL and the
        // NEXTVAL references would name different objects.
        const string db = FallbackDatabase;
        const string schema = FallbackSchema;
        var dots = Sql.DotName(
            Sql.DotName(Sql.SimpleName(db), Sql.SimpleName(schema)),
            Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(baseName) + SequenceObjectSuffix));
        var startOption = Sql.SequenceGeneratorStartWithOption(
            Sql.SequenceGeneratorStartValue(
                Sql.SignedNumericLiteral(
                    Sql.Literal(currentValue.ToString(), LiteralKind.Long))),
            true);
        var incrementOption = Sql.SequenceGeneratorIncrementByOption(
            Sql.SequenceGeneratorIncrement(
                Sql.SignedNumericLiteral(
                    Sql.Literal(incrementBy.ToString(), LiteralKind.Long))),
            true);
        var options = new System.Collections.Generic.List<ISqlCommonSequenceGeneratorOption>
        {
            startOption,
            incrementOption,
        };

        // IF NOT EXISTS keeps an existing object and its current position; the default OR REPLACE
        // restarts it at currentValue on every run.
        if (!orReplace)
        {
            return Sf.CreateSequence(dots,
                startOption: null,
                ifNotExists: Sql.IfNotExists(true),
                options: options.ToArray(),
                commentClause: null);
        }
        return Sf.CreateSequence(dots,
            startOption: Sql.OrReplace(), ifNotExists: null,
            options: options.ToArray(),
            commentClause: null);
    }

    /// <summary>
    /// Native-sequence assessment issues: the base issue, plus one for a non-reusable generator
    /// whose current value is not shared, one for a connected <c>CURRVAL</c> that is not
    /// reproduced, and one for a cycling generator.
    /// </summary>
    internal static IReadOnlyList<(IssueName Issue, object[] Args)> ComputeNativeSequenceIssues(
        InfPcSequenceGeneratorTransformation seqGen,
        IInfPcEtlIrToSnowflakeContext context,
        bool currValReproduced)
    {
        // The base issue is always present, so the list is never empty.
        var issues = new List<(IssueName Issue, object[] Args)>
        {
            (IssueName.TransformReplicated, Array.Empty<object>()),
        };
        // A non-reusable generator whose current value is not shared is flagged because the
        // warehouse sequence carries its value across all consumers.
        if (!seqGen.IsReusable && !seqGen.IsCurrentValueShared)
        {
            issues.Add((IssueName.SequenceGeneratorShared, Array.Empty<object>()));
        }
        // CURRVAL is flagged only when it is connected downstream and the caller has not
        // reproduced it; every path in this translator passes false.
        if (!currValReproduced &&
            InfPcSequenceGeneratorTranslatorBase.IsCurrvalConnected(seqGen, context.DagPipeline))
        {
            issues.Add((IssueName.SequenceGeneratorCvOnly, Array.Empty<object>()));
        }
        // A cycling generator is flagged because the emitted sequence has no cycle option.
        if (seqGen.Cycle)
        {
            issues.Add((IssueName.SequenceGeneratorCycle, Array.Empty<object>()));
        }
        return issues;
    }
}

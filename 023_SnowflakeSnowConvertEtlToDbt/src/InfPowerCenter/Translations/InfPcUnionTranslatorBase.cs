using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

/// <summary>
/// Shared scaffolding for the InfPc UNION generator translators.
/// </summary>
/// <remarks>
/// <para>Three top-level concerns beyond column resolution: <see cref="BuildUnionPlan"/>
/// (incoming-leg discovery + per-arm column list + aliasing decision),
/// <see cref="ResolveIncomingEntity"/> (DAG edge lookup), and the <see cref="UnionArm"/>
/// / <see cref="UnionArmColumn"/> / <see cref="UnionTranslationPlan"/> records carrying
/// the resolved plan between the build + emission phases.</para>
/// <para>Each arm's column list is resolved once, up front, against its DAG edge, so the
/// emission phase works from already-bound columns.</para>
/// </remarks>
public abstract class InfPcUnionTranslatorBase :
   BaseGenericTransformationTranslator<UnionTransformation>
{
    private const StringComparison Ci = StringComparison.OrdinalIgnoreCase;

    /// <returns>
    /// The fully-resolved plan. <see cref="UnionTranslationPlan.NeedsAliasing"/> is
    /// <c>true</c> when at least one output column has to be cast / aliased to be
    /// visible across arms — either a name-alignment case (source name ≠ output name)
    /// or a missing-from-input case that requires a typed-null cast.
    /// </returns>
    protected static UnionTranslationPlan BuildUnionPlan(
        UnionTransformation transformation,
        IEtlIrContext context)
    {
        var incomingInputs = new List<UnionInput>();
        // The pivot input, when present, is always the first arm, ahead of the additional inputs
        // in their listed order.
        if (transformation.PivotInput is not null)
        {
            incomingInputs.Add(transformation.PivotInput);
        }
        incomingInputs.AddRange(transformation.AdditionalInputs);

        var needsAliasing = false;
        var arms = new List<UnionArm>();
        foreach (var input in incomingInputs)
        {
            var incoming = ResolveIncomingEntity(transformation, input, context);
            var columns = new List<UnionArmColumn>();
            // Every arm lists the output columns in the same order, so the arms line up position
            // by position in the emitted UNION.
            foreach (var outputColumn in transformation.UnionOutputColumns)
            {
                // A source column counts only if its table reference names this output column
                // (case-insensitive) and its input port is connected; the first such column wins.
                var sourceColumn = input.Columns.FirstOrDefault(c =>
                    !string.IsNullOrEmpty(c.TableColumnReference) &&
                    string.Equals(c.TableColumnReference, outputColumn.Name, StringComparison.OrdinalIgnoreCase) &&
                    context.IsInputColumnConnected(transformation, c));

                if (sourceColumn is not null)
                {
                    // Look the origin name up under the resolved predecessor; without one,
                    // or when lineage has no entry, the bare source name is used.
                    string? qualified = incoming is null
                        ? null
                        : context.GetOriginColumnName(incoming, transformation, sourceColumn.Name);
                    string name = qualified ?? sourceColumn.Name;
                    columns.Add(new UnionArmColumn(
                        OutputName: outputColumn.Name,
                        SourceColumnName: name,
                        NullCastType: null));
                    // The comparison ignores case, so a source name differing from the output only
                    // by case does not by itself force aliasing.
                    if (!string.Equals(name, outputColumn.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        needsAliasing = true;
                    }
                }
                else
                {
                    // No connected column feeds this output on this arm, so it is filled with a
                    // null cast to the output's sized type to keep the arm's column count and
                    // types aligned.
                    var castType = InfPcDataTypeMapping.BuildSizedSnowflakeType(
                        outputColumn.DataType,
                        outputColumn.Precision,
                        outputColumn.Scale);
                    columns.Add(new UnionArmColumn(
                        OutputName: outputColumn.Name,
                        SourceColumnName: null,
                        NullCastType: castType));
                    // One gap-filled column in any arm is enough to make the whole plan aliased.
                    needsAliasing = true;
                }
            }
            arms.Add(new UnionArm(Input: input, IncomingEntity: incoming, Columns: columns));
        }
        return new UnionTranslationPlan(Arms: arms, NeedsAliasing: needsAliasing);
    }

    /// <summary>
    /// Resolves the upstream entity feeding a UNION input by walking DAG edges.
    /// </summary>
    protected static Transformation? ResolveIncomingEntity(
        UnionTransformation transformation,
        UnionInput input,
        IEtlIrContext context)
    {
        // An input without a lineage id cannot be matched to an edge; the arm keeps bare source
        // names.
        if (string.IsNullOrEmpty(input.LineageId))
        {
            return null;
        }
        foreach (var edge in context.DagPipeline.Edges)
        {
            var from = edge.From?.Element;
            if (from is null)
            {
                continue;
            }
            // Only edges into this exact transformation instance count; an edge from the same
            // upstream id into another node is ignored.
            if (!ReferenceEquals(edge.To?.Element, transformation))
            {
                continue;
            }
            // The first matching edge wins; a later edge with the same source id is never looked
            // at.
            if (from.Id.Equals(input.LineageId, StringComparison.OrdinalIgnoreCase))
            {
                return from;
            }
        }
        return null;
    }

    /// <summary>
    /// One output column's resolution within a UNION arm. When
    /// <see cref="SourceColumnName"/> is <c>null</c> the output is a typed-null cast
    /// (missing-from-input case).
    /// </summary>
    protected sealed record UnionArmColumn(
        string OutputName,
        string? SourceColumnName,
        SqlDataType? NullCastType);

    /// <summary>
    /// One arm of a UNION: an input link resolved against its DAG-edge predecessor
    /// with every output column already aligned to a concrete source name (or a
    /// typed-null cast for missing-from-input outputs).
    /// </summary>
    protected sealed record UnionArm(
        UnionInput Input,
        Transformation? IncomingEntity,
        IReadOnlyList<UnionArmColumn> Columns);

    /// <summary>
    /// The driver-agnostic UNION plan: every arm's columns resolved once, plus whether
    /// any output column needs aliasing/casting for cross-arm visibility (name
    /// alignment or typed-null gap-fill). Computed once and shared between the
    /// generator strategies.
    /// </summary>
    protected sealed record UnionTranslationPlan(
        IReadOnlyList<UnionArm> Arms,
        bool NeedsAliasing);
}

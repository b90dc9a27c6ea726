using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// One Snowflake <c>Scripting</c> unit produced from an Informatica
/// mapping, PLUS any extra orchestration units the translation published
/// while walking it.
/// </summary>
public readonly record struct InfPcScriptingPipelineResult(
    ISqlStatement Statement,
    IReadOnlyCollection<ISnowflakeEtlOrchestrationUnit> ExtraUnits);

/// <summary>
/// Shared helpers for the Informatica Scripting pipelines: wrapping the
/// per-node statements into one unit, attaching the boundary markers to
/// a node's statements, and packaging a walk's outcome together with any
/// published orchestration units.
/// </summary>
public static class InfPcScriptingPipelineSupport
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Wraps a node's emitted statements into the single
    /// <see cref="ISqlStatement"/> the compiler hands back: a single
    /// statement, null when the node produced nothing, or a
    /// <c>BEGIN … END</c> compound when a node fans out.
    /// </summary>
    internal static ISqlStatement? WrapEmittedStatements(List<ISqlStatement> statements)
    {
        if (!statements.Any()) return null;

        var statementArray = statements
            .Select(s => Sf.Stat(s, true))
            .ToArray();

        // A lone statement is returned unwrapped, so a BEGIN … END block only appears when a node
        // emits two or more statements.
        if (statementArray.Length == 1) return statementArray[0];

        return Sql.CompoundStat(statementArray);
    }

    /// <summary>
    /// Builds the outcome of a compile from the main statement plus any
    /// units published during the walk, or null when the walk emitted
    /// nothing.
    /// </summary>
    internal static InfPcScriptingPipelineResult? CreatePipelineResult(
        List<ISqlStatement>? statements,
        IReadOnlyCollection<ISnowflakeEtlOrchestrationUnit> extraUnits)
    {
        // An empty list is rejected here so no result is ever built without a main statement.
        if (statements is null || statements.Count == 0) return null;
        // The null check on the wrapped value is defensive, since a non-empty list always wraps to
        // a statement.
        if (WrapEmittedStatements(statements) is not { } statement) return null;

        return new InfPcScriptingPipelineResult(statement, extraUnits);
    }

    /// <summary>
    /// Wraps a node's statements, starting at <paramref name="nodeStartIndex"/>,
    /// with the container boundary comments keyed by the transformation's
    /// full name. A no-op outside an Informatica context, when the full
    /// name cannot be built, or when the node produced nothing.
    /// </summary>
    internal static void WrapNodeStatementsWithMarkers(
        Transformation node,
        IEtlIrToSnowflakeContext context,
        List<ISqlStatement> statements,
        int nodeStartIndex)
    {
        // Indices before nodeStartIndex belong to earlier nodes; if nothing was appended from that
        // index on, no markers are added.
        if (statements.Count <= nodeStartIndex) return;
        if (context is not IInfPcEtlIrToSnowflakeContext infPcContext) return;

        var fullName = BuildTransformationFullName(node, infPcContext);
        // An empty name means the folder or node name was missing, and markers without a key are
        // not emitted.
        if (string.IsNullOrEmpty(fullName)) return;

        TaskBoundaryCommentHelper.AddContainerBoundaryComments(
            statements, fullName, nodeStartIndex);
    }

    private static string BuildTransformationFullName(
        Transformation node,
        IInfPcEtlIrToSnowflakeContext context)
    {
        if (string.IsNullOrEmpty(context.FolderName) || string.IsNullOrEmpty(node.Name))
        {
            return string.Empty;
        }

        // A block label prefix is joined with a dot, e.g. prefix "blk" and name "EXP_A" give
        // "blk.EXP_A".
        var localName = node.Name;
        if (!string.IsNullOrEmpty(node.BlockLabelPrefix))
        {
            localName = node.BlockLabelPrefix + "." + node.Name;
        }

        var fullName = InfPcNameUtilities.FormatTransformationId(
            context.FolderName,
            context.MappingName,
            localName,
            string.Empty);

        return InfPcNameUtilities.RemoveTransformationSuffixIfRequired(fullName);
    }

    /// <summary>
    /// Wraps a reusable-container statement in the boundary markers, then
    /// stages it on the context as a reusable deployment statement.
    /// </summary>
    internal static void PublishDeploymentArtifact(
        IInfPcEtlIrToSnowflakeContext context,
        Transformation node,
        ISqlStatement statement)
    {
        // A one-element list lets the shared marker logic run from index 0; the marker helper may
        // replace that element, so wrapped[0] is read back afterwards.
        var wrapped = new List<ISqlStatement> { statement };
        WrapNodeStatementsWithMarkers(node, context, wrapped, 0);
        context.AddReusableDeploymentStatement(wrapped[0]);
    }

    /// <summary>
    /// True when a target carries a <see cref="InfPcFlatFileTarget"/>
    /// whose plan can be whole-table unload shaped
    /// (<c>InfPcFlatFileWritePlan.CanUnload</c>) — stage-then-unload.
    /// </summary>
    internal static bool IsStageUnloadTarget(TargetTransformation target)
        => target is InfPcFlatFileTarget flatFile
            && InfPowerCenter.Translations.InfPcFlatFileWritePlan.CanUnload(flatFile);
}

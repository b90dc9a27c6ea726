/*
 * Finds the components that feed the union in the pipeline DAG and pairs each declared input with
 * one of them. It then builds one SELECT per input against that component's CTE and joins the
 * SELECTs with UNION ALL. With a single feeding component, every input uses it. Otherwise the
 * input's lineage id is matched against component ids, first raw, then formatted. An input that
 * can't be paired, or whose component has no CTE, turns the whole component into an unsupported
 * stub. Issues listed on the union are attached to the finished CTE.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// Translates an SSIS Union All or Merge transformation into a CTE that stacks its inputs
/// with <c>UNION ALL</c>. Each input branch selects the columns its input carries and
/// names them after the union's shared output schema, padding missing columns with NULL.
/// </summary>
[Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class SsisUnionToSnowflakeTranslator : SsisBaseSnowflakeElementTranslator
{
    public override string TypeNameToApplyTo => typeof(UnionTransformation).FullName;

    public override SnowflakeTranslationResult Translate(Transformation transformation, ISsisSnowflakeScriptContext context)
    {
        if (transformation is not UnionTransformation union)
        {
            return UnsupportedStub(transformation, context);
        }

        // Without output columns there is no shared schema for the branches to align to.
        if (union.UnionOutputColumns.Count == 0)
        {
            context.Logger.LogWarning("Union-shaped component {Name} declares no output columns; emitting unsupported stub", union.Name);
            return UnsupportedStub(transformation, context);
        }

        // Computed once and reused for every input's pairing.
        var incoming = GetIncomingEntities(union, context);
        var branches = new List<SqlSelect>();
        foreach (var input in union.AllInputs)
        {
            var upstream = ResolveUpstreamEntity(union, input, incoming, context);
            // A null upstream leaves upstreamCte null, so unpaired inputs and components without a
            // CTE both stop at the same check.
            var upstreamCte = upstream == null ? null : context.GetCteName(upstream.Id);
            if (string.IsNullOrEmpty(upstreamCte))
            {
                context.Logger.LogWarning("Union-shaped component {Name} has no upstream CTE for input {Input}; emitting unsupported stub", union.Name, input.InputName);
                return UnsupportedStub(transformation, context);
            }

            // upstream is non-null here because a null upstream has already returned through the
            // empty-name check above.
            branches.Add(CreateSimpleSelect(BuildBranchProjection(union, input, upstream!, context), CreateCteReference(upstreamCte)));
        }

        // Reached only when AllInputs is empty, since every loop pass either adds a branch or
        // returns.
        if (branches.Count == 0)
        {
            context.Logger.LogWarning("Union-shaped component {Name} has no inputs carrying columns; emitting unsupported stub", union.Name);
            return UnsupportedStub(transformation, context);
        }

        var cteName = context.GenerateCteName(union);
        var cte = Sql.CommonTableExpression(Sql.SimpleName(cteName), BuildUnionAllQuery(branches));
        foreach (var issue in union.IssuesToAdd)
        {
            cte = context.AddIssueToElementForId(cte, union.Id, issue);
        }

        return SnowflakeTranslationResult.FromCte(cte);
    }

    /// <summary>
    /// Yields one item per union output column, in the union's column order. Every branch therefore
    /// has the same column count and order, which UNION ALL needs because it matches columns by
    /// position.
    /// </summary>
    private static IEnumerable<SqlExpr> BuildBranchProjection(
        UnionTransformation union,
        UnionInput input,
        Transformation upstream,
        ISsisSnowflakeScriptContext context)
    {
        // Keyed case-insensitively by the output column each input column maps to; if two input
        // columns name the same output, the later one wins.
        var byOutputColumn = new Dictionary<string, Column>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in input.Columns)
        {
            if (!string.IsNullOrEmpty(column.TableColumnReference))
            {
                byOutputColumn[column.TableColumnReference] = column;
            }
        }

        foreach (var outputColumn in union.UnionOutputColumns)
        {
            var outputName = EtlNameUtilities.SanitizeIdentifier(outputColumn.Name, true);
            // The lookup uses the raw output name; only the emitted alias is sanitized.
            if (!byOutputColumn.TryGetValue(outputColumn.Name, out var branchColumn))
            {
                // No input of this branch carries the column: pad it with NULL so every branch keeps the output schema
                yield return Sql.ExprAlias(
                    Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)),
                    Sql.AsClause(Sql.SimpleName(outputName), true));
                continue;
            }

            // Maps the branch column to its name in the upstream CTE, and keeps the input's own
            // name when the context returns null.
            var originName = context.GetOriginColumnName(upstream, union, branchColumn.Name) ?? branchColumn.Name;
            originName = EtlNameUtilities.SanitizeIdentifier(originName, true);
            var expression = Sql.SingleNameExpr(Sql.IdentMultipleLines(originName));
            // Both names are sanitized before this ordinal comparison. When they match, the bare
            // column is emitted; otherwise it is aliased, so origin a feeding output b yields a AS
            // b.
            if (string.Equals(originName, outputName, StringComparison.Ordinal))
            {
                yield return expression;
                continue;
            }

            yield return Sql.ExprAlias(expression, Sql.AsClause(Sql.SimpleName(outputName), true));
        }
    }

    /// <summary>
    /// Picks the upstream component an input's columns are read from.
    /// </summary>
    private static Transformation? ResolveUpstreamEntity(
        UnionTransformation union,
        UnionInput input,
        IReadOnlyList<Transformation> incoming,
        ISsisSnowflakeScriptContext context)
    {
        // With exactly one feeding component, every input reads from it and lineage ids are not
        // consulted.
        if (incoming.Count == 1)
        {
            return incoming[0];
        }

        // Inputs are paired with their upstream components through lineage IDs
        if (string.IsNullOrEmpty(input.LineageId))
        {
            context.Logger.LogWarning("Input {Input} of {Name} carries no lineage id; cannot pair it with one of {Count} upstream components", input.InputName, union.Name, incoming.Count);
            return null;
        }

        // An exact id match is tried first, then the formatted form of each id; both comparisons
        // ignore case.
        var match = incoming.FirstOrDefault(entity => entity.Id.Equals(input.LineageId, StringComparison.OrdinalIgnoreCase));
        if (match != null)
        {
            return match;
        }

        // A null result here is returned to the caller, which then emits the unsupported stub.
        match = incoming.FirstOrDefault(entity => SsisNameUtilities.GetFormattedSsisIdentifier(entity.Id).Equals(input.LineageId, StringComparison.OrdinalIgnoreCase));
        if (match == null)
        {
            context.Logger.LogWarning("No upstream component of {Name} matches lineage id {LineageId} for input {Input}", union.Name, input.LineageId, input.InputName);
        }

        return match;
    }

    /// <summary>
    /// Distinct upstream components feeding the transformation.
    /// </summary>
    private static List<Transformation> GetIncomingEntities(Transformation transformation, ISsisSnowflakeScriptContext context)
    {
        // With no DAG there are no incoming components, so pairing fails for every input and the
        // union becomes a stub.
        if (context.DagPipeline == null)
        {
            return [];
        }

        // Each edge whose target is this transformation contributes its source element. Distinct
        // collapses a source wired in by several edges, so it still counts as one and can take the
        // single-upstream path.
        return context.DagPipeline.Edges
            .Where(edge => edge.To?.Element != null && edge.To.Id == transformation.Id)
            .Select(edge => edge.From?.Element)
            .Where(element => element != null)
            .Select(element => element!)
            .Distinct()
            .ToList();
    }

    private static ISqlQuery BuildUnionAllQuery(IReadOnlyList<SqlSelect> branches)
    {
        // A single branch is returned as a plain SELECT with no set operation.
        if (branches.Count == 1)
        {
            return branches[0];
        }

        var parts = new List<ISqlQuery>();
        // Branch 0 is the head and each later branch becomes a UNION ALL part, so three branches
        // give b0 UNION ALL b1 UNION ALL b2.
        for (var i = 1; i < branches.Count; i++)
        {
            parts.Add(Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll()), branches[i]));
        }

        return Sql.SetOperation(branches[0], parts.ToArray());
    }
}

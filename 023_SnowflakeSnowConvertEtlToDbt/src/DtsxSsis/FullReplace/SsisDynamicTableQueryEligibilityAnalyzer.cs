/*
 * Decides whether a mart model can become a Dynamic Table by checking the mart and every model it
 * reaches through refs. TryAccept first rejects a mart with override or Jinja content. It then
 * indexes all candidate queries by name, case-insensitively, and hands the mart to AcceptClosure.
 * AcceptClosure walks the ref graph depth-first, stopping at the first query that is
 * uninspectable, fails SsisDynamicTableQueryRules, calls a macro, leaves a ref unresolved or
 * closes a cycle. Every rejection, including a thrown exception, returns false with R12 and a
 * detail string; success returns Promoted with "Accepted".
 */
namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;

using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>Gate for Dynamic Table promotion; any uninspectable or rejected query in the ref closure blocks it.</summary>
[System.ComponentModel.Composition.Export(typeof(ISsisDynamicTableQueryEligibilityAnalyzer))]
public sealed class SsisDynamicTableQueryEligibilityAnalyzer : ISsisDynamicTableQueryEligibilityAnalyzer
{
    /// <summary>
    /// Used only to log the warning when analysis throws.
    /// </summary>
    private readonly ILogger logger;

    [System.ComponentModel.Composition.ImportingConstructor]
    public SsisDynamicTableQueryEligibilityAnalyzer(ILogger logger)
    {
        System.ArgumentNullException.ThrowIfNull(logger);
        this.logger = logger;
    }

    public bool TryAccept(
        MartQueryForDbt mart,
        IReadOnlyList<ISqlQueryForDbt> sqlQueries,
        IReadOnlySet<string> macroNames,
        out SsisFullReplaceDecisionCode code,
        out string detail)
    {
        System.ArgumentNullException.ThrowIfNull(mart);
        System.ArgumentNullException.ThrowIfNull(sqlQueries);
        System.ArgumentNullException.ThrowIfNull(macroNames);

        // The argument checks sit outside this try, so they still throw; anything thrown during
        // analysis is logged and reported as an R12 "AnalysisException" rejection.
        try
        {
            if (mart.RawContentsOverride != null)
            {
                code = SsisFullReplaceDecisionCode.R12;
                detail = "RawContentsOverride";
                return false;
            }
            if (!string.IsNullOrEmpty(mart.JinjaConfigPreamble))
            {
                code = SsisFullReplaceDecisionCode.R12;
                detail = "JinjaConfigPreamble";
                return false;
            }

            // A query may sit under two keys: its own name and its packaged name. Because keys
            // ignore case, "Orders" and "orders" from two different query objects collide.
            var byName = new Dictionary<string, ISqlQueryForDbt>(System.StringComparer.OrdinalIgnoreCase);
            foreach (var query in sqlQueries)
            {
                foreach (var refName in RefNames(query))
                {
                    // A key that is already taken is tolerated only when the same query object
                    // holds it, such as the same instance listed twice. A second, different query
                    // claiming the name is rejected as "DuplicateRef".
                    if (!byName.TryAdd(refName, query) && !ReferenceEquals(byName[refName], query))
                    {
                        code = SsisFullReplaceDecisionCode.R12;
                        detail = "DuplicateRef";
                        return false;
                    }
                }
            }

            // The mart need not appear in sqlQueries, because it only starts the walk; its refs
            // must still resolve through byName.
            return AcceptClosure(mart, byName, macroNames, out code, out detail);
        }
        catch (System.Exception exception)
        {
            this.logger.LogWarning(exception, "Dynamic Table query analysis failed closed for {Model}", mart.Name);
            code = SsisFullReplaceDecisionCode.R12;
            detail = "AnalysisException";
            return false;
        }
    }

    private bool AcceptClosure(
        ISqlQueryForDbt start,
        Dictionary<string, ISqlQueryForDbt> byName,
        IReadOnlySet<string> macroNames,
        out SsisFullReplaceDecisionCode code,
        out string detail)
    {
        // Keyed by query name ignoring case. A missing entry means unvisited, 1 means entered but
        // its exit marker has not popped yet, and 2 means finished.
        var states = new Dictionary<string, int>(System.StringComparer.OrdinalIgnoreCase);
        // An explicit stack replaces recursion. Each entered query pushes its exit marker before
        // its dependencies, so the marker pops only after every dependency pushed above it is
        // handled.
        var work = new Stack<(ISqlQueryForDbt Query, bool Exit)>();
        work.Push((start, false));
        while (work.Count > 0)
        {
            var (query, exit) = work.Pop();
            if (exit)
            {
                states[query.Name] = 2;
                continue;
            }
            // For A refs B and B refs A, the walk goes: pop A (state 1), push exit A, push B; pop
            // B (state 1), push exit B, push A; pop A, find state 1, reject as "Cycle". State 2
            // means the query was already accepted and is skipped.
            if (states.TryGetValue(query.Name, out var state))
            {
                if (state == 1)
                {
                    code = SsisFullReplaceDecisionCode.R12;
                    detail = "Cycle";
                    return false;
                }
                continue;
            }

            states[query.Name] = 1;
            work.Push((query, true));
            // The first failing check's code and detail are returned unchanged.
            if (IsUninspectable(query, out code, out detail))
            {
                return false;
            }
            if (!SsisDynamicTableQueryRules.TryAccept(query.SqlQueryAst, out code, out detail))
            {
                return false;
            }
            foreach (var use in DbtRefFinder.FindAll(query.SqlQueryAst))
            {
                // Macro names are checked before resolution, so a ref matching a macro rejects
                // even if a model of that name exists.
                if (macroNames.Contains(use.ModelName))
                {
                    code = SsisFullReplaceDecisionCode.R12;
                    detail = "MacroCallModel";
                    return false;
                }
                if (!byName.TryGetValue(use.ModelName, out var dependency))
                {
                    code = SsisFullReplaceDecisionCode.R12;
                    detail = "UnresolvedRef";
                    return false;
                }
                work.Push((dependency, false));
            }
        }
        // Reached only when the stack empties with every visited query accepted.
        code = SsisFullReplaceDecisionCode.Promoted;
        detail = "Accepted";
        return true;
    }

    /// <summary>
    /// Runs for every visited query, including the mart. Placeholder replacements count only on
    /// intermediate queries.
    /// </summary>
    private static bool IsUninspectable(ISqlQueryForDbt query, out SsisFullReplaceDecisionCode code, out string detail)
    {
        if (RawOverride(query) != null)
        {
            code = SsisFullReplaceDecisionCode.R12;
            detail = "RawContentsOverride";
            return true;
        }
        if (!string.IsNullOrEmpty(JinjaPreamble(query)))
        {
            code = SsisFullReplaceDecisionCode.R12;
            detail = "JinjaConfigPreamble";
            return true;
        }
        if (query is IntermediateQueryForDbt intermediate
            && intermediate.VariablePlaceholderReplacements is { Count: > 0 })
        {
            code = SsisFullReplaceDecisionCode.R12;
            detail = "PlaceholderReplacement";
            return true;
        }

        code = SsisFullReplaceDecisionCode.Promoted;
        detail = System.String.Empty;
        return false;
    }

    /// <summary>
    /// Query types not listed here yield null and count as having no override.
    /// </summary>
    private static string? RawOverride(ISqlQueryForDbt query) => query switch
    {
        MartQueryForDbt mart => mart.RawContentsOverride,
        IntermediateQueryForDbt intermediate => intermediate.RawContentsOverride,
        StagingQueryForDbt staging => staging.RawContentsOverride,
        _ => null,
    };

    private static string? JinjaPreamble(ISqlQueryForDbt query) => query switch
    {
        MartQueryForDbt mart => mart.JinjaConfigPreamble,
        IntermediateQueryForDbt intermediate => intermediate.JinjaConfigPreamble,
        _ => null,
    };

    /// <summary>
    /// Yields the query's own name, then its packaged name when the formatter's result differs from
    /// it ignoring case. Mart and unlisted types yield only their own name. The flat-file staging
    /// arm is tested first, so a query matching it gets that kind even if a later arm would also
    /// match.
    /// </summary>
    private static IEnumerable<string> RefNames(ISqlQueryForDbt query)
    {
        yield return query.Name;
        var kind = query switch
        {
            FlatFileStagingQueryForDbt => (ReferencedModelKind?)ReferencedModelKind.FlatFileStaging,
            StagingQueryForDbt => ReferencedModelKind.Staging,
            IntermediateQueryForDbt => ReferencedModelKind.Intermediate,
            _ => null,
        };
        if (kind == null)
        {
            yield break;
        }
        var packaged = DbtModelNameFormatter.FormatModelName(query.Name, kind.Value);
        if (!System.String.Equals(packaged, query.Name, System.StringComparison.OrdinalIgnoreCase))
        {
            yield return packaged;
        }
    }
}

/*
 * String builders for linked-server migration. TryCreateContext turns a source name and rendered
 * text into a migration context. The Build members return generated SQL text for a source, and the
 * Rewrite members return rendered text rewritten against the given name mappings. Apart from
 * TryCreateContext, each member returns a plain string rather than AST nodes.
 */
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow;

public interface ITSqlLinkedServerMigrationSqlFactory
{
    bool TryCreateContext(
        string sourceName,
        string rendered,
        out TSqlLinkedServerMigrationContext migrationContext);

    string BuildDeferredProcedure(string source);

    string BuildTopLevelExecution(string source, IReadOnlyList<TSqlLinkedServerNameMapping> mappings);

    string BuildTopLevelRuntimeIdentifierDrop(string source, string context);

    string BuildDirectProcedureCall(string source, IReadOnlyList<TSqlLinkedServerNameMapping> mappings);

    string BuildDynamicProcedureCall(string source, IReadOnlyList<TSqlLinkedServerNameMapping> mappings);

    string BuildResultProcedure(string source, IReadOnlyList<TSqlLinkedServerNameMapping> mappings);

    string BuildRuntimeIdentifierProcedure(string source, string context);

    string BuildInterpolatedValueProcedure(string source, IReadOnlyList<TSqlLinkedServerNameMapping> mappings);

    /// <summary>
    /// includeMarker is the only boolean switch among the builders; the others vary only by source,
    /// context or mappings.
    /// </summary>
    string BuildBoundStringProcedure(string source, bool includeMarker);

    string RewriteApprovedRendered(
        string rendered,
        IReadOnlyList<TSqlLinkedServerNameMapping> mappings);

    string RewriteMixedEndpointRendered(
        string rendered,
        IReadOnlyList<TSqlLinkedServerNameMapping> mappings);

    string AddRuntimeBindings(string source, string rendered);
}

using System;

namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// The warehouse binding a worker was CREATED under (contract doc §5.1, §7.1) — the source
/// <c>(type, host, port, database)</c>, plus the site's <c>project</c> scope key (§9.1), which is
/// what scopes a <c>LIVE</c>/<c>BORROWED</c> worker to its site: the SAME warehouse is a different
/// BORROWABLE candidate under another site, and a LIVE worker keyed to a different site is not ours
/// to deregister. <see cref="Type"/> is <c>null</c> for v1.4.0+ (port-name-only) workers, whose
/// binding is port-only by design — no type or project recorded.
/// </summary>
public sealed record SpcsSourceBinding(
    string? Type,
    string Host,
    int? Port,
    string? Database,
    string? Project = null)
{
    /// <summary>
    /// True when at least one of the warehouse-shaping dimensions differs from the REQUESTED binding
    /// — type, host, port, or database, compared case-insensitively (identifier case is not
    /// binding-significant here). An unknown dimension on either side (a <c>null</c> type on a
    /// port-name-only service, or on a caller key that has none) is not a difference. Called with
    /// calling key == provisioning key this is the §5.4 three-way start compare; the type argument
    /// keeps the §5.1 "type is part of binding identity" rule one-sided per contract — when the CLIENT
    /// side's type is unknown, a differing service type does not count.
    ///
    /// The §9.1 site <see cref="Project"/> is a scope key, not a warehouse dimension, so it is never
    /// reconciliable, and differing is BROADER than the four warehouse checks (which recodified
    /// bindings already relied on) — applied only when the caller supplies one: key-only callers
    /// (the revocation post-pass, <c>DeployedAffinity</c>/<c>DeployedSource</c>
    /// consumers) pass no project and are unchanged.
    /// </summary>
    public bool DiffersFrom(string? type, string host, int port, string? database, string? project = null) =>
        (Type is not null && type is not null && !string.Equals(Type, type, StringComparison.OrdinalIgnoreCase))
        || !string.Equals(Host, host, StringComparison.OrdinalIgnoreCase)
        || (Port is not null && Port != port)
        || (Database is not null && !string.Equals(Database, database, StringComparison.OrdinalIgnoreCase))
        || (Project is not null && project is not null
            && !string.Equals(Project, project, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// A labeled, conventional rendering — <c>[type host:port/database]</c>, with
    /// <c>(project X)</c> appended when the site scope is known. The <c>(none: …)</c> form
    /// is the CLI's <c>WorkerStatusRenderer</c> rendering of port-name-only workers
    /// (type <c>null</c>); <c>FormatBindingKey</c> in <c>BULK_TEST_PLAN.md</c> formats keys
    /// <i>without</i> a site, and this does not change that rule — the CLI appends the
    /// <c>(project …)</c> suffix only on its site-appended (set view) rows.
    /// </summary>
    public override string ToString() =>
        (Type is null ? string.Empty : Type + " ")
            + Host + (Port is null ? string.Empty : ":" + Port)
            + (Database is null ? string.Empty : "/" + Database)
            + (Project is null ? string.Empty : " (project " + Project + ")");
}

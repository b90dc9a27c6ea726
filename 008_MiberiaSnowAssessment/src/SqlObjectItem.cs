using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Common.Contracts;
using Miberia.Snow.Assessment.MidwayMapping;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment;

/// <summary>
/// A report row whose fields live in a Payload. The payload is either held strongly, or held weakly
/// and reloaded by id once the garbage collector reclaims it. Reads never pin a payload, but any
/// write pins it for good.
/// </summary>
public class SqlObjectItem : IReportField, Providers.ISqlCodeUnitItem
{
    /// <summary>
    /// Eagerly held payload when the item was constructed directly or has been
    /// materialized. Non-null means it is never evicted and never reloaded.
    /// </summary>
    private Payload? eagerPayload;

    /// <summary>
    /// Weak link to a lazily loaded payload. The payload may be collected when
    /// nothing else references it and is then reloaded through the loader.
    /// </summary>
    private WeakReference<Payload>? weakPayload;

    /// <summary>
    /// Resolves a code unit id to its payload. Only set for lazily created items.
    /// </summary>
    private Func<string, Payload>? loader;

    private readonly object gate = new();

    /// <summary>
    /// The key used to request the payload from the loader.
    /// </summary>
    [ReportColumn("sql_object_id", false, "", -1)]
    public string SQLObjectId { get; set; } = string.Empty;

    /// <summary>
    /// The public constructor creates an item that is eager from the start, so it never needs a
    /// loader.
    /// </summary>
    public SqlObjectItem()
    {
        eagerPayload = new Payload();
    }

    /// <summary>
    /// Lazy item: holds only the id, a weak reference and a loader delegate.
    /// </summary>
    internal SqlObjectItem(string sqlObjectId, Payload initialPayload, Func<string, Payload> loader)
    {
        SQLObjectId = sqlObjectId;
        weakPayload = new WeakReference<Payload>(initialPayload);
        this.loader = loader;
    }

    /// <summary>
    /// Returns the payload without forcing materialization: the eager payload when
    /// present, otherwise the weakly referenced payload, otherwise a fresh copy
    /// from the loader. The result may or may not be kept across calls.
    /// </summary>
    private Payload Resolve()
    {
        // A lock-free fast path. Once eagerPayload is set it is never cleared, so seeing a
        // non-null value is final.
        var current = eagerPayload;
        if (current is not null)
            return current;

        lock (gate)
            return ResolveLocked();
    }

    /// <summary>
    /// First mutation materializes: holds the payload with a strong reference so
    /// the mutation cannot be lost.
    /// </summary>
    private Payload Materialize()
    {
        var current = eagerPayload;
        if (current is not null)
            return current;

        lock (gate)
        {
            // Checked again under the lock because another thread may have materialized while this
            // one waited.
            if (eagerPayload is not null)
                return eagerPayload;

            // The loader and weak reference are dropped only after the strong reference is in
            // place, so a concurrent ResolveLocked always finds one of them.
            eagerPayload = ResolveLocked();
            loader = null;
            weakPayload = null;
            return eagerPayload;
        }
    }

    private Payload ResolveLocked()
    {
        // Another caller may have materialized while this one waited for the lock.
        var current = eagerPayload;
        if (current is not null)
            return current;

        Payload? loaded;
        // The TryGetTarget result is the only strong reference. Returning it keeps the payload
        // alive for the caller, but after that it can be reclaimed.
        if (weakPayload is not null && weakPayload.TryGetTarget(out loaded))
            return loaded;

        if (loader is not null)
        {
            // Miss: pull from the loader, and only keep a weak reference so the
            // GC can reclaim it once nobody uses it.
            loaded = loader(SQLObjectId);
            weakPayload = new WeakReference<Payload>(loaded);
            return loaded;
        }

        // Cannot happen for items built by either constructor. It only fires if the state is
        // changed elsewhere.
        throw new InvalidOperationException(
            $"SqlObjectItem '{SQLObjectId}' has no payload, no weak reference, and no loader.");
    }

    /// <summary>
    /// Mirrors SQLObjectId; it is not a separate value.
    /// </summary>
    public string ObjectId => SQLObjectId;

    public ISymbolKey? SourceSymbolKey { get; set; }
    public ISymbolKey? TargetSymbolKey { get; set; }

    public string SourceDatabase
    {
        // A read on a lazy item can trigger a loader call each time the payload has been
        // collected. Several getters in a row may each see a different payload instance.
        get => Resolve().SourceDatabase;
        // Setters materialize first. Writing into a weakly held payload would be lost once it is
        // collected and reloaded.
        set => Materialize().SourceDatabase = value;
    }

    public string SourceSchema
    {
        get => Resolve().SourceSchema;
        set => Materialize().SourceSchema = value;
    }

    public string SourceName
    {
        get => Resolve().SourceName;
        set => Materialize().SourceName = value;
    }

    public bool ContainsCommit
    {
        get => Resolve().ContainsCommit;
        set => Materialize().ContainsCommit = value;
    }

    public CodeUnitKind Kind
    {
        get => Resolve().Kind;
        set => Materialize().Kind = value;
    }

    public FileExtensions? FileExtension
    {
        get => Resolve().FileExtension;
        set => Materialize().FileExtension = value;
    }

    public TargetFormat? TargetFormat
    {
        get => Resolve().TargetFormat;
        set => Materialize().TargetFormat = value;
    }

    [ReportColumn("file_path", false, "", -1)]
    public string FilePath
    {
        get => Resolve().FilePath;
        set => Materialize().FilePath = value;
    }
    public string FullPath
    {
        get => Resolve().FullPath;
        set => Materialize().FullPath = value;
    }

    [ReportColumn("sql_object_type", false, "", -1)]
    public string SQLObjectType
    {
        get => Resolve().SQLObjectType;
        set => Materialize().SQLObjectType = value;
    }

    [ReportColumn("presence", false, "", -1)]
    public string Presence
    {
        get => Resolve().Presence;
        set => Materialize().Presence = value;
    }

    [ReportColumn("line_number", false, "", -1)]
    public string LineNumber
    {
        get => Resolve().LineNumber;
        set => Materialize().LineNumber = value;
    }

    [ReportColumn("lines_of_code", false, "", -1)]
    public string LinesOfCode
    {
        get => Resolve().LinesOfCode;
        set => Materialize().LinesOfCode = value;
    }

    [ReportColumn("deployment_order", false, "", -1)]
    public string DeploymentOrder
    {
        get => Resolve().DeploymentOrder;
        set => Materialize().DeploymentOrder = value;
    }

    public string ObjectType => SQLObjectType;

    /// <summary>
    /// Hashes by id only, so changing SQLObjectId after the item is placed in a hash set or
    /// dictionary makes it unreachable there.
    /// </summary>
    public override int GetHashCode() => SQLObjectId?.GetHashCode() ?? 0;

    /// <summary>
    /// Canonical technical name built from SourceDatabase / SourceSchema / SourceName,
    /// or null when the source name is unavailable.
    /// </summary>
    public string? GetCanonicalName()
    {
        var name = SourceName;
        // "N/A" is treated as absent, just like an empty string. For example, SourceDatabase
        // "N/A", SourceSchema "dbo" and name "T" pass null, "dbo" and "T" to BuildCanonicalId.
        if (string.IsNullOrEmpty(name) || name == "N/A")
            return null;
        return MidwayMappingHelper.BuildCanonicalId(
            IsNotApplicable(SourceDatabase) ? null : SourceDatabase,
            IsNotApplicable(SourceSchema) ? null : SourceSchema,
            name);
    }

    private static bool IsNotApplicable(string? value) =>
        string.IsNullOrEmpty(value) || value == "N/A";

    /// <summary>
    /// The backing fields of <see cref="SqlObjectItem"/>, held together so a
    /// weakly referenced item can be rebuilt on demand.
    /// </summary>
    internal sealed class Payload
    {

        public bool ContainsCommit;
        public CodeUnitKind Kind;

        public FileExtensions? FileExtension;

        public TargetFormat? TargetFormat;

        public string FilePath = string.Empty;
        public string FullPath = string.Empty;

        public string SQLObjectType = string.Empty;

        public string Presence = string.Empty;

        public string LineNumber = string.Empty;

        public string LinesOfCode = string.Empty;

        public string DeploymentOrder = string.Empty;

        public string SourceDatabase = string.Empty;
        public string SourceSchema = string.Empty;
        public string SourceName = string.Empty;

    }
}

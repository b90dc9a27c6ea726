using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.Common.Contracts;
using Miberia.Common.Events;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.Common.Mapping;

/// <summary>
/// Default MEF implementation: subscribes to <see cref="EventAggregator"/> for both
/// <see cref="NodeReplaced"/> and <see cref="NodeTransformed"/> and collects the
/// resulting modification records into per-file buckets.
/// When the <c>emitMapping</c> flag is false the subscription is skipped,
/// leaving the recorder a true no-op.
/// </summary>
[Export(typeof(IConversionMappingRecorder))]
internal sealed class ConversionMappingRecorder : IConversionMappingRecorder
{
    /// <summary>
    /// Contract names the recorder subscribes with, sourced from
    /// <see cref="TranslationMappingDialects.Supported"/>.
    /// </summary>
    private static readonly string[] Contracts = [.. TranslationMappingDialects.Supported];

    /// <summary>
    /// When false, the Events setter subscribes to nothing and RegisterSourceRoot creates no
    /// buckets, so every handler and drain finds nothing.
    /// </summary>
    private readonly bool emitMapping;
    private readonly ILogger<ConversionMappingRecorder>? logger;

    /// <summary>
    /// Accumulates <see cref="RawPair"/> entries per producing file. Each file gets
    /// its own bucket.
    /// </summary>
    private readonly ConcurrentDictionary<string, RecorderBucket> buckets
        = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// AllowDefault makes a missing "EmitTranslationMapping" export yield false, so mapping stays
    /// off unless explicitly enabled.
    /// </summary>
    [ImportingConstructor]
    public ConversionMappingRecorder(
        [Import("EmitTranslationMapping", AllowDefault = true)] bool emitMapping,
        [Import(AllowDefault = true)] ILogger<ConversionMappingRecorder>? logger)
    {
        this.emitMapping = emitMapping;
        this.logger = logger;
    }

    [Import(AllowDefault = true)]
    public EventAggregator Events
    {
        set
        {
            // Skipping the subscription, rather than checking the flag in each handler, keeps a
            // disabled recorder off the event path entirely.
            if (!this.emitMapping)
            {
                return;
            }

            // Both subscriptions use the same contract names, so replacements and in-place
            // transforms are only seen for the supported dialects.
            value?.Subscribe<NodeReplaced>(this.OnNodeReplaced, null, Contracts);
            value?.Subscribe<NodeTransformed>(this.OnNodeTransformed, null, Contracts);
        }
    }

    /// <summary>
    /// Computes a SHA-256 content checksum of the source file and stores it alongside the AST root
    /// in a new <see cref="RecorderBucket"/> keyed by <paramref name="fileName"/>.
    /// <para>
    /// Repeated calls for the same file replace the previous bucket. When the
    /// source file cannot be read, a warning is logged and no bucket is created.
    /// </para>
    /// </summary>
    /// <param name="fileName">
    /// Full path of the source file. Must match the repository item
    /// name of the same file so that NodeReplaced events can be routed back
    /// to the right bucket.
    /// </param>
    /// <param name="sourceRoot">The intact source AST before transformations run.</param>
    public void RegisterSourceRoot(string fileName, IAst sourceRoot)
    {
        if (!this.emitMapping || string.IsNullOrEmpty(fileName)) return;
        // Tolerate file I/O failures — skip the registration instead of
        // failing the whole file.
        if (TryComputeChecksum(fileName, out string checksum) is false)
        {
            // On failure the checksum variable holds the exception message, which is what gets
            // logged here.
            this.logger?.LogWarning("Skipping mapping registration for {0}: {1}", fileName, checksum);
            return;
        }
        // AddOrUpdate (not TryAdd) so a second run against the same file resets
        // the bucket — otherwise stale pairs from the prior run leak into the
        // new emitted output.
        _ = this.buckets.AddOrUpdate(fileName,
            key => new RecorderBucket(key, sourceRoot, checksum),
            (key, _) => new RecorderBucket(key, sourceRoot, checksum));
    }

    /// <summary>
    /// Single-pass streaming SHA-256 of the file bytes. Returns false with the
    /// exception message in <paramref name="checksum"/> when the file cannot be read.
    /// </summary>
    private static bool TryComputeChecksum(string fileName, out string checksum)
    {
        try
        {
            using IncrementalHash hasher = IncrementalHash.CreateHash(HashAlgorithmName.SHA256);
            using FileStream astream = File.OpenRead(fileName);
            // 8192 bytes stays well within stack limits; only the first read bytes of each chunk
            // are hashed.
            Span<byte> rented = stackalloc byte[8192]; // Stack buffer is sufficient and avoids array allocation/rental overhead
            int read;
            while ((read = astream.Read(rented)) > 0)
            {
                hasher.AppendData(rented[..read]);
            }
            // Lower-case hex gives a stable 64-character string for SHA-256, e.g. 32 bytes become
            // 64 characters.
            checksum = Convert.ToHexString(hasher.GetHashAndReset()).ToLowerInvariant();
            return true;
        }
        catch (Exception ex)
        {
            // Any exception, including a missing file or denied access, is reported as a message
            // rather than propagated.
            checksum = ex.Message;
            return false;
        }
    }

    /// <summary>
    /// Checks whether a bucket is registered for <paramref name="fileName"/>
    /// without draining or creating one.
    /// </summary>
    public bool HasBucket(string fileName)
        => !string.IsNullOrEmpty(fileName) && this.buckets.ContainsKey(fileName);

    /// <summary>
    /// Pulls and removes the accumulated bucket for a given file name.
    /// Returns <c>null</c> when no bucket exists (file produced nothing, or
    /// the recorder's mapping flag is off).
    /// </summary>
    public RecorderBucket DrainBucket(string fileName)
        => this.buckets.TryRemove(fileName, out RecorderBucket? bucket) ? bucket
                                                                        : null;

    /// <summary>
    /// Handles <see cref="NodeReplaced"/>. The retained OriginalNode pins the
    /// pre-transformation SQL shape; the new node(s) capture the replacement
    /// (or, when there are none, a deletion).
    /// </summary>
    private void OnNodeReplaced(IExtensibleAstDelegate sender, in NodeReplacedEventArgs args)
    {
        // Only replacements made under a SQL-to-Snowflake context are recorded; the cast to
        // IReplaceState below relies on the context reaching this point.
        if (args.Context is not ISqlToSnowContext)
        {
            return;
        }

        if (this.TryGetBucket(args.Context, out RecorderBucket? bucket) is false)
        {
            return;
        }

        IAst original = args.Context.ReplaceState.OriginalNode;
        // Top-level containers and non-statement nodes are excluded here; wrappers are not, so
        // they still reach the bucket.
        if (original.IsRecordableStatement() is false || original.IsTopLevelContainer())
        {
            return;
        }
        IReadOnlyList<ICompound> newNodes;
        if (args.NewNode is not null)
        {
            // Reference equality: replacing a node with itself leaves the SQL unchanged.
            if (args.NewNode == original) return; // No-op replacement — no mapping needed.
            newNodes = [(ICompound)args.NewNode];
        }
        else if (args.NewNodes is { Length: > 0 } many)
        {
            if (many.Length == 1 && many[0] == original) return; // No-op replacement — no mapping needed.
            newNodes = [.. many.Cast<ICompound>()];
        }
        else
        {
            // No new nodes means the original was deleted; the pair is still recorded with an
            // empty list.
            newNodes = [];
        }
        bucket.Add(new RawPair(
            Source: (ICompound)original,
            Targets: newNodes,
            PairKind: "transformed"));
    }

    /// <summary>
    /// Handles the <see cref="NodeTransformed"/> event. Records nodes a
    /// consumer modified in place without replacing them.
    /// </summary>
    private void OnNodeTransformed(IExtensibleAstDelegate sender, IAst node, ISearchContext context)
    {
        // Same statement filter as replacements, so both event kinds feed the bucket with
        // comparable nodes.
        if (node.IsRecordableStatement() is false
            || node.IsTopLevelContainer())
        {
            return;
        }

        if (this.TryGetBucket(context, out RecorderBucket? bucket) is false)
        {
            return;
        }

        bucket.AddTransformerConsumed(node);
    }

    private bool TryGetBucket(IContextItem context, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out RecorderBucket? bucket)
    {
        bucket = null;
        // The repository item name is the bucket key, so it must equal the path passed to
        // RegisterSourceRoot (compared case-insensitively).
        string fileName = ((RepositoryItem)context.CurrentItem.Source)?.GetItemName();
        return string.IsNullOrEmpty(fileName) is false
            && this.buckets.TryGetValue(fileName, out bucket);
    }
}

/*
 * Stores, in two concurrent dictionaries, the body kind recorded for each mapplet key and whether
 * each procedure name has a scope parameter, so writers and readers may run on different threads.
 * Lookups never fail: unrecorded entries read as Pure or as false.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Thread-safe tracker for mapplet processing state.
/// </summary>
[Export(typeof(IInfPcMappletTracker))]
public class InfPcMappletTracker : IInfPcMappletTracker
{
    private readonly ConcurrentDictionary<MappletKey, MappletBodyKind> scriptingBodyKinds;
    private readonly ConcurrentDictionary<string, bool> hasScopeParameterByProcedureName;

    /// <summary>
    /// Initializes a new instance of the <see cref="InfPcMappletTracker"/> class.
    /// </summary>
    public InfPcMappletTracker()
    {
        scriptingBodyKinds = new ConcurrentDictionary<MappletKey, MappletBodyKind>();
        // Case-insensitive, so names differing only in letter case share one entry.
        hasScopeParameterByProcedureName = new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
    }

    /// <inheritdoc />
    public void SetScriptingBodyKind(MappletKey key, MappletBodyKind kind)
    {
        // The indexer overwrites, so a repeated key keeps the last kind set.
        scriptingBodyKinds[key] = kind;
    }

    /// <inheritdoc />
    public bool TryGetScriptingBodyKind(MappletKey key, out MappletBodyKind kind)
    {
        if (!scriptingBodyKinds.TryGetValue(key, out kind))
        {
            // An unrecorded key defaults to Pure, which is why the method always returns true.
            kind = MappletBodyKind.Pure;
        }
        return true;
    }

    /// <inheritdoc />
    public void SetHasScopeParameter(string qualifiedProcedureName, bool hasScopeParameter)
    {
        // Last write wins; "A.B" and "a.b" update the same flag.
        hasScopeParameterByProcedureName[qualifiedProcedureName] = hasScopeParameter;
    }

    /// <inheritdoc />
    public bool HasScopeParameter(string qualifiedProcedureName)
        => hasScopeParameterByProcedureName.TryGetValue(qualifiedProcedureName, out var hasScopeParameter)
           && hasScopeParameter;
}

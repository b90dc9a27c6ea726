/*
 * Holds four concurrent, case-insensitive maps shared by all users of this instance. They record
 * which folder and transformation pairs were registered, the first folder each transformation name
 * came from, a one-time macro-generation claim per name, and how many reusable instances each name
 * has. Every operation is a single atomic dictionary call, so concurrent callers need no extra
 * locking.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Thread-safe tracker that tracks reusable transformation in InfPc Informatica projects.
/// </summary>
[Export(typeof(IInfPcReusableTransformationTracker))]
public class InfPcReusableTransformationTracker : IInfPcReusableTransformationTracker
{
    private readonly ConcurrentDictionary<ReusableTransformationKey,bool> registeredTransformations;
    private readonly ConcurrentDictionary<string, string> transformationNameToFolder;
    private readonly ConcurrentDictionary<string, bool> macroGenerationClaimed;
    private readonly ConcurrentDictionary<string, int> reusableInstanceCounts;

    public InfPcReusableTransformationTracker()
    {
        registeredTransformations = new ConcurrentDictionary<ReusableTransformationKey,bool>(
            ReusableTransformationKey.OrdinalIgnoreCaseComparer);
        transformationNameToFolder = new ConcurrentDictionary<string, string>(
            StringComparer.OrdinalIgnoreCase);
        macroGenerationClaimed = new ConcurrentDictionary<string, bool>(
            StringComparer.OrdinalIgnoreCase);
        reusableInstanceCounts = new ConcurrentDictionary<string, int>(
            StringComparer.OrdinalIgnoreCase);
    }

    public bool TryRegisterTransformation(ReusableTransformationKey key)
    {
        var added = registeredTransformations.TryAdd(key, true);

        if(added)
        {
            // Only the first folder to register a given transformation name is remembered. If a
            // second folder registers the same name, its own key is added, but this lookup still
            // returns the first folder.
            transformationNameToFolder.TryAdd(key.TransformationName, key.FolderName);
        }

        return added;
    }

    public bool TryGetFolderForTransformation(string transformationName, out string folderName)
    {
        return transformationNameToFolder.TryGetValue(transformationName, out folderName);
    }

    public bool TryClaimMacroGeneration(string transformationName)
    {
        // Returns true only to the first caller for a name, ignoring case; every later call
        // returns false.
        return macroGenerationClaimed.TryAdd(transformationName, true);
    }

    public void RecordReusableInstance(string transformationName)
    {
        // The first record stores 1; each later one adds 1, so two calls give 2.
        reusableInstanceCounts.AddOrUpdate(transformationName, 1, (_, count) => count + 1);
    }

    public bool IsInstantiatedMultipleTimes(string transformationName)
    {
        // A name never recorded, or recorded once, returns false.
        return reusableInstanceCounts.TryGetValue(transformationName, out var count) && count > 1;
    }
}

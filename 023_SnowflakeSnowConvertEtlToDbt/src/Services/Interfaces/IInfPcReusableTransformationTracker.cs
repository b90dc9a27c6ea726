namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Tracks reusable transformations duplicated into per-object folders so we can emit one macro
/// per body plus a <c>{{ ref('Reusable_&lt;X&gt;') }}</c> per call site.
/// </summary>
public interface IInfPcReusableTransformationTracker
{
    /// <summary>
    /// Registers presence of a reusable transformation. Returns true only for the first call per
    /// <paramref name="key"/>, so the caller emits the macro once.
    /// </summary>
    bool TryRegisterTransformation(ReusableTransformationKey key);

    /// <summary>
    /// Resolves the folder registered for <paramref name="transformationName"/>.
    /// </summary>
    bool TryGetFolderForTransformation(string transformationName, out string folderName);

    /// <summary>
    /// Atomically claims macro generation for <paramref name="transformationName"/>. Returns true
    /// only for the caller that should emit the macro.
    /// </summary>
    bool TryClaimMacroGeneration(string transformationName);

    /// <summary>
    /// Records a call-site reference so the converter can detect multi-instance usage.
    /// </summary>
    void RecordReusableInstance(string transformationName);

    /// <summary>
    /// Whether <paramref name="transformationName"/> was invoked from more than one instance.
    /// </summary>
    bool IsInstantiatedMultipleTimes(string transformationName);
}

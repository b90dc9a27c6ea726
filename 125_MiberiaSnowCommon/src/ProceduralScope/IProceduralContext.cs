using Miberia.Snow.Constants;

namespace Miberia.Snow.Common.ProceduralScope;

/// <summary>
/// Tracks which procedural object is being processed, its origin and target kinds, and the target
/// language, so transformations can branch on that state.
/// </summary>
public interface IProceduralContext
{
    /// <summary>
    /// Returns true if we are processing a procedural object.
    /// </summary>
    /// <param name="originKind"></param>
    /// <returns></returns>
    bool Is(ProceduralObjectKind originKind);

    /// <summary>
    /// Returns true if we are processing a procedural object of the given kind
    /// in the given language
    /// </summary>
    /// <param name="originKind"></param>
    /// <param name="language"></param>
    /// <returns></returns>
    bool Is(ProceduralObjectKind originKind, TargetLanguages language);

    /// <summary>
    /// Returns true if we are processing a procedural object
    /// that was transformed from originKind to targetKind in the given language
    /// </summary>
    /// <param name="originKind"></param>
    /// <param name="targetKind"></param>
    /// <param name="language"></param>
    /// <returns></returns>
    bool Is(
        ProceduralObjectKind originKind,
        ProceduralObjectKind targetKind,
        TargetLanguages language
    );

    /// <summary>
    /// Returns true if we are processing a procedural object of the given kind that
    /// was transformed into the given language
    /// </summary>
    /// <param name="targetKind"></param>
    /// <param name="language"></param>
    /// <returns></returns>
    bool To(ProceduralObjectKind targetKind, TargetLanguages language);

    /// <summary>
    /// Returns true if we are processing a procedural object that was
    /// transformed into the given language
    /// </summary>
    /// <param name="language"></param>
    /// <returns></returns>
    bool To(TargetLanguages language);

    /// <summary>
    /// Updates the current procedural context with the given origin,
    /// target and language
    /// </summary>
    /// <param name="originKind"></param>
    /// <param name="targetKind"></param>
    /// <param name="language"></param>
    void Update(
        ProceduralObjectKind originKind,
        ProceduralObjectKind targetKind,
        TargetLanguages language
    );

    /// <summary>
    /// cleans context.
    /// </summary>
    void Clean();
}

using Snowflake.SnowConvert.Testing.Seed.Models;
using Snowflake.SnowConvert.Testing.Seed.Registry;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

/// <summary>
/// Classifies a stored-procedure <see cref="CodeUnitWithSignatureTest"/> that the seed can
/// neither generate a harness for nor execute against.
/// </summary>
internal interface IUntestableProcedureClassifier
{
    /// <summary>
    /// Returns an <see cref="UntestableClassification"/> when <paramref name="unit"/> cannot be
    /// tested, or <c>null</c> when the seed should proceed normally.
    /// </summary>
    UntestableClassification? Classify(CodeUnitWithSignatureTest unit, string projectRoot);
}

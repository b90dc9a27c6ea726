using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using static Miberia.Assessment.AssessmentMode.Categorizers.LanguageNodeCategorizer;

namespace Miberia.Assessment.AssessmentMode.Categorizers;

/// <summary>
/// Groups statuses into the result buckets used to compute the conversion rate. Some statuses fall
/// in more than one set, for example Stubbed is both in the warnings set and in the not supported
/// set.
/// </summary>
internal static class StatusCategoryDefinition
{
    /// <summary>
    /// Indicates states considered Migrated with warnings. This states are used to compute the Conversion Rate in the Summary Report.
    /// </summary>
    internal static IEnumerable<int> StatesWithWarnings { get; } = ImmutableHashSet.Create(
        (int)AssessmentStatus.MigratedWithWarnings,
        (int)AssessmentStatus.EmbeddedMigratedWithWarnings,
        (int)AssessmentStatus.EmbeddedFailedWithWarnings,
        (int)AssessmentStatus.EmbeddedNotSupportedWithWarnings,
        (int)AssessmentStatus.SetupMismatch,
        (int)AssessmentStatus.Stubbed
    );

    /// <summary>
    /// Indicates states that are considered migrated (conversion success). This is used to compute the Conversion Rate in the summary report.
    /// </summary>
    internal static IEnumerable<int> SuccessStates { get; } = ImmutableHashSet.Create(
        (int)AssessmentStatus.Migrated,
        (int)AssessmentStatus.EmbeddedMigrated,
        (int)AssessmentStatus.MigratedWithWarnings,
        (int)AssessmentStatus.NonRelevant,
        (int)AssessmentStatus.EmbeddedMigratedWithWarnings
    );

    /// <summary>
    /// Indicates states that are considered failed. This is used to compute the Conversion Rate in the summary report.
    /// </summary>
    internal static IEnumerable<int> FailedStates { get; } = ImmutableHashSet.Create(
        (int)AssessmentStatus.Failed,
        (int)AssessmentStatus.EmbeddedFailed,
        (int)AssessmentStatus.SetupMismatch,
        (int)AssessmentStatus.EmbeddedFailedWithWarnings,
        ErrorCategoryIndex
    );

    /// <summary>
    /// Indicates states that are considered not supported. This is used to compute the Conversion Rate in the summary report.
    /// </summary>
    internal static IEnumerable<int> NotSupportedStates { get; } = ImmutableHashSet.Create(
        (int)AssessmentStatus.Ignored,
        (int)AssessmentStatus.Stubbed,
        (int)AssessmentStatus.NotSupported,
        (int)AssessmentStatus.EmbeddedNotSupportedWithWarnings,
        (int)AssessmentStatus.EmbeddedNotSupported
    );

    /// <summary>
    /// The comment category index is added to the success set, so comment lines count as converted
    /// lines.
    /// </summary>
    internal static readonly IEnumerable<int> SuccessStatesExtended = SuccessStates.Concat([CommentCategoryIndex]); // Explicitly consolidate comments as converted lines

    /// <summary>
    /// Returns the statuses to match for a result; any other result gives an empty set.
    /// </summary>
    internal static IEnumerable<int> GetConversionResultAssessmentStates(ConversionResult conversionResult)
    {
        return conversionResult switch
        {
            ConversionResult.Success => SuccessStatesExtended,
            ConversionResult.Failed => FailedStates,
            ConversionResult.NotSupported => NotSupportedStates,
            _ => [],
        };
    }
}

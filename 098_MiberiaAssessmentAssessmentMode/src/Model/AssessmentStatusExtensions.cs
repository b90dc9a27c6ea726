/*
 * Provides a fixed precedence order over AssessmentStatus values and maps a status to a single bit
 * in a uint, so that a set of statuses can be held as flags.
 */
using System.Collections.Generic;
using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Assessment.AssessmentMode.Model
{
    public static class AssessmentStatusExtensions
    {
        /// <summary>
        /// Gets the different values of <see cref="AssessmentStatus"/> in the order of precedence
        /// </summary>
        public static IEnumerable<AssessmentStatus> AssessmentStatusesWithPrecedence
        {
            // Lazily yields 14 statuses, highest precedence first. A caller that takes the first
            // match prefers EmbeddedFailedWithWarnings over every other status.
            get
            {
                yield return AssessmentStatus.EmbeddedFailedWithWarnings;
                yield return AssessmentStatus.EmbeddedFailed;
                yield return AssessmentStatus.EmbeddedNotSupported;
                yield return AssessmentStatus.FailedWithWarnings;
                yield return AssessmentStatus.Failed;
                yield return AssessmentStatus.Stubbed;
                yield return AssessmentStatus.EmbeddedNotSupportedWithWarnings;
                yield return AssessmentStatus.NotSupportedWithWarnings;
                yield return AssessmentStatus.NotSupported;
                yield return AssessmentStatus.NonRelevant;
                yield return AssessmentStatus.EmbeddedMigratedWithWarnings;
                yield return AssessmentStatus.MigratedWithWarnings;
                yield return AssessmentStatus.EmbeddedMigrated;
                yield return AssessmentStatus.Migrated;
            }
        }

        public static uint ToByteFlagValue(this AssessmentStatus status)
        {
            return ToByteFlagValue((short)status);
        }

        public static uint ToByteFlagValue(this short status)
        {
            // Shifts 1 left by the status value. For example, status 3 gives 8. C# masks an int
            // shift count to its low five bits, so only values 0 to 31 give distinct bits, and 31
            // yields 0x80000000 after the cast.
            return (uint)(1 << status);
        }
    }
}

/*
 * Only the first four values are set explicitly, so the rest run from 4 to 15 in order; these
 * numbers serve as category indexes.
 */
namespace Miberia.Assessment.AssessmentMode.Model;

public enum AssessmentStatus
{
	Ignored = 0,
	Migrated = 1,
	NotSupported = 2,
	Failed = 3,
	EmbeddedMigrated,
	EmbeddedNotSupported,
	EmbeddedNotSupportedWithWarnings,
	EmbeddedFailed,
	EmbeddedMigratedWithWarnings,
	NonRelevant,
	SetupMismatch,
	Stubbed,
	MigratedWithWarnings,
	FailedWithWarnings,
	NotSupportedWithWarnings,
	EmbeddedFailedWithWarnings
}

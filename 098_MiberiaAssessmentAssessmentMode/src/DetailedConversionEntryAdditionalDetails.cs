/*
 * Exposes one fixed long decoration key as a shared constant.
 */
namespace Miberia.Assessment.AssessmentMode;

public static class DetailedConversionEntryAdditionalDetails
{
	public const long DecorationKey = 937643865915731749;
}

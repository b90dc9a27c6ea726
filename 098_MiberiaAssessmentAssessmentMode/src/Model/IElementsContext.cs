/*
 * Per-file context: top-level object type, language, extension and the current detailed entry.
 */
namespace Miberia.Assessment.AssessmentMode.Model;

public interface IElementsContext
{
	string TopLevelObjectTypeName { get; }
	string Language { get; set; }
	string FileExtension { get; set; }
	DetailedConversionEntry CurrentDetailedConversionEntry { get; set; }
}

using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Represents an elements context.
    /// </summary>
    public class ElementsContext : IElementsContext
    {
        /// <summary>
        /// Gets the top level object type name.
        /// </summary>
        public string TopLevelObjectTypeName { get => string.Empty; }

        /// <summary>
        /// Gets the current detailed conversion entry.
        /// </summary>
        public DetailedConversionEntry? CurrentDetailedConversionEntry { get; set; } = default!;

        /// <summary>
        /// Gets the language of the file being analyzed.
        /// </summary>
        public string Language { get; set; } = string.Empty;

        /// <summary>
        /// Gets the extension of the file being analyzed.
        /// </summary>
        public string FileExtension { get; set; } = string.Empty;
    }
}

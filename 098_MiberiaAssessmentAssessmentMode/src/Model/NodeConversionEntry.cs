using Miberia.Common.Contracts.AssessmentModel.Models;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// NodeConversionEntry represents a conversion entry for a top-level conversion element.
    /// </summary>
    public class NodeConversionEntry
    {
        /// <summary>
        /// Gets or sets the node type.
        /// </summary>
        public string NodeType { get; set; } = default!;

        /// <summary>
        /// Gets or sets the conversion rate entry.
        /// </summary>
        public AstConversionRateEntry ConversionRateEntry { get; set; } = default!;

        /// <summary>
        /// Gets or sets the number of warnings.
        /// </summary>
        public int Warnings { get; set; }

        /// <summary>
        /// Gets or sets the list of scopes.
        /// </summary>
        public List<AssessmentScope> Scopes { get; set; } = default!;
    }
}

using Miberia.Snow.Constants;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    
    /// <summary>
    /// Service for Session Mode Conversion parameters
    /// </summary>
    [Export]
    public class TdSessionModeConversionService
    {
        /// <summary>
        /// Gets Teradata session mode
        /// </summary>
        [Import("SessionMode", AllowDefault = true)]
        public TdSessionMode SessionMode { get; set; } = TdSessionMode.Ansi;

        /// <summary>
        /// Initializes a new instance of the <see cref="TdSessionModeConversionService"/> class.
        /// </summary>
        [ImportingConstructor()]
        public TdSessionModeConversionService() { }
        
        /// <summary>
        /// Gets a flag indicating whether or not to use COLLATE function for Case Specification comparison
        /// </summary>
        [Import("UseCollateForCaseSpecification", AllowDefault = true)]
        public bool UseCollateForCaseSpecification { get; set; } = false;
    }
}

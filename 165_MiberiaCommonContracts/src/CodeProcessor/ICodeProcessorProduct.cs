using Miberia.Common.Utils.LoggerUtils;

namespace Miberia.Common.Contracts.CodeProcessor
{
    /// <summary>
    /// Product-level contract that describes the input code and validates execution parameters
    /// before any worker runs.
    /// </summary>
    public interface ICodeProcessorProduct
    {
        string Name { get; }
        ILogger Logger { get; set; }

        /// <summary>
        /// This flag has to be switched to false in case the product does not requires a license to execute.
        /// </summary>
        bool RequiresLicense { get; }

        /// <summary>
        /// Flag that identifies the current product has the option for uploading the current assessment automatically.
        /// 20.3.1
        /// </summary>
        bool IsAssessmentAutomaticallyUploaded { get; set; }

        CodeDescriptor GetCodeDescriptor(string inputFolder);
        /// <summary>
        /// Returns false when the parameters are invalid. errorMessage is passed by ref, so the
        /// caller must initialise it before the call.
        /// </summary>
        bool ValidateParameters(ProductExecutionParameters productExecutionParameters, ref string errorMessage);
    }
}

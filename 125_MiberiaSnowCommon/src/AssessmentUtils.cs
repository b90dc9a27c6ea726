using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common
{
    [ExcludeFromCodeCoverage]
    public static class AssessmentUtils
    {
        private const string PreProcessErrorMessage = "Error when pre-processing from the file {0}, Error message: {1}";
        private const string PreConversionErrorMessage = "Error when collecting the PreConversion Assessment information the file {0}, Error message: {1}";
        private const string NullNodeMessage = "Original node was null";

        /// <summary>
        /// Logs an error raised while pre-processing or collecting the pre-conversion assessment information.
        /// </summary>
        /// <param name="logger">The logger to use for logging the error.</param>
        /// <param name="context">Current conversion context.</param> 
        /// <param name="exception">The thrown exception.</param>
        public static void RegisterPreProcessAndPreConversionError(ILogger logger, SearchContext context, Exception exception)
        {
            var sourceBuilder = context.CurrentItem.SourceBuilder;
            var fileName = sourceBuilder.Name;

            // Only pre-processing and pre-conversion contexts are logged; any other context falls
            // through to the default branch and the exception is silently dropped.
            switch (context)
            {
                case PreProcessContext:
                    LogUtils.LogErrorAndDebug(
                        logger,
                        exception,
                        PreProcessErrorMessage, [fileName,
                        exception.Message]);
                    break;
                case PreConversionAssessmentContext:
                    LogUtils.LogErrorAndDebug(logger, exception, PreConversionErrorMessage, [fileName, exception.Message]);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Registers a level 1 error with decorations that comment out the processed AST and associated EWI.
        /// </summary>
        /// <param name="context">Current conversion context.</param>
        /// <param name="originNode">The ast which raised an exception in the conversion.</param>
        public static void RegisterConversionError(IAssessmentContext context, IAst? originNode = null)
        {

            // Only a ToSnowContext carries the EWI processor, location service and item instance
            // needed below, so any other context is ignored without logging.
            if ((context as ToSnowContext) is not ToSnowContext snowContext)
            {
                return;
            }

            // The context's original node wins when it is compound; the passed node is only a
            // fallback, so a non-compound original with no argument ends in the null-node log.
            var sourceNode = snowContext.OriginalNode is ICompound ? snowContext.OriginalNode : originNode;
            if (sourceNode == null)
            {
                const string ErrorMessage = NullNodeMessage;
                snowContext.Logger?.LogError(ErrorMessage);
                return;
            }
            var nodeName = sourceNode.GetType().ToString();
            var location = snowContext.LocationService.GetLocation(sourceNode, (ILocationContext)context);
            var fileName = context.CurrentItem.SourceBuilder.Name;


            string[] args = [nodeName, location.Line.ToString(), fileName];
            // The passed node is decorated only when it is itself compound; otherwise the
            // decoration lands on sourceNode, which may be a different node from the one reported.
            var decorable = originNode is ICompound ? originNode : sourceNode;

            // The cast throws when neither originNode nor sourceNode is compound, which happens if
            // the original node is not compound and the argument is a non-compound node.
            snowContext.EwiProcessor.AddEwiDecoration((ICompound)decorable, sourceNode, snowContext, Issues.IssueName.ExceptionThown, CommentPos.Above, args);


            // The EWI is attached before the node is commented out, so the leading warning comment
            // ends up above the commented code.
            PrettyPrinter.CommentOut(snowContext.ItemInstance, (ICompound)decorable);

            // Logging at errors since we are serializing the Assessment on non-dev environments
            var errorMessage = $"EXCEPTION THROWN WHILE CONVERTING ITEM: {nodeName}. LINE: {location.Line} OF FILE: {fileName}";

            // Extra logging because we are serializing error assessment files
            snowContext.Logger?.LogError(errorMessage);
        }
    }
}

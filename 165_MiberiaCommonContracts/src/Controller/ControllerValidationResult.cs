/*
 * Pairs the code descriptor from validation with its resulting status.
 */
using Miberia.Common.Contracts.CodeProcessor;

namespace Miberia.Common.Contracts.Controller
{
    public struct ControllerValidationResult
    {
        public CodeDescriptor codeDescriptor;
        public Status status;
    }
}

/*
 * Serializable request that carries product execution parameters and an error message; the
 * constructor sets both, and both stay writable afterwards.
 */
using System;
using Miberia.Common.Contracts.CodeProcessor;

namespace Snowflake.SnowConvertDesktop.Common.Requests
{
    [Serializable]
    public class ValidateParametersRequestPayload
    {
        public ValidateParametersRequestPayload(ProductExecutionParameters productExecutionParameters, string errorMessage)
        {
            ProductExecutionParameters = productExecutionParameters;
            ErrorMessage = errorMessage;
        }

        public ProductExecutionParameters ProductExecutionParameters { get; set; }

        public string ErrorMessage { get; set; }
    }
}

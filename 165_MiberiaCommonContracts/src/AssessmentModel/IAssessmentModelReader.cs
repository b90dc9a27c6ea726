/*
 * Entry point for reading an assessment model: the product session, execution errors, and a code
 * model reader for each code processor name.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;

namespace Miberia.Common.Contracts.AssessmentModel;

public interface IAssessmentModelReader
{
    ICodeModelReader CreateCodeModelReader(string codeProcessorName);
    ProductSession GetProductSession();
    IEnumerable<ExecutionError> ReadExecutionErrors();
    IEnumerable<string> GetAllCodeModelNames();
    IEnumerable<ICodeModelReader> CreateAllCodeModelReaders();
}

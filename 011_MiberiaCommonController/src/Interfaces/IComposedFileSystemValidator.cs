/*
 * Validates an input and output path pair, reporting failure as an IError.
 */
using Miberia.Common.Contracts.Controller;
namespace Miberia.Common.Controller.Interfaces;

public interface IComposedFileSystemValidator
{
    bool ValidatePaths(string input, string output, out IError? error);
}

/*
 * State and message of a file validation, both of them settable.
 */
namespace Miberia.Common.Contracts.Controller
{
    public interface IFileValidation
    {
    FileValidationState State { get; set; }
    string Message { get; set; }
    }
}

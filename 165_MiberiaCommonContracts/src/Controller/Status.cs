/*
 * Reports success or failure: Successful is true only when no error is given. Message is then
 * "Success"; otherwise it is the error's message.
 */
namespace Miberia.Common.Contracts.Controller;

public class Status
{
    public bool Successful { get; }
    public IError Error { get; }

    public string Message
    {
        get
        {
            if (Error == null)
            {
                return "Success";
            }

            return Error.Message;
        }
    }

    public Status(IError error)
    {
        Successful = error == null;
        Error = error;
    }
    
    public static Status CreateSuccessfulValidationStatus() => 
        new Status(null);
}

namespace Miberia.Common.Controller.Model;

/// <summary>
/// Allows creation of Exceptions for the code processing.
/// </summary>
[Serializable]
public class CodeProcessorException : Exception
{
    /// <summary>
    /// Allows creation of a new instance of the class.
    /// </summary>
    /// <param name="message">the exception message</param>
    public CodeProcessorException(string message) : base(message)
    {
    }
}

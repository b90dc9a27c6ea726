using Miberia.Snow.Common;
using System.Text;
using System.Text.RegularExpressions;

namespace Miberia.Snow.ScopeValidator.Validators.FileValidators;

public class AmbiguousCommentValidator : IFileValidator
{
    private string AmbiguousCommentRegex => @".*(?<!\*)\/\*\/(?!\*).*";

    /// <summary>
    /// Reads line by line and stops at the first matching line. A marker split across two lines is
    /// never seen.
    /// </summary>
    public bool HasAmbiguousComment(string filename, Encoding encoding)
    {
        using var stream = new StreamReader(filename, encoding);

        while (stream.ReadLine() is { } line)
        {
            var regex = new Regex(AmbiguousCommentRegex);
            if (regex.IsMatch(line))
                return true;
        }

        return false;
    }
}

namespace Miberia.Snow.Assessment.Testbed;

using System.Text.RegularExpressions;

/// <summary>
/// Rule assigning a kind to parameters whose name matches a pattern.
/// </summary>
public interface IParameterKindRule
{
    /// <summary>
    /// Rules are applied by Order, and the first name match decides the kind.
    /// </summary>
    int Order { get; }

    Regex NamePattern { get; }

    string ParamKind { get; }
}

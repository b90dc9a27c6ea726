/*
 * Holds a database's name and its creation code. Code is returned followed by a GO batch
 * separator, or null when there is no code.
 */
namespace Miberia.Snow.Arrange;

public readonly struct DatabaseInfo(string code, string name, bool isSyntheticDefault = false)
{
    private readonly string code = code;

    public string Code =>
        string.IsNullOrEmpty(code) ? null : $"{code}\n\nGO\n\n";

    public string Name { get; } = name;
    public bool IsSyntheticDefault { get; } = isSyntheticDefault;
}

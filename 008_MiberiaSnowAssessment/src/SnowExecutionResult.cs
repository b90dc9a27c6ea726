/*
 * Collects named string results; Add throws when a key already exists, while TryAdd returns false
 * and keeps the earlier value.
 */
namespace Miberia.Snow.Assessment;

public class SnowExecutionResult : ISnowExecutionResult
{
    public SnowExecutionResult()
    {
        Summary = new Dictionary<string, string>();
    }

    public Dictionary<string, string> Summary { get; }

    public void Add(string key, string value)
    {
        Summary.Add(key, value);
    }

    public bool TryAdd(string key, string value)
    {
        return Summary.TryAdd(key, value);
    }
}

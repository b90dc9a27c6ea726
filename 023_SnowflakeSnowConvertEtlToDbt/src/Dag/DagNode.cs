/*
 * Wraps one element of a graph with an id, a type string and a lazily created string metadata map
 * that stays null until AddMetadata is first called.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Dag;

public class DagNode<T>
{
  private Dictionary<string, string>? metadata;

  public DagNode(
    string id,
    string type,
    T element)
  {
    Id = id;
    Type = type;
    Element = element;
  }

  public string Id { get; init; }

  public string Type { get; init; }

  public T Element { get; init; }

  /// <summary>
  /// Joins Id and Type with an underscore, e.g. Id "load" and Type "task" give "load_task".
  /// </summary>
  public string UniqueKey => $"{Id}_{Type}";

  /// <summary>
  /// Attempts to get a value from the metadata.
  /// </summary>
  public bool TryGetMetadata(string key, out string? value)
  {
    value = null;
    return metadata?.TryGetValue(key, out value) == true;
  }

  public IReadOnlyDictionary<string, string>? GetMetadata() => metadata;

  public void AddMetadata(string key, string value)
  {
    if (metadata == null)
    {
      metadata = new Dictionary<string, string>();
    }
    metadata[key] = value;
  }
}

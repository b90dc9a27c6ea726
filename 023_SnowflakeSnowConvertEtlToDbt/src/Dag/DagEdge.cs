/*
 * Represents a directed link from one DagNode to another, with an optional label and a string
 * metadata map. The constructor copies any supplied metadata into the edge's own dictionary, so
 * later changes to the caller's map do not reach the edge.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Dag;

public class DagEdge<T>
{
  private Dictionary<string, string>? metadata;

  public DagEdge(
    DagNode<T> from,
    DagNode<T> to,
    string? label = null,
    IReadOnlyDictionary<string, string>? additionalMetadata = null)
  {
    From = from;
    To = to;
    Label = label;
    if (additionalMetadata != null)
    {
      metadata = new Dictionary<string, string>(additionalMetadata);
    }
  }

  public DagNode<T> From { get; set; }
  public DagNode<T> To { get; set; }
  public string? Label { get; set; }

  /// <summary>
  /// Attempts to get a value from the metadata.
  /// </summary>
  public bool TryGetMetadata(string key, out string? value)
  {
    value = null;
    if (metadata?.TryGetValue(key, out value) == true)
    {
      return true;
    }

    return false;
  }

  public IReadOnlyDictionary<string, string>? GetMetadata() => metadata;

  public void AddMetadata(string key, string value)
  {
    // The map is created on first add, so GetMetadata returns null, not an empty map, for an edge
    // that never had metadata.
    if (metadata == null)
    {
      metadata = new Dictionary<string, string>();
    }
    metadata[key] = value;
  }
}

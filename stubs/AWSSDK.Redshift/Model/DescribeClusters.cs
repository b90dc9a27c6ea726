// Replaces part of the AWSSDK.Redshift package (not served by any registry): the DescribeClusters
// request and the parts of its response the callers read.
namespace Amazon.Redshift.Model;

public class DescribeClustersRequest
{
    /// <summary>Identifier of the cluster to describe; all clusters of the account when unset.</summary>
    public string? ClusterIdentifier { get; set; }
}

public class DescribeClustersResponse
{
    public List<Cluster> Clusters { get; set; } = new();
}

public class Cluster
{
    /// <summary>Where the cluster accepts connections; null while it has none (e.g. still creating).</summary>
    public Endpoint? Endpoint { get; set; }
}

public class Endpoint
{
    public string? Address { get; set; }

    public int? Port { get; set; }
}

// Replaces part of the AWSSDK.RedshiftServerless package (not served by any registry): the
// GetWorkgroup request and the parts of its response the callers read.
namespace Amazon.RedshiftServerless.Model;

public class GetWorkgroupRequest
{
    public string? WorkgroupName { get; set; }
}

public class GetWorkgroupResponse
{
    public Workgroup? Workgroup { get; set; }
}

public class Workgroup
{
    /// <summary>Where the workgroup accepts connections; null while it has none.</summary>
    public Endpoint? Endpoint { get; set; }
}

public class Endpoint
{
    public string? Address { get; set; }

    public int? Port { get; set; }
}

/*
 * Memory figures in megabytes; each stays zero when collection fails.
 */
namespace Miberia.Common.Controller.Model;

public class MemoryMetrics
{
    public double Total { get; set; }
    public double Used { get; set; } 
    public double Free { get; set; }
}

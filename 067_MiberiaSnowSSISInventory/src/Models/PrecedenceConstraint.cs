/*
 * One control-flow link from a source task to a destination task inside a container, with a
 * sequence number and the execution order of both tasks.
 */
namespace Miberia.Snow.SSISInventory.Models;

public class PrecedenceConstraint
{
    public string ParentContainer { get; set; }
    public string RefID { get; set; }
    public string SourceTask { get; set; }
    public string DestinationTask { get; set; }
    public int SequenceNumber { get; set; }
    public int SourceExecutionOrder { get; set; }
    public int DestinationExecutionOrder { get; set; }
}

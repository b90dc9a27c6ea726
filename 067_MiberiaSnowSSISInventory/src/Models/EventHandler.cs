/*
 * Holds the data for one event handler: its type, the executable it runs, and the container it
 * belongs to.
 */
namespace Miberia.Snow.SSISInventory.Models;

public class EventHandler
{
    public string TaskName { get; set; }
    public string DTSID { get; set; }
    public string EventHandlerType { get; set; }
    public string ExecutableName { get; set; }
    public string ExecutableType { get; set; }
    public string Description { get; set; }
    public string ParentContainer { get; set; }            
}

/*
 * Labels that ConnectionRepointingContext writes into the Type and Technology fields of report
 * rows.
 */
namespace Miberia.Snow.SSISInventory;

public class SsisReportingReportConstants
{
    public const string ConnectionManagerText = "ConnectionMngr";
    public const string TaskText = "Task";
    public const string ComponentText = "Component";
    public const string SsisTechnologyText = "SSIS";
}

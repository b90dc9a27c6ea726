/*
 * Tells a remote caller where an execution writes logs, output and reports, along with the total
 * input size and a file inventory per extension group.
 */
namespace Miberia.Common.ElectronCGIAdapter;

using System;
using System.Collections.Generic;

public class ExecutionInformation : MarshalByRefObject
{

    public string LogFolder { get; set; }
    
    public string OutputFolder { get; set; }
    
    public string ReportFolder { get; set; }

    public long TotalSize { get; set; }
    
    public List<SupportedExtensionsData> ExtensionInventory { get; set; }

    public override object InitializeLifetimeService()
    {
        return null; // Ensure the object does not expire
    }
}

/*
 * Holds the two consent flags that ModifyPrivacySettings copies onto the controller.
 */
using System;

namespace Miberia.Common.ElectronCGIAdapter;

[Serializable]
public class TelemetrySettingsConfig
{
    public bool UsageAnalytics { get; set; }
    public bool AssessmentTelemetry { get; set; }
}

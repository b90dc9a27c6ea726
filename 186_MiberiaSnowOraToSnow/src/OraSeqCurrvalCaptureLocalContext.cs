/*
 * Holds one variable name for capturing a sequence's current value.
 */
namespace Miberia.Snow.OraToSnow
{
    public struct OraSeqCurrvalCaptureLocalContext
    {
        public string VariableName { get; set; }
    }
}

/*
 * Holds one conversion-issue sample with its line-numbered input excerpt and matching
 * converted-output excerpt.
 */
namespace Miberia.Snow.Assessment.EwiTicketCreation
{
    public class CodeSample
    {
        public ConversionIssueSampleFile Sample { get; set; } = new();
        public string InputCode { get; set; } = string.Empty;
        public string OutputCode { get; set; } = string.Empty;
    }
}

/*
 * Maps an issue code to a display category. It checks the exact parsing-issue code first, then
 * three prefixes in fixed order, and returns "EWI" for everything else.
 */
namespace Miberia.Snow.Assessment.EwiTicketCreation
{
    public static class IssueTypeClassifier
    {
        public const string ParsingIssue = "Parsing Issue";
        public const string Norvevex = "NORVEVEX";
        public const string Performance = "Performance";
        public const string OutOfScope = "Out of Scope";
        public const string Ewi = "EWI";

        private const string ParsingIssueCode = "SSC-EWI-0001";
        private const string NorvevexPrefix = "SSC-NORVEVEX-";
        private const string PrfPrefix = "SSC-PRF-";
        private const string OosPrefix = "SSC-OOS-";

        public static string Classify(string code)
        {
            // Only this exact code counts as a parsing issue. Other SSC-EWI- codes fall through to
            // "EWI".
            if (code == ParsingIssueCode)
                return ParsingIssue;
            if (code.StartsWith(NorvevexPrefix))
                return Norvevex;
            if (code.StartsWith(PrfPrefix))
                return Performance;
            if (code.StartsWith(OosPrefix))
                return OutOfScope;
            return Ewi;
        }
    }
}

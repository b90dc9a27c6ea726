// Added: the first commit uses this class (ConversionIssuesCsvWriter writes each ticket's Description
// cell with it) but does not hold it; written from its caller, in the Jira markup the ticket CSV of
// 178 (JiraCsvWriter) writes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.Assessment.EwiTicketCreation
{
    /// <summary>The Description cell of a conversion issue ticket.</summary>
    public class JiraDescriptionBuilder
    {
        private const char EndOfLine = '\n';

        /// <summary>
        /// The description of <paramref name="issue"/> with its code sample, made to fit
        /// <paramref name="maxChars"/>: when the full text is longer, the sample is left out; when that is
        /// still too long, the text is cut at the limit. The flag tells whether anything was left out.
        /// </summary>
        public (string Description, bool Shortened) FitDescriptionToLimit(ConversionIssueEntry issue, CodeSample? sample, string sourceLanguage, int maxChars)
        {
            var full = Render(issue, sample, sourceLanguage);
            if (full.Length <= maxChars)
            {
                return (full, false);
            }

            var withoutSample = Render(issue, null, sourceLanguage);
            return withoutSample.Length <= maxChars
                ? (withoutSample, true)
                : (withoutSample[..maxChars], true);
        }

        private static string Render(ConversionIssueEntry issue, CodeSample? sample, string sourceLanguage)
        {
            var codeUnits = issue.CodeUnits.Count == 0 ? string.Empty : string.Join(", ", issue.CodeUnits);
            List<string> data =
            [
                "h1. Issue Information",
                $"\\\\ *EWI Code*: {issue.Code}",
                $"\\\\ *Name*: {issue.Name}",
                $"\\\\ *Severity*: {issue.Severity}",
                $"\\\\ *Issue Type*: {issue.IssueType}",
                $"\\\\ *Description*: {issue.Description}",
                $"\\\\ *Occurrences*: {issue.Count}",
                $"\\\\ *Objects Impacted*: {issue.ObjectsImpacted}",
                $"\\\\ *Code Units*: {codeUnits}",
                $"\\\\ *Source Language*: {sourceLanguage}",
            ];

            if (sample != null)
            {
                data.AddRange(
                [
                    "h1. Code Examples",
                    $"\\\\ *File*: {sample.Sample.ParentFile} (line {sample.Sample.Line})",
                    $"h2. Original input code ({sourceLanguage})",
                    "{noformat}",
                    sample.InputCode,
                    "{noformat}",
                    "h2. Converted Code",
                    "{noformat}",
                    sample.OutputCode,
                    "{noformat}",
                ]);
            }

            return string.Join(EndOfLine, data);
        }
    }
}

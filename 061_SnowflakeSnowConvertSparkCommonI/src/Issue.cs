/*
 * Pairs an issue code with its IssueType and renders both as one message line.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.SparkCommon.Issues
{
    [ExcludeFromCodeCoverage]
    public class Issue : IIssue
    {
        public Issue(string code, IIssueType type)
        {
            Code = code;
            Type = type;
        }

        public string Code { get; }
        public IIssueType Type { get; }

        private const string CodeMessageFormat = "EWI: {0} => {1}";
        public string GetIssueMessage(params object[] values)
        {
            // For example, code C with type description "{0} is not supported" and value "x" gives
            // "EWI: C => x is not supported".
            return string.Format(CodeMessageFormat, Code, Type.GetFormattedDescription(values));
        }
    }
}

/*
 * MEF-exported Python parser settings whose only setting is an error-message hook that tags parser
 * errors with the Python recovery issue text.
 */
using Snowflake.SnowConvert.Python.Parser;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;

namespace Snowflake.SnowConvert.SparkCommon.Contracts
{
    [Export(typeof(IPythonParserParams))]
    public class PythonParserParams : IPythonParserParams
    {
        public PythonParserParams()
        {
            // The delegate is stored once, so every read returns the same delegate.
            ParsingErrorCustomization = CustomizeErrorMessage;
        }

        /// <inheritdoc />
        public Func<ImmutableArray<string>, ImmutableArray<string>> ParsingErrorCustomization { get; }

        private ImmutableArray<string> CustomizeErrorMessage(ImmutableArray<string> messages)
        {
            var recoveryMessage = SmaIssues.Python.ParsingErrorWithRecovery;
            var builder = messages.ToBuilder();
            // Only the first message changes: with recovery text R, ["bad token"] becomes ["EWI: R
            // => bad token"], while an empty array becomes [R].
            if (messages.Length > 0)
            {
                builder[0] = $"EWI: {recoveryMessage} => {builder[0]}";
            }
            else
            {
                builder.Add(recoveryMessage);
            }

            return builder.ToImmutable();
        }
    }
}

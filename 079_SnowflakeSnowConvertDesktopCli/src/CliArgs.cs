/*
 * Holds the literal command-line tokens the CLI recognises, most long forms paired with a short
 * form, plus a nested set of platform name strings. Flag tokens carry their leading dashes, while
 * the access-code command words and the no-flag-args key do not. The settings interpreter compares
 * arguments against the same input, output, assessment and yes literals written inline, so
 * renaming one here means changing it there as well.
 */
namespace Snowflake.SnowConvertDesktop.Cli
{
    using System;
    using Snowflake.SnowConvertDesktop.Cli.DynamicSettings;
    using System.Runtime.CompilerServices;

    public static class CliArgs
    {
        public const string InstallAccessCode = "install-access-code";
        public const string InstallAccessCodeShort = "install-ac";

        public const string ShowAccessCode = "show-access-code";
        public const string ShowAccessCodeShort = "show-ac";

        public const string Help = "--help";
        public const string HelpShort = "-h";

        public const string Terms = "--terms";
        public const string TermsShort = "-t";

        public const string Version = "--version";
        public const string VersionShort = "-v";

        public const string Input = "--input";
        public const string InputShort = "-i";

        public const string Output = "--output";
        public const string OutputShort = "-o";

        public const string Assessment = "--assessment";
        public const string AssessmentShort = "-a";

        public const string AccessCodeFile = "--file";
        public const string AccessCodeFileShort = "-f";

        public const string NoFlagArgs = "no-flag-args";

        public const string Continue = "--yes";
        public const string ContinueShort = "-y";

        /// <summary>
        /// Plain lowercase platform names with no dash prefix.
        /// </summary>
        public static class Platforms
        {
            public const string Python = "python";
            public const string Scala = "scala";
            public const string Dummy = "dummy";
        }
    }
}

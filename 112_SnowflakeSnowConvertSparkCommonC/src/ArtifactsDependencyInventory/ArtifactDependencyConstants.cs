/*
 * Camel-case string constants grouped for the artifact dependency inventory; Dot alone is a
 * separator character rather than a word. Being const, each value is copied into every calling
 * assembly when it compiles, so changing one needs callers rebuilt, not only this library.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.ArtifactsDependencyInventory
{
    public static class ArtifactDependencyConstants
    {
        public const string Bytes = "bytes";
        public const string Category = "category";
        public const string Cell = "cell";
        public const string CharacterLength = "characterLength";
        public const string Dialect = "dialect";
        public const string Dot = ".";
        public const string Extension = "extension";
        public const string Format = "format";
        public const string Input = "input";
        public const string Line = "line";
        public const string LinesOfCode = "linesOfCode";
        public const string Mode = "mode";
        public const string Output = "output";
        public const string ParseResult = "parseResult";
        public const string Supported = "supported";
        public const string Technology = "technology";
    }
}

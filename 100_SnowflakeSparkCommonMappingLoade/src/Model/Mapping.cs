/*
 * Holds one immutable mapping record: a source full name, plus either an optional target name with
 * parameter type lists or an issue flag. The short names are derived from the full names when they
 * are read.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;

namespace Snowflake.SparkCommon.MappingLoader.Model
{
    [ExcludeFromCodeCoverage]
    public class Mapping : IMapping
    {
          /// <summary>
          /// Used when only an issue flag is recorded, so TargetFullName and both parameter lists
          /// stay null.
          /// </summary>
          public Mapping(string sourceFullName, bool hasIssue)
        {
            SourceFullName = sourceFullName;
            HasIssue = hasIssue;
        }
        
        /// <summary>
        /// Parameter lists stay null here, and a null SourceParameters never matches a
        /// parameter-based lookup in Mappings.
        /// </summary>
        public Mapping(string sourceFullName, string targetFullName)
        {
            SourceFullName = sourceFullName;
            TargetFullName = targetFullName;
        }

        public Mapping(
            string sourceFullName,
            string targetFullName,
            string[] sourceParameterTypes,
            string[] targetParameterTypes)
        {
            SourceFullName = sourceFullName;
            TargetFullName = targetFullName;
            SourceParameters = sourceParameterTypes;
            TargetParameters = targetParameterTypes;
        }

        public bool HasIssue { get; }

        public string SourceFullName { get; }

        public string TargetFullName { get; }

        /// <summary>
        /// Keeps the text after the last dot, so "a.b.Col" gives "Col" and a name without dots is
        /// returned whole. A null full name gives null.
        /// </summary>
        public string SourceSimpleName => SourceFullName?.Split('.').LastOrDefault();

        public string TargetSimpleName => TargetFullName?.Split('.').LastOrDefault();

        public string[] SourceParameters { get; }

        public string[] TargetParameters { get; }
    }
}

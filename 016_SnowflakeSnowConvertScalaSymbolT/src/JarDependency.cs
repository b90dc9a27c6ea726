/*
 * Holds a dependency's group, artifact and version. It parses a line either as a quoted "g:a:v"
 * string after compile or implementation, or as map-style group/name/version pairs.
 */
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Scala.SymbolTable
{
    public class JarDependency
    {
        private const string Pattern = @"(?:compile|implementation)\s*\(?(?:""|')(.*?)(?:""|')\)?";
        private const string GroupingPattern = @"\s*(?::|=)\s*(?:'|"")(.*?)(?:'|"")";
        
        public string ArtifactId { get; private set; }
        public string GroupId { get; private set; }
        public string Version { get; private set; }

        public static JarDependency Create(string groupId, string artifactId, string version)
        { 
            return new JarDependency()
            {
                GroupId = groupId,
                ArtifactId = artifactId,
                Version = version
            };
        }
        
        
        /// <summary>
        /// `implementation 'g:a:v'` gives GroupId g, ArtifactId a and Version v. A line without
        /// that form goes to the map-style parser.
        /// </summary>
        public static JarDependency Create(string artifact)
        {
            var match = Regex.Match(artifact, Pattern);
            if (match.Success)
            {
                // Assumes at least two colon-separated parts; a missing version becomes empty,
                // and extra parts such as a classifier are ignored.
                var parts = match.Groups[1].Value.Split(':');
                return Create(parts[0], parts[1], parts.Length > 2 ? parts[2] : string.Empty);
            }
            return CreateFromGroups(artifact);
        }
        
        public override string ToString()
        {
            // Produces "g.a-v"; with an empty version it produces "g.a-".
            return $"{GroupId}.{ArtifactId}-{Version}";
        }

        /// <summary>
        /// Accepts `:` or `=` and either kind of quote, for example `group: 'g', name: 'a'`. The
        /// version is optional, but a missing group or name throws ArgumentException.
        /// </summary>
        private static JarDependency CreateFromGroups(string artifacts)
        {
            var match = Regex.Match(artifacts, @"name\s*(?::|=)\s*(?:'|"")(.*?)(?:'|"")");
            var artifactId = match.Success ? match.Groups[1].Value : string.Empty;
            match = Regex.Match(artifacts, @"group\s*(?::|=)\s*(?:'|"")(.*?)(?:'|"")");
            var groupId = match.Success ? match.Groups[1].Value : string.Empty;
            match = Regex.Match(artifacts, @"version\s*(?::|=)\s*(?:'|"")(.*?)(?:'|"")");
            var version = match.Success ? match.Groups[1].Value : string.Empty;
            if(string.IsNullOrEmpty(groupId) || string.IsNullOrEmpty(artifactId))
            {
                throw new ArgumentException("Invalid Package Coordinates");
            }
            return Create(groupId, artifactId, version);
        }
    }
}

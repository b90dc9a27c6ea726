/*
 * Holds the locator, decorated context and target file fixed for one traversal, so each Build call
 * passes only the per-pair source node, kind, targets and start/end range, then hands everything
 * to TranslationMappingPair.BuildPair.
 */
using System.Collections.Generic;

using Zenletia.Common.AST;

namespace Miberia.Snow.Common.Mapping
{
    /// <summary>
    /// Builds equivalent-construct <see cref="TranslationMappingPair"/> records, fixing the
    /// locator, decorated and target-file context once for a single traversal.
    /// </summary>
    internal sealed class MappingPairFactory
    {
        private readonly AstLocatorToken locator;

        private readonly IDecorated decorated;

        private readonly string targetFile;

        internal MappingPairFactory(AstLocatorToken locator, IDecorated decorated, string targetFile)
        {
            this.locator = locator;
            this.decorated = decorated;
            this.targetFile = targetFile;
        }

        internal TranslationMappingPair Build(
            ICompound source,
            string pairKind,
            IEnumerable<string> targets,
            int start,
            int end)
        {
            // The captured target file goes between the targets and the range, and the locator and
            // decorated context go last, which differs from Build's own argument order.
            return TranslationMappingPair.BuildPair(source, pairKind, targets, targetFile, start, end, locator, decorated);
        }
    }
}

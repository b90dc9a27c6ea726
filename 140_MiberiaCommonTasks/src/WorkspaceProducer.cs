/*
 * Builds a folder item producer for a workspace. The relations' search patterns become the base
 * producer's extension list, and a map from extension to relation index assigns each produced item
 * to a set. Items are stored under that set index, and the resulting container content is a
 * Workspace.Content.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Miberia.Common.Tasks;
using Miberia.Common.Tools;

namespace Miberia.Common.Tasks
{
    public class WorkspaceProducer : FolderItemRefProducer
    {
        internal WorkspaceProducer(string itemName, System.Text.Encoding encoding, WorkspaceRelation[] relations, in LoadContext context)
            : base(itemName, relations, GetExtensions(context.repo, context.host, relations, out var ext2Set), ext2Set, in context)
        {
        }

        /// <summary>
        /// Static because it runs inside the base constructor call. Relation i gets its index along
        /// with the shared list and map, so with two relations every entry in ext2Set maps to 0 or
        /// 1.
        /// </summary>
        static string[] GetExtensions(Repository repo, LoaderHost host, WorkspaceRelation[] relations, out Dictionary<string, int> ext2Set)
        {
            var extensions = new List<string>();
            ext2Set = new Dictionary<string, int>(ExtensionComparer.Instance);

            var setCount = relations.Length;
            for (int i = 0; i < setCount; i++)
                relations[i].GetSearchPatterns(repo, host, i, extensions, ext2Set);

            return extensions.ToArray();
        }

        protected override Boolean ProduceFromCustomFile(System.IO.Stream stream)
        {
            return false;
        }

        protected override unsafe void ProduceItem(string itemName, bool isLast)
        {
            // A name with no entry in ext2Set cannot be placed in any set, so production stops
            // with an exception.
            if (ext2Set.TryGetValue(itemName, out var setIndex) == false)
                throw new InvalidOperationException("Item '" + itemName + "' doesn't belongs to any set.");
            this.StoreItem(setIndex, itemName, isLast);
        }

        protected override void StoreKey(ItemKey.Token key, uint location)
        {
        }
        /// <summary>
        /// The logger is created only when both a repository and its logger factory exist;
        /// otherwise null is passed.
        /// </summary>
        protected override ConsumerContainer.Content CreateContainerContent(ConsumerContainer.Producer.Set[] sets)
            => new Workspace.Content(sets, globalCount, repo?.LoggerFactory?.CreateLogger<Workspace>());
    }

}

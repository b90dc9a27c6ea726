/*
 * Stores an optional list of extra output folders for managers that persist data. ReplicateData
 * does nothing here; subclasses override it to write those copies.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Common.AssessmentModel.Writer
{
    [ExcludeFromCodeCoverage]
    public class ManagerWithAdditionalPaths
    {
        private List<string>? additionalPaths;

        public List<string>? GetAdditioanlPaths()
        {
            return this.additionalPaths;
        }

        public void SetAdditionalPaths(List<string> paths)
        {
            this.additionalPaths = paths;
        }

        public virtual void ReplicateData(object? data = null)
        {
            return;
        }

        /// <summary>
        /// False for a null list or an empty one.
        /// </summary>
        public bool HasAdditionalPaths()
        {
            return this.additionalPaths != null && this.additionalPaths.Count > 0;
        }
    }
}

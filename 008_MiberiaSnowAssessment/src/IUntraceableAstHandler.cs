/*
 * Collects issue lists by file name; Serialize takes no arguments and returns nothing.
 */
using Miberia.Snow.Issues;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment
{
    public interface IUntraceableAstHandler
    {
        void Add(string fileName, List<IssueName> associatedIssues);

        void Serialize();
    }
}

using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// Collects every ScriptItem seen during analysis.
    /// </summary>
    public interface IScriptCalculator : IAssessmentComponent
    {
        /// <summary>All accumulated script objects.</summary>
        ConcurrentDictionary<string, ScriptItem> ScriptItems { get; }

        /// <summary>Every script submitted for analysis during the execution run.</summary>
        IReadOnlyList<ScriptItem> AllSubmittedScripts { get; }

        /// <summary>Add a new script object.</summary>
        void AddScriptItem(ScriptItem item);

        /// <summary>Commits a script object.</summary>
        void CommitScriptItem(ScriptItem item);
    }
}

using Zenletia.Common.Store;
using System;
using System.Linq;

namespace Snowflake.Common.SymbolTable.Interfaces
{
    /// <summary>
    /// Kept for existing callers; new code reads the Repository property on the object itself.
    /// </summary>
    [Obsolete("Use Repository property in target object directly")]
    public interface IRepositoryConnector
    {
        /// <summary>
        /// The attribute sits before the summary, so the documentation comment may not attach to
        /// this member.
        /// </summary>
        [Obsolete]
        /// <summary>
        /// Retrieves an IScope from a ScopeRef item.
        /// This call will return the original item if the ScopeRef was a direct reference,
        /// otherwise it will load the object from a repository if it wasn't already loaded.
        /// </summary>
        /// <param name="itemRef">The item reference to get the scope from.</param>
        /// <returns>The original or loaded IScope</returns>
        IScope GetScope(ref ScopeRef itemRef);

        [Obsolete]
        /// <summary>
        /// Stores a scope into the repository.
        /// Used to manually store a scope, as it will not happen automatically.                                                        
        /// </summary>
        /// <param name="scope">Scope to store.</param>
        void StoreScope(IScope scope);

        /// <summary>
        /// Not marked obsolete, unlike the two methods above.
        /// </summary>
        Repository Repository { get; }
    }
}

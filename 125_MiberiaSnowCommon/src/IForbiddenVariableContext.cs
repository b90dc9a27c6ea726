using System.Collections.Generic;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// Even though many compounds embed their own modification at embeddedContext, same approach
    /// fails utterly for any adition to this implementation.
    /// </summary>
    public interface IForbiddenVariableContext
    {
        /// <summary>
        /// Holds a flag for each variable name, keyed by that name.
        /// </summary>
        Dictionary<string, bool> DontExecuteVariable { get; set; }
    }
}

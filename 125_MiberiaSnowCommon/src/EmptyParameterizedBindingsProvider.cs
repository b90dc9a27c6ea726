/*
 * Returns a new empty dictionary for any context, so callers get a non-null result with no
 * bindings.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;

namespace Miberia.Snow.Common
{
    [Export(typeof(IParameterizedBindingsProvider))]
    public sealed class EmptyParameterizedBindingsProvider : IParameterizedBindingsProvider
    {
        public IReadOnlyDictionary<string, string> GetBindings(IBindingContext context)
        {
            return new Dictionary<string, string>(0);
        }
    }
}

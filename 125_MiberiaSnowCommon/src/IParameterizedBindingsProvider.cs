/*
 * Returns a read-only name-to-value string map of bindings for a context.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Common;

public interface IParameterizedBindingsProvider
{
    IReadOnlyDictionary<string, string> GetBindings(IBindingContext context);
}

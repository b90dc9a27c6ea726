using Zenletia.Common.AST;
using Miberia.Common.Collections;
using System;

namespace Miberia.Snow
{
    /// <summary>
    /// Matching is by runtime type, so subclasses of T also count. The context is only passed
    /// through to the predicate, which ignores it. FirstOfType returns null when no parent matches.
    /// </summary>
    public static class AncestorSearchExtensions
    {
        /// <summary>
        /// Wrapper method that performs a LINQ-style FirstOrDefault() on
        /// the parents, tailored for the T12 to Snow migration needs.
        /// </summary>
        /// <param name="parents"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static T FirstOfType<T>(this ArrayList<Compound>.Array parents, object context)
            where T : class
            => parents.FirstOrDefault<object>(
                    context,
                    (_, x) => x is T) as T;

        /// <summary>
        /// Wrapper method that performs a LINQ-style Any() on
        /// the parents, tailored for the T12 to Snow migration needs.
        /// </summary>
        /// <param name="parents"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static bool HasOfType<T>(this ArrayList<Compound>.Array parents, object context)
            where T : class
            => parents.Any<object>(
                    context,
                    (_, x) => x is T);
    }
}

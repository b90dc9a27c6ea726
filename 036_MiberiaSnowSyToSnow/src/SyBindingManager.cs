/*
 * Sybase binding manager with a single shared instance, which SyPreProcessContext passes to its
 * base.
 */
using Miberia.Snow.Common;

namespace Miberia.Snow.SyToSnow
{
    using System.Diagnostics.CodeAnalysis;
    using Miberia.Snow.TSqlToSnow;

    [ExcludeFromCodeCoverage]
    public class SyBindingManager : TSqlBindingManager
    {
        /// <summary>
        /// The private constructor stops other code from creating instances. This static field is
        /// set once, when the type is initialized.
        /// </summary>
        private static readonly SyBindingManager instance = new SyBindingManager();

        private SyBindingManager()
        { }

        public static SyBindingManager Instance => instance;
    }
}

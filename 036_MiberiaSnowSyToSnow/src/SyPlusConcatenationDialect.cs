using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.SyToSnow
{
    /// <summary>
    /// Marks Sybase as a dialect where <c>+</c> may act as a string concatenation operator.
    /// </summary>
    [Export(typeof(IPlusConcatenationDialect))]
    public class SyPlusConcatenationDialect : IPlusConcatenationDialect
    {
        /// <summary>
        /// True only for Sybase. Every other source language gets false from this export.
        /// </summary>
        public bool Handles(SourceLanguage language) => language == SourceLanguage.Sybase;
    }
}

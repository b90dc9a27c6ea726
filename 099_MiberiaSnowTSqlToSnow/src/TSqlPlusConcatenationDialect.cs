using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Claims plus-as-concatenation handling for the Transact source language only, not for
    /// SqlServer.
    /// </summary>
    [Export(typeof(IPlusConcatenationDialect))]
    public class TSqlPlusConcatenationDialect : IPlusConcatenationDialect
    {
        public bool Handles(SourceLanguage language)
        {
            return language == SourceLanguage.Transact;
        }
    }
}

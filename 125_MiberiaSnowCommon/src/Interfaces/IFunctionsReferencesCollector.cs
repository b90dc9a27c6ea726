/*
 * Returns function reference items as an enumerable sequence.
 */
using Miberia.Snow.Assessment;
using System.Collections.Generic;

namespace Miberia.Snow.Common.Interfaces;

public interface IFunctionsReferencesCollector
{
    IEnumerable<FunctionReferenceItem> GetFunctionsReferences();
}

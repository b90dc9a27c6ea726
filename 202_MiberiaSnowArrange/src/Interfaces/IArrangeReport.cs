/*
 * Contract for building a report from a concurrent, string-keyed map of arranged elements;
 * implementations are also disposable.
 */
using System;
using System.Collections.Concurrent;

namespace Miberia.Snow.Arrange.Interfaces
{
    public interface IArrangeReport : IDisposable
    {
        void GenerateReport(ConcurrentDictionary<string, ArrangedElement> arrangedElements);
    }
}

/*
 * Stores issue records, counts them by category or by code, and empties the store through Clear.
 */
using Miberia.Snow.Issues;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

public interface IEwiRepository
{
    void Add(EwiInfo ewi);
    void AddRange(IEnumerable<EwiInfo> ewis);
    IEnumerable<EwiInfo> Enumerate();
    int CountByCategory(EwiCategory category);
    int CountByCode(string code);
    void Clear();
}

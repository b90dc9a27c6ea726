/*
 * Sorts elements by ascending PrintPrecedence, using the difference between the two values as the
 * comparison result.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Arrange;

public class ArrangedElementComparer : IComparer<ArrangedElement>
{
    public int Compare(ArrangedElement x, ArrangedElement y) => x.PrintPrecedence - y.PrintPrecedence;
}

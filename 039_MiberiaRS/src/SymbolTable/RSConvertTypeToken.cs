/*
 * Holds a CONVERT target type's spelling and its numeric widths in order.
 */
using System.Collections.Generic;

namespace Miberia.RS.SymbolTable;

public sealed record RSConvertTypeToken(
    string Spelling,
    IReadOnlyList<int> Widths);

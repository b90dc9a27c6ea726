/*
 * Selects how conversion rates are computed: DEFAULT, Char or LoC.
 */
using System;

namespace Miberia.Snow.Assessment;

public enum ConversionRateMode
{
    DEFAULT,
    Char,
    LoC
}

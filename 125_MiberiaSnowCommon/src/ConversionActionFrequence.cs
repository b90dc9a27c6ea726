/*
 * Says whether a conversion action applies always or only under a condition.
 */
namespace Miberia.Snow.Common;

public enum  ConversionActionFrequence
{
    Always,
    Conditional
}

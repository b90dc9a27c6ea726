/*
 * Holds one contract name, "Vt->Snow", in the arrow form.
 */
namespace Miberia.Snow.Constants.Contracts;

public static class VtContractNames
{
    public const string VtToSnow = "Vt->Snow";
}

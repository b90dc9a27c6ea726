/*
 * Holds one contract name, "Ansi->Snow", written in source-arrow-target form.
 */
namespace Miberia.Snow.Constants.Contracts;

public static class AnsiContractNames
{
    public const string AnsiToSnow = "Ansi->Snow";
}

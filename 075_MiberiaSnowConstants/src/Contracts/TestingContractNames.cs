/*
 * Holds one name, produced by nameof, so it equals the member name.
 */
namespace Miberia.Snow.Constants.Contracts;

public static class TestingContractNames
{
    public const string BodyNotGeneratedContract = nameof(BodyNotGeneratedContract);
}

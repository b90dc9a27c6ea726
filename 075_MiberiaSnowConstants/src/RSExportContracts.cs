/*
 * Holds one contract name, equal to its member name through nameof.
 */
namespace Miberia.Snow.Constants;

public static class RSExportContracts
{
    public const string ProceduresWithTransactionControlStatements = nameof(ProceduresWithTransactionControlStatements);
}

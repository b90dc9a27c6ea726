/*
 * Selection keys limit the checksum replacers to BINARY_CHECKSUM and CHECKSUM.
 */
namespace Miberia.Snow.TSqlToSnow.Functions;

public abstract class TSqlChecksumFamilyReplacerBase : TSqlChecksumFunctionReplacerBase
{
    protected override object[] GetSelectionKeys() => [
            "BINARY_CHECKSUM", "CHECKSUM"
        ];
}

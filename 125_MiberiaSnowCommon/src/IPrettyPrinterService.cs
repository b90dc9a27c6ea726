/*
 * Renders a compound AST node to formatted code text.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.Common;

public interface IPrettyPrinterService
{
    string PrettyPrintCode(ICompound astSource);
}

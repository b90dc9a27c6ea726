/*
 * Answers whether a given string is a reserved keyword.
 */
namespace Miberia.Snow.Common;

public interface IReservedKeywordsInformation
{
    bool IsReservedKeyword(string keyword);
}

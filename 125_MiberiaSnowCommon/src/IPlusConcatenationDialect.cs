/*
 * Reports whether the implementation applies to a given source language.
 */
namespace Miberia.Snow.Common;

public interface IPlusConcatenationDialect
{
    bool Handles(SourceLanguage language);
}

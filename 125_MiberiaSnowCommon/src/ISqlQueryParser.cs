/*
 * Parses query text in a given language into an AST source.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.Common;

public interface ISqlQueryParser
{
    AstSource ParseQuery(SourceLanguage language, string itemName, string content);
}

/*
 * Builds an AST source for a language from an item name and untyped content.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.Common;

public interface ISqlLoader
{
    AstSource Load(SourceLanguage language, string itemName, object content);
}

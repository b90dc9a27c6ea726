/*
 * Maps a lexer token to a typed keyword enum value by looking up its token kind together with an
 * enum name in a table that the subclass supplies.
 */
using Zenletia.Parsers.Coco;

namespace Miberia.AnsiSql.Parser.KeywordMapping;

public abstract class SqlKeywordMapperBase<T> 
    where T : class, new() 
{
    protected static T instance;

    protected virtual Dictionary<(int tokenKind, string enumName), Enum> TokenToKeyword { get; }

    public static T Instance => instance ??= new T();

    public virtual E GetKeyword<E>(Token token, String enumName) where E : Enum
    {
        // A kind that is mapped only under some other enum name still fails here, so each caller
        // must pass the name its entries were registered with.
        if (!TokenToKeyword.TryGetValue((token.kind, enumName), out var keyword))
        {
            throw new InvalidOperationException($"Unknown keyword: {token.val}");
        }

        return (E)keyword;
    }
}

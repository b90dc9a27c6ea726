// Replaces Zenletia.Common.Entrypoint of the maker's framework (not in the first commit): the tag a
// generated parser passes to its source's constructor (047: new SMapSource(metadata, Entrypoint.Value))
// to say that the source's root was parsed from the grammar's entry rule.
namespace Zenletia.Common;

public static class Entrypoint
{
    /// <summary>The tag of a source parsed from its grammar's entry rule.</summary>
    public const int Value = 1;
}

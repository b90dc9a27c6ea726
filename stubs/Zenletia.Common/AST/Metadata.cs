// Replaces AtomMetadata and EmitMetadata of the maker's framework Zenletia.Common.AST (not in the first
// commit): what a token carries besides its text. AtomMetadata comes from the parser (location and
// comments of the source token), EmitMetadata from an emitter (comments of a generated token).
namespace Zenletia.Common.AST;

/// <summary>Source location and comments of a parsed token.</summary>
public struct AtomMetadata
{
    public LocationInfo Location;
    public Comments Comments;

    public AtomMetadata(EmitMetadata md)
    {
        Location = default;
        Comments = md.Comments;
    }

    public AtomMetadata(in LocationInfo location, Comments comments = null)
    {
        Location = location;
        Comments = comments;
    }

    /// <summary>No location, no comments.</summary>
    public static AtomMetadata Empty => default;
}

/// <summary>Language and comments of a token built by an emitter.</summary>
public struct EmitMetadata
{
    public LanguageServices Services;
    public Comments Comments;

    public EmitMetadata(LanguageServices services, Comments comments)
    {
        Services = services;
        Comments = comments;
    }
}

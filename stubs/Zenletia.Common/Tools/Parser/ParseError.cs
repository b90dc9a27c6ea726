// Replaces Zenletia.Common.Tools.Parser.ParseError of the maker's framework (not in the first commit): a
// syntax error a parser recorded while parsing a source (the source carries them, see AstSource.Errors).
// It lives in Zenletia.Common because sources hold it; the parser runtime is in
// stubs/Zenletia.Common.Tools.Parser.
using System.Collections.Immutable;
using Zenletia.Common.AST;

namespace Zenletia.Common.Tools.Parser;

/// <summary>A syntax error: its code, where it is, its message (one line per entry) and the error node made for it.</summary>
public class ParseError
{
    public ParseError(int code, int line, int column, ImmutableArray<string> message, IAst node)
    {
        Code = code;
        Line = line;
        Column = column;
        Message = message.IsDefault ? ImmutableArray<string>.Empty : message;
        Node = node;
    }

    public ParseError(string message, int line, int column, IAst node = null)
        : this(0, line, column, ImmutableArray.Create(message ?? string.Empty), node)
    {
    }

    /// <summary>The error code (the recovery's code).</summary>
    public int Code { get; }

    /// <summary>What went wrong, one line per entry.</summary>
    public ImmutableArray<string> Message { get; }

    /// <summary>The message as one text.</summary>
    public string Text => string.Join(Environment.NewLine, Message);

    /// <summary>Line of the error (1-based).</summary>
    public int Line { get; }

    /// <summary>Column of the error (1-based).</summary>
    public int Column { get; }

    /// <summary>The error node made for the text that did not parse, or null.</summary>
    public IAst Node { get; }

    public override string ToString() => $"({Line},{Column}): {Text}";
}

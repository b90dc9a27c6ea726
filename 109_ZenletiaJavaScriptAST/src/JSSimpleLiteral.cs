using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.Common.Text;

namespace Zenletia.JavaScript.AST;

/// <summary>
/// Any simple literal (numbers, strings, regexps, etc.) and the "null",
/// "false", and "true" constant literals.
/// </summary>

public class JSSimpleLiteral : Atom, IJSAtom, IAtomWithKind<SimpleLiteralKind>, IUnfixedAtom
{
    /// <summary>Special constant JSSimpleLiteral instance: null.</summary>
    public static readonly JSSimpleLiteral Null = JSEmit.Instance.SimpleLiteral(LiteralValue.Null);
    /// <summary>Special constant JSSimpleLiteral instance: true (boolean).</summary>
    public static readonly JSSimpleLiteral True = JSEmit.Instance.SimpleLiteral(LiteralValue.True);
    /// <summary>Special constant JSSimpleLiteral instance: false (boolean).</summary>
    public static readonly JSSimpleLiteral False = JSEmit.Instance.SimpleLiteral(LiteralValue.False);

    /// <summary>
    /// Read but never used in this file; declaring it forces the language services class to
    /// initialize before any literal is built.
    /// </summary>
    private static readonly Nil InitToken = JSLanguageServices.InitToken;
    /// <summary>
    /// Each concrete node type takes its own index from GetNodeIndex once, when the type
    /// initializes.
    /// </summary>
    private static readonly int nodeIndex = GetNodeIndex();

    /// <summary>
    /// Stored as ushort, so only kinds that fit in 16 bits survive SetKind.
    /// </summary>
    private ushort kind;

    private protected JSSimpleLiteral()
    { }

    internal JSSimpleLiteral(string value, SimpleLiteralKind kind, ref AtomMetadata md)
        : base(value, (int)kind, ref md)
    { }

    internal JSSimpleLiteral(LiteralValue value, ref EmitMetadata md)
        : base(value.Text, (int)value.Kind, ref md)
    { }

    /// <summary>
    /// Implicitly converts a <see cref="LiteralValue"/> instance to a new
    /// (non-unique) <see cref="JSSimpleLiteral"/> instance.
    /// </summary>
    public static implicit operator JSSimpleLiteral(LiteralValue value)
        => JSEmit.Instance.SimpleLiteral(value);

    /// <summary>
    /// Same as <c>(JSSimpleLiteral)<see cref="LiteralValue.New"/>(value,
    /// <see cref="QuoteType.DoubleQuote"/>)</c>.
    /// </summary>
    public static implicit operator JSSimpleLiteral(string value)
        => (JSSimpleLiteral)(LiteralValue)value;

    /// <summary>
    /// Same as <c>(JSSimpleLiteral)(LiteralValue)value</c>.
    /// </summary>
    public static implicit operator JSSimpleLiteral(bool value) =>
        (JSSimpleLiteral)(LiteralValue)value;

    /// <summary>
    /// Same as <c>(JSSimpleLiteral)(LiteralValue)value</c>.
    /// </summary>
    public static implicit operator JSSimpleLiteral(long value) =>
        (JSSimpleLiteral)(LiteralValue)value;

    /// <summary>
    /// Same as <c>(JSSimpleLiteral)(LiteralValue)value</c>.
    /// </summary>
    public static implicit operator JSSimpleLiteral(double value) =>
        (JSSimpleLiteral)(LiteralValue)value;
    [ExcludeFromCodeCoverage]
    protected override int AstType => JSConstants.SimpleLiteral;
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    /// <summary>
    /// The type of simple literal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SimpleLiteralKind Kind => (SimpleLiteralKind)kind;
    [ExcludeFromCodeCoverage]
    protected override int IntKind => kind;
    [ExcludeFromCodeCoverage]
    protected override string SetKind(int value, bool getText)
    {
        // Kind values above 65535 are truncated by this cast.
        this.kind = (ushort)value;
        // Returning null means setting the kind never changes the literal text.
        return null;
    }

    /// <summary>
    /// Serializer key for this node type; it must stay unique and unchanged so that stored trees
    /// still map back to this class.
    /// </summary>
    private const long uniqueKey = 635931956093852735L;

    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
    {
        // A JSBtickLiteral is also a JSSimpleLiteral, so a back tick literal and a plain one with
        // the same kind and text compare equal here.
        var o = other as JSSimpleLiteral;
        return o != null &&
        o.kind == kind &&
        o.Text == Text;
    }

    [Export(typeof(ISerializerDelegate))]
    private class Serializer : Atom.Serializer<JSSimpleLiteral>
    {
        /// <summary>
        /// Built through the parameterless constructor; the serializer base fills in text and kind
        /// afterwards.
        /// </summary>
        protected override JSSimpleLiteral CreateObject(SerializerContext ctx) =>
            new JSSimpleLiteral();

        public override long Key => uniqueKey;
    }
}

/// <summary>
/// A back tick literal.
/// </summary>
public class JSBtickLiteral : JSSimpleLiteral
{
    /// <summary>
    /// A separate key keeps back tick literals from being read back as plain simple literals.
    /// </summary>
    private const long uniqueKey = 637737967500108709L;

    private JSBtickLiteral()
    { }

    internal JSBtickLiteral(string value, SimpleLiteralKind kind, ref AtomMetadata md)
        : base(value, kind, ref md)
    {
        // Only the BtString kind is accepted on this path, the kind LiteralValue.New gives back
        // tick text.
        if(kind != SimpleLiteralKind.BtString)
            throw new ArgumentException($"Kind must be {SimpleLiteralKind.BtString}.");
    }

    internal JSBtickLiteral(LiteralValue value, ref EmitMetadata md)
        : base(value, ref md)
    { }

    /// <summary>
    /// Back tick literals ask for value caching, unlike the base class.
    /// </summary>
    protected override Flag Flags
        => Flag.CacheValue;

    /// <summary>
    /// Converts a <see cref="string"/> to a back tick literal.
    /// </summary>
    public static explicit operator JSBtickLiteral(string value)
        => JSEmit.Instance.BtickLiteral(LiteralValue.New(value, QuoteType.BackTick));

    [ExcludeFromCodeCoverage]
    protected override int AstType => JSConstants.BtickLiteral;
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    /// <summary>
    /// Shadows the base field, so back tick literals get their own node index.
    /// </summary>
    private static readonly int nodeIndex = GetNodeIndex();
    [Export(typeof(ISerializerDelegate))]
    private class Serializer : Atom.Serializer<JSSimpleLiteral>
    {
        protected override JSSimpleLiteral CreateObject(SerializerContext ctx) =>
            new JSBtickLiteral();

        public override long Key => uniqueKey;
    }
}

/// <summary> A value of a simple literal.</summary>
public struct LiteralValue
{
    /// <summary> The text of the literal value.</summary>
    public readonly string Text;
    /// <summary> The type of simple literal.</summary>
    public readonly SimpleLiteralKind Kind;

    /// <summary>Special constant LiteralValue instance: null.</summary>
    public static readonly LiteralValue Null;
    /// <summary>Special constant LiteralValue instance: true (boolean).</summary>
    public static readonly LiteralValue True;
    /// <summary>Special constant LiteralValue instance: false (boolean).</summary>
    public static readonly LiteralValue False;

    private LiteralValue(string text, SimpleLiteralKind kind)
    {
        Text = text;
        Kind = kind;
    }

    /// <summary>
    /// Creates a LiteralValue from a hexadecimal integer.
    /// </summary>
    public static LiteralValue Hex(int value) => new(string.Format("0x{0:X}", value),
        SimpleLiteralKind.Integer);

    /// <summary>
    /// Converts an <see cref="int"/> to a LiteralValue.
    /// </summary>
    public static implicit operator LiteralValue(int value) => new(value.ToString(CultureInfo.InvariantCulture), SimpleLiteralKind.Integer);
    /// <summary>
    /// Converts a <see cref="long"/> to a LiteralValue.
    /// </summary>
    public static implicit operator LiteralValue(long value) => new(value.ToString(CultureInfo.InvariantCulture), SimpleLiteralKind.Integer);
    /// <summary>
    /// Converts a <see cref="double"/> to a LiteralValue.
    /// </summary>
    public static implicit operator LiteralValue(double value) => new(value.ToString(CultureInfo.InvariantCulture), SimpleLiteralKind.Real);
    /// <summary>
    /// Converts a <see cref="string"/> to a LiteralValue.
    /// </summary>
    /// <exception cref="ArgumentException">
    /// If value contains an unescaped quote.
    /// </exception>
    public static implicit operator LiteralValue(string value) => New(value, QuoteType.DoubleQuote);
    /// <summary>
    /// Converts a <see cref="bool"/> to a LiteralValue.
    /// </summary>
    public static implicit operator LiteralValue(bool value) => value ? True : False;

    /// <summary>
    /// Each validator finds the next character that may not appear unescaped for its quote style.
    /// </summary>
    static readonly IndexOfAny squoteValidator, dquoteValidator, btickValidator;

    internal static LiteralValue New(string value, QuoteType quoteType)
    {
        // Without quotes there is no closing quote to guard, so the text is kept as given.
        if(quoteType == QuoteType.NoQuotes)
            return new LiteralValue(value, SimpleLiteralKind.BtString);
        char quote;
        IndexOfAny validator;
        SimpleLiteralKind kind;
        if(quoteType == QuoteType.DoubleQuote)
        {
            quote = '"';
            validator = dquoteValidator;
            kind = SimpleLiteralKind.DqString;
        }
        else if(quoteType == QuoteType.SingleQuote)
        {
            quote = '\'';
            validator = squoteValidator;
            kind = SimpleLiteralKind.SqString;
        }
        else
        {
            quote = '`';
            validator = btickValidator;
            kind = SimpleLiteralKind.BtString;
        }
        int start = 0, index;
        // Scanning goes on from just after each accepted match, so every match is checked once.
        while((index = validator.Search(value, start)) >= 0)
        {
            // A quote is accepted only when a backslash comes right before it; any other match
            // throws, including a quote at index 0 and any match that is not a quote. For example,
            // a\"b passes, but a"b throws at position 1.
            if(value[index] == quote && index > 0 && value[index-1] == '\\')
                start = index+1;
            else throw new ArgumentException("Invalid char in string in position " +
                index.ToString(CultureInfo.CurrentCulture));
        }

        // The result holds the quotes: "ab" gives text "ab" inside quote marks, four characters
        // long, which is why the capacity is length plus two.
        return new LiteralValue(
            new StringBuilder(value.Length + 2).Append(quote).Append(value).Append(quote).ToString(),
            kind);
    }

    static LiteralValue()
    {
        Null = new LiteralValue("null", SimpleLiteralKind.Null);
        True = new LiteralValue("true", SimpleLiteralKind.Boolean);
        False = new LiteralValue("false", SimpleLiteralKind.Boolean);
        // The single and double quote validators extend the end-of-line searcher, so a line break
        // inside these strings is rejected too; the back tick one looks only for the back tick.
        squoteValidator = JSLanguageServices.Instance.EolFinder.Searcher.Add('\'');
        dquoteValidator = JSLanguageServices.Instance.EolFinder.Searcher.Add('"');
        btickValidator = IndexOfAny.Create('`');
    }
}

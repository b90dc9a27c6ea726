/*
 * Models the Python operator, punctuator and literal leaves of the syntax tree, and builds the
 * source text that literals carry. Each atom class casts its own kind enum to a shared base enum.
 * It offers an implicit conversion from that enum that builds the node through PyEmit.Instance
 * with default metadata. It also nests a serializer, exported through MEF, whose Key is the
 * class's uniqueKey and whose CreateObject returns an empty instance. Literal nodes take their
 * text and kind from LiteralValue, so a .NET string, bool, integer or double first becomes a
 * LiteralValue and only then a node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Python.AST;
/// <summary>
/// Atom for a binary operator; its BinaryOperator kind is handed to the base PyOperator as an
/// Operator value.
/// </summary>
public class PyBinaryOperator : PyOperator, IUnfixedAtom
{
    /// <summary>
    /// Returned as the nested serializer's Key; the uniqueKey constants of the classes in this file
    /// are all distinct.
    /// </summary>
    private const long uniqueKey = 638309936253423530;
    #region Constructors and emitter method
    /// <summary>
    /// Casting the enum to Operator keeps its numeric value, so a BinaryOperator member stands for
    /// whichever Operator member has the same number.
    /// </summary>
    internal PyBinaryOperator(BinaryOperator kind, ref AtomMetadata md)
        : base((Operator)kind, ref md) { }

    internal PyBinaryOperator(BinaryOperator kind, ref EmitMetadata md)
        : base((Operator)kind, ref md) { }

    /// <summary>
    /// Public parameterless constructor that the nested serializer uses to make an empty instance.
    /// </summary>
    public PyBinaryOperator() { }

    /// <summary>
    /// Lets code write PyBinaryOperator op = someBinaryOperator; the node comes from the emitter
    /// with default EmitMetadata rather than from a constructor here.
    /// </summary>
    public static implicit operator PyBinaryOperator(BinaryOperator kind)
    {
        return PyEmit.Instance.BinaryOperator(kind, default);
    }

    /// <summary>
    /// Works in two steps: EnumValues.GetOperator maps the operator text to a value, then
    /// Enum.Parse looks up that value's name in BinaryOperator; if BinaryOperator has no member of
    /// that name, Enum.Parse throws ArgumentException.
    /// </summary>
    public static BinaryOperator GetBinaryFromText(string text)
    {
        var value = EnumValues.GetOperator(text);
        return (BinaryOperator)Enum.Parse(typeof(BinaryOperator), value.ToString());
    }
    #endregion
    #region AST implementation
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.BinaryOperator;

    /// <summary>
    /// Computed once, when the type is initialized, so NodeIndex only reads the cached field.
    /// </summary>
    private static readonly int nodeIndex = GetNodeIndex();
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    #endregion
    #region Language-specific AST serialization
    /// <summary>
    /// The Export attribute lets MEF discover this serializer as an ISerializerDelegate.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    class Serializer : Atom.Serializer<PyBinaryOperator>
    {
        /// <summary>
        /// Returns a bare node with no kind of its own set here.
        /// </summary>
        protected override PyBinaryOperator CreateObject(SerializerContext ctx)
        {
            return new PyBinaryOperator();
        }

        public override long Key { get { return PyBinaryOperator.uniqueKey; } }
    };
    #endregion
}
/// <summary>
/// Atom for a comparison operator, laid out like PyBinaryOperator but with no text lookup helper.
/// </summary>
public class PyCompareOperator : PyOperator, IUnfixedAtom
{
    private const long uniqueKey = 638309936253423640;
    #region Constructors and emitter method
    /// <summary>
    /// The cast to Operator keeps the CompareOperator's number in the shared enum.
    /// </summary>
    internal PyCompareOperator(CompareOperator kind, ref AtomMetadata md)
        : base((Operator)kind, ref md) { }

    internal PyCompareOperator(CompareOperator kind, ref EmitMetadata md)
        : base((Operator)kind, ref md) { }

    public PyCompareOperator() { }

    /// <summary>
    /// Builds the node through PyEmit.Instance.CompareOperator with default metadata.
    /// </summary>
    public static implicit operator PyCompareOperator(CompareOperator kind)
    {
        return PyEmit.Instance.CompareOperator(kind, default);
    }
    #endregion
    #region AST implementation
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.CompareOperator;

    private static readonly int nodeIndex = GetNodeIndex();
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    #endregion
    #region Language-specific AST serialization
    [Export(typeof(ISerializerDelegate))]
    class Serializer : Atom.Serializer<PyCompareOperator>
    {
        protected override PyCompareOperator CreateObject(SerializerContext ctx)
        {
            return new PyCompareOperator();
        }

        public override long Key { get { return PyCompareOperator.uniqueKey; } }
    };
    #endregion
}
/// <summary>
/// Atom for a dot or ellipsis; unlike the operator atoms it derives from PyPunctuator and casts its
/// DotEllipsis kind to Punctuator.
/// </summary>
public class PyDotOrEllipsisPunctuator : PyPunctuator, IUnfixedAtom
{
    private const long uniqueKey = 638309936253423720;
    #region Constructors and emitter method
    internal PyDotOrEllipsisPunctuator(DotEllipsis kind, ref AtomMetadata md)
        : base((Punctuator)kind, ref md) { }

    internal PyDotOrEllipsisPunctuator(DotEllipsis kind, ref EmitMetadata md)
        : base((Punctuator)kind, ref md) { }

    /// <summary>
    /// Private, so outside code gets instances only through the internal constructors or the
    /// implicit conversion; the nested serializer can still call it.
    /// </summary>
    private PyDotOrEllipsisPunctuator() { }

    /// <summary>
    /// Builds the node through PyEmit.Instance.DotOrEllipsisPunctuator with default metadata.
    /// </summary>
    public static implicit operator PyDotOrEllipsisPunctuator(DotEllipsis kind)
    {
        return PyEmit.Instance.DotOrEllipsisPunctuator(kind, default);
    }

    #endregion
    #region AST implementation
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.DotOrEllipsisPunctuator;

    private static readonly int nodeIndex = GetNodeIndex();
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    #endregion
    #region Language-specific AST serialization
    [Export(typeof(ISerializerDelegate))]
    class Serializer : Atom.Serializer<PyDotOrEllipsisPunctuator>
    {
        protected override PyDotOrEllipsisPunctuator CreateObject(SerializerContext ctx)
        {
            return new PyDotOrEllipsisPunctuator();
        }

        public override long Key
        {
            get { return PyDotOrEllipsisPunctuator.uniqueKey; }
        }
    };
    #endregion
}
/// <summary>
/// Atom for a factor operator; its FactorOperator kind is cast to Operator like the other operator
/// atoms.
/// </summary>
public class PyFactorOperator : PyOperator, IUnfixedAtom
{
    private const long uniqueKey = 638309936253423800;
    #region Constructors and emitter method
    internal PyFactorOperator(FactorOperator kind, ref AtomMetadata md)
        : base((Operator)kind, ref md) { }

    internal PyFactorOperator(FactorOperator kind, ref EmitMetadata md)
        : base((Operator)kind, ref md) { }

    public PyFactorOperator() { }

    /// <summary>
    /// Builds the node through PyEmit.Instance.FactorOperator with default metadata.
    /// </summary>
    public static implicit operator PyFactorOperator(FactorOperator kind)
    {
        return PyEmit.Instance.FactorOperator(kind, default);
    }
    #endregion
    #region AST implementation
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.FactorOperator;

    private static readonly int nodeIndex = GetNodeIndex();
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    #endregion
    #region Language-specific AST serialization
    [Export(typeof(ISerializerDelegate))]
    class Serializer : Atom.Serializer<PyFactorOperator>
    {
        protected override PyFactorOperator CreateObject(SerializerContext ctx)
        {
            return new PyFactorOperator();
        }

        public override long Key
        {
            get { return PyFactorOperator.uniqueKey; }
        }
    };
    #endregion
}
/// <summary>
/// Literal atom whose kind may be any AllLiteralKind, kept in its own ushort field.
/// </summary>
public class PyLiteral : PyAtom, IAtomWithKind<AllLiteralKind>
{
    private const long uniqueKey = 638309936253423930;
    #region Fields and Properties
    /// <summary>
    /// Stored as a ushort, so kind numbers must fit in 16 bits; Kind and IntKind read it back.
    /// </summary>
    private ushort kind;
    #endregion
    #region Constructors and emitter method
    /// <summary>
    /// Initializes a new instance of the <see cref="PyLiteral"/> class.
    ///
    /// Has implicit conversions from <see cref="System.String"/>, <see cref="System.Boolean"/>,
    /// <see cref="System.Int64"/> and <see cref="System.Double"/>.
    /// </summary>
    protected PyLiteral() { }

    internal PyLiteral(string value, AllLiteralKind kind, ref AtomMetadata md)
        : base(value, (int)kind, ref md) { }

    internal PyLiteral(LiteralValue value, ref EmitMetadata md)
        : base(value.Text, (int)value.Kind, ref md) { }

    /// <summary>
    /// The other implicit conversions funnel into this one, so every literal made from a .NET value
    /// is built by PyEmit.Instance.Literal with default metadata.
    /// </summary>
    public static implicit operator PyLiteral(LiteralValue value)
    {
        return PyEmit.Instance.Literal(value, default);
    }

    /// <summary>
    /// Chains two user-defined conversions: the string becomes a LiteralValue wrapped in double
    /// quotes with kind SString, and the return converts that to PyLiteral; abc gives the text abc
    /// inside double quotes.
    /// </summary>
    public static implicit operator PyLiteral(string value)
    {
        return (LiteralValue)value;
    }

    /// <summary>
    /// Becomes the shared LiteralValue.True or LiteralValue.False, whose text is True or False and
    /// whose kind is Boolean.
    /// </summary>
    public static implicit operator PyLiteral(bool value)
    {
        return (LiteralValue)value;
    }

    /// <summary>
    /// A long gets kind Long; only int maps to Integer.
    /// </summary>
    public static implicit operator PyLiteral(long value)
    {
        return (LiteralValue)value;
    }

    /// <summary>
    /// A double with an integral value gets ".0" appended, so 3.0 yields the text 3.0 rather than
    /// 3.
    /// </summary>
    public static implicit operator PyLiteral(double value)
    {
        return (LiteralValue)value;
    }
    #endregion
    #region AST implementation
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.Literal;

    private static readonly int nodeIndex = GetNodeIndex();

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    #endregion

    #region Language-specific AST properties that are mapped from members
    /// <summary>
    /// Tells the lexical kind of the literal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public AllLiteralKind Kind => ((AllLiteralKind)this.kind);

    [ExcludeFromCodeCoverage]
    protected override int IntKind => this.kind;

    /// <summary>
    /// Ignores getText and returns null; it only stores the kind, cast to ushort.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override string SetKind(int value, bool getText)
    {
        kind = (ushort)value;
        return (null);
    }
    #endregion
    #region Structural equality
    /// <summary>
    /// Equal only when other is a PyLiteral, a subclass included, with the same kind number and
    /// text; a null other fails the is test and gives false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
    {
        if (!(other is PyLiteral))
            return (false);

        var atom = ((PyLiteral)(other));
        return (atom.kind == kind && atom.Text == Text);
    }
    #endregion
    #region Language-specific AST serialization
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<PyLiteral>
    {
        protected override PyLiteral CreateObject(SerializerContext ctx)
        {
            return new PyLiteral();
        }

        public override long Key
        {
            get { return PyLiteral.uniqueKey; }
        }
    };
    #endregion
}
/// <summary>
/// Atom for a string literal whose stored kind reads back as StringLiteralKind.
/// </summary>
public class PyLiteralString : PyAtom, IAtomWithKind<StringLiteralKind>
{
    private const long uniqueKey = 638309936253424010;
    #region Constructors and emitter method
    private PyLiteralString() { }
    internal PyLiteralString(string value, StringLiteralKind kind, ref AtomMetadata md)
        : base(value, (int)kind, ref md)
    {
    }

    /// <summary>
    /// value.Kind is an AllLiteralKind passed on as its number, while Kind reads the stored number
    /// as a StringLiteralKind.
    /// </summary>
    internal PyLiteralString(LiteralValue value, ref EmitMetadata md)
        : base(value.Text, (int)value.Kind, ref md)
    {
    }

    protected override Flag Flags => Atom.Flag.RepeatAsModifier;

    public static implicit operator PyLiteralString(LiteralValue value)
    {
        return PyEmit.Instance.LiteralString(value, default);
    }

    /// <summary>
    /// A plain string goes through LiteralValue's string conversion, so it is double-quoted with
    /// kind SString before PyEmit.Instance.LiteralString builds the node.
    /// </summary>
    public static implicit operator PyLiteralString(string value)
    {
        return (LiteralValue)value;
    }
    #endregion
    #region Fields and Properties
    private ushort kind;
    #endregion
    #region AST implementation
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.LiteralString;

    private static readonly int nodeIndex = GetNodeIndex();
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    #endregion
    #region Language-specific AST properties that are mapped from members
    [ExcludeFromCodeCoverage]
    public StringLiteralKind Kind => ((StringLiteralKind)this.kind);

    [ExcludeFromCodeCoverage]
    protected override int IntKind => this.kind;

    /// <summary>
    /// Ignores getText and returns null, storing only the kind cast to ushort.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override string SetKind(int value, bool getText)
    {
        kind = (ushort)value;
        return (null);
    }
    #endregion
    #region Structural equality
    /// <summary>
    /// A PyLiteral with the same text and kind is not equal here, since it is not a
    /// PyLiteralString.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
    {
        if (!(other is PyLiteralString))
            return false;

        PyLiteralString atom = (PyLiteralString)other;
        return atom.kind == kind && atom.Text == Text;
    }
    #endregion
    #region Language-specific AST serialization
    [Export(typeof(ISerializerDelegate))]
    class Serializer : Atom.Serializer<PyLiteralString>
    {
        protected override PyLiteralString CreateObject(SerializerContext ctx)
        {
            return new PyLiteralString();
        }

        public override long Key
        {
            get { return PyLiteralString.uniqueKey; }
        }
    };
    #endregion
}
/// <summary>
/// Immutable pair of literal source text and its kind; the text is exactly what the node prints,
/// quotes and prefix included.
/// </summary>
public struct LiteralValue
{
    public readonly string Text;
    public readonly AllLiteralKind Kind;
    public LiteralValue(string text, AllLiteralKind kind)
    {
        this.Text = text;
        this.Kind = kind;
    }

    public static LiteralValue String(string value, string stringDelimiter, string prefix = "", AllLiteralKind kind = AllLiteralKind.SString)
    {
        // Lowercasing first makes R and r equivalent, and the prefix written out is always
        // lowercase; a null prefix throws here.
        prefix = prefix.ToLower();
        // Strips every r and f, so a prefix made only of those letters leaves an empty
        // cleanPrefix.
        var cleanPrefix = prefix.Replace("r", string.Empty).Replace("f", string.Empty);
        // Valid prefixes are empty, u, b, or any mix of r and f: Rf becomes rf, strips to empty
        // and passes, while rb strips to b, matches none of the listed prefixes and throws
        // ArgumentException.
        var isValidPrefix = prefix == string.Empty || prefix == "r" || prefix == "u" || prefix == "f" || prefix == "b" || cleanPrefix == string.Empty;
        if (!isValidPrefix)
            throw new ArgumentException(string.Format("'{0}' is not a valid prefix", prefix), nameof(prefix));

        // Capacity is exactly the final length: value x, delimiter ''' and prefix r give r'''x''',
        // 1 + 3 + 1 + 3 = 8 characters.
        var builder = new StringBuilder(prefix.Length + value.Length + (stringDelimiter.Length * 2));
        var stringValue = builder.Append(prefix)
                                 .Append(stringDelimiter)
                                 .Append(value)
                                 .Append(stringDelimiter)
                                 .ToString();
        return new LiteralValue(stringValue, kind);
    }

    /// <summary>
    /// Shared values for the None, True and False keywords, reused by the bool conversion.
    /// </summary>
    public static readonly LiteralValue None = new LiteralValue("None", AllLiteralKind.None);
    public static readonly LiteralValue True = new LiteralValue("True", AllLiteralKind.Boolean);
    public static readonly LiteralValue False = new LiteralValue("False", AllLiteralKind.Boolean);

    /// <summary>
    /// Has kind None but the text __peg_parser__, so it prints as that name.
    /// </summary>
    public static readonly LiteralValue PegParser = new LiteralValue("__peg_parser__", AllLiteralKind.None);
    /// <summary>
    /// Only int maps to Integer; uint, long and ulong all map to Long.
    /// </summary>
    public static implicit operator LiteralValue(int value)
    {
        return new LiteralValue(value.ToString(), AllLiteralKind.Integer);
    }

    public static implicit operator LiteralValue(uint value)
    {
        return new LiteralValue(value.ToString(), AllLiteralKind.Long);
    }

    public static implicit operator LiteralValue(long value)
    {
        return new LiteralValue(value.ToString(), AllLiteralKind.Long);
    }

    public static implicit operator LiteralValue(ulong value)
    {
        return new LiteralValue(value.ToString(), AllLiteralKind.Long);
    }

    /// <summary>
    /// Uses the invariant culture, so the separator is always a dot; no ".0" is added, so 5m gives
    /// 5 with kind Real while 1.50m keeps 1.50.
    /// </summary>
    public static implicit operator LiteralValue(decimal value)
    {
        return new LiteralValue(value.ToString(CultureInfo.InvariantCulture), AllLiteralKind.Real);
    }

    public static implicit operator LiteralValue(double value)
    {
        // Round-trip format in the invariant culture: 0.5 gives 0.5, 1e20 gives 1E+20, and NaN and
        // infinity give NaN and Infinity.
        var text = value.ToString("R", CultureInfo.InvariantCulture);
        if (text.IndexOfAny(new[] { '.', 'E', 'e', 'N', 'I' }) < 0)
        {
            text += ".0";
        }
        return new LiteralValue(text, AllLiteralKind.Real);
    }

    public static implicit operator LiteralValue(string value)
    {
        // Room for the value plus two quote characters; the value is inserted without escaping,
        // and a null value throws on Length.
        int capacity = value.Length + 2;
        var stringValue = new StringBuilder(capacity).Append('"')
            .Append(value)
            .Append('"')
            .ToString();
        // The text is double-quoted, yet the kind is SString, the same kind ToSString gives
        // single-quoted text.
        return new LiteralValue(stringValue, AllLiteralKind.SString);
    }

    public static implicit operator LiteralValue(bool value)
    {
        return (value) ? LiteralValue.True : LiteralValue.False;
    }
}
/// <summary>
/// Helpers that pick the delimiter and kind for LiteralValue.String and pass the prefix through, so
/// an invalid prefix throws ArgumentException just as it does there.
/// </summary>
public static class LiteralValueExt
{
    /// <summary>
    /// s.ToString() with no argument binds to string's own ToString, not to this extension;
    /// reaching it needs a string prefix argument or a static call, LiteralValueExt.ToString(s).
    /// </summary>
    public static LiteralValue ToString(this string value, string prefix = "") => LiteralValue.String(value, "\"", prefix);
    /// <summary>
    /// Triple double quotes with kind MDString.
    /// </summary>
    public static LiteralValue ToLString(this string value, string prefix = "") => LiteralValue.String(value, "\"\"\"", prefix, AllLiteralKind.MDString);
    public static LiteralValue ToSString(this string value, string prefix = "") => LiteralValue.String(value, "'", prefix, AllLiteralKind.SString);
    /// <summary>
    /// Triple single quotes with kind MSString.
    /// </summary>
    public static LiteralValue ToLSString(this string value, string prefix = "") => LiteralValue.String(value, "'''", prefix, AllLiteralKind.MSString);
}

/// <summary>
/// Atom for a sum operator; its SumOperator kind is cast to Operator, keeping its number.
/// </summary>
public class PySumOperator : PyOperator, IUnfixedAtom
{
    private const long uniqueKey = 638309936253424210;
    #region Constructors and emitter method
    internal PySumOperator(SumOperator kind, ref AtomMetadata md)
        : base((Operator)kind, ref md) { }

    internal PySumOperator(SumOperator kind, ref EmitMetadata md)
        : base((Operator)kind, ref md) { }

    public PySumOperator() { }

    /// <summary>
    /// Builds the node through PyEmit.Instance.SumOperator with default metadata.
    /// </summary>
    public static implicit operator PySumOperator(SumOperator kind)
    {
        return PyEmit.Instance.SumOperator(kind, default);
    }

    #endregion
    #region AST implementation
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.SumOperator;

    private static readonly int nodeIndex = GetNodeIndex();
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    #endregion
    #region Language-specific AST serialization
    [Export(typeof(ISerializerDelegate))]
    class Serializer : Atom.Serializer<PySumOperator>
    {
        protected override PySumOperator CreateObject(SerializerContext ctx)
        {
            return new PySumOperator();
        }

        public override long Key { get { return PySumOperator.uniqueKey; } }
    };
    #endregion
}
/// <summary>
/// Atom for a term operator; its TermOperator kind is cast to Operator, keeping its number.
/// </summary>
public class PyTermOperator : PyOperator, IUnfixedAtom
{
    private const long uniqueKey = 638309936253424280;
    #region Constructors and emitter method
    internal PyTermOperator(TermOperator kind, ref AtomMetadata md)
        : base((Operator)kind, ref md) { }

    internal PyTermOperator(TermOperator kind, ref EmitMetadata md)
        : base((Operator)kind, ref md) { }

    public PyTermOperator() { }

    /// <summary>
    /// Builds the node through PyEmit.Instance.TermOperator with default metadata.
    /// </summary>
    public static implicit operator PyTermOperator(TermOperator kind)
    {
        return PyEmit.Instance.TermOperator(kind, default);
    }
    #endregion
    #region AST implementation
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.TermOperator;

    private static readonly int nodeIndex = GetNodeIndex();
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    #endregion
    #region Language-specific AST serialization
    [Export(typeof(ISerializerDelegate))]
    class Serializer : Atom.Serializer<PyTermOperator>
    {
        protected override PyTermOperator CreateObject(SerializerContext ctx)
        {
            return new PyTermOperator();
        }

        public override long Key { get { return PyTermOperator.uniqueKey; } }
    };
    #endregion
}
/// <summary>
/// Atom for a unary operator; like PyBinaryOperator it has a helper that maps operator text to its
/// enum.
/// </summary>
public class PyUnaryOperator : PyOperator, IUnfixedAtom
{
    private const long uniqueKey = 638309936253424380;
    #region Constructors and emitter method
    internal PyUnaryOperator(UnaryOperator kind, ref AtomMetadata md)
        : base((Operator)kind, ref md)
    {
    }

    internal PyUnaryOperator(UnaryOperator kind, ref EmitMetadata md)
        : base((Operator)kind, ref md) { }

    /// <summary>
    /// Private, so outside code gets instances only through the internal constructors or the
    /// implicit conversion, while the nested serializer still can.
    /// </summary>
    private PyUnaryOperator() { }

    public static implicit operator PyUnaryOperator(UnaryOperator kind)
    {
        return PyEmit.Instance.UnaryOperator(kind, default);
    }

    /// <summary>
    /// Same two steps as GetBinaryFromText: EnumValues.GetOperator gives a value whose name
    /// Enum.Parse looks up in UnaryOperator, and a name missing from UnaryOperator makes Enum.Parse
    /// throw ArgumentException.
    /// </summary>
    public static UnaryOperator GetUnaryFromText(string text)
    {
        var value = EnumValues.GetOperator(text);
        return (UnaryOperator)Enum.Parse(typeof(UnaryOperator), value.ToString());
    }
    #endregion
    #region AST implementation
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.UnaryOperator;

    private static readonly int nodeIndex = GetNodeIndex();
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    #endregion
    #region Language-specific AST serialization
    [Export(typeof(ISerializerDelegate))]
    class Serializer : Atom.Serializer<PyUnaryOperator>
    {
        protected override PyUnaryOperator CreateObject(SerializerContext ctx)
        {
            return new PyUnaryOperator();
        }

        public override long Key
        {
            get { return PyUnaryOperator.uniqueKey; }
        }
    };
    #endregion
}

/*
 * Defines the leaf nodes of the script syntax tree: identifiers, literals, multi-line strings,
 * operators, keywords, and a set of keyword subclasses, each tied to a narrower enum. Each class
 * has two internal constructors that pass an EmitMetadata or AtomMetadata by ref to its base. Each
 * also gives its base a type id through AstType and a per-class node index through NodeIndex.
 * Atoms that carry a kind keep it in a ushort field, which the base reads through IntKind and
 * writes through SetKind. Each class nests a serializer exported as an ISerializerDelegate, which
 * builds a blank node and reports a long key. Implicit conversions from enum values build nodes
 * through the shared TdsEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using static Zenletia.Common.AST.Atom;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast
{
#region Identifier
/// <summary>
/// Identifier atom with no kind, whose content is only its text.
/// </summary>
public class TdsIdent: TdsAtom, IUnfixedAtom , INonTopLevelUnit
{
    /// <summary>
    /// Used only by the nested Serializer, which needs a blank identifier to create before filling
    /// it.
    /// </summary>
    private TdsIdent()
    {
    }


    /// <summary>
    /// Creates an identifier from emitter-side metadata.
    /// </summary>
    internal TdsIdent(string text, ref EmitMetadata md)
        : base(text, ref md)
    {
    }

    /// <summary>
    /// Creates an identifier from metadata supplied with its source text.
    /// </summary>
    internal TdsIdent(string text, ref AtomMetadata md)
        : base(text, ref md)
    {
    }


    /// <summary>
    /// Structural equality for identifiers checks the other node's type id and compares the text.
    /// A null argument returns false.
    /// </summary>
    public override bool SEquals(IAst other)
    {
        if (other == null)
            return false;
        // Matching on TypeId rather than the CLR type means any node that reports the Ident type
        // id qualifies, as long as it is also a TdsAtom. C# string equality is ordinal, so "Name"
        // and "name" are different identifiers.
        return other.TypeId == TdsConstants.Ident && (other as TdsAtom)?.Text == Text;
    }

    /// <summary>
    /// The name is the raw atom text, the same value SEquals compares.
    /// </summary>
    public string GetName()
    {
        return Text;
    }

    /// <summary>
    /// An identifier has no expression form, so callers always get null here.
    /// </summary>
    public SqlExpr GetExpression()
    {
        return null;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.Ident;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    /// <summary>
    /// Computed once, when the type initialises, by the inherited GetNodeIndex, and shared by every
    /// TdsIdent instance.
    /// </summary>
    static readonly int nodeIndex = GetNodeIndex();

    

    /// <summary>
    /// Key this class's serializer reports; every atom class in this file uses a different
    /// constant.
    /// </summary>
    const long uniqueKey = 639276723739521324L;

    
    /// <summary>
    /// The Export attribute lets a composition container discover this serializer as an
    /// ISerializerDelegate.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    class Serializer: Serializer<TdsIdent>, ISerializerDelegate
    {
        protected override TdsIdent CreateObject(SerializerContext ctx)
        {
            // Returns an identifier with no text; the private parameterless constructor exists for
            // this call.
            return new TdsIdent();
        }

        public override long Key => uniqueKey;
    }
}
#endregion

#region Literal
/// <summary>
/// Literal atom whose source text and LiteralKind are both kept.
/// </summary>
public class TdsLiteral: TdsAtom, IAtomWithKind<LiteralKind>, IUnfixedAtom
{
    /// <summary>
    /// Protected so that TdsNlString can chain to it and the serializers can create blank literals.
    /// </summary>
    protected TdsLiteral()
    {
    }


    /// <summary>
    /// The kind reaches the base as an int; the Kind property later narrows it back from the ushort
    /// field.
    /// </summary>
    internal TdsLiteral(string text, LiteralKind kind, ref EmitMetadata md)
        : base(text, (int)kind, ref md)
    {
    }

    internal TdsLiteral(string text, LiteralKind kind, ref AtomMetadata md)
        : base(text, (int)kind, ref md)
    {
    }


    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.Literal;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = GetNodeIndex();

    [ExcludeFromCodeCoverage]
    public LiteralKind Kind => (LiteralKind) kind;

    /// <summary>
    /// Holds the kind in 16 bits; SetKind truncates, so storing 65537 leaves 1 here.
    /// </summary>
    ushort kind;

    [ExcludeFromCodeCoverage]
    protected override int IntKind => kind;

    [ExcludeFromCodeCoverage]
    protected override string SetKind(int value, bool getText)
    {
        // The cast keeps only the low 16 bits of value.
        kind = (ushort) value;
        // Always returns null, even when getText is true: a literal's text is supplied to its
        // constructor, not derived from its kind.
        return null;
    }

    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
    {
        var o = other as TdsLiteral;
        // The `as` cast accepts subclasses, so a TdsNlString equals a plain TdsLiteral that has
        // kind NlString and the same text.
        return o != null && o.kind == kind && o.Text == Text;
    }

    const long uniqueKey = 639276723739522095L;

    
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer: Serializer<TdsLiteral>, ISerializerDelegate
    {
        protected override TdsLiteral CreateObject(SerializerContext ctx)
        {
            // Blank literal with kind zero and no text until it is filled.
            return new TdsLiteral();
        }

        public override long Key => uniqueKey;
    }
}
#endregion

#region NlString

/// <summary>
/// Literal fixed to LiteralKind.NlString that reports the multi-line string flag.
/// </summary>
public class TdsNlString : TdsLiteral
{
    private TdsNlString()
    {
    }


    /// <summary>
    /// Both overloads pin the kind to NlString, so callers pass only the text.
    /// </summary>
    internal TdsNlString(string text, ref EmitMetadata md)
        : base(text, LiteralKind.NlString, ref md)
    {
    }

    internal TdsNlString(string text, ref AtomMetadata md)
        : base(text, LiteralKind.NlString, ref md)
    {
    }


    int lineCount;

    /// <summary>
    /// Has its own type id, although equality is inherited from TdsLiteral and so still compares
    /// only kind and text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.NlString;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = GetNodeIndex();

    /// <summary>
    /// The only flag this node reports is MultiLineString.
    /// </summary>
    protected override Flag Flags => Flag.MultiLineString;

    const long uniqueKey = 639276723739522583L;

    
    /// <summary>
    /// Extends TdsLiteral's serializer and overrides only object creation and the key, so the rest
    /// of the literal serialization is reused.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    class Serializer: TdsLiteral.Serializer, ISerializerDelegate
    {
        protected override TdsLiteral CreateObject(SerializerContext ctx)
        {
            // The declared return type stays TdsLiteral, as in the base serializer, but the object
            // built is a TdsNlString.
            return new TdsNlString();
        }

        /// <summary>
        /// Overrides the inherited literal key so this subclass is registered under its own
        /// constant.
        /// </summary>
        public override long Key => uniqueKey;
    }
}
#endregion

#region Operator
/// <summary>
/// Operator atom whose kind determines its text.
/// </summary>
public class TdsOperator : TdsAtom, IUnfixedAtom
{
    /// <summary>
    /// Both the EmitMetadata and the AtomMetadata overloads use EnumValues.GetText, so the two
    /// constructors store the same text for the same operator.
    /// </summary>
    internal TdsOperator(Operator kind, ref EmitMetadata md)
        : base(EnumValues.GetText(kind), (int)kind, ref md)
    {
    }

    internal TdsOperator(Operator kind, ref AtomMetadata md)
        : base(EnumValues.GetText(kind), (int)kind, ref md)
    {
    }

    /// <summary>
    /// Blank operator for the nested Serializer.
    /// </summary>
    private TdsOperator()
    {
    }


    /// <summary>
    /// Lets an Operator enum value be used directly wherever a TdsOperator is expected, creating
    /// the node through the shared emitter.
    /// </summary>
    public static implicit operator TdsOperator(Operator @operator)
    {
        return TdsEmit.Instance.Operator(@operator);
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.Operator;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = GetNodeIndex();

    [ExcludeFromCodeCoverage]
    public Operator Kind => (Operator) kind;

    /// <summary>
    /// Same 16-bit storage and truncation as in TdsLiteral.
    /// </summary>
    ushort kind;

    [ExcludeFromCodeCoverage]
    protected override int IntKind => kind;

    [ExcludeFromCodeCoverage]
    protected override string SetKind(int value, bool getText)
    {
        // The kind is stored before the text is derived from it, so ToText reads the truncated
        // value.
        kind = (ushort) value;
        // Callers that pass false get null and must keep whatever text they already hold.
        if (!getText)
            return null;
        // Gives the base the operator's text from its kind, so the text follows from the kind
        // alone.
        return ((Operator)kind).ToText();
    }

    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
    {
        var o = other as TdsOperator;
        // Only the kind is compared, since the text follows from it.
        return o != null && o.kind == kind;
    }

    const long uniqueKey = 639276723739523056L;

    
    [Export(typeof(ISerializerDelegate))]
    class Serializer: Serializer<TdsOperator>, ISerializerDelegate
    {
        protected override TdsOperator CreateObject(SerializerContext ctx)
        {
            // Blank operator with kind zero.
            return new TdsOperator();
        }

        public override long Key => uniqueKey;
    }
}
#endregion

#region Keyword
/// <summary>
/// Base keyword atom; unlike its subclasses it does not implement IUnfixedAtom.
/// </summary>
public class TdsKeyword : TdsAtom
{
    /// <summary>
    /// Protected so that each keyword subclass can chain to it and the serializer can build blanks.
    /// </summary>
    protected TdsKeyword()
    {
    }


    /// <summary>
    /// Passes no text to the base, unlike the AtomMetadata overload, which takes text from its
    /// caller.
    /// </summary>
    internal TdsKeyword(Keyword kind, ref EmitMetadata md)
        : base((int)kind, ref md)
    {
    }

    /// <summary>
    /// The text argument is passed through as given, so it can differ in spelling from the kind's
    /// own text.
    /// </summary>
    internal TdsKeyword(string text, Keyword kind, ref AtomMetadata md)
        : base(text, (int)kind, ref md)
    {
    }


    /// <summary>
    /// Converts a Keyword enum value into a node through the shared emitter.
    /// </summary>
    public static implicit operator TdsKeyword(Keyword keyword)
    {
        return TdsEmit.Instance.Keyword(keyword);
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.Keyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = GetNodeIndex();

    [ExcludeFromCodeCoverage]
    public Keyword Kind => (Keyword) kind;

    ushort kind;

    [ExcludeFromCodeCoverage]
    protected override int IntKind => kind;

    [ExcludeFromCodeCoverage]
    protected override string SetKind(int value, bool getText)
    {
        // The kind is stored first, so ToText reads the value after 16-bit truncation.
        kind = (ushort) value;
        if (!getText)
            return null;
        // With getText set, returns the keyword's text from its kind; otherwise returns null.
        return ((Keyword)kind).ToText();
    }

    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
    {
        // The `as TdsKeyword` cast accepts every subclass in this file, and only the kind is
        // compared. A TdsOnOffKeywords and a plain TdsKeyword with the same numeric kind are
        // therefore equal.
        var o = other as TdsKeyword;
        return o != null && o.kind == kind;
    }

    const long uniqueKey = 639276723739521624L;

    
    [Export(typeof(ISerializerDelegate))]
    class Serializer: Serializer<TdsKeyword>, ISerializerDelegate
    {
        protected override TdsKeyword CreateObject(SerializerContext ctx)
        {
            // Blank keyword with kind zero.
            return new TdsKeyword();
        }

        public override long Key => uniqueKey;
    }
}
#endregion

#region OperatorTypesKeyword

/// <summary>
/// Keyword limited to OperatorTypes values; it stores them through the Keyword base.
/// </summary>
public class TdsOperatorTypesKeyword : TdsKeyword, IUnfixedAtom
{
    private TdsOperatorTypesKeyword()
    {
    }


    /// <summary>
    /// The cast keeps the numeric value, so each OperatorTypes member is stored as the Keyword with
    /// the same number, and its text comes from that Keyword.
    /// </summary>
    internal TdsOperatorTypesKeyword(OperatorTypes kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
    {
    }

    internal TdsOperatorTypesKeyword(string text, OperatorTypes kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
    {
    }


    /// <summary>
    /// Converts an OperatorTypes value into a node through the shared emitter.
    /// </summary>
    public static implicit operator TdsOperatorTypesKeyword(OperatorTypes kind)
    {
        return TdsEmit.Instance.OperatorTypesKeyword(kind);
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.OperatorTypesKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = GetNodeIndex();

    const long uniqueKey = 639276723739523205L;

    
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer: Serializer<TdsOperatorTypesKeyword>, ISerializerDelegate
    {
        protected override TdsOperatorTypesKeyword CreateObject(SerializerContext ctx)
        {
            // Blank instance for the exported serializer.
            return new TdsOperatorTypesKeyword();
        }

        public override long Key => uniqueKey;
    }
}
#endregion

#region MarkIgnoreKeyword

/// <summary>
/// Keyword limited to MarkIgnore values, stored as the Keyword with the same number.
/// </summary>
public class TdsMarkIgnoreKeyword : TdsKeyword, IUnfixedAtom
{
    private TdsMarkIgnoreKeyword()
    {
    }


    /// <summary>
    /// Casting to Keyword keeps the number, so the base kind equals the MarkIgnore value.
    /// </summary>
    internal TdsMarkIgnoreKeyword(MarkIgnore kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
    {
    }

    internal TdsMarkIgnoreKeyword(string text, MarkIgnore kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
    {
    }


    /// <summary>
    /// Creates the node through the shared emitter when a MarkIgnore value is used as this type.
    /// </summary>
    public static implicit operator TdsMarkIgnoreKeyword(MarkIgnore kind)
    {
        return TdsEmit.Instance.MarkIgnoreKeyword(kind);
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.MarkIgnoreKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = GetNodeIndex();

    const long uniqueKey = 639276723739522262L;

    
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer: Serializer<TdsMarkIgnoreKeyword>, ISerializerDelegate
    {
        protected override TdsMarkIgnoreKeyword CreateObject(SerializerContext ctx)
        {
            return new TdsMarkIgnoreKeyword();
        }

        public override long Key => uniqueKey;
    }
}
#endregion

#region HoldFreeKeyword

/// <summary>
/// Keyword limited to FreeHold values, stored through the Keyword base under the same number.
/// </summary>
public class TdsHoldFreeKeyword : TdsKeyword, IUnfixedAtom
{
    private TdsHoldFreeKeyword()
    {
    }


    /// <summary>
    /// The FreeHold value becomes the Keyword with the same number.
    /// </summary>
    internal TdsHoldFreeKeyword(FreeHold kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
    {
    }

    internal TdsHoldFreeKeyword(string text, FreeHold kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
    {
    }


    /// <summary>
    /// Implicit conversion from FreeHold through the shared emitter.
    /// </summary>
    public static implicit operator TdsHoldFreeKeyword(FreeHold kind)
    {
        return TdsEmit.Instance.HoldFreeKeyword(kind);
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.HoldFreeKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = GetNodeIndex();

    /// <summary>
    /// This class's own serializer key, separate from the base keyword key.
    /// </summary>
    const long uniqueKey = 639276723739521168L;

    
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer: Serializer<TdsHoldFreeKeyword>, ISerializerDelegate
    {
        protected override TdsHoldFreeKeyword CreateObject(SerializerContext ctx)
        {
            return new TdsHoldFreeKeyword();
        }

        public override long Key => uniqueKey;
    }
}
#endregion

#region NullsOrBlanksKeyword

/// <summary>
/// Keyword limited to NullsOrBlanksKeyword values, stored as the Keyword with the same number.
/// </summary>
public class TdsNullsOrBlanksKeyword : TdsKeyword, IUnfixedAtom
{
    private TdsNullsOrBlanksKeyword()
    {
    }


    /// <summary>
    /// The cast keeps the numeric value unchanged.
    /// </summary>
    internal TdsNullsOrBlanksKeyword(NullsOrBlanksKeyword kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
    {
    }

    internal TdsNullsOrBlanksKeyword(string text, NullsOrBlanksKeyword kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
    {
    }


    /// <summary>
    /// Implicit conversion from NullsOrBlanksKeyword through the shared emitter.
    /// </summary>
    public static implicit operator TdsNullsOrBlanksKeyword(NullsOrBlanksKeyword kind)
    {
        return TdsEmit.Instance.NullsOrBlanksKeyword(kind);
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.NullsOrBlanksKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = GetNodeIndex();

    const long uniqueKey = 639276723739522741L;

    
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer: Serializer<TdsNullsOrBlanksKeyword>, ISerializerDelegate
    {
        protected override TdsNullsOrBlanksKeyword CreateObject(SerializerContext ctx)
        {
            return new TdsNullsOrBlanksKeyword();
        }

        public override long Key => uniqueKey;
    }
}
#endregion

#region OnOffKeywords

/// <summary>
/// Keyword limited to OnOffKeywords values, stored as the Keyword with the same number.
/// </summary>
public class TdsOnOffKeywords : TdsKeyword, IUnfixedAtom
{
    private TdsOnOffKeywords()
    {
    }


    /// <summary>
    /// The OnOffKeywords value becomes the Keyword with the same number.
    /// </summary>
    internal TdsOnOffKeywords(OnOffKeywords kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
    {
    }

    internal TdsOnOffKeywords(string text, OnOffKeywords kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
    {
    }


    /// <summary>
    /// Implicit conversion from OnOffKeywords through the shared emitter.
    /// </summary>
    public static implicit operator TdsOnOffKeywords(OnOffKeywords kind)
    {
        return TdsEmit.Instance.OnOffKeywords(kind);
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.OnOffKeywords;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = GetNodeIndex();

    const long uniqueKey = 639276723739522914L;

    
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer: Serializer<TdsOnOffKeywords>, ISerializerDelegate
    {
        protected override TdsOnOffKeywords CreateObject(SerializerContext ctx)
        {
            return new TdsOnOffKeywords();
        }

        public override long Key => uniqueKey;
    }
}
#endregion

#region LeadingTrailingBothKeyword

/// <summary>
/// Keyword limited to LeadingTrailingBoth values, stored as the Keyword with the same number.
/// </summary>
public class TdsLeadingTrailingBothKeyword : TdsKeyword, IUnfixedAtom
{
    private TdsLeadingTrailingBothKeyword()
    {
    }


    internal TdsLeadingTrailingBothKeyword(LeadingTrailingBoth kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
    {
    }

    internal TdsLeadingTrailingBothKeyword(string text, LeadingTrailingBoth kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
    {
    }


    /// <summary>
    /// Implicit conversion from LeadingTrailingBoth through the shared emitter.
    /// </summary>
    public static implicit operator TdsLeadingTrailingBothKeyword(LeadingTrailingBoth kind)
    {
        return TdsEmit.Instance.LeadingTrailingBothKeyword(kind);
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.LeadingTrailingBothKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = GetNodeIndex();

    const long uniqueKey = 639276723739521944L;

    
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer: Serializer<TdsLeadingTrailingBothKeyword>, ISerializerDelegate
    {
        protected override TdsLeadingTrailingBothKeyword CreateObject(SerializerContext ctx)
        {
            return new TdsLeadingTrailingBothKeyword();
        }

        public override long Key => uniqueKey;
    }
}
#endregion

#region LeadingOrTrailingKeyword

/// <summary>
/// Keyword limited to LeadingOrTrailingKeyword values, stored as the Keyword with the same number.
/// </summary>
public class TdsLeadingOrTrailingKeyword : TdsKeyword, IUnfixedAtom
{
    private TdsLeadingOrTrailingKeyword()
    {
    }


    internal TdsLeadingOrTrailingKeyword(LeadingOrTrailingKeyword kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
    {
    }

    internal TdsLeadingOrTrailingKeyword(string text, LeadingOrTrailingKeyword kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
    {
    }


    /// <summary>
    /// Implicit conversion from LeadingOrTrailingKeyword through the shared emitter.
    /// </summary>
    public static implicit operator TdsLeadingOrTrailingKeyword(LeadingOrTrailingKeyword kind)
    {
        return TdsEmit.Instance.LeadingOrTrailingKeyword(kind);
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.LeadingOrTrailingKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = GetNodeIndex();

    const long uniqueKey = 639276723739521789L;

    
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer: Serializer<TdsLeadingOrTrailingKeyword>, ISerializerDelegate
    {
        protected override TdsLeadingOrTrailingKeyword CreateObject(SerializerContext ctx)
        {
            return new TdsLeadingOrTrailingKeyword();
        }

        public override long Key => uniqueKey;
    }
}
#endregion

#region MissingExtraKeyword

/// <summary>
/// Keyword limited to MissingExtra values, stored as the Keyword with the same number.
/// </summary>
public class TdsMissingExtraKeyword : TdsKeyword, IUnfixedAtom
{
    private TdsMissingExtraKeyword()
    {
    }


    internal TdsMissingExtraKeyword(MissingExtra kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
    {
    }

    internal TdsMissingExtraKeyword(string text, MissingExtra kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
    {
    }


    /// <summary>
    /// Implicit conversion from MissingExtra through the shared emitter.
    /// </summary>
    public static implicit operator TdsMissingExtraKeyword(MissingExtra kind)
    {
        return TdsEmit.Instance.MissingExtraKeyword(kind);
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.MissingExtraKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = GetNodeIndex();

    const long uniqueKey = 639276723739522419L;

    
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer: Serializer<TdsMissingExtraKeyword>, ISerializerDelegate
    {
        protected override TdsMissingExtraKeyword CreateObject(SerializerContext ctx)
        {
            return new TdsMissingExtraKeyword();
        }

        public override long Key => uniqueKey;
    }
}
#endregion

#region InsertUpdateKeyword

/// <summary>
/// Keyword limited to InsertUpdate values, stored as the Keyword with the same number.
/// </summary>
public class TdsInsertUpdateKeyword : TdsKeyword, IUnfixedAtom
{
    private TdsInsertUpdateKeyword()
    {
    }


    internal TdsInsertUpdateKeyword(InsertUpdate kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
    {
    }

    internal TdsInsertUpdateKeyword(string text, InsertUpdate kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
    {
    }


    /// <summary>
    /// Implicit conversion from InsertUpdate through the shared emitter.
    /// </summary>
    public static implicit operator TdsInsertUpdateKeyword(InsertUpdate kind)
    {
        return TdsEmit.Instance.InsertUpdateKeyword(kind);
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.InsertUpdateKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = GetNodeIndex();

    const long uniqueKey = 639276723739521477L;

    
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer: Serializer<TdsInsertUpdateKeyword>, ISerializerDelegate
    {
        protected override TdsInsertUpdateKeyword CreateObject(SerializerContext ctx)
        {
            // Blank instance; like the other keyword subclasses, it gets its kind only when it is
            // filled later.
            return new TdsInsertUpdateKeyword();
        }

        public override long Key => uniqueKey;
    }
}
#endregion

}

/*
 * Defines the syntax-tree leaf nodes for DB2 SQL keywords, operators and punctuators. Each keyword
 * class wraps a value of its own enum and hands it to the shared Db2Keyword base as a Keyword. It
 * also reports its own AST type constant and a node index taken once per class. Each class nests a
 * serializer, exported through MEF, that rebuilds a blank instance and names itself by a fixed
 * 64-bit key. Operator and punctuator nodes derive from SqlAtom instead: they keep their kind in a
 * ushort and map it to source text through the OperatorExt and PunctuatorExt arrays, indexed by
 * the enum's integer value. Conversions from an enum value go through the Db2Emit.Instance factory
 * rather than calling constructors directly.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Keyword node whose kind comes from MaxErrorsMax_Errors; storage of the kind and its text is
    /// left to Db2Keyword.
    /// </summary>
    public class Db2MaxErrorsKeyword : Db2Keyword
    {
        /// <summary>
        /// Builds an empty node; the nested Serializer reaches this protected constructor from
        /// CreateObject.
        /// </summary>
        protected Db2MaxErrorsKeyword() : base() { }
        /// <summary>
        /// Used when the node carries source text and AtomMetadata; the cast to Keyword keeps the
        /// integer value, so a MaxErrorsMax_Errors member with value 2 is stored as the Keyword
        /// with value 2.
        /// </summary>
        internal Db2MaxErrorsKeyword(string text,MaxErrorsMax_Errors kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// Variant taking EmitMetadata and no text, so the base receives only the kind.
        /// </summary>
        internal Db2MaxErrorsKeyword(MaxErrorsMax_Errors kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        /// <summary>
        /// Because this conversion is implicit, a bare MaxErrorsMax_Errors value can be passed
        /// wherever this node type is expected, and the node is produced by the Db2Emit singleton
        /// rather than by the internal constructors.
        /// </summary>
        public static implicit operator Db2MaxErrorsKeyword(MaxErrorsMax_Errors kind)
        {
            return Db2Emit.Instance.MaxErrorsKeyword(kind);
        }
    
        /// <summary>
        /// Excluded from coverage; returns the Db2Constants entry that identifies this node class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.MaxErrorsKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Returned by the nested Serializer's Key; every class in this file has a different
        /// constant, so no two of these serializers report the same key.
        /// </summary>
        const long uniqueKey = 639276723740920415L;
        /// <summary>
        /// Computed once, when the type's static fields are initialized, and then returned
        /// unchanged by NodeIndex for every instance.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// The Export attribute lets a MEF composition container discover this nested class as an
        /// ISerializerDelegate without any explicit registration.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2MaxErrorsKeyword>
        {
            /// <summary>
            /// Returns a blank node made by the protected parameterless constructor; the ctx
            /// argument is not read here.
            /// </summary>
            protected override Db2MaxErrorsKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2MaxErrorsKeyword();
            }

            /// <summary>
            /// Ties this serializer to the class through uniqueKey; changing that constant changes
            /// the key it reports.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Its constructors and conversion take MaxErrorsMax_Errors, the same enum as
    /// Db2MaxErrorsKeyword, while its AST type, node index, key and factory method are its own.
    /// </summary>
    public class Db2MaxRowsKeyword : Db2Keyword
    {
        protected Db2MaxRowsKeyword() : base() { }
        internal Db2MaxRowsKeyword(string text,MaxErrorsMax_Errors kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        internal Db2MaxRowsKeyword(MaxErrorsMax_Errors kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        /// <summary>
        /// Routes through Db2Emit.Instance.MaxRowsKeyword, so the same enum value converted to this
        /// type or to Db2MaxErrorsKeyword goes through different factory methods.
        /// </summary>
        public static implicit operator Db2MaxRowsKeyword(MaxErrorsMax_Errors kind)
        {
            return Db2Emit.Instance.MaxRowsKeyword(kind);
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.MaxRowsKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Distinct from every other key in this file.
        /// </summary>
        const long uniqueKey = 639276723740920582L;
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2MaxRowsKeyword>
        {
            protected override Db2MaxRowsKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2MaxRowsKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword node for MinvalueMaxvalue values, following the same layout as the other keyword
    /// classes.
    /// </summary>
    public class Db2MinValueMaxValueKeyword : Db2Keyword
    {
        protected Db2MinValueMaxValueKeyword() : base() { }
        internal Db2MinValueMaxValueKeyword(string text,MinvalueMaxvalue kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        internal Db2MinValueMaxValueKeyword(MinvalueMaxvalue kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        /// <summary>
        /// Implicit conversion through Db2Emit.Instance.MinValueMaxValueKeyword.
        /// </summary>
        public static implicit operator Db2MinValueMaxValueKeyword(MinvalueMaxvalue kind)
        {
            return Db2Emit.Instance.MinValueMaxValueKeyword(kind);
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.MinValueMaxValueKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        const long uniqueKey = 639276723740920749L;
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2MinValueMaxValueKeyword>
        {
            protected override Db2MinValueMaxValueKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2MinValueMaxValueKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword node for NoneChanges values.
    /// </summary>
    public class Db2NoneChangesKeyword : Db2Keyword
    {
        protected Db2NoneChangesKeyword() : base() { }
        internal Db2NoneChangesKeyword(string text,NoneChanges kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        internal Db2NoneChangesKeyword(NoneChanges kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        /// <summary>
        /// Implicit conversion through Db2Emit.Instance.NoneChangesKeyword.
        /// </summary>
        public static implicit operator Db2NoneChangesKeyword(NoneChanges kind)
        {
            return Db2Emit.Instance.NoneChangesKeyword(kind);
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.NoneChangesKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        const long uniqueKey = 639276723740920894L;
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2NoneChangesKeyword>
        {
            protected override Db2NoneChangesKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2NoneChangesKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword node for NonePlusBlank values.
    /// </summary>
    public class Db2NonePlusBlankKeyword : Db2Keyword
    {
        protected Db2NonePlusBlankKeyword() : base() { }
        internal Db2NonePlusBlankKeyword(string text,NonePlusBlank kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        internal Db2NonePlusBlankKeyword(NonePlusBlank kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        public static implicit operator Db2NonePlusBlankKeyword(NonePlusBlank kind)
        {
            return Db2Emit.Instance.NonePlusBlankKeyword(kind);
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.NonePlusBlankKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        const long uniqueKey = 639276723740921051L;
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2NonePlusBlankKeyword>
        {
            protected override Db2NonePlusBlankKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2NonePlusBlankKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword node for NullValueNull_Value values.
    /// </summary>
    public class Db2NullValueKeyword : Db2Keyword
    {
        protected Db2NullValueKeyword() : base() { }
        internal Db2NullValueKeyword(string text,NullValueNull_Value kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        internal Db2NullValueKeyword(NullValueNull_Value kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        public static implicit operator Db2NullValueKeyword(NullValueNull_Value kind)
        {
            return Db2Emit.Instance.NullValueKeyword(kind);
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.NullValueKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        const long uniqueKey = 639276723740921212L;
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2NullValueKeyword>
        {
            protected override Db2NullValueKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2NullValueKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword node for OnOffModeKeyword values; the enum name ends in Keyword but is still cast to
    /// Keyword for the base like the others.
    /// </summary>
    public class Db2OnOffModeKeyword : Db2Keyword
    {
        protected Db2OnOffModeKeyword() : base() { }
        internal Db2OnOffModeKeyword(string text,OnOffModeKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        internal Db2OnOffModeKeyword(OnOffModeKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        public static implicit operator Db2OnOffModeKeyword(OnOffModeKeyword kind)
        {
            return Db2Emit.Instance.OnOffModeKeyword(kind);
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.OnOffModeKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        const long uniqueKey = 639276723740921509L;
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2OnOffModeKeyword>
        {
            protected override Db2OnOffModeKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2OnOffModeKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword node for OnOffTrueFalseKeep values.
    /// </summary>
    public class Db2OnOffTrueFalseKeepKeyword : Db2Keyword
    {
        protected Db2OnOffTrueFalseKeepKeyword() : base() { }
        internal Db2OnOffTrueFalseKeepKeyword(string text,OnOffTrueFalseKeep kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        internal Db2OnOffTrueFalseKeepKeyword(OnOffTrueFalseKeep kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        public static implicit operator Db2OnOffTrueFalseKeepKeyword(OnOffTrueFalseKeep kind)
        {
            return Db2Emit.Instance.OnOffTrueFalseKeepKeyword(kind);
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.OnOffTrueFalseKeepKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        const long uniqueKey = 639276723740921676L;
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2OnOffTrueFalseKeepKeyword>
        {
            protected override Db2OnOffTrueFalseKeepKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2OnOffTrueFalseKeepKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Operator node built directly on SqlAtom; unlike the keyword classes it keeps its own kind
    /// field and supplies its own text lookup, equality and kind accessors.
    /// </summary>
    public class Db2Operator : Miberia.AnsiSql.AST.SqlAtom
    {
        /// <summary>
        /// The initializer reads Db2LanguageServices.InitToken, so initializing this type's static
        /// fields also triggers static initialization of Db2LanguageServices.
        /// </summary>
        static readonly Nil InitToken = Db2LanguageServices.InitToken;
        protected Db2Operator() : base() { }
        /// <summary>
        /// Passes the kind to SqlAtom as a plain int rather than as a Keyword.
        /// </summary>
        internal Db2Operator(Operator kind, ref EmitMetadata md) : base((int)kind, ref md) { }
        internal Db2Operator(string text,Operator kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }
        /// <summary>
        /// This conversion is explicit, so callers must cast an Operator value to get a node from
        /// the Db2Emit singleton.
        /// </summary>
        public static explicit operator Db2Operator(Operator keyword)
        {
            return Db2Emit.Instance.Operator(keyword);
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.Operator; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return Db2Operator.nodeIndex; } }
        /// <summary>
        /// Casts the stored ushort back to Operator; a kind of 4 gives the Operator member with
        /// integer value 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Operator Kind { get { return (Operator)this.kind; } }
        /// <summary>
        /// Exposes the same stored value as an int for the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int IntKind { get { return this.kind; } }
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // In an unchecked context the cast keeps only the low 16 bits, so 65537 would be
            // stored as 1.
            this.kind = (ushort)value;
            if (!getText)
                return null;
            // Text comes from OperatorExt.ToText, so a value outside 0 to 4 throws
            // IndexOutOfRangeException here, after kind has already been changed.
            return ((Operator)this.kind).ToText();
        }
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var otherOfDSame = other as Db2Operator;
            return otherOfDSame != null && otherOfDSame.kind == this.kind;
        }
        /// <summary>
        /// Kept as ushort, written only through SetKind in this class.
        /// </summary>
        ushort kind;
        const long uniqueKey = 639276723740921829L;
        static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary>
        /// Private, unlike the keyword serializers, which are protected; MEF still finds it through
        /// the Export attribute.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<Db2Operator>
        {
            protected override Db2Operator CreateObject(SerializerContext ctx)
            {
                return new Db2Operator();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Maps Operator values to their source text by array position.
    /// </summary>
    public static class OperatorExt
    {
        /// <summary>
        /// Position is the enum's integer value: 0 is "^=", 1 is "!&gt;", 2 is "!&lt;", 3 is
        /// "^&gt;" and 4 is "^&lt;".
        /// </summary>
        static readonly string[] Values = new string[] {
			"^=", 
			"!>", 
			"!<", 
			"^>", 
			"^<", 
		};
        /// <summary>
        /// Checks the table size once when the class is first used; the exception escapes a static
        /// constructor, so callers see it wrapped in a TypeInitializationException and the class
        /// stays unusable.
        /// </summary>
        static OperatorExt()
        {
            if (Values.Length != 5)
            {
                throw new System.InvalidOperationException("Operator enumeration is out of sync.");
            }
        }
        /// <summary>
        /// Indexes the table directly with no null check; a kind of 3 returns "^&gt;", and a
        /// negative value or one of 5 or more throws IndexOutOfRangeException.
        /// </summary>
        public static string ToText(this Operator keyword)
        {
            return Values[(int)keyword];
        }

        /// <summary>
        /// Same lookup as ToText plus a null check; since no entry in Values is null, both methods
        /// return the same string for every in-range kind.
        /// </summary>
        public static string GetText(Operator kw)
        {
            string str = Values[(int)kw];
            if (str == null) throw new System.InvalidOperationException("Missing Operator");
            return str;
        }
    }
    /// <summary>
    /// Keyword node for Partition values.
    /// </summary>
    public class Db2PartitionKeyword : Db2Keyword
    {
        protected Db2PartitionKeyword() : base() { }
        internal Db2PartitionKeyword(string text,Partition kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        internal Db2PartitionKeyword(Partition kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        /// <summary>
        /// Implicit conversion through Db2Emit.Instance.PartitionKeyword.
        /// </summary>
        public static implicit operator Db2PartitionKeyword(Partition kind)
        {
            return Db2Emit.Instance.PartitionKeyword(kind);
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.PartitionKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        const long uniqueKey = 639276723740921975L;
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2PartitionKeyword>
        {
            protected override Db2PartitionKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2PartitionKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword node for DbPartitionNum values; its factory method is named PartitionNumKeyword
    /// without the Db prefix.
    /// </summary>
    public class Db2PartitionNumKeyword : Db2Keyword
    {
        protected Db2PartitionNumKeyword() : base() { }
        internal Db2PartitionNumKeyword(string text,DbPartitionNum kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        internal Db2PartitionNumKeyword(DbPartitionNum kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        public static implicit operator Db2PartitionNumKeyword(DbPartitionNum kind)
        {
            return Db2Emit.Instance.PartitionNumKeyword(kind);
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.PartitionNumKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        const long uniqueKey = 639276723740922131L;
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2PartitionNumKeyword>
        {
            protected override Db2PartitionNumKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2PartitionNumKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Punctuator node, structured like Db2Operator: a ushort kind on SqlAtom with text from
    /// PunctuatorExt.
    /// </summary>
    public class Db2Punctuator : Miberia.AnsiSql.AST.SqlAtom
    {
        static readonly Nil InitToken = Db2LanguageServices.InitToken;
        protected Db2Punctuator() : base() { }
        internal Db2Punctuator(Punctuator kind, ref EmitMetadata md) : base((int)kind, ref md) { }
        internal Db2Punctuator(string text,Punctuator kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }
        /// <summary>
        /// Explicit conversion, so an Operator-style cast is needed to build a punctuator node.
        /// </summary>
        public static explicit operator Db2Punctuator(Punctuator keyword)
        {
            return Db2Emit.Instance.Punctuator(keyword);
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.Punctuator; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return Db2Punctuator.nodeIndex; } }
        [ExcludeFromCodeCoverage]
        public Punctuator Kind { get { return (Punctuator)this.kind; } }
        [ExcludeFromCodeCoverage]
        protected override int IntKind { get { return this.kind; } }
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            this.kind = (ushort)value;
            if (!getText)
                return null;
            // PunctuatorExt holds one entry, so only integer kind 0 yields text (".."); any other
            // value throws IndexOutOfRangeException.
            return ((Punctuator)this.kind).ToText();
        }
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var otherOfDSame = other as Db2Punctuator;
            return otherOfDSame != null && otherOfDSame.kind == this.kind;
        }
        ushort kind;
        const long uniqueKey = 639276723740922288L;
        static readonly int nodeIndex = Atom.GetNodeIndex();
        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<Db2Punctuator>
        {
            protected override Db2Punctuator CreateObject(SerializerContext ctx)
            {
                return new Db2Punctuator();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Maps Punctuator values to source text; the table has a single entry at index 0.
    /// </summary>
    public static class PunctuatorExt
    {
        static readonly string[] Values = new string[] {
			".."};
        /// <summary>
        /// Throws on first use if the table does not hold exactly one entry.
        /// </summary>
        static PunctuatorExt()
        {
            if (Values.Length != 1)
            {
                throw new System.InvalidOperationException("Punctuator enumeration is out of sync.");
            }
        }
        public static string ToText(this Punctuator keyword)
        {
            return Values[(int)keyword];
        }

        /// <summary>
        /// Adds a null check over ToText; its exception message reads "Missing Operator" even
        /// though this table holds punctuators.
        /// </summary>
        public static string GetText(Punctuator kw)
        {
            string str = Values[(int)kw];
            if (str == null) throw new System.InvalidOperationException("Missing Operator");
            return str;
        }
    }
    /// <summary>
    /// Keyword node for QuotedValueStringDelimiter values, the last keyword class here, with the
    /// same constructor, conversion and serializer layout.
    /// </summary>
    public class Db2QuotedValueStringDelimiterKeyword : Db2Keyword
    {
        protected Db2QuotedValueStringDelimiterKeyword() : base() { }
        internal Db2QuotedValueStringDelimiterKeyword(string text,QuotedValueStringDelimiter kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        internal Db2QuotedValueStringDelimiterKeyword(QuotedValueStringDelimiter kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        /// <summary>
        /// Implicit conversion through Db2Emit.Instance.QuotedValueStringDelimiterKeyword.
        /// </summary>
        public static implicit operator Db2QuotedValueStringDelimiterKeyword(QuotedValueStringDelimiter kind)
        {
            return Db2Emit.Instance.QuotedValueStringDelimiterKeyword(kind);
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.QuotedValueStringDelimiterKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Largest of the keys in this file and distinct from all the others.
        /// </summary>
        const long uniqueKey = 639276723740922451L;
        static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Exported like the other nested serializers so the composition container can find it.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2QuotedValueStringDelimiterKeyword>
        {
            protected override Db2QuotedValueStringDelimiterKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2QuotedValueStringDelimiterKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }

}

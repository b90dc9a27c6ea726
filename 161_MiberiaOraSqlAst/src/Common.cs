/*
 * Defines AST leaf nodes for a SQL syntax tree: a family of keyword atoms, each of which wraps one
 * enum that lists alternative keywords, plus a punctuator atom with its own text table. A keyword
 * node is normally built from an enum value through a conversion operator, which calls the shared
 * OraEmit.Instance factory, which reaches an internal constructor that forwards the kind and
 * metadata to the base class. On the deserialization path, a nested Serializer class exported
 * through MEF creates an empty node with the parameterless constructor, and its Key tells the
 * delegates apart. Each class keeps its own static nodeIndex, taken once from Atom.GetNodeIndex
 * when the type initializes, and reports it through NodeIndex. Punctuator text comes from
 * PunctuatorExt, whose array is indexed by the enum's numeric value.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Assert = System.Diagnostics.Debug;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Keyword node for the OverridingOrFinalOrInstantiable choice. The classes that follow repeat
    /// its pattern: a static node index, a constant serializer key, two internal constructors, a
    /// factory conversion, AstType and NodeIndex overrides and an exported Serializer.
    /// </summary>
    public class OraOverridingOrFinalOrInstantiableKeyword : OraKeyword, IUnfixedAtom
    {

        
        /// <summary>
        /// Taken once per class by the static initializer and returned by NodeIndex, so all
        /// instances of this class share one index.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        


        /// <summary>
        /// Returned as the Serializer's Key. Every class in this file has a different value, so the
        /// delegates can be told apart.
        /// </summary>
        private const long uniqueKey = 639276723781021855L;

        /// <summary>
        /// Private, so only this class and its nested Serializer (which can reach private members
        /// of its containing type) can make an empty instance.
        /// </summary>
        private OraOverridingOrFinalOrInstantiableKeyword() { }
        /// <summary>
        /// Builds a node from an emitted kind without explicit text. The enum value is converted to
        /// Keyword by an explicit cast, and the metadata is passed by reference to the base.
        /// </summary>
        internal OraOverridingOrFinalOrInstantiableKeyword(OverridingOrFinalOrInstantiable kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) {  }
        /// <summary>
        /// Builds a node whose source text is given explicitly, along with AtomMetadata rather than
        /// EmitMetadata.
        /// </summary>
        internal OraOverridingOrFinalOrInstantiableKeyword(string text, OverridingOrFinalOrInstantiable kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) {  }

        /// <summary>
        /// Lets an OverridingOrFinalOrInstantiable value be used wherever this node type is
        /// expected. The node comes from the OraEmit.Instance factory rather than from a direct
        /// constructor call.
        /// </summary>
        public static implicit operator OraOverridingOrFinalOrInstantiableKeyword(OverridingOrFinalOrInstantiable kind)
        {
            return OraEmit.Instance.OverridingOrFinalOrInstantiableKeyword(kind);
        }

        /// <summary>
        /// Node-type code that the base class uses to identify this atom, read from OraConstants.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.OverridingOrFinalOrInstantiableKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// The Export attribute lets a System.ComponentModel.Composition container discover this
        /// nested class as an ISerializerDelegate without any registration code.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraOverridingOrFinalOrInstantiableKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// Returns an empty node made by the parameterless constructor, so neither the kind nor
            /// the text is set by this method itself.
            /// </summary>
            protected override OraOverridingOrFinalOrInstantiableKeyword CreateObject(SerializerContext ctx)
            {
                return new OraOverridingOrFinalOrInstantiableKeyword();
            }
            /// <summary>
            /// Reports the outer class's constant key through the base serializer's Key property.
            /// </summary>
            public override long Key { get { return OraOverridingOrFinalOrInstantiableKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node for a PartitionSubpartition value, with its own node index and serializer key.
    /// </summary>
    public class OraPartitionSubpartitionKeyword : OraKeyword, IUnfixedAtom
    {

        
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        


        private const long uniqueKey = 639276723781021989L;

        private OraPartitionSubpartitionKeyword() { }
        internal OraPartitionSubpartitionKeyword(PartitionSubpartition kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) {  }
        internal OraPartitionSubpartitionKeyword(string text, PartitionSubpartition kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) {  }

        /// <summary>
        /// Goes through OraEmit.Instance.PartitionSubpartitionKeyword, so a bare
        /// PartitionSubpartition value converts implicitly.
        /// </summary>
        public static implicit operator OraPartitionSubpartitionKeyword(PartitionSubpartition kind)
        {
            return OraEmit.Instance.PartitionSubpartitionKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PartitionSubpartitionKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraPartitionSubpartitionKeyword>, ISerializerDelegate
        {
            protected override OraPartitionSubpartitionKeyword CreateObject(SerializerContext ctx)
            {
                return new OraPartitionSubpartitionKeyword();
            }
            public override long Key { get { return OraPartitionSubpartitionKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node for a PartialFull value. The enum name differs from the class name, so the
    /// conversion operator takes PartialFull.
    /// </summary>
    public class OraPartialOrFullKeyword : OraKeyword, IUnfixedAtom
    {

        
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        


        private const long uniqueKey = 639276723781022108L;

        /// <summary>
        /// Protected rather than private, so a derived class can chain to it as well as the nested
        /// Serializer.
        /// </summary>
        protected OraPartialOrFullKeyword() { }
        internal OraPartialOrFullKeyword(PartialFull kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) {  }
        internal OraPartialOrFullKeyword(string text, PartialFull kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) {  }

        public static implicit operator OraPartialOrFullKeyword(PartialFull kind)
        {
            return OraEmit.Instance.PartialOrFullKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PartialOrFullKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraPartialOrFullKeyword>, ISerializerDelegate
        {
            protected override OraPartialOrFullKeyword CreateObject(SerializerContext ctx)
            {
                return new OraPartialOrFullKeyword();
            }
            public override long Key { get { return OraPartialOrFullKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node wrapping a PhysicalAttributeType value.
    /// </summary>
    public class OraPhysicalAttributeTypeKeyword : OraKeyword, IUnfixedAtom
    {

        
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        


        private const long uniqueKey = 639276723781022268L;

        /// <summary>
        /// Protected, so subclasses may also create an empty instance through it.
        /// </summary>
        protected OraPhysicalAttributeTypeKeyword() { }
        internal OraPhysicalAttributeTypeKeyword(PhysicalAttributeType kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) {  }
        internal OraPhysicalAttributeTypeKeyword(string text, PhysicalAttributeType kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) {  }

        public static implicit operator OraPhysicalAttributeTypeKeyword(PhysicalAttributeType kind)
        {
            return OraEmit.Instance.PhysicalAttributeTypeKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PhysicalAttributeTypeKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraPhysicalAttributeTypeKeyword>, ISerializerDelegate
        {
            protected override OraPhysicalAttributeTypeKeyword CreateObject(SerializerContext ctx)
            {
                return new OraPhysicalAttributeTypeKeyword();
            }
            public override long Key { get { return OraPhysicalAttributeTypeKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node wrapping a PlFunctionDescription value.
    /// </summary>
    public class OraPlFunctionDescriptionKeyword : OraKeyword, IUnfixedAtom
    {

        
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        


        private const long uniqueKey = 639276723781022412L;

        protected OraPlFunctionDescriptionKeyword() { }
        internal OraPlFunctionDescriptionKeyword(PlFunctionDescription kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) {  }
        internal OraPlFunctionDescriptionKeyword(string text, PlFunctionDescription kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) {  }

        /// <summary>
        /// Converts implicitly through OraEmit.Instance.PlFunctionDescriptionKeyword.
        /// </summary>
        public static implicit operator OraPlFunctionDescriptionKeyword(PlFunctionDescription kind)
        {
            return OraEmit.Instance.PlFunctionDescriptionKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PlFunctionDescriptionKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraPlFunctionDescriptionKeyword>, ISerializerDelegate
        {
            protected override OraPlFunctionDescriptionKeyword CreateObject(SerializerContext ctx)
            {
                return new OraPlFunctionDescriptionKeyword();
            }
            public override long Key { get { return OraPlFunctionDescriptionKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node whose constructors and conversion take the enum spelled PrechekOrNoPrecheck.
    /// </summary>
    public class OraPrecheckOrNoPrecheckKeyword : OraKeyword, IUnfixedAtom
    {

        
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        


        private const long uniqueKey = 639276723781022543L;

        private OraPrecheckOrNoPrecheckKeyword() { }
        internal OraPrecheckOrNoPrecheckKeyword(PrechekOrNoPrecheck kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) {  }
        internal OraPrecheckOrNoPrecheckKeyword(string text, PrechekOrNoPrecheck kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) {  }

        /// <summary>
        /// The source enum is PrechekOrNoPrecheck, but the factory method called is
        /// PrecheckOrNoPrecheckKeyword.
        /// </summary>
        public static implicit operator OraPrecheckOrNoPrecheckKeyword(PrechekOrNoPrecheck kind)
        {
            return OraEmit.Instance.PrecheckOrNoPrecheckKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PrecheckOrNoPrecheckKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraPrecheckOrNoPrecheckKeyword>, ISerializerDelegate
        {
            protected override OraPrecheckOrNoPrecheckKeyword CreateObject(SerializerContext ctx)
            {
                return new OraPrecheckOrNoPrecheckKeyword();
            }
            public override long Key { get { return OraPrecheckOrNoPrecheckKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node wrapping a PreservePurge value. Its empty constructor is private.
    /// </summary>
    public class OraPreservePurgeKeyword : OraKeyword, IUnfixedAtom
    {

        
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        


        private const long uniqueKey = 639276723781022678L;

        private OraPreservePurgeKeyword() { }
        internal OraPreservePurgeKeyword(PreservePurge kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) {  }
        internal OraPreservePurgeKeyword(string text, PreservePurge kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) {  }

        public static implicit operator OraPreservePurgeKeyword(PreservePurge kind)
        {
            return OraEmit.Instance.PreservePurgeKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PreservePurgeKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraPreservePurgeKeyword>, ISerializerDelegate
        {
            protected override OraPreservePurgeKeyword CreateObject(SerializerContext ctx)
            {
                return new OraPreservePurgeKeyword();
            }
            public override long Key { get { return OraPreservePurgeKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node built from the PrivilegesKeywords enum, not from an enum named after the class.
    /// </summary>
    public class OraPrivilegeKeyword : OraKeyword, IUnfixedAtom
    {

        
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        


        private const long uniqueKey = 639276723781022786L;

        private OraPrivilegeKeyword() { }
        internal OraPrivilegeKeyword(PrivilegesKeywords kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) {  }
        internal OraPrivilegeKeyword(string text, PrivilegesKeywords kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) {  }

        /// <summary>
        /// A PrivilegesKeywords value converts implicitly through
        /// OraEmit.Instance.PrivilegeKeyword.
        /// </summary>
        public static implicit operator OraPrivilegeKeyword(PrivilegesKeywords kind)
        {
            return OraEmit.Instance.PrivilegeKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PrivilegeKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraPrivilegeKeyword>, ISerializerDelegate
        {
            protected override OraPrivilegeKeyword CreateObject(SerializerContext ctx)
            {
                return new OraPrivilegeKeyword();
            }
            public override long Key { get { return OraPrivilegeKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node wrapping a ProcedureOrFunction value.
    /// </summary>
    public class OraProcedureOrFunctionKeyword : OraKeyword, IUnfixedAtom
    {

        
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        


        private const long uniqueKey = 639276723781022916L;

        private OraProcedureOrFunctionKeyword() { }
        internal OraProcedureOrFunctionKeyword(ProcedureOrFunction kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) {  }
        internal OraProcedureOrFunctionKeyword(string text, ProcedureOrFunction kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) {  }

        public static implicit operator OraProcedureOrFunctionKeyword(ProcedureOrFunction kind)
        {
            return OraEmit.Instance.ProcedureOrFunctionKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ProcedureOrFunctionKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraProcedureOrFunctionKeyword>, ISerializerDelegate
        {
            protected override OraProcedureOrFunctionKeyword CreateObject(SerializerContext ctx)
            {
                return new OraProcedureOrFunctionKeyword();
            }
            public override long Key { get { return OraProcedureOrFunctionKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Punctuator atom that derives from SqlAtom rather than OraKeyword. It keeps the kind in its
    /// own field and exposes it as Kind, IntKind and through SetKind.
    /// </summary>
    public class OraPunctuator : SqlAtom
    {
        /// <summary>
        /// Static initializers run in textual order, so OraLanguageServices.InitToken is read
        /// before nodeIndex is taken.
        /// </summary>
        private static readonly Nil InitToken = OraLanguageServices.InitToken;

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Holds the Punctuator value as a ushort. The constructors cast it in an unchecked
        /// context, so a value outside 0..65535 would wrap.
        /// </summary>
        private ushort kind;


        private const long uniqueKey = 639276723781023056L;

        protected OraPunctuator() { }
        /// <summary>
        /// Passes the kind to the base as an int and also stores it locally, so Kind does not
        /// depend on the base's copy.
        /// </summary>
        internal OraPunctuator(Punctuator kind, ref EmitMetadata md)
            : base((int)kind, ref md) { this.kind = (ushort)kind; }
        internal OraPunctuator(string text, Punctuator kind, ref AtomMetadata md)
            : base(text, (int)kind, ref md) { this.kind = (ushort)kind; }

        /// <summary>
        /// Explicit rather than implicit, unlike the keyword classes, so callers must write a cast
        /// such as (OraPunctuator)p to go through OraEmit.Instance.Punctuator.
        /// </summary>
        public static explicit operator OraPunctuator(Punctuator keyword)
        {
            return OraEmit.Instance.Punctuator(keyword);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.Punctuator; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        [ExcludeFromCodeCoverage]
        public Punctuator Kind { get { return (Punctuator)kind; } }

        /// <summary>
        /// Widens the stored ushort back to int for the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int IntKind { get { return kind; } }

        /// <summary>
        /// Replaces the kind and, when asked, returns the matching text. For example, SetKind(1,
        /// true) stores 1 and returns Values[1], which is "OR", while SetKind(1, false) returns
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // The kind is assigned before the text lookup, so a value past the two-entry table
            // still changes kind before ToText throws IndexOutOfRangeException.
            kind = (ushort)value;

            // Callers that only need the kind changed skip the table lookup and get null.
            if (false == getText)
            {
                return null;
            }
            return PunctuatorExt.ToText((Punctuator)kind);
        }

        /// <summary>
        /// Structural equality that compares only the kind, not the text or metadata.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            OraPunctuator o = other as OraPunctuator;
            // A null argument, or one that is not an OraPunctuator, fails the 'as' cast and yields
            // false.
            return o != null && o.kind == kind;
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraPunctuator>, ISerializerDelegate
        {
            protected override OraPunctuator CreateObject(SerializerContext ctx)
            {
                return new OraPunctuator();
            }
            public override long Key { get { return OraPunctuator.uniqueKey; } }
        }
    }

    /// <summary>
    /// Maps Punctuator values to their text by using the numeric value as an array index.
    /// </summary>
    public static class PunctuatorExt
    {
        /// <summary>
        /// Position is the key: index 0 is ".." and index 1 is "OR", so the order must follow the
        /// Punctuator numbering.
        /// </summary>
        private static readonly string[] Values = new string[]
        {
			"..",
			"OR",
        };

        /// <summary>
        /// Checks the table size when the type first initializes. An exception thrown here reaches
        /// callers as a TypeInitializationException on the first use of PunctuatorExt.
        /// </summary>
        static PunctuatorExt()
        {
            if (Values.Length != 2)
            {
                throw new System.InvalidOperationException("Punctuator enumeration is out of sync.");
            }
        }
        /// <summary>
        /// Indexes the table directly. A value below 0 or above 1 throws IndexOutOfRangeException
        /// rather than returning null.
        /// </summary>
        public static string ToText(this Punctuator keyword)
        {
            return Values[(int)keyword];
        }

        /// <summary>
        /// Same lookup as ToText, but it also rejects a null entry. Neither current entry is null,
        /// so with this table only an out-of-range value can make it fail.
        /// </summary>
        public static string GetText(Punctuator kw)
        {
            string res = Values[(int)kw];
            if (res == null)
            {
                throw new System.InvalidOperationException("Missing Operator");
            }

            return res;
        }
    }
    /// <summary>
    /// Keyword node wrapping a ReadWrite value. Its empty constructor is private.
    /// </summary>
    public class OraReadWriteKeyword : OraKeyword, IUnfixedAtom
    {

        
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        


        private const long uniqueKey = 639276723781023189L;

        private OraReadWriteKeyword() { }
        internal OraReadWriteKeyword(ReadWrite kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) {  }
        internal OraReadWriteKeyword(string text, ReadWrite kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) {  }

        /// <summary>
        /// Converts a ReadWrite value implicitly through OraEmit.Instance.ReadWriteKeyword.
        /// </summary>
        public static implicit operator OraReadWriteKeyword(ReadWrite kind)
        {
            return OraEmit.Instance.ReadWriteKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ReadWriteKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraReadWriteKeyword>, ISerializerDelegate
        {
            protected override OraReadWriteKeyword CreateObject(SerializerContext ctx)
            {
                return new OraReadWriteKeyword();
            }
            public override long Key { get { return OraReadWriteKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node wrapping a ReferencingOption value.
    /// </summary>
    public class OraReferencingOptionKeyword : OraKeyword, IUnfixedAtom
    {

        
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        


        private const long uniqueKey = 639276723781023306L;

        /// <summary>
        /// Protected, so derived node types can chain to this empty constructor.
        /// </summary>
        protected OraReferencingOptionKeyword() { }
        internal OraReferencingOptionKeyword(ReferencingOption kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) {  }
        internal OraReferencingOptionKeyword(string text, ReferencingOption kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) {  }

        public static implicit operator OraReferencingOptionKeyword(ReferencingOption kind)
        {
            return OraEmit.Instance.ReferencingOptionKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ReferencingOptionKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraReferencingOptionKeyword>, ISerializerDelegate
        {
            protected override OraReferencingOptionKeyword CreateObject(SerializerContext ctx)
            {
                return new OraReferencingOptionKeyword();
            }
            public override long Key { get { return OraReferencingOptionKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node wrapping a RefreshMethod value. Its parameterless constructor is declared after
    /// the internal ones, which does not affect behaviour.
    /// </summary>
    public class OraRefreshMethodKeyword : OraKeyword, IUnfixedAtom
    {

        
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        


        private const long uniqueKey = 639276723781023484L;

        internal OraRefreshMethodKeyword(RefreshMethod kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) {  }
        internal OraRefreshMethodKeyword(string text, RefreshMethod kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) {  }
        /// <summary>
        /// Protected empty constructor that the nested Serializer's CreateObject calls.
        /// </summary>
        protected OraRefreshMethodKeyword() { }

        public static implicit operator OraRefreshMethodKeyword(RefreshMethod kind)
        {
            return OraEmit.Instance.RefreshMethodKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.RefreshMethodKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraRefreshMethodKeyword>, ISerializerDelegate
        {
            protected override OraRefreshMethodKeyword CreateObject(SerializerContext ctx)
            {
                return new OraRefreshMethodKeyword();
            }
            public override long Key { get { return OraRefreshMethodKeyword.uniqueKey; } }
        }
    }
}

/*
 * Defines five keyword node types for narrower keyword families. Each one is a thin TdKeyword
 * subclass that casts its family enum value to the shared Keyword enum and leaves storage, text
 * and comparison to the base class. Code usually gets a node through the implicit conversion from
 * a family value, which delegates to the TdEmit.Instance factory. Deserialization instead goes
 * through each nested Serializer, exported to MEF as an ISerializerDelegate, which builds a bare
 * instance with the private constructor. AstType, NodeIndex and the Serializer Key give each class
 * its own type constant, per-class index and serialization key.
 */
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Node for a FunctionActions keyword. Kind, SetKind and SEquals are inherited from TdKeyword,
    /// so this class only adds its conversion, serializer and type identity.
    /// </summary>
    public class TdFunctionActionsKeyword : TdKeyword, IUnfixedAtom
    {
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// Returned by Serializer.Key. Each class in these files has a different constant, so
        /// copying a value into another class would give two types the same key.
        /// </summary>
        private const long uniqueKey = 639276723624454677L;

        #region Serialization

        /// <summary>
        /// The Export attribute lets MEF discovery find this delegate. CreateObject returns an
        /// instance from the parameterless constructor, whose kind field still holds its default of
        /// 0.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdFunctionActionsKeyword>
        {
            protected override TdFunctionActionsKeyword CreateObject(SerializerContext ctx)
            {
                return new TdFunctionActionsKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion Serialization

        #region Constructors

        /// <summary>
        /// Private, so only the nested Serializer can make an instance without a kind.
        /// </summary>
        private TdFunctionActionsKeyword()
            : base()//allows serialization
        {
        }

        /// <summary>
        /// Casting an enum to another enum keeps its underlying number, so Kind later reports the
        /// Keyword member with the same number as this FunctionActions value.
        /// </summary>
        internal TdFunctionActionsKeyword(FunctionActions kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Like the other constructor, but it also hands the given source text and AtomMetadata to
        /// the base.
        /// </summary>
        internal TdFunctionActionsKeyword(string text, FunctionActions kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion Constructors

        /// <summary>
        /// Lets a FunctionActions value be passed wherever this node type is expected. The node
        /// comes from TdEmit.Instance, not from a constructor here.
        /// </summary>
        public static implicit operator TdFunctionActionsKeyword(FunctionActions kind)
        {
            return TdEmit.Instance.FunctionActionsKeyword(kind);
        }

        /// <summary>
        /// Initialized once per class, so all instances of this class share one index from
        /// Atom.GetNodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.FunctionActionsKeyword; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
    }

    /// <summary>
    /// Same pattern as TdFunctionActionsKeyword, applied to FunctionValues members.
    /// </summary>
    public class TdFunctionValuesKeyword : TdKeyword, IUnfixedAtom
    {
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// A distinct key for this type's serializer. It must not match any other class's
        /// uniqueKey.
        /// </summary>
        private const long uniqueKey = 639276723624454817L;

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdFunctionValuesKeyword>
        {
            protected override TdFunctionValuesKeyword CreateObject(SerializerContext ctx)
            {
                return new TdFunctionValuesKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion Serialization

        #region Constructors

        private TdFunctionValuesKeyword()
            : base()//allows serialization
        {
        }

        /// <summary>
        /// The FunctionValues value keeps its number when cast to Keyword.
        /// </summary>
        internal TdFunctionValuesKeyword(FunctionValues kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal TdFunctionValuesKeyword(string text, FunctionValues kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion Constructors

        /// <summary>
        /// Goes through TdEmit.Instance.FunctionValuesKeyword, so any sharing or reuse of nodes is
        /// decided by the factory.
        /// </summary>
        public static implicit operator TdFunctionValuesKeyword(FunctionValues kind)
        {
            return TdEmit.Instance.FunctionValuesKeyword(kind);
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.FunctionValuesKeyword; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
    }

    /// <summary>
    /// Node for InExCludingKeyword values, built the same way as the classes above.
    /// </summary>
    public class TdInExCludingKeyword : TdKeyword, IUnfixedAtom
    {
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        private const long uniqueKey = 639276723624454961L;

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdInExCludingKeyword>
        {
            protected override TdInExCludingKeyword CreateObject(SerializerContext ctx)
            {
                return new TdInExCludingKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion Serialization

        #region Constructors

        private TdInExCludingKeyword()
            : base()//allows serialization
        {
        }

        /// <summary>
        /// The cast from InExCludingKeyword to Keyword preserves the numeric value that TdKeyword
        /// stores.
        /// </summary>
        internal TdInExCludingKeyword(InExCludingKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal TdInExCludingKeyword(string text, InExCludingKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion Constructors

        /// <summary>
        /// Implicit, so an InExCludingKeyword value converts silently at assignments and call
        /// sites.
        /// </summary>
        public static implicit operator TdInExCludingKeyword(InExCludingKeyword kind)
        {
            return TdEmit.Instance.InExCludingKeyword(kind);
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Identifies this node type through its own TdConstants entry, separate from the base
            // TdKeyword's.
            get { return TdConstants.InExCludingKeyword; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
    }

    /// <summary>
    /// Node for InsInsertKeyword values, following the same pattern as the other kinds.
    /// </summary>
    public class TdInsInsertKeyword : TdKeyword, IUnfixedAtom
    {
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        private const long uniqueKey = 639276723624455104L;

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdInsInsertKeyword>
        {
            protected override TdInsInsertKeyword CreateObject(SerializerContext ctx)
            {
                return new TdInsInsertKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion Serialization

        #region Constructors

        private TdInsInsertKeyword()
            : base()//allows serialization
        {
        }

        /// <summary>
        /// The InsInsertKeyword number becomes the Keyword number via the cast.
        /// </summary>
        internal TdInsInsertKeyword(InsInsertKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal TdInsInsertKeyword(string text, InsInsertKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion Constructors

        public static implicit operator TdInsInsertKeyword(InsInsertKeyword kind)
        {
            // Delegates to the factory's InsInsertKeyword method, not to the constructors above.
            return TdEmit.Instance.InsInsertKeyword(kind);
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.InsInsertKeyword; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
    }

    /// <summary>
    /// Node for IOUnitsKeyword values, following the same pattern as the other kinds.
    /// </summary>
    public class TdIOUnitsKeyword : TdKeyword, IUnfixedAtom
    {
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// The serializer key for this class, distinct from every other uniqueKey in these files.
        /// </summary>
        private const long uniqueKey = 639276723624455248L;

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdIOUnitsKeyword>
        {
            protected override TdIOUnitsKeyword CreateObject(SerializerContext ctx)
            {
                return new TdIOUnitsKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion Serialization

        #region Constructors

        private TdIOUnitsKeyword()
            : base()//allows serialization
        {
        }

        internal TdIOUnitsKeyword(IOUnitsKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal TdIOUnitsKeyword(string text, IOUnitsKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion Constructors

        /// <summary>
        /// Builds the node through TdEmit.Instance.IOUnitsKeyword.
        /// </summary>
        public static implicit operator TdIOUnitsKeyword(IOUnitsKeyword kind)
        {
            return TdEmit.Instance.IOUnitsKeyword(kind);
        }

        /// <summary>
        /// Its own static index, separate from TdKeyword's even though the class derives from it.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.IOUnitsKeyword; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
    }
}

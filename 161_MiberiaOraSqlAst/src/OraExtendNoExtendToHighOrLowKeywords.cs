using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    ///     <para>
    ///         <c>ExtendNoExtend</c> represents a one of a set of candidate
    ///         terminal keywords.
    ///     </para>
    ///     <para>
    ///         The candidate keywords are:
    ///             <code>EXTEND</code>,
    ///             <code>NO EXTEND</code>.
    ///     </para>
    /// </summary>
    /// 
    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Consistent Design")]
    public class OraExtendNoExtendKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Static field initializers run in textual order, so this read of
        /// OraLanguageServices.InitToken is evaluated before GetNodeIndex below is called. Moving
        /// it under nodeIndex changes which of the two runs first when the type is initialized.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// Evaluated once, when the type is initialized, so every OraExtendNoExtendKeyword instance
        /// shares one index. Each class in this file makes its own GetNodeIndex call, so no two of
        /// them share a slot.
        /// </summary>
        static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        /// <summary>
        /// The serializer delegate reports this constant as its Key. Each class in this file uses a
        /// different value, so a changed or copied key would make two node types indistinguishable
        /// to whatever looks delegates up by key.
        /// </summary>
        private const long uniqueKey = 639276723781015332L;

        /// <summary>
        /// Prevents a default instance of the <see cref="OraExtendNoExtendKeyword"/> class from being created.
        /// </summary>
        /// 
        private OraExtendNoExtendKeyword()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraExtendNoExtendKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        internal OraExtendNoExtendKeyword(ExtendNoExtend kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraExtendNoExtendKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="text">
        /// The origin text for the atom. Typically this will be whatever
        /// the atom was matched against during the lexical analysis of
        /// a text input stream.
        /// </param>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <param name="md">
        /// Atoms created using this constructor will set the origin text
        /// and atom metadata.
        /// </param>
        internal OraExtendNoExtendKeyword(string text, ExtendNoExtend kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Convert an <see cref="ExtendNoExtend"/> representation to an <see cref="OraExtendNoExtendKeyword"/> instance.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This operator performs the atom instance construction. It relies on the
        /// existance of an emitter. Emitter objects are expected to be
        /// language specific so the <see cref="OraExtendNoExtendKeyword"/> instance is
        /// created in the context of the current active language.
        /// </para>
        /// An <see cref="OraEmit"/> instance is required to be
        /// available via the <see cref="OraEmit.Instance"/> property.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <return>
        /// A new <see cref="OraExtendNoExtendKeyword"/> instance.
        /// </return> 
        public static implicit operator OraExtendNoExtendKeyword(ExtendNoExtend kind)
        {
            // Every conversion goes through the shared OraEmit.Instance, so the operator works
            // only while an emitter is installed. If Instance is null, the call throws a
            // NullReferenceException. default(Comments) means a node made from a bare enum value
            // carries no comments.
            return OraEmit.Instance.ExtendNoExtendKeyword(kind, default(Comments));
        }

        /// <summary>
        /// A constant value that is used to identify the AST.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // The node type is identified by this OraConstants value, not by the CLR type. Two
            // classes returning the same constant would be treated as one kind of node.
            get { return OraConstants.ExtendNoExtendKeyword; }
        }

        /// <summary>
        /// Gets the index offset used for node visitation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Base implementation returns the first magic index preconfigured
        /// with the Ast<see cref="AssemblyGlobals"/> service.
        /// </para>
        /// </remarks>
        /// <value>
        /// The base implementation returns an integer value that is pre-configured
        /// by the AST <see cref="AssemblyGlobals"/> service.
        /// </value>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            // Returns the per-class value computed once at type initialization, so the visitor
            // offset cannot vary between instances.
            get { return nodeIndex; }
        }

        /// <summary>
        /// MEF discovers this delegate through the ISerializerDelegate contract export. Without the
        /// attribute, the type is never composed and its nodes have no serializer.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraExtendNoExtendKeyword>
        {
            /// <summary>
            /// The nested type can reach the private parameterless constructor because nested
            /// classes see their container's private members. That is the only route to an instance
            /// with no kind or metadata.
            /// </summary>
            protected override OraExtendNoExtendKeyword CreateObject(SerializerContext ctx)
            {
                return new OraExtendNoExtendKeyword();
            }

            /// <summary>
            /// Keep this tied to the class constant so the delegate and the node type always agree
            /// on one key.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }




    /// <summary>
    ///     <para>
    ///         <c>FirstAll</c> represents a one of a set of candidate
    ///         terminal keywords.
    ///     </para>
    ///     <para>
    ///         The candidate keywords are:
    ///             <code>FIRST</code>,
    ///             <code>FIRST_ALL</code>.
    ///     </para>
    /// </summary>
    /// 
    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Consistent Design")]
    public class OraFirstAllKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Textual order makes this InitToken read run before the nodeIndex call below. Keep it
        /// first.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// Computed once per type and shared by every OraFirstAllKeyword, separate from the index
        /// of each other keyword class here.
        /// </summary>
        static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        /// <summary>
        /// This is the serializer key for this class. It differs from every other key in this file
        /// and must stay distinct and unchanged.
        /// </summary>
        private const long uniqueKey = 639276723781015460L;

        /// <summary>
        /// Prevents a default instance of the <see cref="OraFirstAllKeyword"/> class from being created.
        /// </summary>
        /// 
        protected OraFirstAllKeyword()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraFirstAllKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        internal OraFirstAllKeyword(FirstAll kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraFirstAllKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="text">
        /// The origin text for the atom. Typically this will be whatever
        /// the atom was matched against during the lexical analysis of
        /// a text input stream.
        /// </param>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <param name="md">
        /// Atoms created using this constructor will set the origin text
        /// and atom metadata.
        /// </param>
        internal OraFirstAllKeyword(string text, FirstAll kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Convert an <see cref="FirstAll"/> representation to an <see cref="OraFirstAllKeyword"/> instance.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This operator performs the atom instance construction. It relies on the
        /// existance of an emitter. Emitter objects are expected to be
        /// language specific so the <see cref="OraFirstAllKeyword"/> instance is
        /// created in the context of the current active language.
        /// </para>
        /// An <see cref="OraEmit"/> instance is required to be
        /// available via the <see cref="OraEmit.Instance"/> property.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <return>
        /// A new <see cref="OraFirstAllKeyword"/> instance.
        /// </return> 
        public static implicit operator OraFirstAllKeyword(FirstAll kind)
        {
            // This needs an emitter in OraEmit.Instance, and a null instance throws. The resulting
            // node starts with default(Comments), so it has none attached.
            return OraEmit.Instance.FirstAllKeyword(kind, default(Comments));
        }

        /// <summary>
        /// A constant value that is used to identify the AST.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // AST identity comes from this OraConstants entry, so it must differ from the entries
            // used by the sibling keyword classes.
            get { return OraConstants.FirstAllKeyword; }
        }

        /// <summary>
        /// Gets the index offset used for node visitation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Base implementation returns the first magic index preconfigured
        /// with the Ast<see cref="AssemblyGlobals"/> service.
        /// </para>
        /// </remarks>
        /// <value>
        /// The base implementation returns an integer value that is pre-configured
        /// by the AST <see cref="AssemblyGlobals"/> service.
        /// </value>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            // This is the value fixed at type initialization, identical for all instances of this
            // class.
            get { return nodeIndex; }
        }

        /// <summary>
        /// Registered with MEF under ISerializerDelegate. Dropping the export removes this class
        /// from serializer discovery.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraFirstAllKeyword>
        {
            /// <summary>
            /// This creates an empty node through the protected parameterless constructor, which
            /// the nested class is allowed to call.
            /// </summary>
            protected override OraFirstAllKeyword CreateObject(SerializerContext ctx)
            {
                return new OraFirstAllKeyword();
            }

            /// <summary>
            /// This exposes the class-level key, so delegate and type stay paired.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }




    /// <summary>
    ///     <para>
    ///         <c>FirstOrLast</c> represents a one of a set of candidate
    ///         terminal keywords.
    ///     </para>
    ///     <para>
    ///         The candidate keywords are:
    ///             <code>FIRST</code>,
    ///             <code>LAST</code>.
    ///     </para>
    /// </summary>
    /// 
    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Consistent Design")]
    public class OraFirstOrLastKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// This is placed before nodeIndex so the InitToken read happens first during static
        /// initialization.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// This runs one GetNodeIndex call per type, and all OraFirstOrLastKeyword instances share
        /// the result.
        /// </summary>
        static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        /// <summary>
        /// This key identifies OraFirstOrLastKeyword to the serializer. It is distinct from the
        /// other keys in this file, and reusing or editing it would break that separation.
        /// </summary>
        private const long uniqueKey = 639276723781015602L;

        /// <summary>
        /// Prevents a default instance of the <see cref="OraFirstOrLastKeyword"/> class from being created.
        /// </summary>
        /// 
        protected OraFirstOrLastKeyword()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraFirstOrLastKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        internal OraFirstOrLastKeyword(FirstOrLast kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraFirstOrLastKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="text">
        /// The origin text for the atom. Typically this will be whatever
        /// the atom was matched against during the lexical analysis of
        /// a text input stream.
        /// </param>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <param name="md">
        /// Atoms created using this constructor will set the origin text
        /// and atom metadata.
        /// </param>
        internal OraFirstOrLastKeyword(string text, FirstOrLast kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Convert an <see cref="FirstOrLast"/> representation to an <see cref="OraFirstOrLastKeyword"/> instance.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This operator performs the atom instance construction. It relies on the
        /// existance of an emitter. Emitter objects are expected to be
        /// language specific so the <see cref="OraFirstOrLastKeyword"/> instance is
        /// created in the context of the current active language.
        /// </para>
        /// An <see cref="OraEmit"/> instance is required to be
        /// available via the <see cref="OraEmit.Instance"/> property.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <return>
        /// A new <see cref="OraFirstOrLastKeyword"/> instance.
        /// </return> 
        public static implicit operator OraFirstOrLastKeyword(FirstOrLast kind)
        {
            // This depends on OraEmit.Instance being set. If it is null, the call throws. Nodes
            // built this way carry default(Comments).
            return OraEmit.Instance.FirstOrLastKeyword(kind, default(Comments));
        }

        /// <summary>
        /// A constant value that is used to identify the AST.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // This OraConstants value is the node's type identity, not the CLR class.
            get { return OraConstants.FirstOrLastKeyword; }
        }

        /// <summary>
        /// Gets the index offset used for node visitation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Base implementation returns the first magic index preconfigured
        /// with the Ast<see cref="AssemblyGlobals"/> service.
        /// </para>
        /// </remarks>
        /// <value>
        /// The base implementation returns an integer value that is pre-configured
        /// by the AST <see cref="AssemblyGlobals"/> service.
        /// </value>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            // This returns the single index assigned when the type was initialized.
            get { return nodeIndex; }
        }

        /// <summary>
        /// The MEF export under ISerializerDelegate is what makes this serializer discoverable.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraFirstOrLastKeyword>
        {
            /// <summary>
            /// This builds an empty instance through the protected parameterless constructor, which
            /// is reachable from the nested class.
            /// </summary>
            protected override OraFirstOrLastKeyword CreateObject(SerializerContext ctx)
            {
                return new OraFirstOrLastKeyword();
            }

            /// <summary>
            /// This returns the class constant so the delegate key matches the node type.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }




    /// <summary>
    ///     <para>
    ///         <c>FollowsPrecedes</c> represents a one of a set of candidate
    ///         terminal keywords.
    ///     </para>
    ///     <para>
    ///         The candidate keywords are:
    ///             <code>FOLLOWING</code>,
    ///             <code>PRECEDING</code>.
    ///     </para>
    /// </summary>
    /// 
    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Consistent Design")]
    public class OraFollowsPrecedesKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Textual order runs this InitToken read ahead of the GetNodeIndex call on the next line.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// This index is computed once for the type and shared across all OraFollowsPrecedesKeyword
        /// instances.
        /// </summary>
        static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        /// <summary>
        /// This serializer key is unique among the classes in this file and has to stay that way.
        /// </summary>
        private const long uniqueKey = 639276723781015731L;

        /// <summary>
        /// Prevents a default instance of the <see cref="OraFollowsPrecedesKeyword"/> class from being created.
        /// </summary>
        /// 
        protected OraFollowsPrecedesKeyword()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraFollowsPrecedesKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        internal OraFollowsPrecedesKeyword(FollowsPrecedes kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraFollowsPrecedesKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="text">
        /// The origin text for the atom. Typically this will be whatever
        /// the atom was matched against during the lexical analysis of
        /// a text input stream.
        /// </param>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <param name="md">
        /// Atoms created using this constructor will set the origin text
        /// and atom metadata.
        /// </param>
        internal OraFollowsPrecedesKeyword(string text, FollowsPrecedes kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Convert an <see cref="FollowsPrecedes"/> representation to an <see cref="OraFollowsPrecedesKeyword"/> instance.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This operator performs the atom instance construction. It relies on the
        /// existance of an emitter. Emitter objects are expected to be
        /// language specific so the <see cref="OraFollowsPrecedesKeyword"/> instance is
        /// created in the context of the current active language.
        /// </para>
        /// An <see cref="OraEmit"/> instance is required to be
        /// available via the <see cref="OraEmit.Instance"/> property.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <return>
        /// A new <see cref="OraFollowsPrecedesKeyword"/> instance.
        /// </return> 
        public static implicit operator OraFollowsPrecedesKeyword(FollowsPrecedes kind)
        {
            // This requires a live OraEmit.Instance, and a null instance throws. No comments are
            // attached, because default(Comments) is passed.
            return OraEmit.Instance.FollowsPrecedesKeyword(kind, default(Comments));
        }

        /// <summary>
        /// A constant value that is used to identify the AST.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // The node kind is identified by this OraConstants entry.
            get { return OraConstants.FollowsPrecedesKeyword; }
        }

        /// <summary>
        /// Gets the index offset used for node visitation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Base implementation returns the first magic index preconfigured
        /// with the Ast<see cref="AssemblyGlobals"/> service.
        /// </para>
        /// </remarks>
        /// <value>
        /// The base implementation returns an integer value that is pre-configured
        /// by the AST <see cref="AssemblyGlobals"/> service.
        /// </value>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            // This returns the per-type index fixed at initialization.
            get { return nodeIndex; }
        }

        /// <summary>
        /// This class is discovered by MEF through the ISerializerDelegate export. Without it, no
        /// serializer is registered for this node.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraFollowsPrecedesKeyword>
        {
            /// <summary>
            /// This uses the protected parameterless constructor to produce a node with no kind or
            /// metadata yet.
            /// </summary>
            protected override OraFollowsPrecedesKeyword CreateObject(SerializerContext ctx)
            {
                return new OraFollowsPrecedesKeyword();
            }

            /// <summary>
            /// This mirrors the class-level key.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }




    /// <summary>
    ///     <para>
    ///         <c>ForceValidate</c> represents a one of a set of candidate
    ///         terminal keywords.
    ///     </para>
    ///     <para>
    ///         The candidate keywords are:
    ///             <code>FORCE</code>,
    ///             <code>VALIDATE</code>.
    ///     </para>
    /// </summary>
    /// 
    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Consistent Design")]
    public class OraForceValidateKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Keep this ahead of nodeIndex: static initializers run top to bottom, so InitToken is
        /// read first.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// This is one GetNodeIndex call for the whole OraForceValidateKeyword type.
        /// </summary>
        static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        /// <summary>
        /// This is a distinct serializer key for this class. Changing it or duplicating another
        /// class's key merges or loses identities.
        /// </summary>
        private const long uniqueKey = 639276723781015855L;

        /// <summary>
        /// Prevents a default instance of the <see cref="OraForceValidateKeyword"/> class from being created.
        /// </summary>
        /// 
        protected OraForceValidateKeyword()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraForceValidateKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        internal OraForceValidateKeyword(ForceValidate kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraForceValidateKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="text">
        /// The origin text for the atom. Typically this will be whatever
        /// the atom was matched against during the lexical analysis of
        /// a text input stream.
        /// </param>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <param name="md">
        /// Atoms created using this constructor will set the origin text
        /// and atom metadata.
        /// </param>
        internal OraForceValidateKeyword(string text, ForceValidate kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Convert an <see cref="ForceValidate"/> representation to an <see cref="OraForceValidateKeyword"/> instance.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This operator performs the atom instance construction. It relies on the
        /// existance of an emitter. Emitter objects are expected to be
        /// language specific so the <see cref="OraForceValidateKeyword"/> instance is
        /// created in the context of the current active language.
        /// </para>
        /// An <see cref="OraEmit"/> instance is required to be
        /// available via the <see cref="OraEmit.Instance"/> property.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <return>
        /// A new <see cref="OraForceValidateKeyword"/> instance.
        /// </return> 
        public static implicit operator OraForceValidateKeyword(ForceValidate kind)
        {
            // This fails with a NullReferenceException when no emitter is installed in
            // OraEmit.Instance. Nodes are built with default(Comments).
            return OraEmit.Instance.ForceValidateKeyword(kind, default(Comments));
        }

        /// <summary>
        /// A constant value that is used to identify the AST.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Type identity for this node comes from OraConstants.ForceValidateKeyword.
            get { return OraConstants.ForceValidateKeyword; }
        }

        /// <summary>
        /// Gets the index offset used for node visitation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Base implementation returns the first magic index preconfigured
        /// with the Ast<see cref="AssemblyGlobals"/> service.
        /// </para>
        /// </remarks>
        /// <value>
        /// The base implementation returns an integer value that is pre-configured
        /// by the AST <see cref="AssemblyGlobals"/> service.
        /// </value>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            // This is the shared, once-computed visitor index.
            get { return nodeIndex; }
        }

        /// <summary>
        /// The MEF export under ISerializerDelegate registers this serializer.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraForceValidateKeyword>
        {
            /// <summary>
            /// This returns an empty node through the protected parameterless constructor.
            /// </summary>
            protected override OraForceValidateKeyword CreateObject(SerializerContext ctx)
            {
                return new OraForceValidateKeyword();
            }

            /// <summary>
            /// This returns the class key unchanged.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }




    /// <summary>
    ///     <para>
    ///         <c>ForCompressKeyword</c> represents a one of a set of candidate
    ///         terminal keywords.
    ///     </para>
    ///     <para>
    ///         The candidate keywords are:
    ///             <code>COMPRESS</code>,
    ///             <code>NOCOMPRESS</code>.
    ///     </para>
    /// </summary>
    /// 
    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Consistent Design")]
    public class OraForCompressKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Static initializers run in order, so this InitToken read precedes the GetNodeIndex call
        /// below.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// This is computed once at type initialization and shared by all OraForCompressKeyword
        /// instances.
        /// </summary>
        static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        /// <summary>
        /// This is the serializer key for this class, distinct from its siblings here. It must not
        /// be altered or reused.
        /// </summary>
        private const long uniqueKey = 639276723781016000L;

        /// <summary>
        /// Prevents a default instance of the <see cref="OraForCompressKeyword"/> class from being created.
        /// </summary>
        /// 
        protected OraForCompressKeyword()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraForCompressKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        internal OraForCompressKeyword(ForCompressKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraForCompressKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="text">
        /// The origin text for the atom. Typically this will be whatever
        /// the atom was matched against during the lexical analysis of
        /// a text input stream.
        /// </param>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <param name="md">
        /// Atoms created using this constructor will set the origin text
        /// and atom metadata.
        /// </param>
        internal OraForCompressKeyword(string text, ForCompressKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Convert an <see cref="ForCompressKeyword"/> representation to an <see cref="OraForCompressKeyword"/> instance.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This operator performs the atom instance construction. It relies on the
        /// existance of an emitter. Emitter objects are expected to be
        /// language specific so the <see cref="OraForCompressKeyword"/> instance is
        /// created in the context of the current active language.
        /// </para>
        /// An <see cref="OraEmit"/> instance is required to be
        /// available via the <see cref="OraEmit.Instance"/> property.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <return>
        /// A new <see cref="OraForCompressKeyword"/> instance.
        /// </return> 
        public static implicit operator OraForCompressKeyword(ForCompressKeyword kind)
        {
            // This needs OraEmit.Instance to be non-null, otherwise the call throws. Nodes are
            // created with default(Comments).
            return OraEmit.Instance.ForCompressKeyword(kind, default(Comments));
        }

        /// <summary>
        /// A constant value that is used to identify the AST.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // AST identity is taken from this OraConstants value.
            get { return OraConstants.ForCompressKeyword; }
        }

        /// <summary>
        /// Gets the index offset used for node visitation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Base implementation returns the first magic index preconfigured
        /// with the Ast<see cref="AssemblyGlobals"/> service.
        /// </para>
        /// </remarks>
        /// <value>
        /// The base implementation returns an integer value that is pre-configured
        /// by the AST <see cref="AssemblyGlobals"/> service.
        /// </value>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            // This returns the single per-type index.
            get { return nodeIndex; }
        }

        /// <summary>
        /// MEF finds this serializer only through this ISerializerDelegate export.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraForCompressKeyword>
        {
            /// <summary>
            /// The protected parameterless constructor gives an instance with no kind or metadata.
            /// </summary>
            protected override OraForCompressKeyword CreateObject(SerializerContext ctx)
            {
                return new OraForCompressKeyword();
            }

            /// <summary>
            /// This returns the class-level key.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }




    /// <summary>
    ///     <para>
    ///         <c>ForwardReverse</c> represents a one of a set of candidate
    ///         terminal keywords.
    ///     </para>
    ///     <para>
    ///         The candidate keywords are:
    ///             <code>FORWARD</code>,
    ///             <code>REVERSE</code>.
    ///     </para>
    /// </summary>
    /// 
    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Consistent Design")]
    public class OraForwardReverseKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// This is declared before nodeIndex so the InitToken read happens first in static
        /// initialization.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// This is a single GetNodeIndex result for the OraForwardReverseKeyword type.
        /// </summary>
        static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        /// <summary>
        /// This serializer key is unique within this file, and keeping it stable keeps the type
        /// identifiable.
        /// </summary>
        private const long uniqueKey = 639276723781016107L;

        /// <summary>
        /// Prevents a default instance of the <see cref="OraForwardReverseKeyword"/> class from being created.
        /// </summary>
        /// 
        protected OraForwardReverseKeyword()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraForwardReverseKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        internal OraForwardReverseKeyword(ForwardReverse kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraForwardReverseKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="text">
        /// The origin text for the atom. Typically this will be whatever
        /// the atom was matched against during the lexical analysis of
        /// a text input stream.
        /// </param>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <param name="md">
        /// Atoms created using this constructor will set the origin text
        /// and atom metadata.
        /// </param>
        internal OraForwardReverseKeyword(string text, ForwardReverse kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Convert an <see cref="ForwardReverse"/> representation to an <see cref="OraForwardReverseKeyword"/> instance.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This operator performs the atom instance construction. It relies on the
        /// existance of an emitter. Emitter objects are expected to be
        /// language specific so the <see cref="OraForwardReverseKeyword"/> instance is
        /// created in the context of the current active language.
        /// </para>
        /// An <see cref="OraEmit"/> instance is required to be
        /// available via the <see cref="OraEmit.Instance"/> property.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <return>
        /// A new <see cref="OraForwardReverseKeyword"/> instance.
        /// </return> 
        public static implicit operator OraForwardReverseKeyword(ForwardReverse kind)
        {
            // This relies on an installed OraEmit.Instance, and throws if it is null. The node
            // carries default(Comments).
            return OraEmit.Instance.ForwardReverseKeyword(kind, default(Comments));
        }

        /// <summary>
        /// A constant value that is used to identify the AST.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // The node type is identified by OraConstants.ForwardReverseKeyword.
            get { return OraConstants.ForwardReverseKeyword; }
        }

        /// <summary>
        /// Gets the index offset used for node visitation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Base implementation returns the first magic index preconfigured
        /// with the Ast<see cref="AssemblyGlobals"/> service.
        /// </para>
        /// </remarks>
        /// <value>
        /// The base implementation returns an integer value that is pre-configured
        /// by the AST <see cref="AssemblyGlobals"/> service.
        /// </value>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            // This returns the index fixed when the type was initialized.
            get { return nodeIndex; }
        }

        /// <summary>
        /// The MEF export under ISerializerDelegate makes this delegate discoverable.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraForwardReverseKeyword>
        {
            /// <summary>
            /// This creates an empty node via the protected parameterless constructor.
            /// </summary>
            protected override OraForwardReverseKeyword CreateObject(SerializerContext ctx)
            {
                return new OraForwardReverseKeyword();
            }

            /// <summary>
            /// This mirrors the class key.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }




    /// <summary>
    ///     <para>
    ///         <c>FullLeftRight</c> represents a one of a set of candidate
    ///         terminal keywords.
    ///     </para>
    ///     <para>
    ///         The candidate keywords are:
    ///             <code>BOTH</code>,
    ///             <code>LEFT</code>,
    ///             <code>RIGHT</code>.
    ///     </para>
    /// </summary>
    /// 
    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Consistent Design")]
    public class OraFullLeftRightKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Textual order evaluates this InitToken read before the GetNodeIndex call.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// This is computed once and shared by all OraFullLeftRightKeyword instances.
        /// </summary>
        static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        /// <summary>
        /// This is the serializer key for this class, and it must stay different from every other
        /// key here.
        /// </summary>
        private const long uniqueKey = 639276723781016256L;

        /// <summary>
        /// Prevents a default instance of the <see cref="OraFullLeftRightKeyword"/> class from being created.
        /// </summary>
        /// 
        private OraFullLeftRightKeyword()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraFullLeftRightKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        internal OraFullLeftRightKeyword(FullLeftRight kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraFullLeftRightKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="text">
        /// The origin text for the atom. Typically this will be whatever
        /// the atom was matched against during the lexical analysis of
        /// a text input stream.
        /// </param>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <param name="md">
        /// Atoms created using this constructor will set the origin text
        /// and atom metadata.
        /// </param>
        internal OraFullLeftRightKeyword(string text, FullLeftRight kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Convert an <see cref="FullLeftRight"/> representation to an <see cref="OraFullLeftRightKeyword"/> instance.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This operator performs the atom instance construction. It relies on the
        /// existance of an emitter. Emitter objects are expected to be
        /// language specific so the <see cref="OraFullLeftRightKeyword"/> instance is
        /// created in the context of the current active language.
        /// </para>
        /// An <see cref="OraEmit"/> instance is required to be
        /// available via the <see cref="OraEmit.Instance"/> property.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <return>
        /// A new <see cref="OraFullLeftRightKeyword"/> instance.
        /// </return> 
        public static implicit operator OraFullLeftRightKeyword(FullLeftRight kind)
        {
            // This requires OraEmit.Instance, which throws when it is null. The new node has
            // default(Comments).
            return OraEmit.Instance.FullLeftRightKeyword(kind, default(Comments));
        }

        /// <summary>
        /// A constant value that is used to identify the AST.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Type identity comes from OraConstants.FullLeftRightKeyword.
            get { return OraConstants.FullLeftRightKeyword; }
        }

        /// <summary>
        /// Gets the index offset used for node visitation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Base implementation returns the first magic index preconfigured
        /// with the Ast<see cref="AssemblyGlobals"/> service.
        /// </para>
        /// </remarks>
        /// <value>
        /// The base implementation returns an integer value that is pre-configured
        /// by the AST <see cref="AssemblyGlobals"/> service.
        /// </value>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            // This is the per-type index, constant for every instance.
            get { return nodeIndex; }
        }

        /// <summary>
        /// This serializer is registered with MEF under ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraFullLeftRightKeyword>
        {
            /// <summary>
            /// The nested class may call the private parameterless constructor, which is the only
            /// way to create an instance with no kind or metadata.
            /// </summary>
            protected override OraFullLeftRightKeyword CreateObject(SerializerContext ctx)
            {
                return new OraFullLeftRightKeyword();
            }

            /// <summary>
            /// This returns the class-level key.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }




    /// <summary>
    ///     <para>
    ///         <c>GlobalOrLocal</c> represents a one of a set of candidate
    ///         terminal keywords.
    ///     </para>
    ///     <para>
    ///         The candidate keywords are:
    ///             <code>GLOBAL</code>,
    ///             <code>LOCAL</code>.
    ///     </para>
    /// </summary>
    /// 
    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Consistent Design")]
    public class OraGlobalOrLocalKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// This InitToken read precedes nodeIndex in static initialization because initializers run
        /// in textual order.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// This is one GetNodeIndex call per type, shared by all OraGlobalOrLocalKeyword instances.
        /// </summary>
        static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        /// <summary>
        /// This is a distinct serializer key for this class that must not change or collide.
        /// </summary>
        private const long uniqueKey = 639276723781016388L;

        /// <summary>
        /// Prevents a default instance of the <see cref="OraGlobalOrLocalKeyword"/> class from being created.
        /// </summary>
        /// 
        protected OraGlobalOrLocalKeyword()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraGlobalOrLocalKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        internal OraGlobalOrLocalKeyword(GlobalOrLocal kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraGlobalOrLocalKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="text">
        /// The origin text for the atom. Typically this will be whatever
        /// the atom was matched against during the lexical analysis of
        /// a text input stream.
        /// </param>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <param name="md">
        /// Atoms created using this constructor will set the origin text
        /// and atom metadata.
        /// </param>
        internal OraGlobalOrLocalKeyword(string text, GlobalOrLocal kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Convert an <see cref="GlobalOrLocal"/> representation to an <see cref="OraGlobalOrLocalKeyword"/> instance.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This operator performs the atom instance construction. It relies on the
        /// existance of an emitter. Emitter objects are expected to be
        /// language specific so the <see cref="OraGlobalOrLocalKeyword"/> instance is
        /// created in the context of the current active language.
        /// </para>
        /// An <see cref="OraEmit"/> instance is required to be
        /// available via the <see cref="OraEmit.Instance"/> property.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <return>
        /// A new <see cref="OraGlobalOrLocalKeyword"/> instance.
        /// </return> 
        public static implicit operator OraGlobalOrLocalKeyword(GlobalOrLocal kind)
        {
            // This needs a non-null OraEmit.Instance, otherwise it throws. Nodes get
            // default(Comments).
            return OraEmit.Instance.GlobalOrLocalKeyword(kind, default(Comments));
        }

        /// <summary>
        /// A constant value that is used to identify the AST.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // The node is identified by OraConstants.GlobalOrLocalKeyword.
            get { return OraConstants.GlobalOrLocalKeyword; }
        }

        /// <summary>
        /// Gets the index offset used for node visitation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Base implementation returns the first magic index preconfigured
        /// with the Ast<see cref="AssemblyGlobals"/> service.
        /// </para>
        /// </remarks>
        /// <value>
        /// The base implementation returns an integer value that is pre-configured
        /// by the AST <see cref="AssemblyGlobals"/> service.
        /// </value>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            // This returns the index fixed at type initialization.
            get { return nodeIndex; }
        }

        /// <summary>
        /// The ISerializerDelegate export lets MEF discover this serializer.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraGlobalOrLocalKeyword>
        {
            /// <summary>
            /// This builds an empty node through the protected parameterless constructor.
            /// </summary>
            protected override OraGlobalOrLocalKeyword CreateObject(SerializerContext ctx)
            {
                return new OraGlobalOrLocalKeyword();
            }

            /// <summary>
            /// This returns the class key.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }




    /// <summary>
    ///     <para>
    ///         <c>HashListRangeKeyword</c> represents a one of a set of candidate
    ///         terminal keywords.
    ///     </para>
    ///     <para>
    ///         The candidate keywords are:
    ///             <code>HASH</code>,
    ///             <code>LIST</code>,
    ///             <code>RANGE</code>.
    ///     </para>
    /// </summary>
    /// 
    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Consistent Design")]
    public class OraHashListRangeKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Keep this before nodeIndex so the InitToken read runs first.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// This is computed once for the OraHashListRangeKeyword type.
        /// </summary>
        static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        /// <summary>
        /// This serializer key is unique among this file's classes.
        /// </summary>
        private const long uniqueKey = 639276723781016525L;

        /// <summary>
        /// Prevents a default instance of the <see cref="OraHashListRangeKeyword"/> class from being created.
        /// </summary>
        /// 
        protected OraHashListRangeKeyword()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraHashListRangeKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        internal OraHashListRangeKeyword(RangeListHash kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraHashListRangeKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="text">
        /// The origin text for the atom. Typically this will be whatever
        /// the atom was matched against during the lexical analysis of
        /// a text input stream.
        /// </param>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <param name="md">
        /// Atoms created using this constructor will set the origin text
        /// and atom metadata.
        /// </param>
        internal OraHashListRangeKeyword(string text, RangeListHash kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Convert an <see cref="RangeListHash"/> representation to an <see cref="OraHashListRangeKeyword"/> instance.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This operator performs the atom instance construction. It relies on the
        /// existance of an emitter. Emitter objects are expected to be
        /// language specific so the <see cref="OraHashListRangeKeyword"/> instance is
        /// created in the context of the current active language.
        /// </para>
        /// An <see cref="OraEmit"/> instance is required to be
        /// available via the <see cref="OraEmit.Instance"/> property.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <return>
        /// A new <see cref="OraHashListRangeKeyword"/> instance.
        /// </return> 
        public static implicit operator OraHashListRangeKeyword(RangeListHash kind)
        {
            // The enum type here is RangeListHash, while the class name orders the words
            // differently. The conversion depends on OraEmit.Instance, which throws when it is
            // null, and the node carries default(Comments).
            return OraEmit.Instance.HashListRangeKeyword(kind, default(Comments));
        }

        /// <summary>
        /// A constant value that is used to identify the AST.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Type identity comes from OraConstants.HashListRangeKeyword.
            get { return OraConstants.HashListRangeKeyword; }
        }

        /// <summary>
        /// Gets the index offset used for node visitation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Base implementation returns the first magic index preconfigured
        /// with the Ast<see cref="AssemblyGlobals"/> service.
        /// </para>
        /// </remarks>
        /// <value>
        /// The base implementation returns an integer value that is pre-configured
        /// by the AST <see cref="AssemblyGlobals"/> service.
        /// </value>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            // This returns the single per-type index.
            get { return nodeIndex; }
        }

        /// <summary>
        /// The MEF export under ISerializerDelegate registers this serializer.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraHashListRangeKeyword>
        {
            /// <summary>
            /// The protected parameterless constructor yields a node with no kind or metadata.
            /// </summary>
            protected override OraHashListRangeKeyword CreateObject(SerializerContext ctx)
            {
                return new OraHashListRangeKeyword();
            }

            /// <summary>
            /// This returns the class-level key.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }




    /// <summary>
    ///     <para>
    ///         <c>HierFunctionName</c> represents a one of a set of candidate
    ///         terminal keywords.
    ///     </para>
    ///     <para>
    ///         The candidate keywords are:
    ///             <code>NOCYCLE</code>,
    ///             <code>ORDER_SIBLINGS_BY</code>,
    ///             <code>SIBLINGS</code>,
    ///             <code>START_WITH</code>.
    ///     </para>
    /// </summary>
    /// 
    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Consistent Design")]
    public class OraHierFunctionName : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Static initializers run in order, so InitToken is read before GetNodeIndex.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// This is one index for the whole OraHierFunctionName type.
        /// </summary>
        static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        /// <summary>
        /// This is the serializer key for this class, distinct from the others in this file.
        /// </summary>
        private const long uniqueKey = 639276723781016653L;

        /// <summary>
        /// Prevents a default instance of the <see cref="OraHierFunctionName"/> class from being created.
        /// </summary>
        /// 
        protected OraHierFunctionName()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraHierFunctionName"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        internal OraHierFunctionName(HierFunctionName kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraHierFunctionName"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="text">
        /// The origin text for the atom. Typically this will be whatever
        /// the atom was matched against during the lexical analysis of
        /// a text input stream.
        /// </param>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <param name="md">
        /// Atoms created using this constructor will set the origin text
        /// and atom metadata.
        /// </param>
        internal OraHierFunctionName(string text, HierFunctionName kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Convert an <see cref="HierFunctionName"/> representation to an <see cref="OraHierFunctionName"/> instance.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This operator performs the atom instance construction. It relies on the
        /// existance of an emitter. Emitter objects are expected to be
        /// language specific so the <see cref="OraHierFunctionName"/> instance is
        /// created in the context of the current active language.
        /// </para>
        /// An <see cref="OraEmit"/> instance is required to be
        /// available via the <see cref="OraEmit.Instance"/> property.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <return>
        /// A new <see cref="OraHierFunctionName"/> instance.
        /// </return> 
        public static implicit operator OraHierFunctionName(HierFunctionName kind)
        {
            // This requires OraEmit.Instance and throws when it is null. Nodes are created with
            // default(Comments).
            return OraEmit.Instance.HierFunctionName(kind, default(Comments));
        }

        /// <summary>
        /// A constant value that is used to identify the AST.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // This class's identity comes from OraConstants.HierFunctionName.
            get { return OraConstants.HierFunctionName; }
        }

        /// <summary>
        /// Gets the index offset used for node visitation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Base implementation returns the first magic index preconfigured
        /// with the Ast<see cref="AssemblyGlobals"/> service.
        /// </para>
        /// </remarks>
        /// <value>
        /// The base implementation returns an integer value that is pre-configured
        /// by the AST <see cref="AssemblyGlobals"/> service.
        /// </value>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            // This returns the per-type index computed once.
            get { return nodeIndex; }
        }

        /// <summary>
        /// MEF discovers this delegate through the ISerializerDelegate export.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraHierFunctionName>
        {
            /// <summary>
            /// This creates an empty node via the protected parameterless constructor.
            /// </summary>
            protected override OraHierFunctionName CreateObject(SerializerContext ctx)
            {
                return new OraHierFunctionName();
            }

            /// <summary>
            /// This mirrors the class key.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }




    /// <summary>
    ///     <para>
    ///         <c>HierLeadLag</c> represents a one of a set of candidate
    ///         terminal keywords.
    ///     </para>
    ///     <para>
    ///         The candidate keywords are:
    ///             <code>LAG</code>,
    ///             <code>LEAD</code>.
    ///     </para>
    /// </summary>
    /// 
    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Consistent Design")]
    public class OraHierLeadLagKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// This is declared first so the InitToken read precedes the GetNodeIndex call.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// This is shared by all OraHierLeadLagKeyword instances and computed once.
        /// </summary>
        static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        /// <summary>
        /// This is a distinct, stable serializer key for this class.
        /// </summary>
        private const long uniqueKey = 639276723781016791L;

        /// <summary>
        /// Prevents a default instance of the <see cref="OraHierLeadLagKeyword"/> class from being created.
        /// </summary>
        /// 
        protected OraHierLeadLagKeyword()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraHierLeadLagKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        internal OraHierLeadLagKeyword(HierLeadLag kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraHierLeadLagKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="text">
        /// The origin text for the atom. Typically this will be whatever
        /// the atom was matched against during the lexical analysis of
        /// a text input stream.
        /// </param>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <param name="md">
        /// Atoms created using this constructor will set the origin text
        /// and atom metadata.
        /// </param>
        internal OraHierLeadLagKeyword(string text, HierLeadLag kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Convert an <see cref="HierLeadLag"/> representation to an <see cref="OraHierLeadLagKeyword"/> instance.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This operator performs the atom instance construction. It relies on the
        /// existance of an emitter. Emitter objects are expected to be
        /// language specific so the <see cref="OraHierLeadLagKeyword"/> instance is
        /// created in the context of the current active language.
        /// </para>
        /// An <see cref="OraEmit"/> instance is required to be
        /// available via the <see cref="OraEmit.Instance"/> property.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <return>
        /// A new <see cref="OraHierLeadLagKeyword"/> instance.
        /// </return> 
        public static implicit operator OraHierLeadLagKeyword(HierLeadLag kind)
        {
            // This needs a non-null OraEmit.Instance, otherwise it throws. The node carries
            // default(Comments).
            return OraEmit.Instance.HierLeadLagKeyword(kind, default(Comments));
        }

        /// <summary>
        /// A constant value that is used to identify the AST.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // The node type is identified by OraConstants.HierLeadLagKeyword.
            get { return OraConstants.HierLeadLagKeyword; }
        }

        /// <summary>
        /// Gets the index offset used for node visitation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Base implementation returns the first magic index preconfigured
        /// with the Ast<see cref="AssemblyGlobals"/> service.
        /// </para>
        /// </remarks>
        /// <value>
        /// The base implementation returns an integer value that is pre-configured
        /// by the AST <see cref="AssemblyGlobals"/> service.
        /// </value>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            // This returns the index fixed at type initialization.
            get { return nodeIndex; }
        }

        /// <summary>
        /// This serializer is registered with MEF under ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraHierLeadLagKeyword>
        {
            /// <summary>
            /// The protected parameterless constructor gives an empty instance.
            /// </summary>
            protected override OraHierLeadLagKeyword CreateObject(SerializerContext ctx)
            {
                return new OraHierLeadLagKeyword();
            }

            /// <summary>
            /// This returns the class-level key.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }




    /// <summary>
    ///     <para>
    ///         <c>HighOrLow</c> represents a one of a set of candidate
    ///         terminal keywords.
    ///     </para>
    ///     <para>
    ///         The candidate keywords are:
    ///             <code>HIGH</code>,
    ///             <code>LOW</code>.
    ///     </para>
    /// </summary>
    /// 
    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Consistent Design")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Consistent Design")]
    public class OraHighOrLowKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Textual order evaluates this InitToken read ahead of nodeIndex.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// This is one GetNodeIndex result for the OraHighOrLowKeyword type.
        /// </summary>
        static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        /// <summary>
        /// This serializer key differs from every other key in this file and must keep doing so.
        /// </summary>
        private const long uniqueKey = 639276723781016910L;

        /// <summary>
        /// Prevents a default instance of the <see cref="OraHighOrLowKeyword"/> class from being created.
        /// </summary>
        /// 
        protected OraHighOrLowKeyword()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraHighOrLowKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        internal OraHighOrLowKeyword(HighOrLow kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraHighOrLowKeyword"/> class.
        /// </summary>
        /// <remarks>
        /// Behavior is policed by the emitter <see cref="OraEmit"/>.
        /// </remarks>
        /// <param name="text">
        /// The origin text for the atom. Typically this will be whatever
        /// the atom was matched against during the lexical analysis of
        /// a text input stream.
        /// </param>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <param name="md">
        /// Atoms created using this constructor will set the origin text
        /// and atom metadata.
        /// </param>
        internal OraHighOrLowKeyword(string text, HighOrLow kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Convert an <see cref="HighOrLow"/> representation to an <see cref="OraHighOrLowKeyword"/> instance.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This operator performs the atom instance construction. It relies on the
        /// existance of an emitter. Emitter objects are expected to be
        /// language specific so the <see cref="OraHighOrLowKeyword"/> instance is
        /// created in the context of the current active language.
        /// </para>
        /// An <see cref="OraEmit"/> instance is required to be
        /// available via the <see cref="OraEmit.Instance"/> property.
        /// </remarks>
        /// <param name="kind">
        /// A generic enum that allows enumerating over all possible atoms
        /// as a single type. This is isolated to the language
        /// implementation. It is up to each language to map this
        /// this generic atom designation to specific grammar elements.
        /// </param>
        /// <return>
        /// A new <see cref="OraHighOrLowKeyword"/> instance.
        /// </return> 
        public static implicit operator OraHighOrLowKeyword(HighOrLow kind)
        {
            // This depends on OraEmit.Instance being set, and throws if it is null. Nodes carry
            // default(Comments).
            return OraEmit.Instance.HighOrLowKeyword(kind, default(Comments));
        }

        /// <summary>
        /// A constant value that is used to identify the AST.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Type identity comes from OraConstants.HighOrLowKeyword.
            get { return OraConstants.HighOrLowKeyword; }
        }

        /// <summary>
        /// Gets the index offset used for node visitation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Base implementation returns the first magic index preconfigured
        /// with the Ast<see cref="AssemblyGlobals"/> service.
        /// </para>
        /// </remarks>
        /// <value>
        /// The base implementation returns an integer value that is pre-configured
        /// by the AST <see cref="AssemblyGlobals"/> service.
        /// </value>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            // This returns the single per-type index.
            get { return nodeIndex; }
        }

        /// <summary>
        /// The ISerializerDelegate export lets MEF discover this serializer.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraHighOrLowKeyword>
        {
            /// <summary>
            /// This builds an empty node through the protected parameterless constructor.
            /// </summary>
            protected override OraHighOrLowKeyword CreateObject(SerializerContext ctx)
            {
                return new OraHighOrLowKeyword();
            }

            /// <summary>
            /// This returns the class key.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}

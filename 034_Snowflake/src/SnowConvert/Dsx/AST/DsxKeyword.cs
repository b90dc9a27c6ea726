using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dsx.AST {
    /// <summary>
    /// Text conversion for <see cref="Keyword"/> values.
    /// </summary>
    public static class KeywordExt {
        /// <summary>
        /// Gets the DSX text of a keyword.
        /// </summary>
        /// <param name="kw">Keyword to convert</param>
        /// <returns>The text of the keyword</returns>
        public static string ToText(this Keyword kw) {
            // Opening and closing keywords share one spelling, so the text alone cannot tell
            // Begin-style and End-style kinds apart; SEquals compares the kind instead. Example:
            // Header and HeaderEnd both give "HEADER".
            switch (kw) {
                case Keyword.Begin: return "BEGIN";
                case Keyword.End: return "END";
                case Keyword.Header: return "HEADER";
                case Keyword.HeaderEnd: return "HEADER";
                case Keyword.DsJob: return "DSJOB";
                case Keyword.DsJobEnd: return "DSJOB";
                case Keyword.DsSharedContainer: return "DSSHAREDCONTAINER";
                case Keyword.DsSharedContainerEnd: return "DSSHAREDCONTAINER";
                case Keyword.DsExecJob: return "DSEXECJOB";
                case Keyword.DsExecJobEnd: return "DSEXECJOB";
                case Keyword.DsRoutines: return "DSROUTINES";
                case Keyword.DsRoutinesEnd: return "DSROUTINES";
                case Keyword.DsTableDefs: return "DSTABLEDEFS";
                case Keyword.DsTableDefsEnd: return "DSTABLEDEFS";
                case Keyword.DsParameterSets: return "DSPARAMETERSETS";
                case Keyword.DsParameterSetsEnd: return "DSPARAMETERSETS";
                case Keyword.DsStageTypes: return "DSSTAGETYPES";
                case Keyword.DsStageTypesEnd: return "DSSTAGETYPES";
                case Keyword.DsScript: return "DSSCRIPT";
                case Keyword.DsScriptEnd: return "DSSCRIPT";
                case Keyword.DsBpSource: return "DSBPSOURCE";
                case Keyword.DsBpSourceEnd: return "DSBPSOURCE";
                case Keyword.DsBpBinary: return "DSBPBINARY";
                case Keyword.DsBpBinaryEnd: return "DSBPBINARY";
                case Keyword.DsRecord: return "DSRECORD";
                case Keyword.DsRecordEnd: return "DSRECORD";
                case Keyword.DsSubRecord: return "DSSUBRECORD";
                case Keyword.DsSubRecordEnd: return "DSSUBRECORD";
                case Keyword.Comment: return "COMMENT";
                case Keyword.Terminator: return "TERMINATOR";
                // Any Keyword value without a case here throws, so a new enum member must be given
                // its text at the same time.
                default: throw new NotImplementedException();
            }
        }
    }

    /// <summary>
    /// DSX Keyword token AST nodes
    /// </summary>
    /// <remarks>
    /// <para>
    /// Do not use directly. Instead use <see cref="DsxEmit.Keyword(Keyword, in Comments)"/>
    /// to instantiate keywords.
    /// </para>
    /// <para>
    /// For instance,
    /// <code>DsxEmit.Instance.Keyword(Keyword.Begin);</code>
    /// emits a "BEGIN" keyword.
    /// </para>
    /// </remarks>
    /// <category>Dsx AST Nodes</category>
    /// <category>Dsx AST.Atoms Nodes</category>
    /// <category>Dsx AST.IAtom Abstraction</category>
    /// <visibility>public</visibility>
    /// <warning>Do not use directly</warning>
    /// <warning>
    /// Use of the <see cref="DsxPrettyPrinter"/> is necessary to synthesize DSX text source code. This
    /// imput is mandatory for using "BEGIN", for instance.
    /// </warning>
    public class DsxKeyword : DsxAtom, IAtomWithKind<Keyword>
    {
        /// <summary>
        /// <see cref="Keyword"/>. Although int arithmetics creates considerable unsafety,
        /// storing it as int creates a lighter node for management, i.e. 16-bit versus 64-bit.
        /// </summary>
        private UInt16 kind;

        /// <summary>
        /// PRIVATE, DO NOT USE.
        /// Package's empty constructor. Cannot be invoked, see remarks.
        /// </summary>
        /// <remarks>
        /// The constructor exists because it is mandatory for this type to have it to be able
        /// to inherit from <see cref="DsxAtom"/>, and by extension, from <see cref="PlainAtom"/>.
        /// It is used by the serializer, which sets the <see cref="kind"/> field afterwards.
        /// </remarks>
        protected DsxKeyword() { }

        /// <summary>
        /// <para>
        /// PRIVATE, DO NOT USE.
        /// Internal constructor for <see cref="Keyword"/>.
        /// </para>
        /// <para>
        /// If <paramref name="kind"/> is associated with a string, it is stored in <see cref="atom"/>
        /// property. Otherwise, the string is <see langword="null"/>.
        /// </para>
        /// See also <see cref="DsxKeyword(string, Keyword, in AtomMetadata)"/>.
        /// </summary>
        /// <param name="kind">Kind of the <see cref="DsxKeyword"/> AST node</param>
        /// <param name="md">
        /// Node metadata. It's a <see langword="ref"/> so it can be marked with as <see cref="NodeState.Mutable"/>
        /// when needed, regardless its other value. If the node has been definitely fixed, and marked
        /// as <see cref="NodeState.Immutable"/> this property will be ignored.
        /// </param>
        internal DsxKeyword(Keyword kind, ref EmitMetadata md) : base((int)kind, ref md) { }
        
        /// <summary>
        /// <para>
        /// PRIVATE, DO NOT USE.
        /// Internal constructor for <see cref="Keyword"/>.
        /// </para>
        /// <para>
        /// If <paramref name="kind"/> is associated with a string, it is stored in <see cref="atom"/>
        /// property. Otherwise, the string is <see langword="null"/>.
        /// </para>
        /// <para>
        /// If <paramref name="text"/> is <see langword="null"/>, the AST cannot have a <see cref="NodeState.Mutable"/>
        /// state, so it must be set to <see cref="NodeState.Immutable"/> simultaneously.
        /// In such cases, <see cref="Artinsoft.Common.AST.IAtom.Kind"/> cannot be changed, thus making
        /// the text and the kind to underlie a <em>strong dependency</em>.
        /// See <see cref="SetKind(int, bool)"/>.
        /// </para>
        /// See also <see cref="DsxKeyword(Keyword, in EmitMetadata)"/> and
        /// <see cref="DsxKeyword(string, Keyword, in AtomMetadata)"/>.
        /// </summary>
        /// <param name="text">Writting of the <see cref="DsxKeyword"/> AST node</param>
        /// <param name="kind">Kind of the <see cref="DsxKeyword"/> AST node</param>
        /// <param name="md">
        /// Node metadata. It's a <see langword="ref"/> so it can be marked with as <see cref="NodeState.Mutable"/>
        /// when needed, regardless its other value. If the node has been definitely fixed, and marked
        /// as <see cref="NodeState.Immutable"/> this property will be ignored.
        /// </param>
        internal DsxKeyword(string text, Keyword kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }

        /// <summary>
        /// <para>
        /// PRIVATE, DO NOT USE.
        /// Internal constructor for <see cref="Keyword"/>.
        /// </para>
        /// <para>
        /// If <paramref name="kind"/> is associated with a string, it is stored in <see cref="atom"/>
        /// property. Otherwise, the string is <see langword="null"/>.
        /// </para>
        /// See also <see cref="DsxKeyword(Keyword, in EmitMetadata)"/> and
        /// <see cref="DsxKeyword(string, Keyword, in AtomMetadata)"/>.
        /// </summary>
        /// <param name="kind">Kind of the <see cref="DsxKeyword"/> AST node</param>
        /// <param name="md">
        /// Node metadata. It's a <see langword="ref"/> so it can be marked with as <see cref="NodeState.Mutable"/>
        /// when needed, regardless its other value. If the node has been definitely fixed, and marked
        /// as <see cref="NodeState.Immutable"/> this property will be ignored.
        /// </param>
        internal DsxKeyword(Keyword kind, ref AtomMetadata md) : base((int)kind, ref md) { }

        /// <summary>
        /// Evaluated once per closed type; dropping this field from a node type breaks the per-type
        /// indexing that NodeIndex relies on.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex(); // ALL nodes must have this line!!!
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        /// <summary>
        /// Creates a <see cref="DsxKeyword"/> using a static <see cref="DsxEmit"/> object.
        /// </summary>
        /// <param name="keyword">Keyword to emit</param>
        /// <returns>The emitted keyword</returns>
        public static explicit operator DsxKeyword(Keyword keyword) =>
            DsxEmit.Instance.Keyword(keyword);

        #region Implementation of the IAtom abstraction

        /// <summary>
        /// Ties this atom to the keyword node type constant, which sets it apart from punctuators
        /// and literals that share the same base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => DsxConstants.Keyword;

        /// <summary>
        /// Casts the 16-bit stored value back to the enum; a Keyword value above 65535 would have
        /// been truncated when stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Keyword Kind => (Keyword)kind;

        /// <summary>
        /// Widens the 16-bit field back to int for the base class; this never loses information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText) {
            // The cast keeps only the low 16 bits, so a kind outside 0 to 65535 turns into a
            // different value without any error. Example: 65536 is stored as 0.
            kind = (UInt16)value;
            // Text is built only when the caller asks for it; an unmapped kind throws from ToText
            // at this point, after the field has already been changed.
            return getText ? (((Keyword)kind).ToText()) : null;
        }
        #endregion

        /// <summary>
        /// Equality by kind
        /// </summary>
        /// <param name="other">Other DSX node</param>
        /// <returns>
        /// True if these two DSX nodes represent the same Keyword, false otherwise.
        /// </returns>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other) => other is DsxKeyword dk ? dk.kind == kind : false;

        #region Serializers
        /// <summary>
        /// <see cref="DsxKeyword"/> node serializer.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<DsxKeyword>, ISerializerDelegate {
            /// <summary>
            /// The serializer builds an empty keyword through the protected constructor and fills
            /// in its kind afterwards.
            /// </summary>
            protected override DsxKeyword CreateObject(SerializerContext ctx) =>
                new DsxKeyword();
            /// <summary>
            /// The key must stay fixed and distinct across node types, because stored trees are
            /// matched to this serializer by it.
            /// </summary>
            public override long Key => uniqueKey;
        }

        /// <summary>
        /// Unique type key in the system.
        /// </summary>
        const long uniqueKey = 639276723401741425L;
        #endregion Serializer
    }
}

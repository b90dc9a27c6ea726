/*
 * Defines thirteen SQL AST atom types: twelve keywords built on SqlKeyword and one assignment
 * operator built on SqlOperator, each wrapping a value from its own enum. All the types share one
 * shape. Each has an internal constructor taking source text with AtomMetadata, another taking
 * only the enum with EmitMetadata, and a parameterless constructor that is used here only by its
 * nested serializer. An implicit conversion from the enum hands construction to a matching factory
 * method on the shared SqlEmit.Instance. AstType and NodeIndex give the base classes a per-type
 * constant and a per-type index, and each nested Serializer is exported to MEF with the class's
 * long key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;



namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Wraps an AsIsKeywords value as a keyword atom. The enum becomes Keyword through an explicit
    /// enum-to-enum cast, which keeps the underlying number, so each AsIsKeywords member is stored
    /// as whichever Keyword member has the same numeric value. The protected parameterless
    /// constructor lets derived classes, as well as the nested serializer, build blank instances.
    /// </summary>
    public class SqlAsIsKeyword : SqlKeyword, IUnfixedAtom
    {

        /// <summary>
        /// Returned by the nested Serializer's Key property. The long constants in this file all
        /// differ from one another, so a new atom type added beside them needs a value not used
        /// here.
        /// </summary>
        private const long uniqueKey = 639276723486642419L;
        protected SqlAsIsKeyword() : base() { }
        /// <summary>
        /// Builds the atom from source text. The text keeps the spelling as written, while the kind
        /// fixes its meaning, and the metadata is passed by reference straight to the SqlKeyword
        /// base.
        /// </summary>
        internal SqlAsIsKeyword(string text, AsIsKeywords kind, ref AtomMetadata md) : base (text, (Keyword)kind, ref md)
        {}
        /// <summary>
        /// Builds the atom without any source text; the base receives only the cast kind and the
        /// EmitMetadata.
        /// </summary>
        internal SqlAsIsKeyword(AsIsKeywords kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
        {}
        /// <summary>
        /// Lets an AsIsKeywords value be assigned wherever a SqlAsIsKeyword is expected. The
        /// instance comes from SqlEmit.Instance, so whatever that factory does when building atoms
        /// also happens on every implicit conversion.
        /// </summary>
        public static implicit operator SqlAsIsKeyword(AsIsKeywords kind)
        {
            return SqlEmit.Instance.AsIsKeyword(kind);
        }
        
        /// <summary>
        /// A fixed identifier from SqlConstants that is the same for every instance of this type;
        /// the attribute only keeps this trivial getter out of coverage reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.AsIsKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// A static initializer runs once per class, so Atom.GetNodeIndex is called a single time
        /// for SqlAsIsKeyword and every instance reports that same index.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// MEF exports this nested class under the ISerializerDelegate contract, so a container
        /// importing that contract can find it without a direct reference to this type.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlAsIsKeyword>
        {
            /// <summary>
            /// Returns a blank atom through the parameterless constructor. No text, kind or
            /// metadata is set here, and the context argument is not read.
            /// </summary>
            protected override SqlAsIsKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlAsIsKeyword();
            }

            /// <summary>
            /// Exposes the class constant, so this serializer is told apart from the other
            /// serializers in this file by that value alone.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// The only operator in this file. It derives from SqlOperator and casts AssignOperators to
    /// Operator instead of Keyword, again keeping the numeric value. Its parameterless constructor
    /// is private, yet the nested Serializer can still call it because a nested type can reach its
    /// enclosing type's private members.
    /// </summary>
    public class SqlAssignOperator : SqlOperator, IUnfixedAtom
    {

        private const long uniqueKey = 639276723486642542L;
        private SqlAssignOperator() : base() { }
        /// <summary>
        /// The constructor without text is declared first here; apart from that, the pair works
        /// like the keyword pairs, with SqlOperator receiving the metadata by reference.
        /// </summary>
        internal SqlAssignOperator(AssignOperators kind, ref EmitMetadata md) : base ((Operator)kind, ref md)
        {}
        internal SqlAssignOperator(string text, AssignOperators kind, ref AtomMetadata md) : base (text, (Operator)kind, ref md)
        {}
        /// <summary>
        /// Converts through SqlEmit.Instance.AssignOperator, the operator counterpart of the
        /// keyword factory methods that the other conversions call.
        /// </summary>
        public static implicit operator SqlAssignOperator(AssignOperators kind)
        {
            return SqlEmit.Instance.AssignOperator(kind);
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.AssignOperator; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Fetched once for SqlAssignOperator alone, separately from the index each keyword class
        /// obtains, even though all of them call the same Atom method.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlAssignOperator>
        {
            protected override SqlAssignOperator CreateObject(SerializerContext ctx)
            {
                // The private constructor is reachable here only because this serializer is nested
                // inside SqlAssignOperator.
                return new SqlAssignOperator();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword atom for BeginStartKeywords with the same layout as SqlAsIsKeyword, including a
    /// protected parameterless constructor; its metadata parameters are named metadata instead of
    /// md.
    /// </summary>
    public class SqlBeginStartKeyword : SqlKeyword, IUnfixedAtom
    {

        private const long uniqueKey = 639276723486642657L;
        protected SqlBeginStartKeyword() : base() { }
        internal SqlBeginStartKeyword(BeginStartKeywords kind, ref EmitMetadata metadata) : base ((Keyword)kind, ref metadata)
        {}
        internal SqlBeginStartKeyword(string text, BeginStartKeywords kind, ref AtomMetadata metadata) : base (text, (Keyword)kind, ref metadata)
        {}
        public static implicit operator SqlBeginStartKeyword(BeginStartKeywords kind)
        {
            // Each conversion asks SqlEmit.Instance.BeginStartKeyword for the instance instead of
            // calling a constructor here.
            return SqlEmit.Instance.BeginStartKeyword(kind);
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.BeginStartKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Per-class index set once during type initialization, as for the classes above.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlBeginStartKeyword>
        {
            protected override SqlBeginStartKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlBeginStartKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword atom for BernoulliSystemKeyword. Its parameterless constructor is private, so,
    /// unlike the protected ones, it cannot be reached from derived classes; only this class and
    /// its nested serializer can make blank instances.
    /// </summary>
    public class SqlBernoulliSystemKeyword : SqlKeyword, IUnfixedAtom
    {

        private const long uniqueKey = 639276723486642771L;
        private SqlBernoulliSystemKeyword() : base() { }
        internal SqlBernoulliSystemKeyword(BernoulliSystemKeyword kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
        {}
        internal SqlBernoulliSystemKeyword(string text, BernoulliSystemKeyword kind, ref AtomMetadata md) : base (text, (Keyword)kind, ref md)
        {}
        public static implicit operator SqlBernoulliSystemKeyword(BernoulliSystemKeyword kind)
        {
            // The factory method on SqlEmit.Instance is named after the enum type and receives the
            // value unchanged.
            return SqlEmit.Instance.BernoulliSystemKeyword(kind);
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.BernoulliSystemKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlBernoulliSystemKeyword>
        {
            protected override SqlBernoulliSystemKeyword CreateObject(SerializerContext ctx)
            {
                // Calls the private parameterless constructor, which is allowed from this nested
                // class.
                return new SqlBernoulliSystemKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword atom for CascadeRestrictKeyword with a protected parameterless constructor. The kind
    /// is widened to Keyword by its numeric value, as in the other keyword classes.
    /// </summary>
    public class SqlCascadeRestrictKeyword : SqlKeyword, IUnfixedAtom
    {

        private const long uniqueKey = 639276723486642892L;
        protected SqlCascadeRestrictKeyword() : base() { }
        internal SqlCascadeRestrictKeyword(CascadeRestrictKeyword kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
        {}
        internal SqlCascadeRestrictKeyword(string text, CascadeRestrictKeyword kind, ref AtomMetadata md) : base (text, (Keyword)kind, ref md)
        {}
        public static implicit operator SqlCascadeRestrictKeyword(CascadeRestrictKeyword kind)
        {
            // Implicit conversion from the enum, delegated to
            // SqlEmit.Instance.CascadeRestrictKeyword.
            return SqlEmit.Instance.CascadeRestrictKeyword(kind);
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.CascadeRestrictKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Set once per class; instances share it through the NodeIndex override.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlCascadeRestrictKeyword>
        {
            protected override SqlCascadeRestrictKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlCascadeRestrictKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword atom for CharCharacterKeyword, following the same pattern, with a protected
    /// parameterless constructor.
    /// </summary>
    public class SqlCharCharacterKeyword : SqlKeyword, IUnfixedAtom
    {

        private const long uniqueKey = 639276723486643011L;
        protected SqlCharCharacterKeyword() : base() { }
        internal SqlCharCharacterKeyword(CharCharacterKeyword kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
        {}
        internal SqlCharCharacterKeyword(string text, CharCharacterKeyword kind, ref AtomMetadata md) : base (text, (Keyword)kind, ref md)
        {}
        public static implicit operator SqlCharCharacterKeyword(CharCharacterKeyword kind)
        {
            // Conversions go through SqlEmit.Instance.CharCharacterKeyword, the same as the other
            // enum-to-atom conversions in this file.
            return SqlEmit.Instance.CharCharacterKeyword(kind);
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.CharCharacterKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlCharCharacterKeyword>
        {
            /// <summary>
            /// Blank instance for the serializer, with no kind or text set.
            /// </summary>
            protected override SqlCharCharacterKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlCharCharacterKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword atom for ColumnKeywords, with a protected parameterless constructor and the
    /// emit-side constructor declared before the text one.
    /// </summary>
    public class SqlColumnKeyword : SqlKeyword, IUnfixedAtom
    {

        private const long uniqueKey = 639276723486643128L;
        protected SqlColumnKeyword() : base() { }
        internal SqlColumnKeyword(ColumnKeywords kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
        {}
        internal SqlColumnKeyword(string text, ColumnKeywords kind, ref AtomMetadata md) : base (text, (Keyword)kind, ref md)
        {}
        public static implicit operator SqlColumnKeyword(ColumnKeywords kind)
        {
            // Conversions are delegated to SqlEmit.Instance.ColumnKeyword.
            return SqlEmit.Instance.ColumnKeyword(kind);
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ColumnKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlColumnKeyword>
        {
            protected override SqlColumnKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlColumnKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword atom for ComputationalOperationKeyword; its private parameterless constructor limits
    /// blank instances to this class and its serializer.
    /// </summary>
    public class SqlComputationalOperationKeyword : SqlKeyword, IUnfixedAtom
    {

        private const long uniqueKey = 639276723486643246L;
        private SqlComputationalOperationKeyword() : base() { }
        internal SqlComputationalOperationKeyword(ComputationalOperationKeyword kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
        {}
        internal SqlComputationalOperationKeyword(string text, ComputationalOperationKeyword kind, ref AtomMetadata md) : base (text, (Keyword)kind, ref md)
        {}
        public static implicit operator SqlComputationalOperationKeyword(ComputationalOperationKeyword kind)
        {
            // Conversions are delegated to SqlEmit.Instance.ComputationalOperationKeyword.
            return SqlEmit.Instance.ComputationalOperationKeyword(kind);
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ComputationalOperationKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlComputationalOperationKeyword>
        {
            protected override SqlComputationalOperationKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlComputationalOperationKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword atom for ConditionalUnconditionalKeyword with a protected parameterless constructor,
    /// so subclasses may build blank instances too.
    /// </summary>
    public class SqlConditionalUnconditionalKeyword : SqlKeyword, IUnfixedAtom
    {

        private const long uniqueKey = 639276723486643420L;
        protected SqlConditionalUnconditionalKeyword() : base() { }
        internal SqlConditionalUnconditionalKeyword(ConditionalUnconditionalKeyword kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
        {}
        internal SqlConditionalUnconditionalKeyword(string text, ConditionalUnconditionalKeyword kind, ref AtomMetadata md) : base (text, (Keyword)kind, ref md)
        {}
        public static implicit operator SqlConditionalUnconditionalKeyword(ConditionalUnconditionalKeyword kind)
        {
            // Conversions are delegated to SqlEmit.Instance.ConditionalUnconditionalKeyword.
            return SqlEmit.Instance.ConditionalUnconditionalKeyword(kind);
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ConditionalUnconditionalKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlConditionalUnconditionalKeyword>
        {
            protected override SqlConditionalUnconditionalKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlConditionalUnconditionalKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword atom for the ConditionHandler enum, whose name lacks the Keyword suffix; the text
    /// constructor is declared before the emit one, as in SqlAsIsKeyword.
    /// </summary>
    public class SqlConditionHandlerKeyword : SqlKeyword, IUnfixedAtom
    {

        private const long uniqueKey = 639276723486643533L;
        protected SqlConditionHandlerKeyword() : base() { }
        internal SqlConditionHandlerKeyword(string text, ConditionHandler kind, ref AtomMetadata md) : base (text, (Keyword)kind, ref md)
        {}
        internal SqlConditionHandlerKeyword(ConditionHandler kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
        {}
        public static implicit operator SqlConditionHandlerKeyword(ConditionHandler kind)
        {
            // The factory method name adds Keyword to the enum name, matching this class's name
            // and not the enum's.
            return SqlEmit.Instance.ConditionHandlerKeyword(kind);
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ConditionHandlerKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Index taken once for this class, the same way as in the other classes.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlConditionHandlerKeyword>
        {
            protected override SqlConditionHandlerKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlConditionHandlerKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword atom for ConditionHandlerValue, laid out like SqlConditionHandlerKeyword with a
    /// protected parameterless constructor.
    /// </summary>
    public class SqlConditionHandlerValueKeyword : SqlKeyword, IUnfixedAtom
    {

        private const long uniqueKey = 639276723486643653L;
        protected SqlConditionHandlerValueKeyword() : base() { }
        internal SqlConditionHandlerValueKeyword(string text, ConditionHandlerValue kind, ref AtomMetadata md) : base (text, (Keyword)kind, ref md)
        {}
        internal SqlConditionHandlerValueKeyword(ConditionHandlerValue kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
        {}
        public static implicit operator SqlConditionHandlerValueKeyword(ConditionHandlerValue kind)
        {
            // Conversions are delegated to SqlEmit.Instance.ConditionHandlerValueKeyword.
            return SqlEmit.Instance.ConditionHandlerValueKeyword(kind);
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ConditionHandlerValueKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlConditionHandlerValueKeyword>
        {
            protected override SqlConditionHandlerValueKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlConditionHandlerValueKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword atom for ContinueRestartKeyword; its parameterless constructor is private, as in
    /// SqlBernoulliSystemKeyword.
    /// </summary>
    public class SqlContinueRestartKeyword : SqlKeyword, IUnfixedAtom
    {

        private const long uniqueKey = 639276723486643776L;
        private SqlContinueRestartKeyword() : base() { }
        internal SqlContinueRestartKeyword(ContinueRestartKeyword kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
        {}
        internal SqlContinueRestartKeyword(string text, ContinueRestartKeyword kind, ref AtomMetadata md) : base (text, (Keyword)kind, ref md)
        {}
        public static implicit operator SqlContinueRestartKeyword(ContinueRestartKeyword kind)
        {
            // Conversions are delegated to SqlEmit.Instance.ContinueRestartKeyword.
            return SqlEmit.Instance.ContinueRestartKeyword(kind);
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ContinueRestartKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlContinueRestartKeyword>
        {
            protected override SqlContinueRestartKeyword CreateObject(SerializerContext ctx)
            {
                // Uses the private constructor, which is reachable from this nested serializer.
                return new SqlContinueRestartKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
    /// <summary>
    /// Keyword atom for the CrossOuter enum, with a private parameterless constructor. The enum
    /// value is widened to Keyword by its number in both constructors.
    /// </summary>
    public class SqlCrossOuterKeyword : SqlKeyword, IUnfixedAtom
    {

        private const long uniqueKey = 639276723486643895L;
        private SqlCrossOuterKeyword() : base() { }
        internal SqlCrossOuterKeyword(CrossOuter kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
        {}
        internal SqlCrossOuterKeyword(string text, CrossOuter kind, ref AtomMetadata md) : base (text, (Keyword)kind, ref md)
        {}
        public static implicit operator SqlCrossOuterKeyword(CrossOuter kind)
        {
            // Conversions are delegated to SqlEmit.Instance.CrossOuterKeyword, which adds Keyword
            // to the enum name.
            return SqlEmit.Instance.CrossOuterKeyword(kind);
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.CrossOuterKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Set once when SqlCrossOuterKeyword is first initialized.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlCrossOuterKeyword>
        {
            /// <summary>
            /// Returns a blank atom; no kind or metadata is assigned here.
            /// </summary>
            protected override SqlCrossOuterKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlCrossOuterKeyword();
            }

            /// <summary>
            /// Reports this class's key constant, distinct from the twelve other keys in this file.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}

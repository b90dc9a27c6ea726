namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    /// <summary>
    /// AST node representation for token 'NLiteral'
    /// </summary>
    public class SqlNLiteral : SqlAtom, ISqlSynAtom, IUnfixedAtom, IAtomWithKind<LiteralKind>
    {
        /// <summary>
        /// Stored as ushort, so SetKind truncates kind values above 65535.
        /// </summary>
        private ushort kind;

        /// <summary>
        /// Serializer key for this atom type. It must stay stable for previously written data to
        /// load.
        /// </summary>
        private const long uniqueKey = 639276723486653244L;

        protected SqlNLiteral()
        {
        }

        /// <summary>
        /// The kind is passed to the base as an int, and the base returns it through SetKind to
        /// fill the field.
        /// </summary>
        internal SqlNLiteral(string value, LiteralKind kind, ref AtomMetadata md)
            : base(value, (int)kind, ref md)
        {
        }

        internal SqlNLiteral(LiteralValue value, ref EmitMetadata md)
        : base(value.Text, (int)value.Kind, ref md)
        {
        }

        /// <summary>
        /// Implicit conversion from any of the valid values for LiteralValue.
        /// </summary>
        /// <param name="value">A LiteralValue instance.</param>
        public static implicit operator SqlNLiteral(LiteralValue value)
        {
            // Lets a LiteralValue be used directly wherever an SqlNLiteral is expected.
            return SqlEmit.Instance.NLiteral(value);
        }

        protected override Flag Flags => Flag.AllowConversion;

        /// <summary>
        /// Gets the type id for this kind of AST.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.NLiteral;

        /// <summary>
        /// Gets the node registered id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// Gets the kind of the literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Design", "CA1720", Justification = "Kind is a de-facto name thoughtout the SDK.")]
        public LiteralKind Kind
        {
            get { return (LiteralKind)this.kind; }
        }

        /// <summary>
        /// Gets the kind as an integer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return this.kind; }
        }

        /// <summary>
        /// Set the value for kind.
        /// </summary>
        /// <param name="value">The new value.</param>
        // ReSharper disable once UnusedParameter.Local
        // ReSharper disable once FlagArgument
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "getText", Justification = "This method may sometimes need to return something.")]
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            this.kind = (ushort)value;
            return null;
        }

        /// <summary>
        /// Defines structural equality.
        /// </summary>
        /// <param name="other">Other object to compare to.</param>
        /// <returns>True if both ASTs have the same term symbol; else false.</returns>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            SqlNLiteral otherAsSqlNLiteral = other as SqlNLiteral;
            return otherAsSqlNLiteral != null && otherAsSqlNLiteral.kind == this.kind && otherAsSqlNLiteral.Text == this.Text;
        }

        /// <summary>
        /// Resolved once per type when the class is initialized, and returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();

        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlNLiteral>
        {
            /// <summary>
            /// Returns a bare instance. The base atom serializer is expected to fill in the text
            /// and kind afterwards.
            /// </summary>
            protected override SqlNLiteral CreateObject(SerializerContext ctx)
            {
                return new SqlNLiteral();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}

/*
 * Represents a PostgreSQL bit string literal as a syntax atom whose text is stored by the base
 * class, with a LiteralKind kept as a 16-bit number. Nodes come from PgEmit, either directly or
 * through an implicit conversion from LiteralValue. Two literals are equal when both the kind and
 * the text match. The nested Serializer creates a blank instance and supplies this type's key.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

/*****************************  BEGIN MANUAL USINGS   *****************************/

/*****************************   END MANUAL USINGS    *****************************/

namespace Miberia.Pg.Sql.Ast {
    /*************************   BEGIN MANUAL EXTENSIONS   *************************/


    /// <summary>
    /// PostgreSQL bit string literal.
    /// </summary>
    public class PgBitStringLiteral : SqlAtom, ISqlSynAtom, IUnfixedAtom, IAtomWithKind<LiteralKind> {
        private static readonly Nil InitToken;
        /// <summary>
        /// Set once in the static constructor from GetNodeIndex and returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex;
        /// <summary>
        /// SetKind casts to ushort, so only the low 16 bits of an int kind are kept; for example,
        /// 65537 becomes 1.
        /// </summary>
        private ushort kind;
        private const long uniqueKey = 639276723732269555L;

        protected PgBitStringLiteral() { }
        internal PgBitStringLiteral(string value, LiteralKind kind, ref AtomMetadata md) : base(value, (int)kind, ref md) { }
        internal PgBitStringLiteral(LiteralValue value, ref EmitMetadata md) : base(value.Text, (int)value.Kind, ref md) { }
        /// <summary>
        /// Builds the literal through PgEmit with default Comments, so the converted node carries
        /// no comments.
        /// </summary>
        public static implicit operator PgBitStringLiteral(LiteralValue value) => PgEmit.Instance.BitStringLiteral(value, default(Comments));

        protected override Flag Flags => Flag.Unfixed;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int AstType { get { return PgConstants.BitStringLiteral; } }

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int NodeIndex { get { return nodeIndex; } }

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public LiteralKind Kind { get { return (LiteralKind)kind; } }

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int IntKind { get { return kind; } }

/// <summary>
/// Stores the kind and always returns null, whatever getText is.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override string SetKind(int value, bool getText) {
            kind = (ushort)value;
            return null;
        }

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public override bool SEquals(IAst other) {
            // Compares the stored kind and Text. Kinds that differ only above 16 bits were already
            // made equal by SetKind.
            return other is PgBitStringLiteral literal && literal.kind == kind && literal.Text == Text;
        }

        static PgBitStringLiteral() {
            InitToken = PgLanguageServices.InitToken;
            nodeIndex = GetNodeIndex();
        }

        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))] protected class Serializer : Atom.Serializer<PgBitStringLiteral> {
            /// <summary>
            /// Returns an instance with no text and no kind set.
            /// </summary>
            protected override PgBitStringLiteral CreateObject(SerializerContext ctx) {
                return new PgBitStringLiteral();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }

    /**************************   END MANUAL EXTENSIONS    *************************/
}

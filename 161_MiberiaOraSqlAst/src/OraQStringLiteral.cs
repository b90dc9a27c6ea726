/*
 * Defines the Oracle q-string literal atom, which holds the literal's text and a numeric literal
 * kind. Instances come from the `OraEmit` factory through an implicit conversion from
 * `LiteralValue`. Equality depends only on the stored kind and text. A serializer delegate
 * rebuilds the node from an empty instance.
 */
#pragma warning disable
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment;

namespace Miberia.Ora.Sql.Ast
{
    public class OraQStringLiteral : SqlAtom, ISqlSynAtom, IAtomWithKind<LiteralKind>
    {
        private static readonly Nil InitToken;

        private const long uniqueKey = 639276723781028303L;

        /// <summary>
        /// Reading `OraLanguageServices.InitToken` touches that type, so its static initialization
        /// runs no later than this class's, before `nodeIndex` is computed.
        /// </summary>
        static OraQStringLiteral()
        {
            InitToken = OraLanguageServices.InitToken;
            nodeIndex = GetNodeIndex();
        }

        protected OraQStringLiteral()
        {
        }

        internal OraQStringLiteral(string value, LiteralKind kind, ref AtomMetadata md)
            : base(value, (int)kind, ref md)
        {
        }

        internal OraQStringLiteral(LiteralValue value, ref EmitMetadata md)
            : base(value.Text, (int)value.Kind, ref md)
        {
        }

        /// <summary>
        /// Lets a `LiteralValue` be used wherever this node is expected; construction goes through
        /// the shared emitter rather than a constructor.
        /// </summary>
        public static implicit operator OraQStringLiteral(LiteralValue value)
        {
            return OraEmit.Instance.QStringLiteral(value);
        }

        protected override Flag Flags
        {
            get => Flag.AssessFixed;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.QStringLiteral; }
        }

        static readonly int nodeIndex;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        [ExcludeFromCodeCoverage]
        public LiteralKind Kind
        {
            get { return (LiteralKind)kind; }
        }

        /// <summary>
        /// The kind is stored as a `ushort`, so `Kind` and `IntKind` return whatever `SetKind` last
        /// stored.
        /// </summary>
        ushort kind;

        [ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return kind; }
        }

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            return null;
        }

        // Equals

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var def = other as OraQStringLiteral;
            return def != null
                        && def.kind == kind
                        && def.Text == Text;
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<OraQStringLiteral>, ISerializerDelegate, IWellKnownDelegate
        {
            /// <summary>
            /// Uses the parameterless constructor, which leaves the text and kind unset.
            /// </summary>
            protected override OraQStringLiteral CreateObject(SerializerContext ctx)
            {
                return new OraQStringLiteral();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }
}

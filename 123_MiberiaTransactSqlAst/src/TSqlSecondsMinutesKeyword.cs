/*
 * Represents a TSqlSecondsMinutesEnum value as a TSqlKeyword node marked IUnfixedAtom. Each
 * constructor casts the enum to Keyword, so the base keeps its underlying number. Nodes are made
 * directly, through the implicit operator backed by TSqlEmit.Instance, or by the MEF-exported
 * Serializer from an empty instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// class TSqlSecondsMinutesKeyword
    /// </summary>
    public class TSqlSecondsMinutesKeyword : TSqlKeyword
    , IUnfixedAtom
    
    {
        #region Constructors and Initializers

        protected TSqlSecondsMinutesKeyword() { }

        internal TSqlSecondsMinutesKeyword(string text, TSqlSecondsMinutesEnum kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
        { }

        internal TSqlSecondsMinutesKeyword(TSqlSecondsMinutesEnum kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
        { }

        /// <summary>
        /// The conversion result is whatever TSqlEmit.Instance.SecondsMinutesKeyword returns for
        /// the value, with no extra checks here.
        /// </summary>
        public static implicit operator TSqlSecondsMinutesKeyword(TSqlSecondsMinutesEnum kind)
        {
            return TSqlEmit.Instance.SecondsMinutesKeyword(kind);
        }

        #endregion

        #region Ast definitions


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.SecondsMinutesKeyword;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return nodeIndex;
            }
        }

        /// <summary>
        /// Computed by Atom.GetNodeIndex when the class is initialized, then shared through
        /// NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlSecondsMinutesKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            /// <summary>
            /// Ignores the context and returns a new empty node.
            /// </summary>
            protected override TSqlSecondsMinutesKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlSecondsMinutesKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        #endregion

        #region Unique Id


        /// <summary>
        /// Returned by Serializer.Key; unique among the serializers in these files.
        /// </summary>
        private const long uniqueKey = 639276723842741246L;

        #endregion
    }
}

/*
 * Turns a TSqlRetentionPeriodEnum value into a TSqlKeyword atom that also implements IUnfixedAtom.
 * Both internal constructors cast the kind to Keyword and hand it to the base, together with
 * either text and AtomMetadata or just EmitMetadata. Conversions from the enum go through
 * TSqlEmit.Instance. Serialization uses a nested MEF-exported Serializer keyed by uniqueKey.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// class TSqlRetentionPeriodKeyword
    /// </summary>
    public class TSqlRetentionPeriodKeyword : TSqlKeyword
    , IUnfixedAtom
    
    {
        #region Constructors and Initializers

        /// <summary>
        /// Parameterless so that Serializer.CreateObject can build an empty node. Being protected,
        /// it can be called only from this class and derived classes.
        /// </summary>
        protected TSqlRetentionPeriodKeyword() { }

        internal TSqlRetentionPeriodKeyword(string text, TSqlRetentionPeriodEnum kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
        { }

        internal TSqlRetentionPeriodKeyword(TSqlRetentionPeriodEnum kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
        { }

        public static implicit operator TSqlRetentionPeriodKeyword(TSqlRetentionPeriodEnum kind)
        {
            return TSqlEmit.Instance.RetentionPeriodKeyword(kind);
        }

        #endregion

        #region Ast definitions


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.RetentionPeriodKeyword;
            }
        }

        /// <summary>
        /// Same index for all instances, read from the static nodeIndex.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return nodeIndex;
            }
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlRetentionPeriodKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override TSqlRetentionPeriodKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlRetentionPeriodKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        #endregion

        #region Unique Id


        /// <summary>
        /// Distinct from every other serializer key in these files; Serializer.Key exposes it.
        /// </summary>
        private const long uniqueKey = 639276723842741091L;

        #endregion
    }
}

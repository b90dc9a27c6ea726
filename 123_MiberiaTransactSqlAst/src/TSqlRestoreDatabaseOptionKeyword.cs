/*
 * Models a TSqlRestoreDatabaseOption value as a TSqlKeyword node with the IUnfixedAtom marker.
 * Both internal constructors cast the enum value to Keyword, so the base stores the enum's
 * underlying number. An implicit operator routes conversions to TSqlEmit.Instance. A nested
 * Serializer exported for MEF restores nodes starting from the protected empty constructor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// class TSqlRestoreDatabaseOptionKeyword
    /// </summary>
    public class TSqlRestoreDatabaseOptionKeyword : TSqlKeyword
    , IUnfixedAtom
    
    {
        #region Constructors and Initializers

        protected TSqlRestoreDatabaseOptionKeyword() { }

        /// <summary>
        /// Keeps the given text with the kind; the overload below is the one without text.
        /// </summary>
        internal TSqlRestoreDatabaseOptionKeyword(string text, TSqlRestoreDatabaseOption kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
        { }

        internal TSqlRestoreDatabaseOptionKeyword(TSqlRestoreDatabaseOption kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
        { }

        public static implicit operator TSqlRestoreDatabaseOptionKeyword(TSqlRestoreDatabaseOption kind)
        {
            return TSqlEmit.Instance.RestoreDatabaseOptionKeyword(kind);
        }

        #endregion

        #region Ast definitions


        /// <summary>
        /// Fixed per class, not per kind: every node here reports
        /// TSqlConstants.RestoreDatabaseOptionKeyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.RestoreDatabaseOptionKeyword;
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
        /// Assigned once by Atom.GetNodeIndex during static initialization.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlRestoreDatabaseOptionKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override TSqlRestoreDatabaseOptionKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlRestoreDatabaseOptionKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        #endregion

        #region Unique Id


        /// <summary>
        /// Serializer.Key returns this value; no other serializer in these files uses the same one.
        /// </summary>
        private const long uniqueKey = 639276723842740928L;

        #endregion
    }
}

/*
 * A keyword atom for the TIME or DELAY keyword of the T-SQL time_or_delay rule. The kind enum is
 * cast to the shared Keyword type when an instance is created, and an implicit conversion lets a
 * kind be used wherever the atom is expected.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Serialization = Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
    /*transact-sql.g4 grammar rule:
      correspondent section: 23.9 DML/Datatypes/TimeOrDelay
      time_or_delay
          : TIME STRING | DELAY STRING 
          ;
    */

    public class TSqlTimeOrDelay : TSqlKeyword, IUnfixedAtom
    {
        #region Init

        protected TSqlTimeOrDelay() : base() { }

        /// <summary>
        /// Keeps the given text together with the kind; the constructor below takes only the kind
        /// and emit metadata.
        /// </summary>
        internal TSqlTimeOrDelay(string text, TSqlTimeOrDelayKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        internal TSqlTimeOrDelay(TSqlTimeOrDelayKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Goes through TSqlEmit instead of calling a constructor, so atoms made by conversion
        /// match those built elsewhere.
        /// </summary>
        public static implicit operator TSqlTimeOrDelay(TSqlTimeOrDelayKeyword kind)
        {
            return TSqlEmit.Instance.TimeOrDelay(kind);
        }

        #endregion Init

        #region NodeArea

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.TimeOrDelay; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Assigned once, when the type is initialized, and shared by all instances of this atom
        /// type.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        #endregion NodeArea

        #region Serializer

        [System.ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TSqlTimeOrDelay>
        {
            /// <summary>
            /// Returns a bare instance from the parameterless constructor; no text or kind is set
            /// in this method.
            /// </summary>
            protected override TSqlTimeOrDelay CreateObject(Serialization.SerializerContext ctx)
            {
                return new TSqlTimeOrDelay();
            }

            public override long Key => uniqueKey;
        }

        private const long uniqueKey = 639276723842743991L;

        #endregion Serializer
    }


}

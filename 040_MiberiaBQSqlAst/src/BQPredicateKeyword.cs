/*
 * Represents a BigQuery predicate keyword as a BQKeyword atom, storing a BQPredicates value under
 * the shared Keyword numbering. Objects come from BQEmit.Instance through the implicit conversion,
 * from the two internal constructors, or from the serializer, which starts from an empty object.
 * This class adds only its AST type, its node index and its serializer key; kind storage, text and
 * equality are left to BQKeyword.
 */
#pragma warning disable CS1591,CS1572,CS1573

using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.BQ.Sql.Ast
{
    /// <summary>
    /// PredicateKeyword Atom
    /// </summary>
    public class BQPredicateKeyword : BQKeyword
    {
        private const long uniqueKey = 639276723730238446L;
        #region Constructors
        /// <summary>
        /// Private rather than protected, so no subclass can chain to it; the nested Serializer can
        /// still call it because nested types see private members.
        /// </summary>
        private BQPredicateKeyword()
        {
        }

        /// <summary>
        /// The cast keeps the number, so each BQPredicates value is read as the Keyword with that
        /// same number.
        /// </summary>
        internal BQPredicateKeyword(BQPredicates kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal BQPredicateKeyword(string text, BQPredicates kind, ref AtomMetadata md)
           : base(text, (Keyword)kind, ref md)
        {
        }
        /// <summary>
        /// Convert a predefined value to a BQPredicateKeyword.
        /// </summary>
        /// <param name="keyword">The keyword.</param>
        /// <returns>The instance constructed.</returns>
        public static implicit operator BQPredicateKeyword(BQPredicates kind)
        {
            // Being implicit, a BQPredicates value can be passed wherever a BQPredicateKeyword is
            // expected, and the object is obtained from BQEmit.Instance rather than built here.
            return BQEmit.Instance.PredicateKeyword(kind);
      
        }

        #endregion
        #region Funtions and Properties

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return BQConstants.PredicateKeyword; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
 
        /// <summary>
        /// With no static constructor in this class, the runtime may run this initializer at any
        /// point before the field is first read.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        #endregion
    
#region Serializer

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<BQPredicateKeyword>
        {

            protected override BQPredicateKeyword CreateObject(SerializerContext ctx)
            {
                return new BQPredicateKeyword();
            }

            public override long Key
            {
                // Each class in these files returns its own distinct constant here.
                get { return uniqueKey; }
            }
        }
#endregion

    }
}

#pragma warning disable CS1591,CS1572,CS1573

using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.BQ.Sql.Ast
{
    /// <summary>
    /// TypeAliasKeyword Atom
    /// </summary>
    public class BQTypeAliasKeyword : SqlTypeAliasKeywordBase
    {
        /// <summary>
        /// Identifies this node type in saved trees; it must stay unique and unchanged for saved
        /// trees to reload.
        /// </summary>
        private const long uniqueKey = 639276723730239653L;
        #region Constructors
        protected BQTypeAliasKeyword()
        {
        }

        /// <summary>
        /// Passes the BQTypeAlias kind straight to the shared type alias base, with no cast to
        /// Keyword as the other keyword nodes use.
        /// </summary>
        internal BQTypeAliasKeyword(BQTypeAlias kind, ref EmitMetadata md)
           : base((Miberia.AnsiSql.AST.Keyword)kind, ref md)
        {
        }
        /// <summary>
        /// Takes the text as given, so it may differ from the default text for the kind.
        /// </summary>
        internal BQTypeAliasKeyword(string text, BQTypeAlias kind, ref AtomMetadata md)
            : base(text, (Miberia.AnsiSql.AST.Keyword)kind, ref md)
        {
        }
        /// <summary>
        /// Convert a predefined value to a BQTypeAliasKeyword.
        /// </summary>
        /// <param name="keyword">The keyword.</param>
        /// <returns>The instance constructed.</returns>
        public static implicit operator BQTypeAliasKeyword(BQTypeAlias kind)
        {
            // Implicit, so a BQTypeAlias value can be passed wherever this keyword node is
            // expected.
            return BQEmit.Instance.TypeAliasKeyword(kind);
      
        }

        #endregion
        #region Funtions and Properties

        /// <summary>
        /// The kinds are BigQuery keyword numbers, which extend the shared keyword numbering: their
        /// text is read from the BigQuery keyword table (the base looks only at the shared one).
        /// </summary>
        protected override string SetKind(int value, bool getText)
        {
            base.SetKind(value, false);
            return getText ? BQKeywordExt.ToText((Keyword)value) : null;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return BQConstants.TypeAliasKeyword; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
 
        /// <summary>
        /// Each node type takes its own index once, at type initialization.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        #endregion
    
#region Serializer

        /// <summary>
        /// Exported through MEF so the serializer registry discovers it without explicit
        /// registration.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<BQTypeAliasKeyword>
        {

            protected override BQTypeAliasKeyword CreateObject(SerializerContext ctx)
            {
                return new BQTypeAliasKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
#endregion

    }
}

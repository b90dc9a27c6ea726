/*
 * Identifier atom in the Dtsx AST. Two identifiers are structurally equal when their text matches.
 * The serializer, exported through MEF, rebuilds instances with the private parameterless
 * constructor.
 */
using System.ComponentModel.Composition;

using System.Diagnostics.CodeAnalysis;

using SA = Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxIdent : DtsxAtom, SA.IUnfixedAtom, SA.Interfaces.IIdentifier
    {
        /// <summary>
        /// Serializer key that ties serialized data back to this type; it differs from the keyword
        /// and literal keys.
        /// </summary>
        const long uniqueKey = 639276723910366594L;
        private DtsxIdent() { }

        internal DtsxIdent (string value, ref SA.AtomMetadata md) : base(value, ref md) { }
        internal DtsxIdent (string value, ref SA.EmitMetadata md) : base(value, ref md) { }

        public override bool SEquals (SA.IAst other) =>
            other is DtsxIdent ident && ident.Text == Text;

        /// <summary>
        /// Taken once per type from Atom.GetNodeIndex and returned by NodeIndex.
        /// </summary>
        static readonly int nodeIndex = SA.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.Ident;
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        /* #region (de)serialization */
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        class Serializer : SA.Atom.Serializer<DtsxIdent>
        {
            protected override DtsxIdent CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new DtsxIdent();
            public override long Key => uniqueKey;
        }

        /* #endregion */
    }
}

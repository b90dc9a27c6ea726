/*
 * Writes and reads the three keyword children of a TSqlExternalProvider for the serialization
 * framework. The serializer is exported as an ISerializerDelegate and identified by uniqueKey.
 * CreateObject reads the children back in the same order that WriteChildren stores them.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;

    using Miberia.AnsiSql.AST;

    
    public partial class TSqlExternalProvider : TSqlCompound
    {
        #region Serialization Support
        /// <summary>
        /// Defines the unique key for serialization.
        /// </summary>
        private const long uniqueKey = 639276723842246107;

        /// <summary>
        ///   Serialization support class
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
        : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlExternalProvider>
        {
            /// <summary>
            /// Unique key of the Serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The order ForOrFrom, External, Provider is the stored format. Changing it here
            /// without changing CreateObject would make the casts on read mismatch.
            /// </summary>
            protected override void WriteChildren(TSqlExternalProvider node, SerializerContext ctx)
            {
                ctx.Write(node.ForOrFrom);
                ctx.Write(node.External);
                ctx.Write(node.Provider);

            }

            protected override TSqlExternalProvider CreateObject(SerializerContext ctx)
            {
                // The four-argument constructor with filler 0 skips MemberValidation, so null
                // children read back are not rejected here.
                return new TSqlExternalProvider(
                
                (TSqlForOrFromKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (TSqlKeyword)ctx.Read(),
                0);
            }

        }

        #endregion
    }

}

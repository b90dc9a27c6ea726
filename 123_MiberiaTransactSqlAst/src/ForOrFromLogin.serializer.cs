/*
 * Serializes a TSqlForOrFromLogin as its three children and rebuilds it from them. The serializer
 * is exported as an ISerializerDelegate and keyed by its uniqueKey constant.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;

    using Miberia.AnsiSql.AST;

    
    public partial class TSqlForOrFromLogin : TSqlCompound
    {
        #region Serialization Support
        /// <summary>
        /// Defines the unique key for serialization.
        /// </summary>
        private const long uniqueKey = 639276723842247270;

        /// <summary>
        ///   Serialization support class
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
        : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlForOrFromLogin>
        {
            /// <summary>
            /// Unique key of the Serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Children are written as ForOrFrom, Login, LoginName. CreateObject reads and casts in
            /// exactly this order, so the two must change together.
            /// </summary>
            protected override void WriteChildren(TSqlForOrFromLogin node, SerializerContext ctx)
            {
                ctx.Write(node.ForOrFrom);
                ctx.Write(node.Login);
                ctx.Write(node.LoginName);

            }

            protected override TSqlForOrFromLogin CreateObject(SerializerContext ctx)
            {
                // Uses the constructor with the filler argument, which bypasses MemberValidation.
                // A null child read from the stream is therefore stored as is instead of throwing
                // here.
                return new TSqlForOrFromLogin(
                
                (TSqlForOrFromKeyword)ctx.Read(),
                (TSqlKeyword)ctx.Read(),
                (SqlName)ctx.Read(),
                0);
            }

        }

        #endregion
    }

}

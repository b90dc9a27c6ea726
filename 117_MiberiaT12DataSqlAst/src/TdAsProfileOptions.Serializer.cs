namespace Miberia.T12Data.Sql.Ast 
{
    using System.ComponentModel.Composition; 
    using System.Diagnostics.CodeAnalysis; 
    using System.Collections.Immutable; 
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization; 
    using Zenletia.Common.Tools; 
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes; 
	
    partial class TdAsProfileOptions 
    { 
        /// <summary>
        /// Represents the Serializer logic for the <see cref="TdAsProfileOptions"/>
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage,
        Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAsProfileOptions> 
        { 			
            /// <summary> 
            /// Gets the unique AST serialization key. 
            /// </summary> 
            public override long Key
            {
                get { return uniqueKey; }
            } 
 			
            /// <summary> 
            /// Serializes the specified node children.
            /// </summary> 
            /// <param name="node">The compound node instance containing the children members to serialize.</param> 
            /// <param name="ctx">The serialization context to use.</param> 
            protected override void WriteChildren(TdAsProfileOptions node, SerializerContext ctx)
            {
                // Write order Aas then CreateOptions must match the read order in CreateObject.
                ctx.Write<SqlKeyword>(node.Aas);
                node.CreateOptions.Serialize(ctx);
            } 
 			
            /// <summary> 
            /// Creates a new <see cref="TdAsProfileOptions"/> node. The node's members will be
            /// initialized to their default values. 
            /// </summary> 
            /// <param name="ctx">The serialization context to use.</param> 
            protected override TdAsProfileOptions CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, giving the read order Aas then
                // CreateOptions.
                return new TdAsProfileOptions((SqlKeyword)ctx.Read(), Sequence<TdOption, SqlComma>.Read(ctx), 0);
            }
        } 
    } 
} 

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
	
    partial class TdXmlType 
    { 
        /// <summary>
        /// Represents the Serializer logic for the <see cref="TdXmlType"/>
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage,
        Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdXmlType> 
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
            protected override void WriteChildren(TdXmlType node, SerializerContext ctx)
            {
                // Write order Xml, Length, InLineLength must match the read order in CreateObject
                // exactly, or deserialization misreads the stream.
                ctx.Write<TdXmlOrXmlTypeKeyword>(node.Xml);
                node.Length.Serialize(ctx);
                node.InLineLength.Serialize(ctx);
            } 
 			
            /// <summary> 
            /// Creates a new <see cref="TdXmlType"/> node. The node's members will be
            /// initialized to their default values. 
            /// </summary> 
            /// <param name="ctx">The serialization context to use.</param> 
            protected override TdXmlType CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, which gives the read order Xml, Length,
                // InLineLength; this constructor skips the null check on Xml.
                return new TdXmlType((TdXmlOrXmlTypeKeyword)ctx.Read(), Option<SqlDataTypeSize>.Read(ctx), Option<TdInLineLength>.Read(ctx), 0);
            }
        } 
    } 
} 

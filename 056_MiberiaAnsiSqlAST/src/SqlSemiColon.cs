/*
 * Defines the semicolon punctuator node, which is built from emit or atom metadata through the
 * base punctuator constructor. A nested serializer recreates it with the parameterless
 * constructor.
 */
namespace @Miberia.AnsiSql.AST
{
    using @Zenletia.Common.AST;
    using @Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;

    public class SqlSemiColon : SqlPunctuator
    {
        /// <summary>
        /// Private, and used here only by the nested Serializer to recreate the node.
        /// </summary>
        private SqlSemiColon() {
        }
        
        internal SqlSemiColon(ref EmitMetadata md) : 
                base(Punctuator.Semicolon, ref md) {
        }
        
        internal SqlSemiColon(ref AtomMetadata md) : 
                base(Punctuator.Semicolon, ref md) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return SqlConstants.SemiColon;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex {
            get {
                return nodeIndex;
            }
        }
        
        /// <summary>
        /// Exported through MEF so that composition can find it. It overrides only object creation
        /// and Key, and inherits the rest from SqlPunctuator.Serializer.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        private class Serializer : SqlPunctuator.Serializer {
            
            protected override SqlPunctuator CreateObject(SerializerContext ctx) {
                return new SqlSemiColon();
            }

            public override long Key {
                get {
                    return SqlSemiColon.uniqueKey;
                }
            }
        }

        /// <summary>
        /// Assigned once during type initialization from Atom.GetNodeIndex, and returned by
        /// NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        private const long uniqueKey = 639276723486652653L;
    }
}

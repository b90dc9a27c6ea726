/*
 * Defines the comma punctuator node, a SqlPunctuator fixed to Punctuator.Comma. It has its own AST
 * type, a per-type node index, and a serializer that recreates commas through the private
 * parameterless constructor.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST {
	public class SqlComma: SqlPunctuator {
        private SqlComma() {
        }

        internal SqlComma(ref EmitMetadata md):base(Punctuator.Comma,ref md) { }
		internal SqlComma(ref AtomMetadata md):base(Punctuator.Comma,ref md) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected override int AstType { get { return SqlConstants.Comma; } }
        /// <summary>
        /// Fetched once when the type initializes, so every SqlComma reports the same index.
        /// </summary>
        private static readonly int nodeIndex=Atom.GetNodeIndex();
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected override int NodeIndex { get { return nodeIndex; } }

        [Export(typeof(ISerializerDelegate))]

        private class Serializer:SqlPunctuator.Serializer,ISerializerDelegate,IWellKnownDelegate {
			/// <summary>
			/// Returns a bare comma; no metadata is read here.
			/// </summary>
			protected override SqlPunctuator CreateObject(SerializerContext ctx) {
				return new SqlComma();
			}
			const long uniqueKey=639276723486651555L;
			public override long Key {
				get { return uniqueKey;}
			}
		}
	}
}

/*
 * Keyword node whose identity is a LocalYesGZipLZ4 value. The value is cast unchanged to Keyword,
 * so Db2Keyword stores it, compares it and resolves it to text at that position in
 * Db2KeywordExt.Values. AstType reports Db2Constants.LocalYesGZipLZ4Keyword instead of the base's
 * keyword constant.
 */
namespace Miberia.DB2.Sql.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using System.Collections.Immutable;
	using Miberia.AnsiSql.AST;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;

	using Zenletia.Common.Serialization;
	
	public class Db2LocalYesGZipLZ4Keyword : Db2Keyword, IUnfixedAtom 
	{
		protected Db2LocalYesGZipLZ4Keyword()
		{
		}

		/// <summary>
		/// Keeps the given source text with the kind, while the EmitMetadata overload below passes
		/// the kind alone.
		/// </summary>
		internal Db2LocalYesGZipLZ4Keyword( String text, LocalYesGZipLZ4 kind, ref AtomMetadata md )
			: base( text, (Keyword)kind, ref md )
		{
		}

		internal Db2LocalYesGZipLZ4Keyword( LocalYesGZipLZ4 kind, ref EmitMetadata md )
			: base( (Keyword)kind, ref md )
		{
		}

		public static implicit operator Db2LocalYesGZipLZ4Keyword( LocalYesGZipLZ4 kind )
		{
			// Implicit conversion that lets a LocalYesGZipLZ4 value stand in for this node; the
			// instance comes from Db2Emit.Instance.
			return Db2Emit.Instance.LocalYesGZipLZ4Keyword( kind );
		}


		#region IAtom Members

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.LocalYesGZipLZ4Keyword;
			}
		}

		#endregion

		#region IHomogeneousNode Members

		/// <summary>
		/// This class's own static copy, obtained once from Atom.GetNodeIndex and shared by all its
		/// instances through NodeIndex.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		/// <summary>
		/// Unique node identifier on the heterogeneous AST environment.
		/// </summary>	
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return Db2LocalYesGZipLZ4Keyword.nodeIndex; }
		}

		#endregion

        #region Serialization
        const long uniqueKey = unchecked(639276723740919772L);
		
		
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, keyed by uniqueKey; the object it
        /// creates has kind 0.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2LocalYesGZipLZ4Keyword>, ISerializerDelegate
        {
            protected override Db2LocalYesGZipLZ4Keyword CreateObject(SerializerContext ctx)
            {
            
            	return new Db2LocalYesGZipLZ4Keyword();
            }
             public override long Key
             {
                 get { return Db2LocalYesGZipLZ4Keyword.uniqueKey; }
             }
            
        }
        #endregion
	}
}

/*
 * Keyword node for the KeywordOnError enumeration, built on Db2Keyword. Its constructors cast the
 * KeywordOnError value directly to Keyword. That number is what Db2Keyword stores, compares in
 * SEquals and looks up in Db2KeywordExt.Values to get the text.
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
	
	public class Db2KeywordOnError : Db2Keyword, IUnfixedAtom 
	{
		protected Db2KeywordOnError()
		{
		}

		internal Db2KeywordOnError( String text, KeywordOnError kind, ref AtomMetadata md )
			: base( text, (Keyword)kind, ref md )
		{
		}

		internal Db2KeywordOnError( KeywordOnError kind, ref EmitMetadata md )
			: base( (Keyword)kind, ref md )
		{
		}

		public static implicit operator Db2KeywordOnError( KeywordOnError kind )
		{
			// The implicit conversion does not construct the node itself; it asks Db2Emit.Instance
			// for one.
			return Db2Emit.Instance.KeywordOnError( kind );
		}


		#region IAtom Members

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.KeywordOnError;
			}
		}

		#endregion

		#region IHomogeneousNode Members

		/// <summary>
		/// Assigned once, when this class's static fields initialize; all instances report this
		/// same value through NodeIndex, separate from the value held by Db2Keyword.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		/// <summary>
		/// Unique node identifier on the heterogeneous AST environment.
		/// </summary>	
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return Db2KeywordOnError.nodeIndex; }
		}

		#endregion

        #region Serialization
        const long uniqueKey = unchecked(639276723740919146L);
		
		
        /// <summary>
        /// The MEF Export attribute lets a composition container find this serializer as an
        /// ISerializerDelegate; Key reports the uniqueKey constant above.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2KeywordOnError>, ISerializerDelegate
        {
            protected override Db2KeywordOnError CreateObject(SerializerContext ctx)
            {
            
            	return new Db2KeywordOnError();
            }
             public override long Key
             {
                 get { return Db2KeywordOnError.uniqueKey; }
             }
            
        }
        #endregion
	}
}

/*
 * Represents a DB2 keyword node whose identity is a JsonBson value. Both constructors cast that
 * value unchanged to Keyword and pass it to Db2Keyword. Db2Keyword stores the number and looks up
 * its text in Db2KeywordExt.Values, so each JsonBson member's number is also its index there.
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
	
	public class Db2JsonBsonKeyword : Db2Keyword, IUnfixedAtom 
	{
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		
		
		protected Db2JsonBsonKeyword()
		{
		}

		/// <summary>
		/// Passes the given text along with the kind; the EmitMetadata overload below passes the
		/// kind alone.
		/// </summary>
		internal Db2JsonBsonKeyword( String text, JsonBson kind, ref AtomMetadata md )
			: base( text, (Keyword)kind, ref md )
		{
		}

		internal Db2JsonBsonKeyword( JsonBson kind, ref EmitMetadata md )
			: base( (Keyword)kind, ref md )
		{
		}

		/// <summary>
		/// Lets a bare JsonBson value be used wherever this node type is expected; the node itself
		/// is produced by the shared Db2Emit.Instance.
		/// </summary>
		public static implicit operator Db2JsonBsonKeyword( JsonBson kind )
		{
			return Db2Emit.Instance.JsonBsonKeyword( kind );
		}


		#region IAtom Members

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.JsonBsonKeyword;
			}
		}

		#endregion

		#region IHomogeneousNode Members

		private static readonly int nodeIndex = Atom.GetNodeIndex();

		/// <summary>
		/// Unique node identifier on the heterogeneous AST environment.
		/// </summary>	
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return Db2JsonBsonKeyword.nodeIndex; }
		}

		#endregion

        #region Serialization
        const long uniqueKey = unchecked(639276723740918840L);
		
		
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2JsonBsonKeyword>, ISerializerDelegate
        {
            protected override Db2JsonBsonKeyword CreateObject(SerializerContext ctx)
            {
            
            	// Built through the protected constructor, so the kind field inherited from
            	// Db2Keyword is still 0 when the serializer base receives it.
            	return new Db2JsonBsonKeyword();
            }
             public override long Key
             {
                 get { return Db2JsonBsonKeyword.uniqueKey; }
             }
            
        }
        #endregion
	}
}

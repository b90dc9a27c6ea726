/*
 * Keyword node whose identity is a LargeRegular value, cast to Keyword and kept by Db2Keyword as a
 * 16-bit number. Its text comes from Db2KeywordExt.Values at that number, so each LargeRegular
 * member must carry the same number as the Keyword it names.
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
	
	public class Db2LargeRegularKeyword : Db2Keyword, IUnfixedAtom 
	{
		protected Db2LargeRegularKeyword()
		{
		}

		internal Db2LargeRegularKeyword( String text, LargeRegular kind, ref AtomMetadata md )
			: base( text, (Keyword)kind, ref md )
		{
		}

		/// <summary>
		/// Takes no source text, unlike the AtomMetadata overload above, and passes only the cast
		/// kind to Db2Keyword.
		/// </summary>
		internal Db2LargeRegularKeyword( LargeRegular kind, ref EmitMetadata md )
			: base( (Keyword)kind, ref md )
		{
		}

		public static implicit operator Db2LargeRegularKeyword( LargeRegular kind )
		{
			// The node comes from Db2Emit.Instance.LargeRegularKeyword rather than from a
			// constructor of this class.
			return Db2Emit.Instance.LargeRegularKeyword( kind );
		}


		#region IAtom Members

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.LargeRegularKeyword;
			}
		}

		#endregion

		#region IHomogeneousNode Members

		/// <summary>
		/// Each keyword class declares its own copy of this field, so this value is independent of
		/// the one in Db2Keyword.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		/// <summary>
		/// Unique node identifier on the heterogeneous AST environment.
		/// </summary>	
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return Db2LargeRegularKeyword.nodeIndex; }
		}

		#endregion

        #region Serialization
        const long uniqueKey = unchecked(639276723740919310L);
		
		
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2LargeRegularKeyword>, ISerializerDelegate
        {
            protected override Db2LargeRegularKeyword CreateObject(SerializerContext ctx)
            {
            
            	// Blank node handed back to the serializer base; its inherited kind is still 0 at
            	// this point.
            	return new Db2LargeRegularKeyword();
            }
             public override long Key
             {
                 get { return Db2LargeRegularKeyword.uniqueKey; }
             }
            
        }
        #endregion
	}
}

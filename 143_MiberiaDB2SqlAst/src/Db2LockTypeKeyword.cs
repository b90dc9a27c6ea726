/*
 * Keyword node for the LockType enumeration, built on Db2Keyword. The LockType value is cast to
 * Keyword, so the number Db2Keyword keeps is also the index of its text in Db2KeywordExt.Values.
 * SEquals therefore treats this node and any other keyword node with that number as equal.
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
	
	public class Db2LockTypeKeyword : Db2Keyword, IUnfixedAtom 
	{
		protected Db2LockTypeKeyword()
		{
		}

		internal Db2LockTypeKeyword( String text, LockType kind, ref AtomMetadata md )
			: base( text, (Keyword)kind, ref md )
		{
		}

		/// <summary>
		/// Takes no text parameter; only the cast kind reaches Db2Keyword, unlike the AtomMetadata
		/// overload above.
		/// </summary>
		internal Db2LockTypeKeyword( LockType kind, ref EmitMetadata md )
			: base( (Keyword)kind, ref md )
		{
		}

		public static implicit operator Db2LockTypeKeyword( LockType kind )
		{
			// The instance returned for the enum value comes from Db2Emit.Instance, not from a
			// constructor of this class.
			return Db2Emit.Instance.LockTypeKeyword( kind );
		}


		#region IAtom Members

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.LockTypeKeyword;
			}
		}

		#endregion

		#region IHomogeneousNode Members

		/// <summary>
		/// Initialized once per class by Atom.GetNodeIndex; this field is separate from the
		/// matching fields in Db2Keyword and its other subclasses.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		/// <summary>
		/// Unique node identifier on the heterogeneous AST environment.
		/// </summary>	
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return Db2LockTypeKeyword.nodeIndex; }
		}

		#endregion

        #region Serialization
        const long uniqueKey = unchecked(639276723740919936L);
		
		
        /// <summary>
        /// Found by MEF as an ISerializerDelegate; CreateObject yields a node whose kind is 0, and
        /// Key reports uniqueKey.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2LockTypeKeyword>, ISerializerDelegate
        {
            protected override Db2LockTypeKeyword CreateObject(SerializerContext ctx)
            {
            
            	return new Db2LockTypeKeyword();
            }
             public override long Key
             {
                 get { return Db2LockTypeKeyword.uniqueKey; }
             }
            
        }
        #endregion
	}
}

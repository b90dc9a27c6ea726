/*
 * Keyword node for MaintainedByKeyword values, layered on Db2Keyword. Each value is cast unchanged
 * to Keyword, so the stored number decides equality in SEquals and selects the text in
 * Db2KeywordExt.Values. AstType and NodeIndex identify this class separately from its base.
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
	
	public class Db2MaintainedByKeyword : Db2Keyword, IUnfixedAtom 
	{
		protected Db2MaintainedByKeyword()
		{
		}

		internal Db2MaintainedByKeyword( String text, MaintainedByKeyword kind, ref AtomMetadata md )
			: base( text, (Keyword)kind, ref md )
		{
		}

		/// <summary>
		/// Only the cast kind reaches Db2Keyword here; the AtomMetadata overload above also passes
		/// the source text.
		/// </summary>
		internal Db2MaintainedByKeyword( MaintainedByKeyword kind, ref EmitMetadata md )
			: base( (Keyword)kind, ref md )
		{
		}

		public static implicit operator Db2MaintainedByKeyword( MaintainedByKeyword kind )
		{
			// The implicit conversion obtains the node from Db2Emit.Instance.MaintainedByKeyword
			// instead of constructing it.
			return Db2Emit.Instance.MaintainedByKeyword( kind );
		}


		#region IAtom Members

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.MaintainedByKeyword;
			}
		}

		#endregion

		#region IHomogeneousNode Members

		/// <summary>
		/// This class's own static value, assigned once by Atom.GetNodeIndex and shared by all its
		/// instances.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		/// <summary>
		/// Unique node identifier on the heterogeneous AST environment.
		/// </summary>	
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return Db2MaintainedByKeyword.nodeIndex; }
		}

		#endregion

        #region Serialization
        const long uniqueKey = unchecked(639276723740920248L);
		
		
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate keyed by uniqueKey; the node it creates
        /// starts with kind 0.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2MaintainedByKeyword>, ISerializerDelegate
        {
            protected override Db2MaintainedByKeyword CreateObject(SerializerContext ctx)
            {
            
            	return new Db2MaintainedByKeyword();
            }
             public override long Key
             {
                 get { return Db2MaintainedByKeyword.uniqueKey; }
             }
            
        }
        #endregion
	}
}

/*
 * Keyword node for values of the LeadingTrailingBothNone enumeration. Each value is cast to
 * Keyword and stored by Db2Keyword, which also supplies its text from Db2KeywordExt.Values.
 * Because SEquals in the base compares only that number, this node equals any other keyword node
 * that carries the same kind.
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
	
	public class Db2LeadingTrailingBothNoneKeyword : Db2Keyword, IUnfixedAtom 
	{
		protected Db2LeadingTrailingBothNoneKeyword()
		{
		}

		internal Db2LeadingTrailingBothNoneKeyword( String text, LeadingTrailingBothNone kind, ref AtomMetadata md )
			: base( text, (Keyword)kind, ref md )
		{
		}

		/// <summary>
		/// Passes only the cast kind; the AtomMetadata overload above also hands the source text to
		/// the base.
		/// </summary>
		internal Db2LeadingTrailingBothNoneKeyword( LeadingTrailingBothNone kind, ref EmitMetadata md )
			: base( (Keyword)kind, ref md )
		{
		}

		public static implicit operator Db2LeadingTrailingBothNoneKeyword( LeadingTrailingBothNone kind )
		{
			// Implicit conversion from the enum value; the node is obtained from Db2Emit.Instance
			// rather than built here.
			return Db2Emit.Instance.LeadingTrailingBothNoneKeyword( kind );
		}


		#region IAtom Members

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.LeadingTrailingBothNoneKeyword;
			}
		}

		#endregion

		#region IHomogeneousNode Members

		/// <summary>
		/// Set once during this class's static initialization by Atom.GetNodeIndex; NodeIndex
		/// returns it for every instance.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		/// <summary>
		/// Unique node identifier on the heterogeneous AST environment.
		/// </summary>	
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return Db2LeadingTrailingBothNoneKeyword.nodeIndex; }
		}

		#endregion

        #region Serialization
        const long uniqueKey = unchecked(639276723740919628L);
		
		
        /// <summary>
        /// MEF export as an ISerializerDelegate; CreateObject uses the protected constructor, so
        /// the restored node starts with kind 0, and Key returns the uniqueKey constant.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2LeadingTrailingBothNoneKeyword>, ISerializerDelegate
        {
            protected override Db2LeadingTrailingBothNoneKeyword CreateObject(SerializerContext ctx)
            {
            
            	return new Db2LeadingTrailingBothNoneKeyword();
            }
             public override long Key
             {
                 get { return Db2LeadingTrailingBothNoneKeyword.uniqueKey; }
             }
            
        }
        #endregion
	}
}

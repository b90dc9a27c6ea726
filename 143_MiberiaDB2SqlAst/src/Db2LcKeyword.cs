/*
 * Wraps a keyword from the LcKeywords enumeration as a Db2Keyword node. Either constructor casts
 * the LcKeywords value to Keyword, so equality and text lookup in Db2KeywordExt use that number.
 * AstType and NodeIndex give this class its own entry among the node types.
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
	
	public class Db2LcKeyword : Db2Keyword, IUnfixedAtom 
	{
		protected Db2LcKeyword()
		{
		}

		/// <summary>
		/// Keeps the given text with the kind; the EmitMetadata overload below has no text
		/// parameter.
		/// </summary>
		internal Db2LcKeyword( String text, LcKeywords kind, ref AtomMetadata md )
			: base( text, (Keyword)kind, ref md )
		{
		}

		internal Db2LcKeyword( LcKeywords kind, ref EmitMetadata md )
			: base( (Keyword)kind, ref md )
		{
		}

		public static implicit operator Db2LcKeyword( LcKeywords kind )
		{
			return Db2Emit.Instance.LcKeyword( kind );
		}


		#region IAtom Members

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.LcKeyword;
			}
		}

		#endregion

		#region IHomogeneousNode Members

		/// <summary>
		/// Filled once by Atom.GetNodeIndex when this class initializes, and returned unchanged by
		/// NodeIndex for every instance.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		/// <summary>
		/// Unique node identifier on the heterogeneous AST environment.
		/// </summary>	
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return Db2LcKeyword.nodeIndex; }
		}

		#endregion

        #region Serialization
        const long uniqueKey = unchecked(639276723740919472L);
		
		
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; CreateObject returns a node whose kind
        /// is 0.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2LcKeyword>, ISerializerDelegate
        {
            protected override Db2LcKeyword CreateObject(SerializerContext ctx)
            {
            
            	return new Db2LcKeyword();
            }
             public override long Key
             {
                 get { return Db2LcKeyword.uniqueKey; }
             }
            
        }
        #endregion
	}
}

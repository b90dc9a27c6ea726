/*
 * Keyword node whose identity is a LoggedCompact value, cast to Keyword and stored by Db2Keyword
 * as a 16-bit number. Text lookup goes through Db2KeywordExt.Values at that number, so each
 * LoggedCompact member must match the Keyword it names. Creation runs through Db2Emit, the
 * implicit conversion or the nested serializer.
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
	
	public class Db2LoggedCompactKeyword : Db2Keyword, IUnfixedAtom 
	{
		protected Db2LoggedCompactKeyword()
		{
		}

		/// <summary>
		/// Passes the given text with the kind; the EmitMetadata overload below omits the text.
		/// </summary>
		internal Db2LoggedCompactKeyword( String text, LoggedCompact kind, ref AtomMetadata md )
			: base( text, (Keyword)kind, ref md )
		{
		}

		internal Db2LoggedCompactKeyword( LoggedCompact kind, ref EmitMetadata md )
			: base( (Keyword)kind, ref md )
		{
		}

		public static implicit operator Db2LoggedCompactKeyword( LoggedCompact kind )
		{
			return Db2Emit.Instance.LoggedCompactKeyword( kind );
		}


		#region IAtom Members

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.LoggedCompactKeyword;
			}
		}

		#endregion

		#region IHomogeneousNode Members

		/// <summary>
		/// Obtained once from Atom.GetNodeIndex when this class's statics initialize, and returned
		/// by NodeIndex for every instance.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		/// <summary>
		/// Unique node identifier on the heterogeneous AST environment.
		/// </summary>	
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return Db2LoggedCompactKeyword.nodeIndex; }
		}

		#endregion

        #region Serialization
        const long uniqueKey = unchecked(639276723740920100L);
		
		
        /// <summary>
        /// MEF export as an ISerializerDelegate; Key returns uniqueKey, and CreateObject builds a
        /// node through the protected constructor, leaving its kind at 0.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2LoggedCompactKeyword>, ISerializerDelegate
        {
            protected override Db2LoggedCompactKeyword CreateObject(SerializerContext ctx)
            {
            
            	return new Db2LoggedCompactKeyword();
            }
             public override long Key
             {
                 get { return Db2LoggedCompactKeyword.uniqueKey; }
             }
            
        }
        #endregion
	}
}

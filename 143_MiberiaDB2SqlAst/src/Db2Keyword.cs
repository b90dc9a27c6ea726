/*
 * Base node for DB2 keywords in the syntax tree: it keeps the keyword identity as a 16-bit number
 * and turns it into text through Db2KeywordExt.ToText. The typed keyword classes in this namespace
 * derive from it and cast their own enum values to Keyword before calling its constructors. Kind,
 * equality and text lookup therefore all work on that single number.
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
	
	public class Db2Keyword : SqlAtom 
	{
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		
		
		/// <summary>
		/// Serializer.CreateObject uses this constructor; nothing is assigned here, so kind keeps
		/// its default of 0.
		/// </summary>
		protected Db2Keyword()
		{
		}

		internal Db2Keyword( Keyword kind, ref EmitMetadata md )
			: base( (int)kind, ref md )
		{
		}

		internal Db2Keyword( String text, Keyword kind, ref AtomMetadata md )
			: base( text, (int)kind, ref md )
		{
		}

		public static explicit operator Db2Keyword( Keyword keyword )
		{
			return Db2Emit.Instance.Keyword( keyword );
		}


		#region IAtom Members

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.Keyword;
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
			get { return Db2Keyword.nodeIndex; }
		}

		#endregion

		#region Atom Members

		/// <summary>
		/// Stored as ushort; every number ToText can resolve is below 965, the fixed length of
		/// Db2KeywordExt.Values.
		/// </summary>
		ushort kind;

		/// <summary>
		/// Keyword identity.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Keyword Kind
		{
			get
			{
				return (Keyword)kind;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int IntKind
		{
			get
			{
				return kind;
			}
		}

		/// <summary>
		/// Stores the value, truncated to ushort, and returns text only when getText is true; for
		/// example, value 964 returns "LAST", the final entry of Db2KeywordExt.Values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override String SetKind( int value, bool getText )
		{
			kind = (ushort)value;
			if ( !getText )
				return null;
	
			return ((Keyword)kind).ToText();
		}

        #endregion

        #region IAst Members

        /// <summary>
        /// Checks only the type test and the keyword number, so text is ignored and an instance of
        /// any derived keyword class equals another Db2Keyword with the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            return other is Db2Keyword node &&
                node.kind == kind;
        }

        #endregion

        #region Serialization

        const long uniqueKey = unchecked(639276723740918987L);
        
        [Export(typeof(ISerializerDelegate))]
        class Serializer : Atom.Serializer<Db2Keyword>, ISerializerDelegate
        {
            protected override Db2Keyword CreateObject(SerializerContext ctx)
            {
            	return new Db2Keyword();
            }

             public override long Key
             {
                 get { return Db2Keyword.uniqueKey; }
             }
        }
        #endregion
	}
}

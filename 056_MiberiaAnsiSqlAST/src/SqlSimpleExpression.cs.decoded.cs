/*
 * Wraps a SimpleExpression kind as a keyword node. Each constructor casts the kind to Keyword and
 * passes it, with its metadata, to SqlKeyword, so the node holds the kind as a general keyword.
 * SimpleExpression values convert implicitly to this node through SqlEmit.Instance. The nested
 * Serializer is exported for composition and rebuilds instances under this type's own key.
 */
using System.Collections.Immutable;
#pragma warning restore 109


namespace Miberia.AnsiSql.AST
{
	/// <summary>Represents a SimpleExpression specific keyword node</summary>
	public class SqlSimpleExpression : SqlKeyword, Zenletia.Common.AST.Interfaces.IModifier, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, Zenletia.Common.AST.IUnfixedAtom, Zenletia.Common.AST.IAtom
	{
		private const long uniqueKey = 639276723486650058L;

		/// <summary>
		/// Used only by the nested Serializer's CreateObject to make a bare instance.
		/// </summary>
		private SqlSimpleExpression()
		{
		}

		internal SqlSimpleExpression(SimpleExpression kind, ref Zenletia.Common.AST.EmitMetadata md)
		 : base ((Keyword)kind, ref md)
		{
		}

		internal SqlSimpleExpression(string text, SimpleExpression kind, ref Zenletia.Common.AST.AtomMetadata md)
		 : base (text, (Keyword)kind, ref md)
		{
		}

		/// <summary>
		/// Converts any SimpleExpression into a SqlSimpleExpression node
		/// </summary>
		/// <param name="modifier"> SimpleExpression instance </param>
		/// <returns> SqlSimpleExpression node </returns>
		public static implicit operator SqlSimpleExpression(SimpleExpression modifier)
		{
			// Passes default comments, so a node made by conversion carries no comments.
			return SqlEmit.Instance.SimpleExpression(modifier, default(Zenletia.Common.AST.Comments));
		}

		protected override int AstType
		{
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			get { return SqlConstants.SimpleExpression; }
		}

		protected override int NodeIndex
		{
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			get { return SqlSimpleExpression.nodeIndex; }
		}
		/// <summary>
		/// Computed once when the type is initialized; NodeIndex returns this same value for every
		/// instance.
		/// </summary>
		private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		private class Serializer : SqlKeyword.Serializer, Zenletia.Common.Serialization.ISerializerDelegate, Zenletia.Common.Tools.IWellKnownDelegate
		{
			protected override SqlKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new SqlSimpleExpression();
			}

			public override long Key
			{
				get { return SqlSimpleExpression.uniqueKey; }
			}
		}
	}
}

/*
 * An identifier atom whose stored text carries one enclosing character on each side, which GetText
 * strips off. It reuses SqlIdent's construction paths, reports the IsVariable flag, and registers
 * its own serializer key.
 */
namespace Miberia.AnsiSql.AST
{

	/// <summary>
	/// Name.
	/// </summary>
	public class SqlIdentMultipleLines : SqlIdent
	{
		/// <summary>
		/// Node index.
		/// </summary>
		static readonly int nodeIndex = GetNodeIndex();

		private const long uniqueKey = 639276723486650518L;

		internal SqlIdentMultipleLines(string value, ref Zenletia.Common.AST.AtomMetadata md) 
			: base(value, ref md)
		{
		}

		/// <summary>
		/// Chains to SqlIdent's validating constructor, so text failing IsValidIdentifier throws
		/// ArgumentException.
		/// </summary>
		internal SqlIdentMultipleLines(string value, ref Zenletia.Common.AST.EmitMetadata md)
			: base(value, ref md)
		{
		}

		/// <summary>
		/// Internal constructor used by the untrusted emiter <see cref="SqlEmit_.IdentMultipleLines(string,Comments)"/>
		/// </summary>
		/// <param name="value"></param>
		/// <param name="md"></param>
		/// <param name="filler">Ignored.</param>
		internal SqlIdentMultipleLines(string value, Zenletia.Common.AST.EmitMetadata md, bool filler)
			: base(value, ref md, filler)
		{
		}

		private SqlIdentMultipleLines()
		{
		}

		protected override Zenletia.Common.AST.Atom.Flag Flags
		{
			get { return Flag.IsVariable; }
		}

		/// <summary>
		/// Drops the first and last character, so the text "\"a b\"" gives "a b". Text shorter than
		/// two characters makes Substring throw.
		/// </summary>
		public override string GetText()
		{
			return Text.Substring(1, Text.Length - 2);
		}

		#region Node hooks

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.IdentMultipleLines;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;

		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		private class Serializer : SqlIdent.Serializer
		{
			/// <summary>
			/// Creates an empty node for the serializer to fill, paired with this type's own key
			/// rather than SqlIdent's.
			/// </summary>
			protected override SqlIdent CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new SqlIdentMultipleLines();
			}

			public override long Key => uniqueKey;
		}

		#endregion
	}
}

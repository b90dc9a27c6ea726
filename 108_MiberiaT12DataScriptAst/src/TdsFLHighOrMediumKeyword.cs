/*
 * Defines a keyword atom whose kind is a HighOrMediumKeywords value, which it passes to its base
 * constructors cast to Keyword. An implicit conversion turns any such kind into a node through
 * TdsEmit with no comments attached. The nested Serializer is exported under its own key and
 * recreates instances through the private parameterless constructor.
 */
namespace Miberia.T12Data.Script.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using System.Collections.Immutable;
	
	/// <summary>
	/// TdsFLHighOrMediumKeyword <see cref="Zenletia.Common.AST.Tree"/>.
	/// </summary>
	/// <seealso cref="TdsKeyword" />
	public class TdsFLHighOrMediumKeyword : TdsKeyword
	{
		/// <summary>
		/// Private and empty; within this class only the nested Serializer calls it.
		/// </summary>
		private TdsFLHighOrMediumKeyword()
		{
		}

		[ExcludeFromCodeCoverage]
		internal TdsFLHighOrMediumKeyword(HighOrMediumKeywords kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		[ExcludeFromCodeCoverage]
		internal TdsFLHighOrMediumKeyword(string text, HighOrMediumKeywords kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		/// <summary>
		/// Lets a HighOrMediumKeywords value be written wherever this node type is expected.
		/// </summary>
		public static implicit operator TdsFLHighOrMediumKeyword(HighOrMediumKeywords kind)
		{
			return TdsEmit.Instance.FLHighOrMediumKeyword(kind, default(Zenletia.Common.AST.Comments));
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.FLHighOrMediumKeyword; }
		}

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return TdsFLHighOrMediumKeyword.nodeIndex; }
		}
		/// <summary>
		/// Computed once when the type initializes and returned by NodeIndex for every instance.
		/// </summary>
		private static readonly int nodeIndex = GetNodeIndex();

		#region Serializer

		[Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdsFLHighOrMediumKeyword>
		{
		protected override TdsFLHighOrMediumKeyword CreateObject(SerializerContext ctx)
		{
			return new TdsFLHighOrMediumKeyword();
		}

		public override long Key
		{
			get { return TdsFLHighOrMediumKeyword.uniqueKey; }
		}
		}
		#endregion
		// To ensure serializer key unicity.
		private const long uniqueKey = 639276723739525063L;
	}
}

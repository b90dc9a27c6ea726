/*
 * Keyword atom for the object kind in a Snowflake SHOW statement; it carries a ShowObjectKind that
 * is cast to Keyword for the base keyword node. Nodes come from SfEmit, from parsed text with
 * metadata, or, for deserialization, from an empty private constructor that the exported
 * Serializer calls.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <summary>
	/// Represents SnowFlake SHOW OBJECT KIND keywords for <see cref="SfShow"/>.
	/// The keyword value is converted into a ShowObjectKind enum for easy pattern matching in Builders analysis.
	/// </summary>
	public class SfShowObjectKindKeyword : SfKeyword, IUnfixedAtom
	{
		/// <summary>
		/// Assigned once per type when the class initializes, and returned by NodeIndex.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		internal SfShowObjectKindKeyword(ShowObjectKind kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		/// <summary>
		/// Keeps the source text alongside the kind, for nodes created from parsed input.
		/// </summary>
		internal SfShowObjectKindKeyword(string text, ShowObjectKind kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		/// <summary>
		/// Used only by the Serializer, which creates the object before its contents are read.
		/// </summary>
		private SfShowObjectKindKeyword()
		{
		}

		/// <summary>
		/// Lets a ShowObjectKind be used wherever this keyword is expected; it goes through SfEmit
		/// with default metadata.
		/// </summary>
		public static implicit operator SfShowObjectKindKeyword(ShowObjectKind kind)
		{
			return SfEmit.Instance.ShowObjectKindKeyword(kind, default);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.ShowObjectKindKeyword;

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;

		/// <summary>
		/// Serializer key for this atom type, returned by Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276724023096626;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<SfShowObjectKindKeyword>
		{
			protected override SfShowObjectKindKeyword CreateObject(SerializerContext ctx)
			{
				return new SfShowObjectKindKeyword();
			}

			public override long Key => uniqueKey;
		}
	}
}

/*
 * Wraps a VtDeletePreserve value as a VtKeyword atom, built either from emit metadata or from
 * source text with atom metadata. Converting an enum value implicitly goes through
 * VtEmit.Instance.DeletePreserveKeyword instead of a constructor. The node index is computed once
 * in the static constructor and returned by NodeIndex. The nested serializer is exported as an
 * ISerializerDelegate and answers for uniqueKey by creating a blank instance.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.Vt.Sql.Ast
{
	public class VtDeletePreserveKeyword : VtKeyword
	{
		private const long uniqueKey = 639276723730854047L;

#pragma warning disable CS0169 // allow private field to be unused
		private static readonly Nil InitToken = VtLanguageServices.InitToken;
#pragma warning restore CS0169

		/// <exclude/>
		protected VtDeletePreserveKeyword()
		{ }
		
		/// <exclude/>
		internal VtDeletePreserveKeyword(string text, VtDeletePreserve kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{ }
		
		/// <exclude/>
		internal VtDeletePreserveKeyword(VtDeletePreserve kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{ }

		/// <exclude/>
		public static implicit operator VtDeletePreserveKeyword(VtDeletePreserve kind)
		{
			return VtEmit.Instance.DeletePreserveKeyword(kind);
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int AstType => VtConstants.DeletePreserveKeyword;

		/// <summary>Node index control to store/retrieve the singleton.</summary>
		private static readonly int nodeIndex;

		[ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

		static VtDeletePreserveKeyword()
		{
			nodeIndex = GetNodeIndex();
		}

		/// <summary>Serializer type used to rebuild AST from storage.</summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<VtDeletePreserveKeyword>
		{

			/// <inheritdoc/>
			protected override VtDeletePreserveKeyword CreateObject(SerializerContext ctx)
			{
				// The parameterless constructor is protected rather than private, so derived types
				// can also create blank instances; here it is called with no kind and no text.
				return new VtDeletePreserveKeyword();
			}

			/// <inheritdoc/>
			public override long Key => uniqueKey;
		}
	}

}

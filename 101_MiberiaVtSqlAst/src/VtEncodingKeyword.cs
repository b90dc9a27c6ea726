/*
 * Wraps a VtEncodingKeywords value as a VtKeyword atom, created from emit metadata or from source
 * text with atom metadata. An implicit conversion hands a bare enum value to
 * VtEmit.Instance.EncodingKeyword. The node index is computed once when the type initializes, and
 * the exported nested serializer rebuilds nodes stored under uniqueKey from a blank instance.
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
	public class VtEncodingKeyword : VtKeyword
	{
		private const long uniqueKey = 639276723730854240L;

#pragma warning disable CS0169 // allow private field to be unused
		private static readonly Nil InitToken = VtLanguageServices.InitToken;
#pragma warning restore CS0169

		/// <exclude/>
		protected VtEncodingKeyword()
		{ }
		
		/// <exclude/>
		internal VtEncodingKeyword(string text, VtEncodingKeywords kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{ }
		
		/// <exclude/>
		internal VtEncodingKeyword(VtEncodingKeywords kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{ }

		/// <exclude/>
		public static implicit operator VtEncodingKeyword(VtEncodingKeywords kind)
		{
			// Lets call sites pass a VtEncodingKeywords value wherever this node type is expected;
			// the emitter builds the node instead of a constructor.
			return VtEmit.Instance.EncodingKeyword(kind);
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int AstType => VtConstants.EncodingKeyword;

		/// <summary>Node index control to store/retrieve the singleton.</summary>
		private static readonly int nodeIndex;

		[ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

		static VtEncodingKeyword()
		{
			// Runs once, before first use of the type; NodeIndex then returns this cached value.
			nodeIndex = GetNodeIndex();
		}

		/// <summary>Serializer type used to rebuild AST from storage.</summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<VtEncodingKeyword>
		{

			/// <inheritdoc/>
			protected override VtEncodingKeyword CreateObject(SerializerContext ctx)
			{
				return new VtEncodingKeyword();
			}

			/// <inheritdoc/>
			public override long Key => uniqueKey;
		}
	}

}

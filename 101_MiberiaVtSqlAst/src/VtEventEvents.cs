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
	/// <summary>
	/// Wraps a VtEventEventsKeywords value as a VtKeyword atom, built from emit metadata or from
	/// source text with atom metadata. The implicit conversion routes an enum value through
	/// VtEmit.Instance.EventEvents. The static constructor fixes the node index once for NodeIndex,
	/// and the exported nested serializer recreates nodes stored under uniqueKey from a blank
	/// instance made by the private constructor.
	/// </summary>
	public class VtEventEvents : VtKeyword
	{
		private const long uniqueKey = 639276723730854411L;

#pragma warning disable CS0169 // allow private field to be unused
		private static readonly Nil InitToken = VtLanguageServices.InitToken;
#pragma warning restore CS0169

		/// <exclude/>
		private VtEventEvents()
		{ }
		
		/// <exclude/>
		internal VtEventEvents(VtEventEventsKeywords kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{ }
		
		/// <exclude/>
		internal VtEventEvents(string text, VtEventEventsKeywords kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{ }

		/// <exclude/>
		public static implicit operator VtEventEvents(VtEventEventsKeywords kind)
		{
			// Lets a VtEventEventsKeywords value stand in wherever this node type is expected; the
			// emitter, not a constructor, makes the node.
			return VtEmit.Instance.EventEvents(kind);
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int AstType => VtConstants.EventEvents;

		/// <summary>Node index control to store/retrieve the singleton.</summary>
		private static readonly int nodeIndex;

		[ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

		static VtEventEvents()
		{
			// Computed once per type before first use and served by NodeIndex afterwards.
			nodeIndex = GetNodeIndex();
		}

		/// <summary>Serializer type used to rebuild AST from storage.</summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<VtEventEvents>
		{

			/// <inheritdoc/>
			protected override VtEventEvents CreateObject(SerializerContext ctx)
			{
				return new VtEventEvents();
			}

			/// <inheritdoc/>
			public override long Key => uniqueKey;
		}
	}

}

/*
 * Wraps an AllFirstKeyword value as a VtKeyword atom node. A node is built either from emit
 * metadata or from source text with atom metadata, and the implicit conversion sends a bare enum
 * value through VtEmit.Instance rather than a constructor. The static constructor computes the
 * node index once, and the nested serializer rebuilds a node under uniqueKey by creating a blank
 * instance through the private constructor.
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
	/// <summary>
	/// ALL | FIRST
	/// </summary>
	public class VtAllFirst : VtKeyword
	{
		private const long uniqueKey = 639276723730853497L;

#pragma warning disable CS0169 // allow private field to be unused
		/// <summary>
		/// Static field initializers run when the type is initialized, so this read makes
		/// VtLanguageServices initialize before any instance of this type is created.
		/// </summary>
		private static readonly Nil InitToken = VtLanguageServices.InitToken;
#pragma warning restore CS0169

		/// <exclude/>
		private VtAllFirst()
		{ }
		
		/// <exclude/>
		internal VtAllFirst(AllFirstKeyword kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{ }
		
		/// <exclude/>
		internal VtAllFirst(string text, AllFirstKeyword kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{ }

		/// <exclude/>
		public static implicit operator VtAllFirst(AllFirstKeyword kind)
		{
			return VtEmit.Instance.AllFirst(kind);
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int AstType => VtConstants.AllFirst;

		/// <summary>Node index control to store/retrieve the singleton.</summary>
		private static readonly int nodeIndex;

		[ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

		static VtAllFirst()
		{
			nodeIndex = GetNodeIndex();
		}

		/// <summary>Serializer type used to rebuild AST from storage.</summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<VtAllFirst>
		{

			/// <inheritdoc/>
			protected override VtAllFirst CreateObject(SerializerContext ctx)
			{
				return new VtAllFirst();
			}

			/// <inheritdoc/>
			public override long Key => uniqueKey;
		}
	}

}

/*
 * Represents a column definition option made of one keyword, Virtual, and supports building,
 * copying, rewriting and serializing it. The validating constructors reject a null keyword; the
 * filler and error constructors skip that check. The single child is exposed as slot 0.
 * NodeFactory supplies error nodes and builders, and the Builder has no member setters: it either
 * copies its origin or asks OraEmit for a new node. The Serializer writes and reads the one child.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraVirtualColumnOption : OraCompound, ISqlColumnDefinitionOption
	{
		/// <summary>
		/// The only child; it stays null on error nodes.
		/// </summary>
		public readonly OraKeyword Virtual;
		public const string NodeName = "VirtualColumnOption";

		#region Constructors for OraVirtualColumnOption
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraVirtualColumnOption(OraKeyword @virtual) : this(MemberValidation(@virtual) ? @virtual : null, 0)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword @virtual)
		{
			string nullMemberName = @virtual == null ? "Virtual" : null;
			if (nullMemberName != null)
				throw new global::System.ArgumentNullException(nullMemberName, "OraVirtualColumnOption must not contain null members.");

			return true;
		}

		/// <summary>
		/// The int parameter only separates this overload from the validating one; the members are
		/// stored unchecked, which is the path deserialization takes.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraVirtualColumnOption(OraKeyword @virtual, int __filler) : base(0)
		{
			Virtual = @virtual;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraVirtualColumnOption(OraKeyword @virtual, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@virtual) ? @virtual : null)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraVirtualColumnOption(ref LocationInfo locationInfo, OraKeyword @virtual) : base(ref locationInfo, false)
		{
			Virtual = @virtual;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraVirtualColumnOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraVirtualColumnOption (Sequence<PlainAtom> text)
			: base (text)
		{ }

		/// <summary>
		/// Always marks the node as an error without a Virtual keyword; NodeFactory calls this
		/// overload.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraVirtualColumnOption (ref LocationInfo locationInfo)
			: base (ref locationInfo, isError: true)
		{ }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraVirtualColumnOption (PlainAtom node)
			: base (node)
		{ }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.VirtualColumnOption; }
		}

		/// <summary>
		/// Index 0 is the only valid slot, in step with SlotCount returning 1; any other index
		/// throws.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Virtual);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}
		#endregion

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraVirtualColumnOption, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		private static NodeFactory factory;

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraVirtualColumnOption, Builder>
		{
			protected override OraVirtualColumnOption CreateErrorNode(ref LocationInfo location)
			{
				return new OraVirtualColumnOption(ref location);
			}

			protected override OraVirtualColumnOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraVirtualColumnOption(text);
			}

			public override Builder CreateBuilder(OraVirtualColumnOption node)
			{
				return new Builder(node);
			}

		}
		#region Copy
		/// <summary>
		/// Takes no member arguments, so the copy is built from this node's own Virtual and differs
		/// only in whatever TrackCopy records.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraVirtualColumnOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = OraEmit.Instance.CreateVirtualColumnOption(Virtual);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		#endregion

		#region IAst implementation
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			// Rewriting passes Virtual through ctx.Apply and builds a new node from the result.
			return OraEmit.Instance.CreateVirtualColumnOption(
				ctx.Apply(Virtual)
				);
		}
		#endregion
#region Serialization
		private const long uniqueKey = 639276723778707758L;

		/// <summary>
		/// The Export attribute registers this class under ISerializerDelegate, and Key returns
		/// uniqueKey to identify it.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraVirtualColumnOption>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(OraVirtualColumnOption node, SerializerContext ctx)
			{
				ctx.Write(node.Virtual);
			}

			/// <summary>
			/// Reads the single child through the unchecked filler constructor.
			/// </summary>
			protected override OraVirtualColumnOption CreateObject(SerializerContext ctx)
			{
				return new OraVirtualColumnOption(
				(OraKeyword)ctx.Read(),
				0);
			}
		}
		#endregion

		#region Builder
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraVirtualColumnOption>
		{
			/// <summary>
			/// Holds no member fields, so nothing is loaded from the origin.
			/// </summary>
			public Builder(OraVirtualColumnOption origin = null)
				: base(origin)
			{
			}

			public override int TypeId
			{
				get { return OraConstants.VirtualColumnOption; }
			}
			/// <summary>
			/// With an origin, the result is a tracked copy of it. Without one, it calls
			/// OraEmit.Instance.VirtualColumnOption with the builder's Comments, and an
			/// ArgumentNullException is rethrown through GetMissingMemberException.
			/// </summary>
			protected override OraVirtualColumnOption BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				else
				{
					try
					{
						return OraEmit.Instance.VirtualColumnOption(Comments);
					}
					catch (System.ArgumentNullException ae)
					{
						throw GetMissingMemberException(ae);
					}
				}
			}
		}
		#endregion
	}

}

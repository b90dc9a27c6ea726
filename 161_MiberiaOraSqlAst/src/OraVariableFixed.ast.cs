/*
 * Represents a parsed node holding a VariableFixed keyword and an ANSI SQL literal value, and lets
 * callers build, copy, rewrite and serialize it. The validating constructors reject null members,
 * while the filler and error constructors store whatever they get. GetSlot and SlotCount expose
 * the two children by index. NodeFactory makes error nodes and builders. The Builder either edits
 * an existing node through Copy or creates a fresh one through OraEmit. The Serializer writes both
 * children in a fixed order and reads them back in that same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
	public class OraVariableFixed : OraCompound
	{
		/// <summary>
		/// Both children are set once, in a constructor; error nodes leave them null.
		/// </summary>
		public readonly OraVariableFixedKeyword Keyword;
		public readonly Miberia.AnsiSql.AST.SqlLiteral Value;
		public const string NodeName = "VariableFixed";

		#region Constructors for OraVariableFixed
		/// <summary>
		/// Validation runs inside the constructor initializer's argument, so a null member throws
		/// before the base constructor is reached. The conditional always yields keyword, because
		/// MemberValidation either throws or returns true.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraVariableFixed(OraVariableFixedKeyword keyword, Miberia.AnsiSql.AST.SqlLiteral value) : this(MemberValidation(keyword, value) ? keyword : null, value, 0)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraVariableFixedKeyword keyword, Miberia.AnsiSql.AST.SqlLiteral value)
		{
			// Keyword is checked first, so when both members are null the exception names Keyword.
			string nullMemberName = keyword == null ? "Keyword" : value == null ? "Value" : null;
			if (nullMemberName != null)
				throw new global::System.ArgumentNullException(nullMemberName, "OraVariableFixed must not contain null members.");

			return true;
		}

		/// <summary>
		/// The int parameter only tells this overload apart from the validating one. It stores the
		/// members unchecked, and both the serializer and the validating constructor reach it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraVariableFixed(OraVariableFixedKeyword keyword, Miberia.AnsiSql.AST.SqlLiteral value, int __filler) : base(0)
		{
			Keyword = keyword;
			Value = value;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraVariableFixed(OraVariableFixedKeyword keyword, Miberia.AnsiSql.AST.SqlLiteral value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword, value) ? keyword : null, value)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraVariableFixed(ref LocationInfo locationInfo, OraVariableFixedKeyword keyword, Miberia.AnsiSql.AST.SqlLiteral value) : base(ref locationInfo, false)
		{
			Keyword = keyword;
			Value = value;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraVariableFixed(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraVariableFixed (Sequence<PlainAtom> text)
			: base (text)
		{ }

		/// <summary>
		/// Marks the node as an error and leaves Keyword and Value null; NodeFactory uses this
		/// overload and the text overload to build error nodes.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraVariableFixed (ref LocationInfo locationInfo)
			: base (ref locationInfo, isError: true)
		{ }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraVariableFixed (PlainAtom node)
			: base (node)
		{ }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.VariableFixed; }
		}

		/// <summary>
		/// Slot 0 is Keyword and slot 1 is Value, and any other index throws, so SlotCount must
		/// stay at 2 to match.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Keyword);
				case 1: return slot.Fill(Value);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}
		#endregion

		/// <summary>
		/// The factory is created on first access and reused afterwards.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraVariableFixed, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		private static NodeFactory factory;

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraVariableFixed, Builder>
		{
			protected override OraVariableFixed CreateErrorNode(ref LocationInfo location)
			{
				return new OraVariableFixed(ref location);
			}

			protected override OraVariableFixed CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraVariableFixed(text);
			}

			public override Builder CreateBuilder(OraVariableFixed node)
			{
				return new Builder(node);
			}

		}
		#region Copy
		/// <summary>
		/// A null argument means keep this node's member, so Copy can't clear a child. For example,
		/// Copy(value: v2) yields a node with the same Keyword and the Value v2.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraVariableFixed Copy(
			OraVariableFixedKeyword keyword = null,
			Miberia.AnsiSql.AST.SqlLiteral value = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = OraEmit.Instance.CreateVariableFixed(
                keyword == null ? Keyword : keyword,
                value == null ? Value : value);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		#endregion

		#region IAst implementation
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			// Builds a new node from the results of ctx.Apply on each child, in slot order.
			return OraEmit.Instance.CreateVariableFixed(
				ctx.Apply(Keyword),
				ctx.Apply(Value)
				);
		}
		#endregion
#region Serialization
		private const long uniqueKey = 639276723778705646L;

		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraVariableFixed>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// Children are written Keyword first, then Value, and CreateObject reads them back in
			/// that order; changing one order without the other swaps them on read.
			/// </summary>
			protected override void WriteChildren(OraVariableFixed node, SerializerContext ctx)
			{
				ctx.Write(node.Keyword);
				ctx.Write(node.Value);
			}

			/// <summary>
			/// Uses the filler constructor, so deserialized members are not null-checked.
			/// </summary>
			protected override OraVariableFixed CreateObject(SerializerContext ctx)
			{
				return new OraVariableFixed(
				(OraVariableFixedKeyword)ctx.Read(),
				(Miberia.AnsiSql.AST.SqlLiteral)ctx.Read(),
				0);
			}
		}
		#endregion

		#region Builder
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraVariableFixed>
		{
			/// <summary>
			/// Starting from an origin copies its members, so the getters show the current values
			/// before any setter runs.
			/// </summary>
			public Builder(OraVariableFixed origin = null)
				: base(origin)
			{
				if (Origin != null)
				{
					keyword = Origin.Keyword;
					value = Origin.Value;
				}
			}

			public override int TypeId
			{
				get { return OraConstants.VariableFixed; }
			}
			private OraVariableFixedKeyword keyword;
			public OraVariableFixedKeyword Keyword
			{
				get { return keyword; }
				set
				{
					// Null is rejected only when the builder has no origin. With an origin, null
					// means keep the origin's Keyword, because BuildImpl passes it to Copy.
					if (Origin == null && value == null) throw new System.ArgumentNullException("value", "Keyword value can't be null.");
					keyword = value;
					SetModified();
				}
			}
			private Miberia.AnsiSql.AST.SqlLiteral value;
			public Miberia.AnsiSql.AST.SqlLiteral Value
			{
				get { return value; }
				set
				{
					if (Origin == null && value == null) throw new System.ArgumentNullException("value", "Value value can't be null.");
					this.value = value;
					SetModified();
				}
			}
			/// <summary>
			/// With an origin holding Keyword K and Value V, where only Value was set to V2, this
			/// calls Origin.Copy(K, V2, token) and returns a new node. Without an origin it builds
			/// from the set fields, and an ArgumentNullException is rethrown as the exception
			/// GetMissingMemberException makes from it.
			/// </summary>
			protected override OraVariableFixed BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(keyword, value, CopyTrackerToken);
				}
				else
				{
					try
					{
						return OraEmit.Instance.VariableFixed(keyword, value);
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

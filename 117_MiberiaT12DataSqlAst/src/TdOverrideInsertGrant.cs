/*
 * Holds a grant item as an immutable syntax tree node with two keyword children: a TdKeyword in
 * Override, then an AnsiSql SqlKeyword in Insert. The internal constructors reject null children
 * before storing them. The protected constructors build error nodes from a location or from raw
 * text. The tree framework reads the children through GetSlot in a fixed order, and the nested
 * Serializer writes and reads them in that same order. Copy, Replace and the nested Builder get
 * new nodes from TdEmit, while the lazily created NodeFactory supplies error nodes and builders.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Both children are readonly, so a change means a new node from Copy, Replace or Builder,
	/// never an edit of this one.
	/// </summary>
	public class TdOverrideInsertGrant : TdCompound, ISqlGrant
	{
		public readonly TdKeyword Override;
		public readonly global::Miberia.AnsiSql.AST.SqlKeyword Insert;
		public const string NodeName = "OverrideInsertGrant";
		private static readonly global::Zenletia.Common.Nil InitToken;

		[ExcludeFromCodeCoverage]
		internal TdOverrideInsertGrant(TdKeyword @override, global::Miberia.AnsiSql.AST.SqlKeyword insert)
		 : this(TdOverrideInsertGrant.MemberValidation(@override, insert) ? @override : null, insert, 0)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException naming the first null child, checking Override before
		/// Insert; with both null the reported name is "Override". It returns a bool only so it can
		/// run inside a constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdKeyword @override, global::Miberia.AnsiSql.AST.SqlKeyword insert)
		{
			var name = @override == null ? "Override" : insert == null ? "Insert" : null;
			if (name != null)
			{
				throw new global::System.ArgumentNullException(name, "TdOverrideInsertGrant must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only tells this overload apart from the internal two-argument one and
		/// is ignored; the base gets 0 instead of a location. Serializer.CreateObject calls it too,
		/// so deserialized children skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdOverrideInsertGrant(TdKeyword @override, global::Miberia.AnsiSql.AST.SqlKeyword insert, int __filler)
		 : base(0)
		{
			this.Override = @override;
			this.Insert = insert;
		}

		/// <summary>
		/// Same null check as the first constructor, but the node keeps the given location and the
		/// base receives isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdOverrideInsertGrant(TdKeyword @override, global::Miberia.AnsiSql.AST.SqlKeyword insert, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
		 : this(ref locationInfo, TdOverrideInsertGrant.MemberValidation(@override, insert) ? @override : null, insert)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdOverrideInsertGrant(ref global::Zenletia.Common.AST.LocationInfo locationInfo, TdKeyword @override, global::Miberia.AnsiSql.AST.SqlKeyword insert)
		 : base(ref locationInfo, false)
		{
			this.Override = @override;
			this.Insert = insert;
		}

		[ExcludeFromCodeCoverage]
		protected TdOverrideInsertGrant(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		 : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node from raw text; both children are left null, so code reading Override or
		/// Insert on such nodes must allow null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdOverrideInsertGrant(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
		 : base(text)
		{
		}

		/// <summary>
		/// Error node from a location alone; the base receives isError true and both children stay
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdOverrideInsertGrant(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
		 : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdOverrideInsertGrant(global::Zenletia.Common.AST.PlainAtom node)
		 : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : global::Zenletia.Common.AST.Factory<TdOverrideInsertGrant,TdOverrideInsertGrant.Builder>
		{
			protected override TdOverrideInsertGrant CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
			{
				return new TdOverrideInsertGrant(ref location);
			}

			protected override TdOverrideInsertGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdOverrideInsertGrant(text);
			}

			public override global::Miberia.T12Data.Sql.Ast.TdOverrideInsertGrant.Builder CreateBuilder(TdOverrideInsertGrant node)
			{
				return new global::Miberia.T12Data.Sql.Ast.TdOverrideInsertGrant.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdConstants.OverrideInsertGrant;
			}
		}

		/// <summary>
		/// Index 0 gives Override and 1 gives Insert, and any other index throws. SlotCount must
		/// therefore stay 2, and this order must match Serializer.WriteChildren.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(this.Override);
			}
			if (index == 1)
			{
				return slot.Fill(this.Insert);
			}
			throw new global::System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		[ExcludeFromCodeCoverage]
		public static global::Zenletia.Common.AST.Factory<TdOverrideInsertGrant,TdOverrideInsertGrant.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new TdOverrideInsertGrant.NodeFactory());
			}
		}

		private static TdOverrideInsertGrant.NodeFactory factory;

		/// <summary>
		/// Passes this node's children to TdEmit, then hands the new node and the optional token
		/// source to TrackCopy. Builder.BuildImpl calls this with its CopyTrackerToken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdOverrideInsertGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateOverrideInsertGrant(this.Override, this.Insert);
			base.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Each child passes through ctx.Apply before a new node is emitted, so the result may hold
		/// replaced children while this node keeps its own.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			return global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateOverrideInsertGrant(ctx.Apply(this.Override), ctx.Apply(this.Insert));
		}

		[ExcludeFromCodeCoverage]
		public override global::Zenletia.Common.AST.LanguageServices Services
		{
			get
			{
				return global::Miberia.T12Data.Sql.Ast.TdLanguageServices.Instance;
			}
		}

		private const long uniqueKey = 639276723623701196L;

		/// <summary>
		/// Exported through MEF as ISerializerDelegate so a composition container can find it; Key
		/// returns uniqueKey.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : TdOverrideInsertGrant.CompoundSerializer<TdOverrideInsertGrant>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(TdOverrideInsertGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Override);
				ctx.Write(node.Insert);
			}

			/// <summary>
			/// Reads Override and then Insert, because C# evaluates arguments left to right, which
			/// matches the WriteChildren order. A stored value of another type makes the cast throw
			/// InvalidCastException.
			/// </summary>
			protected override TdOverrideInsertGrant CreateObject(SerializerContext ctx)
			{
				return new TdOverrideInsertGrant((TdKeyword)ctx.Read(),(global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Runs once before first use of the type, reading TdLanguageServices.InitToken so that
		/// type is initialised by then.
		/// </summary>
		static TdOverrideInsertGrant()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		public class Builder : global::Zenletia.Common.AST.CompoundBuilder<TdOverrideInsertGrant>
		{
			public Builder(TdOverrideInsertGrant origin = null) : base(origin)
			{
			}

			public override int TypeId
			{
				get
				{
					return global::Miberia.T12Data.Sql.Ast.TdConstants.OverrideInsertGrant;
				}
			}

			/// <summary>
			/// With an Origin set, the result is a tracked copy of it. Otherwise TdEmit builds the
			/// node from Comments, and an ArgumentNullException from that call is rethrown as the
			/// builder's missing-member exception.
			/// </summary>
			protected override TdOverrideInsertGrant BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.OverrideInsertGrant(Comments);
				}
				catch (global::System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}

}

/*
 * Holds a grant item as an immutable syntax tree node with two keyword children: a TdKeyword in
 * Override, then an AnsiSql SqlKeyword in Select. The internal constructors refuse null children,
 * and the protected constructors build error nodes from a location or from raw text. The tree
 * framework walks the children through GetSlot in a fixed order, and the nested Serializer uses
 * that same order for writing and reading. Copy, Replace and the nested Builder get new nodes from
 * TdEmit, and the lazily created NodeFactory supplies error nodes and builders.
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
	/// With readonly children, any change yields a new node from Copy, Replace or Builder rather
	/// than an edit.
	/// </summary>
	public class TdOverrideSelectGrant : TdCompound, ISqlGrant
	{
		public readonly TdKeyword Override;
		public readonly global::Miberia.AnsiSql.AST.SqlKeyword Select;
		public const string NodeName = "OverrideSelectGrant";
		private static readonly global::Zenletia.Common.Nil InitToken;

		[ExcludeFromCodeCoverage]
		internal TdOverrideSelectGrant(TdKeyword @override, global::Miberia.AnsiSql.AST.SqlKeyword select)
		 : this(TdOverrideSelectGrant.MemberValidation(@override, select) ? @override : null, select, 0)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException naming the first null child, with Override tested before
		/// Select; if both are null the name is "Override". Returning bool allows use inside a
		/// constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdKeyword @override, global::Miberia.AnsiSql.AST.SqlKeyword select)
		{
			var name = @override == null ? "Override" : select == null ? "Select" : null;
			if (name != null)
			{
				throw new global::System.ArgumentNullException(name, "TdOverrideSelectGrant must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int argument only distinguishes this overload and is ignored, and the base receives
		/// 0 rather than a location. Serializer.CreateObject also calls it, so deserialized
		/// children bypass MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdOverrideSelectGrant(TdKeyword @override, global::Miberia.AnsiSql.AST.SqlKeyword select, int __filler)
		 : base(0)
		{
			this.Override = @override;
			this.Select = select;
		}

		/// <summary>
		/// Same null check as above, keeping the given location; the base receives isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdOverrideSelectGrant(TdKeyword @override, global::Miberia.AnsiSql.AST.SqlKeyword select, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
		 : this(ref locationInfo, TdOverrideSelectGrant.MemberValidation(@override, select) ? @override : null, select)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdOverrideSelectGrant(ref global::Zenletia.Common.AST.LocationInfo locationInfo, TdKeyword @override, global::Miberia.AnsiSql.AST.SqlKeyword select)
		 : base(ref locationInfo, false)
		{
			this.Override = @override;
			this.Select = select;
		}

		[ExcludeFromCodeCoverage]
		protected TdOverrideSelectGrant(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		 : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text; both children stay null, so readers of Override or
		/// Select must expect null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdOverrideSelectGrant(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
		 : base(text)
		{
		}

		/// <summary>
		/// Error node with only a location; the base receives isError true and the children are
		/// left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdOverrideSelectGrant(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
		 : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdOverrideSelectGrant(global::Zenletia.Common.AST.PlainAtom node)
		 : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : global::Zenletia.Common.AST.Factory<TdOverrideSelectGrant,TdOverrideSelectGrant.Builder>
		{
			protected override TdOverrideSelectGrant CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
			{
				return new TdOverrideSelectGrant(ref location);
			}

			protected override TdOverrideSelectGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdOverrideSelectGrant(text);
			}

			public override global::Miberia.T12Data.Sql.Ast.TdOverrideSelectGrant.Builder CreateBuilder(TdOverrideSelectGrant node)
			{
				return new global::Miberia.T12Data.Sql.Ast.TdOverrideSelectGrant.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdConstants.OverrideSelectGrant;
			}
		}

		/// <summary>
		/// Index 0 returns Override and 1 returns Select, and other indexes throw. SlotCount
		/// therefore stays 2, and this order must match Serializer.WriteChildren.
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
				return slot.Fill(this.Select);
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
		public static global::Zenletia.Common.AST.Factory<TdOverrideSelectGrant,TdOverrideSelectGrant.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new TdOverrideSelectGrant.NodeFactory());
			}
		}

		private static TdOverrideSelectGrant.NodeFactory factory;

		/// <summary>
		/// Asks TdEmit for a new node with this node's children, then gives it and the optional
		/// token source to TrackCopy. Builder.BuildImpl passes its CopyTrackerToken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdOverrideSelectGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateOverrideSelectGrant(this.Override, this.Select);
			base.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies ctx to each child before emitting, so the new node may hold replaced children
		/// while this node keeps its own.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			return global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateOverrideSelectGrant(ctx.Apply(this.Override), ctx.Apply(this.Select));
		}

		[ExcludeFromCodeCoverage]
		public override global::Zenletia.Common.AST.LanguageServices Services
		{
			get
			{
				return global::Miberia.T12Data.Sql.Ast.TdLanguageServices.Instance;
			}
		}

		private const long uniqueKey = 639276723623703235L;

		/// <summary>
		/// Exported via MEF as ISerializerDelegate so composition can locate it; Key reports
		/// uniqueKey.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : TdOverrideSelectGrant.CompoundSerializer<TdOverrideSelectGrant>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(TdOverrideSelectGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Override);
				ctx.Write(node.Select);
			}

			/// <summary>
			/// Because C# evaluates arguments left to right, Override is read before Select, the
			/// same order WriteChildren writes. A value of another type makes the cast throw
			/// InvalidCastException.
			/// </summary>
			protected override TdOverrideSelectGrant CreateObject(SerializerContext ctx)
			{
				return new TdOverrideSelectGrant((TdKeyword)ctx.Read(),(global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Executes once before first use of the type, reading TdLanguageServices.InitToken so that
		/// type is initialised by then.
		/// </summary>
		static TdOverrideSelectGrant()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		public class Builder : global::Zenletia.Common.AST.CompoundBuilder<TdOverrideSelectGrant>
		{
			public Builder(TdOverrideSelectGrant origin = null) : base(origin)
			{
			}

			public override int TypeId
			{
				get
				{
					return global::Miberia.T12Data.Sql.Ast.TdConstants.OverrideSelectGrant;
				}
			}

			/// <summary>
			/// With an Origin the result is its tracked copy. Otherwise TdEmit builds from
			/// Comments, and an ArgumentNullException it throws is rethrown as the builder's
			/// missing-member exception.
			/// </summary>
			protected override TdOverrideSelectGrant BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.OverrideSelectGrant(Comments);
				}
				catch (global::System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}

}

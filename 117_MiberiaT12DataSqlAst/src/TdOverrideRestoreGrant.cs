/*
 * Holds a grant item as an immutable syntax tree node with two TdKeyword children, Override
 * followed by Restore. The internal constructors reject null children, and the protected
 * constructors make error nodes from a location or from raw text. GetSlot exposes the children to
 * the tree framework in a fixed order, and the nested Serializer writes and reads them in the same
 * order. Copy, Replace and the nested Builder obtain new nodes from TdEmit, while the lazily
 * created NodeFactory supplies error nodes and builders.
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
	/// The children are readonly, so changes produce a new node through Copy, Replace or Builder.
	/// </summary>
	public class TdOverrideRestoreGrant : TdCompound, ISqlGrant
	{
		public readonly TdKeyword Override;
		public readonly TdKeyword Restore;
		public const string NodeName = "OverrideRestoreGrant";
		private static readonly global::Zenletia.Common.Nil InitToken;

		[ExcludeFromCodeCoverage]
		internal TdOverrideRestoreGrant(TdKeyword @override, TdKeyword restore)
		 : this(TdOverrideRestoreGrant.MemberValidation(@override,restore) ? @override : null, restore, 0)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException for the first null child, testing Override before Restore;
		/// with both null the name is "Override". The bool result lets it be called in a
		/// constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdKeyword @override, TdKeyword restore)
		{
			var name = @override == null ? "Override" : restore == null ? "Restore" : null;
			if (name != null)
			{
				throw new global::System.ArgumentNullException(name, "TdOverrideRestoreGrant must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The ignored int only separates this overload from the internal one, and the base gets 0
		/// instead of a location. Serializer.CreateObject uses it, so deserialized children are not
		/// passed through MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdOverrideRestoreGrant(TdKeyword @override, TdKeyword restore, int __filler)
		 : base(0)
		{
			this.Override = @override;
			this.Restore = restore;
		}

		/// <summary>
		/// Validates like the first constructor but keeps the given location; the base receives
		/// isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdOverrideRestoreGrant(TdKeyword @override, TdKeyword restore, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
		 : this(ref locationInfo, TdOverrideRestoreGrant.MemberValidation(@override,restore) ? @override : null, restore)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdOverrideRestoreGrant(ref global::Zenletia.Common.AST.LocationInfo locationInfo, TdKeyword @override, TdKeyword restore)
		 : base(ref locationInfo, false)
		{
			this.Override = @override;
			this.Restore = restore;
		}

		[ExcludeFromCodeCoverage]
		protected TdOverrideRestoreGrant(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		 : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node from raw text with both children left null; readers of Override or Restore
		/// must handle null here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdOverrideRestoreGrant(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
		 : base(text)
		{
		}

		/// <summary>
		/// Error node from a location alone; the base receives isError true and both children
		/// remain null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdOverrideRestoreGrant(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
		 : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdOverrideRestoreGrant(global::Zenletia.Common.AST.PlainAtom node)
		 : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : global::Zenletia.Common.AST.Factory<TdOverrideRestoreGrant,TdOverrideRestoreGrant.Builder>
		{
			protected override TdOverrideRestoreGrant CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
			{
				return new TdOverrideRestoreGrant(ref location);
			}

			protected override TdOverrideRestoreGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdOverrideRestoreGrant(text);
			}

			public override global::Miberia.T12Data.Sql.Ast.TdOverrideRestoreGrant.Builder CreateBuilder(TdOverrideRestoreGrant node)
			{
				return new global::Miberia.T12Data.Sql.Ast.TdOverrideRestoreGrant.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdConstants.OverrideRestoreGrant;
			}
		}

		/// <summary>
		/// Index 0 yields Override and 1 yields Restore, and any other index throws. This keeps
		/// SlotCount at 2, and the order has to agree with Serializer.WriteChildren.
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
				return slot.Fill(this.Restore);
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
		public static global::Zenletia.Common.AST.Factory<TdOverrideRestoreGrant,TdOverrideRestoreGrant.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new TdOverrideRestoreGrant.NodeFactory());
			}
		}

		private static TdOverrideRestoreGrant.NodeFactory factory;

		/// <summary>
		/// Gets a new node from TdEmit with this node's children, then passes it and the optional
		/// token source to TrackCopy. Builder.BuildImpl supplies its CopyTrackerToken here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdOverrideRestoreGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateOverrideRestoreGrant(this.Override, this.Restore);
			base.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Both children go through ctx.Apply first, so the emitted node may carry replacements
		/// while this one is unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			return global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateOverrideRestoreGrant(ctx.Apply(this.Override), ctx.Apply(this.Restore));
		}

		[ExcludeFromCodeCoverage]
		public override global::Zenletia.Common.AST.LanguageServices Services
		{
			get
			{
				return global::Miberia.T12Data.Sql.Ast.TdLanguageServices.Instance;
			}
		}

		private const long uniqueKey = 639276723623702205L;

		/// <summary>
		/// MEF exports this as ISerializerDelegate for discovery by a composition container; its
		/// Key is uniqueKey.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : TdOverrideRestoreGrant.CompoundSerializer<TdOverrideRestoreGrant>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(TdOverrideRestoreGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Override);
				ctx.Write(node.Restore);
			}

			/// <summary>
			/// Left-to-right argument evaluation reads Override and then Restore, matching
			/// WriteChildren. A value of another type makes the cast throw InvalidCastException.
			/// </summary>
			protected override TdOverrideRestoreGrant CreateObject(SerializerContext ctx)
			{
				return new TdOverrideRestoreGrant((TdKeyword)ctx.Read(),(TdKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Runs once before the type is first used and reads TdLanguageServices.InitToken, so that
		/// type is initialised by then.
		/// </summary>
		static TdOverrideRestoreGrant()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		public class Builder : global::Zenletia.Common.AST.CompoundBuilder<TdOverrideRestoreGrant>
		{
			public Builder(TdOverrideRestoreGrant origin = null) : base(origin)
			{
			}

			public override int TypeId
			{
				get
				{
					return global::Miberia.T12Data.Sql.Ast.TdConstants.OverrideRestoreGrant;
				}
			}

			/// <summary>
			/// An Origin gives a tracked copy of it. Without one, TdEmit builds from Comments, and
			/// its ArgumentNullException becomes the builder's missing-member exception.
			/// </summary>
			protected override TdOverrideRestoreGrant BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.OverrideRestoreGrant(Comments);
				}
				catch (global::System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}

}

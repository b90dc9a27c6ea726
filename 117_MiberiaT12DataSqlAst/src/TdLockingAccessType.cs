/*
 * Represents a locking-access node in the syntax tree: a TdLockingType whose only child is the
 * Access keyword. The internal constructors reject a null Access and then chain to protected
 * constructors that store it. The other constructors build error nodes from a location or from raw
 * text. Tree walkers read the child through GetSlot and SlotCount, and Copy and Replace build new
 * nodes through TdEmit.Instance. The nested Serializer persists the node and the nested Builder
 * edits it.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdLockingAccessType : TdLockingType
	{
		public readonly SqlKeyword Access;

		public const string NodeName = "LockingAccessType";
		private static NodeFactory factory;
		/// <summary>
		/// Identifies this node type in serialized data. The Serializer returns it as its Key, and
		/// the other locking node types each use a different value.
		/// </summary>
		private const long uniqueKey = 639276723624111621L;

		/// <summary>
		/// MemberValidation runs inside the chained-constructor argument, so a null access throws
		/// ArgumentNullException before the base constructor runs. Since it either throws or
		/// returns true, the null branch of the conditional is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdLockingAccessType(SqlKeyword access)
			: this(MemberValidation(access) ? access : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword access)
		{
			string name = access == null ? "Access" : null;
			if (name != null)
			{
				throw new ArgumentNullException(name, "TdLockingAccessType must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only separates this overload from the validating one. It stores access
		/// as given with no null check, and it is the constructor the Serializer uses when
		/// rebuilding a node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdLockingAccessType(SqlKeyword access, int __filler)
			: base(0)
		{
			Access = access;
		}

		[ExcludeFromCodeCoverage]
		internal TdLockingAccessType(SqlKeyword access, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(access) ? access : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLockingAccessType(ref LocationInfo locationInfo, SqlKeyword access)
			: base(ref locationInfo, false)
		{
			Access = access;
		}

		/// <summary>
		/// This and the following constructors create error nodes. They pass a location or raw text
		/// to the base and leave Access unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdLockingAccessType(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdLockingAccessType(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdLockingAccessType(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLockingAccessType(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.LockingAccessType; }
		}

		/// <summary>
		/// Slot 0 is the only child and any other index throws, which matches a SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill((Atom)Access);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		/// <summary>
		/// The NodeFactory is created on first access and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdLockingAccessType, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Builds a new node with the same Access through TdEmit.Instance, then records the link
		/// from this node to the copy with TrackCopy, using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdLockingAccessType Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdLockingAccessType copy = TdEmit.Instance.CreateLockingAccessType(Access);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Passes Access through the replacer and builds a new node from the result, leaving this
		/// node unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateLockingAccessType(ctx.Apply<SqlKeyword>(Access));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdLockingAccessType, Builder>
		{
			protected override TdLockingAccessType CreateErrorNode(ref LocationInfo location)
			{
				return new TdLockingAccessType(ref location);
			}

			protected override TdLockingAccessType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdLockingAccessType(text);
			}

			public override Builder CreateBuilder(TdLockingAccessType node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdLockingAccessType>
		{
			public override long Key
			{
				get { return TdLockingAccessType.uniqueKey; }
			}

			/// <summary>
			/// Writes the single child. CreateObject reads it back in the same position.
			/// </summary>
			protected override void WriteChildren(TdLockingAccessType node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Access);
			}

			protected override TdLockingAccessType CreateObject(SerializerContext ctx)
			{
				return new TdLockingAccessType((SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdLockingAccessType>
		{
			public Builder(TdLockingAccessType origin = null)
				: base(origin)
			{
			}

			public override int TypeId
			{
				get { return TdConstants.LockingAccessType; }
			}

			/// <summary>
			/// An existing origin is copied. Otherwise a node is emitted with the builder's
			/// comments, and an ArgumentNullException is rethrown as the builder's missing-member
			/// exception.
			/// </summary>
			protected override TdLockingAccessType BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.LockingAccessType(Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}

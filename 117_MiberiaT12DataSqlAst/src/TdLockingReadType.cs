/*
 * Models a locking-read node with a required Read keyword and an optional Override keyword. The
 * internal constructors reject a null Read and then chain to protected ones that store both
 * values. The remaining constructors create error nodes. GetSlot exposes Read as slot 0 and
 * Override as slot 1, and Copy and Replace build new nodes through TdEmit.Instance. The nested
 * Builder treats Override as a three-state flag, where null means "keep what the origin has".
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
	public class TdLockingReadType : TdLockingType
	{
		public readonly TdKeyword Read;
		/// <summary>
		/// An absent Override is an empty Option rather than null, so only Read goes through
		/// MemberValidation.
		/// </summary>
		public readonly Option<TdKeyword> Override;

		public const string NodeName = "LockingReadType";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723624112644L;

		/// <summary>
		/// Only Read is checked; Override is passed on unchanged. A null read throws
		/// ArgumentNullException naming "Read" before the base constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdLockingReadType(TdKeyword read, Option<TdKeyword> @override)
			: this(MemberValidation(read) ? read : null, @override, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdKeyword read)
		{
			string name = read == null ? "Read" : null;
			if (name != null)
			{
				throw new ArgumentNullException(name, "TdLockingReadType must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only separates this overload. It stores both values without checking
		/// them, and the Serializer uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdLockingReadType(TdKeyword read, Option<TdKeyword> @override, int __filler)
			: base(0)
		{
			Read = read;
			Override = @override;
		}

		[ExcludeFromCodeCoverage]
		internal TdLockingReadType(TdKeyword read, Option<TdKeyword> @override, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(read) ? read : null, @override)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLockingReadType(ref LocationInfo locationInfo, TdKeyword read, Option<TdKeyword> @override)
			: base(ref locationInfo, false)
		{
			Read = read;
			Override = @override;
		}

		[ExcludeFromCodeCoverage]
		protected TdLockingReadType(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdLockingReadType(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdLockingReadType(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLockingReadType(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.LockingReadType; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill((Atom)Read);
			}
			// Slot 1 is filled by the Option itself, which decides how an empty Override is
			// reported.
			if (index == 1)
			{
				return Override.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdLockingReadType, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public TdLockingReadType Copy(bool? @override = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdLockingReadType copy = TdEmit.Instance.CreateLockingReadType(
				Read,
				@override.HasValue
					? @override.Value ? (Option<TdKeyword>)(TdKeyword)Keyword.Override : (Option<TdKeyword>)Option.Empty
					: Override);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Both children pass through the replacer, and a new node is built from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateLockingReadType(ctx.Apply<TdKeyword>(Read), ctx.Apply<TdKeyword>(Override));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdLockingReadType, Builder>
		{
			protected override TdLockingReadType CreateErrorNode(ref LocationInfo location)
			{
				return new TdLockingReadType(ref location);
			}

			protected override TdLockingReadType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdLockingReadType(text);
			}

			public override Builder CreateBuilder(TdLockingReadType node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdLockingReadType>
		{
			public override long Key
			{
				get { return TdLockingReadType.uniqueKey; }
			}

			/// <summary>
			/// Read is written first and the Override option second. CreateObject reads them back
			/// in that same order.
			/// </summary>
			protected override void WriteChildren(TdLockingReadType node, SerializerContext ctx)
			{
				ctx.Write<TdKeyword>(node.Read);
				node.Override.Serialize(ctx);
			}

			protected override TdLockingReadType CreateObject(SerializerContext ctx)
			{
				return new TdLockingReadType((TdKeyword)ctx.Read(), Option<TdKeyword>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdLockingReadType>
		{
			/// <summary>
			/// Null leaves the origin's Override as it is. True or false forces it on or off when
			/// the node is built.
			/// </summary>
			private bool? @override;

			public Builder(TdLockingReadType origin = null)
				: base(origin)
			{
				// If the origin has an Override, the flag starts as true. Otherwise it stays null,
				// and Copy then keeps the origin's empty Override.
				if (origin != null)
				{
					if (origin.Override.HasValue)
					{
						@override = origin.Override.HasValue;
					}
				}
			}

			public override int TypeId
			{
				get { return TdConstants.LockingReadType; }
			}

			public bool? Override
			{
				get { return @override; }
				// Assigning any value, including null, marks the builder modified.
				set
				{
					@override = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, the flag is passed to Copy. Without one, the flag and comments go to
			/// TdEmit.Instance.LockingReadType, and an ArgumentNullException is rethrown as the
			/// builder's missing-member exception.
			/// </summary>
			protected override TdLockingReadType BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(@override, CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.LockingReadType(@override, Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}

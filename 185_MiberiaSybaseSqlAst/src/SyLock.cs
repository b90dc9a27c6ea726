/*
 * Models a create-table option made of a Lock keyword and a lock-type keyword. Construction, slot
 * access, replacement and serialization all keep the order Lock, then LockType. The internal
 * constructors reject a null child, while the error-node overloads set none. The Builder edits
 * only LockType, and when it edits an existing node a null LockType means the origin's value is
 * kept.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Sybase.Sql.Ast
{
	public class SyLock : SyCompound, ISqlCreateTableOption
	{

		public readonly SyKeyword Lock;
		public readonly SyLockTypeKeyword LockType;
		public const string NodeName = "Lock";
		private static NodeFactory factory;
		
		internal SyLock(SyKeyword @lock, SyLockTypeKeyword lockType) 
			: this(MemberValidation(@lock, lockType) ? @lock : default(SyKeyword), lockType, 0)
		{
		}
		
		private static bool MemberValidation(SyKeyword @lock, SyLockTypeKeyword lockType)
		{
			// Lock is checked first, so with both null the exception names "Lock" (nameof yields
			// that same text).
			String missingMember = @lock == default(SyKeyword) ? nameof(Lock) : lockType == default(SyLockTypeKeyword) ? "LockType" : default(String);
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "SyLock must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// No validation here; the Serializer creates nodes through this overload.
		/// </summary>
		protected SyLock(SyKeyword @lock, SyLockTypeKeyword lockType, int __filler) : base(0)
		{
			Lock = @lock;
			LockType = lockType;
		}

		internal SyLock(SyKeyword @lock, SyLockTypeKeyword lockType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@lock, lockType) ? @lock : default(SyKeyword), lockType)
		{
		}
		
		protected SyLock(ref LocationInfo locationInfo, SyKeyword @lock, SyLockTypeKeyword lockType) : base(ref locationInfo, false)
		{
			Lock = @lock;
			LockType = lockType;
		}
		
		/// <summary>
		/// This and the following error-node constructors leave Lock and LockType null.
		/// </summary>
		protected SyLock(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		protected internal SyLock(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		protected internal SyLock(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		protected SyLock(PlainAtom node) : base(node)
		{
		}
		
		protected override Int32 AstType
		{
			get { return SyConstants.Lock; }
		}

		/// <summary>
		/// Index 0 is Lock and 1 is LockType; any other index throws, matching SlotCount of 2.
		/// </summary>
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(Lock);
			case 1: return slot.Fill(LockType);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		protected override Int32 SlotCount
		{
			get { return 2; }
		}
		public static new Factory<SyLock, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		private sealed class NodeFactory : Factory<SyLock, Builder>
		{
			protected override SyLock CreateErrorNode(ref LocationInfo location)
			{
				return new SyLock(ref location);
			}
			
			protected override SyLock CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SyLock(text);
			}
			
			public override Builder CreateBuilder(SyLock node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// A null lockType keeps the current one, so Copy() with no arguments rebuilds from both
		/// existing keywords before TrackCopy runs.
		/// </summary>
		public SyLock Copy(SyLockTypeKeyword lockType = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SyLock result = SyEmit.Instance.CreateLock(Lock, lockType ?? LockType);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		protected override Compound Replace(ReplacerContext ctx)
		{
			return (SyEmit.Instance.CreateLock(ctx.Apply(Lock), ctx.Apply(LockType)));
		}
		
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : CompoundSerializer<SyLock>
		{
			
			public override Int64 Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(SyLock node, SerializerContext ctx)
			{
				ctx.Write(node.Lock);
				ctx.Write(node.LockType);
			}

			/// <summary>
			/// Reads in the same order WriteChildren wrote, and uses the filler overload, which
			/// skips validation.
			/// </summary>
			protected override SyLock CreateObject(SerializerContext ctx)
			{
				return new SyLock((SyKeyword)ctx.Read(), (SyLockTypeKeyword)ctx.Read(), 0);
			}
		}
		private const long uniqueKey = 639276723919638323L;
		
		public new class Builder : CompoundBuilder<SyLock>
		{
			
			/// <summary>
			/// Seeds lockType from the origin, so LockType reads the current value before any edit.
			/// </summary>
			public Builder(SyLock origin = null) : base(origin)
			{
				if (origin != null)
				{
					lockType = origin.LockType;
				}
			}
			
			public override Int32 TypeId
			{
				get { return SyConstants.Lock; }
			}
			
			private SyLockTypeKeyword lockType;
			
			public SyLockTypeKeyword LockType
			{
				get
				{
					return lockType;
				}
				set
				{
					// Null is accepted only when an origin exists, where BuildImpl's Copy then
					// falls back to the origin's LockType. Every successful set calls SetModified,
					// even when the value is unchanged.
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "LockType value can't be null.");
					lockType = value;
					SetModified();
				}
			}
			
			/// <summary>
			/// Without an origin, lockType is still null if it was never set. It goes to
			/// SyEmit.Lock with Comments, and any ArgumentNullException is turned into a
			/// missing-member exception.
			/// </summary>
			protected override SyLock BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(lockType, CopyTrackerToken);
				}
				else
				{
					try
					{
						return SyEmit.Instance.Lock(lockType, Comments);
					}
					catch (ArgumentNullException ane)
					{
						throw this.GetMissingMemberException(ane);
					}
				}
			}
		}
	}
}

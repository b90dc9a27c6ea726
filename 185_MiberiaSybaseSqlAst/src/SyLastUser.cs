/*
 * Models an expression node made of two keywords, Last and User. Its internal constructors reject
 * a null keyword, while the error-node constructors leave both unset. GetSlot, Replace, Copy and
 * the Serializer all use the order Last, then User. The Builder has no editable members: it either
 * copies an origin node or asks SyEmit for a new one, passing only the builder's Comments.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Sybase.Sql.Ast
{
	public class SyLastUser : SqlExpr, ISyAst
	{

		public readonly SqlKeyword Last;
		public readonly SqlKeyword User;
		public const string NodeName = "LastUser";
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Fixed at Atomic for every instance, whatever its keywords are.
		/// </summary>
		protected override Precedence Precedence => Precedence.Atomic;
		
		static SyLastUser()
		{
			InitToken = SyLanguageServices.InitToken;
		}
		
		/// <summary>
		/// MemberValidation throws or returns true, so last is always forwarded unchanged to the
		/// filler overload.
		/// </summary>
		internal SyLastUser(SqlKeyword last, SqlKeyword user) 
			: this(MemberValidation(last, user) ? last : default(SqlKeyword), user, 0)
		{
		}
		
		private static bool MemberValidation(SqlKeyword last, SqlKeyword user)
		{
			// Last is checked before User, so when both are null the exception names "Last".
			String missingMember = last == default(SqlKeyword) ? "Last" : user == default(SqlKeyword) ? "User" : default(String);
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "SyLastUser must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// Skips validation; the Serializer rebuilds nodes through this overload.
		/// </summary>
		protected SyLastUser(SqlKeyword last, SqlKeyword user, int __filler) : base(0)
		{
			Nil _ = InitToken;
			Last = last;
			User = user;
		}

		internal SyLastUser(SqlKeyword last, SqlKeyword user, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(last, user) ? last : default(SqlKeyword), user)
		{
		}
		
		protected SyLastUser(ref LocationInfo locationInfo, SqlKeyword last, SqlKeyword user) : base(ref locationInfo, false)
		{
			Nil _ = InitToken;
			Last = last;
			User = user;
		}
		
		/// <summary>
		/// This and the following error-node constructors leave Last and User null.
		/// </summary>
		protected SyLastUser(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			Nil _ = InitToken;
		}
		
		protected internal SyLastUser(Sequence<PlainAtom> text) : base(text)
		{
			Nil _ = InitToken;
		}
		
		protected internal SyLastUser(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			Nil _ = InitToken;
		}
		
		protected SyLastUser(PlainAtom node) : base(node)
		{
			Nil _ = InitToken;
		}
		
		protected override Int32 AstType
		{
			get { return SyConstants.LastUser; }
		}

		/// <summary>
		/// Index 0 is Last and 1 is User; any other index throws, matching SlotCount of 2.
		/// </summary>
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(Last);
			case 1: return slot.Fill(User);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		protected override Int32 SlotCount
		{
			get { return 2; }
		}
		public static new Factory<SyLastUser, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		private sealed class NodeFactory : Factory<SyLastUser, Builder>
		{
			protected override SyLastUser CreateErrorNode(ref LocationInfo location)
			{
				return new SyLastUser(ref location);
			}
			
			protected override SyLastUser CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SyLastUser(text);
			}
			
			public override Builder CreateBuilder(SyLastUser node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Rebuilds the node from the same two keywords through SyEmit and passes the result to
		/// TrackCopy with the optional token source.
		/// </summary>
		public SyLastUser Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SyLastUser result = SyEmit.Instance.CreateLastUser(Last, User);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		protected override Compound Replace(ReplacerContext ctx)
		{
			return (SyEmit.Instance.CreateLastUser(ctx.Apply(Last), ctx.Apply(User)));
		}

		public override LanguageServices Services
		{
			get { return SyLanguageServices.Instance; }
		}

		
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : CompoundSerializer<SyLastUser>
		{
			
			public override Int64 Key { get { return uniqueKey; } }
			
			/// <summary>
			/// Write order here and read order in CreateObject must match: Last, then User.
			/// </summary>
			protected override void WriteChildren(SyLastUser node, SerializerContext ctx)
			{
				ctx.Write(node.Last);
				ctx.Write(node.User);
			}

			protected override SyLastUser CreateObject(SerializerContext ctx)
			{
				return new SyLastUser((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
		private const long uniqueKey = 639276723919636890L;
		
		public new class Builder : CompoundBuilder<SyLastUser>
		{
			
			public Builder(SyLastUser origin = null) : base(origin)
			{
			}
			
			public override Int32 TypeId
			{
				get { return SyConstants.LastUser; }
			}
			
			/// <summary>
			/// Nothing comes from builder members. An origin is copied as it is; otherwise
			/// SyEmit.LastUser receives only Comments, and an ArgumentNullException from it becomes
			/// a missing-member exception.
			/// </summary>
			protected override SyLastUser BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				else
				{
					try
					{
						return SyEmit.Instance.LastUser(Comments);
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

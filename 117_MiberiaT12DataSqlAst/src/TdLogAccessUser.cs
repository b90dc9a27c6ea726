/*
 * Defines an AST node holding a keyword and a name, with the construction, slot access, copying,
 * replacement, serialization and builder support its node framework expects. The internal
 * constructors validate both children through MemberValidation and then chain to protected
 * constructors that only assign the fields. The error and text constructors leave both fields
 * null. Serializer writes User then Name and reads them back in that order. Builder edits only
 * Name, and it either copies an origin node or asks TdEmit.Instance for a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdLogAccessUser: TdLogAccessObject
	{
		public readonly SqlKeyword User;
		public readonly SqlName Name;

		public const string NodeName = "LogAccessUser";

		/// <summary>
		/// Validation runs inside the constructor initializer. MemberValidation either throws or
		/// returns true, so the conditional always forwards user unchanged to the assigning
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdLogAccessUser(SqlKeyword user, SqlName name)
			: this(MemberValidation(user, name) ? user : null, name, 0)
		{
		}

		/// <summary>
		/// User is checked before Name, so the exception names "User" when both are null and names
		/// "Name" when only name is null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword user, SqlName name)
		{
			string memberName = (user == null) ? "User" : (name == null) ? "Name" : null;
			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, "TdLogAccessUser must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only separates this unchecked, location-free overload from the
		/// validated internal one with the same first two parameters. The serializer calls this
		/// overload directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdLogAccessUser(SqlKeyword user, SqlName name, int __filler)
			: base(0)
		{
			User = user;
			Name = name;
		}

		[ExcludeFromCodeCoverage]
		internal TdLogAccessUser(SqlKeyword user, SqlName name, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(user, name) ? user : null, name)
		{
		}

		/// <summary>
		/// This constructor passes isError as false to the base, unlike the location-only overload
		/// below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdLogAccessUser(ref LocationInfo locationInfo, SqlKeyword user, SqlName name)
			: base(ref locationInfo, false)
		{
			User = user;
			Name = name;
		}

		[ExcludeFromCodeCoverage]
		protected TdLogAccessUser(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdLogAccessUser(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds an error node: isError is passed as true, and User and Name stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdLogAccessUser(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLogAccessUser(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.LogAccessUser; }
		}

		/// <summary>
		/// Slot 0 is User and slot 1 is Name; any other index throws. SlotCount must stay at 2 to
		/// match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(User);
			if (index == 1) return slot.Fill(Name);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static Factory<TdLogAccessUser, Builder> factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdLogAccessUser, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Always keeps the existing User keyword. A null name argument keeps the current Name, so
		/// Copy() with no arguments reproduces both children, and TrackCopy then records the copy
		/// against the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdLogAccessUser Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TdEmit.Instance.CreateLogAccessUser(
				this.User,
				name ?? this.Name);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Passes each child through ctx.Apply and rebuilds the node through TdEmit.Instance from
		/// the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateLogAccessUser(
				ctx.Apply(User),
				ctx.Apply(Name));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdLogAccessUser, Builder>
		{
			protected override TdLogAccessUser CreateErrorNode(ref LocationInfo location)
			{
				return new TdLogAccessUser(ref location);
			}

			protected override TdLogAccessUser CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdLogAccessUser(text);
			}

			public override Builder CreateBuilder(TdLogAccessUser node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Returned by Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723623762790L;

		/// <summary>
		/// The Export attribute publishes this class as an ISerializerDelegate for MEF composition.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<TdLogAccessUser>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TdLogAccessUser node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.User);
				ctx.Write<SqlName>(node.Name);
			}

			/// <summary>
			/// Reads the children in the order WriteChildren wrote them, User then Name. Changing
			/// one order without the other would make the casts receive the wrong child.
			/// </summary>
			protected override TdLogAccessUser CreateObject(SerializerContext ctx)
			{
				return new TdLogAccessUser(
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					0);
			}

		}

		/// <summary>
		/// Only Name is a builder member; the keyword cannot be set through this builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TdLogAccessUser>
		{
			public Builder(TdLogAccessUser origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.name.Value = origin.Name;
				}
			}

			public override int TypeId
			{ get { return TdConstants.LogAccessUser; } }

			public SqlName Name
			{
				get { return this.name.Value; }
				// Rejects null with ArgumentNullException before handing the value to the member.
				set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
			}

			private Member<SqlName> name;

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, m => ref m.name);
			}

			/// <summary>
			/// With an origin node, building copies it using the builder's current name and
			/// CopyTrackerToken, which keeps the origin's keyword. Without an origin, it asks
			/// TdEmit.Instance for a new node from the name and Comments. Any ArgumentNullException
			/// on that path is rethrown through GetMissingMemberException.
			/// </summary>
			protected override TdLogAccessUser BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						this.name.GetValue(),
						CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.LogAccessUser(
						this.name.GetValue(),
						Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}

/*
 * Models a two-keyword grant clause (Create and Session) as an immutable compound node. The
 * internal constructors reject null children before the protected constructors store them, while
 * the error constructors leave both children unset. Both children are exposed as slots 0 and 1,
 * serialized in that order, and rebuilt through OraEmit.Instance by Copy and Replace. The Builder
 * copies its origin or asks OraEmit for a fresh node with the builder's comments.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Represents a COMPOUND syntax node of type CreateSessionGrant.
	/// <code>
	/// SqlKeyword Create
	/// SqlKeyword Session
	/// </code>
	/// </summary>
	public class OraCreateSessionGrant : OraCompound, Miberia.AnsiSql.AST.ISqlGrant
	{
		/// <summary>
		/// Required keyword at slot 0, written first by the Serializer.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented")]
		public readonly Miberia.AnsiSql.AST.SqlKeyword Create;
		/// <summary>
		/// Required keyword at slot 1.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented")]
		public readonly Miberia.AnsiSql.AST.SqlKeyword Session;

		/// <summary>The syntax node type</summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore")]
		public const string NodeName = "CreateSessionGrant";

		/// <summary>
		/// The validation call in the initializer throws on a null child before any field is set.
		/// On success it forwards create unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		internal OraCreateSessionGrant(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword session)
			: this(MemberValidation(create, session) ? create : default(Miberia.AnsiSql.AST.SqlKeyword), session, 0)
		{
		}

		/// <summary>
		/// Checks Create first, so with both children null the exception names "Create".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword session)
		{
			string memberName = create == null ? "Create" : session == null ? "Session" : null;
			if (memberName != null)
				throw new System.ArgumentNullException(memberName, "OraCreateSessionGrant must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the children unchecked. The int only distinguishes this overload from the
		/// internal two-argument constructor, and deserialization calls it with 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected OraCreateSessionGrant(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword session, int __filler)
			: base(0)
		{
			Create = create;
			Session = session;
		}

		/// <summary>
		/// Validated constructor that also records the source location, with isError false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		internal OraCreateSessionGrant(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword session, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, session) ? create : default(Miberia.AnsiSql.AST.SqlKeyword), session)
		{
		}

		/// <summary>
		/// Protected constructor that stores the location and both children, passing isError false
		/// to the base.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected OraCreateSessionGrant(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword session)
			: base(ref locationInfo, false)
		{
			Create = create;
			Session = session;
		}

		/// <summary>
		/// Subclasses pick the error flag here; both children stay null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected OraCreateSessionGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node from text atoms, without children.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected internal OraCreateSessionGrant(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a location, always flagged as an error, used by NodeFactory.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected internal OraCreateSessionGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected OraCreateSessionGrant(PlainAtom node)
			: base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.CreateSessionGrant; } }

		/// <summary>
		/// Index 0 gives Create and index 1 gives Session, matching SlotCount of 2. Any other index
		/// throws ArgumentException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Create);
				case 1: return slot.Fill(Session);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; }}

		/// <summary>
		/// The factory is created on first access and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraCreateSessionGrant, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraCreateSessionGrant, Builder>
		{
			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			protected override OraCreateSessionGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraCreateSessionGrant(ref location);
			}

			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			protected override OraCreateSessionGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCreateSessionGrant(text);
			}

			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(OraCreateSessionGrant node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so a composition container can discover
		/// it; Key links stored data back to this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCreateSessionGrant>
		{
			[ExcludeFromCodeCoverage]
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(OraCreateSessionGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Create);
				ctx.Write(node.Session);
			}

			/// <summary>
			/// Left-to-right argument evaluation makes the first Read fill Create and the second
			/// fill Session.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			protected override OraCreateSessionGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraCreateSessionGrant((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Represents a builder for creating a syntax node of the type CreateSessionGrant.
		/// </summary>
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraCreateSessionGrant>
		{
			/// <param name="origin">The origin of the builder. This can be null.</param>
			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			public Builder(OraCreateSessionGrant origin = default(OraCreateSessionGrant))
				: base(origin)
			{
			}

			[ExcludeFromCodeCoverage]
			public override int TypeId { get { return OraConstants.CreateSessionGrant; } }

			/// <summary>
			/// With an origin, this returns a copy of it. Otherwise OraEmit builds a node carrying
			/// the comments, and an ArgumentNullException is turned into the missing-member
			/// exception.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			protected override OraCreateSessionGrant BuildImpl()
			{
				if(Origin != null) return Origin.Copy(this.CopyTrackerToken);
				try
				{
					return OraEmit.Instance.CreateSessionGrant(this.Comments);
				}
				catch (ArgumentNullException AE)
				{
					throw GetMissingMemberException(AE);
				}
			}

		}
		/// <summary>
		/// Rebuilds the node through OraEmit from the same children, then records the copy with
		/// TrackCopy against the optional token source.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		public OraCreateSessionGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraCreateSessionGrant copy = OraEmit.Instance.CreateCreateSessionGrant(Create, Session);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Passes both children through the replacer context and builds a new node; this node is
		/// left unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateCreateSessionGrant(ctx.Apply(Create), ctx.Apply(Session));
		}

		/// <summary>
		/// Serializer key for this node type, distinct from the other two here.
		/// </summary>
		private const long uniqueKey = 639276723779380605L;

		private static NodeFactory factory;
	}
}

/*
 * Models a syntax node that implements IPgLockOptions and holds two children: an SQL keyword named
 * Access and a Pg keyword named Exclusive. The internal constructors reject null members and then
 * chain to protected constructors that store them. Other constructors build error nodes that carry
 * no members. Copy and Replace both create new nodes through
 * PgEmit.Instance.CreateAccessExclusive, and the Builder either copies an origin node or emits a
 * new one. The nested Serializer writes and reads both children in one fixed order.
 */
#pragma warning disable 1591
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// Represents PgAccessExclusive ast node.
	/// </summary>
	public class PgAccessExclusive : PgCompound, IPgLockOptions
	{

		#region Public Constants

		/// <summary>
		/// Text name of this node kind; AstType and the builder's TypeId use the numeric
		/// PgConstants.AccessExclusive instead.
		/// </summary>
		public const string NodeName = "AccessExclusive";

		#endregion Public Constants

		#region Public Members

		/// <summary>
		/// Slot 0 child. The internal constructors check it for null, but error nodes leave it
		/// null.
		/// </summary>
		public readonly SqlKeyword Access;
		public readonly PgKeyword Exclusive;

		#endregion Public Members

		#region Initialization

		/// <summary>
		/// The conditional always yields access, because MemberValidation either throws or returns
		/// true; its only job is to run the null check before the protected constructor is entered.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgAccessExclusive(SqlKeyword access, PgKeyword exclusive) : this(MemberValidation(access, exclusive) ? access : null, exclusive, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword access, PgKeyword exclusive)
		{
			// Access is checked first, so when both members are null the exception names Access.
			string paramName = access == null ? "Access" :
				exclusive == null ? "Exclusive" : 
				null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, 
					"" + nameof(PgAccessExclusive) + " must not contain null members.");

			return true;
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgAccessExclusive(SqlKeyword access, PgKeyword exclusive, int __filler) : base(0)
		{
			// Stores members with no null check, because the serializer's CreateObject calls this
			// constructor directly.
			this.Access = access;
			this.Exclusive = exclusive;
		}

		/// <summary>
		/// Validates the same way as the plain internal constructor, then keeps the source location
		/// and passes false as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgAccessExclusive(SqlKeyword access, PgKeyword exclusive, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(access, exclusive) ? access : null, exclusive)
		{
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgAccessExclusive(ref LocationInfo locationInfo, SqlKeyword access, PgKeyword exclusive) : base(ref locationInfo, false)
		{
			this.Access = access;
			this.Exclusive = exclusive;
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgAccessExclusive(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgAccessExclusive(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgAccessExclusive(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
		{
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgAccessExclusive(PlainAtom node) : base(node)
		{
		}

		#endregion Initialization

		#region Polymorphism

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.AccessExclusive; } }

		/// <summary>
		/// Index 0 maps to Access and 1 to Exclusive, and any other index throws; SlotCount must
		/// stay 2 to match this switch.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Access);
				case 1: return slot.Fill(Exclusive);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		#endregion Polymorphism

		#region Factory Access

		static Factory<PgAccessExclusive, PgAccessExclusive.Builder> factory {get;set;}

		/// <summary>
		/// The NodeFactory is created on first read and then reused from the static property.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<PgAccessExclusive, PgAccessExclusive.Builder> Factory 
		{ 
			get { return factory ?? (factory = new NodeFactory()); } 
		}

		[ExcludeFromCodeCoverage]
		sealed class NodeFactory : Factory<PgAccessExclusive, PgAccessExclusive.Builder>
		{
			/// <summary>
			/// Error nodes made here have neither Access nor Exclusive set.
			/// </summary>
			protected override PgAccessExclusive CreateErrorNode(ref LocationInfo location)
			{
				return new PgAccessExclusive(ref location);
			}

			protected override PgAccessExclusive CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgAccessExclusive(text);
			}

			public override Builder CreateBuilder(PgAccessExclusive node)
			{
				return new Builder(node);
			}
		}

		#endregion Factory Access

		#region Emit

		[ExcludeFromCodeCoverage]
		public PgAccessExclusive Copy(
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Passes the current members to PgEmit, then TrackCopy links the new node to this one
			// using the optional token source.
			var copy = PgEmit.Instance.CreateAccessExclusive(
				this.Access,
				this.Exclusive);

			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Runs each child through ctx.Apply and emits a fresh node, leaving this node's
			// readonly fields as they were.
			return
				PgEmit.Instance.CreateAccessExclusive(
					ctx.Apply(this.Access),
					ctx.Apply(this.Exclusive));
		}

		#endregion Emit

		#region Serializer

		/// <summary>
		/// Identifies this node type in serialized data, so changing it would keep data written
		/// earlier from matching this serializer.
		/// </summary>
		private const long uniqueKey = 639276723731862834L;

		/// <summary>
		/// Exported as ISerializerDelegate so MEF composition can find it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgAccessExclusive>
		{
			public override long Key { get { return PgAccessExclusive.uniqueKey; } }

			protected override void WriteChildren(PgAccessExclusive node, SerializerContext ctx)
			{
				ctx.Write(node.Access);
				ctx.Write(node.Exclusive);
			}

			/// <summary>
			/// Reads Access and then Exclusive, the order WriteChildren wrote them, and uses the
			/// filler constructor, so deserialized members are not null-checked.
			/// </summary>
			protected override PgAccessExclusive CreateObject(SerializerContext ctx)
			{
				return new PgAccessExclusive(
					(SqlKeyword)ctx.Read(),
					(PgKeyword)ctx.Read(), 0);
			}
		}

		#endregion Serializer

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<PgAccessExclusive>
		{
			#region Constructor

			public Builder(PgAccessExclusive origin = null) : base(origin)
			{
			}

			#endregion Constructor

			#region Polymorphism

			public override int TypeId { get { return PgConstants.AccessExclusive; } }

			#endregion Polymorphism

			#region Transform

			protected override PgAccessExclusive BuildImpl()
			{
				// When an origin exists, the builder copies it and passes along its copy-tracker
				// token.
				if (Origin != null)
					return Origin.Copy(
						trackerTokenSource: CopyTrackerToken);

				try
				{
					// When there is no origin, only the comments are passed; an
					// ArgumentNullException raised during emission is rethrown as the builder's
					// missing-member exception.
					return PgEmit.Instance.AccessExclusive(comments: Comments);
				}
				catch (ArgumentNullException exp)
				{
					throw GetMissingMemberException(exp);
				}
			}

			#endregion Transform
		}

		#endregion Builder
	}
}

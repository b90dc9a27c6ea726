/*
 * Models a syntax node that implements IPgLockOptions and holds an SQL keyword named Access and a
 * Pg keyword named Share. Validating internal constructors throw on a null member before chaining
 * to protected constructors that store the fields. Error-node constructors leave both fields
 * unset. Copy and Replace create new nodes through PgEmit.Instance.CreateAccessShare. The nested
 * Serializer and Builder provide round-trip storage and incremental construction.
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
	/// Represents PgAccessShare ast node.
	/// </summary>
	public class PgAccessShare : PgCompound, IPgLockOptions
	{

		#region Public Constants

		/// <summary>
		/// Text name of the node; the numeric identity used by AstType and TypeId is
		/// PgConstants.AccessShare.
		/// </summary>
		public const string NodeName = "AccessShare";

		#endregion Public Constants

		#region Public Members

		public readonly SqlKeyword Access;
		/// <summary>
		/// Slot 1 child; it is null on error nodes.
		/// </summary>
		public readonly PgKeyword Share;

		#endregion Public Members

		#region Initialization

		/// <summary>
		/// MemberValidation returns true or throws, so access is always passed through unchanged
		/// once both members pass the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgAccessShare(SqlKeyword access, PgKeyword share) : this(MemberValidation(access, share) ? access : null, share, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword access, PgKeyword share)
		{
			// Checks Access before Share, which decides the parameter name reported when both are
			// null.
			string paramName = access == null ? "Access" :
				share == null ? "Share" : 
				null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, 
					"" + nameof(PgAccessShare) + " must not contain null members.");

			return true;
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgAccessShare(SqlKeyword access, PgKeyword share, int __filler) : base(0)
		{
			// No validation happens here; deserialization reaches this constructor through the int
			// filler parameter.
			this.Access = access;
			this.Share = share;
		}

		/// <summary>
		/// Keeps the location and passes false as the error flag after the same null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgAccessShare(SqlKeyword access, PgKeyword share, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(access, share) ? access : null, share)
		{
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgAccessShare(ref LocationInfo locationInfo, SqlKeyword access, PgKeyword share) : base(ref locationInfo, false)
		{
			this.Access = access;
			this.Share = share;
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgAccessShare(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgAccessShare(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgAccessShare(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
		{
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgAccessShare(PlainAtom node) : base(node)
		{
		}

		#endregion Initialization

		#region Polymorphism

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.AccessShare; } }

		/// <summary>
		/// Slot order is Access at 0 and Share at 1; indexes beyond SlotCount (2) throw
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Access);
				case 1: return slot.Fill(Share);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		#endregion Polymorphism

		#region Factory Access

		static Factory<PgAccessShare, PgAccessShare.Builder> factory {get;set;}

		[ExcludeFromCodeCoverage]
		public static Factory<PgAccessShare, PgAccessShare.Builder> Factory 
		{ 
			// Builds the NodeFactory on the first access and returns the cached one afterwards.
			get { return factory ?? (factory = new NodeFactory()); } 
		}

		[ExcludeFromCodeCoverage]
		sealed class NodeFactory : Factory<PgAccessShare, PgAccessShare.Builder>
		{
			/// <summary>
			/// Both CreateErrorNode overloads return nodes with no Access or Share.
			/// </summary>
			protected override PgAccessShare CreateErrorNode(ref LocationInfo location)
			{
				return new PgAccessShare(ref location);
			}

			protected override PgAccessShare CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgAccessShare(text);
			}

			public override Builder CreateBuilder(PgAccessShare node)
			{
				return new Builder(node);
			}
		}

		#endregion Factory Access

		#region Emit

		[ExcludeFromCodeCoverage]
		public PgAccessShare Copy(
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The copy gets this node's two members, and TrackCopy then records the link through
			// the optional token source.
			var copy = PgEmit.Instance.CreateAccessShare(
				this.Access,
				this.Share);

			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to each child before emitting a new node.
			return
				PgEmit.Instance.CreateAccessShare(
					ctx.Apply(this.Access),
					ctx.Apply(this.Share));
		}

		#endregion Emit

		#region Serializer

		/// <summary>
		/// Serialized-type key; it must stay stable and distinct from other node keys for stored
		/// data to be read back into this type.
		/// </summary>
		private const long uniqueKey = 639276723731864643L;

		/// <summary>
		/// The MEF export makes this serializer discoverable as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgAccessShare>
		{
			public override long Key { get { return PgAccessShare.uniqueKey; } }

			protected override void WriteChildren(PgAccessShare node, SerializerContext ctx)
			{
				ctx.Write(node.Access);
				ctx.Write(node.Share);
			}

			protected override PgAccessShare CreateObject(SerializerContext ctx)
			{
				// Reads in WriteChildren order, Access then Share, and skips the null check by
				// using the filler constructor.
				return new PgAccessShare(
					(SqlKeyword)ctx.Read(),
					(PgKeyword)ctx.Read(), 0);
			}
		}

		#endregion Serializer

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<PgAccessShare>
		{
			#region Constructor

			public Builder(PgAccessShare origin = null) : base(origin)
			{
			}

			#endregion Constructor

			#region Polymorphism

			public override int TypeId { get { return PgConstants.AccessShare; } }

			#endregion Polymorphism

			#region Transform

			protected override PgAccessShare BuildImpl()
			{
				// An origin is copied as-is, with the builder's copy-tracker token.
				if (Origin != null)
					return Origin.Copy(
						trackerTokenSource: CopyTrackerToken);

				try
				{
					// With no origin, only comments reach PgEmit; a missing member surfaces as
					// ArgumentNullException and is rethrown through GetMissingMemberException.
					return PgEmit.Instance.AccessShare(comments: Comments);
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

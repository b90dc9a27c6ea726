/*
 * Defines a read-only syntax-tree node for a grant with two keyword children, Glop (TdKeyword) and
 * Member (SqlKeyword). The internal constructors check both children for null and then hand off to
 * protected constructors that store them, while the error constructors leave both fields unset.
 * Tree walkers reach the children through GetSlot in the order Glop then Member. Copy and Replace
 * rebuild the node through TdEmit, and the nested Serializer writes and reads the children in that
 * same order. The nested Builder either copies an origin node or asks TdEmit for a new one, and
 * NodeFactory hands out builders and error nodes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	#region Node class
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	public class TdGlopMemberGrant : TdCompound, ISqlGrant
	{
		/// <summary>
		/// Child at slot 0 and written first by the Serializer; the validating constructors require
		/// it, but the error constructors never assign it, so it stays null there.
		/// </summary>
		public readonly TdKeyword Glop;
		/// <summary>
		/// Child at slot 1 and written second; it follows the same null rules as Glop.
		/// </summary>
		public readonly SqlKeyword Member;
		public const string NodeName = "GlopMemberGrant";

		#region Private constructors

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		internal TdGlopMemberGrant(TdKeyword glop, SqlKeyword member)
			: this(MemberValidation(glop, member) ? glop : null, member, 0) { }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdKeyword glop, SqlKeyword member)
		{
			// Glop is checked before Member, so when both are null the exception names only
			// "Glop". When neither is null the method returns true, so the constructor's ternary
			// always passes glop on and the call only serves to throw before delegation.
			string errorMsg = null;
			if (glop == null)
				errorMsg = "Glop";
			else if (member == null)
				errorMsg = "Member";
			if (errorMsg != null) 
				throw new ArgumentNullException (errorMsg, "TdGlopMemberGrant must not contain null members.");
			return true;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected TdGlopMemberGrant(TdKeyword glop, SqlKeyword member, int __filler)
			: base(0)
		{
			// No null check here: the int argument only separates this overload from the
			// validating one, and the Serializer calls it directly with values it has read.
			this.Glop = glop;
			this.Member = member;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		internal TdGlopMemberGrant(TdKeyword glop, SqlKeyword member, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(glop, member) ? glop : null, member) { }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected TdGlopMemberGrant(ref LocationInfo locationInfo, TdKeyword glop, SqlKeyword member)
			: base(ref locationInfo, false)
		{
			// Passing false marks a normal node; the error constructors pass true or build from a
			// text sequence instead.
			this.Glop = glop;
			this.Member = member;
		}

		#endregion

		#region Error constructors

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected TdGlopMemberGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal TdGlopMemberGrant(Sequence<PlainAtom> text)
			: base(text) { }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal TdGlopMemberGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected TdGlopMemberGrant(PlainAtom node) : base(node) { }

		#endregion

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.GlopMemberGrant;

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 yields Glop and 1 yields Member; any other index throws, so SlotCount of 2
			// must stay in step with these cases.
			switch (index)
			{
				case 0: return slot.Fill(this.Glop);
				case 1: return slot.Fill(this.Member);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public static Factory<TdGlopMemberGrant, Builder> Factory
		{
			// The factory is created on the first read and cached in the static field, and later
			// reads return that same instance.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public TdGlopMemberGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Passes this node's existing children to TdEmit, then TrackCopy links the result to
			// this node using the optional token source.
			var compound = TdEmit.Instance.CreateGlopMemberGrant(this.Glop, this.Member);
			this.TrackCopy(compound, trackerTokenSource);
			return compound;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply before TdEmit creates a new node; this node keeps
			// its readonly children.
			return TdEmit.Instance.CreateGlopMemberGrant(
				ctx.Apply(this.Glop),
				ctx.Apply(this.Member));
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		#region Factory class
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdGlopMemberGrant, Builder>
		{
			/// <summary>
			/// Error nodes are built from either a location or a text sequence; neither overload
			/// sets the children.
			/// </summary>
			protected override TdGlopMemberGrant CreateErrorNode(ref LocationInfo location)
			{
				return new TdGlopMemberGrant(ref location);
			}
			protected override TdGlopMemberGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdGlopMemberGrant(text);
			}
			public override Builder CreateBuilder(TdGlopMemberGrant node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Serializer class
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdGlopMemberGrant>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(TdGlopMemberGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Glop);
				ctx.Write(node.Member);
			}
			protected override TdGlopMemberGrant CreateObject(SerializerContext ctx)
			{
				// Reads must match WriteChildren's order: the first value is cast to TdKeyword and
				// the second to SqlKeyword.
				return new TdGlopMemberGrant((TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder class
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdGlopMemberGrant>
		{
			public Builder(TdGlopMemberGrant origin = null) : base(origin) { }
			public override int TypeId => TdConstants.GlopMemberGrant;
			protected override TdGlopMemberGrant BuildImpl()
			{
				// A builder created from an existing node returns a copy of it. Otherwise TdEmit
				// builds the node from the collected comments, and an ArgumentNullException
				// becomes the builder's missing-member exception.
				if (this.Origin != null) { return this.Origin.Copy(this.CopyTrackerToken); }
				try { return TdEmit.Instance.GlopMemberGrant(this.Comments); }
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
		#endregion
 
		/// <summary>
		/// Returned as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723623695090L;
		private static readonly Nil InitToken;

		[SuppressMessage("Microsoft.Design", "CA1810:InitializeReferenceTypeStaticFieldsInline",
			Justification = "Static constructors are used to initialize token fields")]
		static TdGlopMemberGrant()
		{
			// Runs once, before the type is first used, and stores TdLanguageServices.InitToken.
			InitToken = TdLanguageServices.InitToken;
		}
		private static NodeFactory factory;
	}
	#endregion
}

/*
 * An immutable syntax-tree node with three keyword children, Create, Owner and Procedure, set once
 * at construction. Generic tree code reaches the children by index through GetSlot and SlotCount.
 * The nested Serializer writes and reads the children in that same order. Internal constructors
 * reject null children, while NodeFactory builds error nodes that carry a location or raw text
 * instead. Copy, Replace and Builder all obtain new nodes from TdEmit rather than changing this
 * one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
	public class TdCreateOwnerProcedureGrant : TdCompound, ISqlGrant
	{
		public const string NodeName = "CreateOwnerProcedureGrant";

		public readonly SqlKeyword Create;
		public readonly SqlKeyword Owner;
		public readonly SqlKeyword Procedure;

		[ ExcludeFromCodeCoverage ]
		internal TdCreateOwnerProcedureGrant(SqlKeyword create, SqlKeyword owner, SqlKeyword procedure)
			: this(MemberValidation(create, owner, procedure) ? create : default(SqlKeyword), owner, procedure, 0) {}

		[ ExcludeFromCodeCoverage ]
		private static bool MemberValidation(SqlKeyword create, SqlKeyword owner, SqlKeyword procedure)
		{
			// Checks go in field order and only the first null is reported: with create set and
			// both owner and procedure null, the exception names "Owner".
			string nullName = create == null ? "Create" : owner == null ? "Owner" : procedure == null ? "Procedure" : null;
			if( nullName != null ) throw new ArgumentNullException(nullName, "TdCreateOwnerProcedureGrant must not contain null members.");
			return true;
		}

		[ ExcludeFromCodeCoverage ]
		protected
		TdCreateOwnerProcedureGrant(SqlKeyword create, SqlKeyword owner, SqlKeyword procedure, int __filler)
			: base(0)
		{
			Create = create;
			Owner = owner;
			Procedure = procedure;
		}

		[ ExcludeFromCodeCoverage ]
		internal TdCreateOwnerProcedureGrant(SqlKeyword create, SqlKeyword owner, SqlKeyword procedure, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, owner, procedure) ? create : default(SqlKeyword), owner, procedure) { }

		[ ExcludeFromCodeCoverage ]
		protected
		TdCreateOwnerProcedureGrant(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword owner, SqlKeyword procedure)
			: base(ref locationInfo, false)
		{
			Create = create;
			Owner = owner;
			Procedure = procedure;
		}

		[ ExcludeFromCodeCoverage ]
		protected TdCreateOwnerProcedureGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ ExcludeFromCodeCoverage ]
		protected internal TdCreateOwnerProcedureGrant(Sequence<PlainAtom> text) : base(text) {} 

		[ ExcludeFromCodeCoverage ]
		protected internal TdCreateOwnerProcedureGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {} 

		[ ExcludeFromCodeCoverage ]
		protected TdCreateOwnerProcedureGrant(PlainAtom node) : base(node) {} 

		[ ExcludeFromCodeCoverage ]
		protected override int AstType { get { return TdConstants.CreateOwnerProcedureGrant; } }

		[ ExcludeFromCodeCoverage ]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				// Slot order is 0 Create, 1 Owner, 2 Procedure; SlotCount must stay at 3 to match,
				// and any other index throws ArgumentException.
				case 0: return slot.Fill(Create);
				case 1: return slot.Fill(Owner);
				case 2: return slot.Fill(Procedure);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ ExcludeFromCodeCoverage ]
		protected override int SlotCount { get { return 3; } }

		private static NodeFactory factory;

		[ ExcludeFromCodeCoverage ]
		public static Zenletia.Common.AST.Factory<TdCreateOwnerProcedureGrant, TdCreateOwnerProcedureGrant.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdCreateOwnerProcedureGrant>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TdCreateOwnerProcedureGrant node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Create);
				ctx.Write<SqlKeyword>(node.Owner);
				ctx.Write<SqlKeyword>(node.Procedure);
			}

			protected override TdCreateOwnerProcedureGrant CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the three Read calls return children in
				// the order WriteChildren wrote them.
				return new TdCreateOwnerProcedureGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TdCreateOwnerProcedureGrant>
		{
			public Builder(TdCreateOwnerProcedureGrant origin = null) : base(origin){}

			public override int TypeId { get { return TdConstants.CreateOwnerProcedureGrant; } }

			protected override TdCreateOwnerProcedureGrant BuildImpl()
			{
				// When an origin node is set, the builder returns a tracked copy of it and ignores
				// its own comments.
				if(Origin != null)
					return Origin.Copy(CopyTrackerToken);

				try
				{
					return TdEmit.Instance.CreateOwnerProcedureGrant(Comments);
				}
				catch(ArgumentNullException e)
				{
					// A missing child surfaces as ArgumentNullException from node creation and is
					// rethrown as the builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}

		const long uniqueKey = 639276723623682203;
		private static readonly Nil InitToken;

		[ ExcludeFromCodeCoverage ]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdCreateOwnerProcedureGrant, TdCreateOwnerProcedureGrant.Builder>
		{

			protected override
			TdCreateOwnerProcedureGrant CreateErrorNode(ref LocationInfo location)
			{
				return new TdCreateOwnerProcedureGrant(ref location);
			}

			protected override
			TdCreateOwnerProcedureGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdCreateOwnerProcedureGrant(text);
			}

			public override TdCreateOwnerProcedureGrant.Builder CreateBuilder(TdCreateOwnerProcedureGrant node)
			{
				return new TdCreateOwnerProcedureGrant.Builder(node);
			}
		}

		[ ExcludeFromCodeCoverage ]
		public TdCreateOwnerProcedureGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Builds a new node from the current children and links it to this one through
			// TrackCopy; the token source may be null.
			var copy = TdEmit.Instance.CreateCreateOwnerProcedureGrant(Create, Owner, Procedure);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ ExcludeFromCodeCoverage ]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child passes through ctx.Apply in slot order and the results form a new node,
			// leaving this one unchanged.
			return TdEmit.Instance.CreateCreateOwnerProcedureGrant(ctx.Apply(Create), ctx.Apply(Owner), ctx.Apply(Procedure));
		}

		/// <summary>
		/// Reading TdLanguageServices.InitToken forces that class's static initialization to finish
		/// before this type is first used.
		/// </summary>
		static TdCreateOwnerProcedureGrant() { InitToken = TdLanguageServices.InitToken; }

		[ ExcludeFromCodeCoverage ]
		public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
	}

}

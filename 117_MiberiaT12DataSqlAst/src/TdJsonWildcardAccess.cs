/*
 * Represents a JSON wildcard access as an immutable syntax-tree node with two optional operators,
 * Dot and DoubleDot, and a required Pointer punctuator. The internal constructors check Pointer
 * and then pass to protected constructors that set the fields. GetSlot exposes the three children
 * in a fixed order, and the Serializer writes and reads them in that same order. Copy and Replace
 * rebuild the node through TdEmit. The Builder keeps only presence flags for the two operators; it
 * copies its origin when it has one and otherwise calls TdEmit.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
	public class TdJsonWildcardAccess : TdJsonAccess
	{
		
		public readonly Option<SqlOperator> Dot;
		
		public readonly Option<SqlOperator> DoubleDot;
		
		/// <summary>
		/// This is the only member that must be non-null, and MemberValidation rejects a null
		/// Pointer.
		/// </summary>
		public readonly SqlPunctuator Pointer;
		
		private static NodeFactory factory;
		
		/// <summary>
		/// The Serializer returns this value as its Key, which ties serialized data to this node
		/// type.
		/// </summary>
		private const long uniqueKey = 639276723623728194L;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator pointer)
		{
			// The member name is passed as the parameter name, so the exception reports "Pointer".
			if(pointer==null) throw new System.ArgumentNullException("Pointer", "TdJsonWildcardAccess must not contain null members.");
			// It returns true only so the call can sit inside the constructor's ternary; that
			// ternary therefore always yields dot unchanged.
			return true;
		}
		
		
		/// <summary>
		/// Validation runs inside the this(...) argument list, so a null pointer throws before any
		/// field is assigned. The trailing 0 selects the filler overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdJsonWildcardAccess(Option<SqlOperator> dot, Option<SqlOperator> doubleDot, SqlPunctuator pointer) : this(MemberValidation(pointer) ? dot : default, doubleDot, pointer, 0) { }

		/// <summary>
		/// This runs the same check but passes to the constructor that takes a location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdJsonWildcardAccess(Option<SqlOperator> dot, Option<SqlOperator> doubleDot, SqlPunctuator pointer, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(pointer) ? dot : default, doubleDot, pointer) { }

		/// <summary>
		/// __filler only separates this signature from the internal one. This path skips
		/// validation, and CreateObject uses it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdJsonWildcardAccess(Option<SqlOperator> dot, Option<SqlOperator> doubleDot, SqlPunctuator pointer, int __filler)
		:base(0)
		{
			Dot = dot;
			DoubleDot = doubleDot;
			Pointer = pointer;
		}
		
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdJsonWildcardAccess(ref LocationInfo locationInfo, Option<SqlOperator> dot, Option<SqlOperator> doubleDot, SqlPunctuator pointer)
		:base(ref locationInfo, false)
		{
			Dot = dot;
			DoubleDot = doubleDot;
			Pointer = pointer;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdJsonWildcardAccess(ref LocationInfo locationInfo,  bool isError)
		:base(ref locationInfo, isError)
		{
		}

		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdJsonWildcardAccess(Sequence<PlainAtom> text)
		:base(text)
		{
		}

		
		/// <summary>
		/// This builds an error node at the given location; the three fields keep their default
		/// values.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdJsonWildcardAccess(ref LocationInfo locationInfo) 
		:base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdJsonWildcardAccess(PlainAtom node)
		:base(node)
		{
		}

		
		public const string NodeName = "JsonWildcardAccess";
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.JsonWildcardAccess; } }
		
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The order 0 Dot, 1 DoubleDot, 2 Pointer matches SlotCount and the serializer; any
			// other index throws.
			switch(index)
			{
				case 0: return Dot.Fill(ref slot);
				case 1: return DoubleDot.Fill(ref slot);
				case 2: return slot.Fill(Pointer);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		
		/// <summary>
		/// This type's AST factory.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TdJsonWildcardAccess, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		/// <summary>
		/// For each flag, null keeps the current member, true sets Operator.Dot or
		/// Operator.DoubleDot, and false clears it. For example, Copy(dot: false) on a node with
		/// both operators gives a node with only DoubleDot. Pointer is always carried over.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdJsonWildcardAccess Copy(bool? dot = null, bool? doubleDot = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = TdEmit.Instance.CreateJsonWildcardAccess(
				dot: dot.HasValue?(dot.Value? (Option<SqlOperator>)(SqlOperator)global::Miberia.AnsiSql.AST.Operator.Dot : Option.Empty) : Dot
				, doubleDot: doubleDot.HasValue?(doubleDot.Value? (Option<SqlOperator>)(SqlOperator)global::Miberia.AnsiSql.AST.Operator.DoubleDot : Option.Empty) : DoubleDot
				, pointer: Pointer
				);

			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateJsonWildcardAccess(
				dot: ctx.Apply(Dot)
				, doubleDot: ctx.Apply(DoubleDot)
				, pointer: ctx.Apply(Pointer)
				);
		}
		
		
		// --------------------------------- NODE FACTORY --------------------------
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdJsonWildcardAccess, Builder>
		{
			protected override TdJsonWildcardAccess CreateErrorNode(ref LocationInfo location)
			{
				return new TdJsonWildcardAccess(ref location);
			}
			
			protected override TdJsonWildcardAccess CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new TdJsonWildcardAccess(text);
			}

			public override TdJsonWildcardAccess.Builder CreateBuilder(TdJsonWildcardAccess node)
			{
				return new Builder(node);
			}
		}
		
		// -------------------------------- SERIALIZER -----------------------------
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdJsonWildcardAccess>
		{ 
			public override long Key { get { return uniqueKey; } }
		
			/// <summary>
			/// This write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(TdJsonWildcardAccess node, SerializerContext ctx)
			{
				node.Dot.Serialize(ctx);
				node.DoubleDot.Serialize(ctx);
				ctx.Write(node.Pointer);
			}
		
			protected override TdJsonWildcardAccess CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the reads follow the write order.
				return new TdJsonWildcardAccess(Option<SqlOperator>.Read(ctx), Option<SqlOperator>.Read(ctx), (SqlPunctuator)ctx.Read(), __filler: 0);
			}
		}
		
		// -------------------------------- NODE BUILDER ---------------------------
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdJsonWildcardAccess>
		{
			
			/// <summary>
			/// When an origin exists, null means the origin's member is kept.
			/// </summary>
			private bool? dot;
			
			private bool? doubleDot;
			
			public Builder(TdJsonWildcardAccess origin = null)
			:base(origin)
			{
				if(origin!=null)
				{
					// Inside this check HasValue is always true, so the flag becomes true. An
					// absent operator leaves the flag null, and Copy then keeps the origin's empty
					// Option.
					if(origin.Dot.HasValue) this.dot = origin.Dot.HasValue;
					if(origin.DoubleDot.HasValue) this.doubleDot = origin.DoubleDot.HasValue;
				}
			}
			
			public override int TypeId { get { return TdConstants.JsonWildcardAccess; } }
			public bool? Dot { get { return dot; } set { dot = value; base.SetModified(); } }
			public bool? DoubleDot { get { return doubleDot; } set { doubleDot = value; base.SetModified(); } }

			protected override TdJsonWildcardAccess BuildImpl()
			{
				// With an origin, Pointer comes from the origin through Copy.
				if(Origin!=null) return Origin.Copy(dot, doubleDot, CopyTrackerToken);
				try
				{
					// Without an origin, the node is built from the flags and Comments. An
					// ArgumentNullException from TdEmit is rethrown as a missing-member exception.
					return TdEmit.Instance.JsonWildcardAccess(dot, doubleDot, Comments);
				}
				catch(System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}

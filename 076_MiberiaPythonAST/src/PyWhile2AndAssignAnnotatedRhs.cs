/*
 * Defines two immutable syntax-tree nodes for Python: a while statement made of keyword,
 * condition, colon, body and optional else, and an assignment tail pairing an operator with an
 * annotated right-hand side. Each node has validating constructors, filler or location
 * constructors that skip validation, and error constructors. It exposes its children as ordered
 * slots, makes copies through PyEmit, and serializes its children in a fixed order. A nested
 * Builder collects replaceable children, possibly as child builders, and BuildImpl either copies
 * the origin node or asks PyEmit for a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Python.AST;

namespace Miberia.Python.AST
{
   /// <summary>
   /// Statement node for a while loop, with one field per child in source order; only Else may be
   /// absent.
   /// </summary>
   public class PyWhile2 : PyStat
   {
       public readonly PyKeyword While;
       public readonly PyExpr Condition;
       public readonly PyPunctuator Colon;
       public readonly PyBlock Body;
       /// <summary>
       /// Wrapped in Option, so an absent else clause is a valid state rather than a null, and
       /// MemberValidation does not check it.
       /// </summary>
       public readonly Option<PyElse> Else;

       public new const string NodeName = "While2";
           /// <summary>
           /// Cached NodeFactory; the Factory property creates it on first read.
           /// </summary>
           private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
       internal PyWhile2(PyKeyword @while, PyExpr condition, PyPunctuator colon, PyBlock body, Option<PyElse> @else) 
          : this(MemberValidation(@while, condition, colon, body) ? @while : null, condition, colon, body, @else, 0)
       {
       }

		/// <summary>
		/// Checks members in declaration order and reports only the first null one, e.g. a null
		/// condition and a null body yield an exception naming "Condition".
		/// </summary>
		[ExcludeFromCodeCoverage]
       private static bool MemberValidation(PyKeyword @while, PyExpr condition, PyPunctuator colon, PyBlock body)
{
    string missingMember =
        @while == null ? "While" :
        condition == null ? "Condition" :
        colon == null ? "Colon" :
        body == null ? "Body" :
        null;

    if (missingMember != null)
        throw new ArgumentNullException(missingMember, "PyWhile2 must not contain null members.");

    return true;
}


		/// <summary>
		/// The unused int parameter only tells this overload apart from the validating one; it
		/// assigns children without null checks, and the serializer relies on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
       protected PyWhile2(PyKeyword @while, PyExpr condition, PyPunctuator colon, PyBlock body, Option<PyElse> @else, int __filler) : base(0)
       {
           this.While = @while;
           this.Condition = condition;
           this.Colon = colon;
           this.Body = body;
           this.Else = @else;
       }

		[ExcludeFromCodeCoverage]
		internal PyWhile2(PyKeyword @while, PyExpr condition, PyPunctuator colon, PyBlock body, Option<PyElse> @else, ref LocationInfo locationInfo)
   : this(ref locationInfo, MemberValidation(@while, condition, colon, body) ? @while : null, condition, colon, body, @else)
{
}


		/// <summary>
		/// Stores the children with a source location and passes isError false to the base, marking
		/// a well-formed node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyWhile2(ref LocationInfo locationInfo, PyKeyword @while, PyExpr condition, PyPunctuator colon, PyBlock body, Option<PyElse> @else)
          : base(ref locationInfo, false)
       {
           this.While = @while;
           this.Condition = condition;
           this.Colon = colon;
           this.Body = body;
           this.Else = @else;
       }

		[ExcludeFromCodeCoverage]
		protected PyWhile2(ref LocationInfo locationInfo, bool isError)
  : base(ref locationInfo, isError)
{
}


		[ExcludeFromCodeCoverage]
		protected internal PyWhile2(Sequence<PlainAtom> text)
  : base(text)
{
}


		/// <summary>
		/// Error-node constructor: keeps only the location and sets isError true, leaving every
		/// child field null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyWhile2(ref LocationInfo locationInfo)
  : base(ref locationInfo, true)
{
}


		[ExcludeFromCodeCoverage]
		protected PyWhile2(PlainAtom node)
  : base(node)
{
}


		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.While2; } }

		/// <summary>
		/// Slot order matches field order and SlotCount; a new child needs a new case here, a
		/// higher count and matching serializer calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.While);
				case 1: return slot.Fill(this.Condition);
				case 2: return slot.Fill(this.Colon);
				case 3: return slot.Fill(this.Body);
				// Else fills the slot through Option's own Fill, so an absent else clause is
				// handled there and not by slot.Fill.
				case 4: return this.Else.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		[ExcludeFromCodeCoverage]
		public new static Factory<PyWhile2, PyWhile2.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public new PyWhile2 Copy(PyExpr condition = null, PyBlock body = null, Option<PyElse>? @else = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = PyEmit.Instance.CreateWhile2(@While, condition ?? this.Condition, Colon, body ?? this.Body, @else ?? this.Else);
			// Links the new node to this one so copy tracking can follow it, using
			// trackerTokenSource when given.
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Unlike Copy, every child, tokens included, is run through the replacer context before a
		/// new node is emitted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
			=> PyEmit.Instance.CreateWhile2(ctx.Apply<PyKeyword>(@While), ctx.Apply<PyExpr>(Condition), ctx.Apply<PyPunctuator>(Colon), ctx.Apply<PyBlock>(Body), ctx.Apply<PyElse>(Else)); 

        /// <summary>
        /// Gives the generic factory machinery typed error nodes and builders for this class.
        /// </summary>
        [ExcludeFromCodeCoverage]
		private sealed class NodeFactory : Factory<PyWhile2, PyWhile2.Builder>
		{
			protected override PyWhile2 CreateErrorNode(ref LocationInfo location)
				 => new PyWhile2(ref location);

			protected override PyWhile2 CreateErrorNode(Sequence<PlainAtom> text)
				=> new PyWhile2(text);

			public override PyWhile2.Builder CreateBuilder(PyWhile2 node)
				=> new PyWhile2.Builder(node);
		}

		/// <summary>
		/// Exported for composition so the serializer framework can find it as an
		/// ISerializerDelegate without a direct reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : Compound.CompoundSerializer<PyWhile2>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Write order must match the read order in CreateObject exactly; swapping two lines
			/// would cast each child to the wrong type when reading.
			/// </summary>
			protected override void WriteChildren(PyWhile2 node, SerializerContext ctx)
   {
       ctx.Write(node.While);
       ctx.Write(node.Condition);
       ctx.Write(node.Colon);
       ctx.Write(node.Body);
       node.Else.Serialize(ctx);
}

			/// <summary>
			/// Rebuilds the node through the filler constructor, so deserialized children are not
			/// checked for null.
			/// </summary>
			protected override PyWhile2 CreateObject(SerializerContext ctx)
   {
       var node = new PyWhile2(
           (PyKeyword)ctx.Read(),
           (PyExpr)ctx.Read(),
           (PyPunctuator)ctx.Read(),
           (PyBlock)ctx.Read(),
           Zenletia.Common.AST.Option<PyElse>.Read(ctx),
           0);
       return node;
}
		}

		/// <summary>
		/// Returned as this serializer's Key.
		/// </summary>
		private const long uniqueKey = 637834687638733137;

		/// <summary>
		/// Mutable builder; it holds only condition, body and else, since the keyword and colon are
		/// not editable through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : Zenletia.Common.AST.CompoundBuilder<PyWhile2>
		{
			private BaseBuilder.Member<PyExpr> condition;
			private BaseBuilder.Member<PyBlock> body;
			private BaseBuilder.Member<PyElse> @else;

			/// <summary>
			/// Seeds the members from origin; Else is copied only when present, so an origin
			/// without an else clause leaves the member empty.
			/// </summary>
			public Builder(PyWhile2 origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.condition.Value = origin.Condition;
					this.body.Value = origin.Body;
					if (origin.Else.HasValue) this.@else.Value = origin.Else.Value;
				}
			}

			public override int TypeId { get { return PyConstants.While2; } }

			public PyExpr Condition
			{
				get { return this.condition.Value; }
				// Null is rejected here, but a condition left unset still reaches BuildImpl, where
				// the emitter's null error becomes a missing-member exception.
				set { this.condition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Condition value can't be null."), this); }
			}

			public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyExpr
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a typed child builder bound to the condition member, so edits to it are
				// applied when this builder builds.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.condition);
			} 

			public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: PyExpr
			{
				this.condition.SetBuilder(builder, this);
			}

			public MemberProxy<PyExpr> GetConditionSlot()
			{
				// The ref-returning lambda lets the proxy read and write the builder's own
				// condition field rather than a copy.
				return CreateMemberProxy<Builder, PyExpr>(this, (builder) => ref builder.condition);
			}

			public PyBlock Body
			{
				get { return this.body.Value; }
				set { this.body.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null."), this); }
			}

			public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyBlock
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyBlock, TNode, TBuilder>(factory, ref this.body);
			} 

			/// <summary>
			/// Shortcut that uses PyBlock.Factory to create a plain block builder for the body.
			/// </summary>
			public new PyBlock.Builder GetBodyBuilder()
			{
				return this.GetBodyBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory);
			} 

			public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: PyBlock
			{
				this.body.SetBuilder(builder, this);
			}

			public MemberProxy<PyBlock> GetBodySlot()
			{
				return CreateMemberProxy<Builder, PyBlock>(this, (builder) => ref builder.body);
			}

			public new PyElse Else
			{
				get { return this.@else.Value; }
				// Unlike Condition and Body, null is accepted here, which lets the else clause be
				// cleared.
				set { this.@else.SetValue(value, this); }
			}

			public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyElse
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyElse, TNode, TBuilder>(factory, ref this.@else);
			} 

			public new PyElse.Builder GetElseBuilder()
			{
				return this.GetElseBuilder<PyElse, PyElse.Builder>(PyElse.Factory);
			} 

			public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: PyElse
			{
				this.@else.SetBuilder(builder, this);
			}

			public MemberProxy<PyElse> GetElseSlot()
			{
				return CreateMemberProxy<Builder, PyElse>(this, (builder) => ref builder.@else);
			}

			/// <summary>
			/// With an origin, builds through Copy so the origin's keyword and colon are reused and
			/// the copy is tracked. Body and else prefer a pending child builder's result over a
			/// stored value.
			/// </summary>
			protected override PyWhile2 BuildImpl()
			{
				if (Origin != null) return this.Origin.Copy(condition.GetValue(), body.Builder?.Build() ?? body.Value, Zenletia.Common.AST.Option.New(@else.Builder?.Build() ?? @else.Value), this.CopyTrackerToken);
				// Without an origin, the emitter gets the condition, body, else and the builder's
				// Comments; an ArgumentNullException it throws is turned into a missing-member
				// exception for this builder.
				try { return PyEmit.Instance.While2(condition.GetValue(), body.Builder?.Build() ?? body.Value, @else.Builder?.Build() ?? @else.Value, this.Comments); }
				catch (ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
			}
		}
   }

   /// <summary>
   /// Node pairing an assignment operator with an annotated right-hand side; both children are
   /// required.
   /// </summary>
   public class PyAssignAnnotatedRhs : PyCompound
   {
       public readonly PyOperator Assign;
       public readonly PyAnnotatedRhs AnnottatedRhs;

       public new const string NodeName = "AssignAnnotatedRhs";
           private static NodeFactory factory;

		/// <summary>
		/// Same validate-then-chain pattern as PyWhile2: a null child throws before any field is
		/// set.
		/// </summary>
		[ExcludeFromCodeCoverage]
       internal PyAssignAnnotatedRhs(PyOperator assign, PyAnnotatedRhs annottatedRhs) 
          : this(MemberValidation(assign, annottatedRhs) ? assign : null, annottatedRhs, 0)
       {
       }

		[ExcludeFromCodeCoverage]
       private static bool MemberValidation(PyOperator assign, PyAnnotatedRhs annottatedRhs)
{
    string missingMember =
        assign == null ? "Assign" :
        annottatedRhs == null ? "AnnottatedRhs" :
        null;

    if (missingMember != null)
        throw new ArgumentNullException(missingMember, "PyAssignAnnotatedRhs must not contain null members.");

    return true;
}


		/// <summary>
		/// Filler overload: assigns without null checks and is used when deserializing.
		/// </summary>
		[ExcludeFromCodeCoverage]
       protected PyAssignAnnotatedRhs(PyOperator assign, PyAnnotatedRhs annottatedRhs, int __filler) : base(0)
       {
           this.Assign = assign;
           this.AnnottatedRhs = annottatedRhs;
       }

		[ExcludeFromCodeCoverage]
		internal PyAssignAnnotatedRhs(PyOperator assign, PyAnnotatedRhs annottatedRhs, ref LocationInfo locationInfo)
   : this(ref locationInfo, MemberValidation(assign, annottatedRhs) ? assign : null, annottatedRhs)
{
}


		[ExcludeFromCodeCoverage]
		protected PyAssignAnnotatedRhs(ref LocationInfo locationInfo, PyOperator assign, PyAnnotatedRhs annottatedRhs)
          : base(ref locationInfo, false)
       {
           this.Assign = assign;
           this.AnnottatedRhs = annottatedRhs;
       }

		[ExcludeFromCodeCoverage]
		protected PyAssignAnnotatedRhs(ref LocationInfo locationInfo, bool isError)
  : base(ref locationInfo, isError)
{
}


		[ExcludeFromCodeCoverage]
		protected internal PyAssignAnnotatedRhs(Sequence<PlainAtom> text)
  : base(text)
{
}


		[ExcludeFromCodeCoverage]
		protected internal PyAssignAnnotatedRhs(ref LocationInfo locationInfo)
  : base(ref locationInfo, true)
{
}


		[ExcludeFromCodeCoverage]
		protected PyAssignAnnotatedRhs(PlainAtom node)
  : base(node)
{
}


		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.AssignAnnotatedRhs; } }

		/// <summary>
		/// Slot 0 is the operator and slot 1 the annotated side; any other index throws, matching
		/// SlotCount of 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(this.Assign);
			if (index == 1) return slot.Fill(this.AnnottatedRhs);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public new static Factory<PyAssignAnnotatedRhs, PyAssignAnnotatedRhs.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Only the annotated side can be replaced; the operator always comes from this node, and
		/// null keeps the current value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new PyAssignAnnotatedRhs Copy(PyAnnotatedRhs annottatedRhs = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = PyEmit.Instance.CreateAssignAnnotatedRhs(Assign, annottatedRhs ?? this.AnnottatedRhs);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Both children, the operator included, go through the replacer context.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
			=> PyEmit.Instance.CreateAssignAnnotatedRhs(ctx.Apply<PyOperator>(Assign), ctx.Apply<PyAnnotatedRhs>(AnnottatedRhs)); 

        [ExcludeFromCodeCoverage]
		private sealed class NodeFactory : Factory<PyAssignAnnotatedRhs, PyAssignAnnotatedRhs.Builder>
		{
			protected override PyAssignAnnotatedRhs CreateErrorNode(ref LocationInfo location)
				 => new PyAssignAnnotatedRhs(ref location);

			protected override PyAssignAnnotatedRhs CreateErrorNode(Sequence<PlainAtom> text)
				=> new PyAssignAnnotatedRhs(text);

			public override PyAssignAnnotatedRhs.Builder CreateBuilder(PyAssignAnnotatedRhs node)
				=> new PyAssignAnnotatedRhs.Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : Compound.CompoundSerializer<PyAssignAnnotatedRhs>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Operator is written first and then the annotated side; CreateObject reads them in
			/// that same order.
			/// </summary>
			protected override void WriteChildren(PyAssignAnnotatedRhs node, SerializerContext ctx)
   {
       ctx.Write(node.Assign);
       ctx.Write(node.AnnottatedRhs);
}

			protected override PyAssignAnnotatedRhs CreateObject(SerializerContext ctx)
   {
       var node = new PyAssignAnnotatedRhs(
           (PyOperator)ctx.Read(),
           (PyAnnotatedRhs)ctx.Read(),
           0);
       return node;
}
		}

		private const long uniqueKey = 637829465187233943;

		/// <summary>
		/// Builder exposing only the annotated side; the operator cannot be changed through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : Zenletia.Common.AST.CompoundBuilder<PyAssignAnnotatedRhs>
		{
			private BaseBuilder.Member<PyAnnotatedRhs> annottatedRhs;

			public Builder(PyAssignAnnotatedRhs origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.annottatedRhs.Value = origin.AnnottatedRhs;
				}
			}

			public override int TypeId { get { return PyConstants.AssignAnnotatedRhs; } }

			public PyAnnotatedRhs AnnottatedRhs
			{
				get { return this.annottatedRhs.Value; }
				// Rejects null; if the member is never set, building without an origin fails
				// through the emitter's null check.
				set { this.annottatedRhs.SetValue(value ?? throw new ArgumentNullException(nameof(value), "AnnottatedRhs value can't be null."), this); }
			}

			public TBuilder GetAnnottatedRhsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyAnnotatedRhs
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyAnnotatedRhs, TNode, TBuilder>(factory, ref this.annottatedRhs);
			} 

			public void SetAnnottatedRhsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: PyAnnotatedRhs
			{
				this.annottatedRhs.SetBuilder(builder, this);
			}

			public MemberProxy<PyAnnotatedRhs> GetAnnottatedRhsSlot()
			{
				return CreateMemberProxy<Builder, PyAnnotatedRhs>(this, (builder) => ref builder.annottatedRhs);
			}

			/// <summary>
			/// With an origin, copies it and keeps its operator; otherwise emits a new node with
			/// the builder's Comments and reports a missing member if the emitter throws
			/// ArgumentNullException.
			/// </summary>
			protected override PyAssignAnnotatedRhs BuildImpl()
			{
				if (Origin != null) return this.Origin.Copy(annottatedRhs.GetValue(), this.CopyTrackerToken);
				try { return PyEmit.Instance.AssignAnnotatedRhs(annottatedRhs.GetValue(), this.Comments); }
				catch (ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
			}
		}
   }

}

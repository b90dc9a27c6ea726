/*
 * Defines an immutable syntax-tree node with six children in a fixed order: three punctuators, a
 * single target, an expression and an optional right-hand side. Generic tree code reaches these
 * children by slot index 0–5, and the serializer writes and reads them in that same order. The
 * nested Builder edits a node in a mutable way. With an origin node it rebuilds through Copy,
 * which keeps the origin's punctuators; without one it calls PyEmit.AssignSingle, which is passed
 * no punctuators. The cached NodeFactory creates error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{

	public class PyAssignSingle : PyAssignment
	{
		#region Factory and Constructors

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal PyAssignSingle(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar, PyPunctuator colon, PyExpr expr, Option<PyAssignAnnotatedRhs> assignAnnotatedRhs)
			: this(MemberValidation(lpar, singleTarget, rpar, colon, expr) ? lpar : null, singleTarget, rpar, colon, expr, assignAnnotatedRhs, 0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		static bool MemberValidation(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar, PyPunctuator colon, PyExpr expr)
		{
			// Reports the first null member in parameter order, so with lpar and expr both null
			// the exception names "Lpar". AssignAnnotatedRhs is not checked because it is an
			// Option.
			string param = lpar == null ? "Lpar" : singleTarget == null ? "SingleTarget" : rpar == null ? "Rpar" : colon == null ? "Colon" : expr == null ? "Expr" : null;
			if (param != null)
				throw new System.ArgumentNullException(param, "PyAssignSingle must not contain null members.");
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected PyAssignSingle(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar, PyPunctuator colon, PyExpr expr, Option<PyAssignAnnotatedRhs> assignAnnotatedRhs, int __filler)
			: base(0)
		{
			Lpar = lpar;
			SingleTarget = singleTarget;
			Rpar = rpar;
			Colon = colon;
			Expr = expr;
			AssignAnnotatedRhs = assignAnnotatedRhs;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal PyAssignSingle(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar, PyPunctuator colon, PyExpr expr, Option<PyAssignAnnotatedRhs> assignAnnotatedRhs, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, singleTarget, rpar, colon, expr) ? lpar : null, singleTarget, rpar, colon, expr, assignAnnotatedRhs)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected PyAssignSingle(ref LocationInfo locationInfo, PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar, PyPunctuator colon, PyExpr expr, Option<PyAssignAnnotatedRhs> assignAnnotatedRhs)
			: base(ref locationInfo, false)
		{
			Lpar = lpar;
			SingleTarget = singleTarget;
			Rpar = rpar;
			Colon = colon;
			Expr = expr;
			AssignAnnotatedRhs = assignAnnotatedRhs;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected PyAssignSingle(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal PyAssignSingle(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Marks the node as an error. NodeFactory.CreateErrorNode uses this constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal PyAssignSingle(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected PyAssignSingle(PlainAtom node) : base(node) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override int AstType => PyConstants.AssignSingle;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices follow the field order, and SlotCount bounds them at 6.
			switch (index)
			{
				case 0: return slot.Fill(Lpar);
				case 1: return slot.Fill(SingleTarget);
				case 2: return slot.Fill(Rpar);
				case 3: return slot.Fill(Colon);
				case 4: return slot.Fill(Expr);
				// The optional child fills the slot through the Option itself, not through
				// slot.Fill.
				case 5: return AssignAnnotatedRhs.Fill(ref slot);
				default:
					// Any index outside 0–5 ends up here, including negative ones.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override int SlotCount => 6;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public static new Factory<PyAssignSingle, PyAssignSingle.Builder> Factory
		{
			// Created on first access and cached in the static field below.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public PyAssignSingle Copy(PySingleTarget singleTarget = null, PyExpr expr = null, Option<PyAssignAnnotatedRhs>? assignAnnotatedRhs = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = PyEmit.Instance.CreateAssignSingle(Lpar, singleTarget ?? SingleTarget, Rpar, Colon, expr ?? Expr, assignAnnotatedRhs.HasValue ? assignAnnotatedRhs.Value : AssignAnnotatedRhs);
			// Registers the new node with the supplied tracker token source so the copy can be
			// followed back to this node.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
			=> PyEmit.Instance.CreateAssignSingle(ctx.Apply(Lpar), ctx.Apply(SingleTarget), ctx.Apply(Rpar), ctx.Apply(Colon), ctx.Apply(Expr), ctx.Apply(AssignAnnotatedRhs));

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		class NodeFactory : Factory<PyAssignSingle, PyAssignSingle.Builder>
		{
			protected override PyAssignSingle CreateErrorNode(ref LocationInfo location)
				=> new PyAssignSingle(ref location);

			protected override PyAssignSingle CreateErrorNode(Sequence<PlainAtom> text)
				=> new PyAssignSingle(text);

			public override PyAssignSingle.Builder CreateBuilder(PyAssignSingle node)
				=> new Builder(node);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyAssignSingle>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(PyAssignSingle node, SerializerContext ctx)
			{
				// The order of these writes must match the reads in CreateObject, or children
				// would be cast to the wrong types on reading.
				ctx.Write(node.Lpar);
				ctx.Write(node.SingleTarget);
				ctx.Write(node.Rpar);
				ctx.Write(node.Colon);
				ctx.Write(node.Expr);
				node.AssignAnnotatedRhs.Serialize(ctx);
			}

			/// <summary>
			/// Uses the unvalidated constructor, so a null child read from the stream is not
			/// rejected here.
			/// </summary>
			protected override PyAssignSingle CreateObject(SerializerContext ctx)
				=> new PyAssignSingle(
					(PyPunctuator)ctx.Read(),
					(PySingleTarget)ctx.Read(),
					(PyPunctuator)ctx.Read(),
					(PyPunctuator)ctx.Read(),
					(PyExpr)ctx.Read(),
					Option<PyAssignAnnotatedRhs>.Read(ctx),
					0);
		}

		/// <summary>
		/// Returned by Serializer.Key.
		/// </summary>
		const long uniqueKey = 637828686666934409L;
		#endregion


		#region Public Members

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public class Builder : CompoundBuilder<PyAssignSingle>
		{
			public Builder(PyAssignSingle origin = null)
				: base(origin)
			{
				// The builder holds only the target, the expression and the optional child. The
				// optional child is copied only when the origin has it, so otherwise its member
				// stays unset.
				if (origin != null)
				{
					singleTarget.Value = origin.SingleTarget;
					expr.Value = origin.Expr;
					if (origin.AssignAnnotatedRhs.HasValue)
						assignAnnotatedRhs.Value = origin.AssignAnnotatedRhs.Value;
				}
			}

			public override int TypeId => PyConstants.AssignSingle;
			Member<PySingleTarget> singleTarget;
			public PySingleTarget SingleTarget
			{
				get { return this.singleTarget.Value; }
				// Null is rejected right away for required members. The AssignAnnotatedRhs setter
				// below accepts null.
				set { this.singleTarget.SetValue(value ?? throw new ArgumentNullException("value", "SingleTarget value can't be null."), this); }
			}
			public TBuilder GetSingleTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				where TNode : PySingleTarget
				=> GetBuilder<PySingleTarget, TNode, TBuilder>(factory, ref singleTarget);
			public void SetSingleTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PySingleTarget
				=> singleTarget.SetBuilder(builder, this);
			public MemberProxy<PySingleTarget> GetSingleTargetSlot()
				=> CreateMemberProxy(this, static builder => ref builder.singleTarget);

			Member<PyExpr> expr;
			public PyExpr Expr
			{
				get { return this.expr.Value; }
				set { this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
			}
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				where TNode : PyExpr
				=> GetBuilder<PyExpr, TNode, TBuilder>(factory, ref expr);
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
				=> expr.SetBuilder(builder, this);
			public MemberProxy<PyExpr> GetExprSlot()
				=> CreateMemberProxy(this, static builder => ref builder.expr);

			Member<PyAssignAnnotatedRhs> assignAnnotatedRhs;
			public PyAssignAnnotatedRhs AssignAnnotatedRhs
			{
				get { return this.assignAnnotatedRhs.Value; }
				set { this.assignAnnotatedRhs.SetValue(value, this); }
			}
			public TBuilder GetAssignAnnotatedRhsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				where TNode : PyAssignAnnotatedRhs
				=> GetBuilder<PyAssignAnnotatedRhs, TNode, TBuilder>(factory, ref assignAnnotatedRhs);
			public void SetAssignAnnotatedRhsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyAssignAnnotatedRhs
				=> assignAnnotatedRhs.SetBuilder(builder, this);
			public MemberProxy<PyAssignAnnotatedRhs> GetAssignAnnotatedRhsSlot()
				=> CreateMemberProxy(this, static builder => ref builder.assignAnnotatedRhs);

			protected override PyAssignSingle BuildImpl()
			{
				// A nested builder for the optional child takes precedence over its stored value.
				// For example, if both are set, the nested builder's Build result is used.
				if (Origin != null)
					return Origin.Copy(singleTarget.GetValue(), expr.GetValue(), Option.New(assignAnnotatedRhs.Builder?.Build() ?? assignAnnotatedRhs.Value), CopyTrackerToken);

				try
				{
					// Origin-less path. Comments collected on the builder go to the emitter.
					return PyEmit.Instance.AssignSingle(singleTarget.GetValue(), expr.GetValue(), assignAnnotatedRhs.Builder?.Build() ?? assignAnnotatedRhs.Value, Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Maps the emitter's null-argument error to the builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}
		}


		/// <summary>
		/// Readonly fields are set only in the constructors, so a node never changes after
		/// construction, and edits go through Copy or Builder.
		/// </summary>
		public readonly PyPunctuator Lpar;
		public readonly PySingleTarget SingleTarget;
		public readonly PyPunctuator Rpar;
		public readonly PyPunctuator Colon;
		public readonly PyExpr Expr;
		public readonly Option<PyAssignAnnotatedRhs> AssignAnnotatedRhs;
		#endregion

		public const string NodeName = "AssignSingle";
		/// <summary>
		/// Backing field for the Factory property.
		/// </summary>
		static NodeFactory factory;
	}
}

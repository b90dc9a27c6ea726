/*
 * Represents an expression made of a required disjunction and an optional trailing if-disjunction
 * as an immutable syntax-tree node. The validating constructors reject a null Disjunction but
 * accept any Option for IfDisjunction, and the two members are exposed as child slots 0 and 1. The
 * nested Builder stores each member either as a value or as a child builder, and BuildImpl prefers
 * a child builder's output over a stored value. Accessors lets slot proxies reach those builder
 * members by reference, and the serializer writes and reads the two members in a fixed order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
	public class PyExprDisjunction : PyExpr
	{
		public readonly PyDisjunction Disjunction;
		/// <summary>
		/// An Option, so absence is a valid state; only Disjunction is checked for null.
		/// </summary>
		public readonly Option<PyIfDisjunction> IfDisjunction;
		public const string NodeName = "ExprDisjunction";
		private static NodeFactory factory;
		private const long uniqueKey = 637805092247265723L;
		
		/// <summary>
		/// Only disjunction goes through MemberValidation; ifDisjunction is passed on unchecked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyExprDisjunction(PyDisjunction disjunction, Option<PyIfDisjunction> ifDisjunction)
			: this(MemberValidation(disjunction) ? disjunction : default(PyDisjunction), ifDisjunction, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyDisjunction disjunction)
		{
			string message = disjunction == null? "Disjunction" : null;
			if (message != null)
				throw new ArgumentNullException(message, "PyExprDisjunction must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unchecked constructor used by the serializer; the int parameter only separates its
		/// signature from the internal one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyExprDisjunction(PyDisjunction disjunction, Option<PyIfDisjunction> ifDisjunction, int __filler)
			: base(0)
		{
			this.Disjunction = disjunction;
			this.IfDisjunction = ifDisjunction;
		}

		[ExcludeFromCodeCoverage]
		internal PyExprDisjunction(PyDisjunction disjunction, Option<PyIfDisjunction> ifDisjunction, ref LocationInfo locationInfo)
			: this(ref locationInfo,  MemberValidation(disjunction) ? disjunction : default(PyDisjunction), ifDisjunction)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyExprDisjunction(ref LocationInfo locationInfo, PyDisjunction disjunction, Option<PyIfDisjunction> ifDisjunction)
			: base(ref locationInfo, false)
		{
			this.Disjunction = disjunction;
			this.IfDisjunction = ifDisjunction;
		}

		[ExcludeFromCodeCoverage]
		protected PyExprDisjunction(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyExprDisjunction(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyExprDisjunction(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyExprDisjunction(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.ExprDisjunction; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the disjunction node and slot 1 the optional if-disjunction; SlotCount
			// returns 2 to match, and any other index throws.
			if (index == 0)
				return slot.Fill(Disjunction);
			else if (index == 1)
				return IfDisjunction.Fill(ref slot);
			else
				throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<PyExprDisjunction, PyExprDisjunction.Builder> Factory {
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// The if-disjunction parameter is a nullable Option, so null means keep the current value,
		/// while any supplied Option, even an empty one, replaces it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyExprDisjunction Copy(PyDisjunction disjunction = null, Option<PyIfDisjunction>? ifDisjunction = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = PyEmit.Instance.CreateExprDisjunction(disjunction: disjunction ?? Disjunction, ifDisjunction: ifDisjunction ?? IfDisjunction);
			TrackCopy(copy, trackerTokenSource);
			
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> PyEmit.Instance.CreateExprDisjunction(
                ctx.Apply<PyDisjunction>(Disjunction),
                ctx.Apply<PyIfDisjunction>(IfDisjunction));

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<PyExprDisjunction, PyExprDisjunction.Builder>
		{
			protected override PyExprDisjunction CreateErrorNode(ref LocationInfo location)
			{
				return new PyExprDisjunction(ref location);
			}

			protected override PyExprDisjunction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyExprDisjunction(text);
			}

			public override PyExprDisjunction.Builder CreateBuilder(PyExprDisjunction node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<PyExprDisjunction>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PyExprDisjunction node, SerializerContext ctx)
			{
				ctx.Write(node.Disjunction);
				node.IfDisjunction.Serialize(ctx);
			}

			protected override PyExprDisjunction CreateObject(SerializerContext ctx)
			{
				// Reads in the same order that WriteChildren writes, the disjunction node first
				// and then the option; the cast expects the first child read to be a
				// PyDisjunction.
				var _disjunction = (PyDisjunction)ctx.Read();
				var _ifDisjunction = Option<PyIfDisjunction>.Read(ctx);
				var instance = new PyExprDisjunction(_disjunction, _ifDisjunction, 0);
				return instance;
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<PyExprDisjunction>
		{
			/// <summary>
			/// Each Member holds either a plain value or a child builder for that member.
			/// </summary>
			BaseBuilder.Member<PyDisjunction> disjunction;
			BaseBuilder.Member<PyIfDisjunction> ifDisjunction;

			public Builder(PyExprDisjunction origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.disjunction.Value = origin.Disjunction;
					// An empty option leaves ifDisjunction unset rather than storing a value.
					if (origin.IfDisjunction.HasValue) this.ifDisjunction.Value = origin.IfDisjunction.Value;
				}
			}

			public override int TypeId
			{
				get { return PyConstants.ExprDisjunction; }
			}

			public PyDisjunction Disjunction {
				get { return disjunction.Value; }
				// Throws on null, so Disjunction can't be cleared through this setter; the
				// IfDisjunction setter accepts null.
				set { disjunction.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Disjunction value can't be null."), this); }
			}

			public TBuilder GetDisjunctionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				where TNode : PyDisjunction
			{
				// Passes disjunction by reference so that GetBuilder works on this builder's own
				// field rather than a copy.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref disjunction);
			}

			public PyDisjunction.Builder GetDisjunctionBuilder()
			{
				return GetDisjunctionBuilder(PyDisjunction.Factory);
			}

			public void SetDisjunctionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: PyDisjunction
			{
				disjunction.SetBuilder(builder, this);
			}

			public MemberProxy<PyDisjunction> GetDisjunctionSlot()
			{
				// The accessor is cached in a static field on first use and shared by every
				// builder of this type; the proxy reaches the member through
				// Accessors.GetDisjunction.
				return CreateMemberProxy(this, Accessors.disjunction ?? (Accessors.disjunction = new MemberAccessor<PyDisjunction, Builder>(Accessors.Access.GetDisjunction)));
			}

			public PyIfDisjunction IfDisjunction {
				get { return ifDisjunction.Value; }
				set { ifDisjunction.SetValue(value, this); }
			}

			public TBuilder GetIfDisjunctionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				where TNode : PyIfDisjunction
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref ifDisjunction);
			}

			public PyIfDisjunction.Builder GetIfDisjunctionBuilder()
			{
				return GetIfDisjunctionBuilder(PyIfDisjunction.Factory);
			}

			public void SetIfDisjunctionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: PyIfDisjunction
			{
				ifDisjunction.SetBuilder(builder, this);
			}

			public MemberProxy<PyIfDisjunction> GetIfDisjunctionSlot()
			{
				return CreateMemberProxy(this, Accessors.ifDisjunction ?? (Accessors.ifDisjunction = new MemberAccessor<PyIfDisjunction, Builder>(Accessors.Access.GetIfDisjunction)));
			}

			protected override PyExprDisjunction BuildImpl()
			{
				// For each member, a child builder, when set, is built and its result used;
				// otherwise the stored value is used. The if-disjunction result is wrapped with
				// Option.New before Copy.
				if (Origin != null)
					return Origin.Copy(
						disjunction: disjunction.Builder?.Build() ?? disjunction.Value,
ifDisjunction: Option.New(ifDisjunction.Builder?.Build() ?? ifDisjunction.Value),
trackerTokenSource: this.CopyTrackerToken);
				try
				{
					// Without an origin, the values go straight to
					// PyEmit.Instance.ExprDisjunction, and an ArgumentNullException from it is
					// rethrown as a missing-member exception.
					return PyEmit.Instance.ExprDisjunction(@disjunction: disjunction.Builder?.Build() ?? disjunction.Value, @ifDisjunction: ifDisjunction.Builder?.Build() ?? ifDisjunction.Value);
				}
				catch (ArgumentNullException missing)
				{
					throw GetMissingMemberException(missing);
				}
			}

			/// <summary>
			/// Holds one cached MemberAccessor per member plus a shared instance whose methods
			/// serve as the accessor delegates.
			/// </summary>
			private sealed class Accessors
			{
				public static MemberAccessor<PyDisjunction, Builder> disjunction;
				public static MemberAccessor<PyIfDisjunction, Builder> ifDisjunction;
				public static readonly Accessors Access = new Accessors();

				internal ref BaseBuilder.Member<PyDisjunction> GetDisjunction(Builder builder)
				{
					// Returns by ref so that reads and writes through the accessor act on the
					// builder's field itself.
					return ref builder.disjunction;
				}

				internal ref BaseBuilder.Member<PyIfDisjunction> GetIfDisjunction(Builder builder)
				{
					return ref builder.ifDisjunction;
				}
			}
		}
	}
}

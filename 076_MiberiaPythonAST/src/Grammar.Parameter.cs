/*
 * Models a parameter node made of a required name and an optional colon expression held in an
 * Option. The internal constructors reject a null name, while the serializer and the protected
 * constructors store values as given. Copy, Replace and the Builder all create nodes through
 * PyEmit.Instance. The Builder copies from its origin when it has one; otherwise it emits a fresh
 * node and turns an ArgumentNullException into a missing-member error.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Python.AST
{
	public class PyParameter : PyCompound
	{
		[SuppressMessage("Microsoft.Performance", "CA1811")]
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyParameter, PyParameter.Builder>
		{
			#region IFactory Members

			protected override PyParameter CreateErrorNode(ref LocationInfo location)
			{
				return new PyParameter(ref location);
			}

			protected override PyParameter CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyParameter(text);
			}

			public override PyParameter.Builder CreateBuilder(PyParameter node)
			{
				return new PyParameter.Builder(node);
			}

			#endregion

		}

		public readonly PyName Name;
		/// <summary>
		/// A missing colon expression is an empty Option rather than null; the serializer writes
		/// and reads it through Option's own Serialize and Read.
		/// </summary>
		public readonly Option<PyColonExpr> Expr;
		public const string NodeName = "Parameter";
		private const long uniqueKey = 636625024530239107L;

		[ExcludeFromCodeCoverage]
		internal PyParameter(
			PyName name,
			Option<PyColonExpr> expr
			) : this(MemberValidation(name) ? name : null, expr, 0) { }

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(
			PyName name
		)
		{
			string nullArg = (name == null) ? "Name" : null;
			if (nullArg != null)
				throw new ArgumentNullException(nullArg, "PyParameter must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores members without validation or location; the unused int only separates this
		/// overload from the validating one, and the serializer relies on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyParameter(
			PyName name,
			Option<PyColonExpr> expr,
			int __filler
			)
			: base(0)
		{
			this.Name = name;
			this.Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		internal PyParameter(
			PyName name,
			Option<PyColonExpr> expr,
			ref LocationInfo locationInfo
			) : this(ref locationInfo, MemberValidation(name) ? name : null, expr) { }

		[ExcludeFromCodeCoverage]
		protected PyParameter(
			ref LocationInfo locationInfo,
			PyName name,
			Option<PyColonExpr> expr
		)
			: base(ref locationInfo)
		{
			this.Name = name;
			this.Expr = expr;
		}


		[ExcludeFromCodeCoverage]
		protected PyParameter(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyParameter(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal PyParameter(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected PyParameter(PlainAtom node) : base(node) { }

		#region ICompound Members

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.Parameter; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the name and slot 1 is filled by the Option itself; any other index throws
			// ArgumentException.
			if (index == 0)
				return slot.Fill((Atom)this.Name);
			else if (index == 1)
				return this.Expr.Fill(ref slot);
			else
				throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		#endregion

		private static NodeFactory factory;

		/*=[generated non-abstract]=============================================*/
		[ExcludeFromCodeCoverage]
		public static Factory<PyParameter, PyParameter.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }


		[ExcludeFromCodeCoverage]
		public PyParameter Copy(
			PyName name = null,
			Option<PyColonExpr>? expr = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = PyEmit.Instance.CreateParameter(
				name ?? this.Name,
				expr ?? this.Expr);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		/*=[generated non-abstract]=============================================*/
		#region ICompound Members

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node with the name and the optional expression each passed through the
			// replacer context.
			return PyEmit.Instance.CreateParameter(ctx.Apply(this.Name), ctx.Apply<PyColonExpr>(this.Expr));
		}
		#endregion


		[SuppressMessage("Microsoft.Performance", "CA1812")]
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyParameter>
		{
			public override long Key
			{
				get { return PyParameter.uniqueKey; }
			}

			protected override void WriteChildren(PyParameter node, SerializerContext ctx)
			{
				// Name is written first, then the Option, and CreateObject reads them back in the
				// same order.
				ctx.Write(node.Name);
				node.Expr.Serialize(ctx);
			}

			protected override PyParameter CreateObject(SerializerContext ctx)
			{
				PyParameter node = new PyParameter(
					(PyName)ctx.Read(),
					Option<PyColonExpr>.Read(ctx),
					0);
				return node;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1034")]
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyParameter>
		{
			public Builder(PyParameter origin = null)
				: base(origin)
			{
				// The name is copied directly, but Expr only when the origin's Option has a value;
				// otherwise the member stays unset.
				if (origin != null)
				{
					this.name = origin.Name;
					if (origin.Expr.HasValue)
						this.expr.Value = origin.Expr.Value;
				}
			}

			public override int TypeId
			{
				get { return PyConstants.Parameter; }
			}


			// >PyName Name
			private PyName name;
			public PyName Name
			{
				get
				{
					return this.name;
				}
				set
				{
					// Null is refused only for a fresh builder. With an origin, a null name is
					// accepted, and Copy then falls back to the origin's Name, so the name cannot
					// be cleared this way.
					if (this.Origin == null && value == null)
						throw new ArgumentNullException("value", "Name value can't be null.");
					this.name = value;
					this.SetModified();
				}
			}

			private BaseBuilder.Member<PyColonExpr> expr;
			// Option<PyColonExpr Expr
			public PyColonExpr Expr
			{
				get { return this.expr.Value; }
				// Null is not rejected here because the expression is optional.
				set { this.expr.SetValue(value, this); }
			}
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyColonExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.expr);
			}
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyColonExpr
			{
				this.expr.SetBuilder(builder, this);
			}
			public MemberProxy<PyColonExpr> GetExprSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, PyColonExpr>(this, b => ref b.expr);
			}

			protected override PyParameter BuildImpl()
			{
				// A sub-builder set for Expr takes priority over the stored value. With an origin,
				// the result is wrapped with Option.New and passed to Copy; otherwise the raw
				// value goes to PyEmit.Instance.Parameter.
				if (this.Origin != null)
					return this.Origin.Copy(
						this.name,
						Option.New(this.expr.Builder?.Build() ?? this.expr.Value),
						this.CopyTrackerToken);
				try
				{
					return PyEmit.Instance.Parameter(
						this.name,
						this.expr.Builder?.Build() ?? this.expr.Value
					);
				}
				catch (ArgumentNullException ex)
				{
					// Converts the null-argument failure from PyEmit into the builder's own
					// missing-member exception.
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}

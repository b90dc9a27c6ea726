using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
	/// <summary>
	/// Argument made of a single required NamedExpr.
	/// </summary>
	public class PyArgNamedExpr : PyArgExpr
	{
		public readonly PyNamedExpr NamedExpr;

		/// <summary>
		/// Language independent name of this node type
		/// </summary>
		public const string NodeName = "ArgNamedExpr";

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.ArgNamedExpr; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The one slot is index 0; any other index throws, matching SlotCount.
			if (index == 0)
				return slot.Fill(NamedExpr);

			else throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<PyArgNamedExpr, Builder> Factory
		{
			// Lazy creation without locking: a race can build two factories, and the last stored
			// one is kept.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Serializer key for this node type; changing it stops earlier serialized trees from
		/// reading back.
		/// </summary>
		const long uniqueKey = 637816412819556292L;

		/// <summary>
		/// Explicit constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyArgNamedExpr(PyNamedExpr namedExpr) : this(MemberValidation(namedExpr) ? namedExpr : null, 0)
		{
		}

		/// <summary>
		/// Check node parameter against nulls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(PyNamedExpr namedExpr)
		{
			string paramName =
				namedExpr == null ? "NamedExpr" :
				null;

			if (paramName != null)
				throw new ArgumentNullException(paramName, "PyArgNamedExpr must not contain null members.");

			return true;
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="__filler">Do not use</param>
		[ExcludeFromCodeCoverage]
		protected PyArgNamedExpr(PyNamedExpr namedExpr, int __filler) : base(0)
		{
			NamedExpr = namedExpr;
		}

		/// <summary>
		/// Builder constructor.  Use PyEmit class to create instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyArgNamedExpr(PyNamedExpr namedExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(namedExpr) ? namedExpr : null)
		{
		}

		/// <summary>
		/// Builder constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyArgNamedExpr(ref LocationInfo locationInfo, PyNamedExpr namedExpr) : base(ref locationInfo, false)
		{
			NamedExpr = namedExpr;
		}

		/// <summary>
		/// Constructs an error node.  For internal use only.
		/// </summary>
		/// <param name="locationInfo">Non null LocationInfo object provided by the builder</param>
		/// <param name="isError">Error flag</param>
		[ExcludeFromCodeCoverage]
		protected PyArgNamedExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Constructor used by tokenizer and other proprietary tools.  For internal use only.
		/// </summary>
		/// <param name="text">Plain text being wrapped by this node</param>
		[ExcludeFromCodeCoverage]
		protected internal PyArgNamedExpr(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Constructs an error node.  For internal use only.
		/// </summary>
		/// <param name="locationInfo">Non null LocationInfo object provided by the builder</param>
		[ExcludeFromCodeCoverage]
		protected internal PyArgNamedExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// AST constructor.  For internal use only.
		/// </summary>
		/// <param name="node"></param>
		[ExcludeFromCodeCoverage]
		protected PyArgNamedExpr(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<PyArgNamedExpr, Builder>
		{
			protected override PyArgNamedExpr CreateErrorNode(ref LocationInfo location) {
				return new PyArgNamedExpr(ref location);
			}

			protected override PyArgNamedExpr CreateErrorNode(Sequence<PlainAtom> text) {
				return new PyArgNamedExpr(text);
			}

			public override Builder CreateBuilder(PyArgNamedExpr node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<PyArgNamedExpr>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PyArgNamedExpr node, SerializerContext ctx)
			{
				ctx.Write(node.NamedExpr);
			}

			protected override PyArgNamedExpr CreateObject(SerializerContext ctx)
			{
				// Uses the unvalidated constructor, so read data is not null-checked again.
				var result = new PyArgNamedExpr((PyNamedExpr)ctx.Read(), 0);
				return result;
			}
		}

		/// <summary>
		/// Creates a copy of this node.
		/// </summary>
		/// <param name="namedExpr">Node to replace the "NamedExpr" slot.  If null, the origin's slot node is reused.</param>
		/// <param name="trackerTokenSource">Specifies how the copied nodes and their origins should be associated.</param>
		[ExcludeFromCodeCoverage]
		public PyArgNamedExpr Copy(
			PyNamedExpr namedExpr = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the origin's NamedExpr.
			var node = PyEmit.Instance.CreateArgNamedExpr(namedExpr ?? NamedExpr);
			// Links the copy to this node as set by the tracker token source.
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateArgNamedExpr(
				ctx.Apply(NamedExpr));
		}

		/// <summary>
		/// Builds a PyArgNamedExpr
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyArgNamedExpr>
		{
			public Builder(PyArgNamedExpr origin = null) : base(origin)
			{
				// Builder filled from an existing node starts with that node's NamedExpr.
				if (origin != null)
				{
					namedExpr.Value = origin.NamedExpr;
				}
			}

			public override int TypeId { get { return PyConstants.ArgNamedExpr; } }

			BaseBuilder.Member<PyNamedExpr> namedExpr;
			public PyNamedExpr NamedExpr
			{
				get => namedExpr.Value;
				// NamedExpr may not be set to null.
				set => namedExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "NamedExpr value can't be null."), this);
			}

			public TBuilder GetNamedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyNamedExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyNamedExpr, TNode, TBuilder>(factory, ref namedExpr);
			}

			public void SetNamedExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyNamedExpr
			{
				namedExpr.SetBuilder((IAstBuilder<PyNamedExpr>)builder, this);
			}

			public MemberProxy<PyNamedExpr> GetNamedExprSlot()
			{
				return CreateMemberProxy<Builder, PyNamedExpr>(this, static builder => ref builder.namedExpr);
			}

			protected override PyArgNamedExpr BuildImpl()
			{
				// With an origin, build by copying so the new node stays tracked to it.
				if (Origin != null)
					return Origin.Copy(
						namedExpr.GetValue(),
						CopyTrackerToken);

				// A NamedExpr never set surfaces as ArgumentNullException and is reported as a
				// missing member.
				try {
					return PyEmit.Instance.ArgNamedExpr(
						namedExpr.GetValue());
				} catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}

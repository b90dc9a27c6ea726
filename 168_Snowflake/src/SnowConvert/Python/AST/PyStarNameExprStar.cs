/*
 * Represents a starred-expression node whose single child is a PyStarBitwiseOr, with the same
 * framework plumbing as the named variant: null-checked public constructors, one slot, copy,
 * replace, serialization, a lazy factory and a builder. Its name is taken from the child. Copying
 * differs from the named variant: it always copies the child too, forwarding an optional PyFExpr
 * into the child's own Copy. The Builder has no origin branch and always asks PyEmit for a new
 * node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Python.AST {
	public class PyStarNameExprStar : PyStarNamedExpr {
		public readonly PyStarBitwiseOr StarBitwiseOr;
		public const string NodeName = "StarNameExprStar";
		
		/// <summary>
		/// Delegates to the child's name.
		/// </summary>
		public override string GetName() => StarBitwiseOr.GetName();
		[ExcludeFromCodeCoverage]
		internal PyStarNameExprStar(PyStarBitwiseOr starBitwiseOr) : this((MemberValidation(starBitwiseOr) ?  starBitwiseOr: null), 0) {}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyStarBitwiseOr starBitwiseOr) {
			if (starBitwiseOr == null) throw new  System.ArgumentNullException("StarBitwiseOr", "PyStarNameExprStar must not contain null members.");
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected PyStarNameExprStar(PyStarBitwiseOr starBitwiseOr, int __filler) : base(0) {
			this.StarBitwiseOr = starBitwiseOr;
		}
		[ExcludeFromCodeCoverage]
		internal PyStarNameExprStar(PyStarBitwiseOr starBitwiseOr, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(starBitwiseOr) ?  starBitwiseOr: null)) {}
		[ExcludeFromCodeCoverage]
		protected PyStarNameExprStar(ref LocationInfo locationInfo, PyStarBitwiseOr starBitwiseOr) : base(ref locationInfo) {
			this.StarBitwiseOr = starBitwiseOr;
		}
		[ExcludeFromCodeCoverage]
		protected PyStarNameExprStar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		[ExcludeFromCodeCoverage]
		protected internal PyStarNameExprStar(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text) {}
		/// <summary>
		/// Error node: the base error flag is true and StarBitwiseOr is never assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyStarNameExprStar(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		[ExcludeFromCodeCoverage]
		protected PyStarNameExprStar(PlainAtom node) : base(node) { }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.StarNameExprStar; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
			switch (index) {
				case 0: return slot.Fill(StarBitwiseOr);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		/// <summary>
		/// Returned as this node type's serializer Key.
		/// </summary>
		private const long uniqueKey = 638309936253238740L;
		private static PyStarNameExprStar.Factory371 factory;
		[ExcludeFromCodeCoverage]
		public static Factory<PyStarNameExprStar, PyStarNameExprStar.Builder> Factory { 
			get {
				// Created on the first read and then reused.
				return factory ?? (factory = new Factory371());
			}
		}
		[ExcludeFromCodeCoverage]
		public PyStarNameExprStar Copy(PyFExpr fExpr = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var node = PyEmit.Instance.CreateStarNameExprStar(StarBitwiseOr.Copy(fExpr,trackerTokenSource));
			TrackCopy(node,trackerTokenSource);
			return node;
		}
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
			// Rebuilds the wrapper around whatever the replacer context maps the child to.
			return PyEmit.Instance.CreateStarNameExprStar(ctx.Apply(StarBitwiseOr));
		}
		[ExcludeFromCodeCoverage]
		private class Factory371 : Factory<PyStarNameExprStar, PyStarNameExprStar.Builder> {
			protected override PyStarNameExprStar CreateErrorNode(ref LocationInfo location) {
				return new PyStarNameExprStar(ref location);
			}
			protected override PyStarNameExprStar CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) {
				return new PyStarNameExprStar(text);
			}
			public override PyStarNameExprStar.Builder CreateBuilder(PyStarNameExprStar node) {
				return new PyStarNameExprStar.Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyStarNameExprStar> {
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(PyStarNameExprStar node, SerializerContext ctx) {
				// Write StarBitwiseOr
				ctx.Write(node.StarBitwiseOr);
			}
			protected override PyStarNameExprStar CreateObject(SerializerContext ctx) {
				// Read StarBitwiseOr
				PyStarBitwiseOr starBitwiseOr = (PyStarBitwiseOr)ctx.Read();
				// Uses the unchecked constructor, so a null child read from the stream is stored
				// without a null check. A wrong type fails at the cast before this line.
				return new PyStarNameExprStar(starBitwiseOr, 0);
			}
		}
		
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyStarNameExprStar> {
			private Zenletia.Common.AST.BaseBuilder.Member<PyStarBitwiseOr> starBitwiseOr;
			/// <summary>
			/// Starting from an origin seeds the member with the origin's child.
			/// </summary>
			public Builder(PyStarNameExprStar origin = null) : base(origin) {
				if (origin != null) {
					starBitwiseOr.Value = origin.StarBitwiseOr;
				}
			}
			public override int TypeId { get { return PyConstants.StarNameExprStar; } }
			public PyStarBitwiseOr StarBitwiseOr { 
				get { 
					return starBitwiseOr.Value; 
				} 
				set {
					// A null assignment throws immediately.
					starBitwiseOr.SetValue(value ?? throw new System.ArgumentNullException("value","StarBitwiseOr value can't be null."), this);
				} 
			}
			/// <summary>
			/// Returns a builder for the child, obtained through the given factory and bound to the
			/// starBitwiseOr member.
			/// </summary>
			public TBuilder GetStarBitwiseOrBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : PyStarBitwiseOr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder<PyStarBitwiseOr,TNode,TBuilder>(factory, ref starBitwiseOr);
			}
			public void SetStarBitwiseOrBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarBitwiseOr {
				starBitwiseOr.SetBuilder(builder, this);
			}
			public MemberProxy<PyStarBitwiseOr> GetStarBitwiseOrSlot() {
				// The ref-returning lambda gives the proxy the builder's own member field rather
				// than a copy of it.
				return CreateMemberProxy<PyStarNameExprStar.Builder, PyStarBitwiseOr>(this, builder => ref builder.starBitwiseOr);
			}

			/// <summary>
			/// There is no Origin branch: even a builder seeded from an existing node produces a
			/// new node through PyEmit rather than through Copy. A missing child surfacing as
			/// ArgumentNullException is rethrown as the missing-member exception.
			/// </summary>
			protected override PyStarNameExprStar BuildImpl() {
				try {
				return PyEmit.Instance.StarNameExprStar(starBitwiseOr.GetValue());
				} catch (System.ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}

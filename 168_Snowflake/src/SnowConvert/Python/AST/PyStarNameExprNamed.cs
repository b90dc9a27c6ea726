/*
 * Represents a starred-expression node with exactly one child, a PyNamedExpr, and supplies what
 * the AST framework needs to handle it: slot enumeration, copying, replacement, serialization, a
 * lazily created factory and a mutable builder. The public-facing constructors check the child for
 * null and then chain to protected constructors that only store it. The serializer reads nodes
 * back through an unchecked constructor. The Builder either copies an origin node or asks PyEmit
 * for a new one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Python.AST {
	public class PyStarNameExprNamed : PyStarNamedExpr {
		public readonly PyNamedExpr NamedExpr;
		public const string NodeName = "StarNameExprNamed";
		
		/// <summary>
		/// The name comes straight from the child.
		/// </summary>
		public override string GetName() => NamedExpr.GetName();
		[ExcludeFromCodeCoverage]
		internal PyStarNameExprNamed(PyNamedExpr namedExpr) : this((MemberValidation(namedExpr) ?  namedExpr: null), 0) {}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyNamedExpr namedExpr) {
			if (namedExpr == null) throw new  System.ArgumentNullException("NamedExpr", "PyStarNameExprNamed must not contain null members.");
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected PyStarNameExprNamed(PyNamedExpr namedExpr, int __filler) : base(0) {
			this.NamedExpr = namedExpr;
		}
		[ExcludeFromCodeCoverage]
		internal PyStarNameExprNamed(PyNamedExpr namedExpr, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(namedExpr) ?  namedExpr: null)) {}
		[ExcludeFromCodeCoverage]
		protected PyStarNameExprNamed(ref LocationInfo locationInfo, PyNamedExpr namedExpr) : base(ref locationInfo) {
			this.NamedExpr = namedExpr;
		}
		[ExcludeFromCodeCoverage]
		protected PyStarNameExprNamed(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		[ExcludeFromCodeCoverage]
		protected internal PyStarNameExprNamed(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text) {}
		[ExcludeFromCodeCoverage]
		protected internal PyStarNameExprNamed(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		[ExcludeFromCodeCoverage]
		protected PyStarNameExprNamed(PlainAtom node) : base(node) { }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.StarNameExprNamed; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
			switch (index) {
				case 0: return slot.Fill(NamedExpr);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		private const long uniqueKey = 638309936253237840L;
		private static PyStarNameExprNamed.Factory370 factory;
		[ExcludeFromCodeCoverage]
		public static Factory<PyStarNameExprNamed, PyStarNameExprNamed.Builder> Factory { 
			get {
				// The factory is created on first access and reused afterwards.
				return factory ?? (factory = new Factory370());
			}
		}
		[ExcludeFromCodeCoverage]
		public PyStarNameExprNamed Copy(PyNamedExpr namedExpr = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var node = PyEmit.Instance.CreateStarNameExprNamed(namedExpr ?? NamedExpr);
			TrackCopy(node,trackerTokenSource);
			return node;
		}
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
			return PyEmit.Instance.CreateStarNameExprNamed(ctx.Apply(NamedExpr));
		}
		[ExcludeFromCodeCoverage]
		private class Factory370 : Factory<PyStarNameExprNamed, PyStarNameExprNamed.Builder> {
			protected override PyStarNameExprNamed CreateErrorNode(ref LocationInfo location) {
				return new PyStarNameExprNamed(ref location);
			}
			protected override PyStarNameExprNamed CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) {
				return new PyStarNameExprNamed(text);
			}
			public override PyStarNameExprNamed.Builder CreateBuilder(PyStarNameExprNamed node) {
				return new PyStarNameExprNamed.Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyStarNameExprNamed> {
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(PyStarNameExprNamed node, SerializerContext ctx) {
				// Write NamedExpr
				ctx.Write(node.NamedExpr);
			}
			protected override PyStarNameExprNamed CreateObject(SerializerContext ctx) {
				// Read NamedExpr
				PyNamedExpr namedExpr = (PyNamedExpr)ctx.Read();
				// Goes through the non-validating constructor, so a null read from the stream is
				// stored as is. A value that is not a PyNamedExpr fails at the cast before this
				// line.
				return new PyStarNameExprNamed(namedExpr, 0);
			}
		}
		
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyStarNameExprNamed> {
			private Zenletia.Common.AST.BaseBuilder.Member<PyNamedExpr> namedExpr;
			public Builder(PyStarNameExprNamed origin = null) : base(origin) {
				if (origin != null) {
					namedExpr.Value = origin.NamedExpr;
				}
			}
			public override int TypeId { get { return PyConstants.StarNameExprNamed; } }
			public PyNamedExpr NamedExpr { 
				get { 
					return namedExpr.Value; 
				} 
				set {
					// Null is rejected at assignment time, not at build time.
					namedExpr.SetValue(value ?? throw new System.ArgumentNullException("value","NamedExpr value can't be null."), this);
				} 
			}
			public TBuilder GetNamedExprBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : PyNamedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder<PyNamedExpr,TNode,TBuilder>(factory, ref namedExpr);
			}
			public void SetNamedExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyNamedExpr {
				namedExpr.SetBuilder(builder, this);
			}
			public MemberProxy<PyNamedExpr> GetNamedExprSlot() {
				return CreateMemberProxy<PyStarNameExprNamed.Builder, PyNamedExpr>(this, builder => ref builder.namedExpr);
			}

			protected override PyStarNameExprNamed BuildImpl() {
				if (Origin != null) {
					// With an origin, the result is a Copy of it that carries the member's current
					// value and this builder's copy tracker token. A null value falls back to the
					// origin's child through Copy's null check.
					return Origin.Copy(namedExpr.GetValue(), CopyTrackerToken);
				}
				try {
				// Without an origin, an ArgumentNullException from PyEmit is rethrown as the
				// framework's missing-member exception.
				return PyEmit.Instance.StarNameExprNamed(namedExpr.GetValue());
				} catch (System.ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}

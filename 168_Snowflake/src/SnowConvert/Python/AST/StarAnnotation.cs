/*
 * Models the type annotation that follows a starred parameter, holding a colon punctuator and the
 * starred expression after it, as in the ': TYPE' of *args: TYPE. Nodes are made by the internal
 * constructors, which reject null members, or by the factory's error constructors, which leave
 * both members null. Tree walkers reach the two children through GetSlot in colon-then-expression
 * order, and the serializer writes and reads them in that same order. Copy, Replace and the
 * Builder all rebuild the node through PyEmit.Instance.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// This represents the annotation of **kwargs, i.e the ': TYPE' that is found in *args: TYPE or **kwargs: TYPE
    /// </summary>
	public class PyStarAnnotation : PyCompound
	{
        public readonly PyPunctuator Colon;
        public readonly PyStarExpr StarExpr;

		public const string NodeName = "StarAnnotation";
		private const long uniqueKey = 638367692455116400L;

		/// <summary>
		/// The node's name is taken from the starred expression, so this throws if StarExpr is
		/// null, as it is on error nodes.
		/// </summary>
		public override string GetName() { return StarExpr.GetName(); }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal PyStarAnnotation(PyPunctuator colon, PyStarExpr starExpr) : this(MemberValidation(colon, starExpr) ? colon : default(PyPunctuator), starExpr, 0) {	}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
private static bool MemberValidation(PyPunctuator colon, PyStarExpr starExpr) {
			// The parameter names given here ("Colon", "StarExpr") name the members, not the
			// constructor arguments.
			if( colon == null ) throw new System.ArgumentNullException("Colon", "PyStarAnnotation must not contain null members.");
			if( starExpr == null ) throw new System.ArgumentNullException("StarExpr", "PyStarAnnotation must not contain null members.");
			return true;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected PyStarAnnotation(PyPunctuator colon, PyStarExpr starExpr, int __filler) : base(0) {
			Colon = colon;
			StarExpr = starExpr;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal PyStarAnnotation(PyPunctuator colon, PyStarExpr starExpr, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(colon, starExpr) ? colon : default(PyPunctuator), starExpr) {}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected PyStarAnnotation(ref Zenletia.Common.AST.LocationInfo locationInfo, PyPunctuator colon, PyStarExpr starExpr) : base(ref locationInfo, false) {
			Colon = colon;
			StarExpr = starExpr;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected PyStarAnnotation(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) {}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected internal PyStarAnnotation(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected internal PyStarAnnotation(ref Zenletia.Common.AST.LocationInfo locationInfo) : base (ref locationInfo, true) {}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected PyStarAnnotation(Zenletia.Common.AST.PlainAtom node) : base(node) {}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int AstType { get { return PyConstants.StarAnnotation; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
			// Slot 0 is the colon and slot 1 the starred expression, matching SlotCount; any other
			// index throws.
			switch (index) {
				case 0: return slot.Fill(Colon);
				case 1: return slot.Fill(StarExpr);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 2; } }

		private static Factory469 factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public static new Zenletia.Common.AST.Factory<PyStarAnnotation, PyStarAnnotation.Builder> Factory { get { return factory ?? (factory = new Factory469()); } }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public PyStarAnnotation Copy(PyStarExpr starExpr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
			PyStarAnnotation node = PyEmit.Instance.CreateStarAnnotation(this.Colon, starExpr ?? this.StarExpr);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			// Both children go through the replacer context before the node is rebuilt, so a
			// replacement of either child shows up in the result.
			return PyEmit.Instance.CreateStarAnnotation(ctx.Apply(this.Colon), ctx.Apply(this.StarExpr));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
private class Factory469 : Zenletia.Common.AST.Factory<PyStarAnnotation, PyStarAnnotation.Builder> {
			protected override PyStarAnnotation CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new PyStarAnnotation(ref location); }
			protected override PyStarAnnotation CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new PyStarAnnotation(text); }
			public override PyStarAnnotation.Builder CreateBuilder(PyStarAnnotation node) { return new PyStarAnnotation.Builder(node); }
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyStarAnnotation> {
			public override long Key { get { return PyStarAnnotation.uniqueKey; } }
			protected override void WriteChildren(PyStarAnnotation node, Zenletia.Common.Serialization.SerializerContext ctx) {
				// The write order must match the read order in CreateObject below, or the two
				// reads get each other's type and the casts fail.
				ctx.Write(node.Colon);
				ctx.Write(node.StarExpr);
			}
			protected override PyStarAnnotation CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
				// This uses the non-validating constructor, so null children read from the stream
				// are not rejected here.
				return new PyStarAnnotation(
					(PyPunctuator) ctx.Read(),
					(PyStarExpr) ctx.Read(),
					0
				);
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<PyStarAnnotation> {
			/// <summary>
			/// The builder tracks only the starred expression, so the colon cannot be set through
			/// it.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<PyStarExpr> starExpr;

			public Builder(PyStarAnnotation origin = null) : base(origin) {
				if (origin != null) {
					this.starExpr.Value = origin.StarExpr;
				}
			}

			public override int TypeId { get { return PyConstants.StarAnnotation; } }
			public PyStarExpr StarExpr {
				get { return starExpr.Value; }
				set {
					// Assigning null throws at once instead of at build time.
					starExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "StarExpr value can't be null."), this);
				}
			}
			public TBuilder GetStarExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarExpr, TNode, TBuilder>(factory, ref this.starExpr);
			}
			public void SetStarExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyStarExpr {
				starExpr.SetBuilder(builder, this);
			}
			public Zenletia.Common.AST.MemberProxy<PyStarExpr> GetStarExprSlot() { return CreateMemberProxy(this, b => ref b.starExpr); }

			protected override PyStarAnnotation BuildImpl() {
				if (base.Origin != null) {
					// With an origin, building copies it and keeps its colon while using the
					// builder's current starred expression, passing the copy-tracker token.
					return base.Origin.Copy(this.starExpr.GetValue(), CopyTrackerToken);
				} else {
					try {
						// Without an origin, only the starred expression and the builder's
						// comments are passed on; a null member surfaces from the emitter as
						// ArgumentNullException and is rethrown as a missing-member error.
						return PyEmit.Instance.StarAnnotation(this.starExpr.GetValue(), this.Comments);
					} catch (System.ArgumentNullException e) {
						throw base.GetMissingMemberException(e);
					}
				}
			}
		}
	}

}

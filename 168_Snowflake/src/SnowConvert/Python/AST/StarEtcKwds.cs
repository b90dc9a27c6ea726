/*
 * Models the keyword-arguments group of a parameter list as a node with a single child, a PyKwds.
 * Construction, slot access, copying, replacement, serialization and building follow the same
 * pattern as the other AST nodes here. The internal constructors reject a null child, the error
 * constructors leave it null, and every non-error path creates nodes through PyEmit.Instance.
 * Copying does not reuse the Kwds child: it makes a fresh copy of it, optionally with a different
 * parameter inside.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// This represents an star etc kwds, that is a named parameter group that can be used with **kwargs, ., x, y, z**
    /// </summary>
	public class PyStarEtcKwds : PyStarEtc
	{
        public readonly PyKwds Kwds;
		public const string NodeName = "StarEtcKwds";
		private const long uniqueKey = 638309936253339700L;

		/// <summary>
		/// The name comes from the Kwds child, so this throws on error nodes, where Kwds is null.
		/// </summary>
		public override string GetName() { return Kwds.GetName(); }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal PyStarEtcKwds(PyKwds kwds) : this(MemberValidation(kwds) ? kwds : default(PyKwds), 0) {	}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
private static bool MemberValidation(PyKwds kwds) {
			if( kwds == null ) throw new System.ArgumentNullException("Kwds", "PyStarEtcKwds must not contain null members.");
			return true;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected PyStarEtcKwds(PyKwds kwds, int __filler) : base(0) {
			Kwds = kwds;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal PyStarEtcKwds(PyKwds kwds, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(kwds) ? kwds : default(PyKwds)) {}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected PyStarEtcKwds(ref Zenletia.Common.AST.LocationInfo locationInfo, PyKwds kwds) : base(ref locationInfo, false) {
			Kwds = kwds;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected PyStarEtcKwds(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) {}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected internal PyStarEtcKwds(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected internal PyStarEtcKwds(ref Zenletia.Common.AST.LocationInfo locationInfo) : base (ref locationInfo, true) {}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected PyStarEtcKwds(Zenletia.Common.AST.PlainAtom node) : base(node) {}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int AstType { get { return PyConstants.StarEtcKwds; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
			// Index 0 is the only slot, in line with SlotCount of 1; every other index throws.
			switch (index) {
				case 0: return slot.Fill(Kwds);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 1; } }

		private static Factory470 factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public static new Zenletia.Common.AST.Factory<PyStarEtcKwds, PyStarEtcKwds.Builder> Factory { get { return factory ?? (factory = new Factory470()); } }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public PyStarEtcKwds Copy(PyParamNoDefault paramNoDefault = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
			// Kwds is copied with the given parameter and the same tracker token source, so both
			// the inner and outer copies are tracked; a null parameter is passed on to Kwds.Copy
			// as is.
			PyStarEtcKwds node = PyEmit.Instance.CreateStarEtcKwds(this.Kwds.Copy(paramNoDefault, trackerTokenSource));
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			// The replacer is applied to the single child before the node is recreated.
			return PyEmit.Instance.CreateStarEtcKwds(ctx.Apply(this.Kwds));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
private class Factory470 : Zenletia.Common.AST.Factory<PyStarEtcKwds, PyStarEtcKwds.Builder> {
			protected override PyStarEtcKwds CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new PyStarEtcKwds(ref location); }
			protected override PyStarEtcKwds CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new PyStarEtcKwds(text); }
			public override PyStarEtcKwds.Builder CreateBuilder(PyStarEtcKwds node) { return new PyStarEtcKwds.Builder(node); }
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyStarEtcKwds> {
			public override long Key { get { return PyStarEtcKwds.uniqueKey; } }
			protected override void WriteChildren(PyStarEtcKwds node, Zenletia.Common.Serialization.SerializerContext ctx) {
				// One child is written, and CreateObject reads back exactly one in the same
				// position.
				ctx.Write(node.Kwds);
			}
			protected override PyStarEtcKwds CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
				return new PyStarEtcKwds(
					(PyKwds) ctx.Read(),
					0
				);
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<PyStarEtcKwds> {
			/// <summary>
			/// Holds the Kwds value or a nested builder for it.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<PyKwds> kwds;

			public Builder(PyStarEtcKwds origin = null) : base(origin) {
				if (origin != null) {
					// Starting from an existing node seeds the builder with that node's Kwds.
					this.kwds.Value = origin.Kwds;
				}
			}

			public override int TypeId { get { return PyConstants.StarEtcKwds; } }
			public PyKwds Kwds {
				get { return kwds.Value; }
				set {
					// A null Kwds is rejected when it is assigned, not only at build time.
					kwds.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Kwds value can't be null."), this);
				}
			}
			public TBuilder GetKwdsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : PyKwds where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
				// Returns a nested builder for the Kwds member from the given factory, so the
				// child can be edited in place before Build.
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyKwds, TNode, TBuilder>(factory, ref this.kwds);
			}
			public void SetKwdsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyKwds {
				kwds.SetBuilder(builder, this);
			}
			public Zenletia.Common.AST.MemberProxy<PyKwds> GetKwdsSlot() { return CreateMemberProxy(this, b => ref b.kwds); }

			protected override PyStarEtcKwds BuildImpl() {
				try {
					// Building always makes a new node from the current Kwds value, even when an
					// origin is set, and passes no comments. A missing member surfaces as
					// ArgumentNullException and is turned into a missing-member error.
					return PyEmit.Instance.StarEtcKwds(this.kwds.GetValue());
				} catch (System.ArgumentNullException e) {
					throw base.GetMissingMemberException(e);
				}
			}
		}
	}

}

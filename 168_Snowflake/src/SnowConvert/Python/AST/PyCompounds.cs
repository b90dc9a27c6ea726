/*
 * Defines three kinds of Python AST node: a key-pattern node with one child, a compound node
 * holding one of two literal alternatives, and two leaf literal atoms that store only a numeric
 * kind. Each compound node checks its members for null in its internal constructors, exposes its
 * child through slot index 0, and can be copied, rebuilt through a ReplacerContext, serialized and
 * edited through a nested Builder. New instances are produced through PyEmit.Instance rather than
 * direct construction. The leaf atoms keep their kind as a ushort and compare by type and kind
 * alone.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using LocationInfo = Zenletia.Common.AST.LocationInfo;

namespace Snowflake.SnowConvert.Python.AST
{
	/// <summary>
	/// Key-pattern node that wraps exactly one PyLiteralPatternOrStr. Its name is whatever the
	/// wrapped child reports.
	/// </summary>
	public class PyKPLiteralPatternOrStr : PyKeyPattern
	{
		/// <summary>
		/// Non-null whenever the node comes from the validating constructors. The error-node
		/// constructors below leave it unset.
		/// </summary>
		public readonly PyLiteralPatternOrStr LiteralPatternOrStr;
		public const string NodeName = @"KPLiteralPatternOrStr";

		/// <summary>
		/// Returned by Serializer.Key so that a serialized stream can identify this node type.
		/// Every class in this namespace uses a different constant.
		/// </summary>
		private const long uniqueKey = 638309936253267570L;

		public override string GetName() {
			return LiteralPatternOrStr.GetName();
		}

		/// <summary>
		/// MemberValidation either returns true or throws, so the default branch of the ternary is
		/// never the value that gets passed on. The trailing 0 only selects the unvalidated
		/// protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyKPLiteralPatternOrStr(PyLiteralPatternOrStr literalPatternOrStr) : this(MemberValidation(literalPatternOrStr) ? literalPatternOrStr : default(PyLiteralPatternOrStr), 0) {
		}

		/// <summary>
		/// Throws ArgumentNullException with parameter name "LiteralPatternOrStr" when the child is
		/// null. It returns true otherwise, so it can sit inside a constructor-initializer
		/// expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(PyLiteralPatternOrStr literalPatternOrStr) {
			string memberError = literalPatternOrStr == null ? @"LiteralPatternOrStr" : null;
			if (memberError != null) {
				throw new System.ArgumentNullException(memberError, @"PyKPLiteralPatternOrStr must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Assigns the child without any null check. Serializer.CreateObject uses this overload, so
		/// deserialized nodes skip validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyKPLiteralPatternOrStr(PyLiteralPatternOrStr literalPatternOrStr, int __filler) : base(0) {
			this.LiteralPatternOrStr = literalPatternOrStr;
		}

		[ExcludeFromCodeCoverage]
		internal PyKPLiteralPatternOrStr(PyLiteralPatternOrStr literalPatternOrStr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literalPatternOrStr) ? literalPatternOrStr : default(PyLiteralPatternOrStr)) {
		}

		[ExcludeFromCodeCoverage]
		protected PyKPLiteralPatternOrStr(ref LocationInfo locationInfo, PyLiteralPatternOrStr literalPatternOrStr) : base(ref locationInfo, false) {
			this.LiteralPatternOrStr = literalPatternOrStr;
		}

		/// <summary>
		/// The constructors from here to the AstType property build error nodes from a location or
		/// from raw text. In these nodes LiteralPatternOrStr stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyKPLiteralPatternOrStr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		[ExcludeFromCodeCoverage]
		protected internal PyKPLiteralPatternOrStr(Sequence<PlainAtom> text) : base(text) {
		}

		[ExcludeFromCodeCoverage]
		protected internal PyKPLiteralPatternOrStr(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected PyKPLiteralPatternOrStr(PlainAtom node) : base(node) {
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return PyConstants.KPLiteralPatternOrStr;
			}
		}

		/// <summary>
		/// Only index 0 is valid, which matches SlotCount of 1. Any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			{
				switch (index) {
				case 0:  return slot.Fill(this.LiteralPatternOrStr);
				default: throw new System.ArgumentException(@"Index out of bounds");
				}
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 1;
			}
		}

		/// <summary>
		/// Created lazily on the first read of Factory and then cached for every later call.
		/// </summary>
		static Factory401 factory;

		[ExcludeFromCodeCoverage]
		public static new Factory<PyKPLiteralPatternOrStr, PyKPLiteralPatternOrStr.Builder> Factory {
			get {
				return factory ?? (factory = new Factory401());
			}
		}

		/// <summary>
		/// The literal override is forwarded to the child's own Copy, so it replaces the nested
		/// choice rather than this node's child. The token source is used both for the child's copy
		/// and for tracking this copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyKPLiteralPatternOrStr Copy(Choice<PyLiteralPattern, PyAtomStrings> literal = default(Choice<PyLiteralPattern, PyAtomStrings>), ICopyTrackerTokenSource trackerTokenSource = default) {
			PyKPLiteralPatternOrStr copy = PyEmit.Instance.CreateKPLiteralPatternOrStr(LiteralPatternOrStr.Copy(literal, trackerTokenSource));
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return PyEmit.Instance.CreateKPLiteralPatternOrStr(ctx.Apply(this.LiteralPatternOrStr));
		}

		/// <summary>
		/// Supplies error nodes for a location or for raw text, and wraps an existing node in a
		/// Builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class Factory401 : Factory<PyKPLiteralPatternOrStr, PyKPLiteralPatternOrStr.Builder> {
			protected override PyKPLiteralPatternOrStr CreateErrorNode(ref LocationInfo location) {
				return new PyKPLiteralPatternOrStr(ref location);
			}

			protected override PyKPLiteralPatternOrStr CreateErrorNode(Sequence<PlainAtom> text) {
				return new PyKPLiteralPatternOrStr(text);
			}

			public override PyKPLiteralPatternOrStr.Builder CreateBuilder(PyKPLiteralPatternOrStr node) {
				return new PyKPLiteralPatternOrStr.Builder(node);
			}
		}

		/// <summary>
		/// Exported for composition as an ISerializerDelegate. WriteChildren and CreateObject must
		/// read and write the same single child in the same order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyKPLiteralPatternOrStr> {
			public override long Key {
				get {
					return uniqueKey;
				}
			}

			protected override void WriteChildren(PyKPLiteralPatternOrStr node, SerializerContext ctx) {
				{
					ctx.Write(node.LiteralPatternOrStr);
				}
			}

			protected override PyKPLiteralPatternOrStr CreateObject(SerializerContext ctx) {
				// Casts whatever ctx.Read returns to PyLiteralPatternOrStr and uses the
				// unvalidated constructor.
				return new PyKPLiteralPatternOrStr((PyLiteralPatternOrStr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyKPLiteralPatternOrStr> {
			BaseBuilder.Member<PyLiteralPatternOrStr> literalPatternOrStr;

			public Builder(PyKPLiteralPatternOrStr origin = null) : base(origin) {
				if (origin != null) {
					this.literalPatternOrStr.Value = origin.LiteralPatternOrStr;
				}
			}

			public override int TypeId {
				get {
					return PyConstants.KPLiteralPatternOrStr;
				}
			}

			public PyLiteralPatternOrStr LiteralPatternOrStr {
				get {
					return this.literalPatternOrStr.Value;
				}
				set {
					// Rejects null at assignment, so a missing child shows up when it is set
					// rather than later at build time.
					this.literalPatternOrStr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), @"LiteralPatternOrStr value can't be null."), this);
				}
			}

			public TBuilder GetLiteralPatternOrStrBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyLiteralPatternOrStr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref this.literalPatternOrStr);
			}

			public PyLiteralPatternOrStr.Builder GetLiteralPatternOrStrBuilder() {
				return this.GetLiteralPatternOrStrBuilder<PyLiteralPatternOrStr, PyLiteralPatternOrStr.Builder>(PyLiteralPatternOrStr.Factory);
			}

			public void SetLiteralPatternOrStrBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyLiteralPatternOrStr {
				this.literalPatternOrStr.SetBuilder(builder, this);
			}

			public MemberProxy<PyLiteralPatternOrStr> GetLiteralPatternOrStrSlot() {
				// The ref-returning lambda lets the proxy read and write the builder's
				// literalPatternOrStr field in place.
				return CreateMemberProxy(this, ((v) => ref v.literalPatternOrStr));
			}

			/// <summary>
			/// PyEmit validates the member. An ArgumentNullException from a child that was never
			/// set is turned into the builder's missing-member exception.
			/// </summary>
			protected override PyKPLiteralPatternOrStr BuildImpl() {
				try {
					return PyEmit.Instance.KPLiteralPatternOrStr(this.literalPatternOrStr.GetValue());
				} catch (System.ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
	/// <summary>
	/// Leaf literal atom whose identity is a LiteralLit kind. The kind is stored as a 16-bit
	/// number.
	/// </summary>
	public class PyLiteralLit : PyLiteral
	{

		/// <summary>
		/// Written only by SetKind. Values above 65535 would be truncated by the ushort cast.
		/// </summary>
		private ushort kind;

		private const long uniqueKey = 638309936253424450L;

		/// <summary>
		/// Assigned once per class when the type is initialised, from a shared index counter on
		/// Atom.
		/// </summary>
		static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

		internal PyLiteralLit(string value, LiteralLit kind, ref AtomMetadata md) : 
				base(value, (AllLiteralKind)(int)kind, ref md) {
		}

		internal PyLiteralLit(LiteralValue kind, ref EmitMetadata md) : base(kind, ref md) {
		}

		/// <summary>
		/// Parameterless constructor. In this code only Serializer.CreateObject calls it.
		/// </summary>
		PyLiteralLit() : base() {
		}

		/// <summary>
		/// Lets a LiteralValue be used where a PyLiteralLit is expected, by creating the node
		/// through PyEmit.
		/// </summary>
		public static implicit operator PyLiteralLit(LiteralValue kind) {
			return PyEmit.Instance.LiteralLit(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return PyConstants.LiteralLit;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex {
			get {
				return nodeIndex;
			}
		}

		[ExcludeFromCodeCoverage]
		public LiteralLit Kind {
			get {
				return (LiteralLit)this.kind;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int IntKind {
			get {
				return this.kind;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText) {
			this.kind = (ushort)value;
			if (!getText) return null;
			return EnumValues.ToText((LiteralLit)(int)this.kind);
		}

		[ExcludeFromCodeCoverage]
		public override bool SEquals(IAst other) {
			PyLiteralLit node = other as PyLiteralLit;
			return node != null && node.kind == this.kind;
		}

		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : PyLiteral.Serializer {
			protected override PyLiteral CreateObject(SerializerContext ctx) {
				return new PyLiteralLit();
			}

			public override long Key {
				get {
					return uniqueKey;
				}
			}
		}
	}
		/// <summary>
		/// Same structure as PyLiteralLit, except that the kind is a LiteralPattern and the AstType
		/// and serializer key differ.
		/// </summary>
		public class PyLiteralPattern : PyLiteral
	{

		private ushort kind;

		private const long uniqueKey = 638309936253424540L;

		static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

		internal PyLiteralPattern(string value, LiteralPattern kind, ref AtomMetadata md) : 
				base(value, (AllLiteralKind)(int)kind, ref md) {
		}

		internal PyLiteralPattern(LiteralValue kind, ref EmitMetadata md) : base(kind, ref md) {
		}

		PyLiteralPattern() : base() {
		}

		public static implicit operator PyLiteralPattern(LiteralValue kind) {
			return PyEmit.Instance.LiteralPattern(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return PyConstants.LiteralPattern;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex {
			get {
				return nodeIndex;
			}
		}

		[ExcludeFromCodeCoverage]
		public LiteralPattern Kind {
			get {
				return (LiteralPattern)this.kind;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int IntKind {
			get {
				return this.kind;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText) {
			this.kind = (ushort)value;
			// When getText is false the text lookup is skipped, and only the stored kind changes.
			if (!getText) return null;
			return EnumValues.ToText((LiteralPattern)(int)this.kind);
		}

		[ExcludeFromCodeCoverage]
		public override bool SEquals(IAst other) {
			PyLiteralPattern node = other as PyLiteralPattern;
			// Compares only type and kind, so two PyLiteralPattern nodes of the same kind are
			// equal whatever their text.
			return node != null && node.kind == this.kind;
		}

		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : PyLiteral.Serializer {
			protected override PyLiteral CreateObject(SerializerContext ctx) {
				return new PyLiteralPattern();
			}

			public override long Key {
				get {
					return uniqueKey;
				}
			}
		}
	}
	
	/// <summary>
	/// Compound node holding either a PyLiteralPattern or a PyAtomStrings in one Choice field.
	/// </summary>
	public class PyLiteralPatternOrStr : PyCompound
	{
		public readonly Choice<PyLiteralPattern, PyAtomStrings> Literal;
		public const string NodeName = @"LiteralPatternOrStr";

		private const long uniqueKey = 638309936253268420L;

		public override string GetName() {
			// Reports the name of whichever alternative is present. HasValue1 chooses between the
			// pattern and the strings.
			if (Literal.HasValue1) {
				return Literal.Value1.GetName();
			} else {
				return Literal.Value2.GetName();
			}
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Choice<PyLiteralPattern, PyAtomStrings> literal) {
			string memberError = literal.Value == null ? @"Literal" : null;
			if (memberError != null) {
				throw new System.ArgumentNullException(memberError, @"PyLiteralPatternOrStr must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		internal PyLiteralPatternOrStr(Choice<PyLiteralPattern, PyAtomStrings> literal) : this(MemberValidation(literal) ? literal : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal PyLiteralPatternOrStr(Choice<PyLiteralPattern, PyAtomStrings> literal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literal) ? literal : default) { }

		[ExcludeFromCodeCoverage]
		protected PyLiteralPatternOrStr(Choice<PyLiteralPattern, PyAtomStrings> literal, int __filler) : base(0) {
			this.Literal = literal;
		}

		[ExcludeFromCodeCoverage]
		protected PyLiteralPatternOrStr(ref LocationInfo locationInfo, Choice<PyLiteralPattern, PyAtomStrings> literal) : base(ref locationInfo, false) {
			this.Literal = literal;
		}

		[ExcludeFromCodeCoverage]
		protected PyLiteralPatternOrStr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		[ExcludeFromCodeCoverage]
		protected internal PyLiteralPatternOrStr(Sequence<PlainAtom> text) : base(text) {
		}

		[ExcludeFromCodeCoverage]
		protected internal PyLiteralPatternOrStr(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected PyLiteralPatternOrStr(PlainAtom node) : base(node) {
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return PyConstants.LiteralPatternOrStr;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			{
				switch (index) {
				// The Choice fills the slot from its active alternative.
				case 0:  return Literal.Fill(ref slot);
				default: throw new System.ArgumentException(@"Index out of bounds");
				}
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 1;
			}
		}

		static Factory402 factory;

		[ExcludeFromCodeCoverage]
		public static new Factory<PyLiteralPatternOrStr, PyLiteralPatternOrStr.Builder> Factory {
			get {
				return factory ?? (factory = new Factory402());
			}
		}

		[ExcludeFromCodeCoverage]
		public PyLiteralPatternOrStr Copy(Choice<PyLiteralPattern, PyAtomStrings> literal = default(Choice<PyLiteralPattern, PyAtomStrings>), ICopyTrackerTokenSource trackerTokenSource = default) {
			PyLiteralPatternOrStr copy = PyEmit.Instance.CreateLiteralPatternOrStr(literal.Kind == 0 ? this.Literal : literal);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Applies the replacer context to the whole choice, so either alternative may be
			// swapped.
			return PyEmit.Instance.CreateLiteralPatternOrStr(ctx.Apply(this.Literal));
		}

		[ExcludeFromCodeCoverage]
		class Factory402 : Factory<PyLiteralPatternOrStr, PyLiteralPatternOrStr.Builder> {
			protected override PyLiteralPatternOrStr CreateErrorNode(ref LocationInfo location) {
				return new PyLiteralPatternOrStr(ref location);
			}

			protected override PyLiteralPatternOrStr CreateErrorNode(Sequence<PlainAtom> text) {
				return new PyLiteralPatternOrStr(text);
			}

			public override PyLiteralPatternOrStr.Builder CreateBuilder(PyLiteralPatternOrStr node) {
				return new PyLiteralPatternOrStr.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyLiteralPatternOrStr> {
			public override long Key {
				get {
					return uniqueKey;
				}
			}

			protected override void WriteChildren(PyLiteralPatternOrStr node, SerializerContext ctx) {
				{
					// The Choice writes itself, including which alternative is active. Choice.Read
					// in CreateObject must consume the same layout.
					node.Literal.Serialize(ctx);
				}
			}

			protected override PyLiteralPatternOrStr CreateObject(SerializerContext ctx) {
				return new PyLiteralPatternOrStr(Choice<PyLiteralPattern, PyAtomStrings>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyLiteralPatternOrStr> {
			/// <summary>
			/// literal holds the assigned value. literalBuilder, when present, takes priority at
			/// build time.
			/// </summary>
			Choice<PyLiteralPattern, PyAtomStrings> literal;
			ChoiceBuilder<PyLiteralPattern, PyAtomStrings> literalBuilder;

			public Builder(PyLiteralPatternOrStr origin = null) : base(origin) {

				if (origin != null) {
					this.literal = origin.Literal;
				}
			}

			public override int TypeId {
				get {
					return PyConstants.LiteralPatternOrStr;
				}
			}

			public ChoiceBuilder<PyLiteralPattern, PyAtomStrings> LiteralBuilder {
				// Created on first access from the current literal, so later edits through it are
				// picked up by BuildImpl.
				get {
					return this.literalBuilder ?? (this.literalBuilder = CreateChoiceBuilder(this.literal));
				}
			}

			public Choice<PyLiteralPattern, PyAtomStrings> Literal {
				get {
					return this.literal;
				}

				set {
					// A null value is refused only when there is no origin. With an origin, an
					// empty choice later makes Copy keep the origin's literal.
					if (Origin == null && value.Value == null) {
						throw new System.ArgumentNullException(nameof(value), @"Literal value can't be null.");
					}
					this.literal = value;
					SetModified();
					// Drops any earlier choice builder so that its pending edits cannot overwrite
					// the value just assigned.
					this.literalBuilder = null;
				}
			}

			protected override PyLiteralPatternOrStr BuildImpl() {
				// When a choice builder exists, its result is built first and also stored back
				// into literal. The origin path goes through Origin.Copy with the builder's
				// tracker token, while the fresh path uses PyEmit, which validates the choice.
				if (Origin != null) {
					return Origin.Copy(this.literalBuilder != null ? this.literal = this.literalBuilder.Build() : this.literal, CopyTrackerToken);
				}

				try {
					return PyEmit.Instance.LiteralPatternOrStr(this.literalBuilder != null ? this.literal = this.literalBuilder.Build() : this.literal);
				} catch (System.ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}

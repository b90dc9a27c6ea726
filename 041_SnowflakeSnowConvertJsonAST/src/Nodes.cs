/*
 * Defines immutable syntax-tree nodes for JSON arrays, the comma-separated element list, and the
 * false and null literals, all built on the shared Compound node machinery. Each node checks its
 * required children in its internal constructors, exposes them through numbered slots, and
 * rebuilds itself through JsonEmit.Instance, so Copy, Replace and the builders share one creation
 * path. A nested serializer per node writes children in slot order and reads them back in that
 * same order, tagged by a per-class key. A nested Builder holds pending child changes and in
 * BuildImpl either copies its origin node or asks JsonEmit for a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Snowflake.SnowConvert.Json.AST {
	/// <summary>
	/// Contains the syntax tree nodes for the JSON grammar symbols.
	/// </summary>	

	// JsonArray   ::= lbracket JsonElements_opt rbracket
	[ExcludeFromCodeCoverage]
	public class JsonArray : JsonElement {
		/// <summary>
		/// The two brackets are required, while Elements is an Option, so an array with no
		/// elements, such as "[]", has an empty Option here rather than a null member.
		/// </summary>
		public readonly JsonPunctuator Lbracket;
		public readonly Option<JsonElements> Elements;
		public readonly JsonPunctuator Rbracket;
		public const string NodeName = "Array";
		/// <summary>
		/// Created on the first read of the Factory property and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer Key, which ties serialized data to this node type's reader.
		/// </summary>
		private const long uniqueKey = 638309937926013760L;

		/// <summary>
		/// The check runs inside the chained constructor's argument list, so it happens before any
		/// field is set. MemberValidation throws instead of returning false, so the ternary's null
		/// branch is never reached. Elements is not checked because its absence is expressed by the
		/// Option.
		/// </summary>
		internal JsonArray(JsonPunctuator lbracket, Option<JsonElements> elements, JsonPunctuator rbracket)
			: this(MemberValidation(lbracket, rbracket) ? lbracket : null, elements, rbracket, 0) {
		}

		/// <summary>
		/// Only the first missing member is named: if both brackets are null, the exception names
		/// Lbracket.
		/// </summary>
		private static bool MemberValidation(JsonPunctuator lbracket, JsonPunctuator rbracket) {
			string missing = lbracket is null ? "Lbracket" : rbracket is null ? "Rbracket" : null;
			if (missing != null) {
				throw new ArgumentNullException(missing, "JsonArray must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused __filler parameter only separates this unchecked overload from the validating
		/// one with the same leading parameters; the serializer uses it to rebuild nodes without
		/// running MemberValidation.
		/// </summary>
		protected JsonArray(JsonPunctuator lbracket, Option<JsonElements> elements, JsonPunctuator rbracket, int __filler) : base(0) {
			Lbracket = lbracket;
			Elements = elements;
			Rbracket = rbracket;
		}

		/// <summary>
		/// Same validation as the first internal constructor, but it also records the source
		/// location.
		/// </summary>
		internal JsonArray(JsonPunctuator lbracket, Option<JsonElements> elements, JsonPunctuator rbracket, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lbracket, rbracket) ? lbracket : null, elements, rbracket) {
		}

		/// <summary>
		/// Passes isError false, marking this as a well-formed node with a location.
		/// </summary>
		protected JsonArray(ref LocationInfo locationInfo, JsonPunctuator lbracket, Option<JsonElements> elements, JsonPunctuator rbracket) : base(ref locationInfo, false) {
			Lbracket = lbracket;
			Elements = elements;
			Rbracket = rbracket;
		}

		/// <summary>
		/// Location-only constructors like this one leave all children null and are meant for error
		/// nodes.
		/// </summary>
		protected JsonArray(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		/// <summary>
		/// Builds an error node from raw atoms; the NodeFactory uses it when a node has to be made
		/// from unparsed text.
		/// </summary>
		protected internal JsonArray(Sequence<PlainAtom> text) : base(text) {
		}

		/// <summary>
		/// Always marks the node as an error; the NodeFactory calls this for a location-only error
		/// node.
		/// </summary>
		protected internal JsonArray(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		protected JsonArray(PlainAtom node) : base(node) {
		}

		override protected int AstType { get { return JsonConstants.Array; } }

		/// <summary>
		/// Slots follow source order: 0 is Lbracket, 1 is Elements and 2 is Rbracket. The Option
		/// fills its own slot, so an absent element list is handled there. Any index outside 0 to 2
		/// throws.
		/// </summary>
		override protected int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0:
					return slot.Fill((Atom)Lbracket);
				case 1:
					return Elements.Fill(ref slot);
				case 2:
					return slot.Fill((Atom)Rbracket);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases GetSlot accepts.
		/// </summary>
		override protected int SlotCount { get { return 3; } }

		public static Factory<JsonArray, JsonArray.Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null elements argument keeps the current Elements. To drop the element list, pass an
		/// empty Option, since null means keep. The brackets are always reused, and TrackCopy links
		/// the copy to this node through the optional token source.
		/// </summary>
		public JsonArray Copy(Option<JsonElements>? elements = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			JsonArray copy = JsonEmit.Instance.CreateArray(Lbracket, elements ?? Elements, Rbracket);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Each child goes through the replacer context first, so replacements anywhere below this
		/// node give a new array built from the results.
		/// </summary>
		override protected Compound Replace(ReplacerContext ctx) {
			return JsonEmit.Instance.CreateArray(ctx.Apply<JsonPunctuator>(Lbracket), ctx.Apply<JsonElements>(Elements), ctx.Apply<JsonPunctuator>(Rbracket));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<JsonArray, JsonArray.Builder> {
			override protected JsonArray CreateErrorNode(ref LocationInfo location) {
				return new JsonArray(ref location);
			}

			override protected JsonArray CreateErrorNode(Sequence<PlainAtom> text) {
				return new JsonArray(text);
			}

			public override JsonArray.Builder CreateBuilder(JsonArray node) {
				return new JsonArray.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<JsonArray> {
			public override long Key { get { return JsonArray.uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject: left bracket, optional
			/// elements, then right bracket.
			/// </summary>
			override protected void WriteChildren(JsonArray node, SerializerContext ctx) {
				ctx.Write<JsonPunctuator>(node.Lbracket);
				node.Elements.Serialize(ctx);
				ctx.Write<JsonPunctuator>(node.Rbracket);
			}

			override protected JsonArray CreateObject(SerializerContext ctx) {
				// Reads children in the order WriteChildren wrote them and uses the filler
				// constructor, so no null check runs during deserialization.
				return new JsonArray((JsonPunctuator)ctx.Read(), Option<JsonElements>.Read(ctx), (JsonPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<JsonArray> {
			/// <summary>
			/// Only the element list is editable here; the brackets come from the origin when
			/// copying, or from JsonEmit when building a new node.
			/// </summary>
			private BaseBuilder.Member<JsonElements> elements;

			/// <summary>
			/// The stored value is set only when the origin actually has elements; otherwise the
			/// member stays unset.
			/// </summary>
			public Builder(JsonArray origin = null) : base(origin) {
				if (origin is object) {
					if (origin.Elements.HasValue) {
						elements.Value = origin.Elements.Value;
					}
				}
			}

			public override int TypeId { get { return JsonConstants.Array; } }

			public JsonElements Elements {
				get { return elements.Value; }
				set { elements.SetValue(value, this); }
			}

			/// <summary>
			/// Returns a builder for the element list, made through the given factory and kept in
			/// the elements member so later builds pick up its edits.
			/// </summary>
			public TBuilder GetElementsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : JsonElements
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<JsonElements, TNode, TBuilder>(factory, ref elements);
			}

			/// <summary>
			/// Shortcut that uses the standard JsonElements factory.
			/// </summary>
			public JsonElements.Builder GetElementsBuilder() {
				return GetElementsBuilder<JsonElements, JsonElements.Builder>(JsonElements.Factory);
			}

			/// <summary>
			/// Replaces any stored value with a child builder; the cast assumes the builder
			/// produces JsonElements.
			/// </summary>
			public void SetElementsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JsonElements {
				elements.SetBuilder((IAstBuilder<JsonElements>)builder, this);
			}

			/// <summary>
			/// The ref accessor lets the proxy read and write the builder's elements member
			/// directly.
			/// </summary>
			public MemberProxy<JsonElements> GetElementsSlot() {
				return BaseBuilder.CreateMemberProxy<JsonArray.Builder, JsonElements>(this,
					new BaseBuilder.MemberAccessor<JsonElements, JsonArray.Builder>(builder => ref builder.elements));
			}

			/// <summary>
			/// A child builder, when present, takes precedence over the stored value. With an
			/// origin, the result is a copy that keeps the origin's brackets. Without one, JsonEmit
			/// builds a new array carrying the builder's Comments.
			/// </summary>
			override protected JsonArray BuildImpl() {
				if (Origin is object) {
					return Origin.Copy((Option<JsonElements>)(((IBuilder<JsonElements>)elements.Builder)?.Build() ?? elements.Value), CopyTrackerToken);
				}
				try {
					return JsonEmit.Instance.Array(((IBuilder<JsonElements>)elements.Builder)?.Build() ?? elements.Value, Comments);
				} catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

	[ExcludeFromCodeCoverage]
	public abstract class JsonElement : JsonCompound {
		public const string NodeName = "Element";

		/// <summary>
		/// The filler argument matches the subclasses' unchecked constructors, which chain here
		/// with 0.
		/// </summary>
		protected JsonElement(int __filler) : base(0) {
		}

		protected JsonElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		protected JsonElement(Sequence<PlainAtom> text) : base(text) {
		}

		protected JsonElement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		protected JsonElement(PlainAtom node) : base(node) {
		}
	}

	// JsonElements ::= JsonElement (comma JsonElement)*
	[ExcludeFromCodeCoverage]
	public class JsonElements : JsonCompound {
		/// <summary>
		/// One sequence that holds the elements with the commas between them, following the grammar
		/// rule above.
		/// </summary>
		public readonly Sequence<JsonElement, JsonComma> Element;
		public const string NodeName = "Elements";
		private static NodeFactory factory;
		private const long uniqueKey = 638309937926023250L;

		/// <summary>
		/// Only the sequence reference is checked for null; the individual elements are not checked
		/// here.
		/// </summary>
		internal JsonElements(Sequence<JsonElement, JsonComma> element)
			: this(MemberValidation(element) ? element : null, 0) {
		}

		private static bool MemberValidation(Sequence<JsonElement, JsonComma> element) {
			string missing = element is null ? "Element" : null;
			if (missing != null) {
				throw new ArgumentNullException(missing, "JsonElements must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unchecked overload used by the serializer.
		/// </summary>
		protected JsonElements(Sequence<JsonElement, JsonComma> element, int __filler) : base(0) {
			Element = element;
		}

		internal JsonElements(Sequence<JsonElement, JsonComma> element, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(element) ? element : null) {
		}

		protected JsonElements(ref LocationInfo locationInfo, Sequence<JsonElement, JsonComma> element) : base(ref locationInfo, false) {
			Element = element;
		}

		protected JsonElements(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		protected internal JsonElements(Sequence<PlainAtom> text) : base(text) {
		}

		protected internal JsonElements(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		protected JsonElements(PlainAtom node) : base(node) {
		}

		override protected int AstType { get { return JsonConstants.Elements; } }

		/// <summary>
		/// The whole sequence fills the single slot 0, and any other index throws.
		/// </summary>
		override protected int GetSlot(int index, ref Slot slot) {
			if (index == 0) {
				return Element.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		override protected int SlotCount { get { return 1; } }

		public static Factory<JsonElements, JsonElements.Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null argument reuses the current sequence, so Copy cannot clear the list; pass a
		/// different sequence to change it.
		/// </summary>
		public JsonElements Copy(Sequence<JsonElement, JsonComma> element = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			JsonElements copy = JsonEmit.Instance.CreateElements(element ?? Element);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer across the elements and commas of the sequence, then builds a new
		/// node from the result.
		/// </summary>
		override protected Compound Replace(ReplacerContext ctx) {
			return JsonEmit.Instance.CreateElements(ctx.Apply<JsonElement, JsonComma>(Element));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<JsonElements, JsonElements.Builder> {
			override protected JsonElements CreateErrorNode(ref LocationInfo location) {
				return new JsonElements(ref location);
			}

			override protected JsonElements CreateErrorNode(Sequence<PlainAtom> text) {
				return new JsonElements(text);
			}

			public override JsonElements.Builder CreateBuilder(JsonElements node) {
				return new JsonElements.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<JsonElements> {
			public override long Key { get { return JsonElements.uniqueKey; } }

			/// <summary>
			/// Writes elements and separators through the sequence helper; CreateObject reads them
			/// back with Sequence.Read in the same form.
			/// </summary>
			override protected void WriteChildren(JsonElements node, SerializerContext ctx) {
				SequenceExt.Serialize<JsonElement, JsonComma>(node.Element, ctx);
			}

			override protected JsonElements CreateObject(SerializerContext ctx) {
				return new JsonElements(Sequence<JsonElement, JsonComma>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<JsonElements> {
			/// <summary>
			/// Holds the plain sequence value. The field below is a sequence builder that is made
			/// lazily from this value.
			/// </summary>
			private Sequence<JsonElement, JsonComma> element;
			private SequenceBuilder<JsonElement, JsonComma> elementBuilder;

			public Builder(JsonElements origin = null) : base(origin) {
				if (origin is object) {
					element = origin.Element;
				}
			}

			public override int TypeId { get { return JsonConstants.Elements; } }

			public SequenceBuilder<JsonElement, JsonComma> ElementBuilder {
				// Made from the current element on first access; later edits go to this builder
				// until Element is set again.
				get { return elementBuilder ?? (elementBuilder = CreateSequenceBuilder<JsonElement, JsonComma>(element)); }
			}

			public Sequence<JsonElement, JsonComma> Element {
				get { return element; }
				// Setting a new sequence marks the builder modified and drops any sequence
				// builder, so edits made earlier through ElementBuilder no longer override the new
				// value.
				set {
					element = value;
					SetModified();
					elementBuilder = null;
				}
			}

			/// <summary>
			/// A live ElementBuilder's result takes precedence over the stored sequence, both when
			/// copying the origin and when creating through JsonEmit.
			/// </summary>
			override protected JsonElements BuildImpl() {
				if (Origin is object) {
					return Origin.Copy(((BaseBuilder<Sequence<JsonElement, JsonComma>>)elementBuilder)?.Build() ?? element, CopyTrackerToken);
				}
				try {
					return JsonEmit.Instance.Elements(((BaseBuilder<Sequence<JsonElement, JsonComma>>)elementBuilder)?.Build() ?? element);
				} catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

	// JsonFalseElement ::= false
	[ExcludeFromCodeCoverage]
	public class JsonFalseElement : JsonElement {
		/// <summary>
		/// The single keyword token of the literal; the @ prefix lets the parameter use the
		/// reserved word as its name.
		/// </summary>
		public readonly JsonKeyword False;
		public const string NodeName = "FalseElement";
		private static NodeFactory factory;
		private const long uniqueKey = 638309937926024520L;

		/// <summary>
		/// Fails with ArgumentNullException naming False when the keyword is missing.
		/// </summary>
		internal JsonFalseElement(JsonKeyword @false)
			: this(MemberValidation(@false) ? @false : null, 0) {
		}

		private static bool MemberValidation(JsonKeyword @false) {
			string missing = @false is null ? "False" : null;
			if (missing != null) {
				throw new ArgumentNullException(missing, "JsonFalseElement must not contain null members.");
			}
			return true;
		}

		protected JsonFalseElement(JsonKeyword @false, int __filler) : base(0) {
			False = @false;
		}

		internal JsonFalseElement(JsonKeyword @false, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@false) ? @false : null) {
		}

		protected JsonFalseElement(ref LocationInfo locationInfo, JsonKeyword @false) : base(ref locationInfo, false) {
			False = @false;
		}

		protected JsonFalseElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		protected internal JsonFalseElement(Sequence<PlainAtom> text) : base(text) {
		}

		protected internal JsonFalseElement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		protected JsonFalseElement(PlainAtom node) : base(node) {
		}

		override protected int AstType { get { return JsonConstants.FalseElement; } }

		/// <summary>
		/// Only slot 0, the keyword, exists; any other index throws.
		/// </summary>
		override protected int GetSlot(int index, ref Slot slot) {
			if (index == 0) {
				return slot.Fill((Atom)False);
			}
			throw new ArgumentException("Index out of bounds");
		}

		override protected int SlotCount { get { return 1; } }

		public static Factory<JsonFalseElement, JsonFalseElement.Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Takes no child arguments, because the only child is the keyword, which is always reused.
		/// </summary>
		public JsonFalseElement Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
			JsonFalseElement copy = JsonEmit.Instance.CreateFalseElement(False);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		override protected Compound Replace(ReplacerContext ctx) {
			// The keyword still goes through the replacer, so a replaced token produces a new
			// node.
			return JsonEmit.Instance.CreateFalseElement(ctx.Apply<JsonKeyword>(False));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<JsonFalseElement, JsonFalseElement.Builder> {
			override protected JsonFalseElement CreateErrorNode(ref LocationInfo location) {
				return new JsonFalseElement(ref location);
			}

			override protected JsonFalseElement CreateErrorNode(Sequence<PlainAtom> text) {
				return new JsonFalseElement(text);
			}

			public override JsonFalseElement.Builder CreateBuilder(JsonFalseElement node) {
				return new JsonFalseElement.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<JsonFalseElement> {
			public override long Key { get { return JsonFalseElement.uniqueKey; } }

			override protected void WriteChildren(JsonFalseElement node, SerializerContext ctx) {
				ctx.Write<JsonKeyword>(node.False);
			}

			/// <summary>
			/// Reads back the single keyword written by WriteChildren, without validation.
			/// </summary>
			override protected JsonFalseElement CreateObject(SerializerContext ctx) {
				return new JsonFalseElement((JsonKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<JsonFalseElement> {
			/// <summary>
			/// Has no editable members; a build either copies the origin or makes a new false
			/// element.
			/// </summary>
			public Builder(JsonFalseElement origin = null) : base(origin) {
			}

			public override int TypeId { get { return JsonConstants.FalseElement; } }

			/// <summary>
			/// With an origin, the result is a tracked copy. Otherwise JsonEmit makes a fresh false
			/// element that carries only the builder's Comments.
			/// </summary>
			override protected JsonFalseElement BuildImpl() {
				if (Origin is object) {
					return Origin.Copy(CopyTrackerToken);
				}
				try {
					return JsonEmit.Instance.FalseElement(Comments);
				} catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

	// JsonNullElement ::= null
	[ExcludeFromCodeCoverage]
	public class JsonNullElement : JsonElement {
		/// <summary>
		/// Same layout as the false element: one required keyword token.
		/// </summary>
		public readonly JsonKeyword Null;
		public const string NodeName = "NullElement";
		private static NodeFactory factory;
		private const long uniqueKey = 638309937926025590L;

		internal JsonNullElement(JsonKeyword @null)
			: this(MemberValidation(@null) ? @null : null, 0) {
		}

		/// <summary>
		/// Names Null in the exception when the keyword is missing.
		/// </summary>
		private static bool MemberValidation(JsonKeyword @null) {
			string missing = @null is null ? "Null" : null;
			if (missing != null) {
				throw new ArgumentNullException(missing, "JsonNullElement must not contain null members.");
			}
			return true;
		}

		protected JsonNullElement(JsonKeyword @null, int __filler) : base(0) {
			Null = @null;
		}

		internal JsonNullElement(JsonKeyword @null, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@null) ? @null : null) {
		}

		protected JsonNullElement(ref LocationInfo locationInfo, JsonKeyword @null) : base(ref locationInfo, false) {
			Null = @null;
		}

		protected JsonNullElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		protected internal JsonNullElement(Sequence<PlainAtom> text) : base(text) {
		}

		protected internal JsonNullElement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		protected JsonNullElement(PlainAtom node) : base(node) {
		}

		override protected int AstType { get { return JsonConstants.NullElement; } }

		/// <summary>
		/// Slot 0 is the keyword, and any other index throws.
		/// </summary>
		override protected int GetSlot(int index, ref Slot slot) {
			if (index == 0) {
				return slot.Fill((Atom)Null);
			}
			throw new ArgumentException("Index out of bounds");
		}

		override protected int SlotCount { get { return 1; } }

		public static Factory<JsonNullElement, JsonNullElement.Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Reuses the keyword and records the copy through TrackCopy.
		/// </summary>
		public JsonNullElement Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
			JsonNullElement copy = JsonEmit.Instance.CreateNullElement(Null);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		override protected Compound Replace(ReplacerContext ctx) {
			return JsonEmit.Instance.CreateNullElement(ctx.Apply<JsonKeyword>(Null));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<JsonNullElement, JsonNullElement.Builder> {
			override protected JsonNullElement CreateErrorNode(ref LocationInfo location) {
				return new JsonNullElement(ref location);
			}

			override protected JsonNullElement CreateErrorNode(Sequence<PlainAtom> text) {
				return new JsonNullElement(text);
			}

			public override JsonNullElement.Builder CreateBuilder(JsonNullElement node) {
				return new JsonNullElement.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<JsonNullElement> {
			public override long Key { get { return JsonNullElement.uniqueKey; } }

			override protected void WriteChildren(JsonNullElement node, SerializerContext ctx) {
				ctx.Write<JsonKeyword>(node.Null);
			}

			/// <summary>
			/// Mirrors WriteChildren by reading the one keyword, using the unchecked overload.
			/// </summary>
			override protected JsonNullElement CreateObject(SerializerContext ctx) {
				return new JsonNullElement((JsonKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<JsonNullElement> {
			public Builder(JsonNullElement origin = null) : base(origin) {
			}

			public override int TypeId { get { return JsonConstants.NullElement; } }

			/// <summary>
			/// Copies the origin when there is one; otherwise JsonEmit makes a new null element
			/// carrying the builder's Comments.
			/// </summary>
			override protected JsonNullElement BuildImpl() {
				if (Origin is object) {
					return Origin.Copy(CopyTrackerToken);
				}
				try {
					return JsonEmit.Instance.NullElement(Comments);
				} catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}

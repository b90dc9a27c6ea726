/*
 * Defines two immutable Python syntax-tree node types for lambda parameter lists that end in a
 * slash marker: one holds only parameters without defaults, the other also holds parameters with
 * defaults. Nodes are made through constructors that reject null members before any field is set,
 * or through the PyEmit factory. Each node exposes its children as numbered slots in a fixed
 * order, and Copy, Replace and the Serializer rebuild or stream those children in that same order.
 * Each type also has a mutable Builder that collects member values and produces a fresh node on
 * Build, either by copying an origin node or by calling PyEmit.
 */
using System.Linq;
using Zenletia.Common.AST;
namespace Snowflake.SnowConvert.Python.AST
{

	public partial class PyLambdaSlashNoDefault : PyCompound
	{

		public readonly Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> LambdaParamNoDefaults;
		public readonly PySlashCommaOrSlash SlashCommaOrSlash;
		/// <summary>
		/// Because Select is lazy, only the first parameter's GetName runs. For parameters a, b it
		/// returns a's name, and for an empty sequence FirstOrDefault yields null.
		/// </summary>
		public override string GetName()
		{
			return LambdaParamNoDefaults
				.Select(l => l.GetName())
				.FirstOrDefault();
		}
	}
}
namespace Snowflake.SnowConvert.Python.AST
{
	using System;
	using System.Linq;
	using Zenletia.Common.Tools;
	using Zenletia.Common.AST;
	using System.Collections.Immutable;
	using Zenletia.Common.Serialization;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;


	partial class PyLambdaSlashNoDefault
	{
		public const string NodeName = "LambdaSlashNoDefault";


		/// <summary>
		/// Shared by all instances; the Factory property creates it on first access and then reuses
		/// it.
		/// </summary>
		private static Factory328 factory;
		/// <summary>
		/// Returned as the Serializer's Key, so written and read data use the same value for this
		/// node type.
		/// </summary>
		private const long uniqueKey = 638309936253193960L;
		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null member throws before
		/// the chained constructor assigns anything. It either returns true or throws, so the
		/// ternary always passes lambdaParamNoDefaults through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyLambdaSlashNoDefault(
				Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults,
				PySlashCommaOrSlash slashCommaOrSlash) : this(MemberValidation(lambdaParamNoDefaults, slashCommaOrSlash) ? lambdaParamNoDefaults : null, slashCommaOrSlash, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
				Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults,
				PySlashCommaOrSlash slashCommaOrSlash)
		{
			// Members are checked in declaration order and only the first null one is reported.
			// With both null, the message names LambdaParamNoDefaults.
			string message = lambdaParamNoDefaults == null
				? "LambdaParamNoDefaults"
				: slashCommaOrSlash == null
					? "SlashCommaOrSlash"
					: null;
			// The member name becomes the exception's parameter name, which Builder.BuildImpl
			// catches and hands to GetMissingMemberException.
			if (message != null) throw new ArgumentNullException(message, "PyLambdaSlashNoDefault must not contain null members.");
			return true;
		}

		/// <summary>
		/// The extra int only makes this signature differ from the validating internal constructor.
		/// This path does no null check, and the Serializer uses it to rebuild nodes from stream
		/// data.
		/// </summary>
		[ExcludeFromCodeCoverage]



		protected PyLambdaSlashNoDefault(
				Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults,
				PySlashCommaOrSlash slashCommaOrSlash,
				int __filler) : base(0)
		{
			LambdaParamNoDefaults = lambdaParamNoDefaults;
			SlashCommaOrSlash = slashCommaOrSlash;
		}

		[ExcludeFromCodeCoverage]
		internal PyLambdaSlashNoDefault(
				Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults,
				PySlashCommaOrSlash slashCommaOrSlash,
				ref LocationInfo locationInfo) : this(
					ref locationInfo,
					MemberValidation(lambdaParamNoDefaults, slashCommaOrSlash) ? lambdaParamNoDefaults : null, slashCommaOrSlash)
		{
		}

		/// <summary>
		/// Passing false to the base marks the node as a normal node, unlike the one-argument
		/// LocationInfo overload below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyLambdaSlashNoDefault(
				ref LocationInfo locationInfo,
				Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults,
				PySlashCommaOrSlash slashCommaOrSlash) : base(ref locationInfo, false)
		{
			LambdaParamNoDefaults = lambdaParamNoDefaults;
			SlashCommaOrSlash = slashCommaOrSlash;
		}

		/// <summary>
		/// These constructors build error nodes that carry a location or raw text and leave both
		/// members null. Factory328 calls the location and text forms.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyLambdaSlashNoDefault(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		protected internal PyLambdaSlashNoDefault(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal PyLambdaSlashNoDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected PyLambdaSlashNoDefault(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.LambdaSlashNoDefault; } }
		/// <summary>
		/// Index 0 fills the slot from the parameter sequence and index 1 from the single marker
		/// node. Any index at or above SlotCount throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return LambdaParamNoDefaults.Fill(ref slot);
			if (index == 1) return slot.Fill(SlashCommaOrSlash);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<PyLambdaSlashNoDefault, Builder> Factory {
			get => factory ?? (factory = new Factory328());
		}

		/// <summary>
		/// A null argument means "keep this node's current value", so Copy cannot clear a member.
		/// For example, Copy(slashCommaOrSlash: s) keeps the existing parameters. TrackCopy then
		/// links the result to this node through the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyLambdaSlashNoDefault Copy(
				Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults = null,
				PySlashCommaOrSlash slashCommaOrSlash = null,
				ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PyEmit.Instance.CreateLambdaSlashNoDefault(
					lambdaParamNoDefaults ?? LambdaParamNoDefaults,
					slashCommaOrSlash ?? SlashCommaOrSlash);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the replacer context to each child in slot order and builds a new node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateLambdaSlashNoDefault(
					ctx.Apply(LambdaParamNoDefaults),
					ctx.Apply(SlashCommaOrSlash));
		}
		/// <summary>
		/// Supplies error nodes and Builders for the generic Factory machinery.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class Factory328 : Factory<PyLambdaSlashNoDefault, Builder>
		{
			protected override PyLambdaSlashNoDefault CreateErrorNode(ref LocationInfo location) => new PyLambdaSlashNoDefault(ref location);
			protected override PyLambdaSlashNoDefault CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) => new PyLambdaSlashNoDefault(text);
			public override Builder CreateBuilder(PyLambdaSlashNoDefault node) => new Builder(node);
		}

		/// <summary>
		/// The Export attribute lets MEF composition discover this serializer as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyLambdaSlashNoDefault>
		{
			public override long Key => PyLambdaSlashNoDefault.uniqueKey;

			/// <summary>
			/// Writes the sequence first and then the marker. CreateObject reads them back in that
			/// same order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(PyLambdaSlashNoDefault node, SerializerContext ctx)
			{
				node.LambdaParamNoDefaults.Serialize(ctx);
				ctx.Write(node.SlashCommaOrSlash);
			}

			protected override PyLambdaSlashNoDefault CreateObject(SerializerContext ctx)
			{
				return new PyLambdaSlashNoDefault(
					Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault>.Read(ctx),
					(PySlashCommaOrSlash)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyLambdaSlashNoDefault>
		{
			/// <summary>
			/// A plain sequence value paired with a lazily created sequence builder. When the
			/// builder exists, its Build result takes precedence in BuildImpl.
			/// </summary>
			private Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults;
			private SequenceBuilder<PyLambdaParamNoDefault> lambdaParamNoDefaultsBuilder;

			/// <summary>
			/// Holds either a finished node or a nested builder, through SetValue, SetBuilder and
			/// GetValue.
			/// </summary>
			private Member<PySlashCommaOrSlash> slashCommaOrSlash;

			public Builder(PyLambdaSlashNoDefault origin = null) : base(origin)
			{
				if (origin != null)
				{
					lambdaParamNoDefaults = origin.LambdaParamNoDefaults;
					// Seeds the member through its Value property rather than SetValue, which is
					// the call the public setter uses with this builder.
					slashCommaOrSlash.Value = origin.SlashCommaOrSlash;
				}
			}

			public override int TypeId => PyConstants.LambdaSlashNoDefault;


			/// <summary>
			/// Created on first access from whatever sequence is current, so later edits go through
			/// this builder.
			/// </summary>
			public SequenceBuilder<PyLambdaParamNoDefault> LambdaParamNoDefaultsBuilder => lambdaParamNoDefaultsBuilder ?? (lambdaParamNoDefaultsBuilder = CreateSequenceBuilder(lambdaParamNoDefaults));

			public Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> LambdaParamNoDefaults {
				get => lambdaParamNoDefaults;
				// Dropping the sequence builder keeps BuildImpl from preferring a stale builder
				// over the sequence just assigned.
				set {
					lambdaParamNoDefaults = value;
					SetModified();
					lambdaParamNoDefaultsBuilder = null;
				}
			}
			public PySlashCommaOrSlash SlashCommaOrSlash {
				get { return slashCommaOrSlash.Value; }
				// Null is rejected here, so a Builder can hold a null marker only if none was ever
				// set.
				set { slashCommaOrSlash.SetValue(value ?? throw new ArgumentNullException("value", "SlashCommaOrSlash value can't be null."), this); }
			}

			/// <summary>
			/// Returns a nested builder for the marker member, created through the given factory
			/// and stored in the member.
			/// </summary>
			public TBuilder GetSlashCommaOrSlashBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : PySlashCommaOrSlash where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.slashCommaOrSlash); }

			public void SetSlashCommaOrSlashBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PySlashCommaOrSlash { slashCommaOrSlash.SetBuilder(builder, this); }
			/// <summary>
			/// The proxy reads and writes the member by reference, letting callers edit this slot
			/// without knowing its field.
			/// </summary>
			public MemberProxy<PySlashCommaOrSlash> GetSlashCommaOrSlashSlot()
			{
				return CreateMemberProxy<Builder, PySlashCommaOrSlash>(this, static builder => ref builder.slashCommaOrSlash);
			}

			/// <summary>
			/// With an origin, Copy fills any member still null from the origin. Without one,
			/// PyEmit.LambdaSlashNoDefault receives the marker first and the sequence second, which
			/// is the reverse of the slot order. An ArgumentNullException from that call is turned
			/// into the builder's missing-member exception.
			/// </summary>
			protected override PyLambdaSlashNoDefault BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
							lambdaParamNoDefaultsBuilder?.Build() ?? lambdaParamNoDefaults,
							slashCommaOrSlash.GetValue(), CopyTrackerToken);
				}
				try
				{
					return PyEmit.Instance.LambdaSlashNoDefault(
							slashCommaOrSlash.GetValue(),
							lambdaParamNoDefaultsBuilder?.Build() ?? lambdaParamNoDefaults);
				}
				catch (System.ArgumentNullException nullException) { throw GetMissingMemberException(nullException); }
			}
		}
	}
}
namespace Snowflake.SnowConvert.Python.AST
{

	public partial class PyLambdaSlashWithDefault : PyCompound
	{

		public readonly Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> LambdaParamNoDefaults;
		public readonly Zenletia.Common.AST.Sequence<PyLambdaParamWithDefault> LambdaParamWithDefaults;
		public readonly PySlashCommaOrSlash SlashCommaOrSlash;
		/// <summary>
		/// Looks only at parameters without defaults. A list such as (x=1, /) has none, so this
		/// returns null even though a parameter exists.
		/// </summary>
		public override string GetName()
		{
			return LambdaParamNoDefaults
				.Select(l => l.GetName())
				.FirstOrDefault();
		}
	}
}
namespace Snowflake.SnowConvert.Python.AST
{
	using System;
	using System.Linq;
	using Zenletia.Common.Tools;
	using Zenletia.Common.AST;
	using System.Collections.Immutable;
	using Zenletia.Common.Serialization;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;


	partial class PyLambdaSlashWithDefault
	{
		public const string NodeName = "LambdaSlashWithDefault";


		/// <summary>
		/// Shared, lazily created factory instance, as in the sibling type.
		/// </summary>
		private static Factory329 factory;
		/// <summary>
		/// Serializer key for this node type; each type uses its own value.
		/// </summary>
		private const long uniqueKey = 638309936253195040L;
		/// <summary>
		/// Validates all three members before chaining to the unvalidated filler constructor with
		/// 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyLambdaSlashWithDefault(
				Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults,
				Zenletia.Common.AST.Sequence<PyLambdaParamWithDefault> lambdaParamWithDefaults,
				PySlashCommaOrSlash slashCommaOrSlash) : this(MemberValidation(lambdaParamNoDefaults, lambdaParamWithDefaults, slashCommaOrSlash) ? lambdaParamNoDefaults : null, lambdaParamWithDefaults, slashCommaOrSlash, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
				Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults,
				Zenletia.Common.AST.Sequence<PyLambdaParamWithDefault> lambdaParamWithDefaults,
				PySlashCommaOrSlash slashCommaOrSlash)
		{
			// Checks proceed in declaration order: parameters without defaults, then with
			// defaults, then the marker. Only the first null member is named.
			string message = lambdaParamNoDefaults == null
				? "LambdaParamNoDefaults"
				: lambdaParamWithDefaults == null
					? "LambdaParamWithDefaults"
					: slashCommaOrSlash == null
						? "SlashCommaOrSlash"
						: null;
			if (message != null) throw new ArgumentNullException(message, "PyLambdaSlashWithDefault must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unvalidated constructor, used by the Serializer; the int only separates its signature
		/// from the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]



		protected PyLambdaSlashWithDefault(
				Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults,
				Zenletia.Common.AST.Sequence<PyLambdaParamWithDefault> lambdaParamWithDefaults,
				PySlashCommaOrSlash slashCommaOrSlash,
				int __filler) : base(0)
		{
			LambdaParamNoDefaults = lambdaParamNoDefaults;
			LambdaParamWithDefaults = lambdaParamWithDefaults;
			SlashCommaOrSlash = slashCommaOrSlash;
		}

		/// <summary>
		/// Location-carrying form that validates first and then chains to the protected location
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyLambdaSlashWithDefault(
				Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults,
				Zenletia.Common.AST.Sequence<PyLambdaParamWithDefault> lambdaParamWithDefaults,
				PySlashCommaOrSlash slashCommaOrSlash,
				ref LocationInfo locationInfo) : this(
					ref locationInfo,
					MemberValidation(lambdaParamNoDefaults, lambdaParamWithDefaults, slashCommaOrSlash) ? lambdaParamNoDefaults : null, lambdaParamWithDefaults, slashCommaOrSlash)
		{
		}

		/// <summary>
		/// Base gets false for isError, so this is a normal node with its location attached.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyLambdaSlashWithDefault(
				ref LocationInfo locationInfo,
				Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults,
				Zenletia.Common.AST.Sequence<PyLambdaParamWithDefault> lambdaParamWithDefaults,
				PySlashCommaOrSlash slashCommaOrSlash) : base(ref locationInfo, false)
		{
			LambdaParamNoDefaults = lambdaParamNoDefaults;
			LambdaParamWithDefaults = lambdaParamWithDefaults;
			SlashCommaOrSlash = slashCommaOrSlash;
		}

		/// <summary>
		/// Error-node constructors leave all three members null; the one-argument LocationInfo form
		/// sets isError to true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyLambdaSlashWithDefault(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		protected internal PyLambdaSlashWithDefault(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal PyLambdaSlashWithDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected PyLambdaSlashWithDefault(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.LambdaSlashWithDefault; } }
		/// <summary>
		/// Slots follow declaration order: 0 and 1 are the two sequences and 2 is the marker. Index
		/// 3 or higher throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return LambdaParamNoDefaults.Fill(ref slot);
				case 1: return LambdaParamWithDefaults.Fill(ref slot);
				case 2: return slot.Fill(SlashCommaOrSlash);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<PyLambdaSlashWithDefault, Builder> Factory {
			get => factory ?? (factory = new Factory329());
		}

		/// <summary>
		/// Each null argument keeps the current member. Passing only lambdaParamWithDefaults
		/// replaces the defaulted parameters and keeps the other two.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyLambdaSlashWithDefault Copy(
				Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults = null,
				Zenletia.Common.AST.Sequence<PyLambdaParamWithDefault> lambdaParamWithDefaults = null,
				PySlashCommaOrSlash slashCommaOrSlash = null,
				ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PyEmit.Instance.CreateLambdaSlashWithDefault(
					lambdaParamNoDefaults ?? LambdaParamNoDefaults,
					lambdaParamWithDefaults ?? LambdaParamWithDefaults,
					slashCommaOrSlash ?? SlashCommaOrSlash);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Each child passes through the replacer in slot order before the new node is created.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateLambdaSlashWithDefault(
					ctx.Apply(LambdaParamNoDefaults),
					ctx.Apply(LambdaParamWithDefaults),
					ctx.Apply(SlashCommaOrSlash));
		}
		[ExcludeFromCodeCoverage]
		private class Factory329 : Factory<PyLambdaSlashWithDefault, Builder>
		{
			protected override PyLambdaSlashWithDefault CreateErrorNode(ref LocationInfo location) => new PyLambdaSlashWithDefault(ref location);
			protected override PyLambdaSlashWithDefault CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) => new PyLambdaSlashWithDefault(text);
			public override Builder CreateBuilder(PyLambdaSlashWithDefault node) => new Builder(node);
		}

		/// <summary>
		/// Writes two sequences and then the marker. CreateObject must read them back in exactly
		/// this order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyLambdaSlashWithDefault>
		{
			public override long Key => PyLambdaSlashWithDefault.uniqueKey;

			protected override void WriteChildren(PyLambdaSlashWithDefault node, SerializerContext ctx)
			{
				node.LambdaParamNoDefaults.Serialize(ctx);
				node.LambdaParamWithDefaults.Serialize(ctx);
				ctx.Write(node.SlashCommaOrSlash);
			}

			/// <summary>
			/// Uses the filler constructor, so deserialized nodes skip the null check.
			/// </summary>
			protected override PyLambdaSlashWithDefault CreateObject(SerializerContext ctx)
			{
				return new PyLambdaSlashWithDefault(
					Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault>.Read(ctx),
					Zenletia.Common.AST.Sequence<PyLambdaParamWithDefault>.Read(ctx),
					(PySlashCommaOrSlash)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyLambdaSlashWithDefault>
		{
			/// <summary>
			/// Each sequence has a value field and an optional lazily made builder; a built builder
			/// wins over the stored value.
			/// </summary>
			private Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults;
			private SequenceBuilder<PyLambdaParamNoDefault> lambdaParamNoDefaultsBuilder;
			private Zenletia.Common.AST.Sequence<PyLambdaParamWithDefault> lambdaParamWithDefaults;
			private SequenceBuilder<PyLambdaParamWithDefault> lambdaParamWithDefaultsBuilder;

			private Member<PySlashCommaOrSlash> slashCommaOrSlash;

			/// <summary>
			/// Copies the origin's three members so an unchanged Build reproduces them.
			/// </summary>
			public Builder(PyLambdaSlashWithDefault origin = null) : base(origin)
			{
				if (origin != null)
				{
					lambdaParamNoDefaults = origin.LambdaParamNoDefaults;
					lambdaParamWithDefaults = origin.LambdaParamWithDefaults;
					slashCommaOrSlash.Value = origin.SlashCommaOrSlash;
				}
			}

			public override int TypeId => PyConstants.LambdaSlashWithDefault;


			public SequenceBuilder<PyLambdaParamNoDefault> LambdaParamNoDefaultsBuilder => lambdaParamNoDefaultsBuilder ?? (lambdaParamNoDefaultsBuilder = CreateSequenceBuilder(lambdaParamNoDefaults));

			/// <summary>
			/// Assigning a sequence discards its builder so the new value is not overridden at
			/// build time.
			/// </summary>
			public Zenletia.Common.AST.Sequence<PyLambdaParamNoDefault> LambdaParamNoDefaults {
				get => lambdaParamNoDefaults;
				set {
					lambdaParamNoDefaults = value;
					SetModified();
					lambdaParamNoDefaultsBuilder = null;
				}
			}
			public SequenceBuilder<PyLambdaParamWithDefault> LambdaParamWithDefaultsBuilder => lambdaParamWithDefaultsBuilder ?? (lambdaParamWithDefaultsBuilder = CreateSequenceBuilder(lambdaParamWithDefaults));

			public Zenletia.Common.AST.Sequence<PyLambdaParamWithDefault> LambdaParamWithDefaults {
				get => lambdaParamWithDefaults;
				set {
					lambdaParamWithDefaults = value;
					SetModified();
					lambdaParamWithDefaultsBuilder = null;
				}
			}
			/// <summary>
			/// Rejects null and records the value through the member together with this builder.
			/// </summary>
			public PySlashCommaOrSlash SlashCommaOrSlash {
				get { return slashCommaOrSlash.Value; }
				set { slashCommaOrSlash.SetValue(value ?? throw new ArgumentNullException("value", "SlashCommaOrSlash value can't be null."), this); }
			}

			public TBuilder GetSlashCommaOrSlashBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : PySlashCommaOrSlash where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.slashCommaOrSlash); }

			public void SetSlashCommaOrSlashBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PySlashCommaOrSlash { slashCommaOrSlash.SetBuilder(builder, this); }
			public MemberProxy<PySlashCommaOrSlash> GetSlashCommaOrSlashSlot()
			{
				return CreateMemberProxy<Builder, PySlashCommaOrSlash>(this, static builder => ref builder.slashCommaOrSlash);
			}

			/// <summary>
			/// With an origin, Copy keeps origin members for any null value. Otherwise
			/// PyEmit.LambdaSlashWithDefault is called with the marker first, then the two
			/// sequences, and a null-argument failure becomes a missing-member exception.
			/// </summary>
			protected override PyLambdaSlashWithDefault BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
							lambdaParamNoDefaultsBuilder?.Build() ?? lambdaParamNoDefaults,
							lambdaParamWithDefaultsBuilder?.Build() ?? lambdaParamWithDefaults,
							slashCommaOrSlash.GetValue(), CopyTrackerToken);
				}
				try
				{
					return PyEmit.Instance.LambdaSlashWithDefault(
							slashCommaOrSlash.GetValue(),
							lambdaParamNoDefaultsBuilder?.Build() ?? lambdaParamNoDefaults,
							lambdaParamWithDefaultsBuilder?.Build() ?? lambdaParamWithDefaults);
				}
				catch (System.ArgumentNullException nullException) { throw GetMissingMemberException(nullException); }
			}
		}
	}
}

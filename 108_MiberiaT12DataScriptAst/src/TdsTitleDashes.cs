/*
 * Represents a TITLEDASHES statement as a syntax tree node with five slots, in this order: an
 * optional leading point operator, an optional SET keyword, the required TITLEDASHES keyword, an
 * optional on/off keyword and optional parameters. The internal constructors reject a null
 * TITLEDASHES keyword. Copy, Replace and the nested Builder all produce new nodes through TdsEmit
 * rather than change an existing one. The Builder collects flags and a parameters value or
 * sub-builder, then either copies an origin node or emits a fresh one. The Serializer writes the
 * children in slot order, and CreateObject reads them back in the same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// TITLEDASHES statement.
	/// </summary>
	public class TdsTitleDashes : TdsStatWithOnOrOFF, ITdsScriptTopLevelStatement
	{
		/// <summary>
		/// Required keyword: the validating constructors throw ArgumentNullException when it is
		/// null, and GetSlot exposes it as slot 2, between Set and OnOrOff.
		/// </summary>
		[Compound.After("Set")]
		public TdsKeyword TitleDashes;

		/// <summary>
		/// Optional. An empty Option leaves slot 4 without a node, and Copy keeps this value unless
		/// a replacement Option is passed.
		/// </summary>
		[Compound.Last]
		public Option<TdsTitleDashesParameters> Parameters;

		public const string NodeName = "TitleDashes";

		/// <summary>
		/// Created by the Factory property on its first access and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as the Serializer's Key. TdsTitleDashesParameters uses a different value for
		/// its own serializer.
		/// </summary>
		private const long uniqueKey = 639276723738812778L;

		/// <summary>
		/// Throws instead of returning false, so the boolean result only exists to let the check
		/// run inside a constructor-initializer expression. The true branch always passes point
		/// through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword titleDashes)
		{
			if (titleDashes is null)
				throw new ArgumentNullException(NodeName, "TdsTitleDashes must not contain null members.");

			return true;
		}

		/// <summary>
		/// The null check on titleDashes runs while the arguments of the chained constructor are
		/// evaluated, before any base constructor work. The trailing 0 selects the unlocated
		/// overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTitleDashes(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword titleDashes, Option<TdsKeyword> onOrOff, Option<TdsTitleDashesParameters> parameters) : this(MemberValidation(titleDashes) ? point : default, set, titleDashes, onOrOff, parameters, 0) { }

		/// <summary>
		/// Same validation, but chains to the located overload so the node carries the given source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTitleDashes(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword titleDashes, Option<TdsKeyword> onOrOff, Option<TdsTitleDashesParameters> parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(titleDashes) ? point : default, set, titleDashes, onOrOff, parameters) { }

		/// <summary>
		/// The unused int parameter only tells this unvalidated overload apart from the internal
		/// one with the same leading parameters. The serializer calls it directly and so skips
		/// MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTitleDashes(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword titleDashes, Option<TdsKeyword> onOrOff, Option<TdsTitleDashesParameters> parameters, int __filler)
			: base(point, set, onOrOff, 0)
		{
			TitleDashes = titleDashes;
			Parameters = parameters;
		}

		/// <summary>
		/// Unvalidated located form, reached from the validating located constructor after its null
		/// check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTitleDashes(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword titleDashes, Option<TdsKeyword> onOrOff, Option<TdsTitleDashesParameters> parameters)
			: base(ref locationInfo, point, set, onOrOff)
		{
			TitleDashes = titleDashes;
			Parameters = parameters;
		}

		/// <summary>
		/// Leaves every member at its default and passes isError straight to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTitleDashes(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text; NodeFactory.CreateErrorNode uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTitleDashes(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always flagged as an error; NodeFactory uses it for error nodes that have a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTitleDashes(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Wraps a single plain atom through the base constructor and sets no members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTitleDashes(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.TitleDashes;

		/// <summary>
		/// Slot indexes follow source order, from 0 for Point to 4 for Parameters. Optional members
		/// fill the slot through their Option, while the required keyword fills it directly. Any
		/// index outside 0 to 4 throws, which matches SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return Point.Fill(ref slot);
				case 1:
					return Set.Fill(ref slot);
				case 2:
					return slot.Fill(TitleDashes);
				case 3:
					return OnOrOff.Fill(ref slot);
				case 4:
					return Parameters.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTitleDashes, TdsTitleDashes.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// These three overrides let copies requested through base types still return a
		/// TdsTitleDashes. Each forwards only the flags its level knows, so the remaining ones stay
		/// null and keep this node's values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(point, set, onOrOff, trackerTokenSource: trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(point, set, trackerTokenSource: trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(point, trackerTokenSource: trackerTokenSource);
		}

		/// <summary>
		/// Each bool? flag works the same way: null keeps the current member, true puts in a fresh
		/// token and false removes it. For example, Copy(set: false) on a node with a point and SET
		/// keeps the point and drops SET. TitleDashes is always reused. A null parameters argument
		/// keeps Parameters, while any supplied Option, even an empty one, replaces it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTitleDashes Copy(bool? point = default, bool? set = default, bool? onOrOff = default, Option<TdsTitleDashesParameters>? parameters = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Option<TdsOperator> newPoint = point.HasValue
				? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty)
				: Point;
			Option<TdsKeyword> newSet = set.HasValue
				? (set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : Option.Empty)
				: Set;
			Option<TdsKeyword> newOnOrOff = onOrOff.HasValue
				? (onOrOff.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.OnOrOff : Option.Empty)
				: OnOrOff;

			TdsTitleDashes copy = TdsEmit.Instance.CreateTitleDashes(
				newPoint,
				newSet,
				TitleDashes,
				newOnOrOff,
				parameters.HasValue ? parameters.Value : Parameters);
			// Registers the new node with the given tracker token source before returning it.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Runs the replacer context over every member, including the required keyword, and emits a
		/// new node from the results instead of changing this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTitleDashes(
				ctx.Apply<TdsOperator>(Point),
				ctx.Apply<TdsKeyword>(Set),
				ctx.Apply<TdsKeyword>(TitleDashes),
				ctx.Apply<TdsKeyword>(OnOrOff),
				ctx.Apply<TdsTitleDashesParameters>(Parameters));
		}

		/// <summary>
		/// Holds nullable flags for the three optional keywords and a member for Parameters that
		/// stores either a value or a child builder. Nothing is applied until Build.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTitleDashes>
		{
			private bool? point;
			private bool? set;
			private bool? onOrOff;
			private BaseBuilder.Member<TdsTitleDashesParameters> parameters;

			[SuppressMessage("Correctness", "AST0003:The type of parameter in a factory creating method must match the node of the builder", Justification = "This parameter is used to copy the values of the origin node to the new node")]
			public Builder(TdsTitleDashes origin = default(TdsTitleDashes))
				: base(origin)
			{
				// Only members present on the origin are recorded, and they are recorded as true.
				// An absent member stays null, so Copy later keeps the origin's empty value.
				if (origin != null)
				{
					if (origin.Point.HasValue)
						this.point = origin.Point.HasValue;
					if (origin.Set.HasValue)
						this.set = origin.Set.HasValue;
					if (origin.OnOrOff.HasValue)
						this.onOrOff = origin.OnOrOff.HasValue;
					if (origin.Parameters.HasValue)
						this.parameters.Value = origin.Parameters.Value;
				}
			}

			public override int TypeId => TdsConstants.TitleDashes;

			/// <summary>
			/// Setting a flag marks the builder modified. When building from an origin, null means
			/// the origin's member is kept.
			/// </summary>
			public bool? Point
			{
				set
				{
					this.point = value;
					SetModified();
				}
				get => this.point;
			}

			public bool? Set
			{
				set
				{
					this.set = value;
					SetModified();
				}
				get => this.set;
			}

			public bool? OnOrOff
			{
				set
				{
					this.onOrOff = value;
					SetModified();
				}
				get => this.onOrOff;
			}
			public TdsTitleDashesParameters Parameters
			{
				get => this.parameters.Value;
				set => this.parameters.SetValue(value, this);
			}

			/// <summary>
			/// Gets the builder that will be used to create the value of 'Parameters'.
			/// </summary>
			/// <returns>An instance of the class <see cref="TdsTitleDashesParameters.Builder"/>.</returns>
			public TBuilder GetParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsTitleDashesParameters
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Hands out the child builder bound to the parameters member by reference, so
				// later edits to that builder feed into BuildImpl.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsTitleDashesParameters, TNode, TBuilder>(factory, ref this.parameters);
			}

			/// <summary>
			/// Uses the default TdsTitleDashesParameters factory.
			/// </summary>
			public TdsTitleDashesParameters.Builder GetParametersBuilder()
			{
				return GetParametersBuilder(TdsTitleDashesParameters.Factory);
			}


			/// <summary>
			/// Defines the builder that should be used to create the value of 'Parameters'.
			/// </summary>
			public void SetParametersBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsTitleDashesParameters
			{
				this.parameters.SetBuilder(builder, this);
			}

			/// <summary>
			/// The lambda reaches the parameters member by reference, so the proxy reads and writes
			/// this builder's own field.
			/// </summary>
			public MemberProxy<TdsTitleDashesParameters> GetParametersSlot()
			{
				return CreateMemberProxy(this, o => ref o.parameters);
			}

			/// <summary>
			/// When a child builder is set, its result takes precedence over the stored value. With
			/// an origin, the result goes through Copy: unset flags keep the origin's members, and
			/// the parameters are always passed as a replacement, starting from the origin's value
			/// copied in the constructor. Without an origin, TdsEmit builds the node with the
			/// builder's comments. An ArgumentNullException for a missing required member is turned
			/// into the builder's missing-member exception.
			/// </summary>
			protected override TdsTitleDashes BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.point,
						this.set,
						this.onOrOff,
						Option.New(((IBuilder<TdsTitleDashesParameters>)this.parameters.Builder)?.Build() ?? this.parameters.Value),
						CopyTrackerToken);
				}

				try
				{
					return TdsEmit.Instance.TitleDashes(
						this.point,
						this.set,
						this.onOrOff,
						((IBuilder<TdsTitleDashesParameters>)this.parameters.Builder)?.Build() ?? this.parameters.Value
						, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTitleDashes, TdsTitleDashes.Builder>
		{
			protected override TdsTitleDashes CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTitleDashes(ref location);
			}

			protected override TdsTitleDashes CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTitleDashes(text);
			}

			public override TdsTitleDashes.Builder CreateBuilder(TdsTitleDashes node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate so that MEF composition can find it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsTitleDashes>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes in slot order; CreateObject has to read the children back in exactly this
			/// order.
			/// </summary>
			protected override void WriteChildren(TdsTitleDashes node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.TitleDashes);
				node.OnOrOff.Serialize(ctx);
				node.Parameters.Serialize(ctx);
			}

			/// <summary>
			/// Uses the unvalidated constructor, so the node is rebuilt from the stream without the
			/// null check on TitleDashes.
			/// </summary>
			protected override TdsTitleDashes CreateObject(SerializerContext ctx)
			{
				return new TdsTitleDashes(
					Option<TdsOperator>.Read(ctx),
					Option<TdsKeyword>.Read(ctx),
					(TdsKeyword)ctx.Read(),
					Option<TdsKeyword>.Read(ctx),
					Option<TdsTitleDashesParameters>.Read(ctx),
					0);
			}
		}
	}
}

/*
 * Models a BTEQ OMIT statement node: an optional point operator, an optional SET keyword, a
 * required OMIT keyword, an optional on/off keyword and an optional TdsOmitParameters child, with
 * the first, second and fourth inherited from TdsStatWithOnOrOFF. Changes go through Copy, Replace
 * or the nested Builder, and all of them end in TdsEmit.Instance.CreateOmit or Omit. GetSlot,
 * Replace and the Serializer share the child order point, set, omit, on/off, parameters. Unlike
 * the keyword flags, the parameters child can be held in the Builder either as a finished node or
 * as a nested builder that is built only when the outer node is built.
 */
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
	using System;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Visitor;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;

	[Category("BTEQ", true)]
	[GrammarElement("OMIT", true)]
	public class TdsOmit : TdsStatWithOnOrOFF, ITdsScriptTopLevelStatement
	{
		[Compound.After("Set")]
		public TdsKeyword/*!*/ Omit;
		[Compound.Last]
		public Option<TdsOmitParameters>   Parameters;

		/// <summary>
		/// Throws on a null keyword and otherwise returns true, so the check can sit inside the
		/// chained constructor call's arguments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword  @omit)
		{
			if (@omit == null)
			{
				throw new ArgumentNullException(NodeName, @"TdsOmit must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The conditional on point exists only to run MemberValidation before chaining; because
		/// the validation returns true or throws, point always passes through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsOmit(Option<TdsOperator>   @point, Option<TdsKeyword>   @set, TdsKeyword/*!*/  @omit, Option<TdsKeyword>   onOrOff, Option<TdsOmitParameters>   parameters) : this(MemberValidation(@omit) ? @point : default, @set, @omit, onOrOff, parameters, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsOmit(Option<TdsOperator>   @point, Option<TdsKeyword>   @set, TdsKeyword/*!*/  @omit, Option<TdsKeyword>   onOrOff, Option<TdsOmitParameters>   parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@omit) ? @point : default, @set, @omit, onOrOff, parameters) { }

		/// <summary>
		/// The int parameter only selects this overload; it skips validation and is used by the
		/// serializer's CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsOmit(Option<TdsOperator>   @point, Option<TdsKeyword>   @set, TdsKeyword/*!*/  @omit, Option<TdsKeyword>   onOrOff, Option<TdsOmitParameters>   parameters, int __filler)
			: base(@point, @set, onOrOff, 0)
		{
			this.@Omit = @omit;
			this.@Parameters = parameters;
		}

		[ExcludeFromCodeCoverage]
		protected TdsOmit(ref LocationInfo locationInfo, Option<TdsOperator>   @point, Option<TdsKeyword>   @set, TdsKeyword/*!*/  @omit, Option<TdsKeyword>   onOrOff, Option<TdsOmitParameters>   parameters)
			: base(ref locationInfo, point, @set, onOrOff)
		{
			this.@Omit = @omit;
			this.@Parameters = parameters;
		}

		/// <summary>
		/// The error-node constructors leave Omit and Parameters at their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsOmit(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsOmit(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsOmit(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsOmit(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.Omit;
			}
		}

		/// <summary>
		/// Slot order must match Replace and the serializer; indexes outside 0 to 4 throw
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
				{
					return Point.Fill(ref slot);
				}
				case 1:
				{
					return Set.Fill(ref slot);
				}
				case 2:
				{
					return slot.Fill(this.@Omit);
				}
				case 3:
				{
					return OnOrOff.Fill(ref slot);
				}
				case 4:
				{
					return Parameters.Fill(ref slot);
				}
				default:
				{
					throw new ArgumentException("Index out of bounds");
				}
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 5;
			}
		}

		/// <summary>
		/// Supplies error nodes for a location or raw text, and supplies builders that start from a
		/// given node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsOmit, Builder>
		{
			protected override TdsOmit CreateErrorNode(
				ref LocationInfo
					location)
			{
				return (new TdsOmit(
					ref
					location));
			}

			protected override TdsOmit CreateErrorNode(
				Zenletia.Common.AST.Sequence<
				Zenletia.Common.AST.PlainAtom>
					contents)
			{
				return (new TdsOmit(
					contents));
			}

			public override Builder CreateBuilder(TdsOmit node)
			{
				return (new Builder(
					node));
			}
		}

		private static NodeFactory factory;
		public const string NodeName = @"Omit";
		private const long uniqueKey = 639276723738670950L;

		/// <summary>
		/// The factory is built on first access and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<TdsOmit, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Passes null for parameters so the current parameters are kept.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(
			bool? @point,
			bool? @set,
			bool? onOrOff,
			ICopyTrackerTokenSource trackerTokenSource)
		{
			return (this.Copy(point, set, onOrOff, null, trackerTokenSource));
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithSet CopyStatWithSet(
			bool? @point,
			bool? @set,
			ICopyTrackerTokenSource trackerTokenSource)
		{
			return (this.Copy(point, set, null, null, trackerTokenSource));
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(
			bool? @point,
			ICopyTrackerTokenSource trackerTokenSource)
		{
			return (this.Copy(point, trackerTokenSource: trackerTokenSource));
		}

		/// <summary>
		/// For point, set and onOrOff, null keeps the current token, true inserts the canonical
		/// token and false removes it. For parameters, null keeps this node's option and a supplied
		/// empty option clears it. For example, Copy(onOrOff: false) yields the same statement with
		/// OnOrOff empty and Parameters unchanged. The OMIT keyword itself is always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsOmit Copy(
			bool?   @point = null,
			bool?   @set = null,
			bool?   onOrOff = null,
			Option<TdsOmitParameters>?   parameters = null,
			ICopyTrackerTokenSource   trackerTokenSource = null)
		{
			var result = TdsEmit.Instance.CreateOmit(
				@point == null ? Point : @point == true ? Operator.Point : Option.Empty,
				@set   == null ? Set   : @set   == true ? Keyword.Set    : Option.Empty,
				this.Omit,
				onOrOff == null ? this.OnOrOff : onOrOff == true ? Keyword.OnOrOff : Option.Empty,
				parameters ?? this.Parameters);
			// Records result as derived from this node for the tracker token source.
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateOmit(
					ctx.Apply(Point),
					ctx.Apply(Set),
					ctx.Apply(@Omit),
					ctx.Apply(OnOrOff),
					ctx.Apply(Parameters));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdsOmit>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Fields are written in slot order; CreateObject must read them back in exactly this
			/// order.
			/// </summary>
			protected override void WriteChildren(TdsOmit node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.@Omit);
				node.OnOrOff.Serialize(ctx);
				node.Parameters.Serialize(ctx);
			}

			protected override TdsOmit CreateObject(SerializerContext ctx)
			{
				return (new TdsOmit(
					Option<TdsOperator>.Read(ctx), 
					Option<TdsKeyword>.Read(ctx), 
					(TdsKeyword)ctx.Read(), 
					Option<TdsKeyword>.Read(ctx), 
					Option<TdsOmitParameters>.Read(ctx), 
					0));
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsOmit>
		{
			/// <summary>
			/// A null flag keeps the origin's token, true adds the keyword and false removes it;
			/// the constructor sets true only for tokens the origin actually has.
			/// </summary>
			private bool? point;
			private bool? @set;
			private bool? onOrOff;
			/// <summary>
			/// Holds either a finished parameters node or a nested builder; BuildImpl prefers the
			/// builder when one is set.
			/// </summary>
			private BaseBuilder.Member<TdsOmitParameters> parameters;

			public Builder(TdsOmit  origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.Point.HasValue)
					{
						this.point = origin.Point.HasValue;
					}
					if (origin.Set.HasValue)
					{
						this.@set = origin.Set.HasValue;
					}
					if (origin.OnOrOff.HasValue)
					{
						this.onOrOff = origin.OnOrOff.HasValue;
					}
					if (origin.Parameters.HasValue)
					{
						this.parameters.Value = origin.Parameters.Value;
					}
				}
			}

			public override int TypeId
			{
				get
				{
					return TdsConstants.Omit;
				}
			}

			public bool? Point
			{
				get
				{
					return this.point;
				}
				set
				{
					this.point = value;
					this.SetModified();
				}
			}

			public bool? Set
			{
				get
				{
					return this.@set;
				}
				set
				{
					this.@set = value;
					this.SetModified();
				}
			}

			public bool? OnOrOff
			{
				get
				{
					return this.onOrOff;
				}
				set
				{
					this.onOrOff = value;
					this.SetModified();
				}
			}

			public TdsOmitParameters Parameters
			{
				get
				{
					return this.parameters.Value;
				}
				set
				{
					// Goes through the member's own SetValue, which receives the builder, instead
					// of calling SetModified directly as the flag setters do.
					this.parameters.SetValue(value, this);
				}
			}

			/// <summary>
			/// Obtains a nested builder for the parameters member through the given factory and
			/// stores it by reference in the member.
			/// </summary>
			public TBuilder GetParametersBuilder<TNode, TBuilder>(
				IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsOmitParameters
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (GetBuilder<TdsOmitParameters, TNode, TBuilder>(factory, ref this.parameters));
			}

			public TdsOmitParameters.Builder GetParametersBuilder()
			{
				return (this.GetParametersBuilder<TdsOmitParameters, TdsOmitParameters.Builder>(TdsOmitParameters.Factory));
			}

			/// <summary>
			/// Attaches an external builder to the parameters member, passing this builder as the
			/// owner.
			/// </summary>
			public void SetParametersBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsOmitParameters
			{
				this.parameters.SetBuilder(builder, this);
			}

			/// <summary>
			/// The delegate returns the field by reference, so the proxy reads and writes this
			/// builder's own member in place.
			/// </summary>
			public MemberProxy<TdsOmitParameters> GetParametersSlot()
			{
				return (CreateMemberProxy<Builder, TdsOmitParameters>(
						this,
						delegate(Builder builder)
						{
							return ref builder.parameters;
						}));
			}

			/// <summary>
			/// With an origin, the parameters value or the nested builder's result is wrapped in an
			/// option and passed to Copy; the constructor seeded the member from the origin, so an
			/// untouched builder reproduces the origin's parameters. Without an origin, a fresh
			/// node is emitted, and an ArgumentNullException is rewrapped through
			/// GetMissingMemberException.
			/// </summary>
			protected override TdsOmit BuildImpl()
			{
				if (this.Origin != null)
				{
					return (this.Origin.Copy(this.point, this.@set, this.onOrOff, Option
							.New<TdsOmitParameters>((this.parameters.Builder == null) ? this.parameters.Value : this.parameters
                                .Builder.Build()), this.CopyTrackerToken));
				}
				try
				{
					return (TdsEmit.Instance.Omit(
						this.point,
						this.@set,
						this.onOrOff,
						(this.parameters.Builder == null) ? this.parameters.Value : this.parameters.Builder.Build(),
						this.Comments));
				}
				catch (ArgumentNullException ane)
				{
					throw (GetMissingMemberException(ane));
				}
			}
		}
	}
}

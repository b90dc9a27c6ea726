/*
 * Models a BTEQ OMIT-style NULL statement node: an optional leading point operator, an optional
 * SET keyword, a required NULL keyword, an optional AS keyword and an optional literal argument,
 * with point and set inherited from TdsStatWithSet. The member fields are readonly, so every
 * change goes through Copy, Replace or the nested Builder, and each of these ends in a
 * TdsEmit.Instance factory call. GetSlot, Replace and the Serializer all walk the five children in
 * the same order: point, set, null keyword, as, argument.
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
	[GrammarElement("NULL", true)]
	public class TdsNull : TdsStatWithSet, IBteqAst
	{
		/// <summary>
		/// Required keyword; the validating constructors reject null here, but the serializer's
		/// filler constructor does not check it.
		/// </summary>
		public readonly TdsKeyword/*!*/ Null;
		public readonly Option<TdsKeyword>   As;
		public readonly Option<TdsLiteral>   Argument;

		/// <summary>
		/// Throws when the keyword is null and otherwise returns true, so it can run inside a
		/// constructor initializer expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword  @null)
		{
			if (@null == null)
			{
				throw new ArgumentNullException(NodeName, @"TdsNull must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The null check runs inside the conditional on point because no statement can precede the
		/// this(...) call; MemberValidation returns true or throws, so point is always passed
		/// through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsNull(Option<TdsOperator>   @point, Option<TdsKeyword>   @set, TdsKeyword/*!*/  @null, Option<TdsKeyword>   @as, Option<TdsLiteral>   argument) : this(MemberValidation(@null) ? @point : default, @set, @null, @as, argument, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsNull(Option<TdsOperator>   @point, Option<TdsKeyword>   @set, TdsKeyword/*!*/  @null, Option<TdsKeyword>   @as, Option<TdsLiteral>   argument, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@null) ? @point : default, @set, @null, @as, argument) { }

		/// <summary>
		/// The unused int parameter only sets this overload apart from the validating ones; it
		/// skips MemberValidation and is the overload the serializer calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsNull(Option<TdsOperator>   @point, Option<TdsKeyword>   @set, TdsKeyword/*!*/  @null, Option<TdsKeyword>   @as, Option<TdsLiteral>   argument, int __filler)
			: base(@point, @set, 0)
		{
			this.@Null = @null;
			this.@As = @as;
			this.@Argument = argument;
		}

		[ExcludeFromCodeCoverage]
		protected TdsNull(ref LocationInfo locationInfo, Option<TdsOperator>   @point, Option<TdsKeyword>   @set, TdsKeyword/*!*/  @null, Option<TdsKeyword>   @as, Option<TdsLiteral>   argument)
			: base(ref locationInfo, point, @set)
		{
			this.@Null = @null;
			this.@As = @as;
			this.@Argument = argument;
		}

		/// <summary>
		/// The error-node constructors leave every member field at its default; the ref-only
		/// LocationInfo overload below always passes isError as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsNull(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsNull(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsNull(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsNull(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.Null;
			}
		}

		/// <summary>
		/// Maps indexes 0 to 4 onto the children in source order, the same order that Replace and
		/// the serializer use; any other index throws ArgumentException, and SlotCount must stay at
		/// 5 to match.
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
					return slot.Fill(this.@Null);
				}
				case 3:
				{
					return As.Fill(ref slot);
				}
				case 4:
				{
					return Argument.Fill(ref slot);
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
		/// Creates error nodes from a location or from raw atom text, and creates builders seeded
		/// from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsNull, Builder>
		{
			protected override TdsNull CreateErrorNode(
				ref LocationInfo
					location)
			{
				return (new TdsNull(
					ref
					location));
			}

			protected override TdsNull CreateErrorNode(
				Zenletia.Common.AST.Sequence<
				Zenletia.Common.AST.PlainAtom>
					contents)
			{
				return (new TdsNull(
					contents));
			}

			public override Builder CreateBuilder(TdsNull node)
			{
				return (new Builder(
					node));
			}
		}

		private static NodeFactory factory;
		public const string NodeName = @"Null";
		private const long uniqueKey = 639276723738668366L;

		/// <summary>
		/// The factory is created on first access and then reused from the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<TdsNull, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Passes null for As and Argument so that both are kept as they are.
		/// </summary>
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

		[ExcludeFromCodeCoverage]
		public TdsNull Copy(
			bool?   @point = null,
			bool?   @set = null,
			bool?   @as = null,
			Option<TdsLiteral>?   argument = null,
			ICopyTrackerTokenSource   trackerTokenSource = null)
		{
			var result = TdsEmit.Instance.CreateNull(
				@point == null ? Point : @point == true ? Operator.Point : Option.Empty,
				@set   == null ? Set   : @set   == true ? Keyword.Set    : Option.Empty,
				Null,
				@as    == null ? As    : @as    == true ? Keyword.As     : Option.Empty,
				argument ?? this.Argument);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateNull(
					ctx.Apply(Point),
					ctx.Apply(Set),
					ctx.Apply(@Null),
					ctx.Apply(As),
					ctx.Apply(Argument));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdsNull>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// The write order here must match the read order in CreateObject, or stored nodes will
			/// deserialize into the wrong members.
			/// </summary>
			protected override void WriteChildren(TdsNull node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.@Null);
				node.As.Serialize(ctx);
				node.Argument.Serialize(ctx);
			}

			protected override TdsNull CreateObject(SerializerContext ctx)
			{
				return (new TdsNull(
					Option<TdsOperator>.Read(ctx), 
					Option<TdsKeyword>.Read(ctx), 
					(TdsKeyword)ctx.Read(), 
					Option<TdsKeyword>.Read(ctx), 
					Option<TdsLiteral>.Read(ctx), 
					0));
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsNull>
		{
			/// <summary>
			/// The flags use Copy's rule. The constructor sets a flag to true only when the origin
			/// has that token, so an untouched builder leaves it null and keeps the origin's state.
			/// </summary>
			private bool? point;
			private bool? @set;
			private bool? @as;
			private TdsLiteral argument;

			public Builder(TdsNull  origin = null)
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
					if (origin.As.HasValue)
					{
						this.@as = origin.As.HasValue;
					}
					if (origin.Argument.HasValue)
					{
						this.argument = origin.Argument.Value;
					}
				}
			}

			public override int TypeId
			{
				get
				{
					return TdsConstants.Null;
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

			public bool? As
			{
				get
				{
					return this.@as;
				}
				set
				{
					this.@as = value;
					this.SetModified();
				}
			}

			public TdsLiteral Argument
			{
				get
				{
					return this.argument;
				}
				set
				{
					this.argument = value;
					this.SetModified();
				}
			}

			/// <summary>
			/// With an origin, the node is built through Copy, so the origin's NULL keyword and
			/// copy tracking carry over. Without one, a fresh node is built from the flags and the
			/// comments, and an ArgumentNullException is rewrapped through
			/// GetMissingMemberException.
			/// </summary>
			protected override TdsNull BuildImpl()
			{
				if (this.Origin != null)
				{
					return (this.Origin.Copy(this.point, this.@set, this.@as, this.argument, this.CopyTrackerToken));
				}
				try
				{
					return (TdsEmit.Instance.Null(
						this.point,
						this.@set,
						this.@as,
						this.argument,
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

/*
 * Represents one Python parameter together with its default value and an optional type comment, as
 * an immutable syntax node with a factory, a serializer and a mutable builder. The public-facing
 * constructors reject a null Param or Default, then pass to protected constructors that only
 * assign fields. The serializer writes the children as Param, Default, TypeComment and reads them
 * back in that order. Copy, Replace and the builder all create new nodes through PyEmit.Instance
 * instead of changing an existing one.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
	public class PyParamWithDefault : PyCompound
	{
		[First]
		public readonly PyParam Param;
		public readonly PyDefault Default;
		[Last]
		public readonly Option<PyTypeComment> TypeComment;
		public const string NodeName = "ParamWithDefault";
		/// <summary>
		/// Created by the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, tying serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 637828443962226180L;

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null Param or Default
		/// throws before any base constructor runs; its true result just lets param pass through to
		/// the field-assigning constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyParamWithDefault(PyParam param, PyDefault @default, Option<PyTypeComment> typeComment) : this(MemberValidation(param, @default) ? param : null, @default, typeComment, 0)
		{
		}

		/// <summary>
		/// Param is checked before Default, so when both are null the exception names "Param". It
		/// never returns false: it either throws or returns true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyParam param, PyDefault @default)
		{
			var paramName = param == null ? "Param" : @default == null ? "Default" : null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, "PyParamWithDefault must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int only gives this constructor a different signature from the validating
		/// one. It performs no null check, so callers such as the serializer get no validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyParamWithDefault(PyParam param, PyDefault @default, Option<PyTypeComment> typeComment, int __filler) : base(0)
		{
			Param = param;
			Default = @default;
			TypeComment = typeComment;;
		}

		/// <summary>
		/// Same validation as the location-free constructor, followed by a non-error base node that
		/// carries the given location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyParamWithDefault(PyParam param, PyDefault @default, Option<PyTypeComment> typeComment, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(param, @default) ? param : null, @default, typeComment)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyParamWithDefault(ref LocationInfo locationInfo, PyParam param, PyDefault @default, Option<PyTypeComment> typeComment) : base(ref locationInfo, false)
		{
			Param = param;
			Default = @default;
			TypeComment = typeComment;;
		}

		/// <summary>
		/// Leaves all three fields at their defaults: null Param and Default, and an unset
		/// TypeComment.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyParamWithDefault(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyParamWithDefault(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Builds an error node at a location. Its members stay unset, so code reading Param or
		/// Default must expect null here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyParamWithDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyParamWithDefault(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.ParamWithDefault;
		/// <summary>
		/// Index 0 is Param, 1 is Default and 2 is TypeComment, the same order the serializer uses.
		/// Any other index, including a negative one, throws, so SlotCount must stay at 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Param);
				case 1: return slot.Fill(Default);
				case 2: return TypeComment.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<PyParamWithDefault, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// A null argument keeps the current member. typeComment is a nullable Option, so passing
		/// null keeps the existing comment, while passing an empty Option removes it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyParamWithDefault Copy(PyParam param = null
, PyDefault @default = null
, Option<PyTypeComment>? typeComment = null
, ICopyTrackerTokenSource trackerTokenSource = null
)
			=> CopyParamWithDefault(param
, @default
, typeComment
, trackerTokenSource
);

		/// <summary>
		/// Virtual, so a derived node type can build its own kind of copy. TrackCopy links the
		/// result to this node through the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected virtual PyParamWithDefault CopyParamWithDefault(PyParam param, PyDefault @default, Option<PyTypeComment>? typeComment, ICopyTrackerTokenSource trackerTokenSource)
		{
			var result = PyEmit.Instance.CreateParamWithDefault(param ?? Param, @default ?? Default, typeComment.HasValue ? typeComment.Value : TypeComment);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Builds a new node from each child after the context has transformed it. This node is
		/// left unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateParamWithDefault(
                ctx.Apply(Param)
,ctx.Apply(Default)
,ctx.Apply(TypeComment)
            );

		/// <summary>
		/// Error nodes come from the location and text constructors, which skip member validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyParamWithDefault, Builder>
		{
			protected override PyParamWithDefault CreateErrorNode(ref LocationInfo location) => new PyParamWithDefault(ref location);
			protected override PyParamWithDefault CreateErrorNode(Sequence<PlainAtom> text) => new PyParamWithDefault(text);

			public override Builder CreateBuilder(PyParamWithDefault node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyParamWithDefault>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// The write order must match the read order in CreateObject, or the children would be
			/// read into the wrong members.
			/// </summary>
			protected override void WriteChildren(PyParamWithDefault node, SerializerContext ctx)
			{
				ctx.Write(node.Param);
				ctx.Write(node.Default);
				node.TypeComment.Serialize(ctx);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the three reads happen as Param, Default,
			/// TypeComment. The filler constructor does no null check on what is read.
			/// </summary>
			protected override PyParamWithDefault CreateObject(SerializerContext ctx)
			{
				var result = new PyParamWithDefault((PyParam)ctx.Read(), (PyDefault)ctx.Read(), Option<PyTypeComment>.Read(ctx), 0);
				return result;
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyParamWithDefault>
		{
			/// <summary>
			/// Each member holds either a value or a nested builder, and BuildImpl prefers the
			/// nested builder.
			/// </summary>
			private BaseBuilder.Member<PyParam> param;
			private BaseBuilder.Member<PyDefault> @default;
			private BaseBuilder.Member<PyTypeComment> typeComment;

			/// <summary>
			/// Copies the origin's members. TypeComment is set only when the origin has one, so an
			/// empty comment stays empty.
			/// </summary>
			public Builder(PyParamWithDefault origin = null) : base(origin)
			{
				if (origin != null)
				{
					param.Value = origin.Param;
					@default.Value = origin.Default;
					if (origin.TypeComment.HasValue)
						typeComment.Value = origin.TypeComment.Value;
				}
			}

			public override int TypeId => PyConstants.ParamWithDefault;
			public PyParam Param
			{
				get => param.Value;
				// Param and Default reject null, but the TypeComment setter below does not.
				set => param.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Param value can't be null."), this);
			}

			public TBuilder GetParamBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyParam
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref param);

            public void SetParamBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyParam
                => param.SetBuilder(builder, this);

            public MemberProxy<PyParam> GetParamSlot() => CreateMemberProxy(this, x => ref x.param);

			public PyDefault Default
			{
				get => @default.Value;
				set => @default.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Default value can't be null."), this);
			}

			public TBuilder GetDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyDefault
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref @default);

            public void SetDefaultBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyDefault
                => @default.SetBuilder(builder, this);

            public MemberProxy<PyDefault> GetDefaultSlot() => CreateMemberProxy(this, x => ref x.@default);

			public PyTypeComment TypeComment
			{
				get => typeComment.Value;
				// Null is accepted here, and BuildImpl then produces a node with no type comment.
				set => typeComment.SetValue(value, this);
			}
			public TBuilder GetTypeCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyTypeComment
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref typeComment);

            public void SetTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyTypeComment
                => typeComment.SetBuilder(builder, this);

            public MemberProxy<PyTypeComment> GetTypeCommentSlot() => CreateMemberProxy(this, x => ref x.typeComment);



			/// <summary>
			/// With an Origin, the node is rebuilt through Copy so the copy is tracked. Without
			/// one, PyEmit creates it fresh, and an ArgumentNullException for a missing Param or
			/// Default is turned into a missing-member exception.
			/// </summary>
			protected override PyParamWithDefault BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(param.GetValue(), @default.GetValue(), Option.New<PyTypeComment>(typeComment.Builder?.Build() ?? typeComment.Value), CopyTrackerToken);
				try
				{
					return PyEmit.Instance.ParamWithDefault(param.GetValue(), @default.GetValue(), typeComment.Builder?.Build() ?? typeComment.Value);
				}
				catch(ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}

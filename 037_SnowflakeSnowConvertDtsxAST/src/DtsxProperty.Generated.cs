/*
 * Defines an immutable AST node for a DTSX property: two required literal members, ten optional
 * members, and the code that creates, copies, rewrites, serializes and builds it step by step.
 * Nodes come from DtsxEmit, from the Serializer or from Builder. Copy and Builder keep the members
 * that are not changed and go back through DtsxEmit to make a new node. Required members are
 * checked by MemberValidation inside constructor chaining, while optional members are held as
 * Option values. GetSlot, the Serializer and Replace all visit the twelve members in the same
 * fixed order, so adding or reordering a member means changing each of them together.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.Dtsx.AST
{
	public partial class DtsxProperty : DtsxCompound
	{
		public const string NodeName = "Property";

		/// <summary>
		/// Cache for the Factory property; it stays null until the first read and is then reused
		/// for every later read.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as Serializer.Key, so serialized DtsxProperty data can be matched to this
		/// serializer.
		/// </summary>
		private const long uniqueKey = 639276723910331286L;

		/// <summary>
		/// Required member: the validating constructors reject null here, and the Builder setter
		/// throws on null.
		/// </summary>
		public readonly DtsxLiteral TextContents;

		/// <summary>
		/// Required like TextContents, but checked second, so when both are null the exception
		/// names TextContents.
		/// </summary>
		public readonly DtsxLiteral Name;

		/// <summary>
		/// The optional members start here; each is an Option, so an absent member is kept apart
		/// from one that holds a literal.
		/// </summary>
		public readonly Option<DtsxLiteral> DataType;

		public readonly Option<DtsxLiteral> State;

		public readonly Option<DtsxLiteral> IsArray;

		public readonly Option<DtsxLiteral> Description;

		public readonly Option<DtsxLiteral> TypeConverter;

		public readonly Option<DtsxLiteral> UITypeEditor;

		public readonly Option<DtsxLiteral> ContainsID;

		public readonly Option<DtsxLiteral> ExpressionType;

		/// <summary>
		/// The only optional member that may hold any ICompound instead of a DTSX literal or
		/// metadata node.
		/// </summary>
		public readonly Option<ICompound> EmbeddedSql;

		public readonly Option<DtsxReferenceMetadata> ReferenceMetadata;

		[ExcludeFromCodeCoverage]
		[return: NotNull]
		public static Factory<DtsxProperty, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Each parameter left null keeps this node's current value. The two required literals fall
		/// back through ??, and each optional member falls back only when its nullable wrapper has
		/// no value. Passing a wrapper that holds an Option with no value therefore clears that
		/// member, which a plain null cannot do. The new node comes from DtsxEmit.CreateProperty
		/// and is then linked to this one by TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[return: NotNull]
		public DtsxProperty Copy(
			DtsxLiteral textContents = null,
			DtsxLiteral name = null,
			Option<DtsxLiteral>? dataType = null,
			Option<DtsxLiteral>? state = null,
			Option<DtsxLiteral>? isArray = null,
			Option<DtsxLiteral>? description = null,
			Option<DtsxLiteral>? typeConverter = null,
			Option<DtsxLiteral>? uITypeEditor = null,
			Option<DtsxLiteral>? containsID = null,
			Option<DtsxLiteral>? expressionType = null,
			Option<ICompound>? embeddedSql = null,
			Option<DtsxReferenceMetadata>? referenceMetadata = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = DtsxEmit.Instance.CreateProperty(
				textContents ?? TextContents,
				name ?? Name,
				dataType.HasValue ? dataType.Value : DataType,
				state.HasValue ? state.Value : State,
				isArray.HasValue ? isArray.Value : IsArray,
				description.HasValue ? description.Value : Description,
				typeConverter.HasValue ? typeConverter.Value : TypeConverter,
				uITypeEditor.HasValue ? uITypeEditor.Value : UITypeEditor,
				containsID.HasValue ? containsID.Value : ContainsID,
				expressionType.HasValue ? expressionType.Value : ExpressionType,
				embeddedSql.HasValue ? embeddedSql.Value : EmbeddedSql,
				referenceMetadata.HasValue ? referenceMetadata.Value : ReferenceMetadata);
			// Runs after the new node exists, so the tracker receives the finished node;
			// trackerTokenSource defaults to null and is passed on unchanged.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Rebuilds the node by running ctx.Apply over every member in slot order, optional ones
		/// included, so a replacer context can substitute any child; the result is always a fresh
		/// node from DtsxEmit.CreateProperty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => DtsxEmit.Instance.CreateProperty(
			ctx.Apply(TextContents),
			ctx.Apply(Name),
			ctx.Apply(DataType),
			ctx.Apply(State),
			ctx.Apply(IsArray),
			ctx.Apply(Description),
			ctx.Apply(TypeConverter),
			ctx.Apply(UITypeEditor),
			ctx.Apply(ContainsID),
			ctx.Apply(ExpressionType),
			ctx.Apply(EmbeddedSql),
			ctx.Apply(ReferenceMetadata));

		/// <summary>
		/// Backs the static Factory. It makes error nodes from a source location or from a raw
		/// token sequence, and it wraps an existing node in a Builder seeded with that node's
		/// members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<DtsxProperty, Builder>
		{
			/// <summary>
			/// Binds to the single-ref constructor, which passes true for the error flag to the
			/// base.
			/// </summary>
			protected override DtsxProperty CreateErrorNode(ref LocationInfo location) => new (ref location);

			[ExcludeFromCodeCoverage]
			protected override DtsxProperty CreateErrorNode(Sequence<PlainAtom> text) => new (text);
			public override Builder CreateBuilder(DtsxProperty node) => new Builder(node);
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so a serialization host can find it; it
		/// writes the twelve members and reads them back positionally.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<DtsxProperty>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Required members go through ctx.Write directly and optional ones through
			/// Option.Serialize. CreateObject reads them back in exactly this order, so any
			/// reordering here must be mirrored there.
			/// </summary>
			protected override void WriteChildren(DtsxProperty node, SerializerContext ctx)
			{
				ctx.Write(node.TextContents);
				ctx.Write(node.Name);
				node.DataType.Serialize(ctx);
				node.State.Serialize(ctx);
				node.IsArray.Serialize(ctx);
				node.Description.Serialize(ctx);
				node.TypeConverter.Serialize(ctx);
				node.UITypeEditor.Serialize(ctx);
				node.ContainsID.Serialize(ctx);
				node.ExpressionType.Serialize(ctx);
				node.EmbeddedSql.Serialize(ctx);
				node.ReferenceMetadata.Serialize(ctx);
			}

			/// <summary>
			/// The two required literals are read and cast, and each optional member is read with
			/// Option.Read in the same order WriteChildren used. The trailing default selects the
			/// constructor whose last parameter is the int filler, so the node is made with
			/// base(0), with no LocationInfo, and its fields are assigned directly without calling
			/// MemberValidation.
			/// </summary>
			protected override DtsxProperty CreateObject(SerializerContext ctx) => new (
				(DtsxLiteral)ctx.Read(),
				(DtsxLiteral)ctx.Read(),
				Option<DtsxLiteral>.Read(ctx),
				Option<DtsxLiteral>.Read(ctx),
				Option<DtsxLiteral>.Read(ctx),
				Option<DtsxLiteral>.Read(ctx),
				Option<DtsxLiteral>.Read(ctx),
				Option<DtsxLiteral>.Read(ctx),
				Option<DtsxLiteral>.Read(ctx),
				Option<DtsxLiteral>.Read(ctx),
				Option<ICompound>.Read(ctx),
				Option<DtsxReferenceMetadata>.Read(ctx),
				default);
		}

		/// <summary>
		/// Mutable counterpart of the node. Each member sits in a BaseBuilder.Member that stores a
		/// value and may also carry a nested builder, and BuildImpl turns these into a new node. A
		/// Builder made from an origin node starts from that node's values, and BuildImpl then goes
		/// through Origin.Copy so copy tracking is kept.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<DtsxProperty>
		{
			public Builder(DtsxProperty origin = null): base(origin)
			{
				// Optional members are copied only when present, so an absent one leaves its
				// member slot untouched instead of receiving null through SetValue.
				if (origin != null)
				{
					textContents.Value = origin.TextContents;
					name.Value = origin.Name;
					if (origin.DataType.HasValue) dataType.Value = origin.DataType!.Value;
					if (origin.State.HasValue) state.Value = origin.State!.Value;
					if (origin.IsArray.HasValue) isArray.Value = origin.IsArray!.Value;
					if (origin.Description.HasValue) description.Value = origin.Description!.Value;
					if (origin.TypeConverter.HasValue) typeConverter.Value = origin.TypeConverter!.Value;
					if (origin.UITypeEditor.HasValue) uITypeEditor.Value = origin.UITypeEditor!.Value;
					if (origin.ContainsID.HasValue) containsID.Value = origin.ContainsID!.Value;
					if (origin.ExpressionType.HasValue) expressionType.Value = origin.ExpressionType!.Value;
					if (origin.EmbeddedSql.HasValue) embeddedSql.Value = origin.EmbeddedSql!.Value;
					if (origin.ReferenceMetadata.HasValue) referenceMetadata.Value = origin.ReferenceMetadata!.Value;
				}
			}

			/// <summary>
			/// Backing slot for TextContents; its ref is passed to GetBuilder and to the slot
			/// proxy, so both act on this field itself.
			/// </summary>
			private BaseBuilder.Member<DtsxLiteral> textContents;

			/// <summary>
			/// Same DtsxConstants.Property id that the built node reports as its AstType.
			/// </summary>
			public override int TypeId => DtsxConstants.Property;

			[return: NotNull]
			public DtsxLiteral TextContents
			{
				get { return textContents.Value; }
				// Throws ArgumentNullException on null because the node requires this member; the
				// optional members' setters further down accept null.
				set { textContents.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TextContents value can't be null."), this); }
			}

			/// <summary>
			/// Gets a builder of the requested kind for this member through GetBuilder, passing the
			/// field by ref so the member can be read and updated in place.
			/// </summary>
			public TBuilder GetTextContentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DtsxLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref textContents);
			}

			/// <summary>
			/// Attaches a builder made elsewhere to this member; for optional members, BuildImpl
			/// prefers a nested builder's Build() result over the stored value.
			/// </summary>
			public void SetTextContentsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : DtsxLiteral
			{
				textContents.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<DtsxLiteral> GetTextContentsSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, static builder => ref builder.textContents);

			private BaseBuilder.Member<DtsxLiteral> name;

			[return: NotNull]
			public DtsxLiteral Name
			{
				get { return name.Value; }
				// Same null rule as TextContents, with Name in the exception message.
				set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DtsxLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : DtsxLiteral
			{
				name.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<DtsxLiteral> GetNameSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, static builder => ref builder.name);

			private BaseBuilder.Member<DtsxLiteral> dataType;

			/// <summary>
			/// Optional member: the setter accepts null, unlike the two required setters.
			/// </summary>
			[return: MaybeNull]
			public DtsxLiteral DataType
			{
				get { return dataType.Value; }
				set { dataType.SetValue(value, this); }
			}

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DtsxLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref dataType);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : DtsxLiteral
			{
				dataType.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<DtsxLiteral> GetDataTypeSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, static builder => ref builder.dataType);

			/// <summary>
			/// Same pattern as DataType; all the DtsxLiteral optional members below differ only in
			/// the field they wrap.
			/// </summary>
			private BaseBuilder.Member<DtsxLiteral> state;

			[return: MaybeNull]
			public DtsxLiteral State
			{
				get { return state.Value; }
				set { state.SetValue(value, this); }
			}

			public TBuilder GetStateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DtsxLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref state);
			}

			public void SetStateBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : DtsxLiteral
			{
				state.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<DtsxLiteral> GetStateSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, static builder => ref builder.state);

			private BaseBuilder.Member<DtsxLiteral> isArray;

			[return: MaybeNull]
			public DtsxLiteral IsArray
			{
				get { return isArray.Value; }
				set { isArray.SetValue(value, this); }
			}

			public TBuilder GetIsArrayBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DtsxLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref isArray);
			}

			public void SetIsArrayBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : DtsxLiteral
			{
				isArray.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<DtsxLiteral> GetIsArraySlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, static builder => ref builder.isArray);

			private BaseBuilder.Member<DtsxLiteral> description;

			[return: MaybeNull]
			public DtsxLiteral Description
			{
				get { return description.Value; }
				set { description.SetValue(value, this); }
			}

			public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DtsxLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref description);
			}

			public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : DtsxLiteral
			{
				description.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<DtsxLiteral> GetDescriptionSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, static builder => ref builder.description);

			private BaseBuilder.Member<DtsxLiteral> typeConverter;

			[return: MaybeNull]
			public DtsxLiteral TypeConverter
			{
				get { return typeConverter.Value; }
				set { typeConverter.SetValue(value, this); }
			}

			public TBuilder GetTypeConverterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DtsxLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref typeConverter);
			}

			public void SetTypeConverterBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : DtsxLiteral
			{
				typeConverter.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<DtsxLiteral> GetTypeConverterSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, static builder => ref builder.typeConverter);

			private BaseBuilder.Member<DtsxLiteral> uITypeEditor;

			[return: MaybeNull]
			public DtsxLiteral UITypeEditor
			{
				get { return uITypeEditor.Value; }
				set { uITypeEditor.SetValue(value, this); }
			}

			public TBuilder GetUITypeEditorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DtsxLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref uITypeEditor);
			}

			public void SetUITypeEditorBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : DtsxLiteral
			{
				uITypeEditor.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<DtsxLiteral> GetUITypeEditorSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, static builder => ref builder.uITypeEditor);

			private BaseBuilder.Member<DtsxLiteral> containsID;

			[return: MaybeNull]
			public DtsxLiteral ContainsID
			{
				get { return containsID.Value; }
				set { containsID.SetValue(value, this); }
			}

			public TBuilder GetContainsIDBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DtsxLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref containsID);
			}

			public void SetContainsIDBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : DtsxLiteral
			{
				containsID.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<DtsxLiteral> GetContainsIDSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, static builder => ref builder.containsID);

			private BaseBuilder.Member<DtsxLiteral> expressionType;

			[return: MaybeNull]
			public DtsxLiteral ExpressionType
			{
				get { return expressionType.Value; }
				set { expressionType.SetValue(value, this); }
			}

			public TBuilder GetExpressionTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DtsxLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref expressionType);
			}

			public void SetExpressionTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : DtsxLiteral
			{
				expressionType.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<DtsxLiteral> GetExpressionTypeSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, static builder => ref builder.expressionType);

			/// <summary>
			/// Slot for the only member whose nested builder may produce any class implementing
			/// ICompound, as the class constraint on its builder methods shows.
			/// </summary>
			private BaseBuilder.Member<ICompound> embeddedSql;

			[return: MaybeNull]
			public ICompound EmbeddedSql
			{
				get { return embeddedSql.Value; }
				set { embeddedSql.SetValue(value, this); }
			}

			public TBuilder GetEmbeddedSqlBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : class, ICompound
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref embeddedSql);
			}

			public void SetEmbeddedSqlBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : class, ICompound
			{
				embeddedSql.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<ICompound> GetEmbeddedSqlSlot() => CreateMemberProxy<Builder, ICompound>(this, static builder => ref builder.embeddedSql);

			private BaseBuilder.Member<DtsxReferenceMetadata> referenceMetadata;

			[return: MaybeNull]
			public DtsxReferenceMetadata ReferenceMetadata
			{
				get { return referenceMetadata.Value; }
				set { referenceMetadata.SetValue(value, this); }
			}

			public TBuilder GetReferenceMetadataBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DtsxReferenceMetadata
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref referenceMetadata);
			}

			/// <summary>
			/// Convenience overload that supplies DtsxReferenceMetadata.Factory, so callers need
			/// not name the node and builder types; no other member of this Builder has such an
			/// overload.
			/// </summary>
			public DtsxReferenceMetadata.Builder GetReferenceMetadataBuilder()
			{
				return
					GetReferenceMetadataBuilder<DtsxReferenceMetadata, DtsxReferenceMetadata.Builder>(DtsxReferenceMetadata.Factory);
			}

			public void SetReferenceMetadataBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : DtsxReferenceMetadata
			{
				referenceMetadata.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<DtsxReferenceMetadata> GetReferenceMetadataSlot() => CreateMemberProxy<Builder, DtsxReferenceMetadata>(this, static builder => ref builder.referenceMetadata);

			/// <summary>
			/// With an origin, each optional member is wrapped by Option.New and passed to Copy as
			/// a nullable that always has a value, so Copy never falls back to the origin's
			/// optional values and the builder's state alone decides them. The required members
			/// come from GetValue, and exceptions in this branch propagate unchanged. Without an
			/// origin, DtsxEmit.Property builds a new node. For every optional member, a nested
			/// builder's result takes priority and the stored value is the fallback.
			/// </summary>
			protected override DtsxProperty BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						textContents.GetValue(),
						name.GetValue(),
						Option.New(dataType.Builder?.Build() ?? dataType.Value),
						Option.New(state.Builder?.Build() ?? state.Value),
						Option.New(isArray.Builder?.Build() ?? isArray.Value),
						Option.New(description.Builder?.Build() ?? description.Value),
						Option.New(typeConverter.Builder?.Build() ?? typeConverter.Value),
						Option.New(uITypeEditor.Builder?.Build() ?? uITypeEditor.Value),
						Option.New(containsID.Builder?.Build() ?? containsID.Value),
						Option.New(expressionType.Builder?.Build() ?? expressionType.Value),
						Option.New(embeddedSql.Builder?.Build() ?? embeddedSql.Value),
						Option.New(referenceMetadata.Builder?.Build() ?? referenceMetadata.Value),
						CopyTrackerToken);
				}

				// Any ArgumentNullException raised while building is rethrown as the exception
				// that GetMissingMemberException returns, so a missing required member is reported
				// through the builder's own error.
				try
				{
					return DtsxEmit.Instance.Property(
						textContents.GetValue(),
						name.GetValue(),
						dataType.Builder?.Build() ?? dataType.Value,
						state.Builder?.Build() ?? state.Value,
						isArray.Builder?.Build() ?? isArray.Value,
						description.Builder?.Build() ?? description.Value,
						typeConverter.Builder?.Build() ?? typeConverter.Value,
						uITypeEditor.Builder?.Build() ?? uITypeEditor.Value,
						containsID.Builder?.Build() ?? containsID.Value,
						expressionType.Builder?.Build() ?? expressionType.Value,
						embeddedSql.Builder?.Build() ?? embeddedSql.Value,
						referenceMetadata.Builder?.Build() ?? referenceMetadata.Value);
				}
				catch (System.ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}

		/// <summary>
		/// Validating entry point. MemberValidation is called in the : this(...) argument list
		/// because a constructor initializer cannot run statements, so validation happens before
		/// any field is set. Its true result just lets textContents through, and the trailing 0
		/// selects the filler constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DtsxProperty(
			DtsxLiteral textContents,
			DtsxLiteral name,
			Option<DtsxLiteral> dataType,
			Option<DtsxLiteral> state,
			Option<DtsxLiteral> isArray,
			Option<DtsxLiteral> description,
			Option<DtsxLiteral> typeConverter,
			Option<DtsxLiteral> uITypeEditor,
			Option<DtsxLiteral> containsID,
			Option<DtsxLiteral> expressionType,
			Option<ICompound> embeddedSql,
			Option<DtsxReferenceMetadata> referenceMetadata)
			:this(
				MemberValidation(textContents, name) ? textContents : null,
				name,
				dataType,
				state,
				isArray,
				description,
				typeConverter,
				uITypeEditor,
				containsID,
				expressionType,
				embeddedSql,
				referenceMetadata,
				0)
		{
		}

		/// <summary>
		/// Returns true or throws; it never returns false. TextContents is checked first, so with
		/// both members null the exception names TextContents, and with only name null it names
		/// Name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			DtsxLiteral textContents,
			DtsxLiteral name)
		{
			var paramName = textContents is null ? nameof(TextContents) : name is null ? nameof(Name) : null;
			if (paramName is not null) throw new ArgumentNullException(paramName, "DtsxProperty must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assignment-only constructor with no validation. __filler is never read; it gives this
		/// constructor a signature distinct from the validating internal one with the same member
		/// list, and base(0) is used in place of a LocationInfo.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DtsxProperty(
			DtsxLiteral textContents,
			DtsxLiteral name,
			Option<DtsxLiteral> dataType,
			Option<DtsxLiteral> state,
			Option<DtsxLiteral> isArray,
			Option<DtsxLiteral> description,
			Option<DtsxLiteral> typeConverter,
			Option<DtsxLiteral> uITypeEditor,
			Option<DtsxLiteral> containsID,
			Option<DtsxLiteral> expressionType,
			Option<ICompound> embeddedSql,
			Option<DtsxReferenceMetadata> referenceMetadata,
			int __filler)
			:base(0)
		{
			TextContents = textContents;
			Name = name;
			DataType = dataType;
			State = state;
			IsArray = isArray;
			Description = description;
			TypeConverter = typeConverter;
			UITypeEditor = uITypeEditor;
			ContainsID = containsID;
			ExpressionType = expressionType;
			EmbeddedSql = embeddedSql;
			ReferenceMetadata = referenceMetadata;
		}

		/// <summary>
		/// Validates the two required members like the other internal constructor, then hands the
		/// location to the protected constructor that records it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DtsxProperty(
			DtsxLiteral textContents,
			DtsxLiteral name,
			Option<DtsxLiteral> dataType,
			Option<DtsxLiteral> state,
			Option<DtsxLiteral> isArray,
			Option<DtsxLiteral> description,
			Option<DtsxLiteral> typeConverter,
			Option<DtsxLiteral> uITypeEditor,
			Option<DtsxLiteral> containsID,
			Option<DtsxLiteral> expressionType,
			Option<ICompound> embeddedSql,
			Option<DtsxReferenceMetadata> referenceMetadata,
			ref LocationInfo locationInfo)
			:this(
				ref locationInfo,
				MemberValidation(textContents, name) ? textContents : null,
				name,
				dataType,
				state,
				isArray,
				description,
				typeConverter,
				uITypeEditor,
				containsID,
				expressionType,
				embeddedSql,
				referenceMetadata)
		{
		}

		/// <summary>
		/// Records the location with the error flag set to false, then assigns every member exactly
		/// as given, without validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DtsxProperty(
			ref LocationInfo locationInfo,
			DtsxLiteral textContents,
			DtsxLiteral name,
			Option<DtsxLiteral> dataType,
			Option<DtsxLiteral> state,
			Option<DtsxLiteral> isArray,
			Option<DtsxLiteral> description,
			Option<DtsxLiteral> typeConverter,
			Option<DtsxLiteral> uITypeEditor,
			Option<DtsxLiteral> containsID,
			Option<DtsxLiteral> expressionType,
			Option<ICompound> embeddedSql,
			Option<DtsxReferenceMetadata> referenceMetadata)
			:base(ref locationInfo, false)
		{
			TextContents = textContents;
			Name = name;
			DataType = dataType;
			State = state;
			IsArray = isArray;
			Description = description;
			TypeConverter = typeConverter;
			UITypeEditor = uITypeEditor;
			ContainsID = containsID;
			ExpressionType = expressionType;
			EmbeddedSql = embeddedSql;
			ReferenceMetadata = referenceMetadata;
		}

		/// <summary>
		/// Lets derived types choose the error flag themselves.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DtsxProperty(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		// Only for Error nodes created from a token sequence
		protected internal DtsxProperty(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Always marks the node as an error for the given location; NodeFactory's location-based
		/// CreateErrorNode binds to this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DtsxProperty(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		/// <summary>
		/// Passes a single PlainAtom to the base; no member field is assigned, so all of them keep
		/// their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DtsxProperty(PlainAtom node): base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType => DtsxConstants.Property;

		/// <summary>
		/// Maps slots 0 to 11 to the members in declaration order. Required members fill the slot
		/// directly and optional ones through Option.Fill. Any other index, negative or 12 and up,
		/// throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, scoped ref Slot slot) => index switch {
			0 => slot.Fill(TextContents),
			1 => slot.Fill(Name),
			2 => DataType.Fill(ref slot),
			3 => State.Fill(ref slot),
			4 => IsArray.Fill(ref slot),
			5 => Description.Fill(ref slot),
			6 => TypeConverter.Fill(ref slot),
			7 => UITypeEditor.Fill(ref slot),
			8 => ContainsID.Fill(ref slot),
			9 => ExpressionType.Fill(ref slot),
			10 => EmbeddedSql.Fill(ref slot),
			11 => ReferenceMetadata.Fill(ref slot),
			_ => throw new ArgumentException("Index out of bounds")
		};
		/// <summary>
		/// Must stay equal to the number of indexes GetSlot handles.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 12;
	}
}

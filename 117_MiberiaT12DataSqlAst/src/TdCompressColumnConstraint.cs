/*
 * Represents the COMPRESS column constraint of a CREATE TABLE as a syntax-tree node with an
 * optional constraint name and a required compress phrase, and reports the constant or constants
 * that phrase lists as enum-domain values. The two children always appear in the same order, name
 * first and phrase second, in GetSlot, in the serializer's write and read, and in Replace. New
 * nodes come from the TdEmit factory whether they are copied, replaced or built. A nested Builder
 * either copies an origin node or creates a new one, and a nested builder for a slot takes
 * precedence over a value stored for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
	[Category("DDL Content", true, false)]
	[GrammarElement("[Create Table] COMPRESS", true, false)]
	public class TdCompressColumnConstraint: SqlColumnConstraint, IT12DataAst, ISqlEnumDomainColumnOption
	{
		/// <summary>
		/// The After attribute names NameDefinition, matching the slot order used throughout: this
		/// is slot 1 and the second child written by the serializer.
		/// </summary>
		[After("NameDefinition")]
		public readonly TdCompressPhrase CompressPhrase;
		public const string NodeName = "CompressColumnConstraint";
		/// <summary>
		/// Returned as Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723623437622L;

		/// <summary>
		/// Returns an empty list when the phrase has no body. A sequence body gives one entry per
		/// constant, in the sequence's order, so a sequence of three constants yields three
		/// strings. A single constant gives a one-element list, and any other body kind gives an
		/// empty list.
		/// </summary>
		public IReadOnlyList<string> GetEnumDomainValues()
		{
			if (!this.CompressPhrase.Body.HasValue)
			{
				return [];
			}
			var body = this.CompressPhrase.Body.Value;
			switch (body)
			{
				case TdCompressConstantSequence constantSequence:
					return constantSequence.Values.Select(GetConstantText).ToList();
				case TdCompressConstant constant:
					return new List<string> { GetConstantText(constant) };
				default:
					return [];
			}
		}

		/// <summary>
		/// A literal yields its GetValue result and a keyword yields its Text. Any other constant
		/// kind yields an empty string instead of being dropped, so the result list keeps one entry
		/// per constant.
		/// </summary>
		private static string GetConstantText(TdCompressConstant constant)
		{
			var constantValue = constant.Constant.Value;
			return constantValue switch
			{
				SqlLiteralExpr literal => literal.GetValue(),
				SqlKeyword keyword => keyword.Text,
				_ => string.Empty
			};
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdCompressPhrase compressPhrase)
		{
			var message =
				compressPhrase == null ? nameof(CompressPhrase) :
				null;
			// The parameter name reported is the member's name, CompressPhrase.
			if (message != null) throw new ArgumentNullException(message, "TdCompressColumnConstraint must not contain null members.");
			return true;
		}

		/// <summary>
		/// Reading this field in every constructor guarantees that the static initializer, which
		/// reads TdLanguageServices.InitToken, has run before any node exists.
		/// </summary>
		static readonly Nil InitToken = TdLanguageServices.InitToken;

		/// <summary>
		/// The conditional always selects nameDefinition because MemberValidation either returns
		/// true or throws. Its only job is to run the null check before the base constructor is
		/// called.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdCompressColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, TdCompressPhrase compressPhrase) : this(MemberValidation(compressPhrase) ? nameDefinition : default, compressPhrase, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdCompressColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, TdCompressPhrase compressPhrase, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(compressPhrase) ? nameDefinition : default, compressPhrase) { }

		/// <summary>
		/// The unused int only tells this overload apart from the internal one, and it skips
		/// validation. The serializer reaches it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdCompressColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, TdCompressPhrase compressPhrase, int __filler) : base(nameDefinition, 0)
		{
			_ = InitToken;
			this.CompressPhrase = compressPhrase;
		}

		[ExcludeFromCodeCoverage]
		protected TdCompressColumnConstraint(ref LocationInfo locationInfo, Option<SqlConstraintNameDefinition> nameDefinition, TdCompressPhrase compressPhrase): base(ref locationInfo, nameDefinition)
		{
			_ = InitToken;
			this.CompressPhrase = compressPhrase;
		}

		/// <summary>
		/// This constructor leaves CompressPhrase unassigned. So do the text and error constructors
		/// below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdCompressColumnConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		#region Constructors for Text/Error node

		[ExcludeFromCodeCoverage]
		protected internal TdCompressColumnConstraint(Sequence<PlainAtom> text): base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdCompressColumnConstraint(ref LocationInfo locationInfo): base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdCompressColumnConstraint(PlainAtom node): base(node)
		{
			_ = InitToken;
		}
		#endregion
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdConstants.CompressColumnConstraint;
			}
		}

		/// <summary>
		/// Index 0 delegates to the Option, which fills the slot according to whether a name is
		/// present. Index 1 is the phrase. Any other index throws, so SlotCount must remain 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return this.NameDefinition.Fill(ref slot);
			}
			if (index == 1)
			{
				return slot.Fill(this.CompressPhrase);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Created on the first read of Factory and reused afterward.
		/// </summary>
		static NodeFactory? factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TdCompressColumnConstraint, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TdCompressColumnConstraint, Builder>
		{
			/// <summary>
			/// Both overloads build error nodes through the protected internal error constructors.
			/// </summary>
			protected override TdCompressColumnConstraint CreateErrorNode(ref LocationInfo location)
			{
				return new TdCompressColumnConstraint(ref location);
			}

			protected override TdCompressColumnConstraint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdCompressColumnConstraint(text);
			}

			public override Builder CreateBuilder(TdCompressColumnConstraint node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdCompressColumnConstraint>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The read order in CreateObject must mirror this write order: the optional name, then
			/// the phrase.
			/// </summary>
			protected override void WriteChildren(TdCompressColumnConstraint node, SerializerContext ctx)
			{
				node.NameDefinition.Serialize(ctx);
				ctx.Write(node.CompressPhrase);
			}

			/// <summary>
			/// The filler constructor is used here, so a phrase read from the stream is not checked
			/// for null.
			/// </summary>
			protected override TdCompressColumnConstraint CreateObject(SerializerContext ctx)
			{
				return new TdCompressColumnConstraint(
					Option<SqlConstraintNameDefinition>.Read(ctx),
					(TdCompressPhrase)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Passing null for the phrase keeps the current phrase, so only the name can change
		/// through this path.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlColumnConstraint CopyColumnConstraint(Option<SqlConstraintNameDefinition>? nameDefinition, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(nameDefinition, null, trackerTokenSource);
		}
		[ExcludeFromCodeCoverage]
		public new TdCompressColumnConstraint Copy(Option<SqlConstraintNameDefinition>? nameDefinition = default, TdCompressPhrase? compressPhrase = null, ICopyTrackerTokenSource? trackerTokenSource = null)
		{
			// When nameDefinition has no value, the node's own name is kept. A null compressPhrase
			// likewise keeps the current phrase. TrackCopy then associates the new node with the
			// tracker token.
			var newNode = TdEmit.Instance.CreateCompressColumnConstraint(nameDefinition.HasValue ? nameDefinition.Value : this.NameDefinition, compressPhrase ?? this.CompressPhrase);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateCompressColumnConstraint(ctx.Apply(this.NameDefinition), ctx.Apply(this.CompressPhrase));
		}

		[ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services => TdLanguageServices.Instance;

		/// <summary>
		/// Each field holds either a plain value or a nested builder for its slot. BuildImpl
		/// prefers the nested builder when one is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TdCompressColumnConstraint>
		{
			private BaseBuilder.Member<SqlConstraintNameDefinition> nameDefinition;
			private BaseBuilder.Member<TdCompressPhrase> compressPhrase;

			/// <summary>
			/// Initializes a new instance of the <see cref="TdCompressColumnConstraint.Builder"/> class using the TdCompressColumnConstraint instance as the origin.
			/// </summary>
			/// <param name="origin">The <see cref="TdCompressColumnConstraint"/> object to copy.</param>
			[ExcludeFromCodeCoverage]
			public Builder(TdCompressColumnConstraint? origin = null): base(origin)
			{
				if(origin != null)
				{
					// The name is copied only when the origin has one, so the slot stays empty
					// otherwise. The phrase is copied as is.
					if (origin.NameDefinition.HasValue) nameDefinition.Value = origin.NameDefinition.Value;
					this.compressPhrase.Value = origin.CompressPhrase;
				}
			}

			public override int TypeId => TdConstants.CompressColumnConstraint;

			public new SqlConstraintNameDefinition? NameDefinition { get => nameDefinition.Value; set => nameDefinition.SetValue(value, this); }

			/// <summary>
			/// Gets the builder of the SqlConstraintNameDefinition to allow chain building.
			/// </summary>
			/// <typeparam name="TNode">The type of node of the factory.</typeparam>
			/// <typeparam name="TBuilder">Builder type.</typeparam>
			/// <param name="factory">Factory from where to retrieve or create the builder.</param>
			[ExcludeFromCodeCoverage]
			public TBuilder GetNameDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlConstraintNameDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref nameDefinition);
			}
			/// <summary>
			/// Sets a builder to construct the NameDefinition slot.
			/// </summary>
			/// <param name="builder">Builder object used to construct the slot.</param>
			[ExcludeFromCodeCoverage]
			public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlConstraintNameDefinition
			{
				nameDefinition.SetBuilder(builder, this);
			}
			/// <summary>
			/// Access a member of the NameDefinition slot.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, static (Builder builder) => ref builder.nameDefinition);
			}

			/// <inheritdoc cref="TdCompressColumnConstraint.CompressPhrase"/>
            public TdCompressPhrase CompressPhrase
            {
                get { return compressPhrase.Value; }
                // Null is rejected here, so an unset phrase can only come from a builder that was
                // never given one.
                set { compressPhrase.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(CompressPhrase)} value can't be null."), this); }
            }

			/// <summary>
			/// Gets the builder of the TdCompressPhrase to allow chain building.
			/// </summary>
			/// <typeparam name="TNode">The type of node of the factory.</typeparam>
			/// <typeparam name="TBuilder">Builder type.</typeparam>
			/// <param name="factory">Factory from where to retrieve or create the builder.</param>
			[ExcludeFromCodeCoverage]
			public TBuilder GetCompressPhraseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdCompressPhrase where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref compressPhrase);
			}
			/// <summary>
			/// Sets a builder to construct the CompressPhrase slot.
			/// </summary>
			/// <param name="builder">Builder object used to construct the slot.</param>
			[ExcludeFromCodeCoverage]
			public void SetCompressPhraseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdCompressPhrase
			{
				compressPhrase.SetBuilder(builder, this);
			}
			/// <summary>
			/// Access a member of the CompressPhrase slot.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public MemberProxy<TdCompressPhrase> GetCompressPhraseSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, static (Builder builder) => ref builder.compressPhrase);
			}
			/// <summary>
			/// With an origin, the node is copied, and the resolved name is always wrapped with
			/// Option.New.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override TdCompressColumnConstraint BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(Option.New((this.nameDefinition.Builder?.Build()) ?? this.nameDefinition.Value), (this.compressPhrase.Builder?.Build()) ?? this.compressPhrase.Value, CopyTrackerToken);
				}
				// Without an origin, the node is created fresh. A missing member, such as a phrase
				// that was never set, surfaces as ArgumentNullException and is converted into the
				// builder's missing-member exception.
				try
				{
					return TdEmit.Instance.CompressColumnConstraint((this.nameDefinition.Builder?.Build()) ?? this.nameDefinition.Value, (this.compressPhrase.Builder?.Build()) ?? this.compressPhrase.Value);
				}
				catch(ArgumentNullException exception)
				{
					throw this.GetMissingMemberException(exception);
				}
			}
		}
	}
}

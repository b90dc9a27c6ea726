/*
 * Models a Snowflake CREATE MASKING POLICY statement as a syntax-tree node with eight children in
 * a fixed order: the CREATE, MASKING, POLICY and AS keywords, optional OR REPLACE and IF NOT
 * EXISTS clauses, the policy name and its body. Nodes come from the validating internal
 * constructors, from the serializer, or from the error constructors that the factory calls.
 * GetSlot, the serializer and Replace all walk the children in that same order. Copy and the
 * nested Builder never change this node; they build a new one through SfEmit. The Builder holds
 * only the name, the body and the two optional clauses, so the fixed keywords come from the
 * original node or from the emitter.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.SnowFlake.Sql.Ast
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class SfCreateMaskingPolicy : SqlDataDefinitionLanguage
	{
		/// <summary>
		/// Children are readonly and set only by constructors, so any edited version has to be
		/// rebuilt through Copy, Replace or the Builder.
		/// </summary>
		public readonly SqlKeyword Create;
		public readonly Option<SqlOrReplace> OrReplace;
		public readonly SfKeyword Masking;
		public readonly SqlKeyword Policy;
		public readonly Option<SqlIfNotExists> IfNotExists;
		public readonly SqlName Name;
		public readonly SqlKeyword Aas;
		public readonly SfMaskingPolicyBody MaskingPolicyBody;

		// Resharper disable once InconsistentNaming
		private static readonly Nil	InitToken;
		/// <summary>
		/// Reads SfLanguageServices.InitToken once, before the first instance or static access, so
		/// the language services are touched before any node exists.
		/// </summary>
		static SfCreateMaskingPolicy() => InitToken = SfLanguageServices.InitToken;

		public const string	NodeName = "CreateMaskingPolicy";
		
		private static NodeFactory factory;

		/// <summary>
		/// The unique serialization key of this node.
		/// </summary>
		private const long uniqueKey = 639276724022743646L;

		#region Constructors

		/// <summary>
		/// Validating entry point. MemberValidation runs while the arguments to the chained
		/// constructor are evaluated, so a null required member throws before any field is
		/// assigned. It either throws or returns true, so create is always what gets passed on. The
		/// trailing 0 picks the unvalidated overload, whose parameter list would otherwise be the
		/// same as this one.
		/// </summary>
		internal SfCreateMaskingPolicy(			SqlKeyword create,			Option<SqlOrReplace> orReplace,			SfKeyword masking,			SqlKeyword policy,			Option<SqlIfNotExists> ifNotExists,			SqlName name,			SqlKeyword aas,			SfMaskingPolicyBody maskingPolicyBody)
		: this(		MemberValidation(			create,
			masking,
			policy,
			name,
			aas,
			maskingPolicyBody) ? create : null,
			orReplace,
			masking,
			policy,
			ifNotExists,
			name,
			aas,
			maskingPolicyBody,
			0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword create,
			SfKeyword masking,
			SqlKeyword policy,
			SqlName name,
			SqlKeyword aas,
			SfMaskingPolicyBody maskingPolicyBody)
		{
			// Only the six required children are checked. OrReplace and IfNotExists are Option
			// values, and an absent clause is allowed.
			if(create == null)
				throw new System.ArgumentNullException( "Create", "SfCreateMaskingPolicy must not contain null members.");
			if(masking == null)
				throw new System.ArgumentNullException( "Masking", "SfCreateMaskingPolicy must not contain null members.");
			if(policy == null)
				throw new System.ArgumentNullException( "Policy", "SfCreateMaskingPolicy must not contain null members.");
			if(name == null)
				throw new System.ArgumentNullException( "Name", "SfCreateMaskingPolicy must not contain null members.");
			if(aas == null)
				throw new System.ArgumentNullException( "Aas", "SfCreateMaskingPolicy must not contain null members.");
			if(maskingPolicyBody == null)
				throw new System.ArgumentNullException( "MaskingPolicyBody", "SfCreateMaskingPolicy must not contain null members.");

			return true;
		}

		/// <summary>
		/// Assigns the children without null checks. The serializer reaches it through the __filler
		/// argument, so deserialized nodes skip MemberValidation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCreateMaskingPolicy(			SqlKeyword create,			Option<SqlOrReplace> orReplace,			SfKeyword masking,			SqlKeyword policy,			Option<SqlIfNotExists> ifNotExists,			SqlName name,			SqlKeyword aas,			SfMaskingPolicyBody maskingPolicyBody,
			int __filler)
		: base(0)
		{
			// Reading the static field ensures the static constructor has run; the same line
			// appears in every constructor.
			_ = InitToken;

			Create = create;
			OrReplace = orReplace;
			Masking = masking;
			Policy = policy;
			IfNotExists = ifNotExists;
			Name = name;
			Aas = aas;
			MaskingPolicyBody = maskingPolicyBody;
		}

		/// <summary>
		/// Same validation as the first constructor, but it also carries source location info. It
		/// chains to the overload that passes isError false to the base class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfCreateMaskingPolicy(			SqlKeyword create,			Option<SqlOrReplace> orReplace,			SfKeyword masking,			SqlKeyword policy,			Option<SqlIfNotExists> ifNotExists,			SqlName name,			SqlKeyword aas,			SfMaskingPolicyBody maskingPolicyBody, ref LocationInfo locationInfo)
		: this(		ref locationInfo,		MemberValidation(			create,
			masking,
			policy,
			name,
			aas,
			maskingPolicyBody) ? create : null,
			orReplace,
			masking,
			policy,
			ifNotExists,
			name,
			aas,
			maskingPolicyBody)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCreateMaskingPolicy(		ref LocationInfo locationInfo,
			SqlKeyword create,
			Option<SqlOrReplace> orReplace,
			SfKeyword masking,
			SqlKeyword policy,
			Option<SqlIfNotExists> ifNotExists,
			SqlName name,
			SqlKeyword aas,
			SfMaskingPolicyBody maskingPolicyBody)
			: base(ref locationInfo, false)
		{
			_ = InitToken;

			Create = create;
			OrReplace = orReplace;
			Masking = masking;
			Policy = policy;
			IfNotExists = ifNotExists;
			Name = name;
			Aas = aas;
			MaskingPolicyBody = maskingPolicyBody;
		}

		/// <summary>
		/// Error-node constructor. The caller chooses the error flag, and all children stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCreateMaskingPolicy( ref LocationInfo locationInfo, bool isError) : base(ref locationInfo,  isError)
		{
			_ = InitToken;
		}

		/// <exclude/>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfCreateMaskingPolicy(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <exclude/>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfCreateMaskingPolicy(ref LocationInfo locationInfo) : base (ref locationInfo, true)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCreateMaskingPolicy(PlainAtom node)
		: base(node)
		{
			_ = InitToken;
		}


#endregion

		/// <exclude/>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SfConstants.CreateMaskingPolicy; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Create);
				case 1:
					return OrReplace.Fill(ref slot);
				case 2:
					return slot.Fill(Masking);
				case 3:
					return slot.Fill(Policy);
				case 4:
					return IfNotExists.Fill(ref slot);
				case 5:
					return slot.Fill(Name);
				case 6:
					return slot.Fill(Aas);
				case 7:
					return slot.Fill(MaskingPolicyBody);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 8; }
		}


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<SfCreateMaskingPolicy, Builder> Factory
			{ get { return factory ?? (factory = new NodeFactory()); } }


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SfCreateMaskingPolicy Copy(		Option<SqlOrReplace>? orReplace = null,
		Option<SqlIfNotExists>? ifNotExists = null,
		SqlName name = null,
		SfMaskingPolicyBody maskingPolicyBody = null,
		ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SfEmit.Instance.CreateCreateMaskingPolicy(
			Create,
			orReplace ?? OrReplace,
			Masking,
			Policy,
			ifNotExists ?? IfNotExists,
			name ?? Name,
			Aas,
			maskingPolicyBody ?? MaskingPolicyBody
			);

			TrackCopy(result, trackerTokenSource);

			return result;
		}

		/// <exclude/>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to all eight children, in slot order, and rebuilds the
			// node from the results.
			return SfEmit.Instance.CreateCreateMaskingPolicy(
				ctx.Apply(Create),
				ctx.Apply(OrReplace),
				ctx.Apply(Masking),
				ctx.Apply(Policy),
				ctx.Apply(IfNotExists),
				ctx.Apply(Name),
				ctx.Apply(Aas),
				ctx.Apply(MaskingPolicyBody)
			);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return SfLanguageServices.Instance; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfCreateMaskingPolicy, SfCreateMaskingPolicy.Builder>
		{
			protected override SfCreateMaskingPolicy CreateErrorNode(ref LocationInfo location)
			{
				return new SfCreateMaskingPolicy(ref location);
			}

			protected override SfCreateMaskingPolicy CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfCreateMaskingPolicy(text);
			}

			public override SfCreateMaskingPolicy.Builder CreateBuilder(SfCreateMaskingPolicy node)
			{
				return new SfCreateMaskingPolicy.Builder(node);
			}
		}

		/// <exclude/>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfCreateMaskingPolicy>
		{
			/// <summary>
			/// The fixed key that identifies this node type to the serializer.
			/// </summary>
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Write order must match the read order in CreateObject exactly. The two optional
			/// clauses serialize themselves, so an absent clause is written differently from a
			/// present one.
			/// </summary>
			protected override void WriteChildren(SfCreateMaskingPolicy node, SerializerContext ctx)
			{
				ctx.Write(node.Create);
				node.OrReplace.Serialize(ctx);
				ctx.Write(node.Masking);
				ctx.Write(node.Policy);
				node.IfNotExists.Serialize(ctx);
				ctx.Write(node.Name);
				ctx.Write(node.Aas);
				ctx.Write(node.MaskingPolicyBody);
			}

			protected override SfCreateMaskingPolicy CreateObject(SerializerContext ctx)
			{
			    // Reads the children back in the order WriteChildren wrote them. The trailing 0
			    // selects the constructor that skips null validation.
			    return new SfCreateMaskingPolicy(
				(SqlKeyword)ctx.Read(),
				Option<SqlOrReplace>.Read(ctx),
				(SfKeyword)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				Option<SqlIfNotExists>.Read(ctx),
				(SqlName)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				(SfMaskingPolicyBody)ctx.Read(),
				0
				);
			}
		}

			/// <summary>
			/// Represents a SQL CREATE MASKING POLICY statement.
			/// </summary>
		/// <remarks>
		/// 2025-06-16 - https://docs.snowflake.com/en/sql-reference/sql/create-masking-policy<br/>
		/// CREATE [ OR REPLACE ] MASKING POLICY [ IF NOT EXISTS ] <name> AS ( val <data_type> , ... ) RETURNS <data_type> -> <expression>
		///  [ COMMENT = '<string_literal>' ]
		/// </remarks>

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SfCreateMaskingPolicy>
		{
/// <summary>
/// Each Member holds either a direct value or a child builder for one editable child. The fixed
/// keywords have no Member here.
/// </summary>
Member<SqlOrReplace> orReplace;

			/// <summary>
			/// When starting from an existing node, copies in the name and body, plus each optional
			/// clause only if it is present. Unset Members then stay empty.
			/// </summary>
			public Builder(SfCreateMaskingPolicy origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.OrReplace.HasValue)
						this.orReplace.Value = origin.OrReplace.Value;

					if (origin.IfNotExists.HasValue)
						this.ifNotExists.Value = origin.IfNotExists.Value;

					this.name.Value = origin.Name;
					this.maskingPolicyBody.Value = origin.MaskingPolicyBody;
				}
			}

			public override int TypeId { get { return SfConstants.CreateMaskingPolicy; } }
			public SqlOrReplace		OrReplace {
				get { return this.orReplace.Value; }
				set { this.orReplace.SetValue(value, this); }
			}

			public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlOrReplace
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a builder for the OR REPLACE clause made by the given factory, stored in
				// the orReplace Member.
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.orReplace);
			}

			public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlOrReplace
			{
				this.orReplace.SetBuilder(builder, this);
			}


			public MemberProxy<SqlOrReplace> GetOrReplaceSlot()
			{
				// Returns a proxy bound by reference to the orReplace field, so edits through the
				// proxy reach this builder.
				return CreateMemberProxy<Builder, SqlOrReplace>(this, builder => ref builder.orReplace);
			}
Member<SqlIfNotExists> ifNotExists;
			public SqlIfNotExists		IfNotExists {
				get { return this.ifNotExists.Value; }
				set { this.ifNotExists.SetValue(value, this); }
			}

			public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlIfNotExists
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.ifNotExists);
			}

			public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlIfNotExists
			{
				this.ifNotExists.SetBuilder(builder, this);
			}


			public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
			{
				return CreateMemberProxy<Builder, SqlIfNotExists>(this, builder => ref builder.ifNotExists);
			}
Member<SqlName> name;
			public SqlName		Name {
				get { return this.name.Value; }
				// Unlike the optional clauses, the name rejects null at the setter.
				set { this.name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this); }
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}


			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
			}
Member<SfMaskingPolicyBody> maskingPolicyBody;
			public SfMaskingPolicyBody		MaskingPolicyBody {
				get { return this.maskingPolicyBody.Value; }
				// The body rejects null at the setter, just as the name does.
				set { this.maskingPolicyBody.SetValue(value ?? throw new System.ArgumentNullException("value", "MaskingPolicyBody value can't be null."), this); }
			}

			public TBuilder GetMaskingPolicyBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SfMaskingPolicyBody
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.maskingPolicyBody);
			}

			/// <summary>
			/// Shortcut for the generic overload that uses the default SfMaskingPolicyBody factory.
			/// </summary>
			public SfMaskingPolicyBody.Builder GetMaskingPolicyBodyBuilder()
			{
				return GetMaskingPolicyBodyBuilder<SfMaskingPolicyBody, SfMaskingPolicyBody.Builder>(SfMaskingPolicyBody.Factory);
			}

			public void SetMaskingPolicyBodyBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SfMaskingPolicyBody
			{
				this.maskingPolicyBody.SetBuilder(builder, this);
			}


			public MemberProxy<SfMaskingPolicyBody> GetMaskingPolicyBodySlot()
			{
				return CreateMemberProxy<Builder, SfMaskingPolicyBody>(this, builder => ref builder.maskingPolicyBody);
			}

			/// <summary>
			/// A child builder, if one is set, takes precedence over the stored value for each
			/// optional clause.
			/// </summary>
			protected override SfCreateMaskingPolicy BuildImpl() {

				// With an origin, goes through Copy so the original keywords are kept and the copy
				// is tracked with CopyTrackerToken. The clause results are wrapped with Option.New
				// before being passed on.
				if (this.Origin != null) {

					return this.Origin.Copy(
						orReplace: Option.New<SqlOrReplace>(this.orReplace.Builder?.Build() ?? this.orReplace.Value),
						ifNotExists: Option.New<SqlIfNotExists>(this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value),
						name: this.name.GetValue(),
						maskingPolicyBody: this.maskingPolicyBody.GetValue(),
						trackerTokenSource: CopyTrackerToken);
				}

				// Without an origin, the emitter supplies the keywords, and the builder's comments
				// are passed along.
				try {
					return SfEmit.Instance.CreateMaskingPolicy(
						name: this.name.GetValue(),
						maskingPolicyBody: this.maskingPolicyBody.GetValue(),
						orReplace: this.orReplace.Builder?.Build() ?? this.orReplace.Value,
						ifNotExists: this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value,
						comments: Comments);

				} catch (System.ArgumentNullException x) {
					// An ArgumentNullException raised while building, such as one caused by a
					// required member that was never set, is handed to GetMissingMemberException,
					// and the exception it returns is thrown.
					throw GetMissingMemberException(x);
				}
			}
		}
	}
}

/*
 * Represents one parsed CREATE SEQUENCE statement as an immutable tree node with six children: two
 * keywords, an optional start option, an optional IF NOT EXISTS clause, the sequence name and a
 * list of generator options. The internal constructors null-check the required children and then
 * hand off to protected constructors that only assign fields. The serializer writes the children
 * in slot order and reads them back through the filler constructor, which does no checking. Copy
 * and Replace both rebuild the node through SqlEmit.Instance. The nested Builder holds editable
 * children, seeded from an optional origin node, and BuildImpl either copies that origin with the
 * edits applied or creates a fresh node.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
    [Category("DDL", true, false)]
    [GrammarElement("CREATE SEQUENCE", true, false)]
    public class SqlSequenceGeneratorDefinition: SqlDataDefinitionLanguage, ISqlTopLevelObject, ISqlTopLevelStatement, ISqlReferencingElement, ISqlNamedElement, ISqlCodeUnit
    {
        public string CodeUnitCategory => "SEQUENCE";

        /// <summary>
        /// Returns the same SqlName instance stored in SequenceGeneratorName, so name lookups and
        /// slot access see one object.
        /// </summary>
        public ISqlName GetName() => SequenceGeneratorName;
        
        public ElementKind GetElementKind() => ElementKind.CreateSequence;

		#region Members

		public readonly SqlKeyword Create;
		/// <summary>
		/// An absent start option is an Option without a value rather than null; GetSlot and the
		/// serializer delegate to the Option's own Fill and Serialize for this reason.
		/// </summary>
		public readonly Option<SqlStartOption> StartOption;
		public readonly SqlKeyword Sequence_;
		public readonly Option<SqlIfNotExists> IfNotExists;
		public readonly SqlName SequenceGeneratorName;
		/// <summary>
		/// Validated as non-null by MemberValidation; Copy and Builder treat a null here as "keep
		/// the existing list".
		/// </summary>
		public readonly Sequence<ISqlCommonSequenceGeneratorOption> Options;

		#endregion

		#region Node info

		public const string NodeName = "SequenceGeneratorDefinition";

		private static NodeFactory factory;

		/// <summary>
		/// Reported by Serializer.Key, so changing it changes how serialized data for this node
		/// type is tagged.
		/// </summary>
		private const long uniqueKey = 639276723485629197L;

		#endregion

		#region Factory, Constructors, and AstType

        /// <summary>
        /// MemberValidation runs inside the chained constructor's argument list, so it throws
        /// before any field is assigned; when it returns, the ternary always passes create through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal SqlSequenceGeneratorDefinition
		(
			SqlKeyword create,
			Option<SqlStartOption> startOption,
			SqlKeyword sequence_,
			Option<SqlIfNotExists> ifNotExists,
			SqlName sequenceGeneratorName,
			Sequence<ISqlCommonSequenceGeneratorOption> options
		) : this
		(
			MemberValidation(create, sequence_, sequenceGeneratorName, options) ? create : default(SqlKeyword),
			startOption,
			sequence_,
			ifNotExists,
			sequenceGeneratorName,
			options,
			0
		)
		{

		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword create,
			SqlKeyword sequence_,
			SqlName sequenceGeneratorName,
			Sequence<ISqlCommonSequenceGeneratorOption> options
		)
		{
			{
				// Checks run in a fixed order and only the first null is reported: if Create and
				// Options are both null, ParamName is "Create". The (object) casts force reference
				// comparison, bypassing any == overload on the node types. The two Option members
				// are not checked.
				string name = (object)create == null ? "Create"
					: (object)sequence_ == null ? "Sequence_"
					: (object)sequenceGeneratorName == null ? "SequenceGeneratorName"
					: (object)options == null ? "Options"
					: null;
				if (name != null)
				{
					throw new System.ArgumentNullException(name, $"{nameof (SqlSequenceGeneratorDefinition)} must not contain null members.");
				}
			}

			return true;
		}

		#pragma warning disable 0612, 0618
        /// <summary>
        /// The unused int parameter only separates this signature from the validating internal
        /// constructor; this path skips MemberValidation and is the one the serializer's
        /// CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected SqlSequenceGeneratorDefinition
		(
			SqlKeyword create,
			Option<SqlStartOption> startOption,
			SqlKeyword sequence_,
			Option<SqlIfNotExists> ifNotExists,
			SqlName sequenceGeneratorName,
			Sequence<ISqlCommonSequenceGeneratorOption> options,
			int __filler
		): base( 0 )
		{
			this.Create = create;
			this.StartOption = startOption;
			this.Sequence_ = sequence_;
			this.IfNotExists = ifNotExists;
			this.SequenceGeneratorName = sequenceGeneratorName;
			this.Options = options;
		}

        /// <summary>
        /// Same validation as the other internal constructor, then delegates to the constructor
        /// below, which passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal SqlSequenceGeneratorDefinition(
			SqlKeyword create,
			Option<SqlStartOption> startOption,
			SqlKeyword sequence_,
			Option<SqlIfNotExists> ifNotExists,
			SqlName sequenceGeneratorName,
			Sequence<ISqlCommonSequenceGeneratorOption> options,
			ref LocationInfo locationInfo
		): this
		(
			ref locationInfo,
			MemberValidation(create, sequence_, sequenceGeneratorName, options) ? create : default(SqlKeyword),
			startOption,
			sequence_,
			ifNotExists,
			sequenceGeneratorName,
			options
		)
		{

		}

        [ExcludeFromCodeCoverage]
		protected SqlSequenceGeneratorDefinition(
			ref LocationInfo locationInfo,
			SqlKeyword create,
			Option<SqlStartOption> startOption,
			SqlKeyword sequence_,
			Option<SqlIfNotExists> ifNotExists,
			SqlName sequenceGeneratorName,
			Sequence<ISqlCommonSequenceGeneratorOption> options
		): base( ref locationInfo, false )
		{
			Create = create;
			StartOption = startOption;
			Sequence_ = sequence_;
			IfNotExists = ifNotExists;
			SequenceGeneratorName = sequenceGeneratorName;
			Options = options;
		}
		#pragma warning restore 0612, 0618

        /// <summary>
        /// Leaves every child field at its default, so nodes built here have null members.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected SqlSequenceGeneratorDefinition(
			ref LocationInfo locationInfo,
			bool isError
		): base( ref locationInfo, isError )
		{

		}

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode to build an error node from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal SqlSequenceGeneratorDefinition(Sequence<PlainAtom> text) : base(text)
		{

		}

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode; always passes isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal SqlSequenceGeneratorDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{

		}

        [ExcludeFromCodeCoverage]
		protected SqlSequenceGeneratorDefinition(PlainAtom node): base(node)
		{

		}

        [ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.SequenceGeneratorDefinition;

		#endregion

		#region Slots

		/// <summary>
		/// Slots expose the children in source order 0 to 5, matching SlotCount and the
		/// serializer's write order; adding a child means updating all three together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Create);
				// The Option fills the slot itself, which lets an absent start option be
				// represented in slot form.
				case 1: return StartOption.Fill(ref slot);
				case 2: return slot.Fill(Sequence_);
				case 3: return IfNotExists.Fill(ref slot);
				// The cast to ICompound selects that Fill overload for the name child.
				case 4: return slot.Fill((ICompound)SequenceGeneratorName);
				case 5: return Options.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

		#endregion

		#region Entity Factory

		/// <summary>
		/// The factory is created on first access and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public static Factory<SqlSequenceGeneratorDefinition, SqlSequenceGeneratorDefinition.Builder> Factory =>
			factory ?? (factory = new SqlSequenceGeneratorDefinition.NodeFactory());

		/// <summary>
		/// Each parameter left null keeps the current child, while Create and Sequence_ are always
		/// reused. For example, Copy(sequenceGeneratorName: n) keeps the other five children and
		/// swaps only the name. Passing null cannot clear an optional clause; doing that needs an
		/// Option value with no contents.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlSequenceGeneratorDefinition Copy
		(
			Option<SqlStartOption>? startOption = null,
			Option<SqlIfNotExists>? ifNotExists = null,
			SqlName sequenceGeneratorName = null,
			Sequence<ISqlCommonSequenceGeneratorOption> options = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			SqlSequenceGeneratorDefinition baseCopy =
			SqlEmit.Instance.CreateSequenceGeneratorDefinition(
				Create,
				startOption ?? StartOption,
				Sequence_,
				ifNotExists ?? IfNotExists,
				sequenceGeneratorName ?? SequenceGeneratorName,
				options ?? Options
			);

			// Links the new node to this one through the optional tracker token source before
			// returning it.
			TrackCopy(baseCopy, trackerTokenSource);

			return baseCopy;
		}
		#endregion

		#region Replace support

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(
			ReplacerContext ctx
		)
		{
			// Unlike Copy, every child is passed through ctx.Apply, including both keywords, so
			// the replacer can substitute any of them.
			SqlSequenceGeneratorDefinition replacement = 
			SqlEmit.Instance.CreateSequenceGeneratorDefinition(
				ctx.Apply(this.Create),
				ctx.Apply(this.StartOption),
				ctx.Apply(this.Sequence_),
				ctx.Apply(this.IfNotExists),
				ctx.Apply(this.SequenceGeneratorName),
				ctx.Apply(this.Options)
			);

			return replacement;
		}
		#endregion

        [ExcludeFromCodeCoverage]
		private sealed class NodeFactory : Factory<SqlSequenceGeneratorDefinition, SqlSequenceGeneratorDefinition.Builder>
		{
			protected override SqlSequenceGeneratorDefinition CreateErrorNode(ref LocationInfo location) => new SqlSequenceGeneratorDefinition(ref location);
			protected override SqlSequenceGeneratorDefinition CreateErrorNode(Sequence<PlainAtom> text) => new SqlSequenceGeneratorDefinition(text);
			
			public override Builder CreateBuilder(SqlSequenceGeneratorDefinition node) => new Builder(node);
		}

		#region Serialization support

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlSequenceGeneratorDefinition>
        {
			/// <summary>
			/// Returns uniqueKey, the tag for this node type in serialized data.
			/// </summary>
			public override long Key => uniqueKey;
			protected override void WriteChildren(SqlSequenceGeneratorDefinition node, SerializerContext ctx)
			{
				// The write order here must match the read order in CreateObject exactly, because
				// the children are read back by position.
				ctx.Write(node.Create);
				node.StartOption.Serialize(ctx);
				ctx.Write(node.Sequence_);
				node.IfNotExists.Serialize(ctx);
				ctx.Write(node.SequenceGeneratorName);
				node.Options.Serialize(ctx);
			}

 			protected override SqlSequenceGeneratorDefinition CreateObject(SerializerContext ctx)
            {
				// Reads the children in the same order they were written and uses the filler
				// constructor, so deserialized children are not null-checked.
				return new SqlSequenceGeneratorDefinition(
					(SqlKeyword)ctx.Read(),
					Option<SqlStartOption>.Read(ctx),
					(SqlKeyword)ctx.Read(),
					Option<SqlIfNotExists>.Read(ctx),
					(SqlName)ctx.Read(),
					Sequence<ISqlCommonSequenceGeneratorOption>.Read(ctx),
					0
				);
            }
        }
		#endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSequenceGeneratorDefinition>
        {
            #region Fields

            /// <summary>
            /// Each Member field holds either a plain value or a nested builder; BuildImpl prefers
            /// the nested builder's output when one is set.
            /// </summary>
            private Member<SqlStartOption> startOption;
            private Member<SqlIfNotExists> ifNotExists;
            private Member<SqlName> sequenceGeneratorName;
            private Sequence<ISqlCommonSequenceGeneratorOption> options;
            private SequenceBuilder<ISqlCommonSequenceGeneratorOption> optionsBuilder;

            #endregion

            #region Constructor

            /// <summary>
            /// Optional clauses are copied only when the origin has them, so an absent clause
            /// leaves the Member at its default. The options list is kept as-is, and its builder is
            /// created only on demand.
            /// </summary>
            public Builder(SqlSequenceGeneratorDefinition origin = null) : base(origin)
            {
				if (origin != null)
				{
					if (origin.StartOption.HasValue)
					{
						startOption.Value = origin.StartOption.Value;
					}
					if (origin.IfNotExists.HasValue)
					{
						ifNotExists.Value = origin.IfNotExists.Value;
					}
					sequenceGeneratorName.Value = origin.SequenceGeneratorName;
					options = origin.Options;
				}
            }

            #endregion

            #region Public members
            public override int TypeId => SqlConstants.SequenceGeneratorDefinition;

            public SqlStartOption StartOption
            {
				get => startOption.Value;
				set => startOption.SetValue(value, this);
            }

            public TBuilder GetStartOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlStartOption
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder<SqlStartOption, TNode, TBuilder>(factory, ref startOption);

            public void SetStartOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlStartOption
				=> startOption.SetBuilder((IAstBuilder<SqlStartOption>)builder, this);

            public MemberProxy<SqlStartOption> GetStartOptionSlot()
				=> CreateMemberProxy<Builder, SqlStartOption>(this, owner => ref owner.startOption);

            public SqlIfNotExists IfNotExists
            {
				get => ifNotExists.Value;
				set => ifNotExists.SetValue(value, this);
            }

            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlIfNotExists
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifNotExists);

            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
				=> ifNotExists.SetBuilder((IAstBuilder<SqlIfNotExists>)builder, this);

            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
				=> CreateMemberProxy<Builder, SqlIfNotExists>(this, owner => ref owner.ifNotExists);

            public SqlName SequenceGeneratorName
            {
				get => sequenceGeneratorName.Value;
				// Rejects null, unlike StartOption and IfNotExists, matching the rule in
				// MemberValidation that the name is required.
				set => sequenceGeneratorName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "SequenceGeneratorName value can't be null."), this);
            }

            public TBuilder GetSequenceGeneratorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref sequenceGeneratorName);

            public void SetSequenceGeneratorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
				=> sequenceGeneratorName.SetBuilder((IAstBuilder<SqlName>)builder, this);

            public MemberProxy<SqlName> GetSequenceGeneratorNameSlot()
				=> CreateMemberProxy<Builder, SqlName>(this, owner => ref owner.sequenceGeneratorName);

            /// <summary>
            /// Created lazily around the current options list; once it exists, BuildImpl builds the
            /// list from it instead of from options.
            /// </summary>
            public SequenceBuilder<ISqlCommonSequenceGeneratorOption> OptionsBuilder =>
				optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));

            public Sequence<ISqlCommonSequenceGeneratorOption> Options
            {
				get => options;
				// Assigning a new list discards any OptionsBuilder, so edits made through the old
				// builder are lost; SetModified records the change.
				set
				{
					options = value;
					SetModified();
					optionsBuilder = null;
				}
            }
            #endregion

            #region Build

            /// <summary>
            /// With an origin, the origin is copied with each member's nested-builder output or
            /// stored value taking the place of the original. Without an origin, a fresh node is
            /// created from the name, the optional clauses, the options and Comments. An
            /// ArgumentNullException, for example from a missing name, is converted by
            /// GetMissingMemberException.
            /// </summary>
            protected override SqlSequenceGeneratorDefinition BuildImpl()
            {
				if (Origin != null)
				{
					return Origin.Copy(
						Option.New(startOption.Builder?.Build() ?? startOption.Value),
						Option.New(ifNotExists.Builder?.Build() ?? ifNotExists.Value),
						sequenceGeneratorName.GetValue(),
						optionsBuilder?.Build() ?? options,
						CopyTrackerToken
					);
				}
				try
                {
                    return SqlEmit.Instance.SequenceGeneratorDefinition(
                        sequenceGeneratorName.GetValue(),
                        startOption.Builder?.Build() ?? startOption.Value,
                        ifNotExists.Builder?.Build() ?? ifNotExists.Value,
                        optionsBuilder?.Build() ?? options,
                        Comments
                    );
                }
				catch(System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
            }
            #endregion
        }
    }
}

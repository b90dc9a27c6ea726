/*
 * Defines an immutable syntax-tree node that holds an optional expression and a sequence of
 * element options, plus the code to construct, enumerate, copy, rewrite, serialize and build it.
 * The internal constructors check the option list for null and then chain to protected
 * constructors that store both fields. The error-node constructors leave the fields at their
 * defaults. GetSlot, Replace and the serializer all handle the two children in the same order:
 * value first, then options. The nested Builder collects members either directly or through child
 * builders, and BuildImpl then copies the origin node or creates a fresh one through SqlEmit.
 */
using Miberia.AnsiSql.AST;
using System;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents a single index element.
    /// </summary>
    public class SqlIndexElement : SqlCompound
    {
        /// <summary>
        /// May be empty; MemberValidation checks only the option list, so no null check applies to
        /// this member.
        /// </summary>
        public readonly Option<SqlExpr> Value;

        public readonly Sequence<ISqlIndexElementOption> OptionList;

        public const string NodeName = "IndexElement";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(Sequence<ISqlIndexElementOption> optionList)
        {
            // Builder.BuildImpl turns any ArgumentNullException raised while SqlEmit creates a
            // node into a missing-member error.
            if (optionList == null)
				throw new System.ArgumentNullException("OptionList", "SqlIndexElement must not contain null members.");
            
            // Returning true lets the check run inside the constructor-chaining ternary, before
            // the target constructor. Because the check either throws or returns true, the default
            // branch of that ternary is never taken.
            return true;
        }
        
        /// <summary>
        /// Do not use this constructor, it's only intended for the serialization interface.
        /// This constructor initializes the member fields with a given value.
        /// </summary>
		internal SqlIndexElement(Option<SqlExpr> value, Sequence<ISqlIndexElementOption> optionList) : this(MemberValidation(optionList) ? value : default, optionList, 0) { }

		/// <summary>
		/// Runs the same option-list check, then reorders the arguments to reach the protected
		/// constructor that records location information and marks the node as not an error.
		/// </summary>
		internal SqlIndexElement(Option<SqlExpr> value, Sequence<ISqlIndexElementOption> optionList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(optionList) ? value : default, optionList) { }

		/// <summary>
		/// The unused int parameter only separates this overload from the internal two-argument
		/// one. Unlike that overload, this one skips null validation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlIndexElement(Option<SqlExpr> value, Sequence<ISqlIndexElementOption> optionList, int __filler) : base(0)

        {
            this.Value = value;
            this.OptionList = optionList;
        }

        /// <summary>
        /// Initializes a new instance of this node with additional location information.
        /// </summary>
        /// <remarks>
        /// Do not use this constructor.
        /// </remarks>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlIndexElement(ref LocationInfo locationInfo, Option<SqlExpr> value, Sequence<ISqlIndexElementOption> optionList)
            : base(ref locationInfo, false)
        {
            this.Value = value;
            this.OptionList = optionList;
        }

        /// <summary>
        /// Initializes a new instance of this node with additional location information
        /// + and a value indicating if it is an error node.
        /// </summary>
        /// <remarks>
        /// You should not use this constructor.
        /// Instead use the <see cref="CreateErrorNode(Sequence{PlainAtom})"/> method.
        /// </remarks>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlIndexElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
            
        {
        }

        /// <summary>
        /// Do not use this constructor, it's only intended for the builder's error node interface.
        /// Initializes a new instance of <see cref="SqlIndexElement"/> set as an error node.
        /// </summary>
        /// <param name="text">The text that was consumed when the error node was begin built.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlIndexElement(Sequence<PlainAtom> text)
			: base(text)
            
        {
        }

		/// <summary>
		/// Builds an error node from location information alone. Both fields keep their default
		/// values, so OptionList is null on such nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlIndexElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlIndexElement(PlainAtom node) : base(node)
        {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
        {
            // Must match Builder.TypeId, which returns the same constant.
            get { return SqlConstants.IndexElement; }
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot )
            
        {
            // Slot 0 is Value and slot 1 is OptionList; SlotCount must stay 2 to match. Any other
            // index throws an ArgumentException.
            if (index == 0)
                return Value.Fill(ref slot);

            if (index == 1)
                return OptionList.Fill(ref slot);

            throw new System.ArgumentException("Index out of bounds");
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
        {
            get { return 2; }
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SqlIndexElement, Builder> Factory
        {
            // Creates the factory lazily on first access and reuses it on every later access.
            get { return factory ?? (factory = new NodeFactory()); }
        }

		static NodeFactory factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlIndexElement Copy(
            Option<SqlExpr>? value = null,
            Sequence<ISqlIndexElementOption> optionList = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current member". Value is a nullable Option, so
            // Copy(value: an empty Option) clears the expression, while Copy() keeps it. Passing a
            // null optionList cannot clear the list; it keeps this node's list.
            var node = SqlEmit.Instance.CreateIndexElement(value ?? this.Value, optionList ?? this.OptionList);
            // Links the new node to this one through the optional token source.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace( Zenletia.Common.Tools.ReplacerContext ctx )
        {
            // Rebuilds the node from each child after the replacer context has been applied, in
            // slot order.
            return SqlEmit.Instance.CreateIndexElement(ctx.Apply(Value), ctx.Apply(OptionList));
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlIndexElement, Builder>
		{
			protected override SqlIndexElement CreateErrorNode(ref LocationInfo location)
			{
				return new SqlIndexElement(ref location);
			}
			protected override SqlIndexElement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlIndexElement(text);
			}
			public override Builder CreateBuilder(SqlIndexElement node)
            {
               return new Builder(node);
            }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlIndexElement>
		{
			/// <summary>
			/// Returns the constant uniqueKey, which identifies this serializer among the exported
			/// serializer delegates.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(SqlIndexElement node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Writes Value first and then OptionList. CreateObject reads them back in that
				// same order, so the two methods must change together.
				node.Value.Serialize(ctx);
				SequenceExt.Serialize<ISqlIndexElementOption>(node.OptionList, ctx);
			}

			protected override SqlIndexElement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Uses the filler constructor, so the deserialized option list is stored without a
				// null check.
				return new SqlIndexElement(Option<SqlExpr>.Read(ctx), Sequence<ISqlIndexElementOption>.Read(ctx), 0);
			}
		}

		const long uniqueKey = (long)639276723485214429L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlIndexElement>
        {
            /// <summary>
            /// Holds either a directly assigned expression or a child builder whose result takes
            /// precedence in BuildImpl.
            /// </summary>
            Member<SqlExpr>                         value;
            Sequence<ISqlIndexElementOption>        optionList;
            /// <summary>
            /// Created lazily from optionList by OptionListBuilder. Once it exists, its Build
            /// result replaces optionList when the node is built.
            /// </summary>
            SequenceBuilder<ISqlIndexElementOption> optionListBuilder;

			public Builder( SqlIndexElement origin = null )
                : base( origin )
            {
                if (origin != null)
                {
                    // An empty Value on the origin leaves the member unset.
                    if( origin.Value.HasValue )
                        value.Value = origin.Value.Value;

                    optionList  = origin.OptionList;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.IndexElement; }
            }

            public SqlExpr Value
            {
                get { return this.value.Value; }
                set { this.value.SetValue(value, this); }
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlExpr
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.value.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetValueSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.value );
            }
            public SequenceBuilder<ISqlIndexElementOption> OptionListBuilder
            {
                // The first access seeds the sequence builder with the current optionList. Later
                // accesses return the same builder until OptionList is assigned.
                get { return optionListBuilder ?? (optionListBuilder = CreateSequenceBuilder(optionList)); }
            }

            public Sequence<ISqlIndexElementOption> OptionList
            {
                get { return optionList; }
                // Discards any existing sequence builder so that the newly assigned list wins in
                // BuildImpl. Without this, edits made through an older builder would override the
                // assignment.
                set { optionList = value; SetModified(); optionListBuilder = null; }
            }

			protected override SqlIndexElement BuildImpl()
            {
                // With an origin, the builder copies that node so copy tracking is preserved. For
                // each member, a child builder's result is preferred over the directly held value,
                // and the expression is wrapped with Option.New.
                if ( Origin != null ) 
                    return Origin.Copy(
                        value: Option.New(this.value.Builder?.Build() ?? this.value.Value), 
                        optionList: this.optionListBuilder?.Build() ?? this.optionList,
						trackerTokenSource: CopyTrackerToken);

                // Without an origin, SqlEmit creates a new node. An ArgumentNullException from
                // that call is rethrown as the builder's missing-member exception.
                try
                {
                    return SqlEmit.Instance.IndexElement(
                        this.value.Builder?.Build() ?? this.value.Value, 
                        this.optionListBuilder?.Build() ?? this.optionList);
                }
                catch( System.ArgumentNullException e )
                {
                    throw GetMissingMemberException( e );
                }
            }
		}
    }
}

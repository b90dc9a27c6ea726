/*
 * A PostgreSQL-flavoured AST node for dropping a table constraint. It extends the ANSI node with
 * an optional IfExists member that sits after the Constraint keyword. The public constructors
 * reject a null Constraint or ConstraintName before handing the members to the base class, while
 * the error-node constructors carry only a location or raw text. GetSlot, the nested Serializer
 * and Replace all walk the four children in one fixed order: Constraint, IfExists, ConstraintName,
 * DropBehavior. The nested Builder keeps editable copies of the members and builds either a copy
 * of its origin node or a fresh node through PgEmit.
 */
namespace Miberia.Pg.Sql.Ast
{
	using AnsiSql = Miberia.AnsiSql.AST;
	using Common = Zenletia.Common.AST;
	using System.Diagnostics.CodeAnalysis;
	using System.Collections.Immutable;
	using System.ComponentModel.Composition;
	using Zenletia.Common.Serialization;

	public class PgDropTableConstraintDefinition : AnsiSql.SqlDropTableConstraintDefinition, IPgAst
	{
		/// <summary>
		/// Option is used here as a value type (Copy takes it as a nullable), so an absent IF
		/// EXISTS clause is an empty Option, never null.
		/// </summary>
		[Common.Compound.After("Constraint")]
		public readonly Common.Option<AnsiSql.SqlIfNotExists> IfExists;
		public const string NodeName = "DropTableConstraintDefinition";
		private static readonly Zenletia.Common.Nil InitToken;
		/// <summary>
		/// The static constructor reads PgLanguageServices.InitToken, so the Pg language services
		/// type is touched before the first instance of this node exists.
		/// </summary>
		static PgDropTableConstraintDefinition() { InitToken = PgLanguageServices.InitToken; }
		/// <summary>
		/// Filled lazily by the Factory property on first access and reused afterwards.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null required member
		/// throws before the base constructor runs. It returns true, which passes constraint
		/// through unchanged, and the trailing 0 selects the protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgDropTableConstraintDefinition(AnsiSql.SqlKeyword constraint, Common.Option<AnsiSql.SqlIfNotExists> ifExists, Common.Sequence<AnsiSql.SqlName, AnsiSql.SqlComma> constraintName, Common.Option<AnsiSql.SqlDropBehavior> dropBehavior)
			: this(MemberValidation(constraint, constraintName) ? constraint : null, ifExists, constraintName, dropBehavior, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(AnsiSql::SqlKeyword constraint, Common::Sequence<AnsiSql::SqlName, AnsiSql::SqlComma> constraintName)
		{
			// Constraint is checked first, so if both members are null the exception names
			// "Constraint". The two Option members need no check because they cannot be null.
			string nullMember = (constraint is null ? "Constraint" :
			    constraintName is null ? "ConstraintName" : null);

			if (nullMember != null)
			{
				throw new System.ArgumentNullException(nullMember, "PgDropTableConstraintDefinition must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The int parameter exists only to tell this overload apart from the validating internal
		/// one. It performs no null checks, and the Serializer's CreateObject calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgDropTableConstraintDefinition(AnsiSql.SqlKeyword constraint, Common.Option<AnsiSql.SqlIfNotExists> ifExists, Common.Sequence<AnsiSql.SqlName, AnsiSql.SqlComma> constraintName, Common.Option<AnsiSql.SqlDropBehavior> dropBehavior, int __filler)
			: base(constraint, constraintName, dropBehavior, 0)
		{
			var _ = InitToken;

			this.IfExists = ifExists;
		}
		/// <summary>
		/// Validates like the other internal constructor, then forwards to the overload that takes
		/// locationInfo first. That parameter order keeps the two signatures distinct.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgDropTableConstraintDefinition(AnsiSql.SqlKeyword constraint, Common.Option<AnsiSql.SqlIfNotExists> ifExists, Common.Sequence<AnsiSql.SqlName, AnsiSql.SqlComma> constraintName, Common.Option<AnsiSql.SqlDropBehavior> dropBehavior, ref Common.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(constraint, constraintName) ? constraint : null, ifExists, constraintName, dropBehavior)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgDropTableConstraintDefinition(ref Common.LocationInfo locationInfo, AnsiSql.SqlKeyword constraint, Common::Option<AnsiSql::SqlIfNotExists> ifExists, Common::Sequence<AnsiSql::SqlName, AnsiSql::SqlComma> constraintName, Common::Option<AnsiSql::SqlDropBehavior> dropBehavior)
			: base(ref locationInfo, constraint, constraintName, dropBehavior)
		{
			var _ = InitToken;

			IfExists = ifExists;
		}

		/// <summary>
		/// Builds an error node with only a location. IfExists is never assigned, so it keeps the
		/// default Option value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgDropTableConstraintDefinition(ref Common.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			var _ = InitToken;
		}

		/// <summary>
		/// Builds an error node from raw text atoms. NodeFactory.CreateErrorNode(text) calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgDropTableConstraintDefinition(Common.Sequence<Common.PlainAtom> text)
			: base(text)
		{
			var _ = InitToken;
		}

		/// <summary>
		/// Builds an error node from a location alone, always passing isError as true.
		/// NodeFactory.CreateErrorNode(ref location) calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgDropTableConstraintDefinition(ref Common::LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected PgDropTableConstraintDefinition(Common::PlainAtom node)
			: base(node)
		{
			var _ = InitToken;
		}

		/// <summary>
		/// Returned as the Serializer's Key, which identifies this node type's serialized form.
		/// </summary>
		private const long uniqueKey = 639276723731497039L;

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.DropTableConstraintDefinition; } }

		/// <summary>
		/// Maps slot indexes 0 to 3 onto the members in declaration order, so SlotCount must stay
		/// 4. Any other index, including a negative one, throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Common.Slot slot)
		{
			switch (index)
			{
				// Constraint is a single keyword, so it is cast to Atom and filled directly. The
				// other three members fill the slot themselves.
				case 0: return slot.Fill((Common.Atom)Constraint);
				case 1: return this.IfExists.Fill(ref slot);
				case 2: return ConstraintName.Fill(ref slot);
				case 3: {var by = DropBehavior; return by.Fill(ref slot);}
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }


		/// <summary>
		/// Lets the shared Factory create error nodes and builders without exposing this type's
		/// protected constructors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Common.Factory<PgDropTableConstraintDefinition, PgDropTableConstraintDefinition.Builder>
		{

			protected override PgDropTableConstraintDefinition CreateErrorNode(ref Common::LocationInfo location)
			{
				return new PgDropTableConstraintDefinition(ref location);
			}

			protected override PgDropTableConstraintDefinition CreateErrorNode(Common::Sequence<Common::PlainAtom> text)
			{
				return new PgDropTableConstraintDefinition(text);
			}

			public override PgDropTableConstraintDefinition.Builder CreateBuilder(PgDropTableConstraintDefinition node)
			{
				return new PgDropTableConstraintDefinition.Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so a composition container can discover
		/// it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgDropTableConstraintDefinition>
		{

			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes the children in the same order that CreateObject reads them back. Reordering
			/// either method alone would mismatch the stream.
			/// </summary>
			protected override void WriteChildren(PgDropTableConstraintDefinition node, SerializerContext ctx)
			{
				ctx.Write(node.Constraint);
				node.IfExists.Serialize(ctx);
				Common.SequenceExt.Serialize(node.ConstraintName, ctx);
				{var by = node.DropBehavior; by.Serialize(ctx);}
			}

			protected override PgDropTableConstraintDefinition CreateObject(SerializerContext ctx)
			{
				// Uses the non-validating constructor, so a deserialized node is rebuilt without
				// the null checks the internal constructors make.
				return new PgDropTableConstraintDefinition(
					(AnsiSql::SqlKeyword)ctx.Read(), Common::Option<AnsiSql::SqlIfNotExists>.Read(ctx), Common::Sequence<AnsiSql::SqlName, AnsiSql::SqlComma>.Read(ctx), Common::Option<AnsiSql::SqlDropBehavior>.Read(ctx), 0);
			}
		}
        
        [ExcludeFromCodeCoverage]
        public static Common::Factory<PgDropTableConstraintDefinition, Builder> Factory
        {
            // Creates one NodeFactory on first access and returns the stored instance after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// A null argument keeps this node's current member, and Constraint is always taken from
        /// this node. The Options are taken as nullables, so passing an empty Option clears
        /// IfExists or DropBehavior, while omitting the argument keeps the existing value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgDropTableConstraintDefinition Copy(Common::Option<AnsiSql::SqlIfNotExists>? ifExists = null, Common::Sequence<AnsiSql::SqlName, AnsiSql::SqlComma> constraintName = null, Common::Option<AnsiSql::SqlDropBehavior>? dropBehavior = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateDropTableConstraintDefinition(this.Constraint, ifExists.HasValue ? ifExists.Value : this.IfExists, constraintName ?? this.ConstraintName, dropBehavior.HasValue ? dropBehavior.Value : this.DropBehavior);
            // Records the link between this node and its copy through the given tracker token
            // source, which may be null.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Common.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs the replacer over each of the four members and emits a new node from the
            // results.
            return PgEmit.Instance.CreateDropTableConstraintDefinition(ctx.Apply(this.Constraint), ctx.Apply(this.IfExists), ctx.Apply(this.ConstraintName), ctx.Apply(this.DropBehavior));
        }
        
        [ExcludeFromCodeCoverage]
        public override Common.LanguageServices Services { get { return PgLanguageServices.Instance; } }

        
        /// <summary>
        /// A mutable builder for this node. When an origin is given, it starts from that node's
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Common.CompoundBuilder<PgDropTableConstraintDefinition>
        {
            private Common::BaseBuilder.Member<AnsiSql::SqlIfNotExists> ifExists;
            private Common::Sequence<AnsiSql::SqlName, AnsiSql::SqlComma> constraintName;
            private Common::SequenceBuilder<AnsiSql::SqlName, AnsiSql::SqlComma> constraintNameBuilder;
            private Common::BaseBuilder.Member<AnsiSql::SqlDropBehavior> dropBehavior;
            
            public Builder(PgDropTableConstraintDefinition origin = null)
                : base(origin)
            {
                // Optional members are copied only when present, so an absent IfExists or
                // DropBehavior leaves the builder's Member unset.
                if (origin != null)
                {
                    if (origin.IfExists.HasValue) { ifExists.Value = origin.IfExists.Value; }
                    constraintName = origin.ConstraintName;
                    {var by = origin.DropBehavior; if (by.HasValue) { this.dropBehavior.Value = origin.DropBehavior.Value; } }
                    
                }
            }
            
            public override int TypeId { get { return PgConstants.DropTableConstraintDefinition; } }
            
            /// <summary>
            /// The member IfExists
            /// </summary>
            public AnsiSql::SqlIfNotExists IfExists
            {
                
                get { return ifExists.Value; }
                set { ifExists.SetValue(value, this); }
            }
            
            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(Common.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : AnsiSql::SqlIfNotExists
                where TBuilder : Common.BaseBuilder, Common.IAstBuilder<TNode>
            {
                return ((Common.BaseBuilder.IBaseBuilder)this).GetBuilder<AnsiSql::SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifExists);
            }
            
            public void SetIfExistsBuilder<TNode>(Common.IAstBuilder<TNode> builder)
                where TNode : AnsiSql::SqlIfNotExists
            {
                ifExists.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The member proxy for member IfExists
            /// </summary>
            public Common.MemberProxy<AnsiSql::SqlIfNotExists> GetIfExistsSlot()
            {
                // The accessor is created on the first call and stored in a static field of
                // Accessors for every later call.
                return CreateMemberProxy(this, Accessors.IfExistsAccessor ?? (Accessors.IfExistsAccessor = new MemberAccessor<AnsiSql::SqlIfNotExists, Builder>(Accessors.Instance.GetIfExists)));
            }
            
            /// <summary>
            /// The builder for member ConstraintName
            /// </summary>
            public Common::SequenceBuilder<AnsiSql::SqlName, AnsiSql::SqlComma> ConstraintNameBuilder
            {
                // Created lazily from the current constraintName. In BuildImpl, a non-null builder
                // takes precedence over the stored sequence.
                get { return this.constraintNameBuilder ?? (this.constraintNameBuilder = CreateSequenceBuilder(this.constraintName)); }
            }
            
            /// <summary>
            /// The member ConstraintName
            /// </summary>
            public Common::Sequence<AnsiSql::SqlName, AnsiSql::SqlComma> ConstraintName
            {
                
                get { return this.constraintName; }
                // Clearing constraintNameBuilder stops an older sequence builder from overriding
                // the value just set when BuildImpl runs.
                set { this.constraintName = value; SetModified(); this.constraintNameBuilder = null; }
            }
            
            /// <summary>
            /// The member DropBehavior
            /// </summary>
            public AnsiSql::SqlDropBehavior DropBehavior
            {
                
                get { return this.dropBehavior.Value; }
                set { dropBehavior.SetValue(value, this); }
            }
            
            public TBuilder GetDropBehaviorBuilder<TNode, TBuilder>(Common.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : AnsiSql::SqlDropBehavior
                where TBuilder : Common.BaseBuilder, Common.IAstBuilder<TNode>
            {
                return ((Common.BaseBuilder.IBaseBuilder)this).GetBuilder<AnsiSql::SqlDropBehavior, TNode, TBuilder>(factory, ref this.dropBehavior);
            }
            
            public void SetDropBehaviorBuilder<TNode>(Common.IAstBuilder<TNode> builder)
                where TNode : AnsiSql::SqlDropBehavior
            {
                dropBehavior.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The member proxy for member DropBehavior
            /// </summary>
            public Common.MemberProxy<AnsiSql::SqlDropBehavior> GetDropBehaviorSlot()
            {
                return CreateMemberProxy(this, Accessors.DropBehaviorAccessor ?? (Accessors.DropBehaviorAccessor = new MemberAccessor<AnsiSql::SqlDropBehavior, Builder>(Accessors.Instance.GetDropBehavior)));
            }
            
            /// <summary>
            /// For IfExists and DropBehavior, a nested builder's Build result wins over the stored
            /// Value. With an origin, the result goes through Copy, and both Options are passed
            /// with a value, so they always replace the origin's members. Without an origin, PgEmit
            /// builds a new node that also receives the builder's Comments.
            /// </summary>
            protected override PgDropTableConstraintDefinition BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(new Common::Option<AnsiSql::SqlIfNotExists>?(Common::Option.New(((Common.IBuilder<AnsiSql::SqlIfNotExists>)this.ifExists.Builder)?.Build() ?? this.ifExists.Value)), this.constraintNameBuilder == null ? this.constraintName : this.constraintNameBuilder.Build(), new Common::Option<AnsiSql::SqlDropBehavior>?(Common::Option.New(((Common.IBuilder<AnsiSql::SqlDropBehavior>)this.dropBehavior.Builder)?.Build() ?? this.dropBehavior.Value)), base.CopyTrackerToken);
                }
                else
                {
                    // An ArgumentNullException raised while emitting is rethrown as the exception
                    // that GetMissingMemberException returns for it.
                    try
                    {
                        return PgEmit.Instance.DropTableConstraintDefinition(((Common.IBuilder<AnsiSql::SqlIfNotExists>)this.ifExists.Builder)?.Build() ?? this.ifExists.Value, this.constraintNameBuilder == null ? this.constraintName : this.constraintNameBuilder.Build(), ((Common.IBuilder<AnsiSql::SqlDropBehavior>)this.dropBehavior.Builder)?.Build() ?? this.dropBehavior.Value, base.Comments);
                    }
                    catch (System.ArgumentNullException ane)
                    {
                        throw GetMissingMemberException(ane);
                    }
                }
            }
            
            /// <summary>
            /// Holds the static accessor fields, which GetIfExistsSlot and GetDropBehaviorSlot
            /// fill, plus the methods those accessors wrap.
            /// </summary>
            [System.Serializable]
            internal sealed class Accessors
            {
                public static Common::BaseBuilder.MemberAccessor<AnsiSql::SqlIfNotExists, PgDropTableConstraintDefinition.Builder> IfExistsAccessor;
                public static Common::BaseBuilder.MemberAccessor<AnsiSql::SqlDropBehavior, PgDropTableConstraintDefinition.Builder> DropBehaviorAccessor;
                public static readonly Accessors Instance = new Accessors();
                public Accessors() {}
                /// <summary>
                /// Member is a struct, since the builder assigns to its Value without creating it
                /// first. Returning it by ref lets the accessor read and write the builder's own
                /// field rather than a copy.
                /// </summary>
                internal ref Common::BaseBuilder.Member<AnsiSql::SqlIfNotExists> GetIfExists(Builder builder)
                {
                    return ref builder.ifExists;
                }
                
                internal ref Common::BaseBuilder.Member<AnsiSql::SqlDropBehavior> GetDropBehavior(Builder builder)
                {
                    return ref builder.dropBehavior;
                }
            }
        }
	}
}

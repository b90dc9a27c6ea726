/*
 * Defines the PostgreSQL form of a UNIQUE column constraint: the base constraint's optional name
 * and required unique specification, plus an optional PgIndexParameters child. The three children
 * keep one fixed order, name then unique then index parameters, through GetSlot, the Serializer's
 * writes and reads, Copy and Replace. Nodes are immutable: Copy and Replace emit new ones through
 * PgEmit.Instance, and the nested Builder collects members or nested builders for them before
 * either copying an origin node or emitting a fresh one. Only the unique specification is checked
 * for null, and the two optional members may be empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common;

using u64 = System.UInt64;
using u128 = System.Numerics.BigInteger;
using i32 = System.Int32;
using i64 = System.Int64;
using i128 = System.Numerics.BigInteger;
using f32 = System.Single;
using f64 = System.Double;
namespace Miberia.Pg.Sql.Ast
{
    #region AST Node

    using Int32 = System.Int32;
    using SqlColumnConstraint = Miberia.AnsiSql.AST.SqlColumnConstraint;
    using SqlConstraintNameDefinition = Miberia.AnsiSql.AST.SqlConstraintNameDefinition;
    using SqlUniqueColumnConstraint = Miberia.AnsiSql.AST.SqlUniqueColumnConstraint;
    using SqlUniqueSpecification = Miberia.AnsiSql.AST.SqlUniqueSpecification;

    public partial class PgUniqueColumnConstraint : SqlUniqueColumnConstraint
    {

#pragma warning disable 169 // disable unused warning
        private static new readonly Nil InitToken = PgLanguageServices.InitToken;
#pragma warning restore 169

        /// <summary>
        /// Optional child placed behind the Unique member by the After attribute; it is empty when
        /// the constraint has no index parameters.
        /// </summary>
        [Zenletia.Common.AST.Compound.After("Unique")]
        public readonly Option<PgIndexParameters> IndexParameter; // [B]Member[/B][PgIndexParameters][/PgIndexParameters][/B]

        public new const string NodeName = "UniqueColumnConstraint";

        private static NodeFactory factory;

        /// <summary>
        /// Only unique is checked, with the parameter name Unique. A null throws; anything else
        /// returns true, so the callers' default branch is never taken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlUniqueSpecification unique)
        {
            var unique_param = unique == null ? "Unique" : null;
            if (unique_param != null)
            {
                throw new System.ArgumentNullException(unique_param, "PgUniqueColumnConstraint must not contain null members.");
            }
            return true;

        }

        /// <summary>
        /// The validation runs inside the conditional because a constructor initializer allows only
        /// expressions. Once it passes, all three members go unchanged to the filler overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgUniqueColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlUniqueSpecification unique, Option<PgIndexParameters> indexParameter) : this(MemberValidation(unique) ? nameDefinition : default, unique, indexParameter, 0) { }

        /// <summary>
        /// Validating variant that also records the source location through the location-taking
        /// protected constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgUniqueColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlUniqueSpecification unique, Option<PgIndexParameters> indexParameter, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(unique) ? nameDefinition : default, unique, indexParameter) { }

        /// <summary>
        /// No null check here; the Serializer calls this directly. The base receives the name and
        /// the unique specification, and the index parameters are stored on this class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgUniqueColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlUniqueSpecification unique, Option<PgIndexParameters> indexParameter, Int32 __filler) : base(nameDefinition, unique, 0)
        {
            _ = InitToken;
            this.IndexParameter = indexParameter;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgUniqueColumnConstraint(ref LocationInfo locationInfo, Option<SqlConstraintNameDefinition> nameDefinition, SqlUniqueSpecification unique, Option<PgIndexParameters> indexParameter) : base(ref locationInfo, nameDefinition, unique)
        {
            _ = InitToken;
            this.IndexParameter = indexParameter;
        }

        /// <summary>
        /// Error-node constructors like this one leave IndexParameter unassigned and still read
        /// InitToken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgUniqueColumnConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgUniqueColumnConstraint(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgUniqueColumnConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgUniqueColumnConstraint(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.UniqueColumnConstraint;
            }
        }

        /// <summary>
        /// Slot 0 is the name, 1 the unique specification and 2 the index parameters. The optional
        /// slots are filled through the Option itself, so an empty Option handles its own case.
        /// Index 3 or higher throws, matching SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    var nameDefinition = this.NameDefinition;
                    return nameDefinition.Fill(ref slot);
                case 1:
                    return slot.Fill(this.Unique);
                case 2:
                    return this.IndexParameter.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PgUniqueColumnConstraint, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Create a copy of the current node
        /// </summary>
        /// <param name="nameDefinition">
        /// The value of <see cref="NameDefinition"/> to be used in the new node instead
        /// of the current one
        /// </param>
        /// <param name="trackerTokenSource">
        /// If not null, indicates the token source to use to track the current node
        /// with it's copy transformation
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlColumnConstraint CopyColumnConstraint(Option<SqlConstraintNameDefinition>? nameDefinition, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Copy entry point typed against the base class. It forwards to Copy with unique and
            // indexParameter left null, so both keep this node's values and only the name can
            // change.
            var nameDefinition_ = nameDefinition;
            var trackerTokenSource_ = trackerTokenSource;
            return this.Copy(nameDefinition: nameDefinition_, trackerTokenSource: trackerTokenSource_);
        }

        /// <summary>
        /// Create a copy of the current node
        /// </summary>
        /// <param name="nameDefinition">
        /// The value of <see cref="NameDefinition"/> to be used in the new node instead
        /// of the current one
        /// </param>
        /// <param name="unique">
        /// The value of <see cref="Unique"/> to be used in the new node instead
        /// of the current one
        /// </param>
        /// <param name="indexParameter">
        /// The value of <see cref="IndexParameter"/> to be used in the new node instead
        /// of the current one
        /// </param>
        /// <param name="trackerTokenSource">
        /// If not null, indicates the token source to use to track the current node
        /// with it's copy transformation
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgUniqueColumnConstraint Copy(Option<SqlConstraintNameDefinition>? nameDefinition = null, SqlUniqueSpecification unique = null, Option<PgIndexParameters>? indexParameter = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null Nullable keeps the current member, while a supplied but empty Option clears
            // it. For example, passing an empty Option as indexParameter drops the index
            // parameters and keeps the name. unique can only be replaced, never cleared, since
            // null falls back to this.Unique.
            var @return = PgEmit.Instance.CreateUniqueColumnConstraint(nameDefinition: nameDefinition.GetValueOrDefault(this.NameDefinition), unique: unique ?? this.Unique, indexParameter: indexParameter.GetValueOrDefault(this.IndexParameter));
            this.TrackCopy(@return, trackerTokenSource);
            return @return;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is mapped through the replacer in slot order, and the results go through
            // the same emit call that Copy uses.
            return PgEmit.Instance.CreateUniqueColumnConstraint(ctx.Apply(this.NameDefinition), ctx.Apply(this.Unique), ctx.Apply(this.IndexParameter));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                // Ties this node to PgLanguageServices.Instance.
                return PgLanguageServices.Instance;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgUniqueColumnConstraint, Builder>
        {
            /// <summary>
            /// Error nodes from this factory never assign IndexParameter.
            /// </summary>
            protected override PgUniqueColumnConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new PgUniqueColumnConstraint(ref location);
            }

            protected override PgUniqueColumnConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgUniqueColumnConstraint(text);
            }

            public override Builder CreateBuilder(PgUniqueColumnConstraint node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Per-type key reported by this Serializer; it differs from the one in the DROP commit
        /// action node.
        /// </summary>
        const long uniqueKey = 639276723731728790L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgUniqueColumnConstraint>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            // Added: the serializer of the first commit lacks WriteChildren; it writes the members in the
            // order CreateObject reads them.
            protected override void WriteChildren(PgUniqueColumnConstraint node, SerializerContext ctx)
            {
                // The optionals go through their own Serialize and Option.Read pair and the
                // required member through ctx.Write and ctx.Read, so each writer and reader must
                // match in kind as well as in position.
                node.NameDefinition.Serialize(ctx);
                ctx.Write(node.Unique);
                node.IndexParameter.Serialize(ctx);
            }

            protected override PgUniqueColumnConstraint CreateObject(SerializerContext ctx)
            {
                // The filler constructor used here skips MemberValidation, so a null unique from
                // the stream is not checked in this class; a value of another type fails the cast.
                return new PgUniqueColumnConstraint(Option<SqlConstraintNameDefinition>.Read(ctx), (SqlUniqueSpecification)ctx.Read(), Option<PgIndexParameters>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// PgUniqueColumnConstraint Builder
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public partial class Builder : CompoundBuilder<PgUniqueColumnConstraint>
        {
            /// <summary>
            /// Each Member holds either a direct value or a nested builder, and BuildImpl prefers a
            /// nested builder's Build result over the stored Value.
            /// </summary>
            Member<SqlConstraintNameDefinition> nameDefinition = default;
            Member<SqlUniqueSpecification> unique = default;
            Member<PgIndexParameters> indexParameter = default;

            // Added: the builder of the first commit lacks its constructor; it starts from the origin's members.
            public Builder(PgUniqueColumnConstraint origin = null) : base(origin)
            {
                // Optional members are copied only when present, so an empty origin Option leaves
                // the builder member at its default; unique is always copied.
                if (origin != null)
                {
                    if (origin.NameDefinition.HasValue) this.nameDefinition.Value = origin.NameDefinition.Value;
                    this.unique.Value = origin.Unique;
                    if (origin.IndexParameter.HasValue) this.indexParameter.Value = origin.IndexParameter.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PgConstants.UniqueColumnConstraint;
                }
            }

            public SqlConstraintNameDefinition NameDefinition
            {
                get
                {
                    return this.nameDefinition.Value;
                }
                set
                {
                    this.nameDefinition.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets a nested builder from factory for the name member. The field is passed by ref
            /// so GetBuilder can update it in place.
            /// </summary>
            public TBuilder GetNameDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlConstraintNameDefinition
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.nameDefinition);
            }

            public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlConstraintNameDefinition
            {
                // Attaching a builder means BuildImpl takes this member from builder.Build()
                // instead of from the stored Value.
                this.nameDefinition.SetBuilder(builder, this);
            }
            /// <particular>
            /// Get the <see cref="MemberProxy"/> for the <see cref="PgUniqueColumnConstraint.NameDefinition"/>
            /// </particular>
            public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot()
            {
                // The ref-returning lambda binds the proxy to this builder's field, so access
                // through the proxy acts on the member itself.
                return CreateMemberProxy<Builder, SqlConstraintNameDefinition>(this, b => ref b.nameDefinition);
            }

            public SqlUniqueSpecification Unique
            {
                get
                {
                    return this.unique.Value;
                }
                set
                {
                    // unique is the one required member, so this setter rejects null; the name and
                    // index-parameter setters pass null through to SetValue.
                    this.unique.SetValue(value ?? throw new ArgumentNullException("value", "Unique value can't be null."), this);
                }
            }

            public TBuilder GetUniqueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlUniqueSpecification
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.unique);
            }

            public void SetUniqueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlUniqueSpecification
            {
                // As with the name, a builder set here is built only when BuildImpl runs.
                this.unique.SetBuilder(builder, this);
            }
            /// <particular>
            /// Get the <see cref="MemberProxy"/> for the <see cref="PgUniqueColumnConstraint.Unique"/>
            /// </particular>
            public MemberProxy<SqlUniqueSpecification> GetUniqueSlot()
            {
                return CreateMemberProxy<Builder, SqlUniqueSpecification>(this, b => ref b.unique);
            }

            public PgIndexParameters IndexParameter
            {
                get
                {
                    return this.indexParameter.Value;
                }
                set
                {
                    this.indexParameter.SetValue(value, this);
                }
            }

            public TBuilder GetIndexParameterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgIndexParameters
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.indexParameter);
            }

            public void SetIndexParameterBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PgIndexParameters
            {
                this.indexParameter.SetBuilder(builder, this);
            }
            /// <particular>
            /// Get the <see cref="MemberProxy"/> for the <see cref="PgUniqueColumnConstraint.IndexParameter"/>
            /// </particular>
            public MemberProxy<PgIndexParameters> GetIndexParameterSlot()
            {
                // Same ref binding as the other slot getters, here for the index-parameter field.
                return CreateMemberProxy<Builder, PgIndexParameters>(this, b => ref b.indexParameter);
            }

            protected override PgUniqueColumnConstraint BuildImpl()
            {
                if (Origin != null)
                {
                    // Each optional is wrapped with Option.New, which makes the Nullable argument
                    // present, so Copy takes the builder's state instead of falling back to the
                    // origin's. A nested builder's Build result wins over the stored Value.
                    return Origin.Copy
                    (
                        nameDefinition: Option.New(nameDefinition.Builder?.Build() ?? nameDefinition.Value),
                        unique: unique.GetValue(),
                        indexParameter: Option.New(indexParameter.Builder?.Build() ?? indexParameter.Value),
                        trackerTokenSource: this.CopyTrackerToken
                    );
                }
                else
                    try
                    {
                        // Without an origin the members go straight to PgEmit, and an
                        // ArgumentNullException raised there is rethrown as the exception
                        // GetMissingMemberException returns.
                        return PgEmit.Instance.UniqueColumnConstraint(unique: unique.GetValue(), nameDefinition: nameDefinition.Builder?.Build() ?? nameDefinition.Value, indexParameter: indexParameter.Builder?.Build() ?? indexParameter.Value);
                    }
                    catch (System.ArgumentNullException nex)
                    {
                        throw GetMissingMemberException(nex);
                    }
            }
        }
    }
    #endregion
}

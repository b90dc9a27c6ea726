/*
 * Represents an ALTER SCHEMA statement as an immutable syntax node: the inherited Alter keyword,
 * IfExists option, Name and AlterAction, plus its own Schema keyword. Nodes come from the
 * validating constructors, from SfEmit, from the nested Builder or from the Serializer. GetSlot,
 * Replace, WriteChildren and CreateObject all share the member order Alter, Schema, IfExists,
 * Name, AlterAction, so they must change together. Copy and the Builder produce altered copies,
 * and Copy always carries Alter and Schema over from the existing node.
 */
using System.CodeDom.Compiler;
using Miberia.SnowFlake.Sql;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfAlterSchema : SfAlterStatement
    {
        /// <summary>
        /// The SCHEMA keyword that follows the inherited Alter keyword, stored in slot 1 between
        /// Alter and IfExists; only the constructors set it, and neither Copy nor the Builder can
        /// change it.
        /// </summary>
        [After("Alter")]
        public readonly SqlKeyword Schema;


        public const string NodeName = "AlterSchema";

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized output.
        /// </summary>
        private const long uniqueKey = 639276724022637423L;

        #region NodeFactory
        /// <summary>
        /// Cached NodeFactory instance, created on first access by the Factory property.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Supplies the generic Factory with error nodes, built either from a location or from raw
        /// text atoms, and creates a Builder seeded from an existing node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SfAlterSchema, Builder>
        {
            protected override SfAlterSchema CreateErrorNode(ref LocationInfo location)
            {
                return new SfAlterSchema(ref location);
            }

            protected override SfAlterSchema CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfAlterSchema(text);
            }

            public override Builder CreateBuilder(SfAlterSchema node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Constructors


        /// <summary>
        /// Validating constructor: MemberValidation runs inside the chained argument list, so nulls
        /// are rejected before the unchecked overload executes. It returns true, so the conditional
        /// simply passes alter through, and the trailing 0 selects the protected overload that has
        /// the same other parameters.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfAlterSchema(
                SqlKeyword alter,
                SqlKeyword schema,
                Option<SqlIfNotExists> ifExists,
                SqlName name,
                ISfAlterAction alterAction)
            :this(
                MemberValidation(
                    alter,
                    schema,
                    name,
                    alterAction) ? alter: null,
                schema,
                ifExists,
                name,
                alterAction,
                0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming the first null member, checked in the order Alter,
        /// Schema, Name, AlterAction; IfExists is an Option and is not checked. For example, a call
        /// with both schema and name null reports "Schema".
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
                SqlKeyword alter,
                SqlKeyword schema,
                SqlName name,
                ISfAlterAction alterAction)
        {
            string memberName =
                alter == null? "Alter":
                schema == null? "Schema":
                name == null? "Name":
                alterAction == null? "AlterAction":
                null;
            if (memberName != null)
                throw new System.ArgumentNullException(
                    memberName,
                    "SfAlterSchema must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor: it assigns members without null checks, and the __filler argument
        /// only tells its signature apart from the validating overload. The Serializer calls it
        /// directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterSchema(
                SqlKeyword alter,
                SqlKeyword schema,
                Option<SqlIfNotExists> ifExists,
                SqlName name,
                ISfAlterAction alterAction,
                int __filler)
            :base(
                alter,
                ifExists,
                name,
                alterAction,
                0)
        {
            this.Schema = schema;
        }
        /// <summary>
        /// Location-aware validating constructor; validation runs in the chained arguments exactly
        /// as in the location-free overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfAlterSchema(
                SqlKeyword alter,
                SqlKeyword schema,
                Option<SqlIfNotExists> ifExists,
                SqlName name,
                ISfAlterAction alterAction,
                ref LocationInfo locationInfo)
            :this(ref locationInfo,
                  MemberValidation(
                      alter,
                      schema,
                      name,
                      alterAction) ? alter: null,
                  schema,
                  ifExists,
                  name,
                  alterAction)
        {
        }

        /// <summary>
        /// Unchecked location-aware constructor; base receives every member except Schema, which is
        /// stored here.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterSchema(
                ref LocationInfo locationInfo,
                SqlKeyword alter,
                SqlKeyword schema,
                Option<SqlIfNotExists> ifExists,
                SqlName name,
                ISfAlterAction alterAction)
            :base(ref locationInfo,
                  alter,
                  ifExists,
                  name,
                  alterAction)
        {
            this.Schema = schema;
        }

        /// <summary>
        /// Sets only location and the error flag; no members are assigned, so Schema stays null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterSchema(
                ref LocationInfo locationInfo,
                bool isError)
            :base(
                 ref locationInfo,
                 isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory uses it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfAlterSchema(Sequence<PlainAtom> text)
            :base(text)
        {
        }

        /// <summary>
        /// Error node carrying only a location; it passes true as the error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfAlterSchema(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterSchema(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        /// <summary>
        /// Numeric type tag; the Builder's TypeId returns the same constant.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.AlterSchema;
            }
        }

        /// <summary>
        /// Maps a slot index to a child in the fixed member order, and SlotCount must equal the
        /// number of cases. Any index outside 0 to 4 throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(
			int index,
			ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(this.Alter);
                case 1:
                    return slot.Fill(this.Schema);
                case 2:
                    // IfExists is an Option, so it fills the slot through its own Fill instead of
                    // slot.Fill.
                    return this.IfExists.Fill(ref slot);
                case 3:
                    return slot.Fill(this.Name);
                case 4:
                    return slot.Fill(this.AlterAction);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }

        /// <summary>
        /// Returns the shared NodeFactory, creating it on the first read through the
        /// null-coalescing assignment.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfAlterSchema, Builder> Factory
        {
            get
            {
                return factory ?? (
                    factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Base-class copy hook: copies requested through SfAlterStatement still produce an
        /// SfAlterSchema, which keeps the Schema keyword.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SfAlterStatement CopyAlterStatement(
			Option<SqlIfNotExists>? ifExists,
			SqlName name,
			ISfAlterAction alterAction,
			ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(
                ifExists,
                name,
                alterAction,
                trackerTokenSource);
        }
        /// <summary>
        /// Creates a new node through SfEmit, where any non-null argument replaces the matching
        /// member. ifExists is a nullable Option, so null keeps the current one, while a supplied
        /// Option, even an empty one, replaces it. For example, Copy(name: n) keeps both keywords,
        /// IfExists and AlterAction and swaps only Name.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfAlterSchema Copy(
                Option<SqlIfNotExists>? ifExists = null,
                SqlName name = null,
                ISfAlterAction alterAction = null,
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateAlterSchema(
                this.Alter,
                this.Schema,
                ifExists?? this.IfExists,
                name ?? this.Name,
                alterAction ?? this.AlterAction);
            // Passes the copy and the optional token source to TrackCopy before returning it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #region Replace
        /// <summary>
        /// Rebuilds the node by applying the replacer context to every child in slot order, so any
        /// child, including both keywords, can be substituted.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateAlterSchema(
                ctx.Apply(this.Alter),
                ctx.Apply(this.Schema),
                ctx.Apply(this.IfExists),
                ctx.Apply(this.Name),
                ctx.Apply(this.AlterAction));
        }

        #endregion
        #region NodeSerializer
        /// <summary>
        /// Exported for composition as an ISerializerDelegate and identified by uniqueKey.
        /// WriteChildren and CreateObject must use the same member order, or reads will misalign.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SfAlterSchema>
        {
            public override long Key 
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes the children in slot order; IfExists serializes itself because it is an
            /// Option.
            /// </summary>
            protected override void WriteChildren(SfAlterSchema node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Schema);
                node.IfExists.Serialize(ctx);
                ctx.Write(node.Name);
                ctx.Write(node.AlterAction);
            }

            /// <summary>
            /// Reads the members back in the order WriteChildren wrote them and calls the unchecked
            /// constructor through the trailing 0, so no null validation runs. A cast throws
            /// InvalidCastException if the data holds a different type at that position.
            /// </summary>
            protected override SfAlterSchema CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SfAlterSchema(
                    (SqlKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    Option<SqlIfNotExists>.Read(ctx),
                    (SqlName) ctx.Read(),
                    (ISfAlterAction) ctx.Read(),  0);
            }
        }
        #endregion
        #region NodeBuilder
        /// <summary>
        /// Mutable builder for the node. Only IfExists, Name and AlterAction are editable, each
        /// either as a value or as a nested builder; the keywords are not exposed.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SfAlterSchema>
        {
            #region constructors
            /// <summary>
            /// When editing an existing node, copies its editable members. IfExists is copied only
            /// when the origin's Option has a value, so otherwise the member stays empty.
            /// </summary>
            public Builder(SfAlterSchema origin = null)
                :base(origin)
            {
                if (origin != null)
                {
                    if (origin.IfExists.HasValue)
                        this.ifExists.Value = origin.IfExists.Value;
                    this.name.Value = origin.Name;
                    this.alterAction.Value = origin.AlterAction;
                }
            }
            #endregion
            #region TypeId
            public override int TypeId => SfConstants.AlterSchema;
            #endregion
            #region flattened

            #region ifExists member

            /// <summary>
            /// Holds either a value or a nested builder for IfExists; BuildImpl prefers the nested
            /// builder's result over the value.
            /// </summary>
            private BaseBuilder.Member<SqlIfNotExists> ifExists;

            public SqlIfNotExists IfExists
            {
                get
                {
                    return this.ifExists.Value;
                }
                set
                {
                    // Null is accepted here, unlike in the Name and AlterAction setters.
                    this.ifExists.SetValue(value, this);
                }
            }

            /// <summary>
            /// Obtains a nested builder for IfExists through GetBuilder, using the given factory
            /// and passing the member's storage by reference.
            /// </summary>
            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(
                    factory,
                    ref this.ifExists);
            }

            /// <summary>
            /// Installs an externally created builder for IfExists; in BuildImpl its Build result
            /// takes precedence over any stored value.
            /// </summary>
            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                this.ifExists.SetBuilder(builder, this);
            }

            /// <summary>
            /// Exposes the member through a proxy built on a ref-returning accessor, so the proxy
            /// works on this builder's own field.
            /// </summary>
            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                return CreateMemberProxy(this, b => ref b.ifExists);
            }

            #endregion
            #region name member

            private BaseBuilder.Member<SqlName> name;

            public SqlName Name
            {
                get
                {
                    return this.name.Value;
                }
                set
                {
                    // Null is rejected at once, so a missing Name can only come from never
                    // assigning it.
                    this.name.SetValue(value ?? throw new System.ArgumentNullException(
                        "value",
                        "Name value can't be null."), this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(
                    factory,
                    ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, b => ref b.name);
            }

            #endregion
            #region alterAction member

            private BaseBuilder.Member<ISfAlterAction> alterAction;

            public ISfAlterAction AlterAction
            {
                get
                {
                    return this.alterAction.Value;
                }
                set
                {
                    // Same null rule as Name: AlterAction is required.
                    this.alterAction.SetValue(value ?? throw new System.ArgumentNullException(
                        "value",
                        "AlterAction value can't be null."), this);
                }
            }

            public TBuilder GetAlterActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISfAlterAction
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(
                    factory,
                    ref this.alterAction);
            }

            public void SetAlterActionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISfAlterAction
            {
                this.alterAction.SetBuilder(builder, this);
            }

            public MemberProxy<ISfAlterAction> GetAlterActionSlot()
            {
                return CreateMemberProxy(this, b => ref b.alterAction);
            }

            #endregion

            #endregion
            #region BuildImpl
            /// <summary>
            /// With an origin node, builds by copying it, so the origin's Alter and Schema keywords
            /// survive. Without one, creates a fresh statement through SfEmit.Instance.AlterSchema
            /// from name, action, IfExists and comments.
            /// </summary>
            protected override SfAlterSchema BuildImpl()
			{
                // The cast always yields a non-null Option?, so Copy takes this builder's IfExists
                // instead of the origin's. A nested builder's Build result wins over the stored
                // value.
                if (this.Origin != null)
                    return this.Origin.Copy(
                        (Option<SqlIfNotExists>?) Option.New(this.ifExists.Builder?.Build() ?? this.ifExists.Value),
                        this.name.GetValue(),
                        this.alterAction.GetValue(),
                        this.CopyTrackerToken);

                try
                {

                    // Any ArgumentNullException raised by this call is caught below.
                    return SfEmit.Instance.AlterSchema(
                        this.name.GetValue(),
                        this.alterAction.GetValue(),
                        this.ifExists.Builder?.Build() ?? this.ifExists.Value,
                        this.Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    // Rethrows the exception that GetMissingMemberException builds from the caught
                    // one.
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion
        }
        #endregion
    }
}

/*
 * Defines the syntax-tree node for subpartitioning by range, which holds a required table
 * subpartitioning clause and an optional subpartition template. Its internal constructors reject a
 * null clause, but a missing template is allowed because it is held in an Option. Copy, Replace
 * and the nested Builder all call OraEmit.Instance to make new nodes. The Builder stores each
 * member as a Member<T> that can hold either a finished node or a child builder, and it resolves
 * both when BuildImpl runs. The nested Serializer writes the clause and then the template, and
 * reads them back in that same order.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using System;
    
    using Zenletia.Common.AST;
    
    using Zenletia.Common.Tools;

    /// <summary>
    /// SubpartitionByRange Syntax.
    /// </summary>
    /// <param name="subpartitionTemplate">Preferred construction parameter for the according member. This member is optional.</param>
    public class OraSubpartitionByRange : OraCompound
    {
        /// <summary>
        /// Required child; MemberValidation and the Builder setter both reject null for it.
        /// </summary>
        public readonly OraTableSubpartitioningClause SubpartitioningClause;
        /// <summary>
        /// Optional child; an empty Option means the template is absent.
        /// </summary>
        public readonly Option<OraSubpartitionTemplate> SubpartitionTemplate;

        public const string NodeName = "SubpartitionByRange";

        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key; it is not used anywhere else here.
        /// </summary>
        private const long uniqueKey = 639276723778905934L;



        [ExcludeFromCodeCoverage]
        internal OraSubpartitionByRange(OraTableSubpartitioningClause subpartitioningClause, Option<OraSubpartitionTemplate> subpartitionTemplate)
            : this(OraSubpartitionByRange.MemberValidation(subpartitioningClause) ? subpartitioningClause : null, subpartitionTemplate, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraTableSubpartitioningClause subpartitioningClause)
        {
            // Only the clause is checked here; the template is an Option and can't be missing in
            // that sense.
            string __missingMembers =
                 (subpartitioningClause == null ? "SubpartitioningClause" : null)
            ;
            if (__missingMembers != null)
                throw new ArgumentNullException(__missingMembers, "OraSubpartitionByRange must not contain null members.");

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraSubpartitionByRange(
              OraTableSubpartitioningClause subpartitioningClause
            , Option<OraSubpartitionTemplate> subpartitionTemplate
            , int __filler) : base(0)
        {
            this.SubpartitioningClause = subpartitioningClause;
            this.SubpartitionTemplate = subpartitionTemplate;
        }




        [ExcludeFromCodeCoverage]
        internal OraSubpartitionByRange(OraTableSubpartitioningClause subpartitioningClause, Option<OraSubpartitionTemplate> subpartitionTemplate, ref LocationInfo locationInfo)
            : this(ref locationInfo, OraSubpartitionByRange.MemberValidation(subpartitioningClause) ? subpartitioningClause : null, subpartitionTemplate)
        {
        }

        [ExcludeFromCodeCoverage]

        protected OraSubpartitionByRange(ref LocationInfo locationInfo, OraTableSubpartitioningClause subpartitioningClause, Option<OraSubpartitionTemplate> subpartitionTemplate)
            : base(ref locationInfo, false)
        {
            this.SubpartitioningClause = subpartitioningClause;
            this.SubpartitionTemplate = subpartitionTemplate;
        }

        [ExcludeFromCodeCoverage]
        protected OraSubpartitionByRange(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraSubpartitionByRange(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraSubpartitionByRange(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraSubpartitionByRange(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.SubpartitionByRange; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the clause and slot 1 is the template; an empty template still takes up
            // slot 1, because the Option fills the slot itself.
            if (index == 0)
                return slot.Fill(this.SubpartitioningClause);
            if (index == 1)
                return this.SubpartitionTemplate.Fill(ref slot);

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must match the two index cases in GetSlot.
            get { return 2; }
        }

        /// <summary>
        /// Instance of factory class to build OraSubpartitionByRange.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraSubpartitionByRange, Builder> Factory
        {
            // The factory is made on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public OraSubpartitionByRange Copy(
            OraTableSubpartitioningClause subpartitioningClause = null, Option<OraSubpartitionTemplate>? subpartitionTemplate = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateSubpartitionByRange(
                   subpartitioningClause ?? this.SubpartitioningClause
                 , subpartitionTemplate.HasValue ? subpartitionTemplate.Value : this.SubpartitionTemplate)
            ;

            // Records the new node against this one through the optional tracker source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, whether required or optional, is mapped through the replacer context,
            // and then a fresh node is built from the results.
            return OraEmit.Instance.CreateSubpartitionByRange(
                    ctx.Apply(this.SubpartitioningClause)
                  , ctx.Apply(this.SubpartitionTemplate)
                );
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraSubpartitionByRange, Builder>
        {
            protected override OraSubpartitionByRange CreateErrorNode(ref LocationInfo location)
            {
                return new OraSubpartitionByRange(ref location);
            }

            protected override OraSubpartitionByRange CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSubpartitionByRange(text);
            }


            public override Builder CreateBuilder(OraSubpartitionByRange node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraSubpartitionByRange>
        {
            public override long Key
            {
                get { return OraSubpartitionByRange.uniqueKey; }
            }

            protected override void WriteChildren(OraSubpartitionByRange node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The clause is written first and the template second; CreateObject reads them in
                // this order, so the two methods must stay matched.
                ctx.Write(node.SubpartitioningClause);
                node.SubpartitionTemplate.Serialize(ctx);
            }

            protected override OraSubpartitionByRange CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The cast expects the next serialized object to be a table subpartitioning
                // clause, because WriteChildren writes the clause first.
                var subpartitioningClause = (OraTableSubpartitioningClause)ctx.Read();
                var subpartitionTemplate = Option<OraSubpartitionTemplate>.Read(ctx);
                
                // Uses the filler constructor, so a deserialized node is made without going
                // through MemberValidation.
                return new OraSubpartitionByRange(
                      subpartitioningClause
                    , subpartitionTemplate
                    , 0);
            }
        }

        /// <summary>
        /// Class to build OraSubpartitionByRange instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraSubpartitionByRange>
        {
            /// <summary>
            /// Holds either a finished clause or a child builder, and GetValue resolves it when
            /// BuildImpl runs.
            /// </summary>
            Member<OraTableSubpartitioningClause> subpartitioningClause;
            Member<OraSubpartitionTemplate> subpartitionTemplate;
        
            public Builder(OraSubpartitionByRange origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The template is copied only when the origin has one, so an empty Option
                    // leaves the member unset.
                    this.subpartitioningClause.Value = origin.SubpartitioningClause;
                    if (origin.SubpartitionTemplate.HasValue)
                        this.subpartitionTemplate.Value = origin.SubpartitionTemplate.Value;
                }
            }
        
            public override int TypeId
            {
                get { return OraConstants.SubpartitionByRange; }
            }
        
            public OraTableSubpartitioningClause SubpartitioningClause
            {
                get { return this.subpartitioningClause.Value; }
                // Unlike SubPartitionOption's builder, a null clause is refused here even when an
                // origin exists.
                set { this.subpartitioningClause.SetValue(value ?? throw new System.ArgumentNullException("value", "SubpartitioningClause value can't be null."), this); }
            }
        
            public TBuilder GetSubpartitioningClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraTableSubpartitioningClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets or makes a child builder of the requested type through the factory, and
                // stores it in the clause member by reference.
                return ((IBaseBuilder)this).GetBuilder<OraTableSubpartitioningClause, TNode, TBuilder>(factory, ref this.subpartitioningClause);
            }

            public OraTableSubpartitioningClause.Builder GetSubpartitioningClauseBuilder()
            {
                // Shortcut that uses the clause type's own Factory to create its Builder.
                return this.GetSubpartitioningClauseBuilder<OraTableSubpartitioningClause, OraTableSubpartitioningClause.Builder>(
                        OraTableSubpartitioningClause.Factory
                    );
            }

            public void SetSubpartitioningClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraTableSubpartitioningClause
            {
                // Puts an outside builder into the member, so its result is used as the clause at
                // build time.
                this.subpartitioningClause.SetBuilder(builder, this);
            }

            public MemberProxy<OraTableSubpartitioningClause> GetSubpartitioningClauseSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's field
                // directly, not a copy of it.
                return CreateMemberProxy(this, (Builder builder) => ref builder.subpartitioningClause);
            }
        
            public OraSubpartitionTemplate SubpartitionTemplate
            {
                get { return this.subpartitionTemplate.Value; }
                // Null is allowed here because the template is optional.
                set { this.subpartitionTemplate.SetValue(value, this); }
            }
        
            public TBuilder GetSubpartitionTemplateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraSubpartitionTemplate
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Stores the child builder in the template member, so BuildImpl builds it instead
                // of using the stored value.
                return ((IBaseBuilder)this).GetBuilder<OraSubpartitionTemplate, TNode, TBuilder>(factory, ref this.subpartitionTemplate);
            }

            public OraSubpartitionTemplate.Builder GetSubpartitionTemplateBuilder()
            {
                return this.GetSubpartitionTemplateBuilder<OraSubpartitionTemplate, OraSubpartitionTemplate.Builder>(
                        OraSubpartitionTemplate.Factory
                    );
            }

            public void SetSubpartitionTemplateBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraSubpartitionTemplate
            {
                this.subpartitionTemplate.SetBuilder(builder, this);
            }

            public MemberProxy<OraSubpartitionTemplate> GetSubpartitionTemplateSlot()
            {
                // Works like GetSubpartitioningClauseSlot, but for the optional template member.
                return CreateMemberProxy(this, (Builder builder) => ref builder.subpartitionTemplate);
            }
        
            protected override OraSubpartitionByRange BuildImpl()
            {
                // With an origin, the template argument is always wrapped in Option.New, so Copy
                // never takes its keep-current path for the template. It uses the builder's
                // result, or the stored value when there is no builder.
                if (this.Origin != null)
                    return this.Origin.Copy(
                           this.subpartitioningClause.GetValue()
                         , Option.New(this.subpartitionTemplate.Builder?.Build() ?? this.subpartitionTemplate.Value), CopyTrackerToken);
        
                try
                {
                    // Without an origin, the template is passed as a plain node, either the child
                    // builder's result or the stored value, and it may be null.
                    return OraEmit.Instance.SubpartitionByRange(
                           this.subpartitioningClause.GetValue()
                         , this.subpartitionTemplate.Builder?.Build() ?? this.subpartitionTemplate.Value);
                }
                catch (ArgumentNullException __missingMembersExc)
                {
                    // An ArgumentNullException raised while emitting, such as one for a missing
                    // clause, is turned into the builder's missing-member exception.
                    throw this.GetMissingMemberException(__missingMembersExc);
                }
            }
        }

    }
}

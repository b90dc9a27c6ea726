/*
 * Models a clause node made of UNUSABLE and BEGINNING keywords, a WITH keyword and an edition
 * option, as an immutable tree node. Validating constructors reject null members, and error
 * constructors create placeholder nodes from a location or raw text. Slot access, serialization
 * and replacement all walk the four members in one fixed order: Unusable, Beginning, With,
 * Edition. The nested Builder edits only the edition. It either copies an origin node or has
 * OraEmit create a fresh node from the edition and the builder's comments.
 */
using System.Diagnostics.CodeAnalysis;
using System.Buffers;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    public class OraUnusableBeginningWith : OraClause
    {
        public readonly OraKeyword Unusable;
        public readonly OraKeyword Beginning;
        public readonly SqlKeyword With;
        public readonly OraEvaluationEditionOption Edition;
        public const string NodeName = "UnusableBeginningWith";
        /// <summary>
        /// Factory instance created on the first read of the Factory property and cached for all
        /// later reads.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Key that the nested Serializer returns to identify this node type.
        /// </summary>
        const long uniqueKey = 639276723780845675L;
        /// <summary>
        /// The conditional is only a way to call MemberValidation before the chained constructor
        /// runs. Because validation throws or returns true, unusable is always forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraUnusableBeginningWith(OraKeyword unusable, OraKeyword beginning, SqlKeyword with, OraEvaluationEditionOption edition) 
            : this((MemberValidation(unusable, beginning, with, edition)?unusable: null), beginning, with, edition, default(int))
        { }
        /// <summary>
        /// Tests members in declaration order and reports only the first null one. For example,
        /// with beginning and with both null, the exception names Beginning.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword unusable, OraKeyword beginning, SqlKeyword with, OraEvaluationEditionOption edition)
        {
            var paramName = 
                unusable == null ? "Unusable" : 
                beginning == null ? "Beginning" : 
                with == null ? "With" : 
                edition == null ? "Edition" : 
                null;
            if(paramName != null)
                throw new ArgumentNullException(paramName, "OraUnusableBeginningWith must not contain null members.");
            return true;
        }
        /// <summary>
        /// Stores members without validation; the trailing int only separates this signature from
        /// the validating constructor. Deserialization goes through here, so values read back are
        /// not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraUnusableBeginningWith(OraKeyword unusable, OraKeyword beginning, SqlKeyword with, OraEvaluationEditionOption edition, int __filler) 
            : base(default(int))
        {
            this.Unusable = unusable;
            this.Beginning = beginning;
            this.With = with;
            this.Edition = edition;
        }
        /// <summary>
        /// Validates like the first constructor, then keeps the source location and passes false as
        /// the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraUnusableBeginningWith(OraKeyword unusable, OraKeyword beginning, SqlKeyword with, OraEvaluationEditionOption edition, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(unusable, beginning, with, edition)?unusable: null), beginning, with, edition) { }
        [ExcludeFromCodeCoverage]
        protected OraUnusableBeginningWith(ref LocationInfo locationInfo, OraKeyword unusable, OraKeyword beginning, SqlKeyword with, OraEvaluationEditionOption edition)
            : base(ref locationInfo, false)
        {
            this.Unusable = unusable;
            this.Beginning = beginning;
            this.With = with;
            this.Edition = edition;
        }
        [ExcludeFromCodeCoverage]
        protected OraUnusableBeginningWith(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        /// <summary>
        /// Error node made from raw text; all four members remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraUnusableBeginningWith(Sequence<PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// Error node at a location; true is passed as the error flag and every member is left
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraUnusableBeginningWith(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraUnusableBeginningWith(PlainAtom node)
            : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.UnusableBeginningWith;
            }
        }
        /// <summary>
        /// Index 0 is Unusable, 1 Beginning, 2 With and 3 Edition. Any other index throws, in line
        /// with SlotCount returning 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Unusable);
                case 1: return slot.Fill(this.Beginning);
                case 2: return slot.Fill(this.With);
                case 3: return slot.Fill(this.Edition);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<OraUnusableBeginningWith, OraUnusableBeginningWith.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Keeps all three keywords and replaces only the edition. Passing null keeps the current
        /// edition, so a copy can never drop it. TrackCopy records the relation between this node
        /// and the copy using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUnusableBeginningWith Copy(OraEvaluationEditionOption edition = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = OraEmit.Instance.CreateUnusableBeginningWith(this.Unusable, this.Beginning, this.With, edition ?? this.Edition);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        /// <summary>
        /// Creates a node from the context's result for each child, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateUnusableBeginningWith(ctx.Apply(this.Unusable), ctx.Apply(this.Beginning), ctx.Apply(this.With), ctx.Apply(this.Edition));
        }
        /// <summary>
        /// Builds error nodes and builders for this type. The error overloads forward to the
        /// location and raw-text error constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraUnusableBeginningWith, OraUnusableBeginningWith.Builder>
        {
            protected override OraUnusableBeginningWith CreateErrorNode(ref LocationInfo location)
            {
                return new OraUnusableBeginningWith(ref location);
            }
            
            protected override OraUnusableBeginningWith CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraUnusableBeginningWith(text);
            }
            public override Builder CreateBuilder(OraUnusableBeginningWith node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraUnusableBeginningWith>
        {
            public override long Key
            {
                get
                {
                    return OraUnusableBeginningWith.uniqueKey;
                }
            }
            /// <summary>
            /// Order matters: CreateObject reads in this same sequence. Unusable and Beginning
            /// share the OraKeyword type, so swapping them on one side would silently exchange the
            /// two keywords instead of failing a cast.
            /// </summary>
            protected override void WriteChildren(OraUnusableBeginningWith node, SerializerContext ctx)
            {
                ctx.Write(node.Unusable);
                ctx.Write(node.Beginning);
                ctx.Write(node.With);
                ctx.Write(node.Edition);
            }
            /// <summary>
            /// Reads four children and uses the non-validating constructor, so a null read from the
            /// stream is kept as is.
            /// </summary>
            protected override OraUnusableBeginningWith CreateObject(SerializerContext ctx)
            {
                return new OraUnusableBeginningWith((OraKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraEvaluationEditionOption)ctx.Read(), default(int));
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraUnusableBeginningWith>
        {
            /// <summary>
            /// Edition state as a plain value or a nested builder; a nested builder's result wins
            /// in BuildImpl.
            /// </summary>
            Member<OraEvaluationEditionOption> edition;
            /// <summary>
            /// For an existing node, the builder starts with its edition. The three keywords are
            /// not tracked because Copy takes them from the origin.
            /// </summary>
            public Builder(OraUnusableBeginningWith origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    this.edition.Value = origin.Edition;
                }
            }
            public override int TypeId
            {
                get
                {
                    return OraConstants.UnusableBeginningWith;
                }
            }
            public OraEvaluationEditionOption Edition
            {
                get
                {
                    return this.edition.Value;
                }
                set
                {
                    this.edition.SetValue(value ?? throw new ArgumentNullException("value", "Edition value can't be null."), this);
                }
            }
            /// <summary>
            /// Fetches or creates a nested edition builder via the given factory, stored by
            /// reference in the edition member.
            /// </summary>
            public TBuilder GetEditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraEvaluationEditionOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.edition);
            }
            public void SetEditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraEvaluationEditionOption
            {
                this.edition.SetBuilder(builder, this);
            }
            /// <summary>
            /// Proxy with by-reference access to the edition member, for reading or replacing it
            /// indirectly.
            /// </summary>
            public MemberProxy<OraEvaluationEditionOption> GetEditionSlot()
            {
                return CreateMemberProxy(this, x => ref x.edition);
            }
            /// <summary>
            /// With an origin, copies it with the new edition; if no nested builder or value is
            /// set, the origin's edition is kept. Otherwise OraEmit creates the node from the
            /// edition and comments, and any ArgumentNullException from that call is rethrown as a
            /// missing-member error.
            /// </summary>
            protected override OraUnusableBeginningWith BuildImpl()
            {
                if(this.Origin != null)
                    return this.Origin.Copy(this.edition.Builder?.Build() ?? this.edition.Value, this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.UnusableBeginningWith((this.edition.Builder?.Build() ?? this.edition.Value), this.Comments);
                }
                catch(ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}

/*
 * Models a clause node made of an UNUSABLE keyword, a BEFORE keyword and an edition option, as an
 * immutable tree node. Validating constructors reject null members, and error constructors build
 * placeholder nodes from a source location or from raw text. Child access, serialization and
 * replacement all visit the three members in the same fixed order: Unusable, Before, Edition. The
 * nested Builder exposes only the edition. It either copies an origin node with a new edition or
 * asks OraEmit to create a fresh node from the edition and comments.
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
    public class OraUnusableBefore : OraClause
    {
        public readonly OraKeyword Unusable;
        public readonly SqlKeyword Before;
        public readonly OraEvaluationEditionOption Edition;
        public const string NodeName = "UnusableBefore";
        /// <summary>
        /// Shared factory instance, created on the first read of the Factory property and reused by
        /// every later read.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Key that the nested Serializer reports to identify this node type.
        /// </summary>
        const long uniqueKey = 639276723780844150L;
        /// <summary>
        /// The conditional only exists to run MemberValidation before chaining. That method either
        /// throws or returns true, so unusable reaches the filler constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraUnusableBefore(OraKeyword unusable, SqlKeyword before, OraEvaluationEditionOption edition) 
            : this((MemberValidation(unusable, before, edition)?unusable: null), before, edition, default(int))
        { }
        /// <summary>
        /// Checks members in declaration order and throws ArgumentNullException naming the first
        /// null one. For example, with before and edition both null, the reported name is Before.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword unusable, SqlKeyword before, OraEvaluationEditionOption edition)
        {
            var paramName = 
                unusable == null ? "Unusable" : 
                before == null ? "Before" : 
                edition == null ? "Edition" : 
                null;
            if(paramName != null)
                throw new ArgumentNullException(paramName, "OraUnusableBefore must not contain null members.");
            return true;
        }
        /// <summary>
        /// Non-validating constructor; the int argument only gives it a signature distinct from the
        /// validating one. The serializer uses it, so members read back are stored without a null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraUnusableBefore(OraKeyword unusable, SqlKeyword before, OraEvaluationEditionOption edition, int __filler) 
            : base(default(int))
        {
            this.Unusable = unusable;
            this.Before = before;
            this.Edition = edition;
        }
        /// <summary>
        /// Applies the same validation as the first constructor, but keeps the given source
        /// location and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraUnusableBefore(OraKeyword unusable, SqlKeyword before, OraEvaluationEditionOption edition, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(unusable, before, edition)?unusable: null), before, edition) { }
        [ExcludeFromCodeCoverage]
        protected OraUnusableBefore(ref LocationInfo locationInfo, OraKeyword unusable, SqlKeyword before, OraEvaluationEditionOption edition)
            : base(ref locationInfo, false)
        {
            this.Unusable = unusable;
            this.Before = before;
            this.Edition = edition;
        }
        [ExcludeFromCodeCoverage]
        protected OraUnusableBefore(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        /// <summary>
        /// Error node built from raw text; all three members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraUnusableBefore(Sequence<PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// Error node at a location; it passes true as the error flag and leaves every member null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraUnusableBefore(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraUnusableBefore(PlainAtom node)
            : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.UnusableBefore;
            }
        }
        /// <summary>
        /// Maps a child index to a member in the order Unusable, Before, Edition. Any index outside
        /// 0 to 2 throws, which matches SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Unusable);
                case 1: return slot.Fill(this.Before);
                case 2: return slot.Fill(this.Edition);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<OraUnusableBefore, OraUnusableBefore.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Builds a new node that reuses both keywords. A null edition means keep the current one,
        /// so Copy cannot clear the edition. TrackCopy relates the copy to this node through the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUnusableBefore Copy(OraEvaluationEditionOption edition = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = OraEmit.Instance.CreateUnusableBefore(this.Unusable, this.Before, edition ?? this.Edition);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        /// <summary>
        /// Rebuilds the node from the result of applying the context to each child, keeping the
        /// slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateUnusableBefore(ctx.Apply(this.Unusable), ctx.Apply(this.Before), ctx.Apply(this.Edition));
        }
        /// <summary>
        /// Produces error nodes and builders for this type. The two CreateErrorNode overloads
        /// forward to the location and raw-text error constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraUnusableBefore, OraUnusableBefore.Builder>
        {
            protected override OraUnusableBefore CreateErrorNode(ref LocationInfo location)
            {
                return new OraUnusableBefore(ref location);
            }
            
            protected override OraUnusableBefore CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraUnusableBefore(text);
            }
            public override Builder CreateBuilder(OraUnusableBefore node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraUnusableBefore>
        {
            public override long Key
            {
                get
                {
                    return OraUnusableBefore.uniqueKey;
                }
            }
            /// <summary>
            /// Children are written in slot order, and CreateObject reads them back in exactly this
            /// order. Reordering either side breaks the casts on read.
            /// </summary>
            protected override void WriteChildren(OraUnusableBefore node, SerializerContext ctx)
            {
                ctx.Write(node.Unusable);
                ctx.Write(node.Before);
                ctx.Write(node.Edition);
            }
            protected override OraUnusableBefore CreateObject(SerializerContext ctx)
            {
                return new OraUnusableBefore((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraEvaluationEditionOption)ctx.Read(), default(int));
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraUnusableBefore>
        {
            /// <summary>
            /// Holds the edition either as a plain value or as a nested builder; BuildImpl prefers
            /// the nested builder's result.
            /// </summary>
            Member<OraEvaluationEditionOption> edition;
            /// <summary>
            /// When editing an existing node, the builder starts from its edition. The keywords are
            /// not held here because Copy reuses them from the origin.
            /// </summary>
            public Builder(OraUnusableBefore origin = null)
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
                    return OraConstants.UnusableBefore;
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
            /// Creates or fetches a nested builder for the edition through the given factory and
            /// stores it in the edition member by reference.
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
            /// Gives by-reference access to the edition member, so callers can read or replace it
            /// through a proxy.
            /// </summary>
            public MemberProxy<OraEvaluationEditionOption> GetEditionSlot()
            {
                return CreateMemberProxy(this, x => ref x.edition);
            }
            /// <summary>
            /// With an origin, copies it and only swaps the edition; if neither a nested builder
            /// nor a value is set, Copy keeps the origin's edition. Without an origin, any
            /// ArgumentNullException raised while creating the node is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override OraUnusableBefore BuildImpl()
            {
                if(this.Origin != null)
                    return this.Origin.Copy(this.edition.Builder?.Build() ?? this.edition.Value, this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.UnusableBefore((this.edition.Builder?.Build() ?? this.edition.Value), this.Comments);
                }
                catch(ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}

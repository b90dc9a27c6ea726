/*
 * Models the "after" clause of a DCM statement as an immutable syntax node with two required
 * children: a keyword and the name of the predecessor. Public constructors check the children for
 * null before the base constructor runs. Slot access, Copy, Replace and the serializer all use the
 * same child order: After, then Predecessor. New nodes are built through SfEmit.Instance. The
 * nested Builder can only change Predecessor, and it either copies an origin node or emits a fresh
 * one.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using SnowFlake.Script.Ast;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public class SfDcmAfter : SfDcmClause
    {
        
        /// <summary>
        /// Slot 0 and the first child written by the serializer. No Copy argument or Builder member
        /// sets it, so builder-made copies keep the origin's keyword.
        /// </summary>
        public readonly SqlKeyword After;
        
        /// <summary>
        /// Slot 1. It is the only child that Copy and the Builder can replace.
        /// </summary>
        public readonly SqlName Predecessor;
        
        public const string NodeName = "DcmAfter";
        
        private static SfDcmAfter.NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key, so serialized nodes of this type are matched to this
        /// serializer by this constant.
        /// </summary>
        private const long uniqueKey = 639301963484026053;
        
        /// <summary>
        /// The conditional in the chained call makes MemberValidation run before the base
        /// constructor. Because that method either returns true or throws, the value passed on is
        /// always the after argument itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmAfter(SqlKeyword after, SqlName predecessor) : 
                this(MemberValidation(after, predecessor)? after:null, predecessor, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword after, SqlName predecessor)
        {
            // After is checked before Predecessor, so when both are null the exception names
            // After.
            var paramName = after == (null) ? nameof(After) : 
                predecessor == (null) ? nameof(Predecessor) : null;
            if (paramName != (null))
            {
                throw new System.ArgumentNullException(paramName,
                    "SfDcmAfter must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int only tells this overload apart from the validating one. It assigns the
        /// children without a null check, and the serializer's CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmAfter(SqlKeyword after, SqlName predecessor, int __filler) : 
                base(0)
        {
            this.After = after;
            this.Predecessor = predecessor;
        }
        
        [ExcludeFromCodeCoverage]
        internal SfDcmAfter(SqlKeyword after, SqlName predecessor, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(after, predecessor)? after:null, predecessor)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfDcmAfter(ref LocationInfo locationInfo, SqlKeyword after, SqlName predecessor) : 
                base(ref locationInfo, false)
        {
            this.After = after;
            this.Predecessor = predecessor;
        }
        
        [ExcludeFromCodeCoverage]
        protected SfDcmAfter(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// This overload and the single-LocationInfo one are what NodeFactory uses for error nodes.
        /// They never assign After or Predecessor, so both stay null and GetSlot will pass null to
        /// slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmAfter(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SfDcmAfter(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfDcmAfter(PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.DcmAfter;
            }
        }
        
        /// <summary>
        /// Indexes follow the child order: 0 gives After and 1 gives Predecessor. Any other index,
        /// for example 2, throws, so this must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.After);
            }
            if ((index == 1))
            {
                return slot.Fill(this.Predecessor);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<SfDcmAfter, SfDcmAfter.Builder> Factory
        {
            get
            {
                // The factory is created on the first access and reused from the static field
                // after that.
                return SfDcmAfter.factory ?? (SfDcmAfter.factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// A null predecessor keeps the current one, so Copy() gives a node with the same After and
        /// Predecessor. The new node is emitted, not constructed, and TrackCopy links it to this
        /// node through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmAfter Copy(SqlName predecessor = null, 
                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SfEmit.Instance.CreateDcmAfter(
                    this.After,
                    predecessor ?? this.Predecessor);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every child goes through the context's Apply and a new node is emitted from the
            // results, so here, unlike in Copy, After can be replaced too.
            return SfEmit.Instance.CreateDcmAfter(
                    ctx.Apply(this.After), 
                    ctx.Apply(this.Predecessor));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDcmAfter, SfDcmAfter.Builder>
        {
            
            protected override SfDcmAfter CreateErrorNode(ref LocationInfo location)
            {
                return new SfDcmAfter(ref location);
            }
            
            protected override SfDcmAfter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDcmAfter(text);
            }
            
            public override SfDcmAfter.Builder CreateBuilder(SfDcmAfter node)
            {
                return new SfDcmAfter.Builder(node);
            }
        }
        
        /// <summary>
        /// The MEF Export attribute lets this class be discovered as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : 
                Zenletia.Common.AST.Compound.CompoundSerializer<SfDcmAfter>
        {
            
            public override long Key
            {
                get
                {
                    return SfDcmAfter.uniqueKey;
                }
            }
            
            protected override void WriteChildren(SfDcmAfter node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.After);
                ctx.Write(node.Predecessor);
            }
            
            /// <summary>
            /// Reads must follow the order WriteChildren uses, After first and Predecessor second;
            /// otherwise the casts would receive the wrong child.
            /// </summary>
            protected override SfDcmAfter CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SfDcmAfter(
                        (SqlKeyword)ctx.Read(), 
                        (SqlName)ctx.Read(), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDcmAfter>
        {

            /// <summary>
            /// Only Predecessor is held by the builder. When an origin exists, its After comes from
            /// the origin through Copy.
            /// </summary>
            BaseBuilder.Member<SqlName> predecessor;
            public Builder(SfDcmAfter origin = null) :
                base(origin)
            {
                if (origin != null)
                {
                    this.predecessor.Value = origin.Predecessor;
                }
            }
            public override int TypeId
            {
                get
                {
                    return SfConstants.DcmAfter;
                }
            }


            public SqlName Predecessor
            {
                get
                {
                    return predecessor.Value;
                }
                set
                {
                    // Null is rejected as soon as it is assigned, not later when the node is
                    // built.
                    this.predecessor.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Predecessor value can't be null."), this);
                }
            }

            #region gs

            public TBuilder GetPredecessorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                    => GetBuilder(factory, ref predecessor);

            public void SetPredecessorBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
                => predecessor.SetBuilder(builder, this);

            public MemberProxy<SqlName> GetPredecessorSlot()
                    => CreateMemberProxy(this, static (builder) => ref builder.predecessor);

            #endregion

            protected override SfDcmAfter BuildImpl()
            {
                // With an origin, the build is a Copy that keeps the origin's After and passes the
                // builder's copy tracker token.
                if (Origin != null)
                {
                    return Origin.Copy(
                            predecessor.GetValue(), 
                            CopyTrackerToken);
                }
                // Without an origin, the node is emitted from the predecessor and the builder's
                // Comments. A null-argument error from that call is rethrown as the builder's
                // missing-member exception.
                try
                {
                    return SfEmit.Instance.DcmAfter(
                            predecessor.GetValue(), 
                            Comments);
                }
                catch (System.ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}

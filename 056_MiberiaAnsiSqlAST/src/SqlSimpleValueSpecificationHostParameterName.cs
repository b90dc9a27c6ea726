/*
 * Wraps a single host parameter name as a simple value specification node in the syntax tree.
 * Validating constructors reject a null name, while the unchecked constructor serves the
 * serializer and the error constructors keep only a location or text. The one child is exposed as
 * slot 0, and the Serializer writes and reads it in that single position. Copy duplicates the
 * child itself with an optional replacement identifier. The nested Builder makes nodes through
 * SqlEmit and turns a missing member into its own exception.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.Assessment.AssessmentMode;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    public class SqlSimpleValueSpecificationHostParameterName : SqlSimpleValueSpecification
    {
        public readonly SqlHostParameterName HostParameterName;

        public const string NodeName = "SimpleValueSpecificationHostParameterName";

        /// <summary>
        /// The nested Serializer returns this value as its Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723486408553L;
        #region Constructors

        [ExcludeFromCodeCoverage]
        internal SqlSimpleValueSpecificationHostParameterName(SqlHostParameterName hostParameterName)
          : this(MemberValidation(hostParameterName) ? hostParameterName : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlHostParameterName hostParameterName)
        {
            string membername;
            if (null == hostParameterName)
                membername = "HostParameterName";
            else return true;

            throw new ArgumentNullException(membername, "SqlSimpleValueSpecificationHostParameterName must not contain null members.");
        }

        [ExcludeFromCodeCoverage]
        protected SqlSimpleValueSpecificationHostParameterName(SqlHostParameterName hostParameterName, int __filler) : base(0)
        {
            HostParameterName = hostParameterName;
        }

        [ExcludeFromCodeCoverage]
        internal SqlSimpleValueSpecificationHostParameterName(SqlHostParameterName hostParameterName, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(hostParameterName) ? hostParameterName : null)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlSimpleValueSpecificationHostParameterName(ref LocationInfo locationInfo, SqlHostParameterName hostParameterName)
          : base(ref locationInfo, false)
        {
            HostParameterName = hostParameterName;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSimpleValueSpecificationHostParameterName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlSimpleValueSpecificationHostParameterName(Sequence<PlainAtom> text) : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlSimpleValueSpecificationHostParameterName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlSimpleValueSpecificationHostParameterName(PlainAtom node) : base(node)
        { }

        #endregion

        #region Ast

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.SimpleValueSpecificationHostParameterName; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(0 == index)
                return slot.Fill(HostParameterName);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #endregion

        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSimpleValueSpecificationHostParameterName, Builder>
        {
            protected override SqlSimpleValueSpecificationHostParameterName CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSimpleValueSpecificationHostParameterName(ref location);
            }

            protected override SqlSimpleValueSpecificationHostParameterName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSimpleValueSpecificationHostParameterName(text);
            }

            public override Builder CreateBuilder(SqlSimpleValueSpecificationHostParameterName node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlSimpleValueSpecificationHostParameterName, Builder> Factory
        {
            // The NodeFactory is created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        #region Utils

        [ExcludeFromCodeCoverage]
        public SqlSimpleValueSpecificationHostParameterName Copy(SqlExpr identifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreateSimpleValueSpecificationHostParameterName((SqlHostParameterName)this.HostParameterName.Copy(identifier, trackerTokenSource));
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateSimpleValueSpecificationHostParameterName(ctx.Apply<SqlHostParameterName>(HostParameterName));
        }

        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSimpleValueSpecificationHostParameterName>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlSimpleValueSpecificationHostParameterName node, SerializerContext ctx)
            {
                ctx.Write(node.HostParameterName);
            }

            protected override SqlSimpleValueSpecificationHostParameterName CreateObject(SerializerContext ctx)
            {
                // Reads back the one child written by WriteChildren. If the stream holds a value
                // of another reference type, the cast throws InvalidCastException.
                return new SqlSimpleValueSpecificationHostParameterName((SqlHostParameterName)ctx.Read(), 0);
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSimpleValueSpecificationHostParameterName>
        {
            private Member<SqlHostParameterName> hostParameterName;



            /// <summary>
            /// When seeded from an existing node, the builder starts with that node's name.
            /// </summary>
            public Builder(SqlSimpleValueSpecificationHostParameterName origin = null) : base(origin)
            {
                if(null != origin)
                {
                    hostParameterName.Value = origin.HostParameterName;
                }
            }

            public override int TypeId { get { return SqlConstants.SimpleValueSpecificationHostParameterName; } }

            public SqlHostParameterName HostParameterName
            {
                get { return hostParameterName.Value; }
                // Rejects null when the value is assigned, so the node's single member can only be
                // cleared by never setting it.
                set { hostParameterName.SetValue(value ?? throw new System.ArgumentNullException("value", "HostParameterName value can't be null."), this); }
            }
            public TBuilder GetHostParameterNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlHostParameterName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref hostParameterName);
            }
            public void SetHostParameterNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlHostParameterName
            {
                hostParameterName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlHostParameterName> GetHostParameterNameSlot()
            {
                // Gives the proxy a ref-returning accessor to this builder's field, so the proxy
                // works on the stored member itself.
                return CreateMemberProxy<Builder, SqlHostParameterName>(this, builder => ref builder.hostParameterName);
            }


            protected override SqlSimpleValueSpecificationHostParameterName BuildImpl()
            {
                try
                {
                    return SqlEmit.Instance.SimpleValueSpecificationHostParameterName(hostParameterName.GetValue());
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

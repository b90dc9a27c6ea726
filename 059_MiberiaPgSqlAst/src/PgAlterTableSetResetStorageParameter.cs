/*
 * Defines a PostgreSQL syntax-tree node for an ALTER TABLE action that holds exactly one child, a
 * PgSetResetExpression exposed as NodeValue. Internal constructors reject a null child, and the
 * protected ones, also used by the serializer and error factory, do not check. The node can be
 * built in four ways: directly, through its Builder (whose BuildImpl goes through PgEmit), by
 * copying or replacing (which rebuild through PgEmit), or by reading it back with the nested
 * Serializer. In every case the single child is reachable through slot 0 for generic tree walks.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System.ComponentModel.Composition;
namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// An immutable node: its only child is fixed at construction, and edits produce a new instance
    /// through Copy, Replace or the Builder.
    /// </summary>
    public class PgAlterTableSetResetStorageParameter : Miberia.AnsiSql.AST.SqlAlterTableAction, IPgAst, IAst, IVisitable<IAst>, ILocatable
    {
        public const string NodeName = "AlterTableSetResetStorageParameter";
        /// <summary>
        /// Set in the static constructor from PgLanguageServices.InitToken, so reading
        /// PgLanguageServices runs before the first instance exists; each constructor reads it
        /// again through a discard.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer Key for this node type; the sibling node in
        /// PgAlterTableSetSchema.cs uses a different constant.
        /// </summary>
        private const long uniqueKey = 639276723731474651L;

        static PgAlterTableSetResetStorageParameter()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        #region Node
        #region Basic
        [ExcludeFromCodeCoverage]
        internal PgAlterTableSetResetStorageParameter(PgSetResetExpression nodeValue) : this((MemberValidation(nodeValue)) ? nodeValue : null,0){}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgSetResetExpression nodeValue)
        {
            string __c = (nodeValue is null)?"NodeValue":null;
            if(__c!=null)
                throw new ArgumentNullException(__c,"PgAlterTableSetResetStorageParameter must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableSetResetStorageParameter (PgSetResetExpression nodeValue, int __filler) : base(0) 
        {
            _ = InitToken;
            this.NodeValue = nodeValue;
        }

        #endregion
        #region Location
        [ExcludeFromCodeCoverage]
        internal PgAlterTableSetResetStorageParameter(PgSetResetExpression nodeValue, ref LocationInfo locationInfo) : this(ref locationInfo,(MemberValidation(nodeValue)) ? nodeValue : null) //multiple initialization
        {
        }
        [ExcludeFromCodeCoverage]
        protected PgAlterTableSetResetStorageParameter(ref LocationInfo locationInfo, PgSetResetExpression nodeValue) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.NodeValue = nodeValue;
        }
        #endregion
        [ExcludeFromCodeCoverage]
        protected PgAlterTableSetResetStorageParameter (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableSetResetStorageParameter (Sequence<PlainAtom> text) : base(text) 
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableSetResetStorageParameter (ref LocationInfo locationInfo) : base(ref locationInfo, true) 
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableSetResetStorageParameter(PlainAtom node) : base(node) 
        {
            _ = InitToken;
        }

        #endregion
        
        #region NodeValue

        /// <summary>
        /// Non-null for any node made through the validating constructors; may be null on error
        /// nodes.
        /// </summary>
        public readonly PgSetResetExpression NodeValue;
        #endregion

        #region AstType
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.AlterTableSetResetStorageParameter;
            }
        }
		#endregion

        #region Slots

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index==0)
                return slot.Fill(this.NodeValue);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        #endregion
        
        #region Factory
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgAlterTableSetResetStorageParameter, Builder>
        {
            protected override PgAlterTableSetResetStorageParameter CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterTableSetResetStorageParameter(ref location);
            }
            protected override PgAlterTableSetResetStorageParameter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterTableSetResetStorageParameter(text);
            }
            public override Builder CreateBuilder(PgAlterTableSetResetStorageParameter node)
            { return new Builder(node); }
        }
        /// <summary>
        /// Hides the base Factory; the NodeFactory is created on first access and then reused from
        /// the static field.
        /// </summary>
        public new static Factory<PgAlterTableSetResetStorageParameter, Builder> Factory
        {
            [ExcludeFromCodeCoverage]
            get{ return factory ?? (factory = new NodeFactory());  }
        }
        #endregion

        #region Copy

        [ExcludeFromCodeCoverage]
        public PgAlterTableSetResetStorageParameter Copy(
            PgSetResetKeyword keyword = null, 
            Miberia.AnsiSql.AST.SqlParenthesizedExpr value = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            PgAlterTableSetResetStorageParameter __ret =  PgEmit.Instance.CreateAlterTableSetResetStorageParameter(
              this.NodeValue.Copy( keyword,  value, trackerTokenSource)
            );
            this.TrackCopy(__ret, trackerTokenSource);
            return __ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAlterTableSetResetStorageParameter(
                ctx.Apply(this.NodeValue)
            );

        }
		#endregion

		#region Services

		[ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return PgLanguageServices.Instance;
            }
        }
        #endregion
        #region Serializer

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<PgAlterTableSetResetStorageParameter>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes the one child; CreateObject must read it back in the same position.
            /// </summary>
            protected override void WriteChildren(PgAlterTableSetResetStorageParameter node, SerializerContext ctx)
            {
                ctx.Write(node.NodeValue);
           }
            protected override PgAlterTableSetResetStorageParameter CreateObject(SerializerContext ctx)
            {
                return new PgAlterTableSetResetStorageParameter((PgSetResetExpression)ctx.Read(), 0);
            }
        }
        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAlterTableSetResetStorageParameter>
        { 
            private BaseBuilder.Member<PgSetResetExpression> nodeValue;

            public Builder(PgAlterTableSetResetStorageParameter origin = null) : base (origin)
            {
                // Seeds the member by assigning Value directly, not through SetValue.
                if (origin is not null)
                {
                    nodeValue.Value = origin.NodeValue;
                }
            }
            public override int TypeId
            {
                get
                {
                    return PgConstants.AlterTableSetResetStorageParameter;
                }
            }
            
            public PgSetResetExpression NodeValue
            {
                get{ return nodeValue.Value; }
                // Rejects null with ArgumentNullException; a non-null value goes through SetValue
                // with this builder passed along.
                set{ nodeValue.SetValue(value ?? throw new ArgumentNullException("value", "NodeValue value can't be null."),this); }
            }
            public TBuilder GetNodeValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: PgSetResetExpression
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref nodeValue);
            }
            public PgSetResetExpression.Builder GetNodeValueBuilder()
            {
                return GetNodeValueBuilder(PgSetResetExpression.Factory);
            }

            public void SetNodeValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PgSetResetExpression
            {
                nodeValue.SetBuilder(builder, this);
            }
            
            public MemberProxy<PgSetResetExpression> GetNodeValueSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the builder's own member.
                return CreateMemberProxy<Builder, PgSetResetExpression>(this, (static builder => ref builder.nodeValue));
            }
            protected override PgAlterTableSetResetStorageParameter BuildImpl()
            {
                // A child that was never set surfaces as ArgumentNullException from GetValue or
                // PgEmit and is rethrown as the missing-member exception from
                // GetMissingMemberException.
                try
                {
                    return PgEmit.Instance.AlterTableSetResetStorageParameter (
                        nodeValue.GetValue());

                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}

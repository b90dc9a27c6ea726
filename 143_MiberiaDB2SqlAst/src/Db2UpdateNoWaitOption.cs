/*
 * Represents a DB2 update option node whose only child, NoWait, sits in slot 0 of the shared AST
 * base types. The internal constructors reject a null child and then chain to protected
 * constructors that store it; the error-node constructors leave the child null. Nodes come from
 * the factory, the nested Builder (which hands its resolved child to Db2Emit), the serializer, or
 * Copy and Replace. Copy and Replace emit a fresh node and leave this one unchanged.
 */
using Zenletia.Common.AST;
using System;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2UpdateNoWaitOption : Miberia.AnsiSql.AST.SqlUpdateOption, IDb2Ast
    {
        /// <summary>
        /// The only child. It is readonly, so changing it means producing a new node through Copy,
        /// Replace or the Builder.
        /// </summary>
        public readonly Db2NoWait NoWait;

        public const string NodeName = "UpdateNoWaitOption";

        /// <summary>
        /// The static constructor copies this from Db2LanguageServices, which initializes that type
        /// before any node of this class exists; each instance constructor reads it again.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        static Db2UpdateNoWaitOption()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2UpdateNoWaitOption(Db2NoWait noWait)
            : this(MemberValidation(noWait) ? noWait : null, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2NoWait noWait)
        {
            // The string serves as the exception's ParamName and names the missing member.
            string nullValue = noWait == null ? "NoWait" : null;
            if(nullValue != null)
            {
                throw new System.ArgumentNullException(nullValue, "Db2UpdateNoWaitOption must not contain null members.");
            }
            return true;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2UpdateNoWaitOption(Db2NoWait noWait, int __filler)
            : base(0)
        {
            var _1 = InitToken;
            this.NoWait = noWait;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2UpdateNoWaitOption(Db2NoWait noWait,ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(noWait) ? noWait : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2UpdateNoWaitOption(ref LocationInfo locationInfo,Db2NoWait noWait)
            : base(ref locationInfo, false)
        {
            var _2 = InitToken;
            this.NoWait = noWait;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2UpdateNoWaitOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var _3 = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2UpdateNoWaitOption(Sequence<PlainAtom> text)
            : base(text)
        {
            var _4 = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2UpdateNoWaitOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var _5 = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2UpdateNoWaitOption(PlainAtom node)
            : base(node)
        {
            var _6 = InitToken;
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
          get { return Db2Constants.UpdateNoWaitOption; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.NoWait);
            }

            throw new System.ArgumentException("Index out of bounds");
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount 
        {
            get { return 1; }
        }
        /// <summary>
        /// Created on the first read of Factory and returned from then on.
        /// </summary>
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<Db2UpdateNoWaitOption, Db2UpdateNoWaitOption.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2UpdateNoWaitOption, Builder>
        {
            protected override Db2UpdateNoWaitOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2UpdateNoWaitOption(ref location);
            }
            protected override Db2UpdateNoWaitOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2UpdateNoWaitOption(text);
            }
            public override Builder CreateBuilder(Db2UpdateNoWaitOption node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2UpdateNoWaitOption>
        {
            /// <summary>
            /// Identifies this node type in serialized data, so it must differ from other
            /// serializers' keys and stay fixed once data has been written.
            /// </summary>
            private const long uniqueKey = 639276723740833587L;
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(Db2UpdateNoWaitOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes the single child; CreateObject reads it back from the same position, so
                // the two must change together.
                ctx.Write(node.NoWait);
            }
            protected override Db2UpdateNoWaitOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so whatever the context returns is stored without
                // the null check.
                return new Db2UpdateNoWaitOption((Db2NoWait)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2UpdateNoWaitOption Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource=null) 
        {
            // Copies the child first and emits the new node through Db2Emit; TrackCopy then
            // records the original and its copy in the given token source.
            Db2UpdateNoWaitOption __result = Db2Emit.Instance.CreateUpdateNoWaitOption(this.NoWait.Copy(trackerTokenSource));
            base.TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // ctx.Apply yields the child after replacement, and a new node is emitted around it.
            return Db2Emit.Instance.CreateUpdateNoWaitOption(ctx.Apply(this.NoWait));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        { 
            get { return Db2LanguageServices.Instance; } 
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2UpdateNoWaitOption> 
        {
            /// <summary>
            /// Holds either a direct NoWait value or a child builder that produces one.
            /// </summary>
            private Member<Db2NoWait> noWait;
            public Builder (Db2UpdateNoWaitOption origin=null)
                : base(origin)
            {
                // Seeding from origin lets a builder start as an edit of an existing node; with no
                // origin the member starts empty.
                if (origin!=null)
                {
                    this.noWait.Value=origin.NoWait;
                }
            }
           public override int TypeId { get { return Db2Constants.UpdateNoWaitOption; } }
            public Db2NoWait NoWait 
            {
                get 
                { 
                    return this.noWait.Value; 
                } 
                set 
                { 
                    // Null is rejected at assignment rather than at build time.
                    this.noWait.SetValue(
                        value ?? throw new ArgumentNullException(nameof(value), "NoWait value can't be null."), 
                        this
                    ); 
                } 
                
            }
            public TBuilder GetNoWaitBuilder<TNode,  TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2NoWait
                where TBuilder : BaseBuilder, IAstBuilder<TNode>

            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.noWait);
            }
            public void SetNoWaitBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Db2NoWait
            {
                this.noWait.SetBuilder(builder, this);
            }
            public MemberProxy<Db2NoWait> GetNoWaitSlot()
            { 
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the builder's own member rather than a copy.
                return CreateMemberProxy(this, new MemberAccessor<Db2NoWait, Builder>(static (Builder builder) => ref builder.noWait)); 
            }
            protected override Db2UpdateNoWaitOption BuildImpl()
            {
                try
                {
                    // A child builder, if set, is built and takes priority over the stored value.
                    // Any ArgumentNullException raised here is rethrown as the base's
                    // missing-member exception.
                    return Db2Emit.Instance.UpdateNoWaitOption(this.noWait.Builder?.Build()??noWait.Value);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

/*
 * Represents a DB2 update option node whose only child, in slot 0, is an ANSI result offset
 * clause. The validating internal constructors refuse a null clause before chaining to protected
 * constructors that store it; the error-node constructors used by NodeFactory leave it null. The
 * Serializer writes and reads that one child at the same position. Copy, Replace and the nested
 * Builder each emit a new node through Db2Emit. Copy can also pass a new row count and
 * RowRowsKeyword to the clause as it copies.
 */
using Zenletia.Common.AST;
using System;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2UpdateOffsetOption : Miberia.AnsiSql.AST.SqlUpdateOption, IDb2Ast
    {
        /// <summary>
        /// The only child. It is readonly, so edits go through Copy, Replace or the Builder.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlResultOffsetClause OffsetClause;

        public const string NodeName = "UpdateOffsetOption";

        /// <summary>
        /// The static constructor copies this from Db2LanguageServices, which initializes that type
        /// before any instance here is built; each instance constructor reads it again.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        static Db2UpdateOffsetOption()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2UpdateOffsetOption(Miberia.AnsiSql.AST.SqlResultOffsetClause offsetClause)
            : this(MemberValidation(offsetClause) ? offsetClause : null, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlResultOffsetClause offsetClause)
        {
            // The string becomes the exception's ParamName, naming the missing member.
            string nullValue = offsetClause == null ? "OffsetClause" : null;
            if(nullValue != null)
            {
                throw new System.ArgumentNullException(nullValue, "Db2UpdateOffsetOption must not contain null members.");
            }
            return true;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2UpdateOffsetOption(Miberia.AnsiSql.AST.SqlResultOffsetClause offsetClause, int __filler)
            : base(0)
        {
            var _1 = InitToken;
            this.OffsetClause = offsetClause;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2UpdateOffsetOption(Miberia.AnsiSql.AST.SqlResultOffsetClause offsetClause,ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(offsetClause) ? offsetClause : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2UpdateOffsetOption(ref LocationInfo locationInfo,Miberia.AnsiSql.AST.SqlResultOffsetClause offsetClause)
            : base(ref locationInfo, false)
        {
            var _2 = InitToken;
            this.OffsetClause = offsetClause;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2UpdateOffsetOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var _3 = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2UpdateOffsetOption(Sequence<PlainAtom> text)
            : base(text)
        {
            var _4 = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2UpdateOffsetOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var _5 = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2UpdateOffsetOption(PlainAtom node)
            : base(node)
        {
            var _6 = InitToken;
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
          get { return Db2Constants.UpdateOffsetOption; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.OffsetClause);
            }

            throw new System.ArgumentException("Index out of bounds");
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount 
        {
            get { return 1; }
        }
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<Db2UpdateOffsetOption, Db2UpdateOffsetOption.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2UpdateOffsetOption, Builder>
        {
            protected override Db2UpdateOffsetOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2UpdateOffsetOption(ref location);
            }
            protected override Db2UpdateOffsetOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2UpdateOffsetOption(text);
            }
            public override Builder CreateBuilder(Db2UpdateOffsetOption node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2UpdateOffsetOption>
        {
            /// <summary>
            /// Identifies this node type in serialized data, so it must stay unique among
            /// serializers and unchanged once data has been written.
            /// </summary>
            private const long uniqueKey = 639276723740835544L;
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(Db2UpdateOffsetOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The one child is written here and read back in CreateObject; their order must
                // match.
                ctx.Write(node.OffsetClause);
            }
            protected override Db2UpdateOffsetOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The cast assumes the stored child is a SqlResultOffsetClause; the filler
                // constructor skips the null check.
                return new Db2UpdateOffsetOption((Miberia.AnsiSql.AST.SqlResultOffsetClause)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2UpdateOffsetOption Copy(Miberia.AnsiSql.AST.SqlExpr offsetRowCount = null,Miberia.AnsiSql.AST.RowRowsKeyword? keyword=null,Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource=null) 
        {
            // The optional row count and keyword go to the clause's own Copy together with the
            // tracker source, so a caller can copy the option while altering its offset. A call to
            // Copy() with no arguments forwards three nulls. TrackCopy then records the original
            // and its copy.
            Db2UpdateOffsetOption __result = Db2Emit.Instance.CreateUpdateOffsetOption(this.OffsetClause.Copy(offsetRowCount, keyword, trackerTokenSource));
            base.TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // ctx.Apply returns the clause after any replacement, and Db2Emit wraps it in a new
            // node.
            return Db2Emit.Instance.CreateUpdateOffsetOption(ctx.Apply(this.OffsetClause));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        { 
            get { return Db2LanguageServices.Instance; } 
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2UpdateOffsetOption> 
        {
            /// <summary>
            /// Holds either a direct clause or a child builder for one.
            /// </summary>
            private Member<Miberia.AnsiSql.AST.SqlResultOffsetClause> offsetClause;
            public Builder (Db2UpdateOffsetOption origin=null)
                : base(origin)
            {
                // Seeding from origin makes the builder start as an edit of that node; without an
                // origin the member starts empty.
                if (origin!=null)
                {
                    this.offsetClause.Value=origin.OffsetClause;
                }
            }
           public override int TypeId { get { return Db2Constants.UpdateOffsetOption; } }
            public Miberia.AnsiSql.AST.SqlResultOffsetClause OffsetClause 
            {
                get 
                { 
                    return this.offsetClause.Value; 
                } 
                set 
                { 
                    // Null is refused at assignment, so a cleared member can only come from never
                    // setting it.
                    this.offsetClause.SetValue(
                        value ?? throw new ArgumentNullException(nameof(value), "OffsetClause value can't be null."), 
                        this
                    ); 
                } 
                
            }
            public TBuilder GetOffsetClauseBuilder<TNode,  TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlResultOffsetClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>

            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.offsetClause);
            }
            public void SetOffsetClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlResultOffsetClause
            {
                this.offsetClause.SetBuilder(builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlResultOffsetClause> GetOffsetClauseSlot()
            { 
                // The static lambda returns a reference to the field, so the proxy acts on the
                // builder's own member rather than a copy.
                return CreateMemberProxy(this, new MemberAccessor<Miberia.AnsiSql.AST.SqlResultOffsetClause, Builder>(static (Builder builder) => ref builder.offsetClause)); 
            }
            protected override Db2UpdateOffsetOption BuildImpl()
            {
                try
                {
                    // GetValue resolves the member's content. Unlike the NoWait builder, it is not
                    // written out as a build of the child builder with the stored value as
                    // fallback. Any ArgumentNullException from this step becomes the base's
                    // missing-member exception.
                    return Db2Emit.Instance.UpdateOffsetOption(this.offsetClause.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

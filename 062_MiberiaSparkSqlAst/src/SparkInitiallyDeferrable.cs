/*
 * Models a Spark column constraint characteristic made of an optional INITIALLY keyword, the
 * inherited optional NOT and a required DEFERRABLE keyword, in that slot order. The internal
 * constructors check that Deferrable is present, while the protected filler overload skips the
 * check and is the one the serializer uses. Copy, Replace and the Builder all produce new nodes
 * through SparkEmit instead of changing fields. The serializer writes and reads the three children
 * in slot order, and NodeFactory makes error nodes and builders.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Hv.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
namespace Miberia.Spark.Sql.Ast
{
    [GrammarElement("ALTER TABLE column_constraint_characteristic")]
    [Category("DDL Content")]
    public class SparkInitiallyDeferrable : SqlDeferrable, ISparkAst
    {
        [First]
        public Option<SqlKeyword> Initially;
        public const string NodeName = "InitiallyDeferrable";
        /// <summary>
        /// Reading this field in every constructor ensures the class's static fields, including
        /// this copy of the Spark language token, are initialised before an instance exists.
        /// </summary>
        private static readonly Nil InitToken = SparkLanguageServices.InitToken;
        /// <summary>
        /// Filled by Factory on its first read.
        /// </summary>
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword deferrable)
        {
            string paramName = deferrable == null ? "Deferrable" : null;
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, $"{nameof(SparkInitiallyDeferrable)} must not contain null members.");
            }
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        internal SparkInitiallyDeferrable(Option<SqlKeyword> initially, Option<SqlNotKeywordBase> not, SqlKeyword deferrable) : this(MemberValidation(deferrable) ? initially : default, not, deferrable, 0) { }

        [ExcludeFromCodeCoverage]
        internal SparkInitiallyDeferrable(Option<SqlKeyword> initially, Option<SqlNotKeywordBase> not, SqlKeyword deferrable, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(deferrable) ? initially : default, not, deferrable) { }

        [ExcludeFromCodeCoverage]
        protected SparkInitiallyDeferrable(Option<SqlKeyword> initially,Option<SqlNotKeywordBase> not, SqlKeyword deferrable, int __filler) : base(not, deferrable, 0)
        {
            _ = InitToken;
            Initially = initially;
        }
        
        [ExcludeFromCodeCoverage]
        protected SparkInitiallyDeferrable(ref LocationInfo locationInfo, Option<SqlKeyword> initially, Option<SqlNotKeywordBase> not, SqlKeyword deferrable) : base(ref locationInfo, not, deferrable)
        {
            _ = InitToken;
            Initially = initially;
        }
        
        [ExcludeFromCodeCoverage]
        protected SparkInitiallyDeferrable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkInitiallyDeferrable(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkInitiallyDeferrable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected SparkInitiallyDeferrable(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.InitiallyDeferrable;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Initially.Fill(ref slot);
                case 1:
                    return Not.Fill(ref slot);
                case 2:
                    return slot.Fill(Deferrable);
                default:
                    throw new ArgumentException("Index out of bounds");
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
        public static new Factory<SparkInitiallyDeferrable, Builder> Factory
        {
            get
            { 
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        public new SparkInitiallyDeferrable Copy
        (
            bool? initially = null,
            Option<SqlNotKeywordBase>? not = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            SparkInitiallyDeferrable result = SparkEmit.Instance.CreateInitiallyDeferrable
            (
                initially == null ? Initially : initially.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Initially : Option.Empty,
                not==null?Not:not.Value,
                Deferrable
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateInitiallyDeferrable
            (
                ctx.Apply(Initially),
                ctx.Apply(Not),
                ctx.Apply(Deferrable)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SparkLanguageServices.Instance;
            }
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkInitiallyDeferrable, Builder>
        {
            /// <summary>
            /// Error nodes come from the location-only or raw-text constructors, while builders
            /// start from the given node.
            /// </summary>
            protected override SparkInitiallyDeferrable CreateErrorNode(ref LocationInfo location) => new SparkInitiallyDeferrable(ref location);

            protected override SparkInitiallyDeferrable CreateErrorNode(Sequence<PlainAtom> text)  => new SparkInitiallyDeferrable(text);

            public override Builder CreateBuilder(SparkInitiallyDeferrable node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkInitiallyDeferrable>
        {
            #region Private Constants
            private const long uniqueKey = 639276723765169366L;
            #endregion

            #region ISerializerDelegate Members
            public override long Key { get { return uniqueKey; } }
            #endregion

            #region CompoundSerializer Members
            /// <summary>
            /// Writes the children in slot order; CreateObject reads them back in the same order,
            /// so the two must change together.
            /// </summary>
            protected override void WriteChildren(SparkInitiallyDeferrable node, SerializerContext ctx)
            {
                node.Initially.Serialize(ctx);
                node.Not.Serialize(ctx);
                ctx.Write(node.Deferrable);
            }
            
            protected override SparkInitiallyDeferrable CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialised node skips the Deferrable null
                // check.
                return new SparkInitiallyDeferrable(Option<SqlKeyword>.Read(ctx), Option<SqlNotKeywordBase>.Read(ctx), (SqlKeyword)ctx.Read(),0);
            }
            #endregion
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SparkInitiallyDeferrable>
        {
            /// <summary>
            /// Null means the flag was never set; true means INITIALLY should be present, false
            /// that it should be absent.
            /// </summary>
            bool? initially;
            /// <summary>
            /// Holds either a finished NOT node or a nested builder for it.
            /// </summary>
            Member<SqlNotKeywordBase> not;

            public Builder(SparkInitiallyDeferrable origin = null) : base(origin)
            {
                if (origin != null)
            {
                    {
                        // Only a present keyword is copied in, so for a node without INITIALLY the
                        // flag stays null, not false.
                        if (origin.Initially.HasValue)
                        {
            this.initially = origin.Initially.HasValue;
                        }
                        if (origin.Not.HasValue)
                        {
                            this.not.Value = origin.Not.Value;
                        }
            }
                }
            }

            public override int TypeId { get { return SparkConstants.InitiallyDeferrable; } }

            public bool? Initially
            {
                get { return this.initially; }
                set
                {
                    this.initially = value;
            SetModified();
                }
            }
            public SqlNotKeywordBase Not
            {
                get { return this.not.Value; }
                set { this.not.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a nested builder for the Not slot made by the given factory and keeps it in
            /// the not member, where BuildImpl builds it.
            /// </summary>
            public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNotKeywordBase where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlNotKeywordBase, TNode, TBuilder>(factory, ref this.not);
            }

            public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotKeywordBase
            {
                this.not.SetBuilder(builder, this);
            }

            public MemberProxy<SqlNotKeywordBase> GetNotSlot()
            {
                // The proxy reads and writes the not member by reference.
                return CreateMemberProxy<Builder, SqlNotKeywordBase>(this, (Builder builder) => ref builder.not);
            }
            
            [ExcludeFromCodeCoverage]
            protected override SparkInitiallyDeferrable BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        initially==null?Initially:initially.Value, 
                        Option.New(((IBuilder<SqlNotKeywordBase>)this.not.Builder)?.Build() ??  this.not.Value), 
                        CopyTrackerToken);
                }
                try
                {
                    return SparkEmit.Instance.InitiallyDeferrable(
                        initially==null?Initially:initially.Value, 
                        ((IBuilder<SqlNotKeywordBase>)this.not.Builder)?.Build() ?? this.not.Value, 
                        base.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

/*
 * Defines a PostgreSQL syntax-tree node that pairs a WITH keyword with an argument list. The
 * node's two children are exposed in a fixed order: With first, then ArgumentList. Slot
 * enumeration, serialization, replacement and copying all visit them in that order. New nodes are
 * made through PgEmit, or by the nested Builder, which can only change the argument list. Error
 * nodes are built from a location or from raw text and leave both children null.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
namespace Miberia.Pg.Sql.Ast
{
    public class PgWithViewParameters : SqlViewSpecification, IPgAst, ISqlCreateIndexOption
    {
        [ExcludeFromCodeCoverage]
        internal PgWithViewParameters(SqlKeyword with, SqlArgumentList argumentList) : this(MemberValidation(with, argumentList) ? with : default, argumentList , 0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, SqlArgumentList argumentList)
        {
            string paramName = null;
            if(with == null) paramName = "With";
            else
            if(argumentList == null) paramName = "ArgumentList";
            if(paramName != null)            {
                throw new System.ArgumentNullException(paramName, "PgWithViewParameters must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PgWithViewParameters(SqlKeyword with, SqlArgumentList argumentList, int __filler)
        : base(0)
        {
            // Reading the static field forces the static constructor, and through it
            // PgLanguageServices, to initialize before any instance state is set.
            _ = InitToken;
            
            With = with;
            ArgumentList = argumentList;
        }

        [ExcludeFromCodeCoverage]
        internal PgWithViewParameters(SqlKeyword with, SqlArgumentList argumentList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(with, argumentList) ? with : default, argumentList) {}

        [ExcludeFromCodeCoverage]
        protected PgWithViewParameters(ref LocationInfo locationInfo, SqlKeyword with, SqlArgumentList argumentList) : base(ref locationInfo, false)
        {
            _ = InitToken;
            
            With = with;
            ArgumentList = argumentList;
        }

        [ExcludeFromCodeCoverage]
        protected PgWithViewParameters(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgWithViewParameters(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgWithViewParameters(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgWithViewParameters(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.WithViewParameters;


        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices map to children in declaration order. For example, index 1 fills the slot
            // with ArgumentList, and index 2 falls through to the exception, matching a SlotCount
            // of 2.
            if(index == 0) return slot.Fill((Atom)With);
            if(index == 1) return slot.Fill((ICompound)ArgumentList);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<PgWithViewParameters, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgWithViewParameters, Builder>
        {
            protected override PgWithViewParameters CreateErrorNode(ref LocationInfo location) {
                return new PgWithViewParameters(ref location);
            }

            protected override PgWithViewParameters CreateErrorNode(Sequence<PlainAtom> text) {
                return new PgWithViewParameters(text);
            }

            public override Builder CreateBuilder(PgWithViewParameters node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public PgWithViewParameters Copy(SqlArgumentList argumentList = default , ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copy = PgEmit.Instance.CreateWithViewParameters(With , argumentList ?? ArgumentList);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PgEmit.Instance.CreateWithViewParameters(ctx.Apply(With) , ctx.Apply(ArgumentList));

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgWithViewParameters>
        {
            /// <summary>
            /// The serializer is identified by this fixed key. Reads in CreateObject must stay in
            /// the same order as the writes in WriteChildren.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(PgWithViewParameters node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.ArgumentList);
            }

            protected override PgWithViewParameters CreateObject(SerializerContext ctx) => new PgWithViewParameters((SqlKeyword)ctx.Read() , (SqlArgumentList)ctx.Read() , 0);
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        public const string NodeName = "WithViewParameters";

        private const long uniqueKey = 639276723731803270L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgWithViewParameters>
        {
            /// <summary>
            /// Only the argument list is captured from the origin. The keyword is kept later
            /// through Origin.Copy.
            /// </summary>
            public Builder(PgWithViewParameters origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.argumentList.Value = origin.ArgumentList;
                }
            }

            public override int TypeId => PgConstants.WithViewParameters;

            public  SqlArgumentList ArgumentList
            {
                get
                {
                    return this.argumentList.Value;
                }
                set
                {
                    // Null is refused here, so a missing list can surface only when the builder is
                    // never given one.
                    this.argumentList.SetValue(value ?? throw new System.ArgumentNullException("value", "ArgumentList value can't be null."), this);
                }
            }
            private BaseBuilder.Member<SqlArgumentList> argumentList;
            public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {

                return this.GetBuilder( factory , ref this.argumentList) ;
            }


            public SqlArgumentList.Builder GetArgumentListBuilder()
            {
                return GetArgumentListBuilder(SqlArgumentList.Factory);
            }

            public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList
            {
                argumentList.SetBuilder(builder, this);
            }
            public MemberProxy<SqlArgumentList> GetArgumentListSlot()
            {
                return CreateMemberProxy(this, a => ref a.argumentList);
            }
            /// <summary>
            /// A nested builder, if present, takes precedence over a directly stored value. With an
            /// origin the result is a tracked copy; without one a new node is emitted with the
            /// builder's comments, and a null member there is rethrown as a missing-member error.
            /// </summary>
            protected override PgWithViewParameters BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(this.argumentList.Builder?.Build() ?? this.argumentList.Value, CopyTrackerToken);
                }
                try
                { return PgEmit.Instance.WithViewParameters(this.argumentList.Builder?.Build() ?? this.argumentList.Value , Comments); }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Assigned only in the static constructor. Instances read it purely for the initialization
        /// side effect.
        /// </summary>
        private static readonly Nil InitToken;

        static PgWithViewParameters()
        {
            InitToken = PgLanguageServices.InitToken;
        }


        public readonly SqlKeyword With;
        public readonly SqlArgumentList ArgumentList;


        private static NodeFactory factory;
    }
}

/*
 * Models the set form of an ALTER VIEW ... ALTER COLUMN option as an AST node that holds one
 * SqlSetColumnDefaultClause in a readonly field. Internal constructors check that the child is not
 * null before delegating to protected constructors that only assign it. Error and text
 * constructors skip the check and leave the child null. The node exposes its child through one
 * slot and is copied or rebuilt through PgEmit. A nested Builder holds either a value or a child
 * builder and produces a new node through PgEmit, and a lazily created NodeFactory supplies
 * builders and error nodes.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
    public class PgAlterViewAlterColumnSet : PgAlterViewAlterColumnSetOrDrop
    {
        /// <summary>
        /// Stays null on nodes made by the constructors that never assign it (the error, text and
        /// PlainAtom overloads).
        /// </summary>
        public readonly SqlSetColumnDefaultClause SetDefault;
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null argument throws
        /// before any base constructor runs. The null branch of the ternary is never taken, because
        /// validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterViewAlterColumnSet(SqlSetColumnDefaultClause setDefault) : this(MemberValidation(setDefault) ? setDefault : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlSetColumnDefaultClause setDefault)
        {
            // The name reported to ArgumentNullException is the field name SetDefault, not the
            // constructor parameter name.
            var invalidProperty = setDefault == null ? nameof(SetDefault) : null;
            if (invalidProperty != null) throw new ArgumentNullException(invalidProperty, "PgAlterViewAlterColumnSet" + " must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int argument is not read. It only gives this unvalidated overload a signature
        /// distinct from the validating one, and the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterViewAlterColumnSet(SqlSetColumnDefaultClause setDefault, int __filler) :base(0)
        {
            SetDefault = setDefault;
        }

        /// <summary>
        /// Validates like the plain constructor, then hands off to the protected overload, whose
        /// parameters are in swapped order so the two signatures differ.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterViewAlterColumnSet(SqlSetColumnDefaultClause setDefault, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(setDefault) ? setDefault : null)
        {
        }

        /// <summary>
        /// Passes false for isError, so a node built here counts as a normal node with a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterViewAlterColumnSet(ref LocationInfo locationInfo, SqlSetColumnDefaultClause setDefault) : base(ref locationInfo, false)
        {
            SetDefault = setDefault;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterViewAlterColumnSet(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAlterViewAlterColumnSet(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true for isError and sets no child, giving an error node at the given location;
        /// NodeFactory uses this for location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterViewAlterColumnSet(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterViewAlterColumnSet(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AlterViewAlterColumnSet;

        /// <summary>
        /// Index 0 is the only valid index, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(SetDefault);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        public const string NodeName = "AlterViewAlterColumnSet";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PgAlterViewAlterColumnSet, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The defaultClause argument is not used here but forwarded to SetDefault.Copy. The new
        /// node comes from PgEmit, and TrackCopy then records it against the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterViewAlterColumnSet Copy(SqlDefaultClause defaultClause = null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateAlterViewAlterColumnSet(SetDefault.Copy(defaultClause,trackerTokenSource));
            TrackCopy(result,trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node through PgEmit from whatever the context returns for the single child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAlterViewAlterColumnSet(ctx.Apply(SetDefault));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAlterViewAlterColumnSet,Builder>
        {
            protected override PgAlterViewAlterColumnSet CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterViewAlterColumnSet(ref location);
            }
            protected override PgAlterViewAlterColumnSet CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterViewAlterColumnSet(text);
            }
            public override Builder CreateBuilder(PgAlterViewAlterColumnSet node)
            {
                return new Builder(node);
            }

        }
        
        /// <summary>
        /// Returned as Key by the serializer to tag this node type; it must stay the same for
        /// stored data to read back.
        /// </summary>
        private const long uniqueKey = 639276723731527725L;

        /// <summary>
        /// Export registers the serializer as an ISerializerDelegate for MEF composition.
        /// CreateObject reads exactly the one child that WriteChildren writes, so the two must stay
        /// in step.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAlterViewAlterColumnSet>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(PgAlterViewAlterColumnSet node, SerializerContext ctx)
            {
                ctx.Write(node.SetDefault);
            }
            protected override PgAlterViewAlterColumnSet CreateObject(SerializerContext ctx)
            {
                return new PgAlterViewAlterColumnSet((SqlSetColumnDefaultClause)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAlterViewAlterColumnSet>
        {
            /// <summary>
            /// Static and shared by every Builder, it is set on the first GetSetDefaultSlot call;
            /// it returns a ref to a given builder's setDefault field.
            /// </summary>
            private static BaseBuilder.MemberAccessor<SqlSetColumnDefaultClause, Builder> setDefaultAccessor;

            /// <summary>
            /// Holds either a plain value or a child builder for the clause.
            /// </summary>
            private BaseBuilder.Member<SqlSetColumnDefaultClause> setDefault;

            public Builder(PgAlterViewAlterColumnSet origin = null) : base(origin)
            {
                // Without an origin the member starts empty, and BuildImpl then passes null unless
                // a value or builder was set.
                if(origin != null)
                {
                    setDefault.Value = origin.SetDefault;
                }
            }

            public override int TypeId => PgConstants.AlterViewAlterColumnSet;

            public SqlSetColumnDefaultClause SetDefault
            {
                get => setDefault.Value;
                // Null is rejected here, so the only way to leave the member empty is never to set
                // it.
                set => setDefault.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SetDefault value can't be null."), this);
            }

            /// <summary>
            /// Passes the member by ref so the base helper can work on this builder's own field.
            /// </summary>
            public TBuilder GetSetDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlSetColumnDefaultClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref setDefault);
            }

            public void SetSetDefaultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlSetColumnDefaultClause
            {
                setDefault.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlSetColumnDefaultClause> GetSetDefaultSlot() => CreateMemberProxy(this, setDefaultAccessor ?? (setDefaultAccessor = (builder) => ref builder.setDefault));



            protected override PgAlterViewAlterColumnSet BuildImpl()
            {
                try
                {
                    // A child builder, when present, takes priority over the stored value. An
                    // ArgumentNullException from PgEmit is rethrown as the exception from
                    // GetMissingMemberException.
                    return PgEmit.Instance.AlterViewAlterColumnSet(setDefault.Builder?.Build() ?? setDefault.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Shared base for this node type: it adds only pass-through constructors to PgCompound and
    /// implements ISqlAlterViewOption, so derived nodes can act as ALTER VIEW options.
    /// </summary>
    public abstract class PgAlterViewAlterColumnSetOrDrop : PgCompound, ISqlAlterViewOption
    {
        /// <summary>
        /// The int argument is not read; base is always called with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterViewAlterColumnSetOrDrop(int __filler) :base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterViewAlterColumnSetOrDrop(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterViewAlterColumnSetOrDrop(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterViewAlterColumnSetOrDrop(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterViewAlterColumnSetOrDrop(PlainAtom node) : base(node)
        {
        }

        public const string NodeName = "AlterViewAlterColumnSetOrDrop";
        
    }
}

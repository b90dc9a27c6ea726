/*
 * Defines two syntax tree nodes for ALTER TABLE column constraint characteristics: one that adds
 * an optional INITIALLY keyword to the base deferrable clause, and one that holds a single RELY or
 * NORELY keyword. Both follow one pattern. Internal constructors validate required members and
 * chain to protected ones, and GetSlot exposes children by index in a fixed order. Copy and
 * Replace rebuild through SparkEmit, and a nested factory makes error nodes and builders. A
 * MEF-exported serializer writes and reads children in slot order, and a Builder edits an existing
 * node or assembles a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Keyword = Miberia.AnsiSql.AST.Keyword;
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>
    /// The base holds Not and Deferrable, so this type adds only Initially and puts it first in the
    /// slot order: 0 Initially, 1 Not, 2 Deferrable.
    /// </summary>
    [Category("DDL Content", true, false)]
    [GrammarElement("ALTER TABLE column_constraint_characteristic", true, false)]
    public class SparkInitiallyDeferrable : SqlDeferrable, ISparkAst
    {
        new public const string NodeName = "InitiallyDeferrable";

        /// <summary>
        /// Empty when there is no INITIALLY keyword; Copy and the Builder reduce it to present or
        /// absent, rebuilding it from Keyword.Initially when present.
        /// </summary>
        [First]
        public Option<SqlKeyword> Initially;

        private static readonly Nil InitToken;

        private static Factory1087 factory;

        /// <summary>
        /// Runs inside constructor initializers, so a null Deferrable throws ArgumentNullException
        /// named "Deferrable" before the chained constructor runs; since it returns true or throws,
        /// the ternary always passes initially through unchanged, and the optional Initially and
        /// Not are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword deferrable)
        {
            string paramName = deferrable == null ? "Deferrable" : null;
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "SparkInitiallyDeferrable must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The filler parameter only tells this overload apart from the others; it passes 0 to the
        /// base and takes no validation, as the serializer uses it.
        /// </summary>
        // The internal constructors SparkEmit calls (as the other nodes have), forwarding to the protected ones.
        internal SparkInitiallyDeferrable(Option<SqlKeyword> initially, Option<SqlNotKeywordBase> not, SqlKeyword deferrable) : this(MemberValidation(deferrable) ? initially : default, not, deferrable, 0) { }
        /// <summary>
        /// Keeps the source location: validates Deferrable, then chains to the protected location
        /// constructor, which hands Not and Deferrable to the base.
        /// </summary>
        internal SparkInitiallyDeferrable(Option<SqlKeyword> initially, Option<SqlNotKeywordBase> not, SqlKeyword deferrable, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(deferrable) ? initially : default, not, deferrable) { }
        [ExcludeFromCodeCoverage]
        protected SparkInitiallyDeferrable(Option<SqlKeyword> initially, Option<SqlNotKeywordBase> not, SqlKeyword deferrable, int __filler)
            : base(not, deferrable, 0)
        {
            _ = InitToken;
            Initially = initially;
        }

        [ExcludeFromCodeCoverage]
        protected SparkInitiallyDeferrable(ref LocationInfo locationInfo, Option<SqlKeyword> initially, Option<SqlNotKeywordBase> not, SqlKeyword deferrable)
            : base(ref locationInfo, not, deferrable)
        {
            _ = InitToken;
            Initially = initially;
        }

        [ExcludeFromCodeCoverage]
        protected SparkInitiallyDeferrable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkInitiallyDeferrable(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node with only a location: passes isError true to the base and leaves Initially at
        /// its default; the factory's CreateErrorNode(ref location) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkInitiallyDeferrable(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SparkInitiallyDeferrable(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.InitiallyDeferrable;

        /// <summary>
        /// Indexes 0 and 1 fill from options that may be empty, index 2 fills from the required
        /// Deferrable, and any other index, negatives included, throws ArgumentException, matching
        /// SlotCount of 3.
        /// </summary>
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
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Built on first read and cached; the check and the assignment are not atomic, so
        /// concurrent first reads may each create a Factory1087 and the last write is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SparkInitiallyDeferrable, Builder> Factory => factory ?? (factory = new Factory1087());

        /// <summary>
        /// A null argument keeps the current member; initially true builds a fresh Initially
        /// keyword, false gives an empty option, and a supplied not, even an empty one, replaces
        /// Not, while Deferrable is always carried over. For example, Copy(initially: false) on a
        /// node with INITIALLY and NOT yields an empty Initially with the same Not and Deferrable.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkInitiallyDeferrable Copy(bool? initially = null, Option<SqlNotKeywordBase>? not = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SparkEmit.Instance.CreateInitiallyDeferrable(
                initially.HasValue
                ? initially.Value
                    ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Initially
                    : Option.Empty
                : Initially,
                not.HasValue ? not.Value : Not,
                Deferrable);
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        /// <summary>
        /// Applies the replacer to each member in slot order and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateInitiallyDeferrable(
                ctx.Apply(Initially),
                ctx.Apply(Not),
                ctx.Apply(Deferrable));
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services => SparkLanguageServices.Instance;

        /// <summary>
        /// Reading SparkLanguageServices.InitToken makes that type's static initialization run;
        /// this explicit static constructor itself runs before the first instance or static member
        /// of the node is used.
        /// </summary>
        static SparkInitiallyDeferrable()
        {
            _ = InitToken = SparkLanguageServices.InitToken;
        }

        /// <summary>
        /// Error nodes come from the location-only constructor, which marks the node as an error,
        /// or from raw text; CreateBuilder makes the given node the new Builder's origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory1087 : Zenletia.Common.AST.Factory<SparkInitiallyDeferrable, Builder>
        {
            protected override SparkInitiallyDeferrable CreateErrorNode(ref LocationInfo location)
            {
                return new SparkInitiallyDeferrable(ref location);
            }

            protected override SparkInitiallyDeferrable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkInitiallyDeferrable(text);
            }

            public override Builder CreateBuilder(SparkInitiallyDeferrable node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// WriteChildren and CreateObject must handle the members in the same order, Initially,
        /// Not, Deferrable; changing one side without the other misreads the stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkInitiallyDeferrable>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SparkInitiallyDeferrable node, SerializerContext ctx)
            {
                node.Initially.Serialize(ctx);
                node.Not.Serialize(ctx);
                ctx.Write(node.Deferrable);
            }

            /// <summary>
            /// Deferrable is cast directly, so a stream entry of another reference type throws
            /// InvalidCastException here.
            /// </summary>
            protected override SparkInitiallyDeferrable CreateObject(SerializerContext ctx)
            {
                return new SparkInitiallyDeferrable(
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlNotKeywordBase>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    0
                );
            }
        }

        private const long uniqueKey = 638397907205808810L;

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkInitiallyDeferrable>
        {
            public Builder(SparkInitiallyDeferrable origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Initially.HasValue) { @initially = origin.Initially.HasValue; }
                    if (origin.Not.HasValue) { this.@not.Value = origin.Not.Value; }
                }
            }

            public override int TypeId => SparkConstants.InitiallyDeferrable;

            private bool? @initially;
            public bool? Initially { get => @initially; set { @initially = value; SetModified(); } }

            private Member<SqlNotKeywordBase> @not;
            public SqlNotKeywordBase Not { get => @not.Value; set { @not.SetValue(value, this); } }
            public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNotKeywordBase
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlNotKeywordBase, TNode, TBuilder>(factory, ref this.@not);
            }

            public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotKeywordBase
            {
                this.@not.SetBuilder(builder, this);
            }

            public MemberProxy<SqlNotKeywordBase> GetNotSlot()
            {
                return CreateMemberProxy<Builder, SqlNotKeywordBase>(this, builder => ref builder.@not);
            }

            protected override SparkInitiallyDeferrable BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(@initially, (Option<SqlNotKeywordBase>?)(this.@not.Builder?.Build() ?? this.@not.Value), CopyTrackerToken);
                }
                try
                {
                    return SparkEmit.Instance.InitiallyDeferrable(@initially, this.@not.Builder?.Build() ?? this.@not.Value, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
    /// <summary>
    /// Holds one required RELY or NORELY keyword in slot 0 and has no optional members.
    /// </summary>
    [Category("DDL", true, false)]
    [GrammarElement("ALTER TABLE column_constraint_characteristic", true, false)]
    public class SparkNoRelyConstraint : SparkCompound, ISqlConstraintCharacteristics
    {
        new public const string NodeName = "NoRelyConstraint";

        public SqlRelyNorelyKeyword RelyNorely;

        private static readonly Nil InitToken;

        private static Factory1088 factory;

        /// <summary>
        /// Validates inside the initializer, so a null keyword throws ArgumentNullException named
        /// "RelyNorely" before chaining to the unvalidated filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkNoRelyConstraint(SqlRelyNorelyKeyword relyNorely)
            : this(MemberValidation(relyNorely) ? relyNorely : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlRelyNorelyKeyword relyNorely)
        {
            string paramName = relyNorely == null ? "RelyNorely" : null;
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "SparkNoRelyConstraint must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SparkNoRelyConstraint(SqlRelyNorelyKeyword relyNorely, int __filler)
            : base(0)
        {
            RelyNorely = relyNorely;
        }

        [ExcludeFromCodeCoverage]
        internal SparkNoRelyConstraint(SqlRelyNorelyKeyword relyNorely, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(relyNorely) ? relyNorely : null)
        {
        }

        /// <summary>
        /// Passes isError false to the base, while the location-only constructor below passes true
        /// and yields an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkNoRelyConstraint(ref LocationInfo locationInfo, SqlRelyNorelyKeyword relyNorely)
            : base(ref locationInfo, false)
        {
            RelyNorely = relyNorely;
        }

        [ExcludeFromCodeCoverage]
        protected SparkNoRelyConstraint(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkNoRelyConstraint(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkNoRelyConstraint(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkNoRelyConstraint(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.NoRelyConstraint;

        /// <summary>
        /// Only index 0 is valid; any other index throws ArgumentException, matching SlotCount of
        /// 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(RelyNorely);
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SparkNoRelyConstraint, Builder> Factory => factory ?? (factory = new Factory1088());

        /// <summary>
        /// A null relyNorely keeps the existing keyword node; a value builds a new keyword through
        /// SqlEmit with default(Comments), so comments on the old keyword are not carried into the
        /// copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkNoRelyConstraint Copy(RelyNorelyKeyword? relyNorely = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SparkEmit.Instance.CreateNoRelyConstraint(
                relyNorely.HasValue ? SqlEmit.Instance.RelyNorelyKeyword(relyNorely.Value, default(Comments)) : RelyNorely);
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateNoRelyConstraint(
                ctx.Apply(RelyNorely));
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services => SparkLanguageServices.Instance;

        static SparkNoRelyConstraint()
        {
            _ = InitToken = SparkLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class Factory1088 : Zenletia.Common.AST.Factory<SparkNoRelyConstraint, Builder>
        {
            protected override SparkNoRelyConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new SparkNoRelyConstraint(ref location);
            }

            protected override SparkNoRelyConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkNoRelyConstraint(text);
            }

            public override Builder CreateBuilder(SparkNoRelyConstraint node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Writes and reads the single keyword through the filler constructor, so the write and
        /// read sides must stay in step.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkNoRelyConstraint>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SparkNoRelyConstraint node, SerializerContext ctx)
            {
                ctx.Write(node.RelyNorely);
            }

            protected override SparkNoRelyConstraint CreateObject(SerializerContext ctx)
            {
                return new SparkNoRelyConstraint(
                    (SqlRelyNorelyKeyword)ctx.Read(),
                    0
                );
            }
        }

        private const long uniqueKey = 638398043274168780L;

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkNoRelyConstraint>
        {
            /// <summary>
            /// Keeps only the origin keyword's kind, cast from its Kind value, and not the keyword
            /// node itself.
            /// </summary>
            public Builder(SparkNoRelyConstraint origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.relyNorely = (RelyNorelyKeyword)origin.RelyNorely.Kind;
                }
            }

            public override int TypeId => SparkConstants.NoRelyConstraint;

            private RelyNorelyKeyword relyNorely;
            public RelyNorelyKeyword RelyNorely { get => relyNorely; set { var _ = Origin; relyNorely = value; SetModified(); } }

            /// <summary>
            /// The stored kind is a non-nullable enum, so with an origin it always reaches Copy as
            /// a value and the keyword is rebuilt with default comments even if RelyNorely was
            /// never set. Without an origin, an unset builder emits default(RelyNorelyKeyword), and
            /// an ArgumentNullException from the emit call becomes the builder's missing-member
            /// exception.
            /// </summary>
            protected override SparkNoRelyConstraint BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.relyNorely, CopyTrackerToken);
                }
                try
                {
                    return SparkEmit.Instance.NoRelyConstraint(this.relyNorely, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

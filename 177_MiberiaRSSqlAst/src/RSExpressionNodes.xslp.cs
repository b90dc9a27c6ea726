/*
 * Defines the syntax tree nodes for a schema quota clause. RSQuotaClause pairs a quota keyword
 * with an option that is either RSQuotaSize (a signed number with an optional data unit) or
 * RSQuotaUnlimited (a single keyword). Each node follows the same pattern: validating constructors
 * that throw before the base constructor runs, unvalidated constructors with an int filler for the
 * serializer, error constructors, numbered child slots, a lazily created factory, a serializer
 * keyed by a fixed long, and a mutable Builder. Builders either copy their origin node with
 * changed members through Copy or ask RSEmit.Instance for a new node.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.Numerics;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Quota clause node with two required members; the option is typed by interface, so either
    /// RSQuotaSize or RSQuotaUnlimited can fill it.
    /// </summary>
    public class RSQuotaClause : RSCompound, ISqlCreateSchemaOption
    {
        public readonly RSKeyword Quota;
        public readonly IRSQuotaClauseOption QuotaOption;
        public const string NodeName = "QuotaClause";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer key for this node type, returned by the nested Serializer's Key; it must stay
        /// distinct from every other node's key and unchanged for data already written.
        /// </summary>
        private const long uniqueKey = 639276723833000371L;

        /// <summary>
        /// Validating constructor: MemberValidation runs inside the initializer argument, so a null
        /// member throws before the base constructor starts, and on success it returns true so
        /// quota passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSQuotaClause(RSKeyword quota, IRSQuotaClauseOption quotaOption)
            : this(MemberValidation(quota, quotaOption) ? quota : null, quotaOption, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSKeyword quota, IRSQuotaClauseOption quotaOption)
        {
            // Names the first null member found, checking Quota before QuotaOption; when both are
            // null, only "Quota" is reported.
            string missing = quota is null ? "Quota" : quotaOption is null ? "QuotaOption" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "RSQuotaClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns members without validation; the int parameter only separates this overload from
        /// the validating one, and the serializer's CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSQuotaClause(RSKeyword quota, IRSQuotaClauseOption quotaOption, int __filler)
            : base(0)
        {
            Quota = quota;
            QuotaOption = quotaOption;
        }

        /// <summary>
        /// Same null check as the first constructor, but the node also records the given source
        /// location and is marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSQuotaClause(RSKeyword quota, IRSQuotaClauseOption quotaOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(quota, quotaOption) ? quota : null, quotaOption)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSQuotaClause(ref LocationInfo locationInfo, RSKeyword quota, IRSQuotaClauseOption quotaOption)
            : base(ref locationInfo, false)
        {
            Quota = quota;
            QuotaOption = quotaOption;
        }

        /// <summary>
        /// Lets subclasses build a node from a location and an explicit error flag, leaving both
        /// members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSQuotaClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node that keeps raw text atoms instead of members; the factory's CreateErrorNode
        /// uses it and both fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSQuotaClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node with a location only: it passes true as the error flag, unlike the location
        /// constructor above, which passes false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSQuotaClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSQuotaClause(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.QuotaClause; }
        }

        /// <summary>
        /// Maps child positions to members: 0 is the Quota keyword filled as an atom, 1 is the
        /// option filled as a compound, and any other index throws. SlotCount must stay equal to
        /// the number of indexes handled here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Quota);
            }
            if (index == 1)
            {
                return slot.Fill((ICompound)QuotaOption);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSQuotaClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only the option can be replaced; Quota is always taken from this node. A null argument
        /// keeps the current option, so this method cannot clear it. The copy is registered through
        /// TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSQuotaClause Copy(IRSQuotaClauseOption quotaOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            RSQuotaClause copy = RSEmit.Instance.CreateQuotaClause(Quota, quotaOption ?? QuotaOption);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node through the emitter after the replacer context has been applied to
        /// each child, so a substituted keyword or option ends up in the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateQuotaClause(ctx.Apply<RSKeyword>(Quota), ctx.Apply<IRSQuotaClauseOption>(QuotaOption));
        }

        /// <summary>
        /// Supplies error nodes and builders for RSQuotaClause through the shared Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSQuotaClause, Builder>
        {
            protected override RSQuotaClause CreateErrorNode(ref LocationInfo location)
            {
                return new RSQuotaClause(ref location);
            }

            protected override RSQuotaClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSQuotaClause(text);
            }

            public override Builder CreateBuilder(RSQuotaClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so serialization can find this handler by
        /// its Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<RSQuotaClause>
        {
            public override long Key
            {
                get { return RSQuotaClause.uniqueKey; }
            }

            /// <summary>
            /// Writes Quota then QuotaOption; CreateObject reads them back in the same order, so
            /// the two methods must change together.
            /// </summary>
            protected override void WriteChildren(RSQuotaClause node, SerializerContext ctx)
            {
                ctx.Write<RSKeyword>(node.Quota);
                ctx.Write<IRSQuotaClauseOption>(node.QuotaOption);
            }

            /// <summary>
            /// Uses the filler constructor, so deserialized members are not null-checked.
            /// </summary>
            protected override RSQuotaClause CreateObject(SerializerContext ctx)
            {
                return new RSQuotaClause((RSKeyword)ctx.Read(), (IRSQuotaClauseOption)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSQuotaClause>
        {
            /// <summary>
            /// Holds either a finished option node or a nested builder for one.
            /// </summary>
            private BaseBuilder.Member<IRSQuotaClauseOption> quotaOption;

            /// <summary>
            /// With an origin, only the option is preloaded; the builder never holds the Quota
            /// keyword.
            /// </summary>
            public Builder(RSQuotaClause origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    quotaOption.Value = origin.QuotaOption;
                }
            }

            public override int TypeId
            {
                get { return RSConstants.QuotaClause; }
            }

            public IRSQuotaClauseOption QuotaOption
            {
                get { return quotaOption.Value; }
                // Null is rejected here, with the parameter name reported as "value".
                set { quotaOption.SetValue(value ?? throw new ArgumentNullException("value", "QuotaOption value can't be null."), this); }
            }

            /// <summary>
            /// Gets a builder made by the given factory and stores it in the quotaOption member, so
            /// BuildImpl picks up its result.
            /// </summary>
            public TBuilder GetQuotaOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, IRSQuotaClauseOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<IRSQuotaClauseOption, TNode, TBuilder>(factory, ref quotaOption);
            }

            /// <summary>
            /// Stores a child builder in place of a value; the cast only widens its node type to
            /// the option interface.
            /// </summary>
            public void SetQuotaOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, IRSQuotaClauseOption
            {
                quotaOption.SetBuilder((IAstBuilder<IRSQuotaClauseOption>)builder, this);
            }

            /// <summary>
            /// Exposes the quotaOption member by reference so callers can read or replace it
            /// through a proxy.
            /// </summary>
            public MemberProxy<IRSQuotaClauseOption> GetQuotaOptionSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, IRSQuotaClauseOption>(this, builder => ref builder.quotaOption);
            }

            /// <summary>
            /// With an origin the node is copied, keeping its Quota keyword and tracking the copy
            /// with CopyTrackerToken; without one, only the option and the builder's comments go to
            /// the emitter.
            /// </summary>
            protected override RSQuotaClause BuildImpl()
            {
                if (base.Origin is not null)
                {
                    return base.Origin.Copy(quotaOption.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    return RSEmit.Instance.QuotaClause(quotaOption.GetValue(), base.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Quota given as an amount: a required signed numeric literal and an optional data unit
    /// keyword.
    /// </summary>
    public class RSQuotaSize : RSCompound, IRSQuotaClauseOption
    {
        public readonly SqlSignedNumericLiteral Value;
        /// <summary>
        /// An empty Option means the clause carries no unit.
        /// </summary>
        public readonly Option<RSDataUnitKeyword> DataUnit;
        public const string NodeName = "QuotaSize";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723833002157L;

        [ExcludeFromCodeCoverage]
        internal RSQuotaSize(SqlSignedNumericLiteral value, Option<RSDataUnitKeyword> dataUnit)
            : this(MemberValidation(value) ? value : null, dataUnit, 0)
        {
        }

        /// <summary>
        /// Only Value is checked; DataUnit is an Option struct and needs no null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlSignedNumericLiteral value)
        {
            string missing = value is null ? "Value" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "RSQuotaSize must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected RSQuotaSize(SqlSignedNumericLiteral value, Option<RSDataUnitKeyword> dataUnit, int __filler)
            : base(0)
        {
            Value = value;
            DataUnit = dataUnit;
        }

        [ExcludeFromCodeCoverage]
        internal RSQuotaSize(SqlSignedNumericLiteral value, Option<RSDataUnitKeyword> dataUnit, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(value) ? value : null, dataUnit)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSQuotaSize(ref LocationInfo locationInfo, SqlSignedNumericLiteral value, Option<RSDataUnitKeyword> dataUnit)
            : base(ref locationInfo, false)
        {
            Value = value;
            DataUnit = dataUnit;
        }

        [ExcludeFromCodeCoverage]
        protected RSQuotaSize(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal RSQuotaSize(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal RSQuotaSize(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSQuotaSize(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.QuotaSize; }
        }

        /// <summary>
        /// Slot 0 is the numeric literal filled as a compound; slot 1 is filled through the
        /// Option's own Fill method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((ICompound)Value);
            }
            if (index == 1)
            {
                return DataUnit.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<RSQuotaSize, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// dataUnit is a nullable Option, so three cases differ: null, the default, keeps the
        /// current unit; a wrapped empty Option gives the copy no unit; a wrapped filled Option
        /// replaces it. A null value keeps the current literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSQuotaSize Copy(SqlSignedNumericLiteral value = null, Option<RSDataUnitKeyword>? dataUnit = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            RSQuotaSize copy = RSEmit.Instance.CreateQuotaSize(value ?? Value, dataUnit.HasValue ? dataUnit.Value : DataUnit);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The optional unit goes through the replacer like the required literal, and both
            // results are handed to the emitter.
            return RSEmit.Instance.CreateQuotaSize(ctx.Apply<SqlSignedNumericLiteral>(Value), ctx.Apply<RSDataUnitKeyword>(DataUnit));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSQuotaSize, Builder>
        {
            protected override RSQuotaSize CreateErrorNode(ref LocationInfo location)
            {
                return new RSQuotaSize(ref location);
            }

            protected override RSQuotaSize CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSQuotaSize(text);
            }

            public override Builder CreateBuilder(RSQuotaSize node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<RSQuotaSize>
        {
            public override long Key
            {
                get { return RSQuotaSize.uniqueKey; }
            }

            /// <summary>
            /// The literal is written through the context, while the unit is written by the
            /// Option's own Serialize; CreateObject reads them back in the same order, using
            /// Option.Read for the unit.
            /// </summary>
            protected override void WriteChildren(RSQuotaSize node, SerializerContext ctx)
            {
                ctx.Write<SqlSignedNumericLiteral>(node.Value);
                node.DataUnit.Serialize(ctx);
            }

            protected override RSQuotaSize CreateObject(SerializerContext ctx)
            {
                return new RSQuotaSize((SqlSignedNumericLiteral)ctx.Read(), Option<RSDataUnitKeyword>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSQuotaSize>
        {
            private BaseBuilder.Member<SqlSignedNumericLiteral> value;
            /// <summary>
            /// Plain field rather than a Member, so it cannot hold a child builder and its setter
            /// must call SetModified itself; null stands for no unit.
            /// </summary>
            private RSDataUnitKeyword dataUnit;

            public Builder(RSQuotaSize origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    value.Value = origin.Value;
                    // An empty DataUnit on the origin leaves this field null.
                    if (origin.DataUnit.HasValue)
                    {
                        dataUnit = origin.DataUnit.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return RSConstants.QuotaSize; }
            }

            public SqlSignedNumericLiteral Value
            {
                get { return value.Value; }
                set { this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this); }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSignedNumericLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSignedNumericLiteral, TNode, TBuilder>(factory, ref value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSignedNumericLiteral
            {
                value.SetBuilder((IAstBuilder<SqlSignedNumericLiteral>)builder, this);
            }

            public MemberProxy<SqlSignedNumericLiteral> GetValueSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlSignedNumericLiteral>(this, builder => ref builder.value);
            }

            public RSDataUnitKeyword DataUnit
            {
                get { return dataUnit; }
                set
                {
                    dataUnit = value;
                    base.SetModified();
                }
            }

            protected override RSQuotaSize BuildImpl()
            {
                if (base.Origin is not null)
                {
                    // The unit is cast to an Option and passed inside a nullable, so Copy always
                    // sees HasValue as true and uses the builder's unit. For example, setting
                    // DataUnit to null on a builder made from a node with a unit passes the
                    // converted null on instead of keeping the old unit.
                    return base.Origin.Copy(value.GetValue(), (Option<RSDataUnitKeyword>)dataUnit, base.CopyTrackerToken);
                }
                try
                {
                    // Unlike the other two builders, no comments are passed to the emitter here.
                    return RSEmit.Instance.QuotaSize(value.GetValue(), dataUnit);
                }
                catch (ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Quota option with no amount, holding one required keyword typed as PgKeyword rather than
    /// RSKeyword.
    /// </summary>
    public class RSQuotaUnlimited : RSCompound, IRSQuotaClauseOption
    {
        public readonly PgKeyword Unlimited;
        public const string NodeName = "QuotaUnlimited";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723833003712L;

        [ExcludeFromCodeCoverage]
        internal RSQuotaUnlimited(PgKeyword unlimited)
            : this(MemberValidation(unlimited) ? unlimited : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword unlimited)
        {
            string missing = unlimited is null ? "Unlimited" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "RSQuotaUnlimited must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected RSQuotaUnlimited(PgKeyword unlimited, int __filler)
            : base(0)
        {
            Unlimited = unlimited;
        }

        [ExcludeFromCodeCoverage]
        internal RSQuotaUnlimited(PgKeyword unlimited, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(unlimited) ? unlimited : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSQuotaUnlimited(ref LocationInfo locationInfo, PgKeyword unlimited)
            : base(ref locationInfo, false)
        {
            Unlimited = unlimited;
        }

        [ExcludeFromCodeCoverage]
        protected RSQuotaUnlimited(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal RSQuotaUnlimited(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal RSQuotaUnlimited(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSQuotaUnlimited(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.QuotaUnlimited; }
        }

        /// <summary>
        /// Only slot 0 exists, holding the keyword as an atom; SlotCount is 1 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Unlimited);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<RSQuotaUnlimited, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// No member can be changed, so the copy always reuses this node's keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSQuotaUnlimited Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            RSQuotaUnlimited copy = RSEmit.Instance.CreateQuotaUnlimited(Unlimited);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateQuotaUnlimited(ctx.Apply<PgKeyword>(Unlimited));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSQuotaUnlimited, Builder>
        {
            protected override RSQuotaUnlimited CreateErrorNode(ref LocationInfo location)
            {
                return new RSQuotaUnlimited(ref location);
            }

            protected override RSQuotaUnlimited CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSQuotaUnlimited(text);
            }

            public override Builder CreateBuilder(RSQuotaUnlimited node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<RSQuotaUnlimited>
        {
            public override long Key
            {
                get { return RSQuotaUnlimited.uniqueKey; }
            }

            /// <summary>
            /// Writes the single keyword; CreateObject reads it back through the unvalidated filler
            /// constructor.
            /// </summary>
            protected override void WriteChildren(RSQuotaUnlimited node, SerializerContext ctx)
            {
                ctx.Write<PgKeyword>(node.Unlimited);
            }

            protected override RSQuotaUnlimited CreateObject(SerializerContext ctx)
            {
                return new RSQuotaUnlimited((PgKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Holds no members; the builder never sets the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSQuotaUnlimited>
        {
            public Builder(RSQuotaUnlimited origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return RSConstants.QuotaUnlimited; }
            }

            /// <summary>
            /// With an origin the node is copied unchanged; without one, only the builder's
            /// comments are passed to the emitter.
            /// </summary>
            protected override RSQuotaUnlimited BuildImpl()
            {
                if (base.Origin is not null)
                {
                    return base.Origin.Copy(base.CopyTrackerToken);
                }
                try
                {
                    return RSEmit.Instance.QuotaUnlimited(base.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}

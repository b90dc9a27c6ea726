/*
 * Defines three syntax-tree node types for Snowflake SQL. The first is a schema option made of a
 * keyword, an operator and a literal. The other two are get and put options, each wrapping one
 * name-expression value. Each node checks its members in its internal constructors and exposes its
 * children by slot index. It can be rebuilt through Copy, Replace or a mutable Builder, all of
 * which go through SfEmit.Instance. A nested Serializer, exported for composition, writes the
 * children in slot order and reads them back in that same order, so the two sides must change
 * together.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    //SfMaxDataExtensionTime
    public class SfMaxDataExtensionTime : SqlCompound, ISqlCreateSchemaOption
    {
        /// <summary>
        /// Children are kept in the order the slots and the serializer use them: keyword at slot 0,
        /// operator at 1, literal at 2.
        /// </summary>
        public readonly SfKeyword MaxDataExtensionTimeInDays;
        public readonly SqlOperator Equal;
        public readonly SqlLiteral Days;
        public const string NodeName = "MaxDataExtensionTime";
        /// <summary>
        /// Assigned from SfLanguageServices.InitToken by the static constructor; every instance
        /// constructor reads and discards it, so SfLanguageServices is touched before any node of
        /// this type exists.
        /// </summary>
        private static readonly global::Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Filled lazily by the Factory property; the ??= is not synchronized, so concurrent first
        /// calls may each create a NodeFactory and the last assignment stays.
        /// </summary>
        private static NodeFactory? factory;
        /// <summary>
        /// Returned as the nested Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276724023049091L;

        static SfMaxDataExtensionTime()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument list, so the null check
        /// happens before any field is set. It either returns true or throws, so the null! branch
        /// is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfMaxDataExtensionTime(SfKeyword maxDataExtensionTimeInDays, SqlOperator equal, SqlLiteral days)
            : this(MemberValidation(maxDataExtensionTimeInDays, equal, days) ? maxDataExtensionTimeInDays : null!, equal, days, 0)
        {
        }

        /// <summary>
        /// Members are checked in declaration order, and only the first null is reported; with both
        /// equal and days null, the exception's parameter name is "Equal".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfKeyword maxDataExtensionTimeInDays, SqlOperator equal, SqlLiteral days)
        {
            string? missing = maxDataExtensionTimeInDays is null ? "MaxDataExtensionTimeInDays" : equal is null ? "Equal" : days is null ? "Days" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SfMaxDataExtensionTime must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only separates this overload from the validating one; it does no null
        /// check and is the path the serializer's CreateObject uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfMaxDataExtensionTime(SfKeyword maxDataExtensionTimeInDays, SqlOperator equal, SqlLiteral days, int __filler) : base(0)
        {
            _ = InitToken;
            MaxDataExtensionTimeInDays = maxDataExtensionTimeInDays;
            Equal = equal;
            Days = days;
        }

        /// <summary>
        /// Same validation as the three-argument constructor, then chains to the overload that
        /// records source location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfMaxDataExtensionTime(SfKeyword maxDataExtensionTimeInDays, SqlOperator equal, SqlLiteral days, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(maxDataExtensionTimeInDays, equal, days) ? maxDataExtensionTimeInDays : null!, equal, days)
        {
        }

        /// <summary>
        /// Passes false as isError, unlike the single-location constructor, which marks an error
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfMaxDataExtensionTime(ref LocationInfo locationInfo, SfKeyword maxDataExtensionTimeInDays, SqlOperator equal, SqlLiteral days) : base(ref locationInfo, false)
        {
            _ = InitToken;
            MaxDataExtensionTimeInDays = maxDataExtensionTimeInDays;
            Equal = equal;
            Days = days;
        }

        /// <summary>
        /// Leaves all three member fields null; any caller reading them on such a node gets null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfMaxDataExtensionTime(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node from raw text atoms with no members set; NodeFactory uses it for text
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfMaxDataExtensionTime(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location: isError is true and the member fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfMaxDataExtensionTime(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a plain atom; the member fields are left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfMaxDataExtensionTime(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Same constant as Builder.TypeId, which keeps node and builder identified as one kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.MaxDataExtensionTime;

        /// <summary>
        /// Maps slot indices to the fields in their fixed order and returns whatever slot.Fill
        /// returns. Any index other than 0, 1 or 2 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)MaxDataExtensionTimeInDays);
                case 1:
                    return slot.Fill((Atom)Equal);
                case 2:
                    return slot.Fill((Atom)Days);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Returns the shared NodeFactory, creating it on first use.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfMaxDataExtensionTime, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Only Days can be swapped; the keyword and operator are reused from this node, and a null
        /// days keeps the current literal. For example, Copy() with no arguments yields a node with
        /// the same three children, and TrackCopy records it against this node using the optional
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfMaxDataExtensionTime Copy(SqlLiteral? days = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var copy = SfEmit.Instance.CreateMaxDataExtensionTime(this.MaxDataExtensionTimeInDays, this.Equal, days ?? this.Days);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and builds a fresh node from
        /// the results; this node is not modified.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateMaxDataExtensionTime(ctx.Apply<SfKeyword>(MaxDataExtensionTimeInDays), ctx.Apply<SqlOperator>(Equal), ctx.Apply<SqlLiteral>(Days));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;

        /// <summary>
        /// Error nodes come from the isError constructors, so they carry no members; builders are
        /// seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfMaxDataExtensionTime, Builder>
        {
            protected override SfMaxDataExtensionTime CreateErrorNode(ref LocationInfo location)
            {
                return new SfMaxDataExtensionTime(ref location);
            }

            protected override SfMaxDataExtensionTime CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfMaxDataExtensionTime(text);
            }

            public override Builder CreateBuilder(SfMaxDataExtensionTime node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets a composition container find this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfMaxDataExtensionTime>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must stay keyword, operator, literal, because CreateObject reads values
            /// back positionally in that order.
            /// </summary>
            protected override void WriteChildren(SfMaxDataExtensionTime node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SfKeyword>(node.MaxDataExtensionTimeInDays);
                ctx.Write<SqlOperator>(node.Equal);
                ctx.Write<SqlLiteral>(node.Days);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the three Read calls consume values in the
            /// order WriteChildren wrote them; the filler constructor skips the null check.
            /// </summary>
            protected override SfMaxDataExtensionTime CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SfMaxDataExtensionTime((SfKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Only Days is editable here; the keyword and operator come either from the origin node or
        /// from SfEmit.Instance.MaxDataExtensionTime.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfMaxDataExtensionTime>
        {
            private SqlLiteral? days;

            /// <summary>
            /// With an origin, days starts as the origin's literal, so building without changes
            /// reproduces it.
            /// </summary>
            public Builder(SfMaxDataExtensionTime? origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    days = origin.Days;
                }
            }

            public override int TypeId => SfConstants.MaxDataExtensionTime;

            /// <summary>
            /// Null is rejected only when there is no origin. With an origin, null is stored, and
            /// BuildImpl's Copy then treats it as "keep the origin's Days". Every successful set
            /// calls SetModified.
            /// </summary>
            public SqlLiteral? Days
            {
                get => days;
                set
                {
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException(nameof(value), "Days value can't be null.");
                    }
                    days = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the result is a tracked copy carrying CopyTrackerToken. Without one,
            /// the emitter builds the node from days and Comments, and an ArgumentNullException it
            /// raises, such as when days was never set, is turned into the missing-member exception
            /// from GetMissingMemberException.
            /// </summary>
            protected override SfMaxDataExtensionTime BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(days, CopyTrackerToken);
                }
                try
                {
                    return SfEmit.Instance.MaxDataExtensionTime(days, Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }

    //SfNameExprGetOption
    public class SfNameExprGetOption : SfGetOption
    {
        /// <summary>
        /// The only child, exposed at slot 0.
        /// </summary>
        public readonly SqlNameExprValue Value;
        public const string NodeName = "NameExprGetOption";
        private static NodeFactory? factory;
        /// <summary>
        /// Returned as this type's Serializer Key.
        /// </summary>
        private const long uniqueKey = 639276724023050564L;

        /// <summary>
        /// Throws ArgumentNullException naming "Value" when value is null, before the chained
        /// constructor sets anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfNameExprGetOption(SqlNameExprValue value) : this(MemberValidation(value) ? value : null!, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlNameExprValue value)
        {
            string? missing = value is null ? "Value" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SfNameExprGetOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Skips validation; the serializer creates nodes through this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfNameExprGetOption(SqlNameExprValue value, int __filler) : base(0)
        {
            Value = value;
        }

        /// <summary>
        /// Validates, then records the location as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfNameExprGetOption(SqlNameExprValue value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : null!)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfNameExprGetOption(ref LocationInfo locationInfo, SqlNameExprValue value) : base(ref locationInfo, false)
        {
            Value = value;
        }

        /// <summary>
        /// Error-state constructor; Value stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfNameExprGetOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Text-based error node used by NodeFactory; Value stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfNameExprGetOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfNameExprGetOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfNameExprGetOption(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.NameExprGetOption;

        /// <summary>
        /// Only index 0 is valid; the child is passed to Fill as an ICompound rather than an Atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((ICompound)Value);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<SfNameExprGetOption, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Every argument, including the tracker source, is forwarded as is to Value.Copy, and the
        /// copied value is wrapped in a new option. The same token source is then used to track the
        /// wrapper, so both levels record their copies.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfNameExprGetOption Copy(SqlName? name = null, bool? equal = null, Option<SqlExpr>? value = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var copy = SfEmit.Instance.CreateNameExprGetOption(this.Value.Copy(name, equal, value, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds around the replaced child; the node itself is left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateNameExprGetOption(ctx.Apply<SqlNameExprValue>(Value));
        }

        /// <summary>
        /// Error nodes have no Value; builders start from the given node's Value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfNameExprGetOption, Builder>
        {
            protected override SfNameExprGetOption CreateErrorNode(ref LocationInfo location)
            {
                return new SfNameExprGetOption(ref location);
            }

            protected override SfNameExprGetOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfNameExprGetOption(text);
            }

            public override Builder CreateBuilder(SfNameExprGetOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfNameExprGetOption>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// One child, so CreateObject reads exactly one value back.
            /// </summary>
            protected override void WriteChildren(SfNameExprGetOption node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SqlNameExprValue>(node.Value);
            }

            /// <summary>
            /// Uses the non-validating overload, so a null read back is not rejected here.
            /// </summary>
            protected override SfNameExprGetOption CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SfNameExprGetOption((SqlNameExprValue)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The child is held in a BaseBuilder.Member, which can carry either a finished node or a
        /// nested builder installed through SetValueBuilder or GetValueBuilder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfNameExprGetOption>
        {
            private BaseBuilder.Member<SqlNameExprValue> value;

            public Builder(SfNameExprGetOption? origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    value.Value = origin.Value;
                }
            }

            public override int TypeId => SfConstants.NameExprGetOption;

            public SqlNameExprValue Value
            {
                get => value.Value;
                // Null is rejected whether or not there is an origin, unlike the Days setter on
                // SfMaxDataExtensionTime.Builder.
                set => this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
            }

            /// <summary>
            /// Passes the member field by ref so the base builder can store the child builder it
            /// hands back.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlNameExprValue
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlNameExprValue, TNode, TBuilder>(factory, ref value);
            }

            /// <summary>
            /// The cast is valid because TNode is constrained to SqlNameExprValue.
            /// </summary>
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameExprValue
            {
                value.SetBuilder((IAstBuilder<SqlNameExprValue>)builder, this);
            }

            /// <summary>
            /// The static lambda returns the field by ref, so the proxy can read and write it
            /// without capturing this builder in a closure.
            /// </summary>
            public MemberProxy<SqlNameExprValue> GetValueSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlNameExprValue>(this, static (Builder builder) => ref builder.value);
            }

            /// <summary>
            /// There is no origin shortcut here: every build goes through the emitter with
            /// value.GetValue(), and an ArgumentNullException becomes the missing-member exception.
            /// </summary>
            protected override SfNameExprGetOption BuildImpl()
            {
                try
                {
                    return SfEmit.Instance.NameExprGetOption(value.GetValue());
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }

    //SfNameExprPutOption
    public class SfNameExprPutOption : SfPutOption
    {
        /// <summary>
        /// Same single-child layout as the get option, but this type derives from SfPutOption.
        /// </summary>
        public readonly SqlNameExprValue Value;
        public const string NodeName = "NameExprPutOption";
        private static NodeFactory? factory;
        /// <summary>
        /// Key used by this type's Serializer.
        /// </summary>
        private const long uniqueKey = 639276724023052412L;

        /// <summary>
        /// Rejects a null value with ArgumentNullException naming "Value".
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfNameExprPutOption(SqlNameExprValue value) : this(MemberValidation(value) ? value : null!, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlNameExprValue value)
        {
            string? missing = value is null ? "Value" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SfNameExprPutOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The non-validating path, used when deserializing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfNameExprPutOption(SqlNameExprValue value, int __filler) : base(0)
        {
            Value = value;
        }

        /// <summary>
        /// Validates, then chains to the non-error location constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfNameExprPutOption(SqlNameExprValue value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : null!)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfNameExprPutOption(ref LocationInfo locationInfo, SqlNameExprValue value) : base(ref locationInfo, false)
        {
            Value = value;
        }

        /// <summary>
        /// Value remains null on nodes made through this or the other error constructors below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfNameExprPutOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfNameExprPutOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfNameExprPutOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfNameExprPutOption(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.NameExprPutOption;

        /// <summary>
        /// Any index but 0 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((ICompound)Value);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<SfNameExprPutOption, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Forwards the arguments and tracker source to Value.Copy, then tracks the new wrapper
        /// with the same source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfNameExprPutOption Copy(SqlName? name = null, bool? equal = null, Option<SqlExpr>? value = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var copy = SfEmit.Instance.CreateNameExprPutOption(this.Value.Copy(name, equal, value, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the context to Value and wraps the result in a new put option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateNameExprPutOption(ctx.Apply<SqlNameExprValue>(Value));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfNameExprPutOption, Builder>
        {
            protected override SfNameExprPutOption CreateErrorNode(ref LocationInfo location)
            {
                return new SfNameExprPutOption(ref location);
            }

            protected override SfNameExprPutOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfNameExprPutOption(text);
            }

            public override Builder CreateBuilder(SfNameExprPutOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfNameExprPutOption>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the single child; reading back expects exactly one value.
            /// </summary>
            protected override void WriteChildren(SfNameExprPutOption node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SqlNameExprValue>(node.Value);
            }

            protected override SfNameExprPutOption CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SfNameExprPutOption((SqlNameExprValue)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Starts from the origin's Value when given; the member can also hold a nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfNameExprPutOption>
        {
            private BaseBuilder.Member<SqlNameExprValue> value;

            public Builder(SfNameExprPutOption? origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    value.Value = origin.Value;
                }
            }

            public override int TypeId => SfConstants.NameExprPutOption;

            public SqlNameExprValue Value
            {
                get => value.Value;
                // Null throws ArgumentNullException even when the builder was seeded from an
                // origin.
                set => this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
            }

            /// <summary>
            /// The ref to the member field lets the base builder keep the returned child builder.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlNameExprValue
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlNameExprValue, TNode, TBuilder>(factory, ref value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameExprValue
            {
                value.SetBuilder((IAstBuilder<SqlNameExprValue>)builder, this);
            }

            /// <summary>
            /// The proxy gets at the field through a static ref-returning lambda, with no closure.
            /// </summary>
            public MemberProxy<SqlNameExprValue> GetValueSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlNameExprValue>(this, static (Builder builder) => ref builder.value);
            }

            /// <summary>
            /// Always builds through SfEmit.Instance.NameExprPutOption; a missing Value surfaces as
            /// the missing-member exception.
            /// </summary>
            protected override SfNameExprPutOption BuildImpl()
            {
                try
                {
                    return SfEmit.Instance.NameExprPutOption(value.GetValue());
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}

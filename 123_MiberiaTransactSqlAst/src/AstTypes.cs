/*
 * Defines two syntax-tree node types for external data source options: a pushdown option (keyword,
 * operator, on/off keyword) and a type option (keyword, operator, name). Each node checks at
 * construction that its three children are non-null. It exposes them in a fixed order, 0 to 2,
 * through GetSlot, and the serializer writes and reads them in that same order. Edits go through a
 * nested Builder: with an origin node, BuildImpl calls Copy, which reuses the keyword and
 * operator, swaps only the editable child and records the copy with TrackCopy; without one, it
 * asks TSqlEmit for a new node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Node for the pushdown option, made of a keyword, an operator and an on/off keyword; only the
    /// on/off part can be changed through Builder or Copy.
    /// </summary>
    public class TSqlExternalDataSourcePushdown : TSqlCompound, ITSqlExternalDataSourceOption
    {
        public readonly TSqlKeyword Pushdown;
        public readonly Miberia.AnsiSql.AST.SqlOperator Equals;
        public readonly Miberia.AnsiSql.AST.SqlOnOffKeyword OnOff;
        public new const string NodeName = "ExternalDataSourcePushdown";
        /// <summary>
        /// Set on first read of Factory and shared by every instance of this node type.
        /// </summary>
        static TSqlExternalDataSourcePushdown.NodeFactory factory;
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so the null check happens
        /// before any field is set; it either returns true or throws, so the default branch of the
        /// conditional is never taken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlExternalDataSourcePushdown(TSqlKeyword pushdown, Miberia.AnsiSql.AST.SqlOperator equals, Miberia.AnsiSql.AST.SqlOnOffKeyword onOff) : this(MemberValidation(pushdown, equals, onOff) ? pushdown : default(TSqlKeyword), equals, onOff, 0) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlKeyword pushdown, Miberia.AnsiSql.AST.SqlOperator equals, Miberia.AnsiSql.AST.SqlOnOffKeyword onOff)
        {
            // Reports only the first null child, checked in the order Pushdown, Equals, OnOff;
            // with pushdown set and both equals and onOff null, the exception names "Equals".
            var __memberNull__ = pushdown == null ? "Pushdown" : equals == null ? "Equals" : onOff == null ? "OnOff" : default;
            if (__memberNull__ != default)
                throw new System.ArgumentNullException(__memberNull__, $"{nameof(TSqlExternalDataSourcePushdown) } must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int parameter only separates this overload from the validating one; it skips
        /// the null check and is what the serializer calls after reading children back.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlExternalDataSourcePushdown(TSqlKeyword pushdown, Miberia.AnsiSql.AST.SqlOperator equals, Miberia.AnsiSql.AST.SqlOnOffKeyword onOff, int __filler) : base(0)
        {
            Pushdown = pushdown;
            Equals = equals;
            OnOff = onOff;
        }
        /// <summary>
        /// Same validation as the first constructor, but the node also keeps the supplied source
        /// location and is not marked as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlExternalDataSourcePushdown(TSqlKeyword pushdown, Miberia.AnsiSql.AST.SqlOperator equals, Miberia.AnsiSql.AST.SqlOnOffKeyword onOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(pushdown, equals, onOff) ? pushdown : default(TSqlKeyword), equals, onOff)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlExternalDataSourcePushdown(ref LocationInfo locationInfo, TSqlKeyword pushdown, Miberia.AnsiSql.AST.SqlOperator equals, Miberia.AnsiSql.AST.SqlOnOffKeyword onOff) : base(ref locationInfo, false)
        {
            Pushdown = pushdown;
            Equals = equals;
            OnOff = onOff;
        }
        /// <summary>
        /// Leaves all three children unset; the caller decides whether the node counts as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlExternalDataSourcePushdown(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Builds an error node from raw text atoms; NodeFactory uses this when the option could
        /// not be parsed into children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlExternalDataSourcePushdown(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Location-only error node: passes true for isError and leaves Pushdown, Equals and OnOff
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlExternalDataSourcePushdown(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlExternalDataSourcePushdown(PlainAtom node) : base(node)
        {
        }
        /// <summary>
        /// Numeric type id that Builder.TypeId also reports, tying builders to this node type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.ExternalDataSourcePushdown;
        /// <summary>
        /// Slot order 0 Pushdown, 1 Equals, 2 OnOff matches WriteChildren; any other index,
        /// including negative ones, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Pushdown);
                case 1: return slot.Fill(Equals);
                case 2: return slot.Fill(OnOff);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must stay equal to the number of cases GetSlot handles, since walkers are expected to
        /// ask for indexes 0 through SlotCount minus one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new static Factory<TSqlExternalDataSourcePushdown, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// A null onOff keeps the existing OnOff node; a value, e.g. On, is turned into a new
        /// keyword node by SqlEmit.OnOffKeyword, while Pushdown and Equals are reused unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlExternalDataSourcePushdown Copy(Miberia.AnsiSql.AST.OnOffKeyword? onOff = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var node = TSqlEmit.Instance.CreateExternalDataSourcePushdown(Pushdown, Equals, (onOff!=null ? Miberia.AnsiSql.AST.SqlEmit.Instance.OnOffKeyword(onOff.Value) : OnOff));
            // Records the link between this node and the copy, using the builder's token source
            // when one is given.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds the node from the replacement context's result for each child, in slot order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateExternalDataSourcePushdown(ctx.Apply(Pushdown), ctx.Apply(Equals), ctx.Apply(OnOff));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlExternalDataSourcePushdown, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads give placeholder nodes with null children, so callers
            /// must not assume the fields are set on an error node.
            /// </summary>
            protected override TSqlExternalDataSourcePushdown CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlExternalDataSourcePushdown(ref location);
            }
            protected override TSqlExternalDataSourcePushdown CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlExternalDataSourcePushdown(text);
            }
            public override Builder CreateBuilder(TSqlExternalDataSourcePushdown node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it can be discovered by export type
        /// without being registered by hand.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlExternalDataSourcePushdown>
        {
            /// <summary>
            /// Identifies this node type in serialized data; the two types in this file use
            /// different keys.
            /// </summary>
            public override long Key => uniqueKey;
            protected override void WriteChildren(TSqlExternalDataSourcePushdown node, SerializerContext ctx)
            {
                ctx.Write(node.Pushdown);
                ctx.Write(node.Equals);
                ctx.Write(node.OnOff);
            }
            /// <summary>
            /// Reads children in the order WriteChildren wrote them and uses the filler
            /// constructor, so a null read back is not rejected here.
            /// </summary>
            protected override TSqlExternalDataSourcePushdown CreateObject(SerializerContext ctx)
            {
                return new TSqlExternalDataSourcePushdown((TSqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(), (Miberia.AnsiSql.AST.SqlOnOffKeyword)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 639276723842125965L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlExternalDataSourcePushdown>
        {
            /// <summary>
            /// Holds only the enum value, not a node; Pushdown and Equals are not kept by the
            /// builder and come from Origin or from TSqlEmit.
            /// </summary>
            Miberia.AnsiSql.AST.OnOffKeyword onOff;
            public Builder(TSqlExternalDataSourcePushdown origin = null) : base(origin)
            {
                if ((origin != null))
                {
                    // Converts the existing keyword node's Kind back to the enum so that an
                    // unchanged builder rebuilds the same setting.
                    onOff = (Miberia.AnsiSql.AST.OnOffKeyword)origin.OnOff.Kind;
                }

            }

            public override int TypeId => TSqlConstants.ExternalDataSourcePushdown;

            public Miberia.AnsiSql.AST.OnOffKeyword OnOff
            {
                get
                {
                    return onOff;
                }

                set
                {
                    var __origin = Origin;
                    onOff = value;
                    // Marks the builder as changed after the new value is stored.
                    SetModified();
                }

            }

            /// <summary>
            /// With an origin, only OnOff is carried into the copy; without one, TSqlEmit creates
            /// the keyword and operator itself from the enum value and comments.
            /// </summary>
            protected override TSqlExternalDataSourcePushdown BuildImpl()
            {
                if ((Origin != null))
                {
                    return Origin.Copy(onOff, CopyTrackerToken);
                }

                try
                {
                    return TSqlEmit.Instance.ExternalDataSourcePushdown(onOff, Comments);
                }

                catch (System.ArgumentNullException e)
                {
                    // Turns a null-argument failure from TSqlEmit into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }

            }

        }

    }

    /// <summary>
    /// Node for the type option, made of a keyword, an operator and a name; only Value can be
    /// changed through Builder or Copy.
    /// </summary>
    public class TSqlExternalDataSourceType : TSqlCompound, ITSqlExternalDataSourceOption
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Type;
        public readonly Miberia.AnsiSql.AST.SqlOperator Equals;
        public readonly Miberia.AnsiSql.AST.SqlName Value;
        public new const string NodeName = "ExternalDataSourceType";
        /// <summary>
        /// Set on first read of Factory and shared by every instance of this node type.
        /// </summary>
        static TSqlExternalDataSourceType.NodeFactory factory;
        /// <summary>
        /// Runs the null check in the initializer before the fields are assigned; MemberValidation
        /// throws instead of returning false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlExternalDataSourceType(Miberia.AnsiSql.AST.SqlKeyword type, Miberia.AnsiSql.AST.SqlOperator equals, Miberia.AnsiSql.AST.SqlName value) : this(MemberValidation(type, equals, value) ? type : default(Miberia.AnsiSql.AST.SqlKeyword), equals, value, 0) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword type, Miberia.AnsiSql.AST.SqlOperator equals, Miberia.AnsiSql.AST.SqlName value)
        {
            // Reports only the first null child, in the order Type, Equals, Value; if type is
            // null, "Type" is named whatever the others are.
            var __memberNull__ = type == null ? "Type" : equals == null ? "Equals" : value == null ? "Value" : default;
            if (__memberNull__ != default)
                throw new System.ArgumentNullException(__memberNull__, $"{nameof(TSqlExternalDataSourceType) } must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter only picks this overload, which skips validation; the serializer uses
        /// it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlExternalDataSourceType(Miberia.AnsiSql.AST.SqlKeyword type, Miberia.AnsiSql.AST.SqlOperator equals, Miberia.AnsiSql.AST.SqlName value, int __filler) : base(0)
        {
            Type = type;
            Equals = equals;
            Value = value;
        }
        /// <summary>
        /// Validating constructor that also keeps a source location and marks the node as not an
        /// error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlExternalDataSourceType(Miberia.AnsiSql.AST.SqlKeyword type, Miberia.AnsiSql.AST.SqlOperator equals, Miberia.AnsiSql.AST.SqlName value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(type, equals, value) ? type : default(Miberia.AnsiSql.AST.SqlKeyword), equals, value)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlExternalDataSourceType(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword type, Miberia.AnsiSql.AST.SqlOperator equals, Miberia.AnsiSql.AST.SqlName value) : base(ref locationInfo, false)
        {
            Type = type;
            Equals = equals;
            Value = value;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlExternalDataSourceType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlExternalDataSourceType(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Location-only error node with isError true and all children null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlExternalDataSourceType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlExternalDataSourceType(PlainAtom node) : base(node)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.ExternalDataSourceType;
        /// <summary>
        /// Slot order 0 Type, 1 Equals, 2 Value matches WriteChildren; other indexes throw
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Type);
                case 1: return slot.Fill(Equals);
                case 2: return slot.Fill(Value);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new static Factory<TSqlExternalDataSourceType, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// A null value keeps the current Value node; otherwise the given name replaces it, while
        /// Type and Equals are reused.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlExternalDataSourceType Copy(Miberia.AnsiSql.AST.SqlName value = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var node = TSqlEmit.Instance.CreateExternalDataSourceType(Type, Equals, (value!=null ? value : Value));
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Passes each child through the replacement context and emits a new node from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateExternalDataSourceType(ctx.Apply(Type), ctx.Apply(Equals), ctx.Apply(Value));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlExternalDataSourceType, Builder>
        {
            protected override TSqlExternalDataSourceType CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlExternalDataSourceType(ref location);
            }
            protected override TSqlExternalDataSourceType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlExternalDataSourceType(text);
            }
            public override Builder CreateBuilder(TSqlExternalDataSourceType node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported through MEF so the serializer is discovered by export type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlExternalDataSourceType>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TSqlExternalDataSourceType node, SerializerContext ctx)
            {
                ctx.Write(node.Type);
                ctx.Write(node.Equals);
                ctx.Write(node.Value);
            }
            /// <summary>
            /// Reads in write order and skips null validation through the filler constructor.
            /// </summary>
            protected override TSqlExternalDataSourceType CreateObject(SerializerContext ctx)
            {
                return new TSqlExternalDataSourceType((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 639276723842127123L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlExternalDataSourceType>
        {
            /// <summary>
            /// Member wrapper that can hold either a finished name node or a nested builder for
            /// one.
            /// </summary>
            BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> value;
            public Builder(TSqlExternalDataSourceType origin = null) : base(origin)
            {
                if ((origin != null))
                {
                    // Starting from an existing node, the builder begins with that node's name so
                    // an unchanged build keeps it.
                    value.Value = origin.Value;
                }

            }

            public override int TypeId => TSqlConstants.ExternalDataSourceType;

            public Miberia.AnsiSql.AST.SqlName Value
            {
                get
                {
                    return value.Value;
                }

                set
                {
                    // Setting null throws at once rather than at build time.
                    this.value.SetValue(value ?? throw new System.ArgumentNullException("value", "Value value can't be null."), this);
                }

            }

            /// <summary>
            /// Returns a builder for the name made by the given factory and ties it to the value
            /// member, so edits through it reach this builder.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref value);
            }

            /// <summary>
            /// Puts a nested builder in place of a direct value for the name member.
            /// </summary>
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)where TNode : Miberia.AnsiSql.AST.SqlName
            {
                SetBuilder(builder, ref value);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetValueSlot()
            {
                // The static lambda returns a reference to the builder's own field, so the proxy
                // reads and writes the member in place, not a copy.
                return CreateMemberProxy(this, static (TSqlExternalDataSourceType.Builder builder) => ref builder.value);
            }

            /// <summary>
            /// Resolves the value member with GetValue, then copies the origin or emits a new node
            /// from it.
            /// </summary>
            protected override TSqlExternalDataSourceType BuildImpl()
            {
                if ((Origin != null))
                {
                    return Origin.Copy(value.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return TSqlEmit.Instance.ExternalDataSourceType(value.GetValue(), Comments);
                }

                catch (System.ArgumentNullException e)
                {
                    // Maps a null-argument failure from TSqlEmit, such as a name never set, to the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }

            }

        }

    }

}

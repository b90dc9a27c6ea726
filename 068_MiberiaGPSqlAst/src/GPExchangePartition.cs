/*
 * Models an exchange-partition clause as an immutable syntax-tree node with eight children in a
 * fixed order: the exchange keyword, an optional default keyword, the partition keyword, an
 * optional partition value, the with and table keywords, the table name and an optional validation
 * clause. The validating constructors check the five required children and then pass them to a
 * constructor that only assigns fields. The error constructors build placeholder nodes for the
 * factory. GetSlot, the serializer and Replace all walk the children in that same order, so the
 * order must stay aligned across them. The nested Builder edits only the four variable children
 * and builds a node either through Copy on its origin or through GPEmit.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


namespace Miberia.GP.Sql.Ast
{
    public class GPExchangePartition : GPPartitionAction
    {
        public readonly GPKeyword Exchange;
        /// <summary>
        /// Empty when the clause has no default keyword; Copy and the Builder treat its presence as
        /// a plain yes or no.
        /// </summary>
        public readonly Option<SqlKeyword> Default;
        public readonly SqlKeyword Partition;
        /// <summary>
        /// Optional; empty when no partition value was given.
        /// </summary>
        public readonly Option<GPAlterPartitionChoiceValue> Value;
        public readonly SqlKeyword With;
        public readonly SqlKeyword Table;
        public readonly SqlName TableName;
        /// <summary>
        /// Optional trailing validation clause; empty when absent.
        /// </summary>
        public readonly Option<GPWithWithoutValidation> WithWithout;

        /// <summary>
        /// Hides the base class's NodeName so this node type reports its own name.
        /// </summary>
        public new const string NodeName = "ExchangePartition";

        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        #region Constructors

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes
        /// exchange on. The trailing 0 selects the unchecked constructor below, which does the
        /// field assignment.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPExchangePartition(GPKeyword exchange, Option<SqlKeyword> @default, SqlKeyword partition, Option<GPAlterPartitionChoiceValue> value, SqlKeyword with, SqlKeyword table, SqlName tableName, Option<GPWithWithoutValidation> withWithout) : this(MemberValidation(exchange, partition, with, table, tableName)? exchange: null, @default, partition, value, with, table, tableName, withWithout, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(GPKeyword exchange, SqlKeyword partition, SqlKeyword with, SqlKeyword table, SqlName tableName)
        {
            // Checks the children in order and reports only the first null one; e.g. with both
            // partition and table null, the exception names Partition. Optional members are not
            // checked, since an empty Option stands for absence.
            var parameter = exchange == null ? "Exchange" : 
                partition == null ? "Partition" : 
                with == null ? "With" : 
                table == null ? "Table" : 
                tableName == null ? "TableName" :
                 null;
            if (parameter != null)
            {
                throw new ArgumentNullException(parameter, "GPExchangePartition must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused filler argument only gives this constructor a signature distinct from the
        /// validating one. It stores members without null checks, and the deserializer calls it
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPExchangePartition(GPKeyword exchange, Option<SqlKeyword> @default, SqlKeyword partition, Option<GPAlterPartitionChoiceValue> value, SqlKeyword with, SqlKeyword table, SqlName tableName, Option<GPWithWithoutValidation> withWithout, int __filler) : base(0)
        {
            Exchange = exchange;
            Default = @default;
            Partition = partition;
            Value = value;
            With = with;
            Table = table;
            TableName = tableName;
            WithWithout = withWithout;
        }

        /// <summary>
        /// Applies the same validation as the constructor above, but also records the source
        /// location through the location-carrying constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPExchangePartition(GPKeyword exchange, Option<SqlKeyword> @default, SqlKeyword partition, Option<GPAlterPartitionChoiceValue> value, SqlKeyword with, SqlKeyword table, SqlName tableName, Option<GPWithWithoutValidation> withWithout, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(exchange, partition, with, table, tableName) ? exchange : null, @default, partition, value, with, table, tableName, withWithout)
        {
        }

        /// <summary>
        /// Passes false for isError, marking this as a well-formed node with a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPExchangePartition(ref LocationInfo locationInfo, GPKeyword exchange, Option<SqlKeyword> @default, SqlKeyword partition, Option<GPAlterPartitionChoiceValue> value, SqlKeyword with, SqlKeyword table, SqlName tableName, Option<GPWithWithoutValidation> withWithout) : base(ref locationInfo, false)
        {
            Exchange = exchange;
            Default = @default;
            Partition = partition;
            Value = value;
            With = with;
            Table = table;
            TableName = tableName;
            WithWithout = withWithout;
        }

        /// <summary>
        /// Lets subclasses choose whether the located node is marked as an error; no children are
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPExchangePartition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it for text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPExchangePartition(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node that has only a location; all children stay unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPExchangePartition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPExchangePartition(PlainAtom node) : base(node)
        {
        }

        #endregion Constructors

        [ExcludeFromCodeCoverage]
        protected override int AstType => GPConstants.ExchangePartition;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Exchange);
                case 1:
                    return Default.Fill(ref slot);
                case 2:
                    return slot.Fill(Partition);
                case 3:
                    return Value.Fill(ref slot);
                case 4:
                    return slot.Fill(With);
                case 5:
                    return slot.Fill(Table);
                case 6:
                    return slot.Fill(TableName);
                case 7:
                    return WithWithout.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 8;

        [ExcludeFromCodeCoverage]
        public new static Zenletia.Common.AST.Factory<GPExchangePartition, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public GPExchangePartition Copy(bool? @default = null, Option<GPAlterPartitionChoiceValue>? value = null, SqlName tableName = null, Option<GPWithWithoutValidation>? withWithout = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = GPEmit.Instance.CreateExchangePartition(Exchange, @default.HasValue ? @default.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Default : (Option<SqlKeyword>)Option.Empty : Default, Partition, value?? Value, With, Table, tableName?? TableName, withWithout??WithWithout);
            // Links the copy to this node through the optional token source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with the replacer applied to every child, including the optional
            // ones, in slot order.
            return GPEmit.Instance.CreateExchangePartition(ctx.Apply(Exchange), ctx.Apply(Default), ctx.Apply(Partition), ctx.Apply(Value), ctx.Apply(With), ctx.Apply(Table), ctx.Apply(TableName), ctx.Apply(WithWithout));
        }

        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Zenletia.Common.AST.Factory<GPExchangePartition, Builder>
        {
            protected override GPExchangePartition CreateErrorNode(ref LocationInfo location)
            {
                return new GPExchangePartition(ref location);
            }

            protected override GPExchangePartition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new GPExchangePartition(text);
            }

            public override GPExchangePartition.Builder CreateBuilder(GPExchangePartition node)
            {
                return new GPExchangePartition.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPExchangePartition>
        {
            /// <summary>
            /// Returns the class-wide constant uniqueKey as this serializer's identifier.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(GPExchangePartition node, SerializerContext ctx)
            {
                // Writes the children in slot order; CreateObject reads them back in exactly this
                // order, so the two methods must change together.
                ctx.Write(node.Exchange);
                node.Default.Serialize(ctx);
                ctx.Write(node.Partition);
                node.Value.Serialize(ctx);
                ctx.Write(node.With);
                ctx.Write(node.Table);
                ctx.Write(node.TableName);
                node.WithWithout.Serialize(ctx);
            }

            protected override GPExchangePartition CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized nodes skip the null-member
                // validation.
                return new GPExchangePartition((GPKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), Option<GPAlterPartitionChoiceValue>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<GPWithWithoutValidation>.Read(ctx), 0)
                {
                };
            }
        }

        /// <summary>
        /// Serializer identifier returned by Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723827851761L;

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<GPExchangePartition>
        {
            /// <summary>
            /// Seeds the editable members from origin when one is given. Keyword children are not
            /// held here; they come from the origin at build time.
            /// </summary>
            public Builder(GPExchangePartition origin = default) : base(origin)
            {
                if (origin is object)
                {
                    // Sets the flag only when origin has the keyword; otherwise it stays null,
                    // which Copy treats as keep-current.
                    if (origin.Default.HasValue)
                    {
                        @default = origin.Default.HasValue;
                    }
                    if (origin.Value.HasValue)
                    {
                        value.Value = origin.Value.Value;
                    }
                    // TableName is required, so it is copied unconditionally.
                    tableName.Value = origin.TableName;
                    if (origin.WithWithout.HasValue)
                    {
                        withWithout.Value = origin.WithWithout.Value;
                    }
                }
            }

            public override int TypeId => GPConstants.ExchangePartition;

            /// <summary>
            /// Three states: true adds the default keyword, false removes it, and null leaves the
            /// origin's default keyword unchanged.
            /// </summary>
            bool? @default;

            public bool? Default
            {
                get
                {
                    return @default;
                }
                set
                {
                    @default = value;
                    // Marks the builder as modified; the other properties instead go through
                    // Member.SetValue with this builder.
                    SetModified();
                }
            }

            Member<GPAlterPartitionChoiceValue> value;

            public GPAlterPartitionChoiceValue Value
            {
                get
                {
                    return value.Value;
                }

                set
                {
                    this.value.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the value through the given factory; BuildImpl prefers
            /// that builder's output over a directly set value.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPAlterPartitionChoiceValue where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref value);
            }
            public GPAlterPartitionChoiceValue.Builder GetValueBuilder()
            {
                return GetValueBuilder(GPAlterPartitionChoiceValue.Factory);
            }
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPAlterPartitionChoiceValue
            {
                value.SetBuilder(builder, this);
            }
            public MemberProxy<GPAlterPartitionChoiceValue> GetValueSlot()
            {
                // Exposes the value member by reference so callers can read or replace it through
                // a proxy.
                return CreateMemberProxy(this, builder=> ref builder.value);
            }
            Member<SqlName> tableName;

            public SqlName TableName
            {
                get
                {
                    return tableName.Value;
                }

                set
                {
                    // TableName is required, so null is rejected here rather than at build time.
                    tableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableName value can't be null."), this);
                }
            }

            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref tableName);
            }
            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                tableName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetTableNameSlot()
            {
                return CreateMemberProxy(this, builder=> ref builder.tableName);
            }
            Member<GPWithWithoutValidation> withWithout;

            public GPWithWithoutValidation WithWithout
            {
                get
                {
                    return withWithout.Value;
                }

                set
                {
                    withWithout.SetValue(value, this);
                }
            }

            public TBuilder GetWithWithoutBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPWithWithoutValidation where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref withWithout);
            }
            public void SetWithWithoutBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPWithWithoutValidation
            {
                withWithout.SetBuilder(builder, this);
            }
            public MemberProxy<GPWithWithoutValidation> GetWithWithoutSlot()
            {
                return CreateMemberProxy(this, builder=> ref builder.withWithout);
            }
            /// <summary>
            /// With an origin, the node comes from Copy, which keeps the origin's keywords and
            /// tracks the copy. Without one, GPEmit creates the node from the four editable members
            /// and the builder's comments.
            /// </summary>
            protected override GPExchangePartition BuildImpl()
            {
                if (Origin is object)
                {
                    return Origin.Copy(@default, Option.New(value.Builder?.Build() ?? value.Value), tableName.GetValue(), Option.New(withWithout.Builder?.Build() ?? withWithout.Value), CopyTrackerToken);
                }
                try
                {
                    return GPEmit.Instance.ExchangePartition(tableName.GetValue(), @default, value.Builder?.Build() ?? value.Value, withWithout.Builder?.Build() ?? withWithout.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A missing required member surfaces from GPEmit as ArgumentNullException and
                    // is converted into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

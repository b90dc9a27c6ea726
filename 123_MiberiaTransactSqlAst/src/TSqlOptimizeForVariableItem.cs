/*
 * Represents one variable entry of a T-SQL OPTIMIZE FOR hint as an immutable syntax node with
 * three children: a variable name, an optional equals operator and a value that is either an
 * OPTIMIZE FOR UNKNOWN node or an expression. Nodes are made through constructors, the lazily
 * created Factory, Copy, Replace, the Serializer or the mutable Builder. Builder.BuildImpl either
 * copies its origin node with the changed members or asks TSqlEmit for a new node. Child order
 * (Variable, Equal, Value) is fixed across GetSlot, serialization and construction.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class TSqlOptimizeForVariableItem
        : TSqlCompound
    {
        public const string NodeName = "OptimizeForVariableItem";

        /// <summary>
        /// Checks for nulls before chaining to the unchecked protected constructor;
        /// MemberValidation returns true or throws, so the conditional always passes variable on,
        /// and the trailing 0 selects the overload that skips validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOptimizeForVariableItem(SqlName variable, Option<SqlOperator> equal, Choice<TSqlOptimizeForUnknown, SqlExpr> value)
            : this(
                MemberValidation(variable, value) ? variable : null,
                equal,
                value, 
                /*filler*/0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName variable, Choice<TSqlOptimizeForUnknown, SqlExpr> value)
        {
            // Variable is tested first, so when both members are null the exception names
            // "Variable". Equal is not checked because an empty Option is a valid absence of the
            // operator.
            string nullMember =
                (variable is null) ? "Variable" :
                (value.Value is null) ? "Value" :
                null;

            if (!(nullMember is null))
            {
                throw new System.ArgumentNullException(nullMember, "TSqlOptimizeForVariableItem must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter is ignored; it only gives this constructor a signature distinct from
        /// the internal one with the same three members, so callers such as the Serializer can
        /// bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForVariableItem(SqlName variable, Option<SqlOperator> equal, Choice<TSqlOptimizeForUnknown, SqlExpr> value, int __filler)
            : base(0)
        {
            this.Variable = variable;
            this.Equal = equal;
            this.Value = value;
        }

        /// <summary>
        /// Same null checks as the first constructor, but also records the source location of the
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOptimizeForVariableItem(SqlName variable, Option<SqlOperator> equal, Choice<TSqlOptimizeForUnknown, SqlExpr> value, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(variable, value) ? variable : null,
                equal, 
                value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForVariableItem(ref LocationInfo locationInfo, SqlName variable, Option<SqlOperator> equal, Choice<TSqlOptimizeForUnknown, SqlExpr> value)
            : base(ref locationInfo, isError: false)
        {
            this.Variable = variable;
            this.Equal = equal;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForVariableItem(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlOptimizeForVariableItem(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes isError true, so a node built from a location alone is an error node with no
        /// members set; NodeFactory uses it for error recovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlOptimizeForVariableItem(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForVariableItem(PlainAtom node) 
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.OptimizeForVariableItem;

        /// <summary>
        /// Slot indices map to children in declaration order and must agree with SlotCount; any
        /// index outside 0 to 2 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Variable);
                case 1: return this.Equal.Fill(ref slot);
                case 2: return this.Value.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Supplies error nodes and builders for this node type to generic code that works through
        /// Factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlOptimizeForVariableItem, TSqlOptimizeForVariableItem.Builder>
        {
            protected override TSqlOptimizeForVariableItem CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlOptimizeForVariableItem(ref location);
            }

            protected override TSqlOptimizeForVariableItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlOptimizeForVariableItem(text);
            }

            public override TSqlOptimizeForVariableItem.Builder CreateBuilder(TSqlOptimizeForVariableItem node)
            {
                return new TSqlOptimizeForVariableItem.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlOptimizeForVariableItem, TSqlOptimizeForVariableItem.Builder> Factory
        {
            // The factory is created on the first read and the same instance is returned
            // afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static TSqlOptimizeForVariableItem.NodeFactory factory;

        /// <summary>
        /// Each argument left at its default keeps the current member. For equal, null keeps
        /// this.Equal, true stores the Equal operator and false stores an empty Option; for value,
        /// a Kind of 0 keeps this.Value. For example, Copy(equal: false) yields a node with the
        /// same variable and value but no operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlOptimizeForVariableItem Copy(SqlName variable = null, bool? equal = default, Choice<TSqlOptimizeForUnknown, SqlExpr> value = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlOptimizeForVariableItem retVal = TSqlEmit.Instance.CreateOptimizeForVariableItem(
                variable ?? this.Variable,
                equal == null ? this.Equal : equal.Value ? (Option<SqlOperator>)(SqlOperator)Miberia.AnsiSql.AST.Operator.Equal : (Option<SqlOperator>)Option.Empty,
                value.Kind == 0 ? this.Value : value);
            // Links the new node to this one so copy tracking can relate them, using the given
            // token source if any.
            this.TrackCopy(retVal, trackerTokenSource);
            return retVal;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateOptimizeForVariableItem(
                ctx.Apply(this.Variable),
                ctx.Apply(this.Equal),
                ctx.Apply(this.Value));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<TSqlOptimizeForVariableItem>
        {
            /// <summary>
            /// Identifies this serializer's records so reading can dispatch to CreateObject.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TSqlOptimizeForVariableItem node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject, or the members
                // would be read into the wrong fields.
                ctx.Write(node.Variable);
                node.Equal.Serialize(ctx);
                node.Value.Serialize(ctx);
            }

            protected override TSqlOptimizeForVariableItem CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized members are not checked for null.
                return new TSqlOptimizeForVariableItem(
                    (SqlName)ctx.Read(),
                    Option<SqlOperator>.Read(ctx),
                    Choice<TSqlOptimizeForUnknown, SqlExpr>.Read(ctx), 
                    /*filler*/0);
            }
        }

        private const long uniqueKey = 639276723842337761L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlOptimizeForVariableItem>
        {
            /// <summary>
            /// Only a present operator is copied into equal, as true; when the origin has no
            /// operator, equal stays null, which Copy later reads as keeping the origin's Equal.
            /// </summary>
            public Builder(TSqlOptimizeForVariableItem origin = null): base(origin)
            {
                if (!(origin is null))
                {
                    variable.Value = origin.Variable;
                    if (origin.Equal.HasValue)
                    {
                        equal = origin.Equal.HasValue;
                    }
                    value = origin.Value;
                }
            }

            public override int TypeId => TSqlConstants.OptimizeForVariableItem;

            public SqlName Variable
            {
                get { return variable.Value; }

                set
                {
                    // Null is rejected here whether or not the builder has an origin.
                    variable.SetValue(value?? throw new System.ArgumentNullException(nameof(value), "Variable value can't be null."), this);
                }
            }
            private BaseBuilder.Member<SqlName> variable;

            public TBuilder GetVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
               return GetBuilder(factory, ref variable);
            }

            public void SetVariableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
            {
               variable.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetVariableSlot()
            {
                // Returns a proxy that reads and writes the variable member through a ref to this
                // builder's field.
                return CreateMemberProxy<Builder, SqlName>(this, (Builder self) => ref self.variable);
            }

            public bool? Equal
            {
                get { return equal; }
                
                set
                {
                    // Null means no change from the origin when building a copy; true and false
                    // are handled as in Copy.
                    equal = value;
                    SetModified();
                }
            }
            private bool? equal;

            public ChoiceBuilder<TSqlOptimizeForUnknown, SqlExpr> ValueBuilder
            {
                // Created on first use from the current value and kept until Value is assigned
                // again.
                get { return valueBuilder ?? (valueBuilder = CreateChoiceBuilder(this.value)); }
            }
            private ChoiceBuilder<TSqlOptimizeForUnknown, SqlExpr> valueBuilder;

            public Choice<TSqlOptimizeForUnknown, SqlExpr> Value
            {
                get { return value; }

                set
                {
                    // Null is allowed only when the builder has an origin, where Copy then keeps
                    // the origin's value according to its Kind rule.
                    if (this.Origin is null && value.Value is null)
                    {
                        throw new System.ArgumentNullException(nameof(value), "Value value can't be null.");
                    }
                    this.value = value;
                    SetModified();
                    // Dropping the choice builder makes BuildImpl use the assigned value instead
                    // of stale builder contents.
                    valueBuilder = null;
                }
            }
            private Choice<TSqlOptimizeForUnknown, SqlExpr> value;

            protected override TSqlOptimizeForVariableItem BuildImpl()
            {
                // With an origin the result is a copy, so members the caller never set fall back
                // to the origin's values.
                if (!(this.Origin is null))
                {
                    TSqlOptimizeForVariableItem origin = this.Origin;
                    SqlName variable = this.variable.GetValue();
                    bool? equal = this.equal;
                    Choice<TSqlOptimizeForUnknown, SqlExpr> value;
                    if (!(this.valueBuilder is null))
                    {
                        // The built choice is also stored back into value, so later reads of Value
                        // see what was built.
                        value = this.value = this.valueBuilder.Build();
                    }
                    else
                    {
                        value = this.value;
                    }
                    return origin.Copy(variable, equal, value, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        TSqlEmit emitter = TSqlEmit.Instance;
                        SqlName variable = this.variable.GetValue();
                        Choice<TSqlOptimizeForUnknown, SqlExpr> value;
                        if (!(this.valueBuilder is null))
                        {
                            value = this.value = this.valueBuilder.Build();
                        }
                        else
                        {
                            value = this.value;
                        }
                        // Without an origin every member must be given; the emitter also receives
                        // the builder's comments.
                        return emitter.OptimizeForVariableItem(variable, value, equal, this.Comments);
                    }
                    catch (System.ArgumentNullException exn)
                    {
                        // A null member found by the emitter is rethrown as the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(exn);
                    }
                }
            }
        }

        /// <summary>
        /// Never null on nodes built through the validating constructors; the filler and error
        /// constructors do not check it.
        /// </summary>
        public readonly SqlName Variable;
        /// <summary>
        /// Empty when the entry has no equals operator.
        /// </summary>
        public readonly Option<SqlOperator> Equal;
        public readonly Choice<TSqlOptimizeForUnknown, SqlExpr> Value;
    }
}

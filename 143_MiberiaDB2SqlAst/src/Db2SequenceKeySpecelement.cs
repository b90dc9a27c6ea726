/*
 * Defines an immutable syntax-tree node with five children: a column name, a starting clause, an
 * optional literal, an ending clause and a second literal. The internal constructors reject null
 * required members before storing them; the protected ones store values unchecked or build error
 * nodes with no members. GetSlot, SlotCount and the Serializer all use one child order, 0 to 4,
 * which must stay aligned. Copy, Replace and the nested Builder make new nodes through Db2Emit
 * rather than changing this one. The Builder either copies an origin node or emits a fresh one,
 * and turns a null-argument failure into a missing-member exception.
 */
#pragma warning disable 1591 // Missing XML comment
#nullable enable

using System;
using System.Collections.Immutable;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{


#region Nodes
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Db2SequenceKeySpecElement: Db2Compound
    {

        public readonly SqlName ColumnName;
        public readonly Db2StartingClause SequenceStarting;
        /// <summary>
        /// Constant is the only child wrapped in Option, so it may be absent; MemberValidation
        /// never checks it, while the other four are required.
        /// </summary>
        public readonly Option<SqlLiteralExpr> Constant;
        public readonly Db2EndingClause SequenceEnding;
        public readonly SqlLiteralExpr Constant2;

        public const string NodeName = "SequenceKeySpecElement";


        
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to identify this node type.
        /// </summary>
        const long uniqueKey = 639276723740195185;

        /// <summary>
        /// Validation runs inside the constructor-chaining argument, so it happens before any base
        /// constructor runs. MemberValidation either throws or returns true, so columnName always
        /// passes through unchanged. The trailing 0 only selects the protected overload that takes
        /// __filler.
        /// </summary>
        internal Db2SequenceKeySpecElement(SqlName columnName, Db2StartingClause sequenceStarting, Option<SqlLiteralExpr> constant, Db2EndingClause sequenceEnding, SqlLiteralExpr constant2):
            this(
                MemberValidation(columnName, sequenceStarting, sequenceEnding, constant2) ? columnName : null
                , sequenceStarting
                , constant
                , sequenceEnding
                , constant2
                , 0)
        {
        }

        /// <summary>
        /// Checks the members in a fixed order and reports only the first null one. For example, if
        /// sequenceStarting and constant2 are both null, the exception names SequenceStarting.
        /// </summary>
        private static bool MemberValidation(SqlName columnName, Db2StartingClause sequenceStarting, Db2EndingClause sequenceEnding, SqlLiteralExpr constant2)
        {
            var emptyMember = columnName is null ? nameof(ColumnName)
                            : sequenceStarting is null ? nameof(SequenceStarting)
                            : sequenceEnding is null ? nameof(SequenceEnding)
                            : constant2 is null ? nameof(Constant2)
                            : null;
            if (emptyMember != null)
                throw new ArgumentNullException(emptyMember, "Db2SequenceKeySpecElement must not contain null members.");

            return true;
        }



        /// <summary>
        /// Stores the members without validation and passes base(0). Serializer.CreateObject uses
        /// this overload, so deserialized nodes skip the null checks.
        /// </summary>
        protected Db2SequenceKeySpecElement(SqlName columnName, Db2StartingClause sequenceStarting, Option<SqlLiteralExpr> constant, Db2EndingClause sequenceEnding, SqlLiteralExpr constant2, int __filler)
        : base(0)
        {
            
            this.ColumnName = columnName;
            this.SequenceStarting = sequenceStarting;
            this.Constant = constant;
            this.SequenceEnding = sequenceEnding;
            this.Constant2 = constant2;
        }

        /// <summary>
        /// Same validation as the location-free overload, then stores the members together with the
        /// given source location.
        /// </summary>
        internal Db2SequenceKeySpecElement(SqlName columnName, Db2StartingClause sequenceStarting, Option<SqlLiteralExpr> constant, Db2EndingClause sequenceEnding, SqlLiteralExpr constant2, ref LocationInfo locationInfo):
            this(
                ref locationInfo,
                MemberValidation(columnName, sequenceStarting, sequenceEnding, constant2) ? columnName : null,
                sequenceStarting,
                constant,
                sequenceEnding,
                constant2)
        {}

        /// <summary>
        /// Passes false for the error flag, so a node built with members is marked as a normal
        /// node.
        /// </summary>
        protected Db2SequenceKeySpecElement(ref LocationInfo locationInfo, SqlName columnName, Db2StartingClause sequenceStarting, Option<SqlLiteralExpr> constant, Db2EndingClause sequenceEnding, SqlLiteralExpr constant2)
        : base(ref locationInfo, false)
        {
            
            this.ColumnName = columnName;
            this.SequenceStarting = sequenceStarting;
            this.Constant = constant;
            this.SequenceEnding = sequenceEnding;
            this.Constant2 = constant2;
        }
        
        /// <summary>
        /// The caller picks the error flag, and no member fields are set, so all children keep
        /// their default values.
        /// </summary>
        protected Db2SequenceKeySpecElement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Error node built from raw text. NodeFactory.CreateErrorNode(text) calls it, and every
        /// child stays null or default.
        /// </summary>
        protected internal Db2SequenceKeySpecElement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node that has only a location, with the error flag set to true.
        /// NodeFactory.CreateErrorNode(location) uses it.
        /// </summary>
        protected internal Db2SequenceKeySpecElement(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
            
        }

        /// <summary>
        /// Built from a single atom; no child fields are assigned.
        /// </summary>
        protected Db2SequenceKeySpecElement(PlainAtom node)
            : base(node)
        {
            
        }

        protected override int AstType
        {
            get
            {
                return Db2Constants.SequenceKeySpecElement;
            }
        }

        /// <summary>
        /// Index order matches the constructor parameters, the Serializer and SlotCount. Constant
        /// is an Option, so it fills the slot through its own Fill method instead of slot.Fill. Any
        /// index outside 0 to 4, for example 5, throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch( index )
            {
                case 0:
                    return slot.Fill(this.ColumnName);
                case 1:
                    return slot.Fill(this.SequenceStarting);
                case 2:
                    return this.Constant.Fill(ref slot);
                case 3:
                    return slot.Fill(this.SequenceEnding);
                case 4:
                    return slot.Fill(this.Constant2);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases GetSlot handles, 0 to 4.
                return 5;
            }
        }

        public static Factory<Db2SequenceKeySpecElement, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument means "keep this node's value", so Copy cannot clear a required member.
        /// For constant, a null Nullable means "keep", while any supplied Option, even an empty
        /// one, replaces it. For example, Copy(columnName: n) returns a node with n and the other
        /// four children from this node. TrackCopy then records the copy against the given token
        /// source.
        /// </summary>
        public Db2SequenceKeySpecElement Copy(SqlName columnName = null, Db2StartingClause sequenceStarting = null, Option<SqlLiteralExpr>? constant = default, Db2EndingClause sequenceEnding = null, SqlLiteralExpr constant2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2SequenceKeySpecElement node = Db2Emit.Instance.CreateSequenceKeySpecElement(
                columnName ?? this.ColumnName
                , sequenceStarting ?? this.SequenceStarting
                , constant.HasValue? constant.Value : this.Constant
                , sequenceEnding ?? this.SequenceEnding
                , constant2 ?? this.Constant2);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the replacer to each child in slot order and builds a new node from the results.
        /// This node is left unchanged.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateSequenceKeySpecElement(
                ctx.Apply(ColumnName), ctx.Apply(SequenceStarting), ctx.Apply(Constant), ctx.Apply(SequenceEnding), ctx.Apply(Constant2));
        }
        
        /// <summary>
        /// Gives the generic factory machinery a way to make error nodes and builders for this node
        /// type.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<Db2SequenceKeySpecElement, Builder>
        {

            protected override Db2SequenceKeySpecElement CreateErrorNode(ref LocationInfo location)
            {
                return new Db2SequenceKeySpecElement(ref location);
            }

            protected override Db2SequenceKeySpecElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2SequenceKeySpecElement(text);
            }

            public override Builder CreateBuilder(Db2SequenceKeySpecElement node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as a serializer delegate and identified by uniqueKey.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<Db2SequenceKeySpecElement>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must exactly match the read order in CreateObject; Constant
            /// serializes itself so an absent value can be written.
            /// </summary>
            protected override void WriteChildren(Db2SequenceKeySpecElement node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.ColumnName);
                ctx.Write(node.SequenceStarting);
                node.Constant.Serialize(ctx);
                ctx.Write(node.SequenceEnding);
                ctx.Write(node.Constant2);
            }

            /// <summary>
            /// Reads the children in write order and uses the unvalidated constructor, selected by
            /// the trailing 0.
            /// </summary>
            protected override Db2SequenceKeySpecElement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2SequenceKeySpecElement(
                    (SqlName)ctx.Read()
                    , (Db2StartingClause)ctx.Read()
                    , Option<SqlLiteralExpr>.Read(ctx)
                    , (Db2EndingClause)ctx.Read()
                    , (SqlLiteralExpr)ctx.Read()
                    , 0);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<Db2SequenceKeySpecElement>
        {
            /// <summary>
            /// Seeds each member from the origin. Constant is set only when the origin has one, so
            /// otherwise the builder's constant stays unset.
            /// </summary>
            public Builder(Db2SequenceKeySpecElement origin = null):
                base(origin)
            {
                if (origin is not null)
                {
                    columnName.Value = origin.ColumnName;
                    sequenceStarting.Value = origin.SequenceStarting;
                    if (origin.Constant.HasValue)
                        constant.Value = origin.Constant.Value;
                    sequenceEnding.Value = origin.SequenceEnding;
                    constant2.Value = origin.Constant2;
                }
            }

            public override int TypeId { get { return Db2Constants.SequenceKeySpecElement; } }



            Member<SqlName> columnName;
            public SqlName ColumnName
            {
                get { return columnName.Value; }
                // Required members reject null in their setters; only the Constant setter accepts
                // null.
                set { columnName.SetValue(value ?? throw new ArgumentNullException("value", "ColumnName value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for this member; BuildImpl later prefers that builder's
            /// output for some members.
            /// </summary>
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref columnName);
            }

            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.columnName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                // The proxy reaches the member by reference, so changes through it land in this
                // builder.
                return CreateMemberProxy(this, static builder => ref builder.columnName);
            }

            Member<Db2StartingClause> sequenceStarting;
            public Db2StartingClause SequenceStarting
            {
                get { return sequenceStarting.Value; }
                set { sequenceStarting.SetValue(value ?? throw new ArgumentNullException("value", "SequenceStarting value can't be null."), this); }
            }

            public TBuilder GetSequenceStartingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2StartingClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref sequenceStarting);
            }

            public void SetSequenceStartingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2StartingClause
            {
                this.sequenceStarting.SetBuilder(builder, this);
            }

            public MemberProxy<Db2StartingClause> GetSequenceStartingSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.sequenceStarting);
            }

            Member<SqlLiteralExpr> constant;
            public SqlLiteralExpr Constant
            {
                get { return constant.Value; }
                // No null check, because Constant is optional in the node.
                set { constant.SetValue(value, this); }
            }

            public TBuilder GetConstantBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref constant);
            }

            public void SetConstantBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
            {
                this.constant.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLiteralExpr> GetConstantSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.constant);
            }

            Member<Db2EndingClause> sequenceEnding;
            public Db2EndingClause SequenceEnding
            {
                get { return sequenceEnding.Value; }
                set { sequenceEnding.SetValue(value ?? throw new ArgumentNullException("value", "SequenceEnding value can't be null."), this); }
            }

            public TBuilder GetSequenceEndingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2EndingClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref sequenceEnding);
            }

            public void SetSequenceEndingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2EndingClause
            {
                this.sequenceEnding.SetBuilder(builder, this);
            }

            public MemberProxy<Db2EndingClause> GetSequenceEndingSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.sequenceEnding);
            }

            Member<SqlLiteralExpr> constant2;
            public SqlLiteralExpr Constant2
            {
                get { return constant2.Value; }
                set { constant2.SetValue(value ?? throw new ArgumentNullException("value", "Constant2 value can't be null."), this); }
            }

            public TBuilder GetConstant2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref constant2);
            }

            public void SetConstant2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
            {
                this.constant2.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLiteralExpr> GetConstant2Slot()
            {
                return CreateMemberProxy(this, static builder => ref builder.constant2);
            }

            /// <summary>
            /// With an origin, it builds through Copy, so children that were not changed are
            /// carried over. For sequenceStarting and constant, a nested builder's Build result is
            /// used before the stored value; the other members go through GetValue. Constant is
            /// always passed as an explicit Option, so Copy uses it instead of the origin's value.
            /// </summary>
            protected override Db2SequenceKeySpecElement BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(columnName.GetValue()
                                        , sequenceStarting.Builder?.Build() ?? sequenceStarting.Value
                                        , Option.New(constant.Builder?.Build() ?? constant.Value)
                                        , sequenceEnding.GetValue()
                                        , constant2.GetValue()
                                        , CopyTrackerToken);
                }
                try
                {
                    // Without an origin, Db2Emit.SequenceKeySpecElement takes its arguments in a
                    // different order from the node's slots: column name, ending, constant2,
                    // starting, constant. A null required member raises ArgumentNullException,
                    // which is converted into a missing-member exception.
                    return Db2Emit.Instance.SequenceKeySpecElement(columnName.GetValue(), sequenceEnding.GetValue(), constant2.GetValue(), sequenceStarting.Builder?.Build() ?? sequenceStarting.Value, constant.Builder?.Build() ?? constant.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
#endregion
}
#pragma warning restore 1591 // Missing XML comment

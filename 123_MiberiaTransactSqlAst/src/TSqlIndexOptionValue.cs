/*
 * Models a T-SQL index option written as a name, an equals operator and an expression value, as an
 * immutable syntax-tree node with three children. Its validating constructors reject null
 * children, while the serializer and the error-node paths use overloads that skip that check.
 * Visitors see the children through numbered slots, and the serializer, Copy and Replace all
 * handle them in one order: name, operator, value. The nested Builder holds the name and the value
 * either as nodes or as nested builders and turns them into a node through Copy or the emitter.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// An index option whose value is any SQL expression rather than only ON or OFF; the fields are
    /// readonly, so a change produces a new node.
    /// </summary>
    public class TSqlIndexOptionValue : TSqlIndexOption
    {
        /// <summary>
        /// Children in slot order; the validating constructors guarantee they are non-null, while
        /// error nodes leave all three null.
        /// </summary>
        public readonly SqlName IndexOption;
        public readonly SqlOperator Equal;
        public readonly SqlExpr Value;

        /// <summary>
        /// Hides the base NodeName with this node kind's own name.
        /// </summary>
        public new const string NodeName = "IndexOptionValue";

        #region Constructors

        /// <summary>
        /// Calls MemberValidation as an argument of the chained constructor, so null members throw
        /// before any field is set; the call yields true, which keeps indexOption unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlIndexOptionValue(SqlName indexOption, SqlOperator equal, SqlExpr value)
            :this(MemberValidation(indexOption, equal, value) ? indexOption : null, equal, value, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlName indexOption, SqlOperator equal, SqlExpr value)
        {
            // Only the first null member in field order is reported; for example, with indexOption
            // set but both equal and value null, the exception names Equal.
            string memberName = indexOption == null ? TSqlIndexOption.NodeName 
                : equal == null ? nameof(Equal) 
                : value == null ? nameof(Value) 
                : null;

            if (memberName is not null)
                throw new System.ArgumentNullException(memberName, "TSqlIndexOptionValue must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the validating one; it does no
        /// null check, so serialized children are stored as they are read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionValue(SqlName indexOption, SqlOperator equal, SqlExpr value, int __filler)
            : base(0)
        {
            this.IndexOption = indexOption;
            this.Equal = equal;
            this.Value = value;
        }

        /// <summary>
        /// Validates like the plain constructor and also records the source location, which reaches
        /// the base with the error flag set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlIndexOptionValue(SqlName indexOption, SqlOperator equal, SqlExpr value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(indexOption, equal, value) ? indexOption : null, equal, value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionValue(
            ref LocationInfo locationInfo,
            SqlName indexOption, SqlOperator equal, SqlExpr value)
            : base(ref locationInfo, false)
        {
            this.IndexOption = indexOption;
            this.Equal = equal;
            this.Value = value;
        }

        /// <summary>
        /// Lets a subclass create a located node without children and choose whether it counts as
        /// an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text for the factory; no children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlIndexOptionValue(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location: the base receives true as the error flag, and the children
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlIndexOptionValue(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionValue(PlainAtom node)
            : base(node)
        { }

        #endregion

        /// <summary>
        /// Same constant as Builder.TypeId, so parsed nodes and built nodes report the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.IndexOptionValue; } }

        #region Visiting

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots 0, 1 and 2 map to name, operator and value, in line with SlotCount and the
            // serializer order; any other index throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(IndexOption);
                case 1: return slot.Fill(Equal);
                case 2: return slot.Fill(Value);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion

        #region Factory
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlIndexOptionValue, TSqlIndexOptionValue.Builder> Factory
        {
            get
            {
                // The factory is created on first access and then returned on later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Supplies error nodes and builders to the generic factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlIndexOptionValue, TSqlIndexOptionValue.Builder>
        {
            protected override TSqlIndexOptionValue CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlIndexOptionValue(ref location);
            }

            protected override TSqlIndexOptionValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlIndexOptionValue(text);
            }

            public override TSqlIndexOptionValue.Builder CreateBuilder(TSqlIndexOptionValue node)
            {
                return new TSqlIndexOptionValue.Builder(node);
            }
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Returned as the serializer Key so that stored data can be matched to this node type.
        /// </summary>
        const long uniqueKey = 639283858058703102L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<TSqlIndexOptionValue>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlIndexOptionValue node, SerializerContext ctx)
            {
                ctx.Write(node.IndexOption);
                ctx.Write(node.Equal);
                ctx.Write(node.Value);
            }

            protected override TSqlIndexOptionValue CreateObject(SerializerContext ctx)
            {
                // The three Read calls run left to right and so match the write order of name,
                // operator, value; the filler constructor accepts them without validation.
                return new TSqlIndexOptionValue((SqlName)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
        #endregion

        #region Copy method

        [ExcludeFromCodeCoverage]
        public TSqlIndexOptionValue Copy(SqlName? indexOption = null, SqlExpr ?value = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateIndexOptionValue(
                indexOption ?? IndexOption,
                Equal,
                value ?? Value
            );

            // Records the copy against the tracker token source, if one is given.
            TrackCopy(result, trackerTokenSource);

            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over every child in slot order and builds a new node from what it
            // returns.
            return TSqlEmit.Instance.CreateIndexOptionValue(
                ctx.Apply(IndexOption), 
                ctx.Apply(Equal), 
                ctx.Apply(Value)
            ); ;
        }
        #endregion

        #region Builder
        /// <summary>
        /// A mutable counterpart that starts empty or from an origin node; BuildImpl copies the
        /// origin when there is one and otherwise emits a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlIndexOptionValue>
        {
            /// <summary>
            /// Each member holds either a finished node or a nested builder that produces one.
            /// </summary>
            Member<SqlName> indexOption;
            Member<SqlExpr> value;

            public Builder(TSqlIndexOptionValue? origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeds both members from the origin, so a builder that is left untouched
                    // builds a copy with the same children.
                    indexOption.Value = origin.IndexOption;
                    this.value.Value = origin.Value;
                }
            }

            public override int TypeId { get { return TSqlConstants.IndexOptionValue; } }

            public SqlName IndexOption
            {
                get { return indexOption.Value; }
                // Null is rejected when set; an unset member is reported only by BuildImpl.
                set { indexOption.SetValue(value ?? throw new System.ArgumentNullException("value", "IndexOption value can't be null."), this); }
            }
            public TBuilder GetIndexOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                 where TNode : SqlName
                 where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a builder for the option name, made through the given factory, so it can
                // be edited in place.
                return GetBuilder(factory, ref indexOption);
            }
             
            public void SetIndexOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                 where TNode : SqlName
            {
                 this.indexOption.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetIndexOptionSlot()
                => CreateMemberProxy<Builder, SqlName>(this, static builder =>  ref builder.indexOption);

            public SqlExpr Value
            {
                get { return this.value.Value; }
                // Null is rejected when set, just as for IndexOption.
                set { this.value.SetValue(value ?? throw new System.ArgumentNullException("value", "Value value can't be null."), this); }
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                 where TNode : SqlExpr
                 where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the value expression, made through the given
                // factory.
                return GetBuilder(factory, ref value);
            }
             
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                 where TNode : SqlExpr
            {
                 this.value.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetValueSlot()
                => CreateMemberProxy<Builder, SqlExpr>(this, static builder =>  ref builder.value);

            protected override TSqlIndexOptionValue BuildImpl()
            {
                if (Origin != null)
                {
                    // Members that are null fall back to the origin's children inside Copy, and
                    // the copy is tracked under this builder's token.
                    return Origin.Copy(indexOption.GetValue(), value.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return TSqlEmit.Instance.IndexOptionValue(indexOption.GetValue(), value.GetValue(), Comments);
                }
                catch (System.ArgumentNullException nullMember)
                {
                    // Any ArgumentNullException raised while emitting is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(nullMember);
                }
            }
        }
        #endregion
    }
}

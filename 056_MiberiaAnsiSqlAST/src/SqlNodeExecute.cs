using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    #region Classes
    /// <summary>
    /// SqlExecuteBodyUsing node.
    /// <para>NodeName: ExecuteBodyUsing</para>
    /// <para>Grammar: <pre>usingClause</pre></para>
    /// </summary>
    public class SqlExecuteBodyUsing : SqlExecuteBodyOption
    {
        /// <summary>
        /// The NodeName for this node.
        /// </summary>
        public const string NodeName = "ExecuteBodyUsing";

        #region Members
        /// <summary>
        /// Child <see cref="UsingClause"/> belonging to this node.
        /// </summary>
        public readonly SqlUsing UsingClause;
        #endregion

        #region Constructors
        /// <summary>
        /// Builds a new instance of <see cref="SqlExecuteBodyUsing"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlExecuteBodyUsing(SqlUsing usingClause) : this(MemberValidation(usingClause) ? usingClause : null, 0) { }
        /// <summary>
        /// Validates objects before constructing the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlUsing usingClause)
        {
            // Validation runs inside the constructor argument expression, so it throws before the
            // base constructor runs and before any slot is set. The exception's parameter name is
            // the member name, which BuildImpl turns into a missing-member error.
            string notViableMember = usingClause == null ? "UsingClause" : null;
            if (notViableMember != null)
            {
                throw new ArgumentNullException(notViableMember, "SqlExecuteBodyUsing must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Protected constructor, only to be called by the Factory.
        /// Should validate members before setting slots in the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExecuteBodyUsing(SqlUsing usingClause, int __filler) : base(0)
        {
            // The argument has already passed MemberValidation in the public constructor chain, or
            // it came from the serializer.
            UsingClause = usingClause;
        }

        /// <summary>
        /// Builds a new instance of <see cref="SqlExecuteBodyUsing"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlExecuteBodyUsing(SqlUsing usingClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(usingClause) ? usingClause : null) { }
        /// <summary>
        /// Protected constructor, only to be called by the Factory.
        /// Should validate members before setting slots in the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExecuteBodyUsing(ref LocationInfo locationInfo, SqlUsing usingClause) : base(ref locationInfo, false)
        {
            // Location-aware variant. The value was validated in the internal constructor's
            // argument expression.
            UsingClause = usingClause;
        }
        #endregion

        #region Error node constructors
        /// <summary>
        /// Builds a new instance of <see cref="SqlExecuteBodyUsing"/> with error nodes as members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExecuteBodyUsing(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Protected constructor, only to be called by the Factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlExecuteBodyUsing(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Protected constructor, only to be called by the Factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlExecuteBodyUsing(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Protected constructor, should only be called by the Builder class and the Factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExecuteBodyUsing(PlainAtom node) : base(node)
        {
        }
        #endregion

        /// <summary>
        /// Gets the type of the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Type id used by the framework, and it must match the builder's TypeId.
            get { return SqlConstants.ExecuteBodyUsing; }
        }

        /// <summary>
        /// Gets a specific slot by index.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // This node has exactly one slot. Any index other than 0 throws, matching a SlotCount
            // of 1.
            if (index == 0)
            {
                return slot.Fill(UsingClause);
            }
            else
            {
                throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets how many slots the node has.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of indexes accepted by GetSlot.
            get { return 1; }
        }

        /// <summary>
        /// Template object helping to create new nodes. <see cref="Factory`2"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlExecuteBodyUsing, SqlExecuteBodyUsing.Builder> Factory
        {
            // Created lazily on first access without locking. Concurrent first calls may each
            // create a factory, and the last assignment is kept.
            get { return factory != null ? factory : (factory = new NodeFactory()); }
        }
        static NodeFactory factory;

        /// <summary>
        /// Identifies this node type to the serializer framework, so it must stay distinct from
        /// every other node's key. Data written under this key is matched back to this Serializer
        /// when read, so changing it prevents earlier serialized trees from being read as this
        /// node.
        /// </summary>
        const long uniqueKey = 639276723485691621L;

        /// <summary>
        /// Creates a new SqlExecuteBodyUsing object with the exact same data.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlExecuteBodyUsing Copy(bool? lpar = null, Sequence<ISqlUsingItem, SqlComma> arguments = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Forwards the override arguments and the tracker to the UsingClause copy, then
            // records the new outer node against this one.
            var newNode = SqlEmit.Instance.CreateExecuteBodyUsing(UsingClause.Copy(lpar, arguments, rpar, trackerTokenSource));
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Builds a new <see cref="SqlExecuteBodyUsing"/> replacing his slots with other nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from the replaced child, which goes through validation again.
            return SqlEmit.Instance.CreateExecuteBodyUsing(ctx.Apply(UsingClause));
        }

        /// <summary>
        /// The <see cref="Factory"/> associated with this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlExecuteBodyUsing, SqlExecuteBodyUsing.Builder>
        {
            protected override SqlExecuteBodyUsing CreateErrorNode(ref LocationInfo location)
            {
                // Error node built from a location only, with no members set.
                return new SqlExecuteBodyUsing(ref location);
            }

            protected override SqlExecuteBodyUsing CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Error node built from raw text, with no members set.
                return new SqlExecuteBodyUsing(text);
            }

            public override SqlExecuteBodyUsing.Builder CreateBuilder(SqlExecuteBodyUsing node)
            {
                // Builder seeded from the given node. When the node is null, the builder starts
                // empty.
                return new SqlExecuteBodyUsing.Builder(node);
            }
        }

        /// <summary>
        /// Serializer delegate associated with the <see cref="CompoundSerializer{T}"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlExecuteBodyUsing>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlExecuteBodyUsing node, SerializerContext ctx)
            {
                // The only child written, and it must match the single Read in CreateObject.
                ctx.Write<SqlUsing>(node.UsingClause);
            }

            protected override SqlExecuteBodyUsing CreateObject(SerializerContext ctx)
            {
                // Reads back the single child written by WriteChildren. This goes through the
                // filler constructor, which does not call MemberValidation.
                return new SqlExecuteBodyUsing((SqlUsing)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder object associated with <see cref="SqlExecuteBodyUsing"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlExecuteBodyUsing>
        {
            BaseBuilder.Member<SqlUsing> usingClause;

            public Builder(SqlExecuteBodyUsing origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member from the origin so unchanged members carry over when the
                    // node is rebuilt.
                    usingClause.Value = origin.UsingClause;
                }
            }

            /// <summary>
            /// Gets the type of the node.
            /// </summary>
            public override int TypeId
            {
                // Must equal the node's AstType so the builder and the node are recognised as the
                // same type.
                get { return SqlConstants.ExecuteBodyUsing; }
            }

            /// <summary>
            /// <see cref="SqlUsing"/> Child of this builder.
            /// </summary>
            public SqlUsing UsingClause
            {
                get => usingClause.Value;
                // The setter rejects null immediately, so a builder can never hold an explicit
                // null UsingClause value. It can still be left unset.
                set => usingClause.SetValue(value ?? throw new ArgumentNullException("value", "UsingClause value can't be null."), this);
            }

            /// <summary>
            /// Gets the builder of <see cref="SqlUsing"/> (<see cref="UsingClause"/> member).
            /// </summary>
            public TBuilder GetUsingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUsing where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Hands over the member by reference so the obtained child builder is stored in
                // this builder.
                return this.GetBuilder<SqlUsing, TNode, TBuilder>(factory, ref usingClause);
            }
            /// <summary>
            /// Gets the builder of <see cref="SqlUsing"/> (<see cref="UsingClause"/> member).
            /// </summary>
            public SqlUsing.Builder GetUsingClauseBuilder()
            {
                return GetUsingClauseBuilder(SqlUsing.Factory);
            }
            /// <summary>
            /// Sets the builder of <see cref="SqlUsing"/> (<see cref="UsingClause"/> member).
            /// </summary>
            public void SetUsingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing
            {
                // Stores a child builder in place of a plain value. BuildImpl builds it when the
                // node is built.
                usingClause.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets the <see cref="MemberProxy{T}"/> of <see cref="SqlUsing"/> (<see cref="UsingClause"/> member).
            /// </summary>
            public MemberProxy<SqlUsing> GetUsingClauseSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes this
                // builder's own member, not a copy of it.
                return CreateMemberProxy(this, (SqlExecuteBodyUsing.Builder builder) => ref builder.usingClause);
            }

            protected override SqlExecuteBodyUsing BuildImpl()
            {
                try
                {
                    // A child builder, if one was set, takes precedence over a plain value. A null
                    // result from both reaches validation as a null member.
                    return SqlEmit.Instance.ExecuteBodyUsing(usingClause.Builder?.Build() ?? usingClause.Value);
                }
                catch (ArgumentNullException e)
                {
                    // Converts the null-member exception into the framework's missing-member
                    // exception, so callers see which builder member was left unset.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
    /// <summary>
    /// SqlExecuteImmediate node.
    /// <para>NodeName: ExecuteImmediate</para>
    /// <para>Grammar: <pre>EXECUTE IMMEDIATE</pre></para>
    /// </summary>
    public class SqlExecuteImmediate : SqlExecuteStart, ISqlDynamicSqlPart
    {
        /// <summary>
        /// The NodeName for this node.
        /// </summary>
        public const string NodeName = "ExecuteImmediate";

        #region Members
        /// <summary>
        /// Child <see cref="Immediate"/> belonging to this node.
        /// </summary>
        [Compound.After("Execute")]
        public readonly SqlKeyword Immediate;
        #endregion

        /// <summary>
        /// A bare EXECUTE IMMEDIATE start carries no SQL expression of its own, so no dynamic
        /// expression is reported and the result is null.
        /// </summary>
        ISqlDynamicSqlExpr ISqlDynamicSqlPart.GetDynamicSqlExpression()
        {
            return null;
        }

        IEnumerable<DynamicSqlParameterBinding> ISqlDynamicSqlPart.GetParameterBindings()
        {
            // Returns an empty sequence rather than null, so callers can enumerate the bindings
            // without a null check.
            return Array.Empty<DynamicSqlParameterBinding>();
        }

        #region Constructors
        /// <summary>
        /// Builds a new instance of <see cref="SqlExecuteImmediate"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlExecuteImmediate(SqlExecuteExecKeyword execute, SqlKeyword immediate) : this(MemberValidation(execute, immediate) ? execute : null, immediate, 0) { }
        /// <summary>
        /// Validates objects before constructing the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExecuteExecKeyword execute, SqlKeyword immediate)
        {
            // Execute is checked before Immediate, so when both are null the reported member is
            // "Execute".
            string notViableMember = execute == null ? "Execute" : immediate == null ? "Immediate" : null;
            if (notViableMember != null)
            {
                throw new ArgumentNullException(notViableMember, "SqlExecuteImmediate must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Protected constructor, only to be called by the Factory.
        /// Should validate members before setting slots in the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExecuteImmediate(SqlExecuteExecKeyword execute, SqlKeyword immediate, int __filler) : base(execute, 0)
        {
            // Execute is stored by the base constructor. This constructor adds only the Immediate
            // child.
            Immediate = immediate;
        }

        /// <summary>
        /// Builds a new instance of <see cref="SqlExecuteImmediate"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlExecuteImmediate(SqlExecuteExecKeyword execute, SqlKeyword immediate, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(execute, immediate) ? execute : null, immediate) { }
        /// <summary>
        /// Protected constructor, only to be called by the Factory.
        /// Should validate members before setting slots in the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExecuteImmediate(ref LocationInfo locationInfo, SqlExecuteExecKeyword execute, SqlKeyword immediate) : base(ref locationInfo, execute)
        {
            // Execute is stored by the base constructor chain, with location information.
            Immediate = immediate;
        }
        #endregion

        #region Error node constructors
        /// <summary>
        /// Builds a new instance of <see cref="SqlExecuteImmediate"/> with error nodes as members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExecuteImmediate(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Protected constructor, only to be called by the Factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlExecuteImmediate(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Protected constructor, only to be called by the Factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlExecuteImmediate(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Protected constructor, should only be called by the Builder class and the Factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExecuteImmediate(PlainAtom node) : base(node)
        {
        }
        #endregion

        /// <summary>
        /// Gets the type of the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Must match the builder's TypeId below.
            get { return SqlConstants.ExecuteImmediate; }
        }

        /// <summary>
        /// Gets a specific slot by index.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Execute and slot 1 is Immediate. This order must agree with SlotCount,
            // serialization and the After("Execute") placement of Immediate.
            if (index == 0)
            {
                return slot.Fill(Execute);
            }
            if (index == 1)
            {
                return slot.Fill(Immediate);
            }
            else
            {
                // Any index other than 0 or 1 is rejected, matching a SlotCount of 2.
                throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets how many slots the node has.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of indexes accepted by GetSlot.
            get { return 2; }
        }


        /// <summary>
        /// Template object helping to create new nodes. <see cref="Factory`2"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<SqlExecuteImmediate, SqlExecuteImmediate.Builder> Factory
        {
            // Hides the base Factory so that this type gets a factory producing
            // SqlExecuteImmediate nodes and builders.
            get { return factory != null ? factory : (factory = new NodeFactory()); }
        }
        static NodeFactory factory;

        /// <summary>
        /// Serializer key for SqlExecuteImmediate. It must differ from SqlExecuteStart's key even
        /// though the class derives from it. Otherwise a serialized immediate start could be read
        /// back as a plain start and lose its Immediate keyword.
        /// </summary>
        const long uniqueKey = 639276723485694121L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlExecuteStart CopyExecuteStart(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Routes the base Copy through this override, so copying through a SqlExecuteStart
            // reference still produces a SqlExecuteImmediate with its Immediate keyword.
            return Copy(trackerTokenSource);
        }
        /// <summary>
        /// Creates a new SqlExecuteImmediate object with the exact same data.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new SqlExecuteImmediate Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes the existing Execute and Immediate child references to the new node rather
            // than copying them first. Only the outer node is tracked as a copy.
            var newNode = SqlEmit.Instance.CreateExecuteImmediate(Execute, Immediate);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Builds a new <see cref="SqlExecuteImmediate"/> replacing his slots with other nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children are replaced independently, and the result is rebuilt through the
            // emitter with the same validation.
            return SqlEmit.Instance.CreateExecuteImmediate(ctx.Apply(Execute), ctx.Apply(Immediate));
        }

        /// <summary>
        /// The <see cref="Factory"/> associated with this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private new class NodeFactory : Factory<SqlExecuteImmediate, SqlExecuteImmediate.Builder>
        {
            protected override SqlExecuteImmediate CreateErrorNode(ref LocationInfo location)
            {
                // Error node from a location. Execute and Immediate stay unset.
                return new SqlExecuteImmediate(ref location);
            }

            protected override SqlExecuteImmediate CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Error node from raw text. Execute and Immediate stay unset.
                return new SqlExecuteImmediate(text);
            }

            public override SqlExecuteImmediate.Builder CreateBuilder(SqlExecuteImmediate node)
            {
                // A builder made from a node returns a copy of that node when built.
                return new SqlExecuteImmediate.Builder(node);
            }
        }

        /// <summary>
        /// Serializer delegate associated with the <see cref="CompoundSerializer{T}"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlExecuteImmediate>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlExecuteImmediate node, SerializerContext ctx)
            {
                // Execute is written first and Immediate second. CreateObject reads them back in
                // this same order.
                ctx.Write<SqlExecuteExecKeyword>(node.Execute);
                ctx.Write<SqlKeyword>(node.Immediate);
            }

            protected override SqlExecuteImmediate CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read yields Execute and the
                // second yields Immediate, matching the order in WriteChildren. Reordering either
                // side breaks round-tripping. The filler constructor used here does not call
                // MemberValidation.
                return new SqlExecuteImmediate((SqlExecuteExecKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder object associated with <see cref="SqlExecuteImmediate"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlExecuteImmediate>
        {
            public Builder(SqlExecuteImmediate origin = null)
                : base(origin)
            {
            }

            /// <summary>
            /// Gets the type of the node.
            /// </summary>
            public override int TypeId
            {
                // Must equal the node's AstType.
                get { return SqlConstants.ExecuteImmediate; }
            }

            protected override SqlExecuteImmediate BuildImpl()
            {
                // When the builder was created from an existing node, it returns a copy of that
                // node. The Comments branch below is reached only for a builder with no origin.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is emitted from the builder's comments alone,
                    // because this builder holds no member fields.
                    return SqlEmit.Instance.ExecuteImmediate(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Converts a null-member failure during emission into the framework's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
    /// <summary>
    /// SqlExecuteStart node.
    /// <para>NodeName: ExecuteStart</para>
    /// <para>Grammar: <pre>Execute</pre></para>
    /// </summary>
    public class SqlExecuteStart : SqlCompound
    {
        /// <summary>
        /// The NodeName for this node.
        /// </summary>
        public const string NodeName = "ExecuteStart";

        #region Members
        /// <summary>
        /// Child <see cref="Execute"/> belonging to this node.
        /// </summary>
        public readonly SqlExecuteExecKeyword Execute;
        #endregion

        /// <summary>
        /// Creates a new SqlExecuteStart object with the exact same data.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlExecuteStart Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyExecuteStart(trackerTokenSource);
        }

        /// <summary>
        /// Virtual hook behind the non-virtual Copy. Subclasses override it so the base Copy
        /// returns their own type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected virtual SqlExecuteStart CopyExecuteStart(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Reuses the existing Execute child reference and tracks only the new outer node.
            var newNode = SqlEmit.Instance.CreateExecuteStart(Execute);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        #region Constructors
        /// <summary>
        /// Builds a new instance of <see cref="SqlExecuteStart"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlExecuteStart(SqlExecuteExecKeyword execute) : this(MemberValidation(execute) ? execute : null, 0) { }
        /// <summary>
        /// Validates objects before constructing the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExecuteExecKeyword execute)
        {
            string notViableMember = execute == null ? "Execute" : null;
            if (notViableMember != null)
            {
                throw new ArgumentNullException(notViableMember, "SqlExecuteStart must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Protected constructor, only to be called by the Factory.
        /// Should validate members before setting slots in the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExecuteStart(SqlExecuteExecKeyword execute, int __filler) : base(0)
        {
            // The value has passed validation, unless this constructor is reached from the
            // serializer or a subclass.
            Execute = execute;
        }

        /// <summary>
        /// Builds a new instance of <see cref="SqlExecuteStart"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlExecuteStart(SqlExecuteExecKeyword execute, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(execute) ? execute : null) { }
        /// <summary>
        /// Protected constructor, only to be called by the Factory.
        /// Should validate members before setting slots in the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExecuteStart(ref LocationInfo locationInfo, SqlExecuteExecKeyword execute) : base(ref locationInfo, false)
        {
            // Location-aware variant of the stored Execute child.
            Execute = execute;
        }
        #endregion

        #region Error node constructors
        /// <summary>
        /// Builds a new instance of <see cref="SqlExecuteStart"/> with error nodes as members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExecuteStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Protected constructor, only to be called by the Factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlExecuteStart(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Protected constructor, only to be called by the Factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlExecuteStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Protected constructor, should only be called by the Builder class and the Factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExecuteStart(PlainAtom node) : base(node)
        {
        }
        #endregion

        /// <summary>
        /// Gets the type of the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Must match the builder's TypeId.
            get { return SqlConstants.ExecuteStart; }
        }

        /// <summary>
        /// Gets a specific slot by index.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0, the Execute keyword, is valid here.
            if (index == 0)
            {
                return slot.Fill(Execute);
            }
            else
            {
                throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets how many slots the node has.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of indexes accepted by GetSlot.
            get { return 1; }
        }

        /// <summary>
        /// Template object helping to create new nodes. <see cref="Factory`2"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlExecuteStart, SqlExecuteStart.Builder> Factory
        {
            // Created lazily on first access without locking. Concurrent first calls may each
            // create a factory.
            get { return factory != null ? factory : (factory = new NodeFactory()); }
        }
        static NodeFactory factory;

        /// <summary>
        /// Serializer key for SqlExecuteStart. It must stay unique and stable for the same reasons
        /// as the keys of the other node types.
        /// </summary>
        const long uniqueKey = 639276723485695724L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from the replaced Execute child.
            return SqlEmit.Instance.CreateExecuteStart(ctx.Apply(Execute));
        }

        /// <summary>
        /// The <see cref="Factory"/> associated with this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlExecuteStart, SqlExecuteStart.Builder>
        {
            protected override SqlExecuteStart CreateErrorNode(ref LocationInfo location)
            {
                // Error node from a location, with Execute unset.
                return new SqlExecuteStart(ref location);
            }

            protected override SqlExecuteStart CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Error node from raw text, with Execute unset.
                return new SqlExecuteStart(text);
            }

            public override SqlExecuteStart.Builder CreateBuilder(SqlExecuteStart node)
            {
                // A builder made from a node returns a copy of that node when built.
                return new SqlExecuteStart.Builder(node);
            }
        }

        /// <summary>
        /// Serializer delegate associated with the <see cref="CompoundSerializer{T}"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlExecuteStart>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlExecuteStart node, SerializerContext ctx)
            {
                ctx.Write<SqlExecuteExecKeyword>(node.Execute);
            }

            protected override SqlExecuteStart CreateObject(SerializerContext ctx)
            {
                return new SqlExecuteStart((SqlExecuteExecKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder object associated with <see cref="SqlExecuteStart"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlExecuteStart>
        {
            public Builder(SqlExecuteStart origin = null)
                : base(origin)
            {
            }

            /// <summary>
            /// Gets the type of the node.
            /// </summary>
            public override int TypeId
            {
                // Must equal the node's AstType.
                get { return SqlConstants.ExecuteStart; }
            }

            protected override SqlExecuteStart BuildImpl()
            {
                // Same rule as the immediate builder: an origin is copied as is, and the Comments
                // path runs only when no origin was given.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Builds from comments only, since no Execute member is kept in this builder.
                    return SqlEmit.Instance.ExecuteStart(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Same conversion of a null-member failure into a missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
    /// <summary>
    /// SqlExplicitRowValueConstructor node.
    /// <para>NodeName: ExplicitRowValueConstructor</para>
    /// <para>Grammar: <pre>explicitRowValueConstructor</pre></para>
    /// </summary>
    public abstract class SqlExplicitRowValueConstructor : SqlCompound
    {
        /// <summary>
        /// The NodeName for this node.
        /// </summary>
        public const string NodeName = "ExplicitRowValueConstructor";

        #region Constructors
        /// <summary>
        /// Protected constructor, only to be called by the Factory.
        /// Should validate members before setting slots in the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExplicitRowValueConstructor(int __filler) : base(0)
        {
        }
        #endregion

        #region Error node constructors
        /// <summary>
        /// Protected constructor, only to be called by the Factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExplicitRowValueConstructor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Protected constructor, only to be called by the Factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExplicitRowValueConstructor(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Protected constructor, only to be called by the Factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExplicitRowValueConstructor(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Protected constructor, should only be called by the Builder class and the Factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExplicitRowValueConstructor(PlainAtom node) : base(node)
        {
        }
        #endregion
    }
    #endregion
}

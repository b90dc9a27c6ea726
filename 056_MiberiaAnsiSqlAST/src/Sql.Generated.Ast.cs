using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using global::Zenletia.Common.Serialization;
using global::Zenletia.Common.AST;
using global::Zenletia.Common.Tools;
using global::SnowFlake.Common.Script.Ast;
#nullable disable
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Predicand node holding one value expression, kept in its single slot 0.
    /// </summary>
    public class SqlRowValueConstructorPredicandValueExpression : SqlRowValueConstructorPredicand
    {
        public readonly SqlExpr CommonValueExpression;

        public const string NodeName = "RowValueConstructorPredicandValueExpression";

        /// <summary>
        /// The validation result is used only to pass the argument through. When MemberValidation
        /// returns, the value is non-null, so the ternary always yields commonValueExpression and
        /// never reaches null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRowValueConstructorPredicandValueExpression(SqlExpr commonValueExpression) :
             this(MemberValidation(commonValueExpression) ? commonValueExpression : null, 0)
        {
        }

        /// <summary>
        /// Execute member validation within its own scope so it can be ignored for code coverage.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr commonValueExpression)
        {
            // Yields the member name only when the value is null, so the exception reports which
            // member was missing.
            string memberName = commonValueExpression == null ? "CommonValueExpression" : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "SqlRowValueConstructorPredicandValueExpression must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this overload a different signature from the
        /// public-facing one, so it can store a member without validating it. The serializer relies
        /// on this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRowValueConstructorPredicandValueExpression(SqlExpr commonValueExpression, int __filler) : base(0)
        {
            this.CommonValueExpression = commonValueExpression;
        }

        /// <summary>
        /// Validates first and then keeps the location, creating a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRowValueConstructorPredicandValueExpression(SqlExpr commonValueExpression, ref Zenletia.Common.AST.LocationInfo locationInfo) :
             this(ref locationInfo, MemberValidation(commonValueExpression) ? commonValueExpression : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlRowValueConstructorPredicandValueExpression(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlExpr commonValueExpression) : base(ref locationInfo, false)
        {
            this.CommonValueExpression = commonValueExpression;
        }

        [ExcludeFromCodeCoverage]
        protected SqlRowValueConstructorPredicandValueExpression(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// The parameter "text" is a sequence of text words that represents the text
        /// node of a T-SQL AST that notifies a parsing error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRowValueConstructorPredicandValueExpression(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// This constructor is used exclusively in those cases where the node is obtained
        /// from outside the T-SQL parser, i.e., it is artificially created (most likely for
        /// programmatic transformation purposes). In these cases, the node has to be flagged
        /// as an error node (Value: true) but its Text property shouldn't be set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRowValueConstructorPredicandValueExpression(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlRowValueConstructorPredicandValueExpression(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.RowValueConstructorPredicandValueExpression;
            }
        }

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount 1. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(CommonValueExpression);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must stay equal to the number of cases GetSlot handles.
                return 1;
            }
        }

        /// <summary>
        /// Returns the factory object to build new node instances of this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlRowValueConstructorPredicandValueExpression, SqlRowValueConstructorPredicandValueExpression.Builder> Factory
        {
            get
            {
                // Creation is lazy and not synchronized. Two threads on first access may each
                // create a NodeFactory, and the last assignment wins.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Use this method to define a copy with default initial values for node members,
        /// or with specified member values, start a copy builder for this node type in
        /// order to overwrite its properties and use the Build() method to generate a copy
        /// with the new member values.
        /// <para>New member values must be of the same type and cardinality to deserve
        /// replacement.</para>
        /// <para>Use the parameter trackerTokenSource to manually
        /// pass a copy tracking token source. Make sure to use it just if the original node being copied
        /// was not attached to any existing tree at a given time.
        /// Invoke CompoundBuilder.Build() to apply tracking or use 
        /// the utility method that manages the assignment of the tracking token associated with the invocation
        /// of this copy instance method.
        /// <example>node.Copy(copyTrackerTokenSource: node, newSomeMemeber).ApplyTrackingCopy();</example>
        /// Use this parameter if you need to workaround the assignment of a tracker token source without
        /// losing the explicitelly provided tracker token source in successive invocations of the same AST
        /// transform or copy building.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRowValueConstructorPredicandValueExpression Copy(SqlExpr commonValueExpression = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current member", because of the ?? fallback. This
            // means Copy cannot clear the member, and passing null never throws when this node's
            // own member is set.
            var copy = SqlEmit.Instance.CreateRowValueConstructorPredicandValueExpression(commonValueExpression ?? CommonValueExpression);
            // Tracking is recorded after the copy is created. When trackerTokenSource is null, the
            // choice of source is left to TrackCopy.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// A replacer context keeps track of a replaced compound instance for a given working
        /// compound node. If no replacement is required, this method returns the same original
        /// tree node. A given node can only be replaced once. Different references to the an
        /// instance to be replaced will end up resolving to the exact same replacement result.
        /// The implementation takes care of identifying if a node type has members that should be
        /// transformed and also uses the backing builder to replace those members while preserving
        /// all versioning and tracking properties.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Whatever ctx.Apply returns for the child becomes the child of a new node. The result
            // is always cast to this concrete type.
            return (SqlRowValueConstructorPredicandValueExpression) SqlEmit.Instance.CreateRowValueConstructorPredicandValueExpression(ctx.Apply(CommonValueExpression));
        }

        private static NodeFactory factory;

        /// <summary>
        /// Serializer.Key returns this value, so it ties serialized data to this node type. It has
        /// to differ from the key of every other serializer.
        /// </summary>
        private const long uniqueKey = 639276723486171309;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlRowValueConstructorPredicandValueExpression,SqlRowValueConstructorPredicandValueExpression.Builder>
        {

            /// <summary>
            /// Error nodes built from a location carry no member, so CommonValueExpression stays
            /// null on them.
            /// </summary>
            protected override SqlRowValueConstructorPredicandValueExpression CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlRowValueConstructorPredicandValueExpression(ref location);
            }

            /// <summary>
            /// Error nodes built from parsed text also leave CommonValueExpression null.
            /// </summary>
            protected override SqlRowValueConstructorPredicandValueExpression CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlRowValueConstructorPredicandValueExpression(text);
            }

            public override SqlRowValueConstructorPredicandValueExpression.Builder CreateBuilder(SqlRowValueConstructorPredicandValueExpression node)
            {
                return new SqlRowValueConstructorPredicandValueExpression.Builder(node);
            }
        }

        /// <summary>
        /// Serialization manager object for this node type. A serialization manager is responsible
        /// for writing and reading the members of the node to the Visual Studio repository stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SqlRowValueConstructorPredicandValueExpression>
        {

            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SqlRowValueConstructorPredicandValueExpression node, SerializerContext ctx)
            {
                ctx.Write(node.CommonValueExpression);
            }

            protected override SqlRowValueConstructorPredicandValueExpression CreateObject(SerializerContext ctx)
            {
                // The reading side calls the constructor that skips MemberValidation, so a null
                // read from the stream is stored as it is instead of throwing. Children are read
                // in the same order WriteChildren writes them, one value here.
                return new SqlRowValueConstructorPredicandValueExpression((SqlExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A backing builder class is a tree node builder that can be used to
        /// construct a new tree node instance or a copy of an existing one.
        /// <para>If a node type is extended, a child node instatiation for specific
        /// builder properties, can be guided by specific extended node builder
        /// instances. This means that an extended node might optionally mix its own
        /// child builders or inherited child builders to fullfil the member values
        /// defined by the base node. Extended nodes can guide this "override" tasks
        /// by overriding a method called GenerateOverride. This give extended nodes
        /// control to decide how its base nodes are going to be built and what member
        /// values, if any, are to be inherited by the derived node build task or being
        /// overriden by this latter node member values.</para>
        /// <para>The class implements an implicit cast operator from this builder
        /// type to its associated syntax element type. Therefore, a builder can
        /// be directly assigned to a node member. If this directive is used, a
        /// node instance is built and the add-in takes care of creating
        /// the association between child node instances and respective parent nodes.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlRowValueConstructorPredicandValueExpression>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> commonValueExpression;

            /// <summary>
            /// Instantiates a backing builder using the assigned origin instance.
            /// <para>Notice that a node built from this builder is the value of
            /// the copy of that origin instance if any member values were set.</para>
            /// </summary>
            public Builder(SqlRowValueConstructorPredicandValueExpression origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Preloading the origin's member lets a caller change other state and still
                    // build with the original child.
                    this.commonValueExpression.Value = origin.CommonValueExpression;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.RowValueConstructorPredicandValueExpression;
                }
            }

            /// <summary>
            /// A specific node or a builder for node type SqlExpr to be used as part of Builder construction.
            /// </summary>
            public SqlExpr CommonValueExpression
            {
                get
                {
                    return this.commonValueExpression.Value;
                }
                set
                {
                    // The setter rejects null at once. Clearing the member through this property
                    // is therefore impossible; a missing value can only come from never setting
                    // it.
                    this.commonValueExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CommonValueExpression value can't be null."), this);
                }
            }

            /// <summary>
            /// Defines the CommonValueExpression child member by providing a concrete node type builder.
            /// <para>If a custom node type is known at design time, this
            /// method can be used to access the specific builder type of that node. For example, suppose that a production
            /// allows a VALUE.VAR child. If the language build is instructed
            /// beforehand to substitute the generic VALUE node by a custom VALUE.VAR node
            /// implementation with a specific NAME child, then it can be accessed through
            /// this method.
            /// <para>If the member node is not strictly typed and a type cast is required,
            /// then a CLR cast helper method like "GetAsXXXX" can be used.
            /// Example: "builder.TSQLAST.CLRCast.GetAsSELECTVALUEVAR(this.name)".
            /// Once the member is strictly typed, this builder method can be called and
            /// a type specific builder instance can be obtained.</para>
            /// <para>If a node instance has been created previously and a builder is required, you can call this method
            /// passing as parameter a custom builder created with a build origin.
            /// For example, if a previous builder instance needs to be rebuilt with certain changes, the method can be invoked
            /// by passing SqlExpr.Builder instantiated with some build origin SqlExpr instance.
            /// The operation Build() does rebuild a new instance, just make sure you use only one instance of this builder otherwise you will
            /// run into a runtime exception.</para></para>
            /// </summary>
            /// <param name="factory">An object instance of type TBuilder</param>
            /// <returns></returns>
            public TBuilder GetCommonValueExpressionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Passes the member by ref so the builder obtained from the factory is stored in
                // this builder's member slot.
                return this.GetBuilder(factory, ref this.commonValueExpression);
            }

            /// <summary>
            /// Sets the CommonValueExpression child member value by specifying the a concrete node builder.
            /// </summary>
            /// <param name="factory">The builder (passed as a parameter) to be used to build the node associated with CommonValueExpression.</param>
            public void SetCommonValueExpressionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.commonValueExpression.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetCommonValueExpressionSlot()
            {
                // The lambda returns the field by ref, so the proxy reads and writes this
                // builder's own member rather than a copy.
                return CreateMemberProxy<SqlRowValueConstructorPredicandValueExpression.Builder, SqlExpr>(this, (SqlRowValueConstructorPredicandValueExpression.Builder builder) => ref builder.commonValueExpression);
            }

            protected override SqlRowValueConstructorPredicandValueExpression BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, building goes through Copy, which uses the origin's
                    // CommonValueExpression whenever the member value is null. A builder that
                    // never set the member still yields a full copy.
                    return Origin.Copy(this.commonValueExpression.GetValue(), this.CopyTrackerToken);
                }

                // Without an origin, a member that was never set reaches the emitter as null. The
                // resulting ArgumentNullException is turned into the builder's missing-member
                // exception instead of escaping as it is.
                try
                {
                    return SqlEmit.Instance.RowValueConstructorPredicandValueExpression(this.commonValueExpression.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

        }
    }

    /// <summary>
    /// Abstract base for row-value predicands. It adds no members and only forwards each
    /// constructor form to SqlCompound.
    /// </summary>
    public abstract class SqlRowValuePredicand : SqlCompound
    {
        public const string NodeName = "RowValuePredicand";

        [ExcludeFromCodeCoverage]
        protected SqlRowValuePredicand(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlRowValuePredicand(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// The parameter "text" is a sequence of text words that represents the text
        /// node of a T-SQL AST that notifies a parsing error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRowValuePredicand(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// This constructor is used exclusively in those cases where the node is obtained
        /// from outside the T-SQL parser, i.e., it is artificially created (most likely for
        /// programmatic transformation purposes). In these cases, the node has to be flagged
        /// as an error node (Value: true) but its Text property shouldn't be set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRowValuePredicand(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single parsed atom; no Name member is set on such a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRowValuePredicand(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
    }

    /// <summary>
    /// Row-value predicand holding one SqlName, kept in its single slot 0.
    /// </summary>
    public class SqlRowValuePredicandName : SqlRowValuePredicand
    {
        public readonly SqlName Name;

        public const string NodeName = "RowValuePredicandName";

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always forwards the given
        /// name. The null branch only gives the expression a boolean condition to test.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRowValuePredicandName(SqlName name) :
             this(MemberValidation(name) ? name : null, 0)
        {
        }

        /// <summary>
        /// Execute member validation within its own scope so it can be ignored for code coverage.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName name)
        {
            // The member name is set only for a null value and becomes the ArgumentNullException
            // parameter name.
            string memberName = name == null ? "Name" : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "SqlRowValuePredicandName must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter exists only to tell this non-validating overload apart from the
        /// internal validating one taking the same SqlName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRowValuePredicandName(SqlName name, int __filler) : base(0)
        {
            this.Name = name;
        }

        /// <summary>
        /// Validates Name first and then records the location, with the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRowValuePredicandName(SqlName name, ref Zenletia.Common.AST.LocationInfo locationInfo) :
             this(ref locationInfo, MemberValidation(name) ? name : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlRowValuePredicandName(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlName name) : base(ref locationInfo, false)
        {
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected SqlRowValuePredicandName(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// The parameter "text" is a sequence of text words that represents the text
        /// node of a T-SQL AST that notifies a parsing error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRowValuePredicandName(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// This constructor is used exclusively in those cases where the node is obtained
        /// from outside the T-SQL parser, i.e., it is artificially created (most likely for
        /// programmatic transformation purposes). In these cases, the node has to be flagged
        /// as an error node (Value: true) but its Text property shouldn't be set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRowValuePredicandName(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlRowValuePredicandName(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.RowValuePredicandName;
            }
        }

        /// <summary>
        /// The single slot holds Name; any index other than 0 throws, in line with SlotCount
        /// returning 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must stay equal to the number of cases GetSlot handles.
                return 1;
            }
        }

        /// <summary>
        /// Returns the factory object to build new node instances of this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlRowValuePredicandName, SqlRowValuePredicandName.Builder> Factory
        {
            get
            {
                // Lazy creation without locking: concurrent first calls can create more than one
                // NodeFactory, and only the last one stays cached.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Use this method to define a copy with default initial values for node members,
        /// or with specified member values, start a copy builder for this node type in
        /// order to overwrite its properties and use the Build() method to generate a copy
        /// with the new member values.
        /// <para>New member values must be of the same type and cardinality to deserve
        /// replacement.</para>
        /// <para>Use the parameter trackerTokenSource to manually
        /// pass a copy tracking token source. Make sure to use it just if the original node being copied
        /// was not attached to any existing tree at a given time.
        /// Invoke CompoundBuilder.Build() to apply tracking or use 
        /// the utility method that manages the assignment of the tracking token associated with the invocation
        /// of this copy instance method.
        /// <example>node.Copy(copyTrackerTokenSource: node, newSomeMemeber).ApplyTrackingCopy();</example>
        /// Use this parameter if you need to workaround the assignment of a tracker token source without
        /// losing the explicitelly provided tracker token source in successive invocations of the same AST
        /// transform or copy building.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRowValuePredicandName Copy(SqlName name = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Because of the ?? fallback, passing null keeps the current Name. Copy can replace
            // the member but never clear it.
            var copy = SqlEmit.Instance.CreateRowValuePredicandName(name ?? Name);
            // The copy is registered for tracking before it is returned, so callers receive an
            // already-tracked node.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// A replacer context keeps track of a replaced compound instance for a given working
        /// compound node. If no replacement is required, this method returns the same original
        /// tree node. A given node can only be replaced once. Different references to the an
        /// instance to be replaced will end up resolving to the exact same replacement result.
        /// The implementation takes care of identifying if a node type has members that should be
        /// transformed and also uses the backing builder to replace those members while preserving
        /// all versioning and tracking properties.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The child goes through ctx.Apply, and a new node of this exact type is created
            // around the result.
            return (SqlRowValuePredicandName) SqlEmit.Instance.CreateRowValuePredicandName(ctx.Apply(Name));
        }

        private static NodeFactory factory;

        /// <summary>
        /// Serializer.Key returns this constant, linking serialized data to this node type. It must
        /// stay distinct from the other node keys.
        /// </summary>
        private const long uniqueKey = 639276723486172810;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlRowValuePredicandName,SqlRowValuePredicandName.Builder>
        {

            /// <summary>
            /// Error nodes built from a location leave Name null.
            /// </summary>
            protected override SqlRowValuePredicandName CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlRowValuePredicandName(ref location);
            }

            /// <summary>
            /// Error nodes built from text leave Name null.
            /// </summary>
            protected override SqlRowValuePredicandName CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlRowValuePredicandName(text);
            }

            public override SqlRowValuePredicandName.Builder CreateBuilder(SqlRowValuePredicandName node)
            {
                return new SqlRowValuePredicandName.Builder(node);
            }
        }

        /// <summary>
        /// Serialization manager object for this node type. A serialization manager is responsible
        /// for writing and reading the members of the node to the Visual Studio repository stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SqlRowValuePredicandName>
        {

            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SqlRowValuePredicandName node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
            }

            protected override SqlRowValuePredicandName CreateObject(SerializerContext ctx)
            {
                // The reading side uses the constructor without MemberValidation, so a null Name
                // read from the stream is kept rather than rejected. Read order must match the
                // single Write in WriteChildren.
                return new SqlRowValuePredicandName((SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A backing builder class is a tree node builder that can be used to
        /// construct a new tree node instance or a copy of an existing one.
        /// <para>If a node type is extended, a child node instatiation for specific
        /// builder properties, can be guided by specific extended node builder
        /// instances. This means that an extended node might optionally mix its own
        /// child builders or inherited child builders to fullfil the member values
        /// defined by the base node. Extended nodes can guide this "override" tasks
        /// by overriding a method called GenerateOverride. This give extended nodes
        /// control to decide how its base nodes are going to be built and what member
        /// values, if any, are to be inherited by the derived node build task or being
        /// overriden by this latter node member values.</para>
        /// <para>The class implements an implicit cast operator from this builder
        /// type to its associated syntax element type. Therefore, a builder can
        /// be directly assigned to a node member. If this directive is used, a
        /// node instance is built and the add-in takes care of creating
        /// the association between child node instances and respective parent nodes.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlRowValuePredicandName>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> name;

            /// <summary>
            /// Instantiates a backing builder using the assigned origin instance.
            /// <para>Notice that a node built from this builder is the value of
            /// the copy of that origin instance if any member values were set.</para>
            /// </summary>
            public Builder(SqlRowValuePredicandName origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Preloading the origin's Name means reading the property before any set
                    // returns the origin's value.
                    this.name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.RowValuePredicandName;
                }
            }

            /// <summary>
            /// A specific node or a builder for node type SqlName to be used as part of Builder construction.
            /// <para>Syntax: [1] <para>::= [1]<see cref="Miberia.AnsiSql.AST.SqlConstants.IdentifierCommon"/></para></para>
            /// </summary>
            public SqlName Name
            {
                get
                {
                    return this.name.Value;
                }
                set
                {
                    // The setter rejects null at once, so Name can be left unset but never set
                    // back to null.
                    this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
                }
            }

            /// <summary>
            /// Defines the Name child member by providing a concrete node type builder.
            /// <para>Syntax: [1] (<see cref="Miberia.AnsiSql.AST.SqlConstants.IdentifierCommon"/>)</para>
            /// <para>If a custom node type is known at design time, this
            /// method can be used to access the specific builder type of that node. For example, suppose that a production
            /// allows a VALUE.VAR child. If the language build is instructed
            /// beforehand to substitute the generic VALUE node by a custom VALUE.VAR node
            /// implementation with a specific NAME child, then it can be accessed through
            /// this method.
            /// <para>If the member node is not strictly typed and a type cast is required,
            /// then a CLR cast helper method like "GetAsXXXX" can be used.
            /// Example: "builder.TSQLAST.CLRCast.GetAsSELECTVALUEVAR(this.name)".
            /// Once the member is strictly typed, this builder method can be called and
            /// a type specific builder instance can be obtained.</para>
            /// <para>If a node instance has been created previously and a builder is required, you can call this method
            /// passing as parameter a custom builder created with a build origin.
            /// For example, if a previous builder instance needs to be rebuilt with certain changes, the method can be invoked
            /// by passing SqlName.Builder instantiated with some build origin SqlName instance.
            /// The operation Build() does rebuild a new instance, just make sure you use only one instance of this builder otherwise you will
            /// run into a runtime exception.</para></para>
            /// </summary>
            /// <param name="factory">An object instance of type TBuilder</param>
            /// <returns></returns>
            public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // The member is passed by ref so the returned builder is attached to the Name
                // slot.
                return this.GetBuilder(factory, ref this.name);
            }

            /// <summary>
            /// Sets the Name child member value by specifying the a concrete node builder.
            /// </summary>
            /// <param name="factory">The builder (passed as a parameter) to be used to build the node associated with Name.</param>
            public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The ref-returning lambda lets the proxy work on this builder's name field
                // directly.
                return CreateMemberProxy<SqlRowValuePredicandName.Builder, SqlName>(this, (SqlRowValuePredicandName.Builder builder) => ref builder.name);
            }

            protected override SqlRowValuePredicandName BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, Copy falls back to the origin's Name when the member value
                    // is null, so an untouched builder still rebuilds an equal node.
                    return Origin.Copy(this.name.GetValue(), this.CopyTrackerToken);
                }

                // A builder with no origin and no Name set passes null to the emitter. That
                // ArgumentNullException is rethrown as a missing-member exception.
                try
                {
                    return SqlEmit.Instance.RowValuePredicandName(this.name.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

        }
    }
}

/*
 * Represents a parsed DROP FUNCTION statement as an immutable AST node. It holds the DROP and
 * FUNCTION keywords, an optional IF EXISTS clause and a comma-separated list of function names.
 * The internal constructors null-check the required children before storing them, while the
 * protected constructors build copies, plain-text nodes and error nodes without that check. Tree
 * walkers reach the children through GetSlot in a fixed order, and the nested Serializer writes
 * and reads them in that same order. The nested Builder collects edits and produces a new node,
 * either by copying an origin node or by emitting a fresh one through SqlEmit.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// <para>
    ///   Generic <c>DROP FUNCTION</c> AST node.
    /// </para>
    /// </summary>
    [Category("DDL"), GrammarElement("DROP FUNCTION")]
    public class SqlDropFunction : SqlDropStatement, ISqlCodeUnit
    {
        /// <summary>
        /// Required keyword children. MemberValidation rejects null for them on the internal
        /// constructors, but the protected constructors store whatever they are given.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Function;
        /// <summary>
        /// Has a value only when the statement carries the IF EXISTS clause; HasIfExists reports
        /// exactly this HasValue.
        /// </summary>
        public readonly Option<SqlIfNotExists> IfExists;
        /// <summary>
        /// Function names interleaved with comma separators; GetObjectNames hands this sequence out
        /// directly as the statement's target names.
        /// </summary>
        public readonly Sequence<SqlName, SqlComma> FunctionNames;

        public const string NodeName = "DropFunction";

        /// <summary>
        /// Filled by the Factory property on its first access and reused after that.
        /// </summary>
        private static NodeFactory? factory;

        /// <summary>
        /// Returned as the Serializer's Key so serialized data can be matched back to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723486013567L;

        public string CodeUnitCategory
        {
            get { return "FUNCTION"; }
        }

        public override IEnumerable<ISqlName> GetObjectNames()
        {
            return this.FunctionNames;
        }

        public override ElementKind GetElementKind()
        {
            return ElementKind.DropFunction;
        }

        public override bool HasIfExists
        {
            get { return this.IfExists.HasValue; }
        }

        /// <summary>
        ///   <para>
        ///     Public factory constructor.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropFunction(SqlKeyword drop, SqlKeyword function, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> functionNames)
            : this(MemberValidation(drop, function, functionNames) ? drop : null!, function, ifExists, functionNames, 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor initializer, so the null checks happen before any base
        /// constructor work. It either throws or returns true, so the caller's conditional always
        /// passes drop through and its null! branch is never taken. IfExists is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword drop, SqlKeyword function, Sequence<SqlName, SqlComma> functionNames)
        {
            // Checks run in the order Drop, Function, FunctionNames, and only the first null is
            // reported; for example, with both keywords set and functionNames null, memberName
            // becomes "FunctionNames".
            var memberName = drop is null ? "Drop" : 
                                function is null ? "Function" :
                                functionNames is null ? "FunctionNames" :
                                null;
            if(memberName is not null)
            {
                throw new global::System.ArgumentNullException(memberName, "SqlDropFunction must not contain null members.");
            }
            return true;
        }

        /// <summary>
        ///   <para>
        ///     Protected constructor for manual copies.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropFunction(SqlKeyword drop, SqlKeyword function, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> functionNames, int __filler) : base(0)
        {
            // Stores children without validation. This path is reached after validation from the
            // internal constructor and directly from Serializer.CreateObject; the int parameter
            // only separates this overload and is ignored, and no LocationInfo is passed to the
            // base.
            this.Drop = drop;
            this.Function = function;
            this.IfExists = ifExists;
            this.FunctionNames = functionNames;
        }

        /// <summary>
        ///   <para>
        ///     Standard constructor with location information.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropFunction(SqlKeyword drop, SqlKeyword function, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> functionNames, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, function, functionNames) ? drop : null!, function, ifExists, functionNames)
        {
        }

        /// <summary>
        ///   <para>
        ///     Protected constructor for manual copies with location info.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropFunction(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword function, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> functionNames)
            : base(ref locationInfo, false)
        {
            // Same stores as the filler constructor, but the location is forwarded to the base
            // with isError false, marking a normal node.
            this.Drop = drop;
            this.Function = function;
            this.IfExists = ifExists;
            this.FunctionNames = functionNames;
        }

        /// <summary>
        ///   <para>
        ///     Error constructor.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        ///   <para>
        ///     Plain text constructor.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDropFunction(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        ///   <para>
        ///     Error node constructor with location information.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDropFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>
        ///   <para>
        ///     Plain text node copy constructor.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropFunction(PlainAtom node) : base(node) { }

        /// <summary>
        ///   Returns node's syntax type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.DropFunction; } }


        /// <summary>
        ///   <para>
        ///     Fills slot.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 3 must stay in step with SlotCount and with the Serializer's child
            // order. The optional and list children fill the slot through their own Fill methods
            // rather than slot.Fill.
            switch (index)
            {
                case 0: return slot.Fill(this.Drop);
                case 1: return slot.Fill(this.Function);
                case 2: return this.IfExists.Fill(ref slot);
                case 3: return this.FunctionNames.Fill(ref slot);
                default:
                    // Any index outside 0 to 3 throws.
                    throw new global::System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        ///   Gets slot count.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Gets the singleton factory of <see cref="T:SqlDropFunction"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlDropFunction, Builder> Factory
        {
            // Creates the NodeFactory on first access and returns the same instance afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a new copy of SqlDropFunction node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDropFunction Copy(Option<SqlIfNotExists>? ifExists = default(Option<SqlIfNotExists>?), Sequence<SqlName, SqlComma> functionNames = null!, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // A null ifExists or functionNames argument keeps this node's value, while an explicit
            // Option, even an empty one, replaces it. Drop and Function are always taken from this
            // node. Example: Copy(functionNames: other) keeps the keywords and the IF EXISTS state
            // but uses the names in other.
            var result = SqlEmit.Instance.CreateDropFunction(this.Drop, this.Function, ifExists != null ? ifExists.Value : this.IfExists, functionNames != null ? functionNames : this.FunctionNames
);
            // Records the new node as a copy against the given tracker token source, which may be
            // null.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Creates a new copy of SqlDropFunction node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the optional clause and the name list, goes through
            // ctx.Apply, so replacements anywhere below this node are carried into the rebuilt
            // node.
            return SqlEmit.Instance.CreateDropFunction(ctx.Apply(this.Drop), ctx.Apply(this.Function), ctx.Apply(this.IfExists), ctx.Apply(this.FunctionNames));
        }

        /// <summary>
        /// DropFunction factory class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDropFunction, Builder>
        {
            /// <summary>
            /// Lets the shared factory make SqlDropFunction error nodes from a location or from raw
            /// text.
            /// </summary>
            protected override SqlDropFunction CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDropFunction(ref location);
            }

            protected override SqlDropFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDropFunction(text);
            }

            /// <summary>
            /// The given node becomes the Builder's origin, which sends BuildImpl down its copy
            /// path.
            /// </summary>
            public sealed override Builder CreateBuilder(SqlDropFunction node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDropFunction>
        {
            public override long Key
            { get { return uniqueKey; } }

            /// <summary>
            /// Writes Drop, Function, IfExists, FunctionNames in that order. CreateObject reads
            /// them back in the same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SqlDropFunction node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Function);
                node.IfExists.Serialize(ctx);
                node.FunctionNames.Serialize(ctx);
            }
            protected override SqlDropFunction CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the filler constructor, which skips MemberValidation and location
                // info.
                return new SqlDropFunction((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDropFunction>
        {
            /// <summary>
            /// Only IfExists (when it has a value) and FunctionNames are taken from the origin. The
            /// builder holds no keywords; those come from the origin's Copy or from SqlEmit in
            /// BuildImpl.
            /// </summary>
            public Builder(SqlDropFunction? origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.IfExists.HasValue)
                    {
                        this.ifExists.Value = origin.IfExists.Value;
                    }
                    this.functionNames = origin.FunctionNames;

                }
            }

            public sealed override int TypeId
            {
                get
                {
                    return SqlConstants.DropFunction;
                }
            }

            public SqlIfNotExists IfExists
            {
                get { return this.ifExists.Value; }
                set { this.ifExists.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a child builder for the IF EXISTS clause through the shared GetBuilder
            /// helper on the ifExists member. Once it exists, BuildImpl prefers its output over the
            /// stored value.
            /// </summary>
            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                                            where TNode : SqlIfNotExists
                                            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.ifExists);
            }

            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                            where TNode : SqlIfNotExists
            {
                this.ifExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                // Exposes the ifExists field by reference, so the proxy reads and writes this
                // builder's own slot.
                return CreateMemberProxy<Builder, SqlIfNotExists>(this, (Builder builder) => ref builder.ifExists);
            }

            Sequence<SqlName, SqlComma> functionNames;
            SequenceBuilder<SqlName, SqlComma>? functionNamesBuilder;

            public SequenceBuilder<SqlName, SqlComma> FunctionNamesBuilder
            {
                // Created on first use from the current functionNames. Once created, BuildImpl
                // builds the list from it instead of from the field.
                get { return this.functionNamesBuilder ?? (this.functionNamesBuilder = this.CreateSequenceBuilder<SqlName, SqlComma>(functionNames)); }
            }
            public Sequence<SqlName, SqlComma> FunctionNames
            {
                get
                {
                    return this.functionNames;
                }

                set
                {
                    // Setting the list marks the builder modified and discards any sequence
                    // builder, so the value just set is the one BuildImpl uses.
                    this.functionNames = value;
                    SetModified();
                    this.functionNamesBuilder = null;
                }
            }

            Member<SqlIfNotExists> ifExists;

            protected override SqlDropFunction BuildImpl()
            {
                // With an origin, the result is a copy that keeps the origin's keywords. IfExists
                // and FunctionNames take the builder's current state, and a child builder's output
                // wins over the stored value.
                if (this.Origin != null)
                {
                    var result = this.Origin.Copy(
                                    ifExists
                                          : Option.New(this.ifExists.Builder?.Build() ?? this.ifExists.Value),
                                    functionNames
                                                  : this.functionNamesBuilder?.Build() ?? this.functionNames,
                                    base.CopyTrackerToken);
                    return result;
                }

                // Without an origin, SqlEmit.DropFunction builds a new node from the builder's
                // members and Comments. A missing required member surfaces as an
                // ArgumentNullException, which is rethrown as the builder's missing-member
                // exception.
                try
                {
                    var result = SqlEmit.Instance
                                    .DropFunction(
                                        ifExists
                                            : this.ifExists.Builder?.Build() ?? this.ifExists.Value,
                                        functionNames
                                                    : this.functionNamesBuilder?.Build() ?? this.functionNames,
                                        Comments);
                    return result;
                }
                catch (global::System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents the OraRowPatternClause node.
    /// </summary>
    /// <remarks>
    /// 	<para>The grammar for this node is defined as:</para>
    /// 	<blockquote class="grammar">
    /// 		<term>OraRowPatternClause</term><operator>=</operator><group><literal>MATCH_RECOGNIZE</literal> <literal>(</literal> [ <assign>PartitionBy</assign><operator>=</operator><rule>SqlWindowPartitionClause</rule> ] [ <assign>OrderBy</assign><operator>=</operator><rule>SqlOrderBy</rule> ] [ <assign>Measures</assign><operator>=</operator><rule>OraRowPatternMeasures</rule> ] [ <assign>RowsPerMatch</assign><operator>=</operator><rule>OraRowPatternRowsPerMatch</rule> ] <assign>Pattern</assign><operator>=</operator><rule>OraRowPatternPattern</rule> <assign>Define</assign><operator>=</operator><rule>OraRowPatternDefine</rule> <literal>)</literal></group>
    /// 	</blockquote>
    /// </remarks>
    public class OraRowPatternClause : /* SubClassOf Compound, OraCompound, InClass Ora */
        OraCompound
    {
        // Members
        [First]
        public readonly OraKeyword MatchRecognize;
        /// <summary>
        /// Each [After] names the preceding member, which fixes the member order used by slots and
        /// serialization.
        /// </summary>
        [After("MatchRecognize")]
        public readonly SqlPunctuator Lpar;
        [After("Lpar")]
        public readonly Option<SqlWindowPartitionClause> PartitionBy; // Optional
        [After("PartitionBy")]
        public readonly Option<SqlOrderBy> OrderBy; // Optional
        [After("OrderBy")]
        public readonly Option<OraRowPatternMeasures> Measures; // Optional
        [After("Measures")]
        public readonly Option<OraRowPatternRowsPerMatch> RowsPerMatch; // Optional
        [After("RowsPerMatch")]
        public readonly OraRowPatternPattern Pattern;
        [After("Pattern")]
        public readonly OraRowPatternDefine Define;
        [After("Define")]
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// This is the node's name string, kept separate from the class name.
        /// </summary>
        public const string NodeName = "RowPatternClause";

        /// <summary>
        /// The factory instance associated with this node type.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// This value is returned as the serializer Key and links serialized data to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723780812958L;

        // ////////////////////////////////////
        // Constructors
        [ExcludeFromCodeCoverage]
        internal OraRowPatternClause(OraKeyword matchRecognize, SqlPunctuator lpar, Option<SqlWindowPartitionClause> partitionBy, Option<SqlOrderBy> orderBy, Option<OraRowPatternMeasures> measures, Option<OraRowPatternRowsPerMatch> rowsPerMatch, OraRowPatternPattern pattern, OraRowPatternDefine define, SqlPunctuator rpar)
        : this(MemberValidation(matchRecognize, lpar, pattern, define, rpar) ? matchRecognize : null, lpar, partitionBy, orderBy, measures, rowsPerMatch, pattern, define, rpar, 0) { }

        /// <exception cref="ArgumentNullException">One of the members is null</exception>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword matchRecognize, SqlPunctuator lpar, OraRowPatternPattern pattern, OraRowPatternDefine define, SqlPunctuator rpar)
        {
            // Nulls are checked in declaration order, so when several required members are null,
            // only the first one is named in the exception. The optional parts are Option values,
            // which are structs here (Copy wraps them in Nullable), so they cannot be null and are
            // not checked.
            var invalidMemberName =
                matchRecognize is null ? nameof(MatchRecognize) :
                lpar is null ? nameof(Lpar) :
                pattern is null ? nameof(Pattern) :
                define is null ? nameof(Define) :
                rpar is null ? nameof(Rpar) :
                null;
            if (invalidMemberName != null)
            {
                throw new ArgumentNullException(invalidMemberName, $"{nameof(OraRowPatternClause)} must not contain null members.");
            }
            // This always returns true or throws. Returning a bool lets the validation run inside
            // the ": this(...)" chain, before any base constructor executes. The ternary in the
            // callers therefore always passes matchRecognize through unchanged.
            return true;
        }

        // This constructor is used by the factory to create an intance of this node type.
        // Note that this constructor sets all the members of this class, the origin of the concept
        // that was used to created this instance and it also set the internal flag "__filler" to
        // 0 (not filler).
        [ExcludeFromCodeCoverage]
        protected OraRowPatternClause(OraKeyword matchRecognize, SqlPunctuator lpar, Option<SqlWindowPartitionClause> partitionBy, Option<SqlOrderBy> orderBy, Option<OraRowPatternMeasures> measures, Option<OraRowPatternRowsPerMatch> rowsPerMatch, OraRowPatternPattern pattern, OraRowPatternDefine define, SqlPunctuator rpar, int __filler)
        : base(0)
        {
            // No null check is done here. Callers reach this constructor either after
            // MemberValidation or from deserialization.
            this.MatchRecognize = matchRecognize; 
            this.Lpar = lpar; 
            this.PartitionBy = partitionBy; 
            this.OrderBy = orderBy; 
            this.Measures = measures; 
            this.RowsPerMatch = rowsPerMatch; 
            this.Pattern = pattern; 
            this.Define = define; 
            this.Rpar = rpar; 
        }

        // This constructor set only the members, but doesn't set the origin. It is used by error
        // handling methods.
        // Also, this ctor can throw an exception if one of the nodes passed as a parameter is null.
        [ExcludeFromCodeCoverage]
        internal OraRowPatternClause(OraKeyword matchRecognize, SqlPunctuator lpar, Option<SqlWindowPartitionClause> partitionBy, Option<SqlOrderBy> orderBy, Option<OraRowPatternMeasures> measures, Option<OraRowPatternRowsPerMatch> rowsPerMatch, OraRowPatternPattern pattern, OraRowPatternDefine define, SqlPunctuator rpar, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(matchRecognize, lpar, pattern, define, rpar) ? matchRecognize : null, lpar, partitionBy, orderBy, measures, rowsPerMatch, pattern, define, rpar) { }

        // This protected ctor initialize the members and the messages that belongs to the
        // base class. IsError could be true or false, and should match if the members passed are
        // null or not.
        [ExcludeFromCodeCoverage]
        protected OraRowPatternClause(ref LocationInfo locationInfo, OraKeyword matchRecognize, SqlPunctuator lpar, Option<SqlWindowPartitionClause> partitionBy, Option<SqlOrderBy> orderBy, Option<OraRowPatternMeasures> measures, Option<OraRowPatternRowsPerMatch> rowsPerMatch, OraRowPatternPattern pattern, OraRowPatternDefine define, SqlPunctuator rpar)
        : base(ref locationInfo, false)
        {
            // This path also leaves validation to the calling constructor, which runs
            // MemberValidation in its chain.
            this.MatchRecognize = matchRecognize; 
            this.Lpar = lpar; 
            this.PartitionBy = partitionBy; 
            this.OrderBy = orderBy; 
            this.Measures = measures; 
            this.RowsPerMatch = rowsPerMatch; 
            this.Pattern = pattern; 
            this.Define = define; 
            this.Rpar = rpar; 
        }

        // This protected ctor is used by error handling methods. It sets the message content
        // and the members that belongs to the base class ctor. The location info must not be null.  It is used by error handling methods.
        [ExcludeFromCodeCoverage]
        protected OraRowPatternClause(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }

        // This protected ctor is used by error handling methods. It sets the message content
        // and the members that belongs to the base class ctor. The location info must not be null.  It is used by error handling methods.
        [ExcludeFromCodeCoverage]
        protected internal OraRowPatternClause(Sequence<PlainAtom> text)
        : base(text) { }

        // This protected ctor is used by error handling methods.It sets the message content
        // and the members that belongs to the base class ctor. The location info must not be null.It is used by error handling methods.
        [ExcludeFromCodeCoverage]
        protected internal OraRowPatternClause(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { }

        // This protected ctor is used by error handling methods. It sets the message content
        // and the members that belongs to the base class ctor. The location info must not be null.  It is used by error handling methods.
        [ExcludeFromCodeCoverage]
        protected OraRowPatternClause(PlainAtom node)
        : base(node) { }

        // ////////////////////////////////////
        // Required Methods
        /// <summary>
        /// The AST identifier
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.RowPatternClause; } }

        /// <summary>
        /// When overriden in a derived class, gets the <c>Slot</c> object describing this node at the specified position.
        /// This method is used by the <see cref="Slots">Slots</see> collection.
        /// </summary>
        /// <param name="index">the position of the slot object to retrieve</param>
        /// <param name="slot">a reference to a <c>Slot</c> object where the entity at the specified position will be returned.</param>
        /// <returns>the value returned by calling the Fill method on the slot parameter, normally 0 or 1.</returns>
        /// <exception cref="ArgumentException"/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow the declaration order set by the [First]/[After] chain, 0 for
            // MatchRecognize through 8 for Rpar. SlotCount must stay at 9 to match.
            switch (index)
            {
            case 0: return slot.Fill(this.MatchRecognize);
            case 1: return slot.Fill(this.Lpar);
            // Optional members fill the slot through their Option, so an absent part is handled by
            // Option.Fill rather than passing a node to slot.Fill.
            case 2: return this.PartitionBy.Fill(ref slot);
            case 3: return this.OrderBy.Fill(ref slot);
            case 4: return this.Measures.Fill(ref slot);
            case 5: return this.RowsPerMatch.Fill(ref slot);
            case 6: return slot.Fill(this.Pattern);
            case 7: return slot.Fill(this.Define);
            case 8: return slot.Fill(this.Rpar);
            // Any index outside 0..8 is rejected.
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Returns the number of slots this node has. This method is used by the <c>Slots</c> collection to get its count.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 9; } }

        /// <summary>
        /// Gets the factory instance associated with this node type.
        /// See <see cref="NodeFactory" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraRowPatternClause, Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused afterwards.
                if (factory is null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Copy the instance by replacing the specified children.  This operation is also known as 'functional update' -- it returns a new object which is identical
        /// to the original except that it contains the specified children. When appropriate the copy tracker token source is correctly chained to or from
        /// its parent according to the source relation between the original and the new instance.
        /// An un-specified parameter is equivalent to using the current value in the copy.
        /// Note that <c>null</c> is not a valid value for any of the parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowPatternClause Copy(Option<SqlWindowPartitionClause>? partitionBy = null, Option<SqlOrderBy>? orderBy = null, Option<OraRowPatternMeasures>? measures = null, Option<OraRowPatternRowsPerMatch>? rowsPerMatch = null, OraRowPatternPattern pattern = null, OraRowPatternDefine define = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // MatchRecognize, Lpar and Rpar are always taken from this instance. A null argument
            // means "keep the current value". To drop an optional part, pass an empty Option
            // rather than null, because null only means "unchanged".
            OraRowPatternClause node = OraEmit.Instance.CreateRowPatternClause(this.MatchRecognize, this.Lpar, partitionBy.HasValue ? partitionBy.Value : PartitionBy, orderBy.HasValue ? orderBy.Value : OrderBy, measures.HasValue ? measures.Value : Measures, rowsPerMatch.HasValue ? rowsPerMatch.Value : RowsPerMatch, pattern ?? Pattern, define ?? Define, this.Rpar);
            // The copy is registered after it is created, so the tracker sees the finished node.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// This is used internally by the <see cref="Replace" /> method, and should normally not be called directly by library users.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, all nine members, including the keyword and both parentheses, go
            // through the replacer context.
            return OraEmit.Instance.CreateRowPatternClause(ctx.Apply(this.MatchRecognize), ctx.Apply(this.Lpar), ctx.Apply(this.PartitionBy), ctx.Apply(this.OrderBy), ctx.Apply(this.Measures), ctx.Apply(this.RowsPerMatch), ctx.Apply(this.Pattern), ctx.Apply(this.Define), ctx.Apply(this.Rpar));
        }

        /// <summary>
        /// The factory class.  Use this class to instantiate this node type.
        /// </summary>
        /// <remarks>
        /// <para>Never call the constructors for this class directly.  Use this instance instead.</para>
        /// <para>This class also offers methods to control how this node is built: See the Create methods.</para>
        /// </remarks>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRowPatternClause, Builder>
        {
            /// <summary>
            /// Error nodes are built through the location-only constructor, which marks the base as
            /// an error.
            /// </summary>
            protected override OraRowPatternClause CreateErrorNode(ref LocationInfo location)
                => new OraRowPatternClause(ref location);

            /// <summary>
            /// This error node keeps the raw text atoms instead of members.
            /// </summary>
            protected override OraRowPatternClause CreateErrorNode(Sequence<PlainAtom> text)
                => new OraRowPatternClause(text);

            public override Builder CreateBuilder(OraRowPatternClause node)
                => new Builder(node);
        }

        /// <summary>
        /// This is the class that is in charge of serializing and de-serializing an
        /// instance of this node for performacen reasons. If the serialization of this node
        /// is different from the standard which is the serialization of all of it's properties,
        /// this methods must be overriden
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraRowPatternClause>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraRowPatternClause node, SerializerContext ctx)
            {
                // The write order must stay in step with CreateObject. Adding, removing or
                // reordering a member here without changing CreateObject corrupts every later read
                // in the stream.
                ctx.Write(node.MatchRecognize);
                ctx.Write(node.Lpar);
                // Optional members serialize themselves so an absent part can be written and read
                // back. Writing one through ctx.Write instead would break the matching
                // Option.Read.
                node.PartitionBy.Serialize(ctx);
                node.OrderBy.Serialize(ctx);
                node.Measures.Serialize(ctx);
                node.RowsPerMatch.Serialize(ctx);
                ctx.Write(node.Pattern);
                ctx.Write(node.Define);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads must happen in exactly the order WriteChildren writes: two tokens, four
            /// options, then Pattern, Define and Rpar. The __filler overload is used, so
            /// MemberValidation does not run on deserialized input.
            /// </summary>
            protected override OraRowPatternClause CreateObject(SerializerContext ctx)
                => new OraRowPatternClause((OraKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Option<SqlWindowPartitionClause>.Read(ctx), Option<SqlOrderBy>.Read(ctx), Option<OraRowPatternMeasures>.Read(ctx), Option<OraRowPatternRowsPerMatch>.Read(ctx), (OraRowPatternPattern)ctx.Read(), (OraRowPatternDefine)ctx.Read(), (SqlPunctuator)ctx.Read(), __filler: 0);
        }

        /// <summary>
        /// A builder class used to specify changes to be applied to a concept, or build a new concept from
        /// an optionally given origin concept. This class is normally do not used in the context of this
        /// language. Instead, the nodes themselves should be used. The purpose of these builders is
        /// to support backwards compatible mechanisms, such as emitters and visitors, where changes in the AST
        /// are required and is not possible to use the nodes themselves (as they are inmutables).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRowPatternClause>
        {
            // Member accessors per member
            private Member<SqlWindowPartitionClause> partitionBy;
            private Member<SqlOrderBy> orderBy;
            private Member<OraRowPatternMeasures> measures;
            private Member<OraRowPatternRowsPerMatch> rowsPerMatch;
            private Member<OraRowPatternPattern> pattern;
            private Member<OraRowPatternDefine> define;

            /// <summary>
            /// Initializes a new instance of the Builder class with specific values
            /// use to initialize all members. This ctor can be used to copy a node,
            /// by passing the origin node.
            /// </summary>
            /// <param name="origin">the optional (can be null) origin node of all [otherProperties] members</param>
            public Builder(OraRowPatternClause origin = null)
            : base(origin)
            {
                // Only optional parts that are present are copied into the builder, and Pattern
                // and Define are always copied. The tokens are not held by the builder, so
                // BuildImpl with an origin takes them back from it through Copy.
                if (origin is object)
                {
                    if (origin.PartitionBy.HasValue)
                    {
                        this.partitionBy.Value = origin.PartitionBy.Value;
                    }
                    if (origin.OrderBy.HasValue)
                    {
                        this.orderBy.Value = origin.OrderBy.Value;
                    }
                    if (origin.Measures.HasValue)
                    {
                        this.measures.Value = origin.Measures.Value;
                    }
                    if (origin.RowsPerMatch.HasValue)
                    {
                        this.rowsPerMatch.Value = origin.RowsPerMatch.Value;
                    }
                    this.pattern.Value = origin.Pattern;
                    this.define.Value = origin.Define;
                }
            }

            /// <inheritdoc/>
            public override int TypeId { get { return OraConstants.RowPatternClause; } }

            /// <summary>
            /// Gets or sets the value of the member linked to the concept element 'PartitionBy'. The value
            /// of this property is meant to be replaced with updated information via a builder. If this builder
            /// is used to specify changes in the value of this property then this builder needs to be
            /// instantiated with an origin that already contains a value for the corresponding member. Not doing so
            /// will result in a runtime exception.
            /// </summary>
            /// <exception cref="InvalidOperationException">
            /// This member remains unset and the concept required can not be build.</exception>
            public SqlWindowPartitionClause PartitionBy
            {
                get { return partitionBy.Value; }
                set { partitionBy.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the builder instance associated to the member 'PartitionBy'. If the builder is StructuralEqual to null then
            /// one will be created for you. Use this method to invoque methods that
            /// are available in the concept's builder instead.
            /// </summary>
            public TBuilder GetPartitionByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWindowPartitionClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The field is passed by ref so that a builder created here is stored in the
                // member and used later by BuildImpl.
                return ((IBaseBuilder)this).GetBuilder(factory, ref partitionBy);
            }

            public SqlWindowPartitionClause.Builder GetPartitionByBuilder()
            {
                return GetPartitionByBuilder(SqlWindowPartitionClause.Factory);
            }

            public void SetPartitionByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWindowPartitionClause
            {
                this.partitionBy.SetBuilder(builder, this);
            }

            public MemberProxy<SqlWindowPartitionClause> GetPartitionBySlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's own field
                // rather than a copy of the struct.
                return CreateMemberProxy(this, x => ref x.partitionBy);
            }

            /// <summary>
            /// Gets or sets the value of the member linked to the concept element 'OrderBy'. The value
            /// of this property is meant to be replaced with updated information via a builder. If this builder
            /// is used to specify changes in the value of this property then this builder needs to be
            /// instantiated with an origin that already contains a value for the corresponding member. Not doing so
            /// will result in a runtime exception.
            /// </summary>
            /// <exception cref="InvalidOperationException">
            /// This member remains unset and the concept required can not be build.</exception>
            public SqlOrderBy OrderBy
            {
                get { return orderBy.Value; }
                set { orderBy.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the builder instance associated to the member 'OrderBy'. If the builder is StructuralEqual to null then
            /// one will be created for you. Use this method to invoque methods that
            /// are available in the concept's builder instead.
            /// </summary>
            public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrderBy where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref orderBy);
            }

            public SqlOrderBy.Builder GetOrderByBuilder()
            {
                return GetOrderByBuilder(SqlOrderBy.Factory);
            }

            public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrderBy
            {
                this.orderBy.SetBuilder(builder, this);
            }

            public MemberProxy<SqlOrderBy> GetOrderBySlot()
            {
                return CreateMemberProxy(this, x => ref x.orderBy);
            }

            /// <summary>
            /// Gets or sets the value of the member linked to the concept element 'Measures'. The value
            /// of this property is meant to be replaced with updated information via a builder. If this builder
            /// is used to specify changes in the value of this property then this builder needs to be
            /// instantiated with an origin that already contains a value for the corresponding member. Not doing so
            /// will result in a runtime exception.
            /// </summary>
            /// <exception cref="InvalidOperationException">
            /// This member remains unset and the concept required can not be build.</exception>
            public OraRowPatternMeasures Measures
            {
                get { return measures.Value; }
                set { measures.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the builder instance associated to the member 'Measures'. If the builder is StructuralEqual to null then
            /// one will be created for you. Use this method to invoque methods that
            /// are available in the concept's builder instead.
            /// </summary>
            public TBuilder GetMeasuresBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraRowPatternMeasures where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref measures);
            }

            public OraRowPatternMeasures.Builder GetMeasuresBuilder()
            {
                return GetMeasuresBuilder(OraRowPatternMeasures.Factory);
            }

            public void SetMeasuresBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraRowPatternMeasures
            {
                this.measures.SetBuilder(builder, this);
            }

            public MemberProxy<OraRowPatternMeasures> GetMeasuresSlot()
            {
                return CreateMemberProxy(this, x => ref x.measures);
            }

            /// <summary>
            /// Gets or sets the value of the member linked to the concept element 'RowsPerMatch'. The value
            /// of this property is meant to be replaced with updated information via a builder. If this builder
            /// is used to specify changes in the value of this property then this builder needs to be
            /// instantiated with an origin that already contains a value for the corresponding member. Not doing so
            /// will result in a runtime exception.
            /// </summary>
            /// <exception cref="InvalidOperationException">
            /// This member remains unset and the concept required can not be build.</exception>
            public OraRowPatternRowsPerMatch RowsPerMatch
            {
                get { return rowsPerMatch.Value; }
                set { rowsPerMatch.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the builder instance associated to the member 'RowsPerMatch'. If the builder is StructuralEqual to null then
            /// one will be created for you. Use this method to invoque methods that
            /// are available in the concept's builder instead.
            /// </summary>
            public TBuilder GetRowsPerMatchBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraRowPatternRowsPerMatch where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref rowsPerMatch);
            }

            public void SetRowsPerMatchBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraRowPatternRowsPerMatch
            {
                this.rowsPerMatch.SetBuilder(builder, this);
            }

            public MemberProxy<OraRowPatternRowsPerMatch> GetRowsPerMatchSlot()
            {
                return CreateMemberProxy(this, x => ref x.rowsPerMatch);
            }

            /// <summary>
            /// Gets or sets the value of the member linked to the concept element 'Pattern'. The value
            /// of this property is meant to be replaced with updated information via a builder. If this builder
            /// is used to specify changes in the value of this property then this builder needs to be
            /// instantiated with an origin that already contains a value for the corresponding member. Not doing so
            /// will result in a runtime exception.
            /// </summary>
            /// <exception cref="InvalidOperationException">
            /// This member remains unset and the concept required can not be build.</exception>
            public OraRowPatternPattern Pattern
            {
                get { return pattern.Value; }
                // Pattern is required, so null is rejected on set. The optional members' setters
                // accept null.
                set { pattern.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Pattern value can't be null."), this); }
            }

            /// <summary>
            /// Gets the builder instance associated to the member 'Pattern'. If the builder is StructuralEqual to null then
            /// one will be created for you. Use this method to invoque methods that
            /// are available in the concept's builder instead.
            /// </summary>
            public TBuilder GetPatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraRowPatternPattern where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref pattern);
            }

            public OraRowPatternPattern.Builder GetPatternBuilder()
            {
                return GetPatternBuilder(OraRowPatternPattern.Factory);
            }

            public void SetPatternBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraRowPatternPattern
            {
                this.pattern.SetBuilder(builder, this);
            }

            public MemberProxy<OraRowPatternPattern> GetPatternSlot()
            {
                return CreateMemberProxy(this, x => ref x.pattern);
            }

            /// <summary>
            /// Gets or sets the value of the member linked to the concept element 'Define'. The value
            /// of this property is meant to be replaced with updated information via a builder. If this builder
            /// is used to specify changes in the value of this property then this builder needs to be
            /// instantiated with an origin that already contains a value for the corresponding member. Not doing so
            /// will result in a runtime exception.
            /// </summary>
            /// <exception cref="InvalidOperationException">
            /// This member remains unset and the concept required can not be build.</exception>
            public OraRowPatternDefine Define
            {
                get { return define.Value; }
                // Define is required, so null is rejected as it is for Pattern.
                set { define.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Define value can't be null."), this); }
            }

            /// <summary>
            /// Gets the builder instance associated to the member 'Define'. If the builder is StructuralEqual to null then
            /// one will be created for you. Use this method to invoque methods that
            /// are available in the concept's builder instead.
            /// </summary>
            public TBuilder GetDefineBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraRowPatternDefine where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref define);
            }

            public OraRowPatternDefine.Builder GetDefineBuilder()
            {
                return GetDefineBuilder(OraRowPatternDefine.Factory);
            }

            public void SetDefineBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraRowPatternDefine
            {
                this.define.SetBuilder(builder, this);
            }

            public MemberProxy<OraRowPatternDefine> GetDefineSlot()
            {
                return CreateMemberProxy(this, x => ref x.define);
            }

            /// <summary>
            /// Implementation of abstract <see cref="BaseBuilder.BuildImpl">Build()</see> method.
            /// </summary>
            /// <exception cref="System.ArgumentNullException">
            /// One or more of the required members is not StructuralEqual to null.
            /// </exception>
            protected override OraRowPatternClause BuildImpl()
            {
                if (Origin is object)
                {
                    // With an origin, a nested builder's result takes priority over a stored
                    // value. The copy tracker token is passed so the new node is linked to the
                    // origin.
                    return this.Origin.Copy(Option.New(this.partitionBy.Builder?.Build() ?? this.partitionBy.Value), Option.New(this.orderBy.Builder?.Build() ?? this.orderBy.Value), Option.New(this.measures.Builder?.Build() ?? this.measures.Value), Option.New(this.rowsPerMatch.Builder?.Build() ?? this.rowsPerMatch.Value), this.pattern.Builder?.Build() ?? this.pattern.Value, this.define.Builder?.Build() ?? this.define.Value, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the emitter receives no tokens, only the members and
                    // comments.
                    return OraEmit.Instance.RowPatternClause(this.partitionBy.Builder?.Build() ?? this.partitionBy.Value, this.orderBy.Builder?.Build() ?? this.orderBy.Value, this.measures.Builder?.Build() ?? this.measures.Value, this.rowsPerMatch.Builder?.Build() ?? this.rowsPerMatch.Value, this.pattern.Builder?.Build() ?? this.pattern.Value, this.define.Builder?.Build() ?? this.define.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null required member from the emitter is rethrown as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}

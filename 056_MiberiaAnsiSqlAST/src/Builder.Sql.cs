/*
 * Defines four SQL syntax-tree node types: a RESTRICT option, an OFFSET clause of a select body, a
 * return-behavior clause, and an abstract RETURNING base. Each concrete node keeps its children in
 * readonly fields and checks required members in its internal constructors by throwing
 * ArgumentNullException. It exposes children by index through GetSlot and SlotCount, and pairs
 * with a lazily created NodeFactory that makes error nodes and builders. Copy and Replace create
 * new nodes through SqlEmit.Instance, and each nested Serializer writes children in slot order and
 * reads them back in that same order. Builders start from an optional origin node; BuildImpl
 * either copies the origin with overrides or emits a fresh node, turning an ArgumentNullException
 * into the builder's missing-member exception.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Node that holds a single RESTRICT keyword and is declared as a routine characteristic, a DDL
    /// option and an order-sensitive option.
    /// </summary>
    public class SqlRestrictOption : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, ISqlOrderSensitiveOption
    {
        /// <summary>
        /// Required child, filled into slot 0; constructors that build error nodes leave it null.
        /// </summary>
        public readonly SqlKeyword Restrict;

        public const string NodeName = "RestrictOption";

        /// <summary>
        /// Value returned by Serializer.Key, which identifies this node type to the serialization
        /// system; each node type here has its own value.
        /// </summary>
        private const long uniqueKey = 639276723486369279L;

        /// <summary>
        /// A constructor initializer cannot hold statements, so validation runs inside the argument
        /// expression: MemberValidation either throws or returns true, and the ternary then always
        /// passes restrict through. The trailing 0 selects the unvalidated filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRestrictOption(SqlKeyword restrict) : this(MemberValidation(restrict) ? restrict : default(SqlKeyword), 0)
        {
        }

       /// <summary>
       /// The ?? chain gives the name of the first null required member, so a null restrict sets
       /// Missing to "Restrict" and that becomes the exception's ParamName; the builder's BuildImpl
       /// catches this exception type.
       /// </summary>
       [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword restrict)
        {
            // Check that all required (non-optional) components are not null.
            string Missing = default(string)
                                  ?? (Object.ReferenceEquals(null, restrict) ? "Restrict": default(string))
                                  ;

            if (Missing != null)
            {
                throw new ArgumentNullException(Missing, "SqlRestrictOption must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating internal one; it
        /// assigns without checks, which lets the serializer rebuild nodes directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRestrictOption(SqlKeyword restrict, int __filler) : base(0)
        {
            Restrict = restrict;
        }

        /// <summary>
        /// Validates like the plain internal constructor, then forwards to the protected overload
        /// that puts the location first and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRestrictOption(SqlKeyword restrict, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(restrict) ? restrict : default(SqlKeyword))
        {

        }

        /// <summary>
        /// Putting ref locationInfo first keeps this signature distinct from the internal overload
        /// that takes the keyword first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRestrictOption(ref LocationInfo locationInfo, SqlKeyword restrict) : base(ref locationInfo, false)
        {
            this.Restrict = restrict;
        }

        /// <summary>
        /// Sets only location and the error flag, leaving Restrict null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRestrictOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory to make an error node from raw atoms; Restrict stays null, so code
        /// that walks factory-made nodes must not assume it is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRestrictOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: isError is fixed to true and Restrict stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRestrictOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlRestrictOption(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Builder.TypeId returns this same constant, so a node and its builder report the same
        /// type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.RestrictOption;
            }
        }

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Restrict);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
             get
             {
                 return 1;
             }
        }

        /// <summary>
        /// Cached factory, created on first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlRestrictOption, SqlRestrictOption.Builder> Factory 
        { 
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }


        /// <summary>
        /// Fills in the generic Factory's hooks: the two error-node kinds and a builder seeded from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRestrictOption, SqlRestrictOption.Builder>
        {
            protected override SqlRestrictOption CreateErrorNode(ref LocationInfo location)
             {
                return new SqlRestrictOption(ref location);
             }

            protected override SqlRestrictOption CreateErrorNode(Sequence<PlainAtom> text)
             {
                return new SqlRestrictOption(text);
             }

            public override SqlRestrictOption.Builder CreateBuilder(SqlRestrictOption node)
            {
                return new SqlRestrictOption.Builder(node);
            }
        }

        /// <summary>
        ///  Copies this instance and tracks the copy if a token source has been provided.
        /// </summary>
        ///<param name="trackerTokenSource">A token source used to track the copy.</param>
        ///<return>A new instance of <see cref="SqlRestrictOption"/>.</return>
        [ExcludeFromCodeCoverage]
        public SqlRestrictOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy is built by SqlEmit from the same Restrict reference rather than by calling
            // a constructor directly.
            var copy = SqlEmit.Instance.CreateRestrictOption(Restrict);
            // Passes the token source through even when it is null; per the summary, tracking
            // happens only when a source was given.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is first passed through ctx.Apply, and a new node is emitted from the
            // results.
            return SqlEmit.Instance.CreateRestrictOption(ctx.Apply(Restrict));
        }

        /// <summary>
        /// The MEF Export attribute publishes this serializer under ISerializerDelegate so it can
        /// be found by composition.
        /// </summary>
        [ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlRestrictOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlRestrictOption node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject; there is one child here.
                ctx.Write(node.Restrict);
                
            }

            protected override SqlRestrictOption CreateObject(SerializerContext ctx)
            {
                // Reads the child back and uses the filler constructor, which skips the null
                // check.
                return new SqlRestrictOption((SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Keeps no member fields of its own; the node's content comes either from Origin or from
        /// SqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlRestrictOption>
        {
            public Builder(SqlRestrictOption origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.RestrictOption;
                }
            }

            protected override SqlRestrictOption BuildImpl()
            {
                // Casting to object makes this a reference null check that bypasses any overloaded
                // equality operator.
                if ((object)Origin != null)
                {
                    // With an origin, the result is a tracked copy of it carrying the builder's
                    // CopyTrackerToken.
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Only Comments is passed, so the RESTRICT keyword itself must come from
                    // SqlEmit.Instance.RestrictOption.
                    return SqlEmit.Instance.RestrictOption(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null-member failure is rethrown in the builder's own missing-member form.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// OFFSET clause of a select body, tagged with a query category and the OFFSET grammar element.
    /// </summary>
    [Category("Query"), GrammarElement("OFFSET", true)]
    public class SqlResultOffsetClause : SqlSelectBodyClause
    {
        /// <summary>
        /// Required OFFSET keyword, slot 0; builders never set it directly.
        /// </summary>
        public readonly SqlKeyword Offset;

        /// <summary>
        /// Required row-count expression, slot 1.
        /// </summary>
        public readonly SqlExpr OffsetRowCount;

        /// <summary>
        /// Optional ROW/ROWS keyword, slot 2; when no value is present it is allowed to be absent
        /// and is not validated.
        /// </summary>
        public readonly Option<SqlRowRowsKeyword> Keyword;

        public const string NodeName = "ResultOffsetClause";

        private const long uniqueKey = 639276723486370571L;

        /// <summary>
        /// Only offset and offsetRowCount are checked; keyword is optional and passes through
        /// unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlResultOffsetClause(SqlKeyword offset, SqlExpr offsetRowCount, Option<SqlRowRowsKeyword> keyword) : this(MemberValidation(offset, offsetRowCount) ? offset : default(SqlKeyword), offsetRowCount, keyword, 0)
        {
        }

       /// <summary>
       /// The checks run in declaration order, so if both are null the exception names "Offset",
       /// because the first non-null entry in the chain wins.
       /// </summary>
       [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword offset, SqlExpr offsetRowCount)
        {
            // Check that all required (non-optional) components are not null.
            string Missing = default(string)
                                  ?? (Object.ReferenceEquals(null, offset) ? "Offset": default(string))
                                  ?? (Object.ReferenceEquals(null, offsetRowCount) ? "OffsetRowCount": default(string))
                                  ;

            if (Missing != null)
            {
                throw new ArgumentNullException(Missing, "SqlResultOffsetClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unvalidated filler overload used by the serializer and the validating constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlResultOffsetClause(SqlKeyword offset, SqlExpr offsetRowCount, Option<SqlRowRowsKeyword> keyword, int __filler) : base(0)
        {
            Offset = offset;
            OffsetRowCount = offsetRowCount;
            Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        internal SqlResultOffsetClause(SqlKeyword offset, SqlExpr offsetRowCount, Option<SqlRowRowsKeyword> keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(offset, offsetRowCount) ? offset : default(SqlKeyword), offsetRowCount, keyword)
        {

        }

        [ExcludeFromCodeCoverage]
        protected SqlResultOffsetClause(ref LocationInfo locationInfo, SqlKeyword offset, SqlExpr offsetRowCount, Option<SqlRowRowsKeyword> keyword) : base(ref locationInfo, false)
        {
            this.Offset = offset;
            this.OffsetRowCount = offsetRowCount;
            this.Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        protected SqlResultOffsetClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlResultOffsetClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlResultOffsetClause(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlResultOffsetClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.ResultOffsetClause;
            }
        }

        /// <summary>
        /// Slot 2 is filled by the Option itself, which decides what an absent keyword puts in the
        /// slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Offset);
                case 1: return slot.Fill(this.OffsetRowCount);
                case 2: return this.Keyword.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases handled by GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
             get
             {
                 return 3;
             }
        }

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlResultOffsetClause, SqlResultOffsetClause.Builder> Factory 
        { 
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlResultOffsetClause, SqlResultOffsetClause.Builder>
        {
            protected override SqlResultOffsetClause CreateErrorNode(ref LocationInfo location)
             {
                return new SqlResultOffsetClause(ref location);
             }

            protected override SqlResultOffsetClause CreateErrorNode(Sequence<PlainAtom> text)
             {
                return new SqlResultOffsetClause(text);
             }

            public override SqlResultOffsetClause.Builder CreateBuilder(SqlResultOffsetClause node)
            {
                return new SqlResultOffsetClause.Builder(node);
            }
        }

        /// <summary>
        ///  Copies this instance and tracks the copy if a token source has been provided.
        /// </summary>
        ///<param name="trackerTokenSource">A token source used to track the copy.</param>
        ///<return>A new instance of <see cref="SqlResultOffsetClause"/>.</return>
        [ExcludeFromCodeCoverage]
        public SqlResultOffsetClause Copy(SqlExpr offsetRowCount = default(SqlExpr), RowRowsKeyword? keyword = default(RowRowsKeyword?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current value: Copy() repeats all three children, and
            // Copy(newExpr) swaps only the row count. Offset is always carried over, and a
            // non-null keyword enum is cast to a keyword node.
            var copy = SqlEmit.Instance.CreateResultOffsetClause(Offset, offsetRowCount == null ? this.OffsetRowCount : offsetRowCount, keyword == null ? this.Keyword : ((SqlRowRowsKeyword)keyword));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All three children, including the optional keyword, go through ctx.Apply before the
            // clause is rebuilt.
            return SqlEmit.Instance.CreateResultOffsetClause(ctx.Apply(Offset), ctx.Apply(OffsetRowCount), ctx.Apply(Keyword));
        }

        [ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlResultOffsetClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlResultOffsetClause node, SerializerContext ctx)
            {
                ctx.Write(node.Offset);
                ctx.Write(node.OffsetRowCount);
                // The Option writes itself so that a missing keyword is recorded; Option.Read in
                // CreateObject reads it back.
                node.Keyword.Serialize(ctx);
                
            }

            protected override SqlResultOffsetClause CreateObject(SerializerContext ctx)
            {
                // Reads in write order: Offset, then OffsetRowCount, then the optional keyword.
                return new SqlResultOffsetClause((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlRowRowsKeyword>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlResultOffsetClause>
        {
            /// <summary>
            /// Member slot that can hold either a finished expression or a child builder, set
            /// through SetValue or SetBuilder.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> offsetRowCount;

            /// <summary>
            /// Stores only the keyword kind as a nullable enum; null means no ROW/ROWS keyword.
            /// </summary>
            private RowRowsKeyword? keyword;

            public Builder(SqlResultOffsetClause origin = null) : base(origin)
            {
                // Seeds the builder's editable members from the origin; Offset is not held because
                // BuildImpl either copies it from Origin or leaves it to SqlEmit.
                if ((object)origin != null)
                {
                    offsetRowCount.Value = origin.OffsetRowCount;
                    if (origin.Keyword.HasValue)
                    {
                        // The keyword node's Kind is cast to the enum; an absent keyword leaves
                        // the field null.
                        keyword = (RowRowsKeyword)origin.Keyword.Value.Kind;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.ResultOffsetClause;
                }
            }

            public SqlExpr OffsetRowCount
            {
                get
                {
                    return offsetRowCount.Value;
                }
                set
                {
                    // The throw expression rejects null before SetValue runs, so the builder's
                    // value can only be cleared by other means.
                    offsetRowCount.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OffsetRowCount value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets or creates a child builder of the requested node type for the row-count member,
            /// working on the field through ref.
            /// </summary>
            public TBuilder GetOffsetRowCountBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref offsetRowCount);
            }

            /// <summary>
            /// Installs a caller-supplied builder as the row-count member; the cast is valid
            /// because TNode is constrained to SqlExpr.
            /// </summary>
            public void SetOffsetRowCountBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                offsetRowCount.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            /// <summary>
            /// The accessor returns the field by ref, so the proxy reads and writes the builder's
            /// own member instead of a copy.
            /// </summary>
            public MemberProxy<SqlExpr> GetOffsetRowCountSlot()
            {
                return BaseBuilder.CreateMemberProxy<SqlResultOffsetClause.Builder, SqlExpr>(
                    this,
                    new BaseBuilder.MemberAccessor<SqlExpr, SqlResultOffsetClause.Builder>(builder => ref builder.offsetRowCount));
            }

            public RowRowsKeyword? Keyword
            {
                get
                {
                    return keyword;
                }
                set
                {
                    // Null is accepted and means no keyword; SetModified records that the builder
                    // changed.
                    keyword = value;
                    SetModified();
                }
            }

            protected override SqlResultOffsetClause BuildImpl()
            {
                if ((object)Origin != null)
                {
                    // Values equal to the origin's produce an equivalent copy, and null values
                    // make Copy fall back to the origin's children.
                    return Origin.Copy(offsetRowCount.GetValue(), keyword, CopyTrackerToken);
                }

                try
                {
                    // If SqlEmit rejects a null row count with ArgumentNullException, the catch
                    // below turns it into the builder's missing-member exception.
                    return SqlEmit.Instance.ResultOffsetClause(offsetRowCount.GetValue(), keyword, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Node holding a single return-behavior keyword, usable as a routine characteristic or DDL
    /// option.
    /// </summary>
    public class SqlReturnBehaviorClause : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, ISqlOrderSensitiveOption
    {
        /// <summary>
        /// Required keyword node, slot 0.
        /// </summary>
        public readonly SqlReturnBehaviorKeyword ReturnBehaviorKeyword;

        public const string NodeName = "ReturnBehaviorClause";

        private const long uniqueKey = 639276723486372059L;

        /// <summary>
        /// Returns Low regardless of which keyword the clause holds.
        /// </summary>
        public OptionPriority GetOutputPriority()
        {
            return OptionPriority.Low;
        }

        /// <summary>
        /// Validates the keyword inside the initializer, then hands off to the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReturnBehaviorClause(SqlReturnBehaviorKeyword returnBehaviorKeyword) : this(MemberValidation(returnBehaviorKeyword) ? returnBehaviorKeyword : default(SqlReturnBehaviorKeyword), 0)
        {
        }

       /// <summary>
       /// A null keyword makes Missing "ReturnBehaviorKeyword", which becomes the exception's
       /// parameter name.
       /// </summary>
       [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlReturnBehaviorKeyword returnBehaviorKeyword)
        {
            // Check that all required (non-optional) components are not null.
            string Missing = default(string)
                                  ?? (Object.ReferenceEquals(null, returnBehaviorKeyword) ? "ReturnBehaviorKeyword": default(string))
                                  ;

            if (Missing != null)
            {
                throw new ArgumentNullException(Missing, "SqlReturnBehaviorClause must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlReturnBehaviorClause(SqlReturnBehaviorKeyword returnBehaviorKeyword, int __filler) : base(0)
        {
            ReturnBehaviorKeyword = returnBehaviorKeyword;
        }

        [ExcludeFromCodeCoverage]
        internal SqlReturnBehaviorClause(SqlReturnBehaviorKeyword returnBehaviorKeyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(returnBehaviorKeyword) ? returnBehaviorKeyword : default(SqlReturnBehaviorKeyword))
        {

        }

        [ExcludeFromCodeCoverage]
        protected SqlReturnBehaviorClause(ref LocationInfo locationInfo, SqlReturnBehaviorKeyword returnBehaviorKeyword) : base(ref locationInfo, false)
        {
            this.ReturnBehaviorKeyword = returnBehaviorKeyword;
        }

        [ExcludeFromCodeCoverage]
        protected SqlReturnBehaviorClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlReturnBehaviorClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlReturnBehaviorClause(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlReturnBehaviorClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.ReturnBehaviorClause;
            }
        }

        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.ReturnBehaviorKeyword);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
             get
             {
                 return 1;
             }
        }

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlReturnBehaviorClause, SqlReturnBehaviorClause.Builder> Factory 
        { 
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlReturnBehaviorClause, SqlReturnBehaviorClause.Builder>
        {
            protected override SqlReturnBehaviorClause CreateErrorNode(ref LocationInfo location)
             {
                return new SqlReturnBehaviorClause(ref location);
             }

            protected override SqlReturnBehaviorClause CreateErrorNode(Sequence<PlainAtom> text)
             {
                return new SqlReturnBehaviorClause(text);
             }

            public override SqlReturnBehaviorClause.Builder CreateBuilder(SqlReturnBehaviorClause node)
            {
                return new SqlReturnBehaviorClause.Builder(node);
            }
        }

        /// <summary>
        ///  Copies this instance and tracks the copy if a token source has been provided.
        /// </summary>
        ///<param name="trackerTokenSource">A token source used to track the copy.</param>
        ///<return>A new instance of <see cref="SqlReturnBehaviorClause"/>.</return>
        [ExcludeFromCodeCoverage]
        public SqlReturnBehaviorClause Copy(ReturnBehaviorKeyword? returnBehaviorKeyword = default(ReturnBehaviorKeyword?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null enum keeps the existing keyword node; a given enum makes a fresh keyword node
            // through SqlEmit before the clause is created.
            var copy = SqlEmit.Instance.CreateReturnBehaviorClause(returnBehaviorKeyword == null ? ReturnBehaviorKeyword : SqlEmit.Instance.ReturnBehaviorKeyword((ReturnBehaviorKeyword)returnBehaviorKeyword));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateReturnBehaviorClause(
                    ctx.Apply(ReturnBehaviorKeyword));
        }

        [ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlReturnBehaviorClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlReturnBehaviorClause node, SerializerContext ctx)
            {
                // The single child is written here and read back in CreateObject in the same
                // position.
                ctx.Write(node.ReturnBehaviorKeyword);
                
            }

            protected override SqlReturnBehaviorClause CreateObject(SerializerContext ctx)
            {
                return new SqlReturnBehaviorClause((SqlReturnBehaviorKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlReturnBehaviorClause>
        {
            /// <summary>
            /// Non-nullable enum, so a builder made without an origin starts at the enum's default
            /// value.
            /// </summary>
            private ReturnBehaviorKeyword returnBehaviorKeyword;

            public Builder(SqlReturnBehaviorClause origin = null) : base(origin)
            {
                if ((object)origin != null)
                {
                    // Takes the origin's keyword Kind as the enum value.
                    returnBehaviorKeyword = (ReturnBehaviorKeyword)origin.ReturnBehaviorKeyword.Kind;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.ReturnBehaviorClause;
                }
            }

            public ReturnBehaviorKeyword ReturnBehaviorKeyword
            {
                get
                {
                    return returnBehaviorKeyword;
                }
                set
                {
                    returnBehaviorKeyword = value;
                    SetModified();
                }
            }

            protected override SqlReturnBehaviorClause BuildImpl()
            {
                if ((object)Origin != null)
                {
                    // The enum is never null here, so Copy always makes a new keyword node from
                    // it, even when the value is unchanged.
                    return Origin.Copy(returnBehaviorKeyword, CopyTrackerToken);
                }

                try
                {
                    // Emits a new clause from the enum and the builder's comments; an
                    // ArgumentNullException becomes the missing-member exception.
                    return SqlEmit.Instance.ReturnBehaviorClause(returnBehaviorKeyword, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
namespace Miberia.AnsiSql.AST
{

    /// <summary>
    /// Abstract base for RETURNING post-arguments; it stores the keyword, and subclasses supply the
    /// copy behavior.
    /// </summary>
    public abstract class SqlReturning : SqlCompound, ISqlPostArgument, IAst, IVisitable<IAst>, ILocatable
    {
        /// <summary>
        /// Set only by the constructors that take it; the error and text constructors leave it
        /// null.
        /// </summary>
        public readonly SqlKeyword Returning;

        public const string NodeName = "Returning";

        [ExcludeFromCodeCoverage]
        protected SqlReturning(SqlKeyword returning, int __filler) : base(0)
        {
            Returning = returning;
        }

        [ExcludeFromCodeCoverage]
        protected SqlReturning(ref LocationInfo locationInfo, SqlKeyword returning) : base(ref locationInfo, false)
        {
            this.Returning = returning;
        }

        [ExcludeFromCodeCoverage]
        protected SqlReturning(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlReturning(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlReturning(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlReturning(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        ///  Copies this instance and tracks the copy if a token source has been provided.
        /// </summary>
        ///<param name="trackerTokenSource">A token source used to track the copy.</param>
        ///<return>A new instance of <see cref="SqlReturning"/>.</return>
        [ExcludeFromCodeCoverage]
        public SqlReturning Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Non-virtual entry point that calls the subclass's CopyReturning, so the copy has the
            // concrete subclass type.
            return CopyReturning(trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected abstract SqlReturning CopyReturning(ICopyTrackerTokenSource trackerTokenSource);
    }
    
}

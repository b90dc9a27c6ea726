/*
 * An immutable syntax-tree node for a timing-point section, holding a leading timing point, IS,
 * BEGIN, a statement sequence, an optional exception handler section, END, a trailing timing point
 * and a semicolon. The public constructors either check that every required member is non-null, or
 * build error nodes from a location or from raw text atoms. GetSlot and SlotCount expose the eight
 * children in source order for generic traversal. The nested Serializer writes and reads them in
 * that same order, so the two lists must stay aligned. Copy and Replace never mutate a node; they
 * emit new ones through OraEmit, and Builder holds editable values that it turns back into a node.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using System;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.Diagnostics.CodeAnalysis;

    public class OraTimingPointSection : OraCompound
    {
        /// <summary>Kind identificator for TimingPointSection</summary>
        public const string NodeName = @"TimingPointSection";
        /// <summary>Instance Builder for OraTimingPointSection objects.</summary>
        private static NodeFactory factory;
        /// <summary>The unique serialization key for OraTimingPointSection.</summary>
        private const long uniqueKey = 639276723778972092L;
        /// <summary>OraTimingPoint</summary>
        public readonly OraTimingPoint TimingPoint1;
        /// <summary>SqlKeyword</summary>
        public readonly SqlKeyword Is;
        /// <summary>SqlKeyword</summary>
        public readonly SqlKeyword Begin;
        /// <summary>ISqlStatement</summary>
        public readonly Sequence<ISqlStatement> Statements;
        /// <summary>SqlExceptionHandlerSection</summary>
        public readonly Option<SqlExceptionHandlerSection> Exception;
        /// <summary>SqlKeyword</summary>
        public readonly SqlKeyword End_;
        /// <summary>OraTimingPoint</summary>
        public readonly OraTimingPoint TimingPoint2;
        /// <summary>SqlPunctuator</summary>
        public readonly SqlPunctuator Semicolon;
        /// <summary>created to allow derived types to create an error node.</summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTimingPointSection(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Error-node constructor that lets derived types pass the error flag explicitly, instead
        /// of the fixed true used by the constructor above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTimingPointSection(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        /// <summary>
        /// Builds an error node from the raw text atoms that could not be parsed into this shape.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTimingPointSection(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// The conditional exists only to run MemberValidation inside the constructor initializer.
		/// It either returns true or throws, so timingPoint1 is always what gets forwarded. The
		/// trailing 0 selects the __filler overload, which stores the members without checking them
		/// again.
		/// </summary>
		[ExcludeFromCodeCoverage]
        internal OraTimingPointSection(OraTimingPoint timingPoint1, SqlKeyword @is, SqlKeyword begin, Sequence<ISqlStatement> statements, Option<SqlExceptionHandlerSection> exception, SqlKeyword end_, OraTimingPoint timingPoint2, SqlPunctuator semicolon) : this(MemberValidation(timingPoint1, @is, begin, statements, end_, timingPoint2, semicolon) ? timingPoint1 : null, @is, begin, statements, exception, end_, timingPoint2, semicolon, 0)
        {
        }

        /// <summary>
        /// Exception is not checked because it is an Option struct, which cannot be null; an absent
        /// handler is an empty Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraTimingPoint timingPoint1, SqlKeyword @is, SqlKeyword begin, Sequence<ISqlStatement> statements, SqlKeyword end_, OraTimingPoint timingPoint2, SqlPunctuator semicolon)
        {
            // The nested conditionals stop at the first null in declaration order, so only one
            // member is reported. For example, if both begin and end_ are null, the name given is
            // "Begin".
            var anyIsNull =
			(timingPoint1 == null ? "TimingPoint1" : 
			 (@is == null ? "Is" : 
			  (begin == null ? "Begin" : 
			   (statements == null ? "Statements" : 
			    (end_ == null ? "End_" : 
			     (timingPoint2 == null ? "TimingPoint2" : 
			      (semicolon == null ? "Semicolon" :
                   null)))))));
			// The member name becomes the exception's parameter name. Builder.BuildImpl catches
			// this exception and turns it into a missing-member error.
			if (anyIsNull != null) { throw new ArgumentNullException(anyIsNull, "OraTimingPointSection must not contain null members."); }
            return true;
        }
		
		/// <summary>
		/// Stores members with no null checks and calls base(0) instead of passing a location. The
		/// int __filler parameter exists only to tell this overload apart from the validating one.
		/// The serializer's CreateObject uses it, so deserialized nodes are trusted as written.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected OraTimingPointSection(OraTimingPoint timingPoint1, SqlKeyword @is, SqlKeyword begin, Sequence<ISqlStatement> statements, Option<SqlExceptionHandlerSection> exception, SqlKeyword end_, OraTimingPoint timingPoint2, SqlPunctuator semicolon, int __filler) : base(0)
        {
            this.TimingPoint1 = timingPoint1;
            this.Is = @is;
            this.Begin = begin;
            this.Statements = statements;
			Exception = exception;
            this.End_ = end_;
            this.TimingPoint2 = timingPoint2;
            this.Semicolon = semicolon;
        }
        /// <summary>
        /// Located variant: it validates the members the same way, then hands them to the protected
        /// located constructor, which marks the node as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTimingPointSection(OraTimingPoint timingPoint1, SqlKeyword @is, SqlKeyword begin, Sequence<ISqlStatement> statements, Option<SqlExceptionHandlerSection> exception, SqlKeyword end_, OraTimingPoint timingPoint2, SqlPunctuator semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(timingPoint1, @is, begin, statements, end_, timingPoint2, semicolon) ? timingPoint1 : null, @is, begin, statements, exception, end_, timingPoint2, semicolon)
        {
        }
        /// <summary>
        /// Does no validation of its own; callers outside the internal overload must supply
        /// non-null required members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTimingPointSection(ref LocationInfo locationInfo, OraTimingPoint timingPoint1, SqlKeyword @is, SqlKeyword begin, Sequence<ISqlStatement> statements, Option<SqlExceptionHandlerSection> exception, SqlKeyword end_, OraTimingPoint timingPoint2, SqlPunctuator semicolon)
            : base(ref locationInfo, false)
        {
			this.TimingPoint1 = timingPoint1;
            this.Is = @is;
            this.Begin = begin;
            this.Statements = statements;
			Exception = exception;
            this.End_ = end_;
            this.TimingPoint2 = timingPoint2;
            this.Semicolon = semicolon;
        }
        /// <summary>
        /// Wraps a single plain atom as this node; the base type decides how it is treated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTimingPointSection(PlainAtom node) : base(node) { }

        /// <summary>
        /// AST Type identifier for the current node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
		{
			// The constant identifies this node kind to code that dispatches on AstType; it
			// matches Builder.TypeId.
			get { return OraConstants.TimingPointSection; }
		}

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices 0 to 7 follow source order and must agree with SlotCount (8), Replace and
            // the serializer. Any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(TimingPoint1);
                case 1: return slot.Fill(Is);
                case 2: return slot.Fill(Begin);
                // The sequence and the option fill the slot themselves, since they may hold zero
                // or many elements rather than one node.
                case 3: return Statements.Fill(ref slot);
				case 4: return Exception.Fill(ref slot);
                case 5: return slot.Fill(End_);
                case 6: return slot.Fill(TimingPoint2);
                case 7: return slot.Fill(Semicolon);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Gets total count of parameters for the current object.
        /// </summary>
		[ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 8; } }

        /// <summary>
        /// Instance Builder for OraTimingPointSection objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraTimingPointSection, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>Creates a copy of the current node using a custom stablished members</summary>
		[ExcludeFromCodeCoverage]
        public OraTimingPointSection Copy(OraTimingPoint timingPoint1 = null, Sequence<ISqlStatement> statements = null, Option<SqlExceptionHandlerSection>? exception = null, OraTimingPoint timingPoint2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current member. Exception is a nullable Option, so a
            // caller can pass an empty Option to drop the handler, which is different from passing
            // null to keep it. Is, Begin, End_ and Semicolon are always reused from this node.
            var newNode = OraEmit.Instance.CreateTimingPointSection(timingPoint1 ?? TimingPoint1, Is, Begin, statements ?? Statements, exception != null ? exception.Value : Exception, End_, timingPoint2 ?? TimingPoint2, Semicolon);
            // Records newNode as a copy of this node, together with the optional token source,
            // before returning it.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        /// <summary>Tries to update all members with the latest registered copies</summary>
		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateTimingPointSection(
            ctx.Apply(TimingPoint1), 
            ctx.Apply(Is), 
            ctx.Apply(Begin), 
            ctx.Apply(Statements), 
            ctx.Apply(Exception), 
            ctx.Apply(End_), 
            ctx.Apply(TimingPoint2), 
            ctx.Apply(Semicolon));
        /// <summary>Node instance builder for OraTimingPointSection objects.</summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraTimingPointSection, Builder>
        {
            /// <summary>Creates a node error.</summary>
            protected override OraTimingPointSection CreateErrorNode(ref LocationInfo location)
            {
                // Used by the factory when a parse fails at a known location.
                return new OraTimingPointSection(ref location);
            }
            /// <summary>Creates a node error.</summary>
            protected override OraTimingPointSection CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Used by the factory when only the unparsed text atoms are available.
                return new OraTimingPointSection(text);
            }
            /// <summary>Creates a new builder using as a intial value a given object.</summary>
            public override Builder CreateBuilder(OraTimingPointSection node)
            {
                // Seeds the builder from an existing node, so building later goes through Copy.
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serialization handler for OraTimingPointSection objects.
        /// </summary>
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTimingPointSection>
        {
            /// <summary>The unique key for type OraTimingPointSection.</summary>
            public override long Key => uniqueKey;
            /// <summary>Writes the input node into current ctx.</summary>
            protected override void WriteChildren(OraTimingPointSection node, SerializerContext ctx)
            {
                // The write order is the wire format; CreateObject below must read the children in
                // exactly this sequence.
                ctx.Write<OraTimingPoint>(node.TimingPoint1);
                ctx.Write<SqlKeyword>(node.Is);
                ctx.Write<SqlKeyword>(node.Begin);
                // The sequence and the option serialize themselves, because their length or
                // presence varies.
                node.Statements.Serialize<ISqlStatement>(ctx);
                node.Exception.Serialize(ctx);
                ctx.Write<SqlKeyword>(node.End_);
                ctx.Write<OraTimingPoint>(node.TimingPoint2);
                ctx.Write<SqlPunctuator>(node.Semicolon);
            }
            /// <summary>Creates an instance of node type OraTimingPointSection.</summary>
            protected override OraTimingPointSection CreateObject(SerializerContext ctx)
            {
                // The casts throw if the stream does not match the write order above. The trailing
                // 0 picks the non-validating constructor, so no null check happens on read.
                return new OraTimingPointSection((OraTimingPoint)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<ISqlStatement>.Read(ctx), Option<SqlExceptionHandlerSection>.Read(ctx), (SqlKeyword)ctx.Read(), (OraTimingPoint)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
            /// <summary>
            /// MEF needs a public parameterless constructor to create the exported serializer.
            /// </summary>
            public Serializer() { }
            
        }
		
		
        /// <summary>The Builder class for OraTimingPointSection.</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTimingPointSection>
        {
            /// <summary>Internal variable for TimingPoint1</summary>
            Member<OraTimingPoint> timingPoint1;
            /// <summary>Internal variable for Statements</summary>
            Sequence<ISqlStatement> statements;
            /// <summary>
            /// Created lazily from statements. When it is present, BuildImpl builds from it instead
            /// of the statements field; assigning Statements clears it so the new value wins.
            /// </summary>
            SequenceBuilder<ISqlStatement> statementsBuilder;
            /// <summary>Internal variable for Exception</summary>
            BaseBuilder.Member<SqlExceptionHandlerSection> exception;
            /// <summary>Internal variable for TimingPoint2</summary>
            Member<OraTimingPoint> timingPoint2;
            /// <summary>Creates a Builder instance for OraTimingPointSection.</summary>
            public Builder(OraTimingPointSection origin = null) : base(origin)
            {
                // Only the four editable members are copied. The keywords and semicolon stay on
                // Origin and are reused by Copy when building.
                if (origin != null)
                {
                    timingPoint1.Value = origin.TimingPoint1; 
                    statements = origin.Statements; 
                    // An empty Option leaves exception unset, so the Exception property reads back
                    // as whatever an unset member holds.
                    if (origin.Exception.HasValue)
                    {
                        exception.Value = origin.Exception.Value;
                    }
                    timingPoint2.Value = origin.TimingPoint2; 
                }
            }

            /// <summary>
            /// Id related to the builder type.
            /// </summary>
            public override int TypeId => OraConstants.TimingPointSection;
            /// <summary>
            /// Gets or sets value for TimingPoint1
            /// </summary>
            public OraTimingPoint TimingPoint1 { get { return timingPoint1.Value; } set {  timingPoint1.SetValue(value ?? throw new ArgumentNullException(nameof(value), @"TimingPoint1 value can't be null."), this); } }
            /// <summary>Gets a builder for value Set TimingPoint1</summary>
            public TBuilder GetTimingPoint1Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraTimingPoint where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<OraTimingPoint, TNode, TBuilder>(factory, ref timingPoint1); }

			/// <summary>Replaces current TimingPoint1 with a new one given an input builder.</summary>
			public void SetTimingPoint1Builder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTimingPoint { timingPoint1.SetBuilder(builder, this); }
            /// <summary>Gets a member proxy value for TimingPoint1</summary>
            public MemberProxy<OraTimingPoint> GetTimingPoint1Slot()
            {
                // The ref-returning lambda gives the proxy direct access to the timingPoint1 field
                // of this builder rather than to a copy of its value.
                return CreateMemberProxy<Builder, OraTimingPoint>(this, (Builder x) => ref x.timingPoint1);
            }
			
            /// <summary>
            /// Gets a builder object for Statements
            /// </summary>
            public SequenceBuilder<ISqlStatement> StatementsBuilder { get { return statementsBuilder ?? (statementsBuilder = CreateSequenceBuilder(statements)); } }
            /// <summary>
            /// Internal variable accessor for Statements
            /// </summary>
            public Sequence<ISqlStatement> Statements { get { return statements; } set { statements = value; SetModified(); statementsBuilder = null; } }
            /// <summary>
            /// Internal variable accessor for Exception
            /// </summary>
            public SqlExceptionHandlerSection Exception
            {
                get
                {
                    // Returns only the stored value; a nested builder set with SetExceptionBuilder
                    // is read only at build time.
                    return this.exception.Value;
                }
                set
                {
                    // Null is accepted here because the exception handler section is optional.
                    this.exception.SetValue(value, this);
                }
            }

            /// <summary>Gets a builder for value Set Exception</summary>
            public TBuilder GetExceptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExceptionHandlerSection where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<SqlExceptionHandlerSection, TNode, TBuilder>(factory, ref exception); }
			/// <summary>
			/// Shortcut for the general overload, using the default factory of
			/// SqlExceptionHandlerSection.
			/// </summary>
			public SqlExceptionHandlerSection.Builder GetExceptionBuilder() { return GetExceptionBuilder(SqlExceptionHandlerSection.Factory); }
			/// <summary>Replaces current Exception with a new one given an input builder.</summary>
			public void SetExceptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExceptionHandlerSection { exception.SetBuilder(builder, this); }
            /// <summary>Gets a member proxy value for Exception</summary>
            public MemberProxy<SqlExceptionHandlerSection> GetExceptionSlot()
            {
                // Same ref-field proxy pattern as for TimingPoint1, here over the optional
                // exception member.
                return CreateMemberProxy<Builder, SqlExceptionHandlerSection>(this, (Builder x) => ref x.exception);
            }
			
            /// <summary>
            /// Internal variable accessor for TimingPoint2
            /// </summary>
            public OraTimingPoint TimingPoint2 { get { return timingPoint2.Value; } set {  timingPoint2.SetValue(value ?? throw new ArgumentNullException(nameof(value), @"TimingPoint2 value can't be null."), this); } }
            /// <summary>Gets a builder for value Set TimingPoint2</summary>
            public TBuilder GetTimingPoint2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraTimingPoint where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<OraTimingPoint, TNode, TBuilder>(factory, ref timingPoint2); }

			/// <summary>Replaces current TimingPoint2 with a new one given an input builder.</summary>
			public void SetTimingPoint2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTimingPoint { timingPoint2.SetBuilder(builder, this); }
            /// <summary>Gets a member proxy value for TimingPoint2</summary>
            public MemberProxy<OraTimingPoint> GetTimingPoint2Slot()
            {
                // Same ref-field proxy pattern, here over the trailing timing point.
                return CreateMemberProxy<Builder, OraTimingPoint>(this, (Builder x) => ref x.timingPoint2);
            }
			
            /// <summary>
            /// Builds a OraTimingPointSection object using the current values.
            /// </summary>
            protected override OraTimingPointSection BuildImpl()
            {
                // A builder seeded from a node rebuilds through Copy, keeping the origin's
                // keywords and copy tracking. Otherwise it emits a fresh node from the stored
                // values.
                if (base.Origin != null)
                {
                    // Exception is always passed as a non-null Option here, so Copy replaces the
                    // origin's handler with the builder's. A nested builder's output takes
                    // precedence over the stored value.
                    return base.Origin.Copy(timingPoint1.GetValue(), statementsBuilder?.Build() ?? statements, Option.New((exception.Builder as IBuilder<SqlExceptionHandlerSection>)?.Build() ?? exception.Value), timingPoint2.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // This factory takes no keyword or semicolon arguments, and its argument order
                    // differs from the constructor's: both timing points come before the
                    // statements. The builder's Comments are passed along.
                    return OraEmit.Instance.TimingPointSection(timingPoint1.GetValue(), timingPoint2.GetValue(), statementsBuilder?.Build() ?? statements, (exception.Builder as IBuilder<SqlExceptionHandlerSection>)?.Build() ?? exception.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null required member is reported through the base builder's missing-member
                    // exception, built from the caught ArgumentNullException, instead of the raw
                    // one.
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}

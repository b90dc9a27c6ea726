/*
 * Models a handler section statement made of a DECLARE-or-EXCEPTION keyword, an optional exception
 * action handler, an optional FOR keyword and a sequence of SqlExceptionHandler nodes.
 * GetGrammarElement reduces the action handler to one of three labels for the grammar-element
 * interface. Construction, slots, Copy, Replace and serialization follow the same pattern as
 * SqlExceptionHandler, with validation requiring the keyword and the handler list. The nested
 * Builder keeps the keyword only as its kind and the action handler as a member that holds either
 * a node or a nested builder, and resolves both when building.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{

    /// <summary>
    /// Category: Statement
    /// </summary>
    [Miberia.Assessment.AssessmentMode.Attributes.Category("Statement", true, false)]
    public class SqlExceptionHandlerSection : Miberia.AnsiSql.AST.SqlStat, Assessment.AssessmentMode.Attributes.IDynamicGrammarElement
    {
        /// <summary>
        /// Required: validation throws if it is null, and slot 0 fills it directly because it is a
        /// single node, not an Option or Sequence.
        /// </summary>
        public readonly SqlDeclareOrExceptionKeyword DeclareOrException;
        /// <summary>
        /// Optional; when empty, GetGrammarElement reports EXIT HANDLER.
        /// </summary>
        public readonly Option<ISqlExceptionActionHandler> ExceptionActionHandler;
        public readonly Option<SqlKeyword> For;
        public readonly Sequence<SqlExceptionHandler> ExceptionHandlers;

        public const string NodeName = "ExceptionHandlerSection";

        /// <summary>
        /// An absent handler, EXIT or EXIT_HANDLER all give EXIT HANDLER; CONTINUE or
        /// CONTINUE_HANDLER give CONTINUE HANDLER; any other name gives UNDO_HANDLER. Matching is
        /// exact and case-sensitive, so an option name of Continue falls through to UNDO_HANDLER.
        /// </summary>
        public string GetGrammarElement(Assessment.AssessmentMode.Model.IElementsContext elementsContext)
        {
            if (!ExceptionActionHandler.HasValue)
            {
                return "EXIT HANDLER";
            }
            // A null option name would throw on the Equals call below.
            var optionName = ExceptionActionHandler.Value.GetOptionName();
            if (optionName.Equals("CONTINUE_HANDLER") || optionName.Equals("CONTINUE"))
            {
                return "CONTINUE HANDLER";
            }
            else if (optionName.Equals("EXIT_HANDLER") || optionName.Equals("EXIT"))
            {
                return "EXIT HANDLER";
            }
            return "UNDO_HANDLER";
        }

        #region AST Implementation
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723486159483L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlExceptionHandlerSection(SqlDeclareOrExceptionKeyword declareOrException, Option<ISqlExceptionActionHandler> exceptionActionHandler, Option<SqlKeyword> @for, Sequence<SqlExceptionHandler> exceptionHandlers)
            : this(MemberValidation(declareOrException, exceptionHandlers)
                ? declareOrException
                : default, exceptionActionHandler, @for, exceptionHandlers, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDeclareOrExceptionKeyword declareOrException, Sequence<SqlExceptionHandler> exceptionHandlers)
        {

            var member_error = declareOrException is null ? "DeclareOrException" : exceptionHandlers is null ? "ExceptionHandlers" : null;
            if (member_error != null)
                throw new System.ArgumentNullException(member_error, "SqlExceptionHandlerSection must not contain null members.");
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExceptionHandlerSection(SqlDeclareOrExceptionKeyword declareOrException, Option<ISqlExceptionActionHandler> exceptionActionHandler, Option<SqlKeyword> @for, Sequence<SqlExceptionHandler> exceptionHandlers, int __filler) : base(0)
        {
            this.DeclareOrException = declareOrException;
            this.ExceptionActionHandler = exceptionActionHandler;
            this.For = @for;
            this.ExceptionHandlers = exceptionHandlers;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlExceptionHandlerSection(SqlDeclareOrExceptionKeyword declareOrException, Option<ISqlExceptionActionHandler> exceptionActionHandler, Option<SqlKeyword> @for, Sequence<SqlExceptionHandler> exceptionHandlers, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(declareOrException, exceptionHandlers)
                ? declareOrException
                : default, exceptionActionHandler, @for, exceptionHandlers)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExceptionHandlerSection(ref LocationInfo locationInfo, SqlDeclareOrExceptionKeyword declareOrException, Option<ISqlExceptionActionHandler> exceptionActionHandler, Option<SqlKeyword> @for, Sequence<SqlExceptionHandler> exceptionHandlers) : base(ref locationInfo, isError: false)
        {
            this.DeclareOrException = declareOrException;
            this.ExceptionActionHandler = exceptionActionHandler;
            this.For = @for;
            this.ExceptionHandlers = exceptionHandlers;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExceptionHandlerSection(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlExceptionHandlerSection(Sequence<PlainAtom> text) : base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlExceptionHandlerSection(ref LocationInfo locationInfo) : this(ref locationInfo, isError: true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExceptionHandlerSection(PlainAtom node): base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ExceptionHandlerSection;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(DeclareOrException);
                case 1: return ExceptionActionHandler.Fill(ref slot);
                case 2: return For.Fill(ref slot);
                case 3: return ExceptionHandlers.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlExceptionHandlerSection, Builder> Factory => factory ?? (factory = new NodeFactory());

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlExceptionHandlerSection Copy(DeclareOrExceptionKeyword? declareOrException = default, Option<ISqlExceptionActionHandler>? exceptionActionHandler = default, bool? @for = default, Sequence<SqlExceptionHandler> exceptionHandlers = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var sqlExceptionHandlerSection = SqlEmit.Instance.CreateExceptionHandlerSection( !declareOrException.HasValue ? this.DeclareOrException : SqlEmit.Instance.DeclareOrExceptionKeyword(declareOrException.Value), exceptionActionHandler.HasValue ? exceptionActionHandler.Value : this.ExceptionActionHandler, @for != null ? @for.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.For : (Option<SqlKeyword>)Option.Empty : this.For, exceptionHandlers is null ? this.ExceptionHandlers : exceptionHandlers);
            TrackCopy(sqlExceptionHandlerSection, trackerTokenSource);
            return sqlExceptionHandlerSection;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Rebuilds the section from each child after the context has been applied to it, in
            // slot order.
            return SqlEmit.Instance.CreateExceptionHandlerSection(ctx.Apply(this.DeclareOrException), ctx.Apply(this.ExceptionActionHandler), ctx.Apply(this.For), ctx.Apply(this.ExceptionHandlers));
        }

        #region Factory
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory: Zenletia.Common.AST.Factory<SqlExceptionHandlerSection, Builder>
        {
            protected override SqlExceptionHandlerSection CreateErrorNode(ref LocationInfo location)
            {
                return new SqlExceptionHandlerSection(ref location);
            }
            protected override SqlExceptionHandlerSection CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlExceptionHandlerSection(text);
            }
            public override Builder CreateBuilder(SqlExceptionHandlerSection node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlExceptionHandlerSection>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The keyword goes out as one object through ctx.Write, matching the cast ctx.Read in
            /// CreateObject; the other children follow in slot order.
            /// </summary>
            protected override void WriteChildren(SqlExceptionHandlerSection node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.DeclareOrException);
                node.ExceptionActionHandler.Serialize(ctx);
                node.For.Serialize(ctx);
                node.ExceptionHandlers.Serialize(ctx);
            }
            protected override SqlExceptionHandlerSection CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads in write order through the filler constructor, so no null checks apply.
                return new SqlExceptionHandlerSection((SqlDeclareOrExceptionKeyword)ctx.Read(), Option<ISqlExceptionActionHandler>.Read(ctx), Option<SqlKeyword>.Read(ctx), Sequence<SqlExceptionHandler>.Read(ctx), 0);
            }
        }
        #endregion
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlExceptionHandlerSection>
        {
            #region Fields
            /// <summary>
            /// Holds only the keyword's kind; BuildImpl always passes it on, so the built section
            /// gets a new keyword node made from this kind.
            /// </summary>
            private DeclareOrExceptionKeyword declareOrException;
            /// <summary>
            /// Holds either a finished node or a nested builder; BuildImpl uses the builder's
            /// output when a builder is present.
            /// </summary>
            private Member<ISqlExceptionActionHandler> exceptionActionHandler;
            private bool? @for;
            private Sequence<SqlExceptionHandler> exceptionHandlers;
            private Zenletia.Common.AST.SequenceBuilder<SqlExceptionHandler> exceptionHandlersBuilder;
            #endregion
            public Builder(Miberia.AnsiSql.AST.SqlExceptionHandlerSection origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Relies on the origin keyword's Kind converting directly to a
                    // DeclareOrExceptionKeyword value.
                    this.declareOrException = (DeclareOrExceptionKeyword)origin.DeclareOrException.Kind;
                    // Only a present handler is copied in; an absent one leaves the member empty.
                    if (origin.ExceptionActionHandler.HasValue)
                        this.exceptionActionHandler.Value = origin.ExceptionActionHandler.Value;
                    if (origin.For.HasValue)
                        this.@for = origin.For.HasValue;
                    this.exceptionHandlers = origin.ExceptionHandlers;
                }
            }

            public override int TypeId => SqlConstants.ExceptionHandlerSection;

            #region Properties

            #region DeclareOrException
            public DeclareOrExceptionKeyword DeclareOrException
            {
                get => declareOrException;
                set
                {
                    declareOrException = value;
                    SetModified();
                }
            }
            #endregion
            #region ExceptionActionHandler
            public ISqlExceptionActionHandler ExceptionActionHandler
            {
                get => exceptionActionHandler.Value;
                set => exceptionActionHandler.SetValue(value, this);
            }

            /// <summary>
            /// Passes the field by reference so the helper updates the stored member itself rather
            /// than a copy.
            /// </summary>
            public TBuilder GetExceptionActionHandlerBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
                    where TNode : class, ISqlExceptionActionHandler
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref exceptionActionHandler);
            }

            /// <summary>
            /// Stores a nested builder in the member; BuildImpl then builds it instead of using the
            /// stored value.
            /// </summary>
            public void SetExceptionActionHandlerBuilder<TNode>(IAstBuilder<TNode> builder) 
                    where TNode : class, ISqlExceptionActionHandler
            {
                exceptionActionHandler.SetBuilder(builder, this);
            }

            public MemberProxy<ISqlExceptionActionHandler> GetExceptionActionHandlerSlot()
            {
                // The static lambda returns a reference into whichever builder it is given, so the
                // proxy reaches this field without capturing this builder.
                return CreateMemberProxy(this, static builder => ref builder.exceptionActionHandler);
            }

            #endregion
            #region For
            public bool? For
            {
                get => @for;
                set
                {
                    @for = value;
                    SetModified();
                }
            }
            #endregion
            #region ExceptionHandlers
            /// <summary>
            /// Created lazily from the current handler list; once it exists, BuildImpl uses its
            /// output instead of the list field.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<SqlExceptionHandler> ExceptionHandlersBuilder => exceptionHandlersBuilder ?? (exceptionHandlersBuilder = CreateSequenceBuilder<SqlExceptionHandler>(exceptionHandlers));
            public Sequence<SqlExceptionHandler> ExceptionHandlers
            {
                get => exceptionHandlers;
                set
                {
                    exceptionHandlers = value;
                    SetModified();
                    // Dropping the builder lets the newly set list win; a surviving builder would
                    // otherwise override it in BuildImpl.
                    exceptionHandlersBuilder = null; // Invalidate the builder
                }
            }
            #endregion
            #endregion

            protected override SqlExceptionHandlerSection BuildImpl()
            {
                if (Origin != null)
                {
                    // Option.New gives Copy a non-null argument, so Copy always takes this
                    // builder's handler instead of the origin's; a handler seeded from the origin
                    // and left unchanged yields the same value.
                    return Origin.Copy(declareOrException, Option.New(exceptionActionHandler.Builder?.Build() ?? exceptionActionHandler.Value), @for, exceptionHandlersBuilder?.Build() ?? exceptionHandlers, CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.ExceptionHandlerSection(declareOrException, exceptionActionHandler.Builder?.Build() ?? exceptionActionHandler.Value, @for, exceptionHandlersBuilder?.Build() ?? exceptionHandlers, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

}

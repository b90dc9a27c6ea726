namespace Miberia.Hv.Sql.Ast
{
    #region Using Directives

    using System;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Ast;
    using Miberia.AnsiSql;
    using Miberia.AnsiSql.AST;

    // ---------- Local type definitions
    using AST = Miberia.Hv.Sql.Ast;         // prefix as "AST.ClassName"
    // ---------- End of local definitions

    #endregion

    /// <summary>
    ///     <para> AST node <c>Miberia_Hv_Sql_Ast_RowFormatDelimited</c>: <c>
    ///         &lt;Miberia_Hv_Sql_Ast_RowFormatOption&gt; := &lt;DELIMITED&gt;
    ///         &lt;Miberia_Hv_Sql_Ast_RowFormatDelimitedList&gt;
    ///         </c>. This node is created by the AST root factory (
    ///         <see cref="Zenletia.Common.AST.Factory"/>), so use the factory
    ///         and builder patterns to manipulate this node. </para>
    /// </summary>
    /// <node>Miberia_Hv_Sql_Ast_RowFormatDelimited</node>
    public class HvRowFormatDelimited : HvRowFormatOption
    {
        public readonly HvKeyword Delimited;
        public readonly Sequence<HvRowFormatDelimitedOption> DelimitedBody;

        /// <exclude/>
        public const string NodeName = "RowFormatDelimited";

        #region Retrieving an AST node instance (Factory method)

        /// <summary>
        ///     Instance of the Miberia_Hv_Sql_Ast_RowFormatDelimited node factory.
        /// </summary>
        private static NodeFactory factory;

        #endregion Retrieving an AST node instance (Factory method)

        #region AST node initialization (constructors)

        /// <summary>
        ///     Initializes a new <c>Miberia_Hv_Sql_Ast_RowFormatDelimited</c> 
        ///     instance.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///     Thrown when any argument is <c>null</c>;
        /// </exception>
        /// <name>AST&lt;Miberia_Hv_Sql_Ast_RowFormatDelimited&gt;</name>
        /// 
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        internal HvRowFormatDelimited(HvKeyword delimited, Sequence<HvRowFormatDelimitedOption> delimitedBody)
          : this(MemberValidation(delimited, delimitedBody) ? delimited : null,
            delimitedBody, 0) { }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(HvKeyword delimited, Sequence<HvRowFormatDelimitedOption> delimitedBody)
        {
            // The checks run in member order, so when several members are null the first null one
            // gives the parameter name in the exception: Delimited before DelimitedBody.
            string argument =
              delimited == null ? "Delimited" :
              delimitedBody == null ? "DelimitedBody" :
              null;

            // This runs inside the constructor initializer, before the base constructor, so a null
            // member never reaches a partly built node.
            if (argument != null)
                throw new ArgumentNullException(
                  argument,
                  "HvRowFormatDelimited must not contain null members.");
            // This always returns true, which lets the call sit inside a constructor initializer
            // as a condition. The ternary then passes the original keyword through unchanged.
            return true;
        }

        // This constructor is required for copy operations (even though the
        // passed filler is not used).
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatDelimited(HvKeyword delimited, Sequence<HvRowFormatDelimitedOption> delimitedBody, int __filler)
          : base(0)
        {
            // This constructor performs no null check. Serialization and the validating
            // constructors rely on it to store members as given.
            this.Delimited = delimited;
            this.DelimitedBody = delimitedBody;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        internal HvRowFormatDelimited(HvKeyword delimited, Sequence<HvRowFormatDelimitedOption> delimitedBody, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(delimited, delimitedBody) ? delimited : null, delimitedBody) { }

        // This constructor is required to implement error nodes and may also 
        // be used in other scenarios (even though the required ref parameter
        // is not actually used).
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatDelimited(ref LocationInfo locationInfo, HvKeyword delimited, Sequence<HvRowFormatDelimitedOption> delimitedBody)
          : base(ref locationInfo, false)
        {
            // This constructor also performs no null check. Validation happens in the internal
            // constructor that chains to it.
            this.Delimited = delimited;
            this.DelimitedBody = delimitedBody;
        }

        // This constructor completes the implementation of error nodes.
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatDelimited(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) { }

        // This constructor completes node implementation for non-linear
        // text elements.
        /// <summary>
        ///     <para> A root or immediate child node of a non-linear preserved 
        ///         text element holds all the element's text in a single text 
        ///         element node. </para>
        /// </summary>
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected internal HvRowFormatDelimited(Sequence<PlainAtom> text)
          : base(text) { }

        // This constructor is required to implement error nodes (even though
        // it may not be used in straightforward trees).
        /// <summary>
        ///     <para> AST nodes corresponding to fresh tokens generated for 
        ///         synthetic nodes range over zero-length fragments of text. 
        ///         Accordingly, the <c>ref</c> <c>locationInfo</c> parameter 
        ///         should provide an updated token text offset, while keeping 
        ///         other attributes constant. </para>
        /// </summary>
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected internal HvRowFormatDelimited(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatDelimited(PlainAtom node)
          : base(node) { }

        #endregion AST node initialization (constructors)

        #region Associating an AST node type with a unique id

        /// <summary>
        ///     <para> The unique id for all Miberia_Hv_Sql_Ast_RowFormatDelimited
        ///         nodes. </para>
        /// </summary>
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return HvConstants.RowFormatDelimited; } }

        #endregion Associating an AST node type with a unique id

        #region Retrieving child nodes

        /// <summary>
        ///     <para> Fills a slot with a child node, by slot index number. </para>
        /// </summary>
        /// <param name="index"> A slot index. </param>
        /// <param name="slot"> The slot to fill. </param>
        /// <returns>
        ///     The result of filling the slot.
        /// </returns>
        /// <exception cref="ArgumentException">
        ///     Thrown when the index is out of bounds, that is, <c>index &lt; 0</c>  or <c>index &gt; SlotCount - 1</c>;
        /// </exception>
        /// <name>AST&lt;Miberia_Hv_Sql_Ast_RowFormatDelimited&gt;!!GetChild</name>
        /// 
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must match the serialization order and the grammar order: keyword first,
            // then the option list. SlotCount must equal the number of cases.
            switch (index)
            {
                case 0:
                    return slot.Fill(Delimited);
                case 1:
                    // The sequence fills the slot itself, so an empty option list still takes slot
                    // 1.
                    return DelimitedBody.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        ///     <para> Gets the number of slots in the Miberia_Hv_Sql_Ast_RowFormatDelimited. </para>
        /// </summary>
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { get { return 2; } }

        #endregion Retrieving child nodes

        #region Node factory

        /// <summary>
        ///     <para> Gets the node factory for the
        ///         Miberia_Hv_Sql_Ast_RowFormatDelimited node, used for
        ///         creating compound nodes. </para>
        /// </summary>
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public static Factory<HvRowFormatDelimited, Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvRowFormatDelimited, Builder>
        {
            /// <summary>
            /// Error nodes for this type are built only through these constructors, so they carry
            /// no Delimited or DelimitedBody members.
            /// </summary>
            protected override HvRowFormatDelimited CreateErrorNode(ref LocationInfo location)
            { return new HvRowFormatDelimited(ref location); }
            protected override HvRowFormatDelimited CreateErrorNode(Sequence<PlainAtom> text)
            { return new HvRowFormatDelimited(text); }

            public override Builder CreateBuilder(HvRowFormatDelimited node)
            { return new Builder(node); }
        }

        #endregion Node factory

        #region Serialization support

        /// <summary>
        /// This key identifies this node type in serialized data. It must stay unique among
        /// serializers and unchanged, or previously written data cannot be read back.
        /// </summary>
        private const long uniqueKey = 639276723729448365L;

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(
            typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer :
          CompoundSerializer<HvRowFormatDelimited>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject: the keyword first, then
            /// the sequence.
            /// </summary>
            protected override void WriteChildren(HvRowFormatDelimited node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Delimited);
                node.DelimitedBody.Serialize(ctx);
            }

            /// <summary>
            /// Reading goes through the filler constructor and skips MemberValidation. Members are
            /// stored exactly as they were read.
            /// </summary>
            protected override HvRowFormatDelimited CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new HvRowFormatDelimited(
                  (HvKeyword) ctx.Read(),
                  Sequence<HvRowFormatDelimitedOption>.Read(ctx)
                , 0);
            }
        }

        #endregion Serialization support

        #region Copy implementation

        /// <summary>
        ///     Copies the Miberia_Hv_Sql_Ast_RowFormatDelimited to a new node.
        /// </summary>
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public HvRowFormatDelimited Copy(Sequence<HvRowFormatDelimitedOption> delimitedBody = default(Sequence<HvRowFormatDelimitedOption>), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // Only the body can be replaced. The keyword is always taken from this node, and a
            // null argument keeps the current body.
            var newNode = HvEmit.Instance.CreateRowFormatDelimited(Delimited, delimitedBody ?? DelimitedBody);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member is passed through the replacer, including the keyword that Copy leaves
            // unchanged.
            return HvEmit.Instance.CreateRowFormatDelimited(ctx.Apply(Delimited), ctx.Apply(DelimitedBody));
        }

        #endregion Copy implementation

        #region Builder class

        /// <summary>
        ///     AST node builder class for the Miberia_Hv_Sql_Ast_RowFormatDelimited node.
        /// </summary>
        /// <completionList cref="Miberia.Hv.Sql.Ast.HvRowFormatDelimited.Factory"/>
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvRowFormatDelimited>
        {
            public Builder(HvRowFormatDelimited origin = default(HvRowFormatDelimited))
              : base(origin)
            {
                // With no origin, the body stays null until it is set. Building without a body
                // then fails in the emitter, and the resulting ArgumentNullException is turned
                // into a missing-member error.
                if (origin is not null)
                {
                    this.delimitedBody = origin.DelimitedBody;
                }
            }

            public override int TypeId
            { get { return HvConstants.RowFormatDelimited; } }

            #region Properties factory

            private SequenceBuilder<HvRowFormatDelimitedOption> delimitedBodyBuilder;

            public SequenceBuilder<HvRowFormatDelimitedOption> DelimitedBodyBuilder
            { get { return delimitedBodyBuilder ?? (delimitedBodyBuilder = CreateSequenceBuilder(delimitedBody)); } }

            Sequence<HvRowFormatDelimitedOption> delimitedBody;

            public Sequence<HvRowFormatDelimitedOption> DelimitedBody
            {
                get { return delimitedBody; }
                set
                {
                    delimitedBody = value;
                    SetModified();
                    // Dropping the cached builder makes a newly assigned sequence take priority.
                    // Otherwise the stale builder's output would win in BuildImpl.
                    delimitedBodyBuilder = null;
                }
            }

            #endregion Properties factory

            #region Node builder implementation

            protected override HvRowFormatDelimited BuildImpl()
            {
                // With an origin, the result is a copy that keeps the keyword and tracking of the
                // original. Without one, a fresh node is emitted together with the builder's
                // comments.
                if (Origin is not null)
                    return Origin.Copy(delimitedBodyBuilder?.Build() ?? delimitedBody, CopyTrackerToken);
                // A pending sequence builder takes priority over the plain DelimitedBody value.
                try { return HvEmit.Instance.RowFormatDelimited(delimitedBodyBuilder?.Build() ?? delimitedBody, Comments); }
                catch (ArgumentNullException exc) { throw GetMissingMemberException(exc); }
            }

            #endregion Node builder implementation
        }

        #endregion Builder class
    }

}

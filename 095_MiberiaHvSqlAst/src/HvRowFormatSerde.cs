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
    ///     <para> AST node <c>Miberia_Hv_Sql_Ast_RowFormatSerde</c>: <c>
    ///         &lt;Miberia_Hv_Sql_Ast_RowFormatOption&gt; := &lt;SERDE&gt;
    ///         'TOK:LITERAL CHAR' Miberia_Hv_Sql_Ast_WithSerdeProperties.3?
    ///         </c>. This node is created by the AST root factory (
    ///         <see cref="Zenletia.Common.AST.Factory"/>), so use the factory
    ///         and builder patterns to manipulate this node. </para>
    /// </summary>
    /// <node>Miberia_Hv_Sql_Ast_RowFormatSerde</node>
    public class HvRowFormatSerde : HvRowFormatOption
    {
        public readonly HvKeyword Serde;
        public readonly SqlLiteral SerdeName;
        public readonly Option<HvWithSerdeProperties> WithSerdeProperties;

        /// <exclude/>
        public const string NodeName = "RowFormatSerde";

        #region Retrieving an AST node instance (Factory method)

        /// <summary>
        ///     Instance of the Miberia_Hv_Sql_Ast_RowFormatSerde node factory.
        /// </summary>
        private static NodeFactory factory;

        #endregion Retrieving an AST node instance (Factory method)

        #region AST node initialization (constructors)

        /// <summary>
        ///     Initializes a new <c>Miberia_Hv_Sql_Ast_RowFormatSerde</c> 
        ///     instance.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///     Thrown when any argument except <c>Miberia_Hv_Sql_Ast_WithSerdeProperties.3?</c> is <c>null</c>;
        /// </exception>
        /// <name>AST&lt;Miberia_Hv_Sql_Ast_RowFormatSerde&gt;</name>
        /// 
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        internal HvRowFormatSerde(HvKeyword serde, SqlLiteral serdeName, Option<HvWithSerdeProperties> withSerdeProperties)
          : this(MemberValidation(serde, serdeName) ? serde : null, serdeName,
            withSerdeProperties, 0) { }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(HvKeyword serde, SqlLiteral serdeName)
        {
            // The checks run in member order: Serde before SerdeName. WithSerdeProperties is an
            // Option and is not checked, because it may be empty.
            string argument =
              serde == null ? "Serde" :
              serdeName == null ? "SerdeName" :
              null;

            // This throws during the constructor initializer, so an invalid node is never
            // constructed.
            if (argument != null)
                throw new ArgumentNullException(
                  argument,
                  "HvRowFormatSerde must not contain null members.");
            // This always returns true, which lets the call serve as the condition that passes
            // serde through in the chained constructor.
            return true;
        }

        // This constructor is required for copy operations (even though the
        // passed filler is not used).
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatSerde(HvKeyword serde, SqlLiteral serdeName, Option<HvWithSerdeProperties> withSerdeProperties, int __filler)
          : base(0)
        {
            // This constructor performs no null check. It is used for copies and deserialization.
            this.Serde = serde;
            this.SerdeName = serdeName;
            this.WithSerdeProperties = withSerdeProperties;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        internal HvRowFormatSerde(HvKeyword serde, SqlLiteral serdeName, Option<HvWithSerdeProperties> withSerdeProperties, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(serde, serdeName) ? serde : null, serdeName, withSerdeProperties) { }

        // This constructor is required to implement error nodes and may also 
        // be used in other scenarios (even though the required ref parameter
        // is not actually used).
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatSerde(ref LocationInfo locationInfo, HvKeyword serde, SqlLiteral serdeName, Option<HvWithSerdeProperties> withSerdeProperties)
          : base(ref locationInfo, false)
        {
            // This constructor performs no null check. The internal constructor validates before
            // chaining here.
            this.Serde = serde;
            this.SerdeName = serdeName;
            this.WithSerdeProperties = withSerdeProperties;
        }

        // This constructor completes the implementation of error nodes.
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatSerde(ref LocationInfo locationInfo, bool isError)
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
        protected internal HvRowFormatSerde(Sequence<PlainAtom> text)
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
        protected internal HvRowFormatSerde(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatSerde(PlainAtom node)
          : base(node) { }

        #endregion AST node initialization (constructors)

        #region Associating an AST node type with a unique id

        /// <summary>
        ///     <para> The unique id for all Miberia_Hv_Sql_Ast_RowFormatSerde nodes. </para>
        /// </summary>
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return HvConstants.RowFormatSerde; } }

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
        /// <name>AST&lt;Miberia_Hv_Sql_Ast_RowFormatSerde&gt;!!GetChild</name>
        /// 
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must match the serialization order: keyword, name, then the optional
            // properties. SlotCount is 3 even when the properties are absent.
            switch (index)
            {
                case 0:
                    return slot.Fill(Serde);
                case 1:
                    return slot.Fill(SerdeName);
                case 2:
                    // The Option fills the slot itself, so an absent properties clause still
                    // occupies slot 2.
                    return WithSerdeProperties.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        ///     <para> Gets the number of slots in the Miberia_Hv_Sql_Ast_RowFormatSerde. </para>
        /// </summary>
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { get { return 3; } }

        #endregion Retrieving child nodes

        #region Node factory

        /// <summary>
        ///     <para> Gets the node factory for the
        ///         Miberia_Hv_Sql_Ast_RowFormatSerde node, used for creating 
        ///         compound nodes. </para>
        /// </summary>
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public static Factory<HvRowFormatSerde, Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvRowFormatSerde, Builder>
        {
            protected override HvRowFormatSerde CreateErrorNode(ref LocationInfo location)
            { return new HvRowFormatSerde(ref location); }
            protected override HvRowFormatSerde CreateErrorNode(Sequence<PlainAtom> text)
            { return new HvRowFormatSerde(text); }

            public override Builder CreateBuilder(HvRowFormatSerde node)
            { return new Builder(node); }
        }

        #endregion Node factory

        #region Serialization support

        /// <summary>
        /// This key identifies this node type in serialized data. It must differ from every other
        /// serializer key and stay unchanged to keep existing data readable.
        /// </summary>
        private const long uniqueKey = 639276723729451719L;

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(
            typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer :
          CompoundSerializer<HvRowFormatSerde>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject: keyword, name, then the
            /// Option.
            /// </summary>
            protected override void WriteChildren(HvRowFormatSerde node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Serde);
                ctx.Write(node.SerdeName);
                node.WithSerdeProperties.Serialize(ctx);
            }

            /// <summary>
            /// Reading uses the filler constructor, so the read values bypass MemberValidation.
            /// </summary>
            protected override HvRowFormatSerde CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new HvRowFormatSerde(
                  (HvKeyword) ctx.Read(),
                  (SqlLiteral) ctx.Read(),
                  Option<HvWithSerdeProperties>.Read(ctx)
                , 0);
            }
        }

        #endregion Serialization support

        #region Copy implementation

        /// <summary>
        ///     Copies the Miberia_Hv_Sql_Ast_RowFormatSerde to a new node.
        /// </summary>
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public HvRowFormatSerde Copy(SqlLiteral serdeName = default(SqlLiteral), Option<HvWithSerdeProperties>? withSerdeProperties = default(Option<HvWithSerdeProperties>?), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // The keyword always comes from this node. A null name, or a null nullable Option,
            // keeps the current value. A supplied empty Option removes the properties clause.
            var newNode = HvEmit.Instance.CreateRowFormatSerde(Serde, serdeName ?? SerdeName, withSerdeProperties ?? WithSerdeProperties);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, including the optional properties, is passed through the replacer.
            return HvEmit.Instance.CreateRowFormatSerde(ctx.Apply(Serde), ctx.Apply(SerdeName), ctx.Apply(WithSerdeProperties));
        }

        #endregion Copy implementation

        #region Builder class

        /// <summary>
        ///     AST node builder class for the Miberia_Hv_Sql_Ast_RowFormatSerde node.
        /// </summary>
        /// <completionList cref="Miberia.Hv.Sql.Ast.HvRowFormatSerde.Factory"/>
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvRowFormatSerde>
        {
            public Builder(HvRowFormatSerde origin = default(HvRowFormatSerde))
              : base(origin)
            {
                // An origin without properties leaves the member empty. It then builds as an empty
                // Option in the copy path.
                if (origin is not null)
                {
                    this.serdeName = origin.SerdeName;
                    if (origin.WithSerdeProperties.HasValue)
                        this.withSerdeProperties.Value = origin.WithSerdeProperties.Value;
                }
            }

            public override int TypeId
            { get { return HvConstants.RowFormatSerde; } }

            SqlLiteral serdeName;

            public SqlLiteral SerdeName
            {
                get { return serdeName; }
                set
                {
                    // A null name is rejected only for a builder without an origin. With an
                    // origin, null is accepted, and Copy reads it as "keep the origin's name".
                    if (Origin is null && value is null)
                        throw new ArgumentNullException("value", "SerdeName value can't be null.");

                    serdeName = value;
                    SetModified();
                }
            }

            #region Properties factory

            Member<HvWithSerdeProperties> withSerdeProperties;

            public HvWithSerdeProperties WithSerdeProperties
            {
                get { return withSerdeProperties.Value; }
                // Setting the value goes through the member so that the builder is marked as
                // modified.
                set { withSerdeProperties.SetValue(value, this); }
            }

            public TBuilder GetWithSerdePropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvWithSerdeProperties where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref withSerdeProperties); }

            public HvWithSerdeProperties.Builder GetWithSerdePropertiesBuilder()
            { return GetWithSerdePropertiesBuilder(HvWithSerdeProperties.Factory); }

            public void SetWithSerdePropertiesBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : HvWithSerdeProperties
            { withSerdeProperties.SetBuilder(builder, this); }

            public MemberProxy<HvWithSerdeProperties> GetWithSerdePropertiesSlot()
            { return CreateMemberProxy<Builder, HvWithSerdeProperties>(this, b => ref b.withSerdeProperties); }

            #endregion Properties factory

            #region Node builder implementation

            protected override HvRowFormatSerde BuildImpl()
            {
                // Option.New wraps the built or stored value. When that value is null, whether the
                // result is empty depends on Option.New.
                if (Origin is not null)
                    return Origin.Copy(serdeName, Option.New(withSerdeProperties.Builder?.Build() ?? withSerdeProperties.Value), CopyTrackerToken);
                // A pending properties builder takes priority over the stored value. A missing
                // name surfaces as an ArgumentNullException and is rethrown as a missing-member
                // error.
                try { return HvEmit.Instance.RowFormatSerde(serdeName, withSerdeProperties.Builder?.Build() ?? withSerdeProperties.Value, Comments); }
                catch (ArgumentNullException exc) { throw GetMissingMemberException(exc); }
            }

            #endregion Node builder implementation
        }

        #endregion Builder class
    }

}

/*
 * Defines three Oracle PL/SQL syntax tree node kinds: a data type reference with an optional REF
 * keyword, a procedure body with an optional declare section and a required body, and an abstract
 * property-clause base. Concrete nodes are immutable. They are made through OraEmit and edited by
 * copying through Copy or a nested Builder, whose BuildImpl routes back to Copy or OraEmit. Each
 * concrete node lists its children by index through GetSlot. It also has a MEF-exported Serializer
 * that writes and reads those children in the same order under a fixed numeric key. Error nodes
 * come from each NodeFactory's CreateErrorNode, which uses the location-only or text-only
 * constructors.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using SnowFlake.Common;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// A SqlDataTypeAttribute node that adds an optional REF keyword in front of the inherited
    /// DataType child. Ref is empty when the keyword is absent.
    /// </summary>
    public class OraPlDataTypeAttributeRef : SqlDataTypeAttribute
    {
        #region Node Members

        [FirstAttribute]
		public readonly Option<SqlKeyword> Ref;

        #endregion

        #region Node Infrastructure

        /// <summary>
        /// Hides the base NodeName so this node kind reports its own name.
        /// </summary>
        public new const string NodeName = "PlDataTypeAttributeRef";

        /// <summary>
        /// Returned as the Serializer's Key, so it ties serialized data to this node type. Data
        /// written under one key cannot be read back if the key changes.
        /// </summary>
        private const long uniqueKey = 639276723780451087L;

        /// <summary>
        /// Returns true or throws and never returns false. That lets constructor chains run it
        /// inside a ternary, which is the only place an expression can run before this(...) is
        /// called.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlDataType dataType)
        {
            string errorParamName = (dataType == null) ? "DataType" : null;
            if (errorParamName != null)
            {
                throw new ArgumentNullException(errorParamName, "OraPlDataTypeAttributeRef must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Copying OraLanguageServices.InitToken into a static field ties this type's static
        /// initialization to that of the language services.
        /// </summary>
        private static readonly Nil InitToken = OraLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        internal OraPlDataTypeAttributeRef(Option<SqlKeyword> @ref, SqlDataType dataType) : this(MemberValidation(dataType) ? @ref : default, dataType, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraPlDataTypeAttributeRef(Option<SqlKeyword> @ref, SqlDataType dataType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dataType) ? @ref : default, dataType) { }

        /// <summary>
        /// The unused Int32 argument only tells this overload apart from the internal two-argument
        /// one. This overload skips MemberValidation and is used by the Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlDataTypeAttributeRef(
            Option<SqlKeyword> @ref
            , SqlDataType dataType
            , Int32 __filler)
            : base(dataType, 0)
        {
            // Reading the static field makes the static initializer run before any instance is
            // built. The empty statement is intentional.
            if (InitToken != Nil.NotImportant) /* To encourage initialization */ ;
            this.Ref = @ref;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlDataTypeAttributeRef(
            ref LocationInfo locationInfo
            , Option<SqlKeyword> @ref
            , SqlDataType dataType)
            : base(ref locationInfo, dataType)
        {
            if (InitToken != Nil.NotImportant) /* To encourage initialization */ ;
            this.Ref = @ref;
        }

        /// <summary>
        /// Lets derived types build a node at a location with an explicit error flag. Ref is left
        /// at its default, the empty option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlDataTypeAttributeRef(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            if (InitToken != Nil.NotImportant) /* To encourage initialization */ ;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlDataTypeAttributeRef(Sequence<PlainAtom> text)
            : base(text)
        {
            if (InitToken != Nil.NotImportant) /* To encourage initialization */ ;
        }

        /// <summary>
        /// Builds an error node at a location, passing isError true to the base.
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlDataTypeAttributeRef(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            if (InitToken != Nil.NotImportant) /* To encourage initialization */ ;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlDataTypeAttributeRef(PlainAtom node)
            : base(node)
        {
            if (InitToken != Nil.NotImportant) /* To encourage initialization */ ;

        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlDataTypeAttributeRef;

        /// <summary>
        /// Index 0 is Ref and index 1 is DataType. This order must agree with SlotCount and with
        /// the Serializer's write and read order. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Ref.Fill(ref slot);
                case 1: return slot.Fill(DataType);
                default: throw new ArgumentException("Index out of bounds");
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Built on first read of Factory and cached for later calls.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraPlDataTypeAttributeRef, OraPlDataTypeAttributeRef.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public new OraPlDataTypeAttributeRef Copy(bool? @ref = null, SqlDataType dataType = default(SqlDataType), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            OraPlDataTypeAttributeRef copyResult = OraEmit.Instance.CreatePlDataTypeAttributeRef(
                    @ref: @ref.HasValue ? (@ref.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Ref : (Option<SqlKeyword>)Option.Empty) : this.Ref,
                    dataType: dataType ?? this.DataType);
            // Records the relation between this node and its copy, using the optional tracker
            // token source.
            this.TrackCopy(copyResult, trackerTokenSource);
            return copyResult;
        }

        /// <summary>
        /// Rebuilds the node from each child after the replacer context has been applied to it. The
        /// children are visited in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlDataTypeAttributeRef(
                            @ref: ctx.Apply(Ref)
                            , dataType: ctx.Apply(DataType));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Lets the generic AST machinery create error nodes and builders for this type without
        /// using its protected constructors directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlDataTypeAttributeRef, OraPlDataTypeAttributeRef.Builder>
        {
            protected override OraPlDataTypeAttributeRef CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlDataTypeAttributeRef(ref location);
            }

            protected override OraPlDataTypeAttributeRef CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlDataTypeAttributeRef(text);
            }

            public override OraPlDataTypeAttributeRef.Builder CreateBuilder(OraPlDataTypeAttributeRef node)
            {
                return new OraPlDataTypeAttributeRef.Builder(node);
            }
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Export makes MEF composition discover this class as an ISerializerDelegate, so the
        /// serializer does not have to be registered by hand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlDataTypeAttributeRef>
        {

            public override long Key => OraPlDataTypeAttributeRef.uniqueKey;

            /// <summary>
            /// Writes Ref first and DataType second. CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(OraPlDataTypeAttributeRef node, SerializerContext ctx)
            {
                node.Ref.Serialize(ctx);
                ctx.Write(node.DataType);
            }

            protected override OraPlDataTypeAttributeRef CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so the values read are passed straight through
                // without MemberValidation.
                return new OraPlDataTypeAttributeRef(
                   Option<SqlKeyword>.Read(ctx)
                     , (SqlDataType)ctx.Read()
                    , __filler: 0);
            }

        }
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraPlDataTypeAttributeRef>
        {
            public override int TypeId => OraConstants.PlDataTypeAttributeRef;

            /// <summary>
            /// A null here means the REF setting has not been chosen. When an origin exists,
            /// BuildImpl's Copy call then keeps the origin's Ref unchanged.
            /// </summary>
            bool? @ref;

            BaseBuilder.Member<SqlDataType> dataType;

            public Builder(OraPlDataTypeAttributeRef origin = null)
                : base(origin)
            {
                // With no origin, both members start unset. Building without setting DataType then
                // makes OraEmit throw ArgumentNullException, which BuildImpl turns into a
                // missing-member exception.
                if (origin != null)
                {
                    // @ref becomes true only when the origin has the keyword and stays null
                    // otherwise. Copy then maps true back to Keyword.Ref rather than reusing the
                    // origin's keyword instance.
                    if (origin.Ref.HasValue)
                        @ref = origin.Ref.HasValue;

                    dataType.Value = origin.DataType;
                }
            }

            /// <summary>
            /// Get or sets the attribute's value.
            /// </summary>
            public bool? Ref
            {
                get { return @ref; }
                // SetModified is called by hand because @ref is a plain field rather than a
                // Member, so nothing else would mark the builder as changed.
                set
                {
                    @ref = value;
                    SetModified();
                }
            }

            public SqlDataType DataType
            {
                get { return dataType.Value; }
                set
                {
                    // DataType is required, so null is rejected at once instead of when the node
                    // is built.
                    dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the DataType child, made by the given factory and held
            /// in the dataType member, so the child can be edited in place.
            /// </summary>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref dataType);
            }

            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
            {
                dataType.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write this builder's dataType
            /// member directly, not a copy of it.
            /// </summary>
            public MemberProxy<SqlDataType> GetDataTypeSlot()
            {
                return CreateMemberProxy<Miberia.Ora.Sql.Ast.OraPlDataTypeAttributeRef.Builder, SqlDataType>(this, (Miberia.Ora.Sql.Ast.OraPlDataTypeAttributeRef.Builder builder) => ref builder.dataType);
            }

            protected override OraPlDataTypeAttributeRef BuildImpl()
            {
                // When editing an existing node, the node is rebuilt through Copy so the copy is
                // tracked with CopyTrackerToken. Unset values are treated as "keep the origin's".
                if (Origin != null)
                {
                    return Origin.Copy(
					          @ref: @ref, 
					          dataType: dataType.GetValue(),
					          trackerTokenSource: CopyTrackerToken);
                }

                // OraEmit reports a missing required child as ArgumentNullException, which is
                // rethrown as the builder's missing-member exception.
                try
                {
                    return OraEmit.Instance.PlDataTypeAttributeRef(
							   dataType.GetValue(), 
						       @ref: @ref, 
						       comments: Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        } // Builder

        #endregion

    }

    /// <summary>
    /// Abstract base for Oracle procedural routine bodies. It adds no members beyond the
    /// constructors it forwards to SqlRoutineBody and the Oracle language services.
    /// </summary>
    public abstract class OraPlProceduralSourceBody : SqlRoutineBody, IOraAst
    {
        public new const string NodeName = "PlProceduralSourceBody";
        private static readonly Nil InitToken = OraLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        protected OraPlProceduralSourceBody(Int32 __filler)
            : base(0)
        {
            // Reading the static field forces this type's static initializer to run before
            // construction.
            if (InitToken != Nil.NotImportant) /* To encourage initialization */ ;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlProceduralSourceBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            if (InitToken != Nil.NotImportant) /* To encourage initialization */ ;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlProceduralSourceBody(Sequence<PlainAtom> text)
            : base(text)
        {
            if (InitToken != Nil.NotImportant) /* To encourage initialization */ ;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlProceduralSourceBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            if (InitToken != Nil.NotImportant) /* To encourage initialization */ ;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlProceduralSourceBody(PlainAtom node)
            : base(node)
        {
            if (InitToken != Nil.NotImportant) /* To encourage initialization */ ;

        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;
    }

    /// <summary>
    /// A procedural body made of an optional declare section followed by a required OraPlBody.
    /// </summary>
    public class OraPlProcedureDeclareSectionBody : OraPlProceduralSourceBody
    {
        #region Node Members

		/// <summary>
		/// Empty when the procedure has no declare section.
		/// </summary>
		public readonly Option<SqlStat> DeclareSection;

		/// <summary>
		/// Required. The validating constructors throw ArgumentNullException when it is null.
		/// </summary>
		public readonly OraPlBody Body;
        #endregion

        #region Node Infrastructure

        public new const string NodeName = "PlProcedureDeclareSectionBody";

        /// <summary>
        /// The Serializer's Key for this node type. It must stay the same for serialized data to be
        /// readable.
        /// </summary>
        private const long uniqueKey = 639276723780454192L;

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraPlBody body)
        {
            string errorParamName = (body == null) ? "Body" : null;
            if (errorParamName != null)
            {
                throw new ArgumentNullException(errorParamName, "OraPlProcedureDeclareSectionBody must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The validation runs as part of the argument expression, before the filler constructor
        /// runs, so a null body throws before any field is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlProcedureDeclareSectionBody(Option<SqlStat> declareSection, OraPlBody body) : this(MemberValidation(body) ? declareSection : default, body, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraPlProcedureDeclareSectionBody(Option<SqlStat> declareSection, OraPlBody body, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(body) ? declareSection : default, body) { }

        /// <summary>
        /// The filler argument separates this overload from the validating internal one. The
        /// Serializer uses it and no null check is made here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlProcedureDeclareSectionBody(
            Option<SqlStat> declareSection
            , OraPlBody body
            , Int32 __filler)
            : base(0)
        {

            this.DeclareSection = declareSection;
            this.Body = body;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlProcedureDeclareSectionBody(
            ref LocationInfo locationInfo
            , Option<SqlStat> declareSection
            , OraPlBody body)
            : base(ref locationInfo, false)
        {
            this.DeclareSection = declareSection;
            this.Body = body;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlProcedureDeclareSectionBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlProcedureDeclareSectionBody(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// The error-node form, passing isError true. Both members stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlProcedureDeclareSectionBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlProcedureDeclareSectionBody(PlainAtom node)
            : base(node)
        {

        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlProcedureDeclareSectionBody;

        /// <summary>
        /// Slot 0 is DeclareSection and slot 1 is Body, the same order the Serializer writes and
        /// reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return DeclareSection.Fill(ref slot);
                case 1: return slot.Fill(Body);
                default: throw new ArgumentException("Index out of bounds");
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraPlProcedureDeclareSectionBody, OraPlProcedureDeclareSectionBody.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// The declare section is an Option wrapped in a nullable, so null means "keep the current
        /// one" while a present value replaces it. Passing an empty Option therefore removes the
        /// declare section. A null body keeps the current Body.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new OraPlProcedureDeclareSectionBody Copy(
            Option<SqlStat>? declareSection = null
            , OraPlBody body = default(OraPlBody), 
		ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            OraPlProcedureDeclareSectionBody copyResult = OraEmit.Instance.CreatePlProcedureDeclareSectionBody(
                    declareSection: declareSection.HasValue ? declareSection.Value : this.DeclareSection,
                    body: body ?? this.Body);
            this.TrackCopy(copyResult, trackerTokenSource);
            return copyResult;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context and a new node is made from the
            // results.
            return OraEmit.Instance.CreatePlProcedureDeclareSectionBody(
                            declareSection: ctx.Apply(DeclareSection)
                            , body: ctx.Apply(Body));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlProcedureDeclareSectionBody, OraPlProcedureDeclareSectionBody.Builder>
        {
            protected override OraPlProcedureDeclareSectionBody CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlProcedureDeclareSectionBody(ref location);
            }

            protected override OraPlProcedureDeclareSectionBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlProcedureDeclareSectionBody(text);
            }

            public override OraPlProcedureDeclareSectionBody.Builder CreateBuilder(OraPlProcedureDeclareSectionBody node)
            {
                return new OraPlProcedureDeclareSectionBody.Builder(node);
            }
        }
        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlProcedureDeclareSectionBody>
        {

            public override long Key => OraPlProcedureDeclareSectionBody.uniqueKey;

            /// <summary>
            /// DeclareSection is written first, then Body. CreateObject reads them in the same
            /// order.
            /// </summary>
            protected override void WriteChildren(OraPlProcedureDeclareSectionBody node, SerializerContext ctx)
            {
                node.DeclareSection.Serialize(ctx);
                ctx.Write(node.Body);
            }

            protected override OraPlProcedureDeclareSectionBody CreateObject(SerializerContext ctx)
            {
                return new OraPlProcedureDeclareSectionBody(
                   Option<SqlStat>.Read(ctx)
                     , (OraPlBody)ctx.Read()
                    , __filler: 0);
            }

        }
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraPlProcedureDeclareSectionBody>
        {
            public override int TypeId => OraConstants.PlProcedureDeclareSectionBody;

            /// <summary>
            /// Holds either a value or a nested builder for the optional declare section. It stays
            /// unset when the origin has none.
            /// </summary>
            BaseBuilder.Member<SqlStat> declareSection;

            BaseBuilder.Member<OraPlBody> body;

            public Builder(OraPlProcedureDeclareSectionBody origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Copied only when the origin has one, so a builder from a node without a
                    // declare section starts with this member unset.
                    if (origin.DeclareSection.HasValue)
                        declareSection.Value = origin.DeclareSection.Value;

                    body.Value = origin.Body;
                }
            }

            public SqlStat DeclareSection
            {
                get { return declareSection.Value; }
                // Unlike Body, null is accepted here because the declare section is optional.
                set { declareSection.SetValue(value, this); }
            }

            public TBuilder GetDeclareSectionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlStat where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlStat, TNode, TBuilder>(factory, ref declareSection);
            }

            public void SetDeclareSectionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlStat
            {
                declareSection.SetBuilder(builder, this);
            }

            public MemberProxy<SqlStat> GetDeclareSectionSlot()
            {
                return CreateMemberProxy<Miberia.Ora.Sql.Ast.OraPlProcedureDeclareSectionBody.Builder, SqlStat>(this, (Miberia.Ora.Sql.Ast.OraPlProcedureDeclareSectionBody.Builder builder) => ref builder.declareSection);
            }

            public OraPlBody Body
            {
                get { return body.Value; }
                set
                {
                    body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this);
                }
            }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraPlBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<OraPlBody, TNode, TBuilder>(factory, ref body);
            }
            
            /// <summary>
            /// A shorthand that uses OraPlBody's own factory and builder type for the usual case of
            /// a plain body.
            /// </summary>
            public OraPlBody.Builder GetBodyBuilder() {
              return GetBodyBuilder<OraPlBody,OraPlBody.Builder>(OraPlBody.Factory);
            }

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlBody
            {
                body.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlBody> GetBodySlot()
            {
                return CreateMemberProxy<Miberia.Ora.Sql.Ast.OraPlProcedureDeclareSectionBody.Builder, OraPlBody>(this, (Miberia.Ora.Sql.Ast.OraPlProcedureDeclareSectionBody.Builder builder) => ref builder.body);
            }

            /// <summary>
            /// For each member, a nested builder's result is preferred over a plain value, so edits
            /// made through GetBodyBuilder or GetDeclareSectionBuilder are picked up.
            /// </summary>
            protected override OraPlProcedureDeclareSectionBody BuildImpl()
            {
                if (Origin != null)
                {
                    // The declare section is always wrapped with Option.New, so Copy sees a value
                    // and uses what the builder holds instead of falling back to the origin's.
                    return Origin.Copy(
					          declareSection: Option.New( declareSection.Builder?.Build() ?? declareSection.Value), 
					          body: body.Builder?.Build() ?? body.Value,
					          trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    // Without an origin, a missing Body surfaces as ArgumentNullException from
                    // OraEmit and is turned into a missing-member exception below.
                    return OraEmit.Instance.PlProcedureDeclareSectionBody(
							         declareSection.Builder?.Build() ?? declareSection.Value, 
							         body.Builder?.Build() ?? body.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        } // Builder

        #endregion

    }

    /// <summary>
    /// Abstract base for Oracle PL/SQL property clauses. Through its interfaces, it can be used
    /// both as an Oracle property clause and as an ANSI SQL routine characteristic.
    /// </summary>
    public abstract class OraPlPropertyClause : OraClause, IOraPropertyClause, Miberia.AnsiSql.AST.ISqlRoutineCharacteristic
    {
        public new const string NodeName = "PlPropertyClause";

        [ExcludeFromCodeCoverage]
        protected OraPlPropertyClause(Int32 __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlPropertyClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlPropertyClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error clause at a location by passing isError true to OraClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlPropertyClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlPropertyClause(PlainAtom node)
            : base(node)
        {
        }

    }
}

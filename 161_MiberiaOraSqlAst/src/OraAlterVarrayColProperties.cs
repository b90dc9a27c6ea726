/*
 * Node for modifying a VARRAY column. It holds four children in slot order: the Modify keyword,
 * the Varray keyword, the item name VarrrayItem, and an OraModifyLOBParameters. The internal
 * constructors run MemberValidation, which throws ArgumentNullException naming the first null
 * member, then chain to protected constructors that store the values. The error constructors leave
 * every member null. Copy, Replace and the Builder create new nodes through OraEmit.Instance, and
 * the MEF-exported Serializer writes the four children and reads them back in the same order. The
 * Builder edits only VarrrayItem and Parameters, so the two keywords are never set through it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Compound = Zenletia.Common.AST.Compound;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// OraAlterVarrayColProperties
    /// Represents a SQL statement: OraAlterVarrayColProperties
    /// </summary>
    ///
    /// ASTGEN-Ignore-Line //INFO: Alter table modify VARRAY column
    /// Sample: /* ALTER TABLE streetmaps MODIFY (boundaries VARRAY item (MODIFY LOB(beginning,ending) (CACHE READS))) */
    ///        /* ALTER TABLE corporate MODIFY (reports VARRAY item(storage(tablespace reports_tbs))) */
    /// Atributtes:
    ///     - Modify
    ///     - Varray
    ///     - VarrayItem
    ///     - Parameters
    [SuppressMessage("Microsoft.Style", "CC1001:MethodMissingSemicolon",
        Justification = "Generated Code")]
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable",
        Justification = "Generated Code")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Generated Code")]
    public class OraAlterVarrayColProperties : OraColumnClauses
    {
        /// <summary>
        /// Slot 0; Copy and the Builder's origin path carry it over unchanged.
        /// </summary>
        public readonly SqlKeyword Modify;
        /// <summary>
        /// Slot 1; like Modify, Copy cannot replace it.
        /// </summary>
        public readonly OraKeyword Varray;
        /// <summary>
        /// Slot 2; one of the two members that Copy and the Builder can change.
        /// </summary>
        public readonly SqlName VarrrayItem;
        /// <summary>
        /// Slot 3; the only member with a parameterless builder getter, GetParametersBuilder().
        /// </summary>
        public readonly OraModifyLOBParameters Parameters;

        public const string NodeName = @"AlterVarrayColProperties";

        static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key to mark this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723778224622L;

        /// <summary>
        /// MemberValidation throws on the first null argument or returns true, so modify is always
        /// passed through unchanged. The check runs before the storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterVarrayColProperties(SqlKeyword modify, OraKeyword varray, SqlName varrrayItem, OraModifyLOBParameters parameters)
            : this(MemberValidation(modify, varray, varrrayItem, parameters) ? modify : null, varray, varrrayItem, parameters, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword modify, OraKeyword varray, SqlName varrrayItem, OraModifyLOBParameters parameters)
        {
            // The checks run in slot order. For example, with both modify and parameters null, the
            // exception names Modify.
            if (modify == null) throw new ArgumentNullException("Modify", "OraAlterVarrayColProperties must not contain null members.");
            if (varray == null) throw new ArgumentNullException("Varray", "OraAlterVarrayColProperties must not contain null members.");
            if (varrrayItem == null) throw new ArgumentNullException("VarrrayItem", "OraAlterVarrayColProperties must not contain null members.");
            if (parameters == null) throw new ArgumentNullException("Parameters", "OraAlterVarrayColProperties must not contain null members.");
            return true;
        }


        /// <summary>
        /// Stores all four values without checking them; Serializer.CreateObject calls this
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterVarrayColProperties(SqlKeyword modify, OraKeyword varray, SqlName varrrayItem, OraModifyLOBParameters parameters, int __filler)
            : base(0)
        {
            this.Modify = modify;
            this.Varray = varray;
            this.VarrrayItem = varrrayItem;
            this.Parameters = parameters;
        }

        /// <summary>
        /// Validated constructor that also records the source location; the resulting node is not
        /// flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterVarrayColProperties(SqlKeyword modify, OraKeyword varray, SqlName varrrayItem, OraModifyLOBParameters parameters, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(modify, varray, varrrayItem, parameters) ? modify : null, varray, varrrayItem, parameters)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterVarrayColProperties(ref LocationInfo locationInfo, SqlKeyword modify, OraKeyword varray, SqlName varrrayItem, OraModifyLOBParameters parameters)
            : base(ref locationInfo, isError: false)
        {
            this.Modify = modify;
            this.Varray = varray;
            this.VarrrayItem = varrrayItem;
            this.Parameters = parameters;
        }

        /// <summary>
        /// Leaves all four members null; the caller chooses the isError flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterVarrayColProperties(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text by NodeFactory; all members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterVarrayColProperties(Sequence<PlainAtom> text)
            : base(text)
        {
        }


        /// <summary>
        /// Error node built for a location by NodeFactory; all members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterVarrayColProperties(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {

        }


        [ExcludeFromCodeCoverage]
        protected OraAlterVarrayColProperties(PlainAtom node)
            : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AlterVarrayColProperties;


        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes follow field order from 0 to 3, and any other index throws. SlotCount must
            // stay equal to the number of cases.
            switch (index)
            {
                case 0: return slot.Fill(this.Modify);
                case 1: return slot.Fill(this.Varray);
                case 2: return slot.Fill(this.VarrrayItem);
                case 3: return slot.Fill(this.Parameters);
                default: throw new ArgumentException("Index out of bounds");
            }

        }


        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;


        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterVarrayColProperties, Builder> Factory => (factory ?? (factory = new NodeFactory()));


        /// <summary>
        /// Only VarrrayItem and Parameters can be replaced; Modify and Varray are always taken from
        /// this node. A null argument keeps the current value. For example, Copy(parameters: p)
        /// keeps this node's VarrrayItem and swaps in p.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterVarrayColProperties Copy(
            SqlName varrrayItem = null,
            OraModifyLOBParameters parameters = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = OraEmit.Instance.CreateAlterVarrayColProperties(this.Modify, this.Varray, varrrayItem ?? this.VarrrayItem, parameters ?? this.Parameters);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }


        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, the keywords included, goes through ctx.Apply before a new node is
            // built. Copy, by contrast, keeps the keywords fixed.
            return OraEmit.Instance.CreateAlterVarrayColProperties(
                ctx.Apply(this.Modify),
                ctx.Apply(this.Varray),
                ctx.Apply(this.VarrrayItem),
                ctx.Apply(this.Parameters));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterVarrayColProperties, Builder>
        {
            protected override OraAlterVarrayColProperties CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterVarrayColProperties(ref location);
            }

            protected override OraAlterVarrayColProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterVarrayColProperties(text);
            }
            public override Builder CreateBuilder(OraAlterVarrayColProperties node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterVarrayColProperties>
        {
            public override long Key => OraAlterVarrayColProperties.uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject: Modify, Varray,
            /// VarrrayItem, Parameters.
            /// </summary>
            protected override void WriteChildren(OraAlterVarrayColProperties node, SerializerContext ctx)
            {
                ctx.Write(node.Modify);
                ctx.Write(node.Varray);
                ctx.Write(node.VarrrayItem);
                ctx.Write(node.Parameters);
            }

            protected override OraAlterVarrayColProperties CreateObject(SerializerContext ctx)
            {
                // Each read is cast to the expected type. The unchecked constructor then stores
                // the results without MemberValidation.
                return new OraAlterVarrayColProperties(
                    (SqlKeyword)ctx.Read(),
                    (OraKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (OraModifyLOBParameters)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterVarrayColProperties>
        {
            /// <summary>
            /// Holders for the two editable children; each can take a plain value through SetValue
            /// or an attached builder through SetBuilder.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> varrrayItem;
            private Zenletia.Common.AST.BaseBuilder.Member<OraModifyLOBParameters> parameters;

            /// <summary>
            /// With an origin, both holders start from its values; without one, they are not filled
            /// here.
            /// </summary>
            public Builder(OraAlterVarrayColProperties origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.varrrayItem.Value = origin.VarrrayItem;
                    this.parameters.Value = origin.Parameters;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.AlterVarrayColProperties;
                }
            }

            public SqlName VarrrayItem
            {
                get { return this.varrrayItem.Value; }
                // Null is rejected at once with ArgumentNullException; SetValue also receives this
                // builder.
                set { this.varrrayItem.SetValue(value ?? throw new ArgumentNullException(nameof(value), "VarrrayItem value can't be null."), this); }
            }
            /// <summary>
            /// Hands the varrrayItem holder to the base GetBuilder by ref, so that call can update
            /// the holder in place.
            /// </summary>
            public TBuilder GetVarrrayItemBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlName
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.varrrayItem); }
            public void SetVarrrayItemBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : SqlName
            { this.varrrayItem.SetBuilder(builder, this); }
            /// <summary>
            /// The proxy's delegate returns the varrrayItem holder by ref, which gives outside code
            /// direct access to this builder's member storage.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlName> GetVarrrayItemSlot()
            { return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, delegate (Builder builder) { return ref builder.varrrayItem; }); }
            public OraModifyLOBParameters Parameters
            {
                get { return this.parameters.Value; }
                set { this.parameters.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Parameters value can't be null."), this); }
            }
            public TBuilder GetParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : OraModifyLOBParameters
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraModifyLOBParameters, TNode, TBuilder>(factory, ref this.parameters); }
            /// <summary>
            /// Shorthand that passes OraModifyLOBParameters.Factory as the factory.
            /// </summary>
            public OraModifyLOBParameters.Builder GetParametersBuilder()
            { return this.GetParametersBuilder(OraModifyLOBParameters.Factory); }
            public void SetParametersBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : OraModifyLOBParameters
            { this.parameters.SetBuilder(builder, this); }
            public Zenletia.Common.AST.MemberProxy<OraModifyLOBParameters> GetParametersSlot()
            { return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, delegate (Builder builder) { return ref builder.parameters; }); }

            /// <summary>
            /// With an Origin, Copy keeps the origin's keywords and CopyTrackerToken tracks the
            /// result. Otherwise OraEmit receives the two members plus the builder's Comments. For
            /// Parameters, an attached builder is built and takes precedence over the stored value.
            /// </summary>
            protected override OraAlterVarrayColProperties BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.varrrayItem.GetValue(),
                        this.parameters.Builder?.Build() ?? this.parameters.Value,
                        this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.AlterVarrayColProperties(
                        this.varrrayItem.GetValue(),
                        this.parameters.Builder?.Build() ?? this.parameters.Value,
                        base.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from OraEmit is rethrown as the exception that
                    // GetMissingMemberException builds.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}

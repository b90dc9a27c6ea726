/*
 * Represents the MAP = name option of a CREATE TABLE statement as an immutable syntax node whose
 * children are the MAP keyword, an assignment operator, the map name and an optional colocation
 * clause. Internal constructors check the three required children and chain to protected
 * constructors that only assign fields, while the others create error nodes from a location or raw
 * text. GetSlot lists the children in clause order, Copy and Replace rebuild the node through
 * TdEmit, the nested Serializer keeps the same child order when writing and reading, and the
 * nested Builder edits the map name and the colocation, which may itself come from a nested
 * TdMapColocation builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Tags the node for the category and grammar lists; the grammar text shows the shape of the
    /// option with a sample map name.
    /// </summary>
    [Category("DDL Content",
        true,
        false)]
    [GrammarElement("[Create Table] MAP = TD_MAP1",
        true,
        false)]
    public class TdMapOption : TdOption, ISqlPostArgument, ISqlPreArgument
    {
        public new const string NodeName = "MapOption";
        public readonly SqlKeyword Map;
        public readonly SqlOperator Assign;
        public readonly SqlName MapName;
        /// <summary>
        /// Optional COLOCATE USING clause; unlike the other three children this field is not
        /// readonly.
        /// </summary>
        public Option<TdMapColocation> Colocation;
        /// <summary>
        /// Returned as the serializer's Key, so stored nodes of this type are matched back to this
        /// serializer.
        /// </summary>
        private const long uniqueKey = 639276723624196935L;
        /// <summary>
        /// MemberValidation runs inside the chained call before the base constructor, so a null
        /// required child throws before any field is set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdMapOption(SqlKeyword map, SqlOperator assign, SqlName mapName, Option<TdMapColocation> colocation)
        : this(MemberValidation(
            map, assign, mapName) ? map : default, assign, mapName, colocation, default(int))
        {
        }
        /// <summary>
        /// Checks Map, Assign and MapName in that order and names the first null one; Colocation is
        /// an Option and is never checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword map, SqlOperator assign, SqlName mapName)
        {
            string missingNodeName =
                map is null ? nameof (Map) :
                assign is null ? nameof (Assign) :
                mapName is null ? nameof (MapName) :
                default;
            if (missingNodeName != null)
            {
                throw new System.ArgumentNullException(missingNodeName, message: $"{nameof (TdMapOption)} must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter only separates this overload from the validating one; it assigns
        /// without checks and is the path the serializer takes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMapOption(SqlKeyword map, SqlOperator assign, SqlName mapName, Option<TdMapColocation> colocation, int __filler)
        : base(0)
        {
            Map = map;
            Assign = assign;
            MapName = mapName;
            Colocation = colocation;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdMapOption(SqlKeyword map, SqlOperator assign, SqlName mapName, Option<TdMapColocation> colocation, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(
            map, assign, mapName) ? map : default, assign, mapName, colocation)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMapOption(ref LocationInfo locationInfo, SqlKeyword map, SqlOperator assign, SqlName mapName, Option<TdMapColocation> colocation)
        : base(ref locationInfo, isError: false)
        {
            Map = map;
            Assign = assign;
            MapName = mapName;
            Colocation = colocation;
        }
        /// <summary>
        /// Creates a node with a location and no children; isError comes from the caller.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMapOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Holds unparsed atoms instead of children, for the text-based error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdMapOption(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Error node with a location only; all child fields stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdMapOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMapOption(PlainAtom node) : base(node)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.MapOption;
        /// <summary>
        /// Slots 0 to 3 follow MAP, "=", name, colocation; an empty colocation fills through the
        /// Option, and other indexes throw, matching SlotCount of 4.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Map);
                case 1: return slot.Fill(Assign);
                case 2: return slot.Fill(MapName);
                case 3: return Colocation.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdMapOption, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        /// <summary>
        /// Map and Assign always carry over; a null mapName keeps the current name, and colocation
        /// is a nullable Option, so null keeps the current clause while a supplied Option, even an
        /// empty one, replaces it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdMapOption Copy(SqlName mapName = default, Option<TdMapColocation>? colocation = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            TdMapOption nCopy = TdEmit.Instance.CreateMapOption(Map, Assign, mapName ?? MapName, colocation ?? Colocation);
            // Links the copy to this node through the optional tracker token source.
            TrackCopy(nCopy, trackerTokenSource);
            return nCopy;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each child, the optional colocation included, through the replacer context
            // and emits a new node from the results.
            return TdEmit.Instance.CreateMapOption(ctx.Apply(Map), ctx.Apply(Assign), ctx.Apply(MapName), ctx.Apply(Colocation));
        }
        
        /// <summary>
        /// Gives error nodes for a location or raw text, and builders seeded from an existing node.
        /// </summary>
        private class NodeFactory : Factory<TdMapOption, Builder>
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override TdMapOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdMapOption(ref location);
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override TdMapOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdMapOption(text);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(TdMapOption node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported for composition as an ISerializerDelegate; the write order in WriteChildren
        /// must match the read order in CreateObject.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdMapOption>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdMapOption node,
                    SerializerContext ctx)
            {
                ctx.Write(node.Map);
                ctx.Write(node.Assign);
                ctx.Write(node.MapName);
                node.Colocation.Serialize(ctx);
            }
            protected override TdMapOption CreateObject(
                    SerializerContext ctx)
            {
                // Rebuilds the node from the four children in written order through the
                // non-validating constructor.
                return new TdMapOption(
            (SqlKeyword)ctx.Read(),
            (SqlOperator)ctx.Read(),
            (SqlName)ctx.Read(),
            Option<TdMapColocation>.Read(ctx),
                default(int));
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdMapOption>
        {

            #region Constructors

            /// <summary>
            /// Copies the origin's map name, and its colocation only when present, so editing
            /// starts from the origin's current values.
            /// </summary>
            public Builder(TdMapOption origin = default)
                : base(origin)
            {
                if (origin != null)
                {
                    this.mapName.Value = origin.MapName;
                    if (origin.Colocation.HasValue)
                    {
                        this.colocation.Value = origin.Colocation.Value;
                    }
                }
            }

            #endregion

            #region ID

            public override int TypeId => TdConstants.MapOption;

            #endregion

            #region Members

            private Member<SqlName> mapName;
            /// <summary>
            /// A null name is refused at once instead of surfacing later as a missing member at
            /// build time.
            /// </summary>
            public SqlName MapName { get => mapName.Value; set => mapName.SetValue(value ?? throw new System.ArgumentNullException("value", "MapName value can't be null."), this); }
            public TBuilder GetMapNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref mapName);
            public void SetMapNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName => mapName.SetBuilder(builder, this);
            public MemberProxy<SqlName> GetMapNameSlot() => CreateMemberProxy(this, (builder => ref builder.mapName));
            private Member<TdMapColocation> colocation;
            
            /// <summary>
            /// Unlike MapName, null is accepted here, since the clause is optional.
            /// </summary>
            public TdMapColocation Colocation { get => colocation.Value; set => colocation.SetValue(value, this); }
            public TBuilder GetColocationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdMapColocation where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref colocation);
            public void SetColocationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdMapColocation => colocation.SetBuilder(builder, this);
            public MemberProxy<TdMapColocation> GetColocationSlot() => CreateMemberProxy(this, (builder => ref builder.colocation));
            
            #endregion

            #region Build

            /// <summary>
            /// A nested colocation builder wins over a stored colocation value; with an origin the
            /// result goes through Copy, otherwise through TdEmit.Instance.MapOption.
            /// </summary>
            protected override TdMapOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        mapName: mapName.GetValue(),
                        colocation: Option.New(colocation.Builder?.Build() ?? colocation.Value),
                        trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Only the name, the colocation and the builder's comments are passed; the
                        // MAP keyword and the operator are not taken from this builder.
                        return TdEmit.Instance.MapOption(
                            mapName: mapName.GetValue(),
                            colocation: colocation.Builder?.Build() ?? colocation.Value,
                            comments: Comments);
                    }
                    catch (System.ArgumentNullException argumentNullException)
                    {
                        throw GetMissingMemberException(argumentNullException);
                    }
                }
            }

            #endregion
        }
    }
}

/*
 * Represents a parsed explicit cursor definition as an immutable tree node with four children:
 * cursor name and parameters, an optional return type, the IS keyword and the SELECT subquery. The
 * internal constructors reject missing required children, and the protected ones assign fields
 * without checks so the factory can build error nodes and the serializer can rebuild stored nodes.
 * GetSlot, Serializer, Copy and Replace all walk the children in the same order: name, return
 * type, keyword, query. Builder holds editable copies of three children and produces a node either
 * by copying its origin or by emitting a new one through OraEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Sql.Ast
{
    [CategoryAttribute("Statement", true, false)]
    [GrammarElementAttribute("EXPLICIT CURSOR DEFINITION", true, false)]
    public class OraPlCursorDefinition : SqlCompound, ISqlDeclarationItem, ISqlTopLevelStatement, IScriptTopLevelElement, IOraAst, ISqlCodeUnit, ISqlReferencingElement, ISqlNamedElement, ISqlCursor
    {        
        /// <summary>
        /// The type that represents the AST type.
        /// </summary>
        public new const String NodeName = "PlCursorDefinition";
        #region Children nodes
        /// <summary>
        /// Required child; the validating constructors throw if it is null, but error nodes leave
        /// it null, which is why GetName uses a null-conditional read.
        /// </summary>
        public readonly OraPlCursorNameParameters CursorNameParameters;
        /// <summary>
        /// Option is a struct, so an absent return type is an empty Option rather than null, and
        /// MemberValidation does not check it.
        /// </summary>
        public readonly Option<OraPlCursorReturn> ReturnType;
        /// <summary>
        /// Neither Copy nor Builder takes a keyword, so every copy reuses this instance; only
        /// Replace can change it.
        /// </summary>
        public readonly SqlKeyword Is;
        public readonly SqlSubQuery SelectQuery;        
        #endregion Children nodes

        /// <summary>
        /// Set once by the static constructor from OraLanguageServices.InitToken and read, then
        /// discarded, by every instance constructor.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Reported as Serializer.Key, which identifies this node type to the serialization layer.
        /// </summary>
        private const long uniqueKey = 639276723780346981L;

        public String CodeUnitCategory => "CURSORS";

        public ElementKind GetElementKind() => ElementKind.Cursor;

        /// <summary>
        /// Returns null when CursorNameParameters is null, as it is on error nodes.
        /// </summary>
        public ISqlName GetName() => CursorNameParameters?.CursorName;

        /// <summary>
        /// Initializes a new instance of the <see cref="OraPlCursorDefinition" /> class.
        /// Creates a new tree node with the provided subnodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCursorDefinition(OraPlCursorNameParameters cursorNameParameters, Option<OraPlCursorReturn> returnType, SqlKeyword @is, SqlSubQuery selectQuery)
            : this(MemberValidation(cursorNameParameters, @is, selectQuery) ? cursorNameParameters : null, returnType, @is, selectQuery, 0)
        { }

        /// <summary>
        /// Checks the required children in a fixed order and names the first null one, so if both
        /// Is and SelectQuery are null the message names Is. It returns true so that it can sit
        /// inside the ternary of a constructor initializer, where it runs before the chained
        /// constructor; that ternary therefore always passes cursorNameParameters through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraPlCursorNameParameters cursorNameParameters, SqlKeyword @is, SqlSubQuery selectQuery)
        {
            var nil_arg = cursorNameParameters == null ? "CursorNameParameters" : @is == null ? "Is" : selectQuery == null ? "SelectQuery" : null;
            if (nil_arg != null)
                throw new ArgumentNullException(nil_arg, "OraPlCursorDefinition must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this non-validating overload a signature distinct
        /// from the internal one; Serializer.CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCursorDefinition(OraPlCursorNameParameters cursorNameParameters, Option<OraPlCursorReturn> returnType, SqlKeyword @is, SqlSubQuery selectQuery, int __filler)
            : base(0)
        {
            _ = InitToken;
            CursorNameParameters = cursorNameParameters;
            ReturnType = returnType;
            Is = @is;
            SelectQuery = selectQuery;
        }

        /// <summary>
        /// Validates the children first and then forwards to the protected constructor that takes
        /// the location as its first argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCursorDefinition(OraPlCursorNameParameters cursorNameParameters, Option<OraPlCursorReturn> returnType, SqlKeyword @is, SqlSubQuery selectQuery, ref LocationInfo locationInfo)
                : this(ref locationInfo, MemberValidation(cursorNameParameters, @is, selectQuery) ? cursorNameParameters : null, returnType, @is, selectQuery)
        { }

        /// <summary>
        /// Passes false to the base constructor, marking the node as a non-error node with a source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCursorDefinition(ref LocationInfo locationInfo, OraPlCursorNameParameters cursorNameParameters, Option<OraPlCursorReturn> returnType, SqlKeyword @is, SqlSubQuery selectQuery)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            CursorNameParameters = cursorNameParameters;
            ReturnType = returnType;
            Is = @is;
            SelectQuery = selectQuery;
        }

        /// <summary>
        /// Leaves all four children null; whether the node counts as an error is left to the
        /// caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCursorDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Used by NodeFactory to build an error node from raw text; all children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlCursorDefinition(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Passes true as the error flag; NodeFactory uses this to build an error node from a
        /// location alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlCursorDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected OraPlCursorDefinition(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #region Node Properties
        /// <summary>
        /// Gives the same constant as Builder.TypeId, so nodes and builders of this kind share one
        /// type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.PlCursorDefinition; }
        }
        #endregion Node Properties

        /// <summary>
        /// Valid indices are 0 to 3, matching SlotCount. Index 1 fills through the Option, which
        /// handles an absent return type. Any other index, including 4, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(CursorNameParameters);
                case 1: return ReturnType.Fill(ref slot);
                case 2: return slot.Fill(Is);
                case 3: return slot.Fill(SelectQuery);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<OraPlCursorDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());
    
        /// <summary>
        /// Generates a copy from this tree.  
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCursorDefinition Copy(OraPlCursorNameParameters cursorNameParameters = null, Option<OraPlCursorReturn>? returnType = null, SqlSubQuery selectQuery = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child, so Copy can replace CursorNameParameters or
            // SelectQuery but never clear them. ReturnType is a nullable Option: the default null
            // keeps the current value, while any Option passed explicitly, even an empty one,
            // replaces it.
            var result = OraEmit.Instance.CreatePlCursorDefinition(cursorNameParameters??CursorNameParameters,returnType.HasValue?returnType.Value:ReturnType,Is,selectQuery??SelectQuery);
            // Records the copy against the supplied tracker token source, which may be null.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to all four children, Is included, and builds the replacement
            // through the same OraEmit factory method that Copy uses.
            return OraEmit.Instance.CreatePlCursorDefinition(ctx.Apply(CursorNameParameters),ctx.Apply(ReturnType),ctx.Apply(Is),ctx.Apply(SelectQuery));
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Copies the shared token from OraLanguageServices into InitToken before any instance
        /// constructor can read it.
        /// </summary>
        static OraPlCursorDefinition()
        {
            InitToken = OraLanguageServices.InitToken;
        }
        
        /// <summary>
        /// Supplies error nodes built from a location or from text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlCursorDefinition, Builder>
        {
            protected override OraPlCursorDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlCursorDefinition(ref location);
            }
            protected override OraPlCursorDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlCursorDefinition(text);
            }

            public override Builder CreateBuilder(OraPlCursorDefinition node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must keep
        /// the same order; otherwise, a stored node reads back with its children cast to the wrong
        /// types.
        /// </summary>
        [Export(typeof (ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraPlCursorDefinition>
        {
            public override Int64 Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraPlCursorDefinition node, SerializerContext ctx)
            {
                ctx.Write(node.CursorNameParameters);
                node.ReturnType.Serialize(ctx);
                ctx.Write(node.Is);
                ctx.Write(node.SelectQuery);
            }

            /// <summary>
            /// Uses the non-validating constructor, so a stored node with null children is rebuilt
            /// without throwing.
            /// </summary>
            protected override OraPlCursorDefinition CreateObject(SerializerContext ctx)
            {
                return new OraPlCursorDefinition(
                    (OraPlCursorNameParameters)ctx.Read(),
                    Option<OraPlCursorReturn>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlSubQuery)ctx.Read()
                    , 0);
            }
        }
        
        /// <summary>
        /// Holds only three members: the IS keyword is never edited here; rebuilt copies take it
        /// from the origin, and new nodes are emitted without one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraPlCursorDefinition>
        {
            private BaseBuilder.Member<OraPlCursorNameParameters> cursorNameParameters;
            private BaseBuilder.Member<OraPlCursorReturn> returnType;
            private BaseBuilder.Member<SqlSubQuery> selectQuery;
        
            /// <summary>
            /// With no origin the builder starts empty. The return-type member is set only when the
            /// origin has one, so an empty Option stays unset.
            /// </summary>
            public Builder(OraPlCursorDefinition origin = null) : base(origin)
            {
                if (origin == null) return;
                cursorNameParameters.Value = origin.CursorNameParameters;
                if (origin.ReturnType.HasValue) { returnType.Value = origin.ReturnType.Value; }
                selectQuery.Value = origin.SelectQuery;
            }

            public override Int32 TypeId { get { return OraConstants.PlCursorDefinition; } }

            #region Node: CursorNameParameters
            /// <summary>
            /// Gets or sets Builder's CursorNameParameters.
            /// </summary>
            public OraPlCursorNameParameters CursorNameParameters
            {
                get { return cursorNameParameters.Value; }
                set
                {
                    // Setting null throws at once. The ReturnType setter below accepts null,
                    // because that child is optional.
                    cursorNameParameters.SetValue(value ?? throw new ArgumentNullException("value", "CursorNameParameters value can't be null."), this);
                }
            }

            public TBuilder GetCursorNameParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlCursorNameParameters where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref cursorNameParameters); }
            public void SetCursorNameParametersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlCursorNameParameters { cursorNameParameters.SetBuilder(builder, this); }
            /// <summary>
            /// The ref lambda gives the proxy direct access to the builder's own member field, so
            /// writes through it change this builder.
            /// </summary>
            public MemberProxy<OraPlCursorNameParameters> GetCursorNameParametersSlot() { return CreateMemberProxy<Builder, OraPlCursorNameParameters>(this, x => ref x.cursorNameParameters); }
            #endregion Node: CursorNameParameters

            #region Node: ReturnType
            /// <summary>
            /// Gets or sets Builder's ReturnType.
            /// </summary>
            public OraPlCursorReturn ReturnType
            {
                get { return returnType.Value; }
                set
                {
                    returnType.SetValue( value, this);
                }
            }

            public TBuilder GetReturnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlCursorReturn where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref returnType); }
            public void SetReturnTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlCursorReturn { returnType.SetBuilder(builder, this); }
            public MemberProxy<OraPlCursorReturn> GetReturnTypeSlot() { return CreateMemberProxy<Builder, OraPlCursorReturn>(this, x => ref x.returnType); }
            #endregion Node: ReturnType
            #region Node: SelectQuery
            /// <summary>
            /// Gets or sets Builder's SelectQuery.
            /// </summary>
            public SqlSubQuery SelectQuery
            {
                get { return selectQuery.Value; }
                set
                {
                    selectQuery.SetValue(value ?? throw new ArgumentNullException("value", "SelectQuery value can't be null."), this);
                }
            }

            public TBuilder GetSelectQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSubQuery where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref selectQuery); }
            public void SetSelectQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSubQuery { selectQuery.SetBuilder(builder, this); }
            public MemberProxy<SqlSubQuery> GetSelectQuerySlot() { return CreateMemberProxy<Builder, SqlSubQuery>(this, x => ref x.selectQuery); }
            #endregion Node: SelectQuery

            /// <summary>
            /// When a child builder was set for the return type, its Build result takes priority
            /// over the stored value.
            /// </summary>
            protected override OraPlCursorDefinition BuildImpl()
            {
                // Goes through Copy, so a name or query member that is null falls back to the
                // origin's child instead of failing.
                if (Origin != null)
                    return Origin.Copy(cursorNameParameters.GetValue(), Option.New(((IBuilder<OraPlCursorReturn>)returnType.Builder)?.Build() ?? returnType.Value), selectQuery.GetValue(), CopyTrackerToken);
                try
                {
                    // PlCursorDefinition takes the query before the return type, an order unlike
                    // Copy's, and also receives the builder's Comments.
                    return OraEmit.Instance.PlCursorDefinition(cursorNameParameters.GetValue(), selectQuery.GetValue(), ((IBuilder<OraPlCursorReturn>)returnType.Builder)?.Build() ?? returnType.Value, Comments);
                }
                catch (ArgumentNullException nae)
                {
                    // Converts the null-argument failure into the builder's missing-member
                    // exception, for example when SelectQuery was never set.
                    throw GetMissingMemberException(nae);
                }
            }
        }
    }
}

/*
 * Defines an Oracle SQL syntax-tree node for a field range written as a lower literal, a colon and
 * an upper literal, such as `1:10`. Nodes are immutable. They can be built through validating
 * constructors, through `Copy`/`Replace`, or through the nested `Builder`, which delegates to
 * `OraEmit.Instance`. `GetSlot` exposes the three children in source order for traversal. The
 * nested `Serializer` writes and reads them in that same order. Error-node constructors leave the
 * members null and mark the node as an error.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
  public class OraFieldRangeCondition : SqlExpr
    {
        public readonly SqlLiteral LowerRange;
        public readonly SqlPunctuator Colon;
        public readonly SqlLiteral UpperRange;
        public const string NodeName = "FieldRangeCondition";
        /// <summary>
        /// Assigned once in the static constructor and read by every instance constructor.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer `Key` below to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723778541906L;

        /// <summary>
        /// Reports primary precedence, the tightest binding level.
        /// </summary>
        protected override Precedence Precedence => Precedence.Primary;

        /// <summary>
        /// Runs `MemberValidation` inside the chained-constructor argument list, so the null check
        /// happens before any base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFieldRangeCondition(SqlLiteral lowerRange, SqlPunctuator colon, SqlLiteral upperRange)
                    : this(MemberValidation(lowerRange,colon,upperRange) ? lowerRange : null
                    , colon
                    , upperRange
                    , 0)
            { }

        /// <summary>
        /// Checks members in declaration order and names only the first null one; for example, if
        /// both `Colon` and `UpperRange` are null, the exception names `Colon`. Returns true only
        /// so it can be used inside a constructor initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlLiteral lowerRange, SqlPunctuator colon, SqlLiteral upperRange)
        {
            var paramName =
                            (lowerRange == null) ? "LowerRange" :
                            (colon == null) ? "Colon" :
                            (upperRange == null) ? "UpperRange" :
                null;
            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "OraFieldRangeCondition must not contain null members.");
            return true;
        }        
        /// <summary>
        /// Assigns the members without validation; the `__filler` argument only separates this
        /// overload from the validating one. The serializer uses it to rebuild nodes from stored
        /// data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldRangeCondition(SqlLiteral lowerRange, SqlPunctuator colon, SqlLiteral upperRange, int __filler) : base(0)
        {
            // Reading the static field makes sure the static constructor has run before any
            // instance is created.
            _ = InitToken;
            this.LowerRange = lowerRange;
            this.Colon = colon;
            this.UpperRange = upperRange;
            
        }
        /// <summary>
        /// Validating variant that also records the source location; the node is created as a
        /// non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFieldRangeCondition(SqlLiteral lowerRange, SqlPunctuator colon, SqlLiteral upperRange, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(lowerRange,colon,upperRange) ? lowerRange : null, colon, upperRange)
        { }
        [ExcludeFromCodeCoverage]
        protected OraFieldRangeCondition(ref LocationInfo locationInfo, SqlLiteral lowerRange, SqlPunctuator colon, SqlLiteral upperRange) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.LowerRange = lowerRange;
            this.Colon = colon;
            this.UpperRange = upperRange;
        }
        /// <summary>
        /// Error-node constructors set no members, so `LowerRange`, `Colon` and `UpperRange` stay
        /// null on these nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldRangeCondition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal OraFieldRangeCondition(Sequence<PlainAtom> text) :base(text) 
        { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal OraFieldRangeCondition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected OraFieldRangeCondition(PlainAtom node) : base(node)
        { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.FieldRangeCondition;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:return slot.Fill(this.LowerRange);
                case 1:return slot.Fill(this.Colon);
                case 2:return slot.Fill(this.UpperRange);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        /// <summary>
        /// Created on first access and cached in the static `factory` field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<OraFieldRangeCondition, Builder> Factory => factory ?? (factory = new NodeFactory());        
        /// <summary>
        /// A null argument means "keep the current value", so a member cannot be cleared through
        /// `Copy`. `Colon` is always reused, and `TrackCopy` links the new node to this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFieldRangeCondition Copy(SqlLiteral lowerRange = null, SqlLiteral upperRange = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __res = OraEmit.Instance.CreateFieldRangeCondition((null == lowerRange) ? this.LowerRange : lowerRange, this.Colon, (null == upperRange) ? this.UpperRange : upperRange);
            TrackCopy(__res, trackerTokenSource);
            return __res;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
        OraEmit.Instance.CreateFieldRangeCondition(ctx.Apply(this.LowerRange) , ctx.Apply(this.Colon) , ctx.Apply(this.UpperRange));
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;                  

        /// <summary>
        /// Touching `OraLanguageServices.InitToken` makes `OraLanguageServices` initialize before
        /// any node of this type exists.
        /// </summary>
        static OraFieldRangeCondition()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraFieldRangeCondition>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(OraFieldRangeCondition node, SerializerContext ctx)
            {
                ctx.Write(node.LowerRange);
                ctx.Write(node.Colon);
                ctx.Write(node.UpperRange);
            }
            /// <summary>
            /// C# evaluates arguments left to right, so the three `Read` calls consume children in
            /// the same order `WriteChildren` wrote them.
            /// </summary>
            protected override OraFieldRangeCondition CreateObject(SerializerContext ctx)
            { return new OraFieldRangeCondition((SqlLiteral) ctx.Read(), (SqlPunctuator) ctx.Read(), (SqlLiteral) ctx.Read(), 0); }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<OraFieldRangeCondition, Builder>
        {
            protected override OraFieldRangeCondition CreateErrorNode(ref LocationInfo location) => new OraFieldRangeCondition(ref location);
            protected override OraFieldRangeCondition CreateErrorNode(Sequence<PlainAtom> text) => new OraFieldRangeCondition(text);
            public override Builder CreateBuilder(OraFieldRangeCondition node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OraFieldRangeCondition>
        {
            /// <summary>
            /// Hold pending values; when an origin exists, null here means "keep the origin's
            /// member".
            /// </summary>
            SqlLiteral lowerRange;
            SqlLiteral upperRange;
                         
            public Builder(OraFieldRangeCondition origin=null): base(origin)
            { 
                if(origin != null)
                {
                  lowerRange = origin.LowerRange;
                  upperRange = origin.UpperRange;
                }
            }
            public override int TypeId => OraConstants.FieldRangeCondition;
            public SqlLiteral LowerRange{ 
                get {return lowerRange ;}
                // Null is rejected only for a builder without an origin, because with an origin,
                // null falls back to the origin's value in `Copy`.
                set { if(this.Origin == null && value == null)
                        throw new System.ArgumentNullException("value", "LowerRange value can't be null.");
                    lowerRange = value; SetModified(); } 
            }
            public SqlLiteral UpperRange{ 
                get {return upperRange ;}
                set { if(this.Origin == null && value == null)
                        throw new System.ArgumentNullException("value", "UpperRange value can't be null.");
                    upperRange = value; SetModified(); } 
            }                        
            /// <summary>
            /// With an origin, builds through `Copy`; otherwise builds through `OraEmit`. In the
            /// second case, an `ArgumentNullException` for an unset member is converted by
            /// `GetMissingMemberException`.
            /// </summary>
            protected override OraFieldRangeCondition BuildImpl()
            {
                if(this.Origin != null)
                    return Origin.Copy(lowerRange , upperRange , CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.FieldRangeCondition(lowerRange , upperRange, Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

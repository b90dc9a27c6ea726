/*
 * Represents a BTEQ SESSION SQLFLAG statement as a syntax-tree node with readonly fields: three
 * required keywords, plus the optional leading point operator and SET keyword that come from
 * TdsStatWithSet. New nodes come from TdsEmit, reached directly, through Copy, through Replace or
 * through the nested Builder, while NodeFactory produces error nodes that hold only source text or
 * a location. The exported Serializer writes and reads children in the same order GetSlot exposes
 * them: Point, Set, Session, SqlFlag, Value. Copy, the tree-walk hooks and Builder all agree on
 * one convention, where a null bool? flag means "keep what the node already has".
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
    [Category("BTEQ", true)]
    [GrammarElement("SESSION SQLFLAG", true)]
    public class TdsSessionSqlflag : TdsStatWithSet, IBteqAst, ITdsScriptTopLevelStatement
    {
        public readonly TdsKeyword /* SESSION */ Session;
        public readonly TdsKeyword /* SQLFLAG */ SqlFlag;
        public readonly TdsKeyword Value;
        public const string NodeName = "SessionSqlflag";
        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data; it differs from the
        /// key used by TdsSessions.
        /// </summary>
        private const long uniqueKey = 639276723738763267L;
        /// <summary>
        /// Checks Session, SqlFlag and Value in that order and throws ArgumentNullException naming
        /// the first null one. It never returns false, so callers use its result only to run the
        /// check inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword session, TdsKeyword sqlFlag, TdsKeyword value)
        {
            string paramName;
            if (session == null) paramName = nameof(Session);
            else if (sqlFlag == null) paramName = nameof(SqlFlag);
            else if (value == null) paramName = nameof(Value);
            else return true;

            throw new ArgumentNullException(paramName, "TdsSessionSqlflag must not contain null members.");
        }

        /// <summary>
        /// The ternary always yields point, because MemberValidation either returns true or throws.
        /// This rejects null keywords before any base constructor runs, and then chains to the
        /// unchecked filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsSessionSqlflag(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword session, TdsKeyword sqlFlag, TdsKeyword value) : this(MemberValidation(session, sqlFlag, value) ? point : default, set, session, sqlFlag, value, 0) { }

        /// <summary>
        /// Same validation as the constructor above, but it carries a source location and chains to
        /// the location-aware protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsSessionSqlflag(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword session, TdsKeyword sqlFlag, TdsKeyword value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(session, sqlFlag, value) ? point : default, set, session, sqlFlag, value) { }

        /// <summary>
        /// Unchecked constructor that only stores the members. The __filler int keeps its signature
        /// apart from the validating internal one, and every shown caller passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsSessionSqlflag(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword session, TdsKeyword sqlFlag, TdsKeyword value, int __filler) : base(point, set, default(int))
        {
            Session = session;
            SqlFlag = sqlFlag;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected TdsSessionSqlflag(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword session, TdsKeyword sqlFlag, TdsKeyword value) : base(ref locationInfo, point, set)
        {
            Session = session;
            SqlFlag = sqlFlag;
            Value = value;
        }

        /// <summary>
        /// Error or placeholder constructors like this one leave Session, SqlFlag and Value null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsSessionSqlflag(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node around raw unparsed text; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsSessionSqlflag(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location with isError forced to true; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsSessionSqlflag(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsSessionSqlflag(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.SessionSqlflag;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots 0 to 4 hold Point, Set, Session, SqlFlag and Value, which matches SlotCount.
            // Optional members fill through Option.Fill, required keywords through slot.Fill, and
            // any other index throws.
            switch (index)
            {
                case 0: return this.Point.Fill(ref slot);
                case 1: return this.Set.Fill(ref slot);
                case 2: return slot.Fill(this.Session);
                case 3: return slot.Fill(this.SqlFlag);
                case 4: return slot.Fill(this.Value);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdsSessionSqlflag, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsSessionSqlflag, Builder>
        {
            protected override TdsSessionSqlflag CreateErrorNode(ref LocationInfo location)
            {
                return new TdsSessionSqlflag(ref location);
            }

            protected override TdsSessionSqlflag CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsSessionSqlflag(text);
            }

            public override Builder CreateBuilder(TdsSessionSqlflag node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so that composition can discover it. WriteChildren
        /// and CreateObject must keep the same member order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsSessionSqlflag>
        {
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(TdsSessionSqlflag node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write(node.Session);
                ctx.Write(node.SqlFlag);
                ctx.Write(node.Value);
            }

            protected override TdsSessionSqlflag CreateObject(SerializerContext ctx)
            {
                // Reads in write order: two options, then three keywords cast to TdsKeyword. It
                // uses the filler constructor, so MemberValidation does not run on deserialized
                // members.
                return new TdsSessionSqlflag(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point = default(bool?), bool? set = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Base-class copy hook; it forwards both flags unchanged to Copy.
            return Copy(point, set, trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes no set flag, so the copy keeps this node's existing Set.
            return Copy(point, trackerTokenSource: trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        public TdsSessionSqlflag Copy(
            bool? point = default(bool?), 
            bool? set = default(bool?), 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each flag is tri-state: null keeps the current option, true supplies Operator.Point
            // or Keyword.Set, and false empties it. For example, Copy(set: false) on a node that
            // has SET yields the same statement without SET and with Point unchanged.
            TdsSessionSqlflag node = TdsEmit.Instance.CreateSessionSqlflag(
                point: point == null ? this.Point : point.Value ? Operator.Point : Option.Empty, 
                set: set == null ? this.Set : set.Value ? Keyword.Set : Option.Empty, 
                session: this.Session,
                sqlFlag: this.SqlFlag,
                value: this.Value);

            // Registers the new node with the tracker source before returning it.
            TrackCopy(node, trackerTokenSource);

            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from every child after ctx.Apply, passing the members in slot
            // order.
            return TdsEmit.Instance.CreateSessionSqlflag(
                point: ctx.Apply<TdsOperator>(this.Point),
                set: ctx.Apply<TdsKeyword>(this.Set),
                session: ctx.Apply<TdsKeyword>(this.Session),
                sqlFlag: ctx.Apply<TdsKeyword>(this.SqlFlag),
                value: ctx.Apply<TdsKeyword>(this.Value));
        }
 
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsSessionSqlflag>
        {
            /// <summary>
            /// Tri-state like Copy's parameters: null means keep the origin's option, or leave it
            /// empty when there is no origin.
            /// </summary>
            private bool? point;
            private bool? set;

            public Builder(TdsSessionSqlflag origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only true is ever stored here, because the assignment runs only when
                    // HasValue is true. An origin without the member leaves the field null, which
                    // Copy treats as "keep", and that gives the same empty option.
                    if (origin.Point.HasValue) this.point = origin.Point.HasValue;
                    if (origin.Set.HasValue) this.set = origin.Set.HasValue;
                }
            }

            public override int TypeId => TdsConstants.SessionSqlflag;            

            public bool? Point
            {
                get { return this.point; }
                set { this.point = value; SetModified(); }
            }

            public bool? Set
            {
                get { return this.set; }
                set { this.set = value; SetModified(); }
            }
        
            protected override TdsSessionSqlflag BuildImpl()
            {
                // With an origin, Copy takes Session, SqlFlag and Value from it and applies only
                // the point and set flags.
                if (Origin != null)
                    return Origin.Copy(this.point, this.set, CopyTrackerToken);

                try
                {
                    // Without an origin, only point, set and Comments are passed to TdsEmit. Any
                    // ArgumentNullException it raises is rethrown as the exception from
                    // GetMissingMemberException.
                    return TdsEmit.Instance.SessionSqlflag(this.point, this.set, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

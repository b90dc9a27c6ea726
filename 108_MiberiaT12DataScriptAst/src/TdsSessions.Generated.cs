/*
 * Represents a BTEQ SESSIONS statement as a syntax-tree node: a required SESSIONS keyword followed
 * by an optional literal value, with the point operator and SET keyword coming from
 * TdsStatWithSet. Its category is resolved per context through IDynamicCategory rather than fixed
 * by an attribute. TdsEmit creates nodes for direct construction, Copy, Replace and the nested
 * Builder, and NodeFactory supplies error nodes. GetSlot, the exported Serializer and Replace all
 * use the member order Point, Set, Sessions, Value, and only Sessions is checked for null.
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
    [GrammarElement("SESSIONS", true)]
    public class TdsSessions : TdsStatWithSet, IBteqAst, IDynamicCategory, ITdsScriptTopLevelStatement
    {
        public readonly TdsKeyword /* SESSIONS */ Sessions;
        public readonly Option<TdsLiteral> Value;
        public const string NodeName = "Sessions";
        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data; it differs from the
        /// key in TdsSessionSqlflag.
        /// </summary>
        private const long uniqueKey = 639276723738761787L;
        /// <summary>
        /// Delegates to ScriptLanguageCategoryResolver, so the category depends on the supplied
        /// elements context instead of a Category attribute.
        /// </summary>
        public string GetCategory(IElementsContext elementsContext)
        {
            return ScriptLanguageCategoryResolver.GetLanguageCategory(elementsContext);
        }

        /// <summary>
        /// Only Sessions is required; Value is an Option and may be empty. It returns true or
        /// throws ArgumentNullException naming Sessions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword sessions)
        {
            string paramName;
            if (sessions == null) paramName = nameof(Sessions);
            else return true;

            throw new ArgumentNullException(paramName, "TdsSessions must not contain null members.");
        }

        /// <summary>
        /// The ternary always yields point, because validation either passes or throws before
        /// chaining to the unchecked filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsSessions(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword sessions, Option<TdsLiteral> value) : this(MemberValidation(sessions) ? point : default, set, sessions, value, 0) { }

        /// <summary>
        /// Validating constructor that also records a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsSessions(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword sessions, Option<TdsLiteral> value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(sessions) ? point : default, set, sessions, value) { }

        /// <summary>
        /// Unchecked constructor that only stores members. The __filler int separates its signature
        /// from the validating one, and callers pass 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsSessions(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword sessions, Option<TdsLiteral> value, int __filler) : base(point, set, default(int))
        {
            Sessions = sessions;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected TdsSessions(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword sessions, Option<TdsLiteral> value) : base(ref locationInfo, point, set)
        {
            Sessions = sessions;
            Value = value;
        }

        /// <summary>
        /// Error or placeholder constructors like this one leave Sessions null and Value at its
        /// default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsSessions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node wrapping raw unparsed text; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsSessions(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location with isError forced to true; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsSessions(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsSessions(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.Sessions;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots 0 to 3 hold Point, Set, Sessions and Value, matching SlotCount. Point, Set and
            // the optional Value fill through Option.Fill, and any other index throws.
            switch (index)
            {
                case 0: return this.Point.Fill(ref slot);
                case 1: return this.Set.Fill(ref slot);
                case 2: return slot.Fill(this.Sessions);
                case 3: return this.Value.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdsSessions, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsSessions, Builder>
        {
            protected override TdsSessions CreateErrorNode(ref LocationInfo location)
            {
                return new TdsSessions(ref location);
            }

            protected override TdsSessions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsSessions(text);
            }

            public override Builder CreateBuilder(TdsSessions node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate for discovery through composition. WriteChildren and
        /// CreateObject must keep the same member order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsSessions>
        {
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(TdsSessions node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write(node.Sessions);
                node.Value.Serialize(ctx);
            }

            protected override TdsSessions CreateObject(SerializerContext ctx)
            {
                // Reads the two options, the Sessions keyword and then the optional literal, in
                // write order. The filler constructor means MemberValidation does not run here.
                return new TdsSessions(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsLiteral>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point = default(bool?), bool? set = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Base-class copy hook; it passes no value, so the copy keeps this node's literal.
            return Copy(point, set, trackerTokenSource: trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes neither set nor value, so both stay as they are on this node.
            return Copy(point, trackerTokenSource: trackerTokenSource);
        }
        
        /// <summary>
        /// value is a nullable Option, so it has three cases: null keeps this.Value, an empty
        /// Option removes the literal, and a filled Option replaces it. The bool? flags follow the
        /// same rule as in TdsSessionSqlflag, so Copy(point: true) adds Operator.Point and leaves
        /// Set and Value alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsSessions Copy(
            bool? point = default(bool?), 
            bool? set = default(bool?), 
            Option<TdsLiteral>? value = default(Option<TdsLiteral>?), 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsSessions node = TdsEmit.Instance.CreateSessions(
                point: point == null ? this.Point : point.Value ? Operator.Point : Option.Empty, 
                set: set == null ? this.Set : set.Value ? Keyword.Set : Option.Empty, 
                sessions: this.Sessions,
                value: value.HasValue ? value.Value : this.Value);

            // Registers the new node with the tracker source before returning it.
            TrackCopy(node, trackerTokenSource);

            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from every child after ctx.Apply, in slot order.
            return TdsEmit.Instance.CreateSessions(
                point: ctx.Apply<TdsOperator>(this.Point),
                set: ctx.Apply<TdsKeyword>(this.Set),
                sessions: ctx.Apply<TdsKeyword>(this.Sessions),
                value: ctx.Apply<TdsLiteral>(this.Value));
        }
 
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsSessions>
        {
            /// <summary>
            /// null means keep the origin's option, or leave it empty when there is no origin.
            /// </summary>
            private bool? point;
            private bool? set;
            /// <summary>
            /// Stored as a plain TdsLiteral; null stands for "no literal".
            /// </summary>
            private TdsLiteral value;

            public Builder(TdsSessions origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Flags are set only to true, and only when the origin has the member;
                    // otherwise they stay null, which Copy treats as "keep".
                    if (origin.Point.HasValue) this.point = origin.Point.HasValue;
                    if (origin.Set.HasValue) this.set = origin.Set.HasValue;
                    // Unwraps the origin's literal so later Value edits start from it.
                    if (origin.Value.HasValue) this.value = origin.Value.Value;
                }
            }

            public override int TypeId => TdsConstants.Sessions;            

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

            public TdsLiteral Value
            {
                get { return this.value; }
                set { this.value = value; SetModified(); }
            }
        
            protected override TdsSessions BuildImpl()
            {
                // The literal is converted to an Option and always passed, so Copy never falls
                // back to the origin's Value. Whatever the builder holds, including a value
                // changed through the Value property, is used.
                if (Origin != null)
                    return Origin.Copy(this.point, this.set, (Option<TdsLiteral>)this.value, CopyTrackerToken);

                try
                {
                    // Without an origin, TdsEmit receives point, set, the literal and Comments,
                    // and any ArgumentNullException becomes the exception from
                    // GetMissingMemberException.
                    return TdsEmit.Instance.Sessions(this.point, this.set, this.value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

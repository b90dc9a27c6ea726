/*
 * Represents an immutable syntax-tree node made of two keyword tokens, Current then Server, with
 * no operand expressions and additive precedence. The internal constructors require both keywords
 * to be non-null before chaining to protected constructors that assign them, while the error-node
 * constructors leave both keywords null. Walkers read the keywords through slots 0 and 1, Copy and
 * Replace rebuild the node through Db2Emit, and the nested Serializer writes and reads the two
 * keywords in the same order. The Builder holds no members of its own, so it either copies an
 * origin node or emits a new one from its comments alone.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{ 
    public class Db2CurrentServerExpr : Miberia.AnsiSql.AST.SqlExpr, IDb2Ast
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Current;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Server;

        public const string NodeName = Db2Constants.CurrentServerExpr_NodeName;
        /// <summary>
        /// Assigned by the static constructor from Db2LanguageServices.InitToken and read into a
        /// discard by every constructor; its value is not otherwise used here.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        protected override Precedence Precedence
        {
            get { return Miberia.AnsiSql.AST.Precedence.Additive; }
        }

        /// <summary>
        /// Validation runs inside the initializer argument: MemberValidation throws or returns
        /// true, so current passes through unchanged, and the 0 selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentServerExpr(Miberia.AnsiSql.AST.SqlKeyword current, Miberia.AnsiSql.AST.SqlKeyword server) : this(MemberValidation(current, server) ? current : null, server, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword current, Miberia.AnsiSql.AST.SqlKeyword server)
        {
            // Current is checked before Server; if both are null, only Current is named in the
            // exception.
            string nullMemberName = current == null ? nameof(Current) : (server == null ? nameof(Server) : null);

            if (nullMemberName != null)
                throw new System.ArgumentNullException(nullMemberName, "Db2CurrentServerExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// The filler parameter exists only to tell this overload apart from the internal one; it
        /// assigns without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentServerExpr(Miberia.AnsiSql.AST.SqlKeyword current, Miberia.AnsiSql.AST.SqlKeyword server, int __filler) : base(0)
        {
            _ = InitToken;
            Current = current;
            Server = server;
        }

        /// <summary>
        /// Same validation as the plain constructor, then records the location and marks the node
        /// as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentServerExpr(Miberia.AnsiSql.AST.SqlKeyword current, Miberia.AnsiSql.AST.SqlKeyword server, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(current, server) ? current : null, server) { }

        [ExcludeFromCodeCoverage]
        protected Db2CurrentServerExpr(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword current, Miberia.AnsiSql.AST.SqlKeyword server) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Current = current;
            Server = server;
        }

        /// <summary>
        /// These constructors build error nodes with both keywords left null; the location-only
        /// overload always sets isError to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentServerExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentServerExpr(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentServerExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected Db2CurrentServerExpr(Zenletia.Common.AST.PlainAtom node) : base(node) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.CurrentServerExpr; }
        }

        /// <summary>
        /// Index 0 is Current and 1 is Server; any other value throws, matching SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0) return slot.Fill(Current);
            if(index == 1) return slot.Fill(Server);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2CurrentServerExpr, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// There are no member parameters: both keywords always come from this node, so a copy
        /// differs from it only through the tracking that TrackCopy records.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2CurrentServerExpr Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateCurrentServerExpr(Current, Server);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Both keywords pass through the replacer context, so a replacement can change either
        /// keyword, which Copy cannot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateCurrentServerExpr(ctx.Apply(Current), ctx.Apply(Server));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return Db2LanguageServices.Instance; }
        }

        static Db2CurrentServerExpr()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2CurrentServerExpr, Db2CurrentServerExpr.Builder>
        {
            protected override Db2CurrentServerExpr CreateErrorNode(ref LocationInfo location)
            {
                return new Db2CurrentServerExpr(ref location);
            }

            protected override Db2CurrentServerExpr CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new Db2CurrentServerExpr(text);
            }

            public override Builder CreateBuilder(Db2CurrentServerExpr node)
            {
                return new Db2CurrentServerExpr.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : Compound.CompoundSerializer<Db2CurrentServerExpr>
        {
            public override long Key { get { return uniqueKey; } }
            private const long uniqueKey = 639276723740534846;

            /// <summary>
            /// Current is written before Server, and CreateObject reads them back in that order,
            /// because C# evaluates arguments left to right.
            /// </summary>
            protected override void WriteChildren(Db2CurrentServerExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Current);
                ctx.Write(node.Server);
            }

            protected override Db2CurrentServerExpr CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so the deserialized keywords are not checked for null.
                return new Db2CurrentServerExpr((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<Db2CurrentServerExpr>
        {
            /// <summary>
            /// The origin goes only to the base builder; no keyword values are stored here.
            /// </summary>
            public Builder(Db2CurrentServerExpr origin = null) : base(origin) { }

            public override int TypeId
            {
                get { return Db2Constants.CurrentServerExpr; }
            }
            /// <summary>
            /// With an origin, the result is a tracked copy; without one, Db2Emit supplies the node
            /// from the comments alone, as this builder passes no keywords.
            /// </summary>
            protected override Db2CurrentServerExpr BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    return Db2Emit.Instance.CurrentServerExpr(this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException from the emit call is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

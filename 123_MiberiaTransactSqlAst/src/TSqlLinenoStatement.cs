/*
 * Defines an immutable statement node holding a TSqlKeyword and a SqlExpr. It is typed as a
 * top-level SQL and script element through the interfaces it implements. The class follows the
 * same node pattern as the language argument: validating and unvalidated constructors, error-node
 * constructors, slots 0 and 1, a lazily created factory, a MEF-exported serializer and a Builder.
 * New nodes come from TSqlEmit.Instance whenever Copy, Replace or a builder without an origin
 * produces one. Only the expression child can be edited through the Builder; the keyword is
 * carried over from the origin node when copying.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Transact.Sql.Ast {
    public class TSqlLinenoStatement : SqlStat, ISqlTopLevelStatement, IScriptTopLevelElement, ITSqlAst {
        /// <summary>
        /// Readonly children keep the node immutable, so any change yields a new node.
        /// </summary>
        public readonly TSqlKeyword Lineno;
        public readonly SqlExpr Line;

        public const string NodeName = "LinenoStatement";

        private static readonly Nil InitToken;

        private const Int64 uniqueKey = 639276723842511078;

        /// <summary>
        /// The first use of this type pulls TSqlLanguageServices through its static initialization
        /// by reading its InitToken.
        /// </summary>
        static TSqlLinenoStatement()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary>
        /// Validation runs in the constructor initializer and either throws or yields lineno
        /// unchanged; construction then continues in the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlLinenoStatement(TSqlKeyword lineno, SqlExpr line)
            : this(MemberValidation(lineno, line) ? lineno : null, line, 0) { }

        [ExcludeFromCodeCoverage]
        static private Boolean MemberValidation(TSqlKeyword lineno, SqlExpr line)
        {
            // Checks Lineno before Line, so if both are missing the exception reports "Lineno".
            String paramName = lineno == null ? "Lineno" : line == null ? "Line" : null;
            if (paramName != null) {
                throw new ArgumentNullException(
                    paramName,
                    "TSqlLinenoStatement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused Int32 only distinguishes this unchecked overload from the validating one; the
        /// serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlLinenoStatement(TSqlKeyword lineno, SqlExpr line, Int32 __filler)
            : base(0)
        {
            _ = InitToken;
            this.Lineno = lineno;
            this.Line = line;
        }

        /// <summary>
        /// Validates like the two-argument constructor, then keeps the supplied location with the
        /// error flag set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlLinenoStatement(TSqlKeyword lineno, SqlExpr line, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lineno, line) ? lineno : null, line) { }

        [ExcludeFromCodeCoverage]
        protected TSqlLinenoStatement(ref LocationInfo locationInfo, TSqlKeyword lineno, SqlExpr line)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Lineno = lineno;
            this.Line = line;
        }

        /// <summary>
        /// The error-node constructors below leave Lineno and Line null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlLinenoStatement(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlLinenoStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
    
        /// <summary>
        /// Marks the node as an error at the given location; NodeFactory builds error nodes through
        /// this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlLinenoStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlLinenoStatement(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        { 
            get {
                return TSqlConstants.LinenoStatement;
            }
        }

        /// <summary>
        /// Index 0 is Lineno and 1 is Line, which must stay consistent with SlotCount of 2 and with
        /// the serializer's write order; index 2 or above throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(this.Lineno);
                case 1: return slot.Fill(this.Line);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        { 
            get {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TSqlLinenoStatement, TSqlLinenoStatement.Builder> {
            protected override TSqlLinenoStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlLinenoStatement(ref location);
            }

            protected override TSqlLinenoStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlLinenoStatement(text);
            }

            public override TSqlLinenoStatement.Builder CreateBuilder(TSqlLinenoStatement node)
            {
                return new TSqlLinenoStatement.Builder(node);
            }
        }
        /// <summary>
        /// Filled on the first access to Factory, then returned on every later access.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlLinenoStatement, TSqlLinenoStatement.Builder> Factory { 
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Leaving line null reuses this.Line, so Copy() duplicates the node and Copy(e) replaces
        /// just the expression. Lineno is never replaced here. The new node is registered as a copy
        /// of this one through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlLinenoStatement Copy(SqlExpr line = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var replacement = TSqlEmit.Instance.CreateLinenoStatement(this.Lineno, line ?? this.Line);
            this.TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }

        /// <summary>
        /// Rebuilds the node from whatever the replacer context returns for each child, without
        /// copy tracking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateLinenoStatement(
                ctx.Apply<TSqlKeyword>(Lineno), 
                ctx.Apply<SqlExpr>(Line));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get {
                return TSqlLanguageServices.Instance;
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TSqlLinenoStatement> {
            public override Int64 Key
            {
                get {
                    return TSqlLinenoStatement.uniqueKey;
                }
            }

            protected override void WriteChildren(TSqlLinenoStatement node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject; left-to-right argument
                // evaluation makes the first Read supply Lineno.
                ctx.Write(node.Lineno);
                ctx.Write(node.Line);
            }

            protected override TSqlLinenoStatement CreateObject(SerializerContext ctx)
            {
                // Bypasses MemberValidation, so deserialized children are accepted even when null.
                return new TSqlLinenoStatement((TSqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TSqlLinenoStatement> {
            /// <summary>
            /// The only editable member; the builder cannot change Lineno.
            /// </summary>
            private Member<SqlExpr> line;
            public Builder(TSqlLinenoStatement origin = null): base(origin)
            {
                // Starts from the origin's Line, so building without edits reproduces it.
                if (origin != null) {
                    this.line.Value = origin.Line;
                }
            }

            public override Int32 TypeId
            {
                get {
                    return TSqlConstants.LinenoStatement;
                }
            }

            public SqlExpr Line
            {
                get
                {
                    return this.line.Value;
                }
                set
                {
                    // Null is refused here by the throw expression, before the member is updated.
                    this.line.SetValue((value ?? throw new ArgumentNullException("value", "Line value can't be null.")), this);
                }
            }

            public TBuilder GetLineBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            {
                return base.GetBuilder(factory, ref this.line);
            }

            public void SetLineBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlExpr
            {
                this.line.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetLineSlot()
            {
                // The ref lambda binds the proxy to this builder's line field itself.
                return BaseBuilder.CreateMemberProxy(this, b => ref b.line);
            }

            /// <summary>
            /// With an origin, the builder copies it, keeping Lineno and passing CopyTrackerToken
            /// for tracking. Otherwise the emitter creates the statement from Line and the
            /// collected comments. An ArgumentNullException from that call is converted into the
            /// builder's missing-member exception.
            /// </summary>
            protected override TSqlLinenoStatement BuildImpl()
            {
                if (base.Origin != null) {
                    return base.Origin.Copy(this.line.GetValue(), this.CopyTrackerToken);
                }
                try {
                    return TSqlEmit.Instance.LinenoStatement(this.line.GetValue(), base.Comments);
                } catch (ArgumentNullException e) {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}

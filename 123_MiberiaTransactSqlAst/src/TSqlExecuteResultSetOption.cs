/*
 * Represents an immutable tree node made of two keywords, an optional opening and closing
 * punctuator, and a comma-separated sequence of result set definition items. The internal
 * constructors check the required members for null and then pass everything to protected
 * constructors that only assign fields. GetSlot and the nested Serializer both walk the five
 * children in the same order. Changes go through Copy or the Builder, which turn bool? flags into
 * punctuator options and produce a new node instead of mutating this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlExecuteResultSetOption : TSqlExecuteWithOption
    {
        public readonly SqlKeyword Result;
        public readonly SqlKeyword Sets;
        /// <summary>
        /// Lpar and Rpar are independent options, so Copy and the Builder can give a node one
        /// parenthesis without the other.
        /// </summary>
        public readonly Option<SqlPunctuator> Lpar;
        public readonly Sequence<TSqlResultSetsDefinitionItem, SqlComma> ResultSetsItems;
        public readonly Option<SqlPunctuator> Rpar;

        public const string NodeName = "ExecuteResultSetOption";

        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument, so the null checks happen
        /// before any field is assigned; the trailing 0 only selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExecuteResultSetOption(SqlKeyword result, SqlKeyword sets, Option<SqlPunctuator> lpar, Sequence<TSqlResultSetsDefinitionItem, SqlComma> resultSetsItems, Option<SqlPunctuator> rpar)
            : this(MemberValidation(result, sets, resultSetsItems) ? result : default, sets, lpar, resultSetsItems, rpar, 0)
        { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword result, SqlKeyword sets, Sequence<TSqlResultSetsDefinitionItem, SqlComma> resultSetsItems)
        {
            // Only the first null member is reported, for example "Result" when both result and
            // sets are null.
            var parameterCausingException = 
                result is null ? "Result" :
                sets is null ? "Sets" :
                resultSetsItems is null ? "ResultSetsItems" :
                default(string);

            // Builder.BuildImpl catches this ArgumentNullException and turns it into a
            // missing-member exception.
            if (parameterCausingException != null) throw new ArgumentNullException(parameterCausingException, $"{nameof(TSqlExecuteResultSetOption)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns fields without validation; Serializer.CreateObject calls this overload, so
        /// deserialized nodes skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExecuteResultSetOption(SqlKeyword result, SqlKeyword sets, Option<SqlPunctuator> lpar, Sequence<TSqlResultSetsDefinitionItem, SqlComma> resultSetsItems, Option<SqlPunctuator> rpar, int __filler)
            : base(0)
        {
            this.Result = result;
            this.Sets = sets;
            this.Lpar = lpar;
            this.ResultSetsItems = resultSetsItems;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the location-free constructor, but the node also records the given
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExecuteResultSetOption(SqlKeyword result, SqlKeyword sets, Option<SqlPunctuator> lpar, Sequence<TSqlResultSetsDefinitionItem, SqlComma> resultSetsItems, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(result, sets, resultSetsItems) ? result : null, sets, lpar, resultSetsItems, rpar)
        { }

        [ExcludeFromCodeCoverage]
        protected TSqlExecuteResultSetOption(ref LocationInfo locationInfo, SqlKeyword result, SqlKeyword sets, Option<SqlPunctuator> lpar, Sequence<TSqlResultSetsDefinitionItem, SqlComma> resultSetsItems, Option<SqlPunctuator> rpar)
            : base(ref locationInfo, isError: false)
        {
            this.Result = result;
            this.Sets = sets;
            this.Lpar = lpar;
            this.ResultSetsItems = resultSetsItems;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Error-node constructor that assigns no members, so Result, Sets and ResultSetsItems stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExecuteResultSetOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory uses it for text-based error recovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlExecuteResultSetOption(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlExecuteResultSetOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        [ExcludeFromCodeCoverage]
        protected TSqlExecuteResultSetOption(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.ExecuteResultSetOption;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The index order here must match SlotCount and Serializer.WriteChildren, so adding a
            // child means updating all three.
            switch (index)
            {
                case 0: return slot.Fill(this.Result);
                case 1: return slot.Fill(this.Sets);
                case 2: return this.Lpar.Fill(ref slot);
                case 3: return this.ResultSetsItems.Fill(ref slot);
                case 4: return this.Rpar.Fill(ref slot);
                // Any index outside 0 to 4 throws.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Created on the first read of Factory and cached after that.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlExecuteResultSetOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlExecuteResultSetOption, Builder>
        {
            protected override TSqlExecuteResultSetOption CreateErrorNode(ref LocationInfo location) => new TSqlExecuteResultSetOption(ref location);

            protected override TSqlExecuteResultSetOption CreateErrorNode(Sequence<PlainAtom> text) => new TSqlExecuteResultSetOption(text);

            public override Builder CreateBuilder(TSqlExecuteResultSetOption node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlExecuteResultSetOption>
        {
            /// <summary>
            /// Returns the fixed uniqueKey constant for this node type's serializer.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlExecuteResultSetOption node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, otherwise the
                // children would be read back into the wrong members.
                ctx.Write(node.Result);
                ctx.Write(node.Sets);
                node.Lpar.Serialize(ctx);
                node.ResultSetsItems.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }

            protected override TSqlExecuteResultSetOption CreateObject(SerializerContext ctx)
            {
                // Uses the __filler overload, which assigns the read values without calling
                // MemberValidation.
                return new TSqlExecuteResultSetOption(
                    result: (SqlKeyword)ctx.Read(),
                    sets: (SqlKeyword)ctx.Read(),
                    lpar: Option<SqlPunctuator>.Read(ctx),
                    resultSetsItems: Sequence<TSqlResultSetsDefinitionItem, SqlComma>.Read(ctx),
                    rpar: Option<SqlPunctuator>.Read(ctx),
                    __filler: 0
                );
            }
        }

        const long uniqueKey = 639276723842291553L;

        [ExcludeFromCodeCoverage]
        public TSqlExecuteResultSetOption Copy(bool? lpar = null, Sequence<TSqlResultSetsDefinitionItem, SqlComma> resultSetsItems = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each bool? follows three cases: null keeps the current option, true creates a new
            // punctuator, false empties it. For example, Copy(lpar: false) drops the opening
            // punctuator and keeps the closing one. Result and Sets are always taken from this
            // node.
            var node = TSqlEmit.Instance.CreateExecuteResultSetOption(this.Result, this.Sets, lpar == null ? this.Lpar : lpar.Value ? Option.New((SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar) : Option.Empty, resultSetsItems ?? this.ResultSetsItems, rpar == null ? this.Rpar : rpar.Value ? Option.New((SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar) : Option.Empty);
            // Registers the new node with the tracker token source before it is returned.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node through the emitter, passing every child through ctx.Apply, so
            // unchanged children are reused as they are.
            return TSqlEmit.Instance.CreateExecuteResultSetOption(ctx.Apply(this.Result), ctx.Apply(this.Sets), ctx.Apply(this.Lpar), ctx.Apply(this.ResultSetsItems), ctx.Apply(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlExecuteResultSetOption>
        {
            public Builder(TSqlExecuteResultSetOption origin = null)
                : base(origin)
            {
                if (origin is not null) {
                    // A missing punctuator leaves lpar null rather than false, and Copy then keeps
                    // the origin's empty option, which gives the same result.
                    if (origin.Lpar.HasValue) this.lpar = origin.Lpar.HasValue;
                    this.resultSetsItems = origin.ResultSetsItems;
                    if (origin.Rpar.HasValue) this.rpar = origin.Rpar.HasValue;
                }
            }

            public override int TypeId => TSqlConstants.ExecuteResultSetOption;

            bool? lpar;
            public bool? Lpar { get { return this.lpar; } set { this.lpar = value; base.SetModified(); } }

            Sequence<TSqlResultSetsDefinitionItem, SqlComma> resultSetsItems;
            SequenceBuilder<TSqlResultSetsDefinitionItem, SqlComma> resultSetsItemsBuilder;
            /// <summary>
            /// The sequence builder is created lazily from the current sequence, and assigning
            /// ResultSetsItems discards it, so the most recent edit wins.
            /// </summary>
            public SequenceBuilder<TSqlResultSetsDefinitionItem, SqlComma> ResultSetsItemsBuilder => this.resultSetsItemsBuilder ?? (this.resultSetsItemsBuilder = base.CreateSequenceBuilder(this.resultSetsItems));
            public Sequence<TSqlResultSetsDefinitionItem, SqlComma> ResultSetsItems { get { return this.resultSetsItems; } set { this.resultSetsItems = value; base.SetModified(); this.resultSetsItemsBuilder = null; } }

            bool? rpar;
            public bool? Rpar { get { return this.rpar; } set { this.rpar = value; base.SetModified(); } }

            protected override TSqlExecuteResultSetOption BuildImpl()
            {
                if (this.Origin is not null)
                {
                    // With an origin, the build goes through Copy, which keeps the origin's
                    // keywords; output from the sequence builder takes precedence over the plain
                    // sequence.
                    return this.Origin.Copy(this.lpar, resultSetsItemsBuilder?.Build() ?? resultSetsItems, rpar, base.CopyTrackerToken);
                }
                try {
                    // Without an origin, the emitter builds the node from the flags and the
                    // comments; a missing sequence leads to an ArgumentNullException.
                    return TSqlEmit.Instance.ExecuteResultSetOption(lpar, resultSetsItemsBuilder?.Build() ?? resultSetsItems, rpar, this.Comments);
                }
                catch(ArgumentNullException e)
                {
                    // Converts the null-member failure into the builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}

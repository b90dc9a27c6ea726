/*
 * Represents a T-SQL bulk WITH clause as an immutable syntax node with four children: the WITH
 * keyword, an opening parenthesis, a comma-separated sequence of bulk options and a closing
 * parenthesis. Internal constructors reject null children, while protected constructors skip those
 * checks for deserialization and error recovery. The children are exposed in source order through
 * four numbered slots, and the nested serializer writes and reads them in that same order. A
 * nested builder edits only the option list, either directly or through a sequence builder created
 * on first use, and then produces a new node.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Pair=System.Tuple;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Error nodes built from a location or from raw text assign no children, so With, Lpar,
    /// Options and Rpar are null on them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TSqlBulkWith : TSqlCompound
    {
        
        public readonly SqlKeyword With;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<TSqlBulkOption,SqlComma> Options;
        public readonly SqlPunctuator Rpar;
        
        public const string NodeName = "BulkWith";
        
        private const long uniqueKey = 639276723842116429L;
        
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes with
        /// through unchanged; it exists only to run the check before the base constructor.
        /// </summary>
        internal TSqlBulkWith(SqlKeyword with,SqlPunctuator lpar,Sequence<TSqlBulkOption,SqlComma> options,SqlPunctuator rpar) : this(MemberValidation(with, lpar, options, rpar) ? with : null, lpar, options, rpar, 0) {}
        
        private static bool MemberValidation(SqlKeyword with,SqlPunctuator lpar,Sequence<TSqlBulkOption,SqlComma> options,SqlPunctuator rpar)
        {
            // Members are checked in declaration order and only the first null is reported; for
            // example, with present but both lpar and rpar null, the exception names Lpar.
            string nullMemberName=
                with == null ? "With" :
                lpar == null ? "Lpar" :
                options == null ? "Options" :
                rpar == null ? "Rpar" :
                null;
            if (nullMemberName != null)
            {
                throw new System.ArgumentNullException(nullMemberName, $"{nameof(TSqlBulkWith)} must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// The unused __filler argument only keeps this unchecked overload apart from the
        /// validating one with the same children; the serializer uses it to rebuild nodes without
        /// null checks.
        /// </summary>
        protected TSqlBulkWith(SqlKeyword with,SqlPunctuator lpar,Sequence<TSqlBulkOption,SqlComma> options,SqlPunctuator rpar,int __filler) : base(0)
        {
            With = with;
            Lpar = lpar;
            Options = options;
            Rpar = rpar;
        }
        
        internal TSqlBulkWith(SqlKeyword with,SqlPunctuator lpar,Sequence<TSqlBulkOption,SqlComma> options,SqlPunctuator rpar, ref LocationInfo locationInfo)
        : this (
            ref locationInfo,
            MemberValidation(with, lpar, options, rpar) ? with : null,
            lpar,
            options,
            rpar
        )
        {}
        
        protected TSqlBulkWith(ref LocationInfo locationInfo,SqlKeyword with,SqlPunctuator lpar,Sequence<TSqlBulkOption,SqlComma> options,SqlPunctuator rpar): base(ref locationInfo, false)
        {
            With = with;
            Lpar = lpar;
            Options = options;
            Rpar = rpar;
        }

        protected TSqlBulkWith(ref LocationInfo locationInfo,bool isError): base(ref locationInfo, isError) { }
        
        protected internal TSqlBulkWith(Sequence<PlainAtom> text): base(text) { }
        
        protected internal TSqlBulkWith(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        
        protected TSqlBulkWith(PlainAtom node) : base(node) {}
        
        protected override int AstType
        {
            get { return TSqlConstants.BulkWith; }
        }
        
        /// <summary>
        /// Slots follow source order 0 to 3, matching SlotCount; slot 2 is filled by the option
        /// sequence itself, and any other index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(Lpar);
                case 2: return Options.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        protected override int SlotCount
        {
            get { return 4; }
        }
        
        private static NodeFactory factory;
        public static Factory<TSqlBulkWith,Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// Only the option list can be replaced; the keyword and both parentheses are reused from
        /// this node, and a null argument keeps the current Options.
        /// </summary>
        public TSqlBulkWith Copy(Sequence<TSqlBulkOption,SqlComma> options = null, ICopyTrackerTokenSource trackerTokenSource = null){
            var result = TSqlEmit.Instance.CreateBulkWith(With, Lpar, options ?? Options, Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child passes through the replacer context in slot order, and a new node is built
        /// from the results instead of changing this one.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateBulkWith(
                ctx.Apply<SqlKeyword>(With),
                ctx.Apply<SqlPunctuator>(Lpar),
                ctx.Apply<TSqlBulkOption, SqlComma>(Options),
                ctx.Apply<SqlPunctuator>(Rpar)
                );
        }
        
        
        #region Factory
        
        private class NodeFactory : Factory<TSqlBulkWith,Builder>{
            
            protected override TSqlBulkWith CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlBulkWith(ref location);
            }
            
            protected override TSqlBulkWith CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlBulkWith(text);
            }
            
            public override Builder CreateBuilder(TSqlBulkWith node)
            {
                return new Builder(node);
            }
        }
        #endregion
        
        #region Serialization
        
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer: CompoundSerializer<TSqlBulkWith>
        {
            public override long Key { get {return uniqueKey;} }

            /// <summary>
            /// The write order must match the read order in CreateObject: keyword, left
            /// parenthesis, options, right parenthesis.
            /// </summary>
            protected override void WriteChildren(TSqlBulkWith node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Lpar);
                node.Options.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            
            /// <summary>
            /// Each item read is cast to the expected child type and passed to the unchecked
            /// overload (trailing 0), so null children are not rejected here.
            /// </summary>
            protected override TSqlBulkWith CreateObject(SerializerContext ctx)
            {
                return new TSqlBulkWith(
                    (SqlKeyword)ctx.Read()
                    , (SqlPunctuator)ctx.Read()
                    , Sequence<TSqlBulkOption,SqlComma>.Read(ctx)
                    , (SqlPunctuator)ctx.Read()
                    , 0);
            }
        }
        #endregion
        
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlBulkWith>
        {
            
            /// <summary>
            /// The plain option sequence and a builder derived from it can both exist; in
            /// BuildImpl, a non-null result from the builder takes precedence.
            /// </summary>
            private Sequence<TSqlBulkOption,SqlComma> options;
            private SequenceBuilder<TSqlBulkOption,SqlComma> optionsBuilder;
            
            public Builder(TSqlBulkWith origin = null) : base(origin) {
                if (origin != null) {
                    options = origin.Options;
                }
            }
            
            #region IAstBuilder
            public override int TypeId
            {
                get { return TSqlConstants.BulkWith; }
            }
            #endregion

            #region Public Members
            
            public SequenceBuilder<TSqlBulkOption,SqlComma> OptionsBuilder
            {
                // The sequence builder is seeded from whatever options held when it was first
                // requested.
                get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder<TSqlBulkOption,SqlComma>(options)); }
            }
            
            public Sequence<TSqlBulkOption,SqlComma> Options
            {
                get { return options; }
                // Assigning a sequence discards any existing options builder, so earlier builder
                // edits are dropped and the next OptionsBuilder access starts from the new value.
                set
                {
                    options = value;
                    this.SetModified();
                    optionsBuilder = null;
                }
            }
            #endregion

            #region Build

            protected override TSqlBulkWith BuildImpl()
            {
                // With an origin, only the options are swapped via Copy, keeping the origin's
                // keyword and parentheses; if the builder yields null, the stored options are
                // used.
                if (Origin != null) return Origin.Copy((optionsBuilder != null ? optionsBuilder.Build() : null) ?? options, CopyTrackerToken);
                try
                {
                    // Without an origin, only the options and the collected comments are supplied;
                    // TSqlEmit.BulkWith provides the rest of the node.
                    return TSqlEmit.Instance.BulkWith( (optionsBuilder != null ? optionsBuilder.Build() : null) ?? options, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A null-argument failure during creation is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
    }
}

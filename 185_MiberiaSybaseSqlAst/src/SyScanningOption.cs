/*
 * Represents a scanning-option clause made of a keyword, an opening parenthesis, a sequence of
 * scan options and a closing parenthesis. The public constructors check that none of the four
 * parts is null. Unchecked constructors serve deserialization and error recovery. Copy and Replace
 * rebuild the node through SyEmit and keep the keyword and punctuators, while the scan-option list
 * can be swapped. The Builder lets callers edit only that list, either by assigning a whole
 * sequence or through a lazily created sequence builder, before producing a new node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Sql.Ast
{
    public class SyScanningOption : SqlCompound
    {
        public readonly SqlKeyword Option_;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<ISyScanOption> ScanOptions;
        public readonly SqlPunctuator Rpar;

        [ExcludeFromCodeCoverage]
        internal SyScanningOption(SqlKeyword option_, SqlPunctuator lpar, Sequence<ISyScanOption> scanOptions, SqlPunctuator rpar)
            : this(ValidatingArg(option_, lpar, scanOptions, rpar) ? option_ : null, lpar, scanOptions, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        static bool ValidatingArg(SqlKeyword option_, SqlPunctuator lpar, Sequence<ISyScanOption> scanOptions, SqlPunctuator rpar)
        {
            // Checks run in field order, so with several nulls the exception names the first one,
            // for example Lpar when both Lpar and Rpar are null.
            var __paramName__ = option_ == null ? "Option_" : lpar == null ? "Lpar" : scanOptions == null ? "ScanOptions" : rpar == null ? "Rpar" : null;
            if (__paramName__ != null)
                throw new ArgumentNullException(__paramName__, "SyScanningOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Reading InitToken makes this class's static initializer run, which reads
        /// SyLanguageServices.InitToken before any node exists. The int parameter only separates
        /// this unchecked overload from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage] protected SyScanningOption(SqlKeyword option_, SqlPunctuator lpar, Sequence<ISyScanOption> scanOptions, SqlPunctuator rpar, int __filler) : base(0)   { _ = InitToken; this.Option_ = option_; this.Lpar = lpar; this.ScanOptions = scanOptions; this.Rpar = rpar; }

        [ExcludeFromCodeCoverage]
        internal SyScanningOption(SqlKeyword option_, SqlPunctuator lpar, Sequence<ISyScanOption> scanOptions, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, ValidatingArg(option_, lpar, scanOptions, rpar) ? option_ : null, lpar, scanOptions, rpar) { }

        [ExcludeFromCodeCoverage] protected SyScanningOption(ref LocationInfo locationInfo, SqlKeyword option_, SqlPunctuator lpar, Sequence<ISyScanOption> scanOptions, SqlPunctuator rpar) : base(ref locationInfo, false) {_ = InitToken; this.Option_ = option_; this.Lpar = lpar; this.ScanOptions = scanOptions; this.Rpar = rpar; }
        /// <summary>
        /// Error and placeholder constructors set none of the four fields, so all of them stay null
        /// on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage] protected SyScanningOption(ref LocationInfo locationInfo, bool isError)                           : base(ref locationInfo, isError) { _ = InitToken; }
        [ExcludeFromCodeCoverage] protected internal SyScanningOption(Sequence<PlainAtom> text)                                     : base(text)                      { _ = InitToken; }
        [ExcludeFromCodeCoverage] protected internal SyScanningOption(ref LocationInfo locationInfo)                                 : base(ref locationInfo, true)    { _ = InitToken; }
        
        [ExcludeFromCodeCoverage] protected SyScanningOption(PlainAtom node) : base(node) { _ = InitToken; }
        [ExcludeFromCodeCoverage] protected override int AstType => SyConstants.ScanningOption;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Option_);
                case 1: return slot.Fill(Lpar);
                // The sequence fills its own slot instead of passing through slot.Fill. Indices 0
                // to 3 follow source order, matching SlotCount of 4.
                case 2: return ScanOptions.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage] protected override int SlotCount => 4;

        static NodeFactory factory;
        [ExcludeFromCodeCoverage] public static Factory<SyScanningOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public SyScanningOption Copy(Sequence<ISyScanOption> scanOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing null for scanOptions keeps the current list; the keyword and both
            // parentheses are always reused.
            var node = SyEmit.Instance.CreateScanningOption(Option_, Lpar, scanOptions ?? this.ScanOptions, Rpar);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Each of the four parts goes through the replacer context before the node is rebuilt.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => SyEmit.Instance.CreateScanningOption(ctx.Apply<SqlKeyword>(Option_), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<ISyScanOption>(ScanOptions), ctx.Apply<SqlPunctuator>(Rpar));

        [ExcludeFromCodeCoverage] public override LanguageServices Services => SyLanguageServices.Instance;
        public const string NodeName = "ScanningOption";

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SyScanningOption, Builder>
        {
            protected override SyScanningOption CreateErrorNode(ref LocationInfo location) => new SyScanningOption(ref location);
            protected override SyScanningOption CreateErrorNode(Sequence<PlainAtom> text)  => new SyScanningOption(text);
            public    override Builder CreateBuilder(SyScanningOption node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyScanningOption>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order is keyword, left parenthesis, sequence, right parenthesis.
            /// CreateObject reads in that same order and uses the unchecked constructor, so
            /// reordering either side breaks round-tripping.
            /// </summary>
            protected override void WriteChildren(SyScanningOption node, SerializerContext ctx) { ctx.Write(node.Option_); ctx.Write(node.Lpar); node.ScanOptions.Serialize(ctx); ctx.Write(node.Rpar); }
            protected override SyScanningOption CreateObject(SerializerContext ctx) => new SyScanningOption((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<ISyScanOption>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyScanningOption>
        {
            /// <summary>
            /// Holds the list assigned directly or taken from the origin; the sequence builder,
            /// once created, takes precedence over it when building.
            /// </summary>
            Sequence<ISyScanOption> scanOptions;
            SequenceBuilder<ISyScanOption> scanOptionsBuilder;

            public Builder(SyScanningOption origin = null)
                : base(origin) {
                if (origin != null) {
                    scanOptions = origin.ScanOptions;
                }
            }

            public override int TypeId => SyConstants.ScanningOption;
            /// <summary>
            /// The sequence builder is created on first access, seeded with whatever list is
            /// current at that moment.
            /// </summary>
            public SequenceBuilder<ISyScanOption> ScanOptionsBuilder => scanOptionsBuilder ?? (scanOptionsBuilder = CreateSequenceBuilder(scanOptions));
            /// <summary>
            /// Assigning a list marks the builder modified and drops any sequence builder, so edits
            /// made through ScanOptionsBuilder before this assignment are lost.
            /// </summary>
            public Sequence<ISyScanOption> ScanOptions { get { return scanOptions; } set { scanOptions = value; SetModified(); scanOptionsBuilder = null; } }

            protected override SyScanningOption BuildImpl()
            {
                if (Origin != null) {
                    // With an origin, only the scan-option list can differ: the builder's result
                    // if one exists, otherwise the stored list.
                    return Origin.Copy(scanOptionsBuilder?.Build() ?? scanOptions, CopyTrackerToken);
                }

                try {
                    // Without an origin, only the list and comments are passed; a null reported by
                    // SyEmit is turned into the builder's missing-member exception.
                    return SyEmit.Instance.ScanningOption(scanOptionsBuilder?.Build() ?? scanOptions, Comments);
                } catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }

        }

        static readonly Nil InitToken = SyLanguageServices.InitToken;
        const long uniqueKey = 639276723919714113;
    }
}

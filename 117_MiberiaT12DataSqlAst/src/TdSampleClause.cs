/*
 * Defines the syntax-tree node for a sampling clause inside a select body. It has a required
 * Sample keyword, four optional keywords (With, Replacement, Randomized and Allocation), and a
 * required SampleValue that is either a TdSampleSequence or a TdWhenElse. Internal constructors
 * check Sample and SampleValue before storing them, while the Serializer and the error paths use
 * constructors that skip the check. Children appear as six slots in field order, and the
 * Serializer writes and reads them in that same order. Copy and Replace rebuild the node through
 * TdEmit. The nested Builder keeps each optional keyword as a nullable bool, which Copy turns back
 * into the fixed keyword, an empty option, or the current value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// These attributes tag the class with a category and a grammar element; the tags are read
    /// elsewhere.
    /// </summary>
    [Miberia.Assessment.AssessmentMode.Attributes.Category("Query")]
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("SAMPLE")]
    public class TdSampleClause : Miberia.AnsiSql.AST.SqlSelectBodyClause , IT12DataAst
    {
        public readonly Miberia.T12Data.Sql.Ast.TdKeyword Sample;
        /// <summary>
        /// Each optional keyword is held as an Option, and an empty Option stands for the keyword
        /// being absent.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> With;
        public readonly Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword> Replacement;
        public readonly Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword> Randomized;
        public readonly Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword> Allocation;
        /// <summary>
        /// Exactly one of two node kinds, checked only through its Value in MemberValidation.
        /// </summary>
        public readonly Zenletia.Common.AST.Choice<Miberia.T12Data.Sql.Ast.TdSampleSequence, Miberia.T12Data.Sql.Ast.TdWhenElse> SampleValue;
        public const string NodeName = "SampleClause";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key to identify this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723624259396L;
        /// <summary>
        /// Only Sample and SampleValue are validated; the four Option members are stored as given
        /// and may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage ] internal TdSampleClause (Miberia.T12Data.Sql.Ast.TdKeyword sample, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> with, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword> replacement, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword> randomized, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword> allocation, Zenletia.Common.AST.Choice<Miberia.T12Data.Sql.Ast.TdSampleSequence, Miberia.T12Data.Sql.Ast.TdWhenElse> sampleValue) : this(MemberValidation(sample, sampleValue) ? sample : null, with, replacement, randomized, allocation, sampleValue, 0) {}
        [ExcludeFromCodeCoverage ] private static bool MemberValidation(Miberia.T12Data.Sql.Ast.TdKeyword sample, Zenletia.Common.AST.Choice<Miberia.T12Data.Sql.Ast.TdSampleSequence, Miberia.T12Data.Sql.Ast.TdWhenElse> sampleValue)
        {
            // Checks run in order, so if both are missing the exception names Sample; SampleValue
            // counts as missing when its chosen Value is null.
            String missingMember = 		sample == null ? "Sample" :     	sampleValue.Value == null ? "SampleValue" : null		;
            if (null != missingMember)
            {
                throw new ArgumentNullException(missingMember, "TdSampleClause must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores every member without validation; the Serializer's CreateObject uses this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage ] protected TdSampleClause (Miberia.T12Data.Sql.Ast.TdKeyword sample, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> with, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword> replacement, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword> randomized, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword> allocation, Zenletia.Common.AST.Choice<Miberia.T12Data.Sql.Ast.TdSampleSequence, Miberia.T12Data.Sql.Ast.TdWhenElse> sampleValue, int __filler) : base(0)
        {
            var initToken = InitToken; // We only use this for TdLangueServices

            Sample = sample;
            With = with;
            Replacement = replacement;
            Randomized = randomized;
            Allocation = allocation;
            SampleValue = sampleValue;
        }
        [ExcludeFromCodeCoverage ] internal TdSampleClause (Miberia.T12Data.Sql.Ast.TdKeyword sample, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> with, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword> replacement, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword> randomized, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword> allocation, Zenletia.Common.AST.Choice<Miberia.T12Data.Sql.Ast.TdSampleSequence, Miberia.T12Data.Sql.Ast.TdWhenElse> sampleValue, ref LocationInfo locationInfo) : this(ref locationInfo, 			MemberValidation(sample, sampleValue) ? sample : null, with, replacement, randomized, allocation, sampleValue	) {}
        [ExcludeFromCodeCoverage ] protected TdSampleClause (ref LocationInfo locationInfo, Miberia.T12Data.Sql.Ast.TdKeyword sample, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> with, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword> replacement, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword> randomized, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword> allocation, Zenletia.Common.AST.Choice<Miberia.T12Data.Sql.Ast.TdSampleSequence, Miberia.T12Data.Sql.Ast.TdWhenElse> sampleValue) : base(ref locationInfo, false)
        {
            var initToken = InitToken; // We only use this for TdLangueServices

            Sample = sample;
            With = with;
            Replacement = replacement;
            Randomized = randomized;
            Allocation = allocation;
            SampleValue = sampleValue;
        }
        /// <summary>
        /// Error node: no members are assigned, so Sample stays null and the options keep their
        /// default values.
        /// </summary>
        [ExcludeFromCodeCoverage ] protected TdSampleClause (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var initToken = InitToken; // We only use this for TdLangueServices

        }
        [ExcludeFromCodeCoverage ] protected internal TdSampleClause(Sequence<PlainAtom> text) : base(text)
        {
            var initToken = InitToken; // We only use this for TdLangueServices

        }
        [ExcludeFromCodeCoverage ] protected internal TdSampleClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var initToken = InitToken; // We only use this for TdLangueServices

        }
        [ExcludeFromCodeCoverage ] protected TdSampleClause(PlainAtom node) : base(node)
        {
            var initToken = InitToken; // We only use this for TdLangueServices

        }
        [ExcludeFromCodeCoverage ] protected override int AstType
        {
            get { return TdConstants.SampleClause; }
        }
        [ExcludeFromCodeCoverage ] protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot order matches the field order and the Serializer's write order; Option and
            // Choice members fill the slot through their own Fill method.
            switch (index) 
            {
                case 0: return slot.Fill(Sample);
                case 1: return With.Fill(ref slot);
                case 2: return Replacement.Fill(ref slot);
                case 3: return Randomized.Fill(ref slot);
                case 4: return Allocation.Fill(ref slot);
                case 5: return SampleValue.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage ] protected override int SlotCount
        {
            // Must stay equal to the number of cases GetSlot accepts.
            get { return 6; }
        }
        [ExcludeFromCodeCoverage ] 
        public new static Factory<TdSampleClause, Builder> Factory 
        {
            get { return factory != null ? factory : (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Each bool? argument has three states: null keeps the current option, true inserts the
        /// fixed keyword, and false empties it. For example, Copy(with: false) drops With but keeps
        /// the other three as they are. A sampleValue of Kind None keeps the current SampleValue,
        /// and Sample is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage ] public TdSampleClause Copy(bool? with = default , bool? replacement = default , bool? randomized = default , bool? allocation = default , Zenletia.Common.AST.Choice<Miberia.T12Data.Sql.Ast.TdSampleSequence, Miberia.T12Data.Sql.Ast.TdWhenElse> sampleValue = default, ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = TdEmit.Instance.CreateSampleClause(Sample,
                    with.HasValue 
                        ? with.Value 
                            ? (Option<SqlKeyword>) (SqlKeyword) Miberia.AnsiSql.AST.Keyword.With 
                            : Option.Empty 
                        : With,
                    replacement.HasValue 
                        ? replacement.Value 
                            ? (Option<TdKeyword>) (TdKeyword) Keyword.Replacement 
                            : Option.Empty 
                        : Replacement,
                    randomized.HasValue 
                        ? randomized.Value 
                            ? (Option<TdKeyword>) (TdKeyword) Keyword.Randomized 
                            : Option.Empty 
                        : Randomized,
                    allocation.HasValue 
                        ? allocation.Value 
                            ? (Option<TdKeyword>) (TdKeyword) Keyword.Allocation 
                            : Option.Empty 
                        : Allocation,
                    sampleValue.Kind == ChoiceKind.None ? SampleValue : sampleValue);
            // Registers the new node as a copy through the given token source, which may be null.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage ] protected override Compound Replace (ReplacerContext ctx) {
            // Passes the replacer's result for each of the six children, in field order.
            return TdEmit.Instance.CreateSampleClause( 
              ctx.Apply(Sample), 
              ctx.Apply(With), 
              ctx.Apply(Replacement), 
              ctx.Apply(Randomized), 
              ctx.Apply(Allocation), 
              ctx.Apply(SampleValue));
        }
        /// <summary>
        /// Overrides the base to return the shared TdLanguageServices instance for this node.
        /// </summary>
        [ExcludeFromCodeCoverage ] public override LanguageServices Services 
        { 
            get { return TdLanguageServices.Instance; } 
        }
        /// <summary>
        /// Runs once before the type is first used and copies TdLanguageServices.InitToken, so that
        /// type is initialized first.
        /// </summary>
        static TdSampleClause () {
            InitToken = TdLanguageServices.InitToken;
        }
        [ExcludeFromCodeCoverage ] private class NodeFactory : Factory<TdSampleClause, Builder>
        {
            protected override TdSampleClause CreateErrorNode(ref LocationInfo location) 
            {
                return new TdSampleClause(ref location);
            }
            protected override TdSampleClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdSampleClause(text);
            }

            public override Builder CreateBuilder(TdSampleClause node)
            {
                return new Builder(node);
            }

        }
        [ExcludeFromCodeCoverage ] [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdSampleClause> {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Options and the Choice serialize themselves, so empty options are written as well;
            /// CreateObject must read them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(TdSampleClause node, SerializerContext ctx)
            {
                ctx.Write(node.Sample);
                node.With.Serialize(ctx);
                node.Replacement.Serialize(ctx);
                node.Randomized.Serialize(ctx);
                node.Allocation.Serialize(ctx);
                node.SampleValue.Serialize(ctx);
            }
            protected override TdSampleClause CreateObject(SerializerContext ctx)
            {
                // The read order matches WriteChildren, and the result goes through the
                // unvalidated constructor.
                return new TdSampleClause((Miberia.T12Data.Sql.Ast.TdKeyword) ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<TdKeyword>.Read(ctx), Option<TdKeyword>.Read(ctx), Option<TdKeyword>.Read(ctx), Choice<TdSampleSequence, TdWhenElse>.Read(ctx), 0);
            }

        }
        [ExcludeFromCodeCoverage ]
        new public class Builder : CompoundBuilder<TdSampleClause>
        {
            /// <summary>
            /// A null flag means "not set": with an origin, Copy then keeps that option as the
            /// origin has it.
            /// </summary>
            private bool? with;
            private bool? replacement;
            private bool? randomized;
            private bool? allocation;
            private Zenletia.Common.AST.Choice<Miberia.T12Data.Sql.Ast.TdSampleSequence, Miberia.T12Data.Sql.Ast.TdWhenElse> sampleValue;
            /// <summary>
            /// Once created, this takes precedence over sampleValue when BuildImpl runs.
            /// </summary>
            private Zenletia.Common.AST.ChoiceBuilder<Miberia.T12Data.Sql.Ast.TdSampleSequence, Miberia.T12Data.Sql.Ast.TdWhenElse> sampleValueBuilder;
            public Builder(TdSampleClause origin = null) : base(origin) 
            { 
                // Only options that are present are recorded, as true; absent ones stay null,
                // which Copy treats as "keep current" and which gives the same empty option.
                if (origin != null) { 
                    if (origin.With.HasValue) {
                        with = origin.With.HasValue; }
                    if (origin.Replacement.HasValue) {
                        replacement = origin.Replacement.HasValue; }
                    if (origin.Randomized.HasValue) {
                        randomized = origin.Randomized.HasValue; }
                    if (origin.Allocation.HasValue) {
                        allocation = origin.Allocation.HasValue; }
                    sampleValue = origin.SampleValue; } 
            }


            public override int TypeId { get { return TdConstants.SampleClause; } }


            /// <summary>
            /// Setting a flag only records it; the keyword or empty option is produced at build
            /// time.
            /// </summary>
            public bool? With { get { return with; } set { with = value; 
            SetModified(); } }
            public bool? Replacement { get { return replacement; } set { replacement = value; 
            SetModified(); } }
            public bool? Randomized { get { return randomized; } set { randomized = value; 
            SetModified(); } }
            public bool? Allocation { get { return allocation; } set { allocation = value; 
            SetModified(); } }
            /// <summary>
            /// Created lazily from the current sampleValue; after that, BuildImpl builds from it
            /// rather than from sampleValue.
            /// </summary>
            public Zenletia.Common.AST.ChoiceBuilder<Miberia.T12Data.Sql.Ast.TdSampleSequence, Miberia.T12Data.Sql.Ast.TdWhenElse> SampleValueBuilder { get { return sampleValueBuilder != null ? sampleValueBuilder : (sampleValueBuilder = CreateChoiceBuilder(sampleValue)); } }

            /// <summary>
            /// Without an origin, a choice whose Value is null is rejected; assigning drops any
            /// ChoiceBuilder, so the next build uses this value.
            /// </summary>
            public Zenletia.Common.AST.Choice<Miberia.T12Data.Sql.Ast.TdSampleSequence, Miberia.T12Data.Sql.Ast.TdWhenElse> SampleValue { get { return sampleValue; } set { if (Origin == null && value.Value == null) { throw new ArgumentNullException("value", "SampleValue value can't be null."); } sampleValue = value; 
            SetModified(); sampleValueBuilder = null; } }
            protected override TdSampleClause BuildImpl() 
            {
                if (Origin != null) { bool? copyWith; bool? copyReplacement; bool? copyRandomized; bool? copyAllocation; Zenletia.Common.AST.Choice<Miberia.T12Data.Sql.Ast.TdSampleSequence, Miberia.T12Data.Sql.Ast.TdWhenElse> copySampleValue; var originNode = Origin;
                    copyWith = with;
                    copyReplacement = replacement;
                    copyRandomized = randomized;
                    copyAllocation = allocation;

                    // Writes the built choice back into sampleValue, so that SampleValue reflects
                    // what was actually used.
                    if (sampleValueBuilder != null) { copySampleValue = sampleValue = sampleValueBuilder.Build(); } else { copySampleValue = sampleValue; }

                    // Passes the flags unchanged to Copy, which resolves null, true and false as
                    // described there.
                    return originNode.Copy(copyWith, copyReplacement, copyRandomized, copyAllocation, copySampleValue, CopyTrackerToken); 
                }
                try 
                {
                    var emit = TdEmit.Instance;

                    // The argument order differs from the field order: the sample value comes
                    // first, then the four flags, then Comments.
                    if (sampleValueBuilder != null) { return emit.SampleClause(sampleValue = sampleValueBuilder.Build(), with, replacement, randomized, allocation, Comments); } else { return emit.SampleClause(sampleValue, with, replacement, randomized, allocation, Comments); }
                }                
                catch(ArgumentNullException e)
                {
                    // Rethrows any ArgumentNullException from creation as the exception
                    // GetMissingMemberException builds.
                    throw GetMissingMemberException(e);
                }
            }

        }
    }
}

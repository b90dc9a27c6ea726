/*
 * Represents the REPLACE MACRO keyword pair that opens a macro definition, as a syntax node of the
 * TdMacroStart kind with two keyword children. Creation checks both keywords for null, while
 * error-node and deserialization paths store them unchecked. GetSlot, the Serializer and Replace
 * all use the order REPLACE then Macro. The Builder has no settable members, so it either copies
 * its origin or asks TdEmit to build a new start that carries only comments.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;

    
    using SnowFlake.Common.Script.Ast;



    public class TdReplaceMacroStart
        : TdMacroStart
    {

        /// <summary>
        /// Slot 0 and slot 1, in that order, for slots and serialization.
        /// </summary>
        public readonly SqlKeyword REPLACE;
        public readonly TdKeyword Macro;

        private static NodeFactory factory;
        private const long uniqueKey = 639276723624250223L;

        /// <summary>
        /// Returns the keyword's text in upper case, so source written as "replace" yields
        /// "REPLACE" however it was typed.
        /// </summary>
        public override string GetMacroStartType()
        {
            return this.REPLACE.Text.ToUpper();
        }

        /// <summary>
        /// Validates inside the constructor initializer; MemberValidation returns true, so rEPLACE
        /// passes unchanged or the call throws, naming REPLACE before Macro when both are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdReplaceMacroStart(
            SqlKeyword rEPLACE,
            TdKeyword macro)
            : this(MemberValidation(rEPLACE, macro) ? rEPLACE : null, macro, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword rEPLACE,
            TdKeyword macro)
        {
            string paramName =
                rEPLACE == null ? nameof(REPLACE) :
                macro == null ? nameof(Macro) :
                null;
            if (paramName != null) throw new ArgumentNullException(paramName, "TdReplaceMacroStart must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only separates this signature from the validating one; the Serializer uses it to
        /// store children without checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdReplaceMacroStart(
            SqlKeyword rEPLACE,
            TdKeyword macro,
            int __filler)
            : base(0)
        {
            this.REPLACE = rEPLACE;
            this.Macro = macro;
        }

        [ExcludeFromCodeCoverage]
        internal TdReplaceMacroStart(
            SqlKeyword rEPLACE,
            TdKeyword macro,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(rEPLACE, macro) ? rEPLACE : null, macro)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdReplaceMacroStart(
            ref LocationInfo locationInfo,
            SqlKeyword rEPLACE,
            TdKeyword macro)
            : base(ref locationInfo, isError: false)
        {
            this.REPLACE = rEPLACE;
            this.Macro = macro;
        }

        /// <summary>
        /// The error-node constructors leave both keywords null, and GetMacroStartType would throw
        /// on such a node because it reads REPLACE.Text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdReplaceMacroStart(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdReplaceMacroStart(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdReplaceMacroStart(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdReplaceMacroStart(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.ReplaceMacroStart;
        /// <summary>
        /// Any index other than 0 or 1 throws, matching SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.REPLACE);
                case 1: return slot.Fill(this.Macro);
                default: throw new ArgumentException("Index out of bounds");
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        
        [ExcludeFromCodeCoverage]
        public static Factory<TdReplaceMacroStart, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Takes no child arguments, so the copy always holds the same two keywords and differs
        /// only in the tracking recorded by TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdReplaceMacroStart Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateReplaceMacroStart(this.REPLACE, this.Macro);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Both keywords go through the replacer context before TdEmit builds the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateReplaceMacroStart(
                ctx.Apply(this.REPLACE),
                ctx.Apply(this.Macro));
        }

        public const string NodeName = "ReplaceMacroStart";

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdReplaceMacroStart, Builder>
        {
            protected override TdReplaceMacroStart CreateErrorNode(ref LocationInfo location) => new TdReplaceMacroStart(ref location);
            protected override TdReplaceMacroStart CreateErrorNode(Sequence<PlainAtom> text) => new TdReplaceMacroStart(text);
            public override Builder CreateBuilder(TdReplaceMacroStart node) => new Builder(node);
        }

        /// <summary>
        /// CreateObject must read the values back in the order WriteChildren wrote them, because it
        /// casts each one by position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdReplaceMacroStart>
        {
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(TdReplaceMacroStart node, SerializerContext ctx)
            {
                ctx.Write(node.REPLACE);
                ctx.Write(node.Macro);
            }

            protected override TdReplaceMacroStart CreateObject(SerializerContext ctx)
            {
                return new TdReplaceMacroStart(
                    (SqlKeyword) ctx.Read(),
                    (TdKeyword) ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// With no members to edit, a builder from an origin always yields a tracked copy, and one
        /// without an origin depends only on its comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdReplaceMacroStart>
        {
            public Builder(TdReplaceMacroStart origin = null) : base(origin)
            {
            }

            public override int TypeId => TdConstants.ReplaceMacroStart;

            protected override TdReplaceMacroStart BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }

                try
                {
                    // Only the comments are passed, so TdEmit supplies both keywords.
                    return TdEmit.Instance.ReplaceMacroStart(
                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}

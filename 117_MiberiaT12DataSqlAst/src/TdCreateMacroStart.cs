/*
 * Models the start of a macro definition as a syntax tree node with two keyword children: a
 * SqlKeyword in Create and a TdKeyword in Macro. GetMacroStartType reports the Create keyword's
 * text in upper case. Callers can validate and build a node directly, go through Builder, or have
 * Serializer rebuild it by reading the children back in the order it wrote them. Copy and Replace
 * both rebuild through TdEmit.Instance. GetSlot and SlotCount give the shared tree code indexed
 * access to the children, and NodeFactory creates error nodes whose children stay unset.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Sql.Ast
{
    public class TdCreateMacroStart : TdMacroStart
    {
        public readonly SqlKeyword Create;
        public readonly TdKeyword Macro;
        public const string NodeName = "CreateMacroStart";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623996109L;

        /// <summary>
        /// Upper-cases the keyword text, so a Create keyword written "create" gives "CREATE";
        /// Create must be non-null here.
        /// </summary>
        public override string GetMacroStartType() =>
            this.Create.Text.ToUpper();

        /// <summary>
        /// Runs MemberValidation inside the constructor chain, so a null child throws before any
        /// field is assigned. The ternary passes create on only because validation returned true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCreateMacroStart(SqlKeyword create, TdKeyword macro)
            : this(MemberValidation(create, macro) ? create : null, macro, 0)
        {
        }

        /// <summary>
        /// Checks the children in field order and names the first null one in the
        /// ArgumentNullException, so a call with both null reports "Create". It returns true so it
        /// can sit inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, TdKeyword macro)
        {
            string missing = create is null ? "Create"
                : macro is null ? "Macro"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdCreateMacroStart must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns the children without validation. The int parameter only tells this overload
        /// apart, and Serializer.CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateMacroStart(SqlKeyword create, TdKeyword macro, int __filler) : base(0)
        {
            Create = create;
            Macro = macro;
        }

        [ExcludeFromCodeCoverage]
        internal TdCreateMacroStart(SqlKeyword create, TdKeyword macro, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, macro) ? create : null, macro)
        {
        }

        /// <summary>
        /// Stores the children along with a source location, and tells the base class this is not
        /// an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateMacroStart(ref LocationInfo locationInfo, SqlKeyword create, TdKeyword macro)
            : base(ref locationInfo, false)
        {
            Create = create;
            Macro = macro;
        }

        /// <summary>
        /// Builds a node with no children, leaving Create and Macro null, and lets the caller
        /// choose the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateMacroStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCreateMacroStart(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: the base receives isError true and no children are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCreateMacroStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCreateMacroStart(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.CreateMacroStart;

        /// <summary>
        /// Index 0 maps to Create and 1 to Macro, and any other index throws. SlotCount must stay
        /// at 2 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Create);
            }
            if (index == 1)
            {
                return slot.Fill((Atom)Macro);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The factory is created on first access and then reused for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdCreateMacroStart, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Rebuilds the node through TdEmit.Instance from the same two children, then records the
        /// copy with the optional tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCreateMacroStart Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdCreateMacroStart copy = TdEmit.Instance.CreateCreateMacroStart(Create, Macro);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes each child through the replacer context in slot order and builds a new node from
        /// the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCreateMacroStart(ctx.Apply<SqlKeyword>(Create), ctx.Apply<TdKeyword>(Macro));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCreateMacroStart, Builder>
        {
            protected override TdCreateMacroStart CreateErrorNode(ref LocationInfo location)
            {
                return new TdCreateMacroStart(ref location);
            }

            protected override TdCreateMacroStart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCreateMacroStart(text);
            }

            public override Builder CreateBuilder(TdCreateMacroStart node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdCreateMacroStart>
        {
            /// <summary>
            /// Serializer key for this node type, taken from the class constant uniqueKey.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdCreateMacroStart node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Create);
                ctx.Write<TdKeyword>(node.Macro);
            }

            /// <summary>
            /// Reads the children in the same order WriteChildren wrote them. It uses the
            /// unvalidated constructor, so null children stored in the stream are accepted.
            /// </summary>
            protected override TdCreateMacroStart CreateObject(SerializerContext ctx)
            {
                return new TdCreateMacroStart((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCreateMacroStart>
        {
            public Builder(TdCreateMacroStart origin = null) : base(origin)
            {
            }

            public override int TypeId => TdConstants.CreateMacroStart;

            /// <summary>
            /// A builder with an origin just copies it. Otherwise it builds from the collected
            /// comments alone, and a missing-member ArgumentNullException is turned into the
            /// builder's own exception.
            /// </summary>
            protected override TdCreateMacroStart BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.CreateMacroStart(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

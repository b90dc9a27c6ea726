/*
 * Defines an immutable syntax-tree node for a STORED clause: the STORED keyword, an AS or BY
 * keyword, and a storage option. It can act as a create-table option or property and as a DDL
 * option. It follows the same pattern as the other node types: validating internal constructors,
 * unchecked protected ones, a three-slot child list whose order matches the Serializer, and a
 * Builder that produces new nodes through HvEmit or Copy. Every constructor also reads a static
 * InitToken taken from HvLanguageServices. The grammar element name is computed per instance from
 * the node's own children rather than being fixed by an attribute.
 */
namespace Miberia.Hv.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.Assessment.AssessmentMode.Model;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Visitor;
    using System.Diagnostics.CodeAnalysis;


    [ExcludeFromCodeCoverage]
    [Category("DDL Content", true, false)]
    public class HvStored: SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, IHvAst, IDynamicGrammarElement
    {
        public readonly HvKeyword Stored;
        public readonly HvAsByKeyword AsOrBy;
        public readonly HvStoredOption StoredOption;
        public new const string NodeName = "Stored";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723729402205L;

        /// <summary>
        /// The static constructor reads HvLanguageServices.InitToken, so that class is initialized
        /// before any HvStored instance is built.
        /// </summary>
        static HvStored()
        {
            InitToken = HvLanguageServices.InitToken;
        }

        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // The name combines the upper-cased AsOrBy text with the option's StoredType; for
            // AsOrBy text "by" the result begins "STORED BY " followed by StoredOption.StoredType.
            return $"STORED {AsOrBy.Text.ToUpperInvariant()} {StoredOption.StoredType}";
        }

        #region Constructors

        internal HvStored(HvKeyword stored, HvAsByKeyword asOrBy, HvStoredOption storedOption)
            : this(MemberValidation(stored, asOrBy, storedOption) ? stored : null, asOrBy, storedOption, 0)
        {
        }

        private static bool MemberValidation(HvKeyword stored, HvAsByKeyword asOrBy, HvStoredOption storedOption)
        {
			// Only the first null member is reported, in order stored, asOrBy, storedOption; a
			// null stored keyword is reported under NodeName, which is "Stored".
			var nullMember = stored == null? NodeName: asOrBy == null? "AsOrBy": storedOption == null? "StoredOption": null;
			if (nullMember != null)
				throw new ArgumentNullException(nullMember, "HvStored must not contain null members.");
            return true;
        }

        protected HvStored(HvKeyword stored, HvAsByKeyword asOrBy, HvStoredOption storedOption, int __filler)
            : base(0)
        {
            // The value is discarded; each constructor only references the static field filled by
            // the static constructor.
            var _ = InitToken;
            Stored = stored;
            AsOrBy = asOrBy;
            StoredOption = storedOption;
        }

        internal HvStored(HvKeyword stored, HvAsByKeyword asOrBy, HvStoredOption storedOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(stored, asOrBy, storedOption) ? stored : null, asOrBy, storedOption)
        {
        }

        protected HvStored(ref LocationInfo locationInfo, HvKeyword stored, HvAsByKeyword asOrBy, HvStoredOption storedOption)
            : base(ref locationInfo, false)
        {
            var _ = InitToken;
            Stored = stored;
            AsOrBy = asOrBy;
            StoredOption = storedOption;
        }

        /// <summary>
        /// Builds a node whose isError flag comes from the caller; the three member fields stay
        /// null.
        /// </summary>
        protected HvStored(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }

        protected internal HvStored(Sequence<PlainAtom> text)
            : base(text)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory with isError forced to true; Stored, AsOrBy
        /// and StoredOption remain null.
        /// </summary>
        protected internal HvStored(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }

        protected HvStored(PlainAtom node)
            : base(node)
        {
            var _ = InitToken;
        }

        #endregion

        protected override int AstType => HvConstants.Stored;

        /// <summary>
        /// The order Stored, AsOrBy, StoredOption must match SlotCount and the Serializer's write
        /// and read order.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Stored);
                case 1: return slot.Fill(AsOrBy);
                case 2: return slot.Fill(StoredOption);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 3;

        public static Factory<HvStored, Builder> Factory => factory ?? (factory = new NodeFactory());

        private class NodeFactory : Factory<HvStored, Builder>
        {
            protected override HvStored CreateErrorNode(ref LocationInfo location)
            {
                return new HvStored(ref location);
            }

            protected override HvStored CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvStored(text);
            }

            public override Builder CreateBuilder(HvStored node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Stored keyword is always reused; a null asOrBy or storedOption argument keeps this
        /// node's value, so Copy() with no arguments reproduces the same children.
        /// </summary>
        public HvStored Copy(HvAsByKeyword asOrBy = null, HvStoredOption storedOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = HvEmit.Instance.CreateStored(Stored, asOrBy ?? AsOrBy, storedOption ?? StoredOption);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateStored(
                ctx.Apply<HvKeyword>(Stored),
                ctx.Apply<HvAsByKeyword>(AsOrBy),
                ctx.Apply<HvStoredOption>(StoredOption)
            );
        }

        /// <summary>
        /// Ties this node to the Hv language services instance rather than the base SQL services.
        /// </summary>
        public override LanguageServices Services => HvLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvStored>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(HvStored node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Stored);
                ctx.Write(node.AsOrBy);
                ctx.Write(node.StoredOption);
            }

            protected override HvStored CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the unchecked constructor, so the three reads must follow WriteChildren's
                // order and null children are not rejected here.
                return new HvStored((HvKeyword)ctx.Read(), (HvAsByKeyword)ctx.Read(), (HvStoredOption)ctx.Read(), 0);
            }
        }

        
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<HvStored>
        {
            /// <summary>
            /// asOrBy is a plain field, while storedOption is a Member that can hold either a
            /// finished node or a nested builder, which the builder-accessor methods below rely on.
            /// </summary>
            HvAsByKeyword asOrBy;
            Member<HvStoredOption> storedOption;

            public Builder(HvStored origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    asOrBy = origin.AsOrBy;
                    storedOption.Value = origin.StoredOption;
                }
            }

            public override int TypeId => HvConstants.Stored;

            public HvAsByKeyword AsOrBy
            {
                get { return asOrBy; }
                // Null is refused only when building from scratch; with an origin a null value is
                // allowed, and Copy then keeps the origin's AsOrBy.
                set { if (Origin == null && value == null) throw new ArgumentNullException("value", "AsOrBy value can't be null."); asOrBy = value; SetModified(); }
            }

            public HvStoredOption StoredOption
            {
                get { return storedOption.Value; }
                // StoredOption rejects null in every case, including when an origin exists.
                set { storedOption.SetValue(value ?? throw new ArgumentNullException("value", "StoredOption value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for the option from the given factory, working directly on
            /// the storedOption member by reference.
            /// </summary>
            public TBuilder GetStoredOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvStoredOption where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder(factory, ref storedOption); }
            public void SetStoredOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvStoredOption { storedOption.SetBuilder(builder, this); }
            /// <summary>
            /// The proxy reaches storedOption through a ref-returning lambda, so changes made
            /// through the slot land in this builder's own field.
            /// </summary>
            public MemberProxy<HvStoredOption> GetStoredOptionSlot() { return CreateMemberProxy<Builder, HvStoredOption>(this, builder => ref builder.storedOption); }

            protected override HvStored BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, Copy fills any null argument from the origin, so unchanged
                    // parts keep their original nodes.
                    return Origin.Copy(asOrBy, storedOption.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, HvEmit builds the node from asOrBy, the option and
                    // comments; a null member surfaces as ArgumentNullException and is converted
                    // to the builder's missing-member exception.
                    return HvEmit.Instance.Stored(asOrBy, storedOption.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

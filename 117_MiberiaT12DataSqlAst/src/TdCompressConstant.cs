/*
 * Represents one constant inside a compress body as an immutable tree node with a single child, a
 * Choice between a literal expression and a keyword. Nodes are made either through TdEmit or
 * through the nested Builder. A builder made from an existing node produces an edited copy through
 * Copy, while a builder without an origin asks TdEmit.CompressConstant for a fresh node. Replace
 * rebuilds the node with the replacer applied to the one child, GetSlot exposes that child as slot
 * 0, and the nested Serializer writes and reads the same single choice. Error nodes come from the
 * factory's CreateErrorNode overloads and leave Constant unset.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCompressConstant : TdCompressBody
    {
        /// <summary>
        /// The only child; the validating constructors reject a choice whose Value is null.
        /// </summary>
        public readonly Choice<SqlLiteralExpr,SqlKeyword> Constant;
        public new const string NodeName = "CompressConstant";
        /// <summary>
        /// Throws ArgumentNullException when the choice holds a null Value and otherwise returns
        /// true, so it can run inside a constructor-chaining ternary; a false result never happens.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<SqlLiteralExpr,SqlKeyword> constant)
        {
            if ((constant.Value == null)) throw new System.ArgumentNullException("Constant", "TdCompressConstant must not contain null members.");
            return true;
        }

        #region Constructors
        /// <summary>
        /// Validates first and then chains to the protected non-validating overload, which the
        /// trailing 0 selects; because MemberValidation returns true or throws, the default branch
        /// of the ternary is never taken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCompressConstant(Choice<SqlLiteralExpr,SqlKeyword> constant) : this(MemberValidation(constant) ? constant : default, 0) { }

        /// <summary>
        /// Same validation, but keeps the source location by chaining to the overload that takes
        /// LocationInfo.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCompressConstant(Choice<SqlLiteralExpr,SqlKeyword> constant, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(constant) ? constant : default) { }

        /// <summary>
        /// Stores the choice without checking it; the int parameter only separates this signature
        /// from the validating one, and the Serializer uses this overload so stored data is not
        /// validated again.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressConstant(Choice<SqlLiteralExpr,SqlKeyword> constant, int __filler)
            : base(0)
        {
            this.Constant = constant;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressConstant(ref LocationInfo locationInfo, Choice<SqlLiteralExpr,SqlKeyword> constant)
            : base(ref locationInfo, false)
        {
            this.Constant = constant;
        }

        /// <summary>
        /// Base for error nodes: when isError is true, no Constant is assigned, so the field keeps
        /// its default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressConstant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text atoms, as NodeFactory requests.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdCompressConstant(Sequence<PlainAtom> text) : base(text) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdCompressConstant(ref LocationInfo locationInfo)
            : this(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressConstant(PlainAtom node) : base(node) { }
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected override int AstType
        {
            get { return TdConstants.CompressConstant; }
        }

        /// <summary>
        /// Maps a child index to its slot; only index 0 exists, matching SlotCount, and any other
        /// index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Constant.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Created on the first read of Factory and then reused.
        /// </summary>
        static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<TdCompressConstant, Builder> Factory
        {
            get { return factory ??= new NodeFactory(); }
        }

        /// <summary>
        /// Builds a copy through TdEmit.CreateCompressConstant. An argument whose Kind is 0, which
        /// is the test used to detect an omitted argument, keeps this node's Constant; any other
        /// argument replaces it. TrackCopy then links the copy to this node using the given token
        /// source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        public TdCompressConstant Copy(Choice<SqlLiteralExpr,SqlKeyword> constant = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateCompressConstant(constant.Kind == 0
                ? this.Constant
                : constant);

            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Rebuilds the node from the replacer's result for its single child.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCompressConstant(
                ctx.Apply(this.Constant)
                );
        }

        /// <summary>
        /// Hands out error nodes and builders to generic code that reaches this type only through
        /// the Factory property.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<TdCompressConstant, Builder>
        {
            protected override TdCompressConstant CreateErrorNode(ref LocationInfo location) { return new TdCompressConstant(ref location); }
            protected override TdCompressConstant CreateErrorNode(Sequence<PlainAtom> text) { return new TdCompressConstant(text); }
            public override Builder CreateBuilder(TdCompressConstant node) { return new Builder(node); }
        }

        #region Serialization
        static readonly long uniqueKey = 639276723623447170L;

        /// <summary>
        /// Exported for MEF discovery as an ISerializerDelegate and identified by uniqueKey;
        /// WriteChildren and CreateObject must handle the one choice symmetrically, and
        /// CreateObject uses the non-validating constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal sealed class Serializer : Compound.CompoundSerializer<TdCompressConstant>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdCompressConstant node, SerializerContext ctx)
            {
                node.Constant.Serialize(ctx);
            }

            protected override TdCompressConstant CreateObject(SerializerContext ctx)
            {
                return new TdCompressConstant(
                    Choice<SqlLiteralExpr,SqlKeyword>.Read(ctx),
                    0
                    );
            }
        }
        #endregion
        /// <summary>
        /// Mutable staging area for a node: either set Constant directly or edit ConstantBuilder,
        /// and a pending ConstantBuilder takes precedence at build time.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<TdCompressConstant>
        {
            Choice<SqlLiteralExpr,SqlKeyword> constant;
            ChoiceBuilder<SqlLiteralExpr,SqlKeyword> constantBuilder;

            public Builder(TdCompressConstant origin = null)
                : base(origin)
            {
                if ((origin != null))
                {
                    this.constant = origin.Constant;
                }
            }

            public override int TypeId { get { return TdConstants.CompressConstant; } }
            public ChoiceBuilder<SqlLiteralExpr,SqlKeyword> ConstantBuilder
            {
                // Created lazily from the current constant; the Constant setter discards it, so an
                // older builder cannot override a value set later.
                get { return this.constantBuilder ??= this.CreateChoiceBuilder(this.constant); }
            }

            public Choice<SqlLiteralExpr,SqlKeyword> Constant
            {
                get { return this.constant; }
                set
                {
                    // Null is rejected only for a builder without an origin; when editing an
                    // existing node, a choice with a null Value is accepted here.
                    if ((this.Origin == null) && (value.Value == null))
                    {
                        // Trying to construct a new object and not all required members have been set (this is the constructor Builder()).
                        throw new System.ArgumentNullException("value", "Constant value can't be null.");
                    }
                    this.constant = value;
                    this.SetModified();
                    this.constantBuilder = null;
                }
            }

            protected override TdCompressConstant BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Trying to update a node.
                    var origin = (TdCompressConstant)this.Origin;
                    // With an origin the node is copied, and any pending ConstantBuilder is built
                    // first with its result stored back into constant, so the Constant getter then
                    // shows the built value.
                    return origin.Copy(
                        constant: this.constantBuilder != null ? (this.constant = this.constantBuilder.Build()) : this.constant
                        , trackerTokenSource: CopyTrackerToken
                        );
                }

                // Create a new node.
                try
                {
                    var emiter = TdEmit.Instance;

                    // For a new node, the value from a pending ConstantBuilder likewise replaces
                    // constant before TdEmit.CompressConstant is called.
                    return emiter.CompressConstant(
                        constant: this.constantBuilder != null ? (this.constant = this.constantBuilder.Build()) : this.constant
                        );
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException raised while creating the node means a required
                    // member was never set, and it is rethrown as the exception
                    // GetMissingMemberException builds.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}

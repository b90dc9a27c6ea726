/*
 * Represents a COLLATE clause that can appear among column definition options, made of a keyword
 * node and a literal expression, both required. Internal constructors reject a null member through
 * MemberValidation. Protected constructors build normal or error nodes, and the static Factory
 * creates error nodes and builders. Slots 0 and 1 expose the two children in order, and the
 * Serializer writes and reads them in that same order. Copy and the Builder keep the existing
 * Collate keyword and let only the literal expression change.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

#region Generator Metadata
//@OctopusGeneratedFile @OctopusGeneratorId(SfCollateClause.cs) @OctopusGeneratorVersion(1.0) <Metadata>
//<ForceRegeneration>True</ForceRegeneration>
//</Metadata>
#endregion Generator Metadata

namespace Miberia.SnowFlake.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class SfCollateClause
        : SfCompound, ISqlColumnDefinitionOption
    {
        public readonly SfKeyword Collate;
        public readonly SqlLiteralExpr CollateExpr;

        /// <summary>
        /// Always reports OptionPriority.Highest for this option, whatever its contents.
        /// </summary>
        public OptionPriority GetOutputPriority() => OptionPriority.Highest;

        public new const string NodeName = "CollateClause";

        /// <summary>
        /// MemberValidation runs before delegation and throws on the first null member; because it
        /// only returns true, collate is always forwarded unchanged.
        /// </summary>
        internal SfCollateClause(SfKeyword collate, SqlLiteralExpr collateExpr)
            : this(MemberValidation(collate, collateExpr) ? collate : default, collateExpr, default(int))
        {
        }

        private static bool MemberValidation(SfKeyword collate, SqlLiteralExpr collateExpr)
        {
            // Checks run in order, so if both members are null the exception names Collate, not
            // CollateExpr.
            var memberName = null == collate ? nameof(Collate) : null == collateExpr ? nameof(CollateExpr) : default;
            if (null != memberName)
                throw new ArgumentNullException(memberName, "SfCollateClause must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int parameter only distinguishes this unvalidated overload; the Serializer
        /// calls it.
        /// </summary>
        protected SfCollateClause(SfKeyword collate, SqlLiteralExpr collateExpr, int __filler)
            : base(default(int))
        {

            this.Collate = collate;
            this.CollateExpr = collateExpr;
        }

        internal SfCollateClause(SfKeyword collate, SqlLiteralExpr collateExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(collate, collateExpr) ? collate : default, collateExpr)
        {
        }

        /// <summary>
        /// Passes false as the error flag: a normal node that carries a location.
        /// </summary>
        protected SfCollateClause(ref LocationInfo locationInfo, SfKeyword collate, SqlLiteralExpr collateExpr)
            : base(ref locationInfo, default(bool))
        {

            this.Collate = collate;
            this.CollateExpr = collateExpr;
        }

        protected SfCollateClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected internal SfCollateClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }


        /// <summary>
        /// Error node for a location only: it passes true as the error flag and leaves both members
        /// null.
        /// </summary>
        protected internal SfCollateClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected SfCollateClause(PlainAtom node) : base(node)
        {
        }

        protected override int AstType => SfConstants.CollateClause;

        /// <summary>
        /// Index 0 yields Collate, 1 yields CollateExpr, and 2 or more throws ArgumentException, in
        /// line with SlotCount of 2.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Collate);
            if (index == 1)
                return slot.Fill(CollateExpr);

            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount => 2;

        private static NodeFactory factory;
        public static new Factory<SfCollateClause, Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<SfCollateClause, SfCollateClause.Builder>
        {
            protected override SfCollateClause CreateErrorNode(ref LocationInfo location)
            {
                return new SfCollateClause(ref location);
            }

            protected override SfCollateClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCollateClause(text);
            }

            public override SfCollateClause.Builder CreateBuilder(SfCollateClause node)
            {
                return new SfCollateClause.Builder(node);
            }
        }

        /// <summary>
        /// A null collateExpr keeps the current one. Copy() gives a node with the same keyword and
        /// literal, while Copy(x) keeps the keyword and uses x. The keyword cannot be replaced
        /// here, and the new node is registered through TrackCopy.
        /// </summary>
        public SfCollateClause Copy(
                SqlLiteralExpr collateExpr = default,
                ICopyTrackerTokenSource trackerTokenSource = default)
        {
            SfCollateClause retnode =
                SfEmit.Instance.CreateCollateClause(
                        this.Collate,
                        collateExpr ?? this.CollateExpr);
            TrackCopy(retnode, trackerTokenSource);
            return retnode;
        }

        /// <summary>
        /// Unlike Copy, this applies the replacer to both children, so the keyword can change as
        /// well.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateCollateClause(
                ctx.Apply(this.Collate), 
                ctx.Apply(this.CollateExpr));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfCollateClause>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SfCollateClause node, SerializerContext ctx)
            {

                // The order must match CreateObject, which casts the first value read to SfKeyword
                // and the second to SqlLiteralExpr.
                ctx.Write(node.Collate);
                ctx.Write(node.CollateExpr);
            }

            protected override SfCollateClause CreateObject(SerializerContext ctx)
            {
                // Calls the unvalidated constructor, so deserialized nulls are not checked here.
                return new SfCollateClause((SfKeyword)ctx.Read(),
                        (SqlLiteralExpr)ctx.Read(), default(int));
            }
        }
        private const long uniqueKey = 639276724022817562L;


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfCollateClause>
        {
            /// <summary>
            /// Only CollateExpr is taken from the origin. The keyword stays on Origin and is reused
            /// by BuildImpl through Copy.
            /// </summary>
            public Builder(SfCollateClause origin = default)
                : base(origin)
            {
                if (null != origin)
                {
                    this.collateExpr.Value = origin.CollateExpr; // Not calling setter on purpose

                }
            }

            public override int TypeId => SfConstants.CollateClause;
            public SqlLiteralExpr CollateExpr
            {
                get { return this.collateExpr.Value; }
                set
                {
                    // Null is rejected; without an origin, the member stays unset until this
                    // setter or SetCollateExprBuilder is used.
                    this.collateExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CollateExpr value can't be null."), this);
                }
            }
            public TBuilder GetCollateExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref this.collateExpr);
            }

            public void SetCollateExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
            {
                this.collateExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLiteralExpr> GetCollateExprSlot()
            {
                return CreateMemberProxy<Builder, SqlLiteralExpr>(this, options => ref options.collateExpr);
            }


            /// <summary>
            /// With an origin, the node is built through Origin.Copy, which keeps the origin's
            /// Collate keyword and passes CopyTrackerToken. Without one,
            /// SfEmit.Instance.CollateClause receives only the literal and the builder's Comments.
            /// </summary>
            protected override SfCollateClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.
                        Copy(
                                
                                this.collateExpr.GetValue(), this.CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        return SfEmit.Instance.
                        CollateClause(
                                
                                this.collateExpr.GetValue(), Comments
                    );
                    }
                    catch (ArgumentNullException ex)
                    {
                        // Only the no-origin path is inside the try, so exceptions from
                        // Origin.Copy pass through unchanged, while this one is rethrown through
                        // GetMissingMemberException.
                        throw this.GetMissingMemberException(ex);
                    }
                }

            }

            Member<SqlLiteralExpr> collateExpr;
        } // End Builder
    }
}

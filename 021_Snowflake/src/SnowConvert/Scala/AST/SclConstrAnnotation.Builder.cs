/*
 * Mutable builder for an annotation node whose contents are a simple type and argument
 * expressions: each part sits in its own Member slot that can hold either a finished node or a
 * nested builder. The constructor seeds both slots from an existing node when one is given.
 * BuildImpl turns the slots back into an immutable node. With an origin it copies the origin and
 * so keeps its At token; without one it asks the SclEmit singleton for a new node and attaches the
 * builder's comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.AST
{
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated file")]
    public partial class SclConstrAnnotation
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclConstrAnnotation>
        {
            #region Builder Members
            /// <summary>
            /// Member slots hold a value or a nested builder, and GetValue resolves whichever one
            /// is present when BuildImpl runs.
            /// </summary>
            Member<SclSimpleType> simpleType;
            Member<SclArgumentExprs> argumentExprs;

            #endregion

            #region Constructors
            [ExcludeFromCodeCoverage]
            public Builder(SclConstrAnnotation origin = null) : base(origin)
            {
                // Seeding from the origin means a builder for an existing node starts with that
                // node's children, so only the parts you change differ in the result.
                if (origin != null)
                {
                    this.simpleType.Value = origin.SimpleType;
                    this.argumentExprs.Value = origin.ArgumentExprs;
                }
            }
            #endregion

            #region Properties
            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return SclConstants.ConstrAnnotation; } }

            [ExcludeFromCodeCoverage]
            public SclSimpleType SimpleType
            {
                get { return this.simpleType.Value; }
                set
                {
                    // Null is rejected here, so a slot can be left empty only by never assigning
                    // it, not by assigning null.
                    this.simpleType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SimpleType value can't be null."), this);
                }
            }

            /// <summary>
            /// The field is passed by ref so the shared GetBuilder works on this builder's own slot
            /// rather than on a copy of it.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetSimpleTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclSimpleType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref this.simpleType);

            [ExcludeFromCodeCoverage]
            public void SetSimpleTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclSimpleType
                => this.simpleType.SetBuilder(builder, this);

            /// <summary>
            /// The proxy reaches the field through a ref-returning lambda, so reads and writes
            /// through it act on this builder's slot.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SclSimpleType> GetSimpleTypeSlot() => CreateMemberProxy(this, member => ref member.simpleType);

            [ExcludeFromCodeCoverage]
            public SclArgumentExprs ArgumentExprs
            {
                get { return this.argumentExprs.Value; }
                set
                {
                    this.argumentExprs.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ArgumentExprs value can't be null."), this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetArgumentExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclArgumentExprs
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref this.argumentExprs);

            [ExcludeFromCodeCoverage]
            public void SetArgumentExprsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclArgumentExprs
                => this.argumentExprs.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<SclArgumentExprs> GetArgumentExprsSlot() => CreateMemberProxy(this, member => ref member.argumentExprs);
            #endregion

            #region Methods
            [ExcludeFromCodeCoverage]
            protected override SclConstrAnnotation BuildImpl()
            {
                // The origin path never calls the emitter, and the At token is taken from the
                // origin by Copy.
                if (this.Origin != null)
                    return this.Origin.Copy(this.simpleType.GetValue(), this.argumentExprs.GetValue(), CopyTrackerToken);
                try
                {
                    return SclEmit.Instance.ConstrAnnotation(
                        this.simpleType.GetValue(),
                        this.argumentExprs.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from the emitter, for example because a slot was
                    // never filled, is rethrown as the missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
    }
}

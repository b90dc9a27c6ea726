/*
 * Defines an immutable syntax-tree node for a range-style FOR loop body, made of an optional
 * reverse keyword, two bound expressions and an optional by-expression. The validating
 * constructors check both bound expressions for null before the fields are set, and GetSlot
 * exposes the four children by index in the same order the nested Serializer writes and reads
 * them. The nested Builder holds editable values and turns them into a node through Origin.Copy
 * when it was seeded from an existing node, or through SqlEmit otherwise. NodeFactory supplies
 * error nodes and builders, while Copy and Replace always return new nodes made by SqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    ///<summary>
    ///<para>Name: ForRangeBody</para>
    ///<para>Full form: <see cref="Miberia.AnsiSql.AST.SqlBaseForBody" /></para>
    ///<para>Children:</para>
    ///<list type="bullet">
    ///<item>Reverse : <see cref="SqlKeyword" />?</item>
    ///<item>LeftExpr : <see cref="SqlExpr" /></item>
    ///<item>RightExpr : <see cref="SqlExpr" /></item>
    ///<item>ByExpr : <see cref="SqlByExpr" />?</item>
    ///</list>
    ///</summary>
    public partial class SqlForRangeBody : SqlBaseForBody
    {
        /// <summary>
        /// Hides the base class NodeName with this node's own name.
        /// </summary>
        public new const string NodeName = "ForRangeBody";

        /// <summary>
        /// Only the presence of the keyword matters: Copy and the Builder treat it as a true/false
        /// flag.
        /// </summary>
        public readonly Option<SqlKeyword> Reverse;
        public readonly SqlExpr LeftExpr;
        public readonly SqlExpr RightExpr;
        public readonly Option<SqlByExpr> ByExpr;

        /// <summary>
        /// Returns true or throws. LeftExpr is checked first, so when both expressions are null the
        /// exception names LeftExpr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static Boolean MemberValidation(SqlExpr leftExpr, SqlExpr rightExpr)
        {
            string member;
            if (leftExpr == null) member = "LeftExpr";
            else if (rightExpr == null) member = "RightExpr";
            else return true;

            throw new ArgumentNullException(member, "SqlForRangeBody must not contain null members.");
        }

        /// <summary>
        /// The conditional only forces MemberValidation to run inside the constructor chain, before
        /// any base constructor. Its default branch is never taken because validation either
        /// returns true or throws. The trailing 0 selects the overload that stores the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlForRangeBody(Option<SqlKeyword> reverse, SqlExpr leftExpr, SqlExpr rightExpr, Option<SqlByExpr> byExpr) : this(MemberValidation(leftExpr, rightExpr) ? reverse : default, leftExpr, rightExpr, byExpr, 0) { }

        /// <summary>
        /// Same validation as the overload above, but the stored node keeps the given source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlForRangeBody(Option<SqlKeyword> reverse, SqlExpr leftExpr, SqlExpr rightExpr, Option<SqlByExpr> byExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(leftExpr, rightExpr) ? reverse : default, leftExpr, rightExpr, byExpr) { }

        /// <summary>
        /// The unused filler argument separates this unchecked overload from the validating
        /// internal one with the same member parameters. The Serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage] 
        protected SqlForRangeBody(Option<SqlKeyword> reverse, SqlExpr leftExpr, SqlExpr rightExpr, Option<SqlByExpr> byExpr, Int32 __filler): base(0)
        {
            Reverse = reverse;
            LeftExpr = leftExpr;
            RightExpr = rightExpr;
            ByExpr = byExpr;
        }

        /// <summary>
        /// Passes false to the base constructor, so the node is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlForRangeBody(ref LocationInfo locationInfo, Option<SqlKeyword> reverse, SqlExpr leftExpr, SqlExpr rightExpr, Option<SqlByExpr> byExpr):base(ref locationInfo, false)

        {
            Reverse = reverse;
            LeftExpr = leftExpr;
            RightExpr = rightExpr;
            ByExpr = byExpr;
        }

        /// <summary>
        /// Leaves all four children at their default values. The caller decides whether the node is
        /// flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlForRangeBody(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text. LeftExpr and RightExpr stay null here, so the non-null
        /// rule of the validating constructors does not hold for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlForRangeBody(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with no children set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlForRangeBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlForRangeBody(PlainAtom node): base(node) 
        {
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return SqlConstants.ForRangeBody; } }

        /// <summary>
        /// Index order 0 to 3 must match SlotCount, WriteChildren and CreateObject. Optional
        /// children fill the slot through Option.Fill, and required ones through slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return Reverse.Fill(ref slot);
                case 1: return slot.Fill(LeftExpr);
                case 2: return slot.Fill(RightExpr);
                case 3: return ByExpr.Fill(ref slot);

            }
            // Reached for any index outside 0 to 3.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage] protected override Int32 SlotCount
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Exposed as the Key of the nested Serializer.
        /// </summary>
        private const Int64 uniqueKey = 639276723486456896;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage] 
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlForRangeBody>
        {
            public override Int64 Key { get { return SqlForRangeBody.uniqueKey; } }

            protected override void WriteChildren(SqlForRangeBody node, SerializerContext ctx)
            {
                // The write order here (Reverse, LeftExpr, RightExpr, ByExpr) must be the exact
                // read order in CreateObject.
                node.Reverse.Serialize(ctx);ctx.Write(node.LeftExpr);ctx.Write(node.RightExpr);node.ByExpr.Serialize(ctx);
            }

            protected override SqlForRangeBody CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads follow the write order. The
                // filler overload skips MemberValidation.
                return new SqlForRangeBody(Option<SqlKeyword>.Read(ctx), (SqlExpr) ctx.Read(), (SqlExpr) ctx.Read(), Option<SqlByExpr>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage] 
        public class Builder : CompoundBuilder<SqlForRangeBody>
        {
            /// <summary>
            /// With no origin, every member starts unset and BuildImpl goes through SqlEmit.
            /// </summary>
            public Builder(SqlForRangeBody origin = null): base(origin)
            {
                if(origin != null)
                {
                    if(origin.Reverse.HasValue)
                    {
                        // Becomes true only when the origin has the keyword; otherwise it stays
                        // null, which Copy reads as "keep the origin's value".
                        reverse = origin.Reverse.HasValue;
                    }
                    leftExpr.Value = origin.LeftExpr;
                    rightExpr.Value = origin.RightExpr;
                    if(origin.ByExpr.HasValue)
                        byExpr.Value = origin.ByExpr.Value;
                }
            }

            public override Int32 TypeId { get { return SqlConstants.ForRangeBody; } }

            /// <summary>
            /// Three states: null leaves Reverse unchanged, true adds the keyword and false removes
            /// it.
            /// </summary>
            private Boolean? reverse; 
            public Boolean? Reverse
            {
                get { return reverse; }
                set
                {
                    reverse = value;
                    SetModified();
                }
            }

            private BaseBuilder.Member<SqlExpr> leftExpr;
            public SqlExpr LeftExpr
            {
                get { return leftExpr.Value; }
                // The throw expression rejects null before SetValue runs, so a required member
                // cannot be cleared this way.
                set { leftExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value),"LeftExpr value can't be null."), this); }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetLeftExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Hands out a nested builder for the left bound through the given factory, by
                // reference to the member slot.
                return GetBuilder(factory, ref leftExpr);
            }

            [ExcludeFromCodeCoverage]
            public void SetLeftExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                leftExpr.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlExpr> GetLeftExprSlot()
            {
                // The static ref-returning lambda lets the proxy read and write the builder's own
                // leftExpr field.
                return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<SqlExpr, SqlForRangeBody.Builder>(static b => ref b.leftExpr));
            }

            private BaseBuilder.Member<SqlExpr> rightExpr;
            public SqlExpr RightExpr
            {
                get { return rightExpr.Value; }
                set { rightExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value),"RightExpr value can't be null."), this); }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetRightExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref rightExpr);
            }

            [ExcludeFromCodeCoverage]
            public void SetRightExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                rightExpr.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlExpr> GetRightExprSlot()
            {
                return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<SqlExpr, SqlForRangeBody.Builder>(static b => ref b.rightExpr));
            }

            private BaseBuilder.Member<SqlByExpr/*?*/> byExpr;
            public SqlByExpr/*?*/ ByExpr
            {
                get { return byExpr.Value; }
                // Unlike the required bounds, null is accepted here because the by-expression is
                // optional.
                set { byExpr.SetValue(value, this); }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetByExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlByExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref byExpr);
            }

            [ExcludeFromCodeCoverage]
            public void SetByExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlByExpr
            {
                byExpr.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlByExpr> GetByExprSlot()
            {
                return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<SqlByExpr, SqlForRangeBody.Builder>(static b => ref b.byExpr));
            }

            [ExcludeFromCodeCoverage]
            protected override SqlForRangeBody BuildImpl()
            {
                // A nested by-expression builder takes priority over a plain value. Option.New
                // wraps the result, and a null reverse keeps the origin's keyword.
                if(Origin != null)
                    return Origin.Copy(reverse, leftExpr.GetValue(), rightExpr.GetValue(), Option.New((byExpr.Builder as IBuilder<SqlByExpr>)?.Build() ?? byExpr.Value), CopyTrackerToken);
                try {
                    // Bound values come from GetValue, which may build nested builders. A missing
                    // required bound surfaces as ArgumentNullException.
                    return SqlEmit.Instance.ForRangeBody(leftExpr.GetValue(), rightExpr.GetValue(), reverse, (byExpr.Builder as IBuilder<SqlByExpr>)?.Build() ?? byExpr.Value, Comments);
                }
                catch(ArgumentNullException ane) {
                    // Rewrapped so the caller gets the builder's missing-member error instead of a
                    // raw null-argument error.
                    throw GetMissingMemberException(ane);
                }
            }
        }
        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage] public static Factory<SqlForRangeBody, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SqlForRangeBody, Builder>
        {
            protected override SqlForRangeBody CreateErrorNode(ref LocationInfo location)
            {
                return new SqlForRangeBody(ref location);
            }

            protected override SqlForRangeBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlForRangeBody(text);
            }

            public override Builder CreateBuilder(SqlForRangeBody node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage] public SqlForRangeBody Copy(Boolean? reverse = default(Boolean?), SqlExpr leftExpr = default(SqlExpr), SqlExpr rightExpr = default(SqlExpr), Option<SqlByExpr>? byExpr = default(Option<SqlByExpr>?), ICopyTrackerTokenSource trackerTokenSource=null)
        {
            // reverse true gives the Reverse keyword, false gives an empty option and null keeps
            // the current one. Null expressions keep the current bounds. For byExpr, a null
            // nullable keeps ByExpr, while a supplied empty Option clears it.
            SqlForRangeBody copy = SqlEmit.Instance.CreateForRangeBody(reverse.HasValue?(reverse.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Reverse : (Option<SqlKeyword>)Option.Empty):Reverse, leftExpr ?? LeftExpr, rightExpr ?? RightExpr, byExpr.HasValue ? byExpr.Value : ByExpr);
            // Records the copy against this node through the optional tracker token source.
            TrackCopy(copy,trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx)
        {
            // Lets the replacer context substitute each child in slot order, then builds a new
            // node from the results.
            return SqlEmit.Instance.CreateForRangeBody(ctx.Apply<SqlKeyword>(Reverse), ctx.Apply<SqlExpr>(LeftExpr), ctx.Apply<SqlExpr>(RightExpr), ctx.Apply<SqlByExpr>(ByExpr));
        }
    }
}

/*
 * Represents a tuple expression sequence in the Python syntax tree: a required first
 * starred-or-named expression, a required comma punctuator and an optional trailing
 * PyStarNamedExprs list. Construction, copying, replacement, serialization and building all follow
 * that member order. The same order fixes slot indexes 0, 1 and 2 for generic tree walks.
 * Validation rejects a null expression or comma, while the trailing list is an Option that may
 * hold no value. The nested Builder edits only the expression and the trailing list, and when it
 * copies an origin node it keeps that node's comma.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyTupleExprSeq : PyCompound
    {
        public readonly PyStarNamedExpr StarNamedExpr;
        public readonly PyPunctuator Comma;
        public readonly Option<PyStarNamedExprs> StarNamedExprs;
        
        public const string NodeName = "TupleExprSeq";
        public override string GetName()
        {
            // Names the sequence after its first expression, and yields null on error nodes, where
            // that member is never set.
            return StarNamedExpr?.GetName();
        }
        /// <summary>
        /// Only the first two arguments are checked, because starNamedExprs is an Option and
        /// holding no value is valid for it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTupleExprSeq(
            PyStarNamedExpr starNamedExpr,
            PyPunctuator comma,
            Option<PyStarNamedExprs> starNamedExprs)
            : this(MemberValidation(starNamedExpr, comma) ? starNamedExpr : default!, comma, starNamedExprs, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            PyStarNamedExpr starNamedExpr,
            PyPunctuator comma)
        {
            // Checks run in member order, so when both members are null the exception names
            // StarNamedExpr, not Comma.
            string? memberName =    
                starNamedExpr is null ? "StarNamedExpr" :
                comma is null ? "Comma" :
                null;
            if (memberName is not null) throw new ArgumentNullException(memberName, "PyTupleExprSeq must not contain null members.");
            return true;
        }

        /// <summary>
        /// Sets no location and does no validation; the serializer uses this overload, so nodes
        /// read from storage get whatever children were written.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTupleExprSeq(
            PyStarNamedExpr starNamedExpr,
            PyPunctuator comma,
            Option<PyStarNamedExprs> starNamedExprs,
            int __filler)
            : base(0)
        {
            
            StarNamedExpr = starNamedExpr;
            Comma = comma;
            StarNamedExprs = starNamedExprs;
        }

        [ExcludeFromCodeCoverage]
        internal PyTupleExprSeq(
            PyStarNamedExpr starNamedExpr,
            PyPunctuator comma,
            Option<PyStarNamedExprs> starNamedExprs,
            ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(starNamedExpr, comma) ? starNamedExpr : default!, comma, starNamedExprs)  { }

        /// <summary>
        /// Passes false as isError for a normal node with a location; the internal overload reaches
        /// it only after MemberValidation has passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTupleExprSeq(
            ref LocationInfo locationInfo,
            PyStarNamedExpr starNamedExpr,
            PyPunctuator comma,
            Option<PyStarNamedExprs> starNamedExprs)
            : base(ref locationInfo, false)
        {
            
            StarNamedExpr = starNamedExpr;
            Comma = comma;
            StarNamedExprs = starNamedExprs;
        }

        [ExcludeFromCodeCoverage]
        protected PyTupleExprSeq(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PyTupleExprSeq(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Error node with a location but no children, so StarNamedExpr and Comma stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTupleExprSeq(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyTupleExprSeq(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.TupleExprSeq; } }

        

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(StarNamedExpr);
                case 1: return slot.Fill(Comma);
                // The optional tail fills its slot through the Option's own Fill rather than
                // slot.Fill. The three cases must stay in step with SlotCount.
                case 2: return StarNamedExprs.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        private static Factory<PyTupleExprSeq, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PyTupleExprSeq, Builder> Factory { get { return factory ?? (factory = new Factory383()); } }
        [ExcludeFromCodeCoverage]
        private class Factory383 : Factory<PyTupleExprSeq, Builder>
        {
            protected override PyTupleExprSeq CreateErrorNode(ref LocationInfo location) { return new PyTupleExprSeq(ref location); }
            protected override PyTupleExprSeq CreateErrorNode(Sequence<PlainAtom> text) { return new PyTupleExprSeq(text); }
            public sealed override Builder CreateBuilder(PyTupleExprSeq node) { return new Builder(node); }
        }

        /// <summary>
        /// Null arguments keep the current members. The tail parameter is a nullable Option, so
        /// passing an Option with no value clears the tail while omitting the argument keeps it.
        /// Comma cannot be replaced and is always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTupleExprSeq Copy(PyStarNamedExpr starNamedExpr = null, Option<PyStarNamedExprs>? starNamedExprs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateTupleExprSeq(
                starNamedExpr ?? StarNamedExpr,
                Comma,
                starNamedExprs.HasValue ? starNamedExprs.Value : StarNamedExprs);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, replacement applies the context to every member, the comma included.
            return PyEmit.Instance.CreateTupleExprSeq(
                ctx.Apply(StarNamedExpr),
                ctx.Apply(Comma),
                ctx.Apply(StarNamedExprs));
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyTupleExprSeq>
        {
            const long uniqueKey = 638309936253249370L;
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here (expression, then comma, then the Option's own serialization)
            /// must match the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(PyTupleExprSeq node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.StarNamedExpr);
                ctx.Write(node.Comma);
                node.StarNamedExprs.Serialize(ctx);
            }

            protected override PyTupleExprSeq CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The casts depend on that stored order, and Option<PyStarNamedExprs>.Read
                // consumes what StarNamedExprs.Serialize wrote.
                return new PyTupleExprSeq(
                    (PyStarNamedExpr)ctx.Read(),
                    (PyPunctuator)ctx.Read(),
                    Option<PyStarNamedExprs>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTupleExprSeq>
        {
            /// <summary>
            /// Comma has no builder member, so only the expression and, when present, the tail are
            /// seeded from the origin.
            /// </summary>
            public Builder(PyTupleExprSeq origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    starNamedExpr.Value = origin.StarNamedExpr;
                    if (origin.StarNamedExprs.HasValue) starNamedExprs.Value = origin.StarNamedExprs.Value;
                }
            }

            public override int TypeId { get { return PyConstants.TupleExprSeq; } }

            #region StarNamedExpr
            Member<PyStarNamedExpr> starNamedExpr;
            public PyStarNamedExpr StarNamedExpr
            {
                get { return starNamedExpr.Value; }
                // The required expression rejects null on assignment, whereas the StarNamedExprs
                // setter below accepts null for the optional tail.
                set { starNamedExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StarNamedExpr value can't be null."), this); }
            }

            public TBuilder GetStarNamedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyStarNamedExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref starNamedExpr);
            }

            public void SetStarNamedExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyStarNamedExpr
            {
                starNamedExpr.SetBuilder(builder, this);
            }

            public MemberProxy<PyStarNamedExpr> GetStarNamedExprSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<PyStarNamedExpr, Builder>(b => ref b.starNamedExpr));
            }
            #endregion

            #region StarNamedExprs
            Member<PyStarNamedExprs> starNamedExprs;
            public PyStarNamedExprs StarNamedExprs
            {
                get { return starNamedExprs.Value; }
                set { starNamedExprs.SetValue(value, this); }
            }

            public TBuilder GetStarNamedExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyStarNamedExprs
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref starNamedExprs);
            }
            public PyStarNamedExprs.Builder GetStarNamedExprsBuilder()
            {
                return GetStarNamedExprsBuilder(PyStarNamedExprs.Factory);
            }

            public void SetStarNamedExprsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyStarNamedExprs
            {
                starNamedExprs.SetBuilder(builder, this);
            }

            public MemberProxy<PyStarNamedExprs> GetStarNamedExprsSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<PyStarNamedExprs, Builder>(b => ref b.starNamedExprs));
            }
            #endregion

            protected override PyTupleExprSeq BuildImpl()
            {
                // With an origin, the result comes from Origin.Copy, so the origin's comma is
                // kept, and a pending tail builder takes priority over the stored tail. This call
                // sits outside the try, so an ArgumentNullException from it is not converted into
                // a missing-member error.
                if (Origin is not null) return Origin.Copy(starNamedExpr.GetValue(), starNamedExprs.Builder?.Build() ?? starNamedExprs.Value, CopyTrackerToken);
                try
                {
                    // Without an origin, no comma is passed to PyEmit.TupleExprSeq and the
                    // builder's Comments are attached. Any ArgumentNullException raised here is
                    // converted by GetMissingMemberException.
                    return PyEmit.Instance
                        .TupleExprSeq(
                            starNamedExpr.GetValue(),
                            starNamedExprs.Builder?.Build() ?? starNamedExprs.Value,
                            Comments);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}

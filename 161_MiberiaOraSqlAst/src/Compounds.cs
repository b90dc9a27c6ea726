/*
 * Defines two immutable syntax-tree node types with the same shape: a keyword paired with a
 * boolean expression, differing only in the keyword field and their type and serializer
 * identifiers. Nodes are made by validating constructors, by unvalidated ones used for
 * deserialization, or by error constructors that leave both children null. Children are exposed
 * through two indexed slots and written and read in one fixed order by an exported serializer.
 * Copies and replacements are rebuilt through OraEmit.Instance. Each nested Builder edits only the
 * expression, so the keyword comes either from the origin node or from the emit call.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using AST = Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Node holding a keyword child and a boolean-expression child; both are readonly and are set
    /// only by the value constructors.
    /// </summary>
    public class OraPlPredClauseSeqWhen : OraCompound
    {
        /// <summary>
        /// Null on error nodes, because the error and text constructors never assign it; code
        /// reading it must allow for that.
        /// </summary>
        public readonly SqlKeyword When;
        public readonly SqlExpr BooleanExpr;
        
        public const string NodeName = "PlPredClauseSeqWhen";
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraPlPredClauseSeqWhen(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }
        
        /// <summary>
        /// Public-facing value constructor: MemberValidation runs inside the argument list, so it
        /// throws before the chained constructor or the base constructor runs. Since it either
        /// returns true or throws, the conditional always passes when through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal OraPlPredClauseSeqWhen(Miberia.AnsiSql.AST.SqlKeyword when, Miberia.AnsiSql.AST.SqlExpr booleanExpr)
            : this(MemberValidation(when, booleanExpr) ? when : null, booleanExpr, 0)
        {
        }
        
        /// <summary>
        /// Checks When before BooleanExpr, so with both null the exception names only "When"; with
        /// only the expression null it names "BooleanExpr".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword when, Miberia.AnsiSql.AST.SqlExpr booleanExpr)
        {
            string paramName = when is null ? "When" : booleanExpr is null ? "BooleanExpr" : null;
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "OraPlPredClauseSeqWhen must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Error node built from raw text, leaving both children null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal OraPlPredClauseSeqWhen(Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// The unused int only separates this overload from the validating two-argument one; it
        /// skips MemberValidation, which is why the serializer uses it to rebuild nodes from stored
        /// data.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraPlPredClauseSeqWhen(Miberia.AnsiSql.AST.SqlKeyword when, Miberia.AnsiSql.AST.SqlExpr booleanExpr, int __filler)
            : base(0)
        {
            this.When = when;
            this.BooleanExpr = booleanExpr;
        }

        /// <summary>
        /// Same validation as the two-argument constructor, but it also records a source location
        /// and marks the node as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal OraPlPredClauseSeqWhen(Miberia.AnsiSql.AST.SqlKeyword when, Miberia.AnsiSql.AST.SqlExpr booleanExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(when, booleanExpr) ? when : null, booleanExpr)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraPlPredClauseSeqWhen(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword when, Miberia.AnsiSql.AST.SqlExpr booleanExpr) : base(ref locationInfo, false)
        {
            this.When = when;
            this.BooleanExpr = booleanExpr;
        }

        /// <summary>
        /// Location-only constructor that lets callers choose the error flag; it leaves both
        /// children null whichever flag is passed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraPlPredClauseSeqWhen(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node for a location, used by NodeFactory.CreateErrorNode; the true passed to the
        /// base marks it as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal OraPlPredClauseSeqWhen(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int AstType
        {
            get { return OraConstants.PlPredClauseSeqWhen; }
        }

        /// <summary>
        /// Slot order is fixed: index 0 is the keyword, 1 the expression; any other index,
        /// including negative ones, throws. SlotCount must stay equal to the number of indexes
        /// handled here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0) return slot.Fill(this.When);
            if (index == 1) return slot.Fill(this.BooleanExpr);
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created lazily on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public static Zenletia.Common.AST.Factory<OraPlPredClauseSeqWhen, OraPlPredClauseSeqWhen.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Supplies the shared factory with error nodes from a location or from text, and with
        /// builders seeded from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraPlPredClauseSeqWhen, OraPlPredClauseSeqWhen.Builder>
        {
            protected override OraPlPredClauseSeqWhen CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraPlPredClauseSeqWhen(ref location);
            }
            protected override OraPlPredClauseSeqWhen CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraPlPredClauseSeqWhen(text);
            }
            public override OraPlPredClauseSeqWhen.Builder CreateBuilder(OraPlPredClauseSeqWhen node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Identifies this node's serializer; it must differ from every other serializer key,
        /// including the sibling type's.
        /// </summary>
        const long uniqueKey = 639276723780527240L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlPredClauseSeqWhen>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the keyword first, then the expression; CreateObject reads them in that same
            /// order, relying on C# evaluating arguments left to right, so swapping either side
            /// corrupts the round trip.
            /// </summary>
            protected override void WriteChildren(OraPlPredClauseSeqWhen node, SerializerContext ctx)
            {
                ctx.Write(node.When);
                ctx.Write(node.BooleanExpr);
            }
            /// <summary>
            /// Goes through the unvalidated constructor, so stored nulls come back as null children
            /// instead of throwing.
            /// </summary>
            protected override OraPlPredClauseSeqWhen CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new OraPlPredClauseSeqWhen((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The keyword is always taken from this node; a null booleanExpr means keep the current
        /// expression, so Copy cannot clear it. The new node is linked to this one through
        /// TrackCopy with the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public OraPlPredClauseSeqWhen Copy(Miberia.AnsiSql.AST.SqlExpr booleanExpr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreatePlPredClauseSeqWhen(this.When, booleanExpr ?? this.BooleanExpr);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with the replacer applied to each child in slot order; the emit call
        /// receives whatever ctx.Apply returns for each.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlPredClauseSeqWhen(ctx.Apply(this.When), ctx.Apply(this.BooleanExpr));
        }

        /// <summary>
        /// Mutable editor for the expression only; the keyword cannot be changed here and is
        /// carried over by Copy when there is an origin.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraPlPredClauseSeqWhen>
        {
            /// <summary>
            /// Seeds the expression from the origin so an unchanged builder rebuilds an equivalent
            /// node; without an origin the member starts empty.
            /// </summary>
            public Builder(OraPlPredClauseSeqWhen origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.booleanExpr.Value = origin.BooleanExpr;
                }
            }
            public override int TypeId { get { return OraConstants.PlPredClauseSeqWhen; } }
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> booleanExpr;
            public Miberia.AnsiSql.AST.SqlExpr BooleanExpr
            {
                get { return this.booleanExpr.Value; }
                // Rejects null at once with ArgumentNullException, so an expression can be
                // replaced but not cleared through this property.
                set { this.booleanExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "BooleanExpr value can't be null."), this); }
            }
            /// <summary>
            /// Returns a nested builder for the expression made through the given factory, and
            /// keeps it in the member so its result is used when this builder builds.
            /// </summary>
            public TBuilder GetBooleanExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.booleanExpr);
            }
            /// <summary>
            /// Binds an existing builder as the source of the expression, in place of a direct
            /// value.
            /// </summary>
            public void SetBooleanExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                this.booleanExpr.SetBuilder(builder, this);
            }
            /// <summary>
            /// Wraps the expression member in a proxy that reaches the field by reference, so edits
            /// through the proxy change this builder's member directly.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetBooleanExprSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, _ => ref _.booleanExpr);
            }
            /// <summary>
            /// With an origin, the result is a Copy that keeps the origin's keyword and takes the
            /// builder's expression along with the copy tracker token. Without one, the emit call
            /// makes a new node from the expression and the builder's comments.
            /// </summary>
            protected override OraPlPredClauseSeqWhen BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(booleanExpr.GetValue(), base.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.PlPredClauseSeqWhen(booleanExpr.GetValue(), this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // An ArgumentNullException from the emit call is rethrown as the builder's
                        // missing-member exception built from it.
                        throw base.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Same layout as the When node, but its keyword is held in While and it uses its own type
    /// identifier and serializer key.
    /// </summary>
    public class OraPlPredClauseSeqWhile : OraCompound
    {
        /// <summary>
        /// Null on error nodes, since only the value constructors assign it.
        /// </summary>
        public readonly SqlKeyword While;
        public readonly SqlExpr BooleanExpr;
        
        public const string NodeName = "PlPredClauseSeqWhile";
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraPlPredClauseSeqWhile(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal OraPlPredClauseSeqWhile(Miberia.AnsiSql.AST.SqlKeyword @while, Miberia.AnsiSql.AST.SqlExpr booleanExpr)
            : this(MemberValidation(@while, booleanExpr) ? @while : null, booleanExpr, 0)
        {
        }
        
        /// <summary>
        /// Checks While before BooleanExpr, so the exception names the first null member in that
        /// order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @while, Miberia.AnsiSql.AST.SqlExpr booleanExpr)
        {
            string paramName = @while is null ? "While" : booleanExpr is null ? "BooleanExpr" : null;
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "OraPlPredClauseSeqWhile must not contain null members.");
            }
            return true;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal OraPlPredClauseSeqWhile(Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// The int parameter only selects this unvalidated overload, which the serializer calls so
        /// stored nulls do not throw.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraPlPredClauseSeqWhile(Miberia.AnsiSql.AST.SqlKeyword @while, Miberia.AnsiSql.AST.SqlExpr booleanExpr, int __filler)
            : base(0)
        {
            this.While = @while;
            this.BooleanExpr = booleanExpr;
        }

        /// <summary>
        /// Validates like the two-argument constructor and also records a source location, marking
        /// the node as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal OraPlPredClauseSeqWhile(Miberia.AnsiSql.AST.SqlKeyword @while, Miberia.AnsiSql.AST.SqlExpr booleanExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@while, booleanExpr) ? @while : null, booleanExpr)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraPlPredClauseSeqWhile(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @while, Miberia.AnsiSql.AST.SqlExpr booleanExpr) : base(ref locationInfo, false)
        {
            this.While = @while;
            this.BooleanExpr = booleanExpr;
        }

        /// <summary>
        /// Location-only constructor; both children stay null whatever isError is.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraPlPredClauseSeqWhile(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node for a location with the error flag set, used by the nested factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal OraPlPredClauseSeqWhile(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int AstType
        {
            get { return OraConstants.PlPredClauseSeqWhile; }
        }

        /// <summary>
        /// Index 0 is the keyword, 1 the expression, and other indexes throw; keep SlotCount at 2
        /// to match.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0) return slot.Fill(this.While);
            if (index == 1) return slot.Fill(this.BooleanExpr);
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Filled on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public static Zenletia.Common.AST.Factory<OraPlPredClauseSeqWhile, OraPlPredClauseSeqWhile.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Creates error nodes from a location or from text, and builders seeded from a node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraPlPredClauseSeqWhile, OraPlPredClauseSeqWhile.Builder>
        {
            protected override OraPlPredClauseSeqWhile CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraPlPredClauseSeqWhile(ref location);
            }
            protected override OraPlPredClauseSeqWhile CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraPlPredClauseSeqWhile(text);
            }
            public override OraPlPredClauseSeqWhile.Builder CreateBuilder(OraPlPredClauseSeqWhile node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Key for this node's serializer, distinct from the When node's key.
        /// </summary>
        const long uniqueKey = 639276723780529046L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlPredClauseSeqWhile>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Write order, keyword then expression, must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraPlPredClauseSeqWhile node, SerializerContext ctx)
            {
                ctx.Write(node.While);
                ctx.Write(node.BooleanExpr);
            }
            /// <summary>
            /// Arguments are read left to right, so the first Read yields the keyword and the
            /// second the expression.
            /// </summary>
            protected override OraPlPredClauseSeqWhile CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new OraPlPredClauseSeqWhile((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Keeps this node's keyword; a null booleanExpr keeps the current expression, and the new
        /// node is tracked as a copy of this one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public OraPlPredClauseSeqWhile Copy(Miberia.AnsiSql.AST.SqlExpr booleanExpr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreatePlPredClauseSeqWhile(this.While, booleanExpr ?? this.BooleanExpr);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to both children and rebuilds through the emit call.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlPredClauseSeqWhile(ctx.Apply(this.While), ctx.Apply(this.BooleanExpr));
        }

        /// <summary>
        /// Edits only the expression; the keyword comes from the origin when there is one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraPlPredClauseSeqWhile>
        {
            /// <summary>
            /// Copies the origin's expression so building an untouched builder gives an equivalent
            /// node.
            /// </summary>
            public Builder(OraPlPredClauseSeqWhile origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.booleanExpr.Value = origin.BooleanExpr;
                }
            }
            public override int TypeId { get { return OraConstants.PlPredClauseSeqWhile; } }
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> booleanExpr;
            public Miberia.AnsiSql.AST.SqlExpr BooleanExpr
            {
                get { return this.booleanExpr.Value; }
                // A null value throws immediately instead of clearing the member.
                set { this.booleanExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "BooleanExpr value can't be null."), this); }
            }
            public TBuilder GetBooleanExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.booleanExpr);
            }
            public void SetBooleanExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                this.booleanExpr.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetBooleanExprSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, _ => ref _.booleanExpr);
            }
            /// <summary>
            /// With an origin, the result is a Copy that keeps the origin's keyword and uses the
            /// builder's expression and copy tracker token. Without an origin, the emit call builds
            /// the node from the expression and comments.
            /// </summary>
            protected override OraPlPredClauseSeqWhile BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(booleanExpr.GetValue(), base.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.PlPredClauseSeqWhile(booleanExpr.GetValue(), this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // An ArgumentNullException from the emit call is turned into the builder's
                        // missing-member exception.
                        throw base.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}

/*
 * Models a SQL statement of the form SET (a, b) = (x, y) as an immutable syntax node with eight
 * children in source order: the SET keyword, a parenthesised comma-separated name list, the
 * assignment operator, and a parenthesised comma-separated expression list. The keyword and
 * operator are held by the SfSet base class, and this class adds the brackets and both lists.
 * GetSlot, the serializer, Replace and Copy all walk the children in that same order. The nested
 * Builder lets callers swap either list and produce a new node, either as a copy of an existing
 * node or from scratch.
 */
using System;
using System.CodeDom.Compiler;
using System.CodeDom;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// Exposes its name list and value list through ISqlVariableAssignment, so callers can read the
    /// assignment without knowing its bracket syntax.
    /// </summary>
    public class SfSetMultipleVariables : SfSet, ISqlVariableAssignment
    {
        #region Members

        /// <summary>
        /// Each After attribute names the member it follows, giving the slot order used in GetSlot;
        /// Lpar2 follows the inherited Assign operator.
        /// </summary>
        [After("Set")]
        public readonly SqlPunctuator Lpar;
        [After("Lpar")]
        public readonly Sequence<SqlName, SqlComma> Names;
        [After("Names")]
        public readonly SqlPunctuator Rpar;
        [After("Assign")]
        public readonly SqlPunctuator Lpar2;
        [After("Lpar2")]
        public readonly Sequence<SqlExpr, SqlComma> Expressions;
        [After("Expressions")]
        public readonly SqlPunctuator Rpar2;
        #endregion Members

        #region QueryNode Impl
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.SetMultipleVariables; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Maps indexes 0 to 7 onto the children in source text order; the two lists fill the
            // slot themselves through their own Fill rather than through slot.Fill.
            switch (index)
            {
                case 0:
                    return slot.Fill(Set);
                case 1:
                    return slot.Fill(Lpar);
                case 2:
                    return Names.Fill(ref slot);
                case 3:
                    return slot.Fill(Rpar);
                case 4:
                    return slot.Fill(Assign);
                case 5:
                    return slot.Fill(Lpar2);
                case 6:
                    return Expressions.Fill(ref slot);
                case 7:
                    return slot.Fill(Rpar2);

                // Any index outside 0 to 7, including a negative one, ends here, so SlotCount must
                // stay at 8 to match the cases above.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 8; }
        }
        #endregion QueryNode Impl

        #region Factory
        /// <summary>
        /// Hides SfSet.NodeName; MemberValidation still reports a null keyword under the base
        /// class's name.
        /// </summary>
        public new const string NodeName = "SetMultipleVariables";

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SfSetMultipleVariables, Builder> Factory
        {
            // Created on first access and then reused for every later call.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfSetMultipleVariables, Builder>
        {
            protected override SfSetMultipleVariables CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes carry only a location or raw text, so none of the child fields are
                // set on them.
                return new SfSetMultipleVariables(ref location);
            }

            protected override SfSetMultipleVariables CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfSetMultipleVariables(text);
            }

            public override Builder CreateBuilder(SfSetMultipleVariables node)
            {
                return new Builder(node);
            }
        }
        #endregion Factory

        #region Serialization

        /// <summary>
        /// Returned as this node type's serializer Key.
        /// </summary>
        private const long uniqueKey = 639276724022659284;

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfSetMultipleVariables>
        {
            public override long Key { get { return SfSetMultipleVariables.uniqueKey; } }

            protected override void WriteChildren(SfSetMultipleVariables node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject exactly, or the
                // casts there will fail on the wrong node kinds.
                ctx.Write(node.Set);
                ctx.Write(node.Lpar);
                node.Names.Serialize(ctx);
                ctx.Write(node.Rpar);
                ctx.Write(node.Assign);
                ctx.Write(node.Lpar2);
                node.Expressions.Serialize(ctx);
                ctx.Write(node.Rpar2);

            }

            protected override SfSetMultipleVariables CreateObject(SerializerContext ctx)
            {
                // Reads the children back in the order WriteChildren wrote them; the trailing 0
                // selects the constructor that skips MemberValidation.
                return new SfSetMultipleVariables(
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<SqlName, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    (SqlOperator)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<SqlExpr, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    0);
            }
        }
        #endregion Serialization

        #region ISqlVariableAssignment Impl
        public IEnumerable<ISqlName> GetAssignedVariableNames()
        {
            // Returns the stored sequence itself rather than a copy.
            return Names;
        }

        public IEnumerable<SqlExpr> GetAssignedValues()
        {
            return Expressions;
        }
        #endregion ISqlVariableAssignment Impl

        #region Constructors
        [ExcludeFromCodeCoverage]
        internal SfSetMultipleVariables(SqlKeyword set, SqlPunctuator lpar, Sequence<SqlName, SqlComma> names, SqlPunctuator rpar, SqlOperator assign, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> expressions, SqlPunctuator rpar2)
        : this(MemberValidation(set, lpar, names, rpar, assign, lpar2, expressions, rpar2) ? set : null, lpar, names, rpar, assign, lpar2, expressions, rpar2, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword set, SqlPunctuator lpar, Sequence<SqlName, SqlComma> names, SqlPunctuator rpar, SqlOperator assign, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> expressions, SqlPunctuator rpar2)
        {
            // Only the first null member in declaration order is reported; if both lpar and rpar
            // are null, the exception names Lpar.
            var nullparams =
                set == null ? SfSet.NodeName :
                lpar == null ? "Lpar" :
                names == null ? "Names" :
                rpar == null ? "Rpar" :
                assign == null ? "Assign" :
                lpar2 == null ? "Lpar2" :
                expressions == null ? "Expressions" :
                rpar2 == null ? "Rpar2" :
                null;
            if (nullparams != null)
            {
                throw new System.ArgumentNullException(nullparams, "SfSetMultipleVariables must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The extra int argument only separates this unvalidated overload from the validating one,
        /// and its value is never read here; callers must ensure that no member is null themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfSetMultipleVariables(SqlKeyword set, SqlPunctuator lpar, Sequence<SqlName, SqlComma> names, SqlPunctuator rpar, SqlOperator assign, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> expressions, SqlPunctuator rpar2, int __filler)
        : base(set, assign, 0)
        {
            this.Lpar = lpar;
            this.Names = names;
            this.Rpar = rpar;
            this.Lpar2 = lpar2;
            this.Expressions = expressions;
            this.Rpar2 = rpar2;
        }

        [ExcludeFromCodeCoverage]
        internal SfSetMultipleVariables(SqlKeyword set, SqlPunctuator lpar, Sequence<SqlName, SqlComma> names, SqlPunctuator rpar, SqlOperator assign, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> expressions, SqlPunctuator rpar2, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(set, lpar, names, rpar, assign, lpar2, expressions, rpar2) ? set : null, lpar, names, rpar, assign, lpar2, expressions, rpar2)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfSetMultipleVariables(ref LocationInfo locationInfo, SqlKeyword set, SqlPunctuator lpar, Sequence<SqlName, SqlComma> names, SqlPunctuator rpar, SqlOperator assign, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> expressions, SqlPunctuator rpar2)
        : base(ref locationInfo, set, assign)
        {
            this.Lpar = lpar;
            this.Names = names;
            this.Rpar = rpar;
            this.Lpar2 = lpar2;
            this.Expressions = expressions;
            this.Rpar2 = rpar2;
        }

        /// <summary>
        /// Lets subclasses build an error node at a location without supplying children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfSetMultipleVariables(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by the factory to make an error node from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfSetMultipleVariables(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error node; the factory uses it for location-only error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfSetMultipleVariables(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }



        [ExcludeFromCodeCoverage]
        protected SfSetMultipleVariables(PlainAtom node) : base(node)
        {
        }
        #endregion
        // -----------------------------------------------------------------
        // IQueryTreeNode

        #region IQueryTreeNode Impl
        [ExcludeFromCodeCoverage]
        protected override SfSet CopySet(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passes no replacement lists, so the copy reuses every child of this node.
            return Copy(trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SfSetMultipleVariables Copy(Sequence<SqlName, SqlComma> names = null, Sequence<SqlExpr, SqlComma> expressions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current list", so Copy can never clear a list; the
            // brackets, keyword and operator always come from this node.
            var n = SfEmit.Instance.CreateSetMultipleVariables(Set, Lpar, names ?? Names, Rpar, Assign, Lpar2, expressions ?? Expressions, Rpar2);
            // Links the new node to this one as its copy, using the given token source.
            this.TrackCopy(n, trackerTokenSource);
            return n;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Passes each child through the replacer context in slot order and rebuilds the node
            // from the results.
            return SfEmit.Instance.CreateSetMultipleVariables(
                ctx.Apply(this.Set),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.Names),
                ctx.Apply(this.Rpar),
                ctx.Apply(this.Assign),
                ctx.Apply(this.Lpar2),
                ctx.Apply(this.Expressions),
                ctx.Apply(this.Rpar2));
        }
        #endregion IQueryTreeNode impl

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfSetMultipleVariables>
        {
            private Sequence<SqlName, SqlComma> names;
            private SequenceBuilder<SqlName, SqlComma> namesBuilder;
            public SequenceBuilder<SqlName, SqlComma> NamesBuilder
            {
                // Built on first use from whatever names holds at that moment; if Names is set
                // first, the sequence builder starts from the new list.
                get { return namesBuilder ?? (namesBuilder = CreateSequenceBuilder(names)); }
            }
            public Sequence<SqlName, SqlComma> Names
            {
                get { return names; }
                set
                {
                    names = value;
                    SetModified();
                    // Dropping the sequence builder discards any edits made through NamesBuilder
                    // earlier, so the assigned list wins.
                    namesBuilder = null;
                }
            }
            private Sequence<SqlExpr, SqlComma> expressions;
            private SequenceBuilder<SqlExpr, SqlComma> expressionsBuilder;
            public SequenceBuilder<SqlExpr, SqlComma> ExpressionsBuilder
            {
                // Works like NamesBuilder: created lazily from the current expressions field.
                get { return expressionsBuilder ?? (expressionsBuilder = CreateSequenceBuilder(expressions)); }
            }
            public Sequence<SqlExpr, SqlComma> Expressions
            {
                get { return expressions; }
                set
                {
                    expressions = value;
                    SetModified();
                    // Discards any pending ExpressionsBuilder edits, for the same reason as for
                    // Names.
                    expressionsBuilder = null;
                }
            }
            #region CommonCode
            public Builder(SfSetMultipleVariables origin = null)
                : base(origin)
            {
                // Starts from the origin's lists, so an unchanged Builder rebuilds with the same
                // names and expressions.
                if (origin != null)
                {
                    names = origin.Names;
                    expressions = origin.Expressions;
                }
            }

            public override int TypeId
            {
                get { return SfConstants.SetMultipleVariables; }
            }

            protected override SfSetMultipleVariables BuildImpl()
            {
                if (Origin != null)
                {
                    // A pending sequence builder takes precedence over the plain field. If Names
                    // was set to null and NamesBuilder was never used, null reaches Copy, which
                    // then keeps the origin's names.
                    return Origin.Copy(namesBuilder?.Build() ?? names, expressionsBuilder?.Build() ?? expressions, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, a new node is created from the two lists and the
                        // builder's comments.
                        return SfEmit.Instance.SetMultipleVariables(namesBuilder?.Build() ?? names, expressionsBuilder?.Build() ?? expressions, Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // A null-argument failure during creation is converted into the builder's
                        // missing-member exception rather than propagated as is.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
            #endregion
        }
    }
}

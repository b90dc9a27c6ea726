/*
 * Represents a date literal as an immutable syntax tree node: a Date keyword followed by a
 * literal, exposed as two child slots. New nodes come from SqlEmit, whether directly, through Copy
 * and Replace, or through the nested Builder, whose BuildImpl either copies an existing node or
 * asks SqlEmit for a fresh one. The nested Serializer writes the Date keyword and then the
 * literal, and reads them back in the same order. NodeFactory supplies error nodes and builders.
 * Slot order, serialized order and the grammar order Date then Literal all agree.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

// DateLiteral ::= Date SqlLiteral;
namespace Miberia.AnsiSql
{
    namespace AST
    {
        /// <summary>
        /// Inherits the Literal child from SqlLiteralExpr and adds only the leading Date keyword.
        /// </summary>
        public class SqlDateLiteral : SqlLiteralExpr
        {
            /// <summary>
            /// The First attribute marks the leading child; Date is also slot 0 in GetSlot and is
            /// the first child the serializer writes.
            /// </summary>
            [Zenletia.Common.AST.Compound.First]
            public readonly SqlKeyword Date;
            public new const string NodeName = "DateLiteral";

            /// <summary>
            /// Created on the first read of Factory and reused after that.
            /// </summary>
            private static SqlDateLiteral.NodeFactory factory;
            /// <summary>
            /// Returned as the serializer's Key, so it tags serialized data as belonging to this
            /// node type.
            /// </summary>
            private const long uniqueKey = 639276723485998889L;

            /// <summary>
            /// Validates both members before chaining to the unchecked constructor;
            /// MemberValidation either throws or returns true, so the conditional always passes
            /// date through unchanged.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal SqlDateLiteral(SqlKeyword date, SqlLiteral literal)
                : this(MemberValidation(date, literal) ? date : null, literal, 0)
            {
            }
            [ExcludeFromCodeCoverage]
            static private bool MemberValidation(SqlKeyword date, SqlLiteral literal)
            {
                // Date is tested first, so when both are null the exception names Date: (null,
                // null) throws with parameter name Date.
                string nullMember = date == null ? "Date" : literal == null ? "Literal" : null;
                if (nullMember != null)
                {
                    throw new System.ArgumentNullException(nullMember, "SqlDateLiteral must not contain null members.");
                }
                return true;
            }
            /// <summary>
            /// Assigns members with no null check; the unused int parameter only gives this
            /// overload a signature apart from the validated one, and the serializer's CreateObject
            /// calls it directly.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected SqlDateLiteral(SqlKeyword date, SqlLiteral literal, int __filler)
                : base(literal, 0)
            {
                this.Date = date;
            }
            /// <summary>
            /// Uses the same validation trick as the two-argument constructor, but also carries
            /// source location to the base.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal SqlDateLiteral(SqlKeyword date, SqlLiteral literal, ref Zenletia.Common.AST.LocationInfo locationInfo)
                : this(ref locationInfo, MemberValidation(date, literal) ? date : null, literal)
            {
            }
            [ExcludeFromCodeCoverage]
            protected SqlDateLiteral(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword date, SqlLiteral literal)
                : base(ref locationInfo, literal)
            {
                this.Date = date;
            }
            /// <summary>
            /// The constructors from here to the PlainAtom overload leave Date unset, taking an
            /// error flag, a raw text sequence or only a location; NodeFactory's error nodes use
            /// the text and location-only forms, and the location-only form forces isError to true.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected SqlDateLiteral(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
            {
            }
            [ExcludeFromCodeCoverage]
            protected internal SqlDateLiteral(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                : base(text)
            {
            }
            [ExcludeFromCodeCoverage]
            protected internal SqlDateLiteral(ref Zenletia.Common.AST.LocationInfo locationInfo)
                : base(ref locationInfo, true)
            {
            }
            [ExcludeFromCodeCoverage]
            protected SqlDateLiteral(Zenletia.Common.AST.PlainAtom node)
                : base(node)
            {
            }
            [ExcludeFromCodeCoverage]
            protected override int AstType
            {
                get
                {
                    return SqlConstants.DateLiteral;
                }
            }
            /// <summary>
            /// Maps index 0 to Date and index 1 to the inherited Literal; any other index throws,
            /// so callers must stay below SlotCount.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
            {
                if (index == 0)
                {
                    return slot.Fill(this.Date);
                }
                if (index == 1)
                {
                    return slot.Fill(this.Literal);
                }
                throw new System.ArgumentException("Index out of bounds");
            }
            [ExcludeFromCodeCoverage]
            protected override int SlotCount
            {
                get
                {
                    return 2;
                }
            }
            [ExcludeFromCodeCoverage]
            new public static Zenletia.Common.AST.Factory<SqlDateLiteral, SqlDateLiteral.Builder> Factory
            {
                get
                {
                    return factory ?? (factory = new SqlDateLiteral.NodeFactory());
                }
            }
            /// <summary>
            /// Lets base-class code that swaps only the literal get a SqlDateLiteral back, with the
            /// Date keyword kept.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override SqlLiteralExpr CopyLiteralExpr(SqlLiteral literal, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
            {
                return this.Copy(literal, trackerTokenSource);
            }
            [ExcludeFromCodeCoverage]
            public SqlDateLiteral Copy(SqlLiteral literal = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
            {
                // A null literal means keep the current one, so Copy cannot clear Literal; Date is
                // always carried over, and the node is built through SqlEmit rather than a
                // constructor.
                var result = SqlEmit.Instance.CreateDateLiteral(this.Date, literal == null ? this.Literal : literal);
                this.TrackCopy(result, trackerTokenSource);
                return result;
            }
            [ExcludeFromCodeCoverage]
            protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            {
                return SqlEmit.Instance.CreateDateLiteral(ctx.Apply(this.Date), ctx.Apply(this.Literal));
            }
            [ExcludeFromCodeCoverage]
            private new class NodeFactory : Zenletia.Common.AST.Factory<SqlDateLiteral, SqlDateLiteral.Builder>
            {
                protected override SqlDateLiteral CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
                {
                    return new SqlDateLiteral(ref location);
                }
                protected override SqlDateLiteral CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                {
                    return new SqlDateLiteral(text);
                }
                public override SqlDateLiteral.Builder CreateBuilder(SqlDateLiteral node)
                {
                    return new SqlDateLiteral.Builder(node);
                }
            }
            [ExcludeFromCodeCoverage]
            [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
            new internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlDateLiteral>
            {
                public override long Key
                {
                    get
                    {
                        return SqlDateLiteral.uniqueKey;
                    }
                }
                protected override void WriteChildren(SqlDateLiteral node, Zenletia.Common.Serialization.SerializerContext ctx)
                {
                    ctx.Write(node.Date);
                    ctx.Write(node.Literal);
                }
                protected override SqlDateLiteral CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
                {
                    // Reads the children in the order WriteChildren wrote them, because C#
                    // evaluates arguments left to right; the unvalidated constructor means null
                    // children are not rejected here.
                    return new SqlDateLiteral((SqlKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
                }
            }
            [ExcludeFromCodeCoverage]
            new public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlDateLiteral>
            {
                private SqlLiteral literal;

                /// <summary>
                /// With an origin the builder starts from that node's literal; without one, literal
                /// starts null and must be set before building.
                /// </summary>
                public Builder(SqlDateLiteral origin = null)
                    : base(origin)
                {
                    if (origin != null)
                    {
                        this.literal = origin.Literal;
                    }
                }
                public override int TypeId
                {
                    get
                    {
                        return SqlConstants.DateLiteral;
                    }
                }
                public SqlLiteral Literal
                {
                    get
                    {
                        return this.literal;
                    }
                    set
                    {
                        // Null is refused only on a fresh builder; with an origin, a null literal
                        // makes BuildImpl's Copy keep the origin's literal.
                        if (this.Origin == null && value == null)
                        {
                            throw new System.ArgumentNullException("value", "Literal value can't be null.");
                        }
                        this.literal = value;
                        this.SetModified();
                    }
                }
                protected override SqlDateLiteral BuildImpl()
                {
                    // An origin is copied with the builder's literal and copy-tracker token, so
                    // the origin's Date keyword is reused.
                    if (this.Origin != null)
                    {
                        return this.Origin.Copy(this.literal, this.CopyTrackerToken);
                    }
                    try
                    {
                        // A fresh node is made by SqlEmit from only the literal and comments, so
                        // the Date keyword comes from SqlEmit; any ArgumentNullException is
                        // rethrown as the builder's missing-member exception.
                        return SqlEmit.Instance.DateLiteral(this.literal, this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}

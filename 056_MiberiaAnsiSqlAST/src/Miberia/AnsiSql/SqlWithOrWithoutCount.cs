/*
 * Represents a WITH or WITHOUT keyword followed by a Count keyword as an immutable syntax tree
 * node with exactly two child slots. Nodes come from SqlEmit: directly, through Copy and Replace,
 * or through the nested Builder, which either copies an origin node or asks SqlEmit for a fresh
 * one. The nested Serializer writes the two keywords in slot order and reads them back in that
 * order, and NodeFactory supplies error nodes and builders. Only the WithOrWithoutKeyword child
 * can be changed through Copy or the Builder; Count always comes from the source node or from
 * SqlEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

// WithOrWithoutCount ::= WithOrWithoutKeyword Count;
namespace Miberia.AnsiSql
{
    namespace AST
    {
        /// <summary>
        /// Unlike a literal node, this derives straight from SqlCompound and stores both of its
        /// children itself.
        /// </summary>
        public class SqlWithOrWithoutCount : SqlCompound
        {
            /// <summary>
            /// Slot 0 and the first child serialized.
            /// </summary>
            public readonly SqlWithOrWithoutKeyword WithOrWithoutKeyword;

            /// <summary>
            /// Slot 1 and the second child serialized; no Copy parameter or builder property can
            /// replace it.
            /// </summary>
            public readonly SqlKeyword Count;
            public new const string NodeName = "WithOrWithoutCount";

            private static SqlWithOrWithoutCount.NodeFactory factory;
            /// <summary>
            /// Given back as the serializer's Key, tagging serialized data with this node type.
            /// </summary>
            private const long uniqueKey = 639276723485997548L;

            /// <summary>
            /// MemberValidation runs inside the constructor chain, so both keywords are checked
            /// before any field is set; it returns true or throws, which leaves the first argument
            /// unchanged.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal SqlWithOrWithoutCount(SqlWithOrWithoutKeyword withOrWithoutKeyword, SqlKeyword count)
                : this(MemberValidation(withOrWithoutKeyword, count) ? withOrWithoutKeyword : null, count, 0)
            {
            }
            [ExcludeFromCodeCoverage]
            static private bool MemberValidation(SqlWithOrWithoutKeyword withOrWithoutKeyword, SqlKeyword count)
            {
                // WithOrWithoutKeyword is checked before Count, so a call with both null reports
                // WithOrWithoutKeyword as the missing member.
                string nullMember = withOrWithoutKeyword == null ? "WithOrWithoutKeyword" : count == null ? "Count" : null;
                if (nullMember != null)
                {
                    throw new System.ArgumentNullException(nullMember, "SqlWithOrWithoutCount must not contain null members.");
                }
                return true;
            }
            /// <summary>
            /// Sets both fields with no null check; the dummy int only separates this signature
            /// from the validated internal one, and the serializer relies on it.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected SqlWithOrWithoutCount(SqlWithOrWithoutKeyword withOrWithoutKeyword, SqlKeyword count, int __filler)
                : base(0)
            {
                this.WithOrWithoutKeyword = withOrWithoutKeyword;
                this.Count = count;
            }
            /// <summary>
            /// Validates exactly like the two-argument constructor, then keeps the location for the
            /// base.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal SqlWithOrWithoutCount(SqlWithOrWithoutKeyword withOrWithoutKeyword, SqlKeyword count, ref Zenletia.Common.AST.LocationInfo locationInfo)
                : this(ref locationInfo, MemberValidation(withOrWithoutKeyword, count) ? withOrWithoutKeyword : null, count)
            {
            }
            /// <summary>
            /// Passes false as the base error flag, because a node with both keywords set is a real
            /// node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected SqlWithOrWithoutCount(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlWithOrWithoutKeyword withOrWithoutKeyword, SqlKeyword count)
                : base(ref locationInfo, false)
            {
                this.WithOrWithoutKeyword = withOrWithoutKeyword;
                this.Count = count;
            }
            /// <summary>
            /// The constructors from here on set neither keyword; NodeFactory builds its error
            /// nodes from the text form and the location-only form, and the latter always passes
            /// true as the error flag.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected SqlWithOrWithoutCount(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
            {
            }
            [ExcludeFromCodeCoverage]
            protected internal SqlWithOrWithoutCount(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                : base(text)
            {
            }
            [ExcludeFromCodeCoverage]
            protected internal SqlWithOrWithoutCount(ref Zenletia.Common.AST.LocationInfo locationInfo)
                : base(ref locationInfo, true)
            {
            }
            [ExcludeFromCodeCoverage]
            protected SqlWithOrWithoutCount(Zenletia.Common.AST.PlainAtom node)
                : base(node)
            {
            }
            [ExcludeFromCodeCoverage]
            protected override int AstType
            {
                get
                {
                    return SqlConstants.WithOrWithoutCount;
                }
            }
            /// <summary>
            /// Index 0 yields WithOrWithoutKeyword and index 1 yields Count; anything else throws,
            /// matching the two slots reported by SlotCount.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
            {
                if (index == 0)
                {
                    return slot.Fill(this.WithOrWithoutKeyword);
                }
                if (index == 1)
                {
                    return slot.Fill(this.Count);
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
            new public static Zenletia.Common.AST.Factory<SqlWithOrWithoutCount, SqlWithOrWithoutCount.Builder> Factory
            {
                get
                {
                    return factory ?? (factory = new SqlWithOrWithoutCount.NodeFactory());
                }
            }
            [ExcludeFromCodeCoverage]
            public SqlWithOrWithoutCount Copy(SqlWithOrWithoutKeyword withOrWithoutKeyword = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
            {
                // Passing null keeps the current keyword, so the keyword cannot be cleared by
                // copying; Count is taken from this node every time.
                var result = SqlEmit.Instance.CreateWithOrWithoutCount(withOrWithoutKeyword == null ? this.WithOrWithoutKeyword : withOrWithoutKeyword, this.Count);
                // Links the new node to this one through TrackCopy before returning it.
                this.TrackCopy(result, trackerTokenSource);
                return result;
            }
            [ExcludeFromCodeCoverage]
            protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            {
                // Each keyword goes through the replacer context, and the node is rebuilt from
                // what comes back.
                return SqlEmit.Instance.CreateWithOrWithoutCount(ctx.Apply(this.WithOrWithoutKeyword), ctx.Apply(this.Count));
            }
            [ExcludeFromCodeCoverage]
            private new class NodeFactory : Zenletia.Common.AST.Factory<SqlWithOrWithoutCount, SqlWithOrWithoutCount.Builder>
            {
                protected override SqlWithOrWithoutCount CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
                {
                    return new SqlWithOrWithoutCount(ref location);
                }
                protected override SqlWithOrWithoutCount CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                {
                    return new SqlWithOrWithoutCount(text);
                }
                public override SqlWithOrWithoutCount.Builder CreateBuilder(SqlWithOrWithoutCount node)
                {
                    return new SqlWithOrWithoutCount.Builder(node);
                }
            }
            [ExcludeFromCodeCoverage]
            [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
            new internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlWithOrWithoutCount>
            {
                public override long Key
                {
                    get
                    {
                        return SqlWithOrWithoutCount.uniqueKey;
                    }
                }
                /// <summary>
                /// The write order here fixes the read order in CreateObject; swapping either side
                /// would cast each child to the other's type.
                /// </summary>
                protected override void WriteChildren(SqlWithOrWithoutCount node, Zenletia.Common.Serialization.SerializerContext ctx)
                {
                    ctx.Write(node.WithOrWithoutKeyword);
                    ctx.Write(node.Count);
                }
                protected override SqlWithOrWithoutCount CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
                {
                    // Arguments are evaluated left to right, so the first Read gives the keyword
                    // and the second gives Count; the unchecked constructor accepts null children.
                    return new SqlWithOrWithoutCount((SqlWithOrWithoutKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
                }
            }
            [ExcludeFromCodeCoverage]
            new public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlWithOrWithoutCount>
            {
                private SqlWithOrWithoutKeyword withOrWithoutKeyword;

                /// <summary>
                /// Copies only the origin's WithOrWithoutKeyword; the builder keeps no Count field.
                /// </summary>
                public Builder(SqlWithOrWithoutCount origin = null)
                    : base(origin)
                {
                    if (origin != null)
                    {
                        this.withOrWithoutKeyword = origin.WithOrWithoutKeyword;
                    }
                }
                public override int TypeId
                {
                    get
                    {
                        return SqlConstants.WithOrWithoutCount;
                    }
                }
                public SqlWithOrWithoutKeyword WithOrWithoutKeyword
                {
                    get
                    {
                        return this.withOrWithoutKeyword;
                    }
                    set
                    {
                        // A fresh builder refuses null, while a builder with an origin accepts it,
                        // and Copy then keeps the origin's keyword.
                        if (this.Origin == null && value == null)
                        {
                            throw new System.ArgumentNullException("value", "WithOrWithoutKeyword value can't be null.");
                        }
                        this.withOrWithoutKeyword = value;
                        this.SetModified();
                    }
                }
                protected override SqlWithOrWithoutCount BuildImpl()
                {
                    if (this.Origin != null)
                    {
                        // An origin is copied with the builder's keyword and tracker token, so
                        // Count always comes from the origin.
                        return this.Origin.Copy(this.withOrWithoutKeyword, this.CopyTrackerToken);
                    }
                    try
                    {
                        // A fresh build passes only the keyword and comments, so Count is supplied
                        // by SqlEmit; an ArgumentNullException from it becomes the builder's
                        // missing-member exception.
                        return SqlEmit.Instance.WithOrWithoutCount(this.withOrWithoutKeyword, this.Comments);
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

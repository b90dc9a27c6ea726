/*
 * Represents the large-or-regular tablespace mode as an immutable node with a single keyword
 * member. Nodes come from the validating constructors, Copy, Replace, the nested Serializer or the
 * nested Builder. Slot 0 is the only slot and exposes Keyword, and the serializer writes and reads
 * just that one member. The Builder either edits an existing origin and copies it with Copy, or
 * assembles a new node through Db2Emit.Instance. The NodeFactory supplies error nodes and
 * builders.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.DB2.Sql.Ast
{

    public class Db2LargeOrRegularMode : Db2CreateTablespaceMode
    {
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards
        /// keyword; the conditional lets the null check run inside the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]     internal Db2LargeOrRegularMode(Miberia.DB2.Sql.Ast.Db2LargeRegularKeyword keyword) : 
                this(MemberValidation(keyword) ? keyword : null, 0) { }
        [ExcludeFromCodeCoverage]     private static bool MemberValidation(Miberia.DB2.Sql.Ast.Db2LargeRegularKeyword keyword) 
        {
            // A null keyword is reported under the member name Keyword.
            string name = keyword == null ? "Keyword" : null;
            if (name != null)
                throw new System.ArgumentNullException(name, "Db2LargeOrRegularMode must not contain null members.");
            return true;
        }
        /// <summary>
        /// Skips the null check. The int parameter only tells this overload apart from the
        /// validating one, and the Serializer's CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]     protected Db2LargeOrRegularMode(Miberia.DB2.Sql.Ast.Db2LargeRegularKeyword keyword, int __filler) : 
            base(0) 
        {
            this.Keyword = keyword;
        }
        /// <summary>
        /// Takes the validating path and also records the node's source location.
        /// </summary>
        [ExcludeFromCodeCoverage]     internal Db2LargeOrRegularMode(Miberia.DB2.Sql.Ast.Db2LargeRegularKeyword keyword, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(keyword) ? keyword : null) { }
        [ExcludeFromCodeCoverage]     protected Db2LargeOrRegularMode(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.DB2.Sql.Ast.Db2LargeRegularKeyword keyword) : 
            base(ref locationInfo, false) 
        {
            this.Keyword = keyword;
        }
        [ExcludeFromCodeCoverage]     protected Db2LargeOrRegularMode(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]     protected internal Db2LargeOrRegularMode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
            base(text) { }
        /// <summary>
        /// Builds an error node: the base gets true as the error flag, and Keyword stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]     protected internal Db2LargeOrRegularMode(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]     protected Db2LargeOrRegularMode(Zenletia.Common.AST.PlainAtom node) : 
            base(node) { }
        public const string NodeName = "LargeOrRegularMode";
        public readonly Miberia.DB2.Sql.Ast.Db2LargeRegularKeyword Keyword;
        [ExcludeFromCodeCoverage]     protected override int AstType
        {
            get
            {
                return Db2Constants.LargeOrRegularMode;
            }
        }
        /// <summary>
        /// Only index 0 is valid and any other index throws, in line with the SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]     protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Keyword);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]     protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        /// <summary>
        /// Key the Serializer reports to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723740790112L;
        private static Db2LargeOrRegularMode.NodeFactory factory;
        [ExcludeFromCodeCoverage]     public static Zenletia.Common.AST.Factory<Miberia.DB2.Sql.Ast.Db2LargeOrRegularMode, Miberia.DB2.Sql.Ast.Db2LargeOrRegularMode.Builder> Factory
        {
            get
            {
                // The factory is built on first access and reused from the static field afterward.
                return factory ?? (factory = new Db2LargeOrRegularMode.NodeFactory());
            }
        }
        /// <summary>
        /// A null keyword keeps the current one, so Copy() and Copy(null) both yield a node with
        /// this node's Keyword. The result goes to TrackCopy before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]     public Miberia.DB2.Sql.Ast.Db2LargeOrRegularMode Copy(Miberia.DB2.Sql.Ast.Db2LargeRegularKeyword keyword = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Miberia.DB2.Sql.Ast.Db2LargeOrRegularMode copiedNode = Db2Emit.Instance.CreateLargeOrRegularMode(keyword ?? this.Keyword);
            base.TrackCopy(copiedNode, trackerTokenSource);
            return copiedNode;
        }
        [ExcludeFromCodeCoverage]     protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Passes the keyword through the replacer context and builds a new node around the
            // result.
            return Db2Emit.Instance.CreateLargeOrRegularMode(ctx.Apply<Miberia.DB2.Sql.Ast.Db2LargeRegularKeyword>(this.Keyword));
        }
        [ExcludeFromCodeCoverage]     private class NodeFactory : Zenletia.Common.AST.Factory<Miberia.DB2.Sql.Ast.Db2LargeOrRegularMode, Miberia.DB2.Sql.Ast.Db2LargeOrRegularMode.Builder>
        {
            protected override Db2LargeOrRegularMode CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new Db2LargeOrRegularMode(ref location);
            }
            protected override Db2LargeOrRegularMode CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new Db2LargeOrRegularMode(text);
            }
            public override Db2LargeOrRegularMode.Builder CreateBuilder(Db2LargeOrRegularMode node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]     [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2LargeOrRegularMode>
        {
            public override long Key
            {
                get
                {
                    return Db2LargeOrRegularMode.uniqueKey;
                }
            }
            protected override void WriteChildren(Db2LargeOrRegularMode node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The one member written here is the one member CreateObject reads back.
                ctx.Write(node.Keyword);
            }
            protected override Db2LargeOrRegularMode CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a null keyword read from the stream is
                // kept as is.
                return new Db2LargeOrRegularMode((Miberia.DB2.Sql.Ast.Db2LargeRegularKeyword)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]     public class Builder : Zenletia.Common.AST.CompoundBuilder<Miberia.DB2.Sql.Ast.Db2LargeOrRegularMode>
        {
            /// <summary>
            /// Holds the keyword to build with; it starts as the origin's keyword when there is an
            /// origin.
            /// </summary>
            private Miberia.DB2.Sql.Ast.Db2LargeRegularKeyword keyword;
            public Builder(Miberia.DB2.Sql.Ast.Db2LargeOrRegularMode origin = null) : base(origin)
            {
                if (origin != null)
                    keyword = origin.Keyword;
            }
            public override int TypeId
            {
                get
                {
                    return Db2Constants.LargeOrRegularMode;
                }
            }
            public Miberia.DB2.Sql.Ast.Db2LargeRegularKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
                set
                {
                    // Null is refused only when there is no origin. With an origin, null is
                    // allowed because BuildImpl hands it to Copy, where keyword ?? this.Keyword
                    // keeps the origin's value. For example, a builder over a node holding keyword
                    // K whose Keyword is then set to null builds a node that still holds K.
                    if (base.Origin == null && value == null)
                        throw new System.ArgumentNullException("value", "Keyword value can't be null.");
                    this.keyword = value;
                    base.SetModified();
                }
            }
            protected override Miberia.DB2.Sql.Ast.Db2LargeOrRegularMode BuildImpl()
            {
                if (base.Origin != null)
                {
                    // Copy replaces Keyword only when this.keyword is non-null.
                    return base.Origin.Copy(this.keyword, base.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // With no origin, a keyword that was never set reaches Db2Emit as null.
                        return Db2Emit.Instance.LargeOrRegularMode(this.keyword);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // An ArgumentNullException raised while building is rethrown as the
                        // builder's missing-member exception built from it.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}

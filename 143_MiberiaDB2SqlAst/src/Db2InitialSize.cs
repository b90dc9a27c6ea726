/*
 * Represents an INITIALSIZE clause as an immutable syntax node with three members: the keyword, a
 * size expression and an optional size-kind keyword. Nodes come from the validating constructors,
 * from Copy and Replace (both through Db2Emit.Instance), from the nested Serializer, or from the
 * nested Builder, which either builds a fresh node or copies an origin node with changed members.
 * GetSlot and SlotCount expose the three members in a fixed order, 0 to 2, and the serializer
 * writes and reads them in that same order. Error nodes, which carry no members, come from the
 * NodeFactory.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.DB2.Sql.Ast
{

    public class Db2InitialSize : Db2Compound
    {
        /// <summary>
        /// A constructor initializer can hold only an expression, so the null check runs inside the
        /// conditional. MemberValidation either throws or returns true, so iNITIALSIZE is always
        /// passed through unchanged. sizeKind is not checked because Option is a value type, as its
        /// use inside Nullable in Copy requires.
        /// </summary>
        [ExcludeFromCodeCoverage]     internal Db2InitialSize(Miberia.DB2.Sql.Ast.Db2Keyword iNITIALSIZE, Miberia.AnsiSql.AST.SqlExpr size, Zenletia.Common.AST.Option<Miberia.DB2.Sql.Ast.Db2SizeKindKeyword> sizeKind) : 
                this(MemberValidation(iNITIALSIZE, size) ? iNITIALSIZE : null, size, sizeKind, 0) { }
        /// <summary>
        /// Reports only the first null member, checking INITIALSIZE before Size; when both are null
        /// the exception names INITIALSIZE.
        /// </summary>
        [ExcludeFromCodeCoverage]     private static bool MemberValidation(Miberia.DB2.Sql.Ast.Db2Keyword iNITIALSIZE, Miberia.AnsiSql.AST.SqlExpr size) 
        {
            string name = iNITIALSIZE == null ? "INITIALSIZE" : size == null ? "Size" : null;
            if (name != null)
                throw new System.ArgumentNullException(name, "Db2InitialSize must not contain null members.");
            return true;
        }
        /// <summary>
        /// Assigns the members without any null check. The int parameter only tells this overload
        /// apart from the validating one with the same member types, and the Serializer's
        /// CreateObject uses it to rebuild nodes read back from a stream.
        /// </summary>
        [ExcludeFromCodeCoverage]     protected Db2InitialSize(Miberia.DB2.Sql.Ast.Db2Keyword iNITIALSIZE, Miberia.AnsiSql.AST.SqlExpr size, Zenletia.Common.AST.Option<Miberia.DB2.Sql.Ast.Db2SizeKindKeyword> sizeKind, int __filler) : 
            base(0) 
        {
            this.INITIALSIZE = iNITIALSIZE;
            this.Size = size;
            this.SizeKind = sizeKind;
        }
        /// <summary>
        /// Runs the same validation as the first constructor, but the node also records its source
        /// position from the location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]     internal Db2InitialSize(Miberia.DB2.Sql.Ast.Db2Keyword iNITIALSIZE, Miberia.AnsiSql.AST.SqlExpr size, Zenletia.Common.AST.Option<Miberia.DB2.Sql.Ast.Db2SizeKindKeyword> sizeKind, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(iNITIALSIZE, size) ? iNITIALSIZE : null, size, sizeKind) { }
        [ExcludeFromCodeCoverage]     protected Db2InitialSize(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.DB2.Sql.Ast.Db2Keyword iNITIALSIZE, Miberia.AnsiSql.AST.SqlExpr size, Zenletia.Common.AST.Option<Miberia.DB2.Sql.Ast.Db2SizeKindKeyword> sizeKind) : 
            base(ref locationInfo, false) 
        {
            this.INITIALSIZE = iNITIALSIZE;
            this.Size = size;
            this.SizeKind = sizeKind;
        }
        [ExcludeFromCodeCoverage]     protected Db2InitialSize(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]     protected internal Db2InitialSize(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
            base(text) { }
        /// <summary>
        /// Builds an error node: passing true as the error flag to the base marks it as one, and
        /// its member fields keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]     protected internal Db2InitialSize(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]     protected Db2InitialSize(Zenletia.Common.AST.PlainAtom node) : 
            base(node) { }
        public const string NodeName = "InitialSize";
        public readonly Miberia.DB2.Sql.Ast.Db2Keyword INITIALSIZE;
        public readonly Miberia.AnsiSql.AST.SqlExpr Size;
        public readonly Zenletia.Common.AST.Option<Db2SizeKindKeyword> SizeKind;
        [ExcludeFromCodeCoverage]     protected override int AstType
        {
            get
            {
                return Db2Constants.InitialSize;
            }
        }
        /// <summary>
        /// Maps slot indexes to members. Index 2 lets the Option fill the slot itself, and its
        /// return value is passed back as is. Any index outside 0 to 2 throws, matching the
        /// SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]     protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.INITIALSIZE);
                case 1:
                    return slot.Fill(this.Size);
                case 2:
                    return this.SizeKind.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]     protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        /// <summary>
        /// Fixed key the Serializer reports to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723740788356L;
        private static Db2InitialSize.NodeFactory factory;
        [ExcludeFromCodeCoverage]     public static Zenletia.Common.AST.Factory<Miberia.DB2.Sql.Ast.Db2InitialSize, Miberia.DB2.Sql.Ast.Db2InitialSize.Builder> Factory
        {
            get
            {
                // The factory is created on first access and cached in the static field for later
                // calls.
                return factory ?? (factory = new Db2InitialSize.NodeFactory());
            }
        }
        /// <summary>
        /// A null size keeps the current Size. A sizeKind without a value keeps the current
        /// SizeKind, while any wrapped Option replaces it, even one holding no keyword, so a caller
        /// can drop the size kind this way. INITIALSIZE is always carried over. The new node goes
        /// to TrackCopy with the token source before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]     public Miberia.DB2.Sql.Ast.Db2InitialSize Copy(Miberia.AnsiSql.AST.SqlExpr size = null, System.Nullable<Zenletia.Common.AST.Option<Miberia.DB2.Sql.Ast.Db2SizeKindKeyword>> sizeKind = default(System.Nullable<Zenletia.Common.AST.Option<Miberia.DB2.Sql.Ast.Db2SizeKindKeyword>>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Miberia.DB2.Sql.Ast.Db2InitialSize copiedNode = Db2Emit.Instance.CreateInitialSize(this.INITIALSIZE, size ?? this.Size, sizeKind.HasValue ? sizeKind.Value : this.SizeKind);
            base.TrackCopy(copiedNode, trackerTokenSource);
            return copiedNode;
        }
        [ExcludeFromCodeCoverage]     protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs each of the three members through the replacer context and builds a new node
            // from the results.
            return Db2Emit.Instance.CreateInitialSize(ctx.Apply<Miberia.DB2.Sql.Ast.Db2Keyword>(this.INITIALSIZE), ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(this.Size), ctx.Apply<Miberia.DB2.Sql.Ast.Db2SizeKindKeyword>(this.SizeKind));
        }
        [ExcludeFromCodeCoverage]     private class NodeFactory : Zenletia.Common.AST.Factory<Miberia.DB2.Sql.Ast.Db2InitialSize, Miberia.DB2.Sql.Ast.Db2InitialSize.Builder>
        {
            protected override Db2InitialSize CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new Db2InitialSize(ref location);
            }
            protected override Db2InitialSize CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new Db2InitialSize(text);
            }
            public override Db2InitialSize.Builder CreateBuilder(Db2InitialSize node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported through MEF as a serializer delegate, so the serialization layer can find it by
        /// composition rather than by a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]     [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2InitialSize>
        {
            public override long Key
            {
                get
                {
                    return Db2InitialSize.uniqueKey;
                }
            }
            /// <summary>
            /// The write order INITIALSIZE, Size, SizeKind must match the read order in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(Db2InitialSize node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.INITIALSIZE);
                ctx.Write(node.Size);
                node.SizeKind.Serialize(ctx);
            }
            protected override Db2InitialSize CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads consume the stream in
                // the order WriteChildren wrote it. The non-validating constructor is used, so
                // null members read back are accepted.
                return new Db2InitialSize((Miberia.DB2.Sql.Ast.Db2Keyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), Zenletia.Common.AST.Option<Miberia.DB2.Sql.Ast.Db2SizeKindKeyword>.Read(ctx), 0);
            }
        }
        [ExcludeFromCodeCoverage]     public class Builder : Zenletia.Common.AST.CompoundBuilder<Miberia.DB2.Sql.Ast.Db2InitialSize>
        {
            /// <summary>
            /// Held in a member wrapper, so Size can be set either as a finished expression or
            /// through a child builder from SetSizeBuilder or GetSizeBuilder.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> size;
            /// <summary>
            /// Plain field; null stands for no size kind, and the constructor leaves it null when
            /// the origin's SizeKind has no value.
            /// </summary>
            private Miberia.DB2.Sql.Ast.Db2SizeKindKeyword sizeKind;
            public Builder(Miberia.DB2.Sql.Ast.Db2InitialSize origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.size.Value = origin.Size;
                    if (origin.SizeKind.HasValue)
                        sizeKind = origin.SizeKind.Value;
                }
            }
            public override int TypeId
            {
                get
                {
                    return Db2Constants.InitialSize;
                }
            }
            public Miberia.AnsiSql.AST.SqlExpr Size
            {
                get
                {
                    return this.size.Value;
                }
                set
                {
                    // Null is rejected here, so Size can only be missing on a builder that never
                    // assigned it.
                    this.size.SetValue(value ?? throw new System.ArgumentNullException("value", "Size value can't be null."), this);
                }
            }
            public TBuilder GetSizeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.size);
            }
            public void SetSizeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                this.size.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetSizeSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes the
                // builder's own member rather than a copy of it.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Miberia.DB2.Sql.Ast.Db2InitialSize.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (Miberia.DB2.Sql.Ast.Db2InitialSize.Builder builder) => ref builder.size);
            }
            public Miberia.DB2.Sql.Ast.Db2SizeKindKeyword SizeKind
            {
                get
                {
                    return this.sizeKind;
                }
                set
                {
                    // SetModified records the change. Unlike Size, null is accepted here and means
                    // the clause has no size kind.
                    this.sizeKind = value;
                    base.SetModified();
                }
            }
            protected override Miberia.DB2.Sql.Ast.Db2InitialSize BuildImpl()
            {
                if (base.Origin != null)
                {
                    // The builder's sizeKind converts into a Nullable that always has a value, so
                    // Copy replaces the origin's SizeKind with it instead of keeping the old one.
                    // A null from size.GetValue(), by contrast, makes Copy keep the origin's Size.
                    return base.Origin.Copy(this.size.GetValue(), this.sizeKind, base.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // With no origin, the node comes from Db2Emit with the builder's comments
                        // attached.
                        return Db2Emit.Instance.InitialSize(this.size.GetValue(), this.sizeKind, base.Comments);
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

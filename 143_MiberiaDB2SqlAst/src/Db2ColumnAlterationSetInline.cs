/*
 * Models the DB2 column alteration that sets an inline length, as an immutable syntax node with
 * two children: a SqlKeyword named Set and a Db2ColumnOptionInlineLength. The internal
 * constructors validate both children before chaining to protected constructors that assign them,
 * while the serializer and the error paths call the protected ones directly. GetSlot exposes the
 * children by index, and Copy and Replace rebuild the node through Db2Emit. The Builder keeps the
 * inline length in a BaseBuilder.Member, which can be set either as a value or through a nested
 * builder.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    ///   <para>Db2ColumnAlterationSetInline grammar element.</para>
    /// </summary>
    /// <remarks>Represents an element with the following grammar definition:<code language="none">
    /// set inline length Db2ColumnOptionInlineLength</code>
    /// </remarks>
    public class Db2ColumnAlterationSetInline : SqlAlterColumnAction, IDb2Ast, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable
    {
        /// <summary>
        /// <para>The <see cref ="Miberia.AnsiSql.AST.SqlKeyword"/> ast.</para>
        /// </summary>
        public readonly SqlKeyword Set;

        /// <summary>
        /// <para>The <see cref ="Db2ColumnOptionInlineLength"/> ast.</para>
        /// </summary>
        public readonly Db2ColumnOptionInlineLength InlineLength;

        /// <summary>
        /// <para>The <see cref ="System.String"/> ast.</para>
        /// </summary>
        public const string NodeName = "ColumnAlterationSetInline";

        /// <summary>
        /// MemberValidation runs in the initializer, so nulls are rejected before any field is set.
        /// It returns true or throws, so set passes through unchanged and the 0 picks the assigning
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationSetInline(SqlKeyword set, Db2ColumnOptionInlineLength inlineLength)
            : this((MemberValidation(set, inlineLength) ? set : null), inlineLength, 0)
        {
        }

        /// <summary>
        /// Reports the first null in grammar order, so a null set is reported as "Set" even when
        /// inlineLength is also null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword set, Db2ColumnOptionInlineLength inlineLength)
        {
            string name =
                set == null ? "Set" :
                inlineLength == null ? "InlineLength" :
                null;
            if (name != null) throw new ArgumentNullException(name, "Db2ColumnAlterationSetInline must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this overload. Nothing is validated here, which
        /// lets the Serializer construct nodes from whatever values it reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationSetInline(SqlKeyword set, Db2ColumnOptionInlineLength inlineLength, int __filler)
            : base(0)
        {
            // Same InitToken read as in the other protected constructors, made before Set and
            // InlineLength are assigned.
            GC.KeepAlive(InitToken);
            this.Set = set;
            this.InlineLength = inlineLength;
        }

        [ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationSetInline(SqlKeyword set, Db2ColumnOptionInlineLength inlineLength, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(set, inlineLength) ? set : null,
                inlineLength)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationSetInline(ref LocationInfo locationInfo, SqlKeyword set, Db2ColumnOptionInlineLength inlineLength)
            : base(ref locationInfo, false)
        {
            GC.KeepAlive(InitToken);
            this.Set = set;
            this.InlineLength = inlineLength;
        }

        /// <summary>
        /// The error and raw-text constructors leave Set and InlineLength null. NodeFactory uses
        /// the text and location forms to produce error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationSetInline(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2ColumnAlterationSetInline(Sequence<PlainAtom> text) : base(text)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2ColumnAlterationSetInline(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationSetInline(PlainAtom node) : base(node)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.ColumnAlterationSetInline; }
        }

        /// <summary>
        /// Index 0 is Set and index 1 is InlineLength, matching SlotCount of 2; any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Set);
                case 1:
                    return slot.Fill(InlineLength);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<Db2ColumnAlterationSetInline, Db2ColumnAlterationSetInline.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only InlineLength can be swapped: a null argument keeps the existing one, and Set is
        /// always carried over. For example, Copy(newLength) gives a node with this Set and
        /// newLength, and TrackCopy is then called with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2ColumnAlterationSetInline Copy(
            Db2ColumnOptionInlineLength inlineLength = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateColumnAlterationSetInline(
                this.Set,
                inlineLength == null ? this.InlineLength : inlineLength);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Both children go through ctx.Apply, so a replacement may change Set as well, which Copy
        /// cannot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateColumnAlterationSetInline(
                ctx.Apply(this.Set),
                ctx.Apply(this.InlineLength));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
        /// <summary>
        /// Serializer.Key returns this constant, which is distinct from the uniqueKey of
        /// Db2AlterTableAccessControl and Db2CompressOff.
        /// </summary>
        const long uniqueKey = 639276723739934019L;
        static readonly Nil InitToken;

        static Db2ColumnAlterationSetInline()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2ColumnAlterationSetInline, Db2ColumnAlterationSetInline.Builder>
        {
            protected override Db2ColumnAlterationSetInline CreateErrorNode(ref LocationInfo location)
            {
                return new Db2ColumnAlterationSetInline(ref location);
            }

            protected override Db2ColumnAlterationSetInline CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2ColumnAlterationSetInline(text);
            }

            public override Db2ColumnAlterationSetInline.Builder CreateBuilder(Db2ColumnAlterationSetInline node)
            {
                return new Db2ColumnAlterationSetInline.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2ColumnAlterationSetInline>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes Set then InlineLength. CreateObject reads and casts them in that same order
            /// and passes them to the filler constructor.
            /// </summary>
            protected override void WriteChildren(Db2ColumnAlterationSetInline node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.InlineLength);
            }

            protected override Db2ColumnAlterationSetInline CreateObject(SerializerContext ctx)
            {
                return new Db2ColumnAlterationSetInline(
                    (SqlKeyword)ctx.Read(),
                    (Db2ColumnOptionInlineLength)ctx.Read(),
                    0
                    );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2ColumnAlterationSetInline>
        {
            /// <summary>
            /// The inline length is held as a BaseBuilder.Member rather than a plain field, so
            /// GetInlineLengthBuilder and SetInlineLengthBuilder can attach a nested builder. The
            /// builder has no member for Set.
            /// </summary>
            BaseBuilder.Member<Db2ColumnOptionInlineLength> inlineLength;

            public Builder(Db2ColumnAlterationSetInline origin = null) : base(origin) 
            {
                if (origin != null)
                {
                    inlineLength.Value = origin.InlineLength;
                }
            }
            /// <summary>
            /// Gets the type identifier of <see cref="Db2ColumnAlterationSetInline"/> ast.
            /// </summary>
            public override int TypeId { get { return Db2Constants.ColumnAlterationSetInline; } }
            /// <summary>
            /// Gets or sets the <see cref="Db2ColumnOptionInlineLength"/> ast.
            /// </summary>

            public Db2ColumnOptionInlineLength InlineLength
            {
                get
                {
                    return inlineLength.Value;
                }
                // Unlike the Keyword setter of the access-control builder, this rejects null even
                // when an origin exists, then passes this builder to SetValue.
                set
                {
                    inlineLength.SetValue(value ?? throw new ArgumentNullException(nameof(value), "InlineLength value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder instance for the <see cref="Db2ColumnOptionInlineLength"/> ast.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder.</typeparam>
            /// <param name="factory">The factory.</param>
            /// <returns>The builder.</returns>
            public TBuilder GetInlineLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2ColumnOptionInlineLength where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member field by reference, so GetBuilder works on the stored member
                // rather than on a copy of it. The factory's type arguments fix which builder type
                // is returned.
                return GetBuilder(factory, ref inlineLength);
            }

            /// <summary>
            /// Sets the builder instance for the <see cref="Db2ColumnOptionInlineLength"/> ast.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <param name="builder">The builder.</param>
            public void SetInlineLengthBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2ColumnOptionInlineLength
            {
                inlineLength.SetBuilder(builder, this);
            }


            /// <summary>
            /// Gets a read-only slot for the <see cref="InlineLength"/> ast.
            /// </summary>
            /// <returns>The proxy slot instance.</returns>
            public Zenletia.Common.AST.MemberProxy<Db2ColumnOptionInlineLength> GetInlineLengthSlot()
            {
                // The proxy reaches the field through a ref-returning accessor on the builder, so
                // it reads the member when the proxy is used rather than now.
                return CreateMemberProxy<Builder, Db2ColumnOptionInlineLength>(this, builder => ref builder.inlineLength);
            }

            /// <summary>
            /// With an origin, Copy receives inlineLength.GetValue() and falls back to the origin's
            /// InlineLength when that is null. Without one,
            /// Db2Emit.Instance.ColumnAlterationSetInline gets the value and Comments, and an
            /// ArgumentNullException from it is rethrown as the GetMissingMemberException result.
            /// </summary>
            protected override Db2ColumnAlterationSetInline BuildImpl()
            {
                if (Origin != null)
                {
                    var result = Origin.Copy(
                       inlineLength.GetValue(),
                        this.CopyTrackerToken);
                    return result;
                }
                else
                {
                    try
                    {
                        return Db2Emit.Instance.ColumnAlterationSetInline(
                        inlineLength.GetValue(), Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}

/*
 * Defines the syntax-tree node for one element of a CREATE TYPE body, holding either a table
 * element or a custom type element. Nodes are made in four ways: the internal constructors after
 * validation, the nested NodeFactory for error nodes, the Serializer, and the mutable Builder. The
 * Serializer writes the single child and reads it back in the same order. The Builder keeps the
 * child value and a lazily made sub-builder, and a direct assignment discards that sub-builder.
 * BuildImpl copies the origin node when there is one; otherwise it emits a new node through
 * SqlEmit.Instance.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public class SqlCreateTypeElement : SqlCompound
    {
        #region members

        /// <summary>
        /// The only child of the node. MemberValidation rejects a Choice whose Value is null, so
        /// nodes made through the two internal constructors carry one of the two alternatives.
        /// </summary>
        public readonly Choice<SqlTableElement, SqlCreateTypeCustomElement> TypeElement;

        #endregion members

        #region factory

        public const string NodeName = "CreateTypeElement";
        static NodeFactory factory;
        const long uniqueKey = 639276723485432495;
        /// <summary>
        /// Either throws ArgumentNullException or returns true. That lets it run inside the
        /// constructor-chaining ternaries below, whose default branch is never reached.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<SqlTableElement, SqlCreateTypeCustomElement> typeElement)
        {
            var arg = default(string);
            if (typeElement.Value == null) arg = "TypeElement";
            if(arg != null) throw new System.ArgumentNullException(arg, "SqlCreateTypeElement must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validates the member and then delegates to the protected overload tagged by the extra
        /// int, which passes 0 to the base. The literal 0 only selects that overload.
        /// </summary>
        internal SqlCreateTypeElement(Choice<SqlTableElement, SqlCreateTypeCustomElement> typeElement) : this(MemberValidation(typeElement) ? typeElement : default, 0) { }

        /// <summary>
        /// Same validation, but chains to the overload that takes the location first; the different
        /// parameter order is what keeps the two protected overloads apart.
        /// </summary>
        internal SqlCreateTypeElement(Choice<SqlTableElement, SqlCreateTypeCustomElement> typeElement, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(typeElement) ? typeElement : default) { }

        /// <summary>
        /// Skips MemberValidation, so a null Choice value gets through; the Serializer's
        /// CreateObject builds nodes through this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTypeElement(Choice<SqlTableElement, SqlCreateTypeCustomElement> typeElement, int __filler) : base(0)
        {
            this.TypeElement = typeElement;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTypeElement(ref LocationInfo locationInfo, Choice<SqlTableElement, SqlCreateTypeCustomElement> typeElement) : base(ref locationInfo)
        {
            this.TypeElement = typeElement;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTypeElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCreateTypeElement(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// NodeFactory.CreateErrorNode uses this overload to make an error node at a location,
        /// passing isError as true; TypeElement is left at its default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCreateTypeElement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTypeElement(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.CreateTypeElement; } }

        /// <summary>
        /// Slot 0 is the only valid index, which matches SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return TypeElement.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlCreateTypeElement, Builder> Factory
        {
            // Made on first access and then reused for every later read.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// An omitted argument is the default Choice, whose Kind is 0, so the current TypeElement
        /// is kept. The new node goes through SqlEmit, and TrackCopy links it to the optional
        /// tracker token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlCreateTypeElement Copy(Choice<SqlTableElement, SqlCreateTypeCustomElement> typeElement = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateCreateTypeElement(typeElement.Kind == 0 ? TypeElement : typeElement);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Lets the replacer context substitute the child and then rebuilds the node through
            // SqlEmit rather than changing this one.
            return SqlEmit.Instance.CreateCreateTypeElement(ctx.Apply(this.TypeElement));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlCreateTypeElement, Builder>
        {
            protected override SqlCreateTypeElement CreateErrorNode(ref LocationInfo location) { return new SqlCreateTypeElement(ref location); }
            protected override SqlCreateTypeElement CreateErrorNode(Sequence<PlainAtom> text) { return new SqlCreateTypeElement(text); }
            public override Builder CreateBuilder(SqlCreateTypeElement node) { return new Builder(node); }
        }
        #endregion factory

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlCreateTypeElement>
        {
            public override long Key { get { return SqlCreateTypeElement.uniqueKey; } }
            protected override void WriteChildren(SqlCreateTypeElement node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.TypeElement.Serialize( ctx);
            }
            /// <summary>
            /// Reads the Choice in the same order WriteChildren wrote it; the int overload skips
            /// validation.
            /// </summary>
            protected override SqlCreateTypeElement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlCreateTypeElement(Choice<SqlTableElement, SqlCreateTypeCustomElement>.Read(ctx), 0);
            }
        }

        #endregion Serializer

        #region Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateTypeElement>
        {
            Choice<SqlTableElement, SqlCreateTypeCustomElement> typeElement;
            /// <summary>
            /// Made lazily by TypeElementBuilder. When it is set, BuildImpl builds from it in
            /// preference to typeElement.
            /// </summary>
            ChoiceBuilder<SqlTableElement, SqlCreateTypeCustomElement> typeElementBuilder;

            public Builder(SqlCreateTypeElement origin = null) : base(origin)
            {
                if(origin != null) 
                {
                    this.typeElement = origin.TypeElement;
                }
            }

            public override int TypeId { get { return SqlConstants.CreateTypeElement; } }

            public ChoiceBuilder<SqlTableElement, SqlCreateTypeCustomElement> TypeElementBuilder { 
                get { return typeElementBuilder ?? (typeElementBuilder = CreateChoiceBuilder(this.typeElement)); } 
            }

            public Choice<SqlTableElement, SqlCreateTypeCustomElement> TypeElement
            {
                get { return this.typeElement; } 
                set {
                        // The null check applies only to a builder without an origin, so a builder
                        // that copies a node may hold an empty Choice, which Copy then treats as
                        // keep the original.
                        if(this.Origin == null && value.Value == null) throw new System.ArgumentNullException("value", "TypeElement value can't be null.");
                        // Clearing the sub-builder makes the assigned value win; otherwise
                        // BuildImpl would build from the stale sub-builder and overwrite it.
                        this.typeElement = value;  SetModified(); this.typeElementBuilder = null;
                }
            }

            protected override SqlCreateTypeElement BuildImpl()
            {
                if(base.Origin != null ) 
                {
                    // When a sub-builder exists, its output is stored back into typeElement before
                    // it is passed to Copy, so a later build reuses that value until the
                    // sub-builder changes it again.
                    return base.Origin.Copy( this.typeElementBuilder != null ? (this.typeElement = (this.typeElementBuilder).Build()) : this.typeElement, base.CopyTrackerToken);
                }
                else 
                {
                    try 
                    { 
                        return SqlEmit.Instance.CreateCreateTypeElement( this.typeElementBuilder != null ? (this.typeElement = (this.typeElementBuilder).Build()) : this.typeElement);
                    }
                    catch(System.ArgumentNullException ex)
                    {
                        // Turns the null-member exception from the emit path into the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion Builder
    }
}

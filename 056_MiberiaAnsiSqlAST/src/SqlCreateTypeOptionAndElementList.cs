/*
 * Defines two syntax-tree nodes for a CREATE TYPE statement: a type option holding an optional NOT
 * keyword and a required final-or-instantiable keyword, and a parenthesized, comma-separated list
 * of type elements. Both follow the same scheme. MemberValidation runs inside constructor
 * chaining, GetSlot exposes the children by index in a fixed order, and a Serializer writes and
 * reads those children in that same order. Copy and Replace rebuild nodes through
 * SqlEmit.Instance. Each nested Builder holds editable values, copies an origin node when one is
 * given and otherwise emits a new node, and turns null-member exceptions into missing-member
 * errors.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public class SqlCreateTypeOption : SqlCreateTypeBaseOption
    {
        #region members

        /// <summary>
        /// Optional: an empty Option means no NOT was written. MemberValidation does not check it.
        /// </summary>
        public readonly Option<SqlKeyword> Not;
        /// <summary>
        /// Required child; it is the only member that MemberValidation checks.
        /// </summary>
        public readonly SqlFinalInstantiableKeyword TypeOption;

        #endregion members

        #region factory

        public const string NodeName = "CreateTypeOption";
        static NodeFactory factory;
        const long uniqueKey = 639276723485435772;
        /// <summary>
        /// Returns true or throws, so it can gate the constructor-chaining ternaries; a null Not is
        /// never reported here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlFinalInstantiableKeyword typeOption)
        {
            var arg = default(string);
            if (typeOption == null) arg = "TypeOption";
            if(arg != null) throw new System.ArgumentNullException(arg, "SqlCreateTypeOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validates and then delegates to the int-tagged overload; the literal 0 only picks that
        /// overload, and the default branch of the ternary is never reached.
        /// </summary>
        internal SqlCreateTypeOption(Option<SqlKeyword> not, SqlFinalInstantiableKeyword typeOption) : this(MemberValidation(typeOption) ? not : default, typeOption, 0) { }

        internal SqlCreateTypeOption(Option<SqlKeyword> not, SqlFinalInstantiableKeyword typeOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(typeOption) ? not : default, typeOption) { }

        /// <summary>
        /// Assigns without validation; the Serializer reads nodes back through this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTypeOption(Option<SqlKeyword> not, SqlFinalInstantiableKeyword typeOption, int __filler) : base(0)
        {
            this.Not = not;
            this.TypeOption = typeOption;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTypeOption(ref LocationInfo locationInfo, Option<SqlKeyword> not, SqlFinalInstantiableKeyword typeOption) : base(ref locationInfo)
        {
            this.Not = not;
            this.TypeOption = typeOption;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTypeOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCreateTypeOption(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// NodeFactory uses this overload to make an error node at a location; both children stay
        /// null or default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCreateTypeOption(ref LocationInfo locationInfo) : base(ref locationInfo) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTypeOption(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.CreateTypeOption; } }

        /// <summary>
        /// Slot 0 is Not and slot 1 is TypeOption, in line with SlotCount of 2 and the order the
        /// Serializer uses; other indexes throw.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return Not.Fill(ref slot);
            if (index == 1) return slot.Fill(TypeOption);
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlCreateTypeOption, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Each nullable argument means keep the current child when null. For not, true makes a NOT
        /// keyword from Keyword.Not and false gives an empty Option. For typeOption, a given enum
        /// value becomes a fresh keyword node emitted with default Comments, so the old keyword
        /// node is not reused.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlCreateTypeOption Copy(bool? not = null, FinalInstantiableKeyword? typeOption = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateCreateTypeOption(not == null ? Not : (not == true ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Not : (Option<SqlKeyword>)Option.Empty), typeOption == null ? TypeOption : SqlEmit.Instance.FinalInstantiableKeyword((FinalInstantiableKeyword)typeOption, default(Comments)));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Both children, including the empty Option, go through the replacer context before
            // the node is rebuilt.
            return SqlEmit.Instance.CreateCreateTypeOption(ctx.Apply(Not), ctx.Apply(TypeOption));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlCreateTypeOption, Builder>
        {
            protected override SqlCreateTypeOption CreateErrorNode(ref LocationInfo location) { return new SqlCreateTypeOption(ref location); }
            protected override SqlCreateTypeOption CreateErrorNode(Sequence<PlainAtom> text) { return new SqlCreateTypeOption(text); }
            public override Builder CreateBuilder(SqlCreateTypeOption node) { return new Builder(node); }
        }
        #endregion factory

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlCreateTypeOption>
        {
            public override long Key { get { return SqlCreateTypeOption.uniqueKey; } }
            /// <summary>
            /// Not is written before TypeOption; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(SqlCreateTypeOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Not.Serialize(ctx);
                ctx.Write(node.TypeOption);
            }
            protected override SqlCreateTypeOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlCreateTypeOption(Option<SqlKeyword>.Read(ctx), (SqlFinalInstantiableKeyword)ctx.Read(), 0);
            }
        }

        #endregion Serializer

        #region Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateTypeOption>
        {
            /// <summary>
            /// Null means leave Not as it is when copying an origin. The constructor only ever sets
            /// true, and only when the origin has NOT; an origin without NOT leaves null, and Copy
            /// then keeps its empty Option.
            /// </summary>
            bool? not;
            /// <summary>
            /// Keeps only the keyword kind, not the keyword node, so any node-level details of the
            /// origin's keyword are not held here.
            /// </summary>
            FinalInstantiableKeyword typeOption;

            public Builder(SqlCreateTypeOption origin = null) : base(origin)
            {
                if(origin != null) 
                {
                    if(origin.Not.HasValue)this.not = origin.Not.HasValue;
                    // Turns the origin keyword's Kind into the enum; this relies on the enum
                    // values matching those kinds.
                    this.typeOption = (FinalInstantiableKeyword)origin.TypeOption.Kind;
                }
            }

            public override int TypeId { get { return SqlConstants.CreateTypeOption; } }

            public bool? Not 
            { 
                get { return this.not; } 
                set { this.not = value;  SetModified(); }
            }

            public FinalInstantiableKeyword TypeOption
            {
                get { return this.typeOption; }
                set { var origin = base.Origin; this.typeOption = value;  SetModified(); }
            }

            /// <summary>
            /// In the origin branch the non-nullable typeOption converts to a non-null nullable
            /// value, so Copy always emits a new keyword from it, even when TypeOption was never
            /// set. Not is passed as is, so null keeps the origin's value.
            /// </summary>
            protected override SqlCreateTypeOption BuildImpl()
            {
                if(base.Origin != null ) 
                {
                    return base.Origin.Copy(this.not, this.typeOption, base.CopyTrackerToken);
                }
                else 
                {
                    try 
                    { 
                        // Without an origin the node is made by a different emit method that takes
                        // the raw enum, the nullable flag and the builder's Comments.
                        return SqlEmit.Instance.CreateTypeOption(this.typeOption, this.not, Comments);
                    }
                    catch(System.ArgumentNullException ex)
                    {
                        // Reports the missing member in builder terms instead of letting the raw
                        // ArgumentNullException escape.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion Builder
    }
    /// <summary>
    /// A body made of an opening punctuator, comma-separated CREATE TYPE elements and a closing
    /// punctuator.
    /// </summary>
    public class SqlCreateTypeElementList : SqlCreateTypeDefinitionBody
    {
        #region members

        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// The separators are SqlComma nodes kept inside the sequence itself, so the number of
        /// commas follows from the elements rather than being stored separately.
        /// </summary>
        public readonly Sequence<SqlCreateTypeElement, SqlComma> Elements;
        public readonly SqlPunctuator Rpar;

        #endregion members

        #region factory

        public const string NodeName = "CreateTypeElementList";
        static NodeFactory factory;
        const long uniqueKey = 639276723485434117;
        /// <summary>
        /// Checks Lpar, Elements and Rpar in that order and names only the first null one; for
        /// example, with both Lpar and Rpar null the exception names Lpar.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlCreateTypeElement, SqlComma> elements, SqlPunctuator rpar)
        {
            var arg = default(string);
            if (lpar == null) arg = "Lpar";
            else if (elements == null) arg = "Elements";
            else if (rpar == null) arg = "Rpar";
            if(arg != null) throw new System.ArgumentNullException(arg, "SqlCreateTypeElementList must not contain null members.");
            return true;
        }

        /// <summary>
        /// The ternary passes lpar through after validation; the other arguments go straight to the
        /// int-tagged overload, whose 0 only selects it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCreateTypeElementList(SqlPunctuator lpar, Sequence<SqlCreateTypeElement, SqlComma> elements, SqlPunctuator rpar) : this(MemberValidation(lpar, elements, rpar) ? lpar : null, elements, rpar,0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTypeElementList(SqlPunctuator lpar, Sequence<SqlCreateTypeElement, SqlComma> elements, SqlPunctuator rpar, int __filler) : base(0)
        {
            this.Lpar = lpar;
            this.Elements = elements;
            this.Rpar = rpar;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCreateTypeElementList(SqlPunctuator lpar, Sequence<SqlCreateTypeElement, SqlComma> elements, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, elements, rpar) ? lpar : null, elements, rpar) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTypeElementList(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlCreateTypeElement, SqlComma> elements, SqlPunctuator rpar) : base(ref locationInfo)
        {
            this.Lpar = lpar;
            this.Elements = elements;
            this.Rpar = rpar;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTypeElementList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCreateTypeElementList(Sequence<PlainAtom> text) : base(text) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCreateTypeElementList(ref LocationInfo locationInfo) : base(ref locationInfo) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTypeElementList(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.CreateTypeElementList; } }

        /// <summary>
        /// Slots 0, 1 and 2 are Lpar, Elements and Rpar, matching SlotCount of 3 and the
        /// serialization order; other indexes fall out of the switch and throw.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Lpar);
                case 1:
                    return this.Elements.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Rpar);
                default:
                    break;
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlCreateTypeElementList, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only Elements can be replaced, and null keeps the current sequence; both punctuator
        /// nodes are always carried over from this node unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlCreateTypeElementList Copy(Sequence<SqlCreateTypeElement, SqlComma> elements = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateCreateTypeElementList(this.Lpar, elements ?? this.Elements, this.Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, all three children pass through the replacer context, so the
            // punctuators can be substituted as well.
            return SqlEmit.Instance.CreateCreateTypeElementList(ctx.Apply(this.Lpar), ctx.Apply(this.Elements), ctx.Apply(this.Rpar));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlCreateTypeElementList, Builder>
        {
            protected override SqlCreateTypeElementList CreateErrorNode(ref LocationInfo location) { return new SqlCreateTypeElementList(ref location); }
            protected override SqlCreateTypeElementList CreateErrorNode(Sequence<PlainAtom> text) { return new SqlCreateTypeElementList(text); }
            public override Builder CreateBuilder(SqlCreateTypeElementList node) { return new Builder(node); }
        }
        #endregion factory

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlCreateTypeElementList>
        {
            public override long Key { get { return SqlCreateTypeElementList.uniqueKey; } }
            protected override void WriteChildren(SqlCreateTypeElementList node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write( node.Lpar);
                // The sequence is written between the two punctuators; CreateObject reads them
                // back as punctuator, sequence, punctuator.
                Zenletia.Common.AST.SequenceExt.Serialize( node.Elements, ctx);
                ctx.Write( node.Rpar);
            }
            protected override SqlCreateTypeElementList CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Rebuilds through the unvalidated int overload, with the casts matching the types
                // that WriteChildren wrote.
                return new SqlCreateTypeElementList((SqlPunctuator)ctx.Read(), Sequence<SqlCreateTypeElement, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        #endregion Serializer

        #region Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateTypeElementList>
        {
            Sequence<SqlCreateTypeElement, SqlComma> elements;
            /// <summary>
            /// Made lazily by ElementsBuilder from the current elements and preferred over them at
            /// build time.
            /// </summary>
            SequenceBuilder<SqlCreateTypeElement, SqlComma> elementsBuilder;

            public Builder(SqlCreateTypeElementList origin = null) : base(origin)
            {
                if(origin != null) 
                {
                    this.elements = origin.Elements;
                }
            }

            public override int TypeId { get { return SqlConstants.CreateTypeElementList; } }

            public SequenceBuilder<SqlCreateTypeElement, SqlComma> ElementsBuilder { 
                get { return elementsBuilder ?? (elementsBuilder = CreateSequenceBuilder(this.elements)); } 
            }

            public Sequence<SqlCreateTypeElement, SqlComma> Elements
            {
                get { return this.elements; } 
                // Clearing the sub-builder makes the assigned sequence win at build time. Unlike
                // the TypeElement setter in the element node, no null check is made here.
                set { this.elements = value;  SetModified(); this.elementsBuilder = null;}
            }

            protected override SqlCreateTypeElementList BuildImpl()
            {
                if(base.Origin != null ) 
                {
                    // A null result from the sub-builder falls back to the stored elements. Unlike
                    // the element node's builder, the built sequence is not stored back into
                    // elements.
                    return base.Origin.Copy( this.elementsBuilder?.Build() ?? this.elements, base.CopyTrackerToken);
                }
                else 
                {
                    try 
                    { 
                        // Without an origin the builder has no punctuators to give, so only the
                        // elements and Comments go to the emit method.
                        return SqlEmit.Instance.CreateTypeElementList( this.elementsBuilder?.Build() ?? this.elements, Comments);
                    }
                    catch(System.ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion Builder
    }
}

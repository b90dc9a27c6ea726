/*
 * An immutable syntax node for a subav factoring clause: a name, an analytic keyword, a view
 * keyword, an as keyword, and an OraSubAvClause between two parentheses. The internal constructors
 * reject null members through MemberValidation and then chain to protected constructors that only
 * store fields; other protected constructors build error nodes from a location or raw text.
 * GetSlot, Replace and the nested Serializer all visit the seven children in one fixed order. Copy
 * and Replace rebuild nodes through OraEmit. The nested Builder tracks only the name and the
 * sub-clause, and builds either by copying its origin or by asking OraEmit for a fresh node.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Implementation of SubavFactoringClause in parser
    /// </summary>
    public class OraSubavFactoringClause : AnsiSql.AST.SqlWithElement
    {
        public const String NodeName = "SubavFactoringClause";

        private static readonly Nil InitToken;
        /// <summary>
        /// Used only as the nested Serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723780872554L;

        /// <summary>
        /// The children are declared in source order; GetSlot indexes 0 to 6, Replace and the
        /// Serializer all follow this same order.
        /// </summary>
        public readonly SqlName SubavName;
        public readonly  OraKeyword Analytic;
        public readonly SqlKeyword View;
        public readonly SqlKeyword Aas;
        public readonly SqlPunctuator Lpar;
        public readonly OraSubAvClause SubAvClause;
        public readonly SqlPunctuator Rpar;
        public override string GetName() => SubavName.GetName(AnsiSql.AST.NameFormat.Simple);

        /// <summary>
        /// Because the class has an explicit static constructor, it runs before the first instance
        /// is created, so OraLanguageServices.InitToken is read before any node exists.
        /// </summary>
        static OraSubavFactoringClause()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// Validation runs inside the constructor-initializer argument so that it completes before
        /// chaining. It either throws or returns true, in which case subavName passes through
        /// unchanged; the trailing 0 only selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        internal OraSubavFactoringClause(SqlName subavName, OraKeyword analytic, SqlKeyword view, SqlKeyword aas, SqlPunctuator lpar, OraSubAvClause subAvClause, SqlPunctuator rpar) :
            this(
        MemberValidation(subavName, analytic, view, aas, lpar, subAvClause, rpar) ? subavName : null, analytic, view, aas, lpar, subAvClause, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverageAttribute]
        private static bool MemberValidation(SqlName subavName, OraKeyword analytic, SqlKeyword view, SqlKeyword aas, SqlPunctuator lpar, OraSubAvClause subAvClause, SqlPunctuator rpar)
        {
            // The checks run in declaration order and only the first null member is named. For
            // example, if analytic and view are both null, the exception names "Analytic".
            string name =
            subavName is null ? "SubavName" :
            analytic is null ? "Analytic" :
            view is null ? "View" :
            aas is null ? "Aas" :
            lpar is null ? "Lpar" :
            subAvClause is null ? "SubAvClause" :
            rpar is null ? "Rpar" :
            null;

            if (name != null)
                throw new ArgumentNullException(name, "OraSubavFactoringClause must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused __filler parameter only separates this signature from the validating internal
        /// one. No null check happens here, so Serializer.CreateObject, which calls this
        /// constructor, builds nodes without MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected OraSubavFactoringClause(SqlName subavName, OraKeyword analytic, SqlKeyword view, SqlKeyword aas, SqlPunctuator lpar, OraSubAvClause subAvClause, SqlPunctuator rpar, int __filler) : base(0)
        {
            var _ = InitToken;
            this.SubavName = subavName;
            this.Analytic = analytic;
            this.View = view;
            this.Aas = aas;
            this.Lpar = lpar;
            this.SubAvClause = subAvClause;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the location-free constructor, but the source location is kept and
        /// passed to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        internal OraSubavFactoringClause(SqlName subavName, OraKeyword analytic, SqlKeyword view, SqlKeyword aas, SqlPunctuator lpar, OraSubAvClause subAvClause, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(subavName, analytic, view, aas, lpar, subAvClause, rpar) ? subavName : null, analytic, view, aas, lpar, subAvClause, rpar)
        {
        }

        [ExcludeFromCodeCoverageAttribute]
        protected OraSubavFactoringClause(
        ref LocationInfo locationInfo, SqlName subavName, OraKeyword analytic, SqlKeyword view, SqlKeyword aas, SqlPunctuator lpar, OraSubAvClause subAvClause, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            var _ = InitToken;
            this.SubavName = subavName;
            this.Analytic = analytic;
            this.View = view;
            this.Aas = aas;
            this.Lpar = lpar;
            this.SubAvClause = subAvClause;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Only the base state is set here, so every child field stays null on nodes built this
        /// way.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected OraSubavFactoringClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text; no child field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected internal OraSubavFactoringClause(Sequence<PlainAtom> text) : base(text)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// Location-only error node: the base always receives isError true, and the children stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected internal OraSubavFactoringClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverageAttribute]
        protected OraSubavFactoringClause(PlainAtom node) : base(node)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverageAttribute]
        protected override int AstType
        {
            get
            {
                // The same constant is returned by Builder.TypeId, linking the builder to this
                // node type.
                return OraConstants.SubavFactoringClause;
            }
        }

        [ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The result of slot.Fill is returned as given, and any index outside 0..6 throws
            // ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.SubavName);
                case 1:
                    return slot.Fill(this.Analytic);
                case 2:
                    return slot.Fill(this.View);
                case 3:
                    return slot.Fill(this.Aas);
                case 4:
                    return slot.Fill(this.Lpar);
                case 5:
                    return slot.Fill(this.SubAvClause);
                case 6:
                    return slot.Fill(this.Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

    [ExcludeFromCodeCoverageAttribute]
    protected override int SlotCount => 7;

    private static NodeFactory factory;
    [ExcludeFromCodeCoverageAttribute]
    public static Factory<OraSubavFactoringClause, Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverageAttribute]
    public OraSubavFactoringClause Copy(SqlName subavName = null, OraSubAvClause subAvClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Only the name and the sub-clause can be swapped. A null argument keeps the current
        // child, so a copy can never clear them. The keywords and punctuators are reused from this
        // node, and TrackCopy then records the new node against this one, using the optional token
        // source.
        OraSubavFactoringClause rt = OraEmit.Instance.CreateSubavFactoringClause(subavName ?? this.SubavName, this.Analytic, this.View, this.Aas, this.Lpar, subAvClause ?? this.SubAvClause, this.Rpar);
        TrackCopy(rt, trackerTokenSource);
        return rt;
    }

    [ExcludeFromCodeCoverageAttribute]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child goes through ctx.Apply in slot order, and the results are passed to OraEmit
        // to create a new node rather than changing this one.
        return OraEmit.Instance.CreateSubavFactoringClause(
            ctx.Apply<SqlName>(this.SubavName),
            ctx.Apply<OraKeyword>(this.Analytic),
            ctx.Apply<SqlKeyword>(this.View),
            ctx.Apply<SqlKeyword>(this.Aas),
            ctx.Apply<SqlPunctuator>(this.Lpar),
            ctx.Apply<OraSubAvClause>(this.SubAvClause),
            ctx.Apply<SqlPunctuator>(this.Rpar)
        
        );
    }

    [ExcludeFromCodeCoverageAttribute]
    public override LanguageServices Services => OraLanguageServices.Instance;

    [ExcludeFromCodeCoverageAttribute]
    private class NodeFactory : Factory<OraSubavFactoringClause, Builder>
    {
        /// <summary>
        /// Both error paths reuse the protected error constructors, so factory-made error nodes
        /// have no children.
        /// </summary>
        protected override OraSubavFactoringClause CreateErrorNode(ref LocationInfo location)
        {
            return new OraSubavFactoringClause(ref location);
        }

        protected override OraSubavFactoringClause CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraSubavFactoringClause(text);
        }

        public override Builder CreateBuilder(OraSubavFactoringClause node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverageAttribute]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraSubavFactoringClause>
    {
        public override long Key
        {
            get
            {
                return OraSubavFactoringClause.uniqueKey;
            }
        }

        protected override void WriteChildren(OraSubavFactoringClause node, SerializerContext ctx)
        {
                // The write order must match the read order in CreateObject; swapping two lines
                // would cast the wrong child on read.
                ctx.Write(node.SubavName);
                ctx.Write(node.Analytic);
                ctx.Write(node.View);
                ctx.Write(node.Aas);
                ctx.Write(node.Lpar);
                ctx.Write(node.SubAvClause);
                ctx.Write(node.Rpar);
        }

        protected override OraSubavFactoringClause CreateObject(SerializerContext ctx)
        {
            // The seven reads are cast in the same order the children were written.
            return new OraSubavFactoringClause((SqlName)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (OraSubAvClause)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverageAttribute]
    public class Builder : CompoundBuilder<OraSubavFactoringClause>
    {
        /// <summary>
        /// Only these two members are editable; the keywords and punctuators come from the origin
        /// through Copy, or from OraEmit when there is no origin.
        /// </summary>
        private Member<SqlName> subavName;
        private Member<OraSubAvClause> subAvClause;
        public Builder(OraSubavFactoringClause origin = null) : base(origin)
        {
            // With no origin, both members start unset, and BuildImpl relies on OraEmit to report
            // a missing one.
            if (origin != null)
            {
                this.subavName.Value = origin.SubavName;
                this.subAvClause.Value = origin.SubAvClause;
            }
        }

        public override int TypeId => OraConstants.SubavFactoringClause;

        #region SubavName

        public SqlName SubavName 
        { 
            get
            {
                return subavName.Value;
            }
            set
            {
                // The throw expression rejects null before SetValue runs, so a member once set
                // cannot be cleared through this property.
                subavName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "SubavName value can't be null."), this);
            }
        }

        public TBuilder GetSubavNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Returns a nested builder for the name, created by the given factory and stored in
            // the member through the ref.
            return this.GetBuilder(factory, ref subavName);
        }

        public void SetSubavNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            subavName.SetBuilder(builder, this);
        }

        /// <summary>
        /// The ref-returning lambda lets the proxy read and write the builder's own member field
        /// instead of a copy.
        /// </summary>
        public MemberProxy<SqlName> GetSubavNameSlot() => CreateMemberProxy(this, (builder) => ref builder.subavName);

        #endregion

        #region SubAvClause

        public OraSubAvClause SubAvClause
        {
            get
            {
                return subAvClause.Value;
            }
            set
            {
                subAvClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SubAvClause value can't be null."), this);
            }
        }
        public TBuilder GetSubAvClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraSubAvClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder(factory, ref subAvClause);
        }

        public void SetSubAvClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraSubAvClause
        {
            subAvClause.SetBuilder(builder, this);
        }

        public MemberProxy<OraSubAvClause> GetSubAvClauseSlot() => CreateMemberProxy(this, (builder) => ref builder.subAvClause);


        #endregion

        protected override OraSubavFactoringClause BuildImpl()
        {
            // With an origin, building is a Copy, so the origin's keywords, punctuators and
            // location-free construction are kept, and CopyTrackerToken links the result to the
            // origin.
            if (this.Origin != null)
                return this.Origin.Copy(subavName: subavName.GetValue(), subAvClause: subAvClause.GetValue(), trackerTokenSource: CopyTrackerToken);
            try
            {
                    return OraEmit.Instance.SubavFactoringClause(
                    subavName.GetValue(), subAvClause.GetValue(), Comments
                );
            }
            catch (System.ArgumentNullException exn)
            {
                // An ArgumentNullException from OraEmit, which happens when a member was never
                // set, is converted into the builder's missing-member exception.
                throw GetMissingMemberException(exn);
            }
        }
    }
    }
}

/*
 * Defines the syntax-tree node for the NEXT VALUE FOR expression: three keyword children followed
 * by a qualified name, ranked at assignment precedence. The class attributes tag it as a grammar
 * element in the functions and expressions category. It exposes the qualified name through GetName
 * for the referenced-element and named-element interfaces. Its readonly children are listed by
 * position in GetSlot, serialized in the same order, and rebuilt through SqlEmit.Instance by Copy
 * and Replace. Its Builder tracks only the qualified name, so none of the three keywords can be
 * set through it.
 */
using System.Diagnostics.CodeAnalysis;


namespace Miberia.AnsiSql.AST
{
    using global::System;
    using global::System.Linq;
    using global::Zenletia.Common.AST;
    using global::Zenletia.Common.Tools;

    [global::Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("NEXT VALUE FOR", true, false)]
    [global::Miberia.Assessment.AssessmentMode.Attributes.Category("Functions & Expressions", true, false)]
    public class SqlNextValueExpr : SqlExpr, ISqlReferencedElement, ISqlNamedElement
    {
        public readonly SqlKeyword Next;
        public readonly SqlKeyword Value;
        public readonly SqlKeyword For;
        public readonly SqlName QualifiedName;
        new public const string NodeName = "NextValueExpr";

        protected internal override Precedence Precedence => Precedence.Assignment;


        [ExcludeFromCodeCoverage]
        internal SqlNextValueExpr(SqlKeyword next, SqlKeyword value, SqlKeyword @for, SqlName qualifiedName) : this(MemberValidation(next, value, @for, qualifiedName) ? next : null, value, @for, qualifiedName, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword next, SqlKeyword value, SqlKeyword @for, SqlName qualifiedName) => (next == null ? "Next" : value == null ? "Value" : @for == null ? "For" : qualifiedName == null ? "QualifiedName" : (string)null) is { } missingMember ?
                throw new ArgumentNullException(missingMember, $"{nameof(SqlNextValueExpr)} must not contain null members.")
                : true;


        [ExcludeFromCodeCoverage]
        protected SqlNextValueExpr(SqlKeyword next, SqlKeyword value, SqlKeyword @for, SqlName qualifiedName, int __filler) : base(0)
        {
            Next = next;
            Value = value;
            For = @for;
            QualifiedName = qualifiedName;
        }

        #region Constructors
        [ExcludeFromCodeCoverage]
        internal SqlNextValueExpr(SqlKeyword next, SqlKeyword value, SqlKeyword @for, SqlName qualifiedName, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(next, value, @for, qualifiedName) ? next : null, value, @for, qualifiedName) { }

        [ExcludeFromCodeCoverage]
        protected SqlNextValueExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword next, SqlKeyword value, SqlKeyword @for, SqlName qualifiedName) : base(ref locationInfo, false)
        {
            Next = next;
            Value = value;
            For = @for;
            QualifiedName = qualifiedName;
        }

        [ExcludeFromCodeCoverage]
        protected SqlNextValueExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// The error-node constructors never assign any of the four members, so Next, Value, For
        /// and QualifiedName stay null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNextValueExpr(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlNextValueExpr(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlNextValueExpr(PlainAtom node) : base(node) { }

        #endregion
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.NextValueExpr;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(Next),
            1 => slot.Fill(Value),
            2 => slot.Fill(For),
            3 => slot.Fill(QualifiedName),
            _ => throw new ArgumentException("Index out of bounds"),
        };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        static private NodeFactory factory;
        /// <summary>
        /// Serves as this node type's serializer Key, returned by Serializer.Key below.
        /// </summary>
        const long uniqueKey = 639276723485764304L;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlNextValueExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

        #region Copy/Replace
        [ExcludeFromCodeCoverage]
        [return: NotNull]
        public SqlNextValueExpr Copy(
          SqlName qualifiedName = null,
          ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlNextValueExpr result;
            // All three keywords are reused from this node. Only the qualified name can be
            // replaced, and passing null keeps the current one.
            result = SqlEmit.Instance.CreateNextValueExpr(Next,
                                                    Value,
                                                    For,
                                                    qualifiedName ?? QualifiedName);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, the keywords included, goes through the replacer, so any of them may be
            // swapped.
            return SqlEmit.Instance.CreateNextValueExpr(
                  ctx.Apply(Next),
                  ctx.Apply(Value),
                  ctx.Apply(For),
                  ctx.Apply(QualifiedName));
        }

        #endregion
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlNextValueExpr, Builder>
        {
            protected override SqlNextValueExpr CreateErrorNode(
              ref LocationInfo location) => new SqlNextValueExpr(ref location);

            protected override SqlNextValueExpr CreateErrorNode(
              Sequence<PlainAtom> text) => new SqlNextValueExpr(text);

            public override Builder CreateBuilder(SqlNextValueExpr node) => new Builder(node);
        }

        public ISqlName GetName()
        {
            // Returns the same reference as QualifiedName, typed as ISqlName. On an error node
            // this is null.
            return QualifiedName;
        }

        [ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))] //ExportAttribute
        internal class Serializer : Compound.CompoundSerializer<SqlNextValueExpr>
        {

            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlNextValueExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
            {

                // Write order must match the four reads in CreateObject: three keywords, then the
                // qualified name.
                ctx.Write(node.Next);
                ctx.Write(node.Value);
                ctx.Write(node.For);
                ctx.Write(node.QualifiedName);
            }

            protected override SqlNextValueExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
                  new SqlNextValueExpr((SqlKeyword)ctx.Read(),
                  (SqlKeyword)ctx.Read(),
                  (SqlKeyword)ctx.Read(),
                  (SqlName)ctx.Read(), 0);
        }

        /// <summary>
        /// Represents a Database Element that can be created from scratch or be copied from an existing one (partially or totally)
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<SqlNextValueExpr>
        {
            /// <summary>
            /// Holds either a qualified-name node or a nested builder for it. BuildImpl resolves it
            /// through GetValue.
            /// </summary>
            global::Zenletia.Common.AST.BaseBuilder.Member<SqlName> qualifiedName;
            public TBuilder GetQualifiedNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> =>
                    GetBuilder<SqlName, TNode, TBuilder>(factory, ref qualifiedName);

            public void SetQualifiedNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName =>
                    qualifiedName.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns a ref to this builder's field, so the proxy edits the slot
            /// in place.
            /// </summary>
            public MemberProxy<SqlName> GetQualifiedNameSlot() => CreateMemberProxy(this, static builder => ref builder.qualifiedName);
            override public int TypeId => SqlConstants.NextValueExpr;

            /// <summary>
            /// Seeds only the qualified name. The keywords come from the origin at build time
            /// through Copy.
            /// </summary>
            public Builder(SqlNextValueExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    qualifiedName.Value = origin.QualifiedName;
                }
            }

            public SqlName QualifiedName
            {
                get => qualifiedName.Value;
                // Null is rejected even when the builder has an origin. The value is stored
                // through SetValue with this builder passed along.
                set => qualifiedName.SetValue(value ?? throw new ArgumentNullException("value", $"QualifiedName value can't be null."), this);
            }

            protected override SqlNextValueExpr BuildImpl()
            {
                if (Origin != null)
                {
                    // Copy keeps the origin's qualified name when GetValue returns null and
                    // records the copy under this builder's token.
                    return (SqlNextValueExpr)Origin.Copy(qualifiedName.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // A fresh build passes only the qualified name and the collected Comments to
                    // the emitter.
                    return SqlEmit.Instance.NextValueExpr(qualifiedName.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from the emitter becomes the builder's
                    // missing-member exception. Other exceptions propagate unchanged.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
} // namespace Miberia.AnsiSql.AST

/*
 * Models a table or query name wrapped by an only/outer keyword and parentheses as an immutable
 * syntax node with four children: keyword, left parenthesis, name and right parenthesis. GetName
 * exposes the wrapped name to code that handles referenced elements. The internal constructors
 * null-check all four children and then chain to constructors that only assign fields, while the
 * error constructors keep a location or raw text instead. Slots, serialization and Replace walk
 * the children in that fixed order. The nested Builder edits only the keyword kind and the name
 * and never sets the punctuators.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST {
    public class SqlOnlyOuterSpec : SqlCompound, ISqlReferencedElement  {
        public readonly SqlOnlyOuterKeyword Keyword;
        public readonly SqlPunctuator Lpar;
        public readonly SqlName TableOrQueryName;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "OnlyOuterSpec";

        /// <summary>
        /// Returns the name child itself, the same node that slot 2 exposes.
        /// </summary>
        public ISqlName GetName()
        {
            return TableOrQueryName;
        }

        /// <summary>
        /// The null check runs inside the conditional argument because a constructor initializer
        /// cannot hold statements. It returns true or throws, so keyword passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlOnlyOuterSpec(SqlOnlyOuterKeyword keyword, SqlPunctuator lpar, SqlName tableOrQueryName, SqlPunctuator rpar)
        : this(MemberValidation(keyword, lpar, tableOrQueryName, rpar) ? keyword : null, lpar, tableOrQueryName, rpar, 0) {
        }

        /// <summary>
        /// Checks the children in slot order, Keyword, Lpar, TableOrQueryName, Rpar, and names only
        /// the first null one. For example, with lpar and rpar both null the exception names Lpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlOnlyOuterKeyword keyword, SqlPunctuator lpar, SqlName tableOrQueryName, SqlPunctuator rpar) {
            string nullMember = keyword == null ? nameof(Keyword) : lpar == null ? nameof(Lpar) : tableOrQueryName == null ? nameof(TableOrQueryName) : rpar == null ? nameof(Rpar) : null;
            if (nullMember != null) {
                throw new ArgumentNullException(nullMember, nameof(SqlOnlyOuterSpec) + " must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only tells this unchecked overload apart from the validating one. The
        /// serializer calls this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlOnlyOuterSpec(SqlOnlyOuterKeyword keyword, SqlPunctuator lpar, SqlName tableOrQueryName, SqlPunctuator rpar, int __filler)
        : base(0) {
            Keyword = keyword;
            Lpar = lpar;
            TableOrQueryName = tableOrQueryName;
            Rpar = rpar;
        }

        /// <summary>
        /// Runs the same four-way null check, then stores the location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlOnlyOuterSpec(SqlOnlyOuterKeyword keyword, SqlPunctuator lpar, SqlName tableOrQueryName, SqlPunctuator rpar, ref LocationInfo locationInfo) 
        : this(ref locationInfo, MemberValidation(keyword, lpar, tableOrQueryName, rpar) ? keyword : null, lpar, tableOrQueryName, rpar) {
        }

        [ExcludeFromCodeCoverage]
        protected SqlOnlyOuterSpec(ref LocationInfo locationInfo, SqlOnlyOuterKeyword keyword, SqlPunctuator lpar, SqlName tableOrQueryName, SqlPunctuator rpar) 
        : base(ref locationInfo, false) {
            Keyword = keyword;
            Lpar = lpar;
            TableOrQueryName = tableOrQueryName;
            Rpar = rpar;
        }

        /// <summary>
        /// Creates a node with the given error flag and no children, so all four fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlOnlyOuterSpec(ref LocationInfo locationInfo, bool isError) 
        :
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates an error node from raw text, with no children assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlOnlyOuterSpec(Sequence<PlainAtom> text)
        :
            base(text)
        {
        }

        /// <summary>
        /// A node built from a location alone is always flagged as an error; the factory's error
        /// path uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlOnlyOuterSpec(ref LocationInfo locationInfo)
        : 
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlOnlyOuterSpec(PlainAtom node) : base(node) {}
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.OnlyOuterSpec;

        /// <summary>
        /// Indexes 0 to 3 map to Keyword, Lpar, TableOrQueryName and Rpar. Any other index throws,
        /// which matches SlotCount of 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) {
                return slot.Fill(Keyword);
            }
            if (index == 1) {
                return slot.Fill(Lpar);
            }
            if (index == 2) {
                return slot.Fill(TableOrQueryName);
            }
            if (index == 3) {
                return slot.Fill(Rpar);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        private const long uniqueKey = 639276723485849573L;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlOnlyOuterSpec, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlOnlyOuterSpec, Builder> {
            protected override SqlOnlyOuterSpec CreateErrorNode(ref LocationInfo location) {
                return new SqlOnlyOuterSpec(ref location);
            }

            protected override SqlOnlyOuterSpec CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlOnlyOuterSpec(text);
            }

            public override Builder CreateBuilder(SqlOnlyOuterSpec node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as a serializer delegate and identified by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlOnlyOuterSpec> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlOnlyOuterSpec node, SerializerContext ctx) {
                ctx.Write(node.Keyword);
                ctx.Write(node.Lpar);
                ctx.Write(node.TableOrQueryName);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads the four children in exactly the order WriteChildren wrote them, then uses the
            /// unchecked constructor. The two orders must change together.
            /// </summary>
            protected override SqlOnlyOuterSpec CreateObject(SerializerContext ctx) {
                return new SqlOnlyOuterSpec(((SqlOnlyOuterKeyword)(ctx.Read()!)), ((SqlPunctuator)(ctx.Read()!)), ((SqlName)(ctx.Read()!)), ((SqlPunctuator)(ctx.Read()!)), 0);
            }
        }

        /// <summary>
        /// A null keyword keeps the existing keyword node, while any value makes SqlEmit create a
        /// new keyword node of that kind. A null name keeps the current name. Lpar and Rpar are
        /// always reused from this node, so no caller of Copy can replace them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlOnlyOuterSpec Copy(
            OnlyOuterKeyword? keyword = null,
            SqlName tableOrQueryName = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        ) {
            SqlOnlyOuterSpec result = 
                SqlEmit.Instance.CreateOnlyOuterSpec(
                    keyword == null ? Keyword : SqlEmit.Instance.OnlyOuterKeyword((OnlyOuterKeyword)keyword),
Lpar, 
tableOrQueryName ?? this.TableOrQueryName, 
Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to all four children, punctuators included, and emits a new
        /// node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateOnlyOuterSpec(
                ctx.Apply<SqlOnlyOuterKeyword>(Keyword),
                ctx.Apply<SqlPunctuator>(Lpar),
                ctx.Apply<SqlName>(TableOrQueryName),
                ctx.Apply<SqlPunctuator>(Rpar));
        }
        /// <summary>
        /// Stores the keyword as a kind value rather than a node, and the name as a tracked member.
        /// The parentheses are not represented, so the builder cannot edit them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlOnlyOuterSpec> {
            private OnlyOuterKeyword keyword;
            private Member<SqlName> tableOrQueryName = new Member<SqlName>();
            public Builder(SqlOnlyOuterSpec origin = null)
                : base(origin) {
                if (origin != null) {
                    // Casts the origin keyword node's Kind back to the kind type, so editing
                    // starts from the origin's values.
                    keyword = (OnlyOuterKeyword)origin.Keyword.Kind;
                    tableOrQueryName.Value = origin.TableOrQueryName;
                }
            }

            public override int TypeId => SqlConstants.OnlyOuterSpec;

            public OnlyOuterKeyword Keyword {
                get
                {
                    return keyword;
                }
                set
                {
                    keyword = value;
                    // The keyword is a plain field, not a Member, so the setter has to mark the
                    // builder as changed itself; without this call the change would not be
                    // flagged.
                    this.SetModified();
                }
            }

            public SqlName TableOrQueryName {
                get {
                    return tableOrQueryName.Value;
                }
                set {
                    // Null is rejected here, so the name cannot be cleared through this property.
                    tableOrQueryName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableOrQueryName value can't be null."), this);
                }
            }

            public TBuilder GetTableOrQueryNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref tableOrQueryName);
            }
            public void SetTableOrQueryNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                tableOrQueryName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetTableOrQueryNameSlot() {
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.tableOrQueryName);
            }
            /// <summary>
            /// With an origin, keyword reaches Copy as a value rather than null, so Copy builds a
            /// new keyword node from the kind even when the kind is unchanged, while the
            /// parentheses still come from the origin. Without an origin, SqlEmit gets the kind,
            /// the name and the comments, and an ArgumentNullException from it becomes the
            /// builder's missing-member exception.
            /// </summary>
            protected override SqlOnlyOuterSpec BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(keyword, tableOrQueryName.GetValue(), CopyTrackerToken);
                }
                try {
                    return SqlEmit.Instance.OnlyOuterSpec(keyword,tableOrQueryName.GetValue(), Comments);
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

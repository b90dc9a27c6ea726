/*
 * Models a CREATE SYNONYM statement as an immutable node with five children: the CREATE, SYNONYM
 * and FOR keywords, the synonym's name, and the object it stands for. The validating constructors
 * reject any null child. The serializer rebuilds nodes through an unchecked constructor, and the
 * lazily made factory supplies error nodes and builders. GetSlot, the serializer's write and read
 * sequence, and Replace all walk the children in one fixed order, and each of them depends on it.
 * The builder edits only the two names and returns a new node through Copy or SqlEmit.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    [GrammarElement("CREATE SYNONYM")]
    [Category("DDL")]
    public partial class SqlCreateSynonym : SqlDataDefinitionLanguage
    {
        /// <summary>
        /// Children in slot order 0 to 4; GetSlot, WriteChildren, CreateObject and Replace all
        /// follow this order.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly SqlKeyword Synonym;
        public readonly SqlName SynonymName;
        public readonly SqlKeyword For;
        public readonly SqlSynonymObjectName ObjectName;

        public const string NodeName = "CreateSynonym";
        /// <summary>
        /// Returned by Serializer.Key below.
        /// </summary>
        private const long uniqueKey = 639276723486475379L;

        /// <summary>
        /// Validating entry point: MemberValidation runs inside the argument list, so it throws
        /// before the base constructor runs; the ternary always passes create on, because
        /// MemberValidation either returns true or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCreateSynonym(SqlKeyword create,  SqlKeyword synonym,  SqlName synonymName,  SqlKeyword @for,  SqlSynonymObjectName objectName)
            : this(MemberValidation(create,  synonym,  synonymName,  @for,  objectName) ? create : null,  synonym,  synonymName,  @for,  objectName,  0)
        {
        }

        /// <summary>
        /// Checks the members in declaration order and names only the first null one; for example,
        /// with Create set but Synonym and For both null, the exception names Synonym.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create,  SqlKeyword synonym,  SqlName synonymName,  SqlKeyword @for,  SqlSynonymObjectName objectName)
        {
            string nullMemberName = create == null ? "Create" : (synonym == null ? "Synonym" : (synonymName == null ? "SynonymName" : (@for == null ? "For" : (objectName == null ? "ObjectName" : null))));
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "SqlCreateSynonym must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked constructor: the int only makes this signature distinct from the validating
        /// one. The serializer calls it directly, so null children pass through here unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateSynonym(SqlKeyword create,  SqlKeyword synonym,  SqlName synonymName,  SqlKeyword @for,  SqlSynonymObjectName objectName,  int __filler)
            : base(0)
        {
            Create = create;
            Synonym = synonym;
            SynonymName = synonymName;
            For = @for;
            ObjectName = objectName;
        }

        /// <summary>
        /// Same validation as the first constructor, for a node that records its source location;
        /// the false given to the base marks it as a normal node rather than an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCreateSynonym(SqlKeyword create,  SqlKeyword synonym,  SqlName synonymName,  SqlKeyword @for,  SqlSynonymObjectName objectName, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo,  MemberValidation(create,  synonym,  synonymName,  @for,  objectName) ? create : null,  synonym,  synonymName,  @for,  objectName)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateSynonym(ref LocationInfo locationInfo,  SqlKeyword create,  SqlKeyword synonym,  SqlName synonymName,  SqlKeyword @for,  SqlSynonymObjectName objectName)
            : base(ref locationInfo, false)
        {
            Create = create;
            Synonym = synonym;
            SynonymName = synonymName;
            For = @for;
            ObjectName = objectName;
        }

        /// <summary>
        /// Passes the error flag through and sets no children, so all five fields stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateSynonym(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text by NodeFactory; no children are set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCreateSynonym(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node built from a location by NodeFactory; the base receives true for the error
        /// flag and every child stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCreateSynonym(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateSynonym(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // The same id the Builder reports as TypeId.
            get { return SqlConstants.CreateSynonym; }
        }

        /// <summary>
        /// Maps slot index to child in field order; any index outside 0 to 4 throws
        /// ArgumentException, so SlotCount must change together with these cases.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(Synonym);
                case 2: return slot.Fill(SynonymName);
                case 3: return slot.Fill(For);
                case 4: return slot.Fill(ObjectName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Matches the five cases in GetSlot.
            get { return 5; }
        }

        private static NodeFactory factory;

        /// <summary>
        /// The NodeFactory is created on first read and reused for every later read.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlCreateSynonym, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Builds a new node through SqlEmit and always reuses the current keywords. A null
        /// argument keeps the current child, so a copy can never clear a name; for example,
        /// Copy(objectName: x) keeps SynonymName and swaps in x. TrackCopy then receives the new
        /// node and the token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlCreateSynonym Copy(SqlName synonymName = null, SqlSynonymObjectName objectName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var retVal = SqlEmit.Instance.CreateCreateSynonym(Create, Synonym, synonymName ?? SynonymName, For, objectName ?? ObjectName);
            TrackCopy(retVal, trackerTokenSource);
            return retVal;
        }

        /// <summary>
        /// Runs every child, keywords included, through the context and rebuilds the node from the
        /// results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCreateSynonym(ctx.Apply(Create), ctx.Apply(Synonym), ctx.Apply(SynonymName), ctx.Apply(For), ctx.Apply(ObjectName));
        }

        /// <summary>
        /// Backs the static Factory property: it makes error nodes from a location or from raw
        /// text, and wraps an existing node in a Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCreateSynonym, Builder>
        {
            protected override SqlCreateSynonym CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateSynonym(ref location);
            }

            protected override SqlCreateSynonym CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateSynonym(text);
            }

            public override Builder CreateBuilder(SqlCreateSynonym node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as a serializer delegate and identified by uniqueKey.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCreateSynonym>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the five children in slot order; CreateObject reads them back in the same
            /// sequence, so the two lists must change together.
            /// </summary>
            protected override void WriteChildren(SqlCreateSynonym node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Synonym);
                ctx.Write(node.SynonymName);
                ctx.Write(node.For);
                ctx.Write(node.ObjectName);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the five Read calls return children in the
            /// order WriteChildren wrote them. The unchecked constructor is used, so a null child
            /// read back is not rejected.
            /// </summary>
            protected override SqlCreateSynonym CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlCreateSynonym(((SqlKeyword)ctx.Read()), ((SqlKeyword)ctx.Read()), ((SqlName)ctx.Read()), ((SqlKeyword)ctx.Read()), ((SqlSynonymObjectName)ctx.Read()), 0);
            }
        }

        /// <summary>
        /// Mutable editor for a node; only the synonym name and the object name can be set, and
        /// keywords are never given to the builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateSynonym>
        {
            /// <summary>
            /// The two editable children; the keywords have no builder member.
            /// </summary>
            Member<SqlName> synonymName;
            Member<SqlSynonymObjectName> objectName;

            /// <summary>
            /// With an origin, both members start from its values so BuildImpl can copy it; without
            /// one they keep their defaults.
            /// </summary>
            public Builder(SqlCreateSynonym origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    synonymName.Value = origin.SynonymName;
                    objectName.Value = origin.ObjectName;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.CreateSynonym; }
            }

            /// <summary>
            /// The setter refuses null before handing the value and this builder to SetValue.
            /// </summary>
            public SqlName SynonymName
            {
                get { return synonymName.Value; }
                set
                {
                    if (value == null) throw new ArgumentNullException("value", "SynonymName value can't be null.");
                    synonymName.SetValue(value, this);
                }
            }

            /// <summary>
            /// Produces a child builder from the given factory, working on the synonymName field by
            /// reference.
            /// </summary>
            public TBuilder GetSynonymNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref synonymName);
            }

            public void SetSynonymNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.synonymName.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy write to this builder's own field rather
            /// than to a copy.
            /// </summary>
            public MemberProxy<SqlName> GetSynonymNameSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.synonymName);
            }

            /// <summary>
            /// Same null check and SetValue path as SynonymName.
            /// </summary>
            public SqlSynonymObjectName ObjectName
            {
                get { return objectName.Value; }
                set
                {
                    if (value == null) throw new ArgumentNullException("value", "ObjectName value can't be null.");
                    objectName.SetValue(value, this);
                }
            }

            /// <summary>
            /// Like GetSynonymNameBuilder, but for the objectName field.
            /// </summary>
            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSynonymObjectName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref objectName);
            }

            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSynonymObjectName
            {
                this.objectName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Uses the same ref-lambda proxy as GetSynonymNameSlot, here for objectName.
            /// </summary>
            public MemberProxy<SqlSynonymObjectName> GetObjectNameSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.objectName);
            }

            /// <summary>
            /// With an origin, the result is a Copy that keeps the origin's keywords and passes
            /// CopyTrackerToken. Without one, SqlEmit builds a fresh node carrying the builder's
            /// Comments, and an ArgumentNullException from a missing name is replaced by the
            /// exception GetMissingMemberException returns.
            /// </summary>
            protected override SqlCreateSynonym BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(synonymName.GetValue(), objectName.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.CreateSynonym(synonymName.GetValue(), objectName.GetValue(), Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

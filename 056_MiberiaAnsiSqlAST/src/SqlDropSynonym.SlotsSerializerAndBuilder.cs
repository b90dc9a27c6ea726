/*
 * Models a DROP SYNONYM statement as an immutable node with three children: the DROP and SYNONYM
 * keywords and the synonym's name. The validating constructors reject any null child, the
 * serializer rebuilds nodes through an unchecked constructor, and the lazily made factory supplies
 * error nodes and builders. GetSlot, the serializer's write and read sequence, and Replace all
 * visit the children in one fixed order. The builder edits only the name and returns a new node
 * via Copy or SqlEmit.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    [GrammarElement("DROP SYNONYM")]
    [Category("DDL")]
    public partial class SqlDropSynonym : SqlDataDefinitionLanguage
    {
        /// <summary>
        /// Children in slot order 0 to 2.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Synonym;
        public readonly SqlName SynonymName;

        public const string NodeName = "DropSynonym";
        /// <summary>
        /// Returned by Serializer.Key below.
        /// </summary>
        private const long uniqueKey = 639276723486476613L;

        /// <summary>
        /// Validation runs in the argument list before the base constructor and throws on the first
        /// null member, so the ternary always passes drop on.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDropSynonym(SqlKeyword drop,  SqlKeyword synonym,  SqlName synonymName)
            : this(MemberValidation(drop, synonym, synonymName) ? drop : null,  synonym,  synonymName,  0)
        {
        }

        /// <summary>
        /// Checks Drop, Synonym and SynonymName in that order; with both Drop and SynonymName null,
        /// only Drop is named.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword synonym, SqlName synonymName)
        {
            string nullMemberName = drop == null ? "Drop" : (synonym == null ? "Synonym" : (synonymName == null ? "SynonymName" : null));
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "SqlDropSynonym must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked: the int only makes this signature distinct from the validating constructor.
        /// The serializer calls it, so null children are kept as given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDropSynonym(SqlKeyword drop,  SqlKeyword synonym,  SqlName synonymName,  int __filler)
            : base(0)
        {
            Drop = drop;
            Synonym = synonym;
            SynonymName = synonymName;
        }

        /// <summary>
        /// Validating constructor for a node with a source location; false tells the base it is not
        /// an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDropSynonym(SqlKeyword drop,  SqlKeyword synonym,  SqlName synonymName, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo,  MemberValidation(drop, synonym, synonymName) ? drop : null,  synonym,  synonymName)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDropSynonym(ref LocationInfo locationInfo,  SqlKeyword drop,  SqlKeyword synonym,  SqlName synonymName)
            : base(ref locationInfo, false)
        {
            Drop = drop;
            Synonym = synonym;
            SynonymName = synonymName;
        }

        /// <summary>
        /// Passes the error flag through and leaves all three children null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDropSynonym(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node made from raw text by NodeFactory; no children are set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDropSynonym(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node made from a location by NodeFactory; the base gets true for the error flag
        /// and every child stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDropSynonym(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDropSynonym(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.DropSynonym; }
        }

        /// <summary>
        /// Index 0 to 2 maps to the fields in order; any other index throws ArgumentException,
        /// which is why SlotCount is 3.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Synonym);
                case 2: return slot.Fill(SynonymName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        private static NodeFactory factory;

        /// <summary>
        /// The NodeFactory is filled on the first read and reused after that.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlDropSynonym, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Keeps Drop and Synonym. A null synonymName keeps the current one, so a copy always has
        /// the old or new name; TrackCopy receives the new node and the token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlDropSynonym Copy(SqlName synonymName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var retVal = SqlEmit.Instance.CreateDropSynonym(Drop, Synonym, synonymName ?? SynonymName);
            TrackCopy(retVal, trackerTokenSource);
            return retVal;
        }

        /// <summary>
        /// Every child, keywords included, passes through the context before SqlEmit rebuilds the
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDropSynonym(ctx.Apply(Drop), ctx.Apply(Synonym), ctx.Apply(SynonymName));
        }

        /// <summary>
        /// Makes error nodes from a location or from raw text, and wraps existing nodes in a
        /// Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDropSynonym, Builder>
        {
            protected override SqlDropSynonym CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDropSynonym(ref location);
            }

            protected override SqlDropSynonym CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDropSynonym(text);
            }

            public override Builder CreateBuilder(SqlDropSynonym node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as a serializer delegate keyed by uniqueKey.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDropSynonym>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlDropSynonym node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Synonym);
                ctx.Write(node.SynonymName);
            }

            /// <summary>
            /// Arguments are evaluated left to right, so the three reads come back in write order;
            /// the unchecked constructor accepts null children.
            /// </summary>
            protected override SqlDropSynonym CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlDropSynonym(((SqlKeyword)ctx.Read()), ((SqlKeyword)ctx.Read()), ((SqlName)ctx.Read()), 0);
            }
        }

        /// <summary>
        /// Only SynonymName is editable; the keywords are never set on the builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDropSynonym>
        {
            Member<SqlName> synonymName;

            /// <summary>
            /// An origin seeds synonymName so that BuildImpl can copy it.
            /// </summary>
            public Builder(SqlDropSynonym origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    synonymName.Value = origin.SynonymName;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.DropSynonym; }
            }

            /// <summary>
            /// Refuses null before handing the value and this builder to SetValue.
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
            /// With an origin, Copy keeps its keywords and passes CopyTrackerToken. Otherwise
            /// SqlEmit builds a fresh node carrying Comments, and an ArgumentNullException for a
            /// missing name is replaced by GetMissingMemberException's result.
            /// </summary>
            protected override SqlDropSynonym BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(synonymName.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.DropSynonym(synonymName.GetValue(), Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

/*
 * Holds a syntax-tree node made of four children: a keyword, an opening punctuator, a
 * comma-separated sequence of namespace values and a closing punctuator. The internal constructors
 * check that no child is null, while the protected constructor with the extra int argument stores
 * children without checks, and the serializer rebuilds nodes through it. Tree walkers read the
 * children through GetSlot in a fixed order. New variants come from Copy, Replace or the Builder,
 * all of which go through OraEmit.Instance. The Serializer writes the children in the same order
 * it reads them back.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraXMLNamespacesClause : OraCompound
    {
        public readonly SqlKeyword Xmlnamespaces;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<SqlXmlNamespacesValue, SqlComma> NamespacesSequence;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "XMLNamespacesClause";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723779847771L;

        [ExcludeFromCodeCoverage]
        internal OraXMLNamespacesClause(SqlKeyword xmlnamespaces, SqlPunctuator lpar, Sequence<SqlXmlNamespacesValue, SqlComma> namespacesSequence, SqlPunctuator rpar)
            : this(MemberValidation(xmlnamespaces, lpar, namespacesSequence, rpar) ? xmlnamespaces : null, lpar, namespacesSequence, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword xmlnamespaces, SqlPunctuator lpar, Sequence<SqlXmlNamespacesValue, SqlComma> namespacesSequence, SqlPunctuator rpar)
        {
            // Reports only the first null member, checked in declaration order: if both lpar and
            // rpar are null, the exception names "Lpar".
            var parameterName = (xmlnamespaces == null ? "Xmlnamespaces" : (lpar == null ? "Lpar" : (namespacesSequence == null ? "NamespacesSequence" : (rpar == null ? "Rpar" : null))));
            if (parameterName != null)
                throw new System.ArgumentNullException(parameterName, "OraXMLNamespacesClause must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraXMLNamespacesClause(SqlKeyword xmlnamespaces, SqlPunctuator lpar, Sequence<SqlXmlNamespacesValue, SqlComma> namespacesSequence, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Xmlnamespaces = xmlnamespaces;
            Lpar = lpar;
            NamespacesSequence = namespacesSequence;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal OraXMLNamespacesClause(SqlKeyword xmlnamespaces, SqlPunctuator lpar, Sequence<SqlXmlNamespacesValue, SqlComma> namespacesSequence, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(xmlnamespaces, lpar, namespacesSequence, rpar) ? xmlnamespaces : null, lpar, namespacesSequence, rpar) { }

        [ExcludeFromCodeCoverage]
        protected OraXMLNamespacesClause(ref LocationInfo locationInfo, SqlKeyword xmlnamespaces, SqlPunctuator lpar, Sequence<SqlXmlNamespacesValue, SqlComma> namespacesSequence, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Xmlnamespaces = xmlnamespaces;
            Lpar = lpar;
            NamespacesSequence = namespacesSequence;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraXMLNamespacesClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraXMLNamespacesClause(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraXMLNamespacesClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraXMLNamespacesClause(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.XMLNamespacesClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must match the child order used by WriteChildren and CreateObject. The
            // sequence fills the slot through its own Fill rather than slot.Fill. Any index
            // outside 0 to 3 throws ArgumentException.
            return
                index == 0 ? slot.Fill(Xmlnamespaces) :
                index == 1 ? slot.Fill(Lpar) :
                index == 2 ? NamespacesSequence.Fill(ref slot) :
                index == 3 ? slot.Fill(Rpar) :
                throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        new public static Factory<OraXMLNamespacesClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public OraXMLNamespacesClause Copy(Sequence<SqlXmlNamespacesValue, SqlComma> namespacesSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateXMLNamespacesClause(Xmlnamespaces, Lpar, namespacesSequence ?? NamespacesSequence, Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each child through the context, so a replacement at any depth produces a new
            // clause built from the replaced children.
            return OraEmit.Instance.CreateXMLNamespacesClause(ctx.Apply(Xmlnamespaces), ctx.Apply(Lpar), ctx.Apply(NamespacesSequence), ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraXMLNamespacesClause, Builder>
        {
            /// <summary>
            /// Error nodes built here hold only a location or the unparsed text, never the four
            /// regular children.
            /// </summary>
            protected override OraXMLNamespacesClause CreateErrorNode(ref LocationInfo location) { return new OraXMLNamespacesClause(ref location); }
            protected override OraXMLNamespacesClause CreateErrorNode(Sequence<PlainAtom> text) { return new OraXMLNamespacesClause(text); }

            public override Builder CreateBuilder(OraXMLNamespacesClause node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraXMLNamespacesClause>
        {
            /// <summary>
            /// Constant key that pairs this serializer with the OraXMLNamespacesClause node type.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraXMLNamespacesClause node, SerializerContext ctx)
            {
                ctx.Write(node.Xmlnamespaces);
                ctx.Write(node.Lpar);
                // The sequence writes itself, matching Sequence.Read in CreateObject; changing the
                // order here without changing the read order would misplace every child.
                node.NamespacesSequence.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override OraXMLNamespacesClause CreateObject(SerializerContext ctx)
            {
                return new OraXMLNamespacesClause(
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<SqlXmlNamespacesValue, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraXMLNamespacesClause>
        {
            /// <summary>
            /// Holds a plain sequence, while the field below holds a lazily created editable
            /// builder over it; when both exist, the builder's output wins at build time.
            /// </summary>
            private Sequence<SqlXmlNamespacesValue, SqlComma> namespacesSequence;
            private SequenceBuilder<SqlXmlNamespacesValue, SqlComma> namespacesSequenceBuilder;

            public Builder(OraXMLNamespacesClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    namespacesSequence = origin.NamespacesSequence;
                }
            }

            public override int TypeId => OraConstants.XMLNamespacesClause;

            public SequenceBuilder<SqlXmlNamespacesValue, SqlComma> NamespacesSequenceBuilder => namespacesSequenceBuilder ?? (namespacesSequenceBuilder = CreateSequenceBuilder(namespacesSequence));
            /// <summary>
            /// Setting a new sequence drops any existing builder so stale edits are not built in
            /// place of the new value.
            /// </summary>
            public Sequence<SqlXmlNamespacesValue, SqlComma> NamespacesSequence { get { return namespacesSequence; } set { namespacesSequence = value; SetModified(); namespacesSequenceBuilder = null; } }

            protected override OraXMLNamespacesClause BuildImpl()
            {
                // With an origin, only the namespace sequence can change, so the result is a Copy
                // that keeps the origin's other children.
                if (Origin != null)
                    return Origin.Copy(namespacesSequenceBuilder?.Build() ?? namespacesSequence, CopyTrackerToken);

                try
                {
                    return OraEmit.Instance.XMLNamespacesClause(namespacesSequenceBuilder?.Build() ?? namespacesSequence, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Turns the null-member failure from the emitter into the base builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

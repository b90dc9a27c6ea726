/*
 * Represents the UID pseudo-function as an immutable expression node whose only child is its
 * keyword, exposed as slot 0. The internal constructors reject a null keyword before assigning it,
 * while the serializer and the protected overloads assign without checking. Copies and
 * replacements go through OraEmit. The nested Builder has no members of its own, so a build either
 * copies its origin or asks OraEmit for a node using only the collected comments.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast
{
    [Category("Functions & Expressions", true, false)]
    [GrammarElement("UID", true, false)]
    public class OraUidFunction : SqlExpr, IOraAst
    {
        public readonly OraKeyword Uid;

        public const string NodeName = "UidFunction";

        /// <summary>
        /// Filled by the static constructor from OraLanguageServices; each instance constructor
        /// reads it and discards the value.
        /// </summary>
        private static readonly Nil InitToken;

        static OraUidFunction()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        protected override AnsiSql.AST.Precedence Precedence => AnsiSql.AST.Precedence.Primary;

        [ExcludeFromCodeCoverage]
        internal OraUidFunction(OraKeyword uid)
            : this((MemberValidation(uid) ? uid : null), 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword uid)
        {
            string argument = uid == null ? "Uid" : null;
            if (argument != null)
                throw new System.ArgumentNullException(argument, "OraUidFunction must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraUidFunction(OraKeyword uid, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Uid = uid;
        }

        [ExcludeFromCodeCoverage]
        internal OraUidFunction(OraKeyword uid, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(uid) ? uid : null) { }

        [ExcludeFromCodeCoverage]
        protected OraUidFunction(ref LocationInfo locationInfo, OraKeyword uid)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Uid = uid;
        }

        [ExcludeFromCodeCoverage]
        protected OraUidFunction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) => _ = InitToken;

        [ExcludeFromCodeCoverage]
        protected internal OraUidFunction(Sequence<PlainAtom> text)
            : base(text) => _ = InitToken;

        [ExcludeFromCodeCoverage]
        protected internal OraUidFunction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) => _ = InitToken;

        [ExcludeFromCodeCoverage]
        protected OraUidFunction(PlainAtom node)
            : base(node) => _ = InitToken;

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.UidFunction;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Uid);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraUidFunction, Builder>
        {
            protected override OraUidFunction CreateErrorNode(ref LocationInfo location) => new OraUidFunction(ref location);
            protected override OraUidFunction CreateErrorNode(Sequence<PlainAtom> text) => new OraUidFunction(text);
            public override Builder CreateBuilder(OraUidFunction node) => new Builder(node);
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraUidFunction, Builder> Factory
            => factory == null || false ? factory = new NodeFactory() : factory;

        [ExcludeFromCodeCoverage]
        public OraUidFunction Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateUidFunction(Uid);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance
            .CreateUidFunction(ctx.Apply(Uid))
            ;


        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraUidFunction>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The keyword is the single value written, and CreateObject reads exactly one value
            /// back.
            /// </summary>
            protected override void WriteChildren(OraUidFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Uid);
            }

            protected override OraUidFunction CreateObject(SerializerContext ctx) => new OraUidFunction(
                (OraKeyword)ctx.Read(),
                0
            );
        }
        private const long uniqueKey = 639276723779839557L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraUidFunction>
        {
            /// <summary>
            /// Nothing is copied from the origin here; BuildImpl reaches it through Origin.
            /// </summary>
            public Builder(OraUidFunction origin = default(OraUidFunction))
                : base(origin)
            {
            }

            public override int TypeId => OraConstants.UidFunction;

            protected override OraUidFunction BuildImpl()
            {
                // With an origin the build is a plain copy tagged with CopyTrackerToken.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    // Without an origin only Comments are passed, and an ArgumentNullException
                    // from OraEmit is turned into the builder's missing-member exception.
                    return OraEmit.Instance.UidFunction(Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

/*
 * Represents a flashback archive clause as an immutable syntax-tree node with four children: an
 * optional NO keyword, the required FLASHBACK and ARCHIVE keywords, and an optional name. The
 * internal constructors check only the two required keywords before storing anything. The optional
 * children are Option values that fill their own slots and serialize themselves. Copy and the
 * Builder treat the NO keyword as a three-state flag: null keeps the current value, true inserts
 * the NO keyword and false removes it. The required keywords are always carried over from the
 * existing node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraFlashbackArchiveClause : OraClause
    {
        /// <summary>
        /// Slot 0. When present, it holds the NO keyword that negates the clause.
        /// </summary>
        public readonly Option<SqlKeyword> No;
        public readonly OraKeyword Flashback;
        public readonly OraKeyword Archive;
        /// <summary>
        /// Slot 3. It is optional and is carried through Option rather than null.
        /// </summary>
        public readonly Option<SqlName> Name;
        public const string NodeName = "FlashbackArchiveClause";
        private static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword flashback, OraKeyword archive)
        {
            // Only the required keywords are checked. FLASHBACK is checked before ARCHIVE, so that
            // is the name reported when both are null.
            if (flashback == null)
            {
#pragma warning disable S3928
                throw new ArgumentNullException("Flashback", "OraFlashbackArchiveClause must not contain null members.");
            }
            if (archive == null)
            {
                throw new ArgumentNullException("Archive", "OraFlashbackArchiveClause must not contain null members.");
#pragma warning restore S3928
            }
            return true;
        }

        /// <summary>
        /// The ternary always yields no, because MemberValidation throws rather than return false.
        /// It only forces the checks to run first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFlashbackArchiveClause(Option<SqlKeyword> no, OraKeyword flashback, OraKeyword archive, Option<SqlName> name) : this(MemberValidation(flashback, archive) ? no : default, flashback, archive, name, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraFlashbackArchiveClause(Option<SqlKeyword> no, OraKeyword flashback, OraKeyword archive, Option<SqlName> name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(flashback, archive) ? no : default, flashback, archive, name) { }

        /// <summary>
        /// Stores all four children unchecked. The serializer uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFlashbackArchiveClause(Option<SqlKeyword> no, OraKeyword flashback, OraKeyword archive, Option<SqlName> name, int __filler)
            : base(default(int))
        {
            this.No = no;
            this.Flashback = flashback;
            this.Archive = archive;
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected OraFlashbackArchiveClause(ref LocationInfo locationInfo, Option<SqlKeyword> no, OraKeyword flashback, OraKeyword archive, Option<SqlName> name)
            : base(ref locationInfo, isError: false)
        {
            this.No = no;
            this.Flashback = flashback;
            this.Archive = archive;
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected OraFlashbackArchiveClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraFlashbackArchiveClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only error node with no children. isError is always true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFlashbackArchiveClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraFlashbackArchiveClause(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.FlashbackArchiveClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Optional slots delegate to Option.Fill so an empty value is reported as such.
                // The keyword slots fill directly, and any index above 3 throws.
                case 0:
                    return No.Fill(ref slot);
                case 1:
                    return slot.Fill((Atom)Flashback);
                case 2:
                    return slot.Fill((Atom)Archive);
                case 3:
                    return Name.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<OraFlashbackArchiveClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current child. Flashback and Archive always come from this
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFlashbackArchiveClause Copy(bool? no = default(bool?), Option<SqlName>? name = default(Option<SqlName>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Worked example: with no = true, a fresh Keyword.No is wrapped. With no = false, No
            // becomes Option.Empty. With no = null, the existing No is reused, whether it is
            // present or empty.
            var temp = OraEmit.Instance.CreateFlashbackArchiveClause(
                no.HasValue ? no.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.No : Option.Empty : No,
                Flashback,
                Archive,
                name.HasValue ? name.Value : Name);
            TrackCopy(temp, trackerTokenSource);
            return temp;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, optional or not, goes through the replacer context in slot order before
            // a new node is emitted.
            return OraEmit.Instance.CreateFlashbackArchiveClause(
                ctx.Apply<SqlKeyword>(No),
                ctx.Apply<OraKeyword>(Flashback),
                ctx.Apply<OraKeyword>(Archive),
                ctx.Apply<SqlName>(Name));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraFlashbackArchiveClause, Builder>
        {
            protected override OraFlashbackArchiveClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraFlashbackArchiveClause(ref location);
            }

            protected override OraFlashbackArchiveClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraFlashbackArchiveClause(text);
            }

            public override Builder CreateBuilder(OraFlashbackArchiveClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraFlashbackArchiveClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The order must match CreateObject: No, Flashback, Archive, Name. The options write
            /// their own presence.
            /// </summary>
            protected override void WriteChildren(OraFlashbackArchiveClause node, SerializerContext ctx)
            {
                node.No.Serialize(ctx);
                ctx.Write<OraKeyword>(node.Flashback);
                ctx.Write<OraKeyword>(node.Archive);
                node.Name.Serialize(ctx);
            }

            protected override OraFlashbackArchiveClause CreateObject(SerializerContext ctx)
            {
                // Option.Read consumes whatever Option.Serialize wrote, so both optional slots
                // round-trip as empty or filled.
                var No = Option<SqlKeyword>.Read(ctx);
                var Flashback = (OraKeyword)ctx.Read();
                var Archive = (OraKeyword)ctx.Read();
                var Name = Option<SqlName>.Read(ctx);
                return new OraFlashbackArchiveClause(No, Flashback, Archive, Name, 0);
            }
        }
        private const long uniqueKey = 639276723778425426;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraFlashbackArchiveClause>
        {
            public Builder(OraFlashbackArchiveClause origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    // no becomes true only when the origin has the keyword. Otherwise it stays
                    // null, which Copy reads as "keep the origin's empty No".
                    if (origin.No.HasValue)
                    {
                        no = origin.No.HasValue;
                    }
                    if (origin.Name.HasValue)
                    {
                        name.Value = origin.Name.Value;
                    }
                }
            }

            public override int TypeId => OraConstants.FlashbackArchiveClause;
            /// <summary>
            /// Setting true asks for the NO keyword, false asks for none, and null leaves the
            /// choice to the origin or to OraEmit.
            /// </summary>
            public bool? No
            {
                get
                {
                    return no;
                }
                set
                {
                    no = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Unlike the subquery in OraAsSubquery's builder, this setter has no null guard of its
            /// own.
            /// </summary>
            public SqlName Name
            {
                get
                {
                    return name.Value;
                }
                set
                {
                    name.SetValue(value, this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.name);
            }

            private bool? no;

            private BaseBuilder.Member<SqlName> name;

            /// <summary>
            /// A pending name builder takes precedence over a stored name value in both branches.
            /// </summary>
            protected override OraFlashbackArchiveClause BuildImpl()
            {
                if (Origin != null)
                {
                    // The name is always passed as a nullable that has a value, so Copy takes the
                    // builder's name rather than falling back to the origin's Name.
                    return Origin.Copy(no, new Option<SqlName>?((Option<SqlName>)(name.Builder?.Build() ?? name.Value)), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, the flag, the name and the comments go to OraEmit. An
                        // ArgumentNullException from that call is rethrown as the exception
                        // GetMissingMemberException returns.
                        return OraEmit.Instance.FlashbackArchiveClause(no, name.Builder?.Build() ?? name.Value, Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}

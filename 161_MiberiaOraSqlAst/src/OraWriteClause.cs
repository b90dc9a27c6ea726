/*
 * Represents the WRITE clause of a COMMIT statement as an immutable tree node. It has a required
 * `Write` keyword and two optional option keywords. Public-facing constructors validate `Write`.
 * The overloads ending in `__filler` or taking `LocationInfo` first skip that check and are used
 * by the serializer and subclasses. `Copy`, `Replace` and the `Builder` never construct nodes
 * directly; they go through `OraEmit.Instance`. The child order Write, Option1, Option2 is shared
 * by `GetSlot`, the serializer and the emitter calls, and must stay the same in all of them.
 */
#pragma warning disable
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment;

namespace Miberia.Ora.Sql.Ast
{
    public class OraWriteClause : OraCompound
    {
        public readonly SqlKeyword Write;
        public readonly Option<OraCommitWriteOptionKeyword> Option1;
        public readonly Option<OraCommitWriteOptionKeyword> Option2;

        public const string NodeName = "WriteClause";

        private const long uniqueKey = 639276723780879584L;

        [ExcludeFromCodeCoverage]
        internal OraWriteClause(SqlKeyword write, Option<OraCommitWriteOptionKeyword> option1, Option<OraCommitWriteOptionKeyword> option2)
            : this(MemberValidation(write) ? write : null, option1, option2, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword write)
        {
            // Only `Write` is checked. The two options are `Option` values, which may be empty.
            var ex = write == null ? nameof(Write) : null;
            if (ex != null) throw new ArgumentNullException(ex, $"OraWriteClause must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraWriteClause(SqlKeyword write, Option<OraCommitWriteOptionKeyword> option1, Option<OraCommitWriteOptionKeyword> option2, int __filler) : base(0)
        {
            this.Write = write;
            this.Option1 = option1;
            this.Option2 = option2;
        }

        [ExcludeFromCodeCoverage]
        internal OraWriteClause(SqlKeyword write, Option<OraCommitWriteOptionKeyword> option1, Option<OraCommitWriteOptionKeyword> option2, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(write) ? write : null, option1, option2)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraWriteClause(ref LocationInfo locationInfo, SqlKeyword write, Option<OraCommitWriteOptionKeyword> option1, Option<OraCommitWriteOptionKeyword> option2)
            : base(ref locationInfo, false)
        {
            this.Write = write;
            this.Option1 = option1;
            this.Option2 = option2;
        }

        /// <summary>
        /// Creates a node whose only state is its location. `isError` is passed through so the base
        /// can mark it as an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraWriteClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text atoms, for input that could not be parsed into the
        /// structured members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraWriteClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraWriteClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraWriteClause(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.WriteClause; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Write);
                // An `Option` fills the slot itself, so an empty option can be handled without a
                // null child.
                case 1: return Option1.Fill(ref slot);
                case 2: return Option2.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraWriteClause, Builder>
        {
            protected override OraWriteClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraWriteClause(ref location);
            }

            protected override OraWriteClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraWriteClause(text);
            }

            public override Builder CreateBuilder(OraWriteClause node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraWriteClause, Builder> Factory
        {
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public OraWriteClause Copy(Option<OraCommitWriteOptionKeyword>? option1 = null, Option<OraCommitWriteOptionKeyword>? option2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = OraEmit.Instance.CreateWriteClause(Write, option1 ?? Option1, option2 ?? Option2);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every child through the replacer context and builds a new node from the
            // results.
            return OraEmit.Instance.CreateWriteClause(ctx.Apply(Write), ctx.Apply(Option1), ctx.Apply(Option2));
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraWriteClause>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the children in slot order. `CreateObject` reads them back in exactly this
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(OraWriteClause node, SerializerContext ctx)
            {
                ctx.Write(node.Write);
                node.Option1.Serialize(ctx);
                node.Option2.Serialize(ctx);
            }

            protected override OraWriteClause CreateObject(SerializerContext ctx)
            {
                var write = (SqlKeyword)ctx.Read();
                var option1 = Option<OraCommitWriteOptionKeyword>.Read(ctx);
                var option2 = Option<OraCommitWriteOptionKeyword>.Read(ctx);
                // Uses the non-validating constructor, so whatever `Write` value was read is taken
                // as is.
                return new OraWriteClause(write, option1, option2, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraWriteClause>
        {
            public Builder(OraWriteClause origin = null)
                : base(origin)
            {
                // Copies an option only when the origin actually holds one. Otherwise the builder
                // field stays at its default.
                if (origin != null)
                {
                    if (origin.Option1.HasValue) option1 = origin.Option1.Value;
                    if (origin.Option2.HasValue) option2 = origin.Option2.Value;
                }
            }

            public override int TypeId => OraConstants.WriteClause;

            OraCommitWriteOptionKeyword option1;
            public OraCommitWriteOptionKeyword Option1
            {
                get { return option1; }
                // Each setter marks the builder as modified.
                set { option1 = value; SetModified(); }
            }

            OraCommitWriteOptionKeyword option2;
            public OraCommitWriteOptionKeyword Option2
            {
                get { return option2; }
                set { option2 = value; SetModified(); }
            }

            /// <summary>
            /// With an origin, builds by copying that origin, which keeps its `Write` keyword.
            /// Without one, the emitter builds the node from the options and the pending comments.
            /// An `ArgumentNullException` from the emitter is turned into the base builder's
            /// missing-member exception.
            /// </summary>
            protected override OraWriteClause BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(option1, option2, CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.WriteClause(option1, option2, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

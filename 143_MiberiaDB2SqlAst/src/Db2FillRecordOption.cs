/*
 * Represents a DB2 importing option that pairs a FILLRECORD keyword with a Db2OnOffModeKeyword
 * node, as an immutable tree node with two child slots. Construction, validation, slot access,
 * serialization and factory caching follow the same pattern as Db2FileNameOption. Validating
 * constructors throw on a null child, while the filler and error-node constructors skip the check.
 * Unlike there, the mode crosses the Builder and Copy boundary as an OnOffModeKeyword enum value
 * rather than a node. Copy turns that value back into a keyword node through
 * Db2Emit.OnOffModeKeyword.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

// Miberia.DB2.Sql.Ast.Db2FillRecordOption
namespace Miberia.DB2.Sql.Ast
{
    public class Db2FillRecordOption: Db2ImportingOption
    {
        /// <summary>
        /// Both fields are set once by a constructor. The error-node constructors leave them null.
        /// </summary>
        public readonly Db2Keyword /*readonly*/ FILLRECORD;
        public readonly Miberia.DB2.Sql.Ast.Db2OnOffModeKeyword /*readonly*/ Mode;
        public const string NodeName = "FillRecordOption";
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned by Serializer.Key as this node type's serializer identifier.
        /// </summary>
        private const long uniqueKey = 639276723740380037L;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2FillRecordOption(Db2Keyword fILLRECORD, Miberia.DB2.Sql.Ast.Db2OnOffModeKeyword mode)
            : this(MemberValidation(fILLRECORD, mode) ? fILLRECORD : null, mode, 0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword fILLRECORD, Miberia.DB2.Sql.Ast.Db2OnOffModeKeyword mode)
        {
            // Only the first null member is named. With both null, the exception reports
            // FILLRECORD.
            string memberErrors = null;
            if (fILLRECORD == null)
                memberErrors = "FILLRECORD";
            else if (mode == null)
                memberErrors = "Mode";
            if (memberErrors != null)
                throw new global::System.ArgumentNullException(memberErrors, "Db2FillRecordOption must not contain null members.");
            return true;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2FillRecordOption(Db2Keyword fILLRECORD, Miberia.DB2.Sql.Ast.Db2OnOffModeKeyword mode, int __filler)
            : base(0)
        {
            this.FILLRECORD = fILLRECORD;
            this.Mode = mode;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2FillRecordOption(Db2Keyword fILLRECORD, Miberia.DB2.Sql.Ast.Db2OnOffModeKeyword mode, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(fILLRECORD, mode) ? fILLRECORD : null, mode)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2FillRecordOption(ref LocationInfo locationInfo, Db2Keyword fILLRECORD, Miberia.DB2.Sql.Ast.Db2OnOffModeKeyword mode)
            : base(ref locationInfo, false)
        {
            this.FILLRECORD = fILLRECORD;
            this.Mode = mode;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2FillRecordOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2FillRecordOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2FillRecordOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2FillRecordOption(PlainAtom node)
            : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Db2Constants.FillRecordOption;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.FILLRECORD);
            if (index == 1) return slot.Fill(this.Mode);
            throw new ArgumentException("Index out of bounds");
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<Db2FillRecordOption, Builder> Factory
        {
            get
            {
                // Created lazily on first read and then reused from the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        // COPY METHOD
        public Miberia.DB2.Sql.Ast.Db2FillRecordOption Copy(Miberia.DB2.Sql.Ast.OnOffModeKeyword? mode = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Miberia.DB2.Sql.Ast.Db2FillRecordOption copy = Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateFillRecordOption(this.FILLRECORD, !mode.HasValue ? this.Mode : Miberia.DB2.Sql.Ast.Db2Emit.Instance.OnOffModeKeyword(mode.Value));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through ctx.Apply, and the result of CreateFillRecordOption is
            // returned.
            return Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateFillRecordOption(ctx.Apply(this.FILLRECORD), ctx.Apply(this.Mode));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2FillRecordOption, Builder>
        {
            protected override Db2FillRecordOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2FillRecordOption(ref location);
            }

            protected override Db2FillRecordOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2FillRecordOption(text);
            }

            public override Builder CreateBuilder(Db2FillRecordOption node)
            {
                var builder = new Builder(node);
                return builder;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2FillRecordOption>
        {
            public override long Key
            {
                get { return Db2FillRecordOption.uniqueKey; }
            }

            protected override void WriteChildren(Db2FillRecordOption node, SerializerContext ctx)
            {
                ctx.Write(node.FILLRECORD);
                ctx.Write(node.Mode);
            }

            protected override Db2FillRecordOption CreateObject(SerializerContext ctx)
            {
                var obj = new Db2FillRecordOption((Db2Keyword)ctx.Read(), (Miberia.DB2.Sql.Ast.Db2OnOffModeKeyword)ctx.Read(), 0);
                return obj;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2FillRecordOption>
        {
            /// <summary>
            /// As a value type this is never null. A builder without an origin that never sets Mode
            /// builds with the enum's default value, 0.
            /// </summary>
            private Miberia.DB2.Sql.Ast.OnOffModeKeyword mode;

            public Builder(Db2FillRecordOption origin = null): base(origin)
            {
                if (origin != null)
                {
                    // Requires origin.Mode to be set, otherwise reading Kind throws
                    // NullReferenceException. Nodes from the validating constructors meet that;
                    // error nodes leave Mode null.
                    this.mode = (Miberia.DB2.Sql.Ast.OnOffModeKeyword) origin.Mode.Kind;
                }
            }

            public override int TypeId
            {
                get
                {
                    return Db2Constants.FillRecordOption;
                }
            }

            // ENSURED OBLIGATORY VALUE (for-ctor-params)
            public Miberia.DB2.Sql.Ast.OnOffModeKeyword Mode
            {
                get
                {
                    return this.mode;
                }
                set
                {
                    // No null check is possible or needed. Every assignment marks the builder
                    // modified, even when the value is the same.
                    this.mode = value;
                    SetModified();
                }
            }
            protected override Db2FillRecordOption BuildImpl()
            {
                // this.mode converts to a nullable that has a value, so Copy always builds the
                // mode keyword from the enum instead of reusing the origin's node. Comments are
                // passed only on the path without an origin.
                if (this.Origin != null) return this.Origin.Copy(this.mode, CopyTrackerToken);
                try
                {
                    return Miberia.DB2.Sql.Ast.Db2Emit.Instance.FillRecordOption(this.mode, Comments);
                }
                catch (ArgumentNullException ae)
                {
                    throw GetMissingMemberException(ae);
                }
            }
        }
    }
}

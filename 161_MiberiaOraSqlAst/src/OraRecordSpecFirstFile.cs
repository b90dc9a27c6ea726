/*
 * Represents a first-file record-spec value made of two required keywords and an optional ignore
 * keyword. It is one of the alternatives held by OraRecordSpecFieldNames.Value and does not derive
 * from OraRecordSpecItem. The internal constructors reject a null First or File, the filler
 * constructors assign without checks, and the nested serializer writes and reads First, File and
 * Ignore in that order. Its Builder exposes the optional keyword as a nullable flag, which Copy
 * and OraEmit turn back into a keyword or an empty option.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    [ExcludeFromCodeCoverage]
    public class OraRecordSpecFirstFile: OraCompound
    {
        public readonly SqlKeyword First;

        public readonly SqlKeyword File;

        /// <summary>
        /// Optional and never validated; an empty option means the keyword is absent.
        /// </summary>
        public readonly Option<SqlKeyword> Ignore;

        public const string NodeName = "RecordSpecFirstFile";

        private const long uniqueKey = 639276723778501558L;

        internal OraRecordSpecFirstFile(SqlKeyword first, SqlKeyword file, Option<SqlKeyword> ignore): this(MemberValidation(first, file)? first: default(SqlKeyword), file, ignore, 0)
        {
        }

        private static bool MemberValidation(SqlKeyword first, SqlKeyword file)
        {
            // Only First and File are checked, First before File, so when both are null the
            // exception names First.
            string errors = first == null? "First": file == null? "File": null;
            if (errors != null)
            {
                throw new System.ArgumentNullException(errors, "OraRecordSpecFirstFile must not contain null members.");
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Unvalidated assignment used by the serializer; Ignore is stored as given, including when
        /// it is empty.
        /// </summary>
        protected OraRecordSpecFirstFile(SqlKeyword first, SqlKeyword file, Option<SqlKeyword> ignore, int __filler): base(0)
        {
            this.First = first;
            this.File = file;
            this.Ignore = ignore;
        }

        internal OraRecordSpecFirstFile(SqlKeyword first, SqlKeyword file, Option<SqlKeyword> ignore, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(first, file)? first: default(SqlKeyword), file, ignore)
        {
        }

        protected OraRecordSpecFirstFile(ref LocationInfo locationInfo, SqlKeyword first, SqlKeyword file, Option<SqlKeyword> ignore): base(ref locationInfo, false)
        {
            this.First = first;
            this.File = file;
            this.Ignore = ignore;
        }

        protected OraRecordSpecFirstFile(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }

        protected internal OraRecordSpecFirstFile(Sequence<PlainAtom> text): base(text)
        {
        }

        protected internal OraRecordSpecFirstFile(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }

        protected OraRecordSpecFirstFile(PlainAtom node): base(node)
        {
        }

        protected override int AstType
        {
            get
            {
                return OraConstants.RecordSpecFirstFile;
            }
        }

        /// <summary>
        /// Positions 0 and 1 hold the two required keywords and position 2 holds the optional one,
        /// which matches the SlotCount of 3.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.First);
            }
            else if (index == 1)
            {
                return slot.Fill(this.File);
            }
            else if (index == 2)
            {
                // Filling is delegated to the option, which deals with the case where it is empty.
                return this.Ignore.Fill(ref slot);
            }
            else
            {
                throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        private sealed class NodeFactory: Factory<OraRecordSpecFirstFile, OraRecordSpecFirstFile.Builder>
        {
            protected override OraRecordSpecFirstFile CreateErrorNode(ref LocationInfo location)
            {
                return new OraRecordSpecFirstFile(ref location);
            }

            protected override OraRecordSpecFirstFile CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRecordSpecFirstFile(text);
            }

            public override OraRecordSpecFirstFile.Builder CreateBuilder(OraRecordSpecFirstFile node)
            {
                return new OraRecordSpecFirstFile.Builder(node);
            }
        }

        private static OraRecordSpecFirstFile.NodeFactory factory;

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal sealed class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<OraRecordSpecFirstFile>
        {
            public override long Key
            {
                get
                {
                    return OraRecordSpecFirstFile.uniqueKey;
                }
            }

            protected override void WriteChildren(OraRecordSpecFirstFile node, SerializerContext ctx)
            {
                ctx.Write(node.First);
                ctx.Write(node.File);
                // CreateObject reads the members back in this same order, so the two methods must
                // stay in step.
                node.Ignore.Serialize(ctx);
            }

            protected override OraRecordSpecFirstFile CreateObject(SerializerContext ctx)
            {
                return new OraRecordSpecFirstFile((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), 0);
            }
        }

        public static Factory<OraRecordSpecFirstFile, OraRecordSpecFirstFile.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new OraRecordSpecFirstFile.NodeFactory());
            }
        }

        public OraRecordSpecFirstFile Copy(bool? ignore = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The nullable flag has three cases: null keeps the current Ignore, true sets the
            // Ignore keyword, and false clears it to an empty option. First and File are always
            // reused. For example, Copy(false) on a node that has Ignore yields a node without it.
            OraRecordSpecFirstFile node = OraEmit.Instance.CreateRecordSpecFirstFile(First, File, ignore.HasValue? ignore.Value? (SqlKeyword)AnsiSql.AST.Keyword.Ignore: Option.Empty: this.Ignore);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateRecordSpecFirstFile(ctx.Apply(this.First), ctx.Apply(this.File), ctx.Apply(this.Ignore));
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OraRecordSpecFirstFile>
        {
            public Builder(OraRecordSpecFirstFile origin = default(OraRecordSpecFirstFile)): base(origin)
            {
                if (origin != null)
                {
                    // The flag is set, always to true, only when the origin has an Ignore.
                    // Otherwise it stays null, which Copy treats as "keep as is", so the copy
                    // stays empty.
                    if (origin.Ignore.HasValue)
                    {
                        this.ignore = new bool?(origin.Ignore.HasValue);
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.RecordSpecFirstFile;
                }
            }

            private bool? ignore;

            public bool? Ignore
            {
                get
                {
                    return this.ignore;
                }

                set
                {
                    // Any value is accepted, including null; with an origin, null later means the
                    // origin's Ignore is left unchanged.
                    this.ignore = value;
                    this.SetModified();
                }
            }

            protected override OraRecordSpecFirstFile BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, only the flag is forwarded, and First and File come from the
                    // origin.
                    return this.Origin.Copy(this.ignore, this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the flag and the comments reach
                    // OraEmit.RecordSpecFirstFile.
                    return OraEmit.Instance.RecordSpecFirstFile(this.ignore, this.Comments);
                }
                catch (System.ArgumentNullException error)
                {
                    // A null-argument error from the emitter is rethrown as the exception built by
                    // GetMissingMemberException.
                    throw GetMissingMemberException(error);
                }
            }
        }
    }
}

/*
 * Defines an immutable syntax node for a statement made of an optional leading point operator, a
 * run keyword, an optional file keyword and a path. The constructors that take caller input check
 * Run and FileId for null before storing them, while the filler, location and error-node
 * constructors store values or leave members unset without checks. GetSlot exposes the four
 * children in the order point, run, file, fileId, and the Serializer writes and reads them in that
 * same order. Copy and Replace build new nodes through TdsEmit instead of changing this one. The
 * Builder keeps point and file as tri-state flags plus a FileId member, and calls Copy when it
 * started from a node or TdsEmit.FLRun when it did not.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsFLRun : TdsStatWithPoint, IFLoadAst
    {
        /// <summary>
        /// Required. Copy always reuses it and the Builder has no member for it, so only Replace
        /// can produce a node with a different Run.
        /// </summary>
        public readonly TdsKeyword Run;
        /// <summary>
        /// Copy and the Builder treat this as a presence flag: true inserts Keyword.File, false
        /// clears it, and null keeps the current value.
        /// </summary>
        public readonly Option<TdsKeyword> File;
        public readonly TdsPath FileId;
        public const string NodeName = "FLRun";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        private const long uniqueKey = 639276723738954814L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword run, TdsPath fileId)
        {
            // Run is checked before fileId, so when both are null the exception names "Run".
            string name = run is null ? "Run" : fileId is null ? "FileId" : null;
            if (name != null)
            {
                throw new ArgumentNullException(name, "TdsFLRun must not contain null members.");
            }
            // The method returns true or throws, so the callers' conditional always picks point
            // and the default branch is never taken.
            return true;
        }

        /// <summary>
        /// Validation runs while the arguments of the chained call are evaluated, so null members
        /// throw before the base constructor runs. The trailing 0 selects the unvalidated filler
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFLRun(Option<TdsOperator> point, TdsKeyword run, Option<TdsKeyword> file, TdsPath fileId) : this(MemberValidation(run, fileId) ? point : default, run, file, fileId, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsFLRun(Option<TdsOperator> point, TdsKeyword run, Option<TdsKeyword> file, TdsPath fileId, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(run, fileId) ? point : default, run, file, fileId) { }

        /// <summary>
        /// __filler only tells this overload apart from the validating one with the same
        /// parameters. It skips the null checks, which is why the Serializer uses it to rebuild
        /// nodes as they were stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLRun(Option<TdsOperator> point, TdsKeyword run, Option<TdsKeyword> file, TdsPath fileId, int __filler) : base(point, 0)
        {
            Run = run;
            File = file;
            FileId = fileId;
        }

        /// <summary>
        /// Counterpart of the filler constructor that carries location info; it also performs no
        /// validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLRun(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword run, Option<TdsKeyword> file, TdsPath fileId) : base(ref locationInfo, point)
        {
            Run = run;
            File = file;
            FileId = fileId;
        }

        /// <summary>
        /// Error-node constructors, including this one, leave Run, File and FileId at their
        /// defaults, so readers of an error node can see null members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLRun(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsFLRun(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsFLRun(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsFLRun(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.FLRun;

        /// <summary>
        /// Indices 0 to 3 map to Point, Run, File and FileId, matching SlotCount of 4. Any other
        /// index throws ArgumentException. The optional members fill the slot through their own
        /// Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Point.Fill(ref slot);
                case 1:
                    return slot.Fill((Atom)Run);
                case 2:
                    return File.Fill(ref slot);
                case 3:
                    return slot.Fill((ICompound)FileId);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsFLRun, TdsFLRun.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Forwards only the point flag, so file and fileId keep their current values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point: point, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Each flag follows the rule true = add, false = remove, null = keep. For example,
        /// Copy(point: false) on a node that has a point yields Option.Empty, this.File and
        /// this.FileId. A null fileId means "keep", so Copy cannot clear the required path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFLRun Copy(bool? point = null, bool? file = null, TdsPath fileId = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateFLRun(
				(point == true ? (Option<TdsOperator>)Operator.Point : (point == false ? Option.Empty : this.Point)), 
				Run, 
				(file == true ? (Option<TdsKeyword>)Keyword.File : (file == false ? Option.Empty : this.File)), 
				fileId ?? this.FileId);
            // trackerTokenSource defaults to null when the caller passes none.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, this passes every child, Run included, through ctx.Apply.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => TdsEmit.Instance.CreateFLRun(ctx.Apply(this.Point), ctx.Apply(this.Run), ctx.Apply(this.File), ctx.Apply(this.FileId));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsFLRun, TdsFLRun.Builder>
        {
            protected override TdsFLRun CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLRun(ref location);
            }

            protected override TdsFLRun CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLRun(text);
            }

            public override TdsFLRun.Builder CreateBuilder(TdsFLRun node)
            {
                return new TdsFLRun.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsFLRun>
        {
            public override long Key => TdsFLRun.uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject, or deserialized
            /// members would shift into the wrong positions.
            /// </summary>
            protected override void WriteChildren(TdsFLRun node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write<TdsKeyword>(node.Run);
                node.File.Serialize(ctx);
                ctx.Write<TdsPath>(node.FileId);
            }

            protected override TdsFLRun CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the four reads happen in the order
                // WriteChildren wrote them. The filler constructor accepts the values without null
                // checks.
                return new TdsFLRun(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx), (TdsPath)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLRun>
        {
            /// <summary>
            /// null defers to Copy's "keep" rule. The constructor sets these flags only to true, so
            /// a member the origin lacks stays null, which Copy treats as keeping it empty.
            /// </summary>
            private bool? point;
            private bool? file;
            private BaseBuilder.Member<TdsPath> fileId;

            public Builder(TdsFLRun origin = null) : base(origin)
            {
                if (origin is object)
                {
                    if (origin.Point.HasValue)
                    {
                        point = true;
                    }
                    if (origin.File.HasValue)
                    {
                        file = true;
                    }
                    // Assigned directly on the member, bypassing the FileId setter's null check
                    // and SetModified.
                    fileId.Value = origin.FileId;
                }
            }

            public override int TypeId => TdsConstants.FLRun;

            public bool? Point
            {
                get => point;
                set
                {
                    point = value;
                    SetModified();
                }
            }

            public bool? File
            {
                get => file;
                set
                {
                    file = value;
                    SetModified();
                }
            }

            public TdsPath FileId
            {
                get => fileId.Value;
                // A null value throws, because FileId is required in a built node.
                set => fileId.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FileId value can't be null."), this);
            }

            public TBuilder GetFileIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsPath where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsPath, TNode, TBuilder>(factory, ref fileId);
            }

            public TdsPath.Builder GetFileIdBuilder()
            {
                return GetFileIdBuilder<TdsPath, TdsPath.Builder>(TdsPath.Factory);
            }

            public void SetFileIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsPath
            {
                fileId.SetBuilder((IAstBuilder<TdsPath>)builder, this);
            }

            public MemberProxy<TdsPath> GetFileIdSlot()
            {
                return BaseBuilder.CreateMemberProxy<TdsFLRun.Builder, TdsPath>(this, builder => ref builder.fileId);
            }

            /// <summary>
            /// A nested FileId builder takes precedence over the stored value. With an origin, a
            /// still-null fileId makes Copy keep the origin's path. Without one, an
            /// ArgumentNullException from TdsEmit is rethrown through GetMissingMemberException.
            /// </summary>
            protected override TdsFLRun BuildImpl()
            {
                if (Origin is object)
                {
                    return Origin.Copy(point, file, ((IBuilder<TdsPath>)fileId.Builder)?.Build() ?? fileId.Value, CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.FLRun(point, file, ((IBuilder<TdsPath>)fileId.Builder)?.Build() ?? fileId.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

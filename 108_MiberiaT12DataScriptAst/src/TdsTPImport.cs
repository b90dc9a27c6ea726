/*
 * Represents an IMPORT statement of the TPUMP category as a syntax-tree node whose single child is
 * a TdsCommonImport. The internal constructors reject a null child, while the protected ones
 * assign without checks, including those for error nodes made from a location or raw text, which
 * the lazily created NodeFactory hands out. The child is exposed to tree walkers as slot 0, is
 * copied or replaced by rebuilding the node through TdsEmit.Instance, and is written and read back
 * by the nested Serializer. The nested Builder holds either a finished child or a child builder
 * and assembles a new node from whichever is present.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// GP node 'TPImport'
    /// </summary>
    [GrammarElement("IMPORT", true, false)]
    [Category("TPUMP", true, false)]
    public class TdsTPImport : TdsStat, ITPump, ITdsScriptTopLevelStatement
    {
        /// <summary>
        /// Set by the non-error constructors only; the error, text and PlainAtom constructors leave
        /// it null.
        /// </summary>
        public readonly TdsCommonImport CommonImport;

        public const string NodeName = "TPImport";

        /// <summary>
        /// MemberValidation runs inside the initializer before the chained constructor, and because
        /// it throws on null, the null branch of the conditional is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPImport(TdsCommonImport commonImport)
            : this(MemberValidation(commonImport) ? commonImport : null, 0)
        {
        }

        /// <summary>
        /// Returns true or throws ArgumentNullException naming "CommonImport"; returning bool lets
        /// it be called inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsCommonImport commonImport)
        {
            var argumentName =
                commonImport == null ? "CommonImport" :
                null;
            if (argumentName != null)
            {
                throw new System.ArgumentNullException(argumentName, $"{nameof(TdsTPImport)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns without validation; the int argument is not read and only separates this
        /// overload from the validating one, and the Serializer builds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPImport(TdsCommonImport commonImport, int __filler)
            : base(0)
        {
            this.CommonImport = commonImport;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPImport(TdsCommonImport commonImport, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(commonImport) ? commonImport : null)
        {
        }

        /// <summary>
        /// Passing false to the base marks a normal, non-error node that carries location
        /// information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPImport(ref LocationInfo locationInfo, TdsCommonImport commonImport)
            : base(ref locationInfo, false)
        {
            this.CommonImport = commonImport;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPImport(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPImport(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node: the base gets true, and CommonImport stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTPImport(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [ExcludeFromCodeCoverage]
        protected TdsTPImport(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.TPImport; } }

        /// <summary>
        /// Index 0 is CommonImport; any other index throws, which matches SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(CommonImport);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTPImport, Builder> Factory
        {
            get
            {
                // The factory is created on first access and the same instance is returned
                // afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdsTPImport, Builder>
        {

            protected override TdsTPImport CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTPImport(ref location);
            }

            protected override TdsTPImport CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTPImport(text);
            }

            public override Builder CreateBuilder(TdsTPImport node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Each override is forwarded to CommonImport.Copy, the result is wrapped in a new node
        /// through TdsEmit, and TrackCopy then receives the new node together with the token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPImport Copy(
                    System.Nullable<System.Boolean> point = default,
                    System.Nullable<Zenletia.Common.AST.Option<TdsCommonImportInFile>> inFileNode = default,
                    System.Nullable<Zenletia.Common.AST.Option<TdsCommonImportInModOrHoldFree>> inModOrHoldFreeNode = default,
                    Zenletia.Common.AST.Sequence<TdsCommonImportPart> parts = null,
                    Zenletia.Common.AST.Sequence<TdsCommonImportApply> applyNode = null,
                    Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateTPImport(this.CommonImport.Copy(point, inFileNode, inModOrHoldFreeNode, parts, applyNode, trackerTokenSource));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The node is not changed in place; a new one is built around the child as returned by
            // ctx.Apply.
            return TdsEmit.Instance.CreateTPImport(ctx.Apply(this.CommonImport));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTPImport>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes exactly one child, so CreateObject must read exactly one in the same
            /// position.
            /// </summary>
            protected override void WriteChildren(TdsTPImport node, SerializerContext ctx)
            {
                ctx.Write(node.CommonImport);
            }

            protected override TdsTPImport CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked constructor, so a null read back here is not rejected.
                return new TdsTPImport((TdsCommonImport)ctx.Read(), 0);
            }
        }
        const long uniqueKey = 639276723739328567;

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTPImport>
        {
            /// <summary>
            /// With an origin, the builder starts from the origin's child; without one,
            /// CommonImport is unset until assigned.
            /// </summary>
            public Builder(TdsTPImport origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    commonImport.Value = origin.CommonImport;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdsConstants.TPImport;
                }
            }

            Member<TdsCommonImport> commonImport;
            public TdsCommonImport CommonImport
            {
                get
                {
                    return this.commonImport.Value;
                }
                set
                {
                    // Null is rejected here, so clearing the child through this setter is not
                    // possible.
                    this.commonImport.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(CommonImport)} value can't be null."), this);
                }
            }

            public TBuilder GetCommonImportBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsCommonImport
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref commonImport);
            }

            public TdsCommonImport.Builder GetCommonImportBuilder()
            {
                return GetCommonImportBuilder(TdsCommonImport.Factory);
            }

            public void SetCommonImportBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsCommonImport
            {
                this.commonImport.SetBuilder(builder, this);
            }

            public MemberProxy<TdsCommonImport> GetCommonImportSlot()
            {
                return CreateMemberProxy(this, it => ref it.commonImport);
            }

            protected override TdsTPImport BuildImpl()
            {
                try
                {
                    // A child builder, when present, takes precedence over the stored value, and
                    // its Build result is the child that is used.
                    return TdsEmit.Instance.TPImport(this.commonImport.Builder?.Build() ?? this.commonImport.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException raised while building is rethrown as the exception
                    // GetMissingMemberException makes from it.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

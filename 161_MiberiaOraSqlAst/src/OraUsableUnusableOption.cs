/*
 * Defines an immutable syntax-tree node that wraps one required keyword and can be used wherever
 * an ISqlCreateIndexOption is expected. The internal constructors check the keyword for null
 * before chaining to the assigning constructors, while the serializer's read path uses the
 * unchecked filler overload. Copy and the Builder treat a null keyword as keep the current one
 * when they start from an existing node. Otherwise the node is created through OraEmit.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using MiberiaAst = Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;

    /// <summary>
    /// Representation of the OraUsableUnusableOption AST node.
    /// </summary>
    public class OraUsableUnusableOption : OraCompound, ISqlCreateIndexOption
    {
        /// <summary>
        /// The only child, in slot 0.
        /// </summary>
        public readonly OraUsableUnusableKeyword Keyword;

        public const string NodeName = "UsableUnusableOption";

        private static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723779945427L;

        /// <summary>
        /// MemberValidation throws for a null keyword or returns true. This lets the check run
        /// inside the constructor initializer before chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraUsableUnusableOption(OraUsableUnusableKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraUsableUnusableKeyword keyword)
        {
            // With a single member, the exception always names Keyword whenever it is thrown.
            string k = keyword == null ? "Keyword" : null;
            if (k != null)
            {
                throw new ArgumentNullException(k, "OraUsableUnusableOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked overload: the int only tells it apart from the validating constructor, and the
        /// serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraUsableUnusableOption(OraUsableUnusableKeyword keyword, int __filler)
            : base(0)
        {
            this.Keyword = keyword;
        }

        /// <summary>
        /// Validated variant that also records a source location through the base, with isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraUsableUnusableOption(OraUsableUnusableKeyword keyword, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraUsableUnusableOption(ref LocationInfo locationInfo, OraUsableUnusableKeyword keyword)
          : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        protected OraUsableUnusableOption(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraUsableUnusableOption(
          Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error node for NodeFactory: the base gets isError true and Keyword stays unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraUsableUnusableOption(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraUsableUnusableOption(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.UsableUnusableOption;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, matching SlotCount 1.
            switch (index)
            {
                case 0:
                      return slot.Fill(this.Keyword);
                default:
                    throw new ArgumentException("Index out of bounds");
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

        /// <summary>Gets the Factory instance used to create nodes.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraUsableUnusableOption, OraUsableUnusableOption.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        // Common copier, used on Copy method and Builder.BuildImpl* method when builder has Origin.
        [ExcludeFromCodeCoverage]
        public OraUsableUnusableOption Copy(OraUsableUnusableKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null keyword argument reuses this node's Keyword, so Copy() with no arguments
            // recreates the same single child. TrackCopy then receives the result and the optional
            // token source.
            var r = OraEmit.Instance.CreateUsableUnusableOption(keyword == null ? this.Keyword : keyword);

            TrackCopy(r, trackerTokenSource);
            return r;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword passes through ctx.Apply, and a new node is built from the result.
            return OraEmit.Instance.CreateUsableUnusableOption(ctx.Apply(Keyword));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraUsableUnusableOption, OraUsableUnusableOption.Builder>
        {
            protected override OraUsableUnusableOption CreateErrorNode(ref LocationInfo location)
            {
                return new OraUsableUnusableOption(ref location);
            }

            protected override OraUsableUnusableOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraUsableUnusableOption(text);
            }

            public override OraUsableUnusableOption.Builder CreateBuilder(OraUsableUnusableOption node)
            {
                return new OraUsableUnusableOption.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraUsableUnusableOption>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraUsableUnusableOption node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }

            protected override OraUsableUnusableOption CreateObject(SerializerContext ctx)
            {
                // Reads back the one child that WriteChildren wrote, without the null check.
                return new OraUsableUnusableOption((OraUsableUnusableKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraUsableUnusableOption>
        {
            /// <summary>
            /// Starts as the origin's keyword, or null for a fresh builder.
            /// </summary>
            private OraUsableUnusableKeyword keyword;

            public Builder(OraUsableUnusableOption origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.UsableUnusableOption;
                }
            }

            public OraUsableUnusableKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
                set
                {
                    // Null is refused only for a builder without an origin. With an origin, a null
                    // value makes Copy keep the origin's keyword.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    this.keyword = value;
                    SetModified();
                }
            }

            protected override OraUsableUnusableOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A keyword set on the builder is passed to Copy; an untouched builder holds
                    // the origin's keyword, so the copy keeps it.
                    return this.Origin.Copy(this.keyword, this.CopyTrackerToken);
                }
                try
                {
                    // A fresh builder whose keyword was never set passes null here. If OraEmit
                    // raises ArgumentNullException, it becomes the builder's missing-member
                    // exception.
                    return OraEmit.Instance.UsableUnusableOption(this.keyword);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}

/*
 * Represents an object name preceded by a keyword, as a syntax node with two children, Keyword
 * then ObjectName. It serves as both a privileged-object type and a comment type, and its comment
 * type is the keyword text. Validating constructors reject a null keyword or name with
 * ArgumentNullException, while error constructors keep only a location or raw text. GetSlot, Copy,
 * Replace, the Serializer and the Builder all handle the two children in that same order. The
 * Builder keeps the keyword as a plain field but the name as a member that can also come from a
 * nested builder.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdObjectName : TdCompound, ISqlPrivilegedObjectType, ISqlCommentType
    {
        public readonly TdObjectNameKeyword Keyword;
        public readonly SqlName ObjectName;
        public const string NodeName = @"ObjectName";
        private static readonly Nil InitToken = TdLanguageServices.InitToken;
        /// <summary>
        /// Returns the keyword's text, or an empty string when Keyword is null, as it is on error
        /// nodes built without children.
        /// </summary>
        public string GetCommentType() => this.Keyword?.Text ?? "";

        /// <summary>
        /// MemberValidation runs in the constructor initializer, so a null in either child throws
        /// before anything is stored.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdObjectName(TdObjectNameKeyword keyword, SqlName objectName) : this(MemberValidation(keyword, objectName) ? keyword : default(TdObjectNameKeyword), objectName, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(TdObjectNameKeyword keyword, SqlName objectName)
        {
            // The checks are chained with else, so only the first null is reported. When both are
            // null, the parameter name is Keyword.
            String missing = null;
                    if (keyword == default(TdObjectNameKeyword))
                        missing = "Keyword";
                    else
                    if (objectName == default(SqlName))
                        missing = "ObjectName";

            if (missing != null)
                throw new ArgumentNullException(missing, "TdObjectName must not contain null members.");

            return true;
        }

        /// <summary>
        /// Assigns both children unchecked. The Serializer also calls this overload, so nulls read
        /// from the stream are kept.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdObjectName(TdObjectNameKeyword keyword, SqlName objectName, int __filler) : base(0)

        {
            Keyword = keyword;
            ObjectName = objectName;
        }

        /// <summary>
        /// Validates like the first constructor and forwards the location with isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdObjectName(TdObjectNameKeyword keyword, SqlName objectName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword, objectName) ? keyword : default(TdObjectNameKeyword), objectName)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdObjectName(ref LocationInfo locationInfo, TdObjectNameKeyword keyword, SqlName objectName) : base(ref locationInfo, false)

        {
            Keyword = keyword;
            ObjectName = objectName;
        }

        /// <summary>
        /// Takes isError from the caller, and both children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdObjectName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdObjectName(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes isError as true. NodeFactory builds error nodes at a location through this
        /// overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdObjectName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdObjectName(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.ObjectName;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(Int32 index, ref Slot slot)
        {
            // Slot 0 is Keyword and slot 1 is ObjectName, which matches SlotCount of 2. Any other
            // index throws ArgumentException.
            if (index == 0)
            {
                return slot.Fill(Keyword);
            }

                if (index == 1)
                {
                    return slot.Fill(ObjectName);
                }

            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Created on the first read of Factory and cached here afterwards.
        /// </summary>
        static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdObjectName, Builder> Factory => factory ?? (factory = new NodeFactory());

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdObjectName, Builder>
        {
            protected override TdObjectName CreateErrorNode(ref LocationInfo location)
            {
                return new TdObjectName(ref location);
            }

            protected override TdObjectName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdObjectName(text);
            }

            public override Builder CreateBuilder(TdObjectName node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Each null argument falls back to the current child. For example, Copy(keyword: k)
        /// replaces only Keyword and keeps ObjectName. Neither child can be cleared this way.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdObjectName Copy(TdObjectNameKeyword keyword = null, SqlName objectName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var output = TdEmit.Instance.CreateObjectName(keyword ?? Keyword, objectName ?? ObjectName);
            TrackCopy(output, trackerTokenSource);
            return output;
        }

        /// <summary>
        /// Applies the replacer context to both children, in slot order, and emits a new node from
        /// the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateObjectName(ctx.Apply(Keyword), ctx.Apply(ObjectName));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        const Int64 uniqueKey = 639276723623445958; // ObjectName
        /// <summary>
        /// The Export attribute lets MEF composition discover this class as an ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdObjectName>
        {
            public override Int64 Key => uniqueKey;

            protected override void WriteChildren(TdObjectName node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.ObjectName);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the two Read calls take Keyword and then
            /// ObjectName, the order WriteChildren wrote them. Reordering either side breaks round
            /// trips.
            /// </summary>
            protected override TdObjectName CreateObject(SerializerContext ctx)
            {
                return new TdObjectName((TdObjectNameKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. It is seeded from an origin when one is given, and
        /// BuildImpl turns its two members into a new node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdObjectName>
        {
            /// <summary>
            /// Held as a plain field rather than a Member, so the keyword has no nested-builder or
            /// slot-proxy support, and its setter marks the builder modified itself.
            /// </summary>
            private TdObjectNameKeyword keyword;
            private BaseBuilder.Member<SqlName> objectName;

            public Builder(TdObjectName origin = null) : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                    objectName.Value = origin.ObjectName;
                }
            }

            public override Int32 TypeId => TdConstants.ObjectName;

            public TdObjectNameKeyword Keyword
            {
                get => keyword;
                set
                {
                    // Null is refused only for a builder without an origin. With an origin, a null
                    // keyword is accepted, and the Copy in BuildImpl then falls back to the
                    // origin's keyword.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
                    }

                    keyword = value;
                    SetModified();
                }
            }

            public SqlName ObjectName
            {
                get => objectName.Value;
                // A null value throws before SetValue runs, so this property cannot clear the
                // name.
                set { objectName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ObjectName value can't be null."), this); }
            }

            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref objectName);
            }

            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                objectName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetObjectNameSlot()
            {
                // The lambda returns the field by ref, so the proxy works on this builder's own
                // member.
                return CreateMemberProxy(this, (builder) => ref builder.objectName);
            }

            /// <summary>
            /// With an origin, Origin.Copy receives the builder's values, and any null falls back
            /// to the origin's child. Without an origin, TdEmit.ObjectName builds the node, and an
            /// ArgumentNullException it raises is rethrown as the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override TdObjectName BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(keyword, objectName.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.ObjectName(keyword, objectName.GetValue());
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}

/*
 * Represents a CURRENT value expression as an immutable node with two children: the CURRENT
 * keyword and a Sybase value keyword whose Kind maps to CurrentValueKeyword. It uses the same
 * construction split as other nodes: validating internal constructors, and non-validating
 * protected ones for error, text, atom and deserialized nodes. GetSlot, the Serializer and Replace
 * share one child order. Every constructor reads InitToken, which forces this type's static
 * fields, and so SyLanguageServices.InitToken, to be initialized before any instance exists. The
 * Builder edits only the keyword kind.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{
    public class SyCurrent : SqlExpr, ISyAst
    {
        public readonly SqlKeyword Current;

        public readonly SyCurrentValueKeyword Keyword;

        public const string NodeName = "Current";
        
        /// <summary>
        /// Copied from SyLanguageServices during type initialization. The constructors discard its
        /// value; their reads exist only to ensure that initialization has run.
        /// </summary>
        private static readonly Nil InitToken = SyLanguageServices.InitToken;

        protected override Precedence Precedence => Precedence.Primary;
        private static SyCurrent.NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as this node type's serialization key.
        /// </summary>
        private const long uniqueKey = 639276723919625587L;

        /// <summary>
        /// Validation runs in the chained call before any field is set; the trailing 0 selects the
        /// non-validating overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SyCurrent(SqlKeyword current, SyCurrentValueKeyword keyword) : this(MemberValidation(current, keyword) ? current : null, keyword, 0)
        {
        }

        /// <summary>
        /// A null current is reported under NodeName, whose value "Current" matches the field name.
        /// A null keyword is reported as "Keyword".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword current, SyCurrentValueKeyword keyword)
        {
            string propertyName = current == null ? NodeName : keyword == null ? "Keyword" : null;
            if (propertyName != null)
                throw new ArgumentNullException(propertyName, "SyCurrent must not contain null members.");
            return true;
        }

        /// <summary>
        /// Also called directly by Serializer.CreateObject, so deserialized children skip
        /// validation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyCurrent(SqlKeyword current, SyCurrentValueKeyword keyword, int __filler)
          : base(0)
        {
            _ = InitToken;
            this.Current = current;
            this.Keyword = keyword;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SyCurrent(SqlKeyword current, SyCurrentValueKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(current, keyword) ? current : null, keyword)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyCurrent(ref LocationInfo locationInfo, SqlKeyword current, SyCurrentValueKeyword keyword) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Current = current;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Error-flagged or plain node with a location only; both children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyCurrent(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Text-backed error node with no children, used by NodeFactory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SyCurrent(Sequence<PlainAtom> text)
           : base(text)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SyCurrent(ref LocationInfo locationInfo)
         : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyCurrent(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
          get
          {
            return SyConstants.Current;
          }
        }

        /// <summary>
        /// Slot 0 is the CURRENT keyword and slot 1 the value keyword, matching SlotCount, the
        /// Serializer and Replace. Other indexes throw.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
          switch (index)
          {
            case 0:
              return slot.Fill(this.Current);
            case 1:
              return slot.Fill(this.Keyword);
            default:
              throw new ArgumentException("Index out of bounds");
          }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
          get
          {
            return 2;
          }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SyCurrent, SyCurrent.Builder> Factory
        {
          get
          {
            return SyCurrent.factory ?? (SyCurrent.factory = new SyCurrent.NodeFactory());
          }
        }

        /// <summary>
        /// Always keeps the CURRENT keyword. A null keyword argument reuses this node's keyword
        /// node. A value instead makes a fresh keyword node through SyEmit with a new, empty
        /// Comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SyCurrent Copy(CurrentValueKeyword? keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
          SyCurrent node = SyEmit.Instance.CreateCurrent(this.Current, !keyword.HasValue ? this.Keyword : SyEmit.Instance.CurrentValueKeyword(keyword.Value, new Comments()));
          this.TrackCopy(node, trackerTokenSource);
          return node;
        }

        /// <summary>
        /// Unlike Copy, this can replace the CURRENT keyword as well as the value keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
          return SyEmit.Instance.CreateCurrent(ctx.Apply<SqlKeyword>(this.Current), ctx.Apply<SyCurrentValueKeyword>(this.Keyword));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
          get
          {
            return SyLanguageServices.Instance;
          }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyCurrent, SyCurrent.Builder>
        {
            protected override SyCurrent CreateErrorNode(ref LocationInfo location)
            {
                return new SyCurrent(ref location);
            }

            protected override SyCurrent CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyCurrent(text);
            }

            public override SyCurrent.Builder CreateBuilder(SyCurrent node)
            {
                return new SyCurrent.Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SyCurrent>
        {
          public override long Key
          {
            get
            {
              return SyCurrent.uniqueKey;
            }
          }

          /// <summary>
          /// The write order must match the read order in CreateObject.
          /// </summary>
          protected override void WriteChildren(SyCurrent node, SerializerContext ctx)
          {
            ctx.Write<SqlKeyword>(node.Current);
            ctx.Write<SyCurrentValueKeyword>(node.Keyword);
          }

          protected override SyCurrent CreateObject(SerializerContext ctx)
          {
            return new SyCurrent((SqlKeyword) ctx.Read(), (SyCurrentValueKeyword) ctx.Read(), 0);
          }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyCurrent>
        {
            /// <summary>
            /// Holds only the enum kind, not a keyword node. Without an origin it stays at the
            /// enum's default until set.
            /// </summary>
            private CurrentValueKeyword keyword;

            /// <summary>
            /// Takes the kind from the origin's keyword node by casting its Kind.
            /// </summary>
            public Builder(SyCurrent origin = null)
                : base((origin))
            {
                if (origin != null)
                {
                    this.keyword = (CurrentValueKeyword)origin.Keyword.Kind;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SyConstants.Current;
                }
            }

            /// <summary>
            /// The setter marks the builder modified even when the new value equals the current
            /// one.
            /// </summary>
            public CurrentValueKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
                set
                {
                    var origin = this.Origin;
                    this.keyword = value;
                    this.SetModified();
                }
            }

            protected override SyCurrent BuildImpl()
            {
                // With an origin, the keyword is passed only when its kind changed, so Copy reuses
                // the origin's keyword node otherwise.
                if (this.Origin != null)
                    return this.Origin.Copy((CurrentValueKeyword)this.Origin.Keyword.Kind == this.keyword ? null : this.keyword, this.CopyTrackerToken);
                // Without an origin, SyEmit builds the node from the kind and the builder's
                // comments. An ArgumentNullException from that call is passed to
                // GetMissingMemberException, and its result is thrown.
                try
                {
                    return SyEmit.Instance.Current(this.keyword, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}

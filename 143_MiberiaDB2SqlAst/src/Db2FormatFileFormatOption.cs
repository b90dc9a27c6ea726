/*
 * Represents a DB2 importing option whose two children are both keyword nodes: a
 * Db2FormatFileFormatKeyword and a Db2TextInternalBinaryFixedKeyword. The node is an immutable
 * tree node. Validating constructors throw for a null child, the filler-argument constructor used
 * by the serializer does not, and error-node constructors leave both children unset. Both children
 * can be swapped through Copy, and the Builder keeps both as nodes. Its setters accept null only
 * when editing an existing node, where null then means keep the origin's value when BuildImpl
 * calls Copy.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

// Miberia.DB2.Sql.Ast.Db2FormatFileFormatOption
namespace Miberia.DB2.Sql.Ast
{
    public class Db2FormatFileFormatOption: Db2ImportingOption
    {
        /// <summary>
        /// Assigned once per constructor. They are non-null after validation and null on error
        /// nodes.
        /// </summary>
        public readonly Db2FormatFileFormatKeyword /*readonly*/ Keyword;
        public readonly Miberia.DB2.Sql.Ast.Db2TextInternalBinaryFixedKeyword /*readonly*/ Mode;
        public const string NodeName = "FormatFileFormatOption";
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned by Serializer.Key as the identifier tying serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723740382080L;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2FormatFileFormatOption(Db2FormatFileFormatKeyword keyword, Miberia.DB2.Sql.Ast.Db2TextInternalBinaryFixedKeyword mode)
            : this(MemberValidation(keyword, mode) ? keyword : null, mode, 0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2FormatFileFormatKeyword keyword, Miberia.DB2.Sql.Ast.Db2TextInternalBinaryFixedKeyword mode)
        {
            // Checks Keyword before Mode and names only the first null. For example, passing
            // (null, null) reports Keyword.
            string memberErrors = null;
            if (keyword == null)
                memberErrors = "Keyword";
            else if (mode == null)
                memberErrors = "Mode";
            if (memberErrors != null)
                throw new global::System.ArgumentNullException(memberErrors, "Db2FormatFileFormatOption must not contain null members.");
            return true;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2FormatFileFormatOption(Db2FormatFileFormatKeyword keyword, Miberia.DB2.Sql.Ast.Db2TextInternalBinaryFixedKeyword mode, int __filler)
            : base(0)
        {
            this.Keyword = keyword;
            this.Mode = mode;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2FormatFileFormatOption(Db2FormatFileFormatKeyword keyword, Miberia.DB2.Sql.Ast.Db2TextInternalBinaryFixedKeyword mode, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, mode) ? keyword : null, mode)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2FormatFileFormatOption(ref LocationInfo locationInfo, Db2FormatFileFormatKeyword keyword, Miberia.DB2.Sql.Ast.Db2TextInternalBinaryFixedKeyword mode)
            : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            this.Mode = mode;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2FormatFileFormatOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2FormatFileFormatOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2FormatFileFormatOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2FormatFileFormatOption(PlainAtom node)
            : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Db2Constants.FormatFileFormatOption;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.Keyword);
            if (index == 1) return slot.Fill(this.Mode);
            throw new ArgumentException("Index out of bounds");
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<Db2FormatFileFormatOption, Builder> Factory
        {
            get
            {
                // The factory is created on first access and cached in the static field for later
                // reads.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        // COPY METHOD
        public Miberia.DB2.Sql.Ast.Db2FormatFileFormatOption Copy(Db2FormatFileFormatKeyword keyword = null, Db2TextInternalBinaryFixedKeyword mode = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Miberia.DB2.Sql.Ast.Db2FormatFileFormatOption copy = Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateFormatFileFormatOption(keyword == null ? this.Keyword : keyword, mode == null ? this.Mode : mode);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through ctx.Apply separately before a new node is requested from
            // Db2Emit.
            return Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateFormatFileFormatOption(ctx.Apply(this.Keyword), ctx.Apply(this.Mode));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2FormatFileFormatOption, Builder>
        {
            protected override Db2FormatFileFormatOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2FormatFileFormatOption(ref location);
            }

            protected override Db2FormatFileFormatOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2FormatFileFormatOption(text);
            }

            public override Builder CreateBuilder(Db2FormatFileFormatOption node)
            {
                var builder = new Builder(node);
                return builder;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2FormatFileFormatOption>
        {
            public override long Key
            {
                get { return Db2FormatFileFormatOption.uniqueKey; }
            }

            protected override void WriteChildren(Db2FormatFileFormatOption node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Mode);
            }

            protected override Db2FormatFileFormatOption CreateObject(SerializerContext ctx)
            {
                // A child of the wrong type in the stream makes its cast throw
                // InvalidCastException. A null child is passed through to the unvalidated
                // constructor.
                var obj = new Db2FormatFileFormatOption((Db2FormatFileFormatKeyword)ctx.Read(), (Miberia.DB2.Sql.Ast.Db2TextInternalBinaryFixedKeyword)ctx.Read(), 0);
                return obj;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2FormatFileFormatOption>
        {
            private Db2FormatFileFormatKeyword keyword;
            private Miberia.DB2.Sql.Ast.Db2TextInternalBinaryFixedKeyword mode;

            public Builder(Db2FormatFileFormatOption origin = null): base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                    this.mode = origin.Mode;
                }
            }

            public override int TypeId
            {
                get
                {
                    return Db2Constants.FormatFileFormatOption;
                }
            }

            // ENSURED OBLIGATORY VALUE (for-ctor-params)
            public Db2FormatFileFormatKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
                // Without an origin, null is refused because BuildImpl would pass it straight to
                // FormatFileFormatOption. With an origin, null is allowed and tells Copy to keep
                // the origin's keyword. Both branches then store the value and mark the builder
                // modified.
                set
                {
                    if (this.Origin == null)
                    {
                        // ENSURED STRICT OBLIGATORY VALUE (for-ctor-params)
                        if (value == null)
                            throw new ArgumentNullException("value", "Keyword value can't be null.");
                        this.keyword = value;
                        SetModified();
                    }
                    else
                    {
                        this.keyword = value;
                        SetModified();
                    }
                }
            }
            // ENSURED OBLIGATORY VALUE (for-ctor-params)
            public Miberia.DB2.Sql.Ast.Db2TextInternalBinaryFixedKeyword Mode
            {
                get
                {
                    return this.mode;
                }
                // Same rule as Keyword: null is rejected only when there is no origin. With an
                // origin, null keeps the origin's mode at build time.
                set
                {
                    if (this.Origin == null)
                    {
                        // ENSURED STRICT OBLIGATORY VALUE (for-ctor-params)
                        if (value == null)
                            throw new ArgumentNullException("value", "Mode value can't be null.");
                        this.mode = value;
                        SetModified();
                    }
                    else
                    {
                        this.mode = value;
                        SetModified();
                    }
                }
            }
            protected override Db2FormatFileFormatOption BuildImpl()
            {
                // With an origin, any member still null falls back to the origin's value inside
                // Copy, and the result is tracked with CopyTrackerToken.
                if (this.Origin != null) return this.Origin.Copy(this.keyword, this.mode, CopyTrackerToken);
                try
                {
                    // This path passes only the two members, with no Comments. If either was never
                    // set it is null here, and an ArgumentNullException from this call is replaced
                    // by GetMissingMemberException's result.
                    return Miberia.DB2.Sql.Ast.Db2Emit.Instance.FormatFileFormatOption(this.keyword, this.mode);
                }
                catch (ArgumentNullException ae)
                {
                    throw GetMissingMemberException(ae);
                }
            }
        }
    }
}

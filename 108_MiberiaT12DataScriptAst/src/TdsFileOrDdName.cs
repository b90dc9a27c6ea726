/*
 * Models one parsed script clause made of a file-or-DD-name keyword, an optional equals operator,
 * a required path, and optional skip and limit children, and resolves that path into a literal, a
 * binding or nothing. Five fields hold the children in a fixed order that slot access,
 * serialization, replacement and copying all follow. Construction checks that the keyword and path
 * are present, while error nodes and deserialization bypass that check. A nested Builder collects
 * changes and either copies an existing node or emits a new one.
 */
#pragma warning disable 1591
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsFileOrDdName: TdsCompound, IBteqAst
    {
        public readonly TdsFLFileDDnameKeywords FileOrDDname;
        public readonly Option<TdsOperator>      Equals;
        public readonly TdsPath                       Filename;
        public readonly Option<TdsSkip>                 Skip;
        public readonly Option<TdsLimit>               Limit;

        public const string NodeName = "FileOrDdName";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723738574845L;
        
        /// <summary>
        /// Returns Unresolvable with a null value when there is no path or no part has text. It
        /// returns Literal with the full original path when no part starts with "$" or when there
        /// is more than one textual part. Only a single textual part starting with "$" gives
        /// Binding, and the value keeps the "$": parts ["$IN"] give (Binding, "$IN"), while ["dir",
        /// "$X"] give Literal.
        /// </summary>
        public (ScriptIoPathClass Class, string Value) ResolveIoPath()
        {
            var parts = Filename?.Parts;
            if (parts == null)
            {
                return (ScriptIoPathClass.Unresolvable, null);
            }

            // Parts whose own text is null are ignored, so they count neither toward the "$" test
            // nor toward the part count.
            var meaningfulParts = parts.Where(part => part?.Text != null);
            if (!meaningfulParts.Any())
            {
                return (ScriptIoPathClass.Unresolvable, null);
            }

            if (!meaningfulParts.Any(part => part.Text.StartsWith("$", StringComparison.Ordinal)))
            {
                return (ScriptIoPathClass.Literal, Filename.FullOriginalPath);
            }

            if (meaningfulParts.Count() != 1)
            {
                return (ScriptIoPathClass.Literal, Filename.FullOriginalPath);
            }

            return (ScriptIoPathClass.Binding, meaningfulParts.First().Text);
        }

        /// <summary>
        /// The validation runs inside the constructor-chaining expression, so a null keyword or
        /// path throws before the base constructor runs. The trailing 0 only selects the
        /// unvalidated protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFileOrDdName(TdsFLFileDDnameKeywords fileOrDDname, Option<TdsOperator> equals, TdsPath filename, Option<TdsSkip> skip, Option<TdsLimit> limit) : this((MemberValidation(fileOrDDname, filename)) ? fileOrDDname : null, equals, filename, skip, limit, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsFLFileDDnameKeywords fileOrDDname, TdsPath filename)
        {
            // The keyword is checked first, so when both arguments are null the exception names
            // "FileOrDDname".
            string argumentName = 
                (fileOrDDname == null)? "FileOrDDname" :
                (filename == null)? "Filename" : 
                null;
            if (argumentName != null)
            {
                throw new ArgumentNullException(argumentName, "TdsFileOrDdName must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Skips validation. The deserializer relies on this overload to rebuild stored nodes as
        /// they were written.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFileOrDdName(TdsFLFileDDnameKeywords fileOrDDname, Option<TdsOperator> equals, TdsPath filename, Option<TdsSkip> skip, Option<TdsLimit> limit, int __filler) : base(0)
        {
            this.FileOrDDname = fileOrDDname;
            this.Equals = equals;
            this.Filename = filename;
            this.Skip = skip;
            this.Limit = limit;
        }

        /// <summary>
        /// Same check as the other public-path constructor, but the result keeps the supplied
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFileOrDdName(TdsFLFileDDnameKeywords fileOrDDname, Option<TdsOperator> equals, TdsPath filename, Option<TdsSkip> skip, Option<TdsLimit> limit, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(fileOrDDname, filename)? fileOrDDname : null, equals, filename, skip, limit)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdsFileOrDdName(ref LocationInfo locationInfo, TdsFLFileDDnameKeywords fileOrDDname, Option<TdsOperator> equals, TdsPath filename, Option<TdsSkip> skip, Option<TdsLimit> limit) : base(ref locationInfo, false)
        {
            this.FileOrDDname = fileOrDDname;
            this.Equals = equals;
            this.Filename = filename;
            this.Skip = skip;
            this.Limit = limit;
        }

        /// <summary>
        /// These overloads pass an error flag or raw text to the base, leaving every child field
        /// unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFileOrDdName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected internal TdsFileOrDdName(Sequence<PlainAtom> text) : base(text) {}
        [ExcludeFromCodeCoverage]
        protected internal TdsFileOrDdName(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected TdsFileOrDdName(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.FileOrDdName; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) 
            {
                case 0: // FileOrDDname
                    return slot.Fill((Atom)this.FileOrDDname);
                case 1: // Equals
                    return this.Equals.Fill(ref slot);
                case 2: // Filename
                    return slot.Fill(this.Filename);
                case 3: // Skip
                    return this.Skip.Fill(ref slot);
                case 4: // Limit
                    return this.Limit.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TdsFileOrDdName, Builder>
        {
            /// <summary>
            /// Both error-node overloads produce nodes whose child fields are unset.
            /// </summary>
            protected override TdsFileOrDdName CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFileOrDdName(ref location);
            }

            protected override TdsFileOrDdName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFileOrDdName(text);
            }

            public override Builder CreateBuilder(TdsFileOrDdName node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TdsFileOrDdName>
        {
            public override long Key { get { return TdsFileOrDdName.uniqueKey; } }

            protected override void WriteChildren(TdsFileOrDdName node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject. Required children are
                // written directly, while optional ones go through their Option wrapper.
                ctx.Write<TdsFLFileDDnameKeywords>(node.FileOrDDname);
                node.Equals.Serialize(ctx);
                ctx.Write<TdsPath>(node.Filename);
                node.Skip.Serialize(ctx);
                node.Limit.Serialize(ctx);
            }

            protected override TdsFileOrDdName CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads happen in the same order as
                // the writes above.
                return new TdsFileOrDdName((TdsFLFileDDnameKeywords)ctx.Read(), Option<TdsOperator>.Read(ctx), (TdsPath)ctx.Read(), Option<TdsSkip>.Read(ctx), Option<TdsLimit>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsFileOrDdName, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        #endregion

        #region Builder and Copy

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdsFileOrDdName>
        {
            /// <summary>
            /// When starting from an existing node, the required keyword and path are copied, and
            /// equals, skip and limit are copied only if present. A missing equals leaves the field
            /// null, which later tells Copy to keep the origin's operator.
            /// </summary>
            public Builder(TdsFileOrDdName origin = default(TdsFileOrDdName)): base(origin)
            {
                if (origin != null)
                {
                    this.fileOrDDname = origin.FileOrDDname;
                    if (origin.Equals.HasValue)
                    {
                        this.equals = origin.Equals.HasValue;
                    }
                    this.filename.Value = origin.Filename;
                    if (origin.Skip.HasValue)
                    {
                        this.skip.Value = origin.Skip.Value;
                    }
                    if (origin.Limit.HasValue)
                    {
                        this.limit.Value = origin.Limit.Value;
                    }
                }
            }

            public override int TypeId { get { return TdsConstants.FileOrDdName; } }

            private TdsFLFileDDnameKeywords fileOrDDname;
            public TdsFLFileDDnameKeywords FileOrDDname
            {
                get { return this.fileOrDDname; }
                set
                {
                    // A null keyword is rejected only when there is no origin. With an origin,
                    // null means "keep the origin's keyword", because Copy falls back to
                    // this.FileOrDDname.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "FileOrDDname value can't be null.");
                    }
                    this.fileOrDDname = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Null keeps the current operator, true requests the equals operator, and false
            /// requests none (see Copy).
            /// </summary>
            private bool? equals;
            public bool? Equals
            {
                get { return this.equals; }
                set { this.equals = value; this.SetModified(); }
            }

            private Member<TdsPath> filename;
            public TdsPath Filename
            {
                get { return this.filename.Value; }
                // The null check happens before SetValue, so the builder never stores a null path.
                set { this.filename.SetValue(value ?? throw new ArgumentNullException("value", "Filename value can't be null."), this); }
            }
            /// <summary>
            /// Returns a nested builder for the path held in the member. BuildImpl then prefers
            /// that builder's Build result over a directly set value.
            /// </summary>
            public TBuilder GetFilenameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: TdsPath
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<TdsPath, TNode, TBuilder>(factory, ref this.filename);
            }
            public TdsPath.Builder GetFilenameBuilder()
            {
                return GetFilenameBuilder<TdsPath, TdsPath.Builder>(TdsPath.Factory);
            }
            public void SetFilenameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdsPath
            {
                this.filename.SetBuilder(builder, this);
            }
            public MemberProxy<TdsPath> GetFilenameSlot()
            {
                // The proxy reaches the member field by reference, so writes through it change
                // this builder's stored path.
                return CreateMemberProxy<Builder, TdsPath>(this, _enclosing_ => ref _enclosing_.filename);
            }

            private Member<TdsSkip> skip;
            public TdsSkip Skip
            {
                get { return this.skip.Value; }
                set { this.skip.SetValue(value, this); }
            }
            public TBuilder GetSkipBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: TdsSkip
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<TdsSkip, TNode, TBuilder>(factory, ref this.skip);
            }
            public void SetSkipBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdsSkip
            {
                this.skip.SetBuilder(builder, this);
            }
            public MemberProxy<TdsSkip> GetSkipSlot()
            {
                return CreateMemberProxy<Builder, TdsSkip>(this, _enclosing_ => ref _enclosing_.skip);
            }

            private Member<TdsLimit> limit;
            public TdsLimit Limit
            {
                get { return this.limit.Value; }
                set { this.limit.SetValue(value, this); }
            }
            public TBuilder GetLimitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: TdsLimit
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<TdsLimit, TNode, TBuilder>(factory, ref this.limit);
            }
            public void SetLimitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdsLimit
            {
                this.limit.SetBuilder(builder, this);
            }
            public MemberProxy<TdsLimit> GetLimitSlot()
            {
                return CreateMemberProxy<Builder, TdsLimit>(this, _enclosing_ => ref _enclosing_.limit);
            }

            /// <summary>
            /// Each child is taken from its nested builder when one exists, otherwise from its
            /// stored value. With an origin, the node is copied and the copy is tracked with the
            /// builder's token.
            /// </summary>
            protected override TdsFileOrDdName BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.fileOrDDname, this.equals, this.filename.Builder?.Build() ?? this.filename.Value, Option.New<TdsSkip>(this.skip.Builder?.Build() ?? this.skip.Value), Option.New<TdsLimit>(this.limit.Builder?.Build() ?? this.limit.Value), trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, a new node is emitted along with the builder's
                        // comments. An ArgumentNullException caused by a missing required child is
                        // turned into the builder's missing-member exception.
                        return TdsEmit.Instance.FileOrDdName(this.fileOrDDname, this.equals, this.filename.Builder?.Build() ?? this.filename.Value, this.skip.Builder?.Build() ?? this.skip.Value, this.limit.Builder?.Build() ?? this.limit.Value, comments: Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public TdsFileOrDdName Copy(TdsFLFileDDnameKeywords fileOrDDname = default(TdsFLFileDDnameKeywords), bool? equals = default(bool?), TdsPath filename = default(TdsPath), Option<TdsSkip>? skip = default(Option<TdsSkip>?), Option<TdsLimit>? limit = default(Option<TdsLimit>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each argument left at its default keeps this node's value. Equals maps true to the
            // equals operator, false to an empty option, and null to the existing one. For
            // example, Copy(equals: false) yields the same clause without its "=".
            var result = TdsEmit.Instance.CreateFileOrDdName(fileOrDDname ?? this.FileOrDDname, equals.HasValue ? (equals.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Equals : Option.Empty) : this.Equals, filename ?? this.Filename, skip ?? this.Skip, limit ?? this.Limit);
            // Records the copy under the given token source so the new node can be traced back to
            // this one.
            TrackCopy(result, trackerTokenSource);
            return result;                
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every child through the replacer context in slot order and creates a fresh
            // node from the results.
            return TdsEmit.Instance.CreateFileOrDdName(ctx.Apply<TdsFLFileDDnameKeywords>(this.FileOrDDname), ctx.Apply<TdsOperator>(this.Equals), ctx.Apply<TdsPath>(this.Filename), ctx.Apply<TdsSkip>(this.Skip), ctx.Apply<TdsLimit>(this.Limit));
        }

        #endregion
    }
}

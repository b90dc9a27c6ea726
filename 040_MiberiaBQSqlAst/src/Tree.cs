/*
 * Defines syntax-tree nodes for a SQL dialect: a compound node pairing a SET keyword with an
 * options child, keyword atoms whose kind is an integer index into a shared text table, and
 * literal atoms that keep both a kind and their own text. Outside callers create nodes through
 * BQEmit.Instance, by way of implicit conversions, Copy, Replace and the builder. Nested
 * serializer classes are exported as ISerializerDelegate, each keyed by its own long constant, so
 * a serializer can be picked per node type. Every keyword subclass casts its own enum to Keyword,
 * so all of them resolve text through BQKeywordExt.Values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;

namespace Miberia.BQ.Sql.Ast
{
    ////////////////////////////////////////////////////////////////////
    // SetOptions: SET  Options
    //
    // This grammar node contains the following sub-nodes:
    //
    //      - Set: SqlKeyword
    //      - Options: BQOptions
    //
    ////////////////////////////////////////////////////////////////////
    public partial class BQSetOptions : BQCompound
    {
        /// <summary>
        /// Child 0 of the node, both in slot order and in serialized order; Copy and the builder
        /// carry it over unchanged.
        /// </summary>
        public readonly SqlKeyword Set;
        /// <summary>
        /// Child 1 of the node; Copy and the builder can replace only this child.
        /// </summary>
        public readonly BQOptions Options;
        public const string NodeName = "SetOptions";
        const long uniqueKey = 639276723729962432L;
        /// <summary>
        /// Validation runs inside the chained-constructor argument, before any field is set.
        /// MemberValidation either throws or returns true, so set reaches the protected constructor
        /// unchanged.
        /// </summary>
        internal BQSetOptions(SqlKeyword set, BQOptions options)
            : this(MemberValidation(set, options) ? set : default, options, 0)
        { 
 	    }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword set, BQOptions options)
        {
            // Set is tested before Options, so the first null in that order names the exception.
            // With both null the parameter name is "Set"; with only options null it is "Options".
            var invalidMember = 
                set == null ? "Set" : 
                options == null ? "Options" : 
                default(string);
            if (invalidMember != default)
            {
                throw new ArgumentNullException(invalidMember, "BQSetOptions must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected BQSetOptions(SqlKeyword set, BQOptions options, int __filler) : base(0)
        {
            Set = set;
            Options = options;
        }

        [ExcludeFromCodeCoverage]
        internal BQSetOptions(SqlKeyword set, BQOptions options, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(set, options) ? set : default, options)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQSetOptions(ref LocationInfo locationInfo, SqlKeyword set, BQOptions options)
            : base(ref locationInfo, false)
        {
            Set = set;
            Options = options;
        }

        [ExcludeFromCodeCoverage]
        protected BQSetOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal BQSetOptions(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal BQSetOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQSetOptions(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.SetOptions;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Set);
                case 1:
                    return slot.Fill(Options);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Created on the first access to Factory and reused after that.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<BQSetOptions, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public BQSetOptions Copy(BQOptions options = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = BQEmit.Instance.CreateSetOptions(Set, options ?? Options);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to both children in slot order and emits a new node
            // from the results.
            return BQEmit.Instance.CreateSetOptions(ctx.Apply(Set), ctx.Apply(Options));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<BQSetOptions, Builder>
        {
            protected override BQSetOptions CreateErrorNode(
                ref LocationInfo location)
            {
                return new BQSetOptions(ref location);
            }

            protected override BQSetOptions CreateErrorNode(Sequence<PlainAtom> text)
                => new BQSetOptions(text);

            public override Builder CreateBuilder(BQSetOptions node)
                => new Builder(node);
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<BQSetOptions>
        {
            /// <summary>
            /// Identifies this node type in serialized data, so it must stay distinct from the keys
            /// of all other serializers.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(BQSetOptions node, SerializerContext ctx)
            {
                // Writes Set before Options. CreateObject reads them back in that same order, so
                // the two methods must change together.
                ctx.Write(node.Set);
                ctx.Write(node.Options);
            }

            protected override BQSetOptions CreateObject(SerializerContext ctx)
                => new BQSetOptions((SqlKeyword)ctx.Read(), (BQOptions)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<BQSetOptions>
        {
            Member<BQOptions> options;

            /// <summary>
            /// When started from an existing node, the builder begins with that node's Options, so
            /// an unchanged builder reproduces the original.
            /// </summary>
            public Builder(BQSetOptions origin = default) : base(origin)
            {
                if (origin != default)
                {
                    options.Value = origin.Options;
                }
            }

            public override int TypeId => BQConstants.SetOptions;

            public BQOptions Options 
            { 
                get => options.Value;
                // Rejects null at once, so a missing Options shows up at the assignment and not at
                // build time.
                set => options.SetValue(value ?? throw new ArgumentNullException(nameof (value), "Options value can't be null."), this);
            }
            public TBuilder GetOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: BQOptions
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Hands back a builder for the options child, which GetBuilder keeps in the
                // options member. BuildImpl prefers that builder's result over the stored value.
                return GetBuilder(factory, ref options);
            }
            public BQOptions.Builder GetOptionsBuilder()
                => GetOptionsBuilder(BQOptions.Factory);
            public void SetOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : BQOptions => options.SetBuilder(builder, this);

            public MemberProxy<BQOptions> GetOptionsSlot()
            {
                // The proxy reads and writes the options member by reference, so edits made
                // through it change this builder's state.
                return CreateMemberProxy<Builder, BQOptions>(this, builder => ref builder.options);
            }

            /// <summary>
            /// A pending child builder wins over a stored value in both branches. With an origin,
            /// the node is copied, which keeps the origin's Set keyword. Without one, a new node is
            /// emitted together with the builder's Comments.
            /// </summary>
            protected override BQSetOptions BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(options.Builder?.Build() ?? options.Value, CopyTrackerToken);

                try
                {
                    return BQEmit.Instance.SetOptions(options.Builder?.Build() ?? options.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from emitting means no Options was given. It is
                    // converted into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    ////////////////////////////////////////////////////////////////////
    // AddOrDropKeyword
    //
    // This grammar node contains the following sub-nodes:
    // (no sub-nodes available)
    //
    ////////////////////////////////////////////////////////////////////
    public partial class BQAddOrDropKeyword : BQKeyword, IUnfixedAtom
    {
        static readonly Nil InitToken = BQLanguageServices.InitToken;
        static readonly int nodeIndex = Atom.GetNodeIndex();
        const long uniqueKey = 639276723730236585L;
        /// <summary>
        /// Parameterless so the serializer can create an empty instance and then fill it in.
        /// </summary>
        protected BQAddOrDropKeyword()
        { 
 	    }
        /// <summary>
        /// Keeps the given text (for example, the spelling in the source) next to the kind.
        /// </summary>
        internal BQAddOrDropKeyword(
            string text,
            BQAddOrDrop kind,
            ref AtomMetadata md)
                : base(text, (Keyword)kind, ref md)
        { 
 	    }
        /// <summary>
        /// Passes no text, so the base BQKeyword constructor takes the text from the keyword table.
        /// </summary>
        internal BQAddOrDropKeyword(
            BQAddOrDrop kind,
            ref EmitMetadata md)
                : base((Keyword)kind, ref md)
        { 
 	    }

        /// <summary>
        /// Lets a BQAddOrDrop value be used where this node is expected, creating the node through
        /// the shared emitter.
        /// </summary>
        public static implicit operator BQAddOrDropKeyword(BQAddOrDrop kind)
        {
            return BQEmit.Instance.AddOrDropKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.AddOrDropKeyword;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<BQAddOrDropKeyword>
        {
            protected override BQAddOrDropKeyword CreateObject(SerializerContext ctx)
                => new BQAddOrDropKeyword();
            public override long Key => uniqueKey;
        }
    }

    ////////////////////////////////////////////////////////////////////
    // BitStringLiteral
    //
    // This grammar node contains the following sub-nodes:
    // (no sub-nodes available)
    //
    ////////////////////////////////////////////////////////////////////
    public partial class BQBitStringLiteral : SqlAtom
    {
        static readonly Nil InitToken = BQLanguageServices.InitToken;
        static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary>
        /// Holds the literal kind in 16 bits. SetKind truncates into it, so a kind must lie between
        /// 0 and 65535 to read back unchanged.
        /// </summary>
        ushort kind;
        const long uniqueKey = 639276723730237209L;
        protected BQBitStringLiteral()
        { 
 	    }
        internal BQBitStringLiteral(
            string value,
            LiteralKind kind,
            ref AtomMetadata md)
                : base(value, (int)kind, ref md)
        { 
 	    }
        /// <summary>
        /// Takes both text and kind from the value, keeping the two in step.
        /// </summary>
        internal BQBitStringLiteral(
            BQLiteralValue value,
            ref EmitMetadata md)
                : base(value.Text, (int)value.Kind, ref md)
        { 
 	    }

        public static implicit operator BQBitStringLiteral(BQLiteralValue value)
        {
            return BQEmit.Instance.BitStringLiteral(value);
        }

        protected override Atom.Flag Flags
        {
            // Marks the node as simple for the Atom base.
            get { return Atom.Flag.SimpleNode; }
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.BitStringLiteral;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExcludeFromCodeCoverage]
        public LiteralKind Kind => (LiteralKind)kind;

        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // Stores the kind but returns no text, because a literal's text is its own value and
            // does not come from the kind.
            kind = (ushort)value;
            return default;
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var p = other as BQBitStringLiteral;
            // Equal only to another bit-string literal with the same kind and the exact same text
            // (ordinal string comparison).
            return p != null && p.kind == kind && p.Text == Text;
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<BQBitStringLiteral>
        {
            protected override BQBitStringLiteral CreateObject(SerializerContext ctx)
                => new BQBitStringLiteral();
            public override long Key => uniqueKey;
        }
    }
    ////////////////////////////////////////////////////////////////////
    // BytesLiteral
    //
    // This grammar node contains the following sub-nodes:
    // (no sub-nodes available)
    //
    ////////////////////////////////////////////////////////////////////
    public partial class BQBytesLiteral : SqlAtom
    {
        static readonly Nil InitToken = BQLanguageServices.InitToken;
        static readonly int nodeIndex = Atom.GetNodeIndex();
        ushort kind;
        const long uniqueKey = 639276723730237411L;
        protected BQBytesLiteral()
        { 
 	    }
        internal BQBytesLiteral(
            string value,
            LiteralKind kind,
            ref AtomMetadata md)
                : base(value, (int)kind, ref md)
        { 
 	    }
        internal BQBytesLiteral(
            BQLiteralValue value,
            ref EmitMetadata md)
                : base(value.Text, (int)value.Kind, ref md)
        { 
 	    }

        public static implicit operator BQBytesLiteral(BQLiteralValue value)
        {
            return BQEmit.Instance.BytesLiteral(value);
        }

        protected override Atom.Flag Flags
        {
            get { return Atom.Flag.SimpleNode; }
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.BytesLiteral;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExcludeFromCodeCoverage]
        public LiteralKind Kind => (LiteralKind)kind;

        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // Stores the kind and returns no text, because the literal keeps its own text.
            kind = (ushort)value;
            return default;
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var p = other as BQBytesLiteral;
            // For example, two bytes literals with the same kind but different text are not equal.
            return p != null && p.kind == kind && p.Text == Text;
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<BQBytesLiteral>
        {
            protected override BQBytesLiteral CreateObject(SerializerContext ctx)
                => new BQBytesLiteral();
            public override long Key => uniqueKey;
        }
    }

    ////////////////////////////////////////////////////////////////////
    // ExceptReplaceKeyword
    //
    // This grammar node contains the following sub-nodes:
    // (no sub-nodes available)
    //
    ////////////////////////////////////////////////////////////////////
    public partial class BQExceptReplaceKeyword : BQKeyword, IUnfixedAtom
    {
        static readonly Nil InitToken = BQLanguageServices.InitToken;
        static readonly int nodeIndex = Atom.GetNodeIndex();
        const long uniqueKey = 639276723730237593L;
        protected BQExceptReplaceKeyword()
        { 
 	    }
        internal BQExceptReplaceKeyword(
            string text,
            BQExceptReplace kind,
            ref AtomMetadata md)
                : base(text, (Keyword)kind, ref md)
        { 
 	    }
        internal BQExceptReplaceKeyword(
            BQExceptReplace kind,
            ref EmitMetadata md)
                : base((Keyword)kind, ref md)
        { 
 	    }

        /// <summary>
        /// Converts the enum to a node through the shared emitter, so the node carries the
        /// emitter's metadata.
        /// </summary>
        public static implicit operator BQExceptReplaceKeyword(BQExceptReplace kind)
        {
            return BQEmit.Instance.ExceptReplaceKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.ExceptReplaceKeyword;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<BQExceptReplaceKeyword>
        {
            protected override BQExceptReplaceKeyword CreateObject(SerializerContext ctx)
                => new BQExceptReplaceKeyword();
            public override long Key => uniqueKey;
        }
    }

    ////////////////////////////////////////////////////////////////////
    // Keyword
    //
    // This grammar node contains the following sub-nodes:
    // (no sub-nodes available)
    //
    ////////////////////////////////////////////////////////////////////
    public partial class BQKeyword : SqlAtom
    {
        static readonly Nil InitToken = BQLanguageServices.InitToken;
        static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary>
        /// Holds the Keyword value in 16 bits. Keyword indices up to 669 fit easily.
        /// </summary>
        ushort kind;
        const long uniqueKey = 639276723730237743L;
        protected BQKeyword()
        { 
 	    }
        /// <summary>
        /// Looks up the text from the kind. A kind outside the table throws the array's
        /// IndexOutOfRangeException.
        /// </summary>
        internal BQKeyword(
            Keyword kind,
            ref EmitMetadata md)
                : base(BQKeywordExt.ToText(kind), (int)kind, ref md)
        { 
 	    }
        internal BQKeyword(
            string text,
            Keyword kind,
            ref AtomMetadata md)
                : base(text, (int)kind, ref md)
        { 
 	    }


        /// <summary>
        /// Explicit, unlike the subclass conversions, so turning a plain Keyword into a node must
        /// be written out.
        /// </summary>
        public static explicit operator BQKeyword(Keyword keyword)
        {
            return BQEmit.Instance.Keyword(keyword);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.Keyword;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExcludeFromCodeCoverage]
        public Keyword Kind => (Keyword)kind;

        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            // Returns the table text only when the caller asks for it, and null otherwise. The
            // kind is stored in both cases.
            return !getText ? default : BQKeywordExt.ToText((Keyword)kind);
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var p = other as BQKeyword;
            // Compares kind only, so two keywords with the same kind but different source spelling
            // count as equal. A subclass instance also passes the type test.
            return p != null && p.kind == kind;
        }

        [Export(typeof(ISerializerDelegate))]
        class Serializer : Atom.Serializer<BQKeyword>
        {
            protected override BQKeyword CreateObject(SerializerContext ctx)
                => new BQKeyword();
            public override long Key => uniqueKey;
        }
    }

    /// <summary>
    /// Maps a Keyword to its text by using the keyword's integer value as an array index.
    /// </summary>
    public static class BQKeywordExt
    {
        /// <summary>
        /// Appends 21 dialect-specific words after the base keyword list, so they take the indices
        /// right after it. For example, if the base list holds 649 entries, AGGREGATE sits at index
        /// 649 and LAST at 669.
        /// </summary>
        public static readonly string[] Values = Enumerable.Concat(Enumerable.Concat(new List<string>(), EnumValues.keywordValues), new[] {"AGGREGATE", "BIGDECIMAL", "BIGNUMERIC", "BYTES", "DATETIMETRUNC", "DATETRUNC", "DIFFERENTIAL_PRIVACY", "FLOAT64", "INT64", "JS", "OPTIONS", "PARTITIONDATE", "PARTITIONTIME", "RAISE", "RANGEBUCKET", "REMOTE", "REPLICA", "SAFE_CAST", "SNAPSHOT", "TIMESTAMPTRUNC", "LAST"}).ToArray();
        static BQKeywordExt()
        {
            // Fails type initialization unless the table has exactly 670 entries, which keeps the
            // array length tied to the Keyword enumeration. Adding a word means updating both this
            // count and the enum.
            if (Values.Length != 670) 
            { 
                throw new InvalidOperationException("Keyword enumeration is out of sync.");
            }
        }
        /// <summary>
        /// A Keyword whose value is not below 670 makes the array access throw.
        /// </summary>
        public static string ToText(this Keyword keyword) => Values[(int)keyword];
    }

    ////////////////////////////////////////////////////////////////////
    // MaxMinKeyword
    //
    // This grammar node contains the following sub-nodes:
    // (no sub-nodes available)
    //
    ////////////////////////////////////////////////////////////////////
    public partial class BQMaxMinKeyword : BQKeyword, IUnfixedAtom
    {
        const long uniqueKey = 639276723730237903L;
        protected BQMaxMinKeyword()
        { 
 	    }
        internal BQMaxMinKeyword(
            string text,
            BQMaxMin kind,
            ref AtomMetadata md)
                : base(text, (Keyword)kind, ref md)
        { 
 	    }
        internal BQMaxMinKeyword(
            BQMaxMin kind,
            ref EmitMetadata md)
                : base((Keyword)kind, ref md)
        { 
 	    }

        /// <summary>
        /// Creates the node through the shared emitter.
        /// </summary>
        public static implicit operator BQMaxMinKeyword(BQMaxMin kind)
        {
            return BQEmit.Instance.MaxMinKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.MaxMinKeyword;

        /// <summary>
        /// Takes a node index of its own from Atom, just as every other atom type in this file
        /// does.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<BQMaxMinKeyword>
        {
            protected override BQMaxMinKeyword CreateObject(SerializerContext ctx)
                => new BQMaxMinKeyword();
            public override long Key => uniqueKey;
        }
    }

    ////////////////////////////////////////////////////////////////////
    // MultipleQuotesLiteral
    //
    // This grammar node contains the following sub-nodes:
    // (no sub-nodes available)
    //
    ////////////////////////////////////////////////////////////////////
    public partial class BQMultipleQuotesLiteral : SqlAtom
    {
        static readonly Nil InitToken = BQLanguageServices.InitToken;
        static readonly int nodeIndex = Atom.GetNodeIndex();
        ushort kind;
        const long uniqueKey = 639276723730238066L;
        protected BQMultipleQuotesLiteral()
        { 
 	    }
        internal BQMultipleQuotesLiteral(
            string value,
            LiteralKind kind,
            ref AtomMetadata md)
                : base(value, (int)kind, ref md)
        { 
 	    }
        internal BQMultipleQuotesLiteral(
            BQLiteralValue value,
            ref EmitMetadata md)
                : base(value.Text, (int)value.Kind, ref md)
        { 
 	    }

        public static implicit operator BQMultipleQuotesLiteral(BQLiteralValue value)
        {
            return BQEmit.Instance.MultipleQuotesLiteral(value);
        }

        protected override Atom.Flag Flags
        {
            get { return Atom.Flag.SimpleNode; }
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.MultipleQuotesLiteral;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExcludeFromCodeCoverage]
        public LiteralKind Kind => (LiteralKind)kind;

        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // Stores only the kind. The literal's text is kept apart and is not derived from the
            // kind.
            kind = (ushort)value;
            return default;
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var p = other as BQMultipleQuotesLiteral;
            // Compares kind and exact text, so literals that differ only in quoting style are
            // different nodes.
            return p != null && p.kind == kind && p.Text == Text;
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<BQMultipleQuotesLiteral>
        {
            protected override BQMultipleQuotesLiteral CreateObject(SerializerContext ctx)
                => new BQMultipleQuotesLiteral();
            public override long Key => uniqueKey;
        }
    }

    ////////////////////////////////////////////////////////////////////////
    // LiteralValue
    ////////////////////////////////////////////////////////////////////////

    public struct BQLiteralValue
    {
        /// <summary>
        /// Passed as the text of the literal node that is built from this value.
        /// </summary>
        public readonly string Text;
        /// <summary>
        /// Internal, so only this assembly can read the kind. Other assemblies see just the text.
        /// </summary>
        internal readonly LiteralKind Kind;
        BQLiteralValue(string text, LiteralKind kind)
        {
            this.Text = text;
            this.Kind = kind;
        }
    }

    /// <summary>
    /// Resolves text through the same table BQKeywordExt uses, so it follows the 670-entry layout.
    /// </summary>
    public class BQEnumValuesUtils : EnumValuesUtils
    {
        protected BQEnumValuesUtils()
        {
        }

        public override string GetText(Miberia.AnsiSql.AST.LiteralKind kw)
        {
            // Uses the integer value of the LiteralKind as an index into the keyword table. An
            // index at or above the array length throws before the null check is reached.
            var s = BQKeywordExt.Values[(int)kw];
            // A null entry in the table throws InvalidOperationException, so this method never
            // returns null.
            if (s == null)
            {
                throw new InvalidOperationException("Missing Keyword");
            }
            return s;
        }

        public override string GetText(Miberia.AnsiSql.AST.Keyword kw)
        {
            // Same lookup as ToText, plus a null check that turns a missing entry into
            // InvalidOperationException.
            var s = BQKeywordExt.Values[(int)kw];
            if (s == null)
            {
                throw new InvalidOperationException("Missing Keyword");
            }
            return s;
        }

        /// <summary>
        /// A single shared instance; the protected constructor means other code reaches this type
        /// through it or through a subclass.
        /// </summary>
        public static readonly BQEnumValuesUtils Instance = new BQEnumValuesUtils();
    }
}

using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// The partial node implementation for 'FileStreamOption'.
    /// </summary>
    public partial class TSqlFileStreamOption : TSqlCompound, ITSqlOptionSpec
    {

        /// <summary>
        /// Member 'Filestream'.
        /// </summary>
        public readonly TSqlKeyword Filestream;

        /// <summary>
        /// Member 'Lpar'.
        /// </summary>
        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// Member 'OptionValue'.
        /// </summary>
        public readonly ITSqlFilestreamOption OptionValue;

        /// <summary>
        /// Member 'Rpar'.
        /// </summary>
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// The node name.
        /// </summary>
        public const string NodeName = "FileStreamOption";

        /// <summary>
        /// The node factory.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The unique key.
        /// </summary>
		private const long uniqueKey = 639276723841947543L;

        /// <summary>
        /// Creates a new TSqlFileStreamOption node instance.
        /// </summary>
		[ExcludeFromCodeCoverage]
        internal TSqlFileStreamOption(TSqlKeyword filestream, SqlPunctuator lpar, ITSqlFilestreamOption optionValue, SqlPunctuator rpar)
            : this(
                  MemberValidation(filestream, lpar, optionValue, rpar) ? filestream : null, lpar, optionValue, rpar, 0)
        { }

        /// <summary>
        /// Validates TSqlFileStreamOption members.
        /// </summary>
		[ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword filestream, SqlPunctuator lpar, ITSqlFilestreamOption optionValue, SqlPunctuator rpar)
        {
            // Finds the first null member in declaration order, so with several nulls the
            // exception names the earliest one, e.g. Filestream before Rpar.
            string paramName =
                filestream is null ? "Filestream" :
                lpar is null ? "Lpar" :
                optionValue is null ? "OptionValue" :
                rpar is null ? "Rpar" : null;

            // Any null member rejects the whole node; a node built through the validating
            // constructors never holds a null child.
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "TSqlFileStreamOption must not contain null members.");
            }

            // The result only gates the ternary in the calling constructor; a false result is
            // never produced, because failure throws instead.
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlFileStreamOption"/> class.
        /// </summary>
		[ExcludeFromCodeCoverage]
        protected TSqlFileStreamOption(TSqlKeyword filestream, SqlPunctuator lpar, ITSqlFilestreamOption optionValue, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            // No validation here: the serializer reaches this constructor directly, so the values
            // read from the stream are stored as they come.
            this.Filestream = filestream;
            this.Lpar = lpar;
            this.OptionValue = optionValue;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Creates a new TSqlFileStreamOption node instance.
        /// </summary>
		[ExcludeFromCodeCoverage]
        internal TSqlFileStreamOption(TSqlKeyword filestream, SqlPunctuator lpar, ITSqlFilestreamOption optionValue, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                  MemberValidation(filestream, lpar, optionValue, rpar) ? filestream : null, lpar, optionValue, rpar)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlFileStreamOption"/> class.
        /// </summary>
		[ExcludeFromCodeCoverage]
        protected TSqlFileStreamOption(ref LocationInfo locationInfo, TSqlKeyword filestream, SqlPunctuator lpar, ITSqlFilestreamOption optionValue, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.Filestream = filestream;
            this.Lpar = lpar;
            this.OptionValue = optionValue;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlFileStreamOption"/> class.
        /// </summary>
		[ExcludeFromCodeCoverage]
        protected TSqlFileStreamOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlFileStreamOption"/> class.
        /// </summary>
		[ExcludeFromCodeCoverage]
        protected internal TSqlFileStreamOption(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlFileStreamOption"/> class.
        /// </summary>
		[ExcludeFromCodeCoverage]
        protected internal TSqlFileStreamOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlFileStreamOption"/> class.
        /// </summary>
		[ExcludeFromCodeCoverage]
        protected TSqlFileStreamOption(PlainAtom node)
            : base(node)
        { }

        /// <summary>
        /// The unique numeric identifier for this compound node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.FileStreamOption; }
        }

        /// <summary>
        /// Gets the numbered slot from this node.
        /// </summary>
		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must match the source order of the clause (FILESTREAM, "(", value, ")")
            // and the order used by the serializer and by Replace.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Filestream);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return slot.Fill(this.OptionValue);
                case 3:
                    return slot.Fill(this.Rpar);
                default:
                    // Valid indexes are 0 to 3, matching SlotCount; any other index throws instead
                    // of returning an empty slot.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the number of slots used for this node.
        /// </summary>
		[ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must stay equal to the number of cases handled by GetSlot.
            get { return 4; }
        }

        /// <summary>
        /// Gets the node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlFileStreamOption, Builder> Factory
        {
            get {
                // Lazy creation without locking; two threads racing here may each build a factory,
                // and the last one stored wins.
                return factory ??
                    (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Gets a copy of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlFileStreamOption Copy(
            ITSqlFilestreamOption? optionValue = default!,
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Only OptionValue can be overridden; the keyword and both parentheses are always
            // reused from this node. Passing null keeps the current value, so a copy can never
            // clear the option.
            var result = TSqlEmit.Instance.CreateFileStreamOption(
                this.Filestream,
                this.Lpar,
                optionValue == null ? this.OptionValue : optionValue,
                this.Rpar);

            ((Compound)this).TrackCopy(result, trackerTokenSource);

            // The copy is recorded against this node, so tracking can relate the new node to the
            // one it came from.
            return result;
        }

        /// <summary>
        /// Replaces this node with a copy but with the specified members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the punctuation, goes through the replacer, so a replacement
            // may change tokens that Copy always keeps.
            return TSqlEmit.Instance.CreateFileStreamOption(
                ctx.Apply(this.Filestream),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.OptionValue),
                ctx.Apply(this.Rpar));
        }

        /// <summary>
        /// Specializes node factory for TSqlFileStreamOption.
        /// </summary>
		[ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<TSqlFileStreamOption, Builder>
        {
            protected override TSqlFileStreamOption CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes carry only location or raw text and leave all members null; code
                // reading the members must allow for that.
                return new TSqlFileStreamOption(ref location);
            }

            protected override TSqlFileStreamOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlFileStreamOption(text);
            }

            public override Builder CreateBuilder(TSqlFileStreamOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlFileStreamOption>
        {
            public override long Key
            {
                // This key identifies the node type in serialized data; changing it makes
                // previously written data unreadable as this type.
                get { return TSqlFileStreamOption.uniqueKey; }
            }

            protected override void WriteChildren(TSqlFileStreamOption node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject exactly, since the
                // children are read back by position with no names.
                ctx.Write(node.Filestream);
                ctx.Write(node.Lpar);
                ctx.Write(node.OptionValue);
                ctx.Write(node.Rpar);
            }

            protected override TSqlFileStreamOption CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a stream holding a null child gives a
                // node with a null member rather than an exception.
                return new TSqlFileStreamOption(
                (TSqlKeyword)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                (ITSqlFilestreamOption)ctx.Read(),
                (SqlPunctuator)ctx.Read(), 0);
            }
        }
    }
}

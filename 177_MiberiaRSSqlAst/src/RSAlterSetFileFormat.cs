/*
 * Represents the SET FILE FORMAT action of an ALTER TABLE statement as a syntax-tree node holding
 * three keywords and a data file format. The internal constructors reject null members before
 * storing them. The protected constructors skip that check: the one taking a filler int serves
 * deserialization, and the ones that take only a location or text build error nodes. Children are
 * exposed through four ordered slots, which the nested Serializer writes and reads back in the
 * same order. Copy and Replace rebuild the node through RSEmit, and the nested Builder edits only
 * the format name.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.RS.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class RSAlterSetFileFormat: SqlAlterTableAction, IRSAst
    {
        /// <summary>
        /// Keyword children are assigned once in a constructor and stay null on error nodes,
        /// because the location-only, flag, text and PlainAtom constructors never assign them.
        /// </summary>
        public readonly SqlKeyword Set;
        public readonly SqlKeyword File;
        public readonly SqlKeyword Format;
        /// <summary>
        /// This is the only child that Copy and the Builder can replace.
        /// </summary>
        public readonly IRSDataFileFormat FormatName;

        public new const string NodeName = "AlterSetFileFormat";
        private static readonly Nil InitToken = RSLanguageServices.InitToken;

        #region Constructors

        internal RSAlterSetFileFormat(SqlKeyword @set, SqlKeyword @file, SqlKeyword format, IRSDataFileFormat formatName)
            : this(MemberValidation(@set,@file,format,formatName)?@set:null, @file, format, formatName, 0)
        {
        }
        /// <summary>
        /// Finds the first null argument in the order Set, File, Format, FormatName and throws an
        /// ArgumentNullException naming it. For example, with Set present and File null the array
        /// is {"File"}, so the exception's parameter name is File. It returns true only so that it
        /// can be used as an expression in a constructor initializer.
        /// </summary>
        private static bool MemberValidation(SqlKeyword @set, SqlKeyword @file, SqlKeyword format, IRSDataFileFormat formatName)
        {
            var arguments = new[]
            {
                object.ReferenceEquals(@set, null) ? "Set" : object.ReferenceEquals(@file, null) ? "File" : object.ReferenceEquals(format, null) ? "Format" : object.ReferenceEquals(formatName, null) ? "FormatName" : null
            };
            if (!arguments.All(arg => object.ReferenceEquals(arg, null)))
            {
                throw new ArgumentNullException(arguments.First(), "RSAlterSetFileFormat must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter is never read; it only separates this overload from the validating
        /// one. Members are assigned without null checks, which is what the Serializer's
        /// CreateObject calls.
        /// </summary>
        protected RSAlterSetFileFormat(SqlKeyword @set, SqlKeyword @file, SqlKeyword format, IRSDataFileFormat formatName, int __filler)
            : base(0)
        {
            // Reading the static field makes sure this type's static initialization has run, and
            // with it the read of RSLanguageServices.InitToken, before the instance is used.
            _ = RSAlterSetFileFormat.InitToken;
            this.Set = @set;
            this.File = @file;
            this.Format = format;
            this.FormatName = formatName;
        }

        /// <summary>
        /// Validates the same way as the first constructor, then hands the location to the
        /// non-checking constructor below.
        /// </summary>
        internal RSAlterSetFileFormat(SqlKeyword @set, SqlKeyword @file, SqlKeyword format, IRSDataFileFormat formatName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@set,@file,format,formatName)?@set:null, @file, format, formatName)
        {
        }

        protected RSAlterSetFileFormat(ref LocationInfo locationInfo, SqlKeyword @set, SqlKeyword @file, SqlKeyword format, IRSDataFileFormat formatName)
            : base(ref locationInfo, isError: false)
        {
            _ = RSAlterSetFileFormat.InitToken;
            this.Set = @set;
            this.File = @file;
            this.Format = format;
            this.FormatName = formatName;
        }

        /// <summary>
        /// The caller chooses the error flag, and no children are assigned here.
        /// </summary>
        protected RSAlterSetFileFormat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = RSAlterSetFileFormat.InitToken;
        }

        protected internal RSAlterSetFileFormat(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = RSAlterSetFileFormat.InitToken;
        }

        /// <summary>
        /// Builds an error node: the base receives isError true and all four children stay null.
        /// </summary>
        protected internal RSAlterSetFileFormat(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = RSAlterSetFileFormat.InitToken;
        }

        protected RSAlterSetFileFormat(PlainAtom node)
            : base(node)
        {
            _ = RSAlterSetFileFormat.InitToken;
        }
        #endregion

        #region Node interface

        protected override int AstType { get 
        { 
            return RSConstants.AlterSetFileFormat; 
        } }

        /// <summary>
        /// Maps indexes 0 to 3 onto Set, File, Format and FormatName. This order must agree with
        /// SlotCount and with the Serializer's write order, and any other index throws an
        /// ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(this.Set);
            case 1:
                return slot.Fill(this.File);
            case 2:
                return slot.Fill(this.Format);
            case 3:
                return slot.Fill(this.FormatName);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get { return 4; }
        }

        #endregion

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        public static new Factory<RSAlterSetFileFormat,RSAlterSetFileFormat.Builder> Factory 
        { get { return RSAlterSetFileFormat.factory ?? (RSAlterSetFileFormat.factory = new NodeFactory()); } }
        private static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<RSAlterSetFileFormat,RSAlterSetFileFormat.Builder>
        {
            protected override RSAlterSetFileFormat CreateErrorNode(ref LocationInfo location)
            {
                return new RSAlterSetFileFormat(ref location);
            }
            protected override RSAlterSetFileFormat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSAlterSetFileFormat(text);
            }
            public override RSAlterSetFileFormat.Builder CreateBuilder(RSAlterSetFileFormat node)
            {
                return new RSAlterSetFileFormat.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<RSAlterSetFileFormat>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(RSAlterSetFileFormat node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.File);
                ctx.Write(node.Format);
                ctx.Write(node.FormatName);
            }

            protected override RSAlterSetFileFormat CreateObject(SerializerContext ctx) 
            {
                // C# evaluates arguments left to right, so the four Read calls return the children
                // in the order WriteChildren wrote them. The filler overload then stores them
                // without null validation.
                return new RSAlterSetFileFormat((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (IRSDataFileFormat)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723832720207L;

        /// <summary>
        /// Builds a new node through RSEmit and reuses the three keywords. A null formatName keeps
        /// the current one, so Copy cannot clear it. The new node is then passed to TrackCopy with
        /// the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSAlterSetFileFormat Copy( 
            IRSDataFileFormat formatName = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = RSEmit.Instance.CreateAlterSetFileFormat(this.Set, this.File, this.Format, formatName ?? this.FormatName);
            this.TrackCopy(copy, trackerTokenSource);
            
            return copy;
        }

        /// <summary>
        /// Passes each child through the replacer context and builds a fresh node from the results,
        /// keyword order unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateAlterSetFileFormat(
                ctx.Apply(this.Set), 
                ctx.Apply(this.File), 
                ctx.Apply(this.Format), 
                ctx.Apply(this.FormatName));
        }

        #region IRSAst Members

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return RSLanguageServices.Instance; } }

        #endregion

        /// <summary>
        /// FormatName is the only member this builder holds; when building from an origin, the
        /// keywords come from that node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<RSAlterSetFileFormat>
        {
            private BaseBuilder.Member<IRSDataFileFormat> formatName;

            [ExcludeFromCodeCoverage]
            public Builder(RSAlterSetFileFormat origin = null)
                : base(origin)
            {
                // Seeds the member from an existing node, so building without edits reproduces the
                // same format name.
                if (origin != null)
                {
                    this.formatName.Value = origin.FormatName;
                }
            }

            public override int TypeId { get { return RSConstants.AlterSetFileFormat; } }
            public IRSDataFileFormat FormatName
            { 
                get { return this.formatName.Value; } 
                // The setter uses a throw expression, so assigning null fails here rather than at
                // build time.
                set { this.formatName.SetValue(value??throw new ArgumentNullException(nameof(value), "FormatName value can't be null."), this); }
            }
        
            [ExcludeFromCodeCoverage]
            public TBuilder GetFormatNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode: class, IRSDataFileFormat
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<IRSDataFileFormat, TNode, TBuilder>(factory, ref this.formatName);
            }

            [ExcludeFromCodeCoverage]
            public void SetFormatNameBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode: class, IRSDataFileFormat
            {
                this.formatName.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<IRSDataFileFormat> GetFormatNameSlot()
            {
                // The ref-returning lambda hands the proxy direct access to this builder's
                // formatName field.
                return BaseBuilder.CreateMemberProxy(this, (RSAlterSetFileFormat.Builder builder) => ref builder.formatName);
            }

            /// <summary>
            /// With an origin, the builder copies it and swaps in the current format name.
            /// Otherwise it creates a new node from the format name and Comments. Any
            /// ArgumentNullException raised there is rethrown as this builder's missing-member
            /// exception.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override RSAlterSetFileFormat BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.formatName.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    return RSEmit.Instance.AlterSetFileFormat(this.formatName.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    } // end of class RSAlterSetFileFormat
} // end of namespace Miberia.RS.Sql.Ast

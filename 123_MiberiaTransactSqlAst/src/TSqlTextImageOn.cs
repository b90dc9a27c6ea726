/*
 * Models a T-SQL TEXTIMAGE_ON clause as a node that is both a create-table property and an option.
 * Its two children are the keyword and a filegroup-or-default expression. It follows the same
 * pattern as the other compound nodes: internal constructors validate that both children are
 * non-null, and a protected overload with an int filler skips that check for the serializer. Slots
 * 0 and 1 expose the keyword and the expression in that order, and both Replace and the serializer
 * rely on that same order. Its Builder exposes only the expression. When it has an origin node it
 * copies that node and keeps its keyword. Without one, it asks TSqlEmit.Instance.TextImageOn to
 * build from the expression and the builder's comments.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlTextImageOn : SqlCompound,
        ISqlCreateTableProperty,
        ISqlCreateTableOption,
        ITSqlAst
    {
        #region Pre-defined node builders.

        /// <summary>
        /// Keyword child, slot 0. Copy reuses this reference as it is.
        /// </summary>
        public readonly TSqlKeyword Textimage_On;

        /// <summary>
        /// Filegroup-or-default expression, slot 1. Copy and the Builder can substitute a different
        /// value for it.
        /// </summary>
        public readonly SqlExpr FileGroupOrDefault;

        public const string NodeName = "TextImageOn";

        #region Class build infraestructure definition.

        /// <summary>
        /// Read in each constructor to force this class's static initialization.
        /// </summary>
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation runs before the protected constructor and throws on any null child, so
        /// the conditional's null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTextImageOn(TSqlKeyword textimage_On, SqlExpr fileGroupOrDefault)
            : this(MemberValidation(textimage_On, fileGroupOrDefault) ? textimage_On : null, fileGroupOrDefault, 0)
        {
        }

        /// <summary>
        /// Checks the keyword first. For example, if both arguments are null, the exception names
        /// only Textimage_On.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword textimage_On, SqlExpr fileGroupOrDefault)
        {
            const string errorMessageTemplate = "TSqlTextImageOn must not contain null members.";

            var nullMemberName =
                textimage_On is null ? "Textimage_On" :
                fileGroupOrDefault is null ? "FileGroupOrDefault" :
                null;

            return nullMemberName switch
            {
                not null => throw new ArgumentNullException(nullMemberName, errorMessageTemplate),
                null => true,
            };
        }

        /// <summary>
        /// Does not validate. Serializer.CreateObject relies on this to rebuild nodes straight from
        /// the stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTextImageOn(TSqlKeyword textimage_On, SqlExpr fileGroupOrDefault, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Textimage_On = textimage_On;
            this.FileGroupOrDefault = fileGroupOrDefault;
        }
        /// <summary>
        /// Validating overload that also records source location. It delegates to the
        /// reversed-parameter constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTextImageOn(TSqlKeyword textimage_On, SqlExpr fileGroupOrDefault, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(textimage_On, fileGroupOrDefault) ? textimage_On : null, fileGroupOrDefault)
        {
        }

        /// <summary>
        /// Stores both children and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTextImageOn(ref LocationInfo locationInfo, TSqlKeyword textimage_On, SqlExpr fileGroupOrDefault)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Textimage_On = textimage_On;
            this.FileGroupOrDefault = fileGroupOrDefault;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTextImageOn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlTextImageOn(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error-node form: error flag true, both children left null. NodeFactory uses it for
        /// located errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlTextImageOn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTextImageOn(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #endregion

        #region Methods of Compound

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.TextImageOn;

        /// <summary>
        /// Index 0 is the keyword and index 1 the expression. Anything else throws, which matches
        /// SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index switch
            {
                0 => slot.Fill(Textimage_On),
                1 => slot.Fill(FileGroupOrDefault),
                _ => throw new System.ArgumentException("Index out of bounds"),
            };
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region ISql Interface

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlTextImageOn, Builder> Factory =>
            (factory ??= new NodeFactory());


        /// <summary>
        /// A null fileGroupOrDefault keeps the current expression. For example, Copy() yields a
        /// node with the same keyword and the same expression objects. The tracker is notified of
        /// the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTextImageOn Copy(SqlExpr fileGroupOrDefault = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateTextImageOn(Textimage_On, fileGroupOrDefault ?? FileGroupOrDefault);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        #region IReplacing interface.

        /// <summary>
        /// Applies the replacer to each child in slot order and emits a fresh node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateTextImageOn(
                ctx.Apply(Textimage_On),
                ctx.Apply(FileGroupOrDefault)
            );
        }

        #endregion

        #region Custom code: services

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        #endregion

        #region Node builder factory subclass

        /// <summary>
        /// Error nodes can come from a location or from raw text. Builders start from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlTextImageOn, Builder>
        {
            protected override TSqlTextImageOn CreateErrorNode(ref LocationInfo location) =>
                new TSqlTextImageOn(ref location);
            protected override TSqlTextImageOn CreateErrorNode(Sequence<PlainAtom> text) =>
                new TSqlTextImageOn(text);
            public override Builder CreateBuilder(TSqlTextImageOn node)
            => new Builder(node);
        }


        #endregion

        #region Node Serializer class

        /// <summary>
        /// Serialization key for this node type. It must not collide with other serializers' keys,
        /// and it must not change while stored data still uses it.
        /// </summary>
        private const long uniqueKey = 639276723842203489;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlTextImageOn>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the keyword and then the expression. CreateObject reads them back in that
            /// same order.
            /// </summary>
            protected override void WriteChildren(TSqlTextImageOn node, SerializerContext ctx)
            {
                ctx.Write(node.Textimage_On);
                ctx.Write(node.FileGroupOrDefault);
            }

            protected override TSqlTextImageOn CreateObject(SerializerContext ctx)
            {
                // Casts assume the stream holds exactly the two children written above, in order.
                return new TSqlTextImageOn((TSqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        #endregion

        #region Node Builder class.

        /// <summary>
        /// Unlike the node, it tracks only the expression. The keyword comes either from Origin or
        /// from the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlTextImageOn>
        {
            private static MemberAccessor<SqlExpr, Builder> fileGroupOrDefaultAccessor;

            Member<SqlExpr> fileGroupOrDefault;

            /// <summary>
            /// Seeds the expression from the origin node when one is given.
            /// </summary>
            public Builder(TSqlTextImageOn origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    this.fileGroupOrDefault.Value = origin.FileGroupOrDefault;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId => TSqlConstants.TextImageOn;

            [ExcludeFromCodeCoverage]
            public SqlExpr FileGroupOrDefault
            {
                get { return fileGroupOrDefault.Value; }
                set
                {
                    // Null is rejected immediately, so the member can only be missing if it was
                    // never assigned.
                    fileGroupOrDefault.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FileGroupOrDefault value can't be null."), this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetFileGroupOrDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by reference so GetBuilder updates this builder's slot in
                // place.
                return GetBuilder(factory, ref this.fileGroupOrDefault);
            }

            [ExcludeFromCodeCoverage]
            public void SetFileGroupOrDefaultBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.fileGroupOrDefault.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlExpr> GetFileGroupOrDefaultSlot()
            {
                // The static accessor is shared across builders. Its lambda returns a reference to
                // the calling builder's own field.
                return CreateMemberProxy<Builder, SqlExpr>(this, fileGroupOrDefaultAccessor ??= new MemberAccessor<SqlExpr, Builder>(b => ref b.fileGroupOrDefault));
            }

            protected override TSqlTextImageOn BuildImpl()
            {
                // With an origin, the result is a copy that keeps the origin's keyword and uses
                // the builder's current expression. It is tracked with CopyTrackerToken.
                if (Origin is not null)
                {
                    return Origin.Copy(fileGroupOrDefault.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // With no origin, the builder's Comments are passed to the emitter along
                        // with the expression.
                        return TSqlEmit.Instance.TextImageOn(fileGroupOrDefault.GetValue(), Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // Converts an ArgumentNullException from building into the exception
                        // GetMissingMemberException produces. The origin branch above has no such
                        // conversion.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }

        #endregion
    }
}

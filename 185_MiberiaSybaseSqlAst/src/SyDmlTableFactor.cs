/*
 * Defines a Sybase syntax-tree node for a DML table factor. It extends the Transact-SQL node with
 * a keyword, a parenthesized table version name and a closing parenthesis after the source. The
 * internal constructors null-check every member and then hand off to protected constructors that
 * store the fields, while the nested NodeFactory supplies error nodes. The six children are
 * exposed in one fixed order through GetSlot, the Serializer and Replace, and that order matches
 * the After attributes on the fields. Copy and the nested Builder produce changed nodes through
 * SyEmit, where a null argument means keep the current value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Sybase.Sql.Ast
{
    using ComponentModel = System.ComponentModel;
    using ComponentModelComposition = System.ComponentModel.Composition;
    using Transact = Miberia.Transact.Sql.Ast;
    using Ansi = Miberia.AnsiSql.AST;
    using Common = Zenletia.Common.AST;
    using CommonTools = Zenletia.Common.Tools;
    using CommonSerialization = Zenletia.Common.Serialization;
    public class SyDmlTableFactor : Transact.TSqlDmlTableFactor
    {
        /// <summary>
        /// The After attributes chain the new children behind the inherited DmlTableFactorSource,
        /// giving the order source, Referencing, Lpar2, TableVersionName, Rpar2. GetSlot, Replace
        /// and the Serializer walk the children in this same order.
        /// </summary>
        [Common.Compound.After("DmlTableFactorSource")]
        public readonly Ansi.SqlKeyword Referencing;
        [Common.Compound.After("Referencing")]
        public readonly Ansi.SqlPunctuator Lpar2;
        [Common.Compound.After("Lpar2")]
        public readonly SyTableVersionName TableVersionName;
        [Common.Compound.After("TableVersionName")]
        public readonly Ansi.SqlPunctuator Rpar2;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes
        /// dmlTableFactorSource on, but the check runs before the base constructor sees any
        /// argument. The trailing 0 selects the protected overload that stores the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyDmlTableFactor(Transact.TSqlDmlTableFactorSource dmlTableFactorSource, Ansi.SqlKeyword referencing, Ansi.SqlPunctuator lpar2, SyTableVersionName tableVersionName, Ansi.SqlPunctuator rpar2, Common.Sequence<Ansi.ISqlTableFactorOption> options)
         : this(
            MemberValidation(dmlTableFactorSource, referencing, lpar2, tableVersionName, rpar2, options) ? dmlTableFactorSource : null
            , referencing, lpar2, tableVersionName, rpar2, options
            , 0
            )
        { }
        
        /// <summary>
        /// Checks members in declaration order and names only the first null one; with referencing
        /// and rpar2 both null, the exception names Referencing. Returning true lets the call sit
        /// inside a constructor-chaining expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Transact.TSqlDmlTableFactorSource dmlTableFactorSource, Ansi.SqlKeyword referencing, Ansi.SqlPunctuator lpar2, SyTableVersionName tableVersionName, Ansi.SqlPunctuator rpar2, Common.Sequence<Ansi.ISqlTableFactorOption> options)
        {
            var name = 
dmlTableFactorSource == null ? "DmlTableFactorSource" :
referencing == null ? "Referencing" :
lpar2 == null ? "Lpar2" :
tableVersionName == null ? "TableVersionName" :
rpar2 == null ? "Rpar2" :
options == null ? "Options" :
null;
            if (name != null)
            {
                throw new ArgumentNullException(name, "SyDmlTableFactor must not contain null members.");
            }
            return true;
        }

        public const string NodeName = "DmlTableFactor";
        /// <summary>
        /// Stores the fields without any null check of its own; the int parameter only sets this
        /// overload apart from the internal one with the same other parameters. The Serializer
        /// calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyDmlTableFactor(Transact.TSqlDmlTableFactorSource dmlTableFactorSource, Ansi.SqlKeyword referencing, Ansi.SqlPunctuator lpar2, SyTableVersionName tableVersionName, Ansi.SqlPunctuator rpar2, Common.Sequence<Ansi.ISqlTableFactorOption> options, int __filler) : base(dmlTableFactorSource, options, 0) 
        {
#pragma warning disable 162, 219, 414
            var initToken = InitToken;
            Referencing = referencing;
            Lpar2 = lpar2;
            TableVersionName = tableVersionName;
            Rpar2 = rpar2;
#pragma warning restore 162, 219, 414
        }

        /// <summary>
        /// Validating constructor that also records a source location; it uses the same
        /// MemberValidation conditional, then chains to the storing overload that takes
        /// locationInfo first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyDmlTableFactor(Transact.TSqlDmlTableFactorSource dmlTableFactorSource, Ansi.SqlKeyword referencing, Ansi.SqlPunctuator lpar2, SyTableVersionName tableVersionName, Ansi.SqlPunctuator rpar2, Common.Sequence<Ansi.ISqlTableFactorOption> options, ref Common.LocationInfo locationInfo) : 
            this(
            ref locationInfo, 
            MemberValidation(dmlTableFactorSource, referencing, lpar2, tableVersionName, rpar2, options) ? dmlTableFactorSource : null, 
            referencing, lpar2, tableVersionName, rpar2, options
            )
        { }

        /// <summary>
        /// Putting locationInfo first in the parameter list keeps this storing overload apart from
        /// the internal validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyDmlTableFactor(ref Common.LocationInfo locationInfo, Transact.TSqlDmlTableFactorSource dmlTableFactorSource, Ansi.SqlKeyword referencing, Ansi.SqlPunctuator lpar2, SyTableVersionName tableVersionName, Ansi.SqlPunctuator rpar2, Common.Sequence<Ansi.ISqlTableFactorOption> options) : base(ref locationInfo, dmlTableFactorSource, options) 
        {
#pragma warning disable 162, 219, 414
            var initToken = InitToken;
            Referencing = referencing;
            Lpar2 = lpar2;
            TableVersionName = tableVersionName;
            Rpar2 = rpar2;
#pragma warning restore 162, 219, 414
        }

        /// <summary>
        /// This and the following constructors build nodes with no child members set: an explicit
        /// error flag, raw text, a location marked as an error, or a single PlainAtom. Each only
        /// forces InitToken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyDmlTableFactor(ref Common.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this to make an error node from unparsed text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyDmlTableFactor(Common.Sequence<Common.PlainAtom> text) : base(text) 
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this for an error node at a location; it passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyDmlTableFactor(ref Common.LocationInfo locationInfo) : base(ref locationInfo, true) 
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SyDmlTableFactor(Common.PlainAtom node) : base(node) 
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SyConstants.DmlTableFactor; } }
        
        /// <summary>
        /// Maps a child index to its member for generic traversal; index 3 fills the slot with
        /// TableVersionName, and index 5 lets the Options sequence fill it. Any index outside 0 to
        /// 5 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Common.Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(DmlTableFactorSource);
                case 1:
                    return slot.Fill(Referencing);
                case 2:
                    return slot.Fill(Lpar2);
                case 3:
                    return slot.Fill(TableVersionName);
                case 4:
                    return slot.Fill(Rpar2);
                case 5:
                    return Options.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        /// <summary>
        /// Created on first read and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Common.Factory<SyDmlTableFactor, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Supplies error nodes and builders to the shared Factory machinery; its error nodes come
        /// from the constructors that set no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Common.Factory<SyDmlTableFactor, Builder>
        {
            protected override SyDmlTableFactor CreateErrorNode(ref Common.LocationInfo location)
            {
                return new SyDmlTableFactor(ref location);
            }

            protected override SyDmlTableFactor CreateErrorNode(Common.Sequence<Common.PlainAtom> text)
            {
                return new SyDmlTableFactor(text);
            }

            public override Builder CreateBuilder(SyDmlTableFactor node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Passing null for source and version name makes Copy keep this node's values, so only the
        /// options change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Ansi.SqlTableFactor CopyTableFactor(Common.Sequence<Ansi.ISqlTableFactorOption> options, CommonTools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, null, options, trackerTokenSource);
        }

        /// <summary>
        /// Each null argument falls back to this node's current value, so Copy cannot clear a
        /// member, and Referencing, Lpar2 and Rpar2 are always taken from this node. The new node
        /// is built through SyEmit and then registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SyDmlTableFactor Copy(
            Transact.TSqlDmlTableFactorSource dmlTableFactorSource = null
            , SyTableVersionName tableVersionName = null
            , Common.Sequence<Ansi.ISqlTableFactorOption> options = null
            , CommonTools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SyEmit.Instance.CreateDmlTableFactor(dmlTableFactorSource ?? this.DmlTableFactorSource, this.Referencing, this.Lpar2, tableVersionName ?? this.TableVersionName, this.Rpar2, options ?? this.Options);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Passes every child, in slot order, through the replacer context and builds a fresh node
        /// from the results rather than changing this instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Common.Compound Replace(CommonTools.ReplacerContext ctx)
        {
            return SyEmit.Instance.CreateDmlTableFactor(
                ctx.Apply<Transact.TSqlDmlTableFactorSource>(this.DmlTableFactorSource), ctx.Apply<Ansi.SqlKeyword>(this.Referencing), ctx.Apply<Ansi.SqlPunctuator>(this.Lpar2), ctx.Apply<SyTableVersionName>(this.TableVersionName), ctx.Apply<Ansi.SqlPunctuator>(this.Rpar2), ctx.Apply<Ansi.ISqlTableFactorOption>(this.Options)
                );
        }

        [ExcludeFromCodeCoverage]
        public override Common.LanguageServices Services { get { return SyLanguageServices.Instance; } }

        /// <summary>
        /// Constant returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723919702552L;

        private static readonly Zenletia.Common.Nil InitToken = SyLanguageServices.InitToken;
        private static NodeFactory factory;

        /// <summary>
        /// Exported as an ISerializerDelegate through System.ComponentModel.Composition.
        /// WriteChildren and CreateObject must use the same order: source, Referencing, Lpar2,
        /// TableVersionName, Rpar2, then the options sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [ComponentModelComposition.Export(typeof(CommonSerialization.ISerializerDelegate))]
        internal class Serializer : Common.Compound.CompoundSerializer<SyDmlTableFactor>
        {
            public override long Key { get { return SyDmlTableFactor.uniqueKey; } }

            protected override void WriteChildren(SyDmlTableFactor node, CommonSerialization.SerializerContext ctx)
            {
                ctx.Write(node.DmlTableFactorSource);
                ctx.Write(node.Referencing);
                ctx.Write(node.Lpar2);
                ctx.Write(node.TableVersionName);
                ctx.Write(node.Rpar2);
                node.Options.Serialize(ctx);
            }

            /// <summary>
            /// Reads children back in the written order and passes them to the storing constructor,
            /// which does no null check.
            /// </summary>
            protected override SyDmlTableFactor CreateObject(CommonSerialization.SerializerContext ctx)
            {
                return new SyDmlTableFactor(
                    (Transact.TSqlDmlTableFactorSource)ctx.Read(), (Ansi.SqlKeyword)ctx.Read(), (Ansi.SqlPunctuator)ctx.Read(), (SyTableVersionName)ctx.Read(), (Ansi.SqlPunctuator)ctx.Read(), Common.Sequence<Ansi.ISqlTableFactorOption>.Read(ctx)
                    , 0)
                ;
            }
        }

        /// <summary>
        /// The builder tracks only the source, the version name and the options; when an origin
        /// exists, the remaining tokens come from it through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Common.CompoundBuilder<SyDmlTableFactor>
        {
            // Added: CreateBuilder calls this constructor, which the first commit does not hold; it loads
            // the members BuildImpl reads from the origin.
            public Builder(SyDmlTableFactor origin = null)
                : base(origin)
            {
                // With an origin, the tracked members start from its values, so a Build with no
                // changes reproduces it.
                if (origin != null)
                {
                    dmlTableFactorSource.Value = origin.DmlTableFactorSource;
                    tableVersionName.Value = origin.TableVersionName;
                    options = origin.Options;
                }
            }

            public override int TypeId
            {
                get { return SyConstants.DmlTableFactor; }
            }

            private Common.BaseBuilder.Member<Transact.TSqlDmlTableFactorSource> dmlTableFactorSource;

            public Transact.TSqlDmlTableFactorSource DmlTableFactorSource
            {
                get { return dmlTableFactorSource.Value; }
                // Null is rejected here with ArgumentNullException, so SetValue is never reached
                // with null.
                set { this.dmlTableFactorSource.SetValue(value ?? throw new ArgumentNullException("value", "DmlTableFactorSource value can't be null."), this); }
            }
            /// <summary>
            /// Returns a child builder for the source through the base GetBuilder helper, which
            /// works on the member field by reference.
            /// </summary>
            public TBuilder GetDmlTableFactorSourceBuilder<TNode, TBuilder>(Common.IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : Transact.TSqlDmlTableFactorSource
                where TBuilder : Common.BaseBuilder, Common.IAstBuilder<TNode>
            {
                return ((Common.BaseBuilder.IBaseBuilder)this).GetBuilder<Transact.TSqlDmlTableFactorSource, TNode, TBuilder>(factory, ref dmlTableFactorSource);
            }

            public void SetDmlTableFactorSourceBuilder<TNode>(Common.IAstBuilder<TNode> builder)
                where TNode: Transact.TSqlDmlTableFactorSource
            {
                this.dmlTableFactorSource.SetBuilder(builder, this);
            }

            public Common.MemberProxy<Transact.TSqlDmlTableFactorSource> GetDmlTableFactorSourceSlot()
            {
                // The static lambda returns the field by reference, so the proxy reads and writes
                // this builder's own member rather than a copy.
                return CreateMemberProxy<Builder, Transact.TSqlDmlTableFactorSource>(
                    this,
                    static builder => ref builder.dmlTableFactorSource
                );
            }
            private Common.BaseBuilder.Member<SyTableVersionName> tableVersionName;

            public SyTableVersionName TableVersionName
            {
                get { return tableVersionName.Value; }
                // Null is rejected the same way as for DmlTableFactorSource.
                set { this.tableVersionName.SetValue(value ?? throw new ArgumentNullException("value", "TableVersionName value can't be null."), this); }
            }
            public TBuilder GetTableVersionNameBuilder<TNode, TBuilder>(Common.IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SyTableVersionName
                where TBuilder : Common.BaseBuilder, Common.IAstBuilder<TNode>
            {
                return ((Common.BaseBuilder.IBaseBuilder)this).GetBuilder<SyTableVersionName, TNode, TBuilder>(factory, ref tableVersionName);
            }

            public void SetTableVersionNameBuilder<TNode>(Common.IAstBuilder<TNode> builder)
                where TNode: SyTableVersionName
            {
                this.tableVersionName.SetBuilder(builder, this);
            }

            public Common.MemberProxy<SyTableVersionName> GetTableVersionNameSlot()
            {
                return CreateMemberProxy<Builder, SyTableVersionName>(
                    this,
                    static builder => ref builder.tableVersionName
                );
            }
            /// <summary>
            /// Options are held either as a finished sequence or, once OptionsBuilder is read, as a
            /// builder started from that sequence; BuildImpl prefers the builder when one exists.
            /// </summary>
            private Common.Sequence<Ansi.ISqlTableFactorOption> options;
            private Common.SequenceBuilder<Ansi.ISqlTableFactorOption> optionsBuilder;

            public Common.SequenceBuilder<Ansi.ISqlTableFactorOption> OptionsBuilder
            {
                // Created on first read from the current options, so edits start from whatever
                // sequence was last assigned.
                get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)); }
            }

            public Common.Sequence<Ansi.ISqlTableFactorOption> Options
            {
                get { return options; }
                // Assigning a sequence drops any existing OptionsBuilder so its earlier edits do
                // not override the new value in BuildImpl; SetModified records the change.
                set
                {
                    options = value;
                    SetModified();
                    optionsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the result is a Copy of it, so null member values fall back to the
            /// origin's. Without one, SyEmit builds a new node carrying the builder's Comments.
            /// </summary>
            protected override SyDmlTableFactor BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(dmlTableFactorSource.GetValue(), tableVersionName.GetValue(), optionsBuilder?.Build() ?? options, CopyTrackerToken);

                try
                {
                    return SyEmit.Instance.DmlTableFactor(dmlTableFactorSource.GetValue(), tableVersionName.GetValue(), optionsBuilder?.Build() ?? options, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from SyEmit is rethrown as the exception
                    // GetMissingMemberException produces for it.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

/*
 * Represents a WITH clause in a CREATE TABLE statement as an immutable syntax-tree node: a keyword
 * followed by a comma-separated sequence of name/expression values. The internal constructors
 * check that both members are non-null and then hand off to protected constructors that store
 * them. The error constructors leave the members null. Tree walkers reach the two children through
 * numbered slots, and Copy and Replace build new nodes through SyEmit. The nested Serializer
 * writes and reads the children in keyword-then-sequence order. The nested Builder edits only
 * Options and takes the keyword from its origin node, or omits it when calling SyEmit.
 */
namespace Miberia.Sybase.Sql.Ast
{
    using System;
    using System.Dynamic;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;

    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using AnsiSql = Miberia.AnsiSql.AST;

    /// <summary>
    /// Implementing the create-table option interface lets this node appear wherever the ANSI tree
    /// accepts a table option.
    /// </summary>
    public class SyWithTableOption : SyCompound, global::Miberia.AnsiSql.AST.ISqlCreateTableOption
    {
            /// <summary>
            /// Slot 0 of the node. It is null only on error nodes.
            /// </summary>
            public readonly global::Miberia.AnsiSql.AST.SqlKeyword With;

            /// <summary>
            /// Slot 1 of the node. The SqlComma separators are kept in the sequence alongside the
            /// values.
            /// </summary>
            public readonly Sequence<global::Miberia.AnsiSql.AST.SqlNameExprValue, global::Miberia.AnsiSql.AST.SqlComma> Options;

            public const string NodeName = "WithTableOption";
        #region Node construction

            /// <summary>
            /// Created lazily by the Factory property on first access and reused afterwards.
            /// </summary>
            private static NodeFactory factory;

            [ExcludeFromCodeCoverage]
            internal SyWithTableOption(global::Miberia.AnsiSql.AST.SqlKeyword @with, Sequence<global::Miberia.AnsiSql.AST.SqlNameExprValue, global::Miberia.AnsiSql.AST.SqlComma> options) : this(MemberValidation(@with, options) ? @with : null,options, 0)
            {
            }
            [ExcludeFromCodeCoverage]
            private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword @with, Sequence<global::Miberia.AnsiSql.AST.SqlNameExprValue, global::Miberia.AnsiSql.AST.SqlComma> options)
            {
                // With is checked first, so when both members are null the exception names "With".
                var missingMember = 
                    @with == null ? "With" :
                    options == null ? "Options" : null;
                     if(missingMember != null) throw new ArgumentNullException
                         (missingMember, "SyWithTableOption must not contain null members.");
                return true;
            }

            /// <summary>
            /// The __filler argument is never read. It only makes this signature differ from the
            /// validating overload, and the serializer uses this overload to rebuild nodes without
            /// a null check.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected SyWithTableOption(global::Miberia.AnsiSql.AST.SqlKeyword @with, Sequence<global::Miberia.AnsiSql.AST.SqlNameExprValue, global::Miberia.AnsiSql.AST.SqlComma> options, int __filler) : base(0) 
            {
                this.With = @with;
                this.Options = options;
            }

            /// <summary>
            /// Does the same as the overload above, but forwards the location first to reach the
            /// protected overload with locationInfo.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal SyWithTableOption(global::Miberia.AnsiSql.AST.SqlKeyword @with, Sequence<global::Miberia.AnsiSql.AST.SqlNameExprValue, global::Miberia.AnsiSql.AST.SqlComma> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@with, options) ? @with : null, options)
            {
            }
            /// <summary>
            /// Passing false to the base marks a well-formed node, in contrast to the error
            /// constructors below.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected SyWithTableOption(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword @with, Sequence<global::Miberia.AnsiSql.AST.SqlNameExprValue, global::Miberia.AnsiSql.AST.SqlComma> options) : base(ref locationInfo, false)
            {
                this.With = @with;
                this.Options = options;
            }
            /// <summary>
            /// The caller chooses the error flag, and both members stay null.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected SyWithTableOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
            /// <summary>
            /// Builds a node from raw text, as used by the factory for error nodes. With and
            /// Options stay null.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected internal SyWithTableOption(Sequence<PlainAtom> text) : base(text) { }
            /// <summary>
            /// Always flags an error node that carries only a location.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected internal SyWithTableOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
            [ExcludeFromCodeCoverage]
            protected SyWithTableOption(PlainAtom node) : base(node) { }
        #endregion
        #region Basic properties

            [ExcludeFromCodeCoverage]
            protected override int AstType
            {
                get { return SyConstants.WithTableOption; }
            }

            /// <summary>
            /// Index 0 fills the slot from the keyword. Index 1 lets the sequence fill the slot
            /// itself. The result is whatever Fill returns. Any index other than 0 or 1 throws,
            /// which matches SlotCount.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int GetSlot(int index, ref Slot slot)
            {
                if (index == 0) return slot.Fill(this.With);
                if (index == 1) return this.Options.Fill(ref slot);
                throw new ArgumentException("Index out of bounds");
            }

            [ExcludeFromCodeCoverage]
            protected override int SlotCount
            {
                get { return 2; }
            }

            [ExcludeFromCodeCoverage]
            public static Factory<SyWithTableOption, Builder> Factory
            {
                get { return factory ?? (factory = new NodeFactory()); }
            }

            /// <summary>
            /// Only Options can be replaced here, and With is reused. A null argument keeps the
            /// current sequence, so Copy cannot clear it. TrackCopy links the new node to this one
            /// through the token source.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public SyWithTableOption Copy(Sequence<global::Miberia.AnsiSql.AST.SqlNameExprValue, global::Miberia.AnsiSql.AST.SqlComma> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
            {
                var output = SyEmit.Instance.CreateWithTableOption(
                    @with: this.With,

                    options: options ?? this.Options);

                TrackCopy(output, trackerTokenSource);
                return output;
            }

            /// <summary>
            /// Unlike Copy, this passes both children through the replacer context and records no
            /// copy tracking.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override Compound Replace(ReplacerContext ctx)
            {
                return SyEmit.Instance.CreateWithTableOption(                    @with: ctx.Apply(this.With),

                    options: ctx.Apply(this.Options));
            }
        #endregion
        #region Node class

            /// <summary>
            /// Gives the shared Factory its error-node constructors and a builder seeded from an
            /// existing node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            private class NodeFactory : Factory<SyWithTableOption, Builder>
            {
                protected override SyWithTableOption CreateErrorNode(ref LocationInfo location)
                {
                    return new SyWithTableOption(ref location);
                }
                protected override SyWithTableOption CreateErrorNode(Sequence<PlainAtom> text)
                {
                    return new SyWithTableOption(text);
                }

                public override Builder CreateBuilder(SyWithTableOption node)
                {
                    return new Builder(node);
                }
            }
        #endregion
        #region Serialization

            /// <summary>
            /// The Export attribute publishes this serializer as an ISerializerDelegate through
            /// MEF. Key tags this node type in the serialized stream.
            /// </summary>
            [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
            internal class Serializer : CompoundSerializer<SyWithTableOption>
            {
                public override long Key { get { return uniqueKey; } }

                /// <summary>
                /// The write order here must match the read order in CreateObject, or the cast of
                /// the keyword will fail.
                /// </summary>
                protected override void WriteChildren(SyWithTableOption node, SerializerContext ctx)
                {
                    ctx.Write(node.With);
                    node.Options.Serialize(ctx);
                }

                protected override SyWithTableOption CreateObject(SerializerContext ctx)
                {
                    // Uses the overload with the filler argument, so deserialized nodes are stored
                    // without the null check.
                    return new SyWithTableOption(
                        (AnsiSql.SqlKeyword)ctx.Read(),
                            Sequence<global::Miberia.AnsiSql.AST.SqlNameExprValue, global::Miberia.AnsiSql.AST.SqlComma>.Read(ctx),
                            0
                    );
                }
            }
            private const long uniqueKey = 639276723919652067;
        #endregion

        #region Node builder

            [ExcludeFromCodeCoverage]
            public class Builder : CompoundBuilder<SyWithTableOption>
            {
                /// <summary>
                /// When optionsBuilder exists, its built result takes precedence over options in
                /// BuildImpl.
                /// </summary>
                private Sequence<global::Miberia.AnsiSql.AST.SqlNameExprValue, global::Miberia.AnsiSql.AST.SqlComma> options;
                private SequenceBuilder<global::Miberia.AnsiSql.AST.SqlNameExprValue, global::Miberia.AnsiSql.AST.SqlComma> optionsBuilder;


                /// <summary>
                /// With no origin the builder starts with null options. The keyword is never held
                /// by the builder.
                /// </summary>
                public Builder(SyWithTableOption origin = null) : base(origin)
                {
                    if (origin != null)
                    {
                        this.options = origin.Options;
                    }
                }

                public override int TypeId
                {
                    get { return SyConstants.WithTableOption; }
                }

                public SequenceBuilder<global::Miberia.AnsiSql.AST.SqlNameExprValue, global::Miberia.AnsiSql.AST.SqlComma> OptionsBuilder
                {
                    // Seeded from options on first use. After that, edits made through it override
                    // options at build time.
                    get { return this.optionsBuilder ?? (this.optionsBuilder = this.CreateSequenceBuilder<global::Miberia.AnsiSql.AST.SqlNameExprValue, global::Miberia.AnsiSql.AST.SqlComma>(this.options)); } 
                }

                public Sequence<global::Miberia.AnsiSql.AST.SqlNameExprValue, global::Miberia.AnsiSql.AST.SqlComma> Options
                {
                    get { return this.options; }
                    // Dropping the pending sequence builder makes the assigned value the one
                    // BuildImpl uses.
                    set
                    {
                        this.options = value;
                        this.SetModified();
                        this.optionsBuilder = null;
                    }
                }


                /// <summary>
                /// When there is an origin, Copy keeps the origin's keyword and attaches the
                /// tracker token. Otherwise SyEmit builds the node with the collected comments.
                /// </summary>
                protected override SyWithTableOption BuildImpl()
                {
                    if (Origin != null)
                    {
                        return Origin.Copy(
                            options: this.optionsBuilder?.Build() ?? this.options
,
                            trackerTokenSource: this.CopyTrackerToken);
                    }
                    try
                    {
                        return SyEmit.Instance.WithTableOption(
                            options: this.optionsBuilder?.Build() ?? this.options,

                            comments: this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        #endregion
    }
}

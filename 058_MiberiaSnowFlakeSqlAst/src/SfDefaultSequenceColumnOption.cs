/*
 * Defines a syntax-tree node that holds a DEFAULT keyword, a sequence name and an optional
 * generated clause. The internal constructors first check that the keyword and the name are not
 * null, then pass to protected constructors that only assign fields. Error nodes carry only a
 * location or raw text and leave every member at its default. GetSlot exposes the children in a
 * fixed order, and the serializer writes and reads them in the same order. The nested Builder
 * edits the name and the clause, then produces a node either by copying its origin or by calling
 * SfEmit.
 */
#region using
using System;
using System.Collections.Immutable;
using Zenletia.Common;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

#endregion

#pragma warning disable RCS1090 // Call 'ConfigureAwait(false)'.

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// The three member fields are readonly and set only in constructors, so Copy, Replace and
    /// Builder each produce a new node rather than changing this one.
    /// </summary>
    [SuppressMessage("ReSharper", "ArrangeStaticMemberQualifier")]
    [ExcludeFromCodeCoverage]
    public class SfDefaultSequenceColumnOption : SfCompound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption
    {
        /// <summary>
        /// Accesses the Default child of SfDefaultSequenceColumnOption.
        /// </summary>
        public readonly SqlKeyword Default;
        /// <summary>
        /// Accesses the SequenceName child of SfDefaultSequenceColumnOption.
        /// </summary>
        public readonly SqlName SequenceName;
        /// <summary>
        /// Accesses the OriginalSpecification child of SfDefaultSequenceColumnOption.
        /// </summary>
        public readonly Option<SqlGeneratedClause> OriginalSpecification;
        public const string NodeName = @"DefaultSequenceColumnOption";
        /// <summary>
        /// MemberValidation runs as an argument of the chained call, so a null keyword or name
        /// throws before any base constructor runs. The trailing 0 only selects the protected
        /// overload that skips validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefaultSequenceColumnOption
        (
            
            SqlKeyword @default
            , 
            SqlName sequenceName
            , 
            Option<SqlGeneratedClause> originalSpecification
        )
            : this (MemberValidation(@default, sequenceName) ? @default : null , sequenceName , originalSpecification, 0)
        {
        }

        /// <summary>
        /// Checks members in declaration order and names only the first null one, so when both are
        /// null the exception names Default. It returns true so the call can sit inside a
        /// constructor initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation
        (
            
            SqlKeyword @default
            , 
            SqlName sequenceName
        )
        {
           var message =
                @default is null ? @"Default" :
              sequenceName is null ? @"SequenceName" :
              null;
           if (message != null)
           {
               throw new ArgumentNullException(message, @"SfDefaultSequenceColumnOption must not contain null members.");
           }

           return true;
        }

        /// <summary>
        /// Assigns the values without any null check and passes 0 to the base. The serializer's
        /// CreateObject calls this overload directly, so deserialized nodes never go through
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefaultSequenceColumnOption
        (
            
            SqlKeyword @default
            , 
            SqlName sequenceName
            , 
            Option<SqlGeneratedClause> originalSpecification
            , int __filler
        )
        : base (0)
        {

            this.Default = @default;
            this.SequenceName = sequenceName;
            this.OriginalSpecification = originalSpecification;
        }

        /// <summary>
        /// Applies the same validation as the plain internal constructor, but keeps the given
        /// source location by passing it on by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefaultSequenceColumnOption
        (
            
            SqlKeyword @default
            , 
            SqlName sequenceName
            , 
            Option<SqlGeneratedClause> originalSpecification
            ,ref LocationInfo locationInfo
        )
            : this (ref locationInfo, MemberValidation(@default, sequenceName) ? @default : null , sequenceName , originalSpecification)
        {
        }
        /// <summary>
        /// Passes false as the base error flag, which marks a normal node that has a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefaultSequenceColumnOption
        (
            ref LocationInfo locationInfo
            , 
            SqlKeyword @default
            , 
            SqlName sequenceName
            , 
            Option<SqlGeneratedClause> originalSpecification
        )
        : base (ref locationInfo, false)
        {

            this.Default = @default;
            this.SequenceName = sequenceName;
            this.OriginalSpecification = originalSpecification;
        }
        [ExcludeFromCodeCoverage]
        protected SfDefaultSequenceColumnOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Builds an error node from raw text through the base. All three members stay at their
        /// default values: null for the keyword and name, and a default Option for the clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDefaultSequenceColumnOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// This error-node form passes true as the base error flag. The members stay at their
        /// default values, as in the text form.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDefaultSequenceColumnOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfDefaultSequenceColumnOption(PlainAtom node)
            : base(node)
        {
        }

        #region Overriden

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.DefaultSequenceColumnOption; }
        }

        /// <summary>
        /// Maps slot indexes to children in declaration order. For index 2 the Option fills the
        /// slot itself, so an absent clause is handled by Option.Fill rather than slot.Fill. Any
        /// index outside 0 to 2 throws, which matches SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index) {
                case 0: return slot.Fill(Default);
                case 1: return slot.Fill(SequenceName);
                case 2: return OriginalSpecification.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        #endregion

        /// <summary>
        /// Supplies error nodes built from a location or from raw text, and wraps an existing node
        /// in a Builder seeded from it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDefaultSequenceColumnOption, Builder>
        {
            protected override SfDefaultSequenceColumnOption CreateErrorNode(ref LocationInfo location)
            {
                return new SfDefaultSequenceColumnOption(ref location);
            }

            protected override SfDefaultSequenceColumnOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDefaultSequenceColumnOption(text);
            }

            public override Builder CreateBuilder(SfDefaultSequenceColumnOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SfDefaultSequenceColumnOption, Builder> Factory
        {
            // The factory is created on first access and then reused by later accesses.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer Key that identifies this node type.
        /// </summary>
        private const long uniqueKey = 639276724022993448L;

        /// <summary>
        /// Exported as an ISerializerDelegate through MEF, so a composition container can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
        : CompoundSerializer<SfDefaultSequenceColumnOption>
        {
            public override long Key
            {
                get
                {
                    return SfDefaultSequenceColumnOption.uniqueKey;
                }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject: keyword, then name, then
            /// the optional clause.
            /// </summary>
            protected override void WriteChildren(SfDefaultSequenceColumnOption node, SerializerContext ctx)
            {
                ctx.Write(node.Default);
                ctx.Write(node.SequenceName);
                node.OriginalSpecification.Serialize(ctx);
            }

            /// <summary>
            /// Calls the protected constructor with filler 0, so the values read back are assigned
            /// without MemberValidation.
            /// </summary>
            protected override SfDefaultSequenceColumnOption CreateObject(SerializerContext ctx)
            {
                return new SfDefaultSequenceColumnOption
                ((SqlKeyword)ctx.Read()
                , (SqlName)ctx.Read()
                , Option<SqlGeneratedClause>.Read(ctx)
                , 0);
            }
        }

        #region AstBuilder

        /// <summary>
        /// A null argument means "keep the current value", and the Default keyword is always
        /// carried over. Because originalSpecification is a nullable Option, passing an empty
        /// Option clears the clause while passing null keeps it. Example: Copy(sequenceName: n)
        /// returns a node with this node's keyword and clause and the name n.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefaultSequenceColumnOption Copy
        (
            SqlName sequenceName = null
            , Option<SqlGeneratedClause>? originalSpecification = null
            , ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var node = SfEmit.Instance.CreateDefaultSequenceColumnOption(
                    this.Default
                    
                    , sequenceName ?? this.SequenceName
                    , originalSpecification != null ? originalSpecification.Value : this.OriginalSpecification
                );
            // Records the link from this node to the new copy, using the tracker token source that
            // was given.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds the node from ctx.Apply of every child, including Default, so a replacement can
        /// reach all three children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateDefaultSequenceColumnOption(
                       ctx.Apply(this.Default), ctx.Apply(this.SequenceName), ctx.Apply(this.OriginalSpecification));
        }

        /// <summary>
        /// SfDefaultSequenceColumnOption shape builder
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDefaultSequenceColumnOption>
        {
            /// <summary>
            /// The builder holds only the name and the clause. Default has no member here, so the
            /// builder never supplies the keyword.
            /// </summary>
            private Member<SqlName> sequenceName;
            private Member<SqlGeneratedClause> originalSpecification;

            public Builder(SfDefaultSequenceColumnOption origin = null) : base(origin)
            {
                // Seeds the members from the origin. The clause member stays unset when the origin
                // has no clause.
                if (origin != null)
                {
                    this.sequenceName.Value = origin.SequenceName;
                    if (origin.OriginalSpecification.HasValue)
                    {
                        this.originalSpecification.Value = origin.OriginalSpecification.Value;
                    }

                }
            }

            public override int TypeId
            {
                get { return SfConstants.DefaultSequenceColumnOption; }
            }
            //AST Type
            public SqlName SequenceName
            {
                get { return this.sequenceName.Value; }
                set
                {
                    // Rejects null immediately, because the sequence name is a required member.
                    this.sequenceName.SetValue(value ?? throw new ArgumentNullException(nameof(value), @"SequenceName value can't be null."), this);
                }
            }

            public TBuilder GetSequenceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the field by reference, so GetBuilder works on this builder's own member
                // rather than on a copy of it.
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.sequenceName);
            }

            public void SetSequenceNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.sequenceName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetSequenceNameSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's field in
                // place.
                return CreateMemberProxy<Builder, SqlName>(this, b => ref b.sequenceName);
            }
            //AST Type
            public SqlGeneratedClause OriginalSpecification
            {
                get { return this.originalSpecification.Value; }
                set
                {
                    // There is no null check here because the clause is optional.
                    this.originalSpecification.SetValue(value, this);
                }
            }

            public TBuilder GetOriginalSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlGeneratedClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.originalSpecification);
            }

            public void SetOriginalSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlGeneratedClause
            {
                this.originalSpecification.SetBuilder(builder, this);
            }

            public MemberProxy<SqlGeneratedClause> GetOriginalSpecificationSlot()
            {
                return CreateMemberProxy<Builder, SqlGeneratedClause>(this, b => ref b.originalSpecification);
            }


            protected override SfDefaultSequenceColumnOption BuildImpl()
            {
                // With an origin, the node is built through Copy so the copy is tracked. A pending
                // child builder takes priority over a plain value. The clause is always passed as
                // an explicit Option, so Copy never falls back to the origin's clause.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.sequenceName.GetValue()
                        , Zenletia.Common.AST.Option.New(this.originalSpecification.Builder?.Build() ?? this.originalSpecification.Value)
                        , this.CopyTrackerToken
                    );
                }

                // Without an origin, any ArgumentNullException raised while emitting is rethrown
                // as the builder's missing-member exception.
                try
                {
                    return SfEmit.Instance.DefaultSequenceColumnOption(this.sequenceName.GetValue()
                        , this.originalSpecification.Builder?.Build() ?? this.originalSpecification.Value
                        , this.Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        #endregion

    }
}
